using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Velnera.Common.DB;
using Velnera.Utils;

namespace Velnera.Common
{
    /// <summary>
    /// The core of DataLayer2: the single instance, the sign-in and the ticket, the SuperCenter
    /// data layer it works with, the local caches and the buffers of the file downloads.
    /// </summary>
    public partial class DataLayer2
    {
        const int c_wsTimeout = 30000;
        private static readonly ILog log = LogManager.GetLogger(typeof(DataLayer2));
        private static DataLayer2 instance = null;
        private static readonly object syncLock = new object();

        /// <summary>The optional socket channel: host (from the server URL), port (app setting "Port") and whether it answered.</summary>
        private static string _SocketHost = "127.0.0.1";
        private static int _SocketPort = 8586;
        private static bool _useSocketAsync = false;

        /// <summary>The SuperCenter (projects, BOMs, members) data layer, signed in together with this one.</summary>
        public DataLayer m_DataLayer = null;

        #region 本地缓存
        public const string T_CATEGORY_TABLE_NAME = "T_Category";
        public const string T_MANUFACTURER_TABLE_NAME = "T_Manufacturer";
        public const string T_CLASS_TABLE_NAME = "T_Class";
        public const string T_CLASS_APPEND_TABLE_NAME = "T_ClassAppend";
        public const string T_CLASS_APPEND_VALUE_TABLE_NAME = "T_ClassAppendValue";
        public const string T_PRODUCT_TABLE_NAME = "T_Product";
        public const string T_PRODUCT_APPENDIX_TABLE_NAME = "T_ProductAppendix";

        /// <summary>The cached tables; null until the first GetCacheDataList(ALL) call creates them.</summary>
        public DataSet DsCategoryCache = null;
        public DataSet DsManufacturerCache = null;
        public DataSet DsClassCache = null;
        public DataSet DsClassAppendCache = null;
        public DataSet DsClassAppendValueCache = null;
        public DataSet DsProductCache = null;
        public DataSet DsProductAppendixCache = null;
        #endregion

        #region 文件
        /// <summary>The file names GetFileList got.</summary>
        public string[] FileList = null;
        /// <summary>The bytes of the last winner file or template downloaded.</summary>
        public byte[] winnerFileBuffer = null;
        /// <summary>The names GetDownloadWinnerFileAndType got.</summary>
        public string[] winnerFilenames = null;
        /// <summary>The server's name of the file DownloadWinnerFileAndType got.</summary>
        public string downFileName = null;
        #endregion

        /// <summary>
        /// Creates (once) and returns the data layer. authURL, centerURL and dataURL are the
        /// servers of the sign-in service, the SuperCenter (DataLayer) services and the data
        /// service; an empty one means the address from the config file or GlobalDefines.ServerUrl.
        /// </summary>
        public static DataLayer2 getInstance(bool isUseCache, string authURL, string centerURL, string dataURL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID, string softwareSubmitFromVersion)
        {
            CommonDefine.SoftwareSubmitFromVersion = softwareSubmitFromVersion;
            DataLayer2 dataLayer = getInstance(isUseCache, dataURL, SoftwareSubmitFrom, F_DogID);
            if (authURL != "")
            {
                // The same paths as getInstance: the WebService folder on this machine, the
                // virtual path elsewhere.
                if (!authURL.EndsWith("/")) authURL += "/";
                dataLayer.m_WsAuth.Url = authURL.IndexOf("127.0.0.1") > 0 || authURL.IndexOf("localhost") > 0
                    ? authURL + "WebService/AuthService.asmx"
                    : authURL + dataLayer.WS_VirtualPath + "/AuthService.asmx";
            }
            if (centerURL != "")
            {
                dataLayer.m_DataLayer = DataLayer.getInstance(centerURL, SoftwareSubmitFrom, F_DogID);
            }
            return dataLayer;
        }

