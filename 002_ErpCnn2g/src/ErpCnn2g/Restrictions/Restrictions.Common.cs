/*
 * Gathers restriction warnings for Vault entities and lifecycle-state commands, passing item work
 * to RestrITEM and RawMatPolicy with the shared EcCore. Static checks yield one ResultItem per
 * entity. Dynamic checks gather warnings into one dictionary and attach each entry to the event
 * args. In manual ERP-to-connector mode the event args are matched by type; otherwise by class
 * name. Unsupported event args or item class ids throw WarningException before any checks run.
 */
using System;
using System.Collections.Generic;
using Ixsato.EVVETIA.Common4VLT.Enums;
using Ixsato.EVVETIA.Common4VLT.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using ErpCnn2g.Interfaces;
using Ixsato.EVVETIA.Common4VLT.Utilities;



namespace ErpCnn2g.Restrictions
{
    class Common
    {
        private readonly EcCore core;

        public Common(EcCore ec)
        {
            core = ec;
        }

        internal EcCore Core
        {
            get
            {
                return core;
            }
        }

        /// <summary>
        /// Runs lazily: nothing is fetched until the caller enumerates. Each entity gets its own
        /// dictionary, so an entity whose class id is not Item is still returned, with an empty
        /// Restrictions map.
        /// </summary>
        internal IEnumerable<ResultItem> GetStaticRestrictions(IEnumerable<IEntity> entities)
        {
            foreach (var entity in entities)
            {
                var warnings = new Dictionary<string, string>();

                switch (entity.EntityClassId)
                {
                    case ConstClassIds.Item:
                        {
                            var restrItem = new RestrITEM(Core);
                            // RestrITEM is given a one-element array, so its warnings belong only
                            // to this entity.
                            warnings.CollectPairs(restrItem.GetStaticRestrictions(new[] { entity }));
                            break;
                        }
                    default:
                        break;
                }

                // Rückgabe des Kompositums
                yield return new ResultItem()
                {
                    Restrictions = warnings,
                    VaultEntities = new [] { entity }
                };
            }
        }


        internal void GetDynamicRestrictions(WebServiceCommandEventArgs e)
        {
            var warnings = new Dictionary<string, string>();

            // Called first so that unsupported event args or item class ids throw WarningException
            // before any warning is gathered or added.
            GetEcEntityTypeByEventArgs(e);

            ///////////////////////
            // prüfen Entity-Restriktions ///////////////////////
            //
            if (BaOptions.Operation == Operation.Erp2CnnManual)
            {
                switch (e)
                {
                    case UpdateItemLifeCycleStateCommandEventArgs itemEventArgs:
                        {
                            var restrItem = new RestrITEM(Core);
                            // RestrITEM writes raw-material warnings into the ref dictionary and
                            // returns the lifecycle warnings separately, so both end up in
                            // warnings.
                            var otherRestrs = restrItem.GetDynamicRestrictions(e, ref warnings);
                            warnings.CollectPairs(otherRestrs);
                            break;
                        }
                    default:
                        {
                            #region ausserhalb diesem UseCase
                            break;
                            #endregion ausserhalb diesem UseCase
                        }
                }
            }
            else
            {
                var tn = e.GetType().Name;
                switch (tn)
                {
                    // Item Lifecycle
                    case "UpdateItemLifeCycleStateCommandEventArgs":
                        {
                            var restrItem = new RestrITEM(Core);
                            var otherRestrs = restrItem.GetDynamicRestrictions(e, ref warnings);
                            warnings.CollectPairs(otherRestrs);
                            break;
                        }

                    // ChangeOrder Lifecycle on CO OK
                    case "UpdateChangeOrderLifeCycleStateCommandEventArgs":
                        {
                            // Change-order and file lifecycle commands add no warnings here, and
                            // other class names match no case and also add none.
                            break;
                        }

                    case "UpdateFileLifeCycleStateCommandEventArgs":
                        {
                            #region ausserhalb diesem UseCase
                            break;
                            #endregion ausserhalb diesem UseCase
                        }
                }
            }

            // Raw Material Policy
            // Nur prüfen wenn: Nicht Freigegeben -> Freigegeben oder In Bearbeitung -> Freigegeben
            var lifeCycleStateCmd = e as UpdateItemLifeCycleStateCommandEventArgs;
            // Only item lifecycle commands reach the raw-material policy, and only outside manual
            // mode.
            if (lifeCycleStateCmd != null)
            {
                switch (BaOptions.Operation)
                {
                    case Operation.Erp2CnnManual:
                    {
                        break;
                    }
                    default:
                    {
                        new RawMatPolicy(Core).GetRestrictions(lifeCycleStateCmd);
                        break;
                    }
                }
            }

            // Each key/value pair becomes one ExtensionRestriction on the event args; this is the
            // only way these warnings reach the caller.
            foreach (var warning in warnings)
            {
                e.AddRestriction(new ExtensionRestriction(warning.Key, warning.Value));
            }
        }

        /// <summary>
        /// Builds an Item entity type from the item id, its first lifecycle state and the target
        /// state. Only item lifecycle commands on the Item class are supported.
        /// </summary>
        internal IEcEntityType GetEcEntityTypeByEventArgs(WebServiceCommandEventArgs e)
        {
            IEcEntityType ecEntType = null;

            switch (e.GetType().Name)
            {
                case "UpdateItemLifeCycleStateCommandEventArgs":
                    {
                        var cmd = (UpdateItemLifeCycleStateCommandEventArgs)e;
                        switch (cmd.ItemId.ClassId)
                        {
                            case ConstClassIds.Item:
                                {
                                    ecEntType = new Item(Core, cmd.ItemId.Iid, cmd.FirstLifeCycStateId, cmd.LifeCycleStateId);
                                    break;
                                }
                            default:
                                {
                                    throw new System.ComponentModel.WarningException("Not supported ClassId " + cmd.ItemId.ClassId);
                                }
                        }
                        break;
                    }

                default:
                    {
                        throw new System.ComponentModel.WarningException("Not supported EventArgs-Class " + e.GetType().Name);
                    }
            }
            return ecEntType;
        }


        /// <summary>
        /// Wraps a value in guillemets for messages, e.g. "A1" becomes «A1»; null becomes an empty
        /// string.
        /// </summary>
        internal static string Enclose(string s)
        {
            return (s != null) ? "«" + s + "»" : "";
        }
    }
}
