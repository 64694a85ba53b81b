using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;
using System.Security;
using System.Text;
using System.Web;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Builds web-client, desktop-client and automation (ACR) links for one file, item or change
    /// order.
    /// </summary>
    public class LinkMaster
    {
        private Connection VltCn
        {
            get; set;
        }

        public IEntity VltEnt
        {
            get; private set;
        }

        private string AdmsBaseUrl
        {
            get; set;
        } = string.Empty;

        internal int SearchContext
        {
            get; private set;
        } = -1;

        /// <summary>
        /// Constructs objects for dealing with TC Links and VE Links
        /// </summary>
        /// <param name="vltCn">the object</param>
        /// <param name="vltEntity"></param>
        public LinkMaster(Connection vltCn, IEntity vltEntity)
        {
            VltCn = vltCn;
            VltEnt = vltEntity;
            string[] admsUrl = VltCn.WebServiceManager.DocumentService.Url.Split(new char[] { '/' });
            AdmsBaseUrl = string.Join("/", admsUrl, 0, 3) + "/";

            VeLinkServer = admsUrl[2];
            VeLinkVault = VltCn.Vault;
            // Default object id; each supported class overwrites it below.
            VeLinkObjectID = VltEnt.EntityName;

            // Any other entity class throws, so a constructed instance always has a type, an id
            // and a search context.
            switch (Enums.ParseClassId(vltEntity.EntityClass.ServerId))
            {
                case Enums.ClassIds.FILE:
                    SearchContext = 0;
                    VeLinkObjectType = "File";
                    // Files are identified by their full vault path, using the first folder that
                    // holds the file master; an empty folder result would throw here.
                    VeLinkObjectID = VltCn.WebServiceManager.DocumentService.GetFoldersByFileMasterId(VltEnt.EntityMasterId)[0].FullName + "/" + VltEnt.EntityName;
                    break;
                case Enums.ClassIds.ITEM:
                    SearchContext = 1;
                    VeLinkObjectType = "ItemRevision";
                    VeLinkObjectID = VltEnt.EntityName;
                    break;
                case Enums.ClassIds.CO:
                    SearchContext = 2;
                    VeLinkObjectType = "ECO";
                    VeLinkObjectID = VltEnt.EntityName;
                    break;
                default:
                    throw new Exception(Common4VLT.Properties.Resources.UnsupportedEntityType + ": '" + VltEnt.EntityClass.ServerId + "'");
            }
        }

        /// <summary>
        /// constructs and returns a hyperlink for a Vault Client deep link to a file object
        /// </summary>
        public string TcLinkMaster
        {
            get
            {
                Uri uriVault = new Uri(VltCn.WebServiceManager.InformationService.Url);
                // Scheme, host and a non-default port of the service URL are used; the vault name
                // is escaped as a path segment.
                string webUrl = uriVault.Scheme + "://" + uriVault.Authority + "/AutodeskTC/" + Uri.EscapeDataString(VltCn.Vault) + "/";

                switch (Enums.ParseClassId(VltEnt.EntityClass.ServerId))
                {
                    case Enums.ClassIds.FILE:
                        webUrl = webUrl + "explore/file";
                        break;
                    case Enums.ClassIds.ITEM:
                        webUrl = webUrl + "items/item";
                        break;
                    case Enums.ClassIds.CO:
                        webUrl = webUrl + "changeorders/changeorder";
                        break;
                    default:
                        throw new Exception(Common4VLT.Properties.Resources.UnsupportedEntityType + ": " + VltEnt.EntityClass.ServerId);
                }
                // The link points at the master id, so it follows the latest version rather than
                // the version this instance was built from.
                webUrl = webUrl + string.Format("/{0}", VltEnt.EntityMasterId);

                return webUrl;
            }
        }

        [Obsolete("Untested/unsupported under Vault 2024")]
        public string TcSearchResult
        {
            get
            {
                Uri uriVault = new Uri(VltCn.WebServiceManager.InformationService.Url);
                return $"{uriVault.Scheme}://{uriVault.Authority}/AutodeskTC/{Uri.EscapeDataString(VltCn.Vault)}/explore?search={Uri.EscapeDataString(VltEnt.EntityName)}&searchContext={this.SearchContext}";
            }
        }

        public string VeLinkAsHttp
        {
            get
            {
                // The object id and the vault name are URL-encoded; the object type (File,
                // ItemRevision, ECO) is inserted as it is.
                string escapedObjectId = HttpUtility.UrlEncode(VeLinkObjectID);
                return AdmsBaseUrl + "AutodeskDM/Services/EntityDataCommandRequest.aspx?Vault=" + HttpUtility.UrlEncode(VeLinkVault) + "&ObjectId=" + escapedObjectId + "&ObjectType=" + VeLinkObjectType + "&Command=Select";
            }
        }

        /// <summary>
        /// VE (velink) server name
        /// </summary>
        public string VeLinkServer { get; private set; }
        /// <summary>
        /// VE (velink) Vault Name
        /// </summary>
        public string VeLinkVault { get; private set; }
        /// <summary>
        /// VE (velink) Object Type {file,itemrevision}
        /// </summary>
        public string VeLinkObjectType { get; private set; }

        /// <summary>
        /// VE (velink) Object ID - for files should be full path e.g. $/designs/abc/
        /// Items should be the Item name, CO is the CO Name
        /// </summary>
        public string VeLinkObjectID { get; private set; }

        /// <summary>
        /// Dynamic Object based on file/item/co for Automation data (ACR) - used in Outlook email right click
        /// https://help.autodesk.com/view/VLTPR/2022/ENU/?guid=GUID-8CC28BED-61C5-43DC-8A11-5D213F5592F0
        /// </summary>
        public string VeLinkAcrContents
        {
            get
            {
                return GetAcrContents(VeLinkServer, VeLinkVault, VeLinkObjectType, VeLinkObjectID);
            }
        }

        /// <summary>
        /// Returns an empty string when the object type is blank; values are escaped for XML, so
        /// names containing '&lt;' or '&amp;' read back as they are.
        /// </summary>
        public static string GetAcrContents(string vltServer, string vaultName, string objectType, string objectID)
        {
            string output = string.Empty;

            if (!string.IsNullOrWhiteSpace(objectType))
            {
                StringBuilder sb = new StringBuilder($"<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine);
                sb.AppendFormat($"<ADM xmlns=\"http://schemas.autodesk.com/msd/plm/ExplorerAutomation/2004-11-01\">" + Environment.NewLine);
                sb.AppendFormat("<Server>{0}</Server>" + Environment.NewLine, SecurityElement.Escape(vltServer));
                sb.AppendFormat("<Vault>{0}</Vault>" + Environment.NewLine, SecurityElement.Escape(vaultName));
                sb.AppendFormat($"  <Operations>" + Environment.NewLine);
                sb.AppendFormat("    <Operation ObjectType=\"{0}\">" + Environment.NewLine, SecurityElement.Escape(objectType));
                sb.AppendFormat("      <ObjectID>{0}</ObjectID>" + Environment.NewLine, SecurityElement.Escape(objectID));
                sb.AppendFormat($"      <Command>Select</Command>" + Environment.NewLine);
                sb.AppendFormat($"    </Operation>" + Environment.NewLine);
                sb.AppendFormat($"  </Operations>" + Environment.NewLine);
                sb.AppendFormat($"</ADM>" + Environment.NewLine);
                output = sb.ToString();
            }
            return output;
        }

        [Obsolete("Discontinued in Vault 2022, use TcLink", true)]
        public string TcLinkVersion { get; }

        [Obsolete("Discontinued in Vault 2022", true)]
        public string WebLinkDwfFileView { get; }
    }
}
