// Stand-in for the vault server's web services other than the document service, and for the
// manager that hands them out (Autodesk.Connectivity.WebServicesTools.WebServiceManager). Every
// call answers from, or changes, the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VaultStub;

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    /// <summary>One signed-in session of a user on the in-memory vault, with a service of each kind.</summary>
    public class WebServiceManager
    {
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

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public abstract class ServiceBase
    {
        protected ServiceBase(WebServiceManager manager) { Manager = manager; }

        protected WebServiceManager Manager { get; private set; }
        protected VaultServer Server { get { return Manager.Server; } }
        protected long UserId { get { return Manager.UserId; } }

        /// <summary>A ticket names a file version ('D', for download) or an uploaded blob ('U').</summary>
        internal static ByteArray Ticket(char kind, long id) { return new ByteArray { Bytes = Encoding.ASCII.GetBytes(kind + ":" + id) }; }

        internal static long TicketId(byte[] ticket, char kind)
        {
            string text = Encoding.ASCII.GetString(ticket ?? new byte[0]);
            long id;
            if (text.Length < 3 || text[0] != kind || !long.TryParse(text.Substring(2), out id))
                throw new VaultServerException(1012, "Invalid ticket");
            return id;
        }

        internal UploadBlob Blob(ByteArray ticket)
        {
            UploadBlob blob = null;
            if (ticket == null || !Server.Blobs.TryGetValue(TicketId(ticket.Bytes, 'U'), out blob))
                Server.Fail(1012, "Unknown upload ticket");
            return blob;
        }

        internal ByteArray Upload(byte[] content, Dictionary<string, object> embedded, BOM bom)
        {
            long id = Server.NewId();
            Server.Blobs[id] = new UploadBlob { Content = content, Embedded = embedded, Bom = bom };
            return Ticket('U', id);
        }

        /// <summary>Role permissions of the session's user, one answer per permission name.</summary>
        public bool[] CheckRolePermissions(string[] permissions) { return permissions.Select(p => Server.HasPermission(UserId, p)).ToArray(); }

        public bool[] CheckRolePermissions(string[] permissions, string entityClassId) { return CheckRolePermissions(permissions); }
    }

    public class DocumentServiceExtensions : ServiceBase
    {
        internal DocumentServiceExtensions(WebServiceManager manager) : base(manager) { }

        public Folder AddFolderWithCategory(string name, long parentId, bool isLibrary, long catId)
        {
            return Manager.DocumentService.AddFolder(name, parentId, isLibrary, catId);
        }

        public void UpdateFolderProperties(long[] folderIds, PropInstParamArray[] values)
        {
            for (int i = 0; i < folderIds.Length; i++)
                foreach (var p in values[i].Items)
                    Server.Values(folderIds[i])[p.PropDefId] = p.Val;
        }

        public File[] UpdateFileCategories(long[] masterIds, long[] catIds, string comment)
        {
            if (!Server.HasPermission(UserId, "UpdateFileCategories"))
                Server.Fail(303, "Permission denied: UpdateFileCategories");
            return masterIds.Select((id, i) =>
            {
                var cat = Server.Categories.First(c => c.Id == catIds[i]);
                var file = NewVersion(id, comment);
                file.Cat = new CatInfo { CatId = cat.Id, CatName = cat.Name };
                return file;
            }).ToArray();
        }

        public File[] UpdateFileLifeCycleDefinitions(long[] masterIds, long[] lfCycDefIds, long[] stateIds, string comment)
        {
            if (!Server.HasPermission(UserId, "UpdateFileLifeCycleDefinitions"))
                Server.Fail(303, "Permission denied: UpdateFileLifeCycleDefinitions");
            return masterIds.Select((id, i) =>
            {
                var state = Server.LifeCycles.First(l => l.Id == lfCycDefIds[i]).StateArray.First(s => s.Id == stateIds[i]);
                var file = NewVersion(id, comment);
                file.FileLfCyc = new FileLfCyc { LfCycDefId = lfCycDefIds[i], LfCycStateId = state.Id, LfCycStateName = state.Name };
                return file;
            }).ToArray();
        }

        /// <summary>A change of behaviour makes a new version of a file that is not checked out.</summary>
        File NewVersion(long masterId, string comment)
        {
            var latest = Server.Latest(masterId);
            if (latest.File.CheckedOut)
                Server.Fail(1004, "File is checked out: " + latest.File.Name);
            ByteArray ticket;
            Manager.DocumentService.CheckoutFile(latest.File.Id, CheckoutFileOptions.None, Environment.MachineName, null, comment, out ticket);
            return Manager.DocumentService.CheckinUploadedFile(masterId, comment, false, latest.File.ModDate, latest.Assocs.ToArray(), latest.Bom, true, latest.File.Name, latest.File.FileClass, latest.File.Hidden, null);
        }
    }

    public class FilestoreService : ServiceBase
    {
        internal FilestoreService(WebServiceManager manager) : base(manager) { }

        public int MaximumPartSize = 1024;

        public CompressionHeader CompressionHeaderValue { get; set; }
        public FileTransferHeader FileTransferHeaderValue { get; set; }

        public long GetMaximumPartSize() { return MaximumPartSize; }

        /// <summary>Bytes from start to end (inclusive) of the version named by the ticket; the header says how many and whether it was the last part.</summary>
        public Stream DownloadFilePart(byte[] downloadTicket, long start, long end, bool allowSync)
        {
            var v = Server.Version(TicketId(downloadTicket, 'D'));
            if (v == null)
                Server.Fail(1013, "File not found");
            int from = (int)Math.Min(start, v.Content.Length);
            int count = (int)Math.Max(0, Math.Min(end + 1, v.Content.Length) - from);
            FileTransferHeaderValue = new FileTransferHeader { Identity = Guid.NewGuid(), UncompressedSize = count, IsComplete = from + count >= v.Content.Length, Compression = Compression.None };
            return new MemoryStream(v.Content, from, count);
        }

        public byte[] UploadFilePart(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return Upload(ms.ToArray(), null, null).Bytes;
        }

        /// <summary>Copies the content behind a download ticket with the write requests applied as embedded properties (and the BOM, if given).</summary>
        public byte[] CopyFile(byte[] downloadTicket, string extension, bool allowSync, PropWriteRequests writeRequests, out PropWriteResults results)
        {
            var v = Server.Version(TicketId(downloadTicket, 'D'));
            var embedded = new Dictionary<string, object>(v.Embedded);
            var written = new List<string>();
            foreach (var req in (writeRequests == null ? null : writeRequests.Requests) ?? new PropWriteReq[0])
            {
                if (!embedded.ContainsKey(req.Moniker) && !req.CanCreate)
                    continue;
                embedded[req.Moniker] = req.Val;
                written.Add(req.Moniker);
            }
            results = new PropWriteResults { Monikers = written.ToArray() };
            return Upload((byte[])v.Content.Clone(), embedded, writeRequests == null ? null : writeRequests.Bom).Bytes;
        }
    }

    public class AdminService : ServiceBase
    {
        internal AdminService(WebServiceManager manager) : base(manager) { }

        public class SessionInfo { public User User { get; set; } }

        public SessionInfo Session { get { return new SessionInfo { User = Server.UserById(UserId) }; } }

        public User[] GetAllUsers() { return Server.Users.ToArray(); }

        public Group[] GetAllGroups() { return Server.Groups.ToArray(); }

        public Group GetGroupByName(string name)
        {
            var group = Server.Groups.FirstOrDefault(g => g.Name == name);
            if (group == null)
                Server.Fail(1101, "Group not found: " + name);
            return group;
        }

        public GroupInfo GetGroupInfoByGroupId(long groupId)
        {
            var group = Server.Groups.First(g => g.Id == groupId);
            List<long> members;
            Server.GroupMembers.TryGetValue(groupId, out members);
            members = members ?? new List<long>();
            var users = Server.Users.Where(u => members.Contains(u.Id)).ToArray();
            var groups = Server.Groups.Where(g => members.Contains(g.Id)).ToArray();
            return new GroupInfo { Group = group, Users = users.Length == 0 ? null : users, Groups = groups.Length == 0 ? null : groups };
        }

        public GroupInfo[] GetGroupInfosByGroupIds(long[] groupIds) { return groupIds.Select(GetGroupInfoByGroupId).ToArray(); }

        public Permis[] GetPermissionsByUserId(long userId)
        {
            List<long> ids;
            Server.Permissions.TryGetValue(userId, out ids);
            return (ids ?? new List<long>()).Select(id => new Permis { Id = id, Descr = VaultServer.PermissionIds.FirstOrDefault(p => p.Value == id).Key }).ToArray();
        }
    }

    public class ChangeOrderService : ServiceBase
    {
        internal ChangeOrderService(WebServiceManager manager) : base(manager) { }

        public ChangeOrder GetChangeOrderByNumber(string number)
        {
            var co = Server.ChangeOrders.FirstOrDefault(c => c.Num == number);
            if (co == null)
                Server.Fail(1200, "Change order not found: " + number);
            return co;
        }

        public ChangeOrder[] GetChangeOrdersByIds(long[] ids) { return Server.ChangeOrders.Where(c => ids.Contains(c.Id)).ToArray(); }

        public string GetChangeOrderNumberBySchemeId(long schemeId)
        {
            var scheme = Server.NumberingSchemes.First(s => s.SchmID == schemeId);
            int next;
            Server.NumberingCounters.TryGetValue(schemeId, out next);
            Server.NumberingCounters[schemeId] = ++next;
            return scheme.Prefix + next.ToString().PadLeft(scheme.Width, '0');
        }

        public ChangeOrder AddChangeOrder(long routingId, string number, string title, string description, DateTime dueDate, long[] itemMasterIds,
            long[] attachmentMasterIds, long[] fileMasterIds, PropInstParam[] properties, object associations, object comments, long[] emailUserIds)
        {
            if (Server.ChangeOrders.Any(c => c.Num == number))
                Server.Fail(1201, "Change order number exists already: " + number);
            if (!Server.Routings.Any(r => r.Id == routingId))
                Server.Fail(1202, "Routing not found: " + routingId);
            var co = new ChangeOrder { Id = Server.NewId(), Num = number, Title = title, Descr = description, DueDate = dueDate, RoutingId = routingId, StateId = 1 };
            Server.ChangeOrders.Add(co);
            return co;
        }

        /// <summary>Reserves the change order for editing; a reserved (locked) one cannot be reserved again.</summary>
        public ChangeOrder EditChangeOrder(long id)
        {
            var co = Server.ChangeOrders.First(c => c.Id == id);
            if (co.Locked)
                Server.Fail(1203, "Change order is locked: " + co.Num);
            co.Locked = true;
            return co;
        }

        public Routing[] GetRoutingsByWorkflowId(long workflowId) { return Server.Routings.Where(r => r.WorkflowId == workflowId).ToArray(); }

        public Workflow GetDefaultWorkflow() { return Server.Workflows.First(w => w.IsDflt); }

        public Workflow[] GetAllActiveWorkflows() { return Server.Workflows.ToArray(); }

        public WorkflowInfo GetWorkflowInfo(long workflowId)
        {
            return new WorkflowInfo { Workflow = Server.Workflows.First(w => w.Id == workflowId), StateArray = new[] { new WorkflowState { Id = 1, Name = "Create" }, new WorkflowState { Id = 2, Name = "Open" }, new WorkflowState { Id = 3, Name = "Closed" } } };
        }
    }

    public class KnowledgeVaultService : ServiceBase
    {
        internal KnowledgeVaultService(WebServiceManager manager) : base(manager) { }

        public string GetVaultOption(string name) { string val; return Server.VaultOptions.TryGetValue(name, out val) ? val : null; }

        /// <summary>A null value removes the option.</summary>
        public void SetVaultOption(string name, string value)
        {
            if (value == null) Server.VaultOptions.Remove(name); else Server.VaultOptions[name] = value;
        }

        public string GetSystemOption(string name) { string val; return Server.SystemOptions.TryGetValue(name, out val) ? val : null; }

        public void SetSystemOption(string name, string value) { Server.SystemOptions[name] = value; }
    }

    public class PropertyService : ServiceBase
    {
        internal PropertyService(WebServiceManager manager) : base(manager) { }

        public PropDef[] GetPropertyDefinitionsByEntityClassId(string entityClassId)
        {
            return Server.PropDefs.Where(p => p.Def.EntClassIdArray.Contains(entityClassId)).Select(p => p.Def).ToArray();
        }

        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propDefIds)
        {
            return Server.PropDefs.Where(p => p.Def.EntClassIdArray.Contains(entityClassId) && (propDefIds == null || propDefIds.Contains(p.Def.Id)))
                .Select(p => new PropDefInfo { PropDef = p.Def, EntClassCtntSrcPropCfgArray = p.Mappings.Where(m => m.EntClassId == entityClassId).ToArray() }).ToArray();
        }

        /// <summary>The values that are set, one entry per entity and definition.</summary>
        public PropInst[] GetProperties(string entityClassId, long[] entityIds, long[] propDefIds)
        {
            var result = new List<PropInst>();
            foreach (var id in entityIds)
                foreach (var rec in Server.PropDefs.Where(p => propDefIds.Contains(p.Def.Id)))
                {
                    var val = Server.GetValue(id, rec.Def);
                    if (val != null)
                        result.Add(new PropInst { EntityId = id, PropDefId = rec.Def.Id, Val = val, ValTyp = rec.Def.Typ });
                }
            return result.ToArray();
        }

        public PropInst[] GetPropertiesByEntityIds(string entityClassId, long[] entityIds)
        {
            return GetProperties(entityClassId, entityIds, GetPropertyDefinitionsByEntityClassId(entityClassId).Select(d => d.Id).ToArray());
        }
    }

    public class CategoryService : ServiceBase
    {
        internal CategoryService(WebServiceManager manager) : base(manager) { }

        public Cat[] GetCategoriesByEntityClassId(string entityClassId, bool activeOnly) { return Server.Categories.Where(c => c.EntClassIdArray.Contains(entityClassId)).ToArray(); }

        public Cat AddCategory(string entityClassId, string systemName, string name, int color, string description, BehaviorAssignmentType assignment)
        {
            if (!Server.HasPermission(UserId, "AddCategory"))
                Server.Fail(303, "Permission denied: AddCategory");
            if (Server.Categories.Any(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && c.EntClassIdArray.Contains(entityClassId)))
                Server.Fail(1300, "Category exists already: " + name);
            var cat = new Cat { Id = Server.NewId(), SysName = systemName, Name = name, Color = color, Descr = description, EntClassIdArray = new[] { entityClassId } };
            Server.Categories.Add(cat);
            Server.CategoryConfigs.Add(new CatCfg { Cat = cat, BhvCfgArray = new BhvCfg[0] });
            return cat;
        }

        public CatCfg[] GetCategoryConfigurationsByBehaviorNames(string entityClassId, bool activeOnly, string[] behaviorNames)
        {
            return Server.CategoryConfigs.Where(c => entityClassId == null || c.Cat.EntClassIdArray.Contains(entityClassId))
                .Select(c => new CatCfg { Cat = c.Cat, BhvCfgArray = c.BhvCfgArray.Where(b => behaviorNames.Contains(b.Name)).ToArray() }).ToArray();
        }

        /// <summary>Assigns the behaviour (by name and id) to each category.</summary>
        public void UpdateCategoriesBehaviorAssignmentTypes(string behaviorName, long behaviorId, long[] catIds, BehaviorAssignmentType[] types)
        {
            for (int i = 0; i < catIds.Length; i++)
            {
                var cfg = Server.CategoryConfigs.First(c => c.Cat.Id == catIds[i]);
                var bhvCfg = cfg.BhvCfgArray.FirstOrDefault(b => b.Name == behaviorName);
                if (bhvCfg == null)
                    cfg.BhvCfgArray = cfg.BhvCfgArray.Concat(new[] { bhvCfg = new BhvCfg { Name = behaviorName, BhvArray = new Bhv[0] } }).ToArray();
                bhvCfg.BhvArray = bhvCfg.BhvArray.Where(b => b.Id != behaviorId).Concat(new[] { new Bhv { Id = behaviorId, AssignTyp = types[i] } }).ToArray();
            }
        }
    }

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

    public class JobService : ServiceBase
    {
        internal JobService(WebServiceManager manager) : base(manager) { }

        /// <summary>Queues a job; the same type with the same parameters queued twice is refused (237), and a disabled queue refuses all (240).</summary>
        public Job AddJob(string jobType, string description, JobParam[] parameters, int priority)
        {
            if (!Server.JobQueueEnabled)
                Server.Fail(240, "The job queue is disabled");
            parameters = parameters ?? new JobParam[0];
            if (Server.Jobs.Any(j => j.Typ == jobType && j.ParamArray.Length == parameters.Length && j.ParamArray.All(p => parameters.Any(q => q.Name == p.Name && q.Val == p.Val))))
                Server.Fail(237, "The job queue contains this job already: " + jobType);
            var job = new Job { Id = Server.NewId(), Typ = jobType, Descr = description, ParamArray = parameters, Priority = priority, StatusCode = "Ready" };
            Server.Jobs.Add(job);
            return job;
        }

        public SchedJob[] GetScheduledJobs() { return Server.ScheduledJobs.ToArray(); }

        public SchedJob AddScheduledJob(string jobType, string description, JobParam[] parameters, int priority, DateTime execDate, int execFrequency)
        {
            var job = new SchedJob { Id = Server.NewId(), Typ = jobType, Descr = description, ParamArray = parameters, Priority = priority, ExecDate = execDate, ExecFreq = execFrequency, IsOnSite = true, VaultId = Server.VaultId };
            Server.ScheduledJobs.Add(job);
            return job;
        }

        public void DeleteScheduledJob(long id)
        {
            if (Server.ScheduledJobs.RemoveAll(j => j.Id == id) == 0)
                Server.Fail(1400, "Scheduled job not found: " + id);
        }
    }

    public class SecurityService : ServiceBase
    {
        internal SecurityService(WebServiceManager manager) : base(manager) { }

        public EntsAndACLs GetEntACLsByEntityIds(long[] entityIds)
        {
            var acls = new List<ACL>();
            var ents = new List<EntACL>();
            foreach (var id in entityIds)
            {
                ACL acl;
                if (!Server.Acls.TryGetValue(id, out acl))
                    continue;
                acls.Add(acl);
                ents.Add(new EntACL { EntId = id, ACLId = acl.Id, SysAclBeh = SysAclBeh.Set });
            }
            return new EntsAndACLs { ACLArray = acls.ToArray(), EntACLArray = ents.ToArray() };
        }

        public ACL UpdateACL(long entityId, ACE[] entries, PrpgType propagation)
        {
            if (!Server.HasPermission(UserId, "UpdateACL"))
                Server.Fail(303, "Permission denied: UpdateACL");
            ACL acl;
            if (!Server.Acls.TryGetValue(entityId, out acl) || propagation == PrpgType.ReplacePermissions)
                Server.Acls[entityId] = acl = new ACL { Id = Server.NewId(), ACEArray = new ACE[0] };
            acl.ACEArray = acl.ACEArray.Where(a => !entries.Any(e => e.UserGrpId == a.UserGrpId)).Concat(entries).ToArray();
            return acl;
        }
    }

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

    public class InformationService : ServiceBase
    {
        internal InformationService(WebServiceManager manager) : base(manager) { }

        public string Url { get { return string.Format("http://{0}/AutodeskDM/Services/InformationService.svc", Server.ServerName); } }

        public Product[] GetSupportedProducts() { return Server.Products; }
    }

    public class ItemService : ServiceBase
    {
        internal ItemService(WebServiceManager manager) : base(manager) { }

        public Item[] GetItemsByIds(long[] ids) { return Server.Items.Where(i => ids.Contains(i.Id)).ToArray(); }
    }

    public class NumberingService : ServiceBase
    {
        internal NumberingService(WebServiceManager manager) : base(manager) { }

        public NumSchm[] GetNumberingSchemes(string entityClassId, NumSchmType type)
        {
            return Server.NumberingSchemes.Where(s => s.EntClassIdArray.Contains(entityClassId)
                && (type == NumSchmType.All || (type == NumSchmType.Activated && s.IsAct) || ((type == NumSchmType.ApplicationDefault || type == NumSchmType.SystemDefault) && s.IsDflt))).ToArray();
        }
    }

    public class CustomEntityService : ServiceBase
    {
        internal CustomEntityService(WebServiceManager manager) : base(manager) { }

        public CustEnt[] GetCustomEntitiesByIds(long[] ids) { return Server.CustomEntities.Where(c => ids.Contains(c.Id)).ToArray(); }

        public CustEnt[] FindCustomEntitiesBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, ref string bookmark, out SrchStatus status)
        {
            var hits = Server.CustomEntities.Where(c => conditions.All(cond => Manager.DocumentService.Matches(c.Id, cond))).ToList();
            return Manager.DocumentService.Page(hits, ref bookmark, out status);
        }
    }

    public class FilestoreVaultService : ServiceBase
    {
        internal FilestoreVaultService(WebServiceManager manager) : base(manager) { }

        public KnowledgeVault[] GetAllKnowledgeVaults() { return new[] { new KnowledgeVault { Id = Server.VaultId, Name = Server.VaultName } }; }
    }
}
