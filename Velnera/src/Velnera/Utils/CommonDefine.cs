/*
 * Holds process-wide static settings: a submission-source number, a lazily opened configuration,
 * and fixed Chinese display strings for folder titles and login or authorization messages. The
 * Configuration getter opens a configuration once and caches it in _Configuration. Which file it
 * opens depends on SoftwareSubmitFrom at the moment of the first read, so SoftwareSubmitFrom must
 * be set before any code touches Configuration. Changing it afterwards has no effect while the
 * cache is filled.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Velnera.Utils
{
    /// <summary>
    /// 通用定义
    /// </summary>
    public class CommonDefine
    {
        /// <summary>
        /// 软件提交来源
        /// </summary>
        public static int SoftwareSubmitFrom = 0;

        /// <summary>
        /// Backing cache for Configuration; because it is public, setting it back to null makes the
        /// next read open the configuration again.
        /// </summary>
        public static Configuration _Configuration = null;
        /// <summary>
        /// 系统配置
        /// </summary>
        public static Configuration Configuration
        {
            get
            {
                if (_Configuration == null)
                {
                    // Only the value 15 switches to the configuration bound to a fixed DLL name;
                    // OpenExeConfiguration(path) reads the file named path plus ".config".
                    if (SoftwareSubmitFrom == 15)
                    {
                        // The application base directory is tried first; only when the DLL is
                        // absent there does the lookup fall back to the folder holding the
                        // executing assembly.
                        if (System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.dll")))
                        {
                            _Configuration = ConfigurationManager.OpenExeConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.dll"));
                        }
                        else
                        {
                            string exeFullPathName = Assembly.GetExecutingAssembly().Location;
                            string exeConfigFullPathName = Path.Combine(Path.GetDirectoryName(exeFullPathName), "ExWinner.dll");
                            _Configuration = ConfigurationManager.OpenExeConfiguration(exeConfigFullPathName);
                        }
                    }
                    else
                    {
                        // Every other SoftwareSubmitFrom value opens the running executable's own
                        // shared configuration, not a per-user one.
                        _Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    }
                }
                return _Configuration;
            }
        }


        #region 重写《系统文件夹名称定义》

        /// <summary>
        /// Display names used as titles for the system's folders and categories.
        /// </summary>
        public static string project_Title = "工程";
        public static string bom_Model = "规格型号";
        public static string bom_Manufacturer = "制造商";
        public static string Inquiry_Title = "询价单";
        public static string Inquiry_User = "供应商";
        public static string log_Title = "日志";
        public static string folder_Name = "分类";

        #endregion

        #region 提示信息
        /// <summary>
        /// Messages shown on login and service failures; DefaultError and ServiceFailure carry the
        /// same text, as do IsNotConnected and ConnectionFailure.
        /// </summary>
        public static string UserLocked = "该用户已锁定！";
        public static string DefaultError = "服务器数据维护中，请稍后访问或通过QQ联系我们！";
        public static string IsNotConnected = "亲~，网络不给力啊…请检查网络后重试！";
        public static string AuthenticationFailure = "用户名或密码不正确。";
        public static string ExpiryDateFailure = "超出授权日期！";
        public static string MaxLgoinNumberFailure = "该帐号同时登录人数已经达到授权人数限制！";
        public static string OnlyUseSoft = "没有权限使用该软件！";
        public static string ConnectionFailure = "亲~，网络不给力啊…请检查网络后重试！";

        public static string NoAuthorization = "软件未授权使用！";
        public static string NoDog = "请插入加密狗！";
        public static string IncorrectDog = "加密狗ID不正确！";
        public static string ServiceFailure = "服务器数据维护中，请稍后访问或通过QQ联系我们！";
        #endregion

        /// <summary>
        /// Starts empty.
        /// </summary>
        public static string SoftwareSubmitFromVersion = "";
    }

}
