namespace Velnera.Common.Properties {
    
    /// <summary>
    /// The library's settings (read from the program's config file, section
    /// applicationSettings/Velnera.Common.Properties.Settings): the SuperCenter data service's
    /// address that its client proxy starts with, before DataLayer sets its own.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [System.Configuration.ApplicationScopedSettingAttribute()]
        [System.Configuration.SpecialSettingAttribute(System.Configuration.SpecialSetting.WebServiceUrl)]
        [System.Configuration.DefaultSettingValueAttribute("http://supply.portal.example/DCWebService/DataService.asmx")]
        public string DataLayer_DataWS_DataService {
            get {
                return ((string)(this["DataLayer_DataWS_DataService"]));
            }
        }
    }
}
