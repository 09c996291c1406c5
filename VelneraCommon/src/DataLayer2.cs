/*
 * Wraps the remote data web service (m_WsData) for factory products, buses and cabinets and the
 * manufacturers they list, storing results in this class's DataSet properties and turning service
 * answers into DataLayerResult codes. Reads ask for a compressed buffer; a null buffer is taken as
 * a stale m_Ticket, so GetAuthorizationTicket runs once and the call is repeated before
 * DataNotFound is returned, and ZipUtils.UnZipbuffer turns the bytes into a DataSet. Writes use
 * the same single retry on a 0 answer, then map 0 and -1 to error codes. Three list reads can go
 * through a SocketClient while _useSocketAsync is set, and clear that flag when a socket call
 * throws. All methods share m_Ticket, and the public ones pass caught exceptions to
 * HandleException or log them.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web.Services;
using System.Xml.Serialization;
using Velnera.Common.DataWS;
using SCM.Core.DTO;
using Velnera.Common.DTO;
using Velnera.Utils;
using log4net;
using Utils.SocketAsync;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        #region 我生产的机柜列表
        /// <summary>
        /// Fetches one product by its Guid and replaces DsFactoryProductOne with a copy of the
        /// decoded DataSet. A null buffer leads to one GetAuthorizationTicket call and a repeat of
        /// the request; a second null returns DataNotFound, and a failed renewal returns its own
        /// result unchanged. The property is only replaced on Success, so on any failure it keeps
        /// what the previous load put there. GetFactoryProductOne2 writes the same property, so
        /// whichever ran last decides its contents.
        /// </summary>
        public DataLayerResult GetFactoryProductOne4(Guid F_Dq123_ID)
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetFactoryProductOne4(m_Ticket, F_Dq123_ID);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryProductOne4(m_Ticket, F_Dq123_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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
                // Failures in the service call, the ticket renewal or the decompression all end
                // here, so the caller gets HandleException's code and DsFactoryProductOne is left
                // as it was.
                return HandleException(ex);
            }

            DsFactoryProductOne = ds.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Looks up the member's product for the text typed or picked in the smart input (a model,
        /// or an entry "model 【manufacturer】 ￥price") and keeps its rows in dtFactoryProductOne
        /// (an empty table when nothing matches).
        /// </summary>
        public DataLayerResult GetFactoryProductOne(string F_Model)
        {
            DataSet ds;
            try
            {
                // A null answer on the first call is treated as a ticket problem, not as no match;
                // only a null after renewal becomes DataNotFound.
                byte[] buffer = m_WsData.GetFactoryProductOne(m_Ticket, F_Model);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryProductOne(m_Ticket, F_Model);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
                    }
                }
                // Decoding sits once after both paths here, since either path leaves a non-null
                // buffer at this point.
                ds = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // Only the first table is kept. A DataSet with no tables gives an empty DataTable
            // rather than null, so a reply with zero tables leaves dtFactoryProductOne.Rows.Count
            // at 0 and callers need no null check.
            dtFactoryProductOne = ds.Tables.Count > 0 ? ds.Tables[0].Copy() : new DataTable();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Loads the member's product with this name, model and manufacturer into
        /// DsFactoryProductOne (its purchase and quoting discounts).
        /// </summary>
        public DataLayerResult GetFactoryProductOne2(QueryFactoryProductDTO dto)
        {
            DataSet ds;
            try
            {
                // The DTO goes to the web method as is; this read never tries the socket path.
                byte[] buffer = m_WsData.GetFactoryProductOne2(m_Ticket, dto);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryProductOne2(m_Ticket, dto);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
                    }
                }
                ds = ZipUtils.UnZipbuffer(buffer);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // Replaces the property object outright, unlike the Clear and Merge reads below, so a
            // reference taken earlier to DsFactoryProductOne still points at the old data.
            DsFactoryProductOne = ds.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Loads the model list into DsFactoryProductAllModel with the same renew-once-and-retry
        /// rule as the other reads; on any failure the previous DataSet stays in place.
        /// </summary>
        public DataLayerResult GetFactoryProductAllModel()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetFactoryProductAllModel(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryProductAllModel(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsFactoryProductAllModel = ds.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Writes the same DsFactoryProductAllModel property as GetFactoryProductAllModel, so the
        /// two share one slot and whichever ran last decides what it holds.
        /// </summary>
        public DataLayerResult GetFactoryProductAllModelAndProducer()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetFactoryProductAllModelAndProducer(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryProductAllModelAndProducer(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsFactoryProductAllModel = ds.Copy();
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Write pattern shared by every Insert, Update, ShowHide and Delete method below that gets
        /// an int back: 0 from the service triggers one ticket renewal and a repeat of the call,
        /// and the final value is mapped, 0 to NotExistsRight, -1 to NullArgument, anything else
        /// (for example 1 or 5) to Success.
        /// </summary>
        public DataLayerResult InsertFactoryProduct(FactoryProductDTO dto)
        {
            try
            {
                int result = m_WsData.InsertFactoryProduct(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    // The repeat is not checked for 0 before the switch, so a second 0 falls into
                    // the NotExistsRight case.
                    result = m_WsData.InsertFactoryProduct(m_Ticket, dto);
                }

                // The switch has no default, so every value other than 0 and -1 drops through to
                // Success.
                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Fetches a fresh ticket before the call instead of retrying after a failure, and returns
        /// nothing: a renewal failure returns silently and a service exception is only logged, so
        /// the caller cannot learn whether the upload was stored.
        /// </summary>
        public void InsertFactoryProducts2(byte[] data)
        {
            try
            {
                DataLayerResult ticketResult = GetAuthorizationTicket();
                if (ticketResult != DataLayerResult.Success)
                {
                    return;
                }

                m_WsData.InsertFactoryProducts2(m_Ticket, data);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// The same, as UploadFiles calls it with its SaveWinnerFile argument ("True" when the
        /// workbook is uploaded too, which UploadFiles does itself through UploadWinnerFile); the
        /// web method takes the data only.
        /// </summary>
        public void InsertFactoryProducts2(byte[] data, string SaveWinnerFile)
        {
            InsertFactoryProducts2(data);
        }

        /// <summary>
        /// Compresses the DataSet with ZipUtils.Zipbuffer and sends it with the tenant, account and
        /// time values; there is no ticket renewal or retry, and errors are only logged, so the
        /// call reports neither success nor failure.
        /// </summary>
        public void InsertFactoryProducts3(DataSet ds, string F_Tenant_ID, string F_Create_User_Account, DateTime F_Last_Modify_Time)
        {

            try
            {
                byte[] data = ZipUtils.Zipbuffer(ds);
                // Assigns the shared m_Ticket field rather than a local, so later calls on this
                // DataLayer2 instance send this value too until something else sets m_Ticket
                // again.
                m_Ticket = @"YOUR_SERVICE_TICKET";
                m_WsData.InsertFactoryProducts3(m_Ticket, data, F_Tenant_ID, F_Create_User_Account, F_Last_Modify_Time);

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        /// <summary>
        /// Returns the web method's integer as is. The fixed ticket is written into m_Ticket before
        /// the call, as in InsertFactoryProducts3, and no renewal is attempted.
        /// </summary>
        public int ExistWinnerProjects(string F_Tenant_ID, string F_QuotationNumber, string F_Name, string F_Factory_Bidder, string F_Create_User_Account)
        {
            int result = 0;
            try
            {
                m_Ticket = @"YOUR_SERVICE_TICKET";
                result = m_WsData.ExistWinnerProjects(m_Ticket, F_Tenant_ID, F_QuotationNumber, F_Name, F_Factory_Bidder, F_Create_User_Account);
            }
            catch (Exception ex)
            {
                // An exception yields 0, the same value the method starts with, so a caller cannot
                // tell a failed call from a 0 answer from the service.
                result = 0;
                log.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// String variant of the write pattern: "0" triggers one renewal and repeat, and a final
        /// "0" becomes NotExistsRight. Any other string, null included, counts as Success, and the
        /// service's text is handed back through result for the caller to inspect.
        /// </summary>
        public DataLayerResult InsertFactoryProducts(DataSet ds, out string result)
        {
            // An out parameter needs a value on every return path, including the exception path,
            // where it stays "" unless the service had already answered.
            result = "";
            try
            {
                // Compressed once and reused for the retry, so the DataSet is not zipped twice.
                byte[] data = ZipUtils.Zipbuffer(ds);
                result = m_WsData.InsertFactoryProducts(m_Ticket, data);
                if (result == "0")
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    // If renewal fails, result still holds "0" from the first attempt when the
                    // renewal code is returned.
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.InsertFactoryProducts(m_Ticket, data);
                }

                if (result == "0")
                {
                    return DataLayerResult.NotExistsRight;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same renew-once rule and 0/-1 mapping as InsertFactoryProduct, applied to an update of
        /// the given DTO.
        /// </summary>
        public DataLayerResult UpdateFactoryProduct(FactoryProductDTO dto)
        {
            try
            {
                int result = m_WsData.UpdateFactoryProduct(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.UpdateFactoryProduct(m_Ticket, dto);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// The three numbers are passed through as given; this method neither derives one from the
        /// others nor checks them before the 0/-1 mapping.
        /// </summary>
        public DataLayerResult UpdateFactoryProductPrice(string F_Project_ID, double F_Price, double F_Purchase_Discount, double F_Purchase_Price)
        {
            try
            {
                int result = m_WsData.UpdateFactoryProductPrice(m_Ticket, F_Project_ID, F_Price, F_Purchase_Discount, F_Purchase_Price);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.UpdateFactoryProductPrice(m_Ticket, F_Project_ID, F_Price, F_Purchase_Discount, F_Purchase_Price);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// F_Product_IDs goes to the service as a single string without being split or checked
        /// here; F_isShow is forwarded unchanged with it.
        /// </summary>
        public DataLayerResult ShowHideFactoryProduct(string F_Product_IDs, bool F_isShow)
        {
            try
            {
                int result = m_WsData.ShowHideFactoryProduct(m_Ticket, F_Product_IDs, F_isShow);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.ShowHideFactoryProduct(m_Ticket, F_Product_IDs, F_isShow);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// After renewal a second 0 is reported as NotExistsRight, the same code a repeated 0 gives
        /// in the other writes.
        /// </summary>
        public DataLayerResult DeleteFactoryProduct(string F_Product_ID)
        {
            try
            {
                int result = m_WsData.DeleteFactoryProduct(m_Ticket, F_Product_ID);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.DeleteFactoryProduct(m_Ticket, F_Product_ID);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 配送厂家列表
        /// <summary>
        /// Reads the manufacturer list through the socket client while _useSocketAsync is set,
        /// otherwise through the web service, and refills DsMyManufacturerList in place with Clear
        /// and Merge, so the same DataSet object stays with anyone holding it.
        /// </summary>
        public DataLayerResult GetMyManufacturerList()
        {
            DataSet ds;

            try
            {
                byte[] buffer = null;

                try
                {
                    // The inner try covers only this first request: if the socket call throws,
                    // _useSocketAsync is cleared and the web method is asked instead, so later
                    // requests that read the flag skip the socket too.
                    buffer = _useSocketAsync ? GetMyManufacturerListAsync(m_Ticket):m_WsData.GetMyManufacturerList(m_Ticket);
                }
                catch
                {
                    _useSocketAsync = false;
                    buffer = m_WsData.GetMyManufacturerList(m_Ticket);
                }

                // A null buffer from either transport, including a socket reply whose status part
                // is not 1, leads to one ticket renewal and retry.
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    // This retry is outside the inner try, so a socket exception here is not
                    // turned into a web-service fallback; it reaches the outer catch and
                    // HandleException, and the flag stays set.
                    buffer = _useSocketAsync ? GetMyManufacturerListAsync(m_Ticket) : m_WsData.GetMyManufacturerList(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            // Clear removes rows but keeps tables and columns; Merge then adds the new rows and
            // any tables or columns the existing schema lacks.
            DsMyManufacturerList.Clear();
            DsMyManufacturerList.Merge(ds);
            return DataLayerResult.Success;

        }
        #region DataLayer_Async
        /// <summary>
        /// Sends one request part, the UTF-8 bytes of the ticket, and expects a reply whose first
        /// part is a status and second part the compressed DataSet. Only a reply with at least two
        /// parts and status 1 yields bytes; every other reply gives null. The parameter shadows the
        /// m_Ticket field, and a new SocketClient is built and disposed by the using block for
        /// every request.
        /// </summary>
        private byte[] GetMyManufacturerListAsync(string m_Ticket)
        {
            byte[] result = null;

            using (SocketClient client = new SocketClient(_SocketHost, _SocketPort))
            {

                ushort stateCode, bodyLen;
                byte[][] body;

                byte[][] bodyParam = new byte[1][];
                bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);


                // stateCode and bodyLen are received but not used; success is judged only from
                // body[0].
                client.SendReceive(1, 140, bodyParam, out stateCode, out bodyLen, out body);

                // BitConverter.ToUInt16 reads the first two bytes of body[0] in the machine's byte
                // order; on a little-endian machine 01 00 reads as 1 and passes, while 00 01 reads
                // as 256 and gives null. A body[0] shorter than two bytes makes it throw, and that
                // exception goes to the caller.
                if (body != null && body.Length > 1 && BitConverter.ToUInt16(body[0], 0) == 1)
                {
                    result = body[1];
                }
            }

            return result;
        }
        #endregion
        #endregion

        #region 额定载流量柜/总线列表
        /// <summary>
        /// Fetches one page of buses with the same socket-or-web-service choice and fallback as
        /// GetMyManufacturerList, and also sets IntFactoryBusCount. Both DsFactoryBus and the count
        /// are set only after everything succeeded, so a failure leaves the old page and count
        /// together.
        /// </summary>
        public DataLayerResult GetPageFactoryBus(QueryFactoryBusDTO dto, int intPageSize, int intPage)
        {
            DataSet ds;
            // Declared before the try so each branch assigns it; definite assignment guarantees it
            // is set whenever the try completes.
            int intFactoryBusCount;

            try
            {
                byte[] buffer = null;

                try
                {
                    buffer = _useSocketAsync ? GetPageFactoryBusAsync(m_Ticket, dto, intPageSize, intPage):m_WsData.GetPageFactoryBus(m_Ticket, dto, intPageSize, intPage);
                }
                catch
                {
                    _useSocketAsync = false;
                    buffer = m_WsData.GetPageFactoryBus(m_Ticket, dto, intPageSize, intPage);
                }

                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = _useSocketAsync ? GetPageFactoryBusAsync(m_Ticket, dto, intPageSize, intPage) : m_WsData.GetPageFactoryBus(m_Ticket, dto, intPageSize, intPage);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);
                    // The count comes from a second table when the reply carries one: the first
                    // cell of its first row is parsed as an int, e.g. a cell holding 37 sets the
                    // count to 37. A second table with no rows or a non-integer cell throws and
                    // ends in HandleException. Without a second table, an extra GetFactoryBusCount
                    // call supplies it, with no ticket renewal of its own.
                    if (ds.Tables.Count > 1)
                    {
                        intFactoryBusCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        intFactoryBusCount = m_WsData.GetFactoryBusCount(m_Ticket, dto);
                    }
                }
                else
                {
                    // Same decoding and count logic as the retry branch above; a change to one
                    // branch needs the same change in the other.
                    ds = ZipUtils.UnZipbuffer(buffer);
                    if (ds.Tables.Count > 1)
                    {
                        intFactoryBusCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        intFactoryBusCount = m_WsData.GetFactoryBusCount(m_Ticket, dto);
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            // Merge copies the count table into DsFactoryBus as well whenever the reply had one.
            DsFactoryBus.Clear();
            DsFactoryBus.Merge(ds);
            IntFactoryBusCount = intFactoryBusCount;

            return DataLayerResult.Success;
        }
        #region DataLayer_Async
        /// <summary>
        /// With a filter DTO, builds four request parts: the UTF-8 ticket, page size and page
        /// number as 4-byte ints, and the DTO serialized to XML by XmlSerializer; with no DTO the
        /// last part is left out, so the server sees three parts. The reply is checked as in
        /// GetMyManufacturerListAsync.
        /// </summary>
        private byte[] GetPageFactoryBusAsync(string m_Ticket, Velnera.Common.DTO.QueryFactoryBusDTO dto, int intPageSize, int intPage)
        {
            byte[] result = null;
            using (SocketClient client = new SocketClient(_SocketHost, _SocketPort))
            {

                ushort stateCode, bodyLen;
                byte[][] body;
                // The part count itself tells the server whether a filter was sent.
                if (dto != null)
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(Velnera.Common.DTO.QueryFactoryBusDTO));
                    MemoryStream ms = new MemoryStream();
                    xmlSer.Serialize(ms, dto);
                    byte[][] bodyParam = new byte[4][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    // BitConverter writes the int in the machine's byte order; with little-endian
                    // order a page size of 20 becomes the bytes 14 00 00 00.
                    bodyParam[1] = BitConverter.GetBytes(intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    bodyParam[3] = ms.ToArray();
                    // ToArray has already copied the XML bytes out, so closing the stream does not
                    // affect the array.
                    ms.Close();
                    client.SendReceive(1, 220, bodyParam, out stateCode, out bodyLen, out body);
                }
                else
                {
                    byte[][] bodyParam = new byte[3][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    bodyParam[1] = BitConverter.GetBytes(intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    client.SendReceive(1, 220, bodyParam, out stateCode, out bodyLen, out body);
                }
                if (body != null && body.Length > 1 && BitConverter.ToUInt16(body[0], 0) == 1)
                {
                    result = body[1];
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Loads one bus for the DTO into DsFactoryBusOne, always through the web service, with the
        /// renew-once rule; the DataSet is refilled in place rather than replaced.
        /// </summary>
        public DataLayerResult GetFactoryBusOne2(QueryFactoryBusDTO dto)
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetFactoryBusOne2(m_Ticket, dto);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryBusOne2(m_Ticket, dto);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsFactoryBusOne.Clear();
            DsFactoryBusOne.Merge(ds);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Refills DsBusManufactures in place from the web service; every table the reply carries
        /// is merged.
        /// </summary>
        public DataLayerResult GetBusManufactures()
        {
            DataSet ds;

            try
            {
                byte[] buffer = m_WsData.GetBusManufactures(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetBusManufactures(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsBusManufactures.Clear();
            DsBusManufactures.Merge(ds);

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Same 0/-1 result mapping as InsertFactoryProduct, for a bus DTO.
        /// </summary>
        public DataLayerResult InsertFactoryBus(FactoryBusDTO dto)
        {
            try
            {
                int result = m_WsData.InsertFactoryBus(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.InsertFactoryBus(m_Ticket, dto);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Update counterpart of InsertFactoryBus; only 0 and -1 count as failures.
        /// </summary>
        public DataLayerResult UpdateFactoryBus(FactoryBusDTO dto)
        {
            try
            {
                int result = m_WsData.UpdateFactoryBus(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.UpdateFactoryBus(m_Ticket, dto);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// F_Bus_IDs is passed unchanged to the service together with the show or hide flag.
        /// </summary>
        public DataLayerResult ShowHideFactoryBus(string F_Bus_IDs, bool F_isShow)
        {
            try
            {
                int result = m_WsData.ShowHideFactoryBus(m_Ticket, F_Bus_IDs, F_isShow);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.ShowHideFactoryBus(m_Ticket, F_Bus_IDs, F_isShow);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// F_Bus_IDs is forwarded as one string, as in ShowHideFactoryBus.
        /// </summary>
        public DataLayerResult DeleteFactoryBus(string F_Bus_IDs)
        {
            try
            {
                int result = m_WsData.DeleteFactoryBus(m_Ticket, F_Bus_IDs);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.DeleteFactoryBus(m_Ticket, F_Bus_IDs);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }
        #endregion

        #region 机柜或机柜型号列表

        /// <summary>
        /// Cabinet counterpart of GetPageFactoryBus: same transport choice and fallback and same
        /// count rule, filling DsFactoryCabinet and IntFactoryCabinetCount only on success.
        /// </summary>
        public DataLayerResult GetPageFactoryCabinet(QueryFactoryCabinetDTO dto, int intPageSize, int intPage)
        {
            DataSet ds;
            int intFactoryCabinetCount;

            try
            {
                byte[] buffer = null;

                try
                {
                    buffer = _useSocketAsync ? GetPageFactoryCabinetAsync(m_Ticket, dto, intPageSize, intPage) : m_WsData.GetPageFactoryCabinet(m_Ticket, dto, intPageSize, intPage);
                }
                catch
                {
                    // Clearing the flag here also affects the manufacturer and bus reads, which
                    // check the same _useSocketAsync field.
                    _useSocketAsync = false;
                    buffer = m_WsData.GetPageFactoryCabinet(m_Ticket, dto, intPageSize, intPage);
                }

                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = _useSocketAsync ? GetPageFactoryCabinetAsync(m_Ticket, dto, intPageSize, intPage) : m_WsData.GetPageFactoryCabinet(m_Ticket, dto, intPageSize, intPage);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
                    }
                    ds = ZipUtils.UnZipbuffer(buffer);
                    // A reply with a row table and a count table whose cell holds 120 sets
                    // intFactoryCabinetCount to 120 without a second call; a reply with only the
                    // row table calls GetFactoryCabinetCount instead.
                    if (ds.Tables.Count > 1)
                    {
                        intFactoryCabinetCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        intFactoryCabinetCount = m_WsData.GetFactoryCabinetCount(m_Ticket, dto);
                    }
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                    if (ds.Tables.Count > 1)
                    {
                        intFactoryCabinetCount = int.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        intFactoryCabinetCount = m_WsData.GetFactoryCabinetCount(m_Ticket, dto);
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            DsFactoryCabinet.Clear();
            DsFactoryCabinet.Merge(ds);
            // Assigned right after the merge, so DsFactoryCabinet and IntFactoryCabinetCount are
            // updated together.
            IntFactoryCabinetCount = intFactoryCabinetCount;

            return DataLayerResult.Success;
        }
        #region DataLayer_Async
        /// <summary>
        /// Same four-or-three part request layout as GetPageFactoryBusAsync, sent with a different
        /// second argument to SendReceive.
        /// </summary>
        private byte[] GetPageFactoryCabinetAsync(string m_Ticket, Velnera.Common.DTO.QueryFactoryCabinetDTO dto, int intPageSize, int intPage)
        {
            byte[] result = null;
            using (SocketClient client = new SocketClient(_SocketHost, _SocketPort)) 
            {

                ushort stateCode, bodyLen;
                byte[][] body;
                if (dto != null)
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(Velnera.Common.DTO.QueryFactoryCabinetDTO));
                    MemoryStream ms = new MemoryStream();
                    xmlSer.Serialize(ms, dto);
                    byte[][] bodyParam = new byte[4][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    bodyParam[1] = BitConverter.GetBytes( intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    bodyParam[3] = ms.ToArray();
                    ms.Close();

                    client.SendReceive(1,160,bodyParam,out stateCode,out bodyLen,out body);
                }
                else
                {
                    byte[][] bodyParam = new byte[3][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    bodyParam[1] = BitConverter.GetBytes(intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    client.SendReceive(1, 160, bodyParam, out stateCode, out bodyLen, out body);
                }
                if (body != null && body.Length > 1 && BitConverter.ToUInt16(body[0], 0) == 1)
                {
                    result = body[1];
                }
            }
            return result;
        }

        /// <summary>
        /// Adds sort details to the paging request: ticket, page size, page number, the sort name
        /// as ASCII bytes, the bool as one byte from BitConverter, and the DTO's XML when one is
        /// given, so five or six parts in all. The reply check matches the other socket helpers.
        /// </summary>
        private byte[] GetWinnerProjectListAsync(string m_Ticket, Velnera.Common.DataWS.QueryWinnerProjectDTO dto, int intPageSize, int intPage, string strOrderName, bool bSortType)
        {
            byte[] result = null;
            using (SocketClient client = new SocketClient(_SocketHost, _SocketPort))
            {

                ushort stateCode, bodyLen;
                byte[][] body;
                if (dto != null)
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(Velnera.Common.DataWS.QueryWinnerProjectDTO));
                    MemoryStream ms = new MemoryStream();
                    xmlSer.Serialize(ms, dto);
                    byte[][] bodyParam = new byte[6][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    bodyParam[1] = BitConverter.GetBytes(intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    // Encoding.ASCII.GetBytes throws ArgumentNullException for a null
                    // strOrderName, so a sort name must be supplied.
                    bodyParam[3] = Encoding.ASCII.GetBytes(strOrderName);
                    bodyParam[4] = BitConverter.GetBytes(bSortType);
                    bodyParam[5] = ms.ToArray();
                    ms.Close();

                    client.SendReceive(1, 200, bodyParam, out stateCode, out bodyLen, out body);
                }
                else
                {
                    byte[][] bodyParam = new byte[5][];
                    bodyParam[0] = Encoding.UTF8.GetBytes(m_Ticket);
                    bodyParam[1] = BitConverter.GetBytes(intPageSize);
                    bodyParam[2] = BitConverter.GetBytes(intPage);
                    bodyParam[3] = Encoding.ASCII.GetBytes(strOrderName);
                    bodyParam[4] = BitConverter.GetBytes(bSortType);
                    client.SendReceive(1, 200, bodyParam, out stateCode, out bodyLen, out body);
                }
                if (body != null && body.Length > 1 && BitConverter.ToUInt16(body[0], 0) == 1)
                {
                    result = body[1];
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Loads one cabinet into DsFactoryCabinetOne through the web service only, refilling the
        /// existing DataSet in place.
        /// </summary>
        public DataLayerResult GetFactoryCabinetOne2(QueryFactoryCabinetDTO dto)
        {
            DataSet ds;

            try
            {
                byte[] buffer = m_WsData.GetFactoryCabinetOne2(m_Ticket, dto);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetFactoryCabinetOne2(m_Ticket, dto);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsFactoryCabinetOne.Clear();
            DsFactoryCabinetOne.Merge(ds);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Refills DsCabinetManufactures in place; it keeps its old rows when the call fails, since
        /// Clear runs only after decoding succeeded.
        /// </summary>
        public DataLayerResult GetCabinetManufactures()
        {
            DataSet ds;

            try
            {
                byte[] buffer = m_WsData.GetCabinetManufactures(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetCabinetManufactures(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.DataNotFound;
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

            DsCabinetManufactures.Clear();
            DsCabinetManufactures.Merge(ds);

            return DataLayerResult.Success;
        }


        /// <summary>
        /// Cabinet insert with the same renew-once rule and 0/-1 mapping as the product and bus
        /// inserts.
        /// </summary>
        public DataLayerResult InsertFactoryCabinet(FactoryCabinetDTO dto)
        {
            try
            {
                int result = m_WsData.InsertFactoryCabinet(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.InsertFactoryCabinet(m_Ticket, dto);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        /// <summary>
        /// Update counterpart of InsertFactoryCabinet; the service's answer is checked only for 0
        /// and -1.
        /// </summary>
        public DataLayerResult UpdateFactoryCabinet(FactoryCabinetDTO dto)
        {
            try
            {
                int result = m_WsData.UpdateFactoryCabinet(m_Ticket, dto);
                if (result == 0)
                {
                    DataLayerResult ticketResult = GetAuthorizationTicket();
                    if (ticketResult != DataLayerResult.Success)
                        return ticketResult;

                    result = m_WsData.UpdateFactoryCabinet(m_Ticket, dto);
                }

                switch (result)
                {
                    case 0:
                        return DataLayerResult.NotExistsRight;
                    case -1:
                        return DataLayerResult.NullArgument;
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return DataLayerResult.Success;
        }

        #endregion
    }
}
