using System;
using System.Data;

namespace Velnera.Common.DTO
{
    /// <summary>Kind of a BOM line (T_DataType).</summary>
    public enum DataType
    {
        Normal = 0,
        GENERAL = 0,
        正常 = 0,
        Product = 1,
        Element = 1,
        Price = 2,
        Market = 2,
        Bus = 3,
        CopperBus = 4,
        BusCu = 4,
        AluminumBus = 5,
        BusAl = 5,
        Accessories = 6,
        辅料 = 6,
        AccessoriesProduct = 7,
        Part = 8,
        material = 8,
        材料 = 8,
        Description = 9,
        XMLValue = 10,
        Cabinet = 11,
        柜体 = 11,
        Drawer = 12,
        PumpType = 13,
        BOM = 14,
        VARIETY = 15,
        MATERIALNO = 16,
        Asset = 17,
        PackageAdd = 18,
        QuoteData = 19,
        Number = 20,
        AccessoryType = 21,
        服务 = 22,
        商务 = 23,
    }

    /// <summary>Where a BOM line came from (T_DataSourcesType).</summary>
    public enum DataSourcesType
    {
        ExWinner = 0,
        Manual = 1,
        手工完成 = 1,
        EXWINNER_CUSTOM = 2,
        DQ123 = 3,
        dq123 = 3,
        ExcelImport = 4,
        ErpXH = 5,
        Purchase = 6,
        kunluan = 7,
        Txt = 8,
        Number = 9,
    }

    /// <summary>Whether a BOM line is a main or a secondary (accessory) line (F_IsSecondary).</summary>
    public enum IsSecondary
    {
        primary = 0,
        Zero = 0,
        FALSE = 0,
        False = 0,
        No = 0,
        否 = 0,
        Main = 0,
        NotCategory = 0,
        New = 0,
        secondary = 1,
        非常用料 = 1,
        unknow = 2,
    }

    /// <summary>One line of a cabinet's bill of materials (a row of T_BOM).</summary>
    public class BomDTO
    {
        public string F_BOM_ID = "";
        public string F_ProjectTree_ID = "";
        public string F_Parent_BOM_ID = "";
        public int F_OrderID;
        public string F_Name = "";
        public string F_Model = "";
        public string F_Unit = "";
        public double F_Numbers;
        public double F_TotalPrice;
        public string F_Manufacturer = "";
        public string F_Series = "";
        public double F_Marked_Price;
        public double F_Discount;
        public double F_Cost_Price;
        public double F_Quotation_Factor;
        public double F_Market_Price;
        public double T_Supplier_Discount;
        public string T_Supplier = "";
        public DataType T_DataType;
        public DataSourcesType T_DataSourcesType;
        public string T_DqShopping_GoodsId = "";
        public string F_OrderNO = "";
        public IsSecondary F_IsSecondary;
        public string F_Other_ID = "";
        public string F_Product_ID = "";
        public string F_Manufacturer_ID = "";
        public string F_Category_ID = "";
        public string F_Remark = "";
        public string F_MD5 = "";
        public string F_Last_Modify_User_Account = "";
        public DateTime F_Last_Modify_Time = DateTime.Now;
        public double F_QuoteDiscount;
        public string F_Type = "";

        public BomDTO()
        { }

