/*
 * Edits the formula groups used to reprice a BOM worksheet, with a grid of saved groups on top and
 * a spreadsheet editor below that shows the rows of the selected group. SetCurrentFormulaForm
 * fills both parts. It first copies the active cabinet's reserved rows from Excel into the editor
 * through FillSheet1 and SetFormula, then appends the stored groups from ProjectFeeHelper.
 * Selecting a grid row loads that group's Formula_<guid>.xml into the editor, and the Change
 * handler writes each edit back to the same file. The three tabs hide rows and columns to
 * different degrees, the update buttons raise events that apply the chosen group, and two buttons
 * back up and restore the group files through the cloud data layer.
 */
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using FarPoint.Win.Spread;
using Velnera.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;
using System.IO;
using Microsoft.Office.Interop.Excel;
using FarPoint.Win.Spread.Model;
using AdjustPriceControl;
using System.Reflection;

namespace ExcelAddIn4Scm.Adjust
{
    public class frmAdjustBomByFormula : Form
    {
        /// <summary>
        /// Cabinet that contains the active Excel cell, looked up in SetCurrentFormulaForm. It
        /// stays null when the active row lies outside any cabinet, and then no current-formula row
        /// is built.
        /// </summary>
        Cabinet _cabinet;
        /// <summary>
        /// 当前公式是否存在总价小计
        /// </summary>
        private int sumtotalsum = 0;
        /// <summary>
        /// Kind of formula group this form works on, either "1" or "0". GetFormulaGroupList and
        /// both cloud handlers compare it with FormulaGroup.IsFormula, so groups of the other kind
        /// are never listed here. The "0" kind goes with the ribbon button btnFormula and the "1"
        /// kind with button4.
        /// </summary>
        private string IsFormula = "1";

        /// <summary>
        /// Logger keyed to this form's type. Backup and grid-click failures are written here, not
        /// shown to the user.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Sets IsFormula before any list is built, then inserts four image columns between the
        /// designer's name column and hidden guid column. Inserting at 1, 3, 4 and 5 in that order
        /// gives the layout every other method relies on: 0 name, 1 default marker, 2 guid, 3
        /// set-default button, 4 clone button, 5 delete button.
        /// </summary>
        public frmAdjustBomByFormula(string Is_Formula)
        {
            IsFormula = Is_Formula;
            InitializeComponent();
            DataGridViewImageColumn btncol1 = new DataGridViewImageColumn();
            btncol1.Width = 120;
            btncol1.DefaultCellStyle.NullValue = null;
            btncol1.HeaderText = "系统默认设置";
            superGridControl1.Columns.Insert(1, btncol1);
            superGridControl1.Columns[1].ReadOnly = true;
            DataGridViewImageColumn btncol = new DataGridViewImageColumn();
            btncol.Width = 80;
            btncol.DefaultCellStyle.NullValue = null;
            superGridControl1.Columns.Insert(3, btncol);
            DataGridViewImageColumn btncol2 = new DataGridViewImageColumn();
            btncol2.Width = 60;
            btncol2.DefaultCellStyle.NullValue = null;
            superGridControl1.Columns.Insert(4, btncol2);
            DataGridViewImageColumn btncol3 = new DataGridViewImageColumn();
            btncol3.Width = 59;
            btncol3.DefaultCellStyle.NullValue = null;
            superGridControl1.Columns.Insert(5, btncol3);
        }
        //风格化界面
        public void SetCurrentFormulaForm(string type)
        {
            // The ribbon names "btnFormula" and "button4" select the detail layout, which shows
            // only the detail tab with the button panel above the editor. Any other name selects
            // the minimal layout, which hides the tab strip and places the buttons under the
            // editor. The cloud restore handler calls this method again with one of the two names
            // to rebuild the form.
            if (type == "btnFormula" || type == "button4")
            {
                if (superTabStrip1.SelectedTab != superTabItem2)
                {
                    // The tab-change handler is detached while the tab is switched in code so that
                    // it does not restyle the editor before it has been refilled. The restyle
                    // happens later through an explicit call once a sheet has been loaded.
                    superTabStrip1.SelectedIndexChanged -= new System.EventHandler(this.superTabStrip1_SelectedIndexChanged);
                    superTabStrip1.SelectedTab = superTabItem2;
                    superTabStrip1.SelectedIndexChanged += new System.EventHandler(this.superTabStrip1_SelectedIndexChanged);
                }
                superTabItem1.Visible = false;
                // Setting Parent to null takes the tab page out of the tab control, so the page is
                // removed from the strip and is not just hidden.
                superTabItem1.Parent = null;
                superTabItem3.Visible = false;
                superTabItem3.Parent = null;
                splitContainer1.Panel1Collapsed = false;
                splitContainer1.Panel1.Controls.Add(this.panel1);
                superTabStrip1.Visible = true;
                // The size is capped at the primary screen's working area minus 100 pixels. A
                // 1366×728 working area gives 700×555, and a 768×600 area gives 668×500.
                this.Size = new Size(Math.Min(700, Screen.PrimaryScreen.WorkingArea.Width-100), Math.Min(555, Screen.PrimaryScreen.WorkingArea.Height-100));
            }
            else
            {
                superTabItem1.Visible = true;
                superTabItem3.Visible = true;
                if (superTabStrip1.SelectedTab != superTabItem1)
                {
                    superTabStrip1.SelectedIndexChanged -= new System.EventHandler(this.superTabStrip1_SelectedIndexChanged);
                    superTabStrip1.SelectedTab = superTabItem1;
                    superTabStrip1.SelectedIndexChanged += new System.EventHandler(this.superTabStrip1_SelectedIndexChanged);
                }
                splitContainer1.Panel1Collapsed = true;
                splitContainer1.Panel2.Controls.Add(this.panel1);
                superTabStrip1.Visible = false;
                this.Size = new Size(500, 300);
            }

            // Both grid handlers are detached while rows are cleared and rebuilt. Otherwise every
            // added row would fire a selection reload or a rename-and-save, and they are attached
            // again at the end of the method.
            this.superGridControl1.SelectionChanged -= new System.EventHandler(this.superGridControl1_SelectionChanged);
            this.superGridControl1.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);

            Worksheet sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            superGridControl1.Rows.Clear();
            string scmid = CommonClass.GetSCMID(sheet);
            Globals.ThisAddIn.Application.StatusBar = "正在准备数据...";
            RibbonScm.mInstance.SetExcelStatusBarText();
            // An empty SCM id means the active sheet is not a BOM sheet. The sheet and cabinet
            // update buttons are then disabled, and only the stored groups are listed.
            if (!string.IsNullOrEmpty(scmid))
            {
                UpdateCurrentSheetFormula.Enabled = true;
                _cabinet = Cabinet.GetByRowIndex(sheet, Globals.ThisAddIn.Application.ActiveCell.Row);
                if (_cabinet != null)
                {
                    UpdateCurrentCabinetFormula.Enabled = true;
                }
                else
                {
                    UpdateCurrentCabinetFormula.Enabled = false;
                }
                if (_cabinet != null)
                {
                    //excel公式表
                    DataGridViewRow rowX = new DataGridViewRow();
                    // Builds the "当前公式" row by hand with the same six cells as a stored group. Its
                    // key is Guid.Empty. The set-default and delete image cells are marked
                    // read-only so that the click dispatcher ignores them, while cloning stays
                    // possible.
                    DataGridViewTextBoxCell textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = "当前公式";
                    rowX.Cells.Add(textcellX);
                    rowX.Cells[0].ReadOnly = true;
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = "";
                    rowX.Cells.Add(textcellX);
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = Guid.Empty.ToString();
                    rowX.Cells.Add(textcellX);
                    DataGridViewImageCell imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DefaultBtn1;
                    rowX.Cells.Add(imgcell);
                    rowX.Cells[3].ReadOnly = true;
                    imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.CloneBtn;
                    rowX.Cells.Add(imgcell);
                    imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DeleteBtn1;
                    rowX.Cells.Add(imgcell);
                    rowX.Cells[5].ReadOnly = true;
                    superGridControl1.Rows.Add(rowX);
                    //填充公式到editpanel1
                    FillSheet1(sheet, _cabinet, rowX);
                    // Saves the editor contents that FillSheet1 built into the file for the
                    // Guid.Empty key. Selecting or cloning this row can then read it like any
                    // stored group file.
                    fpSpread1.Save(Path.Combine(AdjustPriceControl.ProjectFeeHelper.basePath, "Formula_" + Guid.Empty + ".xml"), false);
                    superTabStrip1_SelectedIndexChanged(null, null);
                }
            }
            else
            {
                UpdateCurrentCabinetFormula.Enabled = false;
                UpdateCurrentSheetFormula.Enabled = false;
            }
            // Stored groups are added after the current-formula row, so when that row exists it is
            // always row 0.
            GetFormulaGroupList(superGridControl1);

