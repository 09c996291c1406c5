/*
 * Gathers price statistics for the add-in's reports. GetFolderAndCabinetDB reads cabinet rows from
 * each workbook sheet that carries an SCM id and attaches their BOM rows from a DataTable. The
 * results go into the shared _cabinetList, which GetTotalAndCostPrice reads for the quote and
 * material totals, so it must run first. Other methods group BOM rows into small DataSets by
 * series or data type, or merge BOM items into the shared _busList, _manufacturerDict,
 * _supplierDict, _cabinetDict and _accessoriesProduct collections. Helpers paste row formats, pack
 * rows for a single range write, pick an output file name and check or convert cell values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using System.Windows.Forms;
using System.Data;
using System.IO;
using ExcelAddIn4Scm.Project;
using System.Reflection;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {

        #region 在指定列复制格式
        /// <summary>
        /// 在指定列复制格式
        /// </summary>
        /// <param name="source"></param>
        /// <param name="sheet"></param>
        /// <param name="list"></param>
        private void PasteFormats(Excel.Range source, Excel.Worksheet sheet, int start, List<int> list)
        {
            // Holds the comma-separated row addresses collected so far, for example "5:5,7:7", so
            // that one PasteSpecial can cover many rows.
            string str = "";
            string address;
            //将复制的行的信息粘贴到指定的Sheet的地址
            foreach (int iLst in list)
            {
                // Each list entry is an offset from start, and the entry becomes a whole-row
                // address; with start 4 and entry 3 this gives "7:7".
                address = (start + iLst).ToString() + ":" + (start + iLst).ToString();
                //粘贴地址长度不能超过255，如果超出必须另开
                if (str.Length + address.Length + 1 > 250)
                {
                    // Before a batch would grow past 250 characters, the rows gathered so far get
                    // the formats and the batch restarts; an Excel range address string is limited
                    // to 255 characters.
                    source.Copy(Missing.Value);
                    sheet.Range[str, Missing.Value].PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    str = "";
                }
                if (str != "")
                    str += ",";
                str += address;
            }
            // Pastes the last batch. The source is copied again right before each paste, so each
            // PasteSpecial works from a fresh clipboard copy of the source formats.
            source.Copy(Missing.Value);
            sheet.Range[str, Missing.Value].PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
        }

        #endregion

        #region 二维转一维
        /// <summary>
        /// 二位转一维 方便写excel
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private object[,] CopyDataList(List<object[,]> dataList, int column)
        {
            // Each array in dataList becomes one row of the result, so the result can be written
            // to a sheet in one range assignment.
            object[,] dataArray = new object[dataList.Count, column];
            int ri = 0;
            int index;

            foreach (object[,] array in dataList)
            {
                index = 0;
                // foreach over a multidimensional array visits elements in row-major order, so a
                // 1×n row read from Excel fills the columns left to right. Elements past `column`
                // are dropped, and a shorter array leaves the remaining cells null; for example, a
                // 1×5 array with column 3 keeps only its first three values.
                foreach (object item in array)
                {
                    if (index < column)
                    {
                        dataArray[ri, index] = item;
                    }
                    index = index + 1;
                }
                ri = ri + 1;
            }
            return dataArray;
        }
        #endregion

        #region 重命名Excel
        /// <summary>
        /// 自动重命名Excel
        /// </summary>
        /// <param name="curFileName"></param>
        /// <param name="_projectInfo"></param>
        /// <param name="exists"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string reNameExcel(string curFileName, ProjectInfoDTO _projectInfo, bool exists, int number, string shotfileName)
        {
            // Only the directory and extension of curFileName are kept; the base name is replaced
            // by the cleaned project name plus shotfileName.
            FileInfo fileInfo = new FileInfo(curFileName);

            string filePath;

            // Characters that cannot appear in a Windows file name, including the full-width colon
            // and question mark, are stripped from the project name first.
            string newfilename = FileName(_projectInfo.F_Name);
            // number 0 gives "Name" + shotfileName + extension; a later pass with number 2 gives
            // "Name" + shotfileName + "(2)" + extension.
            if (number == 0)
            {
                //第一次
                filePath = Path.Combine(fileInfo.DirectoryName, newfilename + shotfileName + fileInfo.Extension);
            }
            else
            {
                //N次
                filePath = Path.Combine(fileInfo.DirectoryName, newfilename + shotfileName + "(" + number + ")" + fileInfo.Extension);
            }
            exists = false;
            // An existing file at the target path is deleted so the caller can write a new file
            // there.
            if (File.Exists(filePath))
            {
                exists = true;
                try
                {
                    File.Delete(filePath);
                    exists = false;
                }
                catch (Exception)
                {
                    // When deletion fails, for example because the file is open in Excel, the
                    // method recurses with the next number until it reaches a path that is free or
                    // deletable.
                    number++;
                    return reNameExcel(curFileName, _projectInfo, false, number, shotfileName);
                }
            }
            return filePath;

        }

        /// <summary>
        /// 文件名不合法替换
        /// </summary>
        /// <param name="projectInfodto"></param>
        /// <returns></returns>
        private static string FileName(string filename)
        {
            // Each entry is removed, not replaced, so "A/B:C" becomes "ABC".
            string[] fileFilter = { ":", "：", @"\", "/", "?", "？", "*", "[", "]", "{", "}", "'", "<", ">", "|", "\n", "\"" };
            for (int i = 0; i < fileFilter.Length; i++)
            {
                // String.Replace removes every occurrence of the entry, not only the first.
                filename = filename.Replace(fileFilter[i], string.Empty);
            }
            return filename;
        }
        #endregion


        #region  获取工作簿下所有的柜子 
        /// <summary>
        /// 获取工作簿下所有的柜子 
        /// </summary>
        /// <param name="wb"></param>
        public void GetFolderAndCabinetDB(Excel.Workbook wb, DataTable dtBom)
        {
            // The SCMData for this workbook supplies the folder objects, keyed by the SCM id
            // stored on each sheet.
            SCMData _SCMData = SCMData.GetSCMDATA(wb);

            CabinetDTO currentCabinetDto;

            String fid;

            Folder currentFolderCA;
            object[,] array;
            object[,] arrayf;
            double number;

            double price;
            double price2;

            #region 收集、筛选柜子
            foreach (Excel.Worksheet sheet in wb.Worksheets)
            {
                // 查找文件夹的SCMID
                fid = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(sheet);
                // Sheets without an SCM id are skipped, so only folder sheets contribute cabinets.
                if (!string.IsNullOrEmpty(fid))
                {
                    currentFolderCA = _SCMData.Folders[fid];
                    // Value2 supplies the computed values and Formula supplies the raw cell text
                    // for the same range. Both are 1-based Excel arrays, so cabinet i sits in
                    // array row i + 2, below the first row of the range.
                    array = currentFolderCA.DataName.RefersToRange.Value2;
                    arrayf = currentFolderCA.DataName.RefersToRange.Formula;

                    for (int i = 0; i < currentFolderCA.Cabinets.Count; i++)
                    {
                        // A cabinet is collected only when its price cell holds a formula; a price
                        // typed in as a constant, or an empty cell, leaves that cabinet out.
                        if (arrayf[i + 2, FolderColumn.priceColumn] != null && arrayf[i + 2, FolderColumn.priceColumn].ToString().Trim().StartsWith("=") )
                        {
                            currentCabinetDto = new CabinetDTO();
                            currentCabinetDto.F_ProjectTree_ID = currentFolderCA.CabinetsIDList[i];
                            currentCabinetDto.F_Name = array[i + 2, FolderColumn.nameColumn] != null ? array[i + 2, FolderColumn.nameColumn].ToString().Trim() : "";
                            currentCabinetDto.F_Model = array[i + 2, FolderColumn.modelColumn] != null ? array[i + 2, FolderColumn.modelColumn].ToString().Trim() : "";
                            currentCabinetDto.F_Name2 = array[i + 2, FolderColumn.name2Column] != null ? array[i + 2, FolderColumn.name2Column].ToString().Trim() : "";
                            currentCabinetDto.F_Unit = array[i + 2, FolderColumn.unitColumn] != null ? array[i + 2, FolderColumn.unitColumn].ToString().Trim() : "";
                            currentCabinetDto.F_Remark = array[i + 2, FolderColumn.remarkColumn] != null ? array[i + 2, FolderColumn.remarkColumn].ToString().Trim() : "";
                            number = 0;
                            if (array[i + 2, FolderColumn.numColumn] != null)
                            {
                                // A count that will not parse leaves number at 0. That 0 is stored
                                // as F_Number and also skips the per-unit price below.
                                double.TryParse(array[i + 2, FolderColumn.numColumn]
                                   .ToString().Trim(), out number);
                            }
                            currentCabinetDto.F_Number = number.ToString();
                            price = 0;
                            if (array[i + 2, FolderColumn.priceColumn] != null)
                            {
                                // Value2 holds the computed result of the price formula, so the
                                // parsed number is the price as the sheet shows it.
                                double.TryParse(array[i + 2, FolderColumn.priceColumn].ToString().Trim(), out price);
                            }
                            currentCabinetDto.F_Price = price;

                            //单个报价
                            price2 = 0;
                            if (array[i + 2, FolderColumn.price2Column] != null)
                            {
                                double.TryParse(array[i + 2, FolderColumn.price2Column].ToString().Trim(), out price2);
                            }
                            // The price2 cell holds the total for all units and is divided by the
                            // count to give a per-unit value; 300 over 3 units gives 100. With a
                            // count of 0, F_Price2 keeps its default.
                            if (number != 0)
                            {
                                currentCabinetDto.F_Price2 = price2 / number;
                            }

                            #region 获取每个柜子清单

                            // Single quotes are doubled because the id is placed inside a quoted
                            // DataTable.Select filter; a null id becomes an empty string.
                            DataRow[] drlist = dtBom.Select("F_ProjectTree_ID='" + (currentCabinetDto.F_ProjectTree_ID ?? "").Replace("'", "''") + "'");
                            double tsum = 0;//每个柜子的总计，由于从数据库获取的柜子号码会有相同，所以定义tsum确保单价取的正确性
                            double costtsum = 0;//每个柜子的成本总计
                            foreach (DataRow dr in drlist)
                            {
                                BomDTO bom = new BomDTO(dr);
                                // A missing quote discount counts as 1, that is no discount, so
                                // later multiplications by F_QuoteDiscount keep the price
                                // unchanged.
                                bom.F_QuoteDiscount = dr["F_QuoteDiscount"] == null || dr["F_QuoteDiscount"] == DBNull.Value ? 1 : Convert.ToDouble(dr["F_QuoteDiscount"].ToString());
                                currentCabinetDto.BomList.Add(bom);
                                // Marked price and cost are summed without discounts; 4 items at
                                // marked price 25 add 100 to Price.
                                tsum += bom.F_Numbers * bom.F_Marked_Price;
                                costtsum += bom.F_Numbers * bom.F_Cost_Price;
                            }
                            currentCabinetDto.Price = tsum;
                            currentCabinetDto.CostPrice = costtsum;

                            #endregion

                            // _cabinetList is not cleared here, so repeated calls append to the
                            // cabinets already collected.
                            _cabinetList.Add(currentCabinetDto);
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region //获取按系列着色比例
        /// <summary>
        /// 获取按系列着色比例
        /// </summary>
        /// <param name="wb"></param>
        /// <returns></returns>
        public DataSet GetBomsNamePrice(DataTable dtBom, Dictionary<string, ProjectTreeDTO> dtCabinet)
        {

            // The result is a DataSet holding one table with one row per series, giving the summed
            // quote value and cost for that series.
            DataSet dset = new DataSet();

            DataTable table = new DataTable();
            table.Columns.Add("F_SumTotalPrice", typeof(double));
            table.Columns.Add("F_SumCostPrice", typeof(double));
            table.Columns.Add("F_Series", typeof(string));
            dset.Tables.Add(table);

            DataRow drNew;
            BomDTO dto;

            DataRow[] drSerie;
            System.String seriesName;
            int cabinetCount;
            foreach (DataRow dr in dtBom.Rows)
            {
                dto = new BomDTO(dr);
                // Only Part rows are counted; every other data type is skipped.
                if (dto.T_DataType != DataType.Part)
                    continue;
                #region 获取对应的系列名
                drSerie = null;
                seriesName = null;
                // The group key falls back from series to model to name, and then to "其他". A part
                // with no series but model "M1" is grouped under "M1".
                if (!string.IsNullOrEmpty(dto.F_Series))
                {
                    // Quotes are doubled so the key can sit inside the Select filter string; the
                    // lookup finds whether a row for this key already exists.
                    drSerie = table.Select("F_Series ='" + dto.F_Series.Replace("'", "''") + "'");
                    seriesName = dto.F_Series;
                }
                else if (!string.IsNullOrEmpty(dto.F_Model))
                {
                    drSerie = table.Select("F_Series ='" + dto.F_Model.Replace("'", "''") + "'");
                    seriesName = dto.F_Model;
                }
                else if (!string.IsNullOrEmpty(dto.F_Name))
                {
                    drSerie = table.Select("F_Series ='" + dto.F_Name.Replace("'", "''") + "'");
                    seriesName = dto.F_Name;
                }
                else
                {
                    drSerie = table.Select("F_Series ='" + "其他" + "'");
                    seriesName = "其他";
                }
                #endregion

                #region 若存在 修改该系列信息 否则添加该系列的数据信息
                // A part whose cabinet is not in dtCabinet counts once. When the cabinet's
                // F_Number does not parse, TryParse sets the count to 0 and the part adds nothing.
                cabinetCount = 1;
                if (dtCabinet.ContainsKey(dto.F_ProjectTree_ID))
                {
                    int.TryParse(dtCabinet[dto.F_ProjectTree_ID].F_Number, out cabinetCount);
                }
                if (drSerie != null && drSerie.Length > 0)
                {
                    // The quote value uses all three discounts. 2 cabinets × 5 items × marked
                    // price 10 × discount 0.9 × quote discount 1 adds 90 to the existing row; cost
                    // takes no discount.
                    drSerie[0]["F_SumTotalPrice"] = double.Parse(drSerie[0]["F_SumTotalPrice"].ToString()) + (cabinetCount * dto.F_Numbers * dto.F_Marked_Price * dto.F_Discount * dto.F_QuoteDiscount);
                    drSerie[0]["F_SumCostPrice"] = double.Parse(drSerie[0]["F_SumCostPrice"].ToString()) + (cabinetCount * dto.F_Numbers * dto.F_Cost_Price);
                }
                else
                {
                    // The first part of a new group creates its row, already holding that part's
                    // quote and cost values.
                    drNew = table.NewRow();
                    drNew["F_SumTotalPrice"] = cabinetCount * dto.F_Numbers * dto.F_Marked_Price * dto.F_Discount * dto.F_QuoteDiscount;
                    drNew["F_SumCostPrice"] = cabinetCount * dto.F_Numbers * dto.F_Cost_Price;
                    drNew["F_Series"] = seriesName;
                    table.Rows.Add(drNew);
                }
                #endregion
            }

            return dset;

        }
        #endregion

        #region//获取按柜型着色比例
        /// <summary>
        /// 获取按柜型着色比例
        /// </summary>
        /// <param name="wb"></param>
        /// <returns></returns>
        public DataSet GetStylePrice(DataTable dtBom)
        {
            DataSet dset = new DataSet();

            DataTable table = new DataTable();
            table.Columns.Add("F_SumTotalPrice", typeof(double));
            table.Columns.Add("F_SumCostPrice", typeof(double));
            table.Columns.Add("Style", typeof(int));
            dset.Tables.Add(table);


            return dset;

        }
        #endregion

        #region//DataType分类统计
        /// <summary>
        /// 按DataType分类统计
        /// </summary>
        /// <param name="wb"></param>
        /// <returns></returns>
        public DataSet GetDatatypePrice(DataTable dtBom, Dictionary<string, ProjectTreeDTO> dtCabinet)
        {
            // Reset to 1 for each BOM row below, so one cabinet's count never carries over to the
            // next row.
            int cabinetCount = 1;
            DataSet dset = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("F_SumTotalPrice", typeof(double));
            table.Columns.Add("F_SumCostPrice", typeof(double));
            table.Columns.Add("T_DataType", typeof(int));
            dset.Tables.Add(table);


            // Rows are filtered by the numeric value of the data type. The table gets a Part row
            // only when at least one such row exists, so it may hold zero, one or two rows.
            DataRow[] drs = dtBom.Select("T_DataType =" + (int)DataType.Part);
            if (drs.Length > 0)
            {
                DataRow drNew = table.NewRow();
                double Price = 0;
                double cPrice = 0;
                BomDTO dto;
                foreach (DataRow dr in drs)
                {
                    dto = new BomDTO(dr);
                    cabinetCount = 1;

                    if (dtCabinet.ContainsKey(dto.F_ProjectTree_ID))
                    {
                        // The same count rule applies as in GetBomsNamePrice: an unknown cabinet
                        // counts once, and an unparsable count becomes 0.
                        int.TryParse(dtCabinet[dto.F_ProjectTree_ID].F_Number, out cabinetCount);
                    }

                    // Quote value is marked price × discount × quote discount × quantity × cabinet
                    // count; cost is quantity × cost price × cabinet count.
                    Price += dto.F_Marked_Price * dto.F_Discount * dto.F_QuoteDiscount * dto.F_Numbers * cabinetCount;
                    cPrice += dto.F_Numbers * dto.F_Cost_Price * cabinetCount;


                }
                drNew["F_SumTotalPrice"] = Price;
                drNew["F_SumCostPrice"] = System.Convert.ToDouble(cPrice);
                drNew["T_DataType"] = 1;
                table.Rows.Add(drNew);
            }



            // The accessories total follows the same steps as the Part block above, over
            // Accessories rows only.
            drs = dtBom.Select("T_DataType =" + (int)DataType.Accessories);
            if (drs.Length > 0)
            {
                DataRow drNew = table.NewRow();
                double Price = 0;
                double cPrice = 0;
                BomDTO dto;
                foreach (DataRow dr in drs)
                {
                    dto = new BomDTO(dr);
                    cabinetCount = 1;

                    if (dtCabinet.ContainsKey(dto.F_ProjectTree_ID))
                    {
                        int.TryParse(dtCabinet[dto.F_ProjectTree_ID].F_Number, out cabinetCount);
                    }

                    Price += dto.F_Marked_Price * dto.F_Discount * dto.F_QuoteDiscount * dto.F_Numbers * cabinetCount;
                    cPrice += dto.F_Numbers * dto.F_Cost_Price * cabinetCount;


                }
                drNew["F_SumTotalPrice"] = Price;
                drNew["F_SumCostPrice"] = System.Convert.ToDouble(cPrice);
                drNew["T_DataType"] = (int)DataType.Accessories;
                table.Rows.Add(drNew);
            }



            return dset;


        }
        #endregion




        #region  计算报价和成本
        /// <summary>
        /// 获取测试工作簿报价和成本
        /// </summary>
        /// <param name="wb"></param>
        /// <returns>返回值数组 double[0]:报价 double[1]:成本</returns>
        public double[] GetTotalAndCostPrice(string type, DataTable dtBom, DataSet AdditionDATA, Excel.Workbook curWorkbook)
        {
            // result[0] is the quote total and result[1] the cost total. A type that matches no
            // case returns both as 0.
            double[] result = new double[2];

            switch (type)
            {
                #region 报价
                case "报价":
                    // Reads the cabinets collected by GetFolderAndCabinetDB, so that method must
                    // have filled _cabinetList first. F_Price and the per-unit F_Price2 are each
                    // multiplied by the cabinet count; price 500 with count "2" adds 1000 to the
                    // quote.
                    foreach (CabinetDTO cabinet in _cabinetList)
                    {
                        result[0] += cabinet.F_Price * System.Convert.ToDouble(cabinet.F_Number);
                        result[1] += cabinet.F_Price2 * System.Convert.ToDouble(cabinet.F_Number);
                    }
                    if (AdditionDATA != null)
                    {
                        double totalPrice;
                        double costPrice;
                        // Extra project-tree rows are added as they stand; the row named "合计" is
                        // skipped so its total is not counted twice. Values that do not parse
                        // count as 0.
                        foreach (DataRow dr in AdditionDATA.Tables["T_ProjectTree"].Rows)
                        {
                            if (dr["F_Name"].ToString() == "合计") continue;
                            else
                            {
                                totalPrice = 0;
                                double.TryParse(dr["F_TotalPrice"].ToString(), out totalPrice);
                                costPrice = 0;
                                double.TryParse(dr["F_Price2"].ToString(), out costPrice);
                                result[0] += totalPrice;
                                result[1] += costPrice;
                            }
                        }
                    }
                    break;
                #endregion
                #region 材料
                case "材料":
                    double cailiaoPrice = 0;
                    double cailiaoCostPrice = 0;
                    foreach (CabinetDTO cabinet in _cabinetList)
                    {
                        // Totals are reset for each cabinet because each cabinet's material sum is
                        // multiplied by that cabinet's own count before it is added.
                        cailiaoPrice = 0;
                        cailiaoCostPrice = 0;
                        foreach (BomDTO dto in cabinet.BomList)
                        {
                            // Only Part and Accessories rows count as material. Their quote value
                            // carries both discounts; cost is cost price times quantity.
                            if (dto.T_DataType == DataType.Part || dto.T_DataType == DataType.Accessories)
                            {
                                cailiaoPrice += dto.F_Marked_Price * dto.F_Discount * dto.F_QuoteDiscount * dto.F_Numbers;
                                cailiaoCostPrice += dto.F_Cost_Price*dto.F_Numbers;
                            }
                        }
                        result[0] += cailiaoPrice * System.Convert.ToDouble(cabinet.F_Number);
                        result[1] += cailiaoCostPrice * System.Convert.ToDouble(cabinet.F_Number);
                    }
                    break;
                #endregion
                #region 其他
                case "其他":
                    // Every data type other than Part and Accessories is read straight from dtBom.
                    // These rows are summed with no discounts and no cabinet count.
                    DataRow[] otherRows = dtBom.Select("T_DataType<>" + (int)DataType.Part + " and T_DataType<>" + (int)DataType.Accessories);
                    foreach (DataRow dr in otherRows)
                    {
                        BomDTO dto = new BomDTO(dr);
                        result[0] += dto.F_Numbers * dto.F_Marked_Price;
                        result[1] += dto.F_Numbers * dto.F_Cost_Price;
                    }
                    break;
                #endregion

            }
            return result;

        }
        #endregion

        #region 新建行
        private void NewRow(Excel.Worksheet sheet, int rowIndex, Price price, double? quoteTPrice)
        {
            // Column 2 gets the name; columns 4 to 6 get the quote value, the cost and the
            // difference between them.
            sheet.Cells[rowIndex, 2].Value = price.Name;
            //如果价格为0，设置加价为0；若报价等于0，设置加价为0
            if (quoteTPrice.HasValue)
            {
                // When a reference quote is given, column 3 shows this row's share of it as a
                // percent string; 250 of 1000 gives 25.00% in the current culture. A zero quote
                // writes "0" to avoid dividing by zero, and a null quote leaves column 3
                // untouched.
                if (!quoteTPrice.HasValue || quoteTPrice.Value == 0)
                    sheet.Cells[rowIndex, 3].Value = "0";
                else
                    sheet.Cells[rowIndex, 3].Value = (price.TotalPrice / quoteTPrice.Value).ToString("P2", CultureInfo.CurrentCulture);
            }
            // Values are written as strings from ToString() in the current culture, so Excel
            // receives text.
            sheet.Cells[rowIndex, 4].Value = price.TotalPrice.ToString();
            sheet.Cells[rowIndex, 5].Value = price.CostPrice.ToString();
            sheet.Cells[rowIndex, 6].Value = (price.TotalPrice - price.CostPrice).ToString();
        }
        #endregion

        #region.NET4.0
        /// <summary> 
        /// 填充字典
        /// </summary>
        /// <param name="dto">材料详细信息</param>
        private void FillDictionaryAndList(BomDTO dto)
        {

            // Each BOM item is merged into a different shared collection depending on its data
            // type. Items are matched by name and model, and a repeat adds its TotalNumbers to the
            // entry already held.
            switch (dto.T_DataType)
            {
                #region 商务
                case DataType.商务:
                case DataType.服务:
                    // Business and service items share _busList, so a business row and a service
                    // row with the same name and model merge into one entry.
                    BomDTO busDto = _busList.Find(bomDto =>
                        bomDto.F_Name == dto.F_Name && bomDto.F_Model == dto.F_Model
                        );
                    if (busDto == null)
                        _busList.Add(dto);
                    else
                    {
                        busDto.TotalNumbers += dto.TotalNumbers;
                    }
                    break;
                #endregion
                #region 材料
                case DataType.Part:
                    // Parts are grouped by manufacturer with surrounding spaces trimmed, so "ABB "
                    // and "ABB" fall in the same list.
                    if (_manufacturerDict.ContainsKey(dto.F_Manufacturer.Trim()))
                    {
                        List<BomDTO> manulist = _manufacturerDict[dto.F_Manufacturer.Trim()];
                        List<BomDTO> manudto = manulist.FindAll(bomDto =>
                            bomDto.F_Name == dto.F_Name && bomDto.F_Model == dto.F_Model
                            );

                        if (manudto.Count > 0)
                        {
                            // The loop breaks after one pass, so only the first matching entry
                            // gets the added quantities and sub-items.
                            foreach (BomDTO item in manudto)
                            {
                                item.TotalNumbers += dto.TotalNumbers;
                                item.F_Numbers += dto.F_Numbers;
                                // Merges the incoming part's sub-items into the kept entry.
                                UpdateAppDict(item, dto);
                                break;
                            }
                        }
                        else
                        {
                            _manufacturerDict[dto.F_Manufacturer.Trim()].Add(dto);
                        }
                    }
                    else
                    {
                        List<BomDTO> manulist = new List<BomDTO>();
                        manulist.Add(dto);
                        _manufacturerDict.Add(dto.F_Manufacturer.Trim(), manulist);
                    }
                    // The supplier grouping only records that a part exists under a supplier. A
                    // repeat part adds nothing there, and quantities are not summed.
                    if (_supplierDict.ContainsKey(dto.T_Supplier.Trim()))
                    {
                        List<BomDTO> suplist = _supplierDict[dto.T_Supplier.Trim()];
                        List<BomDTO> supdto = suplist.FindAll(bomDto =>
                            bomDto.F_Name == dto.F_Name && bomDto.F_Model == dto.F_Model
                            );
                        if (supdto.Count == 0)
                            _supplierDict[dto.T_Supplier.Trim()].Add(dto);
                    }
                    else
                    {
                        List<BomDTO> suplist = new List<BomDTO>();
                        suplist.Add(dto);
                        _supplierDict.Add(dto.T_Supplier.Trim(), suplist);
                    }
                    break;
                #endregion
                #region 柜体
                case DataType.Cabinet:
                    // Cabinet items are grouped by the style name of their parent cabinet; an item
                    // with no parent is filed under the 公共件 style.
                    string styleName = ProjectTreeDTO.GetCabinetStyleName(dto.ParentProjectTree == null ? CabinetStyle.公共件 : dto.ParentProjectTree.F_Style);

                    if (_cabinetDict.ContainsKey(styleName))
                    {
                        List<BomDTO> cabiList = _cabinetDict[styleName];
                        BomDTO cabiDto = cabiList.Find(bomDto =>
                            bomDto.F_Name == dto.F_Name && bomDto.F_Model == dto.F_Model
                            );
                        if (cabiDto == null)
                            _cabinetDict[styleName].Add(dto);
                        else
                        {
                            cabiDto.TotalNumbers += dto.TotalNumbers;

                        }
                    }
                    else
                    {
                        List<BomDTO> cabiList = new List<BomDTO>();
                        cabiList.Add(dto);
                        _cabinetDict.Add(styleName, cabiList);
                    }

                    break;
                #endregion
                #region 辅料
                case DataType.Accessories:
                    // Accessories also match on manufacturer, which is compared untrimmed, so the
                    // same name and model from two makers stay separate entries.
                    BomDTO accDto = _accessoriesProduct.Find(productDto =>
                        productDto.F_Name == dto.F_Name && productDto.F_Model == dto.F_Model
                        && productDto.F_Manufacturer == dto.F_Manufacturer
                     );
                    if (accDto == null)
                        _accessoriesProduct.Add(dto);
                    else
                    {
                        accDto.TotalNumbers += dto.TotalNumbers;
                    }
                    break;
                #endregion
            }

        }
        /// <summary>
        /// 更新字典
        /// </summary>
        /// <param name="dto1"></param>
        /// <param name="dto2"></param>
        private void UpdateAppDict(BomDTO dto1, BomDTO dto2)
        {
            // For each sub-item of the incoming part, a match in dto1.SubBomList by name and model
            // gets its TotalNumbers increased; a sub-item with no match is added to
            // dto1.SubBomList2.
            foreach (BomDTO bom2 in dto2.SubBomList)
            {
                BomDTO bom1 = dto1.SubBomList.Find(
                    bomDto =>
                    bomDto.F_Name == bom2.F_Name && bomDto.F_Model == bom2.F_Model
                    );
                if (bom1 != null)
                {
                    bom1.TotalNumbers += bom2.TotalNumbers;
                }
                else
                {
                    dto1.SubBomList2.Add(bom2);
                }

            }
        }
        #endregion

        #region 柜子记录
        /// <summary>
        /// 初始化柜子信息.
        /// </summary>
        /// <returns></returns>
        private void InitCabinetRecord()
        {
            // The previous records are cleared before the DataSet is replaced with three empty
            // tables.
            ClsCabinetRecord();

            _dsCabinetRecord = new DataSet();

            // CabinetTotal records one row number per folder and cabinet; columns added without a
            // type hold strings.
            DataTable dt = new DataTable();
            dt.TableName = "CabinetTotal";
            dt.Columns.Add("FolderName");
            dt.Columns.Add("CabinetId");
            dt.Columns.Add("CabinetTotalRow", typeof(int));
            _dsCabinetRecord.Tables.Add(dt);

            // CabinetDelRow records a start and end row range for each folder and cabinet.
            DataTable dt2 = new DataTable();
            dt2.TableName = "CabinetDelRow";
            dt2.Columns.Add("FolderName");
            dt2.Columns.Add("CabinetId");
            dt2.Columns.Add("DelRowStart", typeof(int));
            dt2.Columns.Add("DelRowEnd", typeof(int));
            _dsCabinetRecord.Tables.Add(dt2);

            // CabinetFormatRow records a row range plus an integer format type for each folder and
            // cabinet.
            DataTable dt3 = new DataTable();
            dt3.TableName = "CabinetFormatRow";
            dt3.Columns.Add("FolderName");
            dt3.Columns.Add("CabinetId");
            dt3.Columns.Add("FormatRowStart", typeof(int));
            dt3.Columns.Add("FormatRowEnd", typeof(int));
            dt3.Columns.Add("FormatType", typeof(int));
            _dsCabinetRecord.Tables.Add(dt3);
        }
        #endregion

        #region 判断公式是否正确
        /// <summary>
        /// 判断公式是否正确
        /// </summary>
        /// <returns></returns>
        private bool IsRightFormula(object formula)
        {
            // An empty cell counts as correct. A formula is rejected when it refers to a cell in
            // column P or Q, so "=P3+1" gives false and "=A1*B1" gives true.
            if (formula == null)
            {
                return true;
            }
            string formulaStr = formula.ToString();
            if (IsFormulaContainCol(formulaStr, "P"))
            {
                return false;
            }
            if (IsFormulaContainCol(formulaStr, "Q"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断公式中是否包含指定的列(目前只提供在单元格引用模式下的判断)
        /// </summary>
        /// <param name="formulaStr"></param>
        /// <param name="colStr"></param>
        /// <returns></returns>
        private bool IsFormulaContainCol(string formulaStr, string colStr)
        {
            // Only formulas are checked; a plain value such as "P5" returns false.
            if (!formulaStr.StartsWith("="))
            {
                return false;
            }
            // Both strings are upper-cased, so "=q7" matches column "Q".
            formulaStr = formulaStr.ToUpper();
            colStr = colStr.ToUpper();
            if (formulaStr.IndexOf(colStr) < 0)
            {
                return false;
            }
            // Only the first occurrence of the letter is checked, and only the character right
            // after it. For "=Q12*2" the letter is at index 1 and is followed by "1", a digit, so
            // the formula counts as a reference to column Q.
            string valstr = formulaStr.Substring(formulaStr.IndexOf(colStr) + 1, 1);
            int valInt = 0;
            if (int.TryParse(valstr, out valInt))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 获取表格数据
        /// <summary>
        /// 获取表格数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public object GetCellValue(object obj)
        {
            // Null and empty input become an empty string. Text that does not parse as a number,
            // and the value 0, also return "", so "3.5" returns 3.5 but "0" and "abc" both return
            // "".
            obj = obj ?? "";
            if (obj.ToString() == "")
            {
                return "";
            }
            double valinttest = 0;
            double.TryParse(obj.ToString(), out valinttest);
            if (valinttest == 0)
            {
                return "";
            }
            return valinttest;
        }
        #endregion

    }
}
