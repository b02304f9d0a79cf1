namespace IXLEDEX.POS.Invoice.Properties {
    
    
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
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-store-01.example;Initial Catalog=NPOS;User ID=npos;Password=<password>")]
        public string NPOSConnectionString {
            get {
                return ((string)(this["NPOSConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-store-01.example;Initial Catalog=NPOS;Persist Security Info=True;User ID=np" +
            "os;Password=<password>")]
        public string NPOSConnectionString1 {
            get {
                return ((string)(this["NPOSConnectionString1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-store-01.example;Initial Catalog=NPOS_POSORD;Persist Security Info=True;" +
            "User ID=npos;Password=<password>")]
        public string NPOS_POSORDConnectionString {
            get {
                return ((string)(this["NPOS_POSORDConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-dev.example;Initial Catalog=NPOS;User ID=sa;Password=<password>")]
        public string NPOSConnectionString2 {
            get {
                return ((string)(this["NPOSConnectionString2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-dev-02.example;Initial Catalog=NPOS;Persist Security Info=True;User ID=sa;Pa" +
            "ssword=<password>")]
        public string NPOSConnectionString3 {
            get {
                return ((string)(this["NPOSConnectionString3"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-dev-03.example;Initial Catalog=NPOS;Persist Security Info=True;User ID=sa;Pa" +
            "ssword=<password>")]
        public string NPOSConnectionString4 {
            get {
                return ((string)(this["NPOSConnectionString4"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=sql-desktop-11.example;Initial Catalog=MultiBuy;User ID=sa;Password=<password>")]
        public string MultiBuyConnectionString {
            get {
                return ((string)(this["MultiBuyConnectionString"]));
            }
        }
    }
}
