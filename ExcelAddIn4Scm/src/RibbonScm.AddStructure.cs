/*
 * Adds a cabinet folder to the project workbook: a row on the project summary sheet with profit,
 * margin, name and hyperlink formulas and, unless isCopyPaste is set, a copy of the second
 * template sheet as the folder's own worksheet. That copy is named, formatted and scanned for its
 * header, subtotal and total rows, which are recorded with the folder in the workbook's SCMData.
 * The summary row's total and cost formulas come from the template and are redirected to the new
 * sheet.
 */
using System;
using System.Windows.Forms;

using ExcelAddIn4Scm.Common;

using Microsoft.Office.Interop.Excel;
using System.IO;
using Velnera.Common.DTO;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using System.Reflection;
using System.Security.Cryptography;
using ExcelAddIn4Scm.Project;
namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        // 屏柜标题
        public Worksheet AddStructure(ProjectTreeDTO folderDTO, Workbook thisWorkbook, Workbook template, bool isCopyPaste, out Range pasteStructureRow)
        {
            Worksheet projectSheet = CommonClass.GetProjectSheet(thisWorkbook);
            CommonClass.GetSCMPROJECTID(projectSheet);
            int defaultTemplateSheetNumber = 0;

            pasteStructureRow = null;

            bool hasStructure = false;

            SCMData scmData = SCMData.GetSCMDATA(thisWorkbook);

            string filterSpecial = null;

            if (!isCopyPaste)
            {
                filterSpecial = PrivUtilTools.FilterSpecial(folderDTO.F_Name);

                // Renaming the first sheet to the filtered name and straight back tests whether
                // Excel accepts that name before anything is added; on failure the old name is
                // restored and null returned.
                Worksheet sheet = (Worksheet)thisWorkbook.Worksheets[1];
                string oldSheetName=sheet.Name;
                try
                {

                    sheet.Name = filterSpecial;
                    sheet.Name = oldSheetName;
                }
                catch (Exception ex)
                {
                    PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                    log.Error(ex);
                    m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());

                    sheet.Name = oldSheetName;
                    return null;
                }
            }

            // AddDataRow fills pasteStructureRow with this folder's summary row, using the SCMData
            // data bounds, the folder's order ID and the folder count.
            AddDataRow(projectSheet, ref pasteStructureRow, ref defaultTemplateSheetNumber, scmData.Data_Start, scmData.Data_End, folderDTO.F_OrderID, scmData.Folders.Count, ref hasStructure);

            ((Range)pasteStructureRow.Cells[1, ProjectColumn.grossProfitColumn]).Formula = "=C" + pasteStructureRow.Row + "-D" + pasteStructureRow.Row;
            ((Range)pasteStructureRow.Cells[1, ProjectColumn.grossMarginColumn]).Formula = "=IF(C" + pasteStructureRow.Row + "=0,0,E" + pasteStructureRow.Row + "/C" + pasteStructureRow.Row + ")";

            // Stays null in copy-paste mode, so that path returns null after filling only the
            // summary row.
            Worksheet worksheet = null;

            if (!isCopyPaste)
            {

                

                Worksheet preWorksheet = template.Worksheets[2] as Worksheet;
                // The copy goes after the sheet at F_OrderID, clamped to the sheet count. With 5
                // sheets and order ID 3 it lands at index 4, which the next line reads; with order
                // ID 10 it lands after sheet 5, and min(6, 11) picks it.
                preWorksheet.Copy(Type.Missing, thisWorkbook.Worksheets[Math.Min(thisWorkbook.Worksheets.Count, folderDTO.F_OrderID)] as Worksheet);

                worksheet = thisWorkbook.Worksheets[Math.Min(thisWorkbook.Worksheets.Count, folderDTO.F_OrderID + 1)] as Worksheet;

                folderDTO.F_Name = filterSpecial;
                worksheet.Name = filterSpecial;

                ((Range)worksheet.Cells[1, 1]).EntireColumn.RowHeight = 18;
            }

            // UsedRange.Cells counts from the used range's top row, so a used range starting at
            // row 3 needs index 8 to reach summary row 10.
            Range structureRange = projectSheet.UsedRange.Cells[pasteStructureRow.Row - (projectSheet.UsedRange.Row - 1), 1] as Range;

            projectSheet.Hyperlinks.Add(structureRange, "", CommonClass.GetRangeName(folderDTO.F_ProjectTree_ID, CommonClass.RangeNameType.folderTable), Type.Missing, Type.Missing);

            int startRow = 0;
            int lastRow = 0;

            int minIndex = 0;
            int maxIndex = 0;
            int avgPriceIndex = 0;

            if (!isCopyPaste)
            {
                // 当前屏开始行
                startRow = (worksheet.UsedRange.Cells[1, 1] as Range).Row;

                // A used range starting at row 2 with 30 rows gives lastRow 31.
                lastRow = worksheet.UsedRange.Rows.Count + startRow - 1;

                // 从方案复制数据
                Worksheet schemeTemplateSheet = template.Worksheets[2] as Worksheet;

                // Value2 returns a 1-based array, so i matches the sheet row, which the copied
                // sheet shares.
                object[,] schemeValues = schemeTemplateSheet.Range[schemeTemplateSheet.Cells[1, 1], schemeTemplateSheet.Cells[schemeTemplateSheet.UsedRange.Rows.Count + schemeTemplateSheet.UsedRange.Row - 1, 2]].Value2;

                for (int i = 1; i <= schemeValues.GetUpperBound(0); i++)
                {
                    // minIndex is the row after "序号", maxIndex the row before "小计", avgPriceIndex
                    // the row before a "合计" line; later matches overwrite earlier ones, and
                    // missing markers leave 0.
                    if (schemeValues[i, 1] != null && schemeValues[i, 1].ToString().Trim() == "序号")
                        minIndex = i + 1;
                    else if (schemeValues[i, 2] != null)
                    {
                        if (schemeValues[i, 2].ToString().Trim() == "小计")
                            maxIndex = i - 1;
                        else if(schemeValues[i, 2].ToString().Trim().StartsWith("合计"))
                            avgPriceIndex = i-1;
                    }

                }

                // Formats run from the first data row to the row above the last used row.
                worksheet.Range[worksheet.Cells[minIndex, FolderColumn.priceColumn], worksheet.Cells[lastRow - 1, FolderColumn.priceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();

                worksheet.Range[worksheet.Cells[minIndex, 8],worksheet.Cells[lastRow - 1, 8]].NumberFormatLocal=PrivUtilTools.GetNumberFormatLocal();

                worksheet.Range[worksheet.Cells[minIndex, FolderColumn.price2Column], worksheet.Cells[lastRow - 1, FolderColumn.price2Column]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();

                worksheet.Range[worksheet.Cells[minIndex, 11], worksheet.Cells[lastRow - 1, 11]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();

            }

            
            (projectSheet.Cells[pasteStructureRow.Row, ProjectColumn.nameColumn] as Range).Formula = "=MID(CELL(\"filename\"," + CommonClass.GetRangeName(folderDTO.F_ProjectTree_ID, CommonClass.RangeNameType.folderTable) + "),FIND(\"]\",CELL(\"filename\"," + CommonClass.GetRangeName(folderDTO.F_ProjectTree_ID, CommonClass.RangeNameType.folderTable) + "))+1,31)";

            if (!isCopyPaste)
            {
                Range totalpriceCell=projectSheet.Cells[pasteStructureRow.Row, ProjectColumn.totalpriceColumn];
                // Swapping the template's "屏柜汇总表" sheet prefix for the quoted folder sheet name
                // makes this row total the new sheet.
                totalpriceCell.Formula = template.Worksheets[1].Cells[scmData.Data_Start, ProjectColumn.totalpriceColumn].Formula.Replace("屏柜汇总表!","'"+PrivUtilTools.FilterSpecial(folderDTO.F_Name)+"'!");

                Range costpriceCell = projectSheet.Cells[pasteStructureRow.Row, ProjectColumn.costpriceColumn];
                costpriceCell.Formula = template.Worksheets[1].Cells[scmData.Data_Start, ProjectColumn.costpriceColumn].Formula.Replace("屏柜汇总表!", "'" + PrivUtilTools.FilterSpecial(folderDTO.F_Name) + "'!");
            }

            if (!isCopyPaste)
            {
                // Formula references to the template workbook's "项目信息" sheet are redirected to
                // this workbook's project sheet.
                ReplaceTemplateFileNameFromFormula(worksheet.UsedRange, "[" + Path.GetFileName(template.FullName) + "]项目信息", projectSheet.Name);

                worksheet.CustomProperties.Add("SCMID", folderDTO.F_ProjectTree_ID);

                scmData.AddFolder(CommonClass.NameFolder(worksheet, folderDTO.F_ProjectTree_ID, scmData, startRow, lastRow, minIndex, maxIndex, avgPriceIndex));
            }

            return worksheet;
        }
    }
}
