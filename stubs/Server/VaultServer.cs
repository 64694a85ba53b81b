// Stand-in for the vault server: one in-memory vault that the stand-in web services of
// stubs/WebServices answer from. It holds folders, files with versions and bytes, properties,
// categories, lifecycles, users, groups, permissions, ACLs, items, change orders, custom objects,
// numbering schemes, jobs, options, workgroups and BOM blobs.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace VaultStub
{
    /// <summary>One version of a file: the web-service record, its bytes, embedded properties and BOM.</summary>
    public class FileVersion
    {
        public File File;
        public byte[] Content = new byte[0];
        public Dictionary<string, object> Embedded = new Dictionary<string, object>();
        public BOM Bom;
        public List<FileAssocParam> Assocs = new List<FileAssocParam>();
    }

    /// <summary>A property definition with the entity classes it applies to and its content-source mappings.</summary>
    public class PropDefRecord
    {
        public PropDef Def;
        public List<EntClassCtntSrcPropCfg> Mappings = new List<EntClassCtntSrcPropCfg>();
    }

    /// <summary>A content source (a file format that can carry embedded properties).</summary>
    public class ContentSource
    {
        public long Id;
        public string SystemName;
        public string[] ReadSources = new string[0];
        public string[] WriteSources = new string[0];
    }

    /// <summary>Blob handed out by CopyFile/UploadFilePart and taken by the check-in calls.</summary>
    public class UploadBlob
    {
        public byte[] Content;
        public Dictionary<string, object> Embedded;
        public BOM Bom;
    }

    /// <summary>An error of the stand-in server: a numeric code and restriction entries, as the client reads them.</summary>
    public class VaultServerException : Exception
    {
        public VaultServerException(int errorCode, string message, params Autodesk.DataManagement.Client.Framework.Library.ExceptionRestriction[] restrictions)
            : base(message)
        {
            ErrorCode = errorCode;
            Restrictions = restrictions.ToList();
        }

        public int ErrorCode { get; private set; }
        public List<Autodesk.DataManagement.Client.Framework.Library.ExceptionRestriction> Restrictions { get; private set; }
    }

    public partial class VaultServer
    {
        long lastId = 100;
        public long NewId() { return ++lastId; }

        public string ServerName = "localhost";
        public string VaultName = "Vault";
        public long VaultId;
        public bool Online = true;
        public bool UniqueFileNames;
        public bool JobQueueEnabled = true;
        public int SearchPageSize = 100;
        public Product[] Products = { new Product { ProductName = "Professional", IsProfessionalEdition = true } };

        public readonly List<Folder> Folders = new List<Folder>();
        public readonly List<FileVersion> Files = new List<FileVersion>();
        public readonly List<PropDefRecord> PropDefs = new List<PropDefRecord>();
        public readonly Dictionary<long, Dictionary<long, object>> PropValues = new Dictionary<long, Dictionary<long, object>>();
        /// <summary>Values written to a checked-out file, by master id; the check-in moves them onto the new version.</summary>
        public readonly Dictionary<long, Dictionary<long, object>> PendingValues = new Dictionary<long, Dictionary<long, object>>();
        public readonly List<ContentSource> ContentSources = new List<ContentSource>();
        public readonly List<Cat> Categories = new List<Cat>();
        public readonly List<CatCfg> CategoryConfigs = new List<CatCfg>();
        public readonly List<LfCycDef> LifeCycles = new List<LfCycDef>();
        public readonly List<User> Users = new List<User>();
        public readonly List<Group> Groups = new List<Group>();
        public readonly Dictionary<long, List<long>> GroupMembers = new Dictionary<long, List<long>>();
        public readonly Dictionary<long, List<long>> Permissions = new Dictionary<long, List<long>>();
        public readonly Dictionary<long, ACL> Acls = new Dictionary<long, ACL>();
        public readonly List<Item> Items = new List<Item>();
        public readonly List<ChangeOrder> ChangeOrders = new List<ChangeOrder>();
        public readonly List<Workflow> Workflows = new List<Workflow>();
        public readonly List<Routing> Routings = new List<Routing>();
        public readonly List<NumSchm> NumberingSchemes = new List<NumSchm>();
        public readonly Dictionary<long, int> NumberingCounters = new Dictionary<long, int>();
        public readonly List<CustEnt> CustomEntities = new List<CustEnt>();
        public readonly Dictionary<long, string> CustEntDefSystemNames = new Dictionary<long, string>();
        public readonly List<Job> Jobs = new List<Job>();
        public readonly List<SchedJob> ScheduledJobs = new List<SchedJob>();
        public readonly Dictionary<string, string> VaultOptions = new Dictionary<string, string>();
        public readonly Dictionary<string, string> SystemOptions = new Dictionary<string, string>();
        public readonly List<Wkgrp> Workgroups = new List<Wkgrp>();
        public long LocalWorkgroupId;
        public readonly Dictionary<long, UploadBlob> Blobs = new Dictionary<long, UploadBlob>();

        /// <summary>Permission ids of the server, by the names that role-permission checks ask for.</summary>
        public static readonly Dictionary<string, long> PermissionIds = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase)
        {
            { "ManageSite", 111 }, { "UpdateACL", 140 }, { "SetVaultOption", 76 }, { "AddCategory", 300 },
            { "UpdateCategoriesBehaviorAssignmentTypes", 301 }, { "AddLifeCycleDefinition", 302 }, { "AddLifeCycleState", 303 },
            { "UpdateFileCategories", 304 }, { "UpdateFileLifeCycleDefinitions", 305 }, { "UpdateFileLifeCycleStates", 306 },
        };

        public VaultServer()
        {
            VaultId = NewId();
            Folders.Add(new Folder { Id = NewId(), Name = "$", FullName = "$", ParId = -1, CreateDate = DateTime.Now, Cat = new CatInfo { CatId = -1 } });
            var local = new Wkgrp { Id = NewId(), Label = "Local", DbServer = "localhost\\AUTODESKVAULT", Descr = "local workgroup" };
            Workgroups.Add(local);
            LocalWorkgroupId = local.Id;
            var wf = new Workflow { Id = NewId(), Name = "Default Change Order Workflow", IsDflt = true };
            Workflows.Add(wf);
            Routings.Add(new Routing { Id = NewId(), Name = "Default Routing", IsDflt = true, WorkflowId = wf.Id });
            NumberingSchemes.Add(new NumSchm { SchmID = NewId(), Name = "Default CO", IsDflt = true, EntClassIdArray = new[] { "CO" }, Prefix = "CO-" });
            AddSystemPropDef("ClientFileName", "File Name", DataType.String, "FILE");
            AddSystemPropDef("CheckoutUserName", "Checked Out By", DataType.String, "FILE");
            AddSystemPropDef("Name", "Name", DataType.String, "FLDR", "CUSTENT");
            AddSystemPropDef("CustomEntitySystemName", "Custom Object Name", DataType.String, "CUSTENT");
            AddSystemPropDef("Number", "Number", DataType.String, "ITEM", "CO");
        }

        void AddSystemPropDef(string sysName, string dispName, DataType typ, params string[] classes)
        {
            PropDefs.Add(new PropDefRecord { Def = new PropDef { Id = NewId(), SysName = sysName, DispName = dispName, IsSys = true, Typ = typ, EntClassIdArray = classes } });
        }

        /// <summary>A folder name must not be empty, hold one of the characters \ / : * ? " &lt; &gt; | or end with a dot or space.</summary>
        public static string NameError(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return "The name is empty";
            if (name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0)
                return "The name contains invalid characters: " + name;
            if (name.EndsWith(".") || name.EndsWith(" "))
                return "The name must not end with a dot or a space: " + name;
            return null;
        }

        public Folder Root { get { return Folders[0]; } }

        public Folder FolderByPath(string path)
        {
            return Folders.FirstOrDefault(f => string.Equals(f.FullName, (path ?? "").TrimEnd('/'), StringComparison.OrdinalIgnoreCase) || (path == "$/" && f.Id == Root.Id));
        }

        public IEnumerable<FileVersion> Versions(long masterId) { return Files.Where(f => f.File.MasterId == masterId).OrderBy(f => f.File.VerNum); }

        public FileVersion Latest(long masterId) { return Versions(masterId).LastOrDefault(); }

        public FileVersion Version(long fileId) { return Files.FirstOrDefault(f => f.File.Id == fileId); }

        public IEnumerable<FileVersion> LatestVersions() { return Files.GroupBy(f => f.File.MasterId).Select(g => g.OrderBy(f => f.File.VerNum).Last()); }

        public string FullPath(FileVersion v)
        {
            var folder = Folders.First(f => f.Id == v.File.FolderId);
            return folder.FullName + "/" + v.File.Name;
        }

        public User UserById(long id) { return Users.FirstOrDefault(u => u.Id == id); }

        public PropDefRecord PropDefBySysName(string sysName) { return PropDefs.FirstOrDefault(p => p.Def.SysName == sysName); }

        public Dictionary<long, object> Values(long entityId)
        {
            Dictionary<long, object> vals;
            if (!PropValues.TryGetValue(entityId, out vals))
                PropValues[entityId] = vals = new Dictionary<long, object>();
            return vals;
        }

        /// <summary>The value of a property of an entity: system properties are computed, the others stored.</summary>
        public object GetValue(long entityId, PropDef def)
        {
            // Only these five system properties are computed in this stub, and any other system
            // property is read from the stored values. The server, by contrast, derives all of its
            // system properties itself.
            if (def.IsSys)
            {
                var fv = Version(entityId);
                switch (def.SysName)
                {
                    case "ClientFileName": return fv == null ? null : fv.File.Name;
                    case "CheckoutUserName":
                        if (fv == null) return null;
                        var latest = Latest(fv.File.MasterId).File;
                        return latest.CheckedOut ? UserById(latest.CkOutUserId)?.Name : null;
                    case "Name":
                        return (object)Folders.FirstOrDefault(f => f.Id == entityId)?.Name ?? CustomEntities.FirstOrDefault(c => c.Id == entityId)?.Name;
                    case "CustomEntitySystemName":
                        var ce = CustomEntities.FirstOrDefault(c => c.Id == entityId);
                        string sysName;
                        return ce != null && CustEntDefSystemNames.TryGetValue(ce.CustEntDefId, out sysName) ? sysName : null;
                    case "Number":
                        return (object)Items.FirstOrDefault(i => i.Id == entityId)?.ItemNum ?? ChangeOrders.FirstOrDefault(c => c.Id == entityId)?.Num;
                }
            }
            object val;
            return Values(entityId).TryGetValue(def.Id, out val) ? val : null;
        }

        /// <summary>Permission check of the user: the ids the user holds.</summary>
        public bool HasPermission(long userId, string permissionName)
        {
            // Only the permission ids stored under the user's own id are checked, and group
            // membership grants nothing. On the server, permissions come from the roles a user
            // holds, either directly or through groups.
            List<long> ids;
            return Permissions.TryGetValue(userId, out ids) && ids.Contains(PermissionIds[permissionName]);
        }

        /// <summary>Maps embedded values into the vault properties, as the server does on check-in.</summary>
        public void ApplyEmbedded(FileVersion v)
        {
            string ext = System.IO.Path.GetExtension(v.File.Name).ToLower();
            var src = ContentSources.FirstOrDefault(s => s.ReadSources.Contains(ext));
            if (src == null) return;
            foreach (var rec in PropDefs)
                foreach (var cfg in rec.Mappings.Where(m => m.EntClassId == "FILE"))
                    for (int i = 0; i < cfg.CtntSrcPropDefArray.Length; i++)
                    {
                        var map = cfg.CtntSrcPropDefArray[i];
                        object val;
                        if (map.CtntSrcId == src.Id && (map.MapDirection == AllowedMappingDirection.FileToVault || map.MapDirection == AllowedMappingDirection.TwoWay)
                            && v.Embedded.TryGetValue(map.Moniker, out val))
                            Values(v.File.Id)[rec.Def.Id] = val;
                    }
        }

        public void Fail(int code, string message, params string[] restriction)
        {
            if (restriction.Length == 0)
                throw new VaultServerException(code, message);
            throw new VaultServerException(code, message, new Autodesk.DataManagement.Client.Framework.Library.ExceptionRestriction(restriction[0], restriction.Skip(1).ToArray()));
        }
    }
}
