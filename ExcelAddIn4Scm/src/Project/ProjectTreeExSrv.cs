/*
 * Moves folder and cabinet data between Excel sheets, their named data ranges, DTOs and DataSet
 * rows. Folder sheets are found by the SCM id that CommonClass.GetSCMID reads from each worksheet,
 * and SCMData maps that id to a Folder whose DataName range holds one row per cabinet, in
 * Folder.Cabinets order, starting at array row 2. GetFolderCabinetPrice and GetCabinetDTO read
 * that range through 1-based Value2 indexes, while Update2WorksheetTopTable writes a DTO into row
 * 1 of a given range. UpdateTreeNodePrice feeds GetFolderCabinetPrice's results into
 * T_ProjectTree, and GetByRowIndex and GetFee work on a cabinet's row span.
 */
using System;
using System.Collections.Generic;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;
using System.Windows.Forms;
using System.Linq;
using Utils;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// Excel中箱柜辅助服务类
    /// </summary>
    public partial class ProjectTreeExSrv
    {
        /// <summary>
        /// 根据箱柜行索引，箱柜名称索引，更新到FormulaArray
        /// <param name="folderRow">暂存区行索引</param>
        /// <param name="cabinetNameRow">箱柜名称行索引</param>
        /// <param name="cabinetNumRow">箱柜数量行索引</param>
        /// <param name="formula">更新的数组</param>
        /// <param name="value2">暂存区数占数组</param>
        /// </summary>
        public static void Update2Worksheet(int folderRow, int cabinetNameRow, int cabinetNumRow, object[,] formula, object[,] value2)
        {
            // Fixed target positions: name, model and second name go to columns 2, 4 and 7 of the
            // name row, size to column 11, and unit and quantity to columns 5 and 6 of the
            // quantity row. A null source cell becomes an empty string, so the target is cleared
            // rather than given a null.
            formula[cabinetNameRow, 2] = value2[folderRow, FolderColumn.nameColumn] == null ? "" : value2[folderRow, FolderColumn.nameColumn];
            formula[cabinetNameRow, 4] = value2[folderRow, FolderColumn.modelColumn] == null ? "" : value2[folderRow, FolderColumn.modelColumn];
            formula[cabinetNameRow, 7] = value2[folderRow, FolderColumn.name2Column] == null ? "" : value2[folderRow, FolderColumn.name2Column];
            // Any exception while reading or writing the size is swallowed, for example an index
            // outside a value2 array narrower than the size column, and that target cell then
            // keeps whatever it held before.
            try
            {
                formula[cabinetNameRow, 11] = value2[folderRow, FolderColumn.sizeColumn] == null ? "" : value2[folderRow, FolderColumn.sizeColumn];
            }
            catch { }

            formula[cabinetNumRow, 5] = value2[folderRow, FolderColumn.unitColumn] == null ? "" : value2[folderRow, FolderColumn.unitColumn];
            formula[cabinetNumRow, 6] = value2[folderRow, FolderColumn.numColumn] == null ? "" : value2[folderRow, FolderColumn.numColumn];
        }

        /// <summary>
        /// Reads the range's whole Formula array, overwrites row 1 with the DTO's fields and writes
        /// the array back in one assignment at the end, so cells of row 1 not set here keep their
        /// existing formulas.
        /// </summary>
        public static void Update2WorksheetTopTable(ProjectTreeDTO cabinetDTO, Range range,bool includeBom)
        {
            object[,] Formula = range.Formula;
            Formula[1, FolderColumn.nameColumn] = cabinetDTO.F_Name;
            Formula[1, FolderColumn.name2Column] = cabinetDTO.F_Name2;
            Formula[1, FolderColumn.modelColumn] = cabinetDTO.F_Model;
            Formula[1, FolderColumn.numColumn] = cabinetDTO.F_Number.ToString();
            Formula[1, FolderColumn.sizeColumn] = cabinetDTO.F_Size;
            Formula[1, FolderColumn.unitColumn] = cabinetDTO.F_Unit;
            Formula[1, FolderColumn.remarkColumn] = cabinetDTO.F_Remark;
           
            // Prices are written only when includeBom is false; with includeBom true both price
            // cells keep their existing content.
            if (!includeBom)
            {
                Formula[1, FolderColumn.priceColumn] = cabinetDTO.F_Price.ToString();
                Formula[1, FolderColumn.price2Column] = (cabinetDTO.F_Price2 * Convert.ToDouble(cabinetDTO.F_Number)).ToString();
                // Cells is relative to the range, hence subtracting range.Column and adding 1.
                // Clearing the fill pattern may fail without stopping the price write.
                try
                {
                    ((Range)range.Cells[1, FolderColumn.priceColumn - range.Column + 1]).Interior.Pattern = XlPattern.xlPatternNone;
                }
                catch { }
                try
                {
                    ((Range)range.Cells[1, FolderColumn.price2Column - range.Column + 1]).Interior.Pattern = XlPattern.xlPatternNone;
                }
                catch { }
            }

            // Only this assignment changes the sheet; the edits above change only the local copy
            // of the array.
            range.Formula = Formula;
        }

        /// <summary>
        /// Builds one dictionary keyed by both cabinet ids and folder ids: a cabinet maps to [unit
        /// price, unit second price] and a folder to [sum of price times quantity, sum of the
        /// second price column]. Example: a cabinet row with price 100, quantity 3 and second price
        /// 240 gives the cabinet [100, 80] and adds 300 and 240 to its folder. On a repeated id the
        /// first entry is kept.
        /// </summary>
        public static Dictionary<string, double[]> GetFolderCabinetPrice(Workbook wb)
        {
            Dictionary<string, double[]> dict = new Dictionary<string, double[]>();
            SCMData scmData = SCMData.GetSCMDATA(wb);
            foreach (Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                string id = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(id))
                {
                    Folder folder = scmData.Folders[id];
                    double[] folderPrices = new double[2];
                    folderPrices[0] = 0;
                    folderPrices[1] = 0;
                    // Value2 is 1-based and cabinet i sits on array row i + 2, so the range must
                    // have at least Cabinets.Count + 1 rows.
                    object[,] values = folder.DataName.RefersToRange.Value2;
                    for (int i = 0; i < folder.Cabinets.Count; i++)
                    {
                        double price1 = 0, price2 = 0;
                        int num = 0;
                        // Blank or non-numeric cells count as 0, since TryParse leaves 0 in its
                        // out value when it fails.
                        if (values[i + 2, FolderColumn.priceColumn] != null)
                        {
                            double.TryParse(values[i + 2, FolderColumn.priceColumn].ToString(), out price1);
                        }
                        if (values[i + 2, FolderColumn.price2Column] != null)
                        {
                            double.TryParse(values[i + 2, FolderColumn.price2Column].ToString(), out price2);
                        }
                        if (values[i + 2, FolderColumn.numColumn] != null)
                        {
                            int.TryParse(values[i + 2, FolderColumn.numColumn].ToString(), out num);
                        }
                        folderPrices[0] += price1 * num;
                        folderPrices[1] += price2;
                        double[] cabinetPrice = new double[2];
                        cabinetPrice[0] = price1;
                        // The column holds a line total, so it is divided back by the quantity; a
                        // zero quantity gives 0 instead of a division.
                        cabinetPrice[1] = num != 0 ? price2 / num : 0;
                        if (!dict.ContainsKey(folder.Cabinets[i].F_ProjectTree_ID))
                        {
                            dict.Add(folder.Cabinets[i].F_ProjectTree_ID, cabinetPrice);
                        }
                    }
                    if (!dict.ContainsKey(id))
                    {
                        dict.Add(id, folderPrices);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Produces one folder DTO per sheet that carries an SCM id, with the sheet name as F_Name,
        /// folder prices read from the row just below Reserve_End, and one child DTO per cabinet
        /// built by GetCabinetDTO in Cabinets order.
        /// </summary>
        public static List<ProjectTreeDTO> GetFolderAndCabinetDTO(Workbook wb)
        {
            List<ProjectTreeDTO> folderList = new List<ProjectTreeDTO>();
            SCMData scmData = SCMData.GetSCMDATA(wb);
            foreach(Worksheet sheet in wb.Worksheets)
            {
                string id = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(id))
                {
                    Folder folder = scmData.Folders[id];
                    ProjectTreeDTO folderDTO = new ProjectTreeDTO();
                    folderDTO.F_ProjectTree_ID = id;
                    folderDTO.F_Name = sheet.Name;
                    folderDTO.F_Style = CabinetStyle.folder;
                    double price, price2;
                    // The folder's price comes from column 8 and its second price from
                    // price2Column of the row after Reserve_End; empty or unparsable cells give 0.
                    object obj = sheet.Cells[(int)folder.Reserve_End + 1, 8].Value2;
                    price = 0;
                    if (obj != null)
                    {
                        double.TryParse(obj.ToString().Trim(), out price);
                    }
                    folderDTO.F_Price = price;
                    obj = sheet.Cells[(int)folder.Reserve_End + 1, FolderColumn.price2Column].Value2;
                    price2 = 0;
                    if (obj != null)
                    {
                        double.TryParse(obj.ToString().Trim(), out price2);
                    }
                    folderDTO.F_Price2 = price2;
                    // Both arrays are read once for the whole range and passed to GetCabinetDTO,
                    // which needs Value2 for the values and Formula to tell whether the price cell
                    // holds a formula.
                    object[,] values = folder.DataName.RefersToRange.Value2;
                    object[,] formulas = folder.DataName.RefersToRange.Formula;
                    for (int i = 0; i < folder.Cabinets.Count; i++)
                    {
                        folderDTO.subTreeNodeList.Add(GetCabinetDTO(i, folder, values, formulas));
                    }
                    folderList.Add(folderDTO);
                }
            }
            return folderList;
        }
        /// <summary>
        /// </summary>
        /// <param name="cabIndex">箱柜在Folder中的index</param>
        public static ProjectTreeDTO GetCabinetDTO(int cabIndex, Folder folder, object[,] Value2, object[,] Formula)
        {
            // Returns null for an index past the last cabinet.
            if (cabIndex >= folder.Cabinets.Count)
            {
                return null;
            }
            ProjectTreeDTO cabinetDTO = new ProjectTreeDTO();
            // The id comes from CabinetsIDList at the same index, so that list must line up with
            // the cabinet rows; the parent is the folder's own id.
            cabinetDTO.F_ProjectTree_ID = folder.CabinetsIDList[cabIndex];
            cabinetDTO.F_ParentID = folder.F_ProjectTree_ID;
            cabinetDTO.F_Name = Value2[cabIndex + 2, FolderColumn.nameColumn] != null? Value2[cabIndex + 2, FolderColumn.nameColumn].ToString().Trim():"";
            cabinetDTO.F_Model = Value2[cabIndex + 2, FolderColumn.modelColumn] != null ? Value2[cabIndex + 2, FolderColumn.modelColumn].ToString().Trim() : "";
            cabinetDTO.F_Name2 = Value2[cabIndex + 2, FolderColumn.name2Column] != null ? Value2[cabIndex + 2, FolderColumn.name2Column].ToString().Trim() : "";
            cabinetDTO.F_Unit = Value2[cabIndex + 2, FolderColumn.unitColumn] != null ? Value2[cabIndex + 2, FolderColumn.unitColumn].ToString().Trim() : "";
            cabinetDTO.F_Remark = Value2[cabIndex + 2, FolderColumn.remarkColumn] != null ? Value2[cabIndex + 2, FolderColumn.remarkColumn].ToString().Trim() : "";
            // The size is read only when the array is wide enough to include the size column;
            // otherwise F_Size keeps the DTO's default.
            if (FolderColumn.sizeColumn <= Value2.GetUpperBound(1))
            {
                cabinetDTO.F_Size = Value2[cabIndex + 2, FolderColumn.sizeColumn] != null ? Value2[cabIndex + 2, FolderColumn.sizeColumn].ToString().Trim() : "";
            }
            cabinetDTO.F_Style = CabinetStyle.undefine;
            // F_OrderID is 1-based: the cabinet at index 0 gets 1.
            cabinetDTO.F_OrderID = cabIndex + 1;
            double num = 0;
            if (Value2[cabIndex + 2, FolderColumn.numColumn] != null)
            {
                double.TryParse(Value2[cabIndex + 2, FolderColumn.numColumn].ToString().Trim(), out num);
            }
            // The quantity is parsed as a double and stored back as text; an empty or invalid cell
            // gives "0".
            cabinetDTO.F_Number = num.ToString();

            double price = 0;
            if (Value2[cabIndex + 2, FolderColumn.priceColumn] != null)
            {
                double.TryParse(Value2[cabIndex + 2, FolderColumn.priceColumn].ToString().Trim(), out price);
            }
            cabinetDTO.F_Price = price;
            double price2 = 0;
            if (Value2[cabIndex + 2, FolderColumn.price2Column] != null)
            {
                double.TryParse(Value2[cabIndex + 2, FolderColumn.price2Column].ToString().Trim(), out price2);
            }
            // The sheet's second price is a line total and is turned into a per-unit value, e.g.
            // 240 / 3 = 80. With quantity 0, F_Price2 is not set here.
            if (num != 0)
            {
                cabinetDTO.F_Price2 = price2 / num;
            }

            object obj = Formula[cabIndex + 2, FolderColumn.priceColumn];
            // F_isShow becomes 0 when the price cell is empty or holds a plain value instead of a
            // formula starting with "="; otherwise it keeps the DTO's default.
            if (obj == null || (obj != null && !obj.ToString().Trim().StartsWith("=")))
            {
                cabinetDTO.F_isShow = 0;
            }
            return cabinetDTO;
        }

        /// <summary>
        /// 分类（F_ParentID）中该行所在箱柜的版面行号；不在任何箱柜表内时为null。
        /// 版面行号取自活动工作簿的区域名称（当前版本不再记在工程数据ds中）
        /// </summary>
        public static ProjectTreeExDTO GetByRowIndex(int rowIndex, System.Data.DataSet ds, string F_ParentID)
        {
            // Uses the SCM data of the active workbook; null is returned when there is none or the
            // folder id is not among its folders.
            SCMData scmData = SCMData.GetSCMDATA();
            if (scmData == null || !scmData.Folders.ContainsKey(F_ParentID))
            {
                return null;
            }
            foreach (Cabinet c in scmData.Folders[F_ParentID].Cabinets)
            {
                // Both bounds are inclusive, and the first cabinet whose table span contains the
                // row is returned.
                if (rowIndex >= c.Table_Start && rowIndex <= c.Table_End)
                {
                    return new ProjectTreeExDTO(c.F_ProjectTree_ID, c.Table_Start, c.Data_Start, c.Data_End, c.Table_End, c.Reserve_Start, c.Reserve_End, "");
                }
            }
            return null;
        }

        /// <summary>
        /// 把分类表中分类及其箱柜的价格（单价、成本单价）写回工程数据的T_ProjectTree
        /// </summary>
        public static void UpdateTreeNodePrice(RibbonScm ribbonScm, Worksheet sheet)
        {
            string id = ribbonScm.GetSCMID(sheet);
            System.Data.DataSet ds = ribbonScm.GetSCMDATA((Workbook)sheet.Parent);
            // Does nothing when the sheet has no SCM id, the workbook has no data set or the data
            // set lacks T_ProjectTree.
            if (string.IsNullOrEmpty(id) || ds == null || !ds.Tables.Contains("T_ProjectTree"))
            {
                return;
            }
            Dictionary<string, double[]> prices = GetFolderCabinetPrice((Workbook)sheet.Parent);
            // The filter picks the folder's own row and the rows whose parent is the folder; each
            // takes its two prices from the dictionary, and rows without an entry are left
            // unchanged.
            foreach (System.Data.DataRow dr in ds.Tables["T_ProjectTree"].Select("F_ProjectTree_ID='" + id + "' or F_ParentID='" + id + "'"))
            {
                double[] price;
                if (prices.TryGetValue(dr["F_ProjectTree_ID"].ToString(), out price))
                {
                    dr["F_Price"] = price[0];
                    dr["F_Price2"] = price[1];
                }
            }
        }

        /// <summary>
        /// 箱柜的成套费：各元件行费用单价列之和
        /// </summary>
        public static double GetFee(Worksheet sheet, ProjectTreeExDTO cabinetEx)
        {
            double fee = 0;
            // Rows from F_Data_Start to F_Data_End inclusive; if the start is past the end the
            // loop does not run and the fee is 0. Empty or non-numeric cells add nothing.
            for (int row = cabinetEx.F_Data_Start; row <= cabinetEx.F_Data_End; row++)
            {
                object value = ((Range)sheet.Cells[row, CabinetColumn.feePriceColumn]).Value2;
                double d;
                if (value != null && double.TryParse(value.ToString(), out d))
                {
                    fee += d;
                }
            }
            return fee;
        }
    }
}
