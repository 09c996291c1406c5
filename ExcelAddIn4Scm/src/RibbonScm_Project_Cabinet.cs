/*
 * Fills the BOM adjustment form with the name, model, manufacturer, quoting factor and discount
 * factor from the active cell's row, but only for a cabinet row. The handler first clears the
 * form's labels and checks that the active sheet has an SCM ID. It then reads the active cell's
 * row. A missing ID, an empty name and model, or a row that is not a cabinet each end with a
 * message in label1 and no data is filled. Exceptions are logged, and only a DateTime parse
 * failure is shown to the user.
 */
using System;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Project;

using SortColumn = System.Tuple<int, System.Windows.Forms.SortOrder>;
using ExcelAddIn4Scm.Common;
using log4net;
using System.Linq;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 从机型匹配BOM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_GetBomClick(object sender, EventArgs e)
        {         
            try
            {

                if(Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    // Clear the labels first so that text from a previously checked row cannot
                    // remain when this row fails a check.
                    _frmAdjustBomOption.lblName.Text ="";
                    _frmAdjustBomOption.lblModel.Text = "";
                    _frmAdjustBomOption.lblManufacturer.Text = "";
                    _frmAdjustBomOption.lblDiscount.Text = "";
                    _frmAdjustBomOption.lblQuote.Text = "";
                    _frmAdjustBomOption.label1.Text = "";
                    _frmAdjustBomOption.label2.Text = "";
                    Worksheet St = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    // An empty ID means the sheet is not a detail sheet, and the else branch asks
                    // the user to select a component there.
                    string ID = CommonClass.GetSCMID(St);
                    if (!string.IsNullOrEmpty(ID))
                    {
                        Range ac = Globals.ThisAddIn.Application.ActiveCell;
                        int linei = ac.Row;
                        object objItem = St.Cells[linei, CabinetColumn.nameColumn].Value;
                        // Only an empty name and an empty model together stop here; either one
                        // alone lets the row continue.
                        if (objItem == null && St.Cells[linei, CabinetColumn.modelColumn].Value == null)
                        {

                            _frmAdjustBomOption.label1.Text = "名称或型号不能为空";
                            return;
                        }

                        // A null result means the row is not recognised as a cabinet, and the same
                        // message as the empty check is shown.
                        if (Cabinet.GetByRowIndex(St, linei) != null)
                        {
                            // If no form instance exists, nothing is filled and no message
                            // appears.
                            if (frmAdjustBomOption.Instance != null)
                            {
                                // 根据选择的机柜，调整匹配的机型
                                ((Range)Globals.ThisAddIn.Application.Rows[linei]).Select();
                                frmAdjustBomOption Bom = frmAdjustBomOption.Instance;
                                // Empty cells become "" for the text fields and "0" for the two
                                // factors, so the form never receives null.
                                Bom.BomName = St.Cells[linei, CabinetColumn.nameColumn].Value == null ? "" : St.Cells[linei, CabinetColumn.nameColumn].Value.ToString();
                                Bom.Model = St.Cells[linei, CabinetColumn.modelColumn].Value == null ? "" : St.Cells[linei, CabinetColumn.modelColumn].Value.ToString();
                                Bom.Manufacturer = St.Cells[linei, CabinetColumn.manufacturerColumn].Value == null ? "" : St.Cells[linei, CabinetColumn.manufacturerColumn].Value.ToString();
                                //报价系数
                                Bom.Quote = St.Cells[linei, CabinetColumn.quotingDiscountColumn].Value == null ? "0" : St.Cells[linei, CabinetColumn.quotingDiscountColumn].Value.ToString();
                                //折扣系数
                                Bom.Discount = St.Cells[linei, CabinetColumn.discountColumn].Value == null ? "0" : St.Cells[linei, CabinetColumn.discountColumn].Value.ToString();
                            }
                        }
                        else
                        {
                            _frmAdjustBomOption.label1.Text = "名称或型号不能为空";
                        }
                    }
                    else
                    {
                        _frmAdjustBomOption.label1.Text = "请在明细表选择元件";
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Every exception is logged, but only an exact match on the DateTime message
                // produces a visible error; all others fail silently.
                log.Error(ex);
                // 在出现日期格式异常时提示用户修改系统时间格式
                if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    string strErr = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                    PrivUtilTools.MessageBoxShowError(this, strErr);
                }
            }
        }
    }
}
