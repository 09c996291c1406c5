using System;
using System.Collections.Generic;
using System.Data;
using Utils;
using System.Net;
using Velnera.Utils;
using System.Web.Services;
using Newtonsoft.Json;
using Velnera.Common.DB;

namespace Velnera.Common
{
    public partial class DataLayer
    {
        /// <summary>
        /// Set as the Timeout of both .asmx clients in the constructor. That property counts
        /// milliseconds, so one service call may wait up to 30 seconds before it throws. A
        /// WebException from a timeout then reaches HandleException and becomes NetworkError.
        /// </summary>
        const int c_wsTimeout = 30000;
        /// <summary>
        /// Shared logger for the class. HandleException writes each exception it receives here, and
        /// a number of methods also log the exception themselves before passing it on.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DataLayer));

        /// <summary>
        /// The one shared instance, created lazily by getInstance. The constructor is private, so
        /// callers obtain the object through getInstance, which also sets the service URLs and
        /// proxy on each call.
        /// </summary>
        private static DataLayer mInstance = null;
        /// <summary>
        /// Folder placed between the server root and the .asmx file names for hosts that are not
        /// local. It is read only when getInstance or ResetServerURL builds the URLs, so a new
        /// value takes effect on the next such call.
        /// </summary>
        public string WS_VirtualPath = "DCWebService";
        /// <summary>
        /// Current login ticket, sent as the first argument of the ticket-checked calls. GetTicket
        /// overwrites it on each login or renewal and sets it to null when that request throws, so
        /// calls made after a failed renewal send null.
        /// </summary>
        public string m_Ticket = null;
        /// <summary>
        /// Guards only the creation of mInstance inside getInstance; the URL and proxy steps that
        /// follow creation run outside the lock.
        /// </summary>
        private static readonly object syncLock = new object();
        /// <summary>
        /// Each DataSet field here holds the last result of the Get method that fills it. A failing
        /// call returns before its assignment, so the field keeps its old contents. Some methods
        /// replace the field with a copy or the unpacked object, others clear and merge into the
        /// same object.
        /// </summary>
        public DataSet DsMember = new DataSet();
        public DataSet DsDepartment = new DataSet();
        public DataSet DsProjectTree = new DataSet();
        public DataSet DsProjectSubTree = new DataSet();
        public DataSet DsProjectTreeAssign = new DataSet();
        public DataSet DsProjectTreeMember = new DataSet();
        public DataSet DsBomOneAllVersion = new DataSet();
        public DataSet DsBomCurrentVersion = new DataSet();
        public DataSet DsProjectPurchasePlan = new DataSet();
        public DataSet DsInquiry = new DataSet();      
        public DataSet DsOneInquiry = new DataSet();
        public DataSet DsInquirySubmit = new DataSet();
        /// <summary>
        /// ID string from the last successful InsertInquiryDataSet or
        /// InsertInquiryDataSetAndJournals. Any reply other than "-1" is stored here exactly as the
        /// service returned it.
        /// </summary>
        public string NewInquiryID = string.Empty;
        public DataSet DsProjectTreeVersionCount = new DataSet();
        public DataSet DsProjectMember = new DataSet();
        public DataSet DsBomListLastVersionBySource = new DataSet();
        public DataSet DsBomListAllVersion = new DataSet();
        public DataSet DsBomListLatestVersion = new DataSet();
        public DataSet DsBomListCurrentBySource = new DataSet();
        public DataSet DsSoftwareLicensing = new DataSet();
        /// <summary>
        /// Total row count of the last licensing page, read from table 1 of the reply. It is set to
        /// 0 when the list still cannot be fetched after renewal, and kept as it was when an
        /// exception occurs.
        /// </summary>
        public int IntSoftwareLicensingCount = 0;
        public DataSet DsEncryptDogListAll = new DataSet();
        public DataSet DsPurchasePlanF_BOM_XML = new DataSet();   
        /// <summary>
        /// Auth-service client: login, logout, ticket, tenant, member, check-in, update and
        /// licensing calls go through it. It shares the timeout, proxy and URL rules of the data
        /// client.
        /// </summary>
        SCAuthWS.AuthService m_WsAuth = new SCAuthWS.AuthService();
        /// <summary>
        /// Data-service client for settings, departments, project trees, projects, BOMs, inquiries,
        /// messages, journals and logs. getInstance and ResetServerURL set its URL together with
        /// the auth client's.
        /// </summary>
        SCDataWS.DataService m_WsData = new SCDataWS.DataService();        
        /// <summary>
        /// Logged-in member. Login writes the tenant login ID, login ID and password here before
        /// asking for a ticket, and GetAuthorizationTicket reads them back for each renewal. Many
        /// calls also copy its member ID, tenant ID, role or notification send type into the DTOs
        /// they send.
        /// </summary>
        public Velnera.DataCenter.Core.DTO.MemberDTO CurrentMemberDTO = new Velnera.DataCenter.Core.DTO.MemberDTO();        
        /// <summary>
        /// Server root URL. getInstance fills it from config, the default or its argument and makes
        /// it end with "/"; ResetServerURL does not touch it.
        /// </summary>
        private string serverURL = "";
        public DataSet DsOneProject = new DataSet();
        public DataSet DsOneMember = new DataSet();
        public DataSet DsMember4Page = new DataSet();
        /// <summary>
        /// Total count for the last member page, taken from table 1 of the reply and set to 0 when
        /// the page cannot be fetched. The other Int...Count fields follow the same rule for their
        /// own paged lists.
        /// </summary>
        public int IntMemberCount = 0;

        public DataSet DsProjects4Page = new DataSet();
        public int IntProjectsCount = 0;
        /// <summary>
        /// Server total minus IntProjectsCount, written by GetProjectsListCount. With 40 stored
        /// from the last page load and 43 on the server it holds 3; with 40 and 38 it holds -2.
        /// </summary>
        public int IntNewProjectsCount = 0;
        public int IntPurchasePlanCount = 0;
        public int IntInquiryCount = 0;
        public DataSet DsLogs4Page = new DataSet();
        public int IntLogsCount = 0;

        public DataSet DsTenant4Page = new DataSet();
        public int IntTenantCount = 0;
        public DataSet DsTenantOne = new DataSet();

        public DataSet DsTenantListAll = new DataSet();

        public DataSet DsTask4Page = new DataSet();
        public DataSet DsPurchasePlan4Page = new DataSet();
        public DataSet DsTaskAssigner = new DataSet();
        public int IntTaskCount = 0;
        public int IntNewTaskCount = 0;
        /// <summary>
        /// Message or raw reply left by the last member, project, import or ex-winner call that
        /// sets it. Callers read it after a non-success result to show the reason.
        /// </summary>
        public string StrError = "";
        /// <summary>
        /// Written only when a department call gets the -2 name-clash reply; the department methods
        /// never clear it on success, so it must be read right after the failing call.
        /// </summary>
        public string DepStrError = "";
        /// <summary>
        /// Reply text of the last UpdateTenant call whose reply was not "-1".
        /// </summary>
        public string TenantManageError = "";
        /// <summary>
        /// Context string built by SetEncryptString and sent with each login, renewal and the
        /// Logout overloads that do not take their own.
        /// </summary>
        public string _EncryptString = "";

        public DataSet DsMemberMsg = new DataSet();
        public DataSet DsOneMsg = new DataSet();
        /// <summary>
        /// Total message count from table 1 of the last GetMessageList reply; GetMessageListCount
        /// subtracts it from the server total to get IntNewMessageCount.
        /// </summary>
        public int IntMessageCount = 0;
        public int IntNewMessageCount = 0;
        public DataSet DsReceiveMsgMembers = new DataSet();

        public DataSet DsSettings = new DataSet();

        public DataSet DsJournalsDate4Page = new DataSet();
        public int IntJournalsDateCount = 0;
        public DataSet DsJournalsCreator4Page = new DataSet();
        public int IntJournalsCreatorCount = 0;
        public DataSet DsJournals = new DataSet();
        public DataSet DsJournalsDetails = new DataSet();

        /// <summary>
        /// In-memory BOM rows for the current pass of GetProjectTreeBomByF_Project_Tree_BOMs_IDs.
        /// It stays null until the schema fetch succeeds, and that null is how the method knows the
        /// local SQLite cache has not been created yet.
        /// </summary>
        public DataSet DsT_Project_Tree_BOMs = null;

        /// <summary>
        /// Replies of GetMonthFromSysLog, GetDayFromSysLog and GetHourFromSysLog. Each is
        /// overwritten by its method, and null after a call means the service returned null twice.
        /// </summary>
        public string MonthString, DayString, HourString;
        /// <summary>
        /// Province statistics of the matching SysLog methods. Each array is replaced on every call
        /// and stays null when the service returns null both times.
        /// </summary>
        public SCDataWS.Province[] YearProvince, MonthProvince, DayProvince;

        //初始化
        private DataLayer(GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            // Expect100Continue is turned off so that SOAP posts are sent without first waiting
            // for a 100-Continue reply. GetTicket sets it again before each login.
            System.Net.ServicePointManager.Expect100Continue = false;
            // The auth client gets the 30-second timeout here, before any URL or proxy is set.
            m_WsAuth.Timeout = c_wsTimeout;
            m_WsData.Timeout = c_wsTimeout;
            // Builds _EncryptString once from the constructor's arguments; getInstance rebuilds it
            // on each later call with the newest arguments.
            SetEncryptString(SoftwareSubmitFrom, F_DogID);
        }

        /// <summary>
        /// For example, submit-from value 2, dog ID "D1" and OS version 6.1.7601.65536 give
        /// "2&amp;" + the local MAC + "&amp;D1&amp;6.1.7601.65536"; the enum is written as its
        /// integer value.
        /// </summary>
        private void SetEncryptString(GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            // Format is "submitFrom&mac&dogId&osVersion". It goes with every login and logout.
            _EncryptString = ((int)SoftwareSubmitFrom).ToString() + "&" + OtherUtils.getLocalMac() + "&" + F_DogID + "&" + Environment.OSVersion.Version.ToString();
        }

        /// <summary>
        /// Returns the single shared instance. Creation uses double-checked locking. Each later
        /// call only refreshes the encrypt string, then recomputes the service URLs and proxy. So
        /// every call, including a plain lookup, resets both URLs.
        /// </summary>
        public static DataLayer getInstance(string URL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string  F_DogID)
        {
            // The unlocked check lets calls skip the lock once the object exists. The second check
            // inside the lock keeps two threads that both saw null from creating two objects.
            if (mInstance == null)
            {
                lock (syncLock)
                {
                    if (mInstance == null) mInstance = new DataLayer(SoftwareSubmitFrom, F_DogID);
                }
            }
            else
            {
                // On an existing instance only the context string follows the new arguments. The
                // ticket, cached member and all DataSet and count fields are kept.
                mInstance.SetEncryptString(SoftwareSubmitFrom, F_DogID);
            }

            // Publishes the submit-from code as an integer to CommonDefine for code outside this
            // class.
            CommonDefine.SoftwareSubmitFrom = (int)SoftwareSubmitFrom;

            //优先从配置文件中读URL
            GlobalDefines.ConfigServerUrl = System.Configuration.ConfigurationManager.AppSettings["SuperCenterServerURL"];
            // A missing app setting gives null here. Then serverURL keeps its value from an
            // earlier call, and if that is empty the GlobalDefines default is used below.
            Object objServerURL = GlobalDefines.ConfigServerUrl;
            if (objServerURL != null)
            {
                // The full-width colon is replaced with ':' so a config value typed with a Chinese
                // input method still parses as host:port.
                mInstance.serverURL = objServerURL.ToString().Replace("：", ":");
            }

            if (string.IsNullOrEmpty(mInstance.serverURL))
            {
                // Fallback used only when neither the config value nor an earlier call gave a URL.
                mInstance.serverURL = GlobalDefines.ServerUrl;
            }

            // The match only counts when the text sits after position 0. A URL that starts with it
            // unchanged is left unchanged.
            if (mInstance.serverURL.ToLower().IndexOf("supply.portal.example") > 0)
            {
                // The replacement comes from OtherUtils.GetRealIp and then passes through the
                // override, slash and local-address steps below like any other value.
                mInstance.serverURL = OtherUtils.GetRealIp();
            }

            // A non-empty URL argument overrides both the config value and the default.
            if (URL != "")
            {
                // Goes through the ServerURL setter, which writes the same serverURL field.
                // Callers pass "" to keep the configured address; a null argument passes this test
                // and would reach EndsWith below and throw.
                mInstance.ServerURL = URL;
            }

            // A trailing slash is required because the service paths are appended directly.
            if (!mInstance.serverURL.EndsWith("/"))
            {
                mInstance.serverURL = mInstance.serverURL + "/";
            }

            // With a local address the .asmx files sit at the root, without the WS_VirtualPath
            // folder. IndexOf > 0 means a URL that begins with the host text is not matched.
            if (mInstance.serverURL.IndexOf("127.0.0.1") > 0 || mInstance.serverURL.IndexOf("localhost") > 0)
            {
                mInstance.m_WsAuth.Url = mInstance.serverURL + "AuthService.asmx";
                mInstance.m_WsData.Url = mInstance.serverURL + "DataService.asmx";
            }
            else
            {
                mInstance.m_WsAuth.Url = mInstance.serverURL + mInstance.WS_VirtualPath + "/AuthService.asmx";
                mInstance.m_WsData.Url = mInstance.serverURL + mInstance.WS_VirtualPath + "/DataService.asmx";
            }
           
            // Runs on each getInstance call, so both clients share the proxy object from
            // OtherUtils.GetWebProxy again, replacing any proxy that TestWebProxy or
            // HandleException set earlier.
            mInstance.m_WsAuth.Proxy = OtherUtils.GetWebProxy();
            mInstance.m_WsData.Proxy = mInstance.m_WsAuth.Proxy;
            return mInstance;
        }

