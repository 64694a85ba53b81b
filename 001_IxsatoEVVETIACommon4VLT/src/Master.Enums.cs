/*
 * Holds the enums shared by the library, plus helpers that map Vault entity class ids onto
 * ClassIds. The Try methods compare a class id string, or an entity's EntityClass.ServerId, with
 * each ClassIds name while ignoring case. The Parse methods call them and return N_A when nothing
 * matches. IsSet tests flag-style enums by their bits.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Ixsato.EVVETIA.Common4VLT
{
    public static class Enums
    {
        public const string VaultVersion = "2024";

        #region Try Method for Enums

        public static bool TryParseClassId(string entityClassId, out ClassIds classId)
        {
            // N_A doubles as the not-found marker, so even the text "N_A" yields false.
            classId = ClassIds.N_A;

            // Matching is by member name and ignores case: "file" and "FILE" both give
            // ClassIds.FILE. The first equal name ends the loop.
            foreach (var item in (ClassIds[])Enum.GetValues(typeof(ClassIds)))
            {
                if (entityClassId.Equals(item.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    classId = item;
                    break;
                }
            }

            return classId != ClassIds.N_A;
        }

        /// <summary>
        /// Uses the same match as the string overload, reading the id from the entity's
        /// EntityClass.ServerId.
        /// </summary>
        public static bool TryParseClassId(IEntity entity, out ClassIds classId)
        {
            classId = ClassIds.N_A;

            foreach (var item in (ClassIds[])Enum.GetValues(typeof(ClassIds)))
            {
                if (entity.EntityClass.ServerId.Equals(item.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    classId = item;
                    break;
                }
            }

            return classId != ClassIds.N_A;
        }

        #endregion


        #region Parse Method for Enums

        public static ClassIds ParseClassId(string entityClassId)
        {
            var classId = ClassIds.N_A;
            // The success flag is ignored; an unknown id simply gives N_A.
            TryParseClassId(entityClassId, out classId);
            return classId;
        }

        public static ClassIds ParseClassId(IEntity entity)
        {
            var classId = ClassIds.N_A;
            TryParseClassId(entity, out classId);
            return classId;
        }

        #endregion

        #region Enum

        public enum BehaviourClassNames
        {
            Category,
            UserDefinedProperty,
            RevisionScheme,
            LifeCycle
        }

        public enum BomDepth
        {
            N_A = -1,
            NoBom = 0,
            OneLevel = 1,
            AllLevels = 2
        }

        /// <summary>
        /// Is is the only member, and IsBoolConditionEqualPropInst handles only this member.
        /// </summary>
        internal enum BooleanPropertyConditions
        {
            Is = 0x0001
        }

        /// <summary>
        /// TryParseClassId matches members by name, so renaming one changes which server class ids
        /// are recognised. N_A must stay as the no-match value.
        /// </summary>
        public enum ClassIds
        {
            FLDR,
            FILE,
            ITEM,
            CO,
            LINK,
            ITEMRDES,
            FRMMSG,
            CUSTENT,
            N_A
        }

        internal enum DateFormats
        {
            NA,
            NotFormated,
            YYYYMMDD,
            YYYYspaceMMspaceDD,
            YYYYhyphenMMhyphenDD,
            YYYY_MM_DD,
            YYYYMM,
            YYYYspaceMM,
            YYYYhyphenMM,
            YYYY_MM,
            YYMMDD,
            YYspaceMMspaceDD,
            YYhyphenMMhyphenDD,
            YY_MM_DD,
            YYMM,
            YYspaceMM,
            YYhyphenMM,
            YY_MM,
            YYYY,
            YY,
            DDMMYYYY,
            DDspaceMMspaceYYYY,
            DDhyphenMMhyphenYYYY,
            DD_MM_YYYY,
            /// <summary>
            /// Explicit numbers skip 24 and 29 and pin the later members. Adding names earlier in
            /// the list therefore does not shift DDMMYY or the ShortDate group.
            /// </summary>
            DDMMYY = 25,
            DDspaceMMspaceYY,
            DDhyphenMMhyphenYY,
            DD_MM_YY,
            ShortDate = 30,
            LongDate = 31,
            ShortDateAndShortTime = 32,
            LongDateAndShortTime = 33,
            ShortDateAndLongTime = 34,
            LongDateAndLongTime = 35
        }

        internal enum DatePropertyConditions
        {
            /// <summary>
            /// Each value is a single bit, so combinations can be tested with IsSet. For example,
            /// 0x0004 | 0x0008 shares a bit with LessThanOrEqual but not with LessThan (0x0010).
            /// </summary>
            Is = 0x0001,
            IsNot = 0x0002,
            LessThanOrEqual = 0x0004,
            GreaterThanOrEqual = 0x0008,
            LessThan = 0x0010,
            GreaterThan = 0x0020
        }

        internal enum ListPropertyConditions
        {
            Is = 0x0001,
            IsNot = 0x0002
        }

        /// <summary>
        /// Unlike the date conditions, these use plain ordinals 0 to 5, so Is is 0 and has no bit
        /// for IsSet to find.
        /// </summary>
        internal enum NumberPropertyConditions
        {
            Is,
            IsNot,
            LessThanOrEqual,
            GreaterThanOrEqual,
            LessThan,
            GreaterThan
        }

        public enum Result
        {
            OK,
            Warning,
            Error
        }

        /// <summary>
        /// The enum is backed by long because CustEntExists casts a member into SrchCond.SrchOper,
        /// which it sets as a long.
        /// </summary>
        public enum SearchOpers : long
        {
            Contains = 1,
            DoesNotContain = 2,
            IsExactlyOrEquals = 3,
            IsEmpty = 4,
            IsNotEmpty = 5,
            GreaterThan = 6,
            GreaterThanOrEqualTo = 7,
            LessThan = 8,
            LessThanOrEqualTo = 9,
            NotEqualTo = 10
        }

        internal enum StringPropertyConditions
        {
            Contains,
            DoesNotContain,
            StartWith,
            DoesNotStartWith,
            EndWith,
            DoesNotEndWith,
            IsEmpty,
            IsNotEmpty,
            Is,
            IsNot
        }

        public enum VaultProductTypes
        {
            Basic,
            Workgroup,
            Professional
        }

        #endregion


        #region Methods

        public static bool IsSet(this Enum input, Enum matchTo)
        {
            // Both values become unsigned 32-bit numbers, and the result is true when they share
            // at least one bit. For example, 0x0006 against 0x0004 gives 0x0004, which is true;
            // against 0x0010 it gives 0, which is false. A zero member never matches, and a
            // negative member makes Convert.ToUInt32 throw OverflowException.
            return (Convert.ToUInt32(input) & Convert.ToUInt32(matchTo)) != 0;
        }

        #endregion
    }
}