        public BomDTO(Guid bom_ID, Guid projectTree_ID, Guid parent_BOM_ID, int orderID, string name, string model, string unit,
            double numbers, string manufacturer, string series, double marked_Price, double discount, double cost_Price,
            double quotation_Factor, double market_Price, double supplier_Discount, string supplier, DataType dataType,
            DataSourcesType dataSourcesType, string dqShopping_GoodsId, string other_ID, Guid product_ID, IsSecondary isSecondary,
            string orderNO, Guid manufacturer_ID, Guid category_ID, string remark, string type)
        {
            F_BOM_ID = GuidText(bom_ID);
            F_ProjectTree_ID = GuidText(projectTree_ID);
            F_Parent_BOM_ID = GuidText(parent_BOM_ID);
            F_OrderID = orderID;
            F_Name = name;
            F_Model = model;
            F_Unit = unit;
            F_Numbers = numbers;
            F_Manufacturer = manufacturer;
            F_Series = series;
            F_Marked_Price = marked_Price;
            F_Discount = discount;
            F_Cost_Price = cost_Price;
            F_Quotation_Factor = quotation_Factor;
            F_Market_Price = market_Price;
            T_Supplier_Discount = supplier_Discount;
            T_Supplier = supplier;
            T_DataType = dataType;
            T_DataSourcesType = dataSourcesType;
            T_DqShopping_GoodsId = dqShopping_GoodsId;
            F_Other_ID = other_ID;
            F_Product_ID = GuidText(product_ID);
            F_IsSecondary = isSecondary;
            F_OrderNO = orderNO;
            F_Manufacturer_ID = GuidText(manufacturer_ID);
            F_Category_ID = GuidText(category_ID);
            F_Remark = remark;
            F_Type = type;
            F_TotalPrice = numbers * marked_Price;
        }

        /// <summary>Reads a T_BOM row; columns the row lacks keep their defaults.</summary>
        public BomDTO(DataRow dr)
        {
            F_BOM_ID = Text(dr, "F_BOM_ID");
            F_ProjectTree_ID = Text(dr, "F_ProjectTree_ID");
            F_Parent_BOM_ID = Text(dr, "F_Parent_BOM_ID");
            F_OrderID = (int)Number(dr, "F_OrderID");
            F_Name = Text(dr, "F_Name");
            F_Model = Text(dr, "F_Model");
            F_Unit = Text(dr, "F_Unit");
            F_Numbers = Number(dr, "F_Numbers");
            F_TotalPrice = Number(dr, "F_TotalPrice");
            F_Manufacturer = Text(dr, "F_Manufacturer");
            F_Series = Text(dr, "F_Series");
            F_Marked_Price = Number(dr, "F_Marked_Price");
            F_Discount = Number(dr, "F_Discount");
            F_Cost_Price = Number(dr, "F_Cost_Price");
            F_Quotation_Factor = Number(dr, "F_Quotation_Factor");
            F_Market_Price = Number(dr, "F_Market_Price");
            T_Supplier_Discount = Number(dr, "T_Supplier_Discount");
            T_Supplier = Text(dr, "T_Supplier");
            T_DataType = (DataType)(int)Number(dr, "T_DataType");
            T_DataSourcesType = (DataSourcesType)(int)Number(dr, "T_DataSourcesType");
            T_DqShopping_GoodsId = Text(dr, "T_DqShopping_GoodsId");
            F_OrderNO = Text(dr, "F_OrderNO");
            F_IsSecondary = (IsSecondary)(int)Number(dr, "F_IsSecondary");
            F_Other_ID = Text(dr, "F_Other_ID");
            F_Product_ID = Text(dr, "F_Product_ID");
            F_Manufacturer_ID = Text(dr, "F_Manufacturer_ID");
            F_Category_ID = Text(dr, "F_Category_ID");
            F_Remark = Text(dr, "F_Remark");
            F_MD5 = Text(dr, "F_MD5");
            F_Last_Modify_User_Account = Text(dr, "F_Last_Modify_User_Account");
            DateTime time;
            if (DateTime.TryParse(Text(dr, "F_Last_Modify_Time"), out time))
                F_Last_Modify_Time = time;
            F_QuoteDiscount = Number(dr, "F_QuoteDiscount");
            F_Type = Text(dr, "F_Type");
        }

        private static string GuidText(Guid id)
        {
            return id == Guid.Empty ? "" : id.ToString();
        }

        private static string Text(DataRow dr, string column)
        {
            return dr.Table.Columns.Contains(column) ? dr[column].ToString() : "";
        }

        private static double Number(DataRow dr, string column)
        {
            double value;
            return double.TryParse(Text(dr, column), out value) ? value : 0.0;
        }
    }
}
