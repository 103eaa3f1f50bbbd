namespace DE.Velmerix.View.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sweeping")]
        public global::DE.Velmerix.View.Common.ScrollModeType ScrollMode {
            get {
                return ((global::DE.Velmerix.View.Common.ScrollModeType)(this["ScrollMode"]));
            }
            set {
                this["ScrollMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowDigitalDisplay {
            get {
                return ((bool)(this["ShowDigitalDisplay"]));
            }
            set {
                this["ShowDigitalDisplay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowLegend {
            get {
                return ((bool)(this["ShowLegend"]));
            }
            set {
                this["ShowLegend"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DocumentTitle {
            get {
                return ((string)(this["DocumentTitle"]));
            }
            set {
                this["DocumentTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DocumentEditor {
            get {
                return ((string)(this["DocumentEditor"]));
            }
            set {
                this["DocumentEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CompanyImageFileName {
            get {
                return ((string)(this["CompanyImageFileName"]));
            }
            set {
                this["CompanyImageFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PDFDirectory {
            get {
                return ((string)(this["PDFDirectory"]));
            }
            set {
                this["PDFDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TimeInterVal_10s")]
        public global::DE.Velmerix.View.Common.TimeIntervalType TimeInterval {
            get {
                return ((global::DE.Velmerix.View.Common.TimeIntervalType)(this["TimeInterval"]));
            }
            set {
                this["TimeInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Absolute")]
        public global::DE.Velmerix.View.Common.TimeModeType TimeMode {
            get {
                return ((global::DE.Velmerix.View.Common.TimeModeType)(this["TimeMode"]));
            }
            set {
                this["TimeMode"] = value;
            }
        }
    }
}
