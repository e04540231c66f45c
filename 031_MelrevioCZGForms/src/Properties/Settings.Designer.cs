namespace Melrevio.CZGForms.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("426, 675")]
        public global::System.Drawing.Size VectorNominalGroupForm_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["VectorNominalGroupForm_ClientSize"]));
            }
            set {
                this["VectorNominalGroupForm_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightPink")]
        public global::System.Drawing.Color BackColorOfDataGridVeiwCellWithCnangedValue {
            get {
                return ((global::System.Drawing.Color)(this["BackColorOfDataGridVeiwCellWithCnangedValue"]));
            }
            set {
                this["BackColorOfDataGridVeiwCellWithCnangedValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color ChangedValueForeColor {
            get {
                return ((global::System.Drawing.Color)(this["ChangedValueForeColor"]));
            }
            set {
                this["ChangedValueForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Control")]
        public global::System.Drawing.Color DisabledDataGridViewCellBackColor {
            get {
                return ((global::System.Drawing.Color)(this["DisabledDataGridViewCellBackColor"]));
            }
            set {
                this["DisabledDataGridViewCellBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point SpecSymbolTable_Location {
            get {
                return ((global::System.Drawing.Point)(this["SpecSymbolTable_Location"]));
            }
            set {
                this["SpecSymbolTable_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("186, 218")]
        public global::System.Drawing.Size SpecSymbolTable_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["SpecSymbolTable_ClientSize"]));
            }
            set {
                this["SpecSymbolTable_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("64")]
        public int MaxOscillNameLength {
            get {
                return ((int)(this["MaxOscillNameLength"]));
            }
            set {
                this["MaxOscillNameLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("31")]
        public int MaxSignalDesignationLength {
            get {
                return ((int)(this["MaxSignalDesignationLength"]));
            }
            set {
                this["MaxSignalDesignationLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("244, 219, 176")]
        public global::System.Drawing.Color IndividualParamColor {
            get {
                return ((global::System.Drawing.Color)(this["IndividualParamColor"]));
            }
            set {
                this["IndividualParamColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("230, 197, 252")]
        public global::System.Drawing.Color ChangedIndParamColor {
            get {
                return ((global::System.Drawing.Color)(this["ChangedIndParamColor"]));
            }
            set {
                this["ChangedIndParamColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("322")]
        public int ProtectsView2_splitContainer1_SplitterDistance {
            get {
                return ((int)(this["ProtectsView2_splitContainer1_SplitterDistance"]));
            }
            set {
                this["ProtectsView2_splitContainer1_SplitterDistance"] = value;
            }
        }
    }
}
