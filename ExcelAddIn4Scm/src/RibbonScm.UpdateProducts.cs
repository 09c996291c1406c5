/*
 * Handles the add-in's ribbon and context-menu commands: it adds or edits rows in the in-memory
 * product table that also feeds the autocomplete list, jumps between a sheet and its entry in the
 * project lists, and opens the product-update form for the whole project or the current selection.
 * It also repairs the workbook, toggles the project navigation task pane and starts an external
 * drawing tool. The update commands first call UpdatePrepare, which leaves cell entry mode and,
 * outside the summary sheet "元件汇总表", backs the workbook up with IsExecute cleared. The handlers
 * share state through Globals.ThisAddIn, m_DataLayer, OneWorkbook and _treeProjectControl.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Velnera.Common;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using log4net;
using Velnera.Utils;
using System.Diagnostics;
using IRibbonControl = ExcelDna.Integration.CustomUI.IRibbonControl;
using MsoCTPDockPositionRestrict = ExcelDna.Integration.CustomUI.MsoCTPDockPositionRestrict;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Copies whole rows of a multi-area selection to the clipboard as one range address; for
        /// example, areas B3:D5 and A9 become "3:5,9:9". The worksheet comes from the first area's
        /// Parent.
        /// </summary>
        private void SetAreasCppied(Areas areas)
        {
            try
            {
                // strRows collects "first:last" row pairs, and a comma goes in only before the
                // second and later pairs.
                String strRows = "";
                Worksheet _WorkSheet = null;
                foreach (Range rg in areas)
                {
                    if (_WorkSheet == null)
                        _WorkSheet = (Worksheet)rg.Parent;
                    // The last row is Row + Rows.Count - 1, so a one-row area at row 9 gives
                    // "9:9".
                    strRows += (strRows == "" ? "" : ",") + rg.Row + ":" + (rg.Row + rg.Rows.Count - 1);
                }

                // With no areas the sheet stays null and nothing is copied; any exception is
                // logged and not rethrown.
                if (_WorkSheet != null)
                    _WorkSheet.get_Range("" + strRows + "", System.Reflection.Missing.Value).Copy(System.Reflection.Missing.Value);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }


        /// <summary>
        /// Parses a '|'-separated record and appends it to the first table of
        /// DsFactoryProductAllModel and to the autocomplete list, but only when no row matches its
        /// model and, if one is given, its manufacturer. Index 6 is read, so the record needs at
        /// least seven fields or IndexOutOfRangeException is thrown.
        /// </summary>
        public void myProductControl_NewMethod(string StrModel)
        {
            string[] newInfo = StrModel.Split('|');
            string col0 = newInfo[0];
            // Single quotes are doubled so the value stays a valid DataTable.Select literal: a
            // model O'Ring becomes F_Model='O''Ring'.
            string StrFilter = string.Format(@"  F_Model='{0}'", newInfo[0].Replace("'", "''"));
            // With an empty manufacturer the filter checks the model only, so any row with that
            // model counts as a match.
            if (!string.IsNullOrEmpty(newInfo[2]))
            {
                col0 += " 【" + newInfo[2] + "】";
                StrFilter += string.Format(" and F_Manufacturer_Name='{0}'", newInfo[2].Replace("'", "''"));
            }

            // The autocomplete text is the model, then the bracketed manufacturer when there is
            // one, then the price; model M1, manufacturer K and price 12.5 give "M1 【K】 ￥12.5".
            col0 += " ￥" + newInfo[4];

            DataRow[] dr = m_DataLayer.DsFactoryProductAllModel.Tables[0].Select(StrFilter);
            // A match is ignored without notice: neither the table nor the autocomplete list
            // changes.
            if (dr.Length == 0)
            {
                AutoCompleteHelper.AutoCompleteStringCollection.Add(col0);
                DataRow NewDr = m_DataLayer.DsFactoryProductAllModel.Tables[0].NewRow();
                NewDr["F_Model"] = newInfo[0];
                NewDr["F_Name"] = newInfo[1];
                NewDr["F_Manufacturer_Name"] = newInfo[2];
                NewDr["F_Unit"] = newInfo[3];
                // The fields are assigned as text; any column that is not a string column must
                // accept the conversion, or the assignment throws.
                NewDr["F_Price"] = newInfo[4];
                NewDr["F_PriceDetail"] = newInfo[5];
                NewDr["F_Purchase_Discount"] = newInfo[5];
                NewDr["F_Quoting_Discount"] = newInfo[6];

                m_DataLayer.DsFactoryProductAllModel.Tables[0].Rows.Add(NewDr);
            }
        }
        /// <summary>
        /// Expects at least eight '|' fields, since index 7 is read; fewer fields throw
        /// IndexOutOfRangeException. Like the new-product path, it adds a row when no matching row
        /// exists; a matching row is updated.
        /// </summary>
        public void myProductControl_EditMethod(string StrModel)
        {
            string[] newInfo = StrModel.Split('|');
            string col0 = newInfo[0];
            // Builds the same model-plus-optional-manufacturer filter as the add path.
            string StrFilter = string.Format(@"  F_Model='{0}'", newInfo[0].Replace("'", "''"));
            if (!string.IsNullOrEmpty(newInfo[2]))
            {
                col0 += " 【" + newInfo[2] + "】";
                StrFilter += string.Format(" and F_Manufacturer_Name='{0}'", newInfo[2].Replace("'", "''"));
            }

            col0 += " ￥" + newInfo[4];

            DataRow[] dr = m_DataLayer.DsFactoryProductAllModel.Tables[0].Select(StrFilter);
            if (dr.Length == 0)
            {
                // Autocomplete text is added only when a new row is created, so editing an
                // existing product's price leaves its old autocomplete entry unchanged.
                AutoCompleteHelper.AutoCompleteStringCollection.Add(col0);
                DataRow NewDr = m_DataLayer.DsFactoryProductAllModel.Tables[0].NewRow();
                NewDr["F_Model"] = newInfo[0];
                NewDr["F_Name"] = newInfo[1];
                NewDr["F_Manufacturer_Name"] = newInfo[2];
                NewDr["F_Unit"] = newInfo[3];
                NewDr["F_Price"] = newInfo[4];
                NewDr["F_PriceDetail"] = newInfo[5];
                NewDr["F_Purchase_Discount"] = newInfo[6];
                NewDr["F_Quoting_Discount"] = newInfo[7];

                m_DataLayer.DsFactoryProductAllModel.Tables[0].Rows.Add(NewDr);
            }
            else
            {
                // The product already listed takes the edited values.
                dr[0]["F_Name"] = newInfo[1];
                // Model and manufacturer are not rewritten because they are the match keys; if
                // several rows match, only the first one returned by Select is updated.
                dr[0]["F_Unit"] = newInfo[3];
                dr[0]["F_Price"] = newInfo[4];
                dr[0]["F_PriceDetail"] = newInfo[5];
                dr[0]["F_Purchase_Discount"] = newInfo[6];
                dr[0]["F_Quoting_Discount"] = newInfo[7];
            }
        }

        /// <summary>
        /// From the active cell on a sheet with an SCM id, finds the cabinet at that row and
        /// selects column B at Data_Start plus the cabinet's position in the folder's
        /// CabinetsIDList. For example, Data_Start 5 and position 2 select B7.
        /// </summary>
        public void  commandBarbtnLinkToCabinetList1_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // ActiveCell is null when no worksheet cell is active, and the handler then does
                // nothing.
                if (Globals.ThisAddIn.Application.ActiveCell == null)
                    return;

                Range CurrSelRange = Globals.ThisAddIn.Application.ActiveCell;
                Worksheet CurrWs = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                string SCM_DATA_ID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(CurrWs);
                    
                // Sheets without an SCM id are left alone.
                if (!string.IsNullOrEmpty(SCM_DATA_ID))
                {
                    Cabinet c = Cabinet.GetByRowIndex(CurrWs, CurrSelRange.Row);
                    Folder f = SCMData.GetSCMDATA().Folders[SCM_DATA_ID];
                    CurrWs.Activate();
                    CurrWs.get_Range("B" + (f.Data_Start + f.CabinetsIDList.IndexOf(c.F_ProjectTree_ID)), System.Reflection.Missing.Value).Select();
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Besides being logged, the full exception text is recorded through
                // InsertBugInfoCollect.
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }

        /// <summary>
        /// Finds the active sheet's name in column B of the project sheet between
        /// scmdata.Data_Start and Data_End, then activates the project sheet and selects the first
        /// matching cell.
        /// </summary>
        public void commandBarbtnLinkToFolderList1_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveCell == null)
                    return;

                Range CurrSelRange = Globals.ThisAddIn.Application.ActiveCell;
                Worksheet CurrWs = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                string SCM_DATA_ID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(CurrWs);

                if (!string.IsNullOrEmpty(SCM_DATA_ID))
                {
                    SCMData scmdata = SCMData.GetSCMDATA();
                    Worksheet pws = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook);

                    string sheetname = CurrWs.Name;
                    // Value2 of a multi-cell range is a 1-based object[,], which is why the loop
                    // starts at 1 and the row is Data_Start + i - 1; a match at i = 3 with
                    // Data_Start 5 selects row 7.
                    object[,] arr = pws.Range[pws.Cells[scmdata.Data_Start, 2], pws.Cells[scmdata.Data_End, 2]].Value2;
                    for (int i = 1; i <= arr.GetUpperBound(0); i++)
                    {
                        // Empty cells come back as null and are skipped; the name comparison is
                        // exact and case-sensitive.
                        if (arr[i, 1] != null && arr[i, 1].ToString() == sheetname)
                        {
                            pws.Select(System.Reflection.Missing.Value);
                            ((Range)pws.Cells[scmdata.Data_Start + i - 1, 2]).Select();
                            // Only the first matching row is selected.
                            break;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }
       

        /// <summary>
        /// Returns false only when leaving entry mode throws a COMException, after warning the user
        /// to commit the cell edit first; otherwise it returns true.
        /// </summary>
        private bool UpdatePrepare()
        {
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
            }
            catch (COMException ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                return false;
            }

            Worksheet wSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // On any sheet except the summary sheet the workbook is backed up before the update,
            // with IsExecute set to false during the backup and set back to true afterwards.
            if (wSheet.Name != "元件汇总表")
            {
                IsExecute = false;
                BackupBeforeAdjust(Globals.ThisAddIn.Application.ActiveWorkbook);
                IsExecute = true;
            }

            return true;
        }


        /// <summary>
        /// Updates every component in the project with UpdateFrom.My: ESC check, preparation, a
        /// Yes/No confirmation, and the dialog only if Init succeeds.
        /// </summary>
        public void btnUpdateAll2MyProduct_Click(IRibbonControl ribbonControl)
        {
            if (!CancelESC())
                return;

            if (!UpdatePrepare())
                return;

            // Answering No ends the command, but the backup made by UpdatePrepare has already
            // happened.
            if (MessageBox.Show("该操作针对本工程所有元件，是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The using block disposes of the form once the modal dialog closes.
                using (frmUpdateProduct frm = new frmUpdateProduct())
                {
                    if (frm.Init(frmUpdateProduct.UpdateArea.All, frmUpdateProduct.UpdateFrom.My, null))
                    {
                        frm.ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same sequence as the previous handler; the only difference is that it passes
        /// UpdateFrom.Dq123 as the source to Init.
        /// </summary>
        public void btnUpdateAll2Dq123Product_Click(IRibbonControl ribbonControl)
        {

            if (!CancelESC())
                return;

            if (!UpdatePrepare())
                return;


            if (MessageBox.Show("该操作针对本工程所有元件，是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                using (frmUpdateProduct frm = new frmUpdateProduct())
                {
                    if (frm.Init(frmUpdateProduct.UpdateArea.All, frmUpdateProduct.UpdateFrom.Dq123, null))
                    {
                        frm.ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Like the select-to-online path, it leaves cell entry mode and backs the file up first.
        /// </summary>
        public void btnUpdateSelect2MyProduct_Click(IRibbonControl ribbonControl)
        {
            if (!UpdatePrepare())
                return;

            using (frmUpdateProduct frm = new frmUpdateProduct())
            {
                // The selection is cast to Range, so cells must be selected; if a shape or chart
                // is selected, the cast throws.
                if (frm.Init(frmUpdateProduct.UpdateArea.Select, frmUpdateProduct.UpdateFrom.My, (Range)Globals.ThisAddIn.Application.Selection))
                {
                    frm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Selection counterpart for UpdateFrom.Dq123; like the My variant, it has no ESC check and
        /// no confirmation.
        /// </summary>
        public void btnUpdateSelect2Dq123Product_Click(IRibbonControl ribbonControl)
        {
            if (!UpdatePrepare())
                return;

            using (frmUpdateProduct frm = new frmUpdateProduct())
            {
                if (frm.Init(frmUpdateProduct.UpdateArea.Select, frmUpdateProduct.UpdateFrom.Dq123, (Range)Globals.ThisAddIn.Application.Selection))
                {
                    frm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Runs the selection update and then, on the summary sheet, reapplies the AutoFilter on
        /// A4:P4 with no criteria on field 1, so every value shows in the first column. Any error,
        /// including one from the update, is discarded without logging.
        /// </summary>
        public void commandBarUpdateSelect2MyProduct_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                btnUpdateSelect2MyProduct_Click(null);
                try
                {
                    Worksheet worksheeta = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    if (worksheeta.Name == "元件汇总表")
                    {
                        ((Range)worksheeta.Range[worksheeta.Cells[4, 1], worksheeta.Cells[4, 16]]).AutoFilter(1, System.Reflection.Missing.Value
                           , XlAutoFilterOperator.xlAnd, System.Reflection.Missing.Value, true);
                    }
                }
                catch (System.Exception)
                { 
                }
            }
            catch (System.Exception)
            {

            }
            
          
        }

        public void buttonQQ_Click(IRibbonControl ribbonControl)
        {
            // Delegates to OtherCommonUtils.QQGroup with no checks.
            OtherCommonUtils.QQGroup();
        }

        public void buttonURL_Click(IRibbonControl ribbonControl)
        {
                // Passes the current member's login id, tenant login id and password from
                // m_DataLayer.CurrentMemberDTO to OtherUtils.
                OtherUtils.OpenDalritec(m_DataLayer.CurrentMemberDTO.F_Login_ID, m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,m_DataLayer.CurrentMemberDTO.F_Password);
        }

        public void buttonHelp_Click(IRibbonControl ribbonControl)
        {
            CommonClass.OpenHelp();
        }

        public void buttonRepair_Click(IRibbonControl ribbonControl)
        {
            // The action is logged before the question, so it is logged even when the user
            // cancels. Only DialogResult.No cancels; any other result goes ahead.
            UserActionLog.InsertUserActionLog("项目修复", 1);
            if (MyMessageBox.MessageBoxShowQuestion("修复完成后生成新的文件，可能需要些时间，马上开始?") == DialogResult.No)
                return;
            // The reverse-pricing summary goes only once the user has confirmed the repair.
            DeleteSheetPrice();

            // The using block disposes of the Repair object once DoRepair on the active workbook
            // returns.
            using (ExcelAddIn4Scm.Common.Repair repair = new ExcelAddIn4Scm.Common.Repair())
            {
                repair.DoRepair(Globals.ThisAddIn.Application.ActiveWorkbook);
            }
        }

        /// <summary>
        /// Builds a file path in the same folder from the base name without its last extension,
        /// plus shotfileName, plus "(number)" when number is not zero, plus the extension. For
        /// example, C:\p\Plan.xlsx with "_bak" gives Plan_bak.xlsx for 0 and Plan_bak(2).xlsx for
        /// 2.
        /// </summary>
        private static String reNameExcel(string curFileName, ProjectInfoDTO _projectInfo, bool exists, int number, string shotfileName)
        {

            FileInfo fi = new FileInfo(curFileName);

            string newfileName;

            // The file name must contain a dot; otherwise LastIndexOf returns -1 and Substring
            // throws.
            String destFileName = fi.Name.Substring(0, fi.Name.LastIndexOf('.'));
            if (number == 0)
            {
                newfileName = Path.Combine(fi.DirectoryName, destFileName + shotfileName + fi.Extension);
            }
            else
            {
                newfileName = Path.Combine(fi.DirectoryName, destFileName + shotfileName + "(" + number + ")" + fi.Extension);
            }
            exists = false;
            // A file already at the target path is deleted so the caller can write a new one
            // there.
            if (File.Exists(newfileName))
            {
                exists = true;
                try
                {
                    File.Delete(newfileName);
                    exists = false;
                }
                catch (Exception)
                {
                    // If the delete fails, the method calls itself with number + 1 and keeps going
                    // until it reaches a name it can free or that is unused.
                    number = number + 1;
                    return reNameExcel(curFileName, _projectInfo, false, number, shotfileName);
                }
            }
            return newfileName;
        }
        /// <summary>
        /// 工程设计树形菜单
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void buttonTreeProject_Click(IRibbonControl ribbonControl)
        {
            try
            {
                UserActionLog.InsertUserActionLog("项目导航", 1);
                if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
                {
                    MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                    return;
                }
                ConfigCache._ExcelHelper.ResetEntryMode();
                // If the cell is still in edit mode after the reset, the command stops, because
                // the pane cannot be shown during cell editing.
                if (ConfigCache._ExcelHelper.IsEdit())
                {
                    MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                    return;
                }

                // The wait cursor is reset in the outer finally on every path, including early
                // errors.
                PrivUtilTools.SetApplicationCursorWait(true);

                // On Office 2013 or later, switching to a workbook other than OneWorkbook always
                // creates a new pane; otherwise the existing pane is toggled.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != OneWorkbook && Globals.ThisAddIn.OfficeVersion >= OfficeVersion.Office_2013)
                {
                    try
                    {
                        
                        PrivUtilTools.SetApplicationCursorWait(true);
                        Globals.ThisAddIn.HiddenPane("0");
                        _treeProjectControl = new TreeProjectControl();
                        Globals.ThisAddIn._MyProjectTreePane = CustomTaskPaneFactory.CreateCustomTaskPane(_treeProjectControl, "项目导航");
                        Globals.ThisAddIn._MyProjectTreePane.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
                        Globals.ThisAddIn._MyProjectTreePane.Width = 450;
                        Globals.ThisAddIn._MyProjectTreePane.Visible = true;
                    }
                    catch (Exception ex) { log.Error(ex); }
                    finally
                    {
                        PrivUtilTools.SetApplicationCursorWait(false);
                        // OneWorkbook is updated even when pane creation failed, so the next click
                        // on the same workbook takes the toggle path.
                        OneWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    }
                }
                else
                {
                    Globals.ThisAddIn.HiddenPane("0");
                    if (Globals.ThisAddIn._MyProjectTreePane != null)
                    {
                        // The tree is refreshed just before a hidden pane is shown, so it reflects
                        // the current workbook state.
                        if (!Globals.ThisAddIn._MyProjectTreePane.Visible)
                            _treeProjectControl.Reflush();
                        Globals.ThisAddIn._MyProjectTreePane.Visible = !Globals.ThisAddIn._MyProjectTreePane.Visible;
                    }
                    else
                    {
                        _treeProjectControl = new TreeProjectControl();
                        Globals.ThisAddIn._MyProjectTreePane = CustomTaskPaneFactory.CreateCustomTaskPane(_treeProjectControl, "项目导航");
                        Globals.ThisAddIn._MyProjectTreePane.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
                        Globals.ThisAddIn._MyProjectTreePane.Width = 450;
                        Globals.ThisAddIn._MyProjectTreePane.Visible = true;
                    }
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

    
        #region 扒图

        public void buttonDwgGrillTool_Click(IRibbonControl ribbonControl)
        {
            // The action is logged even when no workbook is open.
            Velnera.Common.UserActionLog.InsertUserActionLog("CAD扒图", 1);
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }

            try
            {
                // A failure to start the remoting is only logged and does not stop the tool from
                // launching.
                _Remoting.Start();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // The tool's path is built from the add-in's base directory, and it is started with
            // the argument "EXWINNER".
            string s1 = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DwgGrillTool\\DwgGrillTool.exe");
            Process.Start(s1, "EXWINNER");
        }
        #endregion
    }
}
