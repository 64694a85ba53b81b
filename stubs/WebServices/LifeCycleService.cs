// Stand-in for the vault server's LifeCycleService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub ignores the ACL behaviour, colour, ACEs, security, purge and comment arguments,
    /// which the real service stores with the definition or state. It keeps only names, the
    /// description and the default flag.
    /// </summary>
    public class LifeCycleService : ServiceBase
    {
        internal LifeCycleService(WebServiceManager manager) : base(manager) { }

        public LfCycDef[] GetAllLifeCycleDefinitions() { return Server.LifeCycles.ToArray(); }

        public LfCycDef AddLifeCycleDefinition(string systemName, string displayName, string description, SysAclBeh aclBehavior)
        {
            if (!Server.HasPermission(UserId, "AddLifeCycleDefinition"))
                Server.Fail(303, "Permission denied: AddLifeCycleDefinition");
            var def = new LfCycDef { Id = Server.NewId(), SysName = systemName, Name = displayName, DispName = displayName, Descr = description, StateArray = new LfCycState[0] };
            Server.LifeCycles.Add(def);
            return def;
        }

        public LfCycState AddLifeCycleState(long lfCycDefId, string systemName, string displayName, string description, int color, bool isDefault, bool useStateBasedSecurity,
            ACE[] aces, object comments, bool restrictPurge, bool isReleased, int purgeCount, RestrictPurgeOption purgeOption,
            ItemToFileSecurityModeEnum itemToFileMode, object itemFileAces, FolderFileSecurityModeEnum folderFileMode, object folderFileAces)
        {
            if (!Server.HasPermission(UserId, "AddLifeCycleState"))
                Server.Fail(303, "Permission denied: AddLifeCycleState");
            var def = Server.LifeCycles.First(l => l.Id == lfCycDefId);
            var state = new LfCycState { Id = Server.NewId(), LfCycDefId = lfCycDefId, Name = displayName, DispName = displayName, Descr = description, IsDflt = isDefault };
            def.StateArray = def.StateArray.Concat(new[] { state }).ToArray();
            return state;
        }
    }
}
