/*
 * Plain mutable record of one item line with public fields only and no methods, so nothing here
 * keeps prices, quantities and totals consistent.
 */
using System;

namespace ExcelAddIn4Scm.Components
{
    public class BOMData
    {
        public Guid F_BOM_ID;
        public Guid F_ProjectTree_ID;
        public int F_OrderID;
        public string F_Name;
        public string F_Model;
        /// <summary>
        /// Only field with an initializer, so it starts empty while the other string fields start
        /// null.
        /// </summary>
        public string OrinignalModel="";
        public string F_Unit;
        public double F_Numbers;
        public string F_Manufacturer;
        public double F_Marked_Price;
        public double F_Discount;
        public double F_Cost_Price;
        public double F_TotalPrice;
        public double F_Market_Price;
        public string F_OrderNO;
        public string F_Remark;

        public double F_QuoteDiscount;
        public string F_Type;
    }
}
