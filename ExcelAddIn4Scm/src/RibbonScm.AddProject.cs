/*
 * Builds a project sheet in a workbook from a template. It strips the workbook down to one sheet,
 * copies the template's first sheet in front of it, and finds the detail header, subtotal and
 * total rows from the template's first two columns. It then clears placeholder cells in the first
 * detail row, formats the detail block, fills project values and adds a logo. Finally it
 * serializes the project data to XML and stores it, with the project ID, as custom properties on
 * the new sheet.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using System.IO;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void AddProject(ProjectInfoDTO projectInfoDTO, ProjectExDTO projectExDTO, Workbook thisWorkbook,
            Workbook template)
        {
            // Deletes from the last sheet backwards so that index 1 stays valid and exactly one
            // sheet remains.
            while (thisWorkbook.Worksheets.Count > 1)
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)thisWorkbook.Worksheets[thisWorkbook.Worksheets.Count]).Delete();
            }
            Worksheet thisWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)thisWorkbook.Worksheets[1];
            Worksheet template1 = (Microsoft.Office.Interop.Excel.Worksheet)template.Worksheets[1];
            // Copy with a sheet argument places the copy before that sheet, so Previous then
            // returns the new copy.
            template1.Copy(thisWorksheet);
            thisWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)thisWorksheet.Previous;
            // UsedRange may not start at row 1, so Row - 1 is added to reach the last used sheet
            // row; for example, used rows 3..20 give 18 + 3 - 1 = 20. The Value2 array is 1-based.
            object[,] obj = (object[,])template1.Range[template1.Cells[1, 1], template1.Cells[((template1.UsedRange.Rows.Count) + template1.UsedRange.Row - 1), 2]].Value2;
            //获取明细表头和合计行
            int istart = 0;
            int iend = 0;

            int itotal = 0;
            // istart is the row after the header marked 序号, iend is the row above 小计, and itotal
            // is the row above a cell starting with 合计. A repeated marker keeps its last match,
            // and a missing one leaves 0.
            for (int j = 1; j <= obj.GetUpperBound(0); j++)
            {
                if (obj[j, 1] != null && obj[j, 1].ToString().Trim() == "序号")
                {
                    istart = j + 1;
                }
                else if (obj[j, 2] != null)
                {
                    if (obj[j, 2].ToString().Trim() == "小计")
                    {
                        iend = j - 1;
                    }
                    else if (obj[j, 2].ToString().Trim().StartsWith("合计"))
                    {
                        itotal = j - 1;
                    }
                }
            }
            CommonClass.NameProject(thisWorksheet, istart, iend, itotal);
            for (int i = 1; i <= thisWorksheet.UsedRange.Columns.Count; ++i)
            {
                string val3 = "";
                // UsedRange indexes are relative to its top row; for example, istart 5 with
                // UsedRange.Row 2 gives relative row 4.
                object var = thisWorksheet.UsedRange[istart - (thisWorksheet.UsedRange.Row) + 1, i].Value;
                if (var != null)
                {
                    val3 = var.ToString();
                }
                string formula = "";
                var = thisWorksheet.UsedRange[istart - (thisWorksheet.UsedRange.Row) + 1, i].Formula;
                if (var != null)
                {
                    formula = var.ToString();
                }
                // Cells whose formula refers to 屏柜汇总表 lose both value and formula; other cells
                // containing '[' only have their value blanked.
                if (formula.IndexOf("屏柜汇总表!") > -1)
                {
                    thisWorksheet.UsedRange[istart - (thisWorksheet.UsedRange.Row) + 1, i].Value = "";
                    thisWorksheet.UsedRange[istart - (thisWorksheet.UsedRange.Row) + 1, i].Formula = "";
                }
                else if (val3.IndexOf('[') > -1)
                {
                    thisWorksheet.UsedRange[istart - (thisWorksheet.UsedRange.Row) + 1, i].Value = "";
                }
            }
            // Formats rows istart through iend + 3, from two columns right of the used range's
            // first column to column Columns.Count - 1.
            thisWorksheet.Range[thisWorksheet.Cells[istart, thisWorksheet.UsedRange.Column + 2], thisWorksheet.Cells[iend + 3, thisWorksheet.UsedRange.Columns.Count - 1]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            ProjectExSrv.ProjectReplaceString(thisWorksheet.UsedRange, projectInfoDTO, projectExDTO);
            //Excel文件添加LOGO
            PrivUtilTools.userFilePath = "";
            // The path is reset first so a path left from an earlier call is not reused if this
            // lookup sets nothing.
            PrivUtilTools.GetWinnerFileAndType(m_DataLayer, null, "logo");
            if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
            {
                // Falls back to excelLogo.jpg beside the add-in; the logo is inserted into A1:A2
                // only if that file exists.
                PrivUtilTools.userFilePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
            }
            if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
                this.InsertPicture(thisWorksheet.Range[thisWorksheet.Cells[1, 1], thisWorksheet.Cells[2, 1]], thisWorksheet, PrivUtilTools.userFilePath);
            //报价方式  分系统计费 ,其它取  30011001 系统计费设置 下的文件中的信息
            projectExDTO.F_FeeType = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeTypeFile();
            projectExDTO.F_FeeFormula = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeSectionListFile();
            System.Data.DataSet m_DataSet = DataSetHelper.Init();
            DataSetHelper.SetVersion(m_DataSet);
            ProjectInfoSrv.Insert(projectInfoDTO, m_DataSet);
            ProjectExSrv.Insert(projectExDTO, m_DataSet);
            // The ID and the XML of the versioned DataSet are stored on the new sheet; GetSCMDATA2
            // runs only after both properties exist.
            thisWorksheet.CustomProperties.Add("SCMPROJECTID", projectInfoDTO.F_Project_ID);
            thisWorksheet.CustomProperties.Add("SCMDATA", m_DataSet.GetXml());
            CommonClass.GetSCMDATA2(thisWorkbook);
            return;
        }
    }

}
