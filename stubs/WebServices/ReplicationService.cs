// Stand-in for the vault server's ReplicationService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub reads the stub server's in-memory workgroups. Only GetLocalWorkgroup checks the
    /// stub's Online flag.
    /// </summary>
    public class ReplicationService : ServiceBase
    {
        internal ReplicationService(WebServiceManager manager) : base(manager) { }

        public Wkgrp GetLocalWorkgroup()
        {
            if (!Server.Online)
                Server.Fail(1500, "The server does not answer");
            return Server.Workgroups.First(w => w.Id == Server.LocalWorkgroupId);
        }

        public Wkgrp[] GetAllWorkgroups() { return Server.Workgroups.ToArray(); }
    }
}
