namespace Melrevio.CZGGenerator.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ru-RU")]
        public string Language {
            get { return ((string)(this["Language"])); }
            set { this["Language"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SaveCzgCompressed {
            get { return ((bool)(this["SaveCzgCompressed"])); }
            set { this["SaveCzgCompressed"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AutoSaveTime {
            get { return ((int)(this["AutoSaveTime"])); }
            set { this["AutoSaveTime"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CzgFilesSettings {
            get { return ((string)(this["CzgFilesSettings"])); }
            set { this["CzgFilesSettings"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsFontNotStandardChecked {
            get { return ((bool)(this["IsFontNotStandardChecked"])); }
            set { this["IsFontNotStandardChecked"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLogging {
            get { return ((bool)(this["IsLogging"])); }
            set { this["IsLogging"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3, 0")]
        public global::System.Drawing.Point MainForm_toolStripFile_Location {
            get { return ((global::System.Drawing.Point)(this["MainForm_toolStripFile_Location"])); }
            set { this["MainForm_toolStripFile_Location"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3, 25")]
        public global::System.Drawing.Point MainForm_toolStripCzgConfig_Location {
            get { return ((global::System.Drawing.Point)(this["MainForm_toolStripCzgConfig_Location"])); }
            set { this["MainForm_toolStripCzgConfig_Location"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3, 50")]
        public global::System.Drawing.Point MainForm_toolStripReports_Location {
            get { return ((global::System.Drawing.Point)(this["MainForm_toolStripReports_Location"])); }
            set { this["MainForm_toolStripReports_Location"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3, 75")]
        public global::System.Drawing.Point MainForm_toolStripLogic_Location {
            get { return ((global::System.Drawing.Point)(this["MainForm_toolStripLogic_Location"])); }
            set { this["MainForm_toolStripLogic_Location"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3, 100")]
        public global::System.Drawing.Point MainForm_toolStripFlexLogic_Location {
            get { return ((global::System.Drawing.Point)(this["MainForm_toolStripFlexLogic_Location"])); }
            set { this["MainForm_toolStripFlexLogic_Location"] = value; }
        }
    }
}
