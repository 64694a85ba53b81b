// Stand-in for the manager that hands out the vault server's web services
// (Autodesk.Connectivity.WebServicesTools.WebServiceManager): one session of a user on the
// in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    /// <summary>One signed-in session of a user on the in-memory vault, with a service of each kind.</summary>
    public class WebServiceManager
    {
        /// <summary>
        /// Takes the server and user id as given and signs in no one, unlike the Vault SDK's
        /// WebServiceManager, which is built from credentials and signs in to the server.
        /// </summary>
        public WebServiceManager(VaultServer server, long userId)
        {
            Server = server;
            UserId = userId;
            DocumentService = new DocumentService(this);
            DocumentServiceExtensions = new DocumentServiceExtensions(this);
            FilestoreService = new FilestoreService(this);
            AdminService = new AdminService(this);
            ChangeOrderService = new ChangeOrderService(this);
            KnowledgeVaultService = new KnowledgeVaultService(this);
            PropertyService = new PropertyService(this);
            CategoryService = new CategoryService(this);
            LifeCycleService = new LifeCycleService(this);
            JobService = new JobService(this);
            SecurityService = new SecurityService(this);
            ReplicationService = new ReplicationService(this);
            InformationService = new InformationService(this);
            ItemService = new ItemService(this);
            NumberingService = new NumberingService(this);
            CustomEntityService = new CustomEntityService(this);
            FilestoreVaultService = new FilestoreVaultService(this);
        }

        /// <summary>The in-memory vault behind this session (the stand-in's own member).</summary>
        public VaultServer Server { get; private set; }
        public long UserId { get; private set; }

        public DocumentService DocumentService { get; private set; }
        public DocumentServiceExtensions DocumentServiceExtensions { get; private set; }
        public FilestoreService FilestoreService { get; private set; }
        public AdminService AdminService { get; private set; }
        public ChangeOrderService ChangeOrderService { get; private set; }
        public KnowledgeVaultService KnowledgeVaultService { get; private set; }
        public PropertyService PropertyService { get; private set; }
        public CategoryService CategoryService { get; private set; }
        public LifeCycleService LifeCycleService { get; private set; }
        public JobService JobService { get; private set; }
        public SecurityService SecurityService { get; private set; }
        public ReplicationService ReplicationService { get; private set; }
        public InformationService InformationService { get; private set; }
        public ItemService ItemService { get; private set; }
        public NumberingService NumberingService { get; private set; }
        public CustomEntityService CustomEntityService { get; private set; }
        public FilestoreVaultService FilestoreVaultService { get; private set; }

        public WebServiceManager Clone() { return new WebServiceManager(Server, UserId); }
    }
}