        /// <summary>
        /// The argument is used as given, so it must already end with "/". The same root versus
        /// virtual-path rule as getInstance applies.
        /// </summary>
        public  void ResetServerURL(string serverURL)
        {
            // Only the two client URLs change. serverURL and the ServerURL property keep their old
            // value, so the next getInstance call builds the URLs from the configured address
            // again.
            if (serverURL.IndexOf("127.0.0.1") > 0 || serverURL.IndexOf("localhost") > 0)
            {
                m_WsAuth.Url = serverURL + "AuthService.asmx";
                m_WsData.Url = serverURL + "DataService.asmx";
            }
            else
            {
                m_WsAuth.Url = serverURL + WS_VirtualPath + "/AuthService.asmx";
                m_WsData.Url = serverURL + WS_VirtualPath + "/DataService.asmx";
            }
        }

        /// <summary>
        /// Plain accessor for serverURL. Setting it does not rebuild the client URLs; that happens
        /// only in getInstance or ResetServerURL.
        /// </summary>
        public string ServerURL
        {
            get { return serverURL; }
            set { serverURL = value; }
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="TenantId"></param>
        /// <param name="LoginId"></param>
        /// <param name="Passwords"></param>
        /// <returns></returns>
        public DataLayerResult Login(string TenantId, string LoginId, string Passwords)
        {
            // The credentials are cached before the request so that GetAuthorizationTicket can
            // renew the ticket later. They stay cached even when this login fails.
            CurrentMemberDTO.F_Tenant_Login_ID = TenantId;
            CurrentMemberDTO.F_Login_ID = LoginId;
            CurrentMemberDTO.F_Password = Passwords;

            // IsBrowseLog is false and IsGetMemberInfo true, so GetTicket expects
            // "ticket~memberJson". When the reply splits into two parts, it replaces
            // CurrentMemberDTO with the server's copy.
            DataLayerResult result = GetTicket(TenantId, LoginId, Passwords, _EncryptString, false, true);

            // The GetTicket result is handed back unchanged in both branches.
            if (result == DataLayerResult.Success)
            {
                return DataLayerResult.Success;
            }
            return result;
        }

        /// <summary>
        /// 测试WebProxy连通代理
        /// </summary>
        public DataLayerResult TestWebProxy(string type, string address, string port, string userName, string password, string domain)
        {
            // type selects the proxy: "0" and any value not listed leave webProxy null, "1" and
            // "2" build one from address, port and credentials through the same call, and "3"
            // takes the Internet Explorer settings.
            IWebProxy webProxy = null;

            switch(type)
            {
                //服务器上采用系统代理
                case "0":
                    break;
                //开启代理:地址+端口号+代理帐号+密码
                case "1":
                    webProxy = OtherUtils.GetProxy(address, port, userName, password, domain);
                    break;
                //使用IE代理
                case "2":
                    webProxy = OtherUtils.GetProxy(address, port, userName, password, domain);
                    break;
                case "3":
                    webProxy = OtherUtils.GetProxyByIE();
                    break;
            }

            // The chosen proxy goes on both clients for the test login only; SetWebProxy below
            // puts the configured proxy back.
            m_WsAuth.Proxy = webProxy;
            m_WsData.Proxy = webProxy;

            // This login overwrites CurrentMemberDTO credentials and m_Ticket with the test
            // account, so the current session is saved and put back afterwards.
            string savedTicket = m_Ticket;
            Velnera.DataCenter.Core.DTO.MemberDTO savedMember = CurrentMemberDTO;
            string savedTenantLoginId = savedMember.F_Tenant_Login_ID;
            string savedLoginId = savedMember.F_Login_ID;
            string savedPassword = savedMember.F_Password;
            DataLayerResult result = Login("","demo", "demo11");
            // Login wrote the test credentials into the object savedMember points to, and may also
            // have replaced CurrentMemberDTO with a new object. So the strings are written back
            // and the old object is put back in place.
            savedMember.F_Tenant_Login_ID = savedTenantLoginId;
            savedMember.F_Login_ID = savedLoginId;
            savedMember.F_Password = savedPassword;
            CurrentMemberDTO = savedMember;
            m_Ticket = savedTicket;

            // Afterwards the clients use what OtherUtils.GetWebProxy returns, not the tested
            // settings, so these settings stay in effect only if that call returns them.
            SetWebProxy();

            // The test login's own result, for example NetworkError through HandleException when
            // the proxy cannot reach the server, or LoginFail when the account is refused.
            return result;
        }

        //验证代理有效后，重新设置WebProxy,使之生效
        public void SetWebProxy()
        {
            // Both clients end up with the one proxy object from OtherUtils.GetWebProxy, as
            // getInstance does.
            m_WsAuth.Proxy = OtherUtils.GetWebProxy();
            m_WsData.Proxy = m_WsAuth.Proxy;
        }

        /// <summary>
        /// Logs out the given ticket with the given context string instead of the cached ones. No
        /// renewal is tried, and an exception is logged and returned as "-1", the same text a
        /// server could send.
        /// </summary>
        public string Logout(string _Ticket, string _EncryptString)
        {
            try
            {
                return m_WsAuth.Logout(_Ticket, _EncryptString);
            }
            catch (Exception e)
            {
                log.Error(e);
                return "-1";
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="EncryptString"></param>
        /// <returns></returns>
        public string Logout(string EncryptString)
        {
            // Uses the cached ticket with a context string supplied by the caller. An exception is
            // logged and returned as "-1", as in the other overloads.
            try
            {
                return m_WsAuth.Logout(m_Ticket, EncryptString);
            }
            catch(Exception e)
            {
                log.Error(e);
                return "-1";
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <returns></returns>
        public string Logout()
        {
            // Uses both cached values, m_Ticket and the _EncryptString from startup. m_Ticket is
            // not cleared afterwards, so later calls still send it.
            try
            {
                return m_WsAuth.Logout(m_Ticket, _EncryptString);
            }
            catch (Exception e)
            {
                log.Error(e);
                return "-1";
            }
        }

        /// <summary>
        /// Returns the service's raw string with no renewal; an exception is logged and returned as
        /// "-1".
        /// </summary>
        public string GetTenantMemberList(String TenantId)
        {
            try
            {
                return m_WsAuth.GetTenantMemberList(m_Ticket, TenantId);
            }
            catch (Exception e)
            {
                log.Error(e);
                return "-1";
            }
        }

        /// <summary>
        /// Same shape as GetTenantMemberList: the raw reply, or "-1" after a logged exception, and
        /// the ticket is not renewed when the call fails.
        /// </summary>
        public string RemoveTenantAllMember(String TenantId)
        {
            try
            {
                return m_WsAuth.RemoveTenantAllMember(m_Ticket, TenantId);
            }
            catch (Exception e)
            {
                log.Error(e);
                return "-1";
            }
        }

        public void RemoveFactoryMemCacheUser()
        {
        }

        /// <summary>
        /// 更新WS的登录票据
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetAuthorizationTicket()
        {
            // Renews with IsBrowseLog true and IsGetMemberInfo false, so the reply is taken as a
            // bare ticket and CurrentMemberDTO keeps its fields. This is the renewal step that the
            // ticket-checked methods call when their first reply looks like an expired ticket.
            return GetTicket(CurrentMemberDTO.F_Tenant_Login_ID, CurrentMemberDTO.F_Login_ID, CurrentMemberDTO.F_Password, _EncryptString, true, false);
        }

        /// <summary>
        /// Same renewal as the overload above, with the caller choosing IsBrowseLog.
        /// </summary>
        public DataLayerResult GetAuthorizationTicket(bool IsBrowseLog)
        {
            return GetTicket(CurrentMemberDTO.F_Tenant_Login_ID, CurrentMemberDTO.F_Login_ID, CurrentMemberDTO.F_Password, _EncryptString, IsBrowseLog, false);
        }

        /// <summary>
        /// Requests a ticket and maps it to a result. The service returns either a real ticket or a
        /// short code: "" means IgnoreKey, negative numbers mean specific login failures. Any other
        /// string starting with "-" and shorter than 7 characters is treated as a failed login.
        /// </summary>
        public DataLayerResult GetTicket(string TenantId, string MemberId, string Password, string Encrypt, bool IsBrowseLog, bool IsGetMemberInfo)
        {
            // With IsGetMemberInfo set, a null reply makes Split throw, so the catch clears the
            // ticket and HandleException maps the error to NotExist.
            try
            {
                System.Net.ServicePointManager.Expect100Continue = false;

                // Here m_Ticket briefly holds the raw reply. With IsGetMemberInfo it is
                // "ticket~memberJson", and it is split below before being used as a ticket.
                m_Ticket = m_WsAuth.GetTicket(TenantId, MemberId, Password, Encrypt, IsBrowseLog, IsGetMemberInfo);
                if (IsGetMemberInfo)
                {
                    // For example "abc123~{...}" gives two parts. "abc123" alone gives one part
                    // and leaves the member DTO as it was, and member JSON holding a "~" gives
                    // three or more parts, so only the first is kept.
                    string[] tArr = m_Ticket.Split('~');
                    // When the reply has exactly one '~', the member DTO is replaced by the server
                    // copy. Tenant login ID and password are put back because the server JSON is
                    // not used to supply them. Any other piece count keeps only the first part as
                    // the ticket.
                    if (tArr.Length == 2)
                    {
                        m_Ticket = tArr[0];
                        CurrentMemberDTO = (Velnera.DataCenter.Core.DTO.MemberDTO)JsonConvert.DeserializeObject(tArr[1], typeof(Velnera.DataCenter.Core.DTO.MemberDTO));
                        CurrentMemberDTO.F_Tenant_Login_ID = TenantId;
                        CurrentMemberDTO.F_Password = Password;
                    }
                    else m_Ticket = tArr[0];
                }
            }
            catch (Exception e)
            {
                // Clearing the ticket means later calls send null until a renewal succeeds.
                m_Ticket = null;
                return HandleException(e);
            }

            // The switch sees the ticket after the split, so a member-info reply is classified by
            // its first part only.
            switch (m_Ticket)
            {
                case "":
                    return DataLayerResult.IgnoreKey;
                // A fixed text reply from the service maps to LicenceError.
                case "参数不对":
                    return DataLayerResult.LicenceError;
                case "-12":
                    return DataLayerResult.ForceUpgrade;
                case "-11":
                    return DataLayerResult.DataFreeze;
                case "-10":
                    return DataLayerResult.DataEliminated;
                case "-9":
                    return DataLayerResult.FreeTimeOver;
                case "-7":
                    return DataLayerResult.LoginFail;
                case "-6":
                    return DataLayerResult.UserLocked;
                case "-5":
                    return DataLayerResult.LoginOut;
                case "-4":
                    return DataLayerResult.LoginLimited;
            }
            // Real tickets are assumed to be 7 or more characters long. For example, "-13" maps to
            // LoginFail, while "-abcdefg" counts as success.
            if (m_Ticket.StartsWith("-") && m_Ticket.Length < 7)
            {
                return DataLayerResult.LoginFail;
            }
            else
            {
                return DataLayerResult.Success;
            }
            
        }

        /// <summary>
        /// The server time is asked for twice when the first reply is empty. If it still fails,
        /// local time is returned with IgnoreKey. A reply that does not parse ends in the catch,
        /// which also gives local time.
        /// </summary>
        public DataLayerResult GetServerTime(out DateTime time)
        {
            try
            {
                // No ticket is sent here, so the empty-reply retry does not involve renewal.
                string t = m_WsAuth.GetServerTime();
                if (string.IsNullOrEmpty(t))
                {
                    t = m_WsAuth.GetServerTime();
                    if (string.IsNullOrEmpty(t))
                    {
                        time = DateTime.Now;
                        return DataLayerResult.IgnoreKey;
                    }
                    else
                    {
                        // DateTime.Parse reads the text with the current culture's rules, so a
                        // server format that culture cannot read throws and ends in the catch with
                        // local time.
                        time = DateTime.Parse(t);
                    }

                }
                else
                {
                    time = DateTime.Parse(t);
                }
            }
            catch (Exception e)
            {
                time = DateTime.Now;
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// A "0" reply is retried once, and the retry must return "1". Any other first reply counts
        /// as success.
        /// </summary>
        public DataLayerResult AutoUpdate(string F_MemberName, string F_Password, byte[] fileBytes, out string result)
        {
            // result starts as null, so an exception on the first call leaves the out value null.
            // After a "0" retry the caller sees the retry's reply, "1" on success.
            result = null;
            try
            {
                result = m_WsAuth.AutoUpdate(F_MemberName, F_Password, fileBytes);
                if (result == "0")
                {
                    result = m_WsAuth.AutoUpdate(F_MemberName, F_Password, fileBytes);
                    if(result != "1")
                        return DataLayerResult.IgnoreKey;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Paged tenant query. The renewal branch has no inner null check, so the null test after
        /// it covers both the first reply and the retried one.
        /// </summary>
        public DataLayerResult GetTenantList(SCAuthWS.QueryTenantDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetTenantList(m_Ticket, dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    // A failed renewal returns its own result, such as LoginFail or NetworkError,
                    // and the query is not repeated.
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    buffer = m_WsAuth.GetTenantList(m_Ticket, dto, intPageSize, intPageIndex);
                }
                if (buffer == null)
                {
                    // The count is reset so that a caller showing totals does not keep an old
                    // number when the page could not be fetched.
                    IntTenantCount = 0;
                    return DataLayerResult.IgnoreKey;
                }
                dsIn = ZipUtils.UnZipbuffer(buffer);
                // Paged queries return rows in table 0 and the total count in table 1, cell
                // [0][0]. A missing or non-numeric count throws, and the error is reported through
                // HandleException.
                IntTenantCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // A copied object replaces DsTenant4Page here, so a grid bound to the earlier object
            // does not see this page.
            DsTenant4Page = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Loads one tenant by GUID into DsTenantOne; a null buffer after renewal is IgnoreKey and
        /// leaves the field as it was.
        /// </summary>
        public DataLayerResult GetTenantOne(Guid F_Tenant_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetTenantOne(m_Ticket, F_Tenant_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    buffer = m_WsAuth.GetTenantOne(m_Ticket, F_Tenant_ID);
                }
                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }
                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsTenantOne = dsIn.Copy();
            return DataLayerResult.Success;
        }

        
        /// <summary>
        /// Loads every tenant with no paging or count table; the copy replaces DsTenantListAll.
        /// </summary>
        public DataLayerResult GetTenantListAll()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetTenantListAll(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    buffer = m_WsAuth.GetTenantListAll(m_Ticket);
                }
                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }
                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsTenantListAll = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// "-1" is taken as an expired ticket. Every other reply, error text included, is stored in
        /// TenantManageError and reported as Success, so callers read that field to learn what
        /// happened.
        /// </summary>
        public DataLayerResult UpdateTenant(SCAuthWS.TenantDTO dto)
        {
            try
            {
                string t = m_WsAuth.UpdateTenant(m_Ticket, dto);
                if (t == "-1")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    t = m_WsAuth.UpdateTenant(m_Ticket, dto);
                }
                if (t == "-1")
                {
                    return DataLayerResult.IgnoreKey;
                }
                TenantManageError = t;
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        #region 租户
        /// <summary>
        /// "-1" starts one renewal and retry; any other reply counts as success and is not stored.
        /// </summary>
        public DataLayerResult EmptyTenantData(Guid F_Tenant_ID)
        {
            try
            {
                string t = m_WsAuth.EmptyTenantData(m_Ticket, F_Tenant_ID);
                if (t == "-1")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    t = m_WsAuth.EmptyTenantData(m_Ticket, F_Tenant_ID);
                }
                if (t == "-1")
                {
                    return DataLayerResult.IgnoreKey;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same reply rule as EmptyTenantData: only "-1" is a failure, after one renewal.
        /// </summary>
        public DataLayerResult DeleteTenant(Guid F_Tenant_ID)
        {
            try
            {
                string t = m_WsAuth.DeleteTenant(m_Ticket, F_Tenant_ID);
                if (t == "-1")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    t = m_WsAuth.DeleteTenant(m_Ticket, F_Tenant_ID);
                }
                if (t == "-1")
                {
                    return DataLayerResult.IgnoreKey;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 工作台时间轴
        /// <summary>
        /// Asks for the logged-in member's real-time data as JSON, renewing once on "-1". JSON that
        /// does not fit RealTimeDataDTO throws inside the try, so the result is HandleException's
        /// and MyRealTimeDataDTO keeps its old value.
        /// </summary>
        public DataLayerResult GetMyRealTimeData()
        {
            string t = "";
            try
            {
                t = m_WsData.GetMyRealTimeData(m_Ticket, CurrentMemberDTO.F_Member_ID.ToString());
                if (t == "-1")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    t = m_WsData.GetMyRealTimeData(m_Ticket, CurrentMemberDTO.F_Member_ID.ToString());
                    if (t == "-1")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

                RealTimeDataDTO dto = (RealTimeDataDTO)JsonConvert.DeserializeObject(t, typeof(RealTimeDataDTO));
                MyRealTimeDataDTO = dto;

                return DataLayerResult.Success;
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
        }

        /// <summary>
        /// Last real-time data, null until GetMyRealTimeData succeeds.
        /// </summary>
        public RealTimeDataDTO MyRealTimeDataDTO = null; 
        #endregion

        #region 参数设置
        /// <summary>
        /// Saves the settings table for the logged-in member's tenant. 0 means an expired ticket,
        /// -1 a constraint failure, and any other number success.
        /// </summary>
        public DataLayerResult UpdateSettings(DataTable dtSettings)
        {
            
            int result = 0;
            try
            {
                result = m_WsData.UpdateSettings(m_Ticket, dtSettings, CurrentMemberDTO.F_Tenant_ID.ToString());
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    result = m_WsData.UpdateSettings(m_Ticket, dtSettings, CurrentMemberDTO.F_Tenant_ID.ToString());
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// When userCache is set and the settings already hold rows, no request is made.
        /// </summary>
        public DataLayerResult GetSettingList(bool userCache)
        {
            if (userCache && DsSettings != null && DsSettings.Tables.Count > 0 && DsSettings.Tables[0].Rows.Count > 0)
            {
                return DataLayerResult.Success;
            }
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetSettingList(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    buffer = m_WsData.GetSettingList(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // The unpacked DataSet replaces DsSettings by reference, and that is what later calls
            // with userCache set find.
            DsSettings = dsIn;
            return DataLayerResult.Success;
        } 
        #endregion

        #region 员工

        /// <summary>
        /// Imports a table of members into the logged-in tenant, stamped with the current login ID.
        /// The reply is text: "0" means an expired ticket, "1" success, and any other text is kept
        /// in StrError and reported as ConstraintViolation.
        /// </summary>
        public DataLayerResult ImportMembers(DataTable dtMembers)
        {
            string result = "0";
            try
            {
                result = m_WsAuth.ImportMembers(m_Ticket, dtMembers, CurrentMemberDTO.F_Tenant_ID.ToString(), CurrentMemberDTO.F_Login_ID);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;
                    result = m_WsAuth.ImportMembers(m_Ticket, dtMembers, CurrentMemberDTO.F_Tenant_ID.ToString(), CurrentMemberDTO.F_Login_ID);
                    if (result == "0")
                    {
                        StrError = result;
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            StrError = result;

            if (result != "1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Tenant and audit fields are filled from the logged-in member before sending, so the
        /// caller's values for them are not used.
        /// </summary>
        public DataLayerResult InsertMember(Velnera.DataCenter.Core.DTO.MemberDTO dto)
        {
            int result = 0;
            try
            {
                dto.F_Tenant_ID = CurrentMemberDTO.F_Tenant_ID;
                dto.F_Create_User_Account = CurrentMemberDTO.F_Member_ID.ToString();
                dto.F_Last_Modify_User_Account = CurrentMemberDTO.F_Member_ID.ToString();

                result = m_WsAuth.InsertMember(m_Ticket, dto);
                // Only one retry: if the renewed call still returns 0, the switch below sets the
                // expired-login text and IgnoreKey is returned.
                if (result == 0)
                {
                    // A failed renewal returns before the switch, so StrError keeps the text of an
                    // earlier call.
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.InsertMember(m_Ticket, dto);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            // A result of 0 means the login expired even after renewal. An unknown positive code
            // gets the success text but still returns ConstraintViolation.
            switch (result)
            {
                case 1:
                    StrError = "新增用户成功";
                    break;
                case 0:
                    StrError = "登录用户失效";
                    break;
                case -1:
                    StrError = "新增用户失败";
                    break;
                case -2:
                    StrError = "该登录id已存在";
                    break;
                case -3:
                    StrError = "该手机已存在";
                    break;
                case -4:
                    StrError = "该邮箱已存在";
                    break;
                default:
                    StrError = "新增用户成功";
                    break;
            }


            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Tenant, last modifier and notification send type come from the logged-in member before
        /// sending, so the dto's own notification setting is not used. Reply codes follow
        /// InsertMember with edit texts.
        /// </summary>
        public DataLayerResult UpdateMember(Velnera.DataCenter.Core.DTO.MemberDTO dto)
        {
            int result = 0;
            try
            {
                dto.F_Tenant_ID = CurrentMemberDTO.F_Tenant_ID;
                dto.F_Last_Modify_User_Account = CurrentMemberDTO.F_Member_ID.ToString();
                dto.F_Notification_SendType = CurrentMemberDTO.F_Notification_SendType.ToString();

                result = m_WsAuth.UpdateMember(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.UpdateMember(m_Ticket, dto);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            switch (result)
            {
                case 1:
                    StrError = "编辑用户成功";
                    break;
                case 0:
                    StrError = "登录用户失效";
                    break;
                case -1:
                    StrError = "编辑用户失败";
                    break;
                case -2:
                    StrError = "该登录id已存在";
                    break;
                case -3:
                    StrError = "该手机已存在";
                    break;
                case -4:
                    StrError = "该邮箱已存在";
                    break;
                default:
                    StrError = "编辑用户成功";
                    break;
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            #region 更新成功后，更新静态变量
            // The cached current member is updated only when the edited member is the logged-in
            // one.
            if (CurrentMemberDTO.F_Member_ID == dto.F_Member_ID)
            {
                CurrentMemberDTO.F_NickName = dto.F_NickName;
                CurrentMemberDTO.F_Mail = dto.F_Mail;
                CurrentMemberDTO.F_Mobile = dto.F_Mobile;
                CurrentMemberDTO.F_Mail_Notification = dto.F_Mail_Notification;
                CurrentMemberDTO.F_No_Self_Notified = dto.F_No_Self_Notified;
                CurrentMemberDTO.F_Title = dto.F_Title;
                CurrentMemberDTO.F_Ali = dto.F_Ali;
                CurrentMemberDTO.F_MSN = dto.F_MSN;
                CurrentMemberDTO.F_QQ = dto.F_QQ;
                CurrentMemberDTO.F_Skype = dto.F_Skype;
                CurrentMemberDTO.F_Sina = dto.F_Sina;
                CurrentMemberDTO.F_Remark = dto.F_Remark;
                CurrentMemberDTO.F_Picture = dto.F_Picture;
                CurrentMemberDTO.F_Notification_SendType = dto.F_Notification_SendType;
            }
            #endregion

            return DataLayerResult.Success;
        }

        /// <summary>
        /// 0 renews and retries once. After that, any value other than 1, negatives included, is
        /// ConstraintViolation, and no message is set.
        /// </summary>
        public DataLayerResult DeleteMember(string F_Member_ID)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.DeleteMember(m_Ticket,F_Member_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.DeleteMember(m_Ticket, F_Member_ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// locked is passed through as given; the reply rule is the one of DeleteMember.
        /// </summary>
        public DataLayerResult LockMember(string F_Member_ID, bool locked)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.LockMember(m_Ticket,F_Member_ID, locked);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.LockMember(m_Ticket, F_Member_ID, locked);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends the edited profile. Unlike UpdateMember it stamps no tenant or audit fields, and
        /// on success it copies the profile into CurrentMemberDTO without comparing member IDs.
        /// </summary>
        public DataLayerResult ChangeMemberInfo(Velnera.DataCenter.Core.DTO.MemberDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.ChangeMemberInfo(m_Ticket,dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.ChangeMemberInfo(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            // The success text is also set on 0. That case returned earlier, so it is never shown.
            switch (result)
            {
                case -1:
                    StrError = "修改个人信息失败！";
                    break;
                case -3:
                    StrError = "该手机已存在";
                    break;
                case -4:
                    StrError = "该邮箱已存在";
                    break;
                default:
                    StrError = "个人信息修改成功！";
                    break;
            }
            

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {//修改个人信息成功时，更新静态变量
                
                CurrentMemberDTO.F_NickName = dto.F_NickName;
                CurrentMemberDTO.F_Mail = dto.F_Mail;
                CurrentMemberDTO.F_Mobile = dto.F_Mobile;
                CurrentMemberDTO.F_Mail_Notification = dto.F_Mail_Notification;
                CurrentMemberDTO.F_No_Self_Notified = dto.F_No_Self_Notified;
                // The password is cached so that later ticket renewals use the new one.
                CurrentMemberDTO.F_Password = dto.F_Password;

                CurrentMemberDTO.F_Title = dto.F_Title;
                CurrentMemberDTO.F_Ali = dto.F_Ali;
                CurrentMemberDTO.F_MSN = dto.F_MSN;
                CurrentMemberDTO.F_QQ = dto.F_QQ;
                CurrentMemberDTO.F_Skype = dto.F_Skype;
                CurrentMemberDTO.F_Sina = dto.F_Sina;
                CurrentMemberDTO.F_Remark = dto.F_Remark;
                CurrentMemberDTO.F_Picture = dto.F_Picture;
                CurrentMemberDTO.F_Notification_SendType = dto.F_Notification_SendType;
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Any code other than -1 gets the success text, even one that then returns
        /// ConstraintViolation, such as -2.
        /// </summary>
        public DataLayerResult SetMemberUploadExWinner(string F_Member_ID, bool uploadExWinner)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.SetMemberUploadExWinner(m_Ticket,F_Member_ID, uploadExWinner);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.SetMemberUploadExWinner(m_Ticket, F_Member_ID, uploadExWinner);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            switch (result)
            {
                case -1:
                    StrError = "修改失败！";
                    break;
                default:
                    StrError = "修改成功！";
                    break;
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same reply handling as SetMemberUploadExWinner, for the share flag.
        /// </summary>
        public DataLayerResult SetMemberShareExWinner(string F_Member_ID, bool shareExWinner)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.SetMemberShareExWinner(m_Ticket,F_Member_ID, shareExWinner);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.SetMemberShareExWinner(m_Ticket, F_Member_ID, shareExWinner);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            switch (result)
            {
                case -1:
                    StrError = "修改失败！";
                    break;
                default:
                    StrError = "修改成功！";
                    break;
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// No message is set. 0 renews once, and after that anything but 1 is ConstraintViolation.
        /// </summary>
        public DataLayerResult ChangeMemberDepartment(string F_Member_ID, string F_Department_ID)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.ChangeMemberDepartment(m_Ticket,F_Member_ID, F_Department_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.ChangeMemberDepartment(m_Ticket, F_Member_ID, F_Department_ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Reads through the data service's GetMemberList2. This method and both GetMemberListAll
        /// overloads write the same DsMember field, so whichever ran last decides what it holds.
        /// </summary>
        public DataLayerResult GetMemberList()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetMemberList2(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetMemberList2(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsMember = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Data-service variant with no tenant argument; like the other two, it replaces DsMember
        /// with a copy.
        /// </summary>
        public DataLayerResult GetMemberListAll()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetMemberListAll(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetMemberListAll(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsMember = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Auth-service variant that takes an explicit tenant ID, also writing DsMember.
        /// </summary>
        public DataLayerResult GetMemberListAll(string F_Tenant_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetMemberListAll(m_Ticket,F_Tenant_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsAuth.GetMemberListAll(m_Ticket, F_Tenant_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsMember = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Pages through members of the logged-in tenant only: dto.TenantId is overwritten before
        /// the query, and the same dto is reused for the retry.
        /// </summary>
        public DataLayerResult GetMemberList(SCAuthWS.QueryMemberDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                dto.TenantId = CurrentMemberDTO.F_Tenant_ID.ToString();

                byte[] buffer = m_WsAuth.GetMemberList(m_Ticket,dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsAuth.GetMemberList(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntMemberCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                // For example a table-1 cell of "125" sets IntMemberCount to 125 while table 0
                // holds just the requested page.
                IntMemberCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // Clear and Merge keep the same DataSet object, so bindings held by callers stay
            // valid. Methods that assign a copy instead replace the reference.
            DsMember4Page.Clear();
            DsMember4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Looks up one member by ID string; the reply is merged into the existing DsOneMember
        /// object.
        /// </summary>
        public DataLayerResult GetOneMember(string guid)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetOneMember(m_Ticket,guid);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsAuth.GetOneMember(m_Ticket, guid);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsOneMember.Clear();
            DsOneMember.Merge(dsIn);
            return DataLayerResult.Success;
        }
        #endregion

        #region 部门

        /// <summary>
        /// The unpacked DataSet replaces DsDepartment by reference, not by copy.
        /// </summary>
        public DataLayerResult GetDepartmentList()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetDepartmentList(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetDepartmentList(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            DsDepartment = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// The 0 test sits after the try, so one check covers both replies. -1 gives NotExist, -2 a
        /// name clash, and every other value, other negatives included, is Success.
        /// </summary>
        public DataLayerResult InsertDepartment(SCDataWS.DepartmentDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsData.InsertDepartment(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertDepartment(m_Ticket, dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }


            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result == -1)
            {
                return DataLayerResult.NotExist;
            }
            else if (result == -2)
            {
                DepStrError = "";
                DepStrError = "部门名称已存在";
                return DataLayerResult.ConstraintViolation;
            }
            else
                return DataLayerResult.Success;
        }

        public DataLayerResult UpdateDepartment(SCDataWS.DepartmentDTO dto)
        {
            try
            {
                int result = m_WsData.UpdateDepartment(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateDepartment(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                // A duplicate name returns NotExist, not ConstraintViolation as in
                // InsertDepartment. Callers read DepStrError to tell it apart.
                if (result == -2)
                {
                    DepStrError = "";
                    DepStrError = "部门名称已存在";
                    return DataLayerResult.NotExist;
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// 0 renews once. -1 is NotExist, and any other value, such as 1 or -2, returns Success.
        /// </summary>
        public DataLayerResult DeleteDepartment(string F_Department_ID)
        {
            try
            {
                int result = m_WsData.DeleteDepartment(m_Ticket,F_Department_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteDepartment(m_Ticket, F_Department_ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Moves a department from OldParent to NewParent at position NewOrder; reply codes are
        /// those of DeleteDepartment.
        /// </summary>
        public DataLayerResult MoveDepartment(string F_Department_ID, string OldParent, string NewParent, int NewOrder)
        {
            try
            {
                int result = m_WsData.MoveDepartment(m_Ticket, F_Department_ID, OldParent, NewParent, NewOrder);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.MoveDepartment(m_Ticket, F_Department_ID, OldParent, NewParent, NewOrder);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 项目树
        /// <summary>
        /// Tree nodes for one project, stored in DsProjectTree by reference. A null buffer after
        /// renewal is IgnoreKey and leaves the field as it was.
        /// </summary>
        public DataLayerResult GetProjectTreeList(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeList(m_Ticket,F_Project_ID);

                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeList(m_Ticket, F_Project_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectTree = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends a node ID and project ID. 0 renews once, -1 is NotExist, and every other value is
        /// Success.
        /// </summary>
        public DataLayerResult UpdateProjectTreePrice(string F_ProjectTree_ID, string _F_Project_ID)
        {
            try
            {
                int result = m_WsData.UpdateProjectTreePrice(m_Ticket,F_ProjectTree_ID, _F_Project_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjectTreePrice(m_Ticket, F_ProjectTree_ID, _F_Project_ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// includeParent is passed through, and the reply lands in DsProjectSubTree, separate from
        /// DsProjectTree.
        /// </summary>
        public DataLayerResult GetProjectTreeSubList(string F_Project_ID, string F_ProjectTree_ID, bool includeParent)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeSubList(m_Ticket,F_Project_ID, F_ProjectTree_ID, includeParent);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeSubList(m_Ticket, F_Project_ID, F_ProjectTree_ID, includeParent);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectSubTree = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// The logged-in member's notification send type goes with the insert as text and is reused
        /// for the retry. 0 renews once, -1 is NotExist, any other value Success.
        /// </summary>
        public DataLayerResult InsertProjectTree(SCDataWS.ProjectTreeDTO dto)
        {
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.InsertProjectTree(m_Ticket, dto, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertProjectTree(m_Ticket, dto, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same pattern as InsertProjectTree, sending the updated node and the notification send
        /// type.
        /// </summary>
        public DataLayerResult UpdateProjectTree(SCDataWS.ProjectTreeDTO dto)
        {
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.UpdateProjectTree(m_Ticket, dto, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjectTree(m_Ticket, dto, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Deletes one node by ID with the notification send type; replies are read as in
        /// InsertProjectTree.
        /// </summary>
        public DataLayerResult DeleteProjectTree(string F_ProjectTree_ID)
        {
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.DeleteProjectTree(m_Ticket,F_ProjectTree_ID, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteProjectTree(m_Ticket, F_ProjectTree_ID, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends the node, its old and new parent, the new order and the project ID; 0 renews once
        /// and -1 is NotExist.
        /// </summary>
        public DataLayerResult MoveProjectTree(string F_ProjectTree_ID, string OldParent, string NewParent, int NewOrder, string F_Project_ID)
        {
            try
            {
                int result = m_WsData.MoveProjectTree(m_Ticket,F_ProjectTree_ID, OldParent, NewParent, NewOrder, F_Project_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.MoveProjectTree(m_Ticket, F_ProjectTree_ID, OldParent, NewParent, NewOrder, F_Project_ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 项目树人员
        /// <summary>
        /// Node assignments for one project, stored in DsProjectTreeAssign by reference.
        /// </summary>
        public DataLayerResult GetProjectTreeAssignList(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeAssignList(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeAssignList(m_Ticket, F_Project_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsIn = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectTreeAssign = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends all assignments in one call with executorStr and the notification send type; 0
        /// renews once, -1 is NotExist, others Success.
        /// </summary>
        public DataLayerResult UpdateProjectTreeAssignExecutor(SCDataWS.ProjectTreeAssignDTO[] dtoArray, string executorStr)
        {
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.UpdateProjectTreeAssignExecutors(m_Ticket,dtoArray, executorStr, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjectTreeAssignExecutors(m_Ticket, dtoArray, executorStr, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends the whole array of assignments in one request; the same array is resent on the
        /// retry.
        /// </summary>
        public DataLayerResult UpdateProjectTreeAssignPlanFinishTime(SCDataWS.ProjectTreeAssignDTO[] dtoList)
        {
            try
            {
                int result = m_WsData.UpdateProjectTreeAssignPlanFinishTime(m_Ticket,dtoList);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjectTreeAssignPlanFinishTime(m_Ticket, dtoList);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// One assignment's remark; reply codes as in the other assignment updates.
        /// </summary>
        public DataLayerResult UpdateProjectTreeAssignRemark(SCDataWS.ProjectTreeAssignDTO dto)
        {
            try
            {
                int result = m_WsData.UpdateProjectTreeAssignRemark(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjectTreeAssignRemark(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 项目列表
        /// <summary>
        /// Member ID and role in dto are overwritten from the logged-in member before the query,
        /// and the modified dto is reused for the retry.
        /// </summary>
        public DataLayerResult GetProjectsList(SCDataWS.QueryProjectsDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                dto.F_Member_ID = CurrentMemberDTO.F_Member_ID.ToString();
                dto.F_Role = CurrentMemberDTO.F_Role;
                byte[] buffer = m_WsData.GetProjectsList(m_Ticket,dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectsList(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntProjectsCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntProjectsCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjects4Page.Clear();
            DsProjects4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// No renewal step is taken here; the service's integer is used as the total directly, and
        /// IntNewProjectsCount is left unchanged if the call throws.
        /// </summary>
        public DataLayerResult GetProjectsListCount(SCDataWS.QueryProjectsDTO dto)
        {
            try
            {
                dto.F_Member_ID = CurrentMemberDTO.F_Member_ID.ToString();
                dto.F_Role = CurrentMemberDTO.F_Role;

                int intTotalCount = m_WsData.GetProjectsListCount(m_Ticket, dto);
                // The new-item count is the server total minus the count from the last page load.
                // It is only meaningful after GetProjectsList has run, and can be negative.
                IntNewProjectsCount = intTotalCount - IntProjectsCount;
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// One project by ID; a copy replaces DsOneProject.
        /// </summary>
        public DataLayerResult GetOneProject(string guid)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetOneProject(m_Ticket,guid);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetOneProject(m_Ticket, guid);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsOneProject = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Creator and last modifier are stamped from the logged-in member before sending.
        /// </summary>
        public DataLayerResult InsertProjects(SCDataWS.ProjectsDTO dto)
        {
            int result = 0;
            try
            {
                dto.F_Create_User_Account = CurrentMemberDTO.F_Member_ID.ToString();
                dto.F_Last_Modify_User_Account = CurrentMemberDTO.F_Member_ID.ToString();

                result = m_WsData.InsertProjects(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertProjects(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            // A code with no case here, for example -2, leaves StrError holding the previous
            // call's text.
            switch (result)
            {
                case 1:
                    StrError = "新增" + CommonDefine.project_Title + "成功！";
                    break;
                case -1:
                    StrError = "新增" + CommonDefine.project_Title + "失败！";
                    break;
                case -3:
                    StrError = "该" + CommonDefine.project_Title + "已存在！";
                    break;
                case -4:
                    StrError = "合同编号已存在！";
                    break;
                case -5:
                    StrError = "回收站已存在该" + CommonDefine.project_Title;
                    break;
            }
            // Every failure code here maps to NotExist. The reason is left in StrError.
            if (result != 1)
            {
                return DataLayerResult.NotExist;
            }
            else
                return DataLayerResult.Success;
        }

        /// <summary>
        /// Same scheme as InsertProjects with edit texts, plus the notification send type; -5 has
        /// no case in this switch.
        /// </summary>
        public DataLayerResult UpdateProjects(SCDataWS.ProjectsDTO dto)
        {
            int result = 0;
            try
            {
                dto.F_Last_Modify_User_Account = CurrentMemberDTO.F_Member_ID.ToString();
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                result = m_WsData.UpdateProjects(m_Ticket, dto, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateProjects(m_Ticket, dto, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            switch (result)
            {
                case 1:
                    StrError = "编辑" + CommonDefine.project_Title + "成功！";
                    break;
                case -1:
                    StrError = "编辑" + CommonDefine.project_Title + "失败！";
                    break;
                case -3:
                    StrError = "该" + CommonDefine.project_Title + "名称已存在！";
                    break;
                case -4:
                    StrError = "合同编号已存在！";
                    break;
            }

            if (result != 1)
            {
                return DataLayerResult.NotExist;
            }
            else
                return DataLayerResult.Success;
        }

        /// <summary>
        /// 彻底删除或者批量还原项目
        /// </summary>
        /// <param name="F_Project_IDs"></param>
        /// <param name="F_Names"></param>
        /// <param name="dto"></param>
        /// <param name="F_Status">P_DeleteOrRestoreProjectsRecycleBin存储过程只做还原使用</param>
        /// <returns></returns>
        public DataLayerResult DeleteOrRestoreProjectsRecycleBin(string F_Project_IDs, string F_Names, SCDataWS.QueryProjectsDTO dto,string F_Status)
        {
            // Text reply: "0" renews once, "1" is Success and any other text NotExist. F_Status
            // goes to the server together with the IDs, names and dto.
            try
            {
                string result = m_WsData.DeleteOrRestoreProjectsRecycleBin(m_Ticket,F_Project_IDs, F_Names, dto, F_Status);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteOrRestoreProjectsRecycleBin(m_Ticket, F_Project_IDs, F_Names, dto, F_Status);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != "1")
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same reply rule as DeleteOrRestoreProjectsRecycleBin; the IDs and names are sent as
        /// single strings.
        /// </summary>
        public DataLayerResult DeleteProjects(string F_Project_IDs, string F_Names, SCDataWS.QueryProjectsDTO dto)
        {
            try
            {
                string result = m_WsData.DeleteProjects(m_Ticket,F_Project_IDs, F_Names, dto);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteProjects(m_Ticket, F_Project_IDs, F_Names, dto);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != "1")
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Name from the last successful GetProjectName; any reply other than "0" is stored as the
        /// name.
        /// </summary>
        public string ProjectName = "";
        public DataLayerResult GetProjectName(string F_Project_ID)
        {
            string result;
            try
            {
                result = m_WsData.GetProjectName(m_Ticket,F_Project_ID);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.GetProjectName(m_Ticket, F_Project_ID);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                // This check repeats the "0" test above, which already returned, so it is never
                // reached.
                if (result == "0")
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            ProjectName = result;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Text reply: "0" renews once, "1" is Success, other text NotExist; copyInf and
        /// currentUser are passed as given.
        /// </summary>
        public DataLayerResult CopyProject(string F_Project_ID, string F_Name, string copyInf, string currentUser)
        {
            try
            {
                string result = m_WsData.CopyProject(m_Ticket,F_Project_ID, F_Name, copyInf, currentUser);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.CopyProject(m_Ticket, F_Project_ID, F_Name, copyInf, currentUser);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != "1")
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Int reply: 0 renews once, and after that anything but 1 is ConstraintViolation.
        /// </summary>
        public DataLayerResult ChangeProjectsStatus(string F_Project_ID, int F_Status)
        {
            try
            {
                int result = m_WsData.ChangeProjectsStatus(m_Ticket,F_Project_ID, F_Status);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.ChangeProjectsStatus(m_Ticket, F_Project_ID, F_Status);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        /// <summary>
        /// 跟踪
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public DataLayerResult InsertProjectsTrack(SCDataWS.TrackDTO dto)
        {
            // Tenant and member are stamped from the logged-in member, so the track is always sent
            // for the current user.
            try
            {
                dto.F_Tenant_ID = CurrentMemberDTO.F_Tenant_ID;
                dto.F_Member_ID = CurrentMemberDTO.F_Member_ID;
                int result = m_WsData.InsertProjectsTrack(m_Ticket,dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertProjectsTrack(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same stamping and reply rule as InsertProjectsTrack.
        /// </summary>
        public DataLayerResult DeleteProjectsTrack(SCDataWS.TrackDTO dto)
        {
            try
            {
                dto.F_Tenant_ID = CurrentMemberDTO.F_Tenant_ID;
                dto.F_Member_ID = CurrentMemberDTO.F_Member_ID;
                int result = m_WsData.DeleteProjectsTrack(m_Ticket,dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteProjectsTrack(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 任务列表

        /// <summary>
        /// Task assigners for the session; the reply is merged into the existing DsTaskAssigner
        /// object.
        /// </summary>
        public DataLayerResult GetTaskAssignerList()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetTaskAssignerList(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetTaskAssignerList(m_Ticket);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsTaskAssigner.Clear();
            DsTaskAssigner.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Role and member ID in dto are overwritten from the logged-in member before the query.
        /// </summary>
        public DataLayerResult GetTaskList(SCDataWS.QueryTaskDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                dto.F_Role = CurrentMemberDTO.F_Role;
                dto.MemberID = CurrentMemberDTO.F_Member_ID.ToString();
                byte[] buffer = m_WsData.GetTaskList(m_Ticket, dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetTaskList(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntTaskCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntTaskCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsTask4Page.Clear();
            // Only the row table is merged, so DsTask4Page does not hold the count table.
            DsTask4Page.Merge(dsIn.Tables[0]);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// For example, with IntTaskCount at 20 from the last page load and 22 from the server,
        /// IntNewTaskCount becomes 2.
        /// </summary>
        public DataLayerResult GetTaskListCount(SCDataWS.QueryTaskDTO dto)
        {
            try
            {
                dto.F_Role = CurrentMemberDTO.F_Role;
                dto.MemberID = CurrentMemberDTO.F_Member_ID.ToString();

                int intTotalCount = m_WsData.GetTaskListCount(m_Ticket, dto);
                IntNewTaskCount = intTotalCount - IntTaskCount;
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }

        #endregion

        #region bom表
        public DataLayerResult ImportBoms(DataSet dsBoms)
        {
            string result = "0";
            try
            {
                // The first T_Projects row is stamped with the current member and tenant before
                // zipping. The table must exist and hold at least one row.
                DataRow row = dsBoms.Tables["T_Projects"].Rows[0];
                row["F_Submit"] = CurrentMemberDTO.F_Member_ID.ToString();
                row["F_Tenant_ID"] = CurrentMemberDTO.F_Tenant_ID.ToString();
                row["F_Create_User_Account"] = CurrentMemberDTO.F_Member_ID.ToString();
                row["F_Last_Modify_User_Account"] = CurrentMemberDTO.F_Member_ID.ToString();

                // The buffer is built once and sent again unchanged on the retry, so both attempts
                // carry the same bytes.
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.ImportBoms(m_Ticket, buffer);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.ImportBoms(m_Ticket, buffer);
                    if (result == "0")
                    {
                        StrError = result;
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            // StrError gets the raw reply, "1" on success.
            StrError = result;

            if (result != "1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Same as ImportBoms with receiveUsers passed to the service; the T_Projects table must
        /// exist and hold a row here too.
        /// </summary>
        public DataLayerResult ImportBoms2(DataSet dsBoms, string receiveUsers)
        {
            string result = "0";
            try
            {
                DataRow row = dsBoms.Tables["T_Projects"].Rows[0];
                row["F_Submit"] = CurrentMemberDTO.F_Member_ID.ToString();
                row["F_Tenant_ID"] = CurrentMemberDTO.F_Tenant_ID.ToString();
                row["F_Create_User_Account"] = CurrentMemberDTO.F_Member_ID.ToString();
                row["F_Last_Modify_User_Account"] = CurrentMemberDTO.F_Member_ID.ToString();

                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.ImportBoms2(m_Ticket, buffer, receiveUsers);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.ImportBoms2(m_Ticket, buffer, receiveUsers);
                    if (result == "0")
                    {
                        StrError = result;
                        return DataLayerResult.IgnoreKey;
                    }
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            StrError = result;

            if (result != "1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// All BOM versions of one node, merged into DsBomOneAllVersion.
        /// </summary>
        public DataLayerResult GetProjectTreeBomOneAllVersion(string F_Project_ID, string F_ProjectTree_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomOneAllVersion(m_Ticket,F_Project_ID, F_ProjectTree_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomOneAllVersion(m_Ticket, F_Project_ID, F_ProjectTree_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsBomOneAllVersion.Clear();
            DsBomOneAllVersion.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Version counts for a project's nodes, merged into DsProjectTreeVersionCount.
        /// </summary>
        public DataLayerResult GetProjectTreeVersionCount(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeVersionCount(m_Ticket, F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeVersionCount(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectTreeVersionCount.Clear();
            DsProjectTreeVersionCount.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Current BOM versions for a project, merged into DsBomCurrentVersion.
        /// </summary>
        public DataLayerResult GetProjectTreeBomCurrentVersion(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomCurrentVersion(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomCurrentVersion(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsBomCurrentVersion.Clear();
            DsBomCurrentVersion.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Purchase plan rows for one project, merged into DsProjectPurchasePlan.
        /// </summary>
        public DataLayerResult GetProjectPurchasePlan(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectPurchasePlan(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectPurchasePlan(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectPurchasePlan.Clear();
            DsProjectPurchasePlan.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Int reply: 0 renews once, 1 is Success, and anything else ConstraintViolation.
        /// </summary>
        public DataLayerResult InsertPurchasePlanDataSet(DataSet dsBoms)
        {
            int result = 0;
            try
            {
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.InsertPurchasePlanDataSet(m_Ticket,buffer);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertPurchasePlanDataSet(m_Ticket, buffer);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        public DataLayerResult InsertInquiryDataSet(DataSet dsBoms)
        {
            string result = "0";
            try
            {
                // The whole DataSet is zipped once, so both attempts send the same bytes.
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.InsertInquiryDataSet(m_Ticket, buffer);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertInquiryDataSet(m_Ticket, buffer);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            // Any reply other than "-1" is taken as the new inquiry ID. A first-call "0" is
            // handled by the retry above.
            if (result == "-1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                NewInquiryID = result;
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// 创建新询价单及项目日志
        /// </summary>
        /// <param name="dsBoms">询价单数据集</param>
        /// <param name="projectIDs">项目IDs</param>
        /// <returns></returns>
        public DataLayerResult InsertInquiryDataSetAndJournals(DataSet dsBoms, string projectIDs)
        {
            // Like InsertInquiryDataSet, with projectIDs sent alongside; the new inquiry ID is
            // stored the same way.
            string result = "0";
            try
            {
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.InsertInquiryDataSetAndJournals(m_Ticket, buffer, projectIDs);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertInquiryDataSetAndJournals(m_Ticket, buffer, projectIDs);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            if (result == "-1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                NewInquiryID = result;
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// projectIDs and orderId are sent as given. "-1" is ConstraintViolation, and any reply
        /// other than "0" or "-1" counts as Success with nothing stored.
        /// </summary>
        public DataLayerResult InsertOrderJournals(string projectIDs, int orderId)
        {
            string result = "0";
            try
            {
                result = m_WsData.InsertOrderJournals(m_Ticket, projectIDs, orderId);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertOrderJournals(m_Ticket, projectIDs, orderId);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            if (result == "-1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// One inquiry by ID, merged into DsOneInquiry.
        /// </summary>
        public DataLayerResult GetOneInquiry(string F_Inquiry_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetOneInquiry(m_Ticket, F_Inquiry_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetOneInquiry(m_Ticket, F_Inquiry_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsOneInquiry.Clear();
            DsOneInquiry.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// dto is sent unchanged and intPage is the page index; the total goes to IntInquiryCount.
        /// </summary>
        public DataLayerResult GetInquiry(SCDataWS.QueryInquiryDTO dto, int intPageSize, int intPage)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetInquiryList(m_Ticket, dto, intPageSize, intPage);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetInquiryList(m_Ticket, dto, intPageSize, intPage);
                }

                if (buffer == null)
                {
                    IntInquiryCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntInquiryCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsInquiry.Clear();
            DsInquiry.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// List used for submitting inquiries, merged into DsInquirySubmit.
        /// </summary>
        public DataLayerResult GetInquirySubmitList()
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetInquirySubmitList(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetInquirySubmitList(m_Ticket);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsInquirySubmit.Clear();
            DsInquirySubmit.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Members of a project's tree nodes, merged into DsProjectTreeMember.
        /// </summary>
        public DataLayerResult GetProjectTreeListMember(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeListMember(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeListMember(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectTreeMember.Clear();
            DsProjectTreeMember.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends project, node and BOM IDs with the notification send type. 0 renews once, and
        /// after that anything but 1 is NotExist.
        /// </summary>
        public DataLayerResult SetProjectTreeVersionCurrent(string F_Project_ID, string F_ProjectTree_ID, string F_Project_Tree_BOMs_ID)
        {
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.SetProjectTreeVersionCurrent(m_Ticket,F_Project_ID, F_ProjectTree_ID, F_Project_Tree_BOMs_ID, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.SetProjectTreeVersionCurrent(m_Ticket, F_Project_ID, F_ProjectTree_ID, F_Project_Tree_BOMs_ID, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// 设置子树版本
        /// </summary>
        /// <param name="F_Project_ID">项目ID</param>
        /// <param name="F_ProjectTree_ID">项目树ID</param>
        /// <param name="F_Project_Tree_BOMs_ID">BOM表ID</param>
        /// <param name="F_Submit_From">提交来源</param>
        /// <returns></returns>
        public DataLayerResult SetProjectTreeVersionSubCurrent(string F_Project_ID, string F_ProjectTree_ID, string F_Project_Tree_BOMs_ID,string F_Submit_From,string type)
        {
            // Same reply rule as SetProjectTreeVersionCurrent, with F_Submit_From and type added
            // to the request.
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.SetProjectTreeVersionSubCurrent(m_Ticket, F_Project_ID, F_ProjectTree_ID, F_Project_Tree_BOMs_ID,F_Submit_From,type, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.SetProjectTreeVersionSubCurrent(m_Ticket, F_Project_ID, F_ProjectTree_ID, F_Project_Tree_BOMs_ID, F_Submit_From, type, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }

                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// memberId comes from the logged-in member, so the request is sent as the current user;
        /// anything but 1 after a retry is NotExist.
        /// </summary>
        public DataLayerResult SetProjectTreeVersionApproved(string F_Project_ID, string F_ProjectTree_ID, bool Ischeck, string F_ParentID, bool IsRoot,bool IsSendMsg)
        {
            try
            {
                string memberId = CurrentMemberDTO.F_Member_ID.ToString();
                string noticeType = CurrentMemberDTO.F_Notification_SendType.ToString();
                int result = m_WsData.SetProjectTreeVersionApproved(m_Ticket, F_Project_ID, F_ProjectTree_ID, memberId, Ischeck, F_ParentID, IsRoot, IsSendMsg, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.SetProjectTreeVersionApproved(m_Ticket, F_Project_ID, F_ProjectTree_ID, memberId, Ischeck, F_ParentID, IsRoot, IsSendMsg, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Members of one project, merged into DsProjectMember.
        /// </summary>
        public DataLayerResult GetProjectMemberList(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectMemberList(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectMemberList(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjectMember.Clear();
            DsProjectMember.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends all DTOs in one call. 0 renews once, -1 is NotExist, and any other value Success.
        /// </summary>
        public DataLayerResult InsertProjectMember(SCDataWS.ProjectMemberDTO[] dtos)
        {
            try
            {
                int result = m_WsData.InsertProjectMember(m_Ticket,dtos);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertProjectMember(m_Ticket, dtos);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same as InsertProjectMember through the service's InsertProjectMember2 call.
        /// </summary>
        public DataLayerResult InsertProjectMember2(SCDataWS.ProjectMemberDTO[] dtos)
        {
            try
            {
                int result = m_WsData.InsertProjectMember2(m_Ticket, dtos);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertProjectMember2(m_Ticket, dtos);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Removes the listed members from one project; reply codes as in InsertProjectMember.
        /// </summary>
        public DataLayerResult DeleteProjectMember(string F_Project_ID, string[] F_Member_IDs)
        {
            try
            {
                int result = m_WsData.DeleteProjectMember(m_Ticket,F_Project_ID, F_Member_IDs);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteProjectMember(m_Ticket, F_Project_ID, F_Member_IDs);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 消息管理

        /// <summary>
        /// ds is zipped again for the retry, so both attempts send content built from the same
        /// DataSet. 0 renews once, -1 is NotExist, other values Success.
        /// </summary>
        public DataLayerResult InsertMessage(SCDataWS.MessageDTO dto, DataSet ds, bool IsShowIP)
        {
            try
            {
                int result = m_WsData.InsertMessage(m_Ticket,dto, ZipUtils.Zipbuffer(ds), IsShowIP);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertMessage(m_Ticket, dto, ZipUtils.Zipbuffer(ds), IsShowIP);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result == -1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// The logged-in member's ID goes as strOpt together with mark and the page arguments.
        /// </summary>
        public DataLayerResult GetMessageList(SCDataWS.QueryMessageDTO dto, int intPageSize, int intPageIndex, int mark)
        {
            DataSet dsIn = null;
            try
            {
                string strOpt = CurrentMemberDTO.F_Member_ID.ToString();
                byte[] buffer = m_WsData.GetMessageList(m_Ticket,dto, strOpt, intPageSize, intPageIndex, mark);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetMessageList(m_Ticket, dto, strOpt, intPageSize, intPageIndex, mark);
                }

                if (buffer == null)
                {
                    IntMessageCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntMessageCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // A new DataSet replaces the old one here, unlike the Clear and Merge used in the
            // other lists.
            DsMemberMsg = new DataSet();
            DsMemberMsg.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// For example 15 messages counted at the last page load and 18 on the server give
        /// IntNewMessageCount 3; the ticket is not renewed here.
        /// </summary>
        public DataLayerResult GetMessageListCount(SCDataWS.QueryMessageDTO dto, int mark)
        {
            try
            {
                string strOpt = CurrentMemberDTO.F_Member_ID.ToString();
                int intTotalCount = m_WsData.GetMessageListCount(m_Ticket, dto, strOpt, mark);
                IntNewMessageCount = intTotalCount - IntMessageCount;
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Marks messages read for the logged-in member. 0 renews once, and after that anything but
        /// 1 is ConstraintViolation.
        /// </summary>
        public DataLayerResult SignMsgReaded()
        {
            string strOpt = CurrentMemberDTO.F_Member_ID.ToString();
            int result = 0;
            try
            {
                result = m_WsData.SignMsgReaded(m_Ticket,strOpt);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.SignMsgReaded(m_Ticket, strOpt);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Members with messages for the logged-in member, merged into DsReceiveMsgMembers.
        /// </summary>
        public DataLayerResult GetReceiveMsgMembers()
        {
            DataSet dsIn = null;
            try
            {
                string strOpt = CurrentMemberDTO.F_Member_ID.ToString();
                byte[] buffer = m_WsData.GetReceiveUserHasMsg(m_Ticket,strOpt);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetReceiveUserHasMsg(m_Ticket, strOpt);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsReceiveMsgMembers.Clear();
            DsReceiveMsgMembers.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Reads one message as the logged-in member through GetOneMsg; it shares DsOneMsg with the
        /// overload below.
        /// </summary>
        public DataLayerResult GetOneMsg(string guid)
        {
            DataSet dsIn = null;
            try
            {
                string strOpt = CurrentMemberDTO.F_Member_ID.ToString();
                byte[] buffer = m_WsData.GetOneMsg(m_Ticket,guid, strOpt);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetOneMsg(m_Ticket, guid, strOpt);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsOneMsg.Clear();
            DsOneMsg.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Reads one message through GetOneMessage with an explicit sender ID, writing the same
        /// DsOneMsg.
        /// </summary>
        public DataLayerResult GetOneMsg(string guid, string senduserId)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetOneMessage(m_Ticket,guid, senduserId);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetOneMessage(m_Ticket, guid, senduserId);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsOneMsg.Clear();
            DsOneMsg.Merge(dsIn);

            return DataLayerResult.Success;
        }

        /// <summary>
        /// 0 renews once, and anything but 1 after that is ConstraintViolation; mark is passed as
        /// given.
        /// </summary>
        public DataLayerResult DeleteMessage(string ID, string MsgID, int mark)
        {
            int result = 0;
            try
            {
                result = m_WsData.DeleteMessage(m_Ticket,ID, MsgID, mark);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteMessage(m_Ticket, ID, MsgID, mark);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Both ID arrays and mark are sent as given in one request, with the same reply rule as
        /// DeleteMessage.
        /// </summary>
        public DataLayerResult DeleteAllMessages(string[] IDs, string[] MsgIDs, int mark)
        {
            int result = 0;
            try
            {
                result = m_WsData.DeleteAllMessages(m_Ticket,IDs, MsgIDs, mark);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteAllMessages(m_Ticket, IDs, MsgIDs, mark);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Marks one message read; reply rule as in DeleteMessage.
        /// </summary>
        public DataLayerResult UpdateMsgReadStatus(string ID)
        {
            int result = 0;
            try
            {
                result = m_WsData.UpdateMsgReadStatus(m_Ticket,ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.UpdateMsgReadStatus(m_Ticket, ID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// IDs and MsgIDs go as single strings; reply rule as in DeleteMessage.
        /// </summary>
        public DataLayerResult CollectMessage(string IDs, string MsgIDs, int mark)
        {
            int result = 0;
            try
            {
                result = m_WsData.CollectMessage(m_Ticket,IDs, MsgIDs, mark);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.CollectMessage(m_Ticket, IDs, MsgIDs, mark);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.ConstraintViolation;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        #endregion

        #region 操作日志管理

        /// <summary>
        /// Text reply: "0" renews once, "1" is Success, anything else ConstraintViolation.
        /// </summary>
        public DataLayerResult InsertJournalsDataSet(DataSet dsJournal)
        {
            string result = "0";
            try
            {
                byte[] buffer = ZipUtils.Zipbuffer(dsJournal);

                result = m_WsData.InsertJournalsDataSet(m_Ticket, buffer);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertJournalsDataSet(m_Ticket, buffer);
                    if (result == "0")
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result != "1")
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Paged journal dates; the total goes to IntJournalsDateCount.
        /// </summary>
        public DataLayerResult GetJournalsDateList4Page(SCDataWS.QueryJournalsDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetJournalsDateList4Page(m_Ticket, dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetJournalsDateList4Page(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntJournalsDateCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntJournalsDateCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsJournalsDate4Page.Clear();
            DsJournalsDate4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Paged journal creators; the total goes to IntJournalsCreatorCount.
        /// </summary>
        public DataLayerResult GetJournalsCreatorList4Page(SCDataWS.QueryJournalsDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetJournalsCreatorList4Page(m_Ticket,dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetJournalsCreatorList4Page(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntJournalsCreatorCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntJournalsCreatorCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsJournalsCreator4Page.Clear();
            DsJournalsCreator4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Journal list with no count table, merged into DsJournals.
        /// </summary>
        public DataLayerResult GetJournalsList(SCDataWS.QueryJournalsDTO dto)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetJournalsList(m_Ticket,dto);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetJournalsList(m_Ticket, dto);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsJournals.Clear();
            DsJournals.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Details of one journal entry. This method and GetJournalsDetailsList4Project both
        /// replace DsJournalsDetails with a copy, so the last call wins.
        /// </summary>
        public DataLayerResult GetJournalsDetailsList(string F_Journalized_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetJournalsDetailsList(m_Ticket,F_Journalized_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetJournalsDetailsList(m_Ticket, F_Journalized_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsJournalsDetails = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// All journal details of one project, written to the same DsJournalsDetails field.
        /// </summary>
        public DataLayerResult GetJournalsDetailsList4Project(string F_Project_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetJournalsDetailsList4Project(m_Ticket,F_Project_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetJournalsDetailsList4Project(m_Ticket, F_Project_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsJournalsDetails = dsIn.Copy();
            return DataLayerResult.Success;
        }
        #endregion

        #region 操作日志管理
        public DataLayerResult GetLogsList(SCDataWS.QueryLogsDTO dto, int intPageSize, int intPageIndex, string orderName, bool orderType)
        {
            DataSet dsIn = null;
            try
            {
                // Role 1 may query across tenants. Every other role is limited to its own tenant.
                if (CurrentMemberDTO.F_Role != 1)
                {
                    dto.TenantID = CurrentMemberDTO.F_Tenant_ID.ToString();
                }

                byte[] buffer = m_WsData.GetLogsList(m_Ticket,dto, intPageSize, intPageIndex,orderName,orderType);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetLogsList(m_Ticket, dto, intPageSize, intPageIndex, orderName, orderType);
                }

                if (buffer == null)
                {
                    IntLogsCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntLogsCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsLogs4Page.Clear();
            DsLogs4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Shares DsLogs4Page and IntLogsCount with GetLogsList, so each overwrites the other's
        /// results.
        /// </summary>
        public DataLayerResult GetLogsList4Distinct(SCDataWS.QueryLogsDTO dto, int intPageSize, int intPageIndex, string orderName, bool orderType)
        {
            DataSet dsIn = null;
            try
            {
                if (CurrentMemberDTO.F_Role != 1)
                {
                    dto.TenantID = CurrentMemberDTO.F_Tenant_ID.ToString();
                }

                byte[] buffer = m_WsData.GetLogsList4Distinct(m_Ticket, dto, intPageSize, intPageIndex, orderName, orderType);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetLogsList4Distinct(m_Ticket, dto, intPageSize, intPageIndex, orderName, orderType);
                }

                if (buffer == null)
                {
                    IntLogsCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntLogsCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsLogs4Page.Clear();
            DsLogs4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// 0 renews once, and after that anything but 1 is NotExist.
        /// </summary>
        public DataLayerResult InsertLog(SCDataWS.SysLogDTO dto)
        {
            try
            {
                int result = m_WsData.InsertLog(m_Ticket,dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertLog(m_Ticket, dto);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Deletes one log by its integer ID; reply rule as in InsertLog.
        /// </summary>
        public DataLayerResult DeleteLog(int logID)
        {
            try
            {
                int result = m_WsData.DeleteLog(m_Ticket, logID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteLog(m_Ticket, logID);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Deletes the listed logs in one request; reply rule as in InsertLog.
        /// </summary>
        public DataLayerResult DeleteLogs(string[] logIds)
        {
            try
            {
                int result = m_WsData.DeleteLogs(m_Ticket,logIds);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteLogs(m_Ticket, logIds);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// The tenant comes from the logged-in member for every role here, unlike GetLogsList.
        /// </summary>
        public DataLayerResult GetMonthFromSysLog(DateTime time, int F_Type, int F_Operation,int F_UserRole,string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                MonthString = m_WsData.GetMonthFromSysLog(m_Ticket,time, F_Type, F_Operation,F_UserRole,F_UserCode,tenantId);
                // For the SysLog statistics, a null reply means the ticket has expired. An empty
                // string or empty array is success.
                if (MonthString == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    MonthString = m_WsData.GetMonthFromSysLog(m_Ticket, time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (MonthString == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same null-means-expired rule as GetMonthFromSysLog, writing DayString.
        /// </summary>
        public DataLayerResult GetDayFromSysLog(DateTime time, int F_Type, int F_Operation,int F_UserRole,string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                DayString = m_WsData.GetDayFromSysLog(m_Ticket,time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                if (DayString == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    DayString = m_WsData.GetDayFromSysLog(m_Ticket,time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (DayString == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same rule, writing HourString.
        /// </summary>
        public DataLayerResult GetHourFromSysLog(DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                HourString = m_WsData.GetHourFromSysLog(m_Ticket,time, F_Type, F_Operation,F_UserRole,F_UserCode,tenantId);
                if (HourString == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    HourString = m_WsData.GetHourFromSysLog(m_Ticket, time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (HourString == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same rule for the yearly province array.
        /// </summary>
        public DataLayerResult GetYearProvinceFromSysLog(DateTime time, int F_Type, int F_Operation,int F_UserRole,string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                YearProvince = m_WsData.GetYearProvinceFromSysLog(m_Ticket,time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                if (YearProvince == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    YearProvince = m_WsData.GetYearProvinceFromSysLog(m_Ticket, time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (YearProvince == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same rule for the monthly province array.
        /// </summary>
        public DataLayerResult GetMonthProvinceFromSysLog(DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                MonthProvince = m_WsData.GetMonthProvinceFromSysLog(m_Ticket,time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                if (MonthProvince == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    MonthProvince = m_WsData.GetMonthProvinceFromSysLog(m_Ticket, time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (MonthProvince == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same rule for the daily province array.
        /// </summary>
        public DataLayerResult GetDayProvinceFromSysLog(DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode)
        {
            try
            {
                string tenantId = CurrentMemberDTO.F_Tenant_ID.ToString();
                DayProvince = m_WsData.GetDayProvinceFromSysLog(m_Ticket,time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                if (DayProvince == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    DayProvince = m_WsData.GetDayProvinceFromSysLog(m_Ticket, time, F_Type, F_Operation, F_UserRole, F_UserCode, tenantId);
                    if (DayProvince == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #endregion

        /// <summary>
        /// Paged purchase plans; the total goes to IntPurchasePlanCount and a copy replaces
        /// DsPurchasePlan4Page.
        /// </summary>
        public DataLayerResult GetPurchasePlanList(SCDataWS.QueryPurchasePlanDTO dto, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetPurchasePlanList(m_Ticket,dto, intPageSize, intPageIndex);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetPurchasePlanList(m_Ticket, dto, intPageSize, intPageIndex);
                }

                if (buffer == null)
                {
                    IntPurchasePlanCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntPurchasePlanCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsPurchasePlan4Page = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// The plan IDs go as one string, and a copy of the reply replaces DsPurchasePlanF_BOM_XML.
        /// </summary>
        public DataLayerResult GetPurchasePlanF_BOM_XML(string F_Purchase_Plan_IDs)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetPurchasePlanF_BOM_XML(m_Ticket,F_Purchase_Plan_IDs);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetPurchasePlanF_BOM_XML(m_Ticket, F_Purchase_Plan_IDs);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsPurchasePlanF_BOM_XML = dsIn.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// If the fill step fails, DsBomListAllVersion already holds the new rows with some or all
        /// F_BOM_XML values unfilled, and the fill step's result is returned.
        /// </summary>
        public DataLayerResult GetProjectTreeBomListAllVersion(string F_Project_ID, string[] F_ProjectTree_IDList)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomListAllVersion(m_Ticket,F_Project_ID, F_ProjectTree_IDList);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomListAllVersion(m_Ticket, F_Project_ID, F_ProjectTree_IDList);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsBomListAllVersion = dsIn.Copy();
            // The copy is what gets its F_BOM_XML filled in. dsIn itself is left untouched.
            return GetProjectTreeBomByF_Project_Tree_BOMs_IDs(DsBomListAllVersion);
        }

        /// <summary>
        /// F_Source and the node IDs are passed as given; the copy is filled through the local BOM
        /// cache like the other list methods.
        /// </summary>
        public DataLayerResult GetProjectTreeBomListLastVersionBySource(string F_Project_ID, int F_Source, string[] F_ProjectTree_IDList)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomListLastVersionBySource(m_Ticket,F_Project_ID, F_Source, F_ProjectTree_IDList);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomListLastVersionBySource(m_Ticket, F_Project_ID, F_Source, F_ProjectTree_IDList);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsBomListLastVersionBySource = dsIn.Copy();
            return GetProjectTreeBomByF_Project_Tree_BOMs_IDs(DsBomListLastVersionBySource);
        }

        /// <summary>
        /// Latest versions for the listed nodes, filled through the same BOM cache step.
        /// </summary>
        public DataLayerResult GetProjectTreeBomListLatestVersion(string F_Project_ID, string[] F_ProjectTree_IDList)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomListLatestVersion(m_Ticket, F_Project_ID, F_ProjectTree_IDList);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomListLatestVersion(m_Ticket, F_Project_ID, F_ProjectTree_IDList);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsBomListLatestVersion = dsIn.Copy();
            return GetProjectTreeBomByF_Project_Tree_BOMs_IDs(DsBomListLatestVersion);
        }

        /// <summary>
        /// 获取当前版本bom信息
        /// </summary>
        /// <param name="F_Project_ID">项目ID</param>
        /// <param name="F_Source">0:转换，1：领料</param>
        /// <param name="F_ProjectTree_IDList"></param>
        /// <returns></returns>
        public DataLayerResult GetProjectTreeBomListCurrentBySource(string F_Project_ID, int F_Source, string[] F_ProjectTree_IDList)
        {
            // Current versions for the given source, filled through the same BOM cache step.
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsData.GetProjectTreeBomListCurrentBySource(m_Ticket, F_Project_ID, F_Source, F_ProjectTree_IDList);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsData.GetProjectTreeBomListCurrentBySource(m_Ticket, F_Project_ID, F_Source, F_ProjectTree_IDList);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            DsBomListCurrentBySource = dsIn.Copy();
            return GetProjectTreeBomByF_Project_Tree_BOMs_IDs(DsBomListCurrentBySource);
        }

        /// <summary>
        /// "-1" renews once. On IgnoreKey the out value holds "-1", and after an exception on the
        /// first call it stays "".
        /// </summary>
        public DataLayerResult GetProjectTreeLatestVersionSubmitFrom(string F_Project_ID, string F_ProjectTree_ID,out string  F_Submit_From)
        {
            F_Submit_From = "";
            try
            {
                F_Submit_From = m_WsData.GetProjectTreeLatestVersionSubmitFrom(m_Ticket,F_Project_ID, F_ProjectTree_ID);
                if (F_Submit_From == "-1")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    F_Submit_From = m_WsData.GetProjectTreeLatestVersionSubmitFrom(m_Ticket, F_Project_ID, F_ProjectTree_ID);
                }

                if (F_Submit_From == "-1")
                {
                    return DataLayerResult.IgnoreKey;
                }


            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Fills F_BOM_XML on every row of dsIn's first table from a local SQLite cache of
        /// T_Project_Tree_BOMs, downloading only the BOM IDs not already cached. Content for a
        /// given BOM version never changes, so a row cached once is reused from then on. Rows with
        /// no match anywhere get an empty string.
        /// </summary>
        public DataLayerResult GetProjectTreeBomByF_Project_Tree_BOMs_IDs(DataSet dsIn)
        {
            // dsIn's first table must have F_Project_Tree_BOMs_ID and F_BOM_XML columns, and its
            // F_BOM_XML cells are overwritten in place. For example, IDs A, B and C with A and C
            // cached lead to one download for B, one SQLite insert for B, and all three rows
            // filled.
            DataSet dsProjectTreeBom = null;
            //同一版本的BOM表内容均不会改变，所以本地缓存一次，再次使用时不再下载
            string table_Project_Tree_BOMs = "T_Project_Tree_BOMs";
            // The first call fetches with a single Guid.Empty ID only to learn the table's schema.
            // The empty clone becomes the in-memory table and the schema creates the SQLite
            // database.
            if (DsT_Project_Tree_BOMs == null)
            {
                try
                {
                    byte[] buffer = m_WsData.GetProjectTreeBomByF_Project_Tree_BOMs_IDs(m_Ticket, new string[] { Guid.Empty.ToString() });
                    if (buffer == null)
                    {
                        DataLayerResult res = GetAuthorizationTicket();
                        if (res != DataLayerResult.Success) return res;

                        buffer = m_WsData.GetProjectTreeBomByF_Project_Tree_BOMs_IDs(m_Ticket, new string[] { Guid.Empty.ToString() });
                    }

                    if (buffer == null)
                    {
                        return DataLayerResult.IgnoreKey;
                    }

                    dsProjectTreeBom = ZipUtils.UnZipbuffer(buffer);
                    // Clone copies structure only, so DsT_Project_Tree_BOMs starts empty. Later
                    // calls reuse it after clearing its rows.
                    DsT_Project_Tree_BOMs = dsProjectTreeBom.Clone();

                    //创建本地数据库
                    dsProjectTreeBom.Tables[0].TableName = table_Project_Tree_BOMs;
                    SQLiteHelper4Cache.CreateDB(dsProjectTreeBom);
                }
                catch (Exception e)
                {
                    // If this first fetch fails, DsT_Project_Tree_BOMs stays null unless the clone
                    // was already made, and a later call tries again.
                    return HandleException(e);
                }
            }
            else
            {
                // Rows from an earlier call are dropped so that the lookup below sees only this
                // call's BOMs.
                DsT_Project_Tree_BOMs.Tables[0].Rows.Clear();
                // Later calls reopen the existing cache instead of creating it.
                SQLiteHelper4Cache.OpenDB();
            }

            List<string> lstNeedDownIDs = new List<string>();
            // Each ID is looked up one query at a time. Single quotes are doubled so an ID holding
            // a quote still forms a valid literal.
            foreach (DataRow bomRow in dsIn.Tables[0].Rows)
            {
                //查询本地数据库是否有。

                string sqlSelect = "select * from " + table_Project_Tree_BOMs + " where F_Project_Tree_BOMs_ID='" + bomRow["F_Project_Tree_BOMs_ID"].ToString().Replace("'", "''") + "'";
                dsProjectTreeBom = SQLiteHelper4Cache.ExecuteQuery(sqlSelect);
                if (dsProjectTreeBom == null || dsProjectTreeBom.Tables.Count == 0 || dsProjectTreeBom.Tables[0].Rows.Count == 0)
                {
                    // IDs missing locally are collected so that they can all be fetched in one web
                    // service call.
                    lstNeedDownIDs.Add(bomRow["F_Project_Tree_BOMs_ID"].ToString());
                    continue;
                }
                foreach (DataRow br in dsProjectTreeBom.Tables[0].Rows)
                {
                    // ItemArray copy relies on the SQLite table having the same column order as
                    // the schema cloned from the server.
                    DsT_Project_Tree_BOMs.Tables[0].Rows.Add(br.ItemArray);
                }
            }

            if (lstNeedDownIDs.Count > 0)
            {
                dsProjectTreeBom = null;

                try
                {
                    // All missing IDs go in one request. An uncached ID that appears on several
                    // rows of dsIn is listed once per row.
                    byte[] buffer = m_WsData.GetProjectTreeBomByF_Project_Tree_BOMs_IDs(m_Ticket, lstNeedDownIDs.ToArray());
                    if (buffer == null)
                    {
                        DataLayerResult res = GetAuthorizationTicket();
                        if (res != DataLayerResult.Success) return res;

                        buffer = m_WsData.GetProjectTreeBomByF_Project_Tree_BOMs_IDs(m_Ticket, lstNeedDownIDs.ToArray());
                    }

                    if (buffer == null)
                    {
                        // Returning here leaves dsIn's F_BOM_XML cells untouched; rows gathered so
                        // far stay in DsT_Project_Tree_BOMs until the next call clears them.
                        return DataLayerResult.IgnoreKey;
                    }

                    dsProjectTreeBom = ZipUtils.UnZipbuffer(buffer);
                }
                catch (Exception e)
                {
                    return HandleException(e);
                }

                foreach (DataRow bomRow in dsProjectTreeBom.Tables[0].Rows)
                {
                    DsT_Project_Tree_BOMs.Tables[0].Rows.Add(bomRow.ItemArray);
                }
                //添加Line到数据库
                dsProjectTreeBom.Tables[0].TableName = table_Project_Tree_BOMs;
                // Newly downloaded rows are written to the cache under the same table name, so the
                // next call finds them locally.
                SQLiteHelper4Cache.InsertDataSet(dsProjectTreeBom);
            }

            //BOM表截取
            foreach (DataRow bomRow in dsIn.Tables[0].Rows)
            {
                // When several cached rows share an ID, only the first one's F_BOM_XML is used.
                DataRow[] drs = DsT_Project_Tree_BOMs.Tables[0].Select("F_Project_Tree_BOMs_ID='" + bomRow["F_Project_Tree_BOMs_ID"].ToString().Replace("'", "''") + "'");

                bomRow["F_BOM_XML"] = drs.Length > 0 ? drs[0]["F_BOM_XML"].ToString() : "";
            }


            return DataLayerResult.Success;
        }

        /// <summary>
        /// F_Notification_SendType is passed as it is. Int reply: 0 renews once, 1 is Success,
        /// anything else ConstraintViolation.
        /// </summary>
        public DataLayerResult InsertBomsDataSet(DataSet dsBoms)
        {
            int result = 0;
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType;
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.InsertBomsDataSet(m_Ticket,buffer, noticeType);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertBomsDataSet(m_Ticket, buffer, noticeType);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Same as InsertBomsDataSet with extraReceiveUsers sent alongside.
        /// </summary>
        public DataLayerResult InsertBomsDataSet2(DataSet dsBoms,string extraReceiveUsers)
        {
            int result = 0;
            try
            {
                string noticeType = CurrentMemberDTO.F_Notification_SendType;
                byte[] buffer = ZipUtils.Zipbuffer(dsBoms);

                result = m_WsData.InsertBomsDataSet2(m_Ticket, buffer, noticeType, extraReceiveUsers);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertBomsDataSet2(m_Ticket, buffer, noticeType, extraReceiveUsers);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Deletes the listed plans with their names; 0 renews once and anything but 1 is NotExist.
        /// </summary>
        public DataLayerResult DeletePurchasePlan(string[] F_Purchase_Plan_IDs, string F_Names)
        {
            try
            {
                int result = m_WsData.DeletePurchasePlan(m_Ticket,F_Purchase_Plan_IDs, F_Names);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeletePurchasePlan(m_Ticket, F_Purchase_Plan_IDs, F_Names);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same reply rule as DeletePurchasePlan, sending the IDs with F_Title.
        /// </summary>
        public DataLayerResult DeleteInquiryList(string[] F_Purchase_Plan_IDs, string F_Title)
        {
            try
            {
                int result = m_WsData.DeleteInquiryList(m_Ticket, F_Purchase_Plan_IDs, F_Title);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.DeleteInquiryList(m_Ticket, F_Purchase_Plan_IDs, F_Title);
                    if (result == 0)
                    {
                        return DataLayerResult.IgnoreKey;
                    }
                }
                if (result != 1)
                {
                    return DataLayerResult.NotExist;
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            return DataLayerResult.Success;
        }
        #region 签到

        /// <summary>
        /// A plain string is returned instead of a result, and "0" means failure.
        /// </summary>
        public string InsertCheckInfo(SCAuthWS.CheckDetailDTO dto)
        {
            // A failed renewal also gives "0", and a retried reply is returned as it is, "0"
            // included. Exceptions are swallowed without logging.
            string result = "0";
            try
            {
                result = m_WsAuth.InsertCheckInfo(m_Ticket,dto);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return "0";

                    result = m_WsAuth.InsertCheckInfo(m_Ticket, dto);
                }
            }
            catch (Exception)
            {
                return "0";
            }
            return result;
        }

        /// <summary>
        /// Here 0 stands for both a real count of zero and a failure, so a member with no days
        /// always triggers a renewal.
        /// </summary>
        public int GetCheckDaysByMemberID(string F_Member_ID)
        {
            // Exceptions are swallowed without logging and give 0, the same as a failed renewal.
            int result = 0;
            try
            {
                result = m_WsAuth.GetCheckDaysByMemberID(m_Ticket,F_Member_ID);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return 0;

                    result = m_WsAuth.GetCheckDaysByMemberID(m_Ticket, F_Member_ID);
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return result;
        }
        #endregion

        private DataLayerResult HandleException(Exception ex)
        {
            log.Error(null, ex);

            if (ex is System.Net.WebException)
            {
                string aa = OtherUtils.GetIEProxy();
                if (!string.IsNullOrEmpty(aa) && aa.IndexOf("127.0.0.1") < 1)
                {
                    System.Net.WebProxy p = new System.Net.WebProxy(aa, true);
                    p.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    m_WsAuth.Proxy = p;
                    m_WsData.Proxy = p;
                }
                return DataLayerResult.NetworkError;
            }
            else if (ex is System.Web.Services.Protocols.SoapException)
                return DataLayerResult.ConstraintViolation;
            // Any other exception type, a parse or null-reference error for instance, becomes
            // NotExist.
            return DataLayerResult.NotExist;
        }

        /// <summary>
        /// 0 renews once. 0 after that is IgnoreKey, 1 Success, and anything else
        /// ConstraintViolation.
        /// </summary>
        public DataLayerResult InsertUserInfoCollect(SCDataWS.UserInfoCollectDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsData.InsertUserInfoCollect(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.InsertUserInfoCollect(m_Ticket, dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Works without a ticket, so there is no renewal. A 0 reply is simply retried once.
        /// </summary>
        public DataLayerResult InsertBugInfoCollect(Velnera.DataCenter.Core.DTO.BugInfoCollectDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsData.InsertBugInfoCollect(dto);
                if (result == 0)
                {
                    result = m_WsData.InsertBugInfoCollect(dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }

        /// <summary>
        /// Forwards with the fixed info type "10".
        /// </summary>
        public DataLayerResult InsertBugInfoCollect(Int32 F_SoftName, string exMessage)
        {
            return InsertBugInfoCollect(F_SoftName, "10", exMessage);
        }

        /// <summary>
        /// No ticket is sent and a 0 reply is retried once. For example exMessage "a&lt;b" is
        /// stored as "a&amp;lt;b" in the Message attribute, and the root element is named after the
        /// submit-from name of F_SoftName.
        /// </summary>
        public DataLayerResult InsertBugInfoCollect(Int32 F_SoftName, String F_Info_Type, string exMessage)
        {
            int result = 0;
            try
            {
                Velnera.DataCenter.Core.DTO.BugInfoCollectDTO dto = new Velnera.DataCenter.Core.DTO.BugInfoCollectDTO();
                dto.F_Info_Type = F_Info_Type; //默认类型
                dto.F_SoftName = F_SoftName;
                //构造xml字符串
                string content = string.Format("<{0}> <BugInfo OSName=\"{1}\" Message=\"{2}\" /></{0}>",
                    GlobalDefines.GetSubmitFromName((GlobalDefines.SoftwareSubmitFrom)dto.F_SoftName),
                    System.Environment.OSVersion.Version.ToString(),
                    System.Security.SecurityElement.Escape(exMessage));
                dto.F_Info_Content = content;

                result = m_WsData.InsertBugInfoCollect(dto);
                if (result == 0)
                {
                    result = m_WsData.InsertBugInfoCollect(dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }
            else
            {
                return DataLayerResult.Success;
            }
        }
        #region 软件授权

        /// <summary>
        /// Paged licences; the total goes to IntSoftwareLicensingCount and the unpacked DataSet
        /// replaces DsSoftwareLicensing by reference.
        /// </summary>
        public DataLayerResult GetSoftwareLicensingList(SCAuthWS.QuerySoftwareLicensingDTO dto, int intPageSize, int intPage)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetSoftwareLicensingList(m_Ticket,dto, intPageSize, intPage);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsAuth.GetSoftwareLicensingList(m_Ticket, dto, intPageSize, intPage);
                }

                if (buffer == null)
                {
                    IntSoftwareLicensingCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
                IntSoftwareLicensingCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsSoftwareLicensing = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Int reply: 0 renews once, 0 again is IgnoreKey, 1 Success, anything else
        /// ConstraintViolation.
        /// </summary>
        public DataLayerResult InsertSoftwareLicensing(SCAuthWS.SoftwareLicensingDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.InsertSoftwareLicensing(m_Ticket,dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.InsertSoftwareLicensing(m_Ticket, dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }


            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Text reply: "0" after the retry is IgnoreKey, "-1" ConstraintViolation, and any other
        /// text Success.
        /// </summary>
        public DataLayerResult UpdateSoftwareLicensing(SCAuthWS.SoftwareLicensingDTO dto)
        {
            string result = "0";
            try
            {
                result = m_WsAuth.UpdateSoftwareLicensing(m_Ticket,dto);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.UpdateSoftwareLicensing(m_Ticket, dto);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == "0")
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result == "-1")
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Int reply with the same 0/1 rule as InsertSoftwareLicensing.
        /// </summary>
        public DataLayerResult UpdateMaxLgoinNumber(string F_License_ID, int F_MaxLgoinNumber)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.UpdateMaxLgoinNumber(m_Ticket,F_License_ID, F_MaxLgoinNumber);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.UpdateMaxLgoinNumber(m_Ticket, F_License_ID, F_MaxLgoinNumber);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// The list is turned into an array for each attempt; a null list throws inside the try and
        /// comes back as NotExist.
        /// </summary>
        public DataLayerResult DeleteSoftwareLicensing(List<string> F_License_IDs)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.DeleteSoftwareLicensing(m_Ticket, F_License_IDs.ToArray());
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.DeleteSoftwareLicensing(m_Ticket, F_License_IDs.ToArray());
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Dogs of one licence, stored in DsEncryptDogListAll by reference.
        /// </summary>
        public DataLayerResult GetEncryptDogListAll(string F_License_ID)
        {
            DataSet dsIn = null;
            try
            {
                byte[] buffer = m_WsAuth.GetEncryptDogListAll(m_Ticket, F_License_ID);
                if (buffer == null)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    buffer = m_WsAuth.GetEncryptDogListAll(m_Ticket, F_License_ID);
                }

                if (buffer == null)
                {
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsEncryptDogListAll = dsIn;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Int reply with the same 0/1 rule as InsertSoftwareLicensing.
        /// </summary>
        public DataLayerResult InsertEncryptDog(SCAuthWS.EncryptDogDTO dto)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.InsertEncryptDog(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.InsertEncryptDog(m_Ticket, dto);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }


            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Text reply with the same "0"/"-1" rule as UpdateSoftwareLicensing.
        /// </summary>
        public DataLayerResult UpdateEncryptDog(SCAuthWS.EncryptDogDTO dto)
        {
            string result = "0";
            try
            {
                result = m_WsAuth.UpdateEncryptDog(m_Ticket, dto);
                if (result == "0")
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.UpdateEncryptDog(m_Ticket, dto);
                }

            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == "0")
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result == "-1")
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same list handling and reply rule as DeleteSoftwareLicensing.
        /// </summary>
        public DataLayerResult DeleteEncryptDog(List<string> F_IDs)
        {
            int result = 0;
            try
            {
                result = m_WsAuth.DeleteEncryptDog(m_Ticket, F_IDs.ToArray());
                if (result == 0)
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsAuth.DeleteEncryptDog(m_Ticket, F_IDs.ToArray());
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            if (result == 0)
            {
                return DataLayerResult.IgnoreKey;
            }
            else if (result != 1)
            {
                return DataLayerResult.ConstraintViolation;
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends the query as a JSON string and gets the page back as JSON, which Json.NET turns
        /// into a DataSet. It writes the same DsProjects4Page and IntProjectsCount as
        /// GetProjectsList, so GetProjectsListCount measures against whichever ran last.
        /// </summary>
        public DataLayerResult GetProjectsList4JsonByQuery(string strQueryProjectsDTO, int intPageSize, int intPageIndex)
        {
            DataSet dsIn = null;
            try
            {
                string result = m_WsData.GetProjectsList4JsonByquery(m_Ticket, strQueryProjectsDTO, intPageSize, intPageIndex);
                // A null or empty JSON reply is treated as an expired ticket.
                if (string.IsNullOrEmpty(result))
                {
                    DataLayerResult res = GetAuthorizationTicket();
                    if (res != DataLayerResult.Success) return res;

                    result = m_WsData.GetProjectsList4JsonByquery(m_Ticket, strQueryProjectsDTO, intPageSize, intPageIndex);
                }

                if (string.IsNullOrEmpty(result))
                {
                    IntProjectsCount = 0;
                    return DataLayerResult.IgnoreKey;
                }

                dsIn = JsonConvert.DeserializeObject<DataSet>(result);
                IntProjectsCount = Int32.Parse(dsIn.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception e)
            {
                log.Error(e);
                return HandleException(e);
            }
            DsProjects4Page.Clear();
            DsProjects4Page.Merge(dsIn);
            return DataLayerResult.Success;
        }
        #endregion
    }
}
