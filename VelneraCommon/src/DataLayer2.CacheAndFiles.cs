/*
 * Fetches lookup and file data from a remote web service and keeps the category, manufacturer,
 * class and related tables in a local SQLite cache through SQLiteHelper4Cache. GetCacheDataListALL
 * and GetCacheDataList create or open that cache, work out which ids are missing or out of date,
 * fetch only those through GetNetDataList, write them back to the cache and copy rows into the
 * caller's DataSet. GetNetDataList passes a function name to m_WsDataFunction, which picks the web
 * service call, and unzips the reply into a DataSet. Most remote calls share one rule: a null or
 * zero reply is treated as a lapsed m_Ticket, so GetAuthorizationTicket is called once and the
 * request is repeated. GetBinaryFile and GetFileDs2 can go over a socket client first, and after
 * any failure there they turn off the shared _useSocketAsync flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Utils;
using Velnera.Utils;
using Velnera.Common.DB;
using Utils.SocketAsync;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        /// <summary>
        /// 获取缓存数据列表
        /// </summary>
        /// <param name="dsCache"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataLayerResult GetCacheDataListALL(ref System.Data.DataSet dsCache, string tableName)
        {
            // Brings one of three tables up to date with the server and returns it whole: it
            // creates or opens the cache, drops stale rows, fetches missing ids, then reloads the
            // cache table in a fixed order into dsCache. A null dsCache means first use. Any other
            // table name throws at the first switch.
            DataLayerResult dlr;
            DataSet dsNet = null;
            // First use: the server is queried with the all-zero GUID string, and its reply
            // supplies both the layout for dsCache and the data that creates the local cache
            // database.
            if (dsCache == null)
            {
                switch (tableName)
                {
                    case T_CATEGORY_TABLE_NAME:
                        dlr = GetNetDataList(ref dsNet, "GetCategory", Guid.Empty.ToString());
                        break;
                    case T_MANUFACTURER_TABLE_NAME:
                        dlr = GetNetDataList(ref dsNet, "GetManufacturerInfo", Guid.Empty.ToString());
                        break;
                    case T_CLASS_TABLE_NAME:
                        dlr = GetNetDataList(ref dsNet, "GetClass", Guid.Empty.ToString());
                        break;
                    default:
                        throw new Exception("发现其他类型的表，请修改程序。");
                }
                // A failed call leaves dsCache null, so the next call takes this branch again.
                if (dlr != DataLayerResult.OK)
                {
                    return dlr;
                }

                // Clone copies only columns and constraints, so dsCache starts empty with the
                // server's layout. The server rows in dsNet still go to CreateDB.
                dsCache = dsNet.Clone();
                //跟该表同名，主要是为了缓存命名
                dsNet.Tables[0].TableName = tableName;
                //用产生的数据构建该表的缓存数据库，方便下次更新操作
                Velnera.Common.DB.SQLiteHelper4Cache.CreateDB(dsNet);
            }
            else
            {
                // Rows are cleared here and refilled only at the end, so any early failed return
                // leaves the caller with an empty table.
                dsCache.Tables[0].Rows.Clear();
                Velnera.Common.DB.SQLiteHelper4Cache.OpenDB();
            }

            string colName = "";
            // The key column picked here is used by every later step: the time dictionary, the
            // cleaning, the missing-id check and the local filtering of fetched rows.
            switch (tableName)
            {
                case T_CATEGORY_TABLE_NAME:
                    colName = "F_Category_ID";
                    // dsNet is reused as a scratch variable throughout. Its first table must then
                    // hold the key column and F_Last_Modify_Time, because the loop below reads
                    // both.
                    dlr = GetCategoryLastModifyTimeListAll(ref dsNet);
                    break;
                case T_MANUFACTURER_TABLE_NAME:
                    colName = "F_Manufacturer_ID";
                    dlr = GetManufacturerLastModifyTimeListAll(ref dsNet);
                    break;
                case T_CLASS_TABLE_NAME:
                    colName = "F_Class_ID";
                    dlr = GetClassLastModifyTimeListAll(ref dsNet);
                    break;
                default:
                    throw new Exception("发现其他类型的表，请修改程序。");
            }
            if (dlr != DataLayerResult.OK)
            {
                return dlr;
            }
            //获取更新列表
            Dictionary<string, DateTime> dicLastModifyTime = new Dictionary<string, DateTime>();
            foreach (DataRow dr in dsNet.Tables[0].Rows)
            {
                // An empty server time becomes DateTime.MaxValue, which is later than any cached
                // time, so CleanCacheExpiryData deletes that id every time and it is fetched
                // again. Dictionary.Add throws on a repeated id and DateTime.Parse throws on
                // unreadable text; neither is caught here.
                dicLastModifyTime.Add(dr[colName].ToString(), dr["F_Last_Modify_Time"].ToString() == "" ? DateTime.MaxValue : DateTime.Parse(dr["F_Last_Modify_Time"].ToString()));
            }
            //清理缓存过期数据
            CleanCacheExpiryData(tableName, colName, dicLastModifyTime);

            List<string> lstNeedUpdate = new List<string>();
            //缓存是否没有该用户需要的数据..
            string strSql = "select * from " + tableName;
            // Re-reads the cache table after cleaning, so the cached ids listed next are only the
            // ones that survived.
            dsNet = SQLiteHelper4Cache.ExecuteQuery(strSql);

            List<string> lstCacheNull = new List<string>();
            foreach (DataRow dr in dsNet.Tables[0].Rows)
            {
                lstCacheNull.Add(dr[colName].ToString());
            }
            //比较最后修改时间
            foreach (KeyValuePair<string, DateTime> kvp in dicLastModifyTime)
            {
                // A server id needs updating when the cache table is empty or the id is not among
                // the cached ids. List.Contains is linear, so this costs server ids times cached
                // ids.
                if (dsNet == null || dsNet.Tables.Count == 0 || dsNet.Tables[0].Rows.Count == 0 || !lstCacheNull.Contains(kvp.Key))
                {
                    lstNeedUpdate.Add(kvp.Key);
                }
            }
            if (lstNeedUpdate.Count > 0)
            {
                dsNet = null;
                switch (tableName)
                {
                    case T_CATEGORY_TABLE_NAME:
                        DataSet dsNetAll = null;
                        // Categories are always fetched as one full list and then filtered down to
                        // the needed ids. Rows are copied by ItemArray into the cloned empty
                        // table, so the column order must match.
                        dlr = GetNetDataList(ref dsNetAll, "GetCategoryList");
                        if (dlr != DataLayerResult.OK) return dlr;
                        dsNet = dsNetAll.Clone();
                        foreach (DataRow dr in dsNetAll.Tables[0].Rows)
                        {
                            if (lstNeedUpdate.Contains(dr[colName].ToString()))
                            {
                                dsNet.Tables[0].Rows.Add(dr.ItemArray);
                            }
                        }
                        break;
                    case T_MANUFACTURER_TABLE_NAME:
                        dlr = GetNetDataList(ref dsNet, "GetManufacturerInfoList", lstNeedUpdate);
                        break;
                    case T_CLASS_TABLE_NAME:
                        // More than 100 needed class ids are served by one GetClassAll call
                        // filtered locally, and 100 or fewer are requested by id. For example, 150
                        // ids use GetClassAll and 40 ids use GetClassInfoByF_Class_IDs.
                        if (lstNeedUpdate.Count > 100)
                        {
                            DataSet dsNetAllc = null;
                            dlr = GetNetDataList(ref dsNetAllc, "GetClassAll");
                            if (dlr != DataLayerResult.OK) return dlr;
                            dsNet = dsNetAllc.Clone();
                            foreach (DataRow dr in dsNetAllc.Tables[0].Rows)
                            {
                                if (lstNeedUpdate.Contains(dr[colName].ToString()))
                                {
                                    dsNet.Tables[0].Rows.Add(dr.ItemArray);
                                }
                            }
                        }
                        else
                        {
                            dlr = GetNetDataList(ref dsNet, "GetClassInfoByF_Class_IDs", lstNeedUpdate);
                        }
                        break;
                    default:
                        throw new Exception("发现其他类型的表，请修改程序。");
                }
                // The branches that filter locally have already returned on failure, so this check
                // covers the by-id requests.
                if (dlr != DataLayerResult.OK)
                {
                    return dlr;
                }
                //跟该表同名，主要是为了缓存命名
                dsNet.Tables[0].TableName = tableName;
                // The fetched table was renamed to the cache table's name just above.
                // UpdataDataTable receives the rows, a select on cached rows whose key is NULL,
                // and the key column.
                string strSql2 = "select * from " + dsNet.Tables[0].TableName + " where " + colName + " is NULL";

                SQLiteHelper4Cache.UpdataDataTable(dsNet.Tables[0], strSql2, colName);
            }


            // The final reload runs even when nothing was fetched, so dsCache always mirrors the
            // cache after cleaning. Manufacturers are sorted by initials, then pinyin, then order
            // id.
            switch (tableName)
            {
                case T_CATEGORY_TABLE_NAME:
                    strSql = "select * from " + tableName + " order by F_OrderID";
                    break;
                case T_MANUFACTURER_TABLE_NAME:
                    strSql = "select * from " + tableName + " order by F_Initials,F_Name_PinYin,F_OrderID";
                    break;
                case T_CLASS_TABLE_NAME:
                    strSql = "select * from " + tableName + " order by F_OrderID";
                    break;
                default:
                    throw new Exception("发现其他类型的表，请修改程序。");
            }

            dsNet = SQLiteHelper4Cache.ExecuteQuery(strSql);

            foreach (DataRow dr in dsNet.Tables[0].Rows)
            {
                // Rows are added by ItemArray position, so the cache table's columns must line up
                // with the server layout cloned into dsCache.
                dsCache.Tables[0].Rows.Add(dr.ItemArray);
            }

            return DataLayerResult.OK;
        }
        /// <summary>
        /// Collects the ids to delete from one cache table and passes them to that table's
        /// DeleteCache method. An id goes on the list when it is cached but gone from the server
        /// list, when its cached time is empty, when the server time is newer, or when it is on the
        /// server list but has no cached row.
        /// </summary>
        private void CleanCacheExpiryData(string tableName, string column, Dictionary<string, DateTime> dicLastModifyTime)
        {
            // With no cache table there is nothing to compare, so no delete method is called.
            if (! SQLiteHelper4Cache.IsContainTable(tableName))
            {
                return;
            }
            List<string> lstNeedDel = new List<string>();
            List<string> lstnows = new List<string>();

            string sql = "select * from " + tableName;
            DataSet ds = SQLiteHelper4Cache.ExecuteQuery(sql);
            //比较最后修改时间
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Example: the cache holds ids A and B and the server lists A and C. B goes on the
                // list here, and C is added by the loop further down.
                if (! dicLastModifyTime.ContainsKey(dr[column].ToString()))
                {
                    lstNeedDel.Add(dr[column].ToString());
                }
                else
                {
                    // lstnows records every cached id that the server still lists, even one that
                    // is also marked for deletion. It is used only for the reverse check below.
                    lstnows.Add(dr[column].ToString());
                    //缓存为空
                    if (dr["F_Last_Modify_Time"].ToString() == "")
                    {
                        lstNeedDel.Add(dr[column].ToString());
                    }
                    else
                    {
                        // Equal times keep the row, and only a strictly newer server time removes
                        // it. Unreadable cached text makes DateTime.Parse throw.
                        if (dicLastModifyTime[dr[column].ToString()] > DateTime.Parse(dr["F_Last_Modify_Time"].ToString()))
                        {
                            lstNeedDel.Add(dr[column].ToString());
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, DateTime> kvp in dicLastModifyTime)
            {
                // This adds only server ids that have no cached row.
                if (! lstnows.Contains(kvp.Key))
                {
                    lstNeedDel.Add(kvp.Key);
                }
            }

            // An unknown table name throws here after the list is built. Each known table has its
            // own delete method.
            switch (tableName)
            {
                case T_CATEGORY_TABLE_NAME:
                    DeleteCacheCategory(lstNeedDel);
                    return;
                case T_MANUFACTURER_TABLE_NAME:
                    DeleteCacheManufacturer(lstNeedDel);
                    return;
                case T_CLASS_TABLE_NAME:
                    DeleteCacheClass(lstNeedDel);
                    return;
                default:
                    throw new Exception("发现其他类型的表，请修改程序。");
            }

        }

        /// <summary>
        /// 获取缓存数据列表
        /// </summary>
        /// <param name="dsCache"></param>
        /// <param name="tableName"></param>
        /// <param name="functionName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public DataLayerResult GetCacheDataList(ref System.Data.DataSet dsCache, string tableName, string functionName, params object[] args)
        {
            // Looks up a list of ids in the cache first: rows found locally are copied into
            // dsCache, and only the missing ids are fetched through functionName, appended and
            // written to the cache. Unlike GetCacheDataListALL, cached rows are never checked for
            // age. args[0] must be a List<string> of ids.
            DataLayerResult dlr;
            DataSet ds = null;

            if (dsCache == null)
            {
                List<string> list = new List<string>();
                // First use: a one-item list holding the all-zero GUID string is sent only to
                // learn the table layout. It is wrapped in object[] so that the list arrives as
                // args[0].
                list.Add(Guid.Empty.ToString());

                dlr = GetNetDataList(ref ds, functionName, new object[] { list });
                if (dlr != DataLayerResult.OK)
                {
                    return dlr;
                }
                // dsCache starts empty; rows reach it only through the lookup and fetch loops
                // below.
                dsCache = ds.Clone();
                ds.Tables[0].TableName = tableName;
                SQLiteHelper4Cache.CreateDB(ds);
            }
            else
            {
                // Reuse: the rows are cleared and the existing cache database is opened.
                dsCache.Tables[0].Rows.Clear();
                SQLiteHelper4Cache.OpenDB();
            }

            string colName = "";
            // This is the lookup column for the per-id queries. Three tables share F_Class_ID, so
            // one id may match many rows.
            switch (tableName)
            {
                case T_CLASS_APPEND_TABLE_NAME:
                case T_PRODUCT_TABLE_NAME:
                case T_PRODUCT_APPENDIX_TABLE_NAME:
                    colName = "F_Class_ID";
                    break;
                case T_CLASS_APPEND_VALUE_TABLE_NAME:
                    colName = "F_ID";
                    break;
                default:
                    throw new Exception("发现其他类型的表名，请修改程序。");
            }
            List<string> lstNeedUpdate = new List<string>();
            // The cast throws if args[0] is not a List<string>, and an empty args throws on the
            // index. Both happen outside any try, so the exception reaches the caller.
            List<string> needUpdatesLst = (List<string>)args[0];

            foreach (string cid in needUpdatesLst)
            {
                // Single quotes are doubled so the id stays inside the SQL string literal. A null
                // id concatenates as empty text, so it queries for ''.
                string safeCid = cid == null ? null : cid.Replace("'", "''");
                string strSql = "select * from " + tableName + " where " + colName + " = '" + safeCid + "'";
                ds = SQLiteHelper4Cache.ExecuteQuery(strSql);

                // Example: for ids A and B, where A has three cached rows and B has none, dsCache
                // gets A's three rows and lstNeedUpdate becomes [B].
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    lstNeedUpdate.Add(cid);
                }
                else
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dsCache.Tables[0].Rows.Add(dr.ItemArray);
                    }
                }
            }

            if (lstNeedUpdate.Count > 0)
            {
                ds = null;

                // Only the missing ids are sent. args is the caller's params array, so a caller
                // that passed its own array sees args[0] replaced by this list.
                args[0] = lstNeedUpdate;
                dlr = GetNetDataList(ref ds, functionName, args);
                if (dlr != DataLayerResult.OK)
                {
                    return dlr;
                }
                // Fetched rows come after the cached hits, so dsCache holds cached rows in id
                // order followed by server rows.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dsCache.Tables[0].Rows.Add(dr.ItemArray);
                }
                ds.Tables[0].TableName = tableName;
                string strSql = "";
                // Three of the tables are written through UpdataDataTable, each with its own row
                // key column rather than the lookup column. The value table is inserted whole with
                // InsertDataSet.
                switch (tableName)
                {
                    case T_CLASS_APPEND_TABLE_NAME:
                        strSql = "select * from " + ds.Tables[0].TableName + " where F_T_ClassAppend_ID is NULL";
                        SQLiteHelper4Cache.UpdataDataTable(ds.Tables[0], strSql, "F_T_ClassAppend_ID");
                        break;
                    case T_PRODUCT_TABLE_NAME:
                        strSql = "select * from " + ds.Tables[0].TableName + " where F_Product_ID is NULL";
                        SQLiteHelper4Cache.UpdataDataTable(ds.Tables[0], strSql, "F_Product_ID");
                        break;
                    case T_PRODUCT_APPENDIX_TABLE_NAME:
                        strSql = "select * from " + ds.Tables[0].TableName + " where F_Appendix_ID is NULL";
                        SQLiteHelper4Cache.UpdataDataTable(ds.Tables[0], strSql, "F_Appendix_ID");
                        break;
                    case T_CLASS_APPEND_VALUE_TABLE_NAME:
                        SQLiteHelper4Cache.InsertDataSet(ds);
                        break;
                    default:
                        throw new Exception("发现其他类型的表名，请修改程序。");
                }
            }

            return DataLayerResult.OK;
        }

        /// <summary>
        /// 获取网络数据列表
        /// </summary>
        /// <param name="dsOut"></param>
        /// <param name="functionName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public DataLayerResult GetNetDataList(ref DataSet dsOut, string functionName, params object[] args)
        {
            // dsOut is assigned only after a successful unzip, so on any failure the caller keeps
            // its previous value. An unknown function name throws in m_WsDataFunction and is
            // handled by HandleException like any other exception.
            try
            {
                byte[] buffer = m_WsDataFunction(functionName, args);
                // A null buffer is treated as an expired ticket: one ticket refresh, then exactly
                // one retry. A second null returns NetError.
                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    buffer = m_WsDataFunction(functionName, args);
                }
                if (buffer == null)
                {
                    return DataLayerResult.NetError;
                }
                dsOut = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;

        }

        /// <summary>
        /// Maps a function name to one web service call made with m_Ticket. The argument shape
        /// differs by name: GetCategory, GetManufacturerInfo and GetClass need args[0] as a string,
        /// the list-based names need a List&lt;string&gt;, and GetCategoryList and GetClassAll take
        /// no argument. A wrong shape throws InvalidCastException.
        /// </summary>
        private byte[] m_WsDataFunction(string functionName, params object[] args)
        {
            byte[] buffer = null;
            switch (functionName)
            {
                case "GetCategory":
                    buffer = m_WsData.GetCategory(m_Ticket, (string)args[0]);
                    break;
                case "GetCategoryList":
                    buffer = m_WsData.GetCategoryList(m_Ticket);
                    break;
                case "GetManufacturerInfo":
                    buffer = m_WsData.GetManufacturerInfo(m_Ticket, (string)args[0]);
                    break;
                case "GetManufacturerInfoList":
                    buffer = m_WsData.GetManufacturerInfoList(m_Ticket, ((List<string>)args[0]).ToArray());
                    break;
                case "GetClass":
                    buffer = m_WsData.GetClass(m_Ticket, (string)args[0]);
                    break;
                case "GetClassAll":
                    buffer = m_WsData.GetClassAll(m_Ticket);
                    break;
                case "GetClassInfoByF_Class_IDs":
                    buffer = m_WsData.GetClassInfoByF_Class_IDs(m_Ticket, ((List<string>)args[0]).ToArray());
                    break;
                case "GetClassAppendList2":
                    buffer = m_WsData.GetClassAppendList2(m_Ticket, ((List<string>)args[0]).ToArray());
                    break;
                case "GetClassAppendValueList2":
                    buffer = m_WsData.GetClassAppendValueList2(m_Ticket, ((List<string>)args[0]).ToArray());
                    break;
                case "GetProductListAllInfo":
                    // Only the first id in the list is sent, and an empty list throws.
                    buffer = m_WsData.GetProductListAllInfo(m_Ticket, ((List<string>)args[0]).ToArray()[0]);
                    break;
                case "GetProductAppendixList2":
                    buffer = m_WsData.GetProductAppendixList2(m_Ticket, ((List<string>)args[0]).ToArray());
                    break;
                default:
                    throw new Exception("发现其他类型的函数，请修改程序。");
            }

            return buffer;

        }


        public DataLayerResult GetBinaryFile(string filePath, string option, out byte[] FileBuffer)
        {
            // Starting from an empty array gives FileBuffer a value even when an exception causes
            // an early return.
            FileBuffer = new byte[] { };
            try
            {
                try
                {
                    // Goes over the socket or the web service depending on the flag shared with
                    // GetFileDs2.
                    FileBuffer = _useSocketAsync ? GetBinaryFileAsync(m_Ticket, filePath, option) : m_WsData.GetBinaryFile(m_Ticket, filePath, option);
                }
                catch
                {
                    // Any exception in the first attempt, from the socket or the web service,
                    // turns the socket path off for all later calls on this instance and retries
                    // once over the web service. An exception in that retry reaches the outer
                    // catch.
                    _useSocketAsync = false;
                    FileBuffer = m_WsData.GetBinaryFile(m_Ticket, filePath, option);
                }

                // The socket path returns null for any reply it does not accept, and that null is
                // handled like an expired ticket: a refresh, then one more try.
                if (FileBuffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    // The retry follows the current flag and sits outside the inner catch, so a
                    // socket exception here goes straight to HandleException without the fallback.
                    FileBuffer = _useSocketAsync ? GetBinaryFileAsync(m_Ticket, filePath, option) : m_WsData.GetBinaryFile(m_Ticket, filePath, option);
                    if (FileBuffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Opens a fresh SocketClient for each call and disposes it on leaving the using block. The
        /// m_Ticket parameter hides the field, and callers pass the field. Encoding.UTF8.GetBytes
        /// throws on a null string, which the caller's inner catch treats like a socket failure.
        /// </summary>
        private byte[] GetBinaryFileAsync(string m_Ticket, string filePath, string option)
        {
            byte[] buffer = null;

            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort sendCmd, revCmd;
                byte[][] revParams;
                var args = new byte[][] { System.Text.Encoding.UTF8.GetBytes(m_Ticket), System.Text.Encoding.UTF8.GetBytes(filePath), System.Text.Encoding.UTF8.GetBytes(option) };
                // The command values are passed as given; sendCmd and revCmd are not read
                // afterwards.
                client.SendReceive(0x0001, 0x0082, args, out sendCmd, out revCmd, out revParams);
                // A reply is accepted only if it has at least two parameters and the first two
                // bytes of the first one, read as a UInt16 in machine byte order, equal 0x0001. A
                // first parameter shorter than two bytes makes BitConverter throw.
                if (revParams != null && revParams.Length >1 && BitConverter.ToUInt16(revParams[0], 0) == 0x0001)
                {
                    buffer = revParams[1];
                }
            }
            return buffer;
        }

        //获取文件信息清单
        public DataLayerResult GetFileList(string path, string option)
        {
            try
            {
                // The list is stored in FileList rather than returned; if the retry also returns
                // null, FileList is left null.
                FileList = m_WsData.GetFileList(m_Ticket, path, option);
                if (FileList == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    FileList = m_WsData.GetFileList(m_Ticket, path, option);
                    if (FileList == null)
                    {
                        return DataLayerResult.NetError;
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 获取文件信息清单
        /// </summary>
        /// <param name="F_FilePath"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataLayerResult GetFileDs(string F_FilePath, out DataSet ds)
        {
            // ds stays null until an unzip succeeds; both branches unzip the same way, and only
            // the number of calls differs.
            ds = null;
            try
            {
                byte[] buffer = m_WsData.GetFileDs(m_Ticket, F_FilePath);

                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    buffer = m_WsData.GetFileDs(m_Ticket, F_FilePath);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);

                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 获取正式文件信息清单
        /// </summary>
        /// <param name="F_Status"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataLayerResult GetFileDs3(int F_Status, out DataSet ds)
        {
            ds = null;
            try
            {
                // Same refresh-and-retry pattern as GetFileDs, filtered by a status number.
                byte[] buffer = m_WsData.GetFileDs3(m_Ticket, F_Status);

                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    buffer = m_WsData.GetFileDs3(m_Ticket, F_Status);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 获取主要文件DataSet
        /// </summary>
        /// <param name="F_Manufacturer_ID"></param>
        /// <param name="F_Class_ID"></param>
        /// <param name="dsClassFile"></param>
        /// <returns></returns>
        public DataLayerResult GetFileDs4(string F_Manufacturer_ID, string F_Class_ID, out DataSet dsClassFile)
        {
            // Joins each product-file relation row with its T_File row: the relation table is
            // copied, T_File columns it lacks are added, and matching values are filled in. A null
            // unzip result leaves dsClassFile null and still returns OK.
            DataSet ds = null;
            dsClassFile = null;
            try
            {
                byte[] buffer = m_WsData.GetFileDs4(m_Ticket, F_Manufacturer_ID, F_Class_ID);

                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    buffer = m_WsData.GetFileDs4(m_Ticket, F_Manufacturer_ID, F_Class_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    else
                    {
                        ds = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }

                if (ds != null)
                {
                    dsClassFile = new DataSet();
                    // Copy keeps the relation rows. If either named table is missing, ds.Tables
                    // returns null, and the resulting NullReferenceException goes to
                    // HandleException.
                    DataTable dt = ds.Tables["T_Product_File_Rel"].Copy();
                    dsClassFile.Tables.Add(dt);
                    //添加列
                    foreach (DataColumn dc in ds.Tables["T_File"].Columns)
                    {
                        // Columns already in the relation table, such as F_File_ID, are kept with
                        // their own type. Only the missing ones are added, with the T_File type.
                        if (!dt.Columns.Contains(dc.ColumnName))
                        {
                            dt.Columns.Add(dc.ColumnName, dc.DataType);
                        }
                    }
                    Dictionary<string, DataRow> dicFile = new Dictionary<string, DataRow>();
                    foreach (DataRow dr in ds.Tables["T_File"].Rows)
                    {
                        // The first T_File row for each F_File_ID is kept, and later duplicates
                        // are ignored.
                        if (!dicFile.ContainsKey(dr["F_File_ID"].ToString()))
                        {
                            dicFile.Add(dr["F_File_ID"].ToString(), dr);
                        }
                    }
                    // Example: a relation row with F_File_ID X gets every T_File column copied
                    // from X's row, shared columns included. Relation rows with no matching file
                    // keep DBNull in the added columns.
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dicFile.ContainsKey(dr["F_File_ID"].ToString()))
                        {
                            foreach (DataColumn dc in ds.Tables["T_File"].Columns)
                            {
                                dr[dc.ColumnName] = dicFile[dr["F_File_ID"].ToString()][dc.ColumnName];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // Runs only on the success path; an exception return skips it.
            GC.Collect();
            return DataLayerResult.OK;
        }

        public DataLayerResult SetSnapFileName(string F_FilePath, string F_SnapFileName)
        {
            try
            {
                // 0 triggers one ticket refresh and a retry. -1 is returned at once as
                // NonExistentLink without a retry, a 0 after the retry becomes NCF, and any other
                // value counts as OK.
                int snapFileName = m_WsData.SetSnapFileName(m_Ticket, F_FilePath, F_SnapFileName);
                if (snapFileName == 0)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    snapFileName = m_WsData.SetSnapFileName(m_Ticket, F_FilePath, F_SnapFileName);
                }
                switch (snapFileName)
                {
                    case 0:
                        return DataLayerResult.NCF;
                    case -1:
                        return DataLayerResult.NonExistentLink;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        public DataLayerResult SetStatus(string F_File_IDs, string F_Status)
        {
            try
            {
                // Same result rule as SetSnapFileName: 0 retries once and then means NCF, -1 means
                // NonExistentLink, and anything else is OK.
                int status = m_WsData.SetStatus(m_Ticket, F_File_IDs, F_Status);
                if (status == 0)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    status = m_WsData.SetStatus(m_Ticket, F_File_IDs, F_Status);
                }
                switch (status)
                {
                    case 0:
                        return DataLayerResult.NCF;
                    case -1:
                        return DataLayerResult.NonExistentLink;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        public DataLayerResult DeleteUpdoadFile(string F_File_IDs)
        {
            try
            {
                // Same result rule as SetStatus, with the file ids passed through as one string.
                int status = m_WsData.DeleteUpdoadFile(m_Ticket, F_File_IDs);
                if (status == 0)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    status = m_WsData.DeleteUpdoadFile(m_Ticket, F_File_IDs);
                }
                switch (status)
                {
                    case 0:
                        return DataLayerResult.NCF;
                    case -1:
                        return DataLayerResult.NonExistentLink;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        public DataLayerResult UpdateDataTable(System.Data.DataSet ds, string destinationTableName)
        {
            try
            {
                // The DataSet is zipped once and the same buffer is sent on the retry. Only 0
                // counts as failure; any other value, negative included, returns OK.
                byte[] buffer = ZipUtils.Zipbuffer(ds);
                int i = m_WsData.UpdateDataTable(m_Ticket, buffer, destinationTableName);
                if (i == 0)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    i = m_WsData.UpdateDataTable(m_Ticket, buffer, destinationTableName);
                    if (i == 0)
                    {
                        return DataLayerResult.NetError;
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 获取表格结构信息
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="keyColumn"></param>
        /// <returns></returns>
        public DataLayerResult GetTableStructure(string tableName, string keyColumn)
        {
            DataSet ds;
            try
            {

                byte[] buffer = m_WsData.GetTableStructure(m_Ticket, tableName, keyColumn);
                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;
                    buffer = m_WsData.GetTableStructure(m_Ticket, tableName, keyColumn);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);

                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }



            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // DsTableStructure is replaced only after a successful unzip, so a failure keeps the
            // earlier structure.
            DsTableStructure = ds;
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 构建OCR索引数据库
        /// </summary>
        /// <param name="F_Manufacturer_ID"></param>
        /// <returns></returns>
        public string BuildIndexDB(string F_Manufacturer_ID)
        {

            try
            {
                string ret = m_WsData.BuildIndexDB(m_Ticket, F_Manufacturer_ID);
                // The reply text is checked for this error prefix; on a match the ticket is
                // refreshed and the single retry's text is returned unchecked. A null reply
                // throws, and every exception comes back as ex.ToString(), so callers see errors
                // only as text.
                if (ret.StartsWith("Error:认证失败"))
                {
                    if (GetAuthorizationTicket() != DataLayerResult.OK) return "获得Ticket失败！";
                    return m_WsData.BuildIndexDB(m_Ticket, F_Manufacturer_ID);
                }
                else
                {
                    return ret;
                }
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// 获取上传文件记录
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataLayerResult GetUploadFileList(out DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer = m_WsData.GetUploadFileList(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    buffer = m_WsData.GetUploadFileList(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);

                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        public DataLayerResult GetFileDs2(string F_Class_ID, string F_InnerModel, string[] F_DocTypes, int F_IsProduct, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer;
                try
                {
                    // Same socket-first, web-service-fallback flow as GetBinaryFile, sharing the
                    // same _useSocketAsync flag.
                    buffer = _useSocketAsync ? GetFileDs2Async(m_Ticket, F_Class_ID, F_InnerModel, F_DocTypes, F_IsProduct) : m_WsData.GetFileDs2(m_Ticket, F_Class_ID, F_InnerModel, F_DocTypes, F_IsProduct);
                }
                catch
                {
                    _useSocketAsync = false;
                    buffer = m_WsData.GetFileDs2(m_Ticket, F_Class_ID, F_InnerModel, F_DocTypes, F_IsProduct);
                }

                if (buffer == null)
                {
                    DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr != DataLayerResult.OK) return dlr;

                    // The retry runs outside the inner catch, so a socket exception here skips the
                    // fallback and goes to HandleException.
                    buffer = _useSocketAsync ? GetFileDs2Async(m_Ticket, F_Class_ID, F_InnerModel, F_DocTypes, F_IsProduct) : m_WsData.GetFileDs2(m_Ticket, F_Class_ID, F_InnerModel, F_DocTypes, F_IsProduct);
                    if (buffer == null)
                    {
                        return DataLayerResult.NetError;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);

                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return DataLayerResult.OK;
        }
        /// <summary>
        /// Sends five parameters over a new SocketClient. The document types are joined with "|",
        /// and F_IsProduct is sent as four bytes from BitConverter in machine byte order. A null
        /// F_DocTypes makes string.Join throw, which the caller's inner catch treats like a socket
        /// failure.
        /// </summary>
        private byte[] GetFileDs2Async(string m_Ticket, string F_Class_ID, string F_InnerModel, string[] F_DocTypes, int F_IsProduct)
        {
            byte[] buffer = null;

            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort sendCmd, revCmd;
                byte[][] revParams;
                var args = new byte[][] { System.Text.Encoding.UTF8.GetBytes(m_Ticket), System.Text.Encoding.UTF8.GetBytes(F_Class_ID), System.Text.Encoding.UTF8.GetBytes(F_InnerModel), System.Text.Encoding.UTF8.GetBytes(string.Join("|", F_DocTypes)), BitConverter.GetBytes(F_IsProduct) };
                client.SendReceive(0x0001, 0x0046, args, out sendCmd, out revCmd, out revParams);
                // Uses the same acceptance check as GetBinaryFileAsync: at least two parameters
                // and 0x0001 in the first. Otherwise it returns null, and the caller takes the
                // ticket refresh path.
                if (revParams != null && revParams.Length > 1 && BitConverter.ToUInt16(revParams[0], 0) == 0x0001)
                {
                    buffer = revParams[1];
                }
            }
            return buffer;
        }
    }
}
