/*
 * Search criteria for factory products: visibility, name, model and manufacturer filters, an
 * issue-date range held as nullable dates, factory ID and name, an IsFactory flag, and a sort
 * setting whose default column is F_Issue_Date. Dq123_Mark defaults to 2, and F_DataSourcesType
 * defaults to "1", the same default FactoryProductDTO uses.
 */
using System;

namespace Velnera.Common.DTO
{
    public class QueryFactoryProductDTO
    {
        /// <summary>
        /// ID 格式为 structType;datasourcesType
        /// </summary>        
        public string Id;
        public bool IsShow;
        public string F_Name;
        public string F_Model;

        public Nullable<DateTime> IssueDateFrom;
        public Nullable<DateTime>  IssueDateTo;
        public string F_Manufacturer_Name;
        public string OrderName = "F_Issue_Date";
        public bool OrderType = true;
        /// <summary>
        /// 从DQ123未查询判断
        /// </summary>
        public int Dq123_Mark = 2;

        public string F_DataSourcesType = "1";     


        /// <summary>
        /// 厂商代码
        /// </summary>
        public string F_Factory_ID;
        /// <summary>
        /// 厂商名称
        /// </summary>
        public string F_Factory_name;
        /// <summary>
        /// 是否是厂商
        /// </summary>
        public bool IsFactory;


    }
}