        /// <summary>
        /// Signs in: first to the SuperCenter (DataLayer.Login, which also reads the member), then
        /// gets this service's ticket. An empty tenant name is a personal account.
        /// </summary>
        public DataLayerResult NewLogin(string TenantName, string LoginId, string Password)
        {
            DataLayerResult result = m_DataLayer.Login(TenantName, LoginId, Password);
            if (result != DataLayerResult.Success)
            {
                return result;
            }
            CurrentMemberDTO = m_DataLayer.CurrentMemberDTO;
            bIsIndividual = string.IsNullOrEmpty(TenantName);

            result = GetAuthorizationTicket(false);
            if (result != DataLayerResult.Success)
            {
                return result;
            }

            CurrentBaseUserDTO.LoginId = TenantName;
            CurrentBaseUserDTO.SubLoginId = LoginId;
            CurrentBaseUserDTO.SubMemberId = CurrentMemberDTO.F_Member_ID.ToString();
            CurrentBaseUserDTO.Passwords = Password;
            CurrentBaseUserDTO.NickName = CurrentMemberDTO.F_NickName;
            CurrentFactoryDTO.guid = CurrentMemberDTO.F_Tenant_ID;
            CurrentFactoryDTO.UserName = CurrentMemberDTO.F_Tenant_Name;
            CurrentFactoryDTO.LoginId = TenantName;
            return DataLayerResult.Successful;
        }

        /// <summary>Renews the ticket with the signed-in member's account.</summary>
        public DataLayerResult GetAuthorizationTicket()
        {
            return GetAuthorizationTicket(true);
        }

        /// <summary>
        /// Gets a ticket from the sign-in service for the signed-in member. The service answers a
        /// ticket, or "" or a short negative code when it refuses.
        /// </summary>
        public DataLayerResult GetAuthorizationTicket(bool IsBrowseLog)
        {
            try
            {
                m_Ticket = m_WsAuth.GetAuthorizationTicket(CurrentMemberDTO.F_Tenant_Login_ID, CurrentMemberDTO.F_Login_ID, CurrentMemberDTO.F_Password, IsBrowseLog);
            }
            catch (Exception e)
            {
                m_Ticket = null;
                return HandleException(e);
            }
            if (string.IsNullOrEmpty(m_Ticket))
            {
                return DataLayerResult.IgnoreKey;
            }
            if (m_Ticket.StartsWith("-") && m_Ticket.Length < 7)
            {
                return DataLayerResult.LoginFail;
            }
            return DataLayerResult.Success;
        }

        #region 缓存的分类与产品分类
        /// <summary>The id and last modification time of every category.</summary>
        public DataLayerResult GetCategoryLastModifyTimeListAll(ref DataSet ds)
        {
            try
            {
                byte[] buffer = m_WsData.GetCategoryLastModifyTimeListAll(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success) return result;
                    buffer = m_WsData.GetCategoryLastModifyTimeListAll(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }
                ds = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Success;
        }

        /// <summary>The id and last modification time of every product class.</summary>
        public DataLayerResult GetClassLastModifyTimeListAll(ref DataSet ds)
        {
            try
            {
                byte[] buffer = m_WsData.GetClassLastModifyTimeListAll(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success) return result;
                    buffer = m_WsData.GetClassLastModifyTimeListAll(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }
                ds = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Success;
        }

        /// <summary>Deletes the cached categories with these ids.</summary>
        private void DeleteCacheCategory(List<string> F_Category_IDList)
        {
            DeleteCacheRows(T_CATEGORY_TABLE_NAME, "F_Category_ID", F_Category_IDList);
        }

        /// <summary>Deletes the cached product classes with these ids.</summary>
        private void DeleteCacheClass(List<string> F_Class_IDList)
        {
            DeleteCacheRows(T_CLASS_TABLE_NAME, "F_Class_ID", F_Class_IDList);
        }

        private void DeleteCacheRows(string tableName, string keyColumn, List<string> ids)
        {
            if (!SQLiteHelper4Cache.IsContainTable(tableName))
            {
                return;
            }
            SQLiteHelper4Cache.UseTransaction = true;
            foreach (string id in ids)
            {
                SQLiteHelper4Cache.ExecuteNonQuery2("delete from " + tableName + " where " + keyColumn + " = @id",
                    new Dictionary<string, object> { { "@id", id } });
            }
            SQLiteHelper4Cache.UseTransaction = false;
        }
        #endregion
    }
}
