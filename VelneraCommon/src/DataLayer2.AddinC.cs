using System;
using System.Data;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace Velnera.Common
{
    public partial class DataLayer2
    {
        /// <summary>
        /// Loads one page of the member's own products that match the filter (the product picker's
        /// "my products" list) into DsFactoryProduct; a second table in the reply carries the total,
        /// kept in IntFactoryProductCount (else the page's row count). A null reply is retried once
        /// after signing in again.
        /// </summary>
        public DataLayerResult GetPageFactoryProduct(QueryFactoryProductDTO dto, int intPageSize, int intPage)
        {
            DataSet ds;
            try
            {
                byte[] buffer = m_WsData.GetPageFactoryProduct(m_Ticket, dto, intPageSize, intPage);
                if (buffer == null)
                {
                    DataLayerResult result = GetAuthorizationTicket();
                    if (result != DataLayerResult.Success)
                        return result;

                    buffer = m_WsData.GetPageFactoryProduct(m_Ticket, dto, intPageSize, intPage);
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

            int count = ds.Tables.Count > 1 ? int.Parse(ds.Tables[1].Rows[0][0].ToString()) : ds.Tables[0].Rows.Count;
            if (ds.Tables.Count > 1)
            {
                ds.Tables.RemoveAt(1);
            }
            DsFactoryProduct = ds;
            IntFactoryProductCount = count;
            return DataLayerResult.Success;
        }
    }
}
