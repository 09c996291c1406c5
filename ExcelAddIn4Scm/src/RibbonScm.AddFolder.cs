/*
 * Adds a new folder to a project workbook. It works out the folder's position from the selected
 * row and the number of existing folders, builds a folder record for the sheet's project, and has
 * AddStructure create the folder's worksheet. A logo image is then placed at the top of the new
 * sheet. The shorter overload runs the full one with isCopyPaste false and discards its out
 * values. If building the sheet fails, the error is shown, logged and reported, and null is
 * returned.
 */
using System;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using log4net;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Core;
using Velnera.Common.DTO;
using System.Windows.Forms;
using ExcelAddIn4Scm.Project;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 在目录下面添加一个标准结构
        /// </summary>
        /// <param name="thisWorksheet"></param>
        /// <param name="range"></param>
        public Excel.Worksheet AddFolder(string folderName, Excel.Workbook thisWorkbook, Excel.Worksheet thisWorksheet, Excel.Range range, Excel.Workbook template)
        {
            Excel.Range r;
            ProjectTreeDTO folderDTO;

            return AddFolder(folderName, thisWorkbook, thisWorksheet, range, template, false, out r, out folderDTO);
        }
        /// <summary>
        /// 在目录下面添加一个标准结构
        /// </summary>
        /// <param name="thisWorksheet"></param>
        /// <param name="range"></param>
        public Excel.Worksheet AddFolder(string folderName, Excel.Workbook thisWorkbook, Excel.Worksheet thisWorksheet, Excel.Range range, Excel.Workbook template, bool isCopyPaste, out Excel.Range pasteStructureRow, out ProjectTreeDTO folderDTO)
        {
            pasteStructureRow = null;
            string SCMPROJECTID = Common.CommonClass.GetSCMPROJECTID(thisWorksheet);
            int row = range.Row;
            SCMData srcSCMData = SCMData.GetSCMDATA(thisWorkbook);
            int folemaxrow = srcSCMData.Folders.Count; //当前excel表中有多少目录
            int order = 1; //目录/结构的序号
            int tag = 0;  //判断当前选择行是否在目录中
            if (folemaxrow > 0)
            {
                // If the first data row is selected and its column 2 shows "#REF!", the existing
                // folders are treated as absent. Otherwise the insert point moves below that first
                // folder, and tag records that move. A selection above the data area is sent to
                // the end of the folder list.
                if (row == srcSCMData.Data_Start)
                {
                    if (thisWorksheet.Cells[row, 2].Value2.ToString().Trim() == "#REF!")
                    {
                        row = srcSCMData.Data_Start;
                        folemaxrow = 0;
                    }
                    else
                    {
                        row = srcSCMData.Data_Start + 1;
                        tag = 1;
                    }
                }
                else if (row < srcSCMData.Data_Start)
                {
                    row = srcSCMData.Data_Start + folemaxrow;
                }

                // Example with Data_Start 5 and 3 folders. Selecting row 6 gives 2, which is not
                // above 3, so order is 3. Selecting row 5 becomes row 6 with tag 1, so order is 2.
                // Selecting row 3 becomes row 8, which gives 4, so the folder is appended with
                // order 4.
                if (row - srcSCMData.Data_Start + 1 > folemaxrow)
                    order = folemaxrow + 1;
                else if (tag == 0)
                    order = row - srcSCMData.Data_Start + 2;
                else
                    order = row - srcSCMData.Data_Start + 1;
            }
            // This is the row just below the existing folders. If the count was reset for "#REF!",
            // it is Data_Start + 1.
            ConfigCache.NewFolderRow = srcSCMData.Data_Start + folemaxrow + 1;
            // This runs before the try, so a project id that cannot be parsed as a Guid reaches
            // the caller instead of the handler below.
            folderDTO = new ProjectTreeDTO(Guid.NewGuid(), folderName, new Guid(SCMPROJECTID), true, "", order, 0, "", "1", "", "", CabinetStyle.左右开门, "", "", "", double.Parse("0"));
            this.addSCMIDTMP = folderDTO.F_ProjectTree_ID;
            try
            {
                Excel.Worksheet s = AddStructure(folderDTO, thisWorkbook, template, isCopyPaste, out pasteStructureRow);
                if (s != null)
                {
                    try
                    {
                        // The path is cleared first so that it is empty unless
                        // GetWinnerFileAndType sets it. In that case excelLogo.jpg in the add-in's
                        // base directory is used instead.
                        Common.PrivUtilTools.userFilePath = "";
                        Common.PrivUtilTools.GetWinnerFileAndType(m_DataLayer, null, "logo");
                        if (string.IsNullOrEmpty(Common.PrivUtilTools.userFilePath))
                        {
                            Common.PrivUtilTools.userFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
                        }
                        // The logo goes into A1:A2 only if the file exists. The empty catch lets
                        // logo failures pass, so the sheet is still returned.
                        if (!string.IsNullOrEmpty(Common.PrivUtilTools.userFilePath) && File.Exists(Common.PrivUtilTools.userFilePath))
                        {
                            InsertPicture(s.Range[s.Cells[1, 1], s.Cells[2, 1]], s, Common.PrivUtilTools.userFilePath);
                        }
                    }
                    catch { }
                }
                return s;
            }
            catch (Exception ex)
            {
                // The code 15 passed to InsertBugInfoCollect tags this failure in the bug report.
                Common.PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
            return null;
        }
    }
}
