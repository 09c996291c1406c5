/*
 * Loads an .xlsx workbook and copies its project price and per-cabinet bill-of-materials rows into
 * a copy of the caller's DataSet. GetExcelData reads the first sheet for the project total. It
 * then walks each cabinet row of T_ProjectTree, finds the workbook name tied to that cabinet, and
 * turns that name's cell range into start and end rows. GetExcelbomData reads those rows into
 * BomDTO objects and inserts them into the same DataSet copy. GetValue turns any cell into text
 * for both methods, and errors are logged rather than thrown, so callers always get a DataSet
 * back.
 */
using System;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Project;

namespace ExcelAddIn4Scm.Common
{
    public class ExcelDataSource
    {
        /// <summary>
        /// Shared by both reading methods: a failure while loading or walking the workbook, and
        /// each skipped BOM row, is logged here.
        /// </summary>
        static readonly  log4net.ILog log = log4net.LogManager.GetLogger(typeof(ExcelDataSource));
        public static bool IsNotAutoGet = true;
        //根据excel返回dataset
        public static DataSet GetExcelData(string filePath, DataSet ds)
        {
            // Works on a copy, so the caller's DataSet is never changed; this copy is what is
            // returned, even after a failure.
            DataSet dataSet = ds.Copy();

            // Added before the path check, so every returned copy carries the F_PriceDetail
            // column.
            dataSet.Tables["T_BOM"].Columns.Add("F_PriceDetail", typeof(string));

            // A null or empty path returns the copy with only the new column added.
            if (string.IsNullOrEmpty(filePath)) return dataSet;
            FileStream fs = null;
            try
            {
                IWorkbook _isheetAll;
                // The sheets are read after this block has closed the file, so everything below
                // relies on the workbook already holding its content.
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    fs = file;
                    _isheetAll = new XSSFWorkbook(file);
                }
                // Only the first sheet is searched for the project total.
                ISheet _cabinetSheet = _isheetAll.GetSheetAt(0);

                // The project extension values come from the first row of T_ProjectEx; an empty
                // table throws and ends the import through the catch below.
                ExcelAddIn4Scm.Project.ProjectExDTO projectExDTO = new ExcelAddIn4Scm.Project.ProjectExDTO(dataSet.Tables["T_ProjectEx"].Rows[0]);

                // GetRow takes a zero-based index: with F_OtherFee_End = 40 this reads index 41,
                // the 42nd row of the sheet.
                IRow _cabinerInfoRow = _cabinetSheet.GetRow(projectExDTO.F_OtherFee_End + 1);//前端自动添加一行
                // Index 2 is column C; CREATE_NULL_AS_BLANK returns a blank cell instead of null,
                // so GetValue gets "" for an empty cell.
                ICell _cellSyncCode = _cabinerInfoRow.GetCell(2, MissingCellPolicy.CREATE_NULL_AS_BLANK);//第三列为合价。前端有存储每个柜子的该行序号，不方便获取，直接取下方的第一行
                string strPrice = "";
                if (!string.IsNullOrEmpty(GetValue( _cellSyncCode)))
                {
                    strPrice = GetValue(_cellSyncCode);
                }
                // The price is stored as text once both yen sign forms are removed: "￥1234.5"
                // becomes "1234.5", and a cell holding only "¥" becomes "", then "0.0".
                if (!string.IsNullOrEmpty(strPrice))
                {
                    if (strPrice.Contains("¥"))
                    {
                        strPrice = strPrice.Replace("¥", "");
                    }
                    if (strPrice.Contains("￥"))
                    {
                        strPrice = strPrice.Replace("￥", "");
                    }

                    if (string.IsNullOrEmpty(strPrice))
                    {
                        strPrice = "0.0";
                    }
                    dataSet.Tables["T_ProjectInfo"].Rows[0]["F_price"] = strPrice;
                }

                DataTable _cabinetTreeDataTable = dataSet.Tables["T_ProjectTree"];
                // Only tree rows with F_Style below 100 are treated as cabinets; any exception in
                // this loop leaves through the outer catch, so cabinets after a failing one are
                // not read.
                DataRow[] drs = _cabinetTreeDataTable.Select("F_Style<100");
                foreach (DataRow dr in drs)//箱柜行 存储起始结束行
                {

                    ProjectTreeExDTO projectTreeExDTO = new ProjectTreeExDTO(ProjectTreeExSrv.GetOne(dr["F_ProjectTree_ID"].ToString(), dataSet));
                    string cabinetId = dr["F_ProjectTree_ID"].ToString();
                    // The name is "cabinetData" plus the ID with its hyphens removed, e.g. ID
                    // "12ab-34cd" gives "cabinetData12ab34cd".
                    string name = "cabinetData" + cabinetId.Replace("-", "");

                    IName nameRef = _isheetAll.GetName(name);
                    string formula = nameRef.RefersToFormula;

                    // A formula such as "Sheet1!$A$5:$M$30" splits into "Sheet1!$A$5" and "$M$30";
                    // the text after the last '$' gives start 5 and end 30. A text that will not
                    // parse sets 0, and a formula without exactly one colon leaves the DTO's own
                    // values.
                    string[] addrs = formula.Split(':');
                    if (addrs.Length == 2)
                    {
                        int resultInt = 0;
                        string startString = addrs[0]; startString = startString.Substring(startString.LastIndexOf("$") + 1).ToString();
                        int.TryParse(startString, out resultInt);
                        projectTreeExDTO.F_Data_Start = resultInt;
                        string endString = addrs[1]; endString = endString.Substring(endString.LastIndexOf("$") + 1).ToString();
                        int.TryParse(endString, out resultInt);
                        projectTreeExDTO.F_Data_End = resultInt;
                    }
                    // The rows are read from the sheet the name points to, which need not be the
                    // first sheet.
                    ISheet folderIsheet = _isheetAll.GetSheet(nameRef.SheetName);
                    GetExcelbomData(folderIsheet, dataSet, projectTreeExDTO);
                }
            }
            catch (System.Exception ex)
            {
                // The exception is swallowed, so the caller gets a copy filled up to the point of
                // failure.
                log.Error(ex);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                    fs.Close();
                }
            }
            return dataSet;
        }
        /// <summary>
        /// Rows run from F_Data_Start to F_Data_End - 2 as zero-based indexes: for a range
        /// $A$5:$M$30 (start 5, end 30) the loop reads indexes 5 to 28, sheet rows 6 to 29, so the
        /// range's first and last rows are not read. Each row is parsed on its own; a failing row
        /// is logged and skipped. bomOrderID rises only for rows that are kept, so the order
        /// numbers stay consecutive. All kept rows for the cabinet are inserted in one call at the
        /// end.
        /// </summary>
        public static void GetExcelbomData(ISheet folderIsheet, DataSet ds, ProjectTreeExDTO cabinetExDTO)//根据sheet返回bomlist
        {
            int bomOrderID = 1;
            System.Collections.Generic.List<BomDTO> bomDTOList = new System.Collections.Generic.List<BomDTO>();
            for (int _i = cabinetExDTO.F_Data_Start; _i < cabinetExDTO.F_Data_End - 1; _i++)
            {
                try
                {
                    Guid _id = Guid.NewGuid();
                    Guid _min_ID = Guid.Empty;
                    Guid treeID = new Guid(cabinetExDTO.F_ProjectTree_ID);
                    string _accessory = "";
                    double _number = 0;
                    string _numbersFormula = "";
                    string _manufacturer = "";
                    double _standardDosage = 1;
                    string _unit = "";
                    string _name = "";
                    // The constructor gets a total of _number * _costPrice = 0 * 1 = 0; the cell
                    // values read below replace these defaults.
                    double _costPrice = 1;
                    double _marketPrice = 0;
                    double _quote_activity_cost = 0;
                    double _discount = 0;
                    string _model = "";
                    string _standard = "";
                    string _remark = "";
                    string _extraInfo = "";
                    string _extraCode = "";
                    Guid _ConfigItem_ID = Guid.Empty;
                    IsSecondary _IsSecondary = default(IsSecondary);
                    DataType _dataType = DataType.Normal;
                    Guid _cabinetGuid = Guid.Empty;
                    Guid _ParentgoodsId = Guid.Empty;
                    DataSourcesType _datatype = DataSourcesType.ExcelImport;
                    string _goods_supplyProperty = "";

                    BomDTO bomDTO = new BomDTO(_id, treeID, _min_ID, bomOrderID,
                                       _accessory, _numbersFormula, _manufacturer,
                                       _standardDosage, _unit, _name, _number,
                                       _costPrice, _number * _costPrice, _marketPrice, _quote_activity_cost, _discount,
                                       _model, _dataType, _datatype,
                                       _standard, _remark, _ConfigItem_ID, _IsSecondary, _extraCode, _cabinetGuid, _ParentgoodsId, _extraInfo, _goods_supplyProperty);
 


                    // A row that is absent from the sheet throws on the next line and is logged
                    // and skipped like any other failing row.
                    IRow r = folderIsheet.GetRow(_i);
                    // The CabinetColumn values are reduced by one to give NPOI's zero-based cell
                    // index.
                    ICell _cell = r.GetCell(CabinetColumn.nameColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    bomDTO.F_Name = GetValue(_cell);
                    _cell = r.GetCell(CabinetColumn.modelColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    bomDTO.F_Model = GetValue(_cell);
                    // Rows with neither a name nor a model are skipped without using up an order
                    // number.
                    if (string.IsNullOrEmpty(bomDTO.F_Name) && string.IsNullOrEmpty(bomDTO.F_Model)) continue;

                    _cell = r.GetCell(CabinetColumn.manufacturerColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    bomDTO.F_Manufacturer = GetValue(_cell);
                    _cell = r.GetCell(CabinetColumn.unitColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    bomDTO.F_Unit = GetValue(_cell);
                    _cell = r.GetCell(CabinetColumn.numbersColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    // Quantity and cost fall back to 0 for a blank cell; the fields read after
                    // them are only set when the cell has text, so a blank keeps the constructor's
                    // value.
                    bomDTO.F_Numbers = 0;
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        // double.Parse throws on text such as a date GetValue returns as
                        // "2024-01-31", so that row is dropped; a formula cell parses because
                        // GetValue returns its cached number.
                        bomDTO.F_Numbers = double.Parse(GetValue(_cell));
                    }
                    _cell = r.GetCell(CabinetColumn.costPriceColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    bomDTO.F_Cost_Price = 0;
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_Cost_Price = double.Parse(GetValue(_cell));
                    }
                    _cell = r.GetCell(CabinetColumn.quotingDiscountColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_QuoteDiscount = double.Parse(GetValue(_cell));
                    }
                    _cell = r.GetCell(CabinetColumn.marked_PriceColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_Marked_Price = double.Parse(GetValue(_cell));
                    }
                    _cell = r.GetCell(CabinetColumn.discountColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_Discount = double.Parse(GetValue(_cell));
                    }
                    // The discount cell is read a second time for its formula text. A formula
                    // other than an IF is kept in F_OrderNO with a leading '=', e.g. "B5*0.9"
                    // becomes "=B5*0.9". An empty formula gives "1", and IF formulas or plain
                    // values leave F_OrderNO unchanged.
                    _cell = r.GetCell(CabinetColumn.discountColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);//折扣公式只取第一条

                    if (_cell.CellType == CellType.Formula)
                    {
                        String _cellFormula = _cell.CellFormula;
                        if (!(_cellFormula.StartsWith("IF(")))
                        {
                            if (!string.IsNullOrEmpty(_cellFormula))
                            {
                                if (!_cellFormula.StartsWith("="))
                                {
                                    _cellFormula = "=" + _cellFormula;
                                }
                                bomDTO.F_OrderNO = _cellFormula;
                            }
                            else
                            {
                                bomDTO.F_OrderNO = "1";
                            }
                        }

                    }

                    _cell = r.GetCell(CabinetColumn.remarkColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_Remark = GetValue(_cell);
                    }
                    _cell = r.GetCell(CabinetColumn.totalPriceColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_TotalPrice = double.Parse(GetValue(_cell));
                    }
                    _cell = r.GetCell(CabinetColumn.market_PriceColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                    if (!string.IsNullOrEmpty(GetValue(_cell)))
                    {
                        bomDTO.F_Market_Price = double.Parse(GetValue(_cell));
                    }
                    bomDTOList.Add(bomDTO);
                    bomOrderID = bomOrderID + 1;
                }
                catch (Exception ex)
                {
                    // _i + 1 gives the sheet's one-based row number, matching what a user sees in
                    // the workbook.
                    log.Error("Row " + (_i + 1) + " of sheet " + folderIsheet.SheetName + " skipped", ex);
                }
            }
            // Called once per cabinet, with an empty array when no row was kept.
            BomSrv.Insert(bomDTOList.ToArray(), ds);
        }

        /// <summary>
        /// Returns "" for a blank cell and for any read that throws, including a null cell. The
        /// error goes only to the console.
        /// </summary>
        public static string GetValue(ICell cell)
        {
            String value = "";
            try
            {
                switch (cell.CellType)
                {
                    case CellType.String:
                        value = cell.StringCellValue;
                        break;
                    case CellType.Formula:
                        // Formulas are not recalculated; the cached result is used. Any cached
                        // type other than string is read as a number, and if that read throws, the
                        // catch returns "".
                        value = cell.CachedFormulaResultType == CellType.String ? cell.StringCellValue : cell.NumericCellValue.ToString();
                        break;
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(cell))
                        {
                            // Date-formatted numbers come back as "yyyy-MM-dd" text, not as a
                            // number.
                            value = cell.DateCellValue.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            value = cell.NumericCellValue.ToString();
                        }
                        break;
                    case CellType.Blank:
                        value = "";
                        break;
                    case CellType.Error:
                        // ErrorCellValue is the numeric error code, so the text is a number rather
                        // than an error label.
                        value = cell.ErrorCellValue.ToString();
                        break;
                    case CellType.Boolean:
                        value = cell.BooleanCellValue.ToString();
                        break;

                    default:
                        value = cell.RichStringCellValue.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return value;
        }


        #region 私有函数
        private static  string RemoveNumber(string key)// 去除字符串中的数字字符  
        {
            // Removes every digit, e.g. "A12B" gives "AB".
            return Regex.Replace(key, @"\d", "");
        }

        //去掉所有非数字  
        private static string RemoveNotNumber(string key)
        {
            // Keeps only digits, e.g. "A12B3" gives "123".
            return Regex.Replace(key, @"[^\d]*", "");
        }

        private static bool IsNumber(string str)
        {
            // True only for one or more ASCII digits: "" and "-1" give false.
            Regex reg = new Regex(@"^[0-9]+$");
            Match ma = reg.Match(str);
            return ma.Success;
        }

        /// <summary>
        /// Turns a column's letters into a one-based number in base 26, e.g. "AB" = 1*26 + 2 = 28
        /// and "A" = 1.
        /// </summary>
        private  static int ColumnToIndex(string column)
        {
            if (!Regex.IsMatch(column.ToUpper(), @"[A-Z]+"))
            {
                throw new Exception("Invalid Parameter");
            }
            int index = 0;
            char[] chars = column.ToUpper().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                index += ((int)chars[i] - (int)'A' + 1) * (int)Math.Pow(26, chars.Length - i - 1);
            }
            return index;
        }

        /// <summary>
        /// Does the reverse for up to two letters: 28 gives a = 27/26 = 1 ('A') and n = 2 ('B'), so
        /// "AB"; 26 gives a = 0 and n = 0, so "Z"; 52 gives "AZ".
        /// </summary>
        private static string ColumnName(int index)
        {
            string s = string.Empty;
            int a = (index - 1) / 26;
            int n = index % 26;
            if (a > 0) { char c = (char)(64 + a); s = c.ToString(); }
            if (n == 0) s += "Z";
            else s += ((char)(64 + n)).ToString();

            return s;
        }
        /// <summary>
        /// Builds a six-character string by picking characters at random from the fixed set below.
        /// </summary>
        public static string GenRandomString()
        {
            string s = "0123456789QWERTYUIASDFGHJKLZXCVBNM:abcdefghijklmnopqrstuvwxyz!@#[]|";
            string str = "";
            Random rd = new Random();
            for (int i = 0; i < 6; i++)
            {
                str += s[rd.Next(0, s.Length - 1)];
            }
            return str;
        }



        #endregion
    }
}
