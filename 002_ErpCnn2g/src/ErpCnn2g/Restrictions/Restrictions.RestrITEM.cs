using System.Collections.Generic;
using System.Linq;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.Enums;
using Ixsato.EVVETIA.Common4VLT.Extensions;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using ErpCnn2g.Interfaces;

namespace ErpCnn2g.Restrictions
{
    /// <summary>
    /// Item checks for lifecycle updates and static queries. Only the master of the first fetched
    /// item is inspected.
    /// </summary>
    class RestrITEM : IEcRestrictions
    {
        private EcCore core;
        private ItemMaster itemMaster;
        private ItemRevision[] itemRevisions;

        private EcCore Ec
        {
            get
            {
                return core;
            }
            set
            {
                core = value;
            }
        }

        private ItemMaster IM
        {
            get
            {
                return itemMaster;
            }
            set
            {
                itemMaster = value;
            }
        }

        private ItemRevision[] Items
        {
            get
            {
                return itemRevisions;
            }
            set
            {
                itemRevisions = value;
            }
        }

        public RestrITEM(EcCore ec)
        {
            Ec = ec;
        }

        /// <summary>
        /// Raw material warnings go into the ref dictionary. The returned dictionary holds the
        /// restriction of a state that is none of the converted states and the RestrictByLfCycle
        /// results, so callers must merge both.
        /// </summary>
        public Dictionary<string, string> GetDynamicRestrictions(
            WebServiceCommandEventArgs eventArgs,
            ref Dictionary<string, string> warnings)
        {
            var items = Ec.Connection.WebServiceManager.ItemService
                .GetItemsByIds(((UpdateItemLifeCycleStateCommandEventArgs)eventArgs).ItemIds);

            // Throws if no item comes back for the given ids.
            IM = new ItemMaster(Ec.Connection, items[0].MasterId);

            // hier muss differenziert werden zwischen bestehende Items oder neue Items (die inzwischen kein "-" und keinen "%" mehr im Name haben, sondern nach Vault-Format #####IDBL)
            // bei neuem Items ist folgendes nicht zu prüfen
            if (Ec.Settings.Connection.Session.Name.ContainsNot("New") // Autodesk in seiner Doppelzüngigkeit ersetzt intern alle #########-Format durch their preferred / vorgezogenes New####IDBL

                // UND IM-Props nicht ermöglicht Precatalog oder Catalogcomponent!
                && IM.Properties.LifeCycleDefinitionId_Value != Ec.Settings.FilePropsIds.LifeCycleDefinitionId_Precat
                && IM.Properties.LifeCycleDefinitionId_Value != Ec.Settings.FilePropsIds.LifeCycleDefinitionId_Component
                
                && eventArgs.ServiceMethod != "WebServices.LifeCycleService.UpdateItemLifeCycleState")
            {
                // ohne Rahmenbedingung wird auch alles durchgewunken.

                // ehemalige Converter Exe, die nicht mehr in Bertieb ist, hat TTs-konform gecheckt, nur bei UpdateItemLifeCycleMethod zu checken

                // on store or checkout etc, just take over the store-status and exit the method
                var stateWarnings = new Dictionary<string, string>();
                var state = Ec.Connection.WebServiceManager.CustomEntityService
                    .GetLifeCycleStateById(items[0].LfCycStateId);
                // Warns, keyed by item number, whenever the first item's current state is none of
                // the three converted states.
                if (Ec.Settings.Connection.Session.Name.ContainsNot("New") && 
                    state.Name != ConstItemLifecycle.ConvertedEvo &&
                    state.Name != ConstItemLifecycle.ConvertedErp &&
                    state.Name != ConstItemLifecycle.ConvertedCcdm)
                {
                    stateWarnings.CollectPairs(
                        new[] {
                            new KeyValuePair<string, string>(
                                IM.Number,
                                ConstItemLifecycle.TransientTranslation[IM.LifeCycleState.Name]) });
                }
                return stateWarnings;
            }

            // variable declarations
            var warningsCommon = new Dictionary<string, string>();
            var dWarn = new Dictionary<string, string>();

            this.Items = items.Select(i => new ItemRevision(Ec.Connection, i)).ToArray();
            var restrictions = new Dictionary<string, string>();

            var trg = Ec.Connection.WebServiceManager.CustomEntityService
                .GetLifeCycleStateById(items[0].LfCycStateId);
            // if new lifecycle is Release_Prepare can be no restrictions
            if (
                Ec.Settings.Connection.Session.Name.ContainsNot("New") &&
                trg.Name != ConstItemLifecycle.ConvertedEvo &&
                trg.Name != ConstItemLifecycle.ConvertedErp &&
                trg.Name != ConstItemLifecycle.ConvertedCcdm)
            {
                restrictions.Add(IM.Number,
                    ConstItemLifecycle.TransientTranslation[IM.LifeCycleState.Name]);
            } // if CheckoutDone_OLD, no restrictions for checks
            else if (Ec.Settings.Connection.Session.Name.Contains(ConstItemLifecycle.CheckoutDone_OLD))
            {
                items[0].LfCycStateId = IM.LifeCycleStateId;
            }
            else // check whole item for restrictions
            {
                // Reached only when the session name contains "New" or the state is a converted
                // one, and the name does not contain CheckoutDone_OLD.
                warnings.CollectPairs(GetRestr_RawMatPolicy(this.Items));
            }
            warningsCommon.CollectPairs(dWarn);
            warningsCommon.CollectPairs(restrictions);
            // EnsureAndOverwrite lets a later value replace an existing key.
            foreach (var kvp in Ec.EnuProperty.RestrictByLfCycle(eventArgs))
                warningsCommon.EnsureAndOverwrite(kvp.Key, kvp.Value);
            return warningsCommon;
        }


