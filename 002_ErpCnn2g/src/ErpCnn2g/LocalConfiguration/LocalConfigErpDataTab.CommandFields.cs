/*
 * Holds the class id, GUID and create-tab flag of one ERP data tab; GetTabs fills them from the
 * ClassId, Guid and CreateTab child elements of each ErpDataTab.
 */
using System;

namespace ErpCnn2g.LocalConfiguration
{
    public partial class LocalConfigErpDataTab
    {
        private string _classId;
        private string _guid;
        /// <summary>
        /// Stays false when the CreateTab element is missing, because GetEnableCommnadValue returns
        /// false then.
        /// </summary>
        private bool _createTab;

        internal string ClassId { get => _classId; set => _classId = value; }
        internal string Guid { get => _guid; set => _guid = value; }
        internal bool CreateTab { get => _createTab; set => _createTab = value; }
    }
}
