/*
 * Holds the browser's options with their defaults and reads or writes them through BaseConfigMap
 * against EcCore.Instance; DiBrowser's options dialog fills its controls from these properties and
 * calls Save when the user accepts.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ErpCnn2g.Utilities;

namespace ErpCnn2g.DataInterfaceBrowser
{
    [LicenseProvider(typeof(Ixsato.Licence.Common.LicenseStatusProvider))]
    public class DiBrowserCfg
    {
        /// <summary>
        /// These initial values must match Reset, which assigns the same five defaults again.
        /// </summary>
        bool mUseReverseOrder = true;
        int mLimitToMaxRecords = 1000;
        int mFilterCommDirValue = 5;
        int mApplyFilterDelay = 500;
        int mSimulateRequestReplyCustEntId = 202002059;

        /// <summary>
        /// Same license check as the browser form: it runs once per type, and the type cannot be
        /// used when validation throws.
        /// </summary>
        static DiBrowserCfg()
        {
            LicenseManager.Validate(typeof(DiBrowserCfg));
        }

        public bool UseReverseOrder
        {
            get { return mUseReverseOrder; }
            set { mUseReverseOrder = value; }
        }
        public int LimitToMaxRecords
        {
            get { return mLimitToMaxRecords; }
            set { mLimitToMaxRecords = value; }
        }
        public int FilterCommDirValue
        {
            get { return mFilterCommDirValue; }
            set { mFilterCommDirValue = value; }
        }
        public int ApplyFilterDelay
        {
            get { return mApplyFilterDelay; }
            set { mApplyFilterDelay = value; }
        }
        public int SimulateRequestReplyCustEntId
        {
            get { return mSimulateRequestReplyCustEntId; }
            set { mSimulateRequestReplyCustEntId = value; }
        }

        public void Reset()
        {
            UseReverseOrder = true;
            LimitToMaxRecords = 1000;
            FilterCommDirValue = 5;
            ApplyFilterDelay = 500;
            SimulateRequestReplyCustEntId = 202002059;
        }

        public void Load()
        {
            // Load and Save both hand this object and the EcCore singleton to BaseConfigMap.
            BaseConfigMap.ReadBase(this, EcCore.Instance);
        }

        public void Save()
        {
            BaseConfigMap.WriteBase(this, EcCore.Instance);
        }
    }
}
