using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Velnera.Utils
{
    /// <summary>
    /// Windows calls used by the libraries: the browser cookie store and the network check. The
    /// launcher (Velnera.AppUpdater.API, which uses this library) keeps its own set.
    /// </summary>
    public class API
    {
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);

        /// <summary>
        /// Connected when Internet Explorer's proxy is set; otherwise when a ping to the public
        /// DNS server answers.
        /// </summary>
        public static bool IsConnected()
        {
            try
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
                if (reg != null && reg.GetValue("ProxyEnable", "0").ToString() != "0" && reg.GetValue("ProxyServer", "").ToString() != "")
                {
                    return true;
                }
                return new Ping().Send("114.114.114.114").Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }
    }
}
