/*
 * Defines the schema of a seven-table project DataSet and keeps stored copies of it in line with
 * that schema. Init builds every table empty, and Replenish adds only the tables a DataSet lacks.
 * DataSetUpgrade reads the version row in T_SysSet, steps older versions forward, and uses
 * FillRows to rebuild T_ProjectEx and T_ProjectTreeEx when their newer columns are missing.
 * DataSetUpgrade and SetVersion both need T_SysSet to exist already, because they index that table
 * without checking for it. SetVersion writes the version row only when none exists, and
 * DataSetUpgrade later overwrites its value.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// Holds only static members. Each table builder adds a new table to the DataSet it is given,
    /// so calling one twice on the same DataSet fails on the duplicate table name; Replenish checks
    /// each name first for this reason.
    /// </summary>
    class DataSetHelper
    {
        /// <summary>
        /// SetVersion writes this version string, and DataSetUpgrade writes it after any upgrade. A
        /// stored version equal to it makes DataSetUpgrade return without changes. If it is raised,
        /// DataSetUpgrade's chain must be able to reach the new value, because only "1.3.0" (stored
        /// directly or reached by stepping) triggers the table rebuilds.
        /// </summary>
        private const string DBVer = "1.3.1";


        /// <summary>
        /// 初始化项目数据
        /// </summary>
        /// <returns></returns>
        public static DataSet Init()
        {

            // Builds a complete empty DataSet. The order of these calls sets the order of
            // ds.Tables, and callers that loop over the tables follow that order.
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
        /// Adds each of the seven tables only when its name is absent. An existing table with the
        /// right name is kept as it is, even if it lacks columns the builder would give it, so
        /// column gaps are left to DataSetUpgrade.
        /// </summary>
        public static void Replenish(DataSet ds)
        {
            bool result;
            result = ds.Tables.Contains("T_ProjectInfo");
            if (!result)
            {
                InitT_ProjectInfo(ds);
            }
            result = ds.Tables.Contains("T_ProjectEx");
            if (!result)
            {
                InitT_ProjectEx(ds);
            }
            result = ds.Tables.Contains("T_ProjectTree");
            if (!result)
            {
                InitT_ProjectTree(ds);
            }
            result = ds.Tables.Contains("T_ProjectTreeEx");
            if (!result)
            {
                InitT_ProjectTreeEx(ds);
            }
            result = ds.Tables.Contains("T_BOM");
            if (!result)
            {
                InitT_BOM(ds);
            }
            result = ds.Tables.Contains("T_BOM_Del");
            if (!result)
            {
                InitT_BOM_Del(ds);
            }
            result = ds.Tables.Contains("T_SysSet");
            if (!result)
            {
                InitT_SysSet(ds);
            }
        }
        

        /// <summary>
        /// Upgrades a DataSet read from storage, in place. With no F_Version row nothing changes
        /// and no row is added. With the current version it returns at once.
        /// </summary>
        public static void DataSetUpgrade(DataSet ds)
        {
            DataRow[] rows = ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'");
            bool result = rows.Length == 0;
            if (result)
            {
            }
            else
            {
                // The version is kept as text and compared by exact string equality, so for
                // example "1.3" or " 1.3.0" matches no step.
                string Vers = rows[0]["F_Value"].ToString();
                result = Vers == DBVer;
                if (result)
                {
                    return;
                }
                // Each step rewrites Vers so that the next test also matches, which lets one call
                // climb several versions: "1.0.0" becomes "1.1.0", then "1.2.0", then "1.3.0", and
                // then reaches the rebuild block. A version outside this chain skips the rebuilds
                // but is still stamped with DBVer below.
                result = Vers == "1.0.0";
                if (result) Vers = "1.1.0";
                result = Vers == "1.1.0";
                if (result) Vers = "1.2.0";
                result = Vers == "1.2.0";
                if (result) Vers = "1.3.0";
                result = Vers == "1.3.0";
                if (result)
                {
                    Vers = DBVer;
                    // T_ProjectEx增加新字段
                    result = ds.Tables.Contains("T_ProjectEx");
                    if (result)
                    {
                        // The table counts as upgraded only when both columns are present; if
                        // either one is missing, the whole table is rebuilt.
                        result = ds.Tables["T_ProjectEx"].Columns.Contains("F_OtherFee_Start") && ds.Tables["T_ProjectEx"].Columns.Contains("F_OtherFee_End");
                        if (!result)
                        {
                            // A scratch DataSet supplies a table with the current schema. FillRows
                            // copies the old rows into it by column name, and then the old table
                            // is swapped out.
                            DataSet ds2 = new DataSet();
                            InitT_ProjectEx(ds2);
                            FillRows(ds.Tables["T_ProjectEx"], ds2.Tables["T_ProjectEx"]);
                            ds.Tables.Remove("T_ProjectEx");
                            // A copy is added rather than the scratch table itself, because a
                            // DataTable that already belongs to ds2 cannot be added to a second
                            // DataSet.
                            ds.Tables.Add(ds2.Tables["T_ProjectEx"].Copy());
                        }
                    }
                    // T_ProjectTreeEx增加新字段
                    result = ds.Tables.Contains("T_ProjectTreeEx");
                    if (result)
                    {
                        // This is the same rebuild as for T_ProjectEx, keyed on the two reserve
                        // columns.
                        result = ds.Tables["T_ProjectTreeEx"].Columns.Contains("F_Reserve_Start") && ds.Tables["T_ProjectTreeEx"].Columns.Contains("F_Reserve_End");
                        if (!result)
                        {
                            DataSet ds2 = new DataSet();
                            InitT_ProjectTreeEx(ds2);
                            FillRows(ds.Tables["T_ProjectTreeEx"], ds2.Tables["T_ProjectTreeEx"]);
                            ds.Tables.Remove("T_ProjectTreeEx");
                            ds.Tables.Add(ds2.Tables["T_ProjectTreeEx"].Copy());
                        }
                    }
                }
                // The version is stamped for every value that reaches this branch, including ones
                // the chain did not recognise.
                rows[0]["F_Value"] = DBVer;
            }
        }

        /// <summary>
        /// Appends one row to dtOut for each row of dtIn. Columns are matched by name, so the two
        /// tables may order their columns differently. Columns in dtIn with no match in dtOut are
        /// dropped.
        /// </summary>
        private static void FillRows(DataTable dtIn, DataTable dtOut)
        {
            foreach (DataRow drIn in dtIn.Rows)
            {
                DataRow drOut = dtOut.NewRow();
                foreach (DataColumn dc in dtOut.Columns)
                {
                    if (dtIn.Columns.Contains(dc.ColumnName))
                    {
                        if (dtIn.Columns[dc.ColumnName].DataType == dc.DataType)
                        {
                            // When name and type both match, the value is copied, except that a
                            // numeric cell whose text is "NaN" becomes 0.
                            if ((dtIn.Columns[dc.ColumnName].DataType == typeof(double) || dtIn.Columns[dc.ColumnName].DataType == typeof(int)) && drIn[dc.ColumnName].ToString() == "NaN")
                            {
                                drOut[dc.ColumnName] = 0;
                            }
                            else
                            {
                                drOut[dc.ColumnName] = drIn[dc.ColumnName];
                            }
                        }
                        else
                        {
                            // When the types differ, for example a column read back as text, a
                            // string target takes the text form and int or double targets parse
                            // it: "12" becomes 12 and "NaN" becomes 0. Empty or non-numeric text,
                            // including a DBNull cell, makes Parse throw, and that exception stops
                            // the copy.
                            if (dc.DataType == typeof(string))
                            {
                                drOut[dc.ColumnName] = drIn[dc.ColumnName].ToString();
                            }
                            else if (dc.DataType == typeof(int))
                            {
                                if (drIn[dc.ColumnName].ToString() == "NaN")
                                {
                                    drOut[dc.ColumnName] = 0;
                                }
                                else
                                {
                                    drOut[dc.ColumnName] = int.Parse(drIn[dc.ColumnName].ToString());
                                }
                            }
                            else if (dc.DataType == typeof(double))
                            {
                                if (drIn[dc.ColumnName].ToString() == "NaN")
                                {
                                    drOut[dc.ColumnName] = 0;
                                }
                                else
                                {
                                    drOut[dc.ColumnName] = double.Parse(drIn[dc.ColumnName].ToString());
                                }
                            }
                            else
                            {
                                // Any other target type, such as DateTime, takes the raw value and
                                // relies on the DataRow to convert it.
                                drOut[dc.ColumnName] = drIn[dc.ColumnName];
                            }
                        }
                    }
                    else
                    {
                        // Columns that are new in dtOut get "" for strings and 0 for int or
                        // double; columns of any other type stay DBNull.
                        if (dc.DataType == typeof(string))
                        {
                            drOut[dc.ColumnName] = "";
                        }
                        else if (dc.DataType == typeof(int) || dc.DataType == typeof(double))
                        {
                            drOut[dc.ColumnName] = 0;
                        }
                    }
                }
                // A row is added only after all its columns are set, so a parse failure leaves
                // that row out of dtOut.
                dtOut.Rows.Add(drOut);
            }
        }

        /// <summary>
        /// Column order in each builder matters. GetSCMDATA copies stored rows into a fresh Init
        /// DataSet by ItemArray position, so inserting a column in the middle shifts the values of
        /// every later column; appending a column keeps earlier positions intact.
        /// </summary>
        private static void InitT_ProjectInfo(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectInfo");
            dt.Columns.Add("F_Project_ID", Type.GetType("System.String"));
            dt.Columns.Add("F_Name", Type.GetType("System.String"));
            dt.Columns.Add("F_QuotationTime", Type.GetType("System.DateTime"));
            dt.Columns.Add("F_Custom_Name", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Contact", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_SellArea", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Fax", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Name", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Bidder", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_EnglishName", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Contact", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Zip", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Fax", Type.GetType("System.String"));
            dt.Columns.Add("F_Price", Type.GetType("System.Double"));
            dt.Columns.Add("F_Winner_ProjectID", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Erp_Username", Type.GetType("System.String"));
            dt.Columns.Add("F_GSDM", Type.GetType("System.String"));
            dt.Columns.Add("F_DJH", Type.GetType("System.String"));
            dt.Columns.Add("F_From", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Project_Remark", Type.GetType("System.String"));
            dt.Columns.Add("F_DrawerCount", Type.GetType("System.Int32"));
            dt.Columns.Add("F_ProductCount", Type.GetType("System.Int32"));
            dt.Columns.Add("F_FileName", Type.GetType("System.String"));
            dt.Columns.Add("F_ProductCount2", Type.GetType("System.Int32"));
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// 初始化报价扩展表
        /// </summary>
        /// <param name="ds"></param>
        private static void InitT_ProjectEx(DataSet ds)
        {
            // F_OtherFee_Start and F_OtherFee_End are the pair DataSetUpgrade checks; a stored
            // T_ProjectEx without them is rebuilt to this layout.
            DataTable dt = new DataTable("T_ProjectEx");
            dt.Columns.Add("F_Data_Start", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_End", Type.GetType("System.Int32"));
            dt.Columns.Add("F_OtherFee_Start", Type.GetType("System.Int32"));
            dt.Columns.Add("F_OtherFee_End", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Description", Type.GetType("System.String"));
            dt.Columns.Add("F_QuotationNumber", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Address", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_ZipCode", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_URL", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Email", Type.GetType("System.String"));
            dt.Columns.Add("F_Quotation_Auditor", Type.GetType("System.String"));
            dt.Columns.Add("F_Supervisor", Type.GetType("System.String"));
            dt.Columns.Add("F_Project_Type", Type.GetType("System.String"));
            dt.Columns.Add("F_Name_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_QuotationTime_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Name_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Contact_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_SellArea_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Fax_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Name_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Bidder_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_EnglishName_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Contact_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Zip_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Factory_Fax_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Description_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_QuotationNumber_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Address_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_ZipCode_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_URL_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Custom_Email_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Quotation_Auditor_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Supervisor_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Project_Type_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_FormulaTemplate", Type.GetType("System.String"));
            dt.Columns.Add("F_FeeType", Type.GetType("System.String"));
            dt.Columns.Add("F_FeeFormula", Type.GetType("System.String"));
            
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Public, unlike most of the builders, so it can be called outside Init and Replenish. On
        /// a DataSet that already holds T_ProjectTree it throws on the duplicate name.
        /// </summary>
        public static void InitT_ProjectTree(DataSet ds)
        {
            DataTable dt = new DataTable("T_ProjectTree");
            dt.Columns.Add("F_ProjectTree_ID", typeof(string));
            dt.Columns.Add("F_Name", typeof(string));
            dt.Columns.Add("F_ParentID", typeof(string));
            dt.Columns.Add("F_isShow", typeof(int));
            dt.Columns.Add("F_Name_PinYin", typeof(string));
            dt.Columns.Add("F_OrderID", typeof(int));
            dt.Columns.Add("F_Price", typeof(double));
            dt.Columns.Add("F_Model", typeof(string));
            dt.Columns.Add("F_Number", typeof(int));
            dt.Columns.Add("F_Remark", typeof(string));
            dt.Columns.Add("F_Style", typeof(int));
            dt.Columns.Add("F_XH", typeof(string));
            dt.Columns.Add("F_Name2", typeof(string));
            dt.Columns.Add("F_Size", typeof(string));
            dt.Columns.Add("F_Unit", typeof(string));
            dt.Columns.Add("F_Price2", typeof(double));
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// 初始化项目树节点扩展属性
        /// </summary>
        /// <param name="ds"></param>
        private static void InitT_ProjectTreeEx(DataSet ds)
        {
            // F_Reserve_Start and F_Reserve_End are the pair DataSetUpgrade checks; a stored table
            // without them is rebuilt to this layout.
            DataTable dt = new DataTable("T_ProjectTreeEx");
            dt.Columns.Add("F_ProjectTree_ID", Type.GetType("System.String"));
            dt.Columns.Add("F_Table_Start", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_Start", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Data_End", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Table_End", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Reserve_Start", Type.GetType("System.Int32"));
            dt.Columns.Add("F_Reserve_End", Type.GetType("System.Int32"));
            dt.Columns.Add("F_CAD_No_1", Type.GetType("System.String"));
            dt.Columns.Add("F_CAD_No_2", Type.GetType("System.String"));
            dt.Columns.Add("F_FormulaTemplate", Type.GetType("System.String"));
            dt.Columns.Add("F_FormulaTemplate2", Type.GetType("System.String"));
            
            dt.Columns.Add("F_Name_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Model_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Number_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Name2_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Size_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Unit_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_CAD_No_1_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_CAD_No_2_Cell", Type.GetType("System.String"));
            dt.Columns.Add("F_Remark_Cell", Type.GetType("System.String"));

            dt.Columns.Add("F_PriceType", Type.GetType("System.Int32"));
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Several columns here use the T_ prefix instead of F_, so any lookup by name must use
        /// these exact spellings. F_QuoteDiscount comes last.
        /// </summary>
        public static void InitT_BOM(DataSet ds)
        {
            DataTable dt = new DataTable("T_BOM");
            //基本字段
            dt.Columns.Add("F_BOM_ID", typeof(string));
            dt.Columns.Add("F_ProjectTree_ID", typeof(string));
            dt.Columns.Add("F_Parent_BOM_ID", typeof(string));
            dt.Columns.Add("F_OrderID", typeof(int));
            dt.Columns.Add("F_Name", typeof(string));
            dt.Columns.Add("F_Model", typeof(string));
            dt.Columns.Add("F_Unit", typeof(string));
            dt.Columns.Add("F_Numbers", typeof(double));
            dt.Columns.Add("F_TotalPrice", typeof(double));
            dt.Columns.Add("F_Manufacturer", typeof(string));
            dt.Columns.Add("F_Series", typeof(string));
            dt.Columns.Add("F_Marked_Price", typeof(double));
            dt.Columns.Add("F_Discount", typeof(double));
            dt.Columns.Add("F_Cost_Price", typeof(double));
            dt.Columns.Add("F_Quotation_Factor", typeof(double));
            dt.Columns.Add("F_Market_Price", typeof(double));
            dt.Columns.Add("T_Supplier_Discount", typeof(double));
            dt.Columns.Add("T_Supplier", typeof(string));
            dt.Columns.Add("T_DataType", typeof(int));
            dt.Columns.Add("T_DataSourcesType", typeof(int));
            dt.Columns.Add("T_DqShopping_GoodsId", typeof(string));
            dt.Columns.Add("F_Other_ID", typeof(string));
            dt.Columns.Add("F_Product_ID", typeof(string));
            dt.Columns.Add("F_IsSecondary", typeof(int));
            dt.Columns.Add("F_OrderNO", typeof(string));
            dt.Columns.Add("F_Manufacturer_ID", typeof(string));
            dt.Columns.Add("F_Category_ID", typeof(string));
            dt.Columns.Add("F_Remark", typeof(string));
            dt.Columns.Add("F_MD5", typeof(string));
            dt.Columns.Add("F_Last_Modify_User_Account", typeof(string));
            dt.Columns.Add("F_Last_Modify_Time", typeof(string));

            dt.Columns.Add("F_QuoteDiscount", typeof(double));
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// 初始化BOM删除项表
        /// </summary>
        /// <param name="ds"></param>
        private static void InitT_BOM_Del(DataSet ds)
        {
            // Its three columns share their names and types with columns of T_BOM.
            DataTable dt = new DataTable("T_BOM_Del");
            //基本字段
            dt.Columns.Add("F_BOM_ID", typeof(string));
            dt.Columns.Add("F_ProjectTree_ID", typeof(string));
            dt.Columns.Add("F_MD5", typeof(string));
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// 初始化系统参数表
        /// </summary>
        /// <param name="ds"></param>
        private static void InitT_SysSet(DataSet ds)
        {
            // A key-value table of text pairs. DataSetUpgrade and SetVersion read and write the
            // row whose F_Keyword is 'F_Version'.
            DataTable dt = new DataTable("T_SysSet");
            dt.Columns.Add("F_Keyword", typeof(string));
            dt.Columns.Add("F_Value", typeof(string));
            ds.Tables.Add(dt);

        }

        /// <summary>
        /// 设置版本
        /// </summary>
        /// <param name="ds"></param>
        public static void SetVersion(DataSet ds)
        {
            // Adds the version row only when none exists. An existing row keeps its value even if
            // it is older, so changing it is left to DataSetUpgrade.
            if (ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'").Length < 1)
            {
                DataRow dr = ds.Tables["T_SysSet"].NewRow();
                dr["F_Keyword"] = "F_Version";
                dr["F_Value"] = DBVer;
                ds.Tables["T_SysSet"].Rows.Add(dr);
            }

        }

    }
}
