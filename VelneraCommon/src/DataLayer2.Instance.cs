/*
 * Part of the DataLayer2 singleton: it configures the web-service and socket endpoints and loads
 * reference data and product lists into public DataSet fields that other code reads. getInstance
 * must run first: it creates the single instance, builds the service URLs, derives the socket host
 * and starts a background probe that turns on the socket path. Each data method tries the socket
 * client when the static _useSocketAsync flag is set, or the DataService web service otherwise. A
 * null or empty reply is followed by GetAuthorizationTicket and one retry. Exceptions are passed
 * to HandleException, and results are stored on the instance's fields.
 */
#region

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.Services;
using Velnera.Common.AuthWS;
using Velnera.Common.DataWS;
using Velnera.Utils;
using log4net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Velnera.Common
{
    /// <summary>
    /// 调用后台业务逻辑服务的接口。
    /// </summary>
    public partial class DataLayer2
    {
        #region 构造函数以及单实例模式

        /// <summary>
        /// 获取产品型号列表
        /// </summary>
        /// <param name="F_Class_ID">分类ID</param>
        /// <param name="F_InnerModel">关键字</param>
        /// <returns></returns>
        private string GetProductIDAsync(string m_Ticket, string F_Class_ID, string F_InnerModel)
        {
            // Stays empty unless the server answers with a success status and a payload, so
            // callers cannot tell an empty result from a failed call.
            string strProductId = "";
            // Each call opens its own connection to the host and port set up by getInstance and
            // the constructor; the using block closes it even when SendReceive throws.
            using (global::Utils.SocketAsync.SocketClient c = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                // The request is one byte-array frame per argument, UTF-8 encoded, in the order
                // ticket, class ID, inner-model keyword.
                byte[][] req = new byte[3][];
                req[0] = System.Text.Encoding.UTF8.GetBytes(m_Ticket);
                req[1] = System.Text.Encoding.UTF8.GetBytes(F_Class_ID);
                req[2] = System.Text.Encoding.UTF8.GetBytes(F_InnerModel);
                ushort respCmd, respTaskID;
                byte[][] resp;
                c.SendReceive((ushort)global::Utils.SocketAsync.Protocol.CmdMainType.Data, (ushort)global::Utils.SocketAsync.Protocol.DataCmdChidType.GetProductIDAndInnerModelList, req, out respCmd, out respTaskID, out resp);
                // Response frame 0 holds a UInt16 status code and frame 1 the payload; both frames
                // must be present, and the status must equal Success before frame 1 is read.
                if (resp != null && resp.Length > 1 && BitConverter.ToUInt16(resp[0], 0) == (ushort)global::Utils.SocketAsync.Protocol.ErrorCodeType.Success)
                {
                    strProductId = System.Text.Encoding.UTF8.GetString(resp[1]);
                }
            }
            return strProductId;
        }

        /// <summary>
        /// 获取产品型号列表
        /// </summary>
        /// <param name="F_Class_ID">分类ID</param>
        /// <param name="ds">输出参数型号列表</param>
        /// <returns></returns>
        public DataLayerResult GetProductIDs(string F_Class_ID, out DataSet ds)
        {
            // The out parameter is set before anything can fail, so every early return leaves ds
            // as null.
            ds = null;
            try
            {
                byte[] o;
                // This inner try only covers the first request: any exception there, from the
                // socket or the web service, is swallowed and the web service is called again.
                try
                {
                    o = _useSocketAsync ? this.GetProductIDsAsync(m_Ticket, F_Class_ID) : m_WsData.GetProductIDs2(m_Ticket, F_Class_ID);
                }
                catch
                {
                    // _useSocketAsync is static, so this one failure moves every later call by
                    // every method to the web-service path until SetSocketAsync's probe sets it
                    // again.
                    _useSocketAsync = false;
                    o = m_WsData.GetProductIDs2(m_Ticket, F_Class_ID);
                }
                // A null buffer is treated as a rejected ticket. The ticket is renewed and the
                // request repeated once, and if the second attempt is also null the result is
                // Failure.
                if (o == null)
                {
                    DataLayerResult tResult = GetAuthorizationTicket();
                    if (tResult != DataLayerResult.Success)
                        return tResult;
                    // The retry uses m_Ticket as it stands after GetAuthorizationTicket, and it
                    // follows the transport flag that the catch above may have changed.
                    o = _useSocketAsync ? this.GetProductIDsAsync(m_Ticket, F_Class_ID) : m_WsData.GetProductIDs2(m_Ticket, F_Class_ID);
                    if (o == null)
                    {
                        return DataLayerResult.Failure;
                    }
                    // The payload is a compressed buffer; UnZipbuffer2 turns it into the DataSet
                    // handed back to the caller. Any exception from it goes to HandleException
                    // below.
                    ds = ZipUtils.UnZipbuffer2(o);
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer2(o);
                }
            }
            catch (Exception E)
            {
                return HandleException(E);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// 获取产品型号列表(异步版本)
        /// </summary>
        /// <param name="F_Class_ID">分类ID</param>
        /// <returns></returns>
        private byte[] GetProductIDsAsync(string m_Ticket, string F_Class_ID)
        {
            // Returns null on any non-success status or short response, which GetProductIDs reads
            // as its signal to renew the ticket.
            byte[] bf = null;
            using (global::Utils.SocketAsync.SocketClient c = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                // Two frames are sent, the ticket and the class ID, each UTF-8 encoded.
                byte[][] req = new byte[2][];
                req[0] = System.Text.Encoding.UTF8.GetBytes(m_Ticket);
                req[1] = System.Text.Encoding.UTF8.GetBytes(F_Class_ID);
                ushort respCmd, respTaskID;
                byte[][] resp;
                c.SendReceive((ushort)global::Utils.SocketAsync.Protocol.CmdMainType.Data, (ushort)global::Utils.SocketAsync.Protocol.DataCmdChidType.GetProductIDAndInnerModels, req, out respCmd, out respTaskID, out resp);
                if (resp != null && resp.Length > 1 && BitConverter.ToUInt16(resp[0], 0) == (ushort)global::Utils.SocketAsync.Protocol.ErrorCodeType.Success)
                {
                    // The raw compressed payload is returned as is; decompression happens in
                    // GetProductIDs.
                    bf = resp[1];
                }
            }
            return bf;
        }

        /// <summary>
        /// 获取一些初始化数据，如：产品分类列表、产品类型列表，这些数据会用到缓存中
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetInitDataList4Json()
        {
            // With caching on, the data comes from the local cache tables, with no service call.
            // The working sets are copies of the caches, so changes to DsCategory or
            // DsManufacturer leave the cache unchanged.
            if (IsUseCache)//启用缓存
            {
                GetCacheDataListALL(ref DsCategoryCache, T_CATEGORY_TABLE_NAME);
                this.DsCategory = DsCategoryCache.Copy();

                GetCacheDataListALL(ref DsManufacturerCache, T_MANUFACTURER_TABLE_NAME);
                this.DsManufacturer = DsManufacturerCache.Copy();

                // Only the class cache is loaded here; DsClass is filled later by
                // GetClassList4Json from this cache.
                GetCacheDataListALL(ref DsClassCache, T_CLASS_TABLE_NAME);
            }
            else
            {
                DataSet ds;

                try
                {

                    // This JSON variant always uses the web service; it has no socket path.
                    string str = m_WsData.GetInitDataList4Json(m_Ticket);
                   
                    
                    // An empty or null string counts as an expired ticket: the ticket is renewed
                    // and the call repeated once before Failure is returned.
                    if (string.IsNullOrEmpty(str))
                    {
                        DataLayerResult Result = GetAuthorizationTicket();
                        if (Result != DataLayerResult.Success)
                            return Result;
                        str = m_WsData.GetInitDataList4Json(m_Ticket);
                        if (string.IsNullOrEmpty(str))
                        {
                            return DataLayerResult.Failure;
                        }
                        ds = JsonConvert.DeserializeObject<DataSet>(str);
                    }
                    else
                    {
                        ds = JsonConvert.DeserializeObject<DataSet>(str);

                    }
                }
                catch (Exception E)
                {
                    return HandleException(E);
                }

                // The reply must contain tables named by T_CATEGORY_TABLE_NAME and
                // T_MANUFACTURER_TABLE_NAME. Each table is merged into a fresh DataSet, which
                // replaces the old field.
                this.DsCategory = new DataSet();
                this.DsCategory.Merge(ds.Tables[T_CATEGORY_TABLE_NAME]);

                this.DsManufacturer = new DataSet();
                this.DsManufacturer.Merge(ds.Tables[T_MANUFACTURER_TABLE_NAME]);


            }

            return DataLayerResult.Success;
        }

      

        /// <summary>
        /// 获取产品动态数据包含产品型号制造厂商制造商类别等（此方法存在效率问题 json反序列化效率低 已废弃）
        /// </summary>
        /// <param name="dto4Json">动态数据</param>
        /// <param name="queryTime">查询时间</param>
        /// <returns></returns>
        public DataLayerResult GetProductDynamicData4Json(ref string dto4Json, string queryTime)
        {
            // Cleared first so that every failure or exception path leaves the caller's string
            // empty instead of holding an older value.
            dto4Json = "";
            try
            {
                // queryTime is passed through unchanged, and the raw JSON string is handed back
                // with no parsing.
                string str = m_WsData.GetProductDynamicData4Json(m_Ticket, queryTime);
                if (string.IsNullOrEmpty(str))
                {
                    DataLayerResult Result = GetAuthorizationTicket();
                    if (Result != DataLayerResult.Success)
                        return Result;
                    str = m_WsData.GetProductDynamicData4Json(m_Ticket, queryTime);
                    if (string.IsNullOrEmpty(str))
                    {

                        return DataLayerResult.Failure;
                    }
                    dto4Json = str;
                }
                else
                {
                    dto4Json = str;
                }

            }
            catch (Exception E)
            {

                return HandleException(E);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// 产品列表
        /// </summary>
        /// <param name="strQueryDTO"></param>
        /// <param name="intPageSize"></param>
        /// <param name="intPage"></param>
        /// <returns></returns>
        public DataLayerResult GetProductListFromIndex4Json(string strQueryDTO, int intPageSize, int intPage)
        {
            DataSet ds;
            int rCount;
            try
            {
                // The query DTO is already serialized by the caller; the service returns one page
                // as JSON, optionally with a second table that holds the total count.
                string str = m_WsData.GetPageProductListFromIndex4Json(m_Ticket, strQueryDTO, intPageSize, intPage);
                if (string.IsNullOrEmpty(str))
                {
                    DataLayerResult Result = GetAuthorizationTicket();
                    if (Result != DataLayerResult.Success)
                        return Result;
                    str = m_WsData.GetPageProductListFromIndex4Json(m_Ticket, strQueryDTO, intPageSize, intPage);
                    if (string.IsNullOrEmpty(str))
                    {
                        return DataLayerResult.Failure;
                    }
                    ds = JsonConvert.DeserializeObject<DataSet>(str);
                    // When a second table is present, the total row count is read from its first
                    // cell. Otherwise a separate count request is made with the same query.
                    if (ds.Tables.Count > 1)
                    {
                        // int.Parse throws if the cell is not numeric, and the row lookup throws
                        // if the count table has no rows; both end in HandleException.
                        rCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        rCount = m_WsData.GetPageProductListCountFromIndex4Json(m_Ticket, strQueryDTO);
                    }
                }
                else
                {
                    ds = JsonConvert.DeserializeObject<DataSet>(str);
                    if (ds.Tables.Count > 1)
                        {
                            rCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            rCount = m_WsData.GetPageProductListCountFromIndex4Json(m_Ticket, strQueryDTO);
                        }
                }
            }
            catch (Exception E)
            {
                return HandleException(E);
            }
            // Overwrites the ID column with the row's running number across all pages. For
            // example, with intPageSize 20 and intPage 3, the rows get 41, 42 and onward, since 20
            // × (3 − 1) + 1 = 41. Page numbers start at 1.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ds.Tables[0].Rows[i]["ID"] = intPageSize * (intPage - 1) + (i + 1);
            }
            // The count table is dropped so that only the product rows reach DsFrontProduct.
            if(ds.Tables.Count>1)//表里存在计数的数据则将它移除
            {
                ds.Tables.RemoveAt(1);
            }
            // DsFrontProduct is cleared and then merged, so the field keeps the same object while
            // its contents become only the current page.
            this.DsFrontProduct.Clear();
            this.DsFrontProduct.Merge(ds);
            this.IntProductCount = rCount;
            return DataLayerResult.Success;
        }
        /// <summary>
        /// 获取一些初始化数据，如：产品分类列表、产品类型列表，这些数据会用到缓存中
        /// </summary>
        /// <returns></returns>
        public DataLayerResult GetInitDataList()
        {
            // Same cache-or-fetch logic as GetInitDataList4Json, but the fetch uses the compressed
            // binary reply and can go over the socket.
            if (IsUseCache)//启用缓存
            {
                GetCacheDataListALL(ref DsCategoryCache, T_CATEGORY_TABLE_NAME);
                this.DsCategory = DsCategoryCache.Copy();

                GetCacheDataListALL(ref DsManufacturerCache, T_MANUFACTURER_TABLE_NAME);
                this.DsManufacturer = DsManufacturerCache.Copy();

                GetCacheDataListALL(ref DsClassCache, T_CLASS_TABLE_NAME);
            }
            else
            {
                DataSet ds;

                try
                {
                    byte[] o;
                    // Any exception in the first attempt turns off the socket path for the whole
                    // process and repeats the request through the web service.
                    try
                    {
                        o = _useSocketAsync ? this.GetInitDataListAsync(m_Ticket) : m_WsData.GetInitDataList(m_Ticket);
                    }
                    catch
                    {
                        _useSocketAsync = false;
                        o = m_WsData.GetInitDataList(m_Ticket);
                    }
                    //如果WS连接超时，重新获取AuthorizationTicket，再调用一次，如果还是失败，返回失败
                    if (o == null)
                    {
                        DataLayerResult Result = GetAuthorizationTicket();
                        if (Result != DataLayerResult.Success)
                            return Result;
                        o = _useSocketAsync ? this.GetInitDataListAsync(m_Ticket) : m_WsData.GetInitDataList(m_Ticket);
                        if (o == null)
                        {
                            return DataLayerResult.Failure;
                        }
                        // UnZipbuffer is used here, while GetProductIDs uses UnZipbuffer2; the two
                        // replies need their own decoder.
                        ds = ZipUtils.UnZipbuffer(o);
                    }
                    else
                        ds = ZipUtils.UnZipbuffer(o);
                }
                catch (Exception E)
                {
                    return HandleException(E);
                }

                this.DsCategory = new DataSet();
                this.DsCategory.Merge(ds.Tables[T_CATEGORY_TABLE_NAME]);

                this.DsManufacturer = new DataSet();
                this.DsManufacturer.Merge(ds.Tables[T_MANUFACTURER_TABLE_NAME]);


            }

            // Both lookup maps are rebuilt from DsManufacturer on every call, in both the cache
            // and the fetch branch, so they always match the current manufacturer table.
            DicManufacturerName2ShortName.Clear();
            DicManufacturerShortName2Name.Clear();
            // The rows are read from the first table of DsManufacturer, so that table must exist
            // by now or the loop throws.
            foreach (DataRow dr in DsManufacturer.Tables[0].Rows)
            {
                // Rows with an empty full name or an empty short name are left out of both maps.
                if (dr["F_Name"].ToString() != "" && dr["F_ShortName"].ToString() != "")
                {
                    // On a duplicate key the first row wins. For example, if two rows share name N
                    // with short names A and B, Name2ShortName keeps N→A, while ShortName2Name
                    // gets both A→N and B→N.
                    if (!DicManufacturerName2ShortName.ContainsKey(dr["F_Name"].ToString()))
                    {
                        DicManufacturerName2ShortName.Add(dr["F_Name"].ToString(), dr["F_ShortName"].ToString());
                    }
                    if (!DicManufacturerShortName2Name.ContainsKey(dr["F_ShortName"].ToString()))
                    {
                        DicManufacturerShortName2Name.Add(dr["F_ShortName"].ToString(), dr["F_Name"].ToString());
                    }
                }
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// 获取一些初始化数据，如：产品分类列表、产品类型列表，这些数据会用到缓存中（异步请求版本）
        /// </summary>
        /// <returns></returns>
        private byte[] GetInitDataListAsync(string m_Ticket)
        {
            // Sends the ticket as the only frame. Returns null unless the status is Success, and
            // GetInitDataList treats null as a reason to renew the ticket.
            byte[] bf = null;
            using (global::Utils.SocketAsync.SocketClient c = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                byte[][] req = new byte[1][];
                req[0] = System.Text.Encoding.UTF8.GetBytes(m_Ticket);
                ushort respCmd, respTaskID;
                byte[][] resp;
                c.SendReceive((ushort)global::Utils.SocketAsync.Protocol.CmdMainType.Data, (ushort)global::Utils.SocketAsync.Protocol.DataCmdChidType.GetInitDataList, req, out respCmd, out respTaskID, out resp);
                if (resp != null && resp.Length > 1 && BitConverter.ToUInt16(resp[0], 0) == (ushort)global::Utils.SocketAsync.Protocol.ErrorCodeType.Success)
                {
                    bf = resp[1];
                }
            }
            return bf;
        }



        /// <summary>
        /// 获取分类列表（产品切换分类时使用）
        /// </summary>
        /// <param name="F_Manufacturer_ID"></param>
        /// <param name="IsProduct"></param>
        /// <returns></returns>
        public DataLayerResult GetClassList4Json(string F_Manufacturer_ID, int IsProduct)
        {
            DataSet ds;
            string str;
            DataLayerResult Result;
            // The cache branch filters the cached class table locally and makes no service call.
            if (IsUseCache)
            {

                // Clone copies the table structure without rows, so the matching rows added below
                // are the only content of DsClass.
                DsClass = DsClassCache.Clone();
                // Null becomes an empty string, and single quotes are doubled so the ID can sit
                // inside the quoted DataTable.Select expression.
                string strManufacturerId = (F_Manufacturer_ID ?? "").Replace("'", "''");
                // Keeps rows for this manufacturer with the given F_IsProduct value and F_isShow
                // equal to 1, sorted by F_OrderID.
                DataRow[] drs = DsClassCache.Tables[0].Select("F_Manufacturer_ID ='" + strManufacturerId + "' and F_IsProduct = " + IsProduct + " and F_isShow = 1", "F_OrderID");
                for (int i = 0; i < drs.Length; i++)
                {
                    DataRow dr = drs[i];
                    // The rows are added by value through ItemArray, because a DataRow cannot
                    // belong to two tables at once.
                    DsClass.Tables[0].Rows.Add(dr.ItemArray);
                }

            }
            else
            {

                try
                {
                    // The service call is GetClassList24Json; its name differs from this method's,
                    // so both names matter when the call is traced.
                    str = m_WsData.GetClassList24Json(m_Ticket, F_Manufacturer_ID, IsProduct);
                    if (string.IsNullOrEmpty(str))
                    {
                        Result = GetAuthorizationTicket();
                        if (Result != DataLayerResult.Success)
                            return Result;

                        str = m_WsData.GetClassList24Json(m_Ticket, F_Manufacturer_ID, IsProduct);
                        if (string.IsNullOrEmpty(str))
                        {
                            return DataLayerResult.Failure;
                        }
                        ds = JsonConvert.DeserializeObject<DataSet>(str);
                    }
                    else
                    {


                        ds = JsonConvert.DeserializeObject<DataSet>(str);
                    }
                }
                catch (Exception E)
                {
                    return HandleException(E);
                }
               // DsClass is replaced with a copy of the parsed set only after a successful parse,
               // so a failed call leaves the previous DsClass in place.
               DsClass = ds.Copy();
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// 获取所有树形列表（产品切换分类时使用）
        /// </summary>
        /// <param name="F_Manufacturer_ID">制造商ID</param>
        /// <returns></returns>
        public DataLayerResult GetClassListAll4Json(string F_Manufacturer_ID)
        {
           
            DataSet ds;
            try
            {
            
                // Same renew-and-retry-once pattern as the other JSON loaders, but with no cache
                // branch: the full class tree always comes from the service.
                string str = m_WsData.GetClassListAll4Json(m_Ticket, F_Manufacturer_ID);
                if (string.IsNullOrEmpty(str))
                {
                    DataLayerResult Result = GetAuthorizationTicket();
                    if (Result != DataLayerResult.Success)
                        return Result;
                    str = m_WsData.GetClassListAll4Json(m_Ticket, F_Manufacturer_ID);
                    if (string.IsNullOrEmpty(str))
                    {

                        return DataLayerResult.Failure;
                    }
                    ds = JsonConvert.DeserializeObject<DataSet>(str);
                }
                else
                {

                    ds = JsonConvert.DeserializeObject<DataSet>(str);
                }
            }
            catch (Exception E)
            {
                return HandleException(E);
            }
            // Writes the same DsClass field as GetClassList4Json, so whichever of the two ran last
            // decides what DsClass holds.
            DsClass = ds.Copy();
            return DataLayerResult.Success;
        }

 
        #endregion

        #region 类型，类属性前缀等信息

        #region 产品分类信息

        /// <summary>
        /// 当前选择制造商树形列表
        /// </summary>
        public DataSet DsClass = new DataSet();

        public DataSet DsClassAppend = new DataSet();

        public DataSet DsClassAppendValue = new DataSet();

        /// <summary>
        /// 新版本产品列表
        /// </summary>
        public DataSet DsCurSelectSerial = new DataSet();

        #endregion

        #region 产品类型信息


        /// <summary>
        /// 产品分类
        /// </summary>
        public DataSet DsCategory = new DataSet();




        /// <summary>
        /// 新增不同产品类别时，所增加的项
        /// </summary>
        public DataSet DsCategoryAppend = new DataSet();

        /// <summary>
        /// 新增不同产品类别时，所增加项的值
        /// </summary>
        public DataSet DsCategoryAppendValue = new DataSet();

        #endregion

        #endregion




        #region 制造商用户信息

        public DataSet DsSysUser4Page = new DataSet();
        public int IntSysUserCount = 0;

        #endregion

        #region 制造商产品信息

        /// <summary>
        /// 不分页的
        /// </summary>
        public DataSet DsFactoryProduct = new DataSet();

        /// <summary>
        /// 大于0表示有报名
        /// </summary>
        public DataSet DsMyManufacturerList = new DataSet();

        public DataSet DsFactoryProductOne = new DataSet();
        /// <summary>
        /// 智能输入按型号找到的我的产品（GetFactoryProductOne）
        /// </summary>
        public DataTable dtFactoryProductOne = new DataTable();

        public DataSet DsFactoryPartProduct = new DataSet();
        public DataSet DsFactoryProductAllModel = new DataSet();
        public DataSet DsFactoryCabinet = new DataSet();
        public DataSet DsFactoryCabinetOne = new DataSet();
        public DataSet DsCabinetManufactures = new DataSet();
        public DataSet DsFactoryDrawer = new DataSet();
        public DataSet DsFactoryDrawerOne = new DataSet();
        public DataSet DsDrawerManufactures = new DataSet();
        public DataSet DsFactoryBus = new DataSet();
        public DataSet DsFactoryBusOne = new DataSet();
        public DataSet DsBusManufactures = new DataSet();
        public int IntFactoryProductCount = 0;
        public int IntFactoryCabinetCount = 0;
        public int IntFactoryDrawerCount = 0;
        public int IntFactoryBusCount = 0;


        #endregion




        #region 制造商查找关联用户

        /// <summary>
        /// 不分页的 
        /// </summary>
        public DataSet DsQueryFactoryProduct = new DataSet();

        public int IntQueryFactoryProductCount = 0;

        #endregion        

        #region 制造商成交产品信息

        public DataSet DsWinnerProduct = new DataSet();

        /// <summary>
        /// 不分页的
        /// </summary>
        public DataSet DsWinnerProducts = new DataSet();

        public int IntWinnerProductCount = 0;



        #endregion

        #region 统计类别和制造商的访问次数

        public DataSet DsVisitCount4ClassAndManufacturer = new DataSet();

        #endregion

        #region 竞标方案
        /// <summary>
        /// 竞标方案
        /// </summary>
        public DataSet DsWinnerFileList = new DataSet();
        #endregion

        #region 提示价格
        /// <summary>
        /// 提示价格
        /// </summary>
        public double? DoubleDisCount = null;

        #endregion

        #region 供应商信息

        public DataSet DsSupplier4Page = new DataSet();

        /// <summary>
        /// 大于0表示供应商有报名
        /// </summary>
        public DataSet DsMySupplierList = new DataSet();


        public DataSet DsMySupplierDiscountList = new DataSet();
        public DataSet DsMySupplierDiscountList2 = new DataSet();

        public DataSet DsPublicSupplierDiscount = new DataSet();

        public int IntSupplierCount = 0;
        #endregion

        #region 产品附属信息

        public DataSet DsProductAppendix = new DataSet();

        #endregion

        #region 添加制造商产品

        public DataSet DsProduct = new DataSet();

        public DataSet DsReplaceProduct = new DataSet();

        public DataSet DsProductAndAppendix = new DataSet();

        #endregion

        /// <summary>
        /// 同品质替换产品使用
        /// </summary>
        public DataSet DsData4ProductSelect = new DataSet();
        
        /// <summary>
        /// 同分类替换产品使用
        /// </summary>
        public DataSet DsData4ReplaceProduct = new DataSet();
        /// <summary>
        /// 添加产品时，查找要替换的产品
        /// </summary>
        public DataSet DsData4ReplaceProduct2 = new DataSet();
        public DataSet DsProductModel = new DataSet();

        #region 前台产品

        /// <summary>
        /// Holds the current page of front-end products. GetProductListFromIndex4Json clears and
        /// refills it, with the ID column renumbered across pages.
        /// </summary>
        public DataSet DsFrontProduct = new DataSet();
        /// <summary>
        /// The total number of matching products across all pages, not the number of rows in
        /// DsFrontProduct.
        /// </summary>
        public int IntProductCount = 0;
        public DataTable DataTableProductCount=new DataTable();
        public DataTable DataTableManufacturerName=new DataTable();
        #endregion


        #region 查询制造商产品

        public DataSet DsQueryProduct = new DataSet();
        public int IntQueryProductCount = 0;
        #endregion

        #region 存放后台非制式选择内容

        public string xmlProduct = "";

        #endregion

        /// <summary>
        /// 是否需要变更为IIS发布
        /// </summary>
        public string WS_VirtualPath = "SuperBOMWS";

        #region 产品查询条件

        /// <summary>
        /// 产品分类或制造商查询用的条件 
        /// </summary>
        public DataSet DsClassOrManufacturerQuery = new DataSet();

        #endregion

        #region 属性表结构信息

        /// <summary>
        /// 表结构信息  
        /// </summary>
        public DataSet DsTableStructure = new DataSet();

        #endregion

        #region 制造商产品竞标方案夹

        public DataSet dsWinnerFileList = new DataSet();

        /// <summary>
        /// 媒体优选制造商竞价方案和媒体采购制造商报价方案
        /// </summary>
        public DataSet AlldsWinnerFile = new DataSet();
        #endregion
        /// <summary>
        /// 制造商家数
        /// </summary>
        public int IntFactoryCount = 0;

        /// <summary>
        /// Passed with every service and socket request. GetAuthorizationTicket is called when a
        /// reply comes back null or empty, and the retry uses this field as it stands afterwards.
        /// </summary>
        public string m_Ticket = null;
        /// <summary>
        /// 调用后台业务逻辑的WebService
        /// </summary>
        private DataService m_WsData = new DataService();
        /// <summary>
        /// 调用后台用户验证的WebService
        /// </summary>
        private AuthService m_WsAuth = new AuthService();
        /// <summary>
        /// Its URL comes from the OtherLoginWsURL app setting or from
        /// GlobalDefines.OtherLoginWsURL. Its timeout and proxy are not set here.
        /// </summary>
        private Common.OtherLogin.DataService m_OtherLoginWs = new OtherLogin.DataService();
        /// <summary>
        /// 是否使用缓存
        /// </summary>
        public bool IsUseCache = false;

        /// <summary>
        /// 制造商库存信息
        /// </summary>
        public DataSet DsFactoryInventory = new DataSet();
        /// <summary>
        /// 根据查询库存查询到的制造商库存信息
        /// </summary>
        public DataSet DsCurFactoryInventoryByProductId = new DataSet();
        /// <summary>
        /// 根据查询的库存量
        /// </summary>
        public Int32 IntInventoryNumber = 0;
        /// <summary>
        /// 制造商库存信息
        /// </summary>
        public int IntFactoryInventoryCount = 0;

        /// <summary>
        /// 制造商信息
        /// </summary>
        public DataSet DsManufacturer = new DataSet();
        /// <summary>
        /// 报价时所选的制造商信息
        /// </summary>
        public DataSet DsManufacturerOne = new DataSet();

        /// <summary>
        /// 制造商名称名称为键，简称为值
        /// </summary>
        public Dictionary<string, string> DicManufacturerName2ShortName = new Dictionary<string, string>();


        /// <summary>
        /// 制造商名简称为键，名称为值
        /// </summary>
        public Dictionary<string, string> DicManufacturerShortName2Name = new Dictionary<string, string>();
        /// <summary>
        /// 制造商
        /// </summary>
        public DataSet DsManufacturer4Page = new DataSet();
        public int IntManufacturerCount = 0;

        /// <summary>
        /// 未报名的制造商信息
        /// </summary>
        public DataSet DsManufacturerList = new DataSet();


        #region 项目模板以及供应商项目模板设置

        /// <summary>
        /// 查找用户
        /// </summary>
        public DataSet DsProjectTemplateTreeList = new DataSet();

        /// <summary>
        /// 未分配的电子元件
        /// </summary>
        public DataSet DsProjectTemplateBOMList = new DataSet();
        #endregion

        #region 制造商
        public DataSet DsFactory = new DataSet();

        public DataSet DsFactory4Page = new DataSet();

        public DataSet DsAllFactory = new DataSet();
        /// <summary>
        /// 附件管理员所在制造商信息
        /// </summary>
        public DataSet DsMyAllFactory = new DataSet();

        /// <summary>
        /// 当前制造商
        /// </summary>
        public Velnera.Common.DTO.FactoryDTO CurrentFactoryDTO = new Velnera.Common.DTO.FactoryDTO();

        #endregion



        #region 用户
        /// <summary>
        /// 当前制造商管理人员
        /// </summary>
        public Velnera.Common.DTO.BaseUserDTO CurrentBaseUserDTO = new Velnera.Common.DTO.BaseUserDTO();

       

        /// <summary>
        /// 当前制造商
        /// </summary>
        public AuthWS.SysUserDTO CurrentSysUserDTO = new AuthWS.SysUserDTO();

        /// <summary>
        /// 客户平台登陆人员
        /// </summary>
        public Velnera.DataCenter.Core.DTO.MemberDTO CurrentMemberDTO = new Velnera.DataCenter.Core.DTO.MemberDTO();

       

        #endregion

        #region 属性
        /// <summary>
        /// 是否系统管理员登陆
        /// </summary>
        public bool bIsManage = false;


        /// <summary>
        /// 是否精选登陆系统
        /// </summary>
        public bool bIsIndividual=false;
        #endregion

        private DataLayer2(string ServerURL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            // Turns off the HTTP Expect: 100-continue header for the whole process, so web-service
            // POSTs send their body at once instead of waiting for the server's interim reply.
            System.Net.ServicePointManager.Expect100Continue = false;
            // The current-factory fields are reset to empty values so that code reading them
            // before login does not meet nulls.
            CurrentFactoryDTO.guid = new Guid();
            CurrentFactoryDTO.Email = string.Empty;
            CurrentFactoryDTO.UserName = string.Empty;
            CurrentFactoryDTO.LoginId = string.Empty;
            CurrentFactoryDTO.Passwords = string.Empty;
            // Both SOAP clients share the same timeout constant; the other-login client keeps its
            // default.
            m_WsAuth.Timeout = c_wsTimeout;
            m_WsData.Timeout = c_wsTimeout;
         

            // The older DataLayer singleton is created with the same arguments, so both layers are
            // set up together.
            if (this.m_DataLayer == null)
            {
                m_DataLayer = DataLayer.getInstance(ServerURL, SoftwareSubmitFrom, F_DogID);
            }

            // The Port app setting overrides the default socket port; a value that is not numeric
            // makes Convert.ToInt32 throw out of the constructor.
            Object oPort = System.Configuration.ConfigurationManager.AppSettings["Port"];
            if (oPort != null)
            {
                _SocketPort = Convert.ToInt32(oPort);
            }
        }

        /// <summary>
        /// Starts a probe on a BackgroundWorker thread, so the caller is not blocked. Data calls
        /// use the web service until the probe has set the flag.
        /// </summary>
        public static void SetSocketAsync()
        {
            _useSocketAsync = false;
            //异步启用/禁用
            if (!_useSocketAsync)
            {

                Object oUseSocketAsync = System.Configuration.ConfigurationManager.AppSettings["UseSocketAsync"];
                // The probe runs only when the UseSocketAsync setting is present and parses as
                // true; a value that does not parse makes bool.Parse throw here.
                if (oUseSocketAsync != null && bool.Parse(oUseSocketAsync.ToString()))//启用异步请求
                {
                    System.ComponentModel.BackgroundWorker bk = new System.ComponentModel.BackgroundWorker();
                    bk.DoWork += delegate(object sender, System.ComponentModel.DoWorkEventArgs e)
                    {
                        try
                        {
                            // Any connection or protocol exception in the probe is logged and
                            // swallowed, which leaves the socket path off.
                            SocketAsyncGetVersion();
                        }
                        catch
                        {
                            log.Debug("不走socket");
                        }
                    };
                    bk.RunWorkerAsync();

                }
            }

        }

        /// <summary>
        /// Sends a Sys version request with no frames. Only a response whose first frame holds the
        /// Success status sets _useSocketAsync; a payload frame is not needed.
        /// </summary>
        private static void SocketAsyncGetVersion()
        {
            using (global::Utils.SocketAsync.SocketClient c = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                ushort respCmd, respTaskID;
                byte[][] resp;
                c.SendReceive((ushort)global::Utils.SocketAsync.Protocol.CmdMainType.Sys, (ushort)global::Utils.SocketAsync.Protocol.SysCmdChidType.GetCurPackVersion, null, out respCmd, out respTaskID, out resp);
                if (resp != null && resp.Length > 0)
                {
                    if (BitConverter.ToUInt16(resp[0], 0) == (ushort)global::Utils.SocketAsync.Protocol.ErrorCodeType.Success)
                    {
                        _useSocketAsync = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the one shared DataLayer2. Only the first call runs the constructor; every call
        /// after it still rebuilds all service URLs, the socket host and the proxies.
        /// </summary>
        public static DataLayer2 getInstance(bool isUseCache, string URL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            //查找加密狗成功后，先判断是不是第一次连接，如果是，就会调用getInstance方法，之前从来不会调用getInstance方法，ServerURL，初始化为空
            if (instance == null)
            {
                // Double-checked locking: the outer test avoids taking the lock once the instance
                // exists, and the inner test stops two threads that pass the outer test together
                // from each building an instance.
                lock (syncLock)//性能优化
                {
                    if (instance == null)
                        instance = new DataLayer2(URL, SoftwareSubmitFrom, F_DogID);
                }
            }


            CommonDefine.SoftwareSubmitFrom = (int)SoftwareSubmitFrom;
            isUseCache = false;
            instance.IsUseCache = isUseCache;
            // The ServerURL app setting is also stored globally. In the local copy, a full-width
            // colon is replaced by an ASCII colon so the URL can be parsed.
            GlobalDefines.ConfigServerUrl = System.Configuration.ConfigurationManager.AppSettings["ServerURL"];
            Object o = GlobalDefines.ConfigServerUrl;
            string ServerURL = "";
            if (o != null)
            {
                ServerURL = o.ToString().Replace("：", ":");
            }
            if (string.IsNullOrEmpty(ServerURL))
            {
                // Falls back to the built-in default when no URL is configured.
                ServerURL = GlobalDefines.ServerUrl;
            }

            // When the URL contains this fixed host fragment after its first character, the
            // address is replaced with the one returned by OtherUtils.GetRealIp.
            if (ServerURL.ToLower().IndexOf("catalog.portal.example") > 0)
            {
                ServerURL = OtherUtils.GetRealIp();
            }
            //如果是新版本，Ip地址在输入框中被修改过，需要将应用程序指定的ip地址替换设置文件的Url
            if (URL != "")
            {
                ServerURL = URL;

            }
            // A trailing slash is required because the service paths below are appended with no
            // separator.
            if (!ServerURL.EndsWith("/"))
            {
                ServerURL += "/";
            }
            if (ServerURL.IndexOf("127.0.0.1") > 0
            || ServerURL.IndexOf("localhost") > 0)
            {
                instance.m_WsAuth.Url = ServerURL + "WebService/AuthService.asmx";
                instance.m_WsData.Url = ServerURL + "WebService/DataService.asmx";
            }
            else
            {
                instance.m_WsAuth.Url = ServerURL + instance.WS_VirtualPath + "/AuthService.asmx";
                instance.m_WsData.Url = ServerURL + instance.WS_VirtualPath + "/DataService.asmx";
            }

            //引用外部登陆服务
            Object oOtherLoginWsURL = System.Configuration.ConfigurationManager.AppSettings["OtherLoginWsURL"];
            string strOtherLoginWsURL = "";
            if (oOtherLoginWsURL != null)
            {
                strOtherLoginWsURL = oOtherLoginWsURL.ToString();
            }
            if (string.IsNullOrEmpty(strOtherLoginWsURL))
            {
                strOtherLoginWsURL = GlobalDefines.OtherLoginWsURL;
            }
            instance.m_OtherLoginWs.Url = strOtherLoginWsURL;

            // new Uri needs an absolute URL and throws otherwise. localhost is mapped to the
            // loopback address for the socket client, and any other host is used as it is.
            Uri uri = new Uri(ServerURL);
            if (uri.Host.IndexOf("localhost") > -1)
            {
                _SocketHost = "127.0.0.1";
            }
            else
            {
                _SocketHost = uri.Host;
            }


            // The probe runs again on every getInstance call, first resetting the flag to the
            // web-service path, so the socket path comes back only after the new host answers.
            SetSocketAsync();
            instance.m_WsAuth.Proxy = OtherUtils.GetWebProxy();
            // Both SOAP clients share one proxy object from OtherUtils.GetWebProxy.
            instance.m_WsData.Proxy = instance.m_WsAuth.Proxy;

            return instance;
        }

        /// <summary>
        /// 设置WebProxy(IIS发布)
        /// </summary>        
        public void SetWebProxy()
        {
            // Works on the static instance rather than this. Since there is only one instance, the
            // two are the same object.
            instance.m_WsAuth.Proxy = OtherUtils.GetWebProxy();
            instance.m_WsData.Proxy = instance.m_WsAuth.Proxy;
        }

        /// <summary>
        /// serverURL is joined directly to the service file names, so the caller must include a
        /// trailing slash. For local hosts the files are appended right after the given URL, with
        /// no WebService/ folder. The socket host and the proxy are not changed.
        /// </summary>
        public void ResetServerURL(string serverURL)
        {
            if (serverURL.IndexOf("127.0.0.1") > 0
           || serverURL.IndexOf("localhost") > 0)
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
    }
}
