namespace IXLEDEX.CrystalReports.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=dbserver.example;Initial Catalog=POSLITE;Persist Security Info=True;Us" +
            "er ID=sa;Password=<password>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string POSLITEConnectionString {
            get {
                return ((string)(this["POSLITEConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=dbserver.example;Initial Catalog=NPOS;User ID=sa;Password=<password>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string NPOSConnectionString {
            get {
                return ((string)(this["NPOSConnectionString"]));
            }
        }
    }
}
