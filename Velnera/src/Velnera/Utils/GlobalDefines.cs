namespace Velnera.Utils
{
    /// <summary>
    /// Settings and flags shared by the programs.
    /// </summary>
    public class GlobalDefines
    {
        /// <summary>The web portal that the "open site", register and find-password links open.</summary>
        public static string Dq123WebUrl = "http://www.quotetool.example";
        public static string ExWinnerWebUrl = "http://www.quotetool.example/download/exwinner.php";

        /// <summary>Whether the news alert balloon is shown.</summary>
        public static bool ShowAlertBalloon4Dalritec = true;

        /// <summary>
        /// The program a request comes from; sent to the server with every sign-in (its number)
        /// and in bug reports (its name). Spellings of one program share one value.
        /// </summary>
        public enum SoftwareSubmitFrom
        {
            Excel = 1,
            EXCEL = Excel,
            ExcelAddIn = Excel,
            ExcelTianDao = 2,
            FEI_BIAO = 3,
            /// <summary>The add-in (ExWinner.dll); CommonDefine.Configuration then reads ExWinner.dll.config.</summary>
            ExWinner = 15,
            EXWINNER = ExWinner,
            ImportExWinnerProducts = 16,
            UploadFiles = 17,
        }

        /// <summary>Name of a program, used as the element name of a bug report.</summary>
        public static string GetSubmitFromName(SoftwareSubmitFrom submitFrom)
        {
            switch (submitFrom)
            {
                case SoftwareSubmitFrom.Excel:
                    return "Excel";
                case SoftwareSubmitFrom.ExcelTianDao:
                    return "ExcelTianDao";
                case SoftwareSubmitFrom.FEI_BIAO:
                    return "FeiBiao";
                case SoftwareSubmitFrom.ExWinner:
                    return "ExWinner";
                case SoftwareSubmitFrom.ImportExWinnerProducts:
                    return "ImportExWinnerProducts";
                case SoftwareSubmitFrom.UploadFiles:
                    return "UploadFiles";
                default:
                    return "Unknown";
            }
        }

        /// <summary>Third-party accounts that can sign in.</summary>
        public enum OtherLoginType
        {
            QQ,
            Weibo
        }

        /// <summary>
        /// The server's address when the config file names none (app settings "ServerURL" for
        /// DataLayer2, "SuperCenterServerURL" for DataLayer). The layers add the service paths.
        /// </summary>
        public static string ServerUrl = "http://catalog.portal.example/";

        /// <summary>The server address that the config file gave, as last read by a data layer.</summary>
        public static string ConfigServerUrl = null;

        /// <summary>The third-party sign-in service (app setting "OtherLoginWsURL" overrides it).</summary>
        public static string OtherLoginWsURL = "http://catalog.portal.example/OtherLogin/DataService.asmx";

        /// <summary>
        /// Defaults of the sign-in, project-centre and data service addresses (AuthAPI,
        /// CenterAPI, DataAPI). Empty: each data layer uses its own setting or ServerUrl.
        /// </summary>
        public static string DefaultAuthAPI = "";
        public static string DefaultCenterAPI = "";
        public static string DefaultDataAPI = "";

        /// <summary>Where the cloud templates and the advertisement are (app settings "TemplateUrl", "ADUrl" override them).</summary>
        public static string TemplateUrl = "http://catalog.portal.example/Template/";
        public static string ADUrl = "http://catalog.portal.example/AD/";

        /// <summary>The add-in's settings under HKEY_CURRENT_USER.</summary>
        public const string c_WinnerRegistryKey = @"Software\Microsoft\SuperProduct\ExWinner";

        /// <summary>Signed in with a personal account (no tenant).</summary>
        public static bool Is_individual = false;

        /// <summary>Whether user actions are logged to the server (the server tells at start).</summary>
        public static bool IsAddUserActionLog = false;

        /// <summary>Which price columns are shown.</summary>
        public static bool IsShowPrice = true;
        public static bool IsShowPrice2 = true;
        public static bool IsShowCostPrice = true;
        public static bool IsShowCompleteFee = true;

        /// <summary>Whether data-layer lists already loaded may be reused instead of asked again.</summary>
        public static bool B_UserDataLayerCache = true;

        /// <summary>Share of the market price by which a price may differ before it is marked (tenant setting).</summary>
        public static double safetyFactor = 0.06;
    }
}
