/*
 * Wraps the SOAP data service held in m_WsData for error-correction reports, file upload and
 * download, award-notice files, product and project records, factory inventory and manufacturer
 * data. Every public method follows the same pattern: call the service with m_Ticket, and if the
 * reply is the failure sentinel for that call (null, 0, false or "0"), call GetAuthorizationTicket
 * once and repeat the request. Each method turns the reply into a DataLayerResult code. Query
 * results are not returned directly; they are stored in shared fields such as dsWinnerFileList,
 * winnerFileBuffer, DsFactoryInventory and DsManufacturer, which callers read after a Succeed
 * result. Exceptions are turned into result codes by HandleException, and manufacturer reads can
 * come from the local SQLite cache when IsUseCache is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Velnera.Common;
using Velnera.Common.DataWS;
using Velnera.Common.DTO;
using Velnera.Utils;
using log4net;
using System.Net;
using Velnera.Common.DB;
using Newtonsoft.Json;
using System.Web.Services.Protocols;
namespace Velnera.Common
{
    /// <summary>
    /// 数据访问层类，作为要给通讯管道，在异常情况下可以调用其他
    /// 的通讯服务
    /// </summary>
    public partial class DataLayer2
    {
        #region 错误修正功能
        /// <summary>
        /// 增加错误修正功能
        /// </summary>
        /// <param name="dto">错误修正数据传输对象</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult InsertErrorCorrect(ErrorCorrectDTO dto)
        {
            try
            {
            
                //  数据绑定当前登录用户信息
                dto.UserCode = CurrentFactoryDTO.guid;
                dto.UserName = CurrentMemberDTO.F_NickName;
                dto.F_Member_ID = CurrentMemberDTO.F_Member_ID;

                // The service replies with a string. "0" means the ticket was rejected, "-1" means
                // a server-side failure, and any other value, including null, reaches the final
                // else branch and counts as success.
                string strResult = m_WsData.InsertErrorCorrect(m_Ticket,dto);
                if (strResult=="0")
                {
                    // This is the refresh-and-retry step used throughout the class. If getting a
                    // new ticket fails, its own result is returned unchanged. Otherwise the same
                    // request is sent again with the updated m_Ticket, and the repeated call is
                    // not retried a second time.
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    strResult = m_WsData.InsertErrorCorrect(m_Ticket, dto);
                }
                //  令牌验证失败
                if (strResult == "0")
                {
                    // This branch is reached only when the retried call still returns "0", so the
                    // ticket has failed twice in a row.
                    return DataLayerResult.TokenInvalid;
                }
                else if (strResult=="-1")
                {
                    return DataLayerResult.InnerError;
                }
                //  操作成功
                else
                {
                    return DataLayerResult.Succeed;
                }            
            }
            catch (Exception ex)
            {
                // Exceptions from the service call or from reading the current user are not passed
                // on to the caller; they come back only as a result code.
                return HandleException(ex);
            }
        }
        #endregion

        #region 统一异常处理()

        /// <summary>
        /// 统一异常处理
        /// </summary>
        /// <param name="ex">异常</param>
        /// <returns>数据访问层结果枚举</returns>
        private DataLayerResult HandleException(Exception ex)
        {
            // Every exception routed here is logged before it is classified, so callers that only
            // see the result code can still find the cause in the log.
            log.Error(null, ex);

            //  网络不可用
            if (ex is WebException)
            {
                //   用户帐户是否在代理服务器中拥有访问网络的权限
                string ieProxy = OtherUtils.GetIEProxy();
                if ( !string.IsNullOrEmpty ( ieProxy ) && ieProxy.IndexOf ( "127.0.0.1" ) < 1 )
                {
                    // The second argument is bypassOnLocal = true, so requests to local addresses
                    // skip the proxy. The credentials are those of the current Windows security
                    // context.
                    WebProxy proxy = new WebProxy ( ieProxy, true );
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                    // Both service proxies get the same WebProxy, so the next authorization and
                    // data calls go through it. The current call is not repeated here; the caller
                    // gets NetworkBeUnavailable and must try again itself.
                    m_WsAuth.Proxy = proxy;
                    m_WsData.Proxy = proxy;
                }

                // Any WebException gives this result, whether or not a proxy was set above.
                return DataLayerResult.NetworkBeUnavailable;
            }
            //  请求服务端出现错误
            else if (ex is SoapException)
                return DataLayerResult.InnerError;
            else
                return DataLayerResult.Error;
        }

        #endregion

        #region 文件相关

        #region 下载文件

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="filePath">下载的文件名（含后缀）</param>
        /// <param name="FileBuffer">文件流</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult DownloadFile(string filePath, out byte[] FileBuffer)
        {
            // An out parameter must be assigned before any return, so FileBuffer starts as an
            // empty array. If the first service call throws, the caller receives this empty array
            // together with the code from HandleException.
            FileBuffer = new byte[0];
            try
            {
                // A null reply is treated as a rejected ticket. After a failed retry, FileBuffer
                // is left null and TokenInvalid is returned, so callers must check the result code
                // before using the buffer.
                FileBuffer = m_WsData.DownloadFile(m_Ticket,filePath);
                if (FileBuffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    FileBuffer = m_WsData.DownloadFile(m_Ticket, filePath);
                    if (FileBuffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }
                
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // Success is reported only when a non-null buffer was received, whether from the first
            // call or the retry.
            return DataLayerResult.Succeed;
        }

        #endregion

        #region 上传文件
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="fs">文件流</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileName">文件名称</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult UploadFile(byte[] fs, string filePath, string fileName)
        {
            // The bool reply carries only one failure value, so a false from a rejected ticket
            // cannot be told apart from any other server-side upload failure. Both lead to a retry
            // and then TokenInvalid.
            bool upload = false;
            try
            {
                upload = m_WsData.UploadFile(m_Ticket, fs, filePath, fileName);
                if (!upload)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    upload = m_WsData.UploadFile(m_Ticket, fs, filePath, fileName);
                    if (!upload)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        #endregion

        #region 上传文件
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="bytes">文件流</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileName">文件名称</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult UploadWinnerFile(byte[] bytes, string filePath, string fileName)
        {
            // The reply is an int: 0 causes a ticket refresh and one retry, 1 means success, and
            // anything else gives InnerError. A 0 after the retry also ends in InnerError, not
            // TokenInvalid.
            int upload = 0;
            try
            {
                // The byte array is sent whole in one SOAP call, and it is sent again on the
                // retry.
                upload = m_WsData.UploadWinnerFile(m_Ticket, bytes, filePath, fileName);
                if (upload==0)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    upload = m_WsData.UploadWinnerFile(m_Ticket, bytes, filePath, fileName);
                }
                if (upload == 1)
                {
                    return DataLayerResult.Succeed;
                }
                else
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        #endregion

        #region 上传文件和类别
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="bytes">文件流</param>
        /// <param name="fileName">文件名称</param>
        /// <param name="type">类别</param>
        /// <param name="IsDelete">是否删除</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult UploadWinnerFileAndType(byte[] bytes, string fileName,string type,bool IsDelete)
        {
            int upload = 0;
            try
            {
                // Same reply codes as UploadWinnerFile (0 retry, 1 success, other InnerError). The
                // type and IsDelete values are passed to the service unchanged, and the service
                // decides what they do.
                upload = m_WsData.UploadWinnerFileAndType(m_Ticket, bytes, fileName, type, IsDelete);
                if (upload == 0)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    upload = m_WsData.UploadWinnerFileAndType(m_Ticket, bytes, fileName, type, IsDelete);
                }
                if (upload == 1)
                {
                    return DataLayerResult.Succeed;
                }
                else
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        #endregion

        #region 更新中标项目MD5
        /// <summary>
        /// 更新中标项目MD5
        /// </summary>
        /// <param name="ds">中标项目数据集</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult UpdateMd5WinnerProjects(DataSet ds)
        {
            int upload = 0;
            try
            {
                // The whole DataSet is sent as the request body. The reply codes match the upload
                // methods: 0 retry, 1 Succeed, anything else InnerError.
                upload = m_WsData.UpdateMd5WinnerProjects(m_Ticket, ds);
                if (upload == 0)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    upload = m_WsData.UpdateMd5WinnerProjects(m_Ticket, ds);
                }
                if (upload == 1)
                {
                    return DataLayerResult.Succeed;
                }
                else
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        #endregion

        #region 获取中标通知文件LIST
        /// <summary>
        /// 获取中标通知文件LIST
        /// </summary>
        /// <returns>方法执行结果</returns>
        public DataLayerResult GetWinnerFileList(QueryWinnerFileDTO dto)
        {
            try
            {
                // The reply is a compressed DataSet; null means the ticket was rejected.
                byte[] buffer = m_WsData.GetWinnerFileList2(m_Ticket,dto);

                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    buffer = m_WsData.GetWinnerFileList2(m_Ticket, dto);
                }

                //  令牌验证失败
                if (buffer == null)
                {
                    return DataLayerResult.TokenInvalid;
                }
                // The decompressed DataSet replaces dsWinnerFileList. Callers read the list from
                // that field, not from a return value. The field is left unchanged when
                // TokenInvalid or an exception result is returned.
                dsWinnerFileList = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
               
        #endregion

        #region 下载中标通知文件

        /// <summary>
        /// 下载中标通知文件
        /// </summary>
        /// <param name="fileName">下载中标通知文件名称</param>
        /// <param name="isTemplate">是否模板</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult DownloadWinnerFile(string fileName, bool isTemplate)
        {
            try
            {
                // The isTemplate flag is passed to the service, which chooses between the notice
                // file and its template. Both cases share winnerFileBuffer as their destination.
                byte[] buffer = m_WsData.DownloadWinnerFileOrTemplate(m_Ticket, fileName, isTemplate);

                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    buffer = m_WsData.DownloadWinnerFileOrTemplate(m_Ticket, fileName, isTemplate);
                }
                //  令牌验证失败
                if (buffer == null)
                {
                    return DataLayerResult.TokenInvalid;
                }
                // The raw bytes are stored without decompression, so winnerFileBuffer holds the
                // file content as the service sent it.
                winnerFileBuffer = buffer;   
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        #endregion

        #region 下载中标通知文件
       
        
        /// <summary>
        /// 下载中标通知文件
        /// </summary>
        /// <param name="fileName">下载中标通知文件名称</param>
        /// <param name="type">类别</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult DownloadWinnerFileAndType(string fileName, string type)
        {
            try
            {
                // The service also returns the file name through the out parameter, written
                // straight into the downFileName field. Both the first call and the retry
                // overwrite it, even when the buffer comes back null.
                byte[] buffer = m_WsData.DownloadWinnerFileAndType(m_Ticket, fileName, type,out downFileName);

                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    buffer = m_WsData.DownloadWinnerFileAndType(m_Ticket, fileName, type, out downFileName);
                }
                //  令牌验证失败
                if (buffer == null)
                {
                    return DataLayerResult.TokenInvalid;
                }
                // This shares winnerFileBuffer with DownloadWinnerFile and
                // DownloadImportMyProductFile, so a later download through any of them replaces
                // this content.
                winnerFileBuffer = buffer;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        #endregion

        #region 获取中标通知文件和类别下载地址
        /// <summary>
        /// 获取中标通知文件下载地址
        /// </summary>
        /// <param name="fileName">下载中标通知文件名称</param>
        /// <param name="type">类别</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult GetDownloadWinnerFileAndType(string fileName, string type)
        {
            try
            {
                // Only the ticket and type are sent to the service. The reply is an object array,
                // and null means the ticket was rejected.
                object[] buffer = m_WsData.GetWinnerFileAndType(m_Ticket, type);

                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    buffer = m_WsData.GetWinnerFileAndType(m_Ticket, type);
                }
                //  令牌验证失败
                if (buffer == null)
                {
                    return DataLayerResult.TokenInvalid;
                }
                // Each element is cast to string. An element of any other type throws
                // InvalidCastException, which the catch turns into DataLayerResult.Error. Null
                // elements stay null.
                winnerFilenames = Array.ConvertAll(buffer, name => (string)name);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        #endregion

        #region 下载导入组件模板
        /// <summary>
        /// 下载导入组件模板
        /// </summary>
        /// <returns>方法执行结果</returns>
        public DataLayerResult DownloadImportMyProductFile()
        {
            try
            {
                // The template bytes are written to winnerFileBuffer, the same field used by the
                // award-notice downloads.
                byte[] buffer = m_WsData.DownloadImportMyProductFile(m_Ticket);

                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    buffer = m_WsData.DownloadImportMyProductFile(m_Ticket);
                }
                //  令牌验证失败
                if (buffer == null)
                {
                    return DataLayerResult.TokenInvalid;
                }
                winnerFileBuffer = buffer;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        #endregion

        /// <summary>
        /// 获取投标产品分页集合
        /// </summary>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <param name="orderName"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public DataLayerResult GetPageProducts(QueryWinnerFileDTO dto, int intPageSize, int intPage, string orderName, bool orderType)
        {
            try
            {
                byte[] buffer;
                // The member ID is sent to the service as a string, so CurrentMemberDTO must be
                // set before paging.
                string F_Member_ID = CurrentMemberDTO.F_Member_ID.ToString();
                // Whether F_Role is 1 or not, GetPageFactoryProducts is called with the same
                // arguments.
                if (CurrentMemberDTO.F_Role == 1)
                {
                    buffer = m_WsData.GetPageFactoryProducts(m_Ticket, dto , F_Member_ID, intPageSize, intPage, orderName, orderType);
                }
                else
                {
                    buffer = m_WsData.GetPageFactoryProducts(m_Ticket, dto, F_Member_ID, intPageSize, intPage, orderName, orderType);
                }
                if (buffer == null)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    if (CurrentMemberDTO.F_Role == 1)
                    {
                        buffer = m_WsData.GetPageFactoryProducts(m_Ticket, dto, F_Member_ID, intPageSize, intPage, orderName, orderType);
                    }
                    else
                    {
                        buffer = m_WsData.GetPageFactoryProducts(m_Ticket, dto, F_Member_ID, intPageSize, intPage, orderName, orderType);
                    }
                }
                if (buffer == null)
                {
                    // The total count is reset to 0 only on this path. On an exception,
                    // IntFactoryProductCount keeps its previous value.
                    IntFactoryProductCount = 0;
                    return DataLayerResult.TokenInvalid;
                }
                // The reply must hold at least two tables. Table 0 holds the page rows, and the
                // first cell of table 1 holds the total count as text.
                dsWinnerFileList = ZipUtils.UnZipbuffer(buffer);
                // For example, if table 1 row 0 column 0 holds "57", IntFactoryProductCount
                // becomes 57. A missing table or row, or text that is not an integer, throws here,
                // and the catch maps it to Error, while dsWinnerFileList already holds the new
                // data.
                IntFactoryProductCount = int.Parse(dsWinnerFileList.Tables[1].Rows[0][0].ToString());
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 更新项目编号
        /// </summary>
        /// <param name="F_Project_ID"></param>
        /// <returns></returns>
        public DataLayerResult UpdateProjectInfo(string F_Project_ID)
        {
            try
            {
                // 0 means the ticket was rejected. Any non-zero reply after the first call or the
                // retry counts as success, with no other value checked.
                int UpdateProject = m_WsData.UpdateProjectInfo(m_Ticket, F_Project_ID);
                if ( UpdateProject == 0 )
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if ( resultTemp != DataLayerResult.Succeed ) return resultTemp;
                    UpdateProject = m_WsData.UpdateProjectInfo(m_Ticket, F_Project_ID);
                    if ( UpdateProject == 0 )
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 判断报价文件是否已经存在
        /// </summary>
        /// <param name="F_Name"></param>
        /// <param name="F_Factory_Bidder"></param>
        /// <param name="F_QuotationNumber"></param>
        /// <returns></returns>
        public DataLayerResult ExistProjectInfo(string F_Name, string F_Factory_Bidder, string F_QuotationNumber)
        {
            try
            {
                // Any non-zero reply gives Succeed and a second 0 gives TokenInvalid. The result
                // code therefore cannot say whether the record exists; it only says that the call
                // got through.
                int UpdateProject = m_WsData.ExistProjectInfo(m_Ticket, F_Name, F_Factory_Bidder, F_QuotationNumber);
                if ( UpdateProject == 0 )
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if ( resultTemp != DataLayerResult.Succeed ) return resultTemp;
                    UpdateProject = m_WsData.ExistProjectInfo(m_Ticket, F_Name, F_Factory_Bidder, F_QuotationNumber);
                    if ( UpdateProject == 0 )
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }
        
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="F_Project_IDs"></param>
        /// <returns></returns>
        public DataLayerResult DeleteProjects(string [] F_Project_IDs)
        {
            try
            {
              // A reply of 0 causes the usual single retry. After that, 1 is the only success
              // value, and any other non-zero reply gives DataLayerResult.Error.
              int DeleteFile = m_WsData.DeleteProjects(m_Ticket, F_Project_IDs);
              if (DeleteFile == 0)
              {
                  DataLayerResult resultTemp = GetAuthorizationTicket();
                  if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                  DeleteFile = m_WsData.DeleteProjects(m_Ticket, F_Project_IDs);
                  if (DeleteFile == 0)
                  {
                      return DataLayerResult.TokenInvalid;
                  }
              }
              if (DeleteFile != 1)
              {
                  return DataLayerResult.Error;
              }

            }
            catch (Exception ex)
            {
                // The exception is logged here, then HandleException logs it again before mapping
                // it.
                log.Error(ex);
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName">要删除的文件名称</param>
        /// <returns>方法执行结果</returns>
        public DataLayerResult DeleteWinnerFile(string fileName)
        {
            // The reply codes match the upload methods: 0 causes one retry, 1 means deleted, and
            // anything else, including a second 0, gives InnerError.
            int delete = 0;
            try
            {
                delete = m_WsData.DeleteWinnerFile(m_Ticket, fileName);
                if (delete == 0)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    delete = m_WsData.DeleteWinnerFile(m_Ticket, fileName);
                }
                if (delete == 1)
                {
                    return DataLayerResult.Succeed;
                }
                else
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        #endregion
        #region 工厂存货管理
        /// <summary>
        /// 获取工厂存货列表
        /// </summary>
        /// <param name="dto">工厂存货查询传输对象</param>
        /// <param name="intPageSize">页大小</param>
        /// <param name="intPage">当前页</param>
        /// <returns></returns>
        public DataLayerResult GetFactoryInventoryList(QueryFactoryInventoryDTO dto, int intPageSize, int intPage)
        {
            DataSet dsResult;
            try
            {
                // Two service calls make up one page: the compressed rows and then a separate
                // count request. The count call is made only after a non-null page is received.
                byte[] buffer = m_WsData.GetFactoryInventoryListByPage(m_Ticket, dto, intPageSize, intPage);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    buffer = m_WsData.GetFactoryInventoryListByPage(m_Ticket, dto, intPageSize, intPage);
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                    // The count reply is not checked for a rejected ticket. Whatever integer the
                    // service returns is stored in IntFactoryCount before the rows are
                    // decompressed.
                    IntFactoryCount = m_WsData.GetFactoryInventoryListCount(m_Ticket, dto);
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    IntFactoryCount = m_WsData.GetFactoryInventoryListCount(m_Ticket, dto);
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // Clear and Merge refill the existing DsFactoryInventory instead of replacing it, so
            // references to that DataSet held elsewhere see the new rows. This code is reached
            // only on success, because every failure path returns from inside the try.
            DsFactoryInventory.Clear();
            DsFactoryInventory.Merge(dsResult);
            return DataLayerResult.Succeed;
        }
        /// <summary>
        /// 根据工厂存货编号删除工厂存货
        /// </summary>
        /// <param name="inventoryId">工厂存货编号</param>
        /// <returns></returns>
        public DataLayerResult DeleteFactoryInventory(int inventoryId)
        {
            try
            {
                // The reply codes are 0 for ticket failure (one retry), 1 for success, and
                // anything else for InnerError.
                int delete = m_WsData.DeleteFactoryInventory(m_Ticket, inventoryId);

                if (delete == 0)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    delete = m_WsData.DeleteFactoryInventory(m_Ticket, inventoryId);
                }
                if (delete == 1)
                {
                    return DataLayerResult.Succeed;
                }
                else
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// 增加指定工厂存货记录
        /// </summary>
        /// <param name="dto">工厂存货传输对象</param>
        /// <returns></returns>
        public DataLayerResult InsertFactoryInventory(FactoryInventoryDTO dto)
        {
            try
            {
                // The codes here differ from the other insert methods: -1 means success, -2 means
                // the operation failed, 0 causes a retry, and any other value is kept.
                int strResult = m_WsData.InsertFactoryInventory(m_Ticket, dto);

                if (strResult == 0)
                {
                    DataLayerResult resultTemp = GetAuthorizationTicket();
                    if (resultTemp != DataLayerResult.Succeed) return resultTemp;
                    strResult = m_WsData.InsertFactoryInventory(m_Ticket, dto);
                }
                switch (strResult)
                {
                    case -1:
                        return DataLayerResult.Succeed;
                    case -2:
                        return DataLayerResult.InnerError;//操作失败
                    default:
                        // For example, a reply of 12 sets IntInventoryNumber to 12 and returns
                        // Failed. A 0 that survives the retry also lands here, so
                        // IntInventoryNumber becomes 0.
                        IntInventoryNumber = strResult;
                        return DataLayerResult.Failed;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        /// <summary>
        /// 修改指定工厂存货记录
        /// </summary>
        /// <param name="dto">工厂存货传输对象</param>
        /// <returns></returns>
        public DataLayerResult UpdateFactoryInventory(FactoryInventoryDTO dto)
        {
            try
            {
                // After the optional retry, the only reply with its own result is -1, which gives
                // InnerError. Every other value, including 0, falls through to Failed, so this
                // method never returns Succeed.
                int strResult = m_WsData.UpdateFactoryInventory(m_Ticket, dto);

                if (strResult == 0)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    strResult = m_WsData.UpdateFactoryInventory(m_Ticket, dto);
                }
                switch (strResult)
                {
                    case -1:
                        return DataLayerResult.InnerError;//操作失败
                }
                return DataLayerResult.Failed;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        /// <summary>
        /// 工厂存货列表查询
        /// </summary>
        /// <param name="FactoryInventoryArr">存货产品数组</param>
        /// <returns></returns>
        public DataLayerResult GetFactoryInventoryByProductId(string[] FactoryInventoryArr)
        {
            DataSet dsResult;
            try
            {
                // The current factory's guid is sent as a string, so CurrentFactoryDTO must be
                // set. The reply is a compressed DataSet, and null means the ticket was rejected.
                byte[] buffer = m_WsData.GetFactoryInventoryByProductId(m_Ticket, FactoryInventoryArr, CurrentFactoryDTO.guid.ToString());

                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    buffer = m_WsData.GetFactoryInventoryByProductId(m_Ticket, FactoryInventoryArr, CurrentFactoryDTO.guid.ToString());
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The existing DataSet is cleared and refilled with the new rows, the same pattern
            // used for DsFactoryInventory. It is reached only when decompression succeeded.
            DsCurFactoryInventoryByProductId.Clear();
            DsCurFactoryInventoryByProductId.Merge(dsResult);
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 存货工厂列表
        /// </summary>
        /// <param name="FactoryInventoryArr">存货产品数组</param>
        /// <returns></returns>
        public DataLayerResult UpdateFactoryInventoryByProductId(List<string> FactoryInventoryArr)
        {
            try
            {
                // The list is copied to a new array for each call, because the service takes a
                // string array. A null list throws here and gives Error.
                int strResult = m_WsData.UpdateFactoryInventoryByProductId(m_Ticket, FactoryInventoryArr.ToArray());

                if (strResult == 0)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    strResult = m_WsData.UpdateFactoryInventoryByProductId(m_Ticket, FactoryInventoryArr.ToArray());
                }

                // 1 maps to Succeed and -1 to InnerError. Any other reply, including a 0 left
                // after the retry, gives Failed.
                switch (strResult)
                {
                    case -1:
                        return DataLayerResult.InnerError;//操作失败
                    case 1:
                        return DataLayerResult.Succeed;//操作成功
                    default:
                        return DataLayerResult.Failed;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }
        #endregion

        #region 厂商信息相关业务

        /// <summary>
        /// 参数服务，获取厂家列表最后一次的更新时间
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetManufacturerLastModifyTimeListAll (ref DataSet ds)
        {
            try
            {
                // The result goes back through the ref parameter instead of a field. ds is
                // assigned only on success, so on failure the caller's DataSet stays as it was.
                byte[] buffer = m_WsData.GetManufacturerLastModifyTimeListAll(m_Ticket);

                if ( buffer == null )
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if ( result != DataLayerResult.Succeed ) return result;
                    buffer = m_WsData.GetManufacturerLastModifyTimeListAll(m_Ticket);
                    if ( buffer == null )
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch ( Exception ex )
            {
                return HandleException ( ex );
            }

            return DataLayerResult.Succeed;
        }


        /// <summary>
        /// 获取厂家信息列表
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetManufacturerList()
        {
            // When the local cache is enabled, no service call is made and the result is always
            // Succeed. Copy duplicates both structure and rows, so later edits to DsManufacturer
            // do not change DsManufacturerCache.
            if ( IsUseCache )
            {
                DsManufacturer = this.DsManufacturerCache.Copy ( );
            }
            //  未本地开启缓存，则通过webserive请求获取
            else
            {
                DataSet dsResult;
                try
                {
                    byte[] buffer = m_WsData.GetManufacturerList(m_Ticket);

                    if (buffer == null)
                    {
                        DataLayerResult result = GetAuthorizationTicket();
                        if (result != DataLayerResult.Succeed) return result;
                        buffer = m_WsData.GetManufacturerList(m_Ticket);
                        if (buffer == null)
                        {
                            return DataLayerResult.TokenInvalid;
                        }
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                    else
                    {
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                catch (Exception ex)
                {
                    return HandleException(ex);
                }
                // Two separate copies are stored, so changing one of DsManufacturer and
                // DsManufacturerList does not change the other.
                DsManufacturer = dsResult.Copy ();
                DsManufacturerList = dsResult.Copy();
            }
            return DataLayerResult.Succeed;
        }
        /// <summary>
        /// 获取厂家列表根据类型Id
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetManufacturerListByCategory(string categoryId)
        {
           
            if (IsUseCache)
            {
                // The cached query joins manufacturers to T_Class on F_Manufacturer_ID and keeps
                // those with the given category. DISTINCT removes manufacturers that appear under
                // several classes of that category. For example, categoryId "A'1" becomes the
                // literal 'A''1'. Results are sorted by initials and then by pinyin name.
                string sql =
                    "select distinct m.F_Manufacturer_ID,m.F_Name,m.F_Name_PinYin,m.F_Initials from " +
                    "T_Manufacturer m,T_Class c where m.F_Manufacturer_ID=c.F_Manufacturer_ID and c.F_Category_ID= "
                    + "'"
                    + EscapeSqlValue(categoryId)
                    + "'"
                    + " order by m.F_Initials,m.F_Name_PinYin";
                // This path has no try/catch, so an exception from the SQLite query reaches the
                // caller instead of being turned into a result code.
                DsManufacturer = SQLiteHelper4Cache.ExecuteQuery(sql);
            }
            else
            {
                DataSet dsResult;
                try
                {

                    // On the service path the category ID is sent as given. Escaping applies only
                    // to the SQL text built for the cache.
                    byte[] buffer = m_WsData.GetManufacturerListByCategoryId(m_Ticket, categoryId);
                    if (buffer == null)
                    {
                        DataLayerResult result = GetAuthorizationTicket();
                        if (result != DataLayerResult.Succeed) return result;
                        buffer = m_WsData.GetManufacturerListByCategoryId(m_Ticket, categoryId);
                        if (buffer == null)
                        {
                            return DataLayerResult.TokenInvalid;
                        }
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                    else
                    {
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                catch (Exception ex)
                {
                    return HandleException(ex);
                }
                DsManufacturer = dsResult.Copy();
            }
            
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 厂家列表（带条件，带分页）
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <returns></returns>
        public DataLayerResult GetManufacturerList(QueryManufacturerDTO dto, int intPageSize, int intPage)
        {
            DataSet dsResult;
            try
            {
                // This follows the same two-call pattern as GetFactoryInventoryList. The count
                // from GetManufacturerListCount goes into IntManufacturerCount and is not checked
                // for ticket failure.
                byte[] buffer = m_WsData.GetManufacturerListByPage(m_Ticket, dto, intPageSize, intPage);
                
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    buffer = m_WsData.GetManufacturerListByPage(m_Ticket, dto, intPageSize, intPage);
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                    IntManufacturerCount= m_WsData.GetManufacturerListCount(m_Ticket, dto);
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    IntManufacturerCount= m_WsData.GetManufacturerListCount(m_Ticket, dto);
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The existing DsManufacturer4Page object is kept and refilled. Bindings to it
            // therefore stay valid across pages.
            DsManufacturer4Page.Clear();
            DsManufacturer4Page.Merge(dsResult);
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 查询厂家详细信息
        /// </summary>
        /// <param name="F_Manufacturer_ID"></param>
        /// <returns></returns>
        public DataLayerResult GetManufacturerInfo(string F_Manufacturer_ID)
        {
            if (IsUseCache)
            {
                // Clone copies only the schema of the cache, with no rows. The rows that match are
                // then added one at a time, so DsManufacturerOne holds only those rows and is
                // separate from the cache.
                DsManufacturerOne = this.DsManufacturerCache.Clone();
                // The filter is a DataTable.Select expression on table 0 of the cache, comparing
                // F_Manufacturer_ID with the value in quotes. An ID that matches nothing leaves
                // DsManufacturerOne with empty tables and still returns Succeed.
                DataRow [] resultRows = this.DsManufacturerCache.Tables[0].Select("F_Manufacturer_ID ='" + F_Manufacturer_ID + "'");
                foreach (DataRow dataRow in resultRows)
                {
                    // ItemArray copies the values, so the new row belongs to DsManufacturerOne,
                    // not to the cache table.
                    DsManufacturerOne.Tables[0].Rows.Add(dataRow.ItemArray);
                }
            }
            else
            {
                DataSet dsResult;
                try
                {
                    byte[] buffer = m_WsData.GetManufacturerInfo(m_Ticket, F_Manufacturer_ID);                    
                    if (buffer == null)
                    {
                        DataLayerResult result = GetAuthorizationTicket();
                        if (result != DataLayerResult.Succeed) return result;
                        buffer = m_WsData.GetManufacturerInfo(m_Ticket, F_Manufacturer_ID);
                        if (buffer == null)
                        {
                            return DataLayerResult.TokenInvalid;
                        }
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                    else
                    {
                        dsResult = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                catch (Exception ex)
                {
                    return HandleException(ex);
                }
                DsManufacturerOne = dsResult.Copy ();
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 新增厂商信息
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public DataLayerResult InsertManufacturer(ManufacturerDTO dto)
        {
            try
            {
                // The insert reply uses 0 for ticket failure and -1 for a rejected insert. A 0
                // after the retry gives InnerError, -1 gives Failed, and any other value counts as
                // success.
                int strResult = m_WsData.InsertManufacturer(m_Ticket, dto);

                if (strResult == 0)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    strResult = m_WsData.InsertManufacturer(m_Ticket, dto);
                }

                if (strResult == 0)
                {
                    return DataLayerResult.InnerError;
                }
                if (strResult==-1)
                {
                    return DataLayerResult.Failed;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 更新厂家信息
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public DataLayerResult UpdateManufacturer(ManufacturerDTO dto)
        {
            try
            {
                // The reply codes match InsertManufacturer: 0 twice gives InnerError, -1 gives
                // Failed, and any other value falls through to Succeed.
                int strResult = m_WsData.UpdateManufacturer(m_Ticket, dto);

                if (strResult == 0)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    strResult = m_WsData.UpdateManufacturer(m_Ticket, dto);
                }

                if (strResult == 0)
                {
                    return DataLayerResult.InnerError;
                }
                if (strResult == -1)
                {
                    return DataLayerResult.Failed;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }

        /// <summary>
        /// 删除厂商信息
        /// </summary>
        /// <param name="manufacturerId"></param>
        /// <returns></returns>
        public DataLayerResult DeleteManufacturer(string manufacturerId)
        {
            try
            {
                // A false reply always causes one ticket refresh and retry, because the bool
                // cannot separate a rejected ticket from a failed delete. A second false gives
                // InnerError.
                bool strResult = m_WsData.DeleteManufacturer(m_Ticket, manufacturerId);

                if (!strResult)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    strResult = m_WsData.DeleteManufacturer(m_Ticket, manufacturerId);
                }

                if (!strResult)
                {
                    return DataLayerResult.InnerError;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.Succeed;
        }


        /// <summary>
        /// 按厂商或产品类型查询厂商
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        public DataLayerResult GetManufacturerByQuery(string queryString)
        {
            DataSet dsResult;
            try
            {
                // The query text is sent as given, and the service decides whether it matches
                // manufacturer names or product types. The decompressed rows go into
                // DsClassOrManufacturerQuery.
                byte[] buffer = m_WsData.GetManufacturerListByQuery(m_Ticket, queryString);

                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Succeed) return result;
                    buffer = m_WsData.GetManufacturerListByQuery(m_Ticket, queryString);
                    if (buffer == null)
                    {
                        return DataLayerResult.TokenInvalid;
                    }
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    dsResult = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The shared DataSet is cleared and refilled only after the call and decompression
            // succeed. A failed query therefore leaves the previous results in place.
            DsClassOrManufacturerQuery.Clear();
            DsClassOrManufacturerQuery.Merge(dsResult);
            return DataLayerResult.Succeed;
        }
              
        /// <summary>
        /// 删除本地厂商
        /// </summary>
        /// <param name="F_Manufacturer_IDList"></param>
        private void DeleteCacheManufacturer(List<string> F_Manufacturer_IDList)
        {
           // If the cache table does not exist yet, there is nothing to delete, so the method
           // returns without changing UseTransaction.
           if (!SQLiteHelper4Cache.IsContainTable(T_MANUFACTURER_TABLE_NAME))
           {
               return;
           }

            // UseTransaction is set to true for the whole loop and set back to false afterwards.
            // Each delete is one separate statement, and each ID is escaped before it goes into
            // the SQL text.
            SQLiteHelper4Cache.UseTransaction = true;
            string deleteSql;
            foreach (string F_Manufacturer_ID in F_Manufacturer_IDList)
            {
                // For example, ID "M'7" gives "delete from <table> where F_Manufacturer_ID =
                // 'M''7';". An empty list runs no statement but still toggles UseTransaction.
                deleteSql = String.Format("delete from {0} where F_Manufacturer_ID = '{1}';",
                    T_MANUFACTURER_TABLE_NAME, EscapeSqlValue(F_Manufacturer_ID));
                SQLiteHelper4Cache.ExecuteNonQuery2(deleteSql, null);
            }
            SQLiteHelper4Cache.UseTransaction = false;
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Each single quote becomes two quotes, so a value such as "O'Neil" becomes "O''Neil"
            // inside an SQL literal. Null is returned as null, and String.Format or string
            // concatenation then inserts it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
