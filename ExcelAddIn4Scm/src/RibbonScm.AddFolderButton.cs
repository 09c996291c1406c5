/*
 * Adds a new folder sheet to the active workbook from a ribbon click. The handler checks that the
 * button is enabled and that no cell is being edited, then picks the first unused numbered sheet
 * name. It builds the sheet from a template workbook opened by OpenTemplate, inserts cabinets into
 * it, and closes the template. It then applies the default formula group's fee columns to the
 * active sheet and refreshes button states. IsUpdataBackground is set around this work and cleared
 * on both the normal and the exception path.
 */
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Velnera.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Velnera.Common;

using Excel = Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Xilium.CefGlue.WindowsForms;
using System.Web;
using System.Web.Script.Serialization;
using AdjustPriceControl;
using log4net;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// IsExcelAdd is passed only to OpenTemplate.
        /// </summary>
        public void buttonAddFolder_Click(IRibbonControl ribbonControl, bool IsExcelAdd)
        {
            try
            {
                Velnera.Common.UserActionLog.InsertUserActionLog("新建分类", 1);
                if (!GetButton_Enabled("buttonAddFolder"))
                {
                    return;
                }
                // Entry mode is reset before the edit check, so the check sees the state after the
                // reset.
                ConfigCache._ExcelHelper.ResetEntryMode();
                if (ConfigCache._ExcelHelper.IsEdit())
                {
                    MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                    return;
                }

                DataSet ds = CommonClass.GetSCMDATA2();
                // Reads the first row of T_ProjectEx; an empty table throws here, and the catch
                // block logs it.
                ProjectExDTO projectModel = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);

                SCMData scmData = SCMData.GetSCMDATA();
                // When the selection is outside the folder rows, column 2 of the row just past the
                // existing folders is selected. For example, Data_Start 5 with 3 folders selects
                // row 8.
                if (!ButtonControl2.InFolderDataRow)
                {
                    string projectId = CommonClass.GetSCMPROJECTID(Globals.ThisAddIn.Application.ActiveSheet);
                    ((Excel.Range)(Globals.ThisAddIn.Application.ActiveSheet as Excel.Worksheet).Cells[scmData.Data_Start + scmData.Folders.Count, 2]).Select();
                }

                // Copied-folder state is cleared before the new folder is added.
                CopiedFolders = null;
                CopyFolderList.Clear();

                //获取新分类显示的名称    
                List<string> FolderNames = new List<string>();
                int p = 1;
                string newFolderName = "";
                foreach (Excel.Worksheet s in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    FolderNames.Add(s.Name);
                }
                // Tries the prefix with p = 1, 2, … and stops at the first name no sheet has, by
                // exact match. If the names ending in 1 and 2 exist, p ends at 3.
                while (true)
                {
                    newFolderName = "分类" + p.ToString();
                    if (!FolderNames.Contains(newFolderName))
                        break;
                    p++;
                }
                // Stays true only while the template is open and the sheet is being built. An
                // exception resets it in the catch block.
                IsUpdataBackground = true;
                // The workbook, sheet and cell are captured before the template workbook is
                // opened.
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
                Excel.Range range1 = Globals.ThisAddIn.Application.ActiveCell;

                Excel.Workbook wtb = OpenTemplate(IsExcelAdd);

                AddFolder(newFolderName, wb, ws, range1, wtb);
                // 插入柜体
                frm_AddCabinet(wtb, false, projectModel.F_FeeType, projectModel.F_FeeFormula);
                CloseTemplate(wtb);
                // 合同配置公式自动应用在新分类上
                FormulaGroup defaultGrp = ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                // Only a group whose IsDefault is "1" is applied; with none, fee columns are left
                // as they are.
                if (defaultGrp != null)
                {
                    string 费用分类名称 = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet);
                    // Fee columns are set only when the active sheet yields a non-null id.
                    if (费用分类名称 != null)
                    {
                        object[,] functionHash = UpdateFormulaTable.GetFormula(defaultGrp.Guid);

                        SetFeeColumnVisible(null, Globals.ThisAddIn.Application.ActiveSheet, functionHash);
                    }
                }

                IsUpdataBackground = false;
                // Button states are recomputed for the active sheet and current selection.
                _buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, ((Excel.Range)Globals.ThisAddIn.Application.Selection));
            }
            catch (Exception ex)
            {
                IsUpdataBackground = false;
                log.Error(ex);
            }
        }
    }
}
