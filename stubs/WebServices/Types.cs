// Stand-in for the data types of the vault server's web services (Autodesk.Connectivity.WebServices).
// Plain classes with the members that the suite's code reads and writes; the in-memory server in
// stubs/Server fills them.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public enum Compression { None, Zip }
    public enum FileClassification { None, ConfigurationFactory, ConfigurationMember, DesignDocument, DesignRepresentation, DesignVisualization, DesignSubstitute }
    public enum CheckoutFileOptions { None, Master }
    public enum FileAssociationTypeEnum { None, Dependency, Attachment, All }
    public enum FileAssocAlg { Actual, LatestTip, LatestConsumable }
    public enum AllowedMappingDirection { None, FileToVault, VaultToFile, TwoWay }
    public enum DataType { String, Numeric, Bool, DateTime, Image }
    public enum PropertySearchType { SingleProperty, AllProperties, AllPropertiesAndContent }
    public enum SearchRuleType { May, Must, MustNot }
    public enum PrpgType { None, ReplacePermissions, MergePermissions }
    public enum SysAclBeh { None, Set, Combine, Override }
    public enum BehaviorAssignmentType { None, Default, NotAvailable, Available }
    public enum RestrictPurgeOption { None, FirstAndLast, All }
    public enum ItemToFileSecurityModeEnum { None, NoAction, ApplyItemSecurityToFiles }
    public enum FolderFileSecurityModeEnum { None, NoAction, ApplyFolderSecurityToFiles }
    public enum NumSchmType { All, Activated, ApplicationDefault, SystemDefault }
    public enum PropertyTypeEnum { Text, Number, Boolean, DateTime }
    public enum BOMStructureEnum { kUnknownBOMStructure, kNormalBOMStructure, kPhantomBOMStructure, kReferenceBOMStructure, kPurchasedBOMStructure, kInseparableBOMStructure, kVariesBOMStructure }
    public enum BOMStructureOverrideEnum { kNoOverride, kNormalBOMStructureOverride, kPhantomBOMStructureOverride, kReferenceBOMStructureOverride, kPurchasedBOMStructureOverride, kInseparableBOMStructureOverride, BSO_RepeatCurLvlSubAssy }
    public enum XRefTypeEnum { kXRefTypeNone, kXRefTypeFile, kXRefTypeItem }
    public enum SchemeTypeEnum { kStructuredScheme, kPartsOnlyScheme }
    public enum ComponentTypeEnum { kFileComponent, kVirtualComponent }

    public class ByteArray { public byte[] Bytes { get; set; } }
    public class CompressionHeader { public Compression Supported { get; set; } }
    public class FileTransferHeader
    {
        public Guid Identity { get; set; }
        public string Extension { get; set; }
        public string Vault { get; set; }
        public bool IsComplete { get; set; }
        public Compression Compression { get; set; }
        public int UncompressedSize { get; set; }
    }

    public class CatInfo { public long CatId { get; set; } public string CatName { get; set; } }
    public class FileLfCyc { public long LfCycStateId { get; set; } public long LfCycDefId { get; set; } public string LfCycStateName { get; set; } }

    public class File
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string Name { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModDate { get; set; }
        public bool CheckedOut { get; set; }
        public long CkOutUserId { get; set; }
        public string CkOutMach { get; set; }
        public string CkOutSpec { get; set; }
        public CatInfo Cat { get; set; }
        public FileLfCyc FileLfCyc { get; set; }
        public string Comm { get; set; }
        public bool Hidden { get; set; }
        public FileClassification FileClass { get; set; }
        public long FolderId { get; set; }
        public int VerNum { get; set; }
        public string VerName { get; set; }
        public string CreateUserName { get; set; }
        public long FileSize { get; set; }
    }
    public class FileArray { public File[] Files { get; set; } }

    public class Folder
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public long ParId { get; set; }
        public bool IsLib { get; set; }
        public CatInfo Cat { get; set; }
        public DateTime CreateDate { get; set; }
    }
    public class FileFolder { public File File { get; set; } public Folder Folder { get; set; } }

    public class FileAssoc { public long Id { get; set; } public File ParFile { get; set; } public File CldFile { get; set; } public FileAssociationTypeEnum Typ { get; set; } }
    public class FileAssocArray { public FileAssoc[] FileAssocs { get; set; } }
    public class FileAssocLite
    {
        public long Id { get; set; }
        public long ParFileId { get; set; }
        public long CldFileId { get; set; }
        public string ExpectedVaultPath { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public FileAssociationTypeEnum Typ { get; set; }
    }
    public class FileAssocParam
    {
        public long CldFileId { get; set; }
        public string ExpectedVaultPath { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public FileAssociationTypeEnum Typ { get; set; }
    }

    // BOM
    public class BOM
    {
        public BOMComp[] CompArray { get; set; }
        public BOMInst[] InstArray { get; set; }
        public BOMSchm[] SchmArray { get; set; }
        public BOMSchmOccur[] SchmOccArray { get; set; }
        public BOMProp[] PropArray { get; set; }
        public BOMCompAttr[] CompAttrArray { get; set; }
    }
    public class BOMComp
    {
        public long Id { get; set; }
        public string UniqueId { get; set; }
        public long XRefId { get; set; }
        public XRefTypeEnum XRefTyp { get; set; }
        public string BaseUOM { get; set; }
        public double BaseQty { get; set; }
        public BOMStructureEnum BOMStruct { get; set; }
        public ComponentTypeEnum CompTyp { get; set; }
        public string Name { get; set; }
    }
    public class BOMInst
    {
        public long ParId { get; set; }
        public long CldId { get; set; }
        public int Quant { get; set; }
        public double QuantOverde { get; set; } = -1.0;
        public BOMStructureOverrideEnum BOMStructOverde { get; set; }
    }
    public class BOMSchm { public long Id { get; set; } public SchemeTypeEnum SchmTyp { get; set; } }
    public class BOMSchmOccur
    {
        public long SchmId { get; set; }
        public long CompId { get; set; }
        public string DtlId { get; set; }
        public int Order { get; set; }
        public long ParOccurId { get; set; } = -1;
        public long OccurId { get; set; }
        public int Depth { get; set; }
    }
    public class BOMProp { public long Id { get; set; } public string Moniker { get; set; } public string Name { get; set; } public string DispName { get; set; } public PropertyTypeEnum Typ { get; set; } }
    public class BOMCompAttr { public long Id { get; set; } public long CompId { get; set; } public long PropId { get; set; } public string Val { get; set; } }
    public class CompProp { public long CompId { get; set; } public string Moniker { get; set; } public long PropDefId { get; set; } public string DispName { get; set; } public object Val { get; set; } }

    // Properties
    public class PropInstParam { public long PropDefId { get; set; } public object Val { get; set; } }
    public class PropInstParamArray { public PropInstParam[] Items { get; set; } }
    public class PropInst { public long EntityId { get; set; } public long PropDefId { get; set; } public object Val { get; set; } public DataType ValTyp { get; set; } }
    public class PropDef
    {
        public long Id { get; set; }
        public string DispName { get; set; }
        public string SysName { get; set; }
        public bool IsSys { get; set; }
        public DataType Typ { get; set; }
        public object DfltVal { get; set; }
        public string[] EntClassIdArray { get; set; }
        public object[] ListValArray { get; set; }
    }
    public class PropDefInfo { public PropDef PropDef { get; set; } public EntClassCtntSrcPropCfg[] EntClassCtntSrcPropCfgArray { get; set; } }
    public class EntClassCtntSrcPropCfg
    {
        public string EntClassId { get; set; }
        public CtntSrcPropDef[] CtntSrcPropDefArray { get; set; }
        public AllowedMappingDirection[] MapDirectionArray { get; set; }
    }
    public class CtntSrcPropDef
    {
        public long CtntSrcId { get; set; }
        public string Moniker { get; set; }
        public string DispName { get; set; }
        public AllowedMappingDirection MapDirection { get; set; }
        public bool CanCreateNew { get; set; }
    }
    public class PropWriteReq { public bool CanCreate { get; set; } public string Moniker { get; set; } public object Val { get; set; } }
    public class PropWriteRequests { public PropWriteReq[] Requests { get; set; } public BOM Bom { get; set; } }
    public class PropWriteResults { public string[] Monikers { get; set; } }

    // Search
    public class SrchCond
    {
        public long PropDefId { get; set; }
        public PropertySearchType PropTyp { get; set; }
        public long SrchOper { get; set; }
        public string SrchTxt { get; set; }
        public SearchRuleType SrchRule { get; set; }
    }
    public class SrchSort { public long PropDefId { get; set; } public bool SortAsc { get; set; } }
    public class SrchStatus { public int TotalHits { get; set; } public int IndxStatus { get; set; } }

    // Security and administration
    public class User { public long Id { get; set; } public string Name { get; set; } public string FirstName { get; set; } public string LastName { get; set; } public string Email { get; set; } public bool IsActive { get; set; } = true; }
    public class Group { public long Id { get; set; } public string Name { get; set; } public bool IsAct { get; set; } = true; public bool IsSys { get; set; } public string EmailDL { get; set; } }
    public class GroupInfo { public Group Group { get; set; } public User[] Users { get; set; } public Group[] Groups { get; set; } }
    public class Permis { public long Id { get; set; } public string Descr { get; set; } }
    public class Product { public string ProductName { get; set; } public bool IsProfessionalEdition { get; set; } public bool IsWorkgroupEdition { get; set; } }
    public class AccessPermis { public long Id { get; set; } public bool Val { get; set; } }
    public class ACE { public long UserGrpId { get; set; } public AccessPermis[] PermisArray { get; set; } }
    public class ACL { public long Id { get; set; } public ACE[] ACEArray { get; set; } }
    public class EntACL { public long EntId { get; set; } public long ACLId { get; set; } public SysAclBeh SysAclBeh { get; set; } }
    public class EntsAndACLs { public EntACL[] EntACLArray { get; set; } public ACL[] ACLArray { get; set; } }

    // Behaviours
    public class Cat
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Descr { get; set; }
        public int Color { get; set; }
        public string SysName { get; set; }
        public string[] EntClassIdArray { get; set; }
    }
    public class Bhv { public long Id { get; set; } public string Name { get; set; } public string DisplayName { get; set; } public BehaviorAssignmentType AssignTyp { get; set; } }
    public class BhvCfg { public string Name { get; set; } public Bhv[] BhvArray { get; set; } }
    public class CatCfg { public Cat Cat { get; set; } public BhvCfg[] BhvCfgArray { get; set; } }
    public class LfCycState
    {
        public long Id { get; set; }
        public long LfCycDefId { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string Descr { get; set; }
        public bool IsDflt { get; set; }
    }
    public class LfCycDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
        public string Descr { get; set; }
        public LfCycState[] StateArray { get; set; }
    }

    // Items, change orders, custom objects, numbering, workflow
    public class Item { public long Id { get; set; } public long MasterId { get; set; } public long LfCycStateId { get; set; } public string ItemNum { get; set; } public string Title { get; set; } public long CatId { get; set; } }
    public class UnitOfMeasure { public long Id { get; set; } public string Abbr { get; set; } public string UnitName { get; set; } }
    public class ChangeOrder { public long Id { get; set; } public string Num { get; set; } public string Title { get; set; } public string Descr { get; set; } public bool Locked { get; set; } public long StateId { get; set; } public long RoutingId { get; set; } public DateTime DueDate { get; set; } }
    public class Routing { public long Id { get; set; } public string Name { get; set; } public bool IsDflt { get; set; } public long WorkflowId { get; set; } }
    public class Workflow { public long Id { get; set; } public string Name { get; set; } public bool IsDflt { get; set; } }
    public class WorkflowState { public long Id { get; set; } public string Name { get; set; } }
    public class WorkflowInfo { public Workflow Workflow { get; set; } public WorkflowState[] StateArray { get; set; } }
    public class NumSchm { public long SchmID { get; set; } public string Name { get; set; } public bool IsDflt { get; set; } public bool IsAct { get; set; } = true; public string[] EntClassIdArray { get; set; } public string Prefix { get; set; } public int Width { get; set; } = 6; }
    public class CustEnt { public long Id { get; set; } public string Num { get; set; } public string Name { get; set; } public long CustEntDefId { get; set; } public CatInfo Cat { get; set; } }

    // Jobs
    public class JobParam { public string Name { get; set; } public string Val { get; set; } }
    public class Job { public long Id { get; set; } public string Typ { get; set; } public string Descr { get; set; } public int Priority { get; set; } public JobParam[] ParamArray { get; set; } public string StatusCode { get; set; } }
    public class SchedJob
    {
        public long Id { get; set; }
        public string Typ { get; set; }
        public string Descr { get; set; }
        public int Priority { get; set; }
        public int ExecFreq { get; set; }
        public DateTime ExecDate { get; set; }
        public JobParam[] ParamArray { get; set; }
        public bool IsOnSite { get; set; }
        public long VaultId { get; set; }
    }

    // Replication and vaults
    public class Wkgrp { public long Id { get; set; } public string Label { get; set; } public string DbServer { get; set; } public string Descr { get; set; } }
    public class KnowledgeVault { public long Id { get; set; } public string Name { get; set; } }
}

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>Arguments of a web-service command event that the server raises to extensions.</summary>
    public class WebServiceCommandEventArgs : EventArgs { }
}
