#pragma warning disable 1591

namespace ErpCnn2g.Properties {
    /// <summary>
    ///   Třída prostředku se silnými typy pro vyhledávání lokalizovaných řetězců atp.
    /// </summary>
    // Tato třída byla automaticky generována třídou StronglyTypedResourceBuilder
    // třídou pomocí nástroje, například ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a znovu spusťte nástroj ResGen
    // se zadanou možností /str nebo znovu sestavte svůj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::ErpLicensing.ConfigLicenseProvider))]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrátí instanci ResourceManager uloženou v mezipaměti této třídy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna u všech
        ///   vyhledávání prostředků v rámci pomocí této silně typované třídy prostředků.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobná (Icon).
        /// </summary>
        public static global::System.Drawing.Icon about {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap AddRow {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Cannot retrieve current configuration of the ACL of the referenced files (null cycle).
        /// </summary>
        public static string Aiata_CouldNotRetrieveFileACL {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: ACL of CO {atr:value} a referenced file files is already applied..
        /// </summary>
        public static string Aiata_FileAclAlreadyApplied {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: ACL of CO {atr:value} was applied to referenced files successfully..
        /// </summary>
        public static string Aiata_FileAclApplied {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: To re-apply ACL, all file(s) must follow the FA transfer mode. File(s) not under Item control: {files}..
        /// </summary>
        public static string Aiata_FilesNotUnderItemControl {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: No referenced files found. Nothing to do..
        /// </summary>
        public static string Aiata_NoItemFileAssocs {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Referenced files of CO {atr:value} do not have Life Cycle, not supported..
        /// </summary>
        public static string Aiata_NullLfCycle {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: ☢ A reference of item {item} to a component {component_number} which is not a valid material number. Check this ECO..
        /// </summary>
        public static string ApiaPrereq_CompRefersNonexistingItemNumber {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Cannot perform this ECO. A 3D model must have a life cycle that is set to &quot;Purchased&quot;. Change the life cycle of the model file..
        /// </summary>
        public static string ApiaPrereq_FileCatMustBePurch {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: ☢ Item {itemNum} is not a valid material number. Check this ECO..
        /// </summary>
        public static string ApiaPrereq_InvalidItemNumber {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Cannot perform this ECO. Item {itemNum} must have a life cycle that is set to &quot;Purchased&quot;..
        /// </summary>
        public static string ApiaPrereq_ItemCatMustBePurch {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Cannot perform this ECO. Item {itemNum} must have a life cycle set..
        /// </summary>
        public static string ApiaPrereq_ItemNullLifeCyc {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap attach_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Cfg {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Cfg_reset {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Exit.
        /// </summary>
        public static string CfgForm_BtnExit {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Save.
        /// </summary>
        public static string CfgForm_BtnSave {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Valrizo VPLM ERP connector | Configuration.
        /// </summary>
        public static string CfgForm_MainCaption {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Provide (REPLACE NATIVE) thumbnails for Files.
        /// </summary>
        public static string CfgMain_ProvideThumbnails {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Upgrade configuration if it is from older version; do not show this message next time.
        /// </summary>
        public static string CfgMain_UpgradeConfig {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: &lt;Not mapped&gt;.
        /// </summary>
        public static string CfgMap_ComboValue_DbFieldNotMapped {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: DB field.
        /// </summary>
        public static string CfgMap_DbFieldName {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Note: in Connectivity VPLM with PLM360 licenses, you may use also User- / Grid properties in addition to System properties..
        /// </summary>
        public static string CfgMap_Note {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Vault Property.
        /// </summary>
        public static string CfgMap_VaultPropName {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Selected command is not available for选择的当前实体.
        /// </summary>
        public static string CmdNotAvailable {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon Config {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap config_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon Config_web_safe {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Enable item for export on request. (For Items in Purchased or Released life cycle state only).
        /// </summary>
        public static string ConfigControl_ToolTip_EnableForExport {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap connect_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap connect2_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Approver.
        /// </summary>
        public static string CoUserRoles_Approver {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Administrator.
        /// </summary>
        public static string CoUserRoles_Change_Administrator {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Creator.
        /// </summary>
        public static string CoUserRoles_Change_Requestor {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Checker.
        /// </summary>
        public static string CoUserRoles_Checker {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Notification User.
        /// </summary>
        public static string CoUserRoles_Notification_User {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Responsible Engineer.
        /// </summary>
        public static string CoUserRoles_Responsible_Engineer {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Reviewer.
        /// </summary>
        public static string CoUserRoles_Reviewer {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Create jobs to initiate Property Values Update.
        /// </summary>
        public static string CreateJobsToInitiatePropertyValuesUpdate {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap DataInterfaceBrowser {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon DI_browser_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon DI_browser_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: The item has been created..
        /// </summary>
        public static string Dict_Created {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Item: .
        /// </summary>
        public static string Dict_Item {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Result: .
        /// </summary>
        public static string Dict_Result {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: The item has been updated..
        /// </summary>
        public static string Dict_Updated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Change Orders.
        /// </summary>
        public static string EntName_CO_plural {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Change Order.
        /// </summary>
        public static string EntName_CO_singular {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Files.
        /// </summary>
        public static string EntName_FILE_plural {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: File.
        /// </summary>
        public static string EntName_FILE_singular {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Folders.
        /// </summary>
        public static string EntName_FLDR_plural {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Folder.
        /// </summary>
        public static string EntName_FLDR_singular {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Items.
        /// </summary>
        public static string EntName_ITEM_plural {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Item.
        /// </summary>
        public static string EntName_ITEM_singular {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Error processing response..
        /// </summary>
        public static string ErpTicket_Msg_TicketErr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Data not found..
        /// </summary>
        public static string ErpTicket_Msg_TicketNotFound {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Property {refPropName} is not configured to be displayed.
        ///Configure it in the Configuration dialog or check your PLM360 license..
        /// </summary>
        public static string Err_PropertyIsNotConfigured {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Vault connection is not available. Restart VE..
        /// </summary>
        public static string Err_VltCnNotAvailable_RestartVe {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap export_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: File(s) enqueued for processing..
        /// </summary>
        public static string FileEnqueuedForProcessing {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon Help {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon valrizo_16 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Valrizo_erp_connector_logo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Valrizo16x16 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_Cfg {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_CMD {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_CO {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_CUSTENT {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_FILE {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_FLDR {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_ITEM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_ProDefValues {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ico_Restriction {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap import_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Error enqueueing job..
        /// </summary>
        public static string JobEnqueueError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Job processing is disabled.
        ///Ask your Vault administrator to enable it for your Vault..
        /// </summary>
        public static string JobQueueIsDisabledAskYourVaultAdministratorToEnableIt {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Job created.
        ///Job ID: {jobId}.
        ///.
        /// </summary>
        public static string JobsCreated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Job {jobId} enqueued successfully.
        ///.
        /// </summary>
        public static string JobsCreatedEnqueued {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap link_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Logo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Logo_32x32 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon LogoEc {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon LogoEcNew {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap member_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItem_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItem_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItem2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItemSec {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItemSec_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItemSec_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon ModelToItemSec2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Newly created designs: 
        ///{numbers}
        ///.
        /// </summary>
        public static string NewlyCreatedItems {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap node_blank {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap node_closed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap node_opened {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: There are no jobs in the queue. Check if SQL view names are configured properly..
        /// </summary>
        public static string NoJobsCreatedNTipCheckSQLViewNames {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon OpenHelpWebpageCmd_Ico_Dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon OpenHelpWebpageCmd_Ico_Light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap Paste_16x16 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap PasteDoc_16x16 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Unexpected error when calling the agent application. See the exception detail: .
        /// </summary>
        public static string PostProcess_Msg_CallAppErr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Error!.
        /// </summary>
        public static string PostProcess_Msg_Error {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Project/part generated successfully..
        /// </summary>
        public static string PostProcess_Msg_Ok {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Program file was not found. Check the used link..
        /// </summary>
        public static string PostProcess_Msg_ProgramNotFound {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: The agent is unreachable or did not return any result..
        /// </summary>
        public static string PostProcess_Msg_TimeOut {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Errors.
        /// </summary>
        public static string ProcessingErrors {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap RawMaterial {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon rawmaterial_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon rawmaterial_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Mat item: &lt;b&gt;{1}&lt;/b&gt; - {2} will be ignored, because it is not in the BOM of the purchased/released mfg. Item {3}. You can remove this item from the MPL, if you wont to be sure. before ECO release..
        /// </summary>
        public static string RawMaterialItemIgnored {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: &lt;b&gt;{1}&lt;/b&gt; - {2} will be created and added to BOM of the purchased/released mfg. Item {3}.
        ///Do not worry, it will become 0 because of the &apos;Quantity Specified At Subassembly&apos; child item property, but ERP will not clear the quantity..
        /// </summary>
        public static string RawMaterialItemNotFoundInBOM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Row #{0}: {1} not found on BOM. No changes.
        ///.
        /// </summary>
        public static string RawMaterialItemNumberNotFound {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: &lt;b&gt;{1}&lt;/b&gt; - quantity {2} will be lowered by {3}, to meet the quantity of the purchased/released mfg. Item {4}.
        ///.
        /// </summary>
        public static string RawMaterialItemQantityDoesNotComplyWithBOM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Raw mat. component &lt;b&gt;{itemNum}&lt;/b&gt; quantity updated in {entityNumbers}..
        /// </summary>
        public static string RawMaterialQtyUpdated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Raw mat. component &lt;b&gt;{itemNum}&lt;/b&gt; added into {entityNumbers}..
        /// </summary>
        public static string RawMaterialUpdatedCreated {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Send error for {0} {1}, result: {2}.
        ///.
        /// </summary>
        public static string RawMaterialUpdateResult_Error {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: No sys. child item properties changed for {itemNum}. No changes.
        ///.
        /// </summary>
        public static string RawMaterialUpdateResult_NoChanges {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap relation_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Restart VE..
        /// </summary>
        public static string RestartVe {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: One or more associated Items are already in state &apos;{{0}}&apos;. Continuing would cause them to be overwritten..
        /// </summary>
        public static string Restrictions_AssocItemIsInState {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Selected entities have not been enabled for export..
        /// </summary>
        public static string Restrictions_CoFileRecordsWithNullLifeCycle {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: In Change order, the value of property {refPropName} must not exceed {maxLen} characters..
        /// </summary>
        public static string Restrictions_CoPropTextLenghtExceeded {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: In Change order, only a design (part/assembly) can be linked..
        /// </summary>
        public static string Restrictions_CoPurchItemNotAllowed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: In Change order, a purchased item can only be linked with Requirements, Attachments or Observations categories..
        /// </summary>
        public static string Restrictions_CoRecChildrenPurchNotRelOrObs {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: In Change order, only the following categories can be linked: {0}..
        /// </summary>
        public static string Restrictions_CoRecNotAllowedCategory {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Change order must not be Released or Obsolete..
        /// </summary>
        public static string Restrictions_CoRecordReleasedOrObsolete {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Selected designs are for the selected FlexForm Category which is not allowed in the Change Order selected..
        /// </summary>
        public static string Restrictions_FileCatNotAllowedAsItemAssoc {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Attachment(s) are not in &apos;{{0}}&apos; life cycle state. Restricted to linking to Items..
        /// </summary>
        public static string Restrictions_ItemAttachmentNotReleased {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Property value of the selected Design entities and previously linked Item(s) or their children do not match. Release or Obsolete the Item(s)..
        /// </summary>
        public static string Restrictions_ItemFileAssocDoesntMeetPropCompliance {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Erp Item file(s) do not have the same revision..
        /// </summary>
        public static string Restrictions_ItemFileRev {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Item IDs must not contain diacritical (accent) characters..
        /// </summary>
        public static string Restrictions_ItemNum_NoDiacritics {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Item IDs must not contain spaces, use underscores instead. Characters &apos;dot&apos; and &apos;dash&apos; are allowed..
        /// </summary>
        public static string Restrictions_ItemNum_NoSpaces {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Manufacturable Item without a BOM, not supported..
        /// </summary>
        public static string Restrictions_MfgItemWithNoBOM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Item is not revised out (linked to a newer version), not supported..
        /// </summary>
        public static string Restrictions_MultipleItemsInBOM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Child item of a released parent Item was never released, not supported..
        /// </summary>
        public static string Restrictions_NeverRealeasedChildItem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Child item is in never released state under another Change order, not supported..
        /// </summary>
        public static string Restrictions_NeverRealeasedChildItemUnderAnotherCO {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Construction children (BOM) are not allowed for Items in &apos;{{0}}&apos; state. Restricted to linking to designs..
        /// </summary>
        public static string Restrictions_PurchItemWithBOM {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Inconsistent BOM units of measure of $dot.vicsp;$num.Vicsp;. They must match in both immediate children and parents above the top assembly root..
        /// </summary>
        public static string Restrictions_UomOnBomRow {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Visualization attachments are restricted in respect to the FlexForm features. Respective file(s) must not be avaliable as &apos;webview&apos; modes (see file properties)..
        /// </summary>
        public static string Restrictions_VisualizationAttachmnt {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Selected entities do not comply to requirements.
        ///.
        /// </summary>
        public static string SelectedEntitiesDoNotComply {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Selection is not valid.
        /// </summary>
        public static string SelectionIsInvalid {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Send to Desktop Inventor.
        /// </summary>
        public static string SendTo_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Open on request only in lifecycle state &apos;Purchased&apos; or &apos;Released&apos;.
        /// </summary>
        public static string SendTo_EntityIsEnabledForExportOnRequestOnlyInReleasedLifecycleState {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Open on request not enabled.
        /// </summary>
        public static string SendTo_EntityNotEnabledForExportOnRequest {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: State based publishing: one of the files is not Released.
        /// </summary>
        public static string SendTo_StateBasedPublishing {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap SendToDI {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon sendtodi_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon sendtodi_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap ShowErpData {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon showerpdata_dark {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá ikonu, která je podobný (Icon).
        /// </summary>
        public static global::System.Drawing.Icon showerpdata_light {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap ShowInternals {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Start processing.
        /// </summary>
        public static string StartProcessing {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: No result. Use &lt;Send ERP extended data&gt; / &lt;Retrieve ERP extended data&gt; on an item in PLM360 to load data..
        /// </summary>
        public static string TabView_NoErpData {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: This tab may only be used when an item is selected. Use &lt;Send ERP extended data&gt; / &lt;Retrieve ERP extended data&gt; on an item in PLM360 to load data..
        /// </summary>
        public static string TabView_NoErpData_Multiselect {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap thumb_na {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá prostředek typu System.Drawing.Bitmap, který je podobný (Bitmap).
        /// </summary>
        public static global::System.Drawing.Bitmap transfer_24x24 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: User &apos;{0}&apos; is not a member of user group &apos;{1}&apos;..
        /// </summary>
        public static string UserIsNotMemberOfTheAuthorisedGroup {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Unable to find the {2} Property value {1} for the specified user {0}..
        /// </summary>
        public static string UserNameNotFoundInVault {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Entity does not correspond to an EC entity type..
        /// </summary>
        public static string VaultEntityNotRecognisedAsEcEntityType {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: About.
        /// </summary>
        public static string VePlugin_cmdAbout_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Valrizo VPLM ERP connector menu.
        /// </summary>
        public static string VePlugin_cmdAbout_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Command is no longer used, as the associated purchased item is set as &apos;Child item&apos; of Design parent item..
        /// </summary>
        public static string VePlugin_cmdAddPurchItemAssoc_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Add purchased item assoc..
        /// </summary>
        public static string VePlugin_cmdAddPurchItemAssoc_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Apply Visibility of Design to Items: between changed Item and all files in the Item ACL.
        ///Changed Item: the other files are removed and current referenced files are added to the ACL.
        ///Changed file: the missing files are added to the ACL of the selected file. Check File EC revistion..
        /// </summary>
        public static string VePlugin_cmdApplyItemACLToFiles_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: File/Item: Sync File ACL.
        /// </summary>
        public static string VePlugin_cmdApplyItemACLToFiles_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM ERP Connector Configuration.
        /// </summary>
        public static string VePlugin_cmdConfig_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM ERP Connector: Configuration.
        /// </summary>
        public static string VePlugin_cmdConfig_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Warning: These settings affect shared configuration for installed VPLM plugins.
        ///Do not change them without a specific task from your administrator..
        /// </summary>
        public static string VePlugin_cmdConfig_Warning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Create export jobs.
        /// </summary>
        public static string VePlugin_cmdCreateExportJobs_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM: Create export jobs.
        /// </summary>
        public static string VePlugin_cmdCreateExportJobs_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Creates BOM nodes for rawmat. items, if they are linked to outdated mfg. item. (ECO/Supplier specific functionality).
        /// </summary>
        public static string VePlugin_cmdCreateRowMaterialBomNodes_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Add outdated rawmat items to latest BOM.
        /// </summary>
        public static string VePlugin_cmdCreateRowMaterialBomNodes_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Launch DI exporter browser.
        /// </summary>
        public static string VePlugin_cmdDiBrowser_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Exports browser for publisher conf. in manual mode, LCS, lifecycles, etc..
        /// </summary>
        public static string VePlugin_cmdDiBrowser_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Data Interface: Test.
        /// </summary>
        public static string VePlugin_cmdDiTest_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: DI Test.
        /// </summary>
        public static string VePlugin_cmdDiTest_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Help.
        /// </summary>
        public static string VePlugin_cmdHelp_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM: online Help.
        /// </summary>
        public static string VePlugin_cmdHelp_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Help.
        /// </summary>
        public static string VePlugin_cmdHlx_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM: online Help.
        /// </summary>
        public static string VePlugin_cmdHlx_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Send the selected design (or its related item) to Desktop Inventor. Basically it shows &apos;Open Iam file from vault&apos; dialog with values pre-selected..
        /// </summary>
        public static string VePlugin_cmdSendToDi_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Send to Desktop Inventor….
        /// </summary>
        public static string VePlugin_cmdSendToDi_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Retrieve ERP extended data for the selected item and visualizes it..
        /// </summary>
        public static string VePlugin_cmdShowErpData_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: File/Item: Retrieve ERP ext. data.
        /// </summary>
        public static string VePlugin_cmdShowErpData_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Internals.
        /// </summary>
        public static string VePlugin_cmdShowInts_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Internals.
        /// </summary>
        public static string VePlugin_cmdShowInts_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Create update jobs for the type of Files and EC Items.
        /// </summary>
        public static string VePlugin_cmdUpdateVltPropVals_Descr {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: VPLM: Create jobs to initiate Property Values Update.
        /// </summary>
        public static string VePlugin_cmdUpdateVltPropVals_Name {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Usually this message appears only the first time. Please try again..
        /// </summary>
        public static string VePlugin_ImportInitVerify {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který je podobný: Warnings.
        /// </summary>
        public static string Warnings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Resources() {
            global::System.ComponentModel.LicenseManager.Validate(typeof(global::ErpCnn2g.Properties.Resources));
        }
    }
}

#pragma warning restore 1591
