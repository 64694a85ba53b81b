namespace ErpCnn2g.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.3.0.0")]
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(global::ErpLicensing.ConfigLicenseProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;
        
        static Settings() {
            global::System.ComponentModel.LicenseManager.Validate(typeof(Settings));
            defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ConfigFormMainLocation {
            get {
                return ((global::System.Drawing.Point)(this["ConfigFormMainLocation"]));
            }
            set {
                this["ConfigFormMainLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size ConfigFormMainSize {
            get {
                return ((global::System.Drawing.Size)(this["ConfigFormMainSize"]));
            }
            set {
                this["ConfigFormMainSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState ConfigFormMainState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["ConfigFormMainState"]));
            }
            set {
                this["ConfigFormMainState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DiConnectionString {
            get {
                return ((string)(this["DiConnectionString"]));
            }
            set {
                this["DiConnectionString"] = value;
            }
        }
    }
}
