/*
 * Static helpers for a Windows client. They open pages in a browser (including a login ticket
 * built from encrypted credentials), do binary serialization, and read hardware identifiers
 * through WMI. They also register file extensions in HKEY_CLASSES_ROOT, turn registry proxy
 * settings into WebProxy objects or browser switch pairs, send HTTP requests, build serial
 * numbers, classify IP addresses and work out metal weights and prices. The only shared state is
 * the static cookie container: GetResponse fills it on success, and HttpGet and SetDefaultCookie
 * reuse it later, so they depend on an earlier successful GetResponse. Proxy lookups chain
 * GetNetType, GetProxyByReg and GetProxy according to the stored network type.
 */
using System;
using System.Text;
using System.Web;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Management;


namespace Velnera.Utils
{
    /// <summary>
    /// 通用类
    /// </summary>
    public class OtherUtils
    {
        /// <summary>
        /// Cookie jar from the last successful GetResponse, and null until one succeeds. Each
        /// successful GetResponse replaces it with a fresh container rather than adding to the old
        /// one.
        /// </summary>
        private static CookieContainer cookieContainers;

        #region 打开办公123页面
        /// <summary>
        /// 打开办公123页面
        /// </summary>
        public static void OpenDalritec(string F_Login_ID, string F_Tenant_Login_ID, string F_Password)
        {
            string url = GlobalDefines.Dq123WebUrl;

            // Passes an empty extra-argument string, so the URL ends right after the ticket value.
            OpenUrl2(F_Login_ID, F_Tenant_Login_ID, F_Password, url + "/index.php", "");
        }

        /// <summary>
        /// 以页面验证方式打开页面1,2,3站
        /// </summary>
        public static void OpenUrl2(string loginId, string tenant_login_id, string password, string url, string args)
        {
            // The ticket plaintext is login, tenant login, password and the current local time,
            // joined by commas. The whole string is then encrypted with
            // StringUtils.SimpleTripleDes.
            string target = loginId + "," + tenant_login_id + "," + password + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string data = StringUtils.SimpleTripleDes(target, "<TRIPLE_DES_KEY>", "password");
            // args is appended directly after the ticket value, so any extra parameters must carry
            // their own leading '&'.
            OpenWebSite(url + "?ticket=" + data + args);
        }
        #endregion


        #region 对象序列化 , 反序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Serialize(object data)
        {
            // The object graph must be marked serializable; otherwise BinaryFormatter throws a
            // SerializationException.
            BinaryFormatter binFormat = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            binFormat.Serialize(stream, data);
            return stream.GetBuffer();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object Deserialize(byte[] data)
        {
            BinaryFormatter binFormat = new BinaryFormatter();
            MemoryStream stream = new MemoryStream(data);
            // This clears only the local parameter. The caller's array, and the stream built over
            // it, stay alive until deserialization finishes.
            data = null;
            return binFormat.Deserialize(stream);
        }
        #endregion
        #region 机器码
        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        public static string GetHardDiskID()
        {
            try
            {
                // Only the first Win32_PhysicalMedia row is read. A null SerialNumber makes
                // ToString throw, and that or any WMI error returns "". No rows also gives "".
                ManagementObjectSearcher n = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                string strInfo = "";
                foreach (ManagementObject o in n.Get())
                {
                    strInfo = o["SerialNumber"].ToString().Trim();
                    break;
                }

                return strInfo;
            }
            catch
            {
                return "";

            }

        }

        /// <summary>
        /// 获取BIOS编号
        /// </summary>
        public static string GetBIOSNumber()
        {
			// There is no try/catch here, so WMI errors reach the caller. The loop keeps the last
			// row's serial, and with no rows the result is null.
			ManagementObjectSearcher n = new ManagementObjectSearcher("Select SerialNumber From Win32_BIOS");
			string strInfo = null;
			foreach (ManagementObject o in n.Get())
			{
				strInfo = o["SerialNumber"].ToString();
			}
			return strInfo;
		}


        /// <summary>
        /// 获取MAC编号
        /// </summary>
        /// <returns></returns>
        public static string getLocalMac()
        {
            string MacString = null;
            try
            {
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection queryCollection = query.Get();
                foreach (ManagementObject mo in queryCollection)
                {
                    // IPEnabled is compared as text, and the last adapter that prints as "True"
                    // wins. An error part-way through, such as a missing property, keeps the value
                    // found so far, or null.
                    if (mo["IPEnabled"].ToString() == "True")
                    {
                        MacString = mo["MacAddress"].ToString();
                    }
                }

            }
            catch
            {

            }
            return MacString;
        }


        #endregion

        #region localip
        public static string GetIPAddress()
        {
            //获取ip地址
            IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
            // Takes the first address from the local host's DNS entry in the order DNS returns it,
            // which may be IPv4 or IPv6. An empty list throws.
            IPAddress ipAddress = ipEntry.AddressList[0];
            return ipAddress.ToString();
        }
        #endregion

        public static string GetHd()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher();

                // The empty condition selects every disk drive, and only PNPDeviceID is fetched.
                searcher.Query = new SelectQuery("Win32_DiskDrive", "",
                 new string[] { "PNPDeviceID" });
                ManagementObjectCollection moc = searcher.Get();
                ManagementObjectCollection.ManagementObjectEnumerator e =
                               moc.GetEnumerator();

                // Only the first drive is read. With no drives, this read fails and, like any
                // other error, yields "".
                e.MoveNext();
                ManagementBaseObject f = e.Current;
                string hd = f.Properties["PNPDeviceID"].Value.ToString().Trim();
                return hd;
            }
            catch
            {
                return "";
            }
        }



