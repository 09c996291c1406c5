/*
 * Holds process-wide static settings for the add-in: contact and site addresses, user preference
 * flags, input-row settings and service endpoints that are resolved on first use. ExWinnerAPI,
 * TemplateUrl and ADUrl each read an app setting from CommonDefine.Configuration, fall back to a
 * default, normalise the trailing separator and keep the result in a backing field. An empty
 * cached value is resolved again on the next get. ExVersion and LastRecFilePath are not cached and
 * read their source on every get. The static constructor sets CommonDefine.SoftwareSubmitFrom and
 * recomputes AppVersion, logging any exception so that its body cannot make type initialisation
 * fail.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

using ScmClient.Components;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm
{
    public class ConfigCache
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ConfigCache));

        #region 全局变量
        /// <summary>
        /// 是否使用多线程程序，1.6增加
        /// </summary>
        public static int WorksheetUseInThread = 0;//为0不使用多线程
        /// <summary>
        /// 是否使用多线程程序
        /// </summary>
        public static bool CanWorksheetUseInThread
        {
            get
            {
                // The threshold is 100, not 1. A value of 0 or 1 gives false, and only 100 or more
                // enables threaded worksheet use.
                return WorksheetUseInThread >= 100;
            }
        }
        public static ExcelHelper _ExcelHelper = null;
        //Excel获取报价计数器
        public static Stopwatch MyStopwatch = new Stopwatch();
        public static bool ShowResponseTime = true;

        public static string Unit;
        public static string BusManufacture;
        public static string CuPrice;
        public static string AlPrice;

        //帮助网站
        public static string BbsURL = @"http://www.vendor.example/bbs/index.asp";

        //视频教程
        public static string VideoURL = "";		

        //官方网站
        public static string WebSiteUrl = @"http://www.vendor.example/";
        /// <summary>
        /// Copied once when the type initialises, so a later reassignment of
        /// GlobalDefines.Dq123WebUrl is not seen here.
        /// </summary>
        public static string Dq123WebSiteUrl = GlobalDefines.Dq123WebUrl;
        // 邮件
        public static string EMail = "mailto:support@vendor.example";
        // 联系我们/QQ
        public static string QQ = "100000001";
        public static string QQGroup = "100000002";

        // ERP客户端地址 如果使用SCM内嵌ERP模式 则保存研发ERP地址
        public static string ERPURL = "";
        // 支持Winner地址
        public static string WinnerURL = "";

        public static string Dq123EMallWsURL = "";
        public static string Dq123EMallURL = GlobalDefines.Dq123WebUrl + ":8585/";

        public static string UpdateUrl = "http://exwinner.portal.example:8585/ExWinner/updateversion.xml";


        private static string _exWinnerAPI = null;
        public static string ExWinnerAPI
        {
            get
            {
                // IsNullOrEmpty is used as the "not yet resolved" test, so a setting that resolves
                // to an empty string would be looked up again on every get.
                if (string.IsNullOrEmpty(_exWinnerAPI))
                {
                    KeyValueConfigurationElement key = CommonDefine.Configuration.AppSettings.Settings["ExWinnerAPI"];
                    if (key != null)
                    {
                        _exWinnerAPI = key.Value.ToString();
                    }
                    if (string.IsNullOrEmpty(_exWinnerAPI))
                    {
                        _exWinnerAPI = "http://scm.portal.example:8585/";
                    }
                    if (!_exWinnerAPI.EndsWith("/"))
                    {
                        _exWinnerAPI += "/";
                    }
                }
                return _exWinnerAPI;
            }
        }

        private static string _templateUrl = null;
        public static string TemplateUrl
        {
            get
            {
                // Same lazy pattern as ExWinnerAPI, but the result ends without a separator:
                // config value, else GlobalDefines.TemplateUrl, then trailing slashes are trimmed.
                if (string.IsNullOrEmpty(_templateUrl))
                {
                    KeyValueConfigurationElement key = CommonDefine.Configuration.AppSettings.Settings["TemplateUrl"];
                    if (key != null)
                    {
                        _templateUrl = key.Value.ToString();
                    }
                    if (string.IsNullOrEmpty(_templateUrl))
                    {
                        _templateUrl = GlobalDefines.TemplateUrl;
                    }
                    //去掉最后的 /
                    _templateUrl = _templateUrl.TrimEnd('/');
                    // Runs after the '/' trim. Each TrimEnd removes every trailing copy of its one
                    // character, so "dir//" becomes "dir" and "dir\\" becomes "dir".
                    _templateUrl = _templateUrl.TrimEnd('\\');
                }
                return _templateUrl;
            }
        }
        private static string _aDUrl = null;
        public static string ADUrl
        {
            get
            {
                // Same resolution as TemplateUrl, falling back to GlobalDefines.ADUrl and
                // stripping trailing '/' and then '\\'.
                if (string.IsNullOrEmpty(_aDUrl))
                {
                    KeyValueConfigurationElement key = CommonDefine.Configuration.AppSettings.Settings["ADUrl"];
                    if (key != null)
                    {
                        _aDUrl = key.Value.ToString();
                    }
                    if (string.IsNullOrEmpty(_aDUrl))
                    {
                        _aDUrl = GlobalDefines.ADUrl;
                    }
                    //去掉最后的 /
                    _aDUrl = _aDUrl.TrimEnd('/');
                    _aDUrl = _aDUrl.TrimEnd('\\');
                }
                return _aDUrl;
            }
        }
        public static string ExVersion
        {
            get
            {
                // Read on every call with no caching. It returns null when the "version" key is
                // absent rather than a default.
                KeyValueConfigurationElement key = CommonDefine.Configuration.AppSettings.Settings["version"];
                if (key != null)
                {                   
                    return key.Value;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public static bool AutoLogin = false;

        /// <summary>
        /// 是否自动保存布局
        /// </summary>
        public static bool AutoSaveLayout = false;

        /// <summary>
        /// 是否自动获取绑定ERP模式，true为启动绑定ERP模式
        /// </summary>
        public static bool AutoLoginErp = true;

        public static bool AutoTip = true;

        /// <summary>
        /// 端子数优先显示
        /// </summary>
        public static bool PortDisplayPriority = false;

        /// <summary>
        /// 第一箱体序号输入 输入行属性
        /// </summary>
        public static int NewFolderRow = 1;//大于这一行的输入方框可以输入
        /// <summary>
        /// 第二箱体所在 Sheet 名字
        /// </summary>
        public static string NewCabinetSheetName = "";//判断类型的关键字的Sheet名字
        /// <summary>
        /// 第二箱体类型输入 输入行
        /// </summary>
        public static int NewCabinetRow = 1;//大于这一行的输入方框可以输入

        public static bool IsRound = false; //是否  小数位数 最后转换为 1_5
        public static bool Paste2Insert = true;

        //0-不使用，1-使用原来的 2-自定义,并且初始化
        public static int IsEmbeded = 1;

        /// <summary>
        /// ****文件所保存路径****
        /// </summary>
        public static string ServerURL = "";

        /// <summary>
        /// ****系统部署的公司****
        /// </summary>
        public static string CompanyName = "示例公司";

        //-------------------------------------------------
        //以下为第1.7版增加的全局变量

        /// <summary>
        /// 记住上次打开文件时所选的路径
        /// </summary>
        private static string _LastRecFilePath = "";

        public static string LastRecFilePath
        {
            get
            {
                // Re-read from the config file on each get, overwriting the backing field, so the
                // stored value always wins over the field.
                _LastRecFilePath = PrivUtilTools.getConfigFileValue("MySection", "LastOpenFile");
                if (string.IsNullOrEmpty(_LastRecFilePath))
                {
                    // With no stored path, it falls back to a fixed folder at the root of the
                    // application's drive. For example, a base directory of "C:\App\bin\" yields a
                    // folder directly under "C:\".
                    _LastRecFilePath = Path.Combine(Path.GetPathRoot(System.AppDomain.CurrentDomain.BaseDirectory), "ExWinnerData");
                }
                else
                {
                    // The stored value is a file path, and its containing directory is returned.
                    // For example, "D:\Quotes\a.xlsx" gives "D:\Quotes".
                    _LastRecFilePath = Directory.GetParent(_LastRecFilePath).FullName;
                }
                return _LastRecFilePath;
            }
            set
            {
                _LastRecFilePath = value;
            }
        }
        //以下为Inter使用 用于批量出图功能
        //是否来自CAD
        public static bool IsFromCAD = false;
        public static bool IsBatExecute = false;

        public static string AppVersion = OtherUtils.ExWinnerVersion();
        static ConfigCache()
        {
            try {
                CommonDefine.SoftwareSubmitFrom = 15;
                // AppVersion is computed by its field initializer before this body runs. It is
                // then recomputed here inside the try, so a failure at this point is logged
                // instead of propagating.
                AppVersion = OtherUtils.ExWinnerVersion();
            } catch (Exception e) {
                log.Error(e);
            }
        }
        #endregion 全局变量
    }
}
