/*
 * A plain data holder for one application's licence details, with settable auto-properties and no
 * validation, so each value keeps its type's default until a caller assigns it.
 */
using System;

namespace ErpCnn2g.LicCommon
{
    public class LicenceInfo
    {
        public LicenceInfo()
        {
        }

        public int AppId { get; set; }
        public string AppName { get; set; }
        public int FeatureCode { get; set; }
        /// <summary>
        /// If never set, Expiry holds DateTime.MinValue.
        /// </summary>
        public DateTime Expiry { get; set; }
        public string FfnApiKey { get; set; }
        public string FfnStandaloneLic { get; set; }
        public string HardwareId { get; set; }
        public string ShopText { get; set; }
        public string ShopURL { get; set; }
        public string Status { get; set; }
        public string TokenAndLicenceFolderPath { get; set; }
        public string Type { get; set; }
    }
}
