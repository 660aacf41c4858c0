namespace NationalInstruments.LicenseManagement.UI.Properties {
    using System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public Settings() {
            foreach (global::System.Configuration.SettingsProperty plosAppSettingsProperty in this.Properties) {
                if (plosAppSettingsProperty.PropertyType == typeof(System.IO.MemoryStream)) {
                    plosAppSettingsProperty.SerializeAs = global::System.Configuration.SettingsSerializeAs.Binary;
                }
            }
            if (this.SettingsVersion != Engine.VersionUtils.FullVersion) {
                this.Upgrade();
                this.SettingsVersion = Engine.VersionUtils.FullVersion;
                this.Save();
            }
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SettingsVersion {
            get {
                return ((string)(this["SettingsVersion"]));
            }
            set {
                this["SettingsVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<System.Drawing.Rectangle> FrmMainBounds {
            get {
                return ((global::System.Nullable<System.Drawing.Rectangle>)(this["FrmMainBounds"]));
            }
            set {
                this["FrmMainBounds"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<global::System.Boolean> FrmMainMaximized {
            get {
                return ((global::System.Nullable<global::System.Boolean>)(this["FrmMainMaximized"]));
            }
            set {
                this["FrmMainMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<int> EmbMainProductViewsplitContainerControlSplitterPosition {
            get {
                return ((global::System.Nullable<int>)(this["EmbMainProductViewsplitContainerControlSplitterPosition"]));
            }
            set {
                this["EmbMainProductViewsplitContainerControlSplitterPosition"] = value;
            }
        }
    }
}
