/*
 * Client-side data access for manufacturer documents, project template trees and their bills of
 * materials, praise records and factories, each method wrapping one remote call on m_WsData that
 * carries the session value m_Ticket. Most methods share one retry shape: call once, and if the
 * reply carries that call's failure marker (a null buffer, 0, -1, false, "0" or an empty string),
 * call GetAuthorizationTicket and, only if it succeeds, repeat the call once. Dataset replies
 * arrive compressed and are expanded with ZipUtils.UnZipbuffer, then either returned through an
 * out parameter or written into a shared cache such as DsProjectTemplateTreeList or
 * DsFactory4Page. The praise queries can use a socket client instead of the web service, and a
 * shared flag, _useSocketAsync, switches them back to the web service for good once a socket call
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Velnera.Common;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        #region GetManufacturerFile
        /// <summary>
        /// 企业管理=>专业文件获取
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetManufacturerFile(string F_Manufacturer_ID, string F_DocType, bool includeClass, bool includeProduct, out DataSet ds)
        {
            // ds is cleared first, so every failure path (ticket refresh failed, second null
            // reply, exception) hands back null rather than an older dataset.
            ds = null;
            try
            {
                // A null buffer is the only sign of failure checked here; it is treated as a
                // possibly stale ticket, not as an empty result.
                byte[] zipBuffer = m_WsData.GetManufacturerFile(m_Ticket, F_Manufacturer_ID, F_DocType, includeClass, includeProduct);
                if (zipBuffer == null)
                {
                    // Only one refresh and one retry are made; a second null reply ends the call
                    // with Failed instead of looping.
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // The retry reads m_Ticket again, so it sends whatever ticket value
                        // GetAuthorizationTicket left in that field.
                        zipBuffer = m_WsData.GetManufacturerFile(m_Ticket, F_Manufacturer_ID, F_DocType, includeClass, includeProduct);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        // UnZipbuffer runs inside the try, so a buffer that cannot be expanded
                        // goes to HandleException and ds stays null.
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the remote call, the ticket refresh or the expansion all end
                // here; the caller gets HandleException's result instead of a thrown exception.
                return HandleException(ex);
            }

            // Reached only after ds was filled by one of the two expansion branches.
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region SetManufacturerFile
        /// <summary>
        /// 企业管理=>专业文件管理
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult SetManufacturerFile(string F_Manufacturer_ID, string F_Class_ID, string F_Product_ID, string F_DocType, string[] F_FilePaths, out DataSet ds)
        {
            ds = null;
            try
            {
                // The file paths go to the server as a plain string array; the reply is a
                // compressed dataset handled the same way as in GetManufacturerFile.
                byte[] zipBuffer = m_WsData.SetManufacturerFile(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Product_ID, F_DocType, F_FilePaths);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // Same single refresh-and-retry as the other methods, with the same
                        // arguments sent again unchanged.
                        zipBuffer = m_WsData.SetManufacturerFile(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Product_ID, F_DocType, F_FilePaths);
                        if (zipBuffer == null)
                        {   
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// Same flow as SetManufacturerFile, but it passes an array of product IDs through to
        /// SetManufacturerFile2 in place of a single product ID.
        /// </summary>
        public Velnera.Utils.DataLayerResult SetManufacturerFile2(string F_Manufacturer_ID, string F_Class_ID, string[] F_Product_IDList, string F_DocType, string[] F_FilePaths, out DataSet ds)
        {
            ds = null;
            try
            {
                byte[] zipBuffer = m_WsData.SetManufacturerFile2(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Product_IDList, F_DocType, F_FilePaths);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // A second null reply ends the call with Failed and ds left null.
                        zipBuffer = m_WsData.SetManufacturerFile2(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Product_IDList, F_DocType, F_FilePaths);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion
        #region DeleteManufacturerFile
        /// <summary>
        /// 企业管理=>专业文件管理
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult DeleteManufacturerFile(DataSet ds, out int result)
        {
            // result starts at 0, so an exception thrown before the server answers leaves the
            // caller with 0 alongside HandleException's result.
            result = 0;
            try
            {
                // The dataset is compressed once here and the same buffer is reused by the retry,
                // so it is not compressed again.
                byte[] zipBuffer = Velnera.Utils.ZipUtils.Zipbuffer(ds);
                result = m_WsData.DeleteManufacturerFile(m_Ticket, zipBuffer);
                // A count of 0 is taken both as a possibly stale ticket and, if it is still 0
                // after the retry, as nothing deleted.
                if (result == 0)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.DeleteManufacturerFile(m_Ticket, zipBuffer);
                    }
                    else return ticketResult;
                }

                // Checked after the retry as well as for the first call: 0 maps to NoChange, any
                // other count to Success, and the raw count stays in the out parameter.
                if (result == 0)
                {
                    return Velnera.Utils.DataLayerResult.NoChange;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region DeleteManufacturerFiles
        /// <summary>
        /// 企业管理=>删除专业文件
        /// </summary>
        /// <param name="F_Product_IDList"></param>
        /// <param name="F_DocType"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult DeleteManufacturerFiles(List<string> F_Product_IDList, string F_DocType)
        {
            // The IDs are joined into one quoted, comma-separated string before the call; an empty
            // list gives an empty string that is still sent.
            string strVal = "";
            foreach (string F_Product_ID in F_Product_IDList)
            {
                // A null ID becomes an empty quoted entry, and each single quote is doubled; for
                // example ["A1", "O'B"] becomes 'A1','O''B', with one trailing comma at this
                // point.
                strVal += "'" + (F_Product_ID ?? "").Replace("'", "''") + "',";
            }

            // Only the final trailing comma is removed, so the example ends as 'A1','O''B'.
            strVal = strVal.TrimEnd(',');

            int result;
            try
            {
                // The same joined string is reused for the retry; a count of 0 triggers a ticket
                // refresh.
                result = m_WsData.DeleteManufacturerFiles(m_Ticket, strVal, F_DocType);
                if (result == 0)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.DeleteManufacturerFiles(m_Ticket, strVal, F_DocType);
                    }
                    else return ticketResult;
                }

                // 0 after both attempts maps to NoChange; any other count to Success.
                if (result == 0)
                {
                    return Velnera.Utils.DataLayerResult.NoChange;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region ProjectTemplateTree

        /// <summary>
        /// 获取期间或供应商全部模板树
        /// </summary>
        /// <param name="_IsPublic">期间或供应商</param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetProjectTemplateTreeList(bool _IsPublic)
        {
            // ds is used only after the try succeeds, so failures return before the cache below is
            // touched and it keeps its previous rows.
            DataSet ds;
            try
            {
                byte[] zipBuffer = null;
                // true asks for the tree with a null factory ID; false passes the current
                // factory's guid from CurrentFactoryDTO. Both branches use the same
                // refresh-and-retry logic.
                if (_IsPublic)
                {
                    //获取期间全部模板树
                    zipBuffer = m_WsData.GetProjectTemplateTreeListByFactoryId(m_Ticket, null);
                    if (zipBuffer == null)
                    {
                        Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                        if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                        {
                            zipBuffer = m_WsData.GetProjectTemplateTreeListByFactoryId(m_Ticket, null);
                            if (zipBuffer == null)
                            {
                                return Velnera.Utils.DataLayerResult.Failed;
                            }
                            ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);

                        }
                        else return ticketResult;
                    }
                    else
                    {
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                }
                else
                {
                    //获取供应商全部模板树
                    zipBuffer = m_WsData.GetProjectTemplateTreeListByFactoryId(m_Ticket, CurrentFactoryDTO.guid.ToString());
                    if (zipBuffer == null)
                    {
                        Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                        if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                        {
                            zipBuffer = m_WsData.GetProjectTemplateTreeListByFactoryId(m_Ticket, CurrentFactoryDTO.guid.ToString());
                            if (zipBuffer == null)
                            {
                                return Velnera.Utils.DataLayerResult.Failed;
                            }
                            ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);

                        }
                        else return ticketResult;
                    }
                    else
                    {
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the cached tree is left as it was.
                return HandleException(ex);
            }
            //编辑缓存数据集
            DsProjectTemplateTreeList.Clear();
            // Clear removes the rows of every table but keeps the tables themselves, and Merge
            // then brings in the new rows, so the cache object stays the same instance for anyone
            // who holds it.
            DsProjectTemplateTreeList.Merge(ds);
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 获取我的方案中该名称的根分类（文件夹）ID，没有时返回""
        /// </summary>
        /// <param name="folderName">分类名称</param>
        /// <returns></returns>
        public string GetTempfoderId(string folderName)
        {
            // Each lookup first reloads the factory's tree from the server into
            // DsProjectTemplateTreeList; a failed load or an empty cache yields "".
            if (GetProjectTemplateTreeList(false) != Velnera.Utils.DataLayerResult.Success || DsProjectTemplateTreeList.Tables.Count == 0)
            {
                return "";
            }
            // Only the first table is searched, and the first matching row wins if several share
            // the name.
            foreach (DataRow dr in DsProjectTemplateTreeList.Tables[0].Rows)
            {
                // A root folder is a row with an empty F_ParentID (a DBNull value also gives ""
                // through ToString), an F_Style of "100" and an exactly equal name; the comparison
                // is case-sensitive.
                if (dr["F_Name"].ToString() == folderName && dr["F_Style"].ToString() == "100" && dr["F_ParentID"].ToString() == "")
                {
                    return dr["F_ProjectTemplateTree_ID"].ToString();
                }
            }
            return "";
        }

        #endregion

        #region ProjectTemplateBom

        /// <summary>
        /// 获取模板树对应的BOM
        /// </summary>
        /// <param name="F_ProjectTemplateTree_ID"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetProjectTemplateBomList(string F_ProjectTemplateTree_ID)
        {
            DataSet ds;
            try
            {
                // The BOM rows for one tree node are fetched; a null reply triggers the usual
                // single refresh and retry.
                byte[] zipBuffer = m_WsData.GetProjectTemplateBomList(m_Ticket, F_ProjectTemplateTree_ID);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        zipBuffer = m_WsData.GetProjectTemplateBomList(m_Ticket, F_ProjectTemplateTree_ID);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            //编辑缓存数据集
            DsProjectTemplateBOMList.Clear();
            // As with the tree list, the cache is cleared and merged only after a successful
            // fetch, so failures keep the old BOM rows.
            DsProjectTemplateBOMList.Merge(ds);
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// Mutations report failure with -1; any other value, including 0, is treated as Success
        /// and the number itself is not passed back.
        /// </summary>
        public Velnera.Utils.DataLayerResult InsertProjectTemplateBom(Velnera.Common.DataWS.ProjectTemplateBomDTO dto)
        {
            int result;
            try
            {
                result = m_WsData.InsertProjectTemplateBom(m_Ticket, dto);
                // -1 on the first call may be a stale ticket, so a refresh and one retry follow.
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.InsertProjectTemplateBom(m_Ticket, dto);
                        // -1 again after a successful refresh ends with Failed.
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// Same -1 convention and retry as InsertProjectTemplateBom, sending the same DTO again.
        /// </summary>
        public Velnera.Utils.DataLayerResult UpdateProjectTemplateBom(Velnera.Common.DataWS.ProjectTemplateBomDTO dto)
        {
            int result;
            try
            {
                result = m_WsData.UpdateProjectTemplateBom(m_Ticket, dto);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateProjectTemplateBom(m_Ticket, dto);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// The dataset is passed to the web service as it is, without the ZipUtils compression
        /// DeleteManufacturerFile applies; -1 marks failure.
        /// </summary>
        public Velnera.Utils.DataLayerResult UpdateProjectTemplateBomDataSet(DataSet ds)
        {
            int result;
            try
            {
                result = m_WsData.UpdateProjectTemplateBomDataSet(m_Ticket, ds);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateProjectTemplateBomDataSet(m_Ticket, ds);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// Deletes a single BOM row by ID; -1 marks failure and triggers the one refresh and retry.
        /// </summary>
        public Velnera.Utils.DataLayerResult DeleteProjectTemplateBom(string BomId)
        {
            int result;
            try
            {
                result = m_WsData.DeleteProjectTemplateBom(m_Ticket, BomId);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.DeleteProjectTemplateBom(m_Ticket, BomId);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        #endregion

        #region ProjectTemplateTree

        /// <summary>
        /// 新建模板树
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult InsertProjectTemplateTree(SCM.Core.DTO.ProjectTemplateTreeDTO dto)
        {
            int result;
            try
            {
                // -1 is the failure marker; any other returned value counts as Success.
                result = m_WsData.InsertProjectTemplateTree(m_Ticket, dto);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.InsertProjectTemplateTree(m_Ticket, dto);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 查找重复的层次名称
        /// </summary>
        /// <returns></returns>
        public string GetSameName(SCM.Core.DTO.ProjectTemplateTreeDTO dto)
        {
            string result="";
            try
            {
                // An empty or null reply is read as a possibly stale ticket; after the refresh,
                // the second reply is returned as it is.
                result = m_WsData.GetSameName(m_Ticket, dto);
                if (string.IsNullOrEmpty(result))
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
						// The retry's reply may itself be empty; it is passed back without another
						// check.
						result = m_WsData.GetSameName(m_Ticket, dto);
                    }
                    else return "";
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into "" rather than going through
                // HandleException, so callers cannot tell an error from an empty reply.
                log.Error(ex);
                return "";
            }

            return result;
        }

        /// <summary>
        /// 查找层次名称是否存在
        /// </summary>
        /// <returns></returns>
        public bool ExistName(SCM.Core.DTO.ProjectTemplateTreeDTO dto)
        {
            bool result = false;
            try
            {
                // A single call with no ticket refresh; any exception is logged and false is
                // returned.
                result = m_WsData.ExistName(m_Ticket, dto);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return result;
            }

            return result;
        }

        /// <summary>
        /// 修改模板树
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult UpdateProjectTemplateTree(SCM.Core.DTO.ProjectTemplateTreeDTO dto)
        {
            int result;
            try
            {
                // Same -1 failure marker and single refresh-and-retry as
                // InsertProjectTemplateTree.
                result = m_WsData.UpdateProjectTemplateTree(m_Ticket, dto);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateProjectTemplateTree(m_Ticket, dto);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 批量修改模板树
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult UpdateProjectTemplateTrees(SCM.Core.DTO.ProjectTemplateTreeDTO[] dtos)
        {
            int result;
            try
            {
                // The whole array is sent in one call; -1 fails the batch as a whole, and no
                // per-item outcome is reported.
                result = m_WsData.UpdateProjectTemplateTrees(m_Ticket, dtos);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateProjectTemplateTrees(m_Ticket, dtos);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 删除模板树
        /// </summary>
        /// <param name="projectTemplateTreeId"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult DeleteProjectTemplateTree(string projectTemplateTreeId)
        {
            int result;
            try
            {
                // Deletes by tree ID; -1 marks failure and triggers the one refresh and retry.
                result = m_WsData.DeleteProjectTemplateTree(m_Ticket, projectTemplateTreeId);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.DeleteProjectTemplateTree(m_Ticket, projectTemplateTreeId);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

		 /// <summary>
        /// 共享模板树
        /// </summary>
        /// <param name="projectTemplateTreeId"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult ShareProjectTemplateTree(string projectTemplateTreeId)
        {
            int result;
            try
            {
                // Same -1 convention; the tree ID is the only argument besides the ticket.
                result = m_WsData.ShareProjectTemplateTree(m_Ticket, projectTemplateTreeId);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.ShareProjectTemplateTree(m_Ticket, projectTemplateTreeId);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }

        
        #region 移动模板树

        /// <summary>
        /// 移动模板树
        /// </summary>
        /// <param name="projectTemplateTreeId"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult ProjectTemplateTreeMove(string projectTemplateTreeId, string option)
        {
            int result;
            try
            {
                // option is passed to the server untouched; no value is checked here.
                result = m_WsData.ProjectTemplateTreeMove(m_Ticket, projectTemplateTreeId, option);
                if (result == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.ProjectTemplateTreeMove(m_Ticket, projectTemplateTreeId, option);
                        if (result == -1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }

        #endregion

        #endregion

        #region 勘误

        /// <summary>
        /// 更新模板树BOM勘误
        /// </summary>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult UpdateProjectTemplateTreePrice(SCM.Core.DTO.ProjectTemplateTreeDTO dto)
        {
            int result;
            try
            {
                // Unlike the tree mutations above, this call uses 0, not -1, as the sign to
                // refresh the ticket.
                result = m_WsData.UpdateProjectTemplateTreePrice(m_Ticket, dto);
                if (result == 0)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateProjectTemplateTreePrice(m_Ticket, dto);
                    }
                    else return ticketResult;
                }

                // 0 after the retry maps to NoChange and 1 to Success; any other value falls out
                // of the switch and also ends as Success.
                switch (result)
                {
                    case 0:
                        return Velnera.Utils.DataLayerResult.NoChange;
                    case 1:
                        return Velnera.Utils.DataLayerResult.Success;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported as NoChange instead of going through
                // HandleException.
                log.Error(null, ex);
                return Velnera.Utils.DataLayerResult.NoChange;
            }

            // Reached for any result other than 0 or 1.
            return Velnera.Utils.DataLayerResult.Success;
        }

        #endregion

        #region 点赞
        /// <summary>
        /// 点赞
        /// </summary>
        /// <param name="F_Product_ID"></param>
        /// <param name="F_Factory_ID"></param>
        /// <param name="F_Member_ID"></param>
        /// <param name="F_IP"></param>
        /// <param name="F_Create_Time"></param>
        /// <param name="resultVal"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult InsertPraise(string F_Product_ID, string F_Factory_ID, string F_Member_ID, string F_IP, string F_Create_Time, int F_OprationType, int F_UserType, out int resultVal)
        {
            // resultVal starts at 1, so an exception thrown before the first reply leaves the
            // caller with 1 alongside HandleException's result.
            resultVal = 1;
            try
            {
                // This overload always sends CommonDefine.SoftwareSubmitFrom as the last argument;
                // the overload below lets the caller choose that value.
                resultVal = m_WsData.InsertPraise2(m_Ticket, F_Product_ID, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType,Velnera.Utils.CommonDefine.SoftwareSubmitFrom);
                // -2 is returned as Success at once, before any ticket handling, and the -2 stays
                // in resultVal for the caller to inspect.
                if (resultVal == -2)
                {
                    return Velnera.Utils.DataLayerResult.Success;
                }
                // Any other value below 1 (0, -1, -3 and so on) triggers a ticket refresh and one
                // retry.
                if (resultVal < 1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // The retry repeats every argument, including F_Create_Time, unchanged.
                        resultVal = m_WsData.InsertPraise2(m_Ticket, F_Product_ID, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType, Velnera.Utils.CommonDefine.SoftwareSubmitFrom);
                        if (resultVal == -2)
                        {
                            return Velnera.Utils.DataLayerResult.Success;
                        }
                    }
                    else return ticketResult;
                }
                // A value below 1 after the retry, other than -2, maps to NoChange; 1 and above
                // map to Success.
                if (resultVal < 1)
                {
                    return Velnera.Utils.DataLayerResult.NoChange;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }
        /// <summary>
        /// 点赞
        /// </summary>
        /// <param name="F_Product_ID"></param>
        /// <param name="F_Factory_ID"></param>
        /// <param name="F_Member_ID"></param>
        /// <param name="F_IP"></param>
        /// <param name="F_Create_Time"></param>
        /// <param name="resultVal"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult InsertPraise(string F_Product_ID, string F_Factory_ID, string F_Member_ID, string F_IP, string F_Create_Time, int F_OprationType, int F_UserType, int F_ClientName, out int resultVal)
        {
            // Same flow as the overload above, except that F_ClientName is sent where that
            // overload sends CommonDefine.SoftwareSubmitFrom.
            resultVal = 1;
            try
            {
                // -2 again short-circuits to Success, and values below 1 trigger the single
                // refresh and retry.
                resultVal = m_WsData.InsertPraise2(m_Ticket, F_Product_ID, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType, F_ClientName);
                if (resultVal == -2)
                {
                    return Velnera.Utils.DataLayerResult.Success;
                }
                if (resultVal < 1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        resultVal = m_WsData.InsertPraise2(m_Ticket, F_Product_ID, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType, F_ClientName);
                        if (resultVal == -2)
                        {
                            return Velnera.Utils.DataLayerResult.Success;
                        }
                    }
                    else return ticketResult;
                }
                if (resultVal < 1)
                {
                    return Velnera.Utils.DataLayerResult.NoChange;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 获取赞统计
        /// </summary>
        /// <param name="F_Product_ID"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetPraiseStatistics(string F_Product_ID, out int count)
        {
            // count starts at 0, so a failed ticket refresh or an exception leaves 0, not -1, in
            // the out parameter.
            count = 0;
            try
            {
                try
                {
                    // The socket path is taken while _useSocketAsync is true; otherwise the web
                    // service is called.
                    count = _useSocketAsync ? GetPraiseStatisticsAsync(m_Ticket, F_Product_ID) : m_WsData.GetPraiseStatistics(m_Ticket, F_Product_ID);                   
                }
                catch
                {
                    // Any exception from the first attempt turns the socket path off for every
                    // later praise call on this instance, then the web service is asked instead;
                    // if that also throws, the outer catch handles it.
                    _useSocketAsync = false;
                    count = m_WsData.GetPraiseStatistics(m_Ticket, F_Product_ID);                    
                }
                // -1 marks failure from either path, so it triggers a ticket refresh.
                if (count == -1)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // The retry uses whichever path the flag now selects; an exception here is
                        // not caught by the inner fallback and goes to HandleException.
                        count = _useSocketAsync ? GetPraiseStatisticsAsync(m_Ticket, F_Product_ID) : m_WsData.GetPraiseStatistics(m_Ticket, F_Product_ID);
                        if (count==-1)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                    }
                    else return ticketResult;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }

        /// <summary>
        /// 获取赞统计Socket
        /// </summary>
        /// <param name="F_Product_ID"></param>
        /// <returns></returns>
        private int GetPraiseStatisticsAsync(string m_Ticket, string F_Product_ID)
        {
            // -1 is returned unless the reply has at least two frames and a success status, which
            // matches the caller's failure marker.
            int count = -1;

            // The client is created for one request and disposed when the using block ends, so no
            // connection is kept between calls.
            using (var client = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                ushort rCmd, rCheckSum;
                byte[][] rdata;
                // Two frames are sent: the ticket and the product ID, each UTF-8 encoded.
                var sData = new byte[][] { 
                    Encoding.UTF8.GetBytes(m_Ticket),
                    Encoding.UTF8.GetBytes(F_Product_ID)
                };
                // The call blocks until the reply arrives; the reply's command and checksum are
                // received but not examined.
                client.SendReceive(1, 110, sData, out rCmd, out rCheckSum, out rdata);
                // A reply with fewer than two frames leaves count at -1.
                if (rdata != null && rdata.Length > 1)
                {
                    // The first frame must hold at least two bytes; BitConverter reads them in the
                    // machine's byte order, and a status of 1 is taken as success.
                    var r = BitConverter.ToUInt16(rdata[0], 0);
                    if (r == 1)
                    {
                        // The count is read as a 4-byte integer from the start of the second
                        // frame, again in machine byte order.
                        count = BitConverter.ToInt32(rdata[1], 0);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// 获取赞用户信息 20160828
        /// </summary>
        /// <param name="F_Product_ID"></param>
        /// <param name="userNum"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetPraiseUsers(string F_Product_ID, int userNum, out DataSet ds)
        {
            // ds is cleared first, so every failure path returns null.
            ds = null;
            try
            {
                byte[] zipBuffer = null;
                try
                {
                    // Same socket-or-web-service choice as GetPraiseStatistics; both paths return
                    // the compressed user dataset.
                    zipBuffer = _useSocketAsync ? GetPraiseUsersDSAsync(m_Ticket, F_Product_ID, userNum) : m_WsData.GetPraiseUsersDS(m_Ticket, F_Product_ID, userNum);                    
                }
                catch
                {
                    // An exception on the first attempt disables the socket path for later calls
                    // and falls back to the web service.
                    _useSocketAsync = false;
                    zipBuffer = m_WsData.GetPraiseUsersDS(m_Ticket, F_Product_ID, userNum);
                }                
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        // The retry follows the current flag, and an exception thrown here goes
                        // straight to HandleException.
                        zipBuffer = _useSocketAsync ? GetPraiseUsersDSAsync(m_Ticket, F_Product_ID, userNum) : m_WsData.GetPraiseUsersDS(m_Ticket, F_Product_ID, userNum);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        // Both paths deliver a compressed buffer, so the expansion is the same
                        // whichever one answered.
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Velnera.Utils.DataLayerResult.Success;
        }
        /// <summary>
        /// Builds the socket request for the praise user list and returns the raw compressed reply
        /// frame, or null when the reply is short or the status is not 1; the caller treats null as
        /// its trigger for a ticket refresh.
        /// </summary>
        private byte[] GetPraiseUsersDSAsync(string m_Ticket, string F_Product_ID, int userNum)
        {
            // Null is the result unless a successful reply replaces it.
            byte[] zipBuffer=null;

            using (var client = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                ushort rCmd, rCheckSum;
                byte[][] rdata;
                // userNum is sent as the four bytes from BitConverter.GetBytes, in the machine's
                // byte order, after the UTF-8 ticket and product ID.
                var sData = new byte[][] { 
                    Encoding.UTF8.GetBytes(m_Ticket),
                    Encoding.UTF8.GetBytes(F_Product_ID),
                    BitConverter.GetBytes(userNum)
                };
                // The call blocks until the reply arrives; only the frames are inspected, not the
                // returned command or checksum.
                client.SendReceive(1, 80, sData, out rCmd, out rCheckSum, out rdata);
                if (rdata != null && rdata.Length > 1)
                {
                    var r = BitConverter.ToUInt16(rdata[0], 0);
                    if (r == 1)
                    {
                        // The second frame is passed back as it is; expanding it is left to the
                        // caller.
                        zipBuffer = rdata[1];
                    }
                }
            }

            return zipBuffer;
        }


        #endregion
        #region GetOneFactoryByName 获取供应商信息
        /// <summary>
        /// 获取供应商信息
        /// </summary>
        /// <param name="F_Name"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetOneFactoryByName(string F_Name)
        {
            DataSet ds;
            try
            {
                // Looks up one factory by name; a null buffer triggers the usual single refresh
                // and retry.
                byte[] zipBuffer = m_WsData.GetOneFactoryByName(m_Ticket, F_Name);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        zipBuffer = m_WsData.GetOneFactoryByName(m_Ticket, F_Name);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // DsFactory is replaced by the new DataSet object rather than cleared and merged, so
            // code holding the previous reference keeps seeing the old rows.
            DsFactory = ds;
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region GetAllFactory 获取供应商列表
        /// <summary>
        /// 获取供应商列表
        /// </summary>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetAllFactory()
        {
            DataSet ds;
            try
            {
                // Only the ticket is sent, so the full factory list comes back in one reply.
                byte[] zipBuffer = m_WsData.GetAllFactory(m_Ticket);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        zipBuffer = m_WsData.GetAllFactory(m_Ticket);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);

                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // Like DsFactory, DsAllFactory gets a new object rather than refreshed rows.
            DsAllFactory = ds;
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region GetMyAllFactory
        /// <summary>
        /// 获得我关联的供应商
        /// </summary>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetMyAllFactory(string F_Tenant_Login_ID)
        {
            DataSet ds;
            try
            {
                // The ID is passed through without checks; a null reply triggers the single
                // refresh and retry.
                byte[] zipBuffer = m_WsData.GetMyAllFactory(m_Ticket, F_Tenant_Login_ID);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        zipBuffer = m_WsData.GetMyAllFactory(m_Ticket, F_Tenant_Login_ID);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);

                    }
                    else return ticketResult;
                }
                else
                {
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // DsMyAllFactory is replaced by reference, as with the other factory caches above.
            DsMyAllFactory = ds;
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region GetFactoryList 获取供应商列表
        /// <summary>
        /// 获取供应商列表
        /// </summary>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetFactoryList(DataWS.QueryFactoryDTO dto, int intPageSize, int intPage)
        {
            DataSet ds;
            try
            {
                // intPageSize and intPage are sent as they are; no range check is made here.
                byte[] zipBuffer = m_WsData.GetFactoryListByPage(m_Ticket, dto, intPageSize, intPage);
                if (zipBuffer == null)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        zipBuffer = m_WsData.GetFactoryListByPage(m_Ticket, dto, intPageSize, intPage);
                        if (zipBuffer == null)
                        {
                            return Velnera.Utils.DataLayerResult.Failed;
                        }
                        // The total count is fetched by a second, separate call that has no retry
                        // of its own; it runs only after the page buffer arrived.
                        IntFactoryCount = m_WsData.GetFactoryListCount(m_Ticket, dto);
                        ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);

                    }
                    else return ticketResult;
                }
                else
                {
                    // The count is stored before the page is expanded, so if the expansion throws,
                    // IntFactoryCount already holds the new total while DsFactory4Page keeps its
                    // old rows.
                    IntFactoryCount = m_WsData.GetFactoryListCount(m_Ticket, dto);
                    ds = Velnera.Utils.ZipUtils.UnZipbuffer(zipBuffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            DsFactory4Page.Clear();
            // Cleared and merged only on success, so the page cache object stays the same instance
            // across calls.
            DsFactory4Page.Merge(ds);

            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region DeleteFactory 删除供应商
        /// <summary>
        /// 删除供应商
        /// </summary>
        /// <param name="factoryId"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult DeleteFactory(string factoryId)
        {
            bool result;
            try
            {
                // false is read as a possibly stale ticket, so a refresh and one retry follow.
                result = m_WsData.DeleteFactory(m_Ticket, factoryId);
                if (!result)
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.DeleteFactory(m_Ticket, factoryId);
                    }
                    else return ticketResult;
                }

                // false after the retry maps to NoChange, and true to Success.
                if (!result)
                {
                    return Velnera.Utils.DataLayerResult.NoChange;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region InsertFactory 插入供应商
        /// <summary>
        /// 插入供应商
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult InsertFactory(Velnera.Common.DTO.FactoryDTO dto)
        {
            string result;
            try
            {
                // The reply is a string code; "0" is the only value that triggers a ticket
                // refresh.
                result = m_WsData.InsertFactory(m_Ticket, dto);
                if (result == "0")
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.InsertFactory(m_Ticket, dto);
                    }
                    else return ticketResult;
                }
                // "-1" maps to NoChange and "-2", "-3" and "-4" to None; any other string,
                // whatever its content, falls through to Success.
                switch (result)
                {
                    case "-1":
                        return Velnera.Utils.DataLayerResult.NoChange;
                    case "-2":
                    case "-3":
                    case "-4":
                        return Velnera.Utils.DataLayerResult.None;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // Reached for every reply code the switch does not handle.
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion

        #region UpdateFactory 修改供应商
        /// <summary>
        /// 修改供应商
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult UpdateFactory(Velnera.Common.DTO.FactoryDTO dto)
        {
            string result;
            try
            {
                // Same string-code convention as InsertFactory: "0" triggers the single refresh
                // and retry.
                result = m_WsData.UpdateFactory(m_Ticket, dto);
                if (result == "0")
                {
                    Velnera.Utils.DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult == Velnera.Utils.DataLayerResult.Success)
                    {
                        result = m_WsData.UpdateFactory(m_Ticket, dto);
                    }
                    else return ticketResult;
                }
                // Codes map exactly as in InsertFactory: "-1" to NoChange, "-2" to "-4" to None,
                // and anything else to Success.
                switch (result)
                {
                    case "-1":
                        return Velnera.Utils.DataLayerResult.NoChange;
                    case "-2":
                    case "-3":
                    case "-4":
                        return Velnera.Utils.DataLayerResult.None;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Velnera.Utils.DataLayerResult.Success;
        }
        #endregion
    }
}
