/*
 * Builds the in-memory DataSet schema of a project: seven named DataTables whose columns are added
 * by name, with an explicit type only where one is given and string otherwise. Init creates every
 * table on a fresh DataSet, while Replenish adds only the tables that a loaded DataSet lacks, so
 * both paths end with the same set of tables. SetVersion then records the schema version in
 * T_SysSet and needs that table to exist first. FillRows copies rows between tables that share
 * column names, converting values where the source and target types differ.
 */
using System;
using System.Data;
using Utils;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// Static helper: every member works on a DataSet passed in, and the class keeps no state
    /// beyond the version constant.
    /// </summary>
    class DataSetHelper
    {
        /// <summary>
        /// Version text that SetVersion stores as the F_Value of the F_Version row in T_SysSet.
        /// </summary>
        private const string DBVer = "1.5.0";
        /// <summary>
        /// Returns a new DataSet holding all seven tables, each added once. Calling an Init method
        /// twice on the same DataSet would fail, since DataTableCollection.Add throws
        /// DuplicateNameException for a repeated table name.
        /// </summary>
        public static DataSet Init()
        {
            DataSet ds = new DataSet();
            InitT_ProjectInfo(ds);
            InitT_ProjectEx(ds);
            InitT_ProjectTree(ds);
            InitT_ProjectTreeEx(ds);
            InitT_BOM(ds);
            InitT_BOM_Del(ds);
            InitT_SysSet(ds);
            return ds;
        }
        /// <summary>
        /// Brings a DataSet loaded from elsewhere up to the full table set by checking each table
        /// name and creating only the missing ones. A table that already exists is left untouched
        /// even if its columns differ from the ones Init would create, so a table that lacks a
        /// newer column keeps lacking it.
        /// </summary>
        public static void Replenish(DataSet ds)
        {
            if (!ds.Tables.Contains("T_ProjectInfo"))
            {
                InitT_ProjectInfo(ds);
            }
            if (!ds.Tables.Contains("T_ProjectEx"))
            {
                InitT_ProjectEx(ds);
            }
            if (!ds.Tables.Contains("T_ProjectTree"))
            {
                InitT_ProjectTree(ds);
            }
            if (!ds.Tables.Contains("T_ProjectTreeEx"))
            {
                InitT_ProjectTreeEx(ds);
            }
            if (!ds.Tables.Contains("T_BOM"))
            {
                InitT_BOM(ds);
            }
            if (!ds.Tables.Contains("T_BOM_Del"))
            {
                InitT_BOM_Del(ds);
            }
            if (!ds.Tables.Contains("T_SysSet"))
            {
                InitT_SysSet(ds);
            }
        }
        /// <param name="dtIn">数据来源datatable，可以是DAL返回的datatable，可以是excel读取的datatable</param>
        /// <param name="dtOut">目标datatable,如从T_BOM读出的</param>
        private static void FillRows(DataTable dtIn, DataTable dtOut)
        {
            // Each source row yields exactly one new target row, so dtOut grows by
            // dtIn.Rows.Count, and an empty source adds nothing.
            foreach (DataRow drIn in dtIn.Rows)
            {
                DataRow drOut = dtOut.NewRow();
                // Walks the target's columns, not the source's, so source columns with no match in
                // dtOut are dropped and unmatched target columns are filled with defaults below.
                foreach(DataColumn col in dtOut.Columns)
                {
                    // Matching is by column name only; the position and order of columns in the
                    // two tables do not matter.
                    if (dtIn.Columns.Contains(col.ColumnName)) 
                    {
                        // 如果目标数据类型和来源相同
                        if (dtIn.Columns[col.ColumnName].DataType == col.DataType) 
                        {
                            // 如果是来自excel文件的数字类型，需要特殊处理
                            if ((dtIn.Columns[col.ColumnName].DataType == typeof(double) // 是excel数字类型，读出来通常是double
                                || dtIn.Columns[col.ColumnName].DataType == typeof(int)) // excel有NaN错误类型，读出来可能是string，需要特殊处理
                                    && drIn[col.ColumnName].ToString() == "NaN") // 检测到excel的NaN错误
                            {
                                 drOut[col.ColumnName] = 0;
                            }
                            else
                            {
                                // Same type and not NaN: the value, DBNull included, is copied as
                                // is without conversion.
                                drOut[col.ColumnName] = drIn[col.ColumnName];
                            } 
                        }
                        // 不一样的要转换类型，主要是excel导进来的string需要转换为代码中本应为string的int，decimal或datetime
                        else 
                        {
                            if (col.DataType == typeof(string)) // 适用于excel里也是string的，或excel里是double,int等需要固化为文本的
                            {
                                // ToString turns a DBNull source into an empty string and a number
                                // into its text, so a string target never receives DBNull here.
                                drOut[col.ColumnName] = drIn[col.ColumnName].ToString();
                            }
                            else if(col.DataType == typeof(int))// 适用于excel里是string的int，需要转换
                            {
                                // 处理excel的NaN及empty错误
                                if (drIn[col.ColumnName].ToString() == "NaN" ||
                                    drIn[col.ColumnName].ToString() == "")
                                {
                                    // DBNull also lands here, because its ToString is empty, so
                                    // blank cells become 0.
                                    drOut[col.ColumnName] = 0;
                                }
                                else
                                {
                                    // int.Parse accepts only whole-number text: "12" gives 12,
                                    // while "12.0" or "abc" throws FormatException. The copy then
                                    // stops partway, with the earlier rows already added to dtOut
                                    // and the current row not added.
                                    drOut[col.ColumnName] = int.Parse(drIn[col.ColumnName].ToString());
                                }
                            }
                            // 适用于excel里是string的decimal，需要转换
                            else if (col.DataType == typeof(double)) 
                            {
                                // 处理excel的NaN及empty错误
                                if (drIn[col.ColumnName].ToString() == "NaN"||
                                    drIn[col.ColumnName].ToString() == "")
                                {
                                    drOut[col.ColumnName] = 0;
                                }
                                else
                                {
                                    // double.Parse uses the current culture, so "3.5" gives 3.5
                                    // where the period is the decimal separator. Text it cannot
                                    // parse throws FormatException, leaving the rows copied so far
                                    // in dtOut.
                                    drOut[col.ColumnName] = double.Parse(drIn[col.ColumnName].ToString());
                                }
                            }
                            // 适用于excel里是string的datetime，需要转换 暂时不考虑excel里有datetime的项目
                            // 适用于excel里是空白的，项目里是enum类型，一个个类型来判断
                            else
                            {
                                // Any other target type, such as DateTime, gets the raw source
                                // value, and the DataRow setter converts it or throws if it
                                // cannot.
                                drOut[col.ColumnName] = drIn[col.ColumnName];
                            }
                        }
                    }
                    else
                    {
                        // Target column absent from the source: strings get "" and int or double
                        // columns get 0. Other types, such as DateTime, are not set and keep the
                        // new row's default, which is DBNull unless the column defines one.
                        if (col.DataType == typeof(string))
                        {
                            drOut[col.ColumnName] = "";
                        }
                        else if (col.DataType == typeof(int) || col.DataType == typeof(double))
                        {
                            drOut[col.ColumnName] = 0;
                        }
                    }
                }
                // The row is appended only after every column is set, so a Parse failure never
                // leaves a half-filled row in dtOut.
                dtOut.Rows.Add(drOut);
            }
        }
        /// <summary>
        /// Project header table. Columns added by name alone are typed string by DataColumn's
        /// default, so only the date, price and count columns hold typed values.
        /// </summary>
        private static void InitT_ProjectInfo(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectInfo");
            dt.Columns.Add("F_Project_ID");
            dt.Columns.Add("F_Name");
            dt.Columns.Add("F_QuotationTime", System.Type.GetType("System.DateTime"));
            dt.Columns.Add("F_Custom_Name");
            dt.Columns.Add("F_Custom_Contact");
            dt.Columns.Add("F_Custom_SellArea");
            dt.Columns.Add("F_Custom_Fax");
            dt.Columns.Add("F_Factory_Name");
            dt.Columns.Add("F_Factory_Bidder");
            dt.Columns.Add("F_Factory_EnglishName");
            dt.Columns.Add("F_Factory_Contact");
            dt.Columns.Add("F_Factory_Zip");
            dt.Columns.Add("F_Factory_Fax");
            dt.Columns.Add("F_Price", Type.GetType("System.Double"));
            dt.Columns.Add("F_Winner_ProjectID", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Erp_Username");
            dt.Columns.Add("F_GSDM");
            dt.Columns.Add("F_DJH");
            dt.Columns.Add("F_From", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Project_Remark");
            dt.Columns.Add("F_DrawerCount", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_ProductCount", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_FileName");
            dt.Columns.Add("F_ProductCount2", System.Type.GetType("System.Int32"));
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Extended project settings. ProjectExDTO's DataRow constructor reads the four Int32
        /// columns back, and it splits the F_FormulaTemplate text into its formula list.
        /// </summary>
        private static void InitT_ProjectEx(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectEx");
            dt.Columns.Add("F_Data_Start", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_End", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_OtherFee_Start", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_OtherFee_End", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Description");
            dt.Columns.Add("F_QuotationNumber");
            dt.Columns.Add("F_Custom_Address");
            dt.Columns.Add("F_Custom_ZipCode");
            dt.Columns.Add("F_Custom_URL");
            dt.Columns.Add("F_Custom_Email");
            dt.Columns.Add("F_Quotation_Auditor");
            dt.Columns.Add("F_Supervisor");
            dt.Columns.Add("F_Project_Type");
            dt.Columns.Add("F_Name_Cell");
            dt.Columns.Add("F_QuotationTime_Cell");
            dt.Columns.Add("F_Custom_Name_Cell");
            dt.Columns.Add("F_Custom_Contact_Cell");
            dt.Columns.Add("F_Custom_SellArea_Cell");
            dt.Columns.Add("F_Custom_Fax_Cell");
            dt.Columns.Add("F_Factory_Name_Cell");
            dt.Columns.Add("F_Factory_Bidder_Cell");
            dt.Columns.Add("F_Factory_EnglishName_Cell");
            dt.Columns.Add("F_Factory_Contact_Cell");
            dt.Columns.Add("F_Factory_Zip_Cell");
            dt.Columns.Add("F_Factory_Fax_Cell");
            dt.Columns.Add("F_Description_Cell");
            dt.Columns.Add("F_QuotationNumber_Cell");
            dt.Columns.Add("F_Custom_Address_Cell");
            dt.Columns.Add("F_Custom_ZipCode_Cell");
            dt.Columns.Add("F_Custom_URL_Cell");
            dt.Columns.Add("F_Custom_Email_Cell");
            dt.Columns.Add("F_Quotation_Auditor_Cell");
            dt.Columns.Add("F_Supervisor_Cell");
            dt.Columns.Add("F_Project_Type_Cell");
            dt.Columns.Add("F_FormulaTemplate");
            dt.Columns.Add("F_FeeType");
            dt.Columns.Add("F_FeeFormula");
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Public, as is InitT_BOM, so it can be called outside Init and Replenish. It adds the
        /// table unconditionally, so Tables.Add throws on a DataSet that already has T_ProjectTree.
        /// </summary>
        public static void InitT_ProjectTree(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectTree");
            // F_ProjectTree_ID and F_ParentID are both string columns, so parent links compare as
            // text.
            dt.Columns.Add("F_ProjectTree_ID");
            dt.Columns.Add("F_Name");
            dt.Columns.Add("F_ParentID");
            dt.Columns.Add("F_isShow", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Name_PinYin");
            dt.Columns.Add("F_OrderID", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Price", System.Type.GetType("System.Double"));
            dt.Columns.Add("F_Model");
            dt.Columns.Add("F_Number");
            dt.Columns.Add("F_Remark");
            dt.Columns.Add("F_Style", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_XH");
            dt.Columns.Add("F_Name2");
            dt.Columns.Add("F_Size");
            dt.Columns.Add("F_Unit");
            dt.Columns.Add("F_Price2", System.Type.GetType("System.Double"));
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Per-node extension row keyed by F_ProjectTree_ID. ProjectTreeExDTO's DataRow constructor
        /// reads the ID, six of these Int32 columns and F_Number_Cell.
        /// </summary>
        private static void InitT_ProjectTreeEx(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectTreeEx");
            dt.Columns.Add("F_ProjectTree_ID");
            dt.Columns.Add("F_Table_Start", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_Start", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_End", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Table_End", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Reserve_Start", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_Reserve_End", System.Type.GetType("System.Int32"));
            dt.Columns.Add("F_CAD_No_1");
            dt.Columns.Add("F_CAD_No_2");
            dt.Columns.Add("F_FormulaTemplate");
            dt.Columns.Add("F_FormulaTemplate2");
            dt.Columns.Add("F_Name_Cell");
            dt.Columns.Add("F_Model_Cell");
            dt.Columns.Add("F_Number_Cell");
            dt.Columns.Add("F_Name2_Cell");
            dt.Columns.Add("F_Size_Cell");
            dt.Columns.Add("F_Unit_Cell");
            dt.Columns.Add("F_CAD_No_1_Cell");
            dt.Columns.Add("F_CAD_No_2_Cell");
            dt.Columns.Add("F_Remark_Cell");
            dt.Columns.Add("F_PriceType", System.Type.GetType("System.Int32"));
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Bill of materials. Each row points to its tree node through F_ProjectTree_ID, and to a
        /// parent item through F_Parent_BOM_ID. The numeric columns are double, so FillRows writes
        /// 0 into them when a double source holds NaN.
        /// </summary>
        public static void InitT_BOM(DataSet ds)
        {
            DataTable dt = new DataTable("T_BOM");
            dt.Columns.Add("F_BOM_ID");
            //主键，溯源关键字
            dt.Columns.Add("F_ProjectTree_ID");
            dt.Columns.Add("F_Parent_BOM_ID");
            dt.Columns.Add("F_OrderID", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Name");
            dt.Columns.Add("F_Model");
            dt.Columns.Add("F_Unit");
            dt.Columns.Add("F_Numbers", Type.GetType("System.Double"));
            dt.Columns.Add("F_TotalPrice", Type.GetType("System.Double"));
            dt.Columns.Add("F_Manufacturer");
            dt.Columns.Add("F_Series");
            dt.Columns.Add("F_Marked_Price", Type.GetType("System.Double"));
            dt.Columns.Add("F_Discount", Type.GetType("System.Double"));
            dt.Columns.Add("F_Cost_Price", Type.GetType("System.Double"));

            dt.Columns.Add("F_Quotation_Factor", Type.GetType("System.Double"));// 报价系数
            dt.Columns.Add("F_Market_Price", Type.GetType("System.Double"));

            // These T_-prefixed names are column names within T_BOM, not separate tables.
            dt.Columns.Add("T_Supplier_Discount", Type.GetType("System.Double"));
            dt.Columns.Add("T_Supplier");
            dt.Columns.Add("T_DataType", Type.GetType("System.Int32"));
            dt.Columns.Add("T_DataSourcesType", Type.GetType("System.Int32"));
            dt.Columns.Add("T_DqShopping_GoodsId");
            dt.Columns.Add("F_Other_ID");
            dt.Columns.Add("F_Product_ID");
            dt.Columns.Add("F_IsSecondary", Type.GetType("System.Int32"));
            dt.Columns.Add("F_OrderNO");
            dt.Columns.Add("F_Manufacturer_ID");
            dt.Columns.Add("F_Category_ID");
            dt.Columns.Add("F_Remark");
            dt.Columns.Add("F_MD5");
            dt.Columns.Add("F_Last_Modify_User_Account");
            // F_Last_Modify_Time has no type given, so it is a string column, unlike
            // F_QuotationTime in T_ProjectInfo.
            dt.Columns.Add("F_Last_Modify_Time");
            dt.Columns.Add("F_QuoteDiscount", Type.GetType("System.Double"));
            dt.Columns.Add("F_Type");  //  型号与产地中间没有空格 
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Three string columns, the two IDs and F_MD5, that share names with T_BOM columns.
        /// FillRows from T_BOM into this table therefore copies just those three and drops the
        /// rest.
        /// </summary>
        private static void InitT_BOM_Del(DataSet ds)
        {
            DataTable dt = new DataTable("T_BOM_Del");
            dt.Columns.Add("F_BOM_ID");  // 主键
            dt.Columns.Add("F_ProjectTree_ID");  // 主键，溯源关键字
            dt.Columns.Add("F_MD5");
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Key/value table. Both columns are strings, so values such as the version are stored as
        /// text.
        /// </summary>
        private static void InitT_SysSet(DataSet ds)
        {
            DataTable dt = new DataTable("T_SysSet");
            dt.Columns.Add("F_Keyword");
            dt.Columns.Add("F_Value");
            ds.Tables.Add(dt);
        }
        /// <summary>
        /// Must run after T_SysSet exists, as it does after Init or Replenish; otherwise
        /// ds.Tables["T_SysSet"] is null and the Select call throws NullReferenceException.
        /// </summary>
        public static void SetVersion(DataSet ds)
        {
            // Adds the F_Version row only when none exists. Repeated calls add no duplicates, and
            // an existing row keeps its old value even if that value differs from DBVer.
            if (ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'").Length < 1)
            {
                DataRow drNew = ds.Tables["T_SysSet"].NewRow();
                drNew["F_Keyword"] = "F_Version";
                drNew["F_Value"] = DBVer;
                ds.Tables["T_SysSet"].Rows.Add(drNew);
            }
        }
    }
}
