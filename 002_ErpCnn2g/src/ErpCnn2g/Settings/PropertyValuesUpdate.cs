/*
 * Serializable settings holder for property value updates: three flags (enabled, sort values,
 * remove obsolete values) and a user group identity, each a property over a private field with no
 * checks.
 */
using System;

namespace ErpCnn2g.Settings
{
    [Serializable]
    public class PropertyValuesUpdate
    {
        private bool _enabled;
        private bool _sortValue;
        private bool _removeObsoleteValues;
        private VaultConfigIdentity _userGroup;

        public bool Enabled { get => _enabled; set => _enabled = value; }
        public bool SortValue { get => _sortValue; set => _sortValue = value; }
        public bool RemoveObsoleteValues { get => _removeObsoleteValues; set => _removeObsoleteValues = value; }
        public VaultConfigIdentity UserGroup { get => _userGroup; set => _userGroup = value; }
    }
}
