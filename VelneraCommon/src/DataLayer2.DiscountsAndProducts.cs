/*
 * Wraps the remote data service's discount and product calls for this data layer, turning its raw
 * replies into result codes, numbers and DataSets. Each call passes the shared m_Ticket. A failure
 * sentinel (-1, a "-1" string, a null buffer or empty XML) triggers GetAuthorizationTicket and a
 * single retry. A second failure usually becomes System_TicketError. Compressed replies are
 * unzipped and either returned through out/ref parameters or stored in shared properties such as
 * DsProduct, DsProductModel and DsProductAppendix. Two product lookups can go through a socket
 * client first and switch to the web service for good once that client throws.
 */
using System;
using System.Text;


namespace Velnera.Common
{
    public partial class DataLayer2
    {
        /// <summary>
        /// Reads one class discount for the given factory, supplier and class as text and parses it
        /// into the DoubleDisCount property. A "-1" reply means the ticket was rejected: the ticket
        /// is refreshed and the call is repeated once, and a second "-1" returns
        /// System_TicketError. A null or empty reply still counts as success but leaves
        /// DoubleDisCount null, so callers must tell "no discount" apart from a parsed 0.
        /// </summary>
        public Utils.DataLayerResult GetDoubleDisCount(string FactoryId, string SupplierId, string ClassId)
        {
            // Cleared before anything else, so every early return, ticket error or exception
            // leaves null instead of a value from an earlier lookup.
            DoubleDisCount = null;
            try
            {
                string strDoubleDisCount = m_WsData.GetClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId);
                if (strDoubleDisCount == "-1")
                {
                    // The retry below reads m_Ticket again, so it uses whatever ticket
                    // GetAuthorizationTicket has stored. Any result other than success from the
                    // refresh is handed straight back to the caller.
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        strDoubleDisCount = m_WsData.GetClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId);
                        if (strDoubleDisCount == "-1")
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(strDoubleDisCount))
                            {
                                // double.Parse follows the current culture. For example, "0.85"
                                // gives 0.85 where '.' is the decimal separator. Text it cannot
                                // parse throws FormatException, which the catch below routes to
                                // HandleException.
                                DoubleDisCount = double.Parse(strDoubleDisCount);
                            }
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(strDoubleDisCount))
                    {
                        // The first reply is parsed only when it is not the "-1" sentinel. This is
                        // the same parse as in the retry branch.
                        DoubleDisCount = double.Parse(strDoubleDisCount);
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Returns the service's raw integer for the current factory, supplier and manufacturer.
        /// Here -1 marks both a rejected ticket and this method's own failure value. A failed
        /// refresh, a logged exception and a second -1 therefore all look the same to the caller.
        /// The retried result is returned without any further check.
        /// </summary>
        public int HasSupplierManufacturerDiscount(string SupplierId, string ManufacturerId)
        {
            int ret = -1;
            // The factory comes from CurrentFactoryDTO and not from a parameter, so it must be set
            // before the call. It is read outside the try, so a null CurrentFactoryDTO throws to
            // the caller instead of being logged.
            string FactoryId = CurrentFactoryDTO.guid.ToString();
            try
            {
                ret = m_WsData.HasSupplierManufacturerDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId);
                if (ret == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        ret = m_WsData.HasSupplierManufacturerDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId);
                    }
                    else
                    {
                        return -1;
                    }
                }

            }
            catch (Exception ex)
            {
                // Logged with no message. The exception is not passed on, and the caller only sees
                // -1.
                log.Error(null,ex);
                return -1;
            }
            return ret;
        }
        /// <summary>
        /// Sends both discount values for a supplier and manufacturer in one call. Only -1 is
        /// treated as failure. Any other return code, including 0, is reported as System_Success.
        /// </summary>
        public Utils.DataLayerResult UpdateSupplierManufacturerDiscount(string SupplierId, string ManufacturerId, double Discount, double Discount4Appendix)
        {
            int intReturn = 0;
            string FactoryId = CurrentFactoryDTO.guid.ToString();
            try
            {
                // On a -1 reply the ticket is refreshed and the identical call is repeated once. A
                // repeated -1 becomes System_TicketError.
                intReturn = m_WsData.UpdateSupplierManufacturerDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId, Discount, Discount4Appendix);
                if (intReturn == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        intReturn = m_WsData.UpdateSupplierManufacturerDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId, Discount, Discount4Appendix);
                        if (intReturn == -1)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Works like HasSupplierManufacturerDiscount but is keyed by class instead of
        /// manufacturer, with the same overloaded -1 result.
        /// </summary>
        public int HasSupplierClassDiscount(string SupplierId, string ClassId)
        {
            int ret = -1;
            string FactoryId = CurrentFactoryDTO.guid.ToString();
            try
            {
                ret = m_WsData.HasSupplierClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId);
                if (ret == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        ret = m_WsData.HasSupplierClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId);
                    }
                    else
                    {
                        return -1;
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(null, ex);
                return -1;
            }
            return ret;

        }
        /// <summary>
        /// Works like UpdateSupplierManufacturerDiscount but is keyed by class. Only -1 counts as
        /// failure, and every other code, including 0, counts as success.
        /// </summary>
        public Utils.DataLayerResult UpdateSupplierClassDiscount(string SupplierId, string ClassId, double Discount, double Discount4Appendix)
        {
            int intReturn = 0;
            string FactoryId = CurrentFactoryDTO.guid.ToString();
            try
            {
                intReturn = m_WsData.UpdateSupplierClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId, Discount, Discount4Appendix);
                if (intReturn == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        intReturn = m_WsData.UpdateSupplierClassDiscount(m_Ticket, FactoryId, SupplierId, ClassId, Discount, Discount4Appendix);
                        if (intReturn == -1)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }

        /// <summary>
        /// Maps the service reply to three outcomes: -1 is a rejected ticket, 0 is System_Defeat,
        /// and any other value is System_Success. For example, a reply of 3 gives success.
        /// ManufacturerId and ClassId are both forwarded, so which discount row is targeted depends
        /// on the service.
        /// </summary>
        public Utils.DataLayerResult DeleteMySupplierDiscount(string SupplierId, string ManufacturerId, string ClassId)
        {
            int ret = -1;
            string FactoryId = CurrentFactoryDTO.guid.ToString();
            try
            {
                ret = m_WsData.DeleteMySupplierDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId, ClassId);
                switch (ret)
                {
                    case -1:
                        // After a successful refresh, the retried reply goes through the same
                        // three-way mapping. A 0 on the second call is therefore reported as
                        // System_Defeat, not as a ticket error.
                        Utils.DataLayerResult dlr = GetAuthorizationTicket();
                        if (dlr == Utils.DataLayerResult.System_Success)
                        {
                            ret = m_WsData.DeleteMySupplierDiscount(m_Ticket, FactoryId, SupplierId, ManufacturerId, ClassId);
                            switch (ret)
                            {
                                case -1:
                                    return Utils.DataLayerResult.System_TicketError;
                                case 0:
                                    return Utils.DataLayerResult.System_Defeat;
                                default:
                                    return Utils.DataLayerResult.System_Success;
                            }
                        }
                        else
                        {
                            return dlr;
                        }
                    case 0:
                        return Utils.DataLayerResult.System_Defeat;
                    default:
                        return Utils.DataLayerResult.System_Success;
                }


            }
            catch (Exception ex)
            {
                // Unlike the other write methods in this part of the class, the exception is
                // logged here before it is handed to HandleException.
                log.Error(null, ex);
                return HandleException(ex);
            }
        }
        /// <summary>
        /// Loads one page of class discounts into DsPublicSupplierDiscount. intPageSize and intPage
        /// are forwarded unchecked, and no factory is sent. A null buffer is the ticket-failure
        /// sentinel for every byte-array call from here on.
        /// </summary>
        public Utils.DataLayerResult GetClassDiscount4Page(string F_Class_ID, int intPageSize, int intPage)
        {
            // Reset first, so any failure path leaves the property null instead of showing the
            // previous page.
            DsPublicSupplierDiscount = null;
            try
            {
                byte[] buffer = m_WsData.GetClassDiscount4Page(m_Ticket, F_Class_ID, intPageSize, intPage);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetClassDiscount4Page(m_Ticket, F_Class_ID, intPageSize, intPage);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            // UnZipbuffer turns the compressed reply into a DataSet. Any exception
                            // it throws reaches HandleException through the outer catch.
                            DsPublicSupplierDiscount = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    DsPublicSupplierDiscount = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Returns every public discount for a class through the out parameter, leaving
        /// DsPublicSupplierDiscount untouched. ds is null on every failure path because it is set
        /// before the try.
        /// </summary>
        public Utils.DataLayerResult GetPublicClassDiscountALL(string F_Class_ID, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer = m_WsData.GetPublicClassDiscountALL(m_Ticket, F_Class_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetPublicClassDiscountALL(m_Ticket, F_Class_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Same flow as GetPublicClassDiscountALL, keyed by manufacturer. The result goes only to
        /// the out parameter.
        /// </summary>
        public Utils.DataLayerResult GetPublicManufacturerDiscountALL(string F_Manufacturer_ID, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer = m_WsData.GetPublicManufacturerDiscountALL(m_Ticket, F_Manufacturer_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetPublicManufacturerDiscountALL(m_Ticket, F_Manufacturer_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Returns public discounts for the startTime..endTime window through the out parameter.
        /// The two times are forwarded exactly as given, and their order is not checked here.
        /// </summary>
        public Utils.DataLayerResult GetPublicDiscountALLByTime(DateTime startTime, DateTime endTime, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer = m_WsData.GetPublicDiscountALLByTime(m_Ticket, startTime, endTime);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetPublicDiscountALLByTime(m_Ticket, startTime, endTime);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Compresses the caller's DataSet once and sends the same buffer on both the first call
        /// and the retry. A compression failure is caught like a service failure. Only a -1 reply
        /// counts as failure, and any other code returns System_Success.
        /// </summary>
        public Utils.DataLayerResult DeleteDiscountBySupplier(System.Data.DataSet ds)
        {
            try
            {
                byte[] buffer = Utils.ZipUtils.Zipbuffer(ds);
                int ret = m_WsData.DeleteDiscountBySupplier(m_Ticket, buffer);
                if (ret == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        ret = m_WsData.DeleteDiscountBySupplier(m_Ticket, buffer);
                        if (ret == -1)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Renames an appendix type within a class from oldName to newName. Only a -1 reply is
        /// treated as failure, and any other code is success.
        /// </summary>
        public Utils.DataLayerResult UpdateProductAppendixTypeName(string F_Class_ID, string oldName, string newName)
        {
            try
            {
                int intReturn = m_WsData.UpdateProductAppendixTypeName(m_Ticket, F_Class_ID, oldName, newName);
                if (intReturn == -1)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        intReturn = m_WsData.UpdateProductAppendixTypeName(m_Ticket, F_Class_ID, oldName, newName);
                        if (intReturn == -1)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }

            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;
        }

        /// <summary>
        /// Loads the product list for a class into DsProduct. The data is decompressed into a local
        /// first, and DsProduct is assigned only after the try completes. An exception or ticket
        /// error therefore leaves DsProduct holding its earlier contents.
        /// </summary>
        public Utils.DataLayerResult GetProductList(string F_Class_ID)
        {
            System.Data.DataSet dsProduct = null;
            try
            {


                byte[] buffer = m_WsData.GetProductList(m_Ticket, F_Class_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductList(m_Ticket, F_Class_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            dsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    dsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The copy gives DsProduct its own DataSet instance, separate from the one UnZipbuffer
            // produced.
            DsProduct = dsProduct.Copy();
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// Uses a different service call from GetProductList and returns the result only through
        /// the out parameter, so DsProduct is not touched.
        /// </summary>
        public Utils.DataLayerResult GetProductList2(string F_Class_ID, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {


                byte[] buffer = m_WsData.GetProductList2(m_Ticket, F_Class_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductList2(m_Ticket, F_Class_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// Paged, sorted variant of GetProductList2. OrderName and OrderType are forwarded
        /// unchanged, and how they sort is decided by the service. The page size and index are not
        /// validated here.
        /// </summary>
        public Utils.DataLayerResult GetProductList2Page(string F_Class_ID, int intPageSize, int intPageIndex, string OrderName, bool OrderType, out System.Data.DataSet ds)
        {
            ds = null;
            try
            {


                byte[] buffer = m_WsData.GetProductList2Page(m_Ticket, F_Class_ID, intPageSize, intPageIndex, OrderName, OrderType);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductList2Page(m_Ticket, F_Class_ID, intPageSize, intPageIndex, OrderName, OrderType);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// Returns the product count for a class through the out parameter. Any negative value, not
        /// just -1, triggers the refresh and retry. The retried count is returned as it is with
        /// System_Success, even if it is still negative.
        /// </summary>
        public Utils.DataLayerResult GetProductList2Count(string F_Class_ID, out int ProductCount)
        {
            try
            {


                ProductCount = m_WsData.GetProductList2Count(m_Ticket, F_Class_ID);
                if (ProductCount < 0)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        ProductCount = m_WsData.GetProductList2Count(m_Ticket, F_Class_ID);
                    }
                    else
                    {
                        return dlr;
                    }
                }


            }
            catch (Exception ex)
            {
                // The out parameter must be assigned on every exit. The exception may come before
                // the first assignment, so -1 is set here before returning.
                ProductCount = -1;

                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// Same flow and same DsProduct target as GetProductList, using the service's fuller
        /// product call. The most recent successful call of either method decides what DsProduct
        /// holds.
        /// </summary>
        public Utils.DataLayerResult GetProductListAllInfo(string F_Class_ID)
        {
            System.Data.DataSet dsProduct = null;
            try
            {

                
                byte[] buffer = m_WsData.GetProductListAllInfo(m_Ticket, F_Class_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductListAllInfo(m_Ticket, F_Class_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            dsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    dsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProduct = dsProduct.Copy();
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// The service returns the product list as a compressed string. It is decompressed before
        /// the check, so an empty decompressed result (not only a null reply) triggers the ticket
        /// refresh. On a second empty result the method returns System_TicketError.
        /// </summary>
        public Utils.DataLayerResult GetProductListXml(string F_Class_ID)
        {
            string xmlProduct = null;
            try
            {
                string str = m_WsData.GetProductListXml(m_Ticket, F_Class_ID);
                xmlProduct = Utils.ZipUtils.DeCompress(str);
                if (string.IsNullOrEmpty(xmlProduct))
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        str = m_WsData.GetProductListXml(m_Ticket, F_Class_ID);
                        xmlProduct = Utils.ZipUtils.DeCompress(str);
                        if (string.IsNullOrEmpty(xmlProduct)) return Utils.DataLayerResult.System_TicketError;
                    }
                    else
                    {
                        return dlr;
                    }
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The local variable has the same name as the field, so this. is needed to store the
            // result. The field changes only on success.
            this.xmlProduct = xmlProduct;
            return Utils.DataLayerResult.System_Success;

        }
        /// <summary>
        /// Loads product details for a class and inner model into DsProduct. The transport is
        /// picked by _useSocketAsync: the socket client when it is set, otherwise the web service.
        /// A null buffer from either transport starts the usual refresh-and-retry.
        /// </summary>
        public Utils.DataLayerResult GetProductInfo(string F_Class_ID, string F_InnerModel)
        {
            System.Data.DataSet DsProduct = null;
            try
            {

                byte[] buffer = null;
                try
                {
                    // If the socket path throws, the inner catch turns _useSocketAsync off for
                    // this instance, so later calls skip the socket too, and repeats the request
                    // through the web service. An exception from that fallback goes to the outer
                    // catch.
                    buffer = _useSocketAsync ? GetProductInfoAsync(m_Ticket, F_Class_ID, F_InnerModel) :
                    m_WsData.GetProductInfo(m_Ticket, F_Class_ID, F_InnerModel);
                }
                catch
                {
                    _useSocketAsync = false;
                    buffer = m_WsData.GetProductInfo(m_Ticket, F_Class_ID, F_InnerModel);
                }


                // GetProductInfoAsync returns null when the reply status is not 1, so a
                // socket-side failure is treated the same as a rejected ticket.
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        // The retry is not inside the inner try. A socket exception here goes to
                        // HandleException and does not switch _useSocketAsync off.
                        buffer = _useSocketAsync ? GetProductInfoAsync(m_Ticket, F_Class_ID, F_InnerModel) :
                        m_WsData.GetProductInfo(m_Ticket, F_Class_ID, F_InnerModel);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            DsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    DsProduct = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // The local DsProduct hides the property, so this. is needed. The property receives a
            // copy only after the try succeeds.
            this.DsProduct = DsProduct.Copy();
            return Utils.DataLayerResult.System_Success;

        }

        /// <summary>
        /// Opens a new SocketClient for each call, and the using block disposes it. The ticket,
        /// class id and inner model are sent as UTF-8 byte arrays under the DataAccess module's
        /// GetProductInfo command. The m_Ticket parameter hides the field of the same name, and
        /// callers pass the field in.
        /// </summary>
        private byte[] GetProductInfoAsync(string m_Ticket, string F_Class_ID, string F_InnerModel)
        {
            byte[] ret = null;
            using (global::Utils.SocketAsync.SocketClient sc = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                ushort code;
                ushort errorCode;
                byte[][] results;
                byte[][] args = { System.Text.UTF8Encoding.UTF8.GetBytes(m_Ticket),
                                    System.Text.UTF8Encoding.UTF8.GetBytes(F_Class_ID),
                                    System.Text.UTF8Encoding.UTF8.GetBytes(F_InnerModel),
                               };
                sc.SendReceive((ushort)global::Utils.SocketAsync.DataAccess.Modular.DataAccess, (ushort)global::Utils.SocketAsync.DataAccess.DataAccessCommand.GetProductInfo, args, out code, out errorCode, out results);
                // results[0] holds a status read as a UInt16 from its first two bytes in the
                // machine's byte order. For example, {0x01,0x00} on a little-endian machine gives
                // 1, and then results[1] is returned. A reply with one entry or any other status
                // gives null. code and errorCode are not examined.
                if (results != null && results.Length > 1 && BitConverter.ToUInt16(results[0], 0) == 1)
                {
                    ret = results[1];
                }


            }

            return ret;
        }
        /// <summary>
        /// Looks up product details by model and manufacturer name into the ref parameter. The
        /// parameter is nulled first, so the caller's incoming DataSet is discarded whatever the
        /// outcome.
        /// </summary>
        public Utils.DataLayerResult GetProductInfo2(string F_Model, string F_ManufacturerName, ref System.Data.DataSet ds)
        {
            ds = null;
            try
            {
                byte[] buffer = null;
                try
                {
                    // Same transport choice and permanent fallback as GetProductInfo. The retry
                    // below is likewise outside the inner try.
                    buffer = _useSocketAsync ? GetProductInfo2Async(m_Ticket, F_Model, F_ManufacturerName) :
                   m_WsData.GetProductInfo2(m_Ticket, F_Model, F_ManufacturerName);
                }
                catch
                {
                    _useSocketAsync = false;
                    buffer = m_WsData.GetProductInfo2(m_Ticket, F_Model, F_ManufacturerName);
                }
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = _useSocketAsync ? GetProductInfo2Async(m_Ticket, F_Model, F_ManufacturerName) :
                       m_WsData.GetProductInfo2(m_Ticket, F_Model, F_ManufacturerName);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return Utils.DataLayerResult.System_Success;

        }

        /// <summary>
        /// Mirrors GetProductInfoAsync with the GetProductInfo2 command. The arguments are sent in
        /// the order ticket, model, manufacturer name, with the same status-1 check on results[0].
        /// </summary>
        private byte[] GetProductInfo2Async(string m_Ticket, string F_Model, string F_ManufacturerName)
        {
            byte[] ret = null;
            using (global::Utils.SocketAsync.SocketClient sc = new global::Utils.SocketAsync.SocketClient(_SocketHost, _SocketPort))
            {
                ushort code;
                ushort errorCode;
                byte[][] results;
                byte[][] args = { System.Text.UTF8Encoding.UTF8.GetBytes(m_Ticket),
                                    System.Text.UTF8Encoding.UTF8.GetBytes(F_Model),
                                    System.Text.UTF8Encoding.UTF8.GetBytes(F_ManufacturerName),
                               };
                sc.SendReceive((ushort)global::Utils.SocketAsync.DataAccess.Modular.DataAccess, (ushort)global::Utils.SocketAsync.DataAccess.DataAccessCommand.GetProductInfo2, args, out code, out errorCode, out results);
                if (results != null && results.Length > 1 && BitConverter.ToUInt16(results[0], 0) == 1)
                {
                    ret = results[1];
                }


            }

            return ret;
        }
        /// <summary>
        /// Loads the full product model list. DsProductModel is cleared and refilled with Merge
        /// instead of being replaced, so the same DataSet instance is kept and references to it
        /// stay valid. The clear happens after the try, so a failure leaves the previous rows in
        /// place.
        /// </summary>
        public Utils.DataLayerResult GetProductModelLsit()
        {
            System.Data.DataSet ds = null;
            try
            {
                byte[] buffer = m_WsData.GetProductModelList(m_Ticket);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductModelList(m_Ticket);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProductModel.Clear();
            DsProductModel.Merge(ds);
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Overload filtered by queryVal that fills the same DsProductModel. Calling either
        /// overload replaces the rows the other one loaded.
        /// </summary>
        public Utils.DataLayerResult GetProductModelLsit(string queryVal)
        {
            System.Data.DataSet ds = null;
            try
            {
                byte[] buffer = m_WsData.GetProductModelListByQueryVal(m_Ticket, queryVal);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductModelListByQueryVal(m_Ticket, queryVal);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProductModel.Clear();
            DsProductModel.Merge(ds);
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Fetches one page of products plus the total count, using two separate service calls. The
        /// count is requested only once a page buffer has arrived, and its value is not checked.
        /// DsProduct and IntProductCount are updated together, and only when the method succeeds.
        /// </summary>
        public Utils.DataLayerResult GetProductLsit(string queryString, int intPageSize, int intPage)
        {
            System.Data.DataSet ds = null;
            int count;
            try
            {
                byte[] buffer = m_WsData.GetPageProductList(m_Ticket, queryString, intPageSize, intPage);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetPageProductList(m_Ticket, queryString, intPageSize, intPage);
                        // In the retry branch the count is fetched before the retried page is
                        // checked, so the count call is made even when the retry then returns
                        // System_TicketError.
                        count = m_WsData.GetProductListCount(m_Ticket, queryString);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    count = m_WsData.GetProductListCount(m_Ticket, queryString);
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProduct = ds.Copy();
            IntProductCount = count;
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Loads the appendix list for a class into DsProductAppendix with clear-then-merge,
        /// keeping the instance. GetProductAppendixInfo writes to the same DataSet, and the last
        /// successful call wins.
        /// </summary>
        public Utils.DataLayerResult GetProductAppendixList(string Class_ID)
        {
            System.Data.DataSet ds = null;
            try
            {

                byte[] buffer = m_WsData.GetProductAppendixList(m_Ticket, Class_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductAppendixList(m_Ticket, Class_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProductAppendix.Clear();
            DsProductAppendix.Merge(ds);
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Loads appendix details for one inner model into the same DsProductAppendix. It replaces
        /// rows left there by GetProductAppendixList.
        /// </summary>
        public Utils.DataLayerResult GetProductAppendixInfo(string F_InnerModel)
        {
            System.Data.DataSet ds = null;
            try
            {
                byte[] buffer = m_WsData.GetProductAppendixInfo(m_Ticket, F_InnerModel);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductAppendixInfo(m_Ticket, F_InnerModel);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProductAppendix.Clear();
            DsProductAppendix.Merge(ds);
            return Utils.DataLayerResult.System_Success;
        }


        /// <summary>
        /// Loads replacement-product data for a manufacturer and model. It clears and merges into
        /// the existing DsData4ReplaceProduct, so on failure the earlier rows remain.
        /// </summary>
        public Utils.DataLayerResult GetData4ReplaceProduct(string ManufacturerName, string F_Model)
        {
            System.Data.DataSet ds = null;
            try
            {
                byte[] buffer = m_WsData.GetData4ReplaceProduct(m_Ticket, ManufacturerName, F_Model);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetData4ReplaceProduct(m_Ticket, ManufacturerName, F_Model);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsData4ReplaceProduct.Clear();
            DsData4ReplaceProduct.Merge(ds);
            return Utils.DataLayerResult.System_Success;
        }

        /// <summary>
        /// 替代品
        /// </summary>
        /// <param name="ManufacturerName"></param>
        /// <param name="F_Model"></param>
        /// <returns></returns>
        public Utils.DataLayerResult GetData4ReplaceProduct2(string ManufacturerName, string F_Model)
        {
            // Unlike GetData4ReplaceProduct, this nulls DsData4ReplaceProduct2 first and then
            // assigns the unzipped DataSet directly. Any failure therefore leaves the property
            // null instead of keeping old data.
            DsData4ReplaceProduct2 = null;
            try
            {
                byte[] buffer = m_WsData.GetData4ReplaceProduct2(m_Ticket, ManufacturerName, F_Model);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetData4ReplaceProduct2(m_Ticket, ManufacturerName, F_Model);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            DsData4ReplaceProduct2 = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    DsData4ReplaceProduct2 = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }

            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="F_Model"></param>
        /// <returns></returns>
        public Utils.DataLayerResult GetProductInforFromModal(string F_Model)
        {
            // Looks up a product by model and stores a copy in DsProduct. That property is shared
            // with GetProductList, GetProductListAllInfo, GetProductLsit and GetProductInfo.
            System.Data.DataSet ds = null;
            try
            {
                byte[] buffer = m_WsData.GetProductInfoFromModel(m_Ticket, F_Model);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductInfoFromModel(m_Ticket, F_Model);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            DsProduct = ds.Copy();
            return Utils.DataLayerResult.System_Success;
        }
        /// <summary>
        /// Loads one product with its appendix data by id into DsProductAndAppendix, and skips the
        /// service call when that product is already loaded. The result is stored without copying,
        /// and the stored DataSet doubles as the cache key for the next call.
        /// </summary>
        public Utils.DataLayerResult GetProductAndAppendix(Guid F_Product_ID)
        {
            System.Data.DataSet ds = null;
            try
            {
                try
                {
                    // The cache check compares the first cell of the first row of the first table,
                    // as text, with F_Product_ID.ToString(), which is lowercase and hyphenated. A
                    // match returns immediately. A first table with no rows throws on Rows[0], the
                    // empty catch swallows it, and the method falls through to a fresh fetch.
                    if (DsProductAndAppendix != null && DsProductAndAppendix.Tables.Count > 0)
                    {
                        if (DsProductAndAppendix.Tables[0].Rows[0].ItemArray[0].ToString() == F_Product_ID.ToString())
                        {
                            return Utils.DataLayerResult.System_Success;
                        }
                    }
                }
                catch
                {
                }
                byte[] buffer = m_WsData.GetProductAndAppendixByID(m_Ticket, F_Product_ID);
                if (buffer == null)
                {
                    Utils.DataLayerResult dlr = GetAuthorizationTicket();
                    if (dlr == Utils.DataLayerResult.System_Success)
                    {
                        buffer = m_WsData.GetProductAndAppendixByID(m_Ticket, F_Product_ID);
                        if (buffer == null)
                        {
                            return Utils.DataLayerResult.System_TicketError;
                        }
                        else
                        {
                            ds = Utils.ZipUtils.UnZipbuffer(buffer);
                        }
                    }
                    else
                    {
                        return dlr;
                    }
                }
                else
                {
                    ds = Utils.ZipUtils.UnZipbuffer(buffer);
                }


            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // Assigned only on success, so after a failure the previous product stays cached and
            // will still match a later request for that id.
            DsProductAndAppendix = ds;
            return Utils.DataLayerResult.System_Success;
        }

    }
}
