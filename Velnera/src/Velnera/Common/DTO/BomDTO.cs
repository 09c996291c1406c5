using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace Velnera.Common.DTO
{
    /// <summary>
    /// Kind of a BOM line (T_DataType). The numbers are the ones the project-centre controls
    /// (012) use: 1 components, 2 busbars (21 copper, 22 aluminium), 3 accessories (31 accessory
    /// components), 4 cabinets, 5 drawers, 6 fees.
    /// </summary>
    public enum DataType
    {
        Normal = 0,
        Product = 1,
        Bus = 2,
        Accessories = 3,
        Cabinet = 4,
        Drawer = 5,
        Price = 6,
        Part = 8,
        Description = 9,
        XMLValue = 10,
        服务 = 12,
        PumpType = 13,
        BOM = 14,
        VARIETY = 15,
        MATERIALNO = 16,
        Asset = 17,
        PackageAdd = 18,
        QuoteData = 19,
        Number = 20,
        CopperBus = 21,
        AluminumBus = 22,
        商务 = 23,
        AccessoriesProduct = 31,
    }

    /// <summary>Where a BOM line came from (T_DataSourcesType).</summary>
    public enum DataSourcesType
    {
        ExWinner = 0,
        Manual = 1,
        手工完成 = 1,
        DirectAdd = 1,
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
        N = 0,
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

        /// <summary>Summaries (component lists, purchase plans): the F_BOM_IDs merged into this line, comma separated.</summary>
        public string BomIds = "";
        /// <summary>Summed quantity per cabinet, and times the cabinet count.</summary>
        public double TotalNumbers;
        public double TotalNumbers2;
        /// <summary>Summed quantity taken from the remark ("text≌quantity") of a line with accessories, per cabinet and times the cabinet count.</summary>
        public double TotalRemarkNumbers;
        public double TotalRemarkNumbers2;
        /// <summary>Marked, cost and market price of the line with its accessories (unit price × quantity, summed).</summary>
        public double MarkedPrice;
        public double CostPrice;
        public double Price;
        /// <summary>The accessories of this line, and the line an accessory belongs to.</summary>
        public List<BomDTO> SubBomList = new List<BomDTO>();
        public BomDTO ParentBOM;
        /// <summary>Accessories of merged lines that this line's accessories did not match.</summary>
        public List<BomDTO> SubBomList2 = new List<BomDTO>();
        /// <summary>The lines merged into this one (summaries), or a cabinet's lines (reports).</summary>
        public List<BomDTO> BomList = new List<BomDTO>();
        /// <summary>The cabinet the line belongs to (reports).</summary>
        public ProjectTreeDTO ParentProjectTree;
        /// <summary>Category summaries: the model shown for merged lines, the cabinet's name, and the "$"-marked order numbers.</summary>
        public string F_OrinignalModel = "";
        public string F_ProductName = "";
        public string OrderNO = "";
        /// <summary>Marks set while lines are compared or re-priced.</summary>
        public bool hasPriceModify;
        public bool compareTag;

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

        /// <summary>The columns of a T_BOM table, in order, with their types.</summary>
        private static readonly KeyValuePair<string, Type>[] Columns =
        {
            new KeyValuePair<string, Type>("F_BOM_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_ProjectTree_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_Parent_BOM_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_OrderID", typeof(int)),
            new KeyValuePair<string, Type>("F_Name", typeof(string)),
            new KeyValuePair<string, Type>("F_Model", typeof(string)),
            new KeyValuePair<string, Type>("F_Unit", typeof(string)),
            new KeyValuePair<string, Type>("F_Numbers", typeof(double)),
            new KeyValuePair<string, Type>("F_TotalPrice", typeof(double)),
            new KeyValuePair<string, Type>("F_Manufacturer", typeof(string)),
            new KeyValuePair<string, Type>("F_Series", typeof(string)),
            new KeyValuePair<string, Type>("F_Marked_Price", typeof(double)),
            new KeyValuePair<string, Type>("F_Discount", typeof(double)),
            new KeyValuePair<string, Type>("F_Cost_Price", typeof(double)),
            new KeyValuePair<string, Type>("F_Quotation_Factor", typeof(double)),
            new KeyValuePair<string, Type>("F_Market_Price", typeof(double)),
            new KeyValuePair<string, Type>("T_Supplier_Discount", typeof(double)),
            new KeyValuePair<string, Type>("T_Supplier", typeof(string)),
            new KeyValuePair<string, Type>("T_DataType", typeof(int)),
            new KeyValuePair<string, Type>("T_DataSourcesType", typeof(int)),
            new KeyValuePair<string, Type>("T_DqShopping_GoodsId", typeof(string)),
            new KeyValuePair<string, Type>("F_Other_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_Product_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_IsSecondary", typeof(int)),
            new KeyValuePair<string, Type>("F_OrderNO", typeof(string)),
            new KeyValuePair<string, Type>("F_Manufacturer_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_Category_ID", typeof(string)),
            new KeyValuePair<string, Type>("F_Remark", typeof(string)),
            new KeyValuePair<string, Type>("F_MD5", typeof(string)),
            new KeyValuePair<string, Type>("F_Last_Modify_User_Account", typeof(string)),
            new KeyValuePair<string, Type>("F_Last_Modify_Time", typeof(string)),
            new KeyValuePair<string, Type>("F_QuoteDiscount", typeof(double)),
            new KeyValuePair<string, Type>("F_Type", typeof(string)),
        };

        /// <summary>
        /// The fields a line's F_MD5 is taken over: every field the submit conflict view shows or
        /// counts as "other" change. Ids of the line and its place, the order and the last-modify
        /// stamp are left out, so only a change of the line's content changes the hash.
        /// </summary>
        private static readonly string[] MD5Columns =
        {
            "F_Name", "F_Model", "F_Unit", "F_Numbers", "F_Marked_Price", "F_TotalPrice", "F_Manufacturer", "F_Series",
            "F_Discount", "F_Cost_Price", "T_Supplier", "F_OrderNO", "T_DataType", "F_IsSecondary", "F_Remark",
            "F_Quotation_Factor", "F_Market_Price", "T_DataSourcesType", "T_DqShopping_GoodsId", "F_Other_ID",
            "F_Product_ID", "F_Manufacturer_ID", "F_Category_ID",
        };

        /// <summary>
        /// The fields two lines must share to count as the same item (same goods, prices, supplier
        /// and kind); quantities, ids and remarks may differ.
        /// </summary>
        private static readonly string[] EqualColumns =
        {
            "F_Name", "F_Model", "F_Unit", "F_Manufacturer", "F_Series", "F_Marked_Price", "F_Market_Price",
            "F_Cost_Price", "T_DataSourcesType", "T_Supplier", "F_IsSecondary", "T_DataType",
        };

        /// <summary>Adds the T_BOM columns to an empty table.</summary>
        public static void IntDataTableColumns(DataTable dt)
        {
            foreach (KeyValuePair<string, Type> column in Columns)
            {
                dt.Columns.Add(column.Key, column.Value);
            }
        }

        /// <summary>The kind whose name (GetDataTypeName) is the given text; other text gives Normal.</summary>
        public static DataType GetDataType(string name)
        {
            foreach (DataType dataType in Enum.GetValues(typeof(DataType)))
            {
                if (GetDataTypeName(dataType) == name)
                {
                    return dataType;
                }
            }
            return DataType.Normal;
        }

        /// <summary>The kind of a product told by its name: busbars, cabinets and drawers by name, else a component.</summary>
        public static DataType GetBOMDataTypeFromString(string name)
        {
            foreach (DataType dataType in new[] { DataType.CopperBus, DataType.AluminumBus, DataType.Bus, DataType.Cabinet, DataType.Drawer })
            {
                if (name.Contains(GetDataTypeName(dataType)))
                {
                    return dataType;
                }
            }
            return DataType.Product;
        }

        /// <summary>The name a BOM line's kind is shown under.</summary>
        public static string GetDataTypeName(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Normal:
                    return "正常";
                case DataType.Product:
                    return "元件";
                case DataType.Bus:
                    return "母排";
                case DataType.CopperBus:
                    return "铜排";
                case DataType.AluminumBus:
                    return "铝排";
                case DataType.Accessories:
                    return "辅料";
                case DataType.AccessoriesProduct:
                    return "辅料元件";
                case DataType.Cabinet:
                    return "柜体";
                case DataType.Drawer:
                    return "抽屉";
                case DataType.Price:
                    return "费用";
                case DataType.Part:
                    return "材料";
                case DataType.Description:
                    return "说明";
                case DataType.服务:
                    return "服务";
                case DataType.商务:
                    return "商务";
                default:
                    return dataType.ToString();
            }
        }

        /// <summary>
        /// Writes a cabinet's BOM lines as &lt;cabinet&gt;&lt;product F_BOM_ID="…" …/&gt;&lt;/cabinet&gt;:
        /// one product element per row, one attribute per column (empty values as "").
        /// </summary>
        public static string DataTable2Xml(DataTable dt)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement cabinet = xmlDoc.CreateElement("cabinet");
            xmlDoc.AppendChild(cabinet);
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                XmlElement product = xmlDoc.CreateElement("product");
                foreach (DataColumn column in dt.Columns)
                {
                    product.SetAttribute(column.ColumnName, dr[column].ToString());
                }
                cabinet.AppendChild(product);
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Reads the lines of a cabinet's BOM XML (as DataTable2Xml writes it) into rows of dt, all
        /// under F_ProjectTree_ID. Attributes without a column are skipped; empty values stay null.
        /// </summary>
        public static void Xml2DataTable(string xml, string F_ProjectTree_ID, DataTable dt)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            foreach (XmlNode product in xmlDoc.SelectNodes("cabinet/product"))
            {
                DataRow dr = dt.NewRow();
                foreach (XmlAttribute attribute in product.Attributes)
                {
                    if (dt.Columns.Contains(attribute.Name))
                    {
                        SetValue(dr, dt.Columns[attribute.Name], attribute.Value);
                    }
                }
                if (dt.Columns.Contains("F_ProjectTree_ID"))
                {
                    dr["F_ProjectTree_ID"] = F_ProjectTree_ID;
                }
                dt.Rows.Add(dr);
            }
        }

        /// <summary>Copies the values of every column the two rows share from source to target.</summary>
        public static void SetDataRow(DataRow source, DataRow target)
        {
            foreach (DataColumn column in target.Table.Columns)
            {
                if (source.Table.Columns.Contains(column.ColumnName))
                {
                    SetValue(target, column, source[column.ColumnName]);
                }
            }
        }

        /// <summary>Writes the line into the row's T_BOM columns.</summary>
        public static void DTO2DataRow(BomDTO dto, DataRow dr)
        {
            object[] values =
            {
                dto.F_BOM_ID, dto.F_ProjectTree_ID, dto.F_Parent_BOM_ID, dto.F_OrderID, dto.F_Name, dto.F_Model, dto.F_Unit,
                dto.F_Numbers, dto.F_TotalPrice, dto.F_Manufacturer, dto.F_Series, dto.F_Marked_Price, dto.F_Discount,
                dto.F_Cost_Price, dto.F_Quotation_Factor, dto.F_Market_Price, dto.T_Supplier_Discount, dto.T_Supplier,
                (int)dto.T_DataType, (int)dto.T_DataSourcesType, dto.T_DqShopping_GoodsId, dto.F_Other_ID, dto.F_Product_ID,
                (int)dto.F_IsSecondary, dto.F_OrderNO, dto.F_Manufacturer_ID, dto.F_Category_ID, dto.F_Remark, dto.F_MD5,
                dto.F_Last_Modify_User_Account, dto.F_Last_Modify_Time.ToString("yyyy-MM-dd HH:mm:ss"), dto.F_QuoteDiscount, dto.F_Type,
            };
            for (int i = 0; i < Columns.Length; i++)
            {
                if (dr.Table.Columns.Contains(Columns[i].Key))
                {
                    SetValue(dr, dr.Table.Columns[Columns[i].Key], values[i]);
                }
            }
        }

        /// <summary>
        /// The hash of a line's content (F_MD5). A line whose hash differs from the F_MD5 it was
        /// last synchronised with has been changed since.
        /// </summary>
        public static string GetMD5(DataRow dr)
        {
            StringBuilder text = new StringBuilder();
            foreach (string column in MD5Columns)
            {
                if (dr.Table.Columns.Contains(column))
                {
                    text.Append(dr[column].ToString());
                }
                text.Append('|');
            }
            return global::Utils.MD5.HashString(text.ToString());
        }

        /// <summary>Whether two lines are the same item (see EqualColumns).</summary>
        public static bool IsBOMEqual(DataRow dr1, DataRow dr2)
        {
            foreach (string column in EqualColumns)
            {
                string value1 = dr1.Table.Columns.Contains(column) ? dr1[column].ToString() : "";
                string value2 = dr2.Table.Columns.Contains(column) ? dr2[column].ToString() : "";
                if (value1 != value2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Sets a value into a column of the row; empty text becomes null, other text is converted to the column's type.</summary>
        private static void SetValue(DataRow dr, DataColumn column, object value)
        {
            if (value == null || value == DBNull.Value || (value is string && (string)value == ""))
            {
                dr[column] = DBNull.Value;
            }
            else if (column.DataType == typeof(string))
            {
                dr[column] = value.ToString();
            }
            else
            {
                dr[column] = Convert.ChangeType(value, column.DataType);
            }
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