            this.superGridControl1.SelectionChanged += new System.EventHandler(this.superGridControl1_SelectionChanged);
            this.superGridControl1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
        }
        /// <summary>
        /// Fills the editor from the cabinet. Row 0 of the editor gets the header row above
        /// Data_Start, and the following editor rows get the rows from Reserve_Start to
        /// Reserve_End. FillSheet1 also counts subtotal markers, and it hides the current-formula
        /// grid row when exactly two markers are not found.
        /// </summary>
        private void FillSheet1(Worksheet sheet, Cabinet cabinet,DataGridViewRow row)
        {
            // Reset clears all cells and styles of the editor sheet. The counter is zeroed because
            // SetFormula increments it for each cell that matches a subtotal formula.
            fpSpread1_Sheet1.Reset();
            sumtotalsum = 0;

            // The header row is Data_Start - 1 and runs from column 1 to the last used column,
            // which is UsedRange.Column + Columns.Count - 1. A used range that starts in column 2
            // and is 20 columns wide therefore ends at column 21.
            Range range = sheet.Range[sheet.Cells[cabinet.Data_Start - 1, 1], sheet.Cells[cabinet.Data_Start - 1, sheet.UsedRange.Column + sheet.UsedRange.Columns.Count - 1]];

            //填充列标题
            
            for (int i = 0; i < range.Columns.Count; i++)
            {
                Range cell = (Range)range.Cells[1, i + 1];
                FarPoint.Win.Spread.Cell srCell = fpSpread1_Sheet1.Cells[0, i];
                srCell.Value = cell.Value == null ? "" : cell.Value.ToString();

                Color cellColor = Color.White;
                //判断是否为颜色为默认颜色(默认为白色) 变换颜色索引所代表的值
                if (cell.Interior.Color != null)
                {
                    // Excel stores Interior.Color with red in the low byte, green in the middle
                    // byte and blue in the high byte. The masks split it the same way, so 65535
                    // (0x00FFFF) becomes red 255, green 255, blue 0.
                    int l = Int32.Parse(cell.Interior.Color.ToString());
                    cellColor = Color.FromArgb(l & 0xFF, (l & 0xFF00) >> 8, (l & 0xFF0000) >> 16);
                }
               //将excel的列标题的颜色加载到spread对应的列标题中
               this.fpSpread1_Sheet1.Cells[0, i].BackColor= cellColor;
                
             }
            fpSpread1_Sheet1.Rows[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            fpSpread1_Sheet1.Rows[0].VerticalAlignment = CellVerticalAlignment.Center;
            // After the headers are copied, the editor gets exactly as many columns as the Excel
            // header row has.
            fpSpread1_Sheet1.ColumnCount = range.Columns.Count;
            fpSpread1_Sheet1.Rows[0].Height = fpSpread1_Sheet1.Rows[0].GetPreferredHeight();
            // Data rows start at editor index 1 because index 0 holds the header row.
            int fpRowIndex = 1;
            // Reserve_Start and Reserve_End are both included. With rows 20 to 25 the loop writes
            // editor rows 1 to 6 and leaves fpRowIndex at 7, which later becomes RowCount.
            for (int sheetRowIndex = cabinet.Reserve_Start; sheetRowIndex <= cabinet.Reserve_End; sheetRowIndex++)
            {
                for (int fpColumnIndex = 1; fpColumnIndex <= fpSpread1_Sheet1.ColumnCount; fpColumnIndex++)
                {
                    #region 有小计公式的列


                    // The CabinetColumn values are 1-based Excel column numbers, and the editor
                    // column is always one less. Besides the three total columns, this branch
                    // takes the column whose number equals the sheet's first used row. These four
                    // columns are the ones whose formulas can match a placeholder.
                    if (fpColumnIndex == sheet.UsedRange.Row//序号
                        || fpColumnIndex == CabinetColumn.totalPriceColumn
                        || fpColumnIndex == CabinetColumn.totalCostPriceColumn
                        || fpColumnIndex == CabinetColumn.feePriceColumn)
                    {
                        // The column letters come from the A1 addresses of the header cells
                        // through CommonHelper.GetColumnName. This lets the placeholder formulas
                        // below be rebuilt as exact text for this sheet.
                        string Name_Letter = CommonHelper.GetColumnName(((Range)range[1, sheet.UsedRange.Row]).Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1]);
                        string totalPriceLetter = CommonHelper.GetColumnName(((Range)range[1, CabinetColumn.totalPriceColumn]).Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1]);//总价
                        string costLetter = CommonHelper.GetColumnName(((Range)range[1, CabinetColumn.totalCostPriceColumn]).Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1]);//成本总价
                        string singlecostLetter = CommonHelper.GetColumnName(((Range)range[1, CabinetColumn.feePriceColumn]).Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1]);

                        //[总价小计]:表示总价列的小计公式；[按元件计费]:表示按元件计费列的小计公式;[成本总价小计]：表示成本总价列的小计公式
                        Dictionary<string, string> dicSpecial = new Dictionary<string, string>();
                        // Each key is the exact formula text that a subtotal or sequence cell
                        // holds in Excel, and each value is the placeholder shown in the editor.
                        // With Data_Start 18 and total-price letter L, the subtotal key is
                        // "=SUM(L17:INDEX(L:L,ROW()-1))", which maps to "[总价小计]".
                        dicSpecial.Add("=ROW()-ROW(" + Name_Letter + "$" + (cabinet.Data_Start - 1) + ")", "[序号]");
                        dicSpecial.Add("=SUM(" + totalPriceLetter + (cabinet.Data_Start - 1) + ":INDEX(" + totalPriceLetter + ":" + totalPriceLetter + ",ROW()-1))", "[总价小计]");
                        dicSpecial.Add("=SUM(" + costLetter + (cabinet.Data_Start - 1) + ":INDEX(" + costLetter + ":" + costLetter + ",ROW()-1))", "[成本总价小计]");
                        dicSpecial.Add("=SUM(" + singlecostLetter + (cabinet.Data_Start - 1) + ":INDEX(" + singlecostLetter + ":" + singlecostLetter + ",ROW()-1))", "[按元件计费]");
                        // The shift passed is 2 - Reserve_Start, so that Reserve_Start plus the
                        // shift equals 2, the 1-based number of editor row index 1. With
                        // Reserve_Start 20 the shift is -18. The sequence column keeps numeric
                        // values, and the three total columns have them blanked through fillZero.
                        if (fpColumnIndex == sheet.UsedRange.Row)
                            SetFormula(fpRowIndex, fpColumnIndex - 1, sheetRowIndex, fpColumnIndex, sheet, false, 2 - cabinet.Reserve_Start, dicSpecial);
                        else
                            SetFormula(fpRowIndex, fpColumnIndex - 1, sheetRowIndex, fpColumnIndex, sheet, true, 2 - cabinet.Reserve_Start, dicSpecial);//此处2 - cabinet.Reserve_Start是为了shift公式
                    }
                    else if (fpColumnIndex == CabinetColumn.market_PriceColumn||
                        fpColumnIndex == CabinetColumn.market_PriceColumn ||
                        fpColumnIndex == CabinetColumn.costPriceColumn||
                        fpColumnIndex == CabinetColumn.numbersColumn)
                    {
                        // The market price, cost price and quantity columns also pass fillZero, so
                        // plain numbers typed in Excel are blanked and only text and formulas
                        // reach the template.
                        SetFormula(fpRowIndex, fpColumnIndex - 1, sheetRowIndex, fpColumnIndex, sheet, true, 2 - cabinet.Reserve_Start, null);
                    }

