using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Načítá Flag kódy ve tvaru |FLAG| z popisu (Description)
    /// kategorií, definic životních cyklů a stavů životních cyklů
    /// </summary>
    public class Flags
    {
        /// <summary>
        /// Values are distinct powers of two so several flags found in one description add up to a
        /// unique bit mask; a new member needs the next unused power of two.
        /// </summary>
        public enum CategoryFlags
        {
            NoFlag = 0,
            PURCH = 1,
            MFG = 2,
            ITEMFILEREV = 4,    // verze souboru = revize itemu
            NOTALLOWEDASITEMASSOC = 8,  // zakázáno jako vazba v itemu
            NOTALLOWEDASITEMATTMT = 16,  // zakázáno jako příloha v itemu
            NOTALLOWEDASCOITEMASSOC = 32,  // zakázáno jako vazba v ECO
            NOTALLOWEDASCOFILEASSOC = 64,  // zakázáno jako vazba v ECO
            IGNOREFILEITEMASSOCPOLICY = 128,  // ignorovat povinnost mít FILE vazbu v Item
            NOBOM = 256,  // item or file can't have simple BOM components
            IGNOREPOLICY = 512
        }

        /// <summary>
        /// HasFlag adds the values of matched names, so members must stay distinct powers of two
        /// for the sums to stay unambiguous.
        /// </summary>
        public enum LfCycStateFlags
        {
            NoFlag = 0,
            WIP = 1,
            INREV = 2,
        }

        public enum LfCycleFlags
        {
            NoFlag = 0,
        }



        /// <summary>
        /// The constructor calls the lifecycle service once, so later state and lifecycle lookups
        /// work from this snapshot and do not see definitions added after construction.
        /// </summary>
        public Flags(Connection vaultConnection)
        {
            VltCn = vaultConnection;

            InitiateMe();  // cache na objekty definic životních cyklů a stavů
        }


        private Connection VltCn { get; set; }
        /// <summary>
        /// cache na objekty stavů životních cyklů
        /// </summary>
        private List<LfCycState> AllLfCycStates { get; set; }
        /// <summary>
        /// cache na objekty definic životních cyklů pro snížení počtu WS volání
        /// </summary>
        private IEnumerable<LfCycDef> AllLfCycles { get; set; }


        /// <summary>
        /// A state can appear in more than one lifecycle definition, so states are kept once per Id
        /// to give a flat lookup list.
        /// </summary>
        private void InitiateMe()
        {

            AllLfCycles = VltCn.WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions();
            AllLfCycStates = new List<LfCycState>();

            foreach (LfCycDef lfCyc in AllLfCycles)
            {
                foreach (LfCycState lfCycSt in lfCyc.StateArray)
                {
                    if (!AllLfCycStates.Exists(s => s.Id == lfCycSt.Id))
                    {
                        AllLfCycStates.Add(lfCycSt);
                    }
                }
            }

        }

        /// <summary>
        /// Určuje, zda flagy kategorie uvedené v jejím popisu odpovídají dotazovanému qryFlag
        /// </summary>
        /// <param name="catId">id kategorie</param>
        /// <param name="qryFlag">hledaná informace</param>
        /// <returns> true = flagy kategorie obsažené v qryFlag dávají dohromady právě qryFlag</returns>
        public bool HasFlag(long catId, CategoryFlags qryFlag)
        {
            // Ids below 1 are rejected before any vault lookup is made.
            if (catId < 1)
            {
                throw new Exception("Invalid category Id: " + catId.ToString());
            }

            var cat = VltCn.CategoryManager.FindCategory(catId);
            if (cat == null)
            {
                throw new Exception("Category not found by Id " + catId.ToString());
            }

            int confirmedFlags = 0;
            int sumOfFilterFlags = 0;

            // The search is by enum member name between pipes and is case-sensitive, so "|purch|"
            // does not match PURCH.
            foreach (CategoryFlags flagName in Enum.GetValues(typeof(CategoryFlags)))
            {
                // Matching is by substring, so "|MFG|" is also found inside a description such as
                // "|PURCH|MFG|".
                if (cat.Description.Contains("|" + flagName.ToString() + "|"))
                {
                    // Every flag found counts toward sumOfFilterFlags, including flags outside
                    // qryFlag; this sum is used only to decide the NoFlag case.
                    sumOfFilterFlags = sumOfFilterFlags + ((int)flagName);

                    if (Ixsato.EVVETIA.Common4VLT.Enums.IsSet(flagName, qryFlag))
                    {
                        // Only the found flags that are also in qryFlag are added. For qryFlag =
                        // PURCH|MFG (3), a description with only "|PURCH|" gives 1 and returns
                        // false; with both it gives 3 and returns true.
                        confirmedFlags = confirmedFlags + ((int)flagName);
                    }
                }
            }

            // dotaz na NoFlag je pravdivý jen tehdy, když není definován žádný flag
            if (qryFlag == CategoryFlags.NoFlag && sumOfFilterFlags > 0)
            {
                // -1 can never equal a flag value, so a NoFlag query on a description holding any
                // flag always returns false.
                confirmedFlags = -1;
            }

            // Flags found that are not in qryFlag do not affect the result, so "|PURCH|NOBOM|"
            // still satisfies a PURCH query.
            return confirmedFlags == (int)qryFlag;
        }

        /// <summary>
        /// Určuje, zda flagy stavu životního cyklu uvedené v jeho popisu odpovídají dotazovanému qryFlag
        /// </summary>
        /// <param name="lfCycStateId">id stavu životního cyklu</param>
        /// <param name="qryFlag">hledaná informace</param>
        /// <returns> true = flagy stavu obsažené v qryFlag dávají dohromady právě qryFlag</returns>
        public bool HasFlag(long lfCycStateId, LfCycStateFlags qryFlag)
        {
            if (lfCycStateId < 1)
            {
                throw new Exception("Invalid LifeCycle state Id: " + lfCycStateId.ToString());
            }

            // The state is looked up in the cache filled by the constructor, not in the vault, so
            // a state missing from the snapshot throws here.
            var lfCycSt = AllLfCycStates.FirstOrDefault(s => s.Id == lfCycStateId);
            if (lfCycSt == null)
            {
                throw new Exception("LifeCycle state not found by Id " + lfCycStateId.ToString());
            }

            int confirmedFlags = 0;
            int sumOfFilterFlags = 0;

            foreach (LfCycStateFlags flagName in Enum.GetValues(typeof(LfCycStateFlags)))
            {
                if (lfCycSt.Descr.Contains("|" + flagName.ToString() + "|"))
                {
                    sumOfFilterFlags = sumOfFilterFlags + ((int)flagName);

                    if (Ixsato.EVVETIA.Common4VLT.Enums.IsSet(flagName, qryFlag))
                    {
                        confirmedFlags = confirmedFlags + ((int)flagName);
                    }
                }
            }


            // dotaz na NoFlag je pravdivý jen tehdy, když není definován žádný flag
            if (qryFlag == LfCycStateFlags.NoFlag && sumOfFilterFlags > 0)
            {
                confirmedFlags = -1;
            }

            return confirmedFlags == (int)qryFlag;
        }

        /// <summary>
        /// Určuje, zda flagy definice životního cyklu uvedené v jejím popisu odpovídají dotazovanému qryFlag
        /// </summary>
        /// <param name="lfCycleId">id definice životního cyklu</param>
        /// <param name="qryFlag">hledaná informace</param>
        /// <returns> true = flagy definice obsažené v qryFlag dávají dohromady právě qryFlag</returns>
        public bool HasFlag(long lfCycleId, LfCycleFlags qryFlag)
        {
            // Invalid and unknown lifecycle Ids throw from GetLfCycDefById.
            var lfDef = GetLfCycDefById(lfCycleId);

            int confirmedFlags = 0;
            int sumOfFilterFlags = 0;

            // LfCycleFlags holds only NoFlag, so this returns true only for a NoFlag query on a
            // description without "|NoFlag|".
            foreach (LfCycleFlags flagName in Enum.GetValues(typeof(LfCycleFlags)))
            {
                if (lfDef.Descr.Contains("|" + flagName.ToString() + "|"))
                {
                    sumOfFilterFlags = sumOfFilterFlags + ((int)flagName);

                    if (Ixsato.EVVETIA.Common4VLT.Enums.IsSet(flagName, qryFlag))
                    {
                        confirmedFlags = confirmedFlags + ((int)flagName);
                    }
                }
            }

            // dotaz na NoFlag je pravdivý jen tehdy, když není definován žádný flag
            if (qryFlag == LfCycleFlags.NoFlag && sumOfFilterFlags > 0)
            {
                confirmedFlags = -1;
            }

            return confirmedFlags == (int)qryFlag;
        }


        /// <summary>
        /// filtruje všechny kategorie uvedené třídy na ty, které mají k sobě nastaven Flag dle query
        /// </summary>
        /// <param name="classId">Enums.ClassIds</param>
        /// <param name="qryFlag">CategoryFlags, podle kterého se filtruje</param>
        /// <returns> Enumerable EntityCategories poskytující jen kategorie s daným flagem </returns>
        public IEnumerable<EntityCategory> GetCatsByClassIdAndCatFlag(Enums.ClassIds classId, CategoryFlags qryFlag)
        {
            List<EntityCategory> matchedCategories = new List<EntityCategory>();
            // The class Id goes to the vault as its enum name.
            EntityCategory[] vaultCats = VltCn.CategoryManager.GetAvailableCategories(classId.ToString());

            foreach (var cat in vaultCats)
            {
                // Each category goes through the same exact-match rule, so a combined qryFlag
                // keeps only categories that carry every flag in it.
                if (HasFlag(cat.ID, qryFlag))
                {
                    matchedCategories.Add(cat);
                }
            }

            return matchedCategories;

        }


        /// <summary>
        /// Projede všechny stavy lifecycle definice a zjistí, zda kterýkoliv z nich vyhovuje zadanému flagu
        /// </summary>
        /// <param name="lfCycleId">id definice LfCycle</param>
        /// <param name="qryFlag"> query Flag</param>
        /// <returns>true = nalezen alespoň 1 stav splňující query flag, false = ani jeden</returns>
        public bool AnyStateInLfCycDefContainsFlag(long lfCycleId, LfCycStateFlags qryFlag)
        {
            var lfDef = GetLfCycDefById(lfCycleId);

            // A definition with a null or empty StateArray returns false.
            if (lfDef.StateArray != null && lfDef.StateArray.Any())
            {
                foreach (var lfState in lfDef.StateArray)
                {
                    // A state Id missing from the state cache makes HasFlag throw, which stops the
                    // search.
                    if (HasFlag(lfState.Id, qryFlag))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Zjistí, jestli daná kategorie je označena jako PURCH (= purchasable)
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public bool CatIsPurchased(long categoryId)
        {
            return HasFlag(categoryId, CategoryFlags.PURCH);
        }




        private LfCycDef GetLfCycDefById(long lfCycleId)
        {
            LfCycDef lfDef = null;
            if (lfCycleId < 1)
            {
                throw new Exception("Invalid LifeCycle Id: " + lfCycleId.ToString());
            }

            lfDef = AllLfCycles.FirstOrDefault(s => s.Id == lfCycleId);
            if (lfDef == null)
            {
                throw new Exception("LifeCycle not found by Id " + lfCycleId.ToString());
            }
            return lfDef;
        }



    }
}
