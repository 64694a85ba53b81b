/*
 * Checks whether a Vault user holds a given permission by comparing the numeric value of a
 * Permissions member against the permission ids that AdminService.GetPermissionsByUserId returns
 * for that user. UserHasPermission does the lookup and uses the connection's own user when no id
 * is passed. The two convenience methods fix the permission to VaultOptionsSet or ManageSite.
 * Every call makes one web service request, and nothing is cached between calls.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Linq;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class PermissionMaster
    {
        /// <summary>
        /// Member values are the ids compared in UserHasPermission. Renaming a member is harmless,
        /// but changing a number checks a different permission. The numbering has gaps, for example
        /// no 7 and nothing from 14 to 16, and only listed ids can be checked through this enum.
        /// </summary>
        public enum Permissions : int
        {
            FolderCreate = 1,
            FolderDelete = 2,
            FolderRead = 3,
            FileCreate = 4,
            FileDeleteConditional = 5,
            FileRead = 6,
            FileCheckOut = 8,
            FileUndoCheckOutCurrentUser = 9,
            FileCheckIn = 10,
            FileRename = 11,
            FolderRename = 12,
            FileDeleteUnconditional = 13,
            FileUndoCheckOutAllUsers = 17,
            FileMove = 19,
            FilePromote = 20,
            ItemCreate = 22,
            ItemRead = 23,
            ItemEdit = 24,
            ItemChangeItemNumber = 27,
            ItemAdministerItemNumber = 34,
            FileVersionDeleteConditional = 35,
            FileVersionDeleteUnconditional = 36,
            FileDependencyUpdate = 37,
            UserCreate = 39,
            UserRead = 41,
            UserUpdate = 42,
            UserAssignRole = 43,
            FileDependencyAdd = 44,
            FileDependencyDelete = 45,
            VaultCreate = 46,
            VaultDelete = 47,
            VaultAttach = 48,
            VaultDetach = 49,
            PurgeFiles = 51,
            PurgeSetOptions = 52,
            PurgeGetOptions = 53,
            ManageRoles = 54,
            PropertiesRebuildIndex = 60,
            VaultBackup = 62,
            VaultRestore = 63,
            ERPImport = 64,
            ERPExport = 65,
            LibraryInfoUpdate = 69,
            ContentPublish = 72,
            ContentCategoryAdd = 73,
            ContentCategoryDelete = 74,
            ContentCategoryUpdate = 75,
            VaultOptionsSet = 76,
            VaultOptionsGet = 77,
            LabelRead = 78,
            LabelCreate = 79,
            LabelDelete = 80,
            AdminUserUpdate = 81,
            AdminUserRead = 82,
            ChangeOrderEdit = 83,
            ChangeOrderParticipate = 84,
            ChangeOrderRoutingCreate = 85,
            ChangeOrderRoutingEdit = 86,
            ChangeOrderAdministerNumber = 87,
            ItemDeleteConditional = 89,
            ForumRead = 90,
            ItemAdministerUnitOfMeasure = 91,
            ChangeOrderRead = 92,
            ChangeOrderCreate = 93,
            LibraryCreate = 96,
            LibraryDelete = 97,
            LibraryAttach = 98,
            LibraryDetach = 99,
            ACLRead = 102,
            ACLWrite = 103,
            FileStatusOverride = 104,
            AdministerDWFWatermarkDefinitions = 105,
            AccessCloakedEntities = 106,
            VaultSite = 107,
            VaultMigrate = 108,
            LibraryMigrate = 109,
            RemoteSite = 110,
            ManageSite = 111,
            FileNamingSchemeUpdate = 112,
            OverrideRestrictLifeCycleStateChangeToChangeOrder = 113,
            ChangeOrderDeleteUnconditional = 114,
            VaultDefragment = 115,
            LibraryDefragment = 116,
            ItemPurge = 117,
            JobQueueRead = 118,
            JobQueueAdd = 119,
            JobQueueReserve = 120,
            JobQueueDelete = 121,
            FileChangeFileNumber = 122,
            FileAdministerFileNumber = 123,
            FileModifyDesignVisualizationAttachment = 124,
            JobQueueEnable = 125,
            FileBOMRead = 126,
            /// <summary>
            /// Numbering jumps here from 126 to 201; values keep rising but are not contiguous.
            /// </summary>
            FileAddRemoveUserDefinedProperty = 201,
            FileChangeLifeCycleState = 202,
            FileChangeLifeCycleDefinition = 203,
            FileChangeRevision = 204,
            FileChangeRevisionScheme = 205,
            FileChangeCategory = 206,
            ManageBehaviorDefinition = 207,
            ReadBehaviorDefinition = 208,
            ManagePropertyDefinition = 209,
            ManageWorkgroup = 210,
            TransferAdminOwnership = 211,
            TransferEntityOwnership = 212,
            LinkRead = 213,
            LinkCreate = 214,
            LinkDelete = 215,
            FolderEditUserDefinedProperty = 216,
            FolderAddRemoveUserDefinedProperty = 217,
            FolderChangeCategory = 218,
            ItemAddRemoveUserDefinedProperty = 219,
            HistoryImport = 221,
            ChangeOrderRestrictedChange = 222,
            ItemDeleteUnconditional = 223,
            LinkMove = 224,
            CustomEntityRead = 225,
            CustomEntityCreate = 226,
            FolderChangeLifeCycleState = 227,
            FolderChangeLifeCycleDefinition = 228,
            CustomEntityDeleteConditional = 229,
            CustomEntityDeleteUnconditional = 230,
            CustomEntityManageDefinitions = 231,
            CustomEntityChangeCategory = 233,
            CustomEntityRename = 234,
            CustomEntityEditUserDefinedProperty = 236,
            CustomEntityAddRemoveUserDefinedProperty = 237,
            CustomEntityChangeLifeCycleState = 238,
            CustomEntityChangeLifeCycleDefinition = 239,
            ItemChangeCategory = 240,
            ItemChangeRevision = 241,
            ItemChangeRevisionScheme = 242,
            ItemChangeLifeCycleState = 243,
            ItemChangeLifeCycleDefinition = 244,
            ItemVersionDelete = 245,
            ItemRollbackLifeCycleState = 246,
            FileGetRollbackLifecycleTarget = 247,
            FileRollbackLifecycleState = 248,
            FileBOMUpdate = 249,
            LinkEditUserDefinedProperty = 250,
            LinkAddRemoveUserDefinedProperty = 251,
            ChangeOrderDeleteConditional = 252,
            EntityAttributesGet = 253,
            EntityAttributesSet = 254,
            ManageNumberingScheme = 255,
            FileDownload = 256,
            MarkupRead = 257,
            MarkupEdit = 258,
            MarkupDelete = 259
        }

        /// <summary>
        /// Casts to int and widens to long to match the id type used in the lookup, so ManageSite
        /// gives 111.
        /// </summary>
        public static long GetPermissIdByEnum(Permissions permis)
        {
            return (int)permis;
        }

        /// <summary>
        /// Check if user has certain permission
        /// </summary>
        /// <param name="permis"></param>
        /// <param name="vltCn"></param>
        /// <param name="userId">-1 to check current user</param>
        /// <returns></returns>
        public static bool UserHasPermission(Permissions permis, Connection vltCn, long userId = -1)
        {
            // Stays false unless the lookup completes and finds the id.
            bool hasPermission = false;
            try
            {
                // -1 is the sentinel for the current user and is replaced with vltCn.UserID; any
                // other value, including other negatives, is sent unchanged.
                if (userId == -1)
                    userId = vltCn.UserID;

                // Converted once, so the lambda compares against a local long instead of
                // converting for each returned permission.
                long permissId = PermissionMaster.GetPermissIdByEnum(permis);

                // Any() stops at the first permission whose Id equals the requested one, and an
                // empty permission list gives false.
                hasPermission = vltCn.WebServiceManager.AdminService.GetPermissionsByUserId(userId).Any(p => p.Id == permissId);
            }
            catch (Exception ex)
            {
                // Any failure inside the try, including a null connection, is rethrown as a plain
                // Exception whose message is the method name followed by the original message, as
                // in "UserHasPermission: <text>". The original exception is not attached as the
                // inner exception.
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return hasPermission;
        }

        /// <summary>
        /// Permission to set vault options
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="userId">-1 to check current user</param>
        /// <returns></returns>
        public static bool UserIsVaultOptionWriter(Connection vltCn, long userId = -1)
        {
            // Permission to change vault options, checked through the same lookup; the userId
            // sentinel -1 is passed on unchanged.
            return PermissionMaster.UserHasPermission(Permissions.VaultOptionsSet, vltCn, userId);
        }

        /// <summary>
        /// Permission for full control
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="userId">-1 to check current user</param>
        /// <returns></returns>
        public static bool UserIsAdministrator(Connection vltCn, long userId = -1)
        {
            // Administrator here means holding ManageSite, so a user who has other administrative
            // permissions but lacks ManageSite is reported as not an administrator.
            return PermissionMaster.UserHasPermission(Permissions.ManageSite, vltCn, userId);
        }

    }
}