                    else
                    {
                        // Every other column copies its formula or its value without blanking
                        // numbers.
                        SetFormula(fpRowIndex, fpColumnIndex - 1, sheetRowIndex, fpColumnIndex, sheet, false, 2 - cabinet.Reserve_Start, null);
                    }
                    #endregion
                }
                fpRowIndex++;
            }
            // RowCount is trimmed to the rows written, so any rows left over from earlier content
            // are dropped.
            fpSpread1_Sheet1.RowCount = fpRowIndex;
            // Each column is sized to fit its widest content after all rows are filled.
            for (int i = 0; i < fpSpread1_Sheet1.ColumnCount; i++)
            {
                fpSpread1_Sheet1.Columns[i].Width= fpSpread1_Sheet1.Columns[i].GetPreferredWidth();
            }
            //当excel公式表中不存在总价小计时且非当前公式时删除
            if (sumtotalsum != 2)
            {
                row.Visible = false;
            }
        }
        /// <summary>
        /// Copies one Excel cell into one editor cell. A formula becomes either its placeholder
        /// from specialDic or the text returned by CommonHelper.FormulaIndexing with the shift
        /// applied. A non-formula value is copied as text, or blanked when fillZero is set and the
        /// value parses as a number. Formulas are written as cell Value text, not as editor
        /// formulas.
        /// </summary>
        private void SetFormula(int fpRowIndex, int fpColumnIndex, int sheetRowIndex, int sheetColumnIndex, Worksheet sheet, bool fillZero, int shift, Dictionary<string, string> specialDic)
        {
            //添加原公式到公式编辑器
            object formulaText = ((Range)sheet.Cells[sheetRowIndex, sheetColumnIndex]).Formula;
            // The quantity column always takes the value path below, even when it holds a formula,
            // so the computed quantity is copied and the formula is not.
            if (formulaText != null && formulaText.ToString().StartsWith("=") && sheetColumnIndex != CabinetColumn.numbersColumn)
            {
                // A formula that contains the P-column running-sum pattern is cut at its first
                // '*'. This lets a subtotal that was multiplied by a factor still match its
                // placeholder: "=SUM(P17:INDEX(P:P,ROW()-1))*1.05" becomes
                // "=SUM(P17:INDEX(P:P,ROW()-1))".
                if (formulaText.ToString().Contains(":INDEX(P:P,ROW()-1))"))
                {
                    formulaText = formulaText.ToString().Split(new char[] { '*' })[0];
                }
                // The lookup needs the exact text, so a formula that differs even in spacing or in
                // a row number falls through to FormulaIndexing.
                if (specialDic != null && specialDic.ContainsKey(formulaText.ToString()))
                {
                    fpSpread1_Sheet1.Cells[fpRowIndex, fpColumnIndex].Value = specialDic[formulaText.ToString()];
                    fpSpread1_Sheet1.Cells[fpRowIndex, fpColumnIndex].ForeColor = Color.Brown;
                    //excel公式表中总价小计标记
                    if (specialDic[formulaText.ToString()] == "[总价小计]" || specialDic[formulaText.ToString()] == "[成本总价小计]")
                    {
                        // Only the two total subtotal placeholders are counted. The sequence and
                        // per-component placeholders are not.
                        sumtotalsum++;
                    }
                }
                else
                {
                    // The placeholder and the indexed formula are both stored as brown or plain
                    // Value text. Text2Formula later turns text that starts with "=" into real
                    // formulas while rows are being changed.
                    fpSpread1_Sheet1.Cells[fpRowIndex, fpColumnIndex].Value = CommonHelper.FormulaIndexing(formulaText.ToString(), shift);
                }
            }
            else
            {
                //mult单重的excel公式是=R20*X*X20,直接发给Spread时X20还是会被理解为公式,因此直接写入单元格的值
                Object temp = ((Range)sheet.Cells[sheetRowIndex, sheetColumnIndex]).Value;
                // When TryParse fails, tempdouble stays 0. That value is only used as the out
                // target, so numbers with text around them keep their text.
                double tempdouble = 0;
                // As an example, "12.5" in a price column with fillZero is blanked, while "待定" in
                // the same column is copied as it is.
                if (fillZero && temp != null && Double.TryParse(temp.ToString(), out tempdouble))
                {
                    fpSpread1_Sheet1.Cells[fpRowIndex, fpColumnIndex].Value = "";
                }
                else
                {
                    fpSpread1_Sheet1.Cells[fpRowIndex, fpColumnIndex].Value = temp == null ? "" : temp.ToString();
                }
            }
        }
        /// <summary>
        /// Adds one grid row per stored group of this form's kind, in the order ProjectFeeHelper
        /// returns them. The default group gets a key image in column 1 and read-only cells 3 and 5
        /// so that it cannot be re-defaulted or deleted through the click dispatcher. Button images
        /// in cells 3 to 5 are only drawn for the selected row, by the selection handler.
        /// </summary>
        private void GetFormulaGroupList(DataGridView superGridControl)
        {
            List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
            foreach (FormulaGroup f in projectFee)
            {
                // Any exception while building one group's row is swallowed, so that group is
                // simply missing from the grid while the rest are still listed.
                try
                {
                    if (f.IsFormula != IsFormula)
                    {
                        continue;
                    }
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = f.Name;
                    row.Cells.Add(textcellX);
                    DataGridViewImageCell imgcell = new DataGridViewImageCell();
                    if (f.IsDefault == "1")
                    {
                        imgcell.Value = ExcelAddIn4Scm.Properties.Resources.key;
                        row.Cells.Add(imgcell);
                    }
                    else
                    {
                        textcellX = new DataGridViewTextBoxCell();
                        textcellX.Value = "";
                        row.Cells.Add(textcellX);
                    }
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = f.Guid;
                    row.Cells.Add(textcellX);
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = "";
                    row.Cells.Add(textcellX);
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = "";
                    row.Cells.Add(textcellX);
                    textcellX = new DataGridViewTextBoxCell();
                    textcellX.Value = "";
                    row.Cells.Add(textcellX);
                    if (f.IsDefault == "1")
                    {
                        row.Cells[3].ReadOnly = true;
                        row.Cells[5].ReadOnly = true;
                    }
                    superGridControl.Rows.Add(row);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 调整当前箱柜公式事件
        /// </summary>
        public event Action<string, bool> UpdateCurrentCabinetFormulaClick;
        /// <summary>
        /// 调整当前页公式事件
        /// </summary>
        public event Action<string, bool> UpdateCurrentSheetFormulaClick;
        /// <summary>
        /// 调整所有箱柜公式事件
        /// </summary>
        public event Action<string, bool> UpdateAllSheetsFormulaClick;
        /// <summary>
        /// 更新公式按钮点击句柄
        /// </summary>
        private void UpdateFormula_Click(object sender, EventArgs e)
        {
            // Exactly one row must be selected. The guid read from cell 2 picks the file to save
            // before any update event is raised.
            if (superGridControl1.SelectedRows.Count == 1 && superGridControl1.SelectedRows[0].Index < this.superGridControl1.Rows.Count)
            {
                string guid = superGridControl1.SelectedRows[0].Cells[2].Value.ToString();
                if (guid != "")
                {
                    // The editor is saved to the group's file first, so the handlers of the update
                    // events read the edits just made, not the last autosave.
                    fpSpread1.Save(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + guid + ".xml"), false);
                    Globals.ThisAddIn.Application.StatusBar = "正在更新...";
                    RibbonScm.mInstance.isPasteBOM = true;
                    // The three buttons share this handler, and the sender decides which single
                    // event is raised. An event with no subscriber does nothing, and the form
                    // still closes.
                    if (sender == UpdateCurrentCabinetFormula)
                    {
                        if (UpdateCurrentCabinetFormulaClick != null)
                        {
                            UpdateCurrentCabinetFormulaClick(guid, true);
                        }
                    }
                    else if (sender == UpdateCurrentSheetFormula)
                    {
                        if (UpdateCurrentSheetFormulaClick != null)
                        {
                            UpdateCurrentSheetFormulaClick(guid, true);
                        }
                    }
                    else if (sender == UpdateAllSheetsFormula)
                    {
                        if (UpdateAllSheetsFormulaClick != null)
                        {
                            UpdateAllSheetsFormulaClick(guid, true);
                        }
                    }
                    RibbonScm.mInstance.SetExcelStatusBarText();//调整公式时状态显示问题

                    RibbonScm.mInstance.isPasteBOM = true;
                    // UpdateFormulaTable.isMistaken is read after the event handlers return. When
                    // it is set, the form stays open so the user can correct the group.
                    if (!UpdateFormulaTable.isMistaken)
                    {
                        this.Hide();
                        this.Close();
                    }
                }
            }
            else
            {
                PrivUtilTools.MessageBoxShowInformation("请选择一个公式组");
            }
        }

        /// <summary>
        /// Marks the clicked group as the only default across all stored groups of both kinds.
        /// defaultfg keeps the last group that was default before the click, so its grid row can be
        /// reset. The list is saved after the grid is redrawn, and the ribbon key image then moves
        /// to the button that matches this form's kind.
        /// </summary>
        private void SetDefaultBtn_Click(object sender, DataGridViewCellEventArgs e)
        {
            FormulaGroup defaultfg = null;
            List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
            foreach (FormulaGroup f in projectFee)
            {
                if (f.IsDefault == "1")
                {
                    defaultfg = f;
                    f.IsDefault = "0";
                }
                if (f.Guid == superGridControl1.Rows[e.RowIndex].Cells[2].Value.ToString())
                {
                    f.IsDefault = "1";
                }
            }
            // The CellValueChanged handler is detached while cells are replaced so that the swaps
            // do not trigger the rename-or-create logic.
            this.superGridControl1.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
            this.superGridControl1.BeginEdit(true);
            for (int i = 0; i < superGridControl1.Rows.Count; i++)
            {
                DataGridViewRow row = superGridControl1.Rows[i];
                string guid = row.Cells[2].Value.ToString();
                // The previous default's marker and buttons become empty, editable text cells, so
                // its row can again be set as default or deleted once the selection handler
                // redraws the buttons.
                if (defaultfg != null && defaultfg.Guid == guid)
                {
                    DataGridViewTextBoxCell textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[1] = textcellrow1;
                    textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[3] = textcellrow1;
                    row.Cells[3].ReadOnly = false;
                    textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[5] = textcellrow1;
                    row.Cells[5].ReadOnly = false;
                }
                // The clicked row gets the key marker and read-only default and delete images. The
                // click dispatcher then ignores those two buttons for this row.
                if (row.Index == e.RowIndex)
                {
                    DataGridViewImageCell imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.key;
                    row.Cells[1] = imgcell;
                    imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DefaultBtn1;
                    row.Cells[3] = imgcell;
                    row.Cells[3].ReadOnly = true;
                    imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DeleteBtn1;
                    row.Cells[5] = imgcell;
                    row.Cells[5].ReadOnly = true;
                }
            }
            this.superGridControl1.EndEdit();

            this.superGridControl1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
            ProjectFeeHelper.SaveFormulaGroupList(projectFee);
            if (IsFormula == "1")
            {
                RibbonScm.mInstance.SetButton_Image("button4", ExcelAddIn4Scm.Properties.Resources.key, false);
                RibbonScm.mInstance.SetButton_Image("btnFormula", null, false);
            }
            else
            {
                RibbonScm.mInstance.SetButton_Image("btnFormula", ExcelAddIn4Scm.Properties.Resources.key, false);
                RibbonScm.mInstance.SetButton_Image("button4", null, false);
            }
        }
        /// <summary>
        /// Copies a group as a new group with a fresh guid and the name suffix " - 副本", then copies
        /// its XML file when one exists. The Guid.Empty row has no stored entry, so a temporary
        /// group named "当前公式" is made for it and its file from SetCurrentFormulaForm is copied.
        /// DisplayOrder is the count plus one, so with four groups stored the copy gets "5".
        /// </summary>
        private void CloneBtn_Click(object sender, DataGridViewCellEventArgs e)
        {
            string varguid = superGridControl1.Rows[e.RowIndex].Cells[2].Value.ToString();
            FormulaGroup cloneitem = null;
            List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
            if (varguid == Guid.Empty.ToString())
            {
                cloneitem = new FormulaGroup
                {
                    Name = "当前公式",
                    Guid = varguid
                };
            }
            else
            {
                foreach (FormulaGroup f in projectFee)
                {
                    if (f.Guid == varguid)
                    {
                        cloneitem = f;
                        break;
                    }
                }
            }
            // cloneitem stays null only when the grid row's guid is not in the stored list, and
            // then nothing happens.
            if (cloneitem != null)
            {
                this.superGridControl1.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);

                DataGridViewRow rs = new DataGridViewRow();
                string fgname = cloneitem.Name + " - 副本";
                DataGridViewTextBoxCell textcell = new DataGridViewTextBoxCell();
                textcell.Value = fgname;
                rs.Cells.Add(textcell);
                textcell = new DataGridViewTextBoxCell();
                textcell.Value = "";
                rs.Cells.Add(textcell);
                string strClone = System.Guid.NewGuid().ToString();
                textcell = new DataGridViewTextBoxCell();
                textcell.Value = strClone;
                rs.Cells.Add(textcell);
                textcell = new DataGridViewTextBoxCell();
                textcell.Value = "";
                rs.Cells.Add(textcell);
                textcell = new DataGridViewTextBoxCell();
                textcell.Value = "";
                rs.Cells.Add(textcell);
                textcell = new DataGridViewTextBoxCell();
                textcell.Value = "";
                rs.Cells.Add(textcell);
                superGridControl1.Rows.Insert(superGridControl1.Rows.Count, rs);
                // The copy is never the default and takes this form's kind, so it appears in this
                // grid on the next load.
                FormulaGroup newFormulaGroup = new FormulaGroup { DisplayOrder = (projectFee.Count + 1).ToString(), Guid = strClone, IsDefault = "0", Name = fgname, IsFormula = IsFormula };
                projectFee.Add(newFormulaGroup);
                ProjectFeeHelper.SaveFormulaGroupList(projectFee);
                if (File.Exists(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + cloneitem.Guid + ".xml")))
                {
                    // File.Copy does not overwrite, but the target name uses a newly generated
                    // guid.
                    File.Copy(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + cloneitem.Guid + ".xml"), Path.Combine(ProjectFeeHelper.basePath, "Formula_" + strClone + ".xml"));
                }
                this.superGridControl1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
            }
        }
        /// <summary>
        /// Removes the first stored group whose guid matches the clicked row, along with its XML
        /// file, then removes the grid row and selects row 0. If no stored group matches, the list
        /// is saved unchanged and the grid row is still removed.
        /// </summary>
        private void DeleteBtn_Click(object sender, DataGridViewCellEventArgs e)
        {
            List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
            for (int i = 0; i < projectFee.Count; i++)
            {
                if (projectFee[i].Guid == superGridControl1.Rows[e.RowIndex].Cells[2].Value.ToString())
                {
                    if (File.Exists(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + projectFee[i].Guid + ".xml")))
                    {
                        File.Delete(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + projectFee[i].Guid + ".xml"));
                    }
                    projectFee.RemoveAt(i);
                    break;
                }
            }
            ProjectFeeHelper.SaveFormulaGroupList(projectFee);
            superGridControl1.Rows.RemoveAt(e.RowIndex);
            superGridControl1.Rows[0].Selected = true;
        }
        /// <summary>
        /// Redraws the button images and loads the selected group into the editor. Cells 3 to 5 of
        /// every full row are first reset to blank text, so the buttons only appear on the selected
        /// row. A group without a file resets the editor. A row whose name is empty leaves the
        /// editor as it was.
        /// </summary>
        private void superGridControl1_SelectionChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in superGridControl1.Rows)
            {
                if (row.Cells.Count > 5)
                {
                    DataGridViewTextBoxCell textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[3] = textcellrow1;
                    textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[4] = textcellrow1;
                    textcellrow1 = new DataGridViewTextBoxCell();
                    textcellrow1.Value = "";
                    row.Cells[5] = textcellrow1;
                }
            }
            if (superGridControl1.SelectedRows.Count == 1 && superGridControl1.SelectedRows[0].Cells[2].Value != null)
            {
                if (superGridControl1.SelectedRows[0].Cells[0].Value != null && superGridControl1.SelectedRows[0].Cells[0].Value.ToString() != "")
                {
                    string guid = superGridControl1.SelectedRows[0].Cells[2].Value.ToString();
                    if (File.Exists(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + guid + ".xml")))
                    {
                        fpSpread1.Open(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + guid + ".xml"));
                        //更新单元格的总行数为单元格的RowCount，以去掉工作单元的多余行，从而解决行位置偏差的问题
                        fpSpread1.Sheets[0].RowCount = fpSpread1.Sheets[0].GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;

                        //如果发现类别列不存在，则建立类别列
                        if (fpSpread1.Sheets[0].ColumnCount < CabinetColumn.typeColumn)
                        {
                            fpSpread1.Sheets[0].ColumnCount = CabinetColumn.typeColumn;
                            fpSpread1.Sheets[0].Cells[0, CabinetColumn.typeColumn - 1].Value = "类别";
                            fpSpread1.Sheets[0].Cells[0, CabinetColumn.typeColumn - 1].BackColor = Color.Brown;
                            for (int rowIndex = 2; rowIndex < fpSpread1.Sheets[0].RowCount - 2; rowIndex++)
                            {
                                //添加类别列公式,如果公式为位置发生变化，需要适时手动更改
                                fpSpread1.Sheets[0].Cells[rowIndex, CabinetColumn.typeColumn - 1].Value = "=类别(B" + (rowIndex + 1) + ")";
                            }
                        }
                        //根据tab的类别进行填充
                        this.superTabStrip1_SelectedIndexChanged(null, null);
                    }
                    else
                    {
                        fpSpread1.Reset();
                    }
                }
            }
            else
            {
                fpSpread1.Reset();
            }
            // The scroll bar, split box and edit mode settings are set again after each load or
            // reset, because Open and Reset can replace them.
            fpSpread1.HorizontalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
            fpSpread1.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
            fpSpread1.ColumnSplitBoxPolicy = SplitBoxPolicy.Never;
            fpSpread1.RowSplitBoxPolicy = SplitBoxPolicy.Never;
            fpSpread1.EditModeReplace = true;
            if (superGridControl1.SelectedRows.Count == 1)
            {
                DataGridViewRow row = this.superGridControl1.SelectedRows[0];
                if (row.Cells.Count > 5)
                {
                    DataGridViewImageCell imgcell = new DataGridViewImageCell();
                    // Images with the "1" suffix are shown for the current-formula row and for the
                    // default row, which has a non-empty marker in cell 1. These are the images
                    // that the other methods pair with read-only cells.
                    if ((row.Cells[0].Value != null && row.Cells[0].Value == "当前公式")
                        || (row.Cells[1].Value != null && !string.IsNullOrEmpty(row.Cells[1].Value.ToString())))
                    {
                        imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DefaultBtn1;
                    }
                    else
                    {
                        imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DefaultBtn;
                    }
                    row.Cells[3] = imgcell;
                    imgcell = new DataGridViewImageCell();
                    imgcell.Value = ExcelAddIn4Scm.Properties.Resources.CloneBtn;
                    row.Cells[4] = imgcell;
                    imgcell = new DataGridViewImageCell();
                    if ((row.Cells[0].Value != null && row.Cells[0].Value.ToString() == "当前公式")
                        || (row.Cells[1].Value != null && !string.IsNullOrEmpty(row.Cells[1].Value.ToString())))
                    {
                        imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DeleteBtn1;
                    }
                    else
                    {
                        imgcell.Value = ExcelAddIn4Scm.Properties.Resources.DeleteBtn;
                    }
                    row.Cells[5] = imgcell;
                }
            }
        }
        /// <summary>
        /// Autosaves the whole editor to the selected group's file after each cell change, and the
        /// insert and delete handlers call it once after their edits. A selected row with an empty
        /// name is not saved.
        /// </summary>
        private void fpSpread1_Change(object sender, ChangeEventArgs e)
        {
            if (superGridControl1.SelectedRows[0].Index < this.superGridControl1.Rows.Count && superGridControl1.SelectedRows[0].Cells[0].Value.ToString() != "")
            {
                object value = superGridControl1.SelectedRows[0].Cells[2].Value;
                if (value != null && value.ToString() != null)
                {
                    fpSpread1.Save(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + value.ToString() + ".xml"), false);
                }
            }
        }
        /// <summary>
        /// Selecting row 0 on load fires the selection handler, which loads that group into the
        /// editor.
        /// </summary>
        private void frmAdjustBomByFormula_Load(object sender, EventArgs e)
        {
            if (superGridControl1.Rows.Count > 0)
            {
                superGridControl1.Rows[0].Selected = true;
            }
        }
        /// <summary>
        /// Handles edits to the name column. When the row has a guid, every stored group with that
        /// guid is renamed and the list is saved. When the guid cell is empty, a new non-default
        /// group is created with a fresh guid, and that guid is written back into cell 2. The
        /// handler is detached during the edit so that this write does not call it again.
        /// </summary>
        private void superGridControl1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.superGridControl1.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
            if (superGridControl1.Rows[e.RowIndex].Cells[2].Value != null)
            {
                List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
                foreach (FormulaGroup f in projectFee)
                {
                    if (f.Guid == superGridControl1.Rows[e.RowIndex].Cells[2].Value.ToString())
                    {
                        if (superGridControl1.Rows[e.RowIndex].Cells[0].Value != null)
                        {
                            f.Name = superGridControl1.Rows[e.RowIndex].Cells[0].Value.ToString();
                        }
                    }
                }
                ProjectFeeHelper.SaveFormulaGroupList(projectFee);
            }
            else
            {
                List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList();
                FormulaGroup defaultfg = new FormulaGroup { DisplayOrder = (projectFee.Count + 1).ToString(), Guid = System.Guid.NewGuid().ToString(), IsDefault = "0", Name = superGridControl1.Rows[e.RowIndex].Cells[0].Value.ToString() };
                superGridControl1.Rows[e.RowIndex].Cells[2].Value = defaultfg.Guid;
                projectFee.Add(defaultfg);
                ProjectFeeHelper.SaveFormulaGroupList(projectFee);
                superTabStrip1_SelectedIndexChanged(null, null);
            }
            this.superGridControl1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellValueChanged);
        }
        /// <summary>
        /// Inserts a row in the editor at the active row. Change is detached so the intermediate
        /// states are not autosaved. Text2Formula turns "=" text into real formulas for the
        /// duration of the row operation, and Formula2Text turns them back into text afterwards.
        /// current holds the name in the active row, and next holds the name in the row above it.
        /// </summary>
        private void InsertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fpSpread1.Change -= new ChangeEventHandler(fpSpread1_Change);
            this.Text2Formula();
            string current = "";
            string next = "";
            if (CabinetColumn.nameColumn > 0 && fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.nameColumn && fpSpread1.ActiveSheet.ActiveRowIndex > 0)
            {
                if (fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.nameColumn - 1].Value != null)
                    current = fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.nameColumn - 1].Value.ToString();
                if (fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex - 1, CabinetColumn.nameColumn - 1].Value != null)
                    next = fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex - 1, CabinetColumn.nameColumn - 1].Value.ToString();
            }
            // A new row must not come between a total row and the row that should sit directly
            // above it. When the active row is "合计" without "元件小计" above it, or "单台合计" without
            // "合计" above it, a row is added at the index above the active row and filled from the
            // active row with CopyRange.
            if (CabinetColumn.nameColumn > 0 && fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.nameColumn
                && ((current == "合计" && next != "元件小计") || (current == "单台合计" && next != "合计")))
            {
                fpSpread1.ActiveSheet.Rows.Add(fpSpread1.ActiveSheet.ActiveRowIndex - 1, 1);
                fpSpread1.ActiveSheet.CopyRange(fpSpread1.ActiveSheet.ActiveRowIndex, 0, fpSpread1.ActiveSheet.ActiveRowIndex - 1, 0, 1, fpSpread1.ActiveSheet.ColumnCount, false);
                for (int i = 0; i < fpSpread1.ActiveSheet.ColumnCount; i++)
                {
                    string formula = fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, i].Formula;
                    object value = fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, i].Value;
                    // After the copy, plain values are emptied and only formulas and the "[序号]"
                    // placeholder remain, so the inserted line is a template row without data.
                    if (string.IsNullOrEmpty(formula) && value != null && value.ToString().Trim() != "[序号]")
                    {
                        fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, i].Value = null;
                    }
                }
                //插入行单总价单元格为空计算为0问题
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalPriceColumn)
                {
                    // The total-price cell is cleared of both formula and value and coloured
                    // black, so it no longer carries the copied subtotal formula.
                    fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalPriceColumn - 1].Formula = "";
                    fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalPriceColumn - 1].Value = "";
                    fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalPriceColumn - 1].ForeColor = Color.Black;
                }
                fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, 0].ForeColor = Color.Brown;
            }
            else
            {
                // Normal case: a blank row is added at the active index and seeded with the brown
                // "[序号]" sequence placeholder in column 0, with an empty total-price cell.
                fpSpread1.ActiveSheet.Rows.Add(fpSpread1.ActiveSheet.ActiveRowIndex, 1);
                fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, 0].Value = "[序号]";
                fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, 0].ForeColor = Color.Brown;
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalPriceColumn)
                {
                    fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalPriceColumn - 1].Value = "";
                }
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalCostPriceColumn)//当公式添加总价小计列时
                {
                    // When a "合计" row exists below the new row and the sheet has both total
                    // columns, the cost-total cell of the new row gets a formula built from the
                    // string of its total-price cell with '$' signs removed.
                    int hejiRow = GetHejiRow("合计");
                    if (hejiRow > -1 && fpSpread1.ActiveSheet.ActiveRowIndex < hejiRow)//插入行在合计行上边
                    {
                        if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalPriceColumn)//且含有总价列，总价小计应该含有，给总价小计设定公式
                        {
                            fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalCostPriceColumn - 1].Formula
                                = fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, CabinetColumn.totalPriceColumn - 1].ToString().Replace("$", "");
                        }
                    }
                }
            }
            #region 插入行判断是否在合计或单台合计的位置
            // Insertion just below "元件小计" and above "合计" has to widen the one-row sums. With
            // active index 7 and column label L, a total formula "SUM(L7:L7)" in the next row
            // becomes "SUM(L7:L8)". Formulas have no leading "=" at this point because
            // Text2Formula strips it, and ToUpper makes the comparison case-insensitive.
            if (current == "合计" && next == "元件小计")//如果行上边是元件小计，并且上一行是本元件的第一行(因为不是第一行，已经被插入到合计行上边)
            {
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalPriceColumn)//当插入在"元件小计"之下，"合计"之上时，更改合计行的公式
                {
                    string sTotalPriceCol = fpSpread1.ActiveSheet.Columns[CabinetColumn.totalPriceColumn - 1].Label;
                    FarPoint.Win.Spread.Cell cell = this.fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex + 1, CabinetColumn.totalPriceColumn - 1];
                    if (cell.Formula.ToUpper() == "SUM(" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ")")
                    {
                        string formula = "SUM(" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sTotalPriceCol + (fpSpread1.ActiveSheet.ActiveRowIndex + 1) + ")";
                        fpSpread1.ActiveSheet.SetFormula(fpSpread1.ActiveSheet.ActiveRowIndex + 1, CabinetColumn.totalPriceColumn - 1, formula);
                    }
                }
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalCostPriceColumn)//当插入在"元件小计"之下，"合计"之上时，更改单台合计行的总价小计公式
                {

                    // The cost-total sum is widened in the same way, but on the "单台合计" row, which
                    // GetHejiRow finds by searching from the bottom.
                    string sCostPriceCol = fpSpread1.ActiveSheet.Columns[CabinetColumn.totalCostPriceColumn - 1].Label;
                    int hejiRow = GetHejiRow("单台合计");
                    Cell cell = this.fpSpread1.ActiveSheet.Cells[hejiRow, CabinetColumn.totalCostPriceColumn - 1];
                    if (cell.Formula.ToUpper() == "SUM(" + sCostPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sCostPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ")")
                    {
                        string formula = "SUM(" + sCostPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sCostPriceCol + (fpSpread1.ActiveSheet.ActiveRowIndex + 1) + ")";
                        fpSpread1.ActiveSheet.SetFormula(hejiRow, CabinetColumn.totalCostPriceColumn - 1, formula);
                    }
                }
            }
            // When the new row lands between "合计" and "单台合计", the total-price sum on the following
            // row is widened from one row to two in the same way.
            if (current == "单台合计" && next == "合计")//如果行上边是"合计"，获取"合计"行的下一行,添加总价小计公式
            {
                //判断当时添加列的时候是否添加有总价小计列
                if (fpSpread1.ActiveSheet.Columns.Count >= CabinetColumn.totalPriceColumn)
                {
                    string sTotalPriceCol = fpSpread1.ActiveSheet.Columns[CabinetColumn.totalPriceColumn - 1].Label;

                    Cell cell = this.fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex + 1, CabinetColumn.totalPriceColumn - 1];
                    if (cell.Formula.ToUpper() == "SUM(" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ")")
                    {
                        string formula = "SUM(" + sTotalPriceCol + fpSpread1.ActiveSheet.ActiveRowIndex + ":" + sTotalPriceCol + (fpSpread1.ActiveSheet.ActiveRowIndex + 1) + ")";
                        fpSpread1.ActiveSheet.SetFormula(fpSpread1.ActiveSheet.ActiveRowIndex + 1, CabinetColumn.totalPriceColumn - 1, formula);
                    }
                }
            }
            #endregion
            //插入行之后一定要将插入行数据处理
            for (int i = 0; i < fpSpread1.ActiveSheet.ColumnCount; i++)
            {
                fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, i].Locked = false;
                fpSpread1.ActiveSheet.Cells[fpSpread1.ActiveSheet.ActiveRowIndex, i].BackColor = Color.White;
            }
            this.Formula2Text();
            fpSpread1.Change += new ChangeEventHandler(fpSpread1_Change);
            // One explicit call saves the finished insert, because Change was detached for the
            // whole operation.
            fpSpread1_Change(null, null);
        }
        /// <summary>
        /// Removes the active editor row. The same text-to-formula round trip runs around the
        /// removal, and one save follows once the handler is attached again.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fpSpread1.Change -= new ChangeEventHandler(fpSpread1_Change);
            this.Text2Formula();
            fpSpread1.ActiveSheet.Rows.Remove(fpSpread1.ActiveSheet.ActiveRowIndex, 1);
            this.Formula2Text();
            fpSpread1.Change += new ChangeEventHandler(fpSpread1_Change);
            fpSpread1_Change(null, null);
        }
        /// <summary>
        /// Turns every cell whose text starts with "=" (leading spaces allowed) into a real editor
        /// formula without the leading '=' signs. For example, text "=SUM(L2:L5)" becomes formula
        /// "SUM(L2:L5)". Formula2Text must follow before the editor is handed back to the user.
        /// </summary>
        private void Text2Formula()
        {
            for (int i = 0; i < fpSpread1.ActiveSheet.RowCount; i++)
            {
                for (int j = 0; j < fpSpread1.ActiveSheet.ColumnCount; j++)
                {
                    string text = fpSpread1.ActiveSheet.GetText(i, j);
                    if (text.Trim().StartsWith("="))
                    {
                        fpSpread1.ActiveSheet.SetFormula(i, j, text.TrimStart(new char[] { '=' }));
                    }
                }
            }
        }
        /// <summary>
        /// Reverses Text2Formula. Each formula is cleared and its text with a leading "=" is
        /// written back as the cell value, so the editor shows and stores formulas as plain text
        /// again.
        /// </summary>
        private void Formula2Text()
        {
            for (int i = 0; i < fpSpread1.ActiveSheet.RowCount; i++)
            {
                for (int j = 0; j < fpSpread1.ActiveSheet.ColumnCount; j++)
                {
                    string formula = fpSpread1.ActiveSheet.GetFormula(i, j);
                    if (!string.IsNullOrEmpty(formula))
                    {
                        fpSpread1.ActiveSheet.SetFormula(i, j, "");
                        fpSpread1.ActiveSheet.SetText(i, j, "=" + formula);
                    }
                }
            }
        }
        /// <summary>
        /// Makes the clicked row the active row and selects it across all columns, because insert
        /// and delete act on ActiveRowIndex. The context menu is attached here, so no menu appears
        /// until a cell has been clicked.
        /// </summary>
        private void fpSpread1_CellClick(object sender, CellClickEventArgs e)
        {
            fpSpread1.ActiveSheet.ActiveRowIndex = e.Row;//确定了活动行
            //公式组编辑，右击选中行是基于活动行，让右击选中行是活动行
            fpSpread1.ActiveSheet.AddSelection(e.Row, 0, 1, fpSpread1.ActiveSheet.ColumnCount);
            fpSpread1.ContextMenuStrip = contextMenuStrip1;
        }
        /// <summary>
        /// Minimal-view hiding, run through Invoke on the editor's thread. Each CabinetColumn
        /// number is 1-based, so column n is hidden as index n - 1 and only when Columns.Count is
        /// at least n: total price 12 needs 12 columns and hides index 11. When a "合计" row exists,
        /// every row below it is hidden, and the header row and the "合计" row are locked.
        /// </summary>
        private void HideColumnsLevel1()
        {
            this.fpSpread1.Invoke(new EventHandler(delegate
            {
                SheetView view = fpSpread1.Sheets[0];
                //隐藏第一列
                view.Columns[0].Visible = false;
                if (view.Columns.Count >= CabinetColumn.numbersColumn)
                {
                    view.Columns[CabinetColumn.numbersColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.market_PriceColumn)
                {
                    view.Columns[CabinetColumn.market_PriceColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.costPriceColumn)
                {
                    view.Columns[CabinetColumn.costPriceColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.totalPriceColumn)
                {
                    view.Columns[CabinetColumn.totalPriceColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.totalCostPriceColumn)
                {
                    view.Columns[CabinetColumn.totalCostPriceColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.nameColumn)
                {
                    view.Columns[CabinetColumn.nameColumn - 1].Width = 200;
                }
                //加载极简公式组，如果存在“合计”行，则后面不管是什么都不显示，并且“序号”为锁定状态
                if (view.Columns.Count >= CabinetColumn.nameColumn)//增加合计行
                {
                    int hejiRow = GetHejiRow("合计");
                    if (hejiRow > -1)
                    {
                        for (int i = hejiRow + 1; i < view.RowCount; i++)
                        {
                            view.Rows[i].Visible = false;
                        }
                        if (view.RowCount > 1)
                        {
                            fpSpread1_Sheet1.Rows[0].Locked = true;
                        }
                        fpSpread1_Sheet1.Rows[hejiRow].Locked = true;
                        fpSpread1_Sheet1.Cells[hejiRow, CabinetColumn.nameColumn - 1].BackColor = Color.Silver;
                    }
                }
            }));
        }

        /// <summary>
        /// Detail-view hiding: removes the descriptive and pricing columns that exist. When the
        /// sheet has data rows, it locks the header row in silver and locks the total and
        /// cost-total cells of the first data row in silver, so those fixed parts cannot be edited.
        /// </summary>
        private void HideColumnsLevel2()
        {
            this.fpSpread1.Invoke(new EventHandler(delegate
            {
                SheetView view = fpSpread1.Sheets[0];
                if (view.Columns.Count >= CabinetColumn.modelColumn)
                {
                    view.Columns[CabinetColumn.modelColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.manufacturerColumn)
                {
                    view.Columns[CabinetColumn.manufacturerColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.unitColumn)
                {
                    view.Columns[CabinetColumn.unitColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.remarkColumn)
                {
                    view.Columns[CabinetColumn.remarkColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.quotingDiscountColumn)
                {
                    view.Columns[CabinetColumn.quotingDiscountColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.marked_PriceColumn)
                {
                    view.Columns[CabinetColumn.marked_PriceColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.discountColumn)
                {
                    view.Columns[CabinetColumn.discountColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.feeColumn)
                {
                    view.Columns[CabinetColumn.feeColumn - 1].Visible = false;
                }
                if (view.Columns.Count >= CabinetColumn.feePriceColumn)
                {
                    view.Columns[CabinetColumn.feePriceColumn - 1].Visible = false;
                }
                if (view.RowCount > 1)
                {
                    view.Rows[0].Locked = true;
                    view.Rows[0].BackColor = Color.Silver;
                    if (view.Columns.Count >= CabinetColumn.totalPriceColumn)
                    {
                        view.Cells[1, CabinetColumn.totalPriceColumn - 1].Locked = true;
                        view.Cells[1, CabinetColumn.totalPriceColumn - 1].BackColor = Color.Silver;
                    }
                    if (view.Columns.Count >= CabinetColumn.totalCostPriceColumn)
                    {
                        view.Cells[1, CabinetColumn.totalCostPriceColumn - 1].Locked = true;
                        view.Cells[1, CabinetColumn.totalCostPriceColumn - 1].BackColor = Color.Silver;
                    }
                }
            }));
        }

        /// <summary>
        /// Makes every editor column visible again, undoing both hiding levels before a fuller view
        /// is applied.
        /// </summary>
        private void ShowColumns()
        {
            this.fpSpread1.Invoke(new EventHandler(delegate
            {
                foreach (FarPoint.Win.Spread.Column column in fpSpread1.Sheets[0].Columns)
                {
                    if (!column.Visible)
                    {
                        column.Visible = true;
                    }
                }
            }));
        }

        /// <summary>
        /// Makes every editor row visible again, including the rows below "合计" that the minimal
        /// view hid.
        /// </summary>
        private void ShowRows()
        {
            this.fpSpread1.Invoke(new EventHandler(delegate
            {
                foreach (Row row in fpSpread1.Sheets[0].Rows)
                {
                    if (!row.Visible)
                    {
                        row.Visible = true;
                    }
                }
            }));
        }
        /// <summary>
        /// Clears the Locked flag on every row. Locks set on single cells, such as the first data
        /// row's total cells in the detail view, are left as they are.
        /// </summary>
        private void Unlock()
        {
            foreach (Row row in fpSpread1.Sheets[0].Rows)
            {
                if (row.Locked)
                {
                    row.Locked = false;
                }
            }
        }
        /// <summary>
        /// Sets the name column back to white for all data rows, undoing the silver shading the
        /// minimal view gives the "合计" name cell.
        /// </summary>
        private void SetBackColor()
        {
            if (fpSpread1.Sheets[0].Columns.Count >= CabinetColumn.nameColumn)
            {
                for (int i = 1; i < fpSpread1.Sheets[0].RowCount; i++)
                {
                    fpSpread1_Sheet1.Cells[i, CabinetColumn.nameColumn - 1].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// 右键菜单打开事件
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Minimal tab: the header and first data row cannot be changed. The last visible row,
            // which is the "合计" row once the rows below it are hidden, allows insert but not
            // delete.
            if (superTabStrip1.SelectedTab == superTabItem1)
            {
                int lastVisibleRow = GetLastVisibleRow();
                if (fpSpread1.ActiveSheet.ActiveRowIndex < 2)
                {
                    InsertToolStripMenuItem.Enabled = false;
                    DeleteToolStripMenuItem.Enabled = false;
                }
                else if (fpSpread1.ActiveSheet.ActiveRowIndex == lastVisibleRow)
                {
                    InsertToolStripMenuItem.Enabled = true;
                    DeleteToolStripMenuItem.Enabled = false;
                }
                else
                {
                    InsertToolStripMenuItem.Enabled = true;
                    DeleteToolStripMenuItem.Enabled = true;
                }
            }
            else if (superTabStrip1.SelectedTab == superTabItem2)
            {
                // Detail tab: the header and first data row are fixed, the last row allows
                // nothing, and the second-to-last row allows insert only, so the two closing rows
                // cannot be deleted.
                if (fpSpread1.ActiveSheet.ActiveRowIndex < 2)
                {
                    InsertToolStripMenuItem.Enabled = false;
                    DeleteToolStripMenuItem.Enabled = false;
                }
                else if (fpSpread1.ActiveSheet.ActiveRowIndex == fpSpread1.ActiveSheet.RowCount - 1)
                {
                    InsertToolStripMenuItem.Enabled = false;
                    DeleteToolStripMenuItem.Enabled = false;
                }
                else if (fpSpread1.ActiveSheet.ActiveRowIndex == fpSpread1.ActiveSheet.RowCount - 2)
                {
                    InsertToolStripMenuItem.Enabled = true;
                    DeleteToolStripMenuItem.Enabled = false;
                }
                else
                {
                    InsertToolStripMenuItem.Enabled = true;
                    DeleteToolStripMenuItem.Enabled = true;
                }
            }
            else if (superTabStrip1.SelectedTab == superTabItem3)
            {
                // The full tab places no limits on insert or delete.
                InsertToolStripMenuItem.Enabled = true;
                DeleteToolStripMenuItem.Enabled = true;
            }
        }
        /// <summary>
        /// Returns the index just before the first hidden row, or RowCount - 1 when no row is
        /// hidden. With 12 rows and rows 9 to 11 hidden, it returns 8. The minimal view only ever
        /// hides a block at the end, so in that view this is the last visible row.
        /// </summary>
        private int GetLastVisibleRow()
        {
            int lastvisibleRowIndex = fpSpread1.ActiveSheet.RowCount;
            for (int i = 0; i < fpSpread1.ActiveSheet.RowCount; i++)
            {
                if (!fpSpread1.ActiveSheet.Rows[i].Visible)
                {
                    lastvisibleRowIndex = i;
                    break;
                }
            }
            return lastvisibleRowIndex - 1;
        }
        /// <summary>
        /// Searches the name column from the bottom and returns the last row whose trimmed text
        /// equals key, or -1 when no row matches. With "合计" in rows 5 and 9 it returns 9.
        /// </summary>
        private int GetHejiRow(string key)
        {
            int result = -1;
            for (int i = fpSpread1.ActiveSheet.RowCount - 1; i > -1; i--)
            {
                object value = fpSpread1.ActiveSheet.Cells[i, CabinetColumn.nameColumn - 1].Value;
                if (value != null && value.ToString().Trim() == key)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        private void fpSpread1_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete empties every cell in every selected range, except cells where the cell or
            // its whole row is locked, so the fixed header and total cells are not wiped.
            if (e.KeyCode == Keys.Delete)
            {
                foreach (CellRange c in fpSpread1.ActiveSheet.GetSelections())
                {
                    for (int i = c.Row, j = c.Row + c.RowCount; i < j; i++)
                    {
                        for (int m = c.Column, n = c.Column + c.ColumnCount; m < n; m++)
                        {
                            if (!fpSpread1.ActiveSheet.Cells[i, m].Locked && !fpSpread1.ActiveSheet.Rows[i].Locked)
                            {
                                fpSpread1.ActiveSheet.Cells[i, m].Value = "";
                            }
                        }
                    }
                }
            }
            else if (e.KeyCode == Keys.Back)
            {
                // Backspace only clears the active cell, and it sets the value to null where
                // Delete sets an empty string.
                if (!fpSpread1.ActiveSheet.ActiveCell.Locked && !fpSpread1.ActiveSheet.ActiveCell.Row.Locked)
                {
                    fpSpread1.ActiveSheet.ActiveCell.Value = null;
                }
            }
        }
        /// <summary>
        /// 获取云端文件并下载
        /// </summary>
        private void btnGetClouds_Click(object sender, EventArgs e)
        {
            // Restores this form's kind of formula group from the cloud. The per-user folder is
            // prepared first. Then the cloud FormulaGroup.xml is downloaded, and local groups of
            // this kind and their files are replaced by the cloud ones before the group files are
            // downloaded. Afterwards exactly one default is enforced, the ribbon key image is set,
            // and the form is rebuilt.
            string F_Tenant_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string F_User_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            if (!System.IO.Directory.Exists(PrivUtilTools.userInfoPath))
            {
                System.IO.Directory.CreateDirectory(PrivUtilTools.userInfoPath);
            }
            string tenantID_Path = System.IO.Path.Combine(PrivUtilTools.userInfoPath, F_Tenant_ID);
            if (!System.IO.Directory.Exists(tenantID_Path))
            {
                System.IO.Directory.CreateDirectory(tenantID_Path);
            }
            string F_UserID_Path = System.IO.Path.Combine(tenantID_Path, F_User_ID);
            if (!System.IO.Directory.Exists(F_UserID_Path))
            {
                System.IO.Directory.CreateDirectory(F_UserID_Path);
            }
            string projectFeeXml_Path = System.IO.Path.Combine(F_UserID_Path, "ProjectFeeXml");
            // When the ProjectFeeXml folder for this tenant and user does not exist yet, it is
            // created and seeded from the copy in the application folder, and
            // ProjectFeeHelper.basePath is pointed at it. An existing folder leaves basePath
            // unchanged.
            if (!System.IO.Directory.Exists(projectFeeXml_Path))
            {
                System.IO.Directory.CreateDirectory(projectFeeXml_Path);
                string sys_Path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ProjectFeeXml");
                string[] files = System.IO.Directory.GetFiles(sys_Path);
                foreach (string s in files)
                {
                    string filename = System.IO.Path.GetFileName(s);
                    System.IO.File.Copy(System.IO.Path.Combine(sys_Path, filename), System.IO.Path.Combine(projectFeeXml_Path, filename), true);
                }
                AdjustPriceControl.ProjectFeeHelper.basePath = projectFeeXml_Path;
            }
            // This call fills winnerFilenames with the names of the files stored in the cloud for
            // ProjectFeeXml, and the list is copied to an array here.
            RibbonScm.mInstance.m_DataLayer.GetDownloadWinnerFileAndType(null, "ProjectFeeXml");
            string[] filenames = RibbonScm.mInstance.m_DataLayer.winnerFilenames.ToArray();
            if (filenames != null && filenames.Length > 0)
            {
                //下载云端的公式组列表
                foreach (var item in filenames)
                {
                    if (item == "FormulaGroup.xml")
                    {
                        PrivUtilTools.DownloadWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, item, "ProjectFeeXml");
                        break;
                    }
                }
                //检测是否有此类公式
                int isExt = 0;
                // isExt becomes 1 when the list from GetFormulaGroupList_X holds a group of this
                // kind. For the "0" kind, a group with no kind also counts. Without such a group
                // nothing local is touched and the label reports that no backup exists.
                List<FormulaGroup> projectFee = ProjectFeeHelper.GetFormulaGroupList_X();
                for (int i = 0; i < projectFee.Count; i++)
                {
                    if (projectFee[i].IsFormula == IsFormula)
                    {
                        isExt = 1;
                        break;
                    }
                    else if (projectFee[i].IsFormula == null && IsFormula == "0")
                    {
                        isExt = 1;
                    }
                }
                if (isExt == 0)
                {
                    label2.Text = "无备份信息";
                    return;
                }
                else//更新xml文件结构
                {
                    // Before the lists are merged, UpdateFormula gives every group a kind, but
                    // only when none of them has one yet.
                    UpdateFormula();
                }
                string guids = "";
                //删除本地文件是否存在
                List<FormulaGroup> formulaList = ProjectFeeHelper.GetFormulaGroupList();
                // Removes every local group of this kind, together with its file. Index i is
                // stepped back after each removal so the group that shifts into that slot is still
                // checked.
                for (int i = 0; i < formulaList.Count; i++)
                {
                    if (formulaList[i].IsFormula == IsFormula)
                    {
                        if (File.Exists(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + formulaList[i].Guid + ".xml")))
                        {
                            File.Delete(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + formulaList[i].Guid + ".xml"));
                        }
                        formulaList.RemoveAt(i);
                        i--;
                    }
                }
                //删除FormulaGroup.XML类型
                ProjectFeeHelper.SaveFormulaGroupList(formulaList);
                //插入FormulaGroup.XML类型
                List<FormulaGroup> formulaList2 = ProjectFeeHelper.GetFormulaGroupList();
                for (int i = 0; i < projectFee.Count; i++)
                {
                    // Groups of this kind are copied from the cloud list. Groups with no kind are
                    // copied as kind "0" whatever kind this form handles. guids collects their
                    // file names joined by '|', for example "Formula_a.xml|Formula_b.xml".
                    if (projectFee[i].IsFormula == IsFormula)
                    {
                        isExt = 1;
                        FormulaGroup defaultfg = new FormulaGroup { DisplayOrder = projectFee[i].DisplayOrder, Guid = projectFee[i].Guid, IsDefault = projectFee[i].IsDefault, Name = projectFee[i].Name, IsFormula = projectFee[i].IsFormula };
                        formulaList2.Add(defaultfg);
                        if (guids == "")
                        {
                            guids = "Formula_" + projectFee[i].Guid + ".xml";
                        }
                        else
                        {
                            guids += "|Formula_" + projectFee[i].Guid + ".xml";
                        }
                    }
                    else if (projectFee[i].IsFormula == null)
                    {
                        isExt = 1;
                        FormulaGroup defaultfg = new FormulaGroup { DisplayOrder = projectFee[i].DisplayOrder, Guid = projectFee[i].Guid, IsDefault = projectFee[i].IsDefault, Name = projectFee[i].Name, IsFormula = "0" };
                        formulaList2.Add(defaultfg);
                        if (guids == "")
                        {
                            guids = "Formula_" + projectFee[i].Guid + ".xml";
                        }
                        else
                        {
                            guids += "|Formula_" + projectFee[i].Guid + ".xml";
                        }
                    }
                }
                ProjectFeeHelper.SaveFormulaGroupList(formulaList2);
                //下载发送过来的XML类型文件

                foreach (var item in filenames)
                {
                    // val 0 means the file is downloaded. Besides one fixed group-file name, files
                    // listed in guids are downloaded, and for the "1" kind SystemFee.xml and
                    // SystemFeeType.xml are downloaded too. FormulaGroup.xml keeps val 1 because
                    // it was fetched above. guids.Contains is a substring test on the joined list.
                    int val = 1;
                    if (item != "FormulaGroup.xml")
                    {
                        if (item == "Formula_00000000-0000-0000-0000-000000000000.xml")
                        {
                            val = 0;
                        }
                        if (IsFormula == "0")
                        {
                            if (item != "SystemFee.xml" || item != "SystemFeeType.xml")
                            {
                                if (guids.Contains(item))//公式组对象类型
                                {
                                    val = 0;
                                }
                            }
                        }
                        if (IsFormula == "1")
                        {
                            if (guids.Contains(item))//公式组对象类型
                            {
                                val = 0;
                            }
                            else if (item == "SystemFee.xml" || item == "SystemFeeType.xml")
                            {
                                val = 0;
                            }
                        }
                    }
                    if (val == 0)
                    {
                        PrivUtilTools.DownloadWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, item, "ProjectFeeXml");
                    }
                }
                //基于对象类型数量赋值isdefault
                List<FormulaGroup> formulaList1 = ProjectFeeHelper.GetFormulaGroupList();
                // Keeps the first default in list order and clears any later ones. If no group is
                // marked, the first group becomes the default. With defaults at indices 2 and 5,
                // only index 2 stays marked.
                int existsDefault = 0;
                if (formulaList1.Count > 0)
                {
                    for (int i = 0; i < formulaList1.Count; i++)
                    {
                        if (existsDefault == 0)
                        {
                            if ((formulaList1[i]).IsDefault == "1")
                            {
                                existsDefault = 1;
                            }
                        }
                        else
                        {
                            if ((formulaList1[i]).IsDefault == "1")
                            {
                                formulaList1[i].IsDefault = "0";
                            }
                        }

                    }
                    if (existsDefault == 0)
                    {
                        formulaList1[0].IsDefault = "1";
                    }
                    ProjectFeeHelper.SaveFormulaGroupList(formulaList1);
                }
                //基于对象类型UI适配
                int isMoJian = 0;
                // The key image goes to btnFormula when the default group is of kind "0" and to
                // button4 otherwise, including when no default is found.
                FormulaGroup mojian = ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                if (mojian != null && mojian.IsFormula == "0")
                {
                    isMoJian = 1;
                }
                if (isMoJian == 0)
                {
                    RibbonScm.mInstance.SetButton_Image("button4", ExcelAddIn4Scm.Properties.Resources.key, false);
                    RibbonScm.mInstance.SetButton_Image("btnFormula", null, false);
                }
                else
                {
                    RibbonScm.mInstance.SetButton_Image("btnFormula", ExcelAddIn4Scm.Properties.Resources.key, false);
                    RibbonScm.mInstance.SetButton_Image("button4", null, false);
                }
                if (IsFormula == "0")
                {
                    SetCurrentFormulaForm("btnFormula");
                }
                else
                {
                    SetCurrentFormulaForm("button4");
                }
                //获取后选中第一行，使公式界面重新初始化
                superGridControl1.Rows[0].Selected = true;
                label2.Text = "获取成功";
            }
            else
            {
                label2.Text = "无备份信息";
            }
        }
        /// <summary>
        /// 获取云端时，如果本地不存在，则添加是否为公式项
        /// </summary>
        private void UpdateFormula()
        {
            int temp = 0;
            List<FormulaGroup> list = ProjectFeeHelper.GetFormulaGroupList_X();
            foreach (FormulaGroup item in list)
            {
                if (item.IsFormula == "" || item.IsFormula == null)
                {
                    item.IsFormula = "0";
                }
                else
                {
                    temp = 1;
                    break;
                }
            }
            if (temp == 0)
            {
                ProjectFeeHelper.SaveFormulaGroupList_X(list);
            }
        }
        /// <summary>
        /// 备份操作
        /// </summary>
        private void bt_sumbit_Click(object sender, EventArgs e)
        {
            // Backs up this form's kind of formula group to the cloud. When the cloud already has
            // files, the cloud list is merged into FormulaGroup_X.xml, the local FormulaGroup.xml
            // is kept as FormulaGroup_S.xml, and FormulaGroup.xml takes the contents of the X
            // file. The group files are then uploaded, and finally the local list is rebuilt from
            // this kind's local groups plus the other kind's groups from the S copy.
            string _F_Tenant_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string _F_User_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            if (!System.IO.Directory.Exists(PrivUtilTools.userInfoPath))
            {
                System.IO.Directory.CreateDirectory(PrivUtilTools.userInfoPath);
            }
            string _tenantID_Path = System.IO.Path.Combine(PrivUtilTools.userInfoPath, _F_Tenant_ID);
            if (!System.IO.Directory.Exists(_tenantID_Path))
            {
                System.IO.Directory.CreateDirectory(_tenantID_Path);
            }
            string _F_UserID_Path = System.IO.Path.Combine(_tenantID_Path, _F_User_ID);
            if (!System.IO.Directory.Exists(_F_UserID_Path))
            {
                System.IO.Directory.CreateDirectory(_F_UserID_Path);
            }
            string str_Path = System.IO.Path.Combine(_F_UserID_Path, "ProjectFeeXml");
            if (!System.IO.Directory.Exists(str_Path))
            {
                System.IO.Directory.CreateDirectory(str_Path);
                string sys_Path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ProjectFeeXml");
                string[] files = System.IO.Directory.GetFiles(sys_Path);
                foreach (string s in files)
                {
                    string filename = System.IO.Path.GetFileName(s);
                    System.IO.File.Copy(System.IO.Path.Combine(sys_Path, filename), System.IO.Path.Combine(str_Path, filename), true);
                }
                AdjustPriceControl.ProjectFeeHelper.basePath = str_Path;
            }
            string filenameX = "";
            string filenameG = "";
            string filenameS = "";
            string guids = "";
            FileStream fs = null;
            RibbonScm.mInstance.m_DataLayer.GetDownloadWinnerFileAndType(null, "ProjectFeeXml");
            string[] cloudFiles = RibbonScm.mInstance.m_DataLayer.winnerFilenames.ToArray();
            if (cloudFiles != null && cloudFiles.Length > 0)
            {
                foreach (var item in cloudFiles)
                {
                    if (item == "FormulaGroup.xml")
                    {
                        PrivUtilTools.DownloadWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, item, "ProjectFeeXml");
                        break;
                    }
                }
                // The downloaded cloud list gets kinds assigned if it has none, so the kind
                // comparisons below can match it.
                UpdateFormula();
                //X文件中删除当前类型的公式组
                List<FormulaGroup> listX = ProjectFeeHelper.GetFormulaGroupList_X();
                // Cloud entries of this kind are dropped from the X list, and this kind's local
                // groups are appended after it is re-read. The other kind's cloud entries are kept
                // as they are.
                for (int i = 0; i < listX.Count; i++)
                {
                    if (listX[i].IsFormula == IsFormula)
                    {
                        listX.RemoveAt(i);
                        i--;
                    }
                }
                ProjectFeeHelper.SaveFormulaGroupList_X(listX);
                //将本地当前类型的公式组写入X文件
                List<FormulaGroup> localList = ProjectFeeHelper.GetFormulaGroupList();
                listX = ProjectFeeHelper.GetFormulaGroupList_X();
                for (int i = 0; i < localList.Count; i++)
                {
                    if (localList[i].IsFormula == IsFormula)
                    {
                        FormulaGroup defaultfg = new FormulaGroup { DisplayOrder = localList[i].DisplayOrder, Guid = localList[i].Guid, IsDefault = localList[i].IsDefault, Name = localList[i].Name, IsFormula = localList[i].IsFormula };
                        listX.Add(defaultfg);
                        if (guids == "")
                        {
                            guids = "Formula_" + localList[i].Guid + ".xml";
                        }
                        else
                        {
                            guids += "|Formula_" + localList[i].Guid + ".xml";
                        }
                    }
                }
                ProjectFeeHelper.SaveFormulaGroupList_X(listX);
                filenameX = Path.Combine(str_Path, "FormulaGroup_X.xml");
                filenameG = Path.Combine(str_Path, "FormulaGroup.xml");
                filenameS = Path.Combine(str_Path, "FormulaGroup_S.xml");
                #region 添加FormulaGroup_S.xml，内容与FormulaGroup.xml相同
                // The bytes of the current FormulaGroup.xml are read and written to
                // FormulaGroup_S.xml, which is deleted first. The cleanup at the end uses this
                // file to bring back the other kind's groups. Any failure is only logged.
                try
                {
                    if (System.IO.File.Exists(filenameS))
                    {
                        System.IO.File.Delete(filenameS);
                    }
                    fs = null;
                    fs = new FileStream(filenameG, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] bts = new byte[fs.Length];
                    fs.Read(bts, 0, bts.Length);
                    ZipUtils.Compress(bts);
                    fs.Close();
                    fs = new FileStream(filenameS, FileMode.OpenOrCreate);
                    fs.Write(bts, 0, bts.Length);
                }
                catch (Exception ert)
                {
                    log.Error(null, ert);
                }
                finally { if (fs != null) { fs.Close(); } }
                #endregion
                #region 用FormulaGroup_X.xml替换FormulaGroup.xml
                // FormulaGroup.xml is replaced by the bytes of the merged FormulaGroup_X.xml, so
                // the file uploaded under that name holds the cloud groups of the other kind plus
                // this kind's local groups.
                try
                {
                    //删除原有文件
                    if (File.Exists(filenameG))
                    {
                        File.Delete(filenameG);
                    }
                    fs = null;
                    fs = new FileStream(filenameX, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] bts = new byte[fs.Length];
                    fs.Read(bts, 0, bts.Length);
                    ZipUtils.Compress(bts);
                    fs.Close();
                    fs = new FileStream(filenameG, FileMode.OpenOrCreate);
                    fs.Write(bts, 0, bts.Length);
                }
                catch (Exception ert)
                {
                    log.Error(null, ert);
                }
                finally { if (fs != null) { fs.Close(); } }
                #endregion
            }

            //上传公式数据
            FileStream fsForGuid = null;
            // When basePath does not exist, nothing is uploaded and the label does not report
            // success.
            if (Directory.Exists(AdjustPriceControl.ProjectFeeHelper.basePath))
            {
                bool val1x = false;
                foreach (string s in Directory.GetFiles(AdjustPriceControl.ProjectFeeHelper.basePath))
                {
                    if (s.Substring(s.LastIndexOf(".")).ToLower() == ".xml")
                    {
                        if (File.Exists(s))
                        {
                            fsForGuid = null;
                            fsForGuid = new FileStream(s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            byte[] btsForGuid = new byte[fsForGuid.Length];
                            fsForGuid.Read(btsForGuid, 0, btsForGuid.Length);
                            byte[] dataForGuid = ZipUtils.Compress(btsForGuid);
                            fsForGuid.Close();
                            int val = 0;
                            string filenames = System.IO.Path.GetFileName(s);
                            // The two working files are never uploaded. For the "0" kind,
                            // FormulaGroup.xml, one fixed group-file name and files listed in
                            // guids are uploaded. For the "1" kind, SystemFee.xml and
                            // SystemFeeType.xml are uploaded as well. Each file is compressed with
                            // ZipUtils.Compress before upload.
                            if (filenames != "FormulaGroup_S.xml" && filenames != "FormulaGroup_X.xml")
                            {
                                if (IsFormula == "0")
                                {
                                    if (!guids.Contains(filenames) && filenames != "FormulaGroup.xml" && filenames != "Formula_00000000-0000-0000-0000-000000000000.xml")
                                    {
                                        val = 1;
                                    }
                                    else if (filenames == "SystemFee.xml" || filenames == "SystemFeeType.xml")
                                    {
                                        val = 1;
                                    }
                                }
                                else if (!guids.Contains(filenames) && filenames != "FormulaGroup.xml" && filenames != "Formula_00000000-0000-0000-0000-000000000000.xml")
                                {
                                    if (filenames != "SystemFee.xml" && filenames != "SystemFeeType.xml")
                                    {
                                        val = 1;
                                    }
                                }
                                if (val == 0)
                                {
                                    RibbonScm.mInstance.m_DataLayer.UploadWinnerFileAndType(dataForGuid, filenames, "ProjectFeeXml", val1x);
                                    val1x = false;
                                }
                            }
                        }
                    }
                }
                #region 备份成功提示
                label2.Text = "备份成功";
                #endregion
            }
            #region 清理本地备份的文件数据
            // Without cloud files the local group list was not merged, so it is kept as it is.
            if (cloudFiles == null || cloudFiles.Length == 0)
            {
                return;
            }
            //清除本地多余的guid
            List<FormulaGroup> list = ProjectFeeHelper.GetFormulaGroupList();
            // Keeps only local groups of this kind, with the same step-back after each removal
            // used elsewhere.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsFormula != IsFormula)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
            ProjectFeeHelper.SaveFormulaGroupList(list);
            //清除本地非对象类型/对象类型
            List<FormulaGroup> listAdd = AdjustPriceControl.ProjectFeeHelper.GetFormulaGroupList_S();
            List<FormulaGroup> listG = AdjustPriceControl.ProjectFeeHelper.GetFormulaGroupList();
            // The other kind's groups come back from the S copy, which held FormulaGroup.xml as it
            // was before the X contents replaced it.
            for (int i = 0; i < listAdd.Count; i++)
            {
                if (listAdd[i].IsFormula != IsFormula)
                {
                    FormulaGroup defaultfg = new FormulaGroup { DisplayOrder = listAdd[i].DisplayOrder, Guid = listAdd[i].Guid, IsDefault = listAdd[i].IsDefault, Name = listAdd[i].Name, IsFormula = listAdd[i].IsFormula };
                    listG.Add(defaultfg);
                }
            }
            ProjectFeeHelper.SaveFormulaGroupList(listG);
            #endregion
        }

        /// <summary>
        /// 总窗口关闭事件
        /// </summary>
        private void frmAdjustBomByFormula_FormClosing(object sender, EventArgs e)
        {
            // Saves the editor to the selected group's file when the form closes. As in the Change
            // handler, a selected row with an empty name is not saved.
            if (superGridControl1.Rows.Count > 0 && superGridControl1.SelectedRows[0].Index < this.superGridControl1.Rows.Count && superGridControl1.SelectedRows[0].Cells[0].Value.ToString() != "")
            {
                object value = superGridControl1.SelectedRows[0].Cells[2].Value;
                if (value != null && value.ToString() != null)
                {
                    fpSpread1.Save(Path.Combine(ProjectFeeHelper.basePath, "Formula_" + value.ToString() + ".xml"), false);
                }
            }
        }

        /// <summary>
        /// 更新公式Group，  schema工程公式法调价接口内部发送事件
        /// </summary>
        public event EventHandler ButUpdateFormulaClick;
        /// <summary>
        /// 更新公式事件
        /// </summary>
        private void ButUpdateFormula_Click(object sender, EventArgs e)
        {
            // Forwards the click to ButUpdateFormulaClick. Without a subscriber the button does
            // nothing.
            if (ButUpdateFormulaClick != null)
            {
                ButUpdateFormulaClick(sender, e);
            }
        }
        /// superTabStrip1 改变时候调用的事件
        private void superTabStrip1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Minimal tab: hides the column header and applies both hiding levels. Detail tab:
                // shows everything, then applies only the second level and fits the name column.
                // Full tab: shows everything, unlocks all rows and whitens the name column. Locks
                // set by an earlier tab stay in place in the detail tab because it does not call
                // Unlock.
                if (superTabStrip1.SelectedTab == superTabItem1)
                {
                    this.fpSpread1_Sheet1.ColumnHeader.Visible = false;
                    HideColumnsLevel1();
                    HideColumnsLevel2();
                }
                else if (superTabStrip1.SelectedTab == superTabItem2)
                {
                    this.fpSpread1_Sheet1.ColumnHeader.Visible = true;
                    ShowRows();
                    ShowColumns();
                    HideColumnsLevel2();
                    if (fpSpread1.Sheets[0].Columns.Count >= CabinetColumn.nameColumn)
                    {
                        fpSpread1.Sheets[0].Columns[CabinetColumn.nameColumn - 1].Width = fpSpread1.Sheets[0].Columns[CabinetColumn.nameColumn - 1].GetPreferredWidth();
                    }
                }
                else if (superTabStrip1.SelectedTab == superTabItem3)
                {
                    this.fpSpread1_Sheet1.ColumnHeader.Visible = true;
                    ShowRows();
                    ShowColumns();
                    Unlock();
                    SetBackColor();
                    if (fpSpread1.Sheets[0].Columns.Count >= CabinetColumn.nameColumn)
                    {
                        fpSpread1.Sheets[0].Columns[CabinetColumn.nameColumn - 1].Width = fpSpread1.Sheets[0].Columns[CabinetColumn.nameColumn - 1].GetPreferredWidth();
                    }
                }
            }
            catch (Exception es)
            {
                // Any failure while restyling is shown to the user as the full exception text in a
                // message box.
                MessageBox.Show(es.ToString());
            }
        }



        /// <summary>
        /// Sends clicks on the image buttons in columns 3, 4 and 5 to set-default, clone and
        /// delete. Header clicks (RowIndex -1), text cells and read-only cells are ignored, and
        /// exceptions thrown by the actions are logged.
        /// </summary>
        private void superGridControl1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5)
                    {
                        DataGridViewColumn c = superGridControl1.Columns[e.ColumnIndex];
                        if (c is DataGridViewImageColumn)
                        {
                            DataGridViewCell cell = superGridControl1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                            if (cell is DataGridViewImageCell)
                            {
                                if (!cell.ReadOnly)
                                {
                                    if (e.ColumnIndex == 3)
                                    {
                                        SetDefaultBtn_Click(sender, e);
                                    }
                                    if (e.ColumnIndex == 4)
                                    {
                                        CloneBtn_Click(sender, e);
                                    }
                                    if (e.ColumnIndex == 5)
                                    {
                                        DeleteBtn_Click(sender, e);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception sw)
            {
                log.Error(sw.ToString());
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A horizontal split container has the group grid and button panel on
        /// top and the tab strip, hidden formula panel, hidden coefficient button and editor below.
        /// It also wires the grid click, editor change, cell click and key handlers, the context
        /// menu and its two items, and the form Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.superGridControl1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnGetClouds = new System.Windows.Forms.Button();
            this.bt_sumbit = new System.Windows.Forms.Button();
            this.UpdateAllSheetsFormula = new System.Windows.Forms.Button();
            this.UpdateCurrentSheetFormula = new System.Windows.Forms.Button();
            this.UpdateCurrentCabinetFormula = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.formulaTextBox1 = new FarPoint.Win.Spread.FormulaTextBox();
            this.ButUpdateFormula = new System.Windows.Forms.Button();
            this.superTabStrip1 = new System.Windows.Forms.TabControl();
            this.superTabItem1 = new System.Windows.Forms.TabPage();
            this.superTabItem2 = new System.Windows.Forms.TabPage();
            this.superTabItem3 = new System.Windows.Forms.TabPage();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.superGridControl1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.superTabStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.superGridControl1);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.ButUpdateFormula);
            this.splitContainer1.Panel2.Controls.Add(this.superTabStrip1);
            this.splitContainer1.Size = new System.Drawing.Size(624, 481);
            this.splitContainer1.SplitterDistance = 208;
            this.splitContainer1.TabIndex = 0;
            // 
            // superGridControl1
            // 
            this.superGridControl1.AllowUserToAddRows = false;
            this.superGridControl1.AllowUserToResizeColumns = false;
            this.superGridControl1.AllowUserToResizeRows = false;
            this.superGridControl1.BackgroundColor = System.Drawing.Color.White;
            this.superGridControl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.superGridControl1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.superGridControl1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.superGridControl1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.guid});
            this.superGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl1.GridColor = System.Drawing.Color.LightGray;
            this.superGridControl1.Location = new System.Drawing.Point(0, 0);
            this.superGridControl1.MultiSelect = false;
            this.superGridControl1.Name = "superGridControl1";
            this.superGridControl1.RowHeadersVisible = false;
            this.superGridControl1.RowTemplate.Height = 23;
            this.superGridControl1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.superGridControl1.Size = new System.Drawing.Size(424, 208);
            this.superGridControl1.TabIndex = 1;
            this.superGridControl1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.superGridControl1_CellContentClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "公式组名称";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 162;
            // 
            // guid
            // 
            this.guid.HeaderText = "";
            this.guid.Name = "guid";
            this.guid.ReadOnly = true;
            this.guid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.guid.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnGetClouds);
            this.panel1.Controls.Add(this.bt_sumbit);
            this.panel1.Controls.Add(this.UpdateAllSheetsFormula);
            this.panel1.Controls.Add(this.UpdateCurrentSheetFormula);
            this.panel1.Controls.Add(this.UpdateCurrentCabinetFormula);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(424, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 208);
            this.panel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(143, 151);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 277;
            // 
            // btnGetClouds
            // 
            this.btnGetClouds.Image = global::ExcelAddIn4Scm.Properties.Resources.download_16;
            this.btnGetClouds.Location = new System.Drawing.Point(62, 143);
            this.btnGetClouds.Name = "btnGetClouds";
            this.btnGetClouds.Size = new System.Drawing.Size(32, 27);
            this.btnGetClouds.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnGetClouds, "获取云端备份的设置");
            this.btnGetClouds.UseVisualStyleBackColor = true;
            this.btnGetClouds.Click += new System.EventHandler(this.btnGetClouds_Click);
            // 
            // bt_sumbit
            // 
            this.bt_sumbit.Image = global::ExcelAddIn4Scm.Properties.Resources.submit_16;
            this.bt_sumbit.Location = new System.Drawing.Point(107, 143);
            this.bt_sumbit.Name = "bt_sumbit";
            this.bt_sumbit.Size = new System.Drawing.Size(32, 27);
            this.bt_sumbit.TabIndex = 4;
            this.toolTip1.SetToolTip(this.bt_sumbit, "所有公式备份至云端");
            this.bt_sumbit.UseVisualStyleBackColor = true;
            this.bt_sumbit.Click += new System.EventHandler(this.bt_sumbit_Click);
            // 
            // UpdateAllSheetsFormula
            // 
            this.UpdateAllSheetsFormula.Image = global::ExcelAddIn4Scm.Properties.Resources.excel_16;
            this.UpdateAllSheetsFormula.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.UpdateAllSheetsFormula.Location = new System.Drawing.Point(48, 105);
            this.UpdateAllSheetsFormula.Name = "UpdateAllSheetsFormula";
            this.UpdateAllSheetsFormula.Size = new System.Drawing.Size(105, 32);
            this.UpdateAllSheetsFormula.TabIndex = 2;
            this.UpdateAllSheetsFormula.Text = "更新所有箱柜";
            this.UpdateAllSheetsFormula.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.UpdateAllSheetsFormula.UseVisualStyleBackColor = true;
            this.UpdateAllSheetsFormula.Click += new System.EventHandler(this.UpdateFormula_Click);
            // 
            // UpdateCurrentSheetFormula
            // 
            this.UpdateCurrentSheetFormula.Image = global::ExcelAddIn4Scm.Properties.Resources.report2_16;
            this.UpdateCurrentSheetFormula.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.UpdateCurrentSheetFormula.Location = new System.Drawing.Point(48, 62);
            this.UpdateCurrentSheetFormula.Name = "UpdateCurrentSheetFormula";
            this.UpdateCurrentSheetFormula.Size = new System.Drawing.Size(105, 32);
            this.UpdateCurrentSheetFormula.TabIndex = 1;
            this.UpdateCurrentSheetFormula.Text = "更新当前分类";
            this.UpdateCurrentSheetFormula.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.UpdateCurrentSheetFormula.UseVisualStyleBackColor = true;
            this.UpdateCurrentSheetFormula.Click += new System.EventHandler(this.UpdateFormula_Click);
            // 
            // UpdateCurrentCabinetFormula
            // 
            this.UpdateCurrentCabinetFormula.Image = global::ExcelAddIn4Scm.Properties.Resources.drawer_16;
            this.UpdateCurrentCabinetFormula.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.UpdateCurrentCabinetFormula.Location = new System.Drawing.Point(48, 19);
            this.UpdateCurrentCabinetFormula.Name = "UpdateCurrentCabinetFormula";
            this.UpdateCurrentCabinetFormula.Size = new System.Drawing.Size(105, 32);
            this.UpdateCurrentCabinetFormula.TabIndex = 0;
            this.UpdateCurrentCabinetFormula.Text = "更新当前箱柜";
            this.UpdateCurrentCabinetFormula.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.UpdateCurrentCabinetFormula.UseVisualStyleBackColor = true;
            this.UpdateCurrentCabinetFormula.Click += new System.EventHandler(this.UpdateFormula_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.fpSpread1);
            this.panel4.Controls.Add(this.panel2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 44);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(624, 225);
            this.panel4.TabIndex = 6;
            // 
            // fpSpread1
            // 
            this.fpSpread1.AccessibleDescription = "";
            this.fpSpread1.ColumnSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.fpSpread1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpSpread1.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.fpSpread1.Location = new System.Drawing.Point(0, 0);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.RowSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread1_Sheet1});
            this.fpSpread1.Size = new System.Drawing.Size(624, 200);
            this.fpSpread1.TabIndex = 0;
            this.fpSpread1.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.fpSpread1.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.fpSpread1_Change);
            this.fpSpread1.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellClick);
            this.fpSpread1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fpSpread1_KeyDown);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 200);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(624, 25);
            this.panel2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "* 选中行右键菜单插入、删除";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.label3.Location = new System.Drawing.Point(194, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(317, 12);
            this.label3.TabIndex = 280;
            this.label3.Text = "[按元件计费]：表示按预设的取费系数，逐元件计算费用。";
            this.label3.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.formulaTextBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 19);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(624, 25);
            this.panel3.TabIndex = 7;
            this.panel3.Visible = false;
            // 
            // formulaTextBox1
            // 
            this.formulaTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.formulaTextBox1.Location = new System.Drawing.Point(310, 2);
            this.formulaTextBox1.Multiline = false;
            this.formulaTextBox1.Name = "formulaTextBox1";
            this.formulaTextBox1.Size = new System.Drawing.Size(100, 24);
            this.formulaTextBox1.TabIndex = 0;
            // 
            // ButUpdateFormula
            // 
            this.ButUpdateFormula.Location = new System.Drawing.Point(73, -2);
            this.ButUpdateFormula.Name = "ButUpdateFormula";
            this.ButUpdateFormula.Size = new System.Drawing.Size(103, 25);
            this.ButUpdateFormula.TabIndex = 1;
            this.ButUpdateFormula.Text = "调整取费系数";
            this.ButUpdateFormula.UseVisualStyleBackColor = true;
            this.ButUpdateFormula.Visible = false;
            this.ButUpdateFormula.Click += new System.EventHandler(this.ButUpdateFormula_Click);
            // 
            // superTabStrip1
            // 
            this.superTabStrip1.Controls.Add(this.superTabItem1);
            this.superTabStrip1.Controls.Add(this.superTabItem2);
            this.superTabStrip1.Controls.Add(this.superTabItem3);
            this.superTabStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.superTabStrip1.Location = new System.Drawing.Point(0, 0);
            this.superTabStrip1.Name = "superTabStrip1";
            this.superTabStrip1.SelectedIndex = 0;
            this.superTabStrip1.Size = new System.Drawing.Size(624, 19);
            this.superTabStrip1.TabIndex = 9;
            // 
            // superTabItem1
            // 
            this.superTabItem1.Location = new System.Drawing.Point(4, 22);
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem1.Size = new System.Drawing.Size(616, 0);
            this.superTabItem1.TabIndex = 0;
            this.superTabItem1.Text = "极简显示";
            this.superTabItem1.UseVisualStyleBackColor = true;
            // 
            // superTabItem2
            // 
            this.superTabItem2.Location = new System.Drawing.Point(4, 22);
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem2.Size = new System.Drawing.Size(616, 0);
            this.superTabItem2.TabIndex = 1;
            this.superTabItem2.Text = "公式组明细";
            this.superTabItem2.UseVisualStyleBackColor = true;
            // 
            // superTabItem3
            // 
            this.superTabItem3.Location = new System.Drawing.Point(4, 22);
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem3.Size = new System.Drawing.Size(616, 0);
            this.superTabItem3.TabIndex = 2;
            this.superTabItem3.Text = "全部显示";
            this.superTabItem3.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertToolStripMenuItem,
            this.DeleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(128, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // InsertToolStripMenuItem
            // 
            this.InsertToolStripMenuItem.Name = "InsertToolStripMenuItem";
            this.InsertToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.InsertToolStripMenuItem.Text = "插入";
            this.InsertToolStripMenuItem.Click += new System.EventHandler(this.InsertToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.DeleteToolStripMenuItem.Text = "删除";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // frmAdjustBomByFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 481);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmAdjustBomByFormula";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "公式法调价";
            this.Load += new System.EventHandler(this.frmAdjustBomByFormula_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.superGridControl1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.superTabStrip1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Group list. Its six-column layout is set up in the constructor, and cell 2 holds the
        /// hidden guid that keys every group file.
        /// </summary>
        private System.Windows.Forms.DataGridView superGridControl1;
        private System.Windows.Forms.Button UpdateAllSheetsFormula;
        private System.Windows.Forms.Button UpdateCurrentSheetFormula;
        private System.Windows.Forms.Button UpdateCurrentCabinetFormula;
        private System.Windows.Forms.Button bt_sumbit;
        private System.Windows.Forms.Button btnGetClouds;
        /// <summary>
        /// Editor that shows one group's Formula_&lt;guid&gt;.xml. Its formulas are stored as text
        /// beginning with "=", except while a row insert or delete is running.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread fpSpread1;
        /// <summary>
        /// The editor's only sheet. FillSheet1 and the hiding methods write to it directly, while
        /// other code reaches the same sheet through ActiveSheet or Sheets[0].
        /// </summary>
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;
        private System.Windows.Forms.Panel panel3;
        private FarPoint.Win.Spread.FormulaTextBox formulaTextBox1;
        private System.Windows.Forms.TabControl superTabStrip1;
        /// <summary>
        /// Tab for the minimal view, which hides both column levels and every row below "合计".
        /// </summary>
        private System.Windows.Forms.TabPage superTabItem1;
        /// <summary>
        /// Tab for the detail view, which hides only the descriptive and pricing columns.
        /// </summary>
        private System.Windows.Forms.TabPage superTabItem2;
        /// <summary>
        /// Tab for the full view, which shows and unlocks every row.
        /// </summary>
        private System.Windows.Forms.TabPage superTabItem3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button ButUpdateFormula;
        public System.Windows.Forms.Label label3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem InsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn guid;
    }
}
