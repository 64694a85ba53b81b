/*
 * Holds one ERP data tab for display: its name, its PL name, a numeric value that identifies the
 * tab, and a visibility flag. Only a change to Visible raises PropertyChanged, and it uses an
 * empty property name, which by the INotifyPropertyChanged convention tells bound views that all
 * properties may have changed.
 */
using System.ComponentModel;

namespace ErpCnn2g.LocalConfiguration
{
    /// <summary>
    /// Modell für die Anzeige der ERP-Tabs in den Local-Configurations.
    /// </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    public partial class LocalConfigErpDataTab : INotifyPropertyChanged
    {
        private int visible;
        private int tabValue;

        public string DisplayName { set; get; }

        public string PlDisplayName { set; get; }

        public int Value
        {
            get
            {
                return tabValue;
            }
            set
            {
                tabValue = value;
            }
        }

        public int Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
                // The event starts with an empty delegate, so it can be raised here without a null
                // check.
                this.PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Erzeugt ein LocalConfigErpDataTab
        /// </summary>
        internal LocalConfigErpDataTab()
        {
        }
    }
}