        #region 文件关联
        /// <summary>
        /// 文件关联
        /// </summary>
        /// <param name="_FilePathString">exe/img路径</param>
        /// <param name="p_FileTypeName">后缀（如.nbp）</param>
        public static void SaveReg(string _FilePathString, string p_FileTypeName)
        {
            try
            {
                // Opens the HKEY_CLASSES_ROOT root for writing, which needs rights to write there.
                // Every failure in this method is swallowed, so a missing permission shows up only
                // as a missing association.
                RegistryKey _RegistryKey = Registry.ClassesRoot.OpenSubKey("", true);
                RegistryKey _RKproTry = _RegistryKey.OpenSubKey(p_FileTypeName, true);
                if (_RKproTry != null)
                {
                    //第二版修改处（加入try-catch）
                    try
                    {
                        // DeleteSubKey refuses a key that has subkeys; the catch then removes the
                        // whole tree. Either way, an existing extension key is cleared before it
                        // is recreated.
                        _RegistryKey.DeleteSubKey(p_FileTypeName, true);
                    }
                    catch
                    {
                        _RegistryKey.DeleteSubKeyTree(p_FileTypeName);
                    }
                }
                _RegistryKey.CreateSubKey(p_FileTypeName);//创建子项
                _RKproTry = _RegistryKey.OpenSubKey(p_FileTypeName, true);
                // The extension's default value names the ProgID "Exec". Every extension
                // registered here shares that one ProgID, so registering a second extension
                // rewrites the open command used by the first.
                _RKproTry.SetValue("", "Exec");
                _RKproTry = _RegistryKey.OpenSubKey("Exec", true);
                if (_RKproTry != null)
                {
                    // Removes any earlier Exec tree so that no old verbs stay under shell.
                    _RegistryKey.DeleteSubKeyTree("Exec");
                }
                _RegistryKey.CreateSubKey("Exec");
                _RKproTry = _RegistryKey.OpenSubKey("Exec", true);
                _RKproTry.CreateSubKey("shell");
                _RKproTry = _RKproTry.OpenSubKey("shell", true);
                _RKproTry.CreateSubKey("open");
                _RKproTry = _RKproTry.OpenSubKey("open", true);
                _RKproTry.CreateSubKey("command");
                _RKproTry = _RKproTry.OpenSubKey("command", true);
                //文件打开方式：
                //"C:\Program Files\网络助理工具软件\NetworkManage.exe" "%1"
                string strValue = "\"" + _FilePathString + "\" \"%1\"";
                _RKproTry.SetValue("", strValue);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 删除注册表文件关联
        /// </summary>
        /// <param name="p_FileTypeName">文件格式</param>
        public static void DelReg(string p_FileTypeName)
        {
            try
            {

                RegistryKey _RegistryKey = Registry.ClassesRoot.OpenSubKey("", true);
                // Opened read-only only to test whether the extension key exists.
                RegistryKey _RKproTry = _RegistryKey.OpenSubKey(p_FileTypeName);
                if (_RKproTry != null)
                {
                    // This delete is not recursive. If the extension key has subkeys it throws,
                    // the empty catch swallows the error, and the Exec tree is left as it is.
                    _RegistryKey.DeleteSubKey(p_FileTypeName, true);
                }
                if (_RKproTry != null)
                {
                    // Removes the shared Exec ProgID, which also drops the open command for every
                    // other extension that points at it.
                    _RegistryKey.DeleteSubKeyTree("Exec");
                }
            }
            catch { }
        }
        #endregion

        #region 网络设置相关

        public static string GetIEProxy()
        {
            //获取IE配置的代理服务器
            /*
             * 使用IE代理
             * HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings
             * "ProxyEnable"=dword:00000001
             * "ProxyOverride"="*.local"
             * "ProxyServer"="192.168.1.252:8080"
             */

            string proxy = "";
            try
            {

                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings", true);
                if (key != null)
                {
                    // ProxyEnable is a DWORD, so it prints as "1" when the proxy is on, and any
                    // other value leaves the result "". If ProxyEnable or ProxyServer is missing,
                    // ToString on null throws before proxy is assigned, so the catch returns "".
                    if (key.GetValue("ProxyEnable").ToString() == "1")
                    {
                        proxy = key.GetValue("ProxyServer").ToString();

                        //eg.proxy:ProxyServer"="http=127.0.0.1:8080;https=127.0.0.1:8080;ftp=127.0.0.1:8080";
                        if (!string.IsNullOrEmpty(proxy) && proxy.Contains("http"))
                        {
                            // For the per-protocol form, this keeps the text after the first '='
                            // up to the first ';'. For example, "http=h:8080;https=h:8081" gives
                            // "h:8080", the first entry whatever its protocol. A plain "h:8080"
                            // without "http" is returned unchanged.
                            if (proxy.Contains(";"))
                            {
                                proxy = proxy.Substring(proxy.IndexOf('=') + 1);
                                proxy = proxy.Substring(0, proxy.IndexOf(';'));
                            }
                            else
                            {
                                // A single entry such as "http=h:8080" gives "h:8080".
                                proxy = proxy.Substring(proxy.IndexOf('=') + 1);
                            }
                        }
                    }
                    key.Close();
                }
            }
            catch { }
            return proxy;
        }

        /// <summary>
        /// 获取网络代理设置
        /// </summary>
        /// <returns></returns>
        public static WebProxy GetProxy(string address, string port, string userName, string password, string domain)
        {
            // No address means no proxy object, and GetWebProxy passes that null on to its caller.
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            try
            {
                // For example, address "h" and port "8080" become "h:8080", while an empty port
                // leaves the address as given. The second WebProxy argument bypasses the proxy for
                // local addresses.
                if (!string.IsNullOrEmpty(port))
                {
                    address = address + ":" + port;
                }
                //地址+端口
                WebProxy PROXY1 = new WebProxy(address, true);
                //验证信息
                ICredentials cc = null;
                // Credentials follow what is filled in. No user name uses the process's default
                // credentials, and a user without a domain gets a plain NetworkCredential. A user
                // with a domain gets a domain credential.
                if (string.IsNullOrEmpty(userName))
                {
                    cc = CredentialCache.DefaultCredentials;
                }
                else if (string.IsNullOrEmpty(domain))
                {
                    cc = new NetworkCredential(userName, password);
                }
                else
                {
                    cc = new NetworkCredential(userName, password, domain);
                }

                PROXY1.Credentials = cc;
                return PROXY1;
            }
            catch
            {
                // An address that WebProxy cannot parse as a URI throws and ends here, giving the
                // same null as an empty address.
                return null;
            }
        }

        /// <summary>
        /// 获取网络助理代理服务器配置路径
        /// </summary>
        /// <returns></returns>
        public static string GetProxyRegPath()
        {
            // Key under HKEY_CURRENT_USER that both GetProxyByReg and GetNetType read their Net*
            // values from.
            return @"Software\Microsoft\SuperProduct";
        }

        /// <summary>
        /// 从注册表获取代理服务器相关信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="domain"></param>
        public static void GetProxyByReg(out string address, out string port, out string userName, out string password, out string domain)
        {
            // All outputs start as "", so a missing key returns empty strings. Once the key
            // exists, each absent value becomes null, because GetValue returns null and the cast
            // keeps it.
            address = "";
            port = "";
            userName = "";
            password = "";
            domain = "";
            try
            {
                string path = GetProxyRegPath();
                RegistryKey Key = Registry.CurrentUser.OpenSubKey(path);
                if (Key != null)
                {
                    address = (string)Key.GetValue("NetAddress");
                    port = (string)Key.GetValue("NetPort");
                    userName = (string)Key.GetValue("NetUserName");

                    // DataProtection.DESDeCode runs only when a stored password is present. If
                    // decoding fails, control jumps to the catch and domain stays "".
                    if (!string.IsNullOrEmpty((string)Key.GetValue("NetPassword")))
                    {
                        //解密处理
                        password = DataProtection.DESDeCode((string)Key.GetValue("NetPassword"));
                    }

                    domain = (string)Key.GetValue("NetDomain");
                    Key.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 根据注册表获取网络代理服务器信息
        /// </summary>
        public static WebProxy GetProxyByReg()
        {
            string address ;
            string port;
            string userName;
            string password;
            string domain;

            GetProxyByReg(out address, out port, out userName, out password, out domain);

            // Returns null when no address is stored.
            return GetProxy(address,port,userName,password,domain);
        }


        /// <summary>
        /// 获取用默认的网页连接方式来用，一般是IE或火狐浏览器
        /// </summary>
        /// <returns></returns>
        public static IWebProxy GetProxyByIE()
        {

            //使用IE内的网络设置
            IWebProxy PROXY1 = WebRequest.DefaultWebProxy;
            // Attaches the logged-on user's default credentials so a proxy that requires
            // authentication can be used.
            PROXY1.Credentials = CredentialCache.DefaultCredentials;
            return PROXY1;

        }

        /// <summary>
        /// 获取选择的网络类型
        /// </summary>
        /// <returns>0 浏览器设置，1 手动配置HTTP网络代理，2手动配置SOSCKS5网络代理 3自动检测网络代理(暂不使用)</returns>
        public static string GetNetType()
        {
            // Returns "" when the key is missing and null when the key exists without NetType;
            // callers treat both like "0".
            string type = "";
            string path = GetProxyRegPath();
            RegistryKey Key = Registry.CurrentUser.OpenSubKey(path);
            if (Key != null)
            {
                type = (string)Key.GetValue("NetType");
                Key.Close();
            }
            return type;
        }

        /// <summary>
        /// 根据用户的网络设置类型获取代理信息
        /// </summary>
        /// <returns></returns>
        public static IWebProxy GetWebProxy()
        {
            // "", null, "0" and "3" use the system default proxy. "1" and "2" build a WebProxy
            // from the stored settings, which is null when no address is stored. Any other value
            // returns null.
            string type = GetNetType();
            IWebProxy proxy = null;
            if (string.IsNullOrEmpty(type) || type == "0")
            {
                //直接连接
                //使用IE浏览器设置代理 
                proxy = GetProxyByIE();
            }
            else if (type == "1" || type == "2")
            {
                //配置代理  HTTP代理或SOCKS5代理

                //读取用户配置参数
                proxy = GetProxyByReg();
            }
            else if (type == "3")
            {
                //自动检测网络代理(暂不使用)
                proxy = GetProxyByIE();
            }
            return proxy;

        }


        /// <summary>
        /// 根据用户的网络设置类型获取代理信息
        /// </summary>
        /// <returns></returns>
        public static void GetWebProxy(out string name,out  string value)
        {
            //获取网络代理设置
            string type = GetNetType();
            // Produces a browser command-line switch name and value instead of a proxy object, and
            // every branch assigns both out parameters.
            if (string.IsNullOrEmpty(type) || type == "0")
            {
                //直接连接
                //direct://
                name = "no-proxy-server";
                value = "1";
                return;
            }
            if (type == "1" || type == "2")
            {
                //配置代理  HTTP代理或SOCKS5代理
                //读取用户配置参数
                string address;
                string port;
                string userName;
                string password;
                string domain;

                GetProxyByReg(out address, out port, out userName, out password, out domain);
                // A proxy type with no stored address falls back to a direct connection.
                if (string.IsNullOrEmpty(address))
                {
                    name = "no-proxy-server";
                    value = "1";
                    return;
                }

                //替换 -proxy-server

                try
                {
                    // Both outputs are set first, so they stay assigned even if a later line
                    // throws into the catch.
                    name = "proxy-server";
                    value = "";

                    if (!string.IsNullOrEmpty(port))
                    {
                        address = address + ":" + port;
                    }

                    if (type == "2")
                    {
                        value += "SOCKS5://";
                    }

                    value += address;

                    if (!string.IsNullOrEmpty(userName))
                    {
                        //不受chrome内联系PHP支持
                    }
                }
                catch
                {
                    name = "no-proxy-server";
                    value = "1";
                }
            }
            else if (type == "3")
            {
                //检测代理服务器
                name = "proxy-auto-detect";
                value = "1";
                return;
            }
            else
            {
                //使用IE浏览器设置代理
                name = "no-proxy-server";
                value = "1";
                return;
            }
        }

        #endregion
        /// <summary>
        /// log字符串转换
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string praseObject2String(Object obj)
        {
            // Unlike the rest of the class this is an instance method, so it needs an OtherUtils
            // object. A null input, or a ToString that returns null or "", both give "".
            string result = "";
            if (obj != null)
            {
                result = string.IsNullOrEmpty(obj.ToString()) ? "" : obj.ToString();
            }
            return result;
        }


        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Image BytesToImage(byte[] bytes)
        {
            Image image = null;
            // Null input returns null instead of throwing.
            if (bytes == null) return image;
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                stream.Write(bytes, 0, bytes.Length);
                image = Image.FromStream(stream, true);
            }
            return image;
        }
        /// <summary>
        /// 产生唯一序号，当期清盘平仓单号：日期,8位日期（yyyyMMdd）+8位（00000001）
        /// </summary>
        /// <param name="serialNumber">管理处送来的唯一序号</param>
        /// <returns>唯一序号</returns>
        public static string GetSerialNumber(string serialNumber)
        {
            // The input is 8 date digits followed by a counter. When the date part is today, the
            // counter goes up by one: "<today>00000041" becomes "<today>00000042". "0", or a date
            // part other than today, restarts at today + "00000001". A missing or non-numeric tail
            // makes int.Parse throw.
            if (serialNumber != "0")
            {
                string tdate = serialNumber.Substring(0, 8);
                int strTmp = int.Parse(serialNumber.Substring(8));
                if (tdate == DateTime.Now.ToString("yyyyMMdd"))
                {
                    ++strTmp;
                    return tdate + strTmp.ToString("00000000");
                }
            }
            else
            {
                return DateTime.Now.ToString("yyyyMMdd") + "00000001";
            }
            return DateTime.Now.ToString("yyyyMMdd") + "00000001";
        }
        /// <summary>
        /// 产生唯一序号，当期清盘平仓单号：日期,8位日期（yyyyMMdd）+8位（00000001）
        /// </summary>
        /// <param name="serialNumber">管理处送来的唯一序号</param>
        /// <returns>唯一序号</returns>
        public static string GetSerialNumber(string formatString, int serialLength, string serialNumber)
        {
            // Works like the overload above, but today's prefix comes from DateTime.Now formatted
            // with formatString. The stored date is still its first 8 characters, so a match needs
            // formatString to produce 8 characters, such as yyyyMMdd.
            if (serialNumber != "0")
            {
                string tdate = serialNumber.Substring(0, 8);
                int strTmp = int.Parse(serialNumber.Substring(8));
                if (tdate == DateTime.Now.ToString(formatString))
                {
                    ++strTmp;
                    return tdate + strTmp.ToString("00000000");
                }
            }
            else
            {
                return DateTime.Now.ToString(formatString) + "00000001";
            }
            return DateTime.Now.ToString(formatString) + "00000001";
        }
        /// <summary>
        /// 发送指定的httpWeb请求与指定的url地址
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="method">Get,POST</param>
        /// <param name="data">请求数据</param>
        /// <returns></returns>
        public static bool PostWebRequest(string url, string method, string data)
        {
            // Uses a fresh container on each call, so response cookies are not kept and the shared
            // field is left alone.
            var container = new CookieContainer();

            string param = data;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(param);
            var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
            request.CookieContainer = container;
            request.Method = method;
            request.ContentType = "application/x-www-form-urlencoded";
            // The body is UTF-8, so ContentLength counts bytes, not characters; "é" counts as 2.
            request.ContentLength = bytes.Length;
            Stream writer = request.GetRequestStream();
            writer.Write(bytes, 0, bytes.Length);
            writer.Close();

            var response = (HttpWebResponse)request.GetResponse();
            var htmlReply = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
            // The body is read and thrown away. The method returns true whenever nothing throws,
            // and an HTTP error status surfaces as a WebException from GetResponse.
            htmlReply.ReadToEnd();
            return true;
        }


        /// <summary>
        /// 用http get方式取得web页面内容
        /// </summary>
        /// <param name="url">网页地址（绝对地址）</param>
        /// <param name="method">POST/GET</param>
        /// <param name="data">如果是GET方式，需要设置为空字符，如果设置为null会出错</param>
        /// <returns>返回网页标记内容</returns>
        public static string GetResponse(string url, string method, string data)
        {
            try
            {
                var cookieContainer = new CookieContainer();
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.KeepAlive = true;
                // The method is upper-cased, so both "post" and "POST" reach the body branch
                // below.
                request.Method = method.ToUpper();
                request.AllowAutoRedirect = true;
                request.CookieContainer = cookieContainer; // 设置Cookie池
                request.ContentType = "application/x-www-form-urlencoded";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322; .NET CLR 1.0.3705; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 2.0.50727; InfoPath.2; .NET4.0C; .NET4.0E);";
                request.Accept = "image/gif, image/jpeg, image/pjpeg, image/pjpeg, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
                // Timeout is in milliseconds, so this is 50 seconds.
                request.Timeout = 50000;

                // A GET sends no body, and neither does a POST with null data.
                if (method.ToUpper() == "POST" && data != null)
                {
                    // ASCII encoding turns any non-ASCII character into '?', so callers must pass
                    // form data already URL-encoded.
                    var encoding = new System.Text.ASCIIEncoding();
                    byte[] postData = encoding.GetBytes(data); // 将Post数据转换成相应格式
                    request.ContentLength = postData.Length; // 数据长度
                    Stream requestStream = request.GetRequestStream(); // 设置Post数据
                    requestStream.Write(postData, 0, postData.Length);
                    requestStream.Close();
                }

                // The response is always decoded as UTF-8, whatever charset the server declares.
                System.Text.Encoding encode = System.Text.Encoding.GetEncoding("UTF-8"); //编码设置

                var response = (HttpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                //会话返回值的编码
                var streamReader = new StreamReader(responseStream, encode);
                string responseString = streamReader.ReadToEnd(); // 返回的Json数据
                // Cookies are published only after a complete read. On any failure the previous
                // container stays, and the caller gets string.Empty, which looks the same as an
                // empty body.
                cookieContainers = cookieContainer;
                return responseString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        #region Cookie 设置

        public static void SetDefaultCookie(string defaultUrl)
        {
            CookieCollection cookieCollection = cookieContainers.GetCookies(new Uri(defaultUrl));
            foreach (Cookie ck in cookieCollection)
            {
                Velnera.Utils.API.InternetSetCookie("http://" + ck.Domain.ToString(), ck.Name.ToString(),
                ck.Value.ToString() + ";expires=Sun,22-Feb-2099 00:00:00 GMT");
            }
        }
        #endregion



        #region 赌侠3 相关方法

        /// <summary>
        /// 以 Get 方式发送一个请求，并返回获取到的数据
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="postDataStr"></param>
        /// <returns></returns>
        public static string HttpGet(string Url, string postDataStr)
        {
            // The query string is added only when postDataStr is not empty: ("u", "a=1") requests
            // "u?a=1". Null is not equal to "", so null gives "u?".
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            // Reuses the container from GetResponse, so a session set up there is sent here; while
            // the field is still null, no cookies are sent.
            request.CookieContainer = cookieContainers;

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
            string retString = myStreamReader.ReadToEnd();

            myStreamReader.Close();
            myResponseStream.Close();

            return retString;
        }

        #endregion

        public static string GetSCMRealIp()
        {
            try
            {
                // The first resolved address is used with port 8585. When resolution returns
                // nothing or throws, the host-name form is returned.
                IPAddress[] ips = Dns.GetHostAddresses("scm.portal.example");
                foreach (IPAddress ipaddress in ips)
                {
                    return "http://" + ipaddress.ToString() + ":8585";
                }
                return "http://scm.portal.example:8585";
            }
            catch
            {
                return "http://scm.portal.example:8585";
            }
        }
        /// <summary>
        /// The default server address (GlobalDefines.ServerUrl) with its host resolved to an IP
        /// address; the address itself when it does not resolve.
        /// </summary>
        public static string GetRealIp()
        {
            try
            {
                // UriBuilder keeps the scheme, port and path and replaces only the host, using the
                // first resolved address. A malformed ServerUrl also falls back through the catch.
                UriBuilder uri = new UriBuilder(GlobalDefines.ServerUrl);
                foreach (IPAddress ipaddress in Dns.GetHostAddresses(uri.Host))
                {
                    uri.Host = ipaddress.ToString();
                    return uri.ToString();
                }
                return GlobalDefines.ServerUrl;
            }
            catch
            {
                return GlobalDefines.ServerUrl;
            }
        }

        /// <summary>
        /// 打开DQ123的网址
        /// </summary>
        public static void OpenDq123WebUrl()
        {
            string url = GlobalDefines.Dq123WebUrl;
            OpenWebSite(url);
        }

        public static void OpenExWinnerWebUrl()
        {
            // Goes through OpenWebSite, so its browser fallback and rethrow apply.
            string url = GlobalDefines.ExWinnerWebUrl;
            OpenWebSite(url);
        }

        /// <summary>
        /// 打开找回密码界面
        /// </summary>
        public static void OpenFindPassword()
        {
            // Paths are joined directly onto Dq123WebUrl, so a trailing '/' on that base would
            // produce "//".
            string url = GlobalDefines.Dq123WebUrl + "/member/send.php";
            OpenWebSite(url);
        }




        /// <summary>
        /// 打开注册界面
        /// </summary>
        public static void OpenRegister(bool isEnterprise)
        {
            string url = GlobalDefines.Dq123WebUrl + "/member/register.php";
            // The registration type is sent as the regtype query value: enterprise or personal.
            if (isEnterprise)
            {
                url += "?regtype=enterprise";
            }
            else
            {
                url += "?regtype=personal";
            }
            
            OpenWebSite(url);
        }
        /// <summary>
        /// 获取文件的版本号
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileVersion(string filePath)
        {
            // A missing file throws FileNotFoundException, and FileVersion is null when the file
            // has no version resource.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(filePath);
            return info.FileVersion;
        }

        /// <summary>
        /// 简单计算对象序列化后的长度
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static long GetMemoryLength(Object obj)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            // ms.Length is the real serialized byte count, not the object's memory footprint.
            // Types that cannot be serialized throw.
            bf.Serialize(ms, obj);
            return ms.Length;
        }

        /// <summary>
        /// 获取系统默认浏览器的完整路径包括参数
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultWebBrowserFilePath()
        {
            // A missing key makes GetValue run on null and throw NullReferenceException.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false);
            string path = key.GetValue("").ToString();
            // Only the path inside the first pair of quotes is kept: "\"C:\B\b.exe\" -- \"%1\""
            // gives C:\B\b.exe. An unquoted command is returned whole, arguments included.
            if (path.Contains("\""))
            {
                path = path.TrimStart('\"');
                path = path.Substring(0, path.IndexOf('\"'));
            }
            key.Close();
            return path;
        }

        /// <summary>
        /// 获取IE浏览器路径
        /// </summary>
        /// <returns></returns>
        public static string GetIEFilePath()
        {
            //C:\Program Files\Internet Explorer\iexplore.exe
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe");
        }

        /// <summary>
        /// 打开网址
        /// </summary>
        /// <param name="url"></param>
        public static void OpenWebSite(string url)
        {
            // If iexplore.exe fails to start, the default browser is started and the original
            // exception is rethrown, so the caller sees an exception even when the page opened. If
            // the fallback also fails, its own exception is thrown instead.
            try
            {
                //打开ie浏览器
                Process.Start(GetIEFilePath(), url);
            }
            catch (Exception ex)
            {
                //打开默认浏览器
                Process.Start(GetDefaultWebBrowserFilePath(), url);
                throw ex;
            }
        }

        public static bool isInnerIP(string ipAddress)
        {
            bool isInnerIp = false;
            long ipNum = getIpNum(ipAddress);
            /**
               私有IP：A类 10.0.0.0-10.255.255.255 
                       B类 172.16.0.0-172.31.255.255  
                       C类 192.168.0.0-192.168.255.255 
             当然，还有127这个网段是环回地址
            **/
            long aBegin = getIpNum("10.0.0.0");
            long aEnd = getIpNum("10.255.255.255");
            long bBegin = getIpNum("172.16.0.0");
            long bEnd = getIpNum("172.31.255.255");
            long cBegin = getIpNum("192.168.0.0");
            long cEnd = getIpNum("192.168.255.255");
            // The loopback test is an exact text match, so other 127.x addresses are not counted
            // as inner.
            isInnerIp = isInner(ipNum, aBegin, aEnd) || isInner(ipNum, bBegin, bEnd) || isInner(ipNum, cBegin, cEnd) || ipAddress.Equals("127.0.0.1");
            return isInnerIp;
        }

        private static long getIpNum(string ipAddress)
        {
            string[] ip = ipAddress.Split('.');
            long a = int.Parse(ip[0]);
            long b = int.Parse(ip[1]);
            long c = int.Parse(ip[2]);
            long d = int.Parse(ip[3]);

            long ipNum = a * 256 * 256 * 256 + b * 256 * 256 + c * 256 + d;
            return ipNum;
        }

        private static bool isInner(long userIp, long begin, long end)
        {
            return (userIp >= begin) && (userIp <= end);
        }

        /// <summary>
        /// 获取获取系统DPI（每英寸点数） 100%：96 ， 125%：120 ， 150%：144
        /// </summary>
        /// <returns></returns>
        public static int GetSystemDpi()
        {
            //获取系统DPI（每英寸点数） 100%：96 ， 125%：120 ， 150%：144
            int systemDpi = 100;
            // A Graphics built for the null window handle reads the screen DPI. The result is a
            // scale percentage, not DPI: 96 gives 100, 120 gives 125, and any other value, such as
            // 144 or 192, gives 150.
            using (System.Drawing.Graphics gs = Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpiX = gs.DpiX;
                systemDpi = dpiX == 96 ? 100 : (dpiX == 120 ? 125 : 150);
            }
            return systemDpi;
        }
        #region 价格计算

        /// <summary>
        /// 获取铜价格
        /// </summary>
        /// <param name="model"></param>
        /// <param name="strCurPrice">长江现货</param>
        /// <returns></returns>
        public static decimal GetCuPrice(string model, string strCurPrice)
        {
            //精铜比重:Cu=8.9*10^-3 KG/CM3
            return GetPrice(model, strCurPrice, "Cu");
        }

        /// <summary>
        /// 获取铝价格
        /// </summary>
        /// <param name="model"></param>
        /// <param name="strCurPrice">长江现货</param>
        /// <returns></returns>
        public static decimal GetAlPrice(string model, string strCurPrice)
        {
            // Any type other than "cu" selects the lighter density in GetPrice.
            return GetPrice(model, strCurPrice, "Al");
        }


        /// <summary>
        /// 获取价格
        /// </summary>
        /// <param name="model">4*4*1000或(4*2-4*1000</param>
        /// <param name="strCurPrice">长江现货</param>
        /// <returns></returns>
        public static decimal GetPrice(string model, string strCurPrice, string type)
        {

            // Both inputs must be present, otherwise the result is 0. A null type throws on
            // ToLower.
            if (string.IsNullOrEmpty(model) || string.IsNullOrEmpty(strCurPrice))
            {
                return 0;
            }

            // "cu" in any case uses 0.0089; every other type uses 0.0027.
            decimal weightPer = type.ToLower() == "cu" ? (decimal)0.0089 : (decimal)0.0027;//精铜比重:Cu=8.9*10^-3 KG/CM3 铝3的1/3
            decimal height = 0;//高
            decimal width = 0;//宽
            decimal length = 1;//长
            string value = model;
            decimal weight = 100;
            decimal curPrice = 0;

            // After the parentheses are removed, the model is split on '*'. Two parts are
            // height*width with length 1, and three parts are length*height*width. Any other count
            // leaves height and width at 0, so the result is 0. A part that is not a decimal
            // throws FormatException.
            if (value.Contains("("))
            {
                value = value.Replace("(", "");
            }

            if (value.Contains(")"))
            {
                value = value.Replace(")", "");
            }

            string[] values = value.Split('*');
            if (values.Length == 2)
            {
                height = Convert.ToDecimal(values[0]);
                width = Convert.ToDecimal(values[1]);
            }
            if (values.Length == 3)
            {
                length = Convert.ToDecimal(values[0]);
                height = Convert.ToDecimal(values[1]);
                width = Convert.ToDecimal(values[2]);

            }

            // Only height and width are divided by 1000. For example, "(4*40)" with "Cu" and price
            // "60000" gives 1 * 0.004 * 0.04 * 0.0089 * 60000 = 0.08544, which rounds to 0.09.
            height = height / 1000;
            width = width / 1000;

            if (!string.IsNullOrEmpty(strCurPrice))
            {
                curPrice = Convert.ToDecimal(strCurPrice);
            }
            weight = length * height * width * weightPer * curPrice;

            // Math.Round on a decimal rounds halves to even, so 1.125 becomes 1.12.
            weight = Math.Round(weight, 2);

            return weight;
        }



        /// <summary>
        /// 根据重量获取价格
        /// </summary>
        /// <param name="strCurPrice">长江现货</param>
        /// <returns></returns>
        public static decimal GetPriceByWeight(string strCurPrice)
        {
            if (string.IsNullOrEmpty(strCurPrice))
            {
                return 0;
            }

            decimal weight = 100;
            decimal curPrice = 0;
            if (!string.IsNullOrEmpty(strCurPrice))
            {
                curPrice = Convert.ToDecimal(strCurPrice);
            }

            // For example, "56780" gives 56.78, and a non-numeric string throws.
            weight = curPrice / 1000;
            weight = Math.Round(weight, 2);

            return weight;
        }


        /// <summary>
        /// 获取铜重量
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static decimal GetCuWeight(string model)
        {
            return GetWeight(model, "Cu");
        }
        /// <summary>
        /// 获取铝重量
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static decimal GetAlWeight(string model)
        {
            // Wrapper that fixes the type; "Al" falls through to the 0.0027 density in GetWeight.
            return GetWeight(model, "Al");
        }


        /// <summary>
        /// 获取重量
        /// </summary>
        /// <param name="model"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static decimal GetWeight(string model, string type)
        {
            if (string.IsNullOrEmpty(model) || string.IsNullOrEmpty(type))
            {
                return 0;
            }

            // Parses the model the same way as GetPrice, but does not scale the dimensions one by
            // one; the product is divided by 1000 once.
            decimal weightPer = type.ToLower() == "cu" ? (decimal)0.0089 : (decimal)0.0027;//精铜比重:Cu=8.9*10^-3 KG/CM3 铝3的1/3
            decimal height = 0;//高
            decimal width = 0;//宽
            decimal length = 1;//长
            string value = model;
            decimal weight = 0;


            if (value.Contains("("))
            {
                value = value.Replace("(", "");
            }

            if (value.Contains(")"))
            {
                value = value.Replace(")", "");
            }
            string[] values = value.Split('*');
            if (values.Length == 2)
            {
                height = Convert.ToDecimal(values[0]);
                width = Convert.ToDecimal(values[1]);
            }
            if (values.Length == 3)
            {
                length = Convert.ToDecimal(values[0]);
                height = Convert.ToDecimal(values[1]);
                width = Convert.ToDecimal(values[2]);

            }
            // For example, "10*100*1000" with "Cu" gives 10 * 100 * 1000 * 0.0089 / 1000 = 8.9,
            // and a two-part model uses length 1.
            weight = length * height * width * weightPer / 1000;

            weight = Math.Round(weight, 2);

            return weight;
        }

        #endregion

        #region 获取客户端真实IP
        /// <summary>
        /// 获取客户端真实IP
        /// </summary>
        /// <returns></returns>
        public static string GetRealIP()
        {
            string result = String.Empty;
            // Tries the X-Real-IP server variable, then HTTP_X_FORWARDED_FOR, returned as it is
            // and possibly a comma-separated list. After that come REMOTE_ADDR and then
            // UserHostAddress. HttpContext.Current is null outside an ASP.NET request, so calling
            // this elsewhere throws.
            result = System.Web.HttpContext.Current.Request.ServerVariables["X-Real-IP"];
            if (result == null || result == String.Empty)
            {
                result = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (result == null || result == String.Empty)
                {
                    result = System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }
            }
            if (result == null || result == String.Empty)
            {
                result = System.Web.HttpContext.Current.Request.UserHostAddress;
            }
            return result;
        }
        #endregion


        #region Ex3版本
        public static string ExWinnerVersion()
        {
            // The version text is fixed here and does not read any assembly or file version.
            return "3.5.17.0117";
        }
        #endregion
    }
}
