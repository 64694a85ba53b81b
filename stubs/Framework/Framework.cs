// Stand-in for the vault client framework (Autodesk.DataManagement.Client.Framework.*): the
// connection, its managers, the entity wrappers and the property definitions that the suite's code
// uses. Each member works on the in-memory vault of stubs/Server through the stand-in services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using VaultStub;
using WsFile = Autodesk.Connectivity.WebServices.File;
using WsFolder = Autodesk.Connectivity.WebServices.Folder;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public class ExceptionRestriction
    {
        public ExceptionRestriction(string code, params string[] args)
        {
            RestrictionCode = code;
            Params = args.ToList();
        }

        public string RestrictionCode { get; private set; }
        public List<string> Params { get; private set; }
    }

    /// <summary>Reads the code, message and restrictions that a server error carries.</summary>
    public static class ExceptionParser
    {
        public static string GetErrorCode(Exception ex)
        {
            var sx = ex as VaultServerException;
            return sx == null ? null : sx.ErrorCode.ToString();
        }

        public static string GetMessage(Exception ex)
        {
            var sx = ex as VaultServerException;
            return sx == null ? ex.Message : string.Format("{0} ({1})", sx.Message, sx.ErrorCode);
        }

        public static IList<ExceptionRestriction> GetRestrictions(Exception ex)
        {
            var sx = ex as VaultServerException;
            return sx == null ? null : sx.Restrictions;
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public enum ValidateNameErrorCode { None, Empty, InvalidCharacters, TooLong, Reserved }

    public class FilePathAbsolute
    {
        public FilePathAbsolute(string path) { FullPath = path; }
        public string FullPath { get; private set; }
        public override string ToString() { return FullPath; }
    }

    public class FolderPathAbsolute
    {
        public FolderPathAbsolute(string path) { FullPath = path; }
        public string FullPath { get; private set; }
        public override string ToString() { return FullPath; }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public enum AuthenticationFlags { Standard, ReadOnly }
    public enum CachedObjects { All, Categories, PropertyDefinitions }

    public class Connection
    {
        public Connection(WebServiceManager webServiceManager, string vault, long userId, string server, AuthenticationFlags flags)
        {
            WebServiceManager = webServiceManager;
            Vault = vault;
            UserID = userId;
            Server = server;
            AuthenticationFlags = flags;
            FileManager = new FileManager(this);
            FolderManager = new FolderManager(this);
            PropertyManager = new PropertyManager(this);
            CategoryManager = new CategoryManager(this);
            ConfigurationManager = new ConfigurationManager(this);
        }

        public WebServiceManager WebServiceManager { get; private set; }
        public string Vault { get; private set; }
        public long UserID { get; private set; }
        public string Server { get; private set; }
        public AuthenticationFlags AuthenticationFlags { get; private set; }
        public string UserName { get { return WebServiceManager.Server.UserById(UserID)?.Name; } }
        public bool IsConnected { get { return WebServiceManager != null && WebServiceManager.Server.Online && WebServiceManager.Server.UserById(UserID) != null; } }
        public FileManager FileManager { get; private set; }
        public FolderManager FolderManager { get; private set; }
        public PropertyManager PropertyManager { get; private set; }
        public CategoryManager CategoryManager { get; private set; }
        public ConfigurationManager ConfigurationManager { get; private set; }

        /// <summary>The managers read the server on each call, so there is no cache to drop.</summary>
        public void ClearCache(CachedObjects what) { }
    }

    public class FileManager
    {
        readonly Connection cn;
        internal FileManager(Connection connection) { cn = connection; }

        public FileIteration AddFile(Entities.Folder folder, string fileName, string comment, DateTime lastWrite, IEnumerable<FileAssocParam> associations, BOM bom, FileClassification classification, bool hidden, Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var file = cn.WebServiceManager.DocumentService.Add(folder.Id, fileName, comment, lastWrite, associations, bom, classification, hidden, ms.ToArray(), null);
            return new FileIteration(cn, file);
        }

        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            var results = new List<FileAcquisitionResult>();
            // Neither option writes anything to the local disk in this stub: a Download entry
            // hands back the same iteration, and a Checkout entry only marks the file checked out
            // on the in-memory server. The framework's AcquireFiles, by contrast, downloads the
            // file contents to a local path. IsCancelled is never set here.
            foreach (var entry in settings.Files)
            {
                var file = entry.Key.File;
                if (entry.Value == AcquireFilesSettings.AcquisitionOption.Checkout)
                {
                    ByteArray bytes;
                    file = cn.WebServiceManager.DocumentService.CheckoutFile(file.Id, CheckoutFileOptions.None, Environment.MachineName, null, null, out bytes);
                }
                results.Add(new FileAcquisitionResult { File = entry.Key, NewFileIteration = new FileIteration(cn, file) });
            }
            return new AcquireFilesResults { FileResults = results };
        }

        public FileIteration CheckinFile(FileIteration file, string comment, bool keepCheckedOut, IEnumerable<FileAssocParam> associations, BOM bom, bool copyBom, string newFileName, FileClassification classification, bool hidden, FilePathAbsolute localPath)
        {
            var ds = cn.WebServiceManager.DocumentService;
            var blob = ds.Upload(System.IO.File.ReadAllBytes(localPath.FullPath), null, null);
            var checkedIn = ds.CheckinUploadedFile(file.EntityMasterId, comment, keepCheckedOut, System.IO.File.GetLastWriteTime(localPath.FullPath), associations == null ? null : associations.ToArray(), bom, copyBom, newFileName ?? file.EntityName, classification, hidden, blob);
            return new FileIteration(cn, checkedIn);
        }

        public IDictionary<long, FileIteration> GetFilesByIterationIds(IEnumerable<long> ids)
        {
            return cn.WebServiceManager.DocumentService.GetFilesByIds(ids.ToArray()).ToDictionary(f => f.Id, f => new FileIteration(cn, f));
        }
    }

    public class FolderManager
    {
        readonly Connection cn;
        internal FolderManager(Connection connection) { cn = connection; }

        public Entities.Folder RootFolder { get { return new Entities.Folder(cn, cn.WebServiceManager.DocumentService.GetFolderRoot()); } }

        public ValidateNameErrorCode ValidateFolderName(string name, out string error)
        {
            error = VaultServer.NameError(name);
            return error == null ? ValidateNameErrorCode.None : string.IsNullOrWhiteSpace(name) ? ValidateNameErrorCode.Empty : ValidateNameErrorCode.InvalidCharacters;
        }

        /// <summary>Creates the missing folders of each path; the result lists the folders of the path from the root down.</summary>
        public IDictionary<FolderPathAbsolute, Entities.Folder> EnsureFolderPathsExist(IEnumerable<FolderPathAbsolute> paths)
        {
            var ds = cn.WebServiceManager.DocumentService;
            var result = new Dictionary<FolderPathAbsolute, Entities.Folder>();
            foreach (var path in paths)
            {
                var folder = ds.GetFolderRoot();
                string full = folder.FullName;
                foreach (var name in path.FullPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
                {
                    full += "/" + name;
                    folder = cn.WebServiceManager.Server.FolderByPath(full) ?? ds.AddFolder(name, folder.Id, false);
                }
                result[path] = new Entities.Folder(cn, folder);
            }
            return result;
        }
    }

    public class PropertyManager
    {
        readonly Connection cn;
        internal PropertyManager(Connection connection) { cn = connection; }

        public PropertyDefinition GetPropertyDefinitionBySystemName(string systemName)
        {
            var rec = cn.WebServiceManager.Server.PropDefBySysName(systemName);
            return rec == null ? null : new PropertyDefinition(cn.WebServiceManager.Server, rec);
        }

        public PropertyDefinitionDictionary GetPropertyDefinitions(string entityClassId, PropertyDefinition[] extra, PropertyDefinitionFilter filter)
        {
            var result = new PropertyDefinitionDictionary();
            var server = cn.WebServiceManager.Server;
            foreach (var rec in server.PropDefs.Where(p => entityClassId == null || p.Def.EntClassIdArray.Contains(entityClassId)))
            {
                if (filter == PropertyDefinitionFilter.Editable && rec.Def.IsSys)
                    continue;
                result[rec.Def.SysName ?? rec.Def.DispName] = new PropertyDefinition(server, rec);
            }
            return result;
        }

        public object GetPropertyValue(IEntity entity, PropertyDefinition definition, object settings)
        {
            return cn.WebServiceManager.Server.GetValue(entity.EntityIterationId, definition.Record.Def);
        }

        public PropertyValues GetPropertyValues(IEnumerable<IEntity> entities, IEnumerable<PropertyDefinition> definitions, object settings)
        {
            var values = new PropertyValues();
            foreach (var entity in entities)
            {
                var dict = new Dictionary<PropertyDefinition, PropertyValue>();
                foreach (var def in definitions.Where(d => d != null))
                    dict[def] = new PropertyValue { Value = GetPropertyValue(entity, def, settings) };
                values.Entities[entity] = dict;
            }
            return values;
        }
    }

    public class CategoryManager
    {
        readonly Connection cn;
        internal CategoryManager(Connection connection) { cn = connection; }

        public EntityCategory[] GetAvailableCategories()
        {
            return cn.WebServiceManager.Server.Categories.Select(c => new EntityCategory(c)).ToArray();
        }

        public EntityCategory[] GetAvailableCategories(string entityClassId)
        {
            return GetAvailableCategories().Where(c => c.AssociatedEntityClass.ServerId == entityClassId).ToArray();
        }

        public EntityCategory[] GetAvailableCategories(string entityClassId, bool includeAll)
        {
            return GetAvailableCategories(entityClassId);
        }

        public EntityCategory FindCategory(long id)
        {
            return GetAvailableCategories().FirstOrDefault(c => c.ID == id);
        }
    }

    public class ConfigurationManager
    {
        readonly Connection cn;
        internal ConfigurationManager(Connection connection) { cn = connection; }

        public ContentSourceProvider[] GetContentSourceProviders()
        {
            return cn.WebServiceManager.Server.ContentSources.Select(s => new ContentSourceProvider(s)).ToArray();
        }

        public ContentSourceProvider GetContentSourceProvider(long id)
        {
            return GetContentSourceProviders().FirstOrDefault(p => p.Id == id);
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public class EntityClass
    {
        public EntityClass(string serverId) { ServerId = serverId; }
        public string ServerId { get; private set; }
    }

    public interface IEntity
    {
        EntityClass EntityClass { get; }
        string EntityName { get; }
        long EntityMasterId { get; }
        long EntityIterationId { get; }
    }

    public class EntityCategory
    {
        internal EntityCategory(Cat cat)
        {
            ID = cat.Id;
            Name = cat.Name;
            Description = cat.Descr;
            AssociatedEntityClass = new EntityClass(cat.EntClassIdArray.FirstOrDefault());
        }

        public long ID { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public EntityClass AssociatedEntityClass { get; private set; }
        public override string ToString() { return Name; }
    }

    /// <summary>Common part of the entity wrappers: class, name, ids and category read from the server.</summary>
    public abstract class EntityBase : IEntity
    {
        protected EntityBase(Connection connection, string classId, string name, long masterId, long iterationId, long categoryId)
        {
            VaultConnection = connection;
            EntityClass = new EntityClass(classId);
            EntityName = name;
            EntityMasterId = masterId;
            EntityIterationId = iterationId;
            var cat = connection.WebServiceManager.Server.Categories.FirstOrDefault(c => c.Id == categoryId);
            Category = cat == null ? null : new EntityCategory(cat);
        }

        public Connection VaultConnection { get; private set; }
        public EntityClass EntityClass { get; private set; }
        public string EntityName { get; private set; }
        public long EntityMasterId { get; private set; }
        public long EntityIterationId { get; private set; }
        public EntityCategory Category { get; private set; }
        public override bool Equals(object obj) { var e = obj as IEntity; return e != null && e.EntityIterationId == EntityIterationId && e.EntityClass.ServerId == EntityClass.ServerId; }
        public override int GetHashCode() { return EntityIterationId.GetHashCode(); }
    }

    public class FileIteration : EntityBase
    {
        public FileIteration(Connection connection, WsFile file)
            : base(connection, "FILE", file.Name, file.MasterId, file.Id, file.Cat == null ? -1 : file.Cat.CatId)
        {
            File = file;
        }

        public WsFile File { get; private set; }
        public bool IsCheckedOut { get { return File.CheckedOut; } }
        public long CheckedOutUserId { get { return File.CkOutUserId; } }
    }

    public class Folder : EntityBase
    {
        public Folder(Connection connection, WsFolder folder)
            : base(connection, "FLDR", folder.Name, folder.Id, folder.Id, folder.Cat == null ? -1 : folder.Cat.CatId)
        {
            FolderRecord = folder;
        }

        public WsFolder FolderRecord { get; private set; }
        public long Id { get { return FolderRecord.Id; } }
        public string FullName { get { return FolderRecord.FullName; } }
    }

    public class ItemRevision : EntityBase
    {
        public ItemRevision(Connection connection, Item item)
            : base(connection, "ITEM", item.ItemNum, item.MasterId, item.Id, item.CatId)
        {
            Item = item;
        }

        public Item Item { get; private set; }
    }

    public class ChangeOrder : EntityBase
    {
        public ChangeOrder(Connection connection, Autodesk.Connectivity.WebServices.ChangeOrder co)
            : base(connection, "CO", co.Num, co.Id, co.Id, -1)
        {
        }
    }

    public class CustomObject : EntityBase
    {
        public CustomObject(Connection connection, CustEnt custEnt)
            : base(connection, "CUSTENT", custEnt.Name, custEnt.Id, custEnt.Id, custEnt.Cat == null ? -1 : custEnt.Cat.CatId)
        {
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public enum PropertyDefinitionFilter { IncludeAll, Editable }
    public enum MappingDirection { ContentSource, Vault, Bidirectional }

    public class ContentSourceProvider
    {
        internal ContentSourceProvider(ContentSource source)
        {
            Id = source.Id;
            SystemName = source.SystemName;
            WriteSources = source.WriteSources;
        }

        public long Id { get; private set; }
        public string SystemName { get; private set; }
        public string[] WriteSources { get; private set; }
    }

    public class ContentPropertyDefinition { public string Moniker { get; set; } }

    public class ContentSourcePropertyMapping
    {
        public MappingDirection MappingDirection { get; set; }
        public int ReadPriority { get; set; }
        public ContentPropertyDefinition ContentPropertyDefinition { get; set; }
    }

    public class PropertyMappings
    {
        readonly VaultServer server;
        readonly PropDefRecord record;
        internal PropertyMappings(VaultServer server, PropDefRecord record) { this.server = server; this.record = record; }

        public bool HasMappings { get { return record.Mappings.Any(); } }

        public IEnumerable<ContentSourcePropertyMapping> GetContentSourcePropertyMappings(string entityClassId, string providerSystemName)
        {
            var provider = server.ContentSources.FirstOrDefault(s => s.SystemName == providerSystemName);
            if (provider == null)
                return null;
            var result = new List<ContentSourcePropertyMapping>();
            foreach (var cfg in record.Mappings.Where(m => m.EntClassId == entityClassId))
                foreach (var def in cfg.CtntSrcPropDefArray.Where(d => d.CtntSrcId == provider.Id))
                    result.Add(new ContentSourcePropertyMapping
                    {
                        ReadPriority = result.Count,
                        MappingDirection = def.MapDirection == AllowedMappingDirection.VaultToFile ? MappingDirection.Vault
                            : def.MapDirection == AllowedMappingDirection.TwoWay ? MappingDirection.Bidirectional : MappingDirection.ContentSource,
                        ContentPropertyDefinition = new ContentPropertyDefinition { Moniker = def.Moniker }
                    });
            return result;
        }
    }

    public class PropertyDefinition
    {
        public enum PropertyDataType { Undefined, String, Numeric, Bool, DateTime, Image }

        public class EnumeratedValue
        {
            public EnumeratedValue(object value) { Value = value; }
            public object Value { get; private set; }
            public override string ToString() { return Convert.ToString(Value); }
        }

        internal PropertyDefinition(VaultServer server, PropDefRecord record)
        {
            Record = record;
            Mappings = new PropertyMappings(server, record);
        }

        internal PropDefRecord Record { get; private set; }
        public long Id { get { return Record.Def.Id; } }
        public string DisplayName { get { return Record.Def.DispName; } }
        public string SystemName { get { return Record.Def.SysName; } }
        public PropertyDataType DataType { get { return (PropertyDataType)Enum.Parse(typeof(PropertyDataType), Record.Def.Typ.ToString()); } }
        public bool HasListValues { get { return Record.Def.ListValArray != null && Record.Def.ListValArray.Length > 0; } }
        public IEnumerable<EnumeratedValue> ValueList { get { return (Record.Def.ListValArray ?? new object[0]).Select(v => new EnumeratedValue(v)).ToList(); } }
        public object DefaultValue { get { return Record.Def.DfltVal; } }
        public PropertyMappings Mappings { get; private set; }
        public override bool Equals(object obj) { var d = obj as PropertyDefinition; return d != null && d.Id == Id; }
        public override int GetHashCode() { return Id.GetHashCode(); }
        public override string ToString() { return DisplayName; }
    }

    public class PropertyDefinitionDictionary : Dictionary<string, PropertyDefinition> { }

    public class PropertyValue { public object Value { get; set; } }

    public class PropertyValues
    {
        internal readonly Dictionary<IEntity, Dictionary<PropertyDefinition, PropertyValue>> Entities = new Dictionary<IEntity, Dictionary<PropertyDefinition, PropertyValue>>();

        public IDictionary<PropertyDefinition, PropertyValue> GetValues(IEntity entity)
        {
            Dictionary<PropertyDefinition, PropertyValue> values;
            return Entities.TryGetValue(entity, out values) ? values : new Dictionary<PropertyDefinition, PropertyValue>();
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public class AcquireFilesSettings
    {
        public enum AcquisitionOption { Download, Checkout }

        internal readonly List<KeyValuePair<FileIteration, AcquisitionOption>> Files = new List<KeyValuePair<FileIteration, AcquisitionOption>>();

        public AcquireFilesSettings(Connection connection, bool useDefaults) { }

        public AcquisitionOption DefaultAcquisitionOption { get; set; }

        public void AddFileToAcquire(FileIteration file, AcquisitionOption option)
        {
            Files.Add(new KeyValuePair<FileIteration, AcquisitionOption>(file, option));
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public class FileAcquisitionResult
    {
        public FileIteration File { get; set; }
        public FileIteration NewFileIteration { get; set; }
    }

    public class AcquireFilesResults
    {
        public bool IsCancelled { get; set; }
        public IEnumerable<FileAcquisitionResult> FileResults { get; set; }
    }
}
