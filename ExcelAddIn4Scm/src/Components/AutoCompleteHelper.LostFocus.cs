/*
 * Writes what a user typed in a floating autocomplete text box back into the Excel cell it was
 * editing once the box loses focus. When online, a changed entry is either matched against the
 * product catalogue or read as a free-form "name ￥price" entry, and both paths hand a BomDTO to
 * replace2ExcelNew. Text that neither path handles, or any text while offline, is sent to the cell
 * through the clipboard and a DDE command to Excel. The handler relies on the shared _lastRange
 * and _cabinet fields being set before focus leaves the box.
 */
using System;
using System.Windows.Forms;
using ExcelAddIn4Scm.Project;

namespace ExcelAddIn4Scm.Components
{
    public partial class AutoCompleteHelper
    {
        /// <summary>
        /// Returns without hiding the popup form while either price-adjustment window is open, so
        /// the edit is refused rather than written.
        /// </summary>
        private static void textBox1_LostFocus(object sender, EventArgs e)
        {
            if (RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
            {
                MessageBox.Show("如要在明细表修改，请先关闭【元件汇总】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (RibbonScm.mInstance._frmAdjustBomByDistr != null && RibbonScm.mInstance._frmAdjustBomByDistr.Visible)
            {
                MessageBox.Show("如要在明细表修改，请先关闭【元件分布】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            TextBox textBox = (TextBox)sender;

            // The popup is hidden before any early return below, so an unchanged or empty entry
            // still closes it.
            textBox.FindForm().Hide();
            if (RibbonScm.mInstance.IsOnline)
            {
                // Text equal to the cell's trimmed value means nothing was edited, so no catalogue
                // lookup or write happens.
                if (_lastRange.Value2 != null && _lastRange.Value2.ToString().Trim() == textBox.Text.Trim())
                {
                    return;
                }
                if (_lastRange.Value2 == null && textBox.Text.Trim() == "")
                {
                    return;
                }
                var _sheet = (Microsoft.Office.Interop.Excel.Worksheet)_lastRange.Parent;

                // Defaults for a directly added cabinet-level row; fresh GUIDs give each written
                // row its own source, cabinet and serial identity.
                int level = 1;
                Guid sourceID = Guid.NewGuid();
                Guid cabinetID = Guid.NewGuid();
                Guid parentID = Guid.Empty;
                double sortID = 0;
                string cabinetNumber = "";
                Guid _id = Guid.NewGuid();
                string cabinetSerialNo = _id.ToString();
                string guiGe = "";
                Velnera.Common.DTO.DataType dataType = Velnera.Common.DTO.DataType.Cabinet;
                Velnera.Common.DTO.DataSourcesType dataSourcesType = Velnera.Common.DTO.DataSourcesType.DirectAdd;
                Guid schemeID = Guid.Empty;
                Velnera.Common.DTO.IsSecondary isSecondary = Velnera.Common.DTO.IsSecondary.N;
                string bomId = "";
                Guid partnerID = Guid.Empty;
                Guid ownerID = Guid.Empty;

                string location = "";
                string CabinetAndBOM_Number = "";

                string matAddtionalAttr = "";

                double funckDiscount = 0;
                string desc = "";

                double buyQty = 1;
                // Quantity comes from the row's quantity column. A failed parse leaves 0, which is
                // turned back into 1 only when the name, model and manufacturer cells are also
                // blank, so a new row gets quantity 1 while an existing row keeps its explicit 0.
                if (_lastRange.EntireRow.Cells[1, CabinetColumn.numbersColumn].Value2 != null)
                {
                    double.TryParse(_lastRange.EntireRow.Cells[1, CabinetColumn.numbersColumn].Value2.ToString().Trim(), out buyQty);
                    if (buyQty == 0
                        && (_lastRange.EntireRow.Cells[1, CabinetColumn.nameColumn].Value2 == null || _lastRange.EntireRow.Cells[1, CabinetColumn.nameColumn].Value2.ToString().Trim() == "")
                        && (_lastRange.EntireRow.Cells[1, CabinetColumn.modelColumn].Value2 == null || _lastRange.EntireRow.Cells[1, CabinetColumn.modelColumn].Value2.ToString().Trim() == "")
                        && (_lastRange.EntireRow.Cells[1, CabinetColumn.manufacturerColumn].Value2 == null || _lastRange.EntireRow.Cells[1, CabinetColumn.manufacturerColumn].Value2.ToString().Trim() == ""))
                    {
                        buyQty = 1;
                    }
                }

                Velnera.Common.DTO.BomDTO bomDTO = null;
                #region 从数据库找到对应的型号和元器件
                if (textBox.Text.Trim() != "")
                {
                    // Single quotes in the search text are replaced with double quotes before the
                    // lookup, and only the first returned row is used.
                    if (RibbonScm.mInstance.m_DataLayer.GetFactoryProductOne(textBox.Text.Trim().Replace("'", "\"")) == Velnera.Utils.DataLayerResult.Success && RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows.Count > 0)
                    {
                        double qprice = 0;
                        string price = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Price"].ToString();
                        double.TryParse(price, out qprice);
                        // Negative catalogue prices are clamped to 0 and then rounded half away
                        // from zero when rounding is enabled, e.g. 3.145 with two decimals becomes
                        // 3.15.
                        qprice = qprice < 0 ? 0 : qprice;
                        double shijiaPrice = ConfigCache.IsRound ? Math.Round(qprice, MyConfigCache.NumberDecimal, MidpointRounding.AwayFromZero) : qprice;

                        double discount = 1;
                        desc = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_PriceDetail"].ToString();
                        // The purchase discount is read only when the row has no price-detail
                        // text; otherwise discount stays 1. An unparsable discount also becomes 1,
                        // and a negative one becomes 0.
                        if (string.IsNullOrEmpty(desc))
                        {
                            string discountStr = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Purchase_Discount"].ToString();
                            if (!double.TryParse(discountStr, out discount)) discount = 1;
                            discount = discount < 0 ? 0 : discount;
                        }

                        string matName = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Name"].ToString();
                        string matModel = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Model"].ToString();
                        var unit = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Unit"].ToString();
                        string matFactoryName = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Manufacturer_Name"].ToString();

                        // Unit price times discount for a quantity of one, e.g. price 10 and
                        // discount 0.8 give 8.
                        double supplierTotalPrice = shijiaPrice * 1 * discount;


                        bomDTO = new Velnera.Common.DTO.BomDTO(sourceID, cabinetID, parentID, level, matName, matModel, unit, buyQty, matFactoryName, matAddtionalAttr, shijiaPrice, discount, shijiaPrice * discount, funckDiscount, supplierTotalPrice, sortID, cabinetNumber, dataType, dataSourcesType, cabinetSerialNo, guiGe, partnerID, isSecondary, bomId, schemeID, ownerID, location, CabinetAndBOM_Number);
                        qprice = 0;
                        string quoteDiscount = RibbonScm.mInstance.m_DataLayer.dtFactoryProductOne.Rows[0]["F_Quoting_Discount"].ToString();
                        double.TryParse(quoteDiscount, out qprice);
                        // The quoting discount is set after construction, with negatives clamped
                        // to 0 and a parse failure giving 0.
                        bomDTO.F_QuoteDiscount = qprice < 0 ? 0 : qprice;
                        // Returning here skips the clipboard paste below, because replace2ExcelNew
                        // takes over writing the row.
                        RibbonScm.mInstance._toggleDq123ProductControl.replace2ExcelNew(bomDTO, "", desc, _cabinet, _lastRange, true);




                        return;

                    }
                    else
                    {
                        // Text not in the catalogue is treated as a free-form entry only if it
                        // contains "￥"; otherwise control falls through to the plain paste.
                        if (textBox.Text.IndexOf("￥") > -1)
                        {
                            string txt_cp = textBox.Text.Trim();
                            string txt_product = textBox.Text.Trim();
                            string txt_rmk = "";
                            double txt_price = 0;
                            string txt_func = "";

                            // Remark, function and fallback price come from columns 2, 4 and 13 of
                            // the current selection's row, which can differ from _lastRange's row.
                            var first = (Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection;
                            txt_rmk = _sheet.Cells[first.Row, 2].Value == null ? "" : _sheet.Cells[first.Row, 2].Value.ToString();

                            #region 获取功能

                            txt_func = _sheet.Cells[first.Row, 4].Value == null ? "" : _sheet.Cells[first.Row, 4].Value.ToString();
                            #endregion 获取功能
                            #region 获取单价
                            txt_price = _sheet.Cells[first.Row, 13].Value == null ? double.Parse("0") : double.Parse(_sheet.Cells[first.Row, 13].Value.ToString());
                            #endregion 获取单价


                            // A bracketed part sets the function text and is cut from the product
                            // name. For "Relay 【Start】 ￥12.5" the product is "Relay", the function
                            // "Start" and the price 12.5.
                            if (textBox.Text.IndexOf("【") > -1 && textBox.Text.IndexOf("】") > -1)
                            {
                                txt_product = txt_product.Substring(0, txt_product.IndexOf("【")).Trim();
                                // Assumes 【 comes before 】; the length is the span strictly
                                // between the two brackets.
                                txt_func = txt_cp.Substring(txt_cp.IndexOf("【") + 1, txt_cp.IndexOf("】") - txt_cp.IndexOf("【") - 1);
                            }
                            if (txt_product.IndexOf("￥") > -1)
                            {
                                // Without brackets, the product name is everything before "￥",
                                // trimmed.
                                txt_product = txt_product.Substring(0, txt_product.IndexOf("￥")).Trim();
                            }
                            if (txt_cp.IndexOf("￥") > -1)
                            {
                                // Everything after the first "￥" is the price. An empty or
                                // non-numeric tail such as "Relay￥" keeps the price from column 13.
                                double parsedPrice;
                                if (double.TryParse(txt_cp.Substring(txt_cp.IndexOf("￥") + 1, txt_cp.Length - 1 - txt_cp.IndexOf("￥")).Trim(), out parsedPrice)) txt_price = parsedPrice;
                                txt_price = txt_price < 0 ? 0 : txt_price;
                                txt_price = ConfigCache.IsRound ? Math.Round(txt_price, MyConfigCache.NumberDecimal, MidpointRounding.AwayFromZero) : txt_price;
                            }

                            // A quantity factor of 1 fills the discount slot, so unit price,
                            // discounted price and total all equal txt_price.
                            double matNumber = 1;
                            string matName = txt_product;
                            string matModel = "只";
                            double matPrice = txt_price;
                            double matTotal = txt_price * 1 * matNumber;

                            // The row's remark, the product text, the fixed "只" and the function
                            // text go into the four text slots that the catalogue branch fills
                            // with name, model, unit and manufacturer.
                            bomDTO = new Velnera.Common.DTO.BomDTO(sourceID, cabinetID, parentID, level, txt_rmk, matName, matModel, buyQty, txt_func, matAddtionalAttr, txt_price, matNumber, txt_price * matNumber, funckDiscount, matTotal, sortID, cabinetNumber, dataType, dataSourcesType, cabinetSerialNo, guiGe, partnerID, isSecondary, bomId, schemeID, ownerID, location, CabinetAndBOM_Number);
                            RibbonScm.mInstance._toggleDq123ProductControl.replace2ExcelNew(bomDTO, "", desc, _cabinet, _lastRange, true);


                            return;
                        }

                    }
                }

                #endregion
            }

            // Any non-blank text that reaches this point is pasted through the clipboard, so the cell
            // receives it as if typed in Excel. The clipboard's previous contents are lost.
            if (textBox.Text.Trim() != "")
            {
                // Clearing first keeps earlier clipboard content from being pasted if SetText does
                // not replace it.
                System.Windows.Forms.Clipboard.Clear();
                System.Windows.Forms.Clipboard.SetText(textBox.Text.Trim() != "" ? textBox.Text : "");
                // The DDE System topic of Excel runs macro commands that select the cell in R1C1
                // form, paste, and bring Excel to the front; for row 5, column 3 the command
                // selects "R5C3".
                var dde = new NDde.Client.DdeClient("EXCEL", "System");
                ExcelAddIn4Scm.ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();

                dde.Connect();
                // The DDE conversation is opened and closed around each command and is not reused
                // between focus losses.
                dde.TryExecute("[SELECT(\"R" + _lastRange.Row + "C" + _lastRange.Column + "\")][PASTE][APP.Activate]", 5);
                dde.Disconnect();
            }
            else
            {
                // Blank text clears the target cell through the same DDE select-and-run sequence
                // instead of pasting an empty string.
                var dde = new NDde.Client.DdeClient("EXCEL", "System");
                ExcelAddIn4Scm.ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();

                dde.Connect();
                dde.TryExecute("[SELECT(\"R" + _lastRange.Row + "C" + _lastRange.Column + "\")][clear][APP.Activate]", 5);
                dde.Disconnect();
            }
        }
    }
}
