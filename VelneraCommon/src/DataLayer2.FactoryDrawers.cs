/*
 * Wraps calls to the m_WsData web-service proxy for drawer, cabinet, manufacturer, winner-project,
 * file, vote, visit-count and supplier data, and turns their replies into DataLayerResult codes.
 * Each call sends the session ticket held in m_Ticket. A reply of 0, a null buffer or, in a few
 * methods, any value below 1 leads to one GetAuthorizationTicket call followed by a single repeat
 * of the request. Read methods decompress the returned bytes with ZipUtils.UnZipbuffer into a
 * DataSet and, after the whole try block succeeds, clear and merge it into a DataSet property of
 * the class. Four reads can use a SocketClient instead of the web service while the shared
 * _useSocketAsync flag is set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Velnera.Utils;
using System.IO;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using log4net;
using Velnera.Common.DataWS;
using SCM.Core.DTO;
using Velnera.Common.DTO;
using Utils.SocketAsync;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        #region 5 - FactoryDrawer
        /// <summary>
        /// Passes the ID string and flag to the service unchanged. A 0 from the first call leads to
        /// one ticket renewal and a repeat. A second 0 becomes ChangeConflict, -1 from either call
        /// becomes ExceptionError, and every other value counts as Success.
        /// </summary>
        public DataLayerResult ShowHideFactoryCabinet(string F_Cabinet_IDs, bool F_isShow)
        {
            try
            {
                // A -1 on this first call is not repeated. Only 0 leads to ticket renewal.
                int intRet = m_WsData.ShowHideFactoryCabinet(m_Ticket, F_Cabinet_IDs, F_isShow);
                if (intRet == 0)
                {
                    // If renewal does not report Success, its result is returned and the request
                    // is not repeated.
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    // The repeat reads the m_Ticket field again, so it sends whatever ticket the
                    // renewal left there.
                    intRet = m_WsData.ShowHideFactoryCabinet(m_Ticket, F_Cabinet_IDs, F_isShow);
                }
                switch (intRet)
                {
                    // Reaching 0 here means the repeated call also returned 0.
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    // Positive values, and negatives other than -1, fall through to Success.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions from either service call or from the renewal all end up here.
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Uses the same rules as ShowHideFactoryCabinet: 0 triggers one renewal and repeat, a
        /// second 0 gives ChangeConflict, -1 gives ExceptionError, and anything else gives Success.
        /// </summary>
        public DataLayerResult DeleteFactoryCabinet(string F_Cabinet_IDs)
        {
            try
            {
                int intRet = m_WsData.DeleteFactoryCabinet(m_Ticket, F_Cabinet_IDs);
                if (intRet == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRet = m_WsData.DeleteFactoryCabinet(m_Ticket, F_Cabinet_IDs);
                }
                switch (intRet)
                {
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Fetches one page of drawer rows into DsFactoryDrawer and the total row count into
        /// IntFactoryDrawerCount. The page comes over the socket or from the web service, depending
        /// on _useSocketAsync. A null buffer leads to one ticket renewal and a repeat; if that is
        /// also null, the method returns ConnectError.
        /// </summary>
        public DataLayerResult GetPageFactoryDrawer(QueryFactoryDrawerDTO dto,int intPageSize, int intPage)
        {
            DataSet ds;
            int intRecordCount;

            try
            {
                byte[] buffer;
                // This inner catch guards only the first fetch. An exception on the repeat below
                // goes to the outer catch and HandleException instead.
                try
                {
                    buffer = _useSocketAsync ? GetPageFactoryDrawerAsync(m_Ticket, dto, intPageSize, intPage) :
                    m_WsData.GetPageFactoryDrawer(m_Ticket, dto, intPageSize, intPage);
                }
                catch
                {
                    // _useSocketAsync is a field of the instance, so clearing it sends this call
                    // and all later calls of the four socket-capable methods to the web service.
                    _useSocketAsync = false;
                    buffer = m_WsData.GetPageFactoryDrawer(m_Ticket, dto, intPageSize, intPage);
                }
                // A null here comes either from the web service or from a socket reply without
                // status 1. Both cases are treated as a ticket problem.
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;

                    // This reads the flag's current value, which the catch above may already have
                    // cleared.
                    buffer = _useSocketAsync ? 
                        GetPageFactoryDrawerAsync(m_Ticket, dto, intPageSize, intPage) : 
                        m_WsData.GetPageFactoryDrawer(m_Ticket, dto, intPageSize, intPage);

                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds = ZipUtils.UnZipbuffer(buffer);
                        // When the reply holds a second table, the first cell of its first row is
                        // taken as the total. For example, a cell of "250" sets
                        // IntFactoryDrawerCount to 250. A reply with one table costs an extra
                        // GetFactoryDrawerCount call to the service.
                        if (ds.Tables.Count > 1)
                        {
                            // Int32.Parse throws on a non-numeric cell, and Rows[0] throws on an
                            // empty second table. Both exceptions reach the outer catch, and the
                            // cached page is left as it was.
                            intRecordCount = Int32.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                        }
                        else
                        {
                            // This count call runs outside the renewal logic. It sends the ticket
                            // that has just been renewed.
                            intRecordCount = m_WsData.GetFactoryDrawerCount(m_Ticket, dto);
                        }
                    }
                }
                else
                {
                    // This branch repeats the decoding above for the case where the first fetch
                    // already returned data.
                    ds = ZipUtils.UnZipbuffer(buffer);
                    if (ds.Tables.Count > 1)
                    {
                        intRecordCount = Int32.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                    else
                    {
                        intRecordCount = m_WsData.GetFactoryDrawerCount(m_Ticket, dto);
                    }
                }


            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // The cached DataSet and the count change only here, after every fetch and parse has
            // succeeded. An early return keeps the previous page and count together.
            DsFactoryDrawer.Clear();
            // Merge fills the existing DsFactoryDrawer object rather than replacing it, so code
            // holding a reference to that object sees the new rows.
            DsFactoryDrawer.Merge(ds);
            this.IntFactoryDrawerCount = intRecordCount;
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends a paged drawer query over a new SocketClient, which is disposed when the method
        /// returns. It returns the payload bytes, or null for any reply that fails the status
        /// check. The m_Ticket parameter hides the field of the same name, so the caller's value is
        /// the one sent.
        /// </summary>
        private byte[] GetPageFactoryDrawerAsync(string m_Ticket, QueryFactoryDrawerDTO dto, int intPageSize, int intPage)
        {
            byte[] buffer = null;

            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort BusinessType;
                ushort OperationType;
                byte[][] ReceiveValue;
                byte[][] SendValue;

                // With a null dto the request has three elements. With a dto, its XML
                // serialization is added as a fourth element, so the receiver has to accept both
                // lengths.
                if (dto != null)
                {
                    //序列化
                    var Serializer = new XmlSerializer(typeof(QueryFactoryDrawerDTO));
                    var ms = new MemoryStream();
                    Serializer.Serialize(ms, dto);
                    // The elements go in this order: the UTF-8 ticket, then page size and page
                    // number as 4-byte integers in the machine's byte order from BitConverter,
                    // then the XML bytes.
                    SendValue = new byte[][]
                    {
                        System.Text.Encoding.UTF8.GetBytes(m_Ticket),
                        BitConverter.GetBytes(intPageSize),
                        BitConverter.GetBytes(intPage),
                        ms.ToArray()
                    };
                    // The bytes are copied out with ToArray before the stream is closed, so
                    // closing it does not affect SendValue.
                    ms.Close();
                    // The BusinessType and OperationType values that come back are not checked.
                    // Only ReceiveValue is inspected below.
                    client.SendReceive(1, 170, SendValue, out BusinessType, out OperationType, out ReceiveValue);
                }
                else
                {
                    SendValue = new byte[][]
                    {
                        System.Text.Encoding.UTF8.GetBytes(m_Ticket),
                        BitConverter.GetBytes(intPageSize),
                        BitConverter.GetBytes(intPage),
                    };
                    // This is the same request without the serialized query element.
                    client.SendReceive(1, 170, SendValue, out BusinessType, out OperationType, out ReceiveValue);
                }

                // Success requires at least two reply elements, with the first one read as a
                // UInt16 from its first two bytes equal to 1. Any other reply leaves buffer null,
                // and the caller treats that as a ticket failure and retries.
                if (ReceiveValue != null && ReceiveValue.Length > 1 && BitConverter.ToUInt16(ReceiveValue[0], 0) == 1)//返回成功
                {
                    buffer = ReceiveValue[1];
                }
            }

            return buffer;
        }

        /// <summary>
        /// Reads from the web service only, into DsFactoryDrawerOne. A null reply leads to one
        /// ticket renewal and a repeat, and a second null returns ConnectError.
        /// </summary>
        public DataLayerResult GetFactoryDrawerOne2(QueryFactoryDrawerDTO dto)
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetFactoryDrawerOne2(m_Ticket, dto);
                // On the service side, a null buffer is the only sign this method checks for a
                // failed ticket.
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetFactoryDrawerOne2(m_Ticket, dto);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    // The bytes are decompressed outside the renewal branch when the first call
                    // already returned data.
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // The cache is replaced only after decompression has succeeded, so an error return
            // leaves the old row in place.
            DsFactoryDrawerOne.Clear();
            DsFactoryDrawerOne.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Loads the full manufacturer list into DsDrawerManufactures. It sends only the ticket,
        /// with no filter, and follows the same null-then-renew-and-repeat pattern as the other
        /// reads.
        /// </summary>
        public DataLayerResult GetDrawerManufactures()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetDrawerManufactures(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetDrawerManufactures(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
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
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // Clear and Merge run only on the success path. After a ConnectError or an exception,
            // the old list stays in place.
            DsDrawerManufactures.Clear();
            DsDrawerManufactures.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Sends the DTO for insertion. The integer the service returns is used only to pick the
        /// result: 0 triggers one renewal and repeat, a second 0 gives ChangeConflict, -1 gives
        /// ExceptionError, and any other value gives Success. No value is passed back to the
        /// caller.
        /// </summary>
        public DataLayerResult InsertFactoryDrawer(FactoryDrawerDTO dto)
        {
            try
            {
                int intRet = m_WsData.InsertFactoryDrawer(m_Ticket, dto);
                if (intRet== 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRet = m_WsData.InsertFactoryDrawer(m_Ticket, dto);
                }
                switch (intRet)
                {
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Uses the same return-code rules as InsertFactoryDrawer. A -1 on the first call is
        /// reported at once, without a repeat.
        /// </summary>
        public DataLayerResult UpdateFactoryDrawer(FactoryDrawerDTO dto)
        {
            try
            {
                int intRet = m_WsData.UpdateFactoryDrawer(m_Ticket, dto);
                if (intRet == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRet = m_WsData.UpdateFactoryDrawer(m_Ticket, dto);
                }
                switch (intRet)
                {
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
            
        }
        /// <summary>
        /// Uses the same 0-renew-repeat rule. The ID string and flag are passed through as given.
        /// </summary>
        public DataLayerResult ShowHideFactoryDrawer(string F_Drawer_IDs, bool F_isShow)
        {
            try
            {
                int intRet = m_WsData.ShowHideFactoryDrawer(m_Ticket, F_Drawer_IDs, F_isShow);
                if (intRet == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRet = m_WsData.ShowHideFactoryDrawer(m_Ticket, F_Drawer_IDs, F_isShow);
                }
                switch (intRet)
                {
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        
        }
        /// <summary>
        /// Uses the same return-code rules as the other drawer writes: a second 0 gives
        /// ChangeConflict, and -1 gives ExceptionError.
        /// </summary>
        public DataLayerResult DeleteFactoryDrawer(string F_Drawer_IDs)
        {
            try
            {
                int intRet = m_WsData.DeleteFactoryDrawer(m_Ticket, F_Drawer_IDs);
                if (intRet == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRet = m_WsData.DeleteFactoryDrawer(m_Ticket, F_Drawer_IDs);
                }
                switch (intRet)
                {
                    case 0:
                        return DataLayerResult.ChangeConflict;
                    case -1:
                        return DataLayerResult.ExceptionError;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Fills DsMyManufacturerList. The socket route is used only when the flag is set and both
        /// filters are null or empty; otherwise the filtered web-service call is made. This method
        /// has no inner catch, so a socket exception goes straight to HandleException and leaves
        /// _useSocketAsync set.
        /// </summary>
        public DataLayerResult GetMyManufacturerListByMP(string model,string productName)
        {
            DataSet ds;
            try
            {
                //访问webservice
                byte[] buffer = _useSocketAsync && string.IsNullOrEmpty(model) && string.IsNullOrEmpty(productName) ? GetMyManufacturerListAsync(m_Ticket) : m_WsData.GetMyManufacturerListByMP(m_Ticket, model, productName);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    // The repeat evaluates the same condition again, so it takes the same route as
                    // the first attempt.
                    buffer = _useSocketAsync && string.IsNullOrEmpty(model) && string.IsNullOrEmpty(productName) ? GetMyManufacturerListAsync(m_Ticket) : m_WsData.GetMyManufacturerListByMP(m_Ticket, model, productName);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                // Exceptions here include those thrown by the socket client, since no local
                // fallback catches them.
                return this.HandleException(e);
            }
            // Runs only after a buffer was decompressed, so a ConnectError return keeps the
            // previous list.
            DsMyManufacturerList.Clear();
            DsMyManufacturerList.Merge(ds);
            return DataLayerResult.Success;
        }
        #endregion

        #region 10-WinnerProduct

        /// <summary>
        /// Fetches one sorted page into DsWinnerProduct and its total into IntWinnerProductCount.
        /// The fallback and renewal steps are the same as in GetPageFactoryDrawer. Unlike that
        /// method, the count is always read from the second table, so a reply with fewer than two
        /// tables throws and ends in HandleException.
        /// </summary>
        public DataLayerResult GetWinnerProjectList(QueryWinnerProjectDTO dto, int intPageSize, int intPage, string strOrderName, bool bSortType)
        {
            DataSet ds;
            int intRecordCount;

            try
            {
                //访问webservice
                byte[] buffer;
                try
                {
                    buffer = _useSocketAsync ?
                        GetWinnerProjectListAsync(m_Ticket, dto, intPageSize, intPage, strOrderName, bSortType) :
                        m_WsData.GetWinnerProjectList(m_Ticket, dto, intPageSize, intPage, strOrderName, bSortType);
                }
                catch
                {
                    // Clearing the shared flag here also switches the drawer, vote and
                    // manufacturer reads to the web service.
                    _useSocketAsync = false;
                    buffer = m_WsData.GetWinnerProjectList(m_Ticket, dto, intPageSize, intPage, strOrderName, bSortType);
                }

                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    // If the catch above ran, this repeat goes to the web service.
                    buffer = _useSocketAsync ? 
                        GetWinnerProjectListAsync(m_Ticket, dto, intPageSize, intPage, strOrderName, bSortType) : 
                        m_WsData.GetWinnerProjectList(m_Ticket, dto, intPageSize, intPage, strOrderName, bSortType);

                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                        // For example, a second table whose first cell is "12" gives
                        // IntWinnerProductCount = 12. There is no separate count call as a
                        // fallback.
                        intRecordCount = Int32.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                    intRecordCount = Int32.Parse(ds.Tables[1].Rows[0].ItemArray[0].ToString());
                }


            }
            catch (Exception e)
            {
                return HandleException(e);
            }

            // The page and the count are updated together, only after both were read without
            // error.
            DsWinnerProduct.Clear();
            DsWinnerProduct.Merge(ds);
            IntWinnerProductCount = intRecordCount;
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Loads an unpaged list into DsWinnerProducts. This is a different property from
        /// DsWinnerProduct, which the paged method fills.
        /// </summary>
        public DataLayerResult GetWinnerProjects()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetWinnerProjects(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetWinnerProjects(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // Replacing the cache only after success keeps stale data rather than partial data on
            // failure.
            this.DsWinnerProducts.Clear();
            this.DsWinnerProducts.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Fills DsVisitCount4ClassAndManufacturer from a call that sends only the ticket.
        /// </summary>
        public DataLayerResult GetVisitCount4ClassAndManufacturer()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetVisitCount4ClassAndManufacturer(m_Ticket);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetVisitCount4ClassAndManufacturer(m_Ticket);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // GetMyVisitCount4ClassAndManufacturer writes to this same DataSet, so whichever of
            // the two ran last decides its contents.
            this.DsVisitCount4ClassAndManufacturer.Clear();
            this.DsVisitCount4ClassAndManufacturer.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Sends the current factory's guid as text along with the ticket, and stores the result in
        /// the same DataSet as the unscoped method. If CurrentFactoryDTO is null, dereferencing it
        /// throws inside the try block, and HandleException handles it.
        /// </summary>
        public DataLayerResult GetMyVisitCount4ClassAndManufacturer()
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetMyVisitCount4ClassAndManufacturer(m_Ticket, this.CurrentFactoryDTO.guid.ToString());
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    // The guid is read again here, so it reflects CurrentFactoryDTO as it is at
                    // the moment of the repeat.
                    buffer = m_WsData.GetMyVisitCount4ClassAndManufacturer(m_Ticket, CurrentFactoryDTO.guid.ToString());
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            this.DsVisitCount4ClassAndManufacturer.Clear();
            this.DsVisitCount4ClassAndManufacturer.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Records a visit for the class ID and the current factory's guid. 0 triggers one renewal
        /// and repeat, -1 gives ExceptionError, and 1 gives Success. Any other value, including a
        /// second 0, falls out of the switch and also ends in Success.
        /// </summary>
        public DataLayerResult InsertVisitCount4ClassAndManufacturer(string classId)
        {
            try
            {
                int intRetValue = m_WsData.InsertVisitCount(m_Ticket, classId, this.CurrentFactoryDTO.guid.ToString());
                if (intRetValue == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    intRetValue = m_WsData.InsertVisitCount(m_Ticket, classId, CurrentFactoryDTO.guid.ToString());
                }
                // After the repeat, only -1 changes the outcome from Success.
                switch (intRetValue)
                {
                    case -1:
                        return DataLayerResult.ExceptionError;
                    case 1:
                        return DataLayerResult.Success;
                    case 0://sessionid错误
                    default:
                        break;
                }

            
            }
            catch (Exception e)
            {
                // Unlike the other methods, this one logs through log4net and returns
                // ExceptionError itself, without calling HandleException.
                log.Error(null, e);
                return DataLayerResult.ExceptionError;
            }
            return DataLayerResult.Success;
        }
        #endregion

        #region 12-WinnerFile
        //在查询窗口将附件列表查出来
        public DataLayerResult GetWinnerFileListExt(QueryWinnerFileDTO dto)
        {
            // Loads the list from the file query into DsWinnerFileList. A null reply leads to one
            // renewal and a repeat; a second null returns ConnectError.
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetWinnerFileListExt(m_Ticket, dto);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetWinnerFileListExt(m_Ticket, dto);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            // Only a successful decompression replaces the cached list.
            DsWinnerFileList.Clear();
            DsWinnerFileList.Merge(ds);
            return DataLayerResult.Success;
        }
        #endregion
        #region 11-物价快讯调查问券
        /// <summary>
        /// 添加用户反馈
        /// </summary>
        /// <param name="F_Product_ID">产品ID</param>
        /// <param name="F_Agreement">是否同意</param>
        /// <param name="F_Comment">说明</param>
        /// <param name="F_Factory_ID">工厂ID</param>
        /// <param name="F_Member_ID">用户ID</param>
        /// <param name="F_IP">IP 地址</param>
        /// <param name="F_Create_Time">创建时间：格式：yyyy-MM-dd HH:mm:ss</param>
        /// <param name="F_OprationType">操作类型：1-询问 2-批准价更改</param>
        /// <param name="F_UserType">用户类型</param>
        /// <param name="resultVal">服务端返回值</param>
        /// <returns></returns>
        public DataLayerResult InsertPriceVote(string F_Product_ID, bool F_Agreement, string F_Comment,
            string F_Factory_ID, string F_Member_ID, string F_IP, string F_Create_Time,Int32 F_OprationType, Int32 F_UserType,out Int32 resultVal)
        {
            // resultVal is an out parameter, so it must be set before any return. If the first
            // service call throws, the caller gets 1 alongside the HandleException result.
            resultVal = 1;
            try
            {
                resultVal = m_WsData.InsertPriceVote(m_Ticket, F_Product_ID, F_Agreement, F_Comment, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType);
                // The service value -2 is taken as Success straight away, with no ticket renewal.
                if (resultVal == -2)
                {
                    return DataLayerResult.Success;
                }
                // Any other value below 1, such as 0 or -1, triggers one renewal and a repeat with
                // the same arguments.
                if (resultVal < 1)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    resultVal = m_WsData.InsertPriceVote(m_Ticket, F_Product_ID, F_Agreement, F_Comment, F_Factory_ID, F_Member_ID, F_IP, F_Create_Time, F_OprationType, F_UserType);
                    if (resultVal == -2)
                    {
                        return DataLayerResult.Success;
                    }
                }
                // For example, a first 0 followed by a repeated -1 returns ExceptionError with
                // resultVal = -1. A first 0 followed by a repeated 3 returns Success with
                // resultVal = 3.
                if (resultVal < 1)
                {
                    return DataLayerResult.ExceptionError;
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Returns the statistics through the out DataSet and does not cache them in a property. ds
        /// stays null on every path that does not return Success.
        /// </summary>
        public DataLayerResult GetPriceVoteStatistics(string F_Product_ID,out DataSet ds)
        {
            ds = null;
            try
            {
                //访问webservice
                byte[] buffer;
                try
                {
                    buffer = _useSocketAsync ?
                     GetPriceVoteStatisticsAsync(m_Ticket, F_Product_ID) :
                     m_WsData.GetPriceVoteStatisticsDS(m_Ticket, F_Product_ID);
                }
                catch
                {
                    // A socket failure turns the shared flag off and retries over the web service.
                    // Any exception from that retry goes to the outer catch.
                    _useSocketAsync = false;
                    buffer = m_WsData.GetPriceVoteStatisticsDS(m_Ticket, F_Product_ID);
                }

                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    // The repeat after renewal uses whichever route the flag now selects, and it
                    // is not wrapped in the inner fallback.
                    buffer = _useSocketAsync ? GetPriceVoteStatisticsAsync(m_Ticket, F_Product_ID) : m_WsData.GetPriceVoteStatisticsDS(m_Ticket, F_Product_ID);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        // ds is set only after the buffer has been decompressed, so the caller can
                        // use it when Success is returned.
                        ds = ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds = ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Sends a two-element request over a new SocketClient: the ticket and the product ID, both
        /// UTF-8 encoded. It returns the payload or null, and the caller handles null like a failed
        /// ticket.
        /// </summary>
        private byte[] GetPriceVoteStatisticsAsync(string m_Ticket, string F_Product_ID)
        {
            byte[] buffer = null;

            using (var client = new SocketClient(_SocketHost, _SocketPort))
            {
                ushort BusinessType;
                ushort OperationType;
                byte[][] ReceiveValue;
                byte[][] SendValue = new byte[][]
                {
                    System.Text.Encoding.UTF8.GetBytes(m_Ticket),
                    System.Text.Encoding.UTF8.GetBytes(F_Product_ID)
                };

                // The returned BusinessType and OperationType are ignored. Only ReceiveValue
                // decides the outcome.
                client.SendReceive(1, 90, SendValue, out BusinessType, out OperationType, out ReceiveValue);

                // As in the drawer query, the reply needs at least two elements and a first
                // element that reads as UInt16 1; otherwise the method returns null.
                if (ReceiveValue != null && ReceiveValue.Length > 1 && BitConverter.ToUInt16(ReceiveValue[0], 0) == 1)//返回成功
                {
                    buffer = ReceiveValue[1];
                }
            }

            return buffer;
        }
        #endregion

        #region 6 我的厂商
        /// <summary>
        /// Adds a supplier linked to the current factory's guid. 0 triggers one renewal and a
        /// repeat, and a second 0 gives ConnectError. Any non-zero value, negatives included,
        /// counts as Success. The raw value is returned in resulutVal.
        /// </summary>
        public DataLayerResult InsertSupplier(FactoryDTO dto,out int resulutVal)
        {
            // Setting resulutVal first means it holds 0 if the service call throws.
            resulutVal = 0;
            try
            {
                resulutVal = m_WsData.InsertSupplier(m_Ticket, dto,this.CurrentFactoryDTO.guid.ToString());
                if (resulutVal == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    resulutVal = m_WsData.InsertSupplier(m_Ticket, dto, this.CurrentFactoryDTO.guid.ToString());
                    if (resulutVal == 0)
                    {
                        return DataLayerResult.ConnectError;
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
        /// Any return value below 1 triggers one renewal and a repeat. A second value below 1 gives
        /// ConnectError. The numeric value is not returned to the caller.
        /// </summary>
        public DataLayerResult InsertDiscount(string F_Manufacturer_ID,string F_Class_ID,double F_Discount,double F_Discount4Appendix,
            string F_Contact,string F_Tel,string F_Factory_ID,string F_Member_ID,string F_IP,Int32 F_UserType)
        {
            try
            {
                int resulutVal = m_WsData.InsertDiscount(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Discount
                    ,F_Discount4Appendix, F_Contact, F_Tel, F_Factory_ID, F_Member_ID, F_IP,F_UserType);
                if (resulutVal< 1)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    resulutVal = m_WsData.InsertDiscount(m_Ticket, F_Manufacturer_ID, F_Class_ID, F_Discount
                        , F_Discount4Appendix, F_Contact, F_Tel, F_Factory_ID, F_Member_ID, F_IP, F_UserType);
                    if (resulutVal < 1)
                    {
                        return DataLayerResult.ConnectError;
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
        /// 0 triggers one renewal and a repeat. -1 on either call gives ConnectError. Any other
        /// value, including a second 0, gives Success.
        /// </summary>
        public DataLayerResult UpdateSupplier(FactoryDTO dto)
        {
            try
            {
                //访问webservice
                int retVal ;
                retVal = m_WsData.UpdateSupplier(m_Ticket, dto, this.CurrentFactoryDTO.guid.ToString());
                if (retVal == 0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    retVal = m_WsData.UpdateSupplier(m_Ticket, dto, this.CurrentFactoryDTO.guid.ToString());
                    if (retVal == -1)
                    {
                        return DataLayerResult.ConnectError;
                    }
                }
                else if (retVal == -1)
                {
                    return DataLayerResult.ConnectError;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Uses the same return-code rules as UpdateSupplier: 0 leads to one renewal and repeat,
        /// and -1 maps to ConnectError.
        /// </summary>
        public DataLayerResult DeleteSupplier(string SupplierId)
        {
            try
            {
                //访问webservice
                int retVal = m_WsData.DeleteSupplier(m_Ticket, SupplierId, this.CurrentFactoryDTO.guid.ToString());
                if(retVal ==0)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    retVal = m_WsData.DeleteSupplier(m_Ticket, SupplierId, this.CurrentFactoryDTO.guid.ToString());
                    if (retVal == -1)
                    {
                        return DataLayerResult.ConnectError;
                    }
                }
                else if (retVal == -1)
                {
                    return DataLayerResult.ConnectError;
                }
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Fills DsMySupplierList with suppliers for the current factory's guid. It follows the
        /// null-then-renew-and-repeat pattern, and a second null returns ConnectError.
        /// </summary>
        public DataLayerResult GetMySupplierList()
        {
            DataSet ds;
            try
            {
                //访问webservice
                byte[] buffer = m_WsData.GetSupplierList(m_Ticket, this.CurrentFactoryDTO.guid.ToString());
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetSupplierList(m_Ticket, this.CurrentFactoryDTO.guid.ToString());
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            // The cache is updated only after decompression has succeeded.
            DsMySupplierList.Clear();
            DsMySupplierList.Merge(ds);
            return DataLayerResult.Success;
        }
        /// <summary>
        /// Fills DsMySupplierDiscountList for the current factory without the ShowInnerSupplier
        /// option.
        /// </summary>
        public DataLayerResult GetMySupplierDiscountList()
        {
            DataSet ds;
            try
            {
                //访问webservice
                byte[] buffer = m_WsData.GetSupplierDiscountList(m_Ticket, this.CurrentFactoryDTO.guid.ToString());
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetSupplierDiscountList(m_Ticket, this.CurrentFactoryDTO.guid.ToString());
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            DsMySupplierDiscountList.Clear();
            DsMySupplierDiscountList.Merge(ds);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Calls the option-taking service method with ShowInnerSupplier. The results go into the
        /// same DsMySupplierDiscountList as the parameterless overload, so each overload replaces
        /// what the other stored.
        /// </summary>
        public DataLayerResult GetMySupplierDiscountList(Boolean ShowInnerSupplier)
        {
            DataSet ds;
            try
            {
                //访问webservice
                byte[] buffer = m_WsData.GetSupplierDiscountListOption(m_Ticket, this.CurrentFactoryDTO.guid.ToString(), ShowInnerSupplier);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetSupplierDiscountListOption(m_Ticket, this.CurrentFactoryDTO.guid.ToString(), ShowInnerSupplier);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            // These Clear and Merge calls target the same DataSet as the parameterless overload.
            DsMySupplierDiscountList.Clear();
            DsMySupplierDiscountList.Merge(ds);
            return DataLayerResult.Success;
        }

        /// <summary>
        /// Calls a different service method that takes a class ID and the innerModel text but not
        /// the current factory's guid. It fills DsMySupplierDiscountList2, so it does not affect
        /// the other two overloads' DataSet.
        /// </summary>
        public DataLayerResult GetMySupplierDiscountList(string ClassId, string innerModel)
        {
            DataSet ds;
            try
            {
                //访问webservice
                byte[] buffer = m_WsData.GetSupplierDiscountList2(m_Ticket, ClassId, innerModel);
                if (buffer == null)
                {
                    DataLayerResult re = this.GetAuthorizationTicket();
                    if (re != DataLayerResult.Success)
                        return re;
                    buffer = m_WsData.GetSupplierDiscountList2(m_Ticket, ClassId, innerModel);
                    if (buffer == null)
                    {
                        return DataLayerResult.ConnectError;
                    }
                    else
                    {
                        ds =ZipUtils.UnZipbuffer(buffer);
                    }
                }
                else
                {
                    ds =ZipUtils.UnZipbuffer(buffer);
                }
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
            // This DataSet is separate from DsMySupplierDiscountList, so results from both kinds
            // of query can be held at once.
            DsMySupplierDiscountList2.Clear();
            DsMySupplierDiscountList2.Merge(ds);
            return DataLayerResult.Success;
        }
        #endregion
    }
}
