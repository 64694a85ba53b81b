/*
 * Holds the values for one item record (number, category, title, description, unit, revision,
 * lifecycle state and a map of property definitions to values) and renders them as a multi-line
 * text dump. The constructor fills in empty strings and a -1 state id, which lets ToString tell an
 * unset state apart from a real one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class ItemPropertyData
    {
        public ItemPropertyData(string itemNumber = "", Cat category = null)
        {
            this.Number = itemNumber;
            this.Category = category;

            this.Title = "";
            this.Description = "";
            // -1 marks no lifecycle state, because ToString prints the state line only for values
            // above -1, so 0 and up are shown.
            this.LfCycStateId = -1;

            // Starts empty, so ToString reports a count of 0 and loops over nothing instead of
            // meeting a null map.
            this.PropVals = new Dictionary<PropertyDefinition, object>();
        }

        #region Properties
        public string Number { get; set; }
        public Cat Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public UnitOfMeasure Uom { get; set; }
        public string Revision { get; set; }
        public Int64 LfCycStateId { get; set; }
        public Dictionary<PropertyDefinition, object> PropVals { get; set; }
        public Item _Item { get; set; }
        #endregion Properties


        #region Methods
        /// <summary>
        /// Builds one CRLF-terminated line per field. The Category, UOM and Revision lines are left
        /// out when null, while Number, Title and Detail always print, even when empty. Each
        /// property value follows on its own tab-indented line under its display name, and _Item is
        /// never printed.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _sb = new System.Text.StringBuilder();

            _sb.AppendFormat("[Number]: [{0}]\r\n", Number);
            if (this.Category != null)
                _sb.AppendFormat("[Category]: [{0}]\r\n", Category.Name);
            _sb.AppendFormat("[Title]: [{0}]\r\n", Title);
            _sb.AppendFormat("[Detail]: [{0}]\r\n", Description);
            if (this.Uom != null)
                _sb.AppendFormat("[UOM]: [{0} ({1})]\r\n", Uom.Abbr, Uom.UnitName);
            if (this.Revision != null)
                _sb.AppendFormat("[Revision]: [{0}]\r\n", Revision);
            if (LfCycStateId > -1)
                _sb.AppendFormat("[StateId]: [{0}]\r\n", LfCycStateId);

            _sb.AppendFormat("UDPs: [UDP count={0}]\r\n", PropVals.Count);
            foreach (KeyValuePair<PropertyDefinition, object> _kp in PropVals)
                _sb.AppendFormat("\t[{0}]: [{1}]\r\n", _kp.Key.DisplayName, _kp.Value);

            return _sb.ToString();
        }
        #endregion Methods
    }
}
