/*
 * Spreads the difference F_Price minus M_Price over four cost categories (components, busbars,
 * auxiliary material and enclosures). It first totals each checked category's cost from the BOM
 * and from the reserve rows of formula-priced cabinets. It then turns each category's share of
 * that difference into a factor, and rewrites the price cells of the data rows and the reserve
 * rows as formulas multiplied by (1 + factor). Each worksheet that carries an SCM ID is handled
 * through the folder with the same ID, and only cabinets whose price entry in that folder is a
 * formula are read or changed. Sheet edits are made on arrays read from A1 and written back in one
 * assignment, so the reserve pass rereads the sheet to see values produced by the data-row pass.
 * When anything was rewritten, the project name and a summed total price are then set from the
 * synchronized SCM data and its addition info.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using static Velnera.Utils.CommonDefine;
using System.Linq;
using System.Data;
using System.Xml;             // C-S中添加对System.Xml.dll的引用DataLayer

namespace ExcelAddIn4Scm
{
    public partial class frmProjectFeeFormula : BaseForm
    {
        /// <summary>
        /// 更新报价系数
        /// </summary>
        public bool UpdateFeeFormula(Excel.Workbook template_new, Boolean IsChkBox1, Boolean IsChkBox2, Boolean IsChkBox3, Boolean IsChkBox4, Boolean IsChkBox5, String TxtBox1, String TxtBox2, String TxtBox3, String TxtBox4, String TxtBox5, String F_Price, String M_Price)
        {
            // Becomes true only when at least one of the four rated categories ends with a
            // positive total; it gates all sheet rewriting and is the method's return value.
            bool flag = false;
            List<BOMData> listBomData = new List<BOMData>();
            // Fills listBomData with the workbook's BOM rows; each row adds Numbers × Marked_Price
            // × Discount × QuoteDiscount to its category total below.
            CommonClass.GetT_BOM(SCMData.GetSCMDATA(template_new), listBomData, false);
            // Events, screen redraw and taskbar windows are switched off before the many range
            // reads and writes that follow.
            Globals.ThisAddIn.Application.EnableEvents = false;
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            Globals.ThisAddIn.Application.ShowWindowsInTaskbar = false;
            // All totals start at zero and grow only while their checkbox is set, so an unchecked
            // category stays at zero and later gets factor 0.
            decimal F_Yuanjian_Price = 0, F_Muping_Price = 0, F_Fuliao_Price = 0, F_Xiangti_Price = 0, F_Feiyong_Price = 0;
            foreach (BOMData data in listBomData)
            {
                //元器件总额度
                if (IsChkBox1)
                {
                    // A BOM row with an empty type counts as a component; for example 3 pieces at
                    // marked price 100 with discounts 0.8 and 0.9 add 3 × 100 × 0.8 × 0.9 = 216.
                    if (data.F_Type == "元件" || data.F_Type == "")
                    {
                        // The four fields are multiplied in their own type first, and only the
                        // product is converted to decimal.
                        F_Yuanjian_Price = F_Yuanjian_Price + Convert.ToDecimal(data.F_Numbers * data.F_Marked_Price * data.F_Discount * data.F_QuoteDiscount);
                    }
                }
                //母排总额度
                if (IsChkBox2)
                {
                    if (data.F_Type == "母排")
                    {
                        F_Muping_Price = F_Muping_Price + Convert.ToDecimal(data.F_Numbers * data.F_Marked_Price * data.F_Discount * data.F_QuoteDiscount);
                    }
                }
                //辅料总额度
                if (IsChkBox3)
                {
                    if (data.F_Type == "辅料")
                    {
                        F_Fuliao_Price = F_Fuliao_Price + Convert.ToDecimal(data.F_Numbers * data.F_Marked_Price * data.F_Discount * data.F_QuoteDiscount);
                    }
                }
                //箱体总额度
                if (IsChkBox4)
                {
                    if (data.F_Type == "箱体")
                    {
                        F_Xiangti_Price = F_Xiangti_Price + Convert.ToDecimal(data.F_Numbers * data.F_Marked_Price * data.F_Discount * data.F_QuoteDiscount);
                    }
                }
                //费用总额度
                if (IsChkBox5)
                {
                    if (data.F_Type == "费用")
                    {
                        F_Feiyong_Price = F_Feiyong_Price + Convert.ToDecimal(data.F_Numbers * data.F_Marked_Price * data.F_Discount * data.F_QuoteDiscount);
                    }
                }
            }
            // The ID read from each sheet is used directly as the key into Folders of this SCM
            // data.
            SCMData scmData = SCMData.GetSCMDATA(template_new);
            foreach (Excel.Worksheet ws in template_new.Worksheets)
            {
                // Sheets without an SCM ID are skipped entirely.
                string nSCM_ID = CommonClass.GetSCMID(ws);
                if (!string.IsNullOrEmpty(nSCM_ID))
                {
                    Folder folder = scmData.Folders[nSCM_ID];
                    for (int c = 0; c < folder.Cabinets.Count; c++)
                    {
                        // Cabinet c's price entry is read as a formula from row c + 2 of the
                        // folder's named range, in the price column, so the order of Cabinets must
                        // match those rows.
                        dynamic dy = folder.DataName.RefersToRange.Formula[c + 2, FolderColumn.priceColumn];
                        if (dy != null)
                        {
                            // Only cabinets whose price entry holds a formula (text starting with
                            // '=') take part; a cabinet priced with a typed constant is neither
                            // totalled here nor rewritten later.
                            if (dy == null || dy.ToString().Trim().StartsWith("="))
                            {
                                Cabinet cabinet = folder.Cabinets[c];
                                int start, end;
                                // Reserve_Start and Reserve_End are sheet row numbers bounding the
                                // cabinet's reserve block, both inclusive.
                                start = cabinet.Reserve_Start;
                                end = cabinet.Reserve_End;
                                // The block is read as a 1-based array over columns A to Q, so
                                // gridDatas[r, k] is sheet row start + r - 1, column k; column 8
                                // is the amount summed and column 17 the category text.
                                object[,] gridDatas = ws.Range[ws.Cells[start, 1], ws.Cells[end, 17]].Value2;

                                if (gridDatas != null)
                                {
                                    // The block is counted only when column 8 of its last row is
                                    // positive; a blank cell converts to 0 and skips the whole
                                    // cabinet.
                                    if (Convert.ToDecimal(gridDatas[end - start + 1, 8]) > 0)
                                    {
                                        // Every row of the block is scanned here, including the
                                        // first row and the last two rows, which the later rewrite
                                        // pass leaves out.
                                        for (int r = 1; r <= end - start + 1; r++)
                                        {
                                            // Rows with no category in column 17 add nothing.
                                            if (gridDatas[r, 17] != null)
                                            {
                                                string str = Configuration.AppSettings.Settings["StrReserve"].Value;
                                                string[] list_S = str.Split('|');
                                                for (int i = 0; i < list_S.Length; i++)
                                                {
                                                    if (gridDatas[r, 2] != null)
                                                    {
                                                        gridDatas[r, 2].ToString().IndexOf(list_S[i]);
                                                    }
                                                }
                                                //元器件总额度
                                                if (gridDatas[r, 17].ToString() == "元件" && IsChkBox1 != false)
                                                {
                                                    // In the reserve block only the exact text 元件 counts
                                                    // as a component; an empty type, which the BOM pass
                                                    // counts, matches no branch here.
                                                    if (gridDatas[r, 8] != null)
                                                    {
                                                        F_Yuanjian_Price = F_Yuanjian_Price + Convert.ToDecimal(gridDatas[r, 8]);
                                                    }
                                                }
                                                //母排总额度
                                                else if (gridDatas[r, 17].ToString() == "母排" && IsChkBox2 != false)
                                                {
                                                    if (gridDatas[r, 8] != null)
                                                    {
                                                        F_Muping_Price = F_Muping_Price + Convert.ToDecimal(gridDatas[r, 8]);
                                                    }
                                                }
                                                //辅料总额度
                                                else if (gridDatas[r, 17].ToString() == "辅料" && IsChkBox3 != false)
                                                {
                                                    if (gridDatas[r, 8] != null)
                                                    {
                                                        F_Fuliao_Price = F_Fuliao_Price + Convert.ToDecimal(gridDatas[r, 8]);
                                                    }
                                                }
                                                //标准柜总额度
                                                else if (gridDatas[r, 17].ToString() == "箱体" && IsChkBox4 != false)
                                                {
                                                    if (gridDatas[r, 8] != null)
                                                    {
                                                        F_Xiangti_Price = F_Xiangti_Price + Convert.ToDecimal(gridDatas[r, 8]);
                                                    }
                                                }
                                                //费用总额度
                                                else if (gridDatas[r, 17].ToString() == "费用")
                                                {
                                                    // Fee rows match this branch whether or not
                                                    // IsChkBox5 is set, and the checkbox is tested
                                                    // inside instead.
                                                    if (IsChkBox5 && gridDatas[r, 8] != null)
                                                    {
                                                        F_Feiyong_Price = F_Feiyong_Price + Convert.ToDecimal(gridDatas[r, 8]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // The difference to spread, rounded to two decimals by formatting and reparsing:
            // F_Price 1000.456 and M_Price 200 give 800.456, then "800.46", then 800.46.
            decimal tempPrice = Convert.ToDecimal((Convert.ToDecimal(F_Price) - Convert.ToDecimal(M_Price)).ToString("#0.00"));
            decimal F_Yuanjian_Price1 = 0;
            decimal F_Muping_Price1 = 0;
            decimal F_Fuliao_Price1 = 0;
            decimal F_Xiangti_Price1 = 0;
            // TxtBoxZero sums the ratios of checked categories whose total is zero, and TxtBoxRat
            // sums those of checked categories with a non-zero total; only categories 1 to 4 take
            // part.
            decimal TxtBoxZero = 0, TxtBoxRat = 0;
            // Example: boxes 1 and 2 checked with ratios 0.6 and 0.4, a component total of 4000
            // and a busbar total of 0 give TxtBoxZero = 0.4 and TxtBoxRat = 0.6.
            if (IsChkBox1 && F_Yuanjian_Price == 0)
            {
                TxtBoxZero = TxtBoxZero + Convert.ToDecimal(TxtBox1);
            }
            else if (IsChkBox1)
            {
                TxtBoxRat = TxtBoxRat + Convert.ToDecimal(TxtBox1);
            }
            if (IsChkBox2 && F_Muping_Price == 0)
            {
                TxtBoxZero = TxtBoxZero + Convert.ToDecimal(TxtBox2);
            }
            else if (IsChkBox2)
            {
                TxtBoxRat = TxtBoxRat + Convert.ToDecimal(TxtBox2);
            }
            if (IsChkBox3 && F_Fuliao_Price == 0)
            {
                TxtBoxZero = TxtBoxZero + Convert.ToDecimal(TxtBox3);
            }
            else if (IsChkBox3)
            {
                TxtBoxRat = TxtBoxRat + Convert.ToDecimal(TxtBox3);
            }
            if (IsChkBox4 && F_Xiangti_Price == 0)
            {
                TxtBoxZero = TxtBoxZero + Convert.ToDecimal(TxtBox4);
            }
            else if (IsChkBox4)
            {
                TxtBoxRat = TxtBoxRat + Convert.ToDecimal(TxtBox4);
            }
            // When no checked category is empty, each factor is its share of the difference
            // divided by its cost total, so raising that category by (1 + factor) adds ratio ×
            // difference to it.
            if (TxtBoxZero == 0)
            {
                if (F_Yuanjian_Price > 0)
                {
                    // Example: difference 800, ratio 0.5 and component total 4000 give 800 × 0.5 /
                    // 4000 = 0.1, so component prices become × 1.1, which adds 400; categories
                    // with a zero total keep factor 0.
                    F_Yuanjian_Price1 = tempPrice * Convert.ToDecimal(TxtBox1) / F_Yuanjian_Price;
                }
                if (F_Muping_Price > 0)
                {
                    F_Muping_Price1 = tempPrice * Convert.ToDecimal(TxtBox2) / F_Muping_Price;
                }
                if (F_Fuliao_Price > 0)
                {
                    F_Fuliao_Price1 = tempPrice * Convert.ToDecimal(TxtBox3) / F_Fuliao_Price;
                }
                if (F_Xiangti_Price > 0)
                {
                    F_Xiangti_Price1 = tempPrice * Convert.ToDecimal(TxtBox4) / F_Xiangti_Price;
                }
            }
            else
            {
                if (F_Yuanjian_Price > 0)
                {
                    // With the example above (difference 800, ratios 0.6 and 0.4, totals 4000 and
                    // 0) this gives 800 × 0.6 × (0.6 / 0.6) × 0.4 / 4000 = 0.048 for components,
                    // while the empty busbar category keeps factor 0.
                    F_Yuanjian_Price1 = tempPrice * Convert.ToDecimal(TxtBox1) * (Convert.ToDecimal(TxtBox1) / TxtBoxRat) * TxtBoxZero / F_Yuanjian_Price;
                }
                if (F_Muping_Price > 0)
                {
                    F_Muping_Price1 = tempPrice * Convert.ToDecimal(TxtBox2) * (Convert.ToDecimal(TxtBox2) / TxtBoxRat) * TxtBoxZero / F_Muping_Price;
                }
                if (F_Fuliao_Price > 0)
                {
                    F_Fuliao_Price1 = tempPrice * Convert.ToDecimal(TxtBox3) * (Convert.ToDecimal(TxtBox3) / TxtBoxRat) * TxtBoxZero / F_Fuliao_Price;
                }
                if (F_Xiangti_Price > 0)
                {
                    F_Xiangti_Price1 = tempPrice * Convert.ToDecimal(TxtBox4) * (Convert.ToDecimal(TxtBox4) / TxtBoxRat) * TxtBoxZero / F_Xiangti_Price;
                }
            }
            // Only the four rated totals decide here; a workbook whose only costs are fee rows
            // returns false and nothing is written.
            if (F_Yuanjian_Price > 0 || F_Muping_Price > 0 || F_Fuliao_Price > 0 || F_Xiangti_Price > 0)
            {
                flag = true;
            }
            if (flag)
            {
                // Second pass over the same sheets, which applies the factors computed above to
                // each formula-priced cabinet.
                foreach (Excel.Worksheet ws in template_new.Worksheets)
                {
                    string nSCM_ID = CommonClass.GetSCMID(ws);
                    if (!string.IsNullOrEmpty(nSCM_ID))
                    {
                        Folder folder = scmData.Folders[nSCM_ID];

                        //为最后显示所有柜子总额及价格变化情况
                        object[,] data_o = ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1, ws.UsedRange.Column + ws.UsedRange.Columns.Count - 1]].Value2;
                        // Both arrays span A1 to the last used cell, so their indexes equal sheet
                        // row and column numbers. data_o holds the values used for tests and as
                        // the base price, and data_t holds the formulas written back, so untouched
                        // cells keep their formulas. Cabinet rows must lie inside this range for
                        // the indexing to hold.
                        object[,] data_t = ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1, ws.UsedRange.Column + ws.UsedRange.Columns.Count - 1]].Formula;

                        for (int c = 0; c < folder.Cabinets.Count; c++)
                        {
                            // The same price-entry test as the totalling pass, so the cabinets
                            // rewritten here are the ones that were totalled.
                            dynamic dy = folder.DataName.RefersToRange.Formula[c + 2, FolderColumn.priceColumn];
                            if (dy != null)
                            {
                                if (dy == null || dy.ToString().Trim().StartsWith("="))
                                {
                                    Cabinet cabinet = folder.Cabinets[c];
                                    int start, end;
                                    start = cabinet.Data_Start;
                                    end = cabinet.Data_End;
                                    // The data rows of the cabinet, Data_Start to Data_End
                                    // inclusive, as opposed to the reserve rows handled
                                    // afterwards.
                                    for (int r = start; r <= end; r++)
                                    {
                                        // A row counts as an item only when column 2, 3 or 4 has
                                        // non-blank text; other rows are passed over.
                                        if ((data_o[r, 2] != null && data_o[r, 2].ToString().Trim() != "") || (data_o[r, 3] != null && data_o[r, 3].ToString().Trim() != "") || (data_o[r, 4] != null && data_o[r, 4].ToString().Trim() != ""))
                                        {
                                            // A missing or empty category is treated as a
                                            // component, as in the BOM pass; testing null first
                                            // also means the later branches never call ToString on
                                            // null.
                                            if (data_o[r, 17] == null || data_o[r, 17].ToString() == "元件" || data_o[r, 17].ToString() == "")
                                            {
                                                if (IsChkBox1)
                                                {
                                                    if (data_o[r, 12] != null && data_o[r, 12].ToString() != "" && F_Yuanjian_Price1 != 0)
                                                    {
                                                        // Column 12 is replaced by its current value times
                                                        // (1 + factor), not by its old formula: a value of
                                                        // 120 with factor 0.1 becomes =120*(1+0.1), and the
                                                        // factor is formatted in the current culture.
                                                        data_t[r, 12] = String.Format("={0}*({1}+{2})", data_o[r, 12], 1, F_Yuanjian_Price1);
                                                    }
                                                    else if (data_o[r, 12] != null && data_o[r, 12].ToString() != "")
                                                    {
                                                        // A priced component with a zero factor is left
                                                        // unchanged.
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // A checked component row with no price in column 12
                                                        // has its category cell in column 17 cleared in the
                                                        // written formulas.
                                                        data_t[r, 17] = "";
                                                    }
                                                }
                                            }
                                            else if (data_o[r, 17].ToString() == "母排" && IsChkBox2 != false)
                                            {
                                                // Busbar rows follow the component rule: a price
                                                // with a zero factor changes nothing, and a missing
                                                // price clears column 17.
                                                if (data_o[r, 12] != null && data_o[r, 12].ToString() != "" && F_Muping_Price1 != 0)
                                                {
                                                    data_t[r, 12] = String.Format("={0}*({1}+{2})", data_o[r, 12], 1, F_Muping_Price1);
                                                }
                                                else if (data_o[r, 12] == null || data_o[r, 12].ToString() == "")
                                                {
                                                    data_t[r, 17] = "";
                                                }
                                            }
                                            else if (data_o[r, 17].ToString() == "辅料" && IsChkBox3 != false)
                                            {
                                                if (data_o[r, 12] != null && data_o[r, 12].ToString() != "" && F_Fuliao_Price1 != 0)
                                                {
                                                    data_t[r, 12] = String.Format("={0}*({1}+{2})", data_o[r, 12], 1, F_Fuliao_Price1);
                                                }
                                                else if (data_o[r, 12] == null || data_o[r, 12].ToString() == "")
                                                {
                                                    data_t[r, 17] = "";
                                                }
                                            }
                                            else if (data_o[r, 17].ToString() == "箱体")
                                            {
                                                // Enclosure rows match regardless of IsChkBox4 and
                                                // are only changed when it is set.
                                                if (IsChkBox4)
                                                {
                                                    if (data_o[r, 12] != null && data_o[r, 12].ToString() != "" && F_Xiangti_Price1 != 0)
                                                    {
                                                        data_t[r, 12] = String.Format("={0}*({1}+{2})", data_o[r, 12], 1, F_Xiangti_Price1);
                                                    }
                                                    else if (data_o[r, 12] == null || data_o[r, 12].ToString() == "")
                                                    {
                                                        data_t[r, 17] = "";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Writes the formula array back in one assignment; since the array is
                        // 1-based from A1, its upper bounds are the last row and column it covers.
                        ws.Range[ws.Cells[1, 1], ws.Cells[data_t.GetUpperBound(0), data_t.GetUpperBound(1)]].Formula = data_t;

                        // The sheet is read again after that write, so reserve rows whose values
                        // depend on the rewritten data rows already show the new amounts.
                        object[,] data_OL = ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1, ws.UsedRange.Column + ws.UsedRange.Columns.Count - 1]].Value2;
                        object[,] datat_OL = ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1, ws.UsedRange.Column + ws.UsedRange.Columns.Count - 1]].Formula;
                        for (int c = 0; c < folder.Cabinets.Count; c++)
                        {
                            dynamic dy = folder.DataName.RefersToRange.Formula[c + 2, FolderColumn.priceColumn];
                            if (dy != null)
                            {
                                if (dy == null || dy.ToString().Trim().StartsWith("="))
                                {
                                    Cabinet cabinet = folder.Cabinets[c];
                                    int start, end;
                                    start = cabinet.Reserve_Start;
                                    end = cabinet.Reserve_End;
                                    // Same gate as in the totalling pass: column 8 of the last
                                    // reserve row must be positive, and a blank cell counts as 0.
                                    if (Convert.ToDecimal(data_OL[end, 8]) > 0)
                                    {
                                        // Only the inner rows are rewritten; the first row and the
                                        // last two rows of the reserve block are excluded.
                                        for (int r = start + 1; r <= end - 2; r++)
                                        {
                                            if (data_OL[r, 17] != null)
                                            {
                                                //元器件总额度
                                                if (data_OL[r, 17].ToString() == "元件" && IsChkBox1 != false)
                                                {
                                                    // For components the price in column 7 is scaled if
                                                    // present, otherwise the amount in column 8 is
                                                    // scaled; a value paired with a zero factor clears
                                                    // the category in column 17 instead.
                                                    if (data_OL[r, 7] != null && data_OL[r, 7].ToString() != "" && F_Yuanjian_Price1 != 0)
                                                    {
                                                        // As in the data rows, column 7 becomes its computed
                                                        // value times (1 + factor).
                                                        datat_OL[r, 7] = String.Format("={0}*({1}+{2})", data_OL[r, 7], 1, F_Yuanjian_Price1);
                                                    }
                                                    else if (data_OL[r, 7] != null && data_OL[r, 7].ToString() != "")
                                                    {
                                                        datat_OL[r, 17] = "";
                                                    }
                                                    else if (data_OL[r, 8] != null && data_OL[r, 8].ToString() != "" && F_Yuanjian_Price1 != 0)
                                                    {
                                                        // Column 8 keeps its own formula: an existing
                                                        // formula such as =G5*H5 gets *(1+0.1) appended,
                                                        // giving =G5*H5*(1+0.1), while a constant 500
                                                        // becomes =500*(1+0.1).
                                                        if (datat_OL[r, 8].ToString().Contains("="))
                                                        {
                                                            datat_OL[r, 8] = String.Format("{0}*({1}+{2})", datat_OL[r, 8], 1, F_Yuanjian_Price1);
                                                        }
                                                        else
                                                        {
                                                            datat_OL[r, 8] = String.Format("={0}*({1}+{2})", datat_OL[r, 8], 1, F_Yuanjian_Price1);
                                                        }
                                                    }
                                                    else if (data_OL[r, 8] != null && data_OL[r, 8].ToString() != "")
                                                    {
                                                        datat_OL[r, 17] = "";
                                                    }
                                                }
                                                //母排总额度
                                                else if (data_OL[r, 17].ToString() == "母排" && IsChkBox2 != false)
                                                {
                                                    // Busbar, auxiliary and enclosure rows test columns
                                                    // 7 and 8 only for null, not for empty text, and
                                                    // leave column 17 alone when the factor is zero.
                                                    if (data_OL[r, 7] != null && F_Muping_Price1 != 0)
                                                    {
                                                        datat_OL[r, 7] = String.Format("={0}*({1}+{2})", data_OL[r, 7], 1, F_Muping_Price1);
                                                    }
                                                    else if (data_OL[r, 8] != null && F_Muping_Price1 != 0)
                                                    {
                                                        if (datat_OL[r, 8].ToString().Contains("="))
                                                        {
                                                            datat_OL[r, 8] = String.Format("{0}*({1}+{2})", datat_OL[r, 8], 1, F_Muping_Price1);
                                                        }
                                                        else
                                                        {
                                                            datat_OL[r, 8] = String.Format("={0}*({1}+{2})", datat_OL[r, 8], 1, F_Muping_Price1);
                                                        }
                                                    }
                                                }
                                                //辅料总额度
                                                else if (data_OL[r, 17].ToString() == "辅料" && IsChkBox3 != false)
                                                {
                                                    if (data_OL[r, 7] != null && F_Fuliao_Price1 != 0)
                                                    {
                                                        datat_OL[r, 7] = String.Format("={0}*({1}+{2})", data_OL[r, 7], 1, F_Fuliao_Price1);
                                                    }
                                                    else if (data_OL[r, 8] != null && F_Fuliao_Price1 != 0)
                                                    {
                                                        if (datat_OL[r, 8].ToString().Contains("="))
                                                        {
                                                            datat_OL[r, 8] = String.Format("{0}*({1}+{2})", datat_OL[r, 8], 1, F_Fuliao_Price1);
                                                        }
                                                        else
                                                        {
                                                            datat_OL[r, 8] = String.Format("={0}*({1}+{2})", datat_OL[r, 8], 1, F_Fuliao_Price1);
                                                        }
                                                    }
                                                }
                                                //标准柜总额度
                                                else if (data_OL[r, 17].ToString() == "箱体")
                                                {
                                                    if (IsChkBox4)
                                                    {
                                                        if (data_OL[r, 7] != null && F_Xiangti_Price1 != 0)
                                                        {
                                                            datat_OL[r, 7] = String.Format("={0}*({1}+{2})", data_OL[r, 7], 1, F_Xiangti_Price1);
                                                        }
                                                        else if (data_OL[r, 8] != null && F_Xiangti_Price1 != 0)
                                                        {
                                                            if (datat_OL[r, 8].ToString().Contains("="))
                                                            {
                                                                datat_OL[r, 8] = String.Format("{0}*({1}+{2})", datat_OL[r, 8], 1, F_Xiangti_Price1);
                                                            }
                                                            else
                                                            {
                                                                datat_OL[r, 8] = String.Format("={0}*({1}+{2})", datat_OL[r, 8], 1, F_Xiangti_Price1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Writes the reserve edits back the same way; the reread formula array
                        // already holds the data-row changes, so those cells are written again
                        // unchanged.
                        ws.Range[ws.Cells[1, 1], ws.Cells[datat_OL.GetUpperBound(0), datat_OL.GetUpperBound(1)]].Formula = datat_OL;

                    }
                }

                //柜子总额及价格变化情况,更新总价
                double F_TotalPrice = 0;
                // The project total is refreshed only when flag is true, and a null data set
                // leaves Lab_ProjectName and Sum_ProjectPrice as they were.
                DataSet tmpDataSet = RibbonScm.mInstance.GetSCMDATA_Sync(template_new);
                if (tmpDataSet != null)
                {
                    DataTable tmpDataTable = tmpDataSet.Tables["T_ProjectInfo"];
                    // The first T_ProjectInfo row is taken as the project; its name is shown and
                    // its ID feeds the lookup below.
                    Lab_ProjectName = tmpDataTable.Rows[0]["F_Name"].ToString();
                    DataSet priDataSet = ProjectExSrv.GetAdditionInfo(template_new);
                    // Single quotes in the ID are doubled so the DataTable filter stays a valid
                    // string literal; every addition-info row under the project is summed.
                    DataRow[] tmpDataRow = priDataSet.Tables[0].Select("F_ParentID='" + tmpDataTable.Rows[0]["F_Project_ID"].ToString().Replace("'", "''") + "'");
                    for (int i = 0; i < tmpDataRow.Length; i++)
                    {
                        F_TotalPrice += Convert.ToDouble(tmpDataRow[i]["F_TotalPrice"].ToString());
                    }
                    foreach (Excel.Worksheet ws in template_new.Worksheets)
                    {
                        string nSCM_ID = CommonClass.GetSCMID(ws);
                        if (!string.IsNullOrEmpty(nSCM_ID))
                        {
                            // For each SCM sheet, only the last addition-info row whose parent is
                            // that SCM ID adds its F_TotalPrice; earlier matches are ignored.
                            DataRow[] tmpDataRow1 = priDataSet.Tables[0].Select("F_ParentID='" + nSCM_ID.Replace("'", "''") + "'");
                            if (tmpDataRow1.Length > 0)
                            {
                                F_TotalPrice += Convert.ToDouble(tmpDataRow1[tmpDataRow1.Length - 1]["F_TotalPrice"].ToString());
                            }
                        }
                    }
                    // Stored as text in default double formatting; for example, 1200.5 plus 300
                    // gives "1500.5".
                    Sum_ProjectPrice = F_TotalPrice.ToString();
                }
            }
            // True means at least one rated category had a positive total and the sheets were
            // rewritten.
            return flag;
        }
        
    }
}
