using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Enums;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Ixsato.EVVETIA.Common4VLT.Enums;
using Ixsato.EVVETIA.Common4VLT.Extensions;
using ErpCnn2g.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace ErpCnn2g.Restrictions
{
    /// <summary>
    /// Checks the Werkstoff and WerkstoffMenge properties of items changing lifecycle state, either
    /// on the item itself or through its BOM parents. An empty result means the change may proceed.
    /// </summary>
    class RawMatPolicy
    {
        private EcCore Ec;

        private PropertyDefinition rawMatItemNumPropDef;
        private PropertyDefinition rawMatItemQtyPropDef;

        public RawMatPolicy(EcCore ecCore)
        {
            Ec = ecCore;

            InitiateMe();
        }

        private void InitiateMe()
        {

        }

        /// <summary>
        /// Resolved on first read and cached. Setting null forces a fresh lookup on the next read.
        /// </summary>
        private PropertyDefinition PropDef_RawMatItemNum
        {
            get
            {
                return rawMatItemNumPropDef = rawMatItemNumPropDef ?? Ec.EnuProperty.GetPropDefType(ConstClassIds.Item, ConstPt.Werkstoff);
            }
            set
            {
                rawMatItemNumPropDef = value;
            }
        }

        private PropertyDefinition PropDef_RawMatItemQty
        {
            get
            {
                return rawMatItemQtyPropDef = rawMatItemQtyPropDef ?? Ec.EnuProperty.GetPropDefType(ConstClassIds.Item, ConstPt.WerkstoffMenge);
            }
            set
            {
                rawMatItemQtyPropDef = value;
            }
        }

        /// <summary>
        /// Change Item Lifecycle to Manu. Released and
        /// item is contained in a BOM and item has raw mat
        /// </summary>
        internal Dictionary<string, string> GetRestrictions(UpdateItemLifeCycleStateCommandEventArgs e)
        {            
            var restrictions = new Dictionary<string, string>();

            // Change Item Lifecycle,
            // from any other lifecycle state to Manu. Released and 
            // item is contained in a BOM and item has no raw mat

            // first get the raw material item
            // to do that, get item
            var entType = Ec.GetEcEntityTypeByEventArgs(e);
            var itm = (Item)entType;

            // if any other LfCycState of this item is Manu. Released, skip this item (can be that there is a AsVorlage and a AsKonstruktion)
            if (itm.VaultEntity.EntityLifeCycleDefinition.StateArray
                .Where(s => itm.EntityLifeCycStates
                    .Select(i => (i.EntStatus.UsageId == s.ID) && (s.ID != e.LifeCycleStateId)).Any(x => x)).Any())
            {
                return new Dictionary<string, string>();
            }

            // get properties
            if ((itm.VaultEntity.PropertiesInternalNames.FirstOrDefault(i => i == ConstPt.Werkstoff) == null))
            {
                // Both property checks use the same key, but only one can be added because each
                // returns at once.
                restrictions.Add($"Item ValidRawMatBom" + "|" + itm.Number + "|" + itm.Revision + "|" + "missingPropDef",
                    "muss Eigenschaft Werkstoff enthalten (im Vorlage Reiter Stammdaten)");
                return restrictions;
            }
            if ((itm.VaultEntity.PropertiesInternalNames.FirstOrDefault(i => i == ConstPt.WerkstoffMenge) == null))
            {
                restrictions.Add($"Item ValidRawMatBom" + "|" + itm.Number + "|" + itm.Revision + "|" + "missingPropDef",
                    "muss Eigenschaft WerkstoffMenge enthalten (im Vorlage Reiter Stammdaten)");
                return restrictions;
            }

            // A missing property instance or a null value gives null, and TryParse of null fails.
            // The quantity is parsed with the current culture: "2,5" gives 2.5 under a German
            // culture but 25 under en-US.
            string rawMatItemNum = ((PropInst[])itm.PropsValue.Properties)
                    .FirstOrDefault(p => p.PropDefId == this.PropDef_RawMatItemNum.Id)?.Val?.ToString();
            string rawMatItemQty = ((PropInst[])itm.PropsValue.Properties)
                    .FirstOrDefault(p => p.PropDefId == this.PropDef_RawMatItemQty.Id)?.Val?.ToString();
            decimal dec_rawMatItemQty;
            var success = Decimal.TryParse(rawMatItemQty, out dec_rawMatItemQty);

            // Only parse success is tested, so a quantity of 0 or a negative quantity still
            // passes.
            if (!string.IsNullOrEmpty(rawMatItemNum) && success)
            {
                // skip all other rules below
                return new Dictionary<string, string>();
            }

            // get all BOM entries (as ItemId)
            var assocs = ((Item[])Ec.Connection.WebServiceManager.ItemService.GetItemsByIds(e.ItemIds))
                .SelectMany(i => i.ItemAssocArray)
                .Where(a => a.ChildRev == false &&
                            a.Typ == ItemAssocTyp.Dependency &&
                            a.Source == ItemAssocSrc.SOLIDWORKS &&
                            a.Physical == false)
                .ToArray();

            // no bom
            if (assocs == null || assocs.Length <= 0)
            {
                restrictions.Add($"Item ValidRawMatBom" + "|" + itm.Number + "|" + itm.Revision + "|" + assocs.Length,
                    "ist nicht in einer Baugruppe und hat kein checkbares bzw valides Rohmaterial");
                return restrictions;
            }
            // Each child (ToItem) is validated as a starting node, with recurse false.
            foreach (var assoc in assocs)
            {
                // get all items
                var items = Ec.Connection.WebServiceManager.ItemService
                    .GetItemsByIds(new[] { assoc.FromItemId, assoc.ToItemId });
                // get to item
                var item = items.FirstOrDefault(i => i.MasterId == assoc.ToItemMasterId);

                var validateRestrictions =
                    ItemHasValidRawMatBomNode(new ItemRevision(Ec.Connection, item));
                if (validateRestrictions.Count > 0)
                    restrictions.CollectPairs(validateRestrictions);
            }
            return restrictions;
        }


        /// <summary>
        /// looks for a bom parent that has a raw mat or a user input for raw mat
        /// </summary>
        internal Dictionary<string, string> ItemHasValidRawMatBomNode(ItemRevision item, bool recurse = false)
        {
            var restrictions = new Dictionary<string, string>();

            string rawMatItemNum = ((PropInst[])item.PropsValue.Properties)
                    .FirstOrDefault(p => p.PropDefId == this.PropDef_RawMatItemNum.Id)?.Val?.ToString();
            string rawMatItemQty = ((PropInst[])item.PropsValue.Properties)
                    .FirstOrDefault(p => p.PropDefId == this.PropDef_RawMatItemQty.Id)?.Val?.ToString();

            decimal dec_rawMatItemQty;
            var success = Decimal.TryParse(rawMatItemQty, out dec_rawMatItemQty);

            if (!string.IsNullOrEmpty(rawMatItemNum) && success)
            {
                // da Item in sich gültig hat, braucht man RekBom nicht zu betrachten.
                return restrictions;
            }

            // used to check, if item has any parent
            bool hasParent = false;
            // used to check, if item has any parent with valid raw mat
            bool foundValidRawMat = false;

            #region no rawMat on this item and no recursion, item has to be rawMatItemNum
            // no rawMat on this item and no recursion,
            // item has to be rawMatItemNum,
            // so compare raw mat dim (item has to have Hasse property) 
            // with composed dim of raw mat item (Blech → IDBL_5.0000_X_1500.0000X___ (Blechtafel braucht bisschen Luft nach unten))
            if (string.IsNullOrEmpty(rawMatItemNum) && recurse == false)
            {
                // check item's precio prop and composed dim

                var propHasse = ((PropInst[])item.PropsValue.Properties).FirstOrDefault(p => p.PropDef.DispName == "Hausinterne Kodierung" || p.PropDef.DispName == "House code");
                if (propHasse == null)
                {
                    restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision,
                        $"muss Werkstoff und Werkstoffmenge im Vorlage Reiter Stammdaten oder eine Baugruppe mit gültigem Item im Vorlage Reiter Stammdaten haben");
                    return restrictions;
                }

                // A computed code must appear in a calculated value whose name is contained in the
                // property name, compared case-insensitively.
                if (propHasse.IsComputed)
                {
                    var compDimProp = item.UtilityData.CalculatedValues.CalculatedValueArray
                        .FirstOrDefault(cv => propHasse.PropertyName.ToLower().Contains(cv.Name.ToLower()));
                    if (compDimProp == null)
                    {
                        restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "missingWerkstoffProps",
                            $"Werkstoff;WerkStoffMenge ist leer und hinterlegter Wert '{propHasse.PropDef.DispName}' ({propHasse?.Val}) " +
                            $"ist enthalten in Zeichnungsnummer " + Common.Enclose(compDimProp?.Value));
                    }
                    // Should Identical to Precio prop for rawMatItemNum
                    else if (propHasse.Val == null || !compDimProp.Value.Contains(propHasse.Val.ToString()))
                    {
                        restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "invalidWerkstoffProps",
                            $"'{propHasse.PropDef.DispName}' ({propHasse?.Val}) is nicht in Zeichnungsnummer " + Common.Enclose(compDimProp?.Value));
                    }
                }
                else
                // ist Zukauf
                {
                    if (propHasse.Val == null || propHasse.Val.ToString().IsMissing())
                    {
                        restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "missingWerkstoffProps",
                            $"Werkstoff;WerkStoffMenge ist leer und hinterlegter Wert '{propHasse.PropDef.DispName}' ({propHasse?.Val}) ");
                    }

                }

                return restrictions;
            }
            #endregion

            // get all BOM parents / top assemblies
            var parents = ((Item[])Ec.Connection.WebServiceManager.ItemService
                .GetParentsById(item.Item.Id, 0, true, ItemFilter.LatestReleased, null))
                .SelectMany(i => i.ItemAssocArray)
                .Where(a => a.ChildRev == false && a.Physical == false)
                .ToArray();


            #region no parents, item is a top assembly
            // no parent, item is a top assembly
            if (parents == null || parents.Length == 0)
            {
                // no parent and no rekursion, so item is a rekursion root, item has to have its own rawMatItemNum
                if (recurse == false)
                {
                    restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "parents",
                        "ist nicht ohne Werkstoffe im TTSheetmetal und kein Werkstoff-Child");
                    return restrictions;
                }
            }
            #endregion

            foreach (var parent in parents)
            {
                // Only Dependency links from SOLIDWORKS or USER count as parents. Any other link
                // leaves hasParent false.
                if (parent.Typ == ItemAssocTyp.Dependency &&
                    (parent.Source == ItemAssocSrc.SOLIDWORKS ||
                     parent.Source == ItemAssocSrc.USER))
                {
                    var items = Ec.Connection.WebServiceManager
                        .ItemService.GetItemsByIds(new[] { parent.FromItemId, parent.ToItemId });

                    var parentItem = items.FirstOrDefault(i => i.MasterId == parent.FromItemMasterId);

                    // found any parent
                    hasParent = true;

                    // check parent for valid raw mat
                    var restricts =
                        ItemHasValidRawMatBomNode(new ItemRevision(Ec.Connection, parentItem), true);
                    // recursive call
                    if (restricts.Count == 0)
                        foundValidRawMat = true;
                }
            }

            // These warnings arise for a starting item as well as while climbing: an item without
            // valid raw material of its own needs a parent that has it.
            if (hasParent == false)
            {
                // no parent found at all, so item is a root item
                restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "no parents",
                    $"hat keine BOM-Parents");
                return restrictions;
            }
            else if (hasParent == true && foundValidRawMat == false)
            {
                restrictions.Add($"Item ValidRawMatBom" + "|" + item.Number + "|" + item.Revision + "|" + "!foundValidRawMat",
                    $"hat keine BOM-Parents mit gültigen Werkstoffen im TTSheetmetal");
                return restrictions;
            }

            return restrictions;
        }




        /// <summary>
        /// Property presence is checked on the first item only, and First throws on an empty
        /// sequence. Two invalid items with the same name make Add throw.
        /// </summary>
        internal Dictionary<string, string> ItemsAreValid(IEnumerable<ItemRevision> items)
        {
            var restrictions = new Dictionary<string, string>();

            if ((items.First().Item as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Entity).PropertiesInternalNames.FirstOrDefault(i => i == ConstPt.Werkstoff) == null)
            {
                restrictions.Add($"Item ValidRawMatBom", "muss Eigenschaft Werkstoff haben");
                return restrictions;
            }
            if ((items.First().Item as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Entity).PropertiesInternalNames.FirstOrDefault(i => i == ConstPt.WerkstoffMenge) == null)
            {
                restrictions.Add($"Item ValidRawMatBom", "muss Eigenschaft WerkstoffMenge haben");
                return restrictions;
            }

            // comparing via one item
            foreach (var t in items)
            {

                var propValues =
                    t.Item.PropertiesInternal;
                // The cast throws if Werkstoff holds a non-string value. A null WerkstoffMenge
                // value gives null, and TryParse of null fails.
                string rawMatItemNum = (string)propValues[ConstPt.Werkstoff].Value;
                string rawMatItemQty = propValues[ConstPt.WerkstoffMenge].Value?.ToString();

                decimal dec_rawMatItemQty;
                var success = Decimal.TryParse(rawMatItemQty, out dec_rawMatItemQty);

                if (string.IsNullOrEmpty(rawMatItemNum) || !success)
                {
                    // invalid
                    restrictions.Add($"Item ValidRawMatBom|{t.Name}", "'" + propValues[ConstPt.Werkstoff].PropDef.DispName + "'" + " oder '" + propValues[ConstPt.WerkstoffMenge].PropDef.DispName + "' ist ungültig");
                }
            }

            return restrictions;
        }
    }
}
