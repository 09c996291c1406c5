/*
 * Reads an .xls workbook through NPOI's HSSF classes and turns its sheets into two in-memory
 * tables: a two-level tree with one root per sheet and one child per distinct xh, and a flat list
 * of detail rows linked to those children. GetData is the entry point. It tries GetExcelData,
 * which parses every visible sheet with GetDataBySheet. When that gives null or no tables, it
 * falls back to GetExcelData2, which parses only sheets whose name contains "屏柜分项" with
 * GetDataBySheet2. Both sheet parsers scan rows top to bottom as small state machines keyed on the
 * text of column 0, and SelectDistinct then collapses their output to one row per xh for the tree.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.Util;
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Color = NPOI.HSSF.Util.HSSFColor;
namespace DorviDor
{
    partial class ReadExcel
    {
        /// <summary>
        /// Holds the header values that GetDataBySheet2 reads from the row above each "序号" row;
        /// being a struct, its string fields start null and that method clears them again on each
        /// "合计" or "报价人" row.
        /// </summary>
        public struct Cabinet
        {
            public string name;
            public string model;
            /// <summary>
            /// Kept as text; GetDataBySheet2 sets it to "1" when its cell is empty and copies it
            /// unchanged into the gzsl of every row of the block.
            /// </summary>
            public string strNum;
        }

        /// <summary>
        /// Builds T_ProjectTree and T_BOM and fills them from the parsed sheets; every ID is a new
        /// Guid string, so two calls on the same file give different IDs. F_IsSecondary is never
        /// assigned, so it stays DBNull. When the file is missing or both readers fail, the two
        /// tables come back empty.
        /// </summary>
        public DataSet GetData(string filePath)
        {
            DataSet dsResult = new DataSet();
            DataTable dtprojectTree = new DataTable("T_ProjectTree");
            dtprojectTree.Columns.Add("F_ProjectTree_ID", typeof(string));
            dtprojectTree.Columns.Add("F_ParentID", typeof(string));
            dtprojectTree.Columns.Add("F_Name", typeof(string));
            dtprojectTree.Columns.Add("F_Model", typeof(string));
            dtprojectTree.Columns.Add("F_Number", typeof(string));
            dtprojectTree.Columns.Add("F_Style", typeof(string));
            dsResult.Tables.Add(dtprojectTree);

            DataTable dtbom = new DataTable("T_BOM");
            dtbom.Columns.Add("F_BOM_ID", typeof(string));
            dtbom.Columns.Add("F_ProjectTree_ID", typeof(string));
            dtbom.Columns.Add("F_Name", typeof(string));
            dtbom.Columns.Add("F_Model", typeof(string));
            dtbom.Columns.Add("F_Unit", typeof(string));
            dtbom.Columns.Add("F_Numbers", typeof(string));
            dtbom.Columns.Add("F_Marked_Price", typeof(string));
            dtbom.Columns.Add("F_IsSecondary", typeof(int));
            dtbom.Columns.Add("F_Manufacturer", typeof(string));
            dsResult.Tables.Add(dtbom);
    

            // The fallback runs only when the first reader returns null (missing file or any
            // exception) or keeps no sheet; a first result with at least one table is used as it
            // is.
            DataSet ds = GetExcelData(filePath);
            if (ds == null || ds.Tables.Count == 0)
            {
                ds = GetExcelData2(filePath);
            }

            if (ds != null)
            {
                // Each table here is one parsed sheet and carries the sheet's name, so each sheet
                // becomes one root node with style "100" and an empty parent.
                foreach (DataTable dt in ds.Tables)
                {
                    //分析每个数据表
                    string cabinetGH = dt.TableName;                  
                    //柜号
                    DataRow rowprojectTreeGH = dtprojectTree.NewRow();
                    rowprojectTreeGH["F_ProjectTree_ID"] = System.Guid.NewGuid().ToString();;
                    rowprojectTreeGH["F_ParentID"] = "";
                    rowprojectTreeGH["F_Name"] = cabinetGH;
                    rowprojectTreeGH["F_Style"] = "100";                   
                    dtprojectTree.Rows.Add(rowprojectTreeGH);

                    string[] fieldNames = new string[] { "xh", "cpgh", "cpxh", "gzsl" };//序号 产品柜号(屏柜名称) 产品型号 柜子数量
                    // One child node per xh; its cpgh, cpxh and gzsl come from the first row of
                    // that xh after sorting, and children are added in string order of xh, e.g.
                    // "1", "10", "2".
                    DataTable dtPcxh = SelectDistinct("distinctTable", dt, fieldNames);

                    DataRow[] rows = dtPcxh.Select();
                    //产品名称
                    foreach (DataRow rowcpxh in rows)
                    {                      
                        DataRow rowprojectTreeXH = dtprojectTree.NewRow();
                        rowprojectTreeXH["F_ProjectTree_ID"] = System.Guid.NewGuid().ToString();
                        rowprojectTreeXH["F_ParentID"] = rowprojectTreeGH["F_ProjectTree_ID"];
                        rowprojectTreeXH["F_Name"] = rowcpxh["cpgh"].ToString();
                        rowprojectTreeXH["F_Style"] = "0";
                        rowprojectTreeXH["F_Model"] = rowcpxh["cpxh"].ToString();
                        rowprojectTreeXH["F_Number"] = rowcpxh["gzsl"].ToString();

                        dtprojectTree.Rows.Add(rowprojectTreeXH);

                        // Pulls every detail row that shares the child's xh; each split cabinet
                        // name has its own xh, so each gets its own full copy of the BOM rows. xh
                        // is built from an int, so it holds no quote.
                        DataRow[] rowbomList = dt.Select("xh = '" + rowcpxh["xh"].ToString() + "'");

                        foreach (DataRow rowbom in rowbomList)
                        {
                            DataRow rowDbom = dtbom.NewRow();
                            rowDbom["F_BOM_ID"] = System.Guid.NewGuid().ToString();
                            rowDbom["F_ProjectTree_ID"] = rowprojectTreeXH["F_ProjectTree_ID"];
                            rowDbom["F_Name"] = rowbom["yjmc"];
                            rowDbom["F_Model"] = rowbom["xhgg"];
                            rowDbom["F_Numbers"] = rowbom["sl"];
                            rowDbom["F_Unit"] = rowbom["dw"];
                            rowDbom["F_Marked_Price"] = rowbom["dj"];
                            rowDbom["F_Manufacturer"] = rowbom["sccj"];

                            dtbom.Rows.Add(rowDbom);
                        }

                    }

                }
            }
            return dsResult;
        }
       
        /// <summary>
        /// 读取Excel数据 输出 柜号 ，产品型号，分组
        /// </summary>
        /// <param name="xlsPath"></param>
        /// <returns></returns>
        public DataSet GetExcelData(string xlsPath)
        {
            // Returns null instead of throwing, both here and for any exception below, such as a
            // file HSSFWorkbook cannot read.
            if (!File.Exists(xlsPath))
                return null;
            DataSet ds = new DataSet();
            try
            {
                // Replace removes every occurrence of the extension text, e.g. "a.xls.xls" becomes
                // "a".
                ds.DataSetName = Path.GetFileName(xlsPath).Replace(Path.GetExtension(xlsPath), "");
                HSSFWorkbook hssfworkbook = new HSSFWorkbook(new FileStream(xlsPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                for (int i = 0; i < hssfworkbook.NumberOfSheets; i++)//遍历所有的工作簿
                {
                    //跳过隐藏的工作簿
                    if (hssfworkbook.IsSheetHidden(i) || hssfworkbook.IsSheetVeryHidden(i))
                    {
                        continue;
                    }

                    HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheetAt(i);
                    DataTable dt = GetDataBySheet(sheet);
                    // Only sheets that yield at least one detail row are merged, so a workbook
                    // with no matching blocks gives an empty DataSet and triggers the fallback in
                    // GetData.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        ds.Merge(dt);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 读取Excel数据 输出 柜号 ，产品型号，分组
        /// </summary>
        /// <param name="xlsPath"></param>
        /// <returns></returns>
        public DataSet GetExcelData2(string xlsPath)
        {
            if (!File.Exists(xlsPath))
                return null;
            DataSet ds = new DataSet();
            try
            {
                ds.DataSetName = Path.GetFileName(xlsPath).Replace(Path.GetExtension(xlsPath), "");
                HSSFWorkbook hssfworkbook = new HSSFWorkbook(new FileStream(xlsPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                for (int i = 0; i < hssfworkbook.NumberOfSheets; i++)//遍历所有的工作簿
                {
                    //跳过隐藏的工作簿
                    if (hssfworkbook.IsSheetHidden(i) || hssfworkbook.IsSheetVeryHidden(i))
                    {
                        continue;
                    }

                    HSSFSheet sheet = (HSSFSheet)hssfworkbook.GetSheetAt(i);
                    // Only sheets whose name contains "屏柜分项" are parsed in this layout; the rest
                    // are skipped before any row is read.
                    if (sheet.SheetName.IndexOf("屏柜分项") < 0)
                        continue;
                    DataTable dt = GetDataBySheet2(sheet);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        ds.Merge(dt);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return ds;
        }
        /// <summary>
        /// 根据工作簿获取  柜号 ，产品型号，分组
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private DataTable GetDataBySheet(HSSFSheet sheet)
        {
            if (sheet == null)
                return null;
            DataTable dtExcel = CreateDataTable(sheet.SheetName);
            DataTable dtCabinetNeed = CreateCabinetTable(sheet.SheetName + "gz");

            string gh = "";
            string model = "";
            bool isDataRow = false;
            bool isbegin = false;
            // startnum is the first xh of the current block, and num is the count of names in the
            // previous block's header. Each header therefore moves startnum past the xh values the
            // previous block used, and because num starts at 1 the first block begins at xh 1.
            int startnum = 0;
            int num = 1;

            for (int rowStart = sheet.FirstRowNum; rowStart <= sheet.LastRowNum; rowStart++)
            {
                HSSFRow rowexcel = sheet.GetRow(rowStart) as HSSFRow;
                if (rowexcel == null)
                    continue;

                string name = GetCellValue(rowexcel.GetCell(0, MissingCellPolicy.CREATE_NULL_AS_BLANK));

                // Rows that contain "用户名称", "总计" or "报价人" only toggle isbegin and are never read
                // as data.
                if (name.IndexOf("用户名称") >= 0)
                {
                    isbegin = true;
                }
                else if (name.IndexOf("总计") >= 0 || name.IndexOf("报价人") >= 0)
                {
                    isbegin = false;
                }
                else
                {
                    if (isbegin)
                    {
                        // While isbegin is set, every row whose column 0 is not all digits is
                        // skipped here, including a "产品名称柜号" row, so a summary section has to be
                        // closed by a "总计" or "报价人" row before a detail block can open.
                        if (!IsNumber(name))
                        {
                            continue;
                        }
                        DataRow dr = dtCabinetNeed.NewRow();
                        dr["xh"] = GetCellValue(rowexcel.GetCell(0, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["gzmc"] = GetCellValue(rowexcel.GetCell(1, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["cpxh"] = GetCellValue(rowexcel.GetCell(2, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["dw"] = GetCellValue(rowexcel.GetCell(3, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["gzsl"] = GetCellValue(rowexcel.GetCell(4, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["dj"] = GetCellValue(rowexcel.GetCell(5, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["zj"] = GetCellValue(rowexcel.GetCell(6, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dr["bz"] = GetCellValue(rowexcel.GetCell(7, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        dtCabinetNeed.Rows.Add(dr);
                    }
                    //如果是第一行则保存柜号和型号
                    if (name == "产品名称柜号")
                    {
                        isbegin = false;
                        // Column 2 holds the name list and column 4 the model; if either is empty,
                        // isDataRow and startnum keep their old values.
                        gh = GetCellValue(rowexcel.GetCell(2, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        model = GetCellValue(rowexcel.GetCell(4, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                        //如果柜号和型号都不为空为开始
                        if (gh != "" && model != "")
                        {
                            isDataRow = true;
                            // Example: the first header gives startnum 0+1 = 1; if its rows split
                            // into 2 names, num becomes 2 and the next header gives startnum 1+2 =
                            // 3.
                            startnum += num;
                            num = 0;
                        }
                    }
                    else if (name.IndexOf("总计") >= 0 || name.IndexOf("报价人") >= 0)
                    {
                        isDataRow = false;
                    }

                    if (!isDataRow)
                    {
                        continue;
                    }

                    //如果指定列不是序号 则不是数据行
                    if (!IsNumber(name))
                    {
                        continue;
                    }
                    //验证元件名
                    string yjmc = GetCellValue(rowexcel.GetCell(1));
                    if (!IsValidateYjmc(yjmc))
                    {
                        continue;
                    }
                    // Splits the name list on ASCII or full-width commas, and any part without CJK
                    // characters gets the CJK characters of the whole list appended; e.g. gh
                    // "1，2柜" yields cpgh "1柜" at xh startnum and "2柜" at startnum+1.
                    string ghcopy = gh;
                    ghcopy = ghcopy.Replace('，', ',');
                    string[] ghs = ghcopy.Split(',');
                    // Every detail row of a block writes the same count here, so num holds the
                    // current block's name count when the next header arrives.
                    num = ghs.Length;
                    string hanzi = GetHanZi(gh);
                    for (int i = 0; i < ghs.Length; i++)
                    {
                        DataRow dr = dtExcel.NewRow();
                        dr["xh"] = (startnum + i).ToString();
                        if (GetHanZi(ghs[i]) != "")
                        {
                            dr["cpgh"] = ghs[i];
                        }
                        else
                        {
                            dr["cpgh"] = ghs[i] + hanzi;
                        }
                           
                        dr["cpxh"] = model;
                        dr["gzsl"] = "1";
                        // gzsl defaults to "1". It is replaced by the gzsl of the first summary
                        // row matching this split name and model, or, only when none matches, the
                        // unsplit list and model, provided that gzsl is non-empty. Single quotes
                        // are doubled to fit DataTable.Select's string literal syntax.
                        DataRow[] rowextGz = dtCabinetNeed.Select("gzmc = '" + dr["cpgh"].ToString().Replace("'", "''") + "' and cpxh = '" + dr["cpxh"].ToString().Replace("'", "''") + "'");
                        if (rowextGz.Length > 0)
                        {
                            if (rowextGz[0] != null && rowextGz[0]["gzsl"] != null && rowextGz[0]["gzsl"].ToString() != "")
                            {
                                dr["gzsl"] = rowextGz[0]["gzsl"];
                            }
                        }
                        else
                        {
                            DataRow[] rowextGz2 = dtCabinetNeed.Select("gzmc = '" + gh.Replace("'", "''") + "' and cpxh = '" + dr["cpxh"].ToString().Replace("'", "''") + "'");
                            if (rowextGz2.Length > 0)
                            {
                                if (rowextGz2[0] != null && rowextGz2[0]["gzsl"] != null && rowextGz2[0]["gzsl"].ToString() != "")
                                {
                                    dr["gzsl"] = rowextGz2[0]["gzsl"];
                                }
                            }
                        }                     

                        // The detail fields are read from the same cells for every split copy, so
                        // each cabinet name gets identical values.
                        dr["zxh"] = GetCellValue(rowexcel.GetCell(0));
                        dr["yjmc"] = yjmc;
                        dr["xhgg"] = GetCellValue(rowexcel.GetCell(2));
                        dr["dw"] = GetCellValue(rowexcel.GetCell(3));
                        dr["sl"] = GetCellValue(rowexcel.GetCell(4));
                        dr["dj"] = GetCellValue(rowexcel.GetCell(5));
                        dr["zj"] = GetCellValue(rowexcel.GetCell(6));
                        dr["sccj"] = GetCellValue(rowexcel.GetCell(7));

                        dtExcel.Rows.Add(dr);
                    }
                }
            }

            return dtExcel;
        }

        /// <summary>
        /// 新的方式，需要存下柜号 类型  数量
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private DataTable GetDataBySheet2(HSSFSheet sheet)
        {
            if (sheet == null)
                return null;
            DataTable dtExcel = CreateDataTable(sheet.SheetName);
            bool isDataRow = false;
            int startnum = 0;
            int num = 1;
            Cabinet cabinet = new Cabinet();
            for (int rowStart = sheet.FirstRowNum; rowStart <= sheet.LastRowNum; rowStart++)
            {
                HSSFRow rowexcel = sheet.GetRow(rowStart) as HSSFRow;
                if (rowexcel == null)
                    continue;

                string name = GetCellValue(rowexcel.GetCell(0, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                //如果是第一行则保存柜号和型号
                if (name == "序号" && rowStart > 0)
                {
                    //读取上一行的数据
                    HSSFRow rowpre = sheet.GetRow(rowStart - 1) as HSSFRow;
                    if (rowpre == null)
                        continue;

                    cabinet.model = GetCellValue(rowpre.GetCell(0, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                    cabinet.name = GetCellValue(rowpre.GetCell(2, MissingCellPolicy.CREATE_NULL_AS_BLANK));
                    cabinet.strNum = GetCellValue(rowpre.GetCell(7, MissingCellPolicy.CREATE_NULL_AS_BLANK));

                    if (string.IsNullOrEmpty(cabinet.strNum))
                    {
                        cabinet.strNum = "1";
                    }
                    
                    //如果柜号和型号都不为空为开始
                    if (cabinet.model != "" && cabinet.name != "")
                    {
                        isDataRow = true;
                        startnum += num;
                        num = 0;
                    }
                }
                else if (name.IndexOf("合计") >= 0 || name.IndexOf("报价人") >= 0)
                {
                    isDataRow = false;
                    cabinet.model = "";
                    cabinet.name = "";
                    cabinet.strNum = "1";
                }

                // The "序号" row itself gets this far but fails IsNumber below, so it is never
                // stored as data.
                if (!isDataRow)
                {
                    continue;
                }

                //如果指定列不是序号 则不是数据行
                if (!IsNumber(name))
                {
                    continue;
                }

                //验证元件名
                string yjmc = GetCellValue(rowexcel.GetCell(1));
                if (!IsValidateYjmc(yjmc))
                {
                    continue;
                }
                string ghcopy = cabinet.name;
                ghcopy = ghcopy.Replace('，', ',');
                string[] ghs = ghcopy.Split(',');
                num = ghs.Length;
                string hanzi = GetHanZi(cabinet.name);
                for (int i = 0; i < ghs.Length; i++)
                {
                    DataRow dr = dtExcel.NewRow();
                    dr["xh"] = (startnum + i).ToString();
                    if (GetHanZi(ghs[i]) != "")
                    {
                        dr["cpgh"] = ghs[i];
                    }
                    else
                    {
                        dr["cpgh"] = ghs[i] + hanzi;
                    }

                    dr["cpxh"] = cabinet.model;
                    dr["gzsl"] = cabinet.strNum;                 
                    dr["zxh"] = GetCellValue(rowexcel.GetCell(0));
                    dr["yjmc"] = yjmc;
                    dr["xhgg"] = GetCellValue(rowexcel.GetCell(2));
                    dr["dw"] = GetCellValue(rowexcel.GetCell(3));
                    dr["sl"] = GetCellValue(rowexcel.GetCell(4));
                    dr["dj"] = GetCellValue(rowexcel.GetCell(5));
                    dr["zj"] = GetCellValue(rowexcel.GetCell(6));
                    dr["sccj"] = GetCellValue(rowexcel.GetCell(7));

                    dtExcel.Rows.Add(dr);
                }
            }

            return dtExcel;
        }

        /// <summary>
        /// Deletes every character outside U+4E00 to U+9FA5 and keeps the CJK ideographs in order;
        /// e.g. "2#柜" gives "柜", and "12" gives an empty result.
        /// </summary>
        private string GetHanZi(string str)
        {
            Regex r = new Regex("[^\u4e00-\u9fa5]");
            return r.Replace(str, "");
        }

        #region 取dataTable的自定列去重后的datatable格式
        /// <summary>
        /// 取dataTable的列去重后的datatable格式
        /// </summary>
        /// <param name="newTableName">新的datatable名称</param>
        /// <param name="sourceTable">来源datatable</param>
        /// <param name="fieldNames">排除去重列</param>       
        /// <returns></returns>
        private DataTable SelectDistinct(string newTableName, DataTable sourceTable, string[] fieldNames)
        {
            DataTable dt = new DataTable(newTableName);
            for (int i = 0; i < fieldNames.Length; i++)
            {
                dt.Columns.Add(fieldNames[i], sourceTable.Columns[fieldNames[i]].DataType);
            }

            object lastValue = null;
            // An empty filter with a sort string returns all rows ordered by the first field; the
            // columns are strings, so the ordering is textual.
            foreach (DataRow dr in sourceTable.Select("", fieldNames[0]))
            {
                // lastValue starts null, so the first row is always copied; after that, a DBNull
                // can be lastValue, and ColumnEqual matches it against later DBNulls.
                if (lastValue == null || !(ColumnEqual(lastValue, dr[fieldNames[0]])))
                {
                    lastValue = dr[fieldNames[0]];
                    DataRow dr2 = dt.NewRow();
                    for (int i = 0; i < fieldNames.Length; i++)
                    {
                        dr2[fieldNames[i]] = dr[fieldNames[i]];
                    }
                    dt.Rows.Add(dr2);
                }
            }
            return dt;
        }

        /// <summary>
        /// Two DBNulls count as equal, and a DBNull never equals a value; all other pairs use
        /// Equals, so the string "1" and the int 1 differ.
        /// </summary>
        private bool ColumnEqual(object objectA, object objectB)
        {
            if (objectA == DBNull.Value && objectB == DBNull.Value)
                return true;
            if (objectA == DBNull.Value || objectB == DBNull.Value)
                return false;
            return (objectA.Equals(objectB));
        }
        #endregion

        /// <summary>
        /// 验证元件名称
        /// </summary>
        /// <param name="yjmc"></param>
        /// <returns></returns>
        private bool IsValidateYjmc(string yjmc)
        {
            if (yjmc.Equals(""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing cell becomes an empty string; any other cell is cast to HSSFCell, which is
        /// what cells from an HSSFSheet are.
        /// </summary>
        private string GetCellValue(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            else
            {
                return (GetCellValue((HSSFCell)cell));
            }
        }

        /// <summary>
        /// Converts by cell type. A formula gives its cached string or number, and its formula text
        /// for any other cached type. Numbers use the current culture's ToString unless
        /// date-formatted, so 12 gives "12", which IsNumber accepts, while 12.5 does not pass.
        /// Error cells give their numeric error code as text, and booleans give "True" or "False".
        /// </summary>
        private string GetCellValue(HSSFCell cell)
        {
            string value = "";
            switch (cell.CellType)
            {
                case CellType.String: //STRING:
                    value = cell.StringCellValue.ToString();
                    break;
                case CellType.Formula:
                    if (cell.CachedFormulaResultType == CellType.String)
                    {
                        value = cell.StringCellValue.ToString();
                    }
                    else if (cell.CachedFormulaResultType == CellType.Numeric)
                    {
                        value = cell.NumericCellValue.ToString();
                    }
                    else
                    {
                        value = cell.CellFormula.ToString();
                    }
                    break;
                case CellType.Numeric: //NUMERIC:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        // A date in column 0 turns into text containing '-', so it never passes
                        // IsNumber.
                        value = cell.DateCellValue.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        value = cell.NumericCellValue.ToString();
                    }
                    break;

                case CellType.Blank: //BLANK:
                    value = "";
                    break;
                case CellType.Error: //ERROR
                    value = cell.ErrorCellValue.ToString();
                    break;
                case CellType.Boolean:
                    value = cell.BooleanCellValue.ToString();
                    break;
                default:
                    value = cell.RichStringCellValue.ToString();
                    break;
            }
            return value;
        }

        #region 创建内存表
        /// <summary>
        /// The twelve detail columns shared by both parsers; DataColumn(name) is typed string, so
        /// xh sorts and compares as text in GetData and SelectDistinct.
        /// </summary>
        private DataTable CreateDataTable(string tableName)
        {
            string[] fieldNames = new string[] {"xh","cpgh","cpxh","gzsl","zxh","yjmc","xhgg","dw","sl","dj","zj","sccj"};
            return CreateDataTable(tableName, fieldNames);
        }

        /// <summary>
        /// 依照匹配规则创建表
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldNames">匹配的字段名</param>
        /// <returns></returns>
        private DataTable CreateDataTable(string tableName,string[] fieldNames)
        {
            DataTable dt = new DataTable();           
            // The name is set only when given; otherwise the table keeps its default name.
            if (!string.IsNullOrEmpty(tableName))
            {
                dt.TableName = tableName;
            }

            for (int i = 0; i < fieldNames.Length; i++)
            {
                DataColumn dc = new DataColumn(fieldNames[i]);
                dt.Columns.Add(dc);
            }
            return dt;
        }

        /// <summary>
        /// Summary columns for the gzsl lookup in GetDataBySheet: gzmc and cpxh are the match keys,
        /// and gzsl is the value read.
        /// </summary>
        private DataTable CreateCabinetTable(string tableName)
        {
            string[] fieldNames = new string[] { "xh", "gzmc", "cpxh", "dw", "gzsl", "dj", "zj", "bz" };
            return CreateDataTable(tableName, fieldNames);
        }

        /// <summary>
        /// True only for one or more ASCII digits with nothing else, so "", "1.5", "-1" and " 1"
        /// all fail.
        /// </summary>
        private bool IsNumber(string str)
        {
            Regex reg1 = new Regex(@"^[0-9]+$");
            System.Text.RegularExpressions.Match m = reg1.Match(str);
            return m.Success;
        }
        #endregion
    }
}
