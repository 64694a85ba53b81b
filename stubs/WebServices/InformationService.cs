// Stand-in for the vault server's InformationService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class InformationService : ServiceBase
    {
        internal InformationService(WebServiceManager manager) : base(manager) { }

        public string Url { get { return string.Format("http://{0}/AutodeskDM/Services/InformationService.svc", Server.ServerName); } }

        public Product[] GetSupportedProducts() { return Server.Products; }
    }
}
