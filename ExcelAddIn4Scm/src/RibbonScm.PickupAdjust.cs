/*
 * Adjusts the quote discount or the discount of matching BOM rows in SCM cabinets from the
 * settings of the pickup adjustment form. The form's click handler disables the form and runs
 * PickupAjustMethod, then reports success or failure through _pickupAjustFailed. PickupAjustMethod
 * picks either the cabinet under the active cell or every cabinet listed for each worksheet that
 * has an SCM id. PickupAjustCabinet reads a cabinet's range as formula and value arrays and lets
 * PickupAjustRow rewrite matching rows in the formula array, then writes that array back in one
 * assignment. The file also holds the new-project wizard handler, the smart-input handler and
 * command-bar handlers that forward to the BOM cut, copy, paste, delete and insert routines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System.Drawing;
using System.Web.Script.Serialization;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Wizard;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Adjust;
using Microsoft.CSharp;
using System.Xml.Serialization;
using System.Web;
using System.Reflection.Emit;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.UI;
using System.Net.NetworkInformation;
using log4net;
using System.Runtime.CompilerServices;
using System.Activities.Expressions;
using Velnera.Common;
namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region scm共同添加部分代码

        /// <summary>
        /// Reset to false at the start of each run, set by PickupAjustMethod's catch block, and
        /// read by the click handler afterwards to choose the result text.
        /// </summary>
        private bool _pickupAjustFailed;

        private void frm_PickupAjustClick(object sender, EventArgs e)
        {
            // Both labels are cleared first so that a message from an earlier click does not
            // remain.
            _frmAdjustBomOption.label1.Text = "";
            _frmAdjustBomOption.label2.Text = "";

            // When both the model and the name label are empty nothing has been picked, so no row
            // could be matched.
            if (string.IsNullOrEmpty(_frmAdjustBomOption.lblModel.Text.ToString()) && string.IsNullOrEmpty(_frmAdjustBomOption.lblName.Text.ToString()))
            {
                // label2 is placed at x 22 for this prompt and at x 32 for the result text below.
                _frmAdjustBomOption.label2.Location = new Point(22, 122);
                _frmAdjustBomOption.label2.Text = "请先拾取元件";
                return;
            }
            // The form stays disabled for the whole synchronous run, so it cannot be clicked again
            // before the adjustment finishes.
            _frmAdjustBomOption.Enabled = false;

            Globals.ThisAddIn.Application.StatusBar = "正在更新...";
            PickupAjustMethod();

            // Reached whether the run failed or not, because PickupAjustMethod catches its own
            // exceptions.
            SetExcelStatusBarText();
            _frmAdjustBomOption.label2.Location = new Point(32, 122);
            _frmAdjustBomOption.label2.Text = _pickupAjustFailed ? "调价失败" : "调价完成";
            _frmAdjustBomOption.Enabled = true;
        }

        private void PickupAjustMethod()
        {
            _pickupAjustFailed = false;
            try
            {
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                //获取当前工作表
                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {

                    Worksheet ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    string scId = CommonClass.GetSCMID(ws);
                    // Only a sheet with an SCM id is handled, and only while the adjustment form
                    // instance exists; otherwise nothing is changed and no failure is flagged.
                    if (!String.IsNullOrEmpty(scId) && frmAdjustBomOption.Instance != null)
                    {

                        var f = frmAdjustBomOption.Instance;
                        // Both fields blank means there is nothing to match; returning here still
                        // passes through the finally block.
                        if (f.BomName.Trim() == "" && f.Model.Trim() == "") return;
                        // Held true while cells are rewritten, and lowered in the finally block
                        // even when an exception escapes.
                        IsUpdataBackground = true;
                        if (f.CurrentCabinet)
                        {
                            // Only the cabinet that contains the active cell's row is adjusted; a
                            // row outside any cabinet gives null and nothing is changed.
                            Cabinet cabinet = Cabinet.GetByRowIndex(ws, Globals.ThisAddIn.Application.ActiveCell.Row);
                            if (cabinet != null)
                            {

                                PickupAjustCabinet(f, cabinet);
                            }
                        }
                        else
                        {
                            // Otherwise each worksheet with an SCM id is visited, and each cabinet
                            // listed under that id in the SCM data is adjusted.
                            var scmData = SCMData.GetSCMDATA();
                            foreach (Worksheet item in wb.Worksheets)
                            {
                                scId = CommonClass.GetSCMID(item);
                                if (!String.IsNullOrEmpty(scId))
                                {
                                    // Folders is indexed directly, so the id read from the sheet
                                    // is expected to be a key in the SCM data.
                                    foreach (var cabinet in scmData.Folders[scId].Cabinets)
                                    {
                                        PickupAjustCabinet(f, cabinet);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception stops the remaining cabinets, but cabinets already written back
                // keep their changes.
                log.Error(exp);
                _pickupAjustFailed = true;
                // This hint is chosen by exact message text for a date-parse error; other errors
                // are only logged.
                if (exp.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    string msg = exp.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                    PrivUtilTools.MessageBoxShowError(this, msg);
                }
            }
            finally
            {
                IsUpdataBackground = false;
            }
        }

        private void PickupAjustCabinet(frmAdjustBomOption f, Cabinet cabinet)
        {
            // Formula gives formulas as text that can be rewritten and written back, and Value2
            // gives the evaluated numbers used when add mode multiplies a cell.
            object[,] v = cabinet.DataName.RefersToRange.Formula;
            object[,] value2V = cabinet.DataName.RefersToRange.Value2;
            // Range arrays are 1-based, so the loop starts at the second row and stops before the
            // last row; a 10-row range visits rows 2 to 9.
            for (int row = 2; row < v.GetUpperBound(0); row++)
            {
                // Values are trimmed and lower-cased, so the comparison ignores case and
                // surrounding spaces, and an empty cell compares as "".
                var name = v[row, CabinetColumn.nameColumn] == null ? "" : v[row, CabinetColumn.nameColumn].ToString().Trim().ToLower();
                var model = v[row, CabinetColumn.modelColumn] == null ? "" : v[row, CabinetColumn.modelColumn].ToString().Trim().ToLower();
                var spplier = v[row, CabinetColumn.manufacturerColumn] == null ? "" : v[row, CabinetColumn.manufacturerColumn].ToString().Trim().ToLower();
                // AllSame needs both name and model to match, so a blank BomName matches only rows
                // with a blank name; otherwise only the manufacturer is compared.
                if (f.AllSame)//全部相同
                {
                    if (f.BomName.Trim().ToLower() == name && f.Model.Trim().ToLower() == model)
                    {
                        PickupAjustRow(f, v, value2V, row);
                    }
                }
                else//厂家相同
                {
                    if (f.Manufacturer.Trim().ToLower() == spplier)
                    {
                        PickupAjustRow(f, v, value2V, row);
                    }
                }
            }

            // The whole array is written back, so unmatched rows get their own formulas again and
            // matched rows get the rewritten ones.
            cabinet.DataName.RefersToRange.Formula = v;
        }

        /// <summary>
        /// Only the formula array is changed, and value2 is only read. AdjustQuote selects the
        /// quote discount column, otherwise the discount column is used. AddPattern multiplies the
        /// current value by the ratio, otherwise the ratio replaces the value.
        /// </summary>
        private void PickupAjustRow(frmAdjustBomOption f, object[,] formula, object[,] value2, int row)
        {
            if (f.AdjustQuote)//调整报价
            {/*添加模式*/
                if (f.AddPattern)
                {
                    try
                    {
                        // The evaluated value is multiplied, so a formula in this cell becomes a
                        // plain number. An empty cell converts to 0, and a value that cannot be
                        // converted is logged and leaves the cell as it was.
                        formula[row, CabinetColumn.quotingDiscountColumn] = Convert.ToDouble(value2[row, CabinetColumn.quotingDiscountColumn]) * Convert.ToDouble(f.QuoteRatio);
                    }
                    catch (Exception exp)
                    {
                        log.Error(exp);
                    }
                }
                else
                {//一般模式
                    try
                    {
                        // The ratio itself replaces the cell; if it cannot be converted, the error
                        // is logged and the cell is unchanged.
                        formula[row, CabinetColumn.quotingDiscountColumn] = Convert.ToDouble(f.QuoteRatio);
                    }
                    catch (Exception exp)
                    {
                        log.Error(exp);
                    }
                }
            }
            else
            {//调整折扣
                /*添加模式*/
                if (f.AddPattern)
                {
                    //如果折扣当前是自动设置的，则需要用新公式折扣量设定
                    if (formula[row, CabinetColumn.discountColumn] != null && formula[row, CabinetColumn.discountColumn].ToString().Trim().StartsWith("=("))
                    {
                        // For =(A1*B1*0.9+A2*B2*0.8)/C1, the text before the first ')' with its
                        // leading '=(' removed is A1*B1*0.9+A2*B2*0.8, and olformula becomes the
                        // template =({0})/C1.
                        string oldFormula = formula[row, CabinetColumn.discountColumn].ToString().Trim();
                        string newformula = oldFormula.Trim().Substring(0, oldFormula.Trim().IndexOf(')')).Substring(2);
                        string olformula = oldFormula.Replace(newformula, "{0}");
                        var newFormulaItems = new List<string>();
                        // This always holds here, because the enclosing condition already checked
                        // the same prefix.
                        if (oldFormula.Trim().StartsWith("=("))
                        {
                            newFormulaItems = new List<string>(newformula.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                        for (int i = 0; i < newFormulaItems.Count; i++)
                        {
                            var itemArr = new List<string>(newFormulaItems[i].Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries));
                            // Terms with fewer than three factors stay as they are; longer terms
                            // are rebuilt from their first two factors and the new third one, so a
                            // fourth factor is dropped.
                            if (itemArr.Count >= 3)
                            {
                                double val = 0.0;
                                // If the third factor is not a plain number, the term is kept as
                                // it is.
                                if (!Double.TryParse(itemArr[2], out val)) continue;
                                // With a ratio of 0.5 the terms become A1*B1*0.45 and A2*B2*0.4,
                                // which gives =(A1*B1*0.45+A2*B2*0.4)/C1.
                                val = val * Convert.ToDouble(f.DiscountRatio);
                                newFormulaItems[i] = itemArr[0] + "*" + itemArr[1] + "*" + val.ToString();
                            }
                        }
                        // The template is filled with string.Replace rather than string.Format, so
                        // other braces in the formula are not interpreted.
                        formula[row, CabinetColumn.discountColumn] = olformula.Replace("{0}", string.Join("+", newFormulaItems.ToArray()));
                    }
                    else
                    {
                        try
                        {
                            // A discount that is a plain value, or a formula of another shape,
                            // becomes its evaluated value times the ratio.
                            formula[row, CabinetColumn.discountColumn] = Convert.ToDouble(value2[row, CabinetColumn.discountColumn]) * Convert.ToDouble(f.DiscountRatio);
                        }
                        catch (Exception exp)
                        {
                            log.Error(exp);
                        }
                    }
                }
                else
                {//一般模式
                    //如果折扣当前是自动设置的，则需要用新公式折扣量设定
                    if (formula[row, CabinetColumn.discountColumn] != null && formula[row, CabinetColumn.discountColumn].ToString().Trim().StartsWith("=("))
                    {
                        // Parsed the same way as in add mode, but here the third factor is
                        // replaced by the ratio text without being parsed; a ratio of 0.85 turns
                        // A1*B1*0.9 into A1*B1*0.85.
                        string oldFormula = formula[row, CabinetColumn.discountColumn].ToString().Trim();
                        string newformula = oldFormula.Trim().Substring(0, oldFormula.Trim().IndexOf(')')).Substring(2);
                        string olformula = oldFormula.Replace(newformula, "{0}");
                        var newFormulaItems = new List<string>();
                        if (oldFormula.Trim().StartsWith("=("))
                        {
                            newFormulaItems = new List<string>(newformula.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                        for (int i = 0; i < newFormulaItems.Count; i++)
                        {
                            var itemArr = new List<string>(newFormulaItems[i].Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries));
                            if (itemArr.Count >= 3)
                            {
                                newFormulaItems[i] = itemArr[0] + "*" + itemArr[1] + "*" + f.DiscountRatio;
                            }
                        }
                        formula[row, CabinetColumn.discountColumn] = olformula.Replace("{0}", string.Join("+", newFormulaItems.ToArray()));
                    }
                    else
                    {
                        try
                        {
                            formula[row, CabinetColumn.discountColumn] = Convert.ToDouble(f.DiscountRatio);
                        }
                        catch (Exception exp)
                        {
                            log.Error(exp);
                        }
                    }
                }
            }


        }

        #endregion

        #region 新建报价项目 按钮事件
        /// <summary>
        /// Shows the new-project wizard as a modal dialog. When it closes with OK, creates the
        /// project file and enables the SCM menus and buttons.
        /// </summary>
        public void buttonNewWizard_Click(IRibbonControl ribbonControl)
        {
            try
            {
                UserActionLog.InsertUserActionLog("新建报价项目", 1);

                Globals.ThisAddIn.Application.StatusBar = $"{"准备新建工程中..."}";

                frmNewWizard2 frmNewWizard2 = new frmNewWizard2();
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                int height = Screen.PrimaryScreen.WorkingArea.Height;
                // The dialog is centred in the primary screen's working area and then raised by 55
                // pixels; a 1920x1040 area and an 800x600 form give (560, 165).
                int x = (width - frmNewWizard2.Width) / 2; //让新生成的窗体居中显示
                int y = (height - frmNewWizard2.Height) / 2 - 55;
                frmNewWizard2.Location = new Point(x, y);

                if (frmNewWizard2.ShowDialog() == DialogResult.OK)
                {
                    // Entry mode is reset before the file is created; the button state is set
                    // afterwards from the new active sheet and selection.
                    ConfigCache._ExcelHelper.ResetEntryMode();
                    frmNewWizard2.CreateFile(frmNewWizard2._ProjectInfoJson, frmNewWizard2._fileName);
                    SetMenuEnable(true);
                    CommonClass.SetMenuVisible();
                    SetButton_Enabled("buttonMySet", true);

                    _buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Range)Globals.ThisAddIn.Application.Selection);
                }
                // Remoting is started whether or not the wizard was confirmed, and a failure is
                // only logged so that the handler carries on.
                try
                {
                    _Remoting.Start();
                }
                catch (Exception exp)
                {
                    log.Error(exp);
                }
                // Written whatever the dialog result was, unless an earlier step threw.
                UserActionLog.InsertUserActionLog("新建报价项目成功", 1);
            }
            catch (Exception exp)
            {
                log.Error(exp);
            }
            finally
            {
                // Runs after an exception as well.
                SetExcelStatusBarText();
                SetRibbonActiveTab();
            }
        }
        #endregion

        #region 智能输入
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnIntellectInput_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Forwards the command-bar click to the smart-input routine and leaves CancelDefault
            // unchanged.
            buttonIntellectInput_Click();
        }

        /// <summary>
        /// Opens the model auto-complete for the selected row by calling the sheet's double-click
        /// handler directly with a model-column cell.
        /// </summary>
        private void buttonIntellectInput_Click()
        {
            if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
            {
                var ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                if (Globals.ThisAddIn.Application.Selection != null)
                {
                    string scId = CommonClass.GetSCMID(ws);
                    Range rng = (Range)Globals.ThisAddIn.Application.Selection;
                    // Only rows inside a cabinet are handled.
                    Cabinet cabinet = Cabinet.GetByRowIndex(ws, rng.Row);
                    if (cabinet != null)
                    {
                        if (rng.Column == CabinetColumn.modelColumn)
                        {
                            bool isReselect = false;
                            AutoCompleteHelper.Application_SheetBeforeDoubleClick(Globals.ThisAddIn.Application.ActiveSheet, rng, ref isReselect);
                        }
                        else
                        {
                            // When another column is selected, the model cell of the same row is
                            // selected and passed instead.
                            rng = (Range)ws.Cells[rng.Row, CabinetColumn.modelColumn];
                            ((Range)ws.Cells[rng.Row, CabinetColumn.modelColumn]).Select();
                            bool isReselect = false;
                            AutoCompleteHelper.Application_SheetBeforeDoubleClick(Globals.ThisAddIn.Application.ActiveSheet, rng, ref isReselect);
                        }
                    }
                }
            }
        }
        #endregion

        #region BOM工具栏剪切BOM

        //剪切BOM
        public void commandBarbtnCutBOM_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Forwards to the ribbon handler with no ribbon control.
            buttonCutBOM_Click(null);
        }
        #endregion

        #region BOM工具栏复制BOM

        ////复制BOM
        public void commandBarbtnCopyBOM_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            buttonCopyBOM_Click(null);
        }
        #endregion

        #region BOM工具栏粘贴BOM

        ////粘贴BOM
        public void commandBarbtnPasteBOM_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The paste flag is raised before the shared paste routine runs; the other command-bar
            // handlers here set no flag.
            isPasteBOM = true;
            buttonPasteBOM_Click(null);
        }
        #endregion

        #region BOM工具栏删除BOM
        //7)右键菜单中的删除BOM
        public void commandBarbtnDeleteBOM_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Forwards to the ribbon delete handler with no ribbon control.
            buttonDeleteBOM_Click(null);
        }
        #endregion

        #region BOM工具栏插入BOM
        public void commandBarbtnInsertBOM_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Forwards to the ribbon insert handler with no ribbon control.
            buttonInsertBOM_Click(null);
        }
        #endregion
    }
}
