/*
 * Converts between the XML serialization types and the in-memory types for the login history, the
 * command items and the ERP data tabs. Each method builds new objects and a new list, copying
 * fields one by one, so changing the result never changes the source objects. The LocalConfig load
 * path uses the To… methods toward the in-memory types, and the save path uses the …Xml methods
 * toward the serialization types.
 */
using ErpCnn2g.LocalConfiguration;
using System.Collections.Generic;

namespace ErpCnn2g.LocalConfiguration
{
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    internal static class LocalConfigConvertExtension
    {
        static LocalConfigConvertExtension()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(LocalConfigConvertExtension));
        }

        /// <summary>
        /// The XML history must have a non-null element list; the foreach throws if it is null.
        /// </summary>
        internal static LocalConfigLoginHistory ToLoginHistory(this LocalConfigLoginHistoryXml lhXml)
        {
            LocalConfigLoginHistory loginHistory = new LocalConfigLoginHistory
            {
                ServerName = lhXml.ServerName,
                LastVault = lhXml.LastVault,
                LoginHistoryElements = new List<LocalConfigLoginHistoryElement>()
            };
            foreach (var LoginHistoryElementXml in lhXml.LoginHistoryElements)
            {
                loginHistory.LoginHistoryElements.Add(new LocalConfigLoginHistoryElement
                {
                    ServerName = LoginHistoryElementXml.ServerName,
                    LastVault = LoginHistoryElementXml.LastVault
                });
            }
            return loginHistory;
        }

        internal static LocalConfigLoginHistoryXml ToLoginHistoryXml(this LocalConfigLoginHistory lh)
        {
            var loginHistoryXml = new LocalConfigLoginHistoryXml
            {
                ServerName = lh.ServerName,
                LastVault = lh.LastVault,
                LoginHistoryElements = new List<LocalConfigLoginHistoryElementXml>()
            };
            // Each element is copied into a new XML element, so the returned object shares no
            // elements with the working history.
            foreach (var loginHistoryElement in lh.LoginHistoryElements)
            {
                loginHistoryXml.LoginHistoryElements.Add(new LocalConfigLoginHistoryElementXml
                {
                    ServerName = loginHistoryElement.ServerName,
                    LastVault = loginHistoryElement.LastVault
                });
            }

            return loginHistoryXml;
        }


        internal static List<LocalConfigCommandItem> ToLocalConfigCommandItems(this List<LocalConfigCommandItemXml> lcciXmls)
        {
            List<LocalConfigCommandItem> cmdItems = new List<LocalConfigCommandItem>();
            lcciXmls.ForEach(cmdItemXml => cmdItems.Add(new LocalConfigCommandItem
            {
                DisplayName = cmdItemXml.DisplayName,
                ClassId = cmdItemXml.ClassID,
                Guid = cmdItemXml.Guid,
                EnabledForExportOnRequest = cmdItemXml.EnabledForExportOnRequest
            }));
            return cmdItems;
        }

        internal static List<LocalConfigCommandItemXml> ToLocalConfigCommandXmlItems(this List<LocalConfigCommandItem> lccis)
        {
            List<LocalConfigCommandItemXml> cmdItemXmls = new List<LocalConfigCommandItemXml>();
            // The constructor order is display name, GUID, then class ID, matching the property
            // order used here. The export flag is set afterwards, replacing the XML type's default
            // of true.
            lccis.ForEach(cmdItem => cmdItemXmls.Add(new LocalConfigCommandItemXml(cmdItem.DisplayName, cmdItem.Guid, cmdItem.ClassId)
            {
                EnabledForExportOnRequest = cmdItem.EnabledForExportOnRequest
            }));
            return cmdItemXmls;
        }

        internal static List<LocalConfigErpDataTab> ToErpDataTabs(this List<LocalConfigErpDataTabXml> lcedtXmls)
        {
            var erpDataTabs = new List<LocalConfigErpDataTab>();
            lcedtXmls.ForEach(dataTabXml =>
            {
                erpDataTabs.Add(new LocalConfigErpDataTab
                {
                    DisplayName = dataTabXml.DisplayName,
                    PlDisplayName = dataTabXml.PlDisplayName,
                    Value = dataTabXml.Value,
                    Visible = dataTabXml.Visible
                });
            });
            return erpDataTabs;
        }

        internal static List<LocalConfigErpDataTabXml> ToErpDataXmlTabs(this List<LocalConfigErpDataTab> lcedts)
        {
            List<LocalConfigErpDataTabXml> erpDataTabXml = new List<LocalConfigErpDataTabXml>();
            // Uses the four-argument constructor so the stored PlDisplayName is kept unchanged
            // instead of being rebuilt from the display name.
            lcedts.ForEach(dataTab => erpDataTabXml.Add(new LocalConfigErpDataTabXml(dataTab.DisplayName, dataTab.PlDisplayName, dataTab.Value, dataTab.Visible)));
            return erpDataTabXml;
        }
    }
}
