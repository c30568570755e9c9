namespace Melradex.Software.Cad.SheetMetal.GeoViewer.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting> XmlBendSettings {
            get {
                return ((global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting>)(this["XmlBendSettings"]));
            }
            set {
                this["XmlBendSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting> XmlHeaderSettings {
            get {
                return ((global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting>)(this["XmlHeaderSettings"]));
            }
            set {
                this["XmlHeaderSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting> XmlToolSettings {
            get {
                return ((global::System.Collections.Generic.List<global::Melradex.Software.Cad.SheetMetal.GeoViewer.Settings.SerializableSetting>)(this["XmlToolSettings"]));
            }
            set {
                this["XmlToolSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double Height {
            get {
                return ((double)(this["Height"]));
            }
            set {
                this["Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public double Width {
            get {
                return ((double)(this["Width"]));
            }
            set {
                this["Width"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MinimizeToolbar {
            get {
                return ((bool)(this["MinimizeToolbar"]));
            }
            set {
                this["MinimizeToolbar"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowDetails {
            get {
                return ((bool)(this["ShowDetails"]));
            }
            set {
                this["ShowDetails"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.WindowState WindowState {
            get {
                return ((global::System.Windows.WindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Externals")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string LocalizationDirectory {
            get {
                return ((string)(this["LocalizationDirectory"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ger")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Melradex.Software.Cad.SheetMetal.GeoViewer.RecentFilesList LastFiles {
            get {
                return ((global::Melradex.Software.Cad.SheetMetal.GeoViewer.RecentFilesList)(this["LastFiles"]));
            }
            set {
                this["LastFiles"] = value;
            }
        }
    }
}