        /// <summary>
        /// Fetches entities one at a time and skips ids that return nothing. An empty result
        /// returns no warnings.
        /// </summary>
        public Dictionary<string, string> GetStaticRestrictions(
            IEnumerable<IEntity> entities)
        {
            var warnings = new Dictionary<string, string>();

            // prepare for bulk
            var items = new List<Item>();

            // get items
            foreach (var entity in entities)
            {
                var item = Ec.Connection.WebServiceManager
                    .ItemService.GetItemsByIds(new[] { entity.EntityIID });
                if (item == null || item.Length < 1)
                    continue;
                items.AddRange(item);
            }

            if (items.Count == 0)
                return warnings;

            // do checks
            IM = new ItemMaster(Ec.Connection, items[0].MasterId);

            // bulk und TT warnings
            warnings.CollectPairs(Ec.EnuProperty.RestrictByLfCycle(IM.CbItem));

            // values restrictions effectively
            return warnings;
        }

        /// <summary>
        /// Returns null rather than an empty array when no transition applies. Both transitions are
        /// added together, or neither is.
        /// </summary>
        private Enums.EntityTransitions[] GetItemsTransitionsByEventArgs(
            UpdateItemLifeCycleStateCommandEventArgs itemEventArgs)
        {
            var entityTransitions = new List<Enums.EntityTransitions>();

            // wichtig für Eingang bzw. Ausgang aus dem Lifecycle-Zustand
            // nach einer Item- oder Dateitransition von Engineering Released ob Manufacturing Released, ist die Transition Item_OK oder File_OK
            if (Ec.Settings.Connection.Session.Name.ContainsNot("New") && // Erkenne einfach (als MultiSelect und unqualifizierten Zweit- oder Drittklicken)
                itemEventArgs.ItemConfigurationOption == ItemConfigurationOption.SingleItemOnly &&
                ((Item[])Ec.Connection.WebServiceManager.ItemService.GetItemsByIds(itemEventArgs.ItemIds))
                    .Where(i => i.LfCycStateId == Ec.Settings.LifecycleStates.ReleasedId ||
                                i.LfCycStateId == Ec.Settings.LifecycleStates.ConvertedCcdmId).Any(i => true))
            {
                // das eine item voraussetzend, ansonsten wird diese Lifecycle nicht im Context-Menù der genannte Lifecycle angeboten
                entityTransitions.Add(Enums.EntityTransitions.ItemMaster_OK);
                // wichtig für Eingang bzw. Ausgang aus dem Lifecycle-Zustand
                entityTransitions.Add(Enums.EntityTransitions.AsKonstruktion_OK);
            }

            return entityTransitions.Any() ? entityTransitions.ToArray() : null;
        }

        /// <summary>
        /// Builds an event args object so RawMatPolicy can run. Only items with a Werkstoff
        /// property instance are passed on, and both state ids fall back to 0 for an empty list.
        /// </summary>
        private Dictionary<string, string> GetRestr_RawMatPolicy(IEnumerable<ItemRevision> items)
        {
            var restrictions = new Dictionary<string, string>();

            restrictions.CollectPairs(
                new RawMatPolicy(Ec)
                    .GetRestrictions(
                        new UpdateItemLifeCycleStateCommandEventArgs
                            (Ec.Settings.Connection.Session.UserName,
                                ItemConfigurationOption.SingleItemOnly, 
                                items.Where(i => Ec.EnuPt.GetPropInstParamType(ConstClassIds.Entity, ConstPt.Werkstoff,
                                                     i.PropsValue.Properties) != null).Select(i => i.EntityMasterId).ToArray(),
                        items.FirstOrDefault()?.LfCycState.Id ?? 0, items.FirstOrDefault()?.ItemLfCycStateId ?? 0, string.Empty, string.Empty, string.Empty)
                    )
            );
            return restrictions;
        }
    }
}
