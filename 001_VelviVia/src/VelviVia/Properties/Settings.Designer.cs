namespace VelviVia.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogDebug {
            get {
                return ((bool)(this["LogDebug"]));
            }
            set {
                this["LogDebug"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ImportAdvancedPlanting {
            get {
                return ((bool)(this["ImportAdvancedPlanting"]));
            }
            set {
                this["ImportAdvancedPlanting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public double AreaFilter {
            get {
                return ((double)(this["AreaFilter"]));
            }
            set {
                this["AreaFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NoSynchronize {
            get {
                return ((bool)(this["NoSynchronize"]));
            }
            set {
                this["NoSynchronize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public long AreaFilterDisplayUnits {
            get {
                return ((long)(this["AreaFilterDisplayUnits"]));
            }
            set {
                this["AreaFilterDisplayUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public double MaxNumberOfRxPolygons {
            get {
                return ((double)(this["MaxNumberOfRxPolygons"]));
            }
            set {
                this["MaxNumberOfRxPolygons"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("125000")]
        public double MaxNumberOfGridCells {
            get {
                return ((double)(this["MaxNumberOfGridCells"]));
            }
            set {
                this["MaxNumberOfGridCells"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.8288")]
        public double MinVarietyGridSize {
            get {
                return ((double)(this["MinVarietyGridSize"]));
            }
            set {
                this["MinVarietyGridSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("775000")]
        public double MaxNumberOfVarietyGridCells {
            get {
                return ((double)(this["MaxNumberOfVarietyGridCells"]));
            }
            set {
                this["MaxNumberOfVarietyGridCells"] = value;
            }
        }
    }
}
