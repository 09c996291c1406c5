/*
 * Reads product, appendix, replacement and class-selection data from a remote data service and
 * uploads price, appendix, name and ID-relation changes, storing results in DataSet fields of the
 * shared DataLayer2 instance. Most calls pass m_Ticket to m_WsData. On a null reply, a zero count
 * or an empty id, they call GetAuthorizationTicket and retry once before returning
 * WebService_Error. DataSets travel both ways as ZipUtils-compressed byte arrays. Four reads try a
 * SocketClient path first while _useSocketAsync is set; an exception there clears that shared
 * flag, and nothing here sets it back. Exceptions inside the try blocks become results through
 * HandleException.
 */
using DevComponents.DotNetBar;
using Velnera.Common.DB;
using Velnera.Common.DataWS;
using Velnera.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using Newtonsoft.Json;
using Utils.SocketAsync;
using System.Xml.Serialization;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        /// <summary>
        /// 查询物料（订阅数据下载使用，给定特定物料的型号）
        /// </summary>
        /// <param name="F_Model"></param>
        /// <returns></returns>
        public Velnera.Utils.DataLayerResult GetProductAndAppendix(string F_Model, bool multi)
        {
            // A null reply leads to GetAuthorizationTicket and one retry with m_Ticket as it then
            // stands. A second null returns WebService_Error, and a failed ticket request returns
            // its own result. On success the unzipped DataSet replaces DsProductAndAppendix
            // outright, so earlier results are not kept.
            try
            {
                byte[] array = this.m_WsData.GetProductAndAppendix(this.m_Ticket, F_Model, multi);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetProductAndAppendix(this.m_Ticket, F_Model, multi);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
                else
                {
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
            }

            catch (Exception ex)
            {
                // Any exception, including one from unzipping, ends here, and DsProductAndAppendix
                // keeps whatever it held before.
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 查询多个物料（物料清单，点击确认时，带出物料信息）
        /// </summary>
        /// <param name="F_ModelList"></param>
        /// <returns></returns>
        public DataLayerResult GetProductAndAppendixs(List<string> F_ModelList)
        {
            try
            {
                // Builds a one-table DataSet of (F_Model, F_Manufacturer) pairs that is zipped and
                // sent as the request body, so the whole list travels as one compressed buffer.
                DataSet ds = new DataSet();
                ds.Tables.Add(new System.Data.DataTable());
                ds.Tables[0].Columns.Add("F_Model", typeof(string));
                ds.Tables[0].Columns.Add("F_Manufacturer", typeof(string));

                foreach (var item in F_ModelList)
                {
                    System.Data.DataRow dr = ds.Tables[0].NewRow();
                    // Each entry is split at its first "≌": "X100≌K" gives model "X100" and
                    // manufacturer "K", while "X100≌" gives an empty manufacturer because the
                    // index plus one equals the length. An entry with no "≌" makes IndexOf return
                    // -1, so Substring throws and the whole call returns through HandleException.
                    dr["F_Model"] = item.Substring(0, item.IndexOf("≌"));
                    dr["F_Manufacturer"] = item.IndexOf("≌") + 1 < item.Length ? item.Substring(item.IndexOf("≌") + 1) : "";
                    ds.Tables[0].Rows.Add(dr);
                }

                // The zipped request is built once and reused unchanged for the retry.
                byte[] _buffercompress = Velnera.Utils.ZipUtils.Zipbuffer(ds);
                byte[] array = this.m_WsData.GetProductAndAppendixs(this.m_Ticket, _buffercompress);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetProductAndAppendixs(this.m_Ticket, _buffercompress);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
                else
                {
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
            }

            catch (Exception ex)
            {
                // DsProductAndAppendix keeps its previous content when the request, the retry or
                // the unzip throws.
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Looks up product and appendix data for one model and F_Factory_ID, over the socket path
        /// while _useSocketAsync is set and over m_WsData otherwise; the reply replaces
        /// DsProductAndAppendix.
        /// </summary>
        public DataLayerResult GetMyProductAndAppendix(string F_Model, string F_Factory_ID)
        {
            try
            {
                byte[] array;
                try
                {
                    // An exception from either transport lands in the catch below, which clears
                    // _useSocketAsync for the whole instance and repeats the request on the web
                    // service; an exception from that second call escapes to the outer catch.
                    array = _useSocketAsync ? GetMyProductAndAppendixAsync(m_Ticket, F_Model, F_Factory_ID) : this.m_WsData.GetMyProductAndAppendix(this.m_Ticket, F_Model, F_Factory_ID);
                }
                catch
                {
                    _useSocketAsync = false; 
                    array = this.m_WsData.GetMyProductAndAppendix(this.m_Ticket, F_Model, F_Factory_ID);
                }
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    // The retry picks its transport from _useSocketAsync as it now stands and has
                    // no fallback of its own, so a socket exception here goes to HandleException.
                    array = _useSocketAsync ? GetMyProductAndAppendixAsync(m_Ticket, F_Model, F_Factory_ID) : this.m_WsData.GetMyProductAndAppendix(this.m_Ticket, F_Model, F_Factory_ID);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
                else
                {
                    this.DsProductAndAppendix = ZipUtils.UnZipbuffer(array);
                }
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Sends the ticket, model and factory id as three UTF-8 parts through a SocketClient
        /// opened for this one request and disposed by the using block. It returns the second reply
        /// part only when there are at least two parts and the first reads as the 16-bit value 1.
        /// Otherwise it returns null, which the caller treats like a null web-service reply.
        /// </summary>
        private byte[] GetMyProductAndAppendixAsync(string m_Ticket, string F_Model, string F_Factory_ID)
        {
            byte[] data = null;
            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort handler, request, response;
                byte[][] results;
                byte[][] context = new byte[][] { Encoding.UTF8.GetBytes(m_Ticket), Encoding.UTF8.GetBytes(F_Model), Encoding.UTF8.GetBytes(F_Factory_ID) };
                client.SendReceive(1, 180, context, out handler, out request, out results);
                if (results != null && results.Length > 1)
                {
                    // BitConverter reads results[0] in machine byte order; a first part shorter
                    // than two bytes makes ToUInt16 throw, and the caller's catch then switches to
                    // the web service.
                    if (BitConverter.ToUInt16(results[0], 0) == 1)
                    {
                        data = results[1];
                    }
                }
            }
            return data;
        }

        //为突破IIS请求大小8M的限制 
        public DataLayerResult GetMyProductAndAppendixs(List<string> F_ModelList, string F_Factory_ID)
        {
            // Sends the model list as a zipped DataSet body, then reshapes the reply so each
            // product row is keyed by a combined "model≌manufacturer" string in F_Model, the same
            // form as the entries the caller passed in.
            byte[] array = null;
            DataSet dataSet;
            try
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(new System.Data.DataTable());
                ds.Tables[0].Columns.Add("F_Model", typeof(string));
                ds.Tables[0].Columns.Add("F_Manufacturer", typeof(string));

                foreach (var item in F_ModelList)
                {
                    System.Data.DataRow dr = ds.Tables[0].NewRow();
                    dr["F_Model"] = item.Substring(0, item.IndexOf("≌"));
                    dr["F_Manufacturer"] = item.IndexOf("≌") + 1 < item.Length ? item.Substring(item.IndexOf("≌") + 1) : "";
                    ds.Tables[0].Rows.Add(dr);
                }

                byte[] _bufferbase = Velnera.Utils.ZipUtils.Zipbuffer(ds);
                array = this.m_WsData.GetMyProductAndAppendixs(this.m_Ticket, _bufferbase, F_Factory_ID);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetMyProductAndAppendixs(this.m_Ticket, _bufferbase, F_Factory_ID);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    else
                    {
                        dataSet = ZipUtils.UnZipbuffer(array);
                    }
                }
                else
                {
                    dataSet = ZipUtils.UnZipbuffer(array);
                }
                // Reshaping runs only when the first table has rows; otherwise the unzipped reply
                // is stored as it came.
                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    // Clone copies the schema without rows, so dsnew starts empty with the reply's
                    // columns.
                    DataSet dsnew = dataSet.Clone();
                    // Requested entries with no manufacturer get one row keyed "model≌". That row
                    // is the first server row for the model whose F_Manufacturer_Name is blank, or
                    // else the first row for that model. Two identical entries of this kind add
                    // two such rows.
                    foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                    {
                        if (row["F_Manufacturer"].ToString() == "")
                        {
                            // Single quotes are doubled so a model containing a quote stays one
                            // string literal in the Select filter expression.
                            System.Data.DataRow[] drows = dataSet.Tables[0].Select("F_Model='" + row["F_Model"].ToString().Replace("'", "''") + "'");
                            if (drows.Length > 0)
                            {
                                bool _f = false;
                                foreach (var r in drows)
                                {
                                    if (r["F_Manufacturer_Name"].ToString().Trim() == "")
                                    {
                                        dsnew.Tables[0].Rows.Add(r.ItemArray);
                                        _f = true;
                                        break;
                                    }
                                }
                                if (_f == false)
                                {
                                    dsnew.Tables[0].Rows.Add(drows[0].ItemArray);
                                }
                                // The key is set on the row just added, which is the last row of
                                // dsnew, so this must follow the Add above.
                                dsnew.Tables[0].Rows[dsnew.Tables[0].Rows.Count - 1]["F_Model"] = dsnew.Tables[0].Rows[dsnew.Tables[0].Rows.Count - 1]["F_Model"] + "≌";
                            }
                        }
                    }

                    // Every server row then gets a key for each form of the manufacturer name. For
                    // model M1 with F_Manufacturer_ShortName "S" and F_Manufacturer_Name "S Full",
                    // dsnew gains "M1≌S" and "M1≌S Full"; with both names "S" it gains only
                    // "M1≌S". With both blank it gains nothing here and is reachable only through
                    // the "model≌" rows added above.
                    foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Trim makes a short name made of spaces count as blank.
                        if (row["F_Manufacturer_ShortName"].ToString().Trim() != "")
                        {
                            dsnew.Tables[0].Rows.Add(row.ItemArray);
                            dsnew.Tables[0].Rows[dsnew.Tables[0].Rows.Count - 1]["F_Model"] = dsnew.Tables[0].Rows[dsnew.Tables[0].Rows.Count - 1]["F_Model"] + "≌" + dsnew.Tables[0].Rows[dsnew.Tables[0].Rows.Count - 1]["F_Manufacturer_ShortName"];
                        }
                        // ItemArray is read after this rewrite, so the copy added below carries
                        // the full-name key.
                        row["F_Model"] = row["F_Model"].ToString() + "≌" + row["F_Manufacturer_Name"].ToString().Trim();
                        // Kept under the full name too, unless the short-name copy already has that key.
                        if (row["F_Manufacturer_Name"].ToString().Trim() != row["F_Manufacturer_ShortName"].ToString().Trim())
                        {
                            dsnew.Tables[0].Rows.Add(row.ItemArray);
                        }
                    }
                    // The rows collected in dsnew, the rewritten originals among them, replace the
                    // server's. dsnew was cloned from dataSet, so both share the same schema.
                    dataSet.Clear();
                    dataSet.Merge(dsnew);
                }
            }
            catch (Exception ex)
            {
                // An exception here, including one while reshaping, leaves DsProductAndAppendix
                // untouched.
                return this.HandleException(ex);
            }
            // Clear empties the old DataSet object before the field is pointed at the new one, so
            // any other reference to that object sees it emptied.
            this.DsProductAndAppendix.Clear();
            this.DsProductAndAppendix = dataSet;
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 查询替代品列表
        /// </summary>
        /// <param name="F_Model"></param>
        /// <returns></returns>
        public DataLayerResult GetReplaceProductList(string F_Manufacturer, string F_Model)
        {
            DataSet dataSet;
            try
            {
                // Same null-reply, ticket and single-retry pattern as the methods above; the
                // result goes to DsReplaceProduct.
                byte[] array = this.m_WsData.GetReplaceProductList(this.m_Ticket, F_Manufacturer, F_Model);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetReplaceProductList(this.m_Ticket, F_Manufacturer, F_Model);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    dataSet = ZipUtils.UnZipbuffer(array);
                }
                else
                {
                    dataSet = ZipUtils.UnZipbuffer(array);
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            // Clear then Merge keeps the same DsReplaceProduct object and replaces its rows, so
            // references held elsewhere see the new list.
            this.DsReplaceProduct.Clear();
            this.DsReplaceProduct.Merge(dataSet);
            return DataLayerResult.OK;
        }


        /// <summary>
        /// 查询产品库的查询结果
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <returns></returns>
        public DataLayerResult GetProductList(string queryString, int intPageSize, int intPage)
        {
            DataSet dataSet;
            int num;
            try
            {
                // Fetches one page of products for a query string and stores it in DsProduct, with
                // the total count in IntProductCount.
                byte[] array = this.m_WsData.GetPageProductList(this.m_Ticket, queryString, intPageSize, intPage);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetPageProductList(this.m_Ticket, queryString, intPageSize, intPage);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    dataSet = ZipUtils.UnZipbuffer(array);
                    if (dataSet.Tables.Count > 1)
                    {
                        num = Int32.Parse(dataSet.Tables[1].Rows[0][0].ToString());
                    }
                    else
                    {
                        num = this.m_WsData.GetProductListCount(this.m_Ticket, queryString);
                    }
                }
                else
                {
                    num = this.m_WsData.GetProductListCount(this.m_Ticket, queryString);
                    dataSet = ZipUtils.UnZipbuffer(array);
                    // The total is read from the first cell of the second table when the reply has
                    // one. Int32.Parse throws on a non-integer value, which ends in
                    // HandleException; without that table a separate GetProductListCount call
                    // supplies the total.
                    if (dataSet.Tables.Count > 1)
                    {
                        num = Int32.Parse(dataSet.Tables[1].Rows[0][0].ToString());
                    }
                    else
                    {
                        num = this.m_WsData.GetProductListCount(this.m_Ticket, queryString);
                    }
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            // DsProduct keeps the count table at index 1 as well, unlike the index-based searches
            // below, which remove it.
            this.DsProduct = dataSet.Copy();
            this.IntProductCount = num;
            return DataLayerResult.OK;

        }

        /// <summary>
        /// 查询产品库的查询结果
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <returns></returns>
        public DataLayerResult GetProductListFromIndex(QueryDTO dto, int intPageSize, int intPage)
        {
            //根据此次查询条件清除上次查询统计结果
            if (dto != null)
            {
                // The caller's dto is changed in place: on every call the order is forced to
                // p.F_TotalPrice with OrderType true, whatever the caller set.
                dto.OrderStr = "p.F_TotalPrice";
                dto.OrderType = true;
            }
            // Category counts are always reset, but manufacturer counts only when dto is null.
            // With a dto they keep their previous values unless the reply carries a
            // T_ManufacturerName table.
            this.DataTableProductCount.Clear();
            if (dto == null)
            {
                this.DataTableManufacturerName.Clear();
            }

            //开始查询操作
            DataSet dataSet;
            int num;
            try
            {
                byte[] array;
                try
                {
                    // Same transport choice and one-way fallback as GetMyProductAndAppendix, here
                    // falling back to GetPageProductListFromIndex24UGC.
                    array = _useSocketAsync ? GetPageProductListFromIndexAsync(m_Ticket, dto, intPageSize, intPage) : this.m_WsData.GetPageProductListFromIndex24UGC(this.m_Ticket, dto, intPageSize, intPage);
                }
                catch
                {
                    _useSocketAsync = false;
                    array = this.m_WsData.GetPageProductListFromIndex24UGC(this.m_Ticket, dto, intPageSize, intPage);
                }
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = _useSocketAsync ? GetPageProductListFromIndexAsync(m_Ticket, dto, intPageSize, intPage) : this.m_WsData.GetPageProductListFromIndex24UGC(this.m_Ticket, dto, intPageSize, intPage);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    dataSet = ZipUtils.UnZipbuffer(array);

                    //判断是否存在分页信息
                    if (dataSet.Tables.Count > 1)
                    {
                        // The second table holds the total in its first cell. A third table means
                        // category statistics are present, and a table named T_ManufacturerName,
                        // if any, becomes DataTableManufacturerName. Copies are taken, so these
                        // fields share no table with dataSet.
                        num = Int32.Parse(dataSet.Tables[1].Rows[0].ItemArray[0].ToString());
                        //判断是否存在分类统计信息
                        if (dataSet.Tables.Count > 2)
                        {
                            this.DataTableProductCount = dataSet.Tables[2].Copy();

                            //厂家分类统计信息
                            if (dataSet.Tables.Contains("T_ManufacturerName"))
                            {
                                this.DataTableManufacturerName = dataSet.Tables["T_ManufacturerName"].Copy();
                            }
                        }
                    }
                    else
                    {
                        // Without a paging table the total comes from a separate
                        // GetPageProductListCountFromIndex call with the same dto.
                        num = this.m_WsData.GetPageProductListCountFromIndex(this.m_Ticket, dto);
                    }
                }
                else
                {
                    dataSet = ZipUtils.UnZipbuffer(array);

                    //判断是否存在分页信息
                    if (dataSet.Tables.Count > 1)
                    {
                        num = Int32.Parse(dataSet.Tables[1].Rows[0].ItemArray[0].ToString());
                        //判断是否存在分类统计信息
                        if (dataSet.Tables.Count > 2)
                        {
                            this.DataTableProductCount = dataSet.Tables[2].Copy();

                            //厂家分类统计信息
                            if (dataSet.Tables.Contains("T_ManufacturerName"))
                            {
                                this.DataTableManufacturerName = dataSet.Tables["T_ManufacturerName"].Copy();
                            }
                        }
                    }
                    else
                    {
                        num = this.m_WsData.GetPageProductListCountFromIndex(this.m_Ticket, dto);
                    }
                }

            }
            catch (Exception ex)
            {
                // On any exception DsFrontProduct and IntProductCount keep their old values, but
                // DataTableProductCount has already been cleared.
                return this.HandleException(ex);
            }

            // IDs run on across pages: with intPageSize 20 and intPage 3 the rows get 41, 42, 43
            // and so on. This loop is outside the try, so its exceptions reach the caller.
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                dataSet.Tables[0].Rows[i]["ID"] = intPageSize * (intPage - 1) + (i + 1);
            }

            // Only the paging table at index 1 is dropped. Statistics tables, now one index lower,
            // stay in dataSet and are merged into DsFrontProduct with the products.
            if (dataSet.Tables.Count > 1)
            {
                dataSet.Tables.RemoveAt(1);
            }

            // Clear then Merge keeps the same DsFrontProduct object and replaces its contents.
            this.DsFrontProduct.Clear();
            this.DsFrontProduct.Merge(dataSet);
            this.IntProductCount = num;
            return DataLayerResult.OK;

        }

        /// <summary>
        /// Socket form of the index search. Page size and page number go as four-byte BitConverter
        /// values in machine byte order. A non-null dto adds a fourth part holding its
        /// XmlSerializer output, and a null dto sends only three parts. The reply is accepted under
        /// the same rule as in GetMyProductAndAppendixAsync.
        /// </summary>
        private byte[] GetPageProductListFromIndexAsync(string m_Ticket, QueryDTO dto, int intPageSize, int intPage)
        {
            byte[] data = null;
            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort handler, request, response;
                byte[][] results;
                if (dto != null)
                {
                    var serializer = new XmlSerializer(typeof(QueryDTO));
                    var stream = new MemoryStream();
                    serializer.Serialize(stream, dto);
                    byte[][] context = new byte[][] { Encoding.UTF8.GetBytes(m_Ticket), BitConverter.GetBytes(intPageSize), BitConverter.GetBytes(intPage), stream.ToArray() };
                    stream.Close();
                    client.SendReceive(1, 35, context, out handler, out request, out results);
                }
                else
                {
                    byte[][] context = new byte[][] { Encoding.UTF8.GetBytes(m_Ticket), BitConverter.GetBytes(intPageSize), BitConverter.GetBytes(intPage) };
                    client.SendReceive(1, 35, context, out handler, out request, out results);
                }
                if (results != null && results.Length > 1)
                {
                    if (BitConverter.ToUInt16(results[0], 0) == 1)
                    {
                        data = results[1];
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 查询产品库的查询结果
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <returns></returns>
        public DataLayerResult GetQueryProductListFromIndex(QueryDTO dto, int intPageSize, int intPage)
        {
            DataSet dataSet;
            int num;
            try
            {
                // Same page fetch as GetProductListFromIndex, but only over the web service and
                // without touching the caller's dto or the statistics tables; results go to
                // DsQueryProduct and IntQueryProductCount.
                byte[] array = this.m_WsData.GetPageProductListFromIndex(this.m_Ticket, dto, intPageSize, intPage);
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = this.m_WsData.GetPageProductListFromIndex(this.m_Ticket, dto, intPageSize, intPage);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                    dataSet = ZipUtils.UnZipbuffer(array);
                    if (dataSet.Tables.Count > 1)
                    {
                        num = Int32.Parse(dataSet.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        num = this.m_WsData.GetPageProductListCountFromIndex(this.m_Ticket, dto);
                    }
                }
                else
                {
                    dataSet = ZipUtils.UnZipbuffer(array);
                    if (dataSet.Tables.Count > 1)
                    {
                        num = Int32.Parse(dataSet.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        num = this.m_WsData.GetPageProductListCountFromIndex(this.m_Ticket, dto);
                    }
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }

            // Same page-wide numbering: page 2 with page size 10 starts at 11.
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                dataSet.Tables[0].Rows[i]["ID"] = intPageSize * (intPage - 1) + (i + 1);
            }

            // The count table is dropped so DsQueryProduct receives only the product rows and any
            // later tables.
            if (dataSet.Tables.Count > 1)
            {
                dataSet.Tables.RemoveAt(1);
            }

            this.DsQueryProduct.Clear();
            this.DsQueryProduct.Merge(dataSet);
            this.IntQueryProductCount = num;
            return DataLayerResult.OK;

        }

        /// <summary>
        /// Builds the class-selection DataSet for Class_ID, either from local caches when
        /// IsUseCache is set or from one web-service call; both paths end in DsData4ProductSelect.
        /// </summary>
        public DataLayerResult GetData4ProductSelect(string Class_ID)
        {
            DataSet dataSet;
            if (this.IsUseCache)
            {
                // Clone takes the cached class table's schema. The class row itself is added
                // first, then its children sorted by F_OrderID.
                DataTable t_Class = this.DsClassCache.Tables[0].Clone();

                foreach (DataRow row in this.DsClassCache.Tables[0].Select("F_Class_ID='" + Class_ID + "'"))
                {
                    System.Data.DataRow _row = (System.Data.DataRow)row;//需要添加的行
                    t_Class.Rows.Add(_row.ItemArray);
                }

                // Children are found by F_ParentID, so only one level below Class_ID is included.
                foreach (DataRow row in this.DsClassCache.Tables[0].Select("F_ParentID='" + Class_ID + "'", "F_OrderID"))
                {
                    System.Data.DataRow _row = (System.Data.DataRow)row;//需要添加的行
                    t_Class.Rows.Add(_row.ItemArray);
                }

                DataTable t_ClassAppend = new DataTable();
                DataTable t_ClassAppend_Value = new DataTable();
                DataTable t_ProductAppendix = new DataTable();
                DataTable t_Product = new DataTable();
                // With no matching class rows the other four tables stay empty and schema-less,
                // but DsData4ProductSelect still gets all five named tables.
                if (t_Class.Rows.Count > 0)
                {
                    List<string> lclassIDs = new List<string>();
                    foreach (DataRow row in t_Class.Rows)
                    {
                        lclassIDs.Add(row["F_Class_ID"].ToString());
                    }
                    // Each GetCacheDataList call gets a cache field by ref with a table name, a
                    // method name and a list of ids, and the first table of that cache is then
                    // copied. Append values are requested with the F_T_ClassAppend_ID values read
                    // from the append table, so this order must stay; the appendix and product
                    // tables use the class ids.
                    this.GetCacheDataList(ref this.DsClassAppendCache, T_CLASS_APPEND_TABLE_NAME, "GetClassAppendList2", lclassIDs);
                    t_ClassAppend = this.DsClassAppendCache.Tables[0].Copy();
                    List<string> laids = new List<string>();
                    foreach (DataRow row in t_ClassAppend.Rows)
                    {
                        laids.Add(row["F_T_ClassAppend_ID"].ToString());
                    }
                    this.GetCacheDataList(ref this.DsClassAppendValueCache, T_CLASS_APPEND_VALUE_TABLE_NAME, "GetClassAppendValueList2", laids);
                    t_ClassAppend_Value = this.DsClassAppendValueCache.Tables[0].Copy();
                    this.GetCacheDataList(ref this.DsProductAppendixCache, T_PRODUCT_APPENDIX_TABLE_NAME, "GetProductAppendixList2", lclassIDs);
                    t_ProductAppendix = this.DsProductAppendixCache.Tables[0].Copy();
                    this.GetCacheDataList(ref this.DsProductCache, T_PRODUCT_TABLE_NAME, "GetProductListAllInfo", lclassIDs);
                    t_Product = this.DsProductCache.Tables[0].Copy();
                }
                // A new DataSet is assigned rather than filled. The cache branch has no try, so an
                // exception here reaches the caller instead of HandleException.
                this.DsData4ProductSelect = new DataSet();

                // Each table is renamed before it is added, so it can be found in
                // DsData4ProductSelect under its T_..._TABLE_NAME constant.
                t_Class.TableName = T_CLASS_TABLE_NAME;
                this.DsData4ProductSelect.Tables.Add(t_Class);

                t_ClassAppend.TableName = T_CLASS_APPEND_TABLE_NAME;
                DsData4ProductSelect.Tables.Add(t_ClassAppend);

                t_ClassAppend_Value.TableName = T_CLASS_APPEND_VALUE_TABLE_NAME;
                DsData4ProductSelect.Tables.Add(t_ClassAppend_Value);

                t_ProductAppendix.TableName = T_PRODUCT_APPENDIX_TABLE_NAME;
                DsData4ProductSelect.Tables.Add(t_ProductAppendix);

                t_Product.TableName = T_PRODUCT_TABLE_NAME;
                DsData4ProductSelect.Tables.Add(t_Product);
            }
            else
            {
                try
                {
                    // Same null-reply, ticket and single-retry pattern; a copy of the unzipped
                    // reply becomes DsData4ProductSelect.
                    byte[] array = this.m_WsData.GetData4ProductSelect(this.m_Ticket, Class_ID);
                    if (array == null)
                    {
                        DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                        if (authorizationTicket != DataLayerResult.OK)
                        {
                            return authorizationTicket;
                        }
                        array = this.m_WsData.GetData4ProductSelect(this.m_Ticket, Class_ID);
                        if (array == null)
                        {
                            return DataLayerResult.WebService_Error;
                        }
                        dataSet = ZipUtils.UnZipbuffer(array);
                    }
                    else
                    {
                        dataSet = ZipUtils.UnZipbuffer(array);
                    }
                }
                catch (Exception ex)
                {
                    return this.HandleException(ex);
                }
                this.DsData4ProductSelect = dataSet.Copy();
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Fetches class-selection data through the socket path or GetData4ProductSelect3. The
        /// reply is a length-prefixed pair of compressed blocks, each decoded with UnZipbuffer2.
        /// </summary>
        public DataLayerResult GetData4ProductSelect2(string Class_ID)
        {
            DataSet dataSet = null;
            try
            {
                byte[] array;
                try
                {
                    // Same transport choice and one-way fallback as GetMyProductAndAppendix.
                    array = _useSocketAsync ? GetData4ProductSelect2Async(m_Ticket, Class_ID) : this.m_WsData.GetData4ProductSelect3(this.m_Ticket, Class_ID);
                }
                catch
                {
                    _useSocketAsync = false;
                    array = this.m_WsData.GetData4ProductSelect3(this.m_Ticket, Class_ID);
                }
                if (array == null)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    array = _useSocketAsync ? GetData4ProductSelect2Async(m_Ticket, Class_ID) : this.m_WsData.GetData4ProductSelect3(this.m_Ticket, Class_ID);
                    if (array == null)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }
                // The reply starts with a four-byte little-endian length N, then N bytes of the
                // first compressed DataSet, then any remaining bytes as a second one. For a
                // 1004-byte reply with N = 600, bytes 4 to 603 form the first block and the 400
                // bytes from index 604 form the second.
                if (array != null)
                {
                    // On a big-endian machine the prefix bytes are reversed in place so
                    // BitConverter reads them as little-endian; only these four bytes change, and
                    // neither block includes them.
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(array, 0, 4);
                    int _bufferbaselen = BitConverter.ToInt32(array, 0);
                    // N must be positive and fit in the bytes after the prefix; otherwise dataSet
                    // stays null.
                    if (_bufferbaselen > 0 && _bufferbaselen <= array.Length - 4)
                    {
                        byte[] _bufferbase = new byte[_bufferbaselen];

                        Array.Copy(array, 4, _bufferbase, 0, _bufferbaselen);
                        dataSet = Velnera.Utils.ZipUtils.UnZipbuffer2(_bufferbase);

                        // When N fills the rest of the reply there is no second block, and the
                        // first DataSet is used alone.
                        if (array.Length - 4 - _bufferbaselen > 0)
                        {
                            byte[] _buffercompress = new byte[array.Length - 4 - _bufferbaselen];
                            Array.Copy(array, 4 + _bufferbaselen, _buffercompress, 0, array.Length - 4 - _bufferbaselen);
                            DataSet dsnew = Velnera.Utils.ZipUtils.UnZipbuffer2(_buffercompress);
                            // Merge adds the second block's tables and rows into the first
                            // DataSet.
                            dataSet.Merge(dsnew);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }

            // A reply with an invalid length prefix leaves dataSet null: the service's answer is unusable.
            if (dataSet == null)
            {
                return DataLayerResult.WebService_Error;
            }
            this.DsData4ProductSelect = dataSet.Copy();
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Sends the ticket and Class_ID as two UTF-8 parts over a one-request SocketClient and
        /// accepts the reply under the same rule as GetMyProductAndAppendixAsync.
        /// </summary>
        private byte[] GetData4ProductSelect2Async(string m_Ticket, string Class_ID)
        {
            byte[] data = null;
            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort handler, request, response;
                byte[][] results;
                byte[][] context = new byte[][] { Encoding.UTF8.GetBytes(m_Ticket), Encoding.UTF8.GetBytes(Class_ID) };
                client.SendReceive(1, 50, context, out handler, out request, out results);
                if (results != null && results.Length > 1)
                {
                    if (BitConverter.ToUInt16(results[0], 0) == 1)
                    {
                        data = results[1];
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Zips ds and sends it with F_Class_ID. A zero return from UpdatePrice leads to the ticket
        /// request and one retry, and any nonzero number counts as success without being used
        /// further.
        /// </summary>
        public DataLayerResult UpdatePrice(System.Data.DataSet ds, string F_Class_ID)
        {
            try
            {
                byte[] array = ZipUtils.Zipbuffer(ds);                    //将数据集压缩成Byte数组
                int num = this.m_WsData.UpdatePrice(this.m_Ticket, array, F_Class_ID);
                if (num == 0)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    num = this.m_WsData.UpdatePrice(this.m_Ticket, array, F_Class_ID);
                    if (num == 0)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Same zero-means-retry pattern as UpdatePrice, sent through UpdateProductAppendix with
        /// the class id.
        /// </summary>
        public DataLayerResult UpdateProductAppendix(System.Data.DataSet ds, string F_Class_ID)
        {
            try
            {
                byte[] array = ZipUtils.Zipbuffer(ds);                    //将数据集压缩成Byte数组
                int num = this.m_WsData.UpdateProductAppendix(this.m_Ticket, array, F_Class_ID);
                if (num == 0)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    num = this.m_WsData.UpdateProductAppendix(this.m_Ticket, array, F_Class_ID);
                    if (num == 0)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 更新配件默认价格
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataLayerResult UpdateAppendixPrice(System.Data.DataSet ds)
        {
            // No class id is sent here; a zero reply is handled as in UpdatePrice.
            try
            {
                byte[] array = ZipUtils.Zipbuffer(ds);        //将数据集压缩成Byte数组
                int num = this.m_WsData.UpdateAppendixPrice(this.m_Ticket, array);
                if (num == 0)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    num = this.m_WsData.UpdateAppendixPrice(this.m_Ticket, array);
                    if (num == 0)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// 更新产品名称重新匹配解析ID
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public DataLayerResult UpdateProductName(System.Data.DataSet ds)
        {
            // Same zipped upload and zero-means-retry pattern, through UpdateProductName.
            try
            {
                byte[] array = ZipUtils.Zipbuffer(ds);        //将数据集压缩成Byte数组
                int num = this.m_WsData.UpdateProductName(this.m_Ticket, array);
                if (num == 0)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    num = this.m_WsData.UpdateProductName(this.m_Ticket, array);
                    if (num == 0)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        //应用程序复制过来的供应商产品ID和型号的关系方法
        public DataLayerResult UpdateCustomIDRelations(System.Data.DataSet ds)
        {
            // Same zipped upload and zero-means-retry pattern, through UpdateCustomIDRelations.
            try
            {
                byte[] array = ZipUtils.Zipbuffer(ds);        //将数据集压缩成Byte数组
                int num = this.m_WsData.UpdateCustomIDRelations(this.m_Ticket, array);
                if (num == 0)
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    num = this.m_WsData.UpdateCustomIDRelations(this.m_Ticket, array);
                    if (num == 0)
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }

            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }

        /// <summary>
        /// Deletes the cached T_Product rows of one class through SQLiteHelper4Cache. A null id
        /// becomes an empty string, and single quotes are doubled before the id goes into the SQL
        /// literal.
        /// </summary>
        private void DeleteCacheProduct(string F_Class_ID)
        {
            string cmdText = "delete from T_Product where F_Class_ID = '" + (F_Class_ID ?? "").Replace("'", "''") + "';";
            SQLiteHelper4Cache.ExecuteNonQuery2(cmdText, null);
        }

        /// <summary>
        /// Same delete for the cached T_ProductAppendix rows of one class, with the same null and
        /// quote handling.
        /// </summary>
        private void DeleteCacheProductAppendix(string F_Class_ID)
        {
            string cmdText = "delete from T_ProductAppendix where F_Class_ID = '" + (F_Class_ID ?? "").Replace("'", "''") + "';";
            SQLiteHelper4Cache.ExecuteNonQuery2(cmdText, null);
        }

        /// <summary>
        /// 根据分类ID和物料名称查询物料ID
        /// </summary>
        /// <param name="F_Class_ID"></param>
        /// <param name="F_InnerModel"></param>
        /// <param name="F_Product_ID"></param>
        /// <returns></returns>
        public DataLayerResult GetProductID(string F_Class_ID, string F_InnerModel, ref string F_Product_ID)
        {
            // An empty id leads to the ticket request and one retry, and a second empty id returns
            // WebService_Error. Because F_Product_ID is a ref parameter, the caller also sees that
            // empty value.
            try
            {
                try
                {
                    // Same transport choice and one-way fallback to the web service as
                    // GetMyProductAndAppendix.
                    F_Product_ID = _useSocketAsync ? GetProductIDAsync(m_Ticket, F_Class_ID, F_InnerModel) : this.m_WsData.GetProductID(this.m_Ticket, F_Class_ID, F_InnerModel);
                }
                catch
                {
                    _useSocketAsync = false;
                    F_Product_ID = this.m_WsData.GetProductID(this.m_Ticket, F_Class_ID, F_InnerModel);
                }
                if (F_Product_ID == "")
                {
                    DataLayerResult authorizationTicket = this.GetAuthorizationTicket();
                    if (authorizationTicket != DataLayerResult.OK)
                    {
                        return authorizationTicket;
                    }
                    F_Product_ID = _useSocketAsync ? GetProductIDAsync(m_Ticket, F_Class_ID, F_InnerModel) : this.m_WsData.GetProductID(this.m_Ticket, F_Class_ID, F_InnerModel);
                    if (F_Product_ID == "")
                    {
                        return DataLayerResult.WebService_Error;
                    }
                }
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
            return DataLayerResult.OK;
        }
    }
}
