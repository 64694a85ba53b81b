/*
 * Holds one configured export command in memory: its display name, class ID, GUID and
 * export-on-request flag. It is filled from the XML command entries and written back to them by
 * the conversion extensions, and its static constructor checks the license once, before first use.
 */
using System.Runtime.CompilerServices;

namespace ErpCnn2g.LocalConfiguration
{
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    internal class LocalConfigCommandItem
    {
        private string displayName;

        private string classId;

        private string guid;

        private bool enabledForExportOnRequest;

        static LocalConfigCommandItem()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(LocalConfigCommandItem));
        }

        internal LocalConfigCommandItem()
        {
        }

        internal string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        internal string ClassId
        {
            get
            {
                return classId;
            }
            set
            {
                classId = value;
            }
        }

        internal string Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        internal bool EnabledForExportOnRequest
        {
            get
            {
                return enabledForExportOnRequest;
            }
            set
            {
                enabledForExportOnRequest = value;
            }
        }
    }
}
