/*
 * Rebuilds a project workbook from an older one. It reads label/value rows from the old project
 * sheet, creates the project in the new workbook through RibbonScm.mInstance.AddProject, and
 * carries over the old fee type and fee formula. It then adds a folder for each qualifying old
 * sheet and rewrites the price formulas of every folder sheet in the new workbook. Last, it
 * compares the old grand total with the recalculated one. The results go to writeLog, and the
 * fields _cabCount, _cabCount2, _xishufa, _qufeixishu and _cuohang are shared with the rest of the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using AdjustPriceControl;
using Velnera.Common.DTO;
using System.Drawing;
using System.IO;

namespace ExcelAddIn4Scm.Common
{
    public partial class Repair : IDisposable
    {
        /// <summary>
        /// 修复项目信息表
        /// </summary>
        /// <param name="workbook">项目工作簿</param>
        private void RepairProjectSheet(Workbook workbook,Workbook newWorkbook,Workbook template)
        {
            // If GetProjectSheet finds nothing, the sheet is looked up by the two known names. The
            // variable can still be null, so later reads of it are guarded.
            Worksheet worksheet = CommonClass.GetProjectSheet(workbook);
            if (worksheet == null)
            {
                foreach (Worksheet ws in workbook.Worksheets)
                {
                    if (ws.Name == "项目信息" || ws.Name == "工程信息")
                    {
                        worksheet = ws as Worksheet;
                        break;
                    }
                }
            }
            // Each repair gets a fresh Guid, so the rebuilt project never reuses an id from the
            // source workbook.
            Guid id = Guid.NewGuid();
            string name = "";
            string deScription = "";
            string quotationNumber = "";
            string quoter = "";
            // This stays at the current time only when no "报价日期" row exists. If that row cannot be
            // parsed, DateTime.TryParse's out parameter leaves DateTime.MinValue here instead.
            DateTime quotationTime = DateTime.Now;
            string quotationTimeStr = "";
            bool isQuotationTime = false;
            string quotation_Auditor = "";
            string supervisor = "";
            string remark = "";
            string custom_Name = "";
            string custom_Contact = "";
            string custom_Phone = "";
            string custom_Address = "";
            string custom_ZipCode = "";
            string custom_URL = "";
            string custom_Email = "";
            string user_Unit = "";
            string user_EnglishName = "";
            string user_Contacts = "";
            string user_ContactW = "";
            string custom_District = "";
            string reserve1 = "";
            // The counters and reserve fields below are never read from the sheet. They reach the
            // DTO as zero or empty.
            double drawerCount = 0;
            int productCount = 0;
            string reserve2 = "";
            string reserve3 = "";
            string reserve4 = "";
            int reserveCount = 0;
            string reportRemark = "";
            // subto and totalc hold the array rows of the "小计" and "合计" labels, with 0 meaning not
            // found. dcxx and testa hold the value and label of the extra row between them.
            int subto = 0;
            int totalc = 0;
            string dcxx = "";
            string testa = "";
            // flag tracks the current section: 1 before any header, 2 after "客户信息", and 3 after
            // "本企业信息" or "成套厂信息". Only the shared labels "联系人" and "联系电话" depend on it. For
            // example, "联系人" under "客户信息" fills custom_Contact.
            int flag = 1;
            // At least two used columns are required because every value is read from column 2.
            if (worksheet != null && worksheet.UsedRange.Columns.Count > 1)
            {
                // Value2 returns a 1-based array relative to UsedRange, so i is an index into the
                // used range. totalc is later read back as a sheet row number.
                object[,] data = worksheet.UsedRange.Value2;
                for (int i = 1; i <= data.GetUpperBound(0); i++)
                {
                    if (data[i, 1] != null)
                    {
                        // Section headers are checked before the field switch, so a header row
                        // changes flag first. The field switch then matches none of them.
                        switch (data[i, 1].ToString().Trim())
                        {
                            case "客户信息": flag = 2; break;
                            case "本企业信息": flag = 3; break;
                            case "成套厂信息": flag = 3; break;
                        }
                    }
                    // A label with an empty value cell is skipped, leaving the field at its
                    // default.
                    if (data[i, 1] != null && data[i, 2] != null)
                    {
                        switch (data[i, 1].ToString().Trim())
                        {
                            // Under flag 1, with no section seen yet, a "联系人" value is dropped.
                            case "联系人":
                                {
                                    if (flag == 2)
                                    {
                                        custom_Contact = data[i, 2].ToString();
                                    }
                                    else if (flag == 3)
                                    {
                                        user_Contacts = data[i, 2].ToString();
                                    }
                                    break;
                                }
                            case "联系电话":
                                {
                                    if (flag == 2)
                                    {
                                        custom_Phone = data[i, 2].ToString();
                                    }
                                    else if (flag == 3)
                                    {
                                        user_ContactW = data[i, 2].ToString();
                                    }
                                    break;
                                }
                            #region 工程信息
                            // Both labels feed the same field. When both rows are present, the
                            // later one wins.
                            case "工程名称":
                            case "项目名称":
                                {
                                    name = data[i, 2].ToString();
                                    break;
                                }
                            case "描述":
                                {
                                    deScription = data[i, 2].ToString();
                                    break;
                                }
                            case "报价单号":
                                {
                                    quotationNumber = data[i, 2].ToString();
                                    break;
                                }
                            case "报价人":
                                {
                                    quoter = data[i, 2].ToString();
                                    break;
                                }
                            case "报价日期":
                                {
                                    // A numeric string is taken as an OLE Automation date serial.
                                    // If FromOADate throws for an out-of-range number, the
                                    // exception is swallowed and the text is kept as unparsed.
                                    // Other text goes through DateTime.TryParse with the current
                                    // culture.
                                    quotationTimeStr = data[i, 2].ToString();
                                    double t = 0;
                                    if (double.TryParse(quotationTimeStr, out t))
                                    {
                                        try
                                        {
                                            quotationTime = DateTime.FromOADate(t);
                                            isQuotationTime = true;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (DateTime.TryParse(quotationTimeStr, out quotationTime))
                                    {
                                        isQuotationTime = true;
                                    }
                                    break;
                                }
                            case "报价审核人":
                                {
                                    quotation_Auditor = data[i, 2].ToString();
                                    break;
                                }
                            case "工程负责人":
                            case "项目负责人":
                                {
                                    supervisor = data[i, 2].ToString();
                                    break;
                                }
                            case "工程备注":
                            case "项目备注":
                                {
                                    remark = data[i, 2].ToString();
                                    break;
                                }
                            #endregion
                            #region 客户信息
                            // The explicit customer labels ignore flag. Any value here is
                            // overwritten if a later row sets the same field.
                            case "客户名称":
                                {
                                    custom_Name = data[i, 2].ToString();
                                    break;
                                }
                            case "客户联系人":
                                {
                                    custom_Contact = data[i, 2].ToString();
                                    break;
                                }
                            case "客户电话传真":
                                {
                                    custom_Phone = data[i, 2].ToString();
                                    break;
                                }
                            case "客户地址":
                                {
                                    custom_Address = data[i, 2].ToString();
                                    break;
                                }
                            case "客户邮编":
                                {
                                    custom_ZipCode = data[i, 2].ToString();
                                    break;
                                }
                            case "客户网址":
                                {
                                    custom_URL = data[i, 2].ToString();
                                    break;
                                }
                            case "客户email":
                                {
                                    custom_Email = data[i, 2].ToString();
                                    break;
                                }
                            #endregion
                            #region 本企业信息/成套厂信息
                            case "成套厂家名称":
                            case "单位名称":
                                {
                                    user_Unit = data[i, 2].ToString();
                                    break;
                                }
                            case "成套厂家英文名称":
                            case "英文名称":
                                {
                                    user_EnglishName = data[i, 2].ToString();
                                    break;
                                }
                            case "成套厂家联系人":
                                {
                                    user_Contacts = data[i, 2].ToString();
                                    break;
                                }
                            case "成套厂家联系电话":
                                {
                                    user_ContactW = data[i, 2].ToString();
                                    break;
                                }
                            #endregion

                            case "销售地区": custom_District = data[i, 2].ToString(); break;
                            case "报表说明":
                                {
                                    reportRemark = data[i, 2].ToString();
                                    break;
                                }

                            default:
                                break;
                        }
                    }

                    // Column 2 is scanned separately for summary labels. The match is exact, with
                    // no Trim.
                    if (data[i, 2] != null)
                    {
                        switch (data[i, 2].ToString())
                        {
                            case "小计": subto = i; break;
                            case "合计": totalc = i; break;
                            // The freight value comes from column 3 and the label from column 2.
                            // Both are copied later into the first reserve row.
                            case "运费":
                                {
                                    if (data[i, 3] != null)
                                    {
                                        dcxx = data[i, 3].ToString();
                                    }
                                    testa = data[i, 2].ToString();
                                    break;
                                }
                            default:
                                break;
                        }
                    }

                    // Without a freight row, the first row after the subtotal, before the total,
                    // that has a column 3 value is captured. For example, with subto=10, a row 11
                    // of "包装费"/500 gives testa="包装费" and dcxx="500". A row with an empty column 3
                    // only updates testa, and the next row is tried.
                    if (subto > 0 && subto != i && totalc == 0 && dcxx == "")
                    {
                        if (data[i, 3] != null)
                        {
                            dcxx = data[i, 3].ToString();
                        }
                        testa = data[i, 2] == null ? "" : data[i, 2].ToString();
                    }
                }
            }
            // "未知" means unknown. It gates the total comparison at the end, where the source total
            // must be known before the rebuilt one is checked.
            string receivables = "未知";
            if (totalc > 0 && worksheet != null)
            {
                // Empty text, "#REF!" and this numeric text are treated as no usable total, so
                // receivables stays "未知".
                if (((Range)worksheet.Cells[totalc, 3]).Value2 != null
                    && ((Range)worksheet.Cells[totalc, 3]).Value2.ToString().Trim() != ""
                    && ((Range)worksheet.Cells[totalc, 3]).Value2.ToString().Trim() != "#REF!"
                    && ((Range)worksheet.Cells[totalc, 3]).Value2.ToString().Trim() != "-2146826273")
                {
                    receivables = ((Range)worksheet.Cells[totalc, 3]).Value2.ToString().Trim();
                }
            }

            // Of the argument list, only the fields read from the sheet carry data. The rest are
            // the zero or empty defaults set above.
            ProjectInfoDTO info = new ProjectInfoDTO(id, name, quotationTime, custom_Name, custom_Contact, custom_District, custom_Phone, user_Unit, quoter, user_EnglishName, user_Contacts, reserve1, user_ContactW, drawerCount, productCount, reserve2, reserve3, reserve4, reserveCount, remark, 0, 0, "", 0);
            info.F_DrawerCount = 0;
            info.F_ProductCount = 0;
            // The file name is recorded only when the new workbook already exists on disk at its
            // FullName.
            if (File.Exists(newWorkbook.FullName))
            {
                info.F_FileName = Path.GetFileNameWithoutExtension(newWorkbook.FullName);
            }
            ProjectExDTO exInfo = new ProjectExDTO();
            exInfo.F_Description = deScription;
            exInfo.F_QuotationNumber = quotationNumber;
            exInfo.F_Quotation_Auditor = quotation_Auditor;
            exInfo.F_Supervisor = supervisor;
            exInfo.F_Custom_Address = custom_Address;
            exInfo.F_Custom_ZipCode = custom_ZipCode;
            exInfo.F_Custom_URL = custom_URL;
            exInfo.F_Custom_Email = custom_Email;
            // The reads of newWorkbook's project data, sheet and SCMData below all happen after
            // this call.
            RibbonScm.mInstance.AddProject(info, exInfo, newWorkbook, template);

            System.Data.DataSet newdata = CommonClass.GetSCMDATA2(newWorkbook);

            try
            {
                // The old project's first T_ProjectEx row supplies the fee type and fee formula,
                // which are written into the new project's row. exInfo is replaced by the new row,
                // so later reads of F_FeeType, F_FeeFormula and F_QuotationTime_Cell use it. Any
                // exception is swallowed and exInfo keeps the DTO built above.
                System.Data.DataSet olddata = CommonClass.GetSCMDATA2(workbook);
                if (olddata != null)
                {
                    ProjectExDTO oldexinfo = new ProjectExDTO(olddata.Tables["T_ProjectEx"].Rows[0]);
                    exInfo = new ProjectExDTO(newdata.Tables["T_ProjectEx"].Rows[0]);
                    exInfo.F_FeeType = oldexinfo.F_FeeType;
                    exInfo.F_FeeFormula = oldexinfo.F_FeeFormula;
                    ProjectExSrv.Update(exInfo, newdata);

                }
            }
            catch
            {
            }
            // num starts at Data_Start and grows by one per added folder. The first folder goes at
            // Data_Start, the second at Data_Start+1.
            SCMData scmdt = SCMData.GetSCMDATA(newWorkbook);
            int num = scmdt.Data_Start;

            Worksheet projectSheet = CommonClass.GetProjectSheet(newWorkbook);

            // An unparsed date string is written as plain text into the cell named by
            // F_QuotationTime_Cell.
            if (!isQuotationTime)
            {
                projectSheet.Range[exInfo.F_QuotationTime_Cell].Value = quotationTimeStr;
            }


            // A positive Reserve_End means the project has a reserve area. The report remark goes
            // 3 rows below it, or otherwise 5 rows below Data_End.
            if (scmdt.Reserve_End > 0)
            {
                projectSheet.Cells[scmdt.Reserve_End + 3, 2].Value2 = reportRemark;
                // The extra row is copied only when exactly one row sits between subtotal and
                // total. For example, subto=20 and totalc=22 qualify, but totalc=23 does not.
                if (totalc - subto == 2)
                {
                    projectSheet.Cells[scmdt.Reserve_Start, 3].Value2 = dcxx;
                    projectSheet.Cells[scmdt.Reserve_Start, 2].Value2 = testa;
                }

            }
            else
            {
                projectSheet.Cells[scmdt.Data_End + 5, 2].Value2 = reportRemark;
            }
            try
            {
                // The sheets beside the project sheet (the blank sheet of the copied template) are
                // deleted from the new workbook. Decrementing i keeps the loop index aligned after
                // the sheet collection shrinks.
                for (int i = 1; i <= newWorkbook.Worksheets.Count; i++)
                {
                    // Sheets are compared by COM reference. Any failure while deleting is
                    // swallowed and the remaining sheets stay.
                    if (projectSheet != newWorkbook.Worksheets[i])
                    {
                        newWorkbook.Worksheets[i].Delete();
                        i--;
                    }
                }
            }
            catch
            {
            }
            // The counters are reset so repeated repairs on the same instance do not accumulate.
            _cabCount = 0;
            _cabCount2 = 0;
            foreach (Worksheet ws in workbook.Worksheets)
            {
                // A sheet qualifies if it has an SCM id, or if it has no project id, is not a
                // project-info sheet and has more than 10 used rows. Each "序号" header row in it
                // counts as one cabinet.
                if (CommonClass.GetSCMID(ws) != null || (CommonClass.GetSCMPROJECTID(ws) == null && ws.Name != "项目信息" && ws.Name != "工程信息" && ws.UsedRange.Rows.Count > 10))
                {
                    object[,] data = (object[,])ws.UsedRange.Value2;
                    for (int i = 1; i <= data.GetUpperBound(0); i++)
                    {
                        if (data[i, 1] != null && data[i, 1].ToString() == "序号")
                        {
                            _cabCount++;
                        }
                    }
                }
            }
            foreach (Worksheet ws in workbook.Worksheets)
            {
                // This uses the same predicate as the counting loop, so folders are created for
                // exactly the sheets that were counted.
                if (CommonClass.GetSCMID(ws) != null || (CommonClass.GetSCMPROJECTID(ws) == null && ws.Name != "项目信息" && ws.Name != "工程信息" && ws.UsedRange.Rows.Count > 10))
                {
                    // Each new folder row goes on the next project-sheet row.
                    Range range = projectSheet.Cells[num, 2];
                    Worksheet ws2 = RibbonScm.mInstance.AddFolder(ws.Name, newWorkbook, projectSheet, range, template);
                    // RepairFolder receives the old sheet, the new folder sheet, the old project
                    // sheet (possibly null) and the new project sheet.
                    RepairFolder(ws, ws2, worksheet, projectSheet);

                    num++;
                }
            }
            // priceType decides whether the market price formula includes the cost discount.
            int priceType = Cabinet.GetPriceType(newWorkbook);
            // Column letters are resolved once from the project sheet and concatenated with row
            // numbers to build every formula below.
            string stringTempCabinetName = GetColumnName(projectSheet, CabinetColumn.nameColumn);
            string stringTempModel = GetColumnName(projectSheet, CabinetColumn.modelColumn);
            string stringTempManufacturer = GetColumnName(projectSheet, CabinetColumn.manufacturerColumn);
            string stringTempNumbers = GetColumnName(projectSheet, CabinetColumn.numbersColumn);
            string stringTempMarket_Price = GetColumnName(projectSheet, CabinetColumn.market_PriceColumn);
            string stringTempTotalPrice = GetColumnName(projectSheet, CabinetColumn.totalPriceColumn);
            string stringTempCostPrice = GetColumnName(projectSheet, CabinetColumn.costPriceColumn);
            string stringTempTotalCostPrice = GetColumnName(projectSheet, CabinetColumn.totalCostPriceColumn);
            string stringTempQuotingDiscount = GetColumnName(projectSheet, CabinetColumn.quotingDiscountColumn);
            string stringTempMarked_Price = GetColumnName(projectSheet, CabinetColumn.marked_PriceColumn);
            string stringTempDiscount = GetColumnName(projectSheet, CabinetColumn.discountColumn);
            string stringTempFee = GetColumnName(projectSheet, CabinetColumn.feeColumn);


            // feetype "1" uses a fixed FeeValue, and "2" uses a sectioned formula from
            // F_FeeFormula. Any other value leaves fee empty.
            AdjustPriceControl.FeeTypeRoot root = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeTypeByString(exInfo.F_FeeType);

            string feetype = root.FeeType.SuitFeeType;

            // The template's third sheet supplies the header row. The loop finds its "序号" row and
            // narrows tempData to that single row, so tempData[1, c] is header cell c. If no
            // header is found, row 1 of the used range is used.
            Worksheet temp = (Worksheet)template.Worksheets[3];

            object[,] tempData = temp.UsedRange.Value2;
            for (int i = 1; i < tempData.GetUpperBound(0); i++)
            {
                if (tempData[i, 1] != null && tempData[i, 1].ToString().Trim() == "序号")
                {
                    // Array index i becomes a sheet row by adding UsedRange.Row - 1. For example,
                    // a used range starting at row 3 with i=2 gives row 4. The column span is
                    // extended the same way to the last used column.
                    tempData = temp.Range[temp.Cells[i + temp.UsedRange.Row - 1, 1],
                        temp.Cells[i + temp.UsedRange.Row - 1, temp.UsedRange.Columns.Count + temp.UsedRange.Column - 1]].Value2;
                    break;
                }
            }

            // Only sheets carrying an SCM id, the folder sheets just created or copied, are
            // rewritten.
            foreach (Worksheet ws in newWorkbook.Worksheets)
            {
                string id2 = CommonClass.GetSCMID(ws);
                if (id2 != null)
                {
                    // When the coefficient method is off, the fee and fee-price columns are hidden
                    // rather than removed.
                    if (!_xishufa)
                    {
                        ws.Columns[CabinetColumn.feePriceColumn].Hidden = true;
                        ws.Columns[CabinetColumn.feeColumn].Hidden = true;
                    }
                    // Both arrays start at A1, so their indices equal sheet rows and columns.
                    // data2 holds values, which show whether a cell is visibly empty. data holds
                    // the formula text that is edited and written back.
                    object[,] data2 = (object[,])ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Rows.Count + ws.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
                    object[,] data = (object[,])ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Rows.Count + ws.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
                    // SCMData is read again here so the folders and cabinets added above are
                    // included.
                    foreach (Cabinet cabinet in ExcelAddIn4Scm.Project.SCMData.GetSCMDATA(newWorkbook).Folders[id2].Cabinets)
                    {
                        // Title rows from Table_Start to Data_Start-3 are rebuilt. Clearing starts
                        // at column 2, so column 1's text survives the merge across to the remark
                        // column.
                        for (int ii = cabinet.Table_Start; ii < cabinet.Data_Start - 2; ii++)
                        {
                            cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[ii, 1], cabinet.folder._worksheet.Cells[ii, CabinetColumn.remarkColumn]].UnMerge();
                            cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[ii, 2], cabinet.folder._worksheet.Cells[ii, CabinetColumn.remarkColumn]].ClearContents();
                            cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[ii, 1], cabinet.folder._worksheet.Cells[ii, CabinetColumn.remarkColumn]].Merge();
                            cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[ii, 1], cabinet.folder._worksheet.Cells[ii, CabinetColumn.remarkColumn]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }

                        // The row above Data_Start becomes the template header, copied only up to
                        // the narrower of the two widths.
                        for (int i2 = 1; i2 <= Math.Min(tempData.GetUpperBound(1), data.GetUpperBound(1)); i2++)
                        {
                            data[cabinet.Data_Start - 1, i2] = tempData[1, i2];
                        }


                        // TempMain blanks a row when both name and model are empty. For example,
                        // with name in B, model in C and row 8, it becomes
                        // =IF(AND(B8="",C8=""),"", followed by the expression and a closing
                        // parenthesis.
                        for (int i3 = cabinet.Data_Start; i3 <= cabinet.Data_End; i3++)
                        {
                            string TempMain2 = "";
                            string TempMain = "=IF(AND(" + stringTempCabinetName + i3 + "=\"\"," + stringTempModel + i3 + "=\"\"),\"\",";
                            // For example, with priceType 1, row 8's market price becomes marked ×
                            // quoting discount × discount. Otherwise it is only marked × quoting
                            // discount.
                            if (priceType == 1)
                            {
                                TempMain2 = stringTempMarked_Price + i3 + "*" + stringTempQuotingDiscount + i3 + "*" + stringTempDiscount + i3;
                            }
                            else
                            {
                                TempMain2 = stringTempMarked_Price + i3 + "*" + stringTempQuotingDiscount + i3;
                            }


                            //市场价
                            data[i3, CabinetColumn.market_PriceColumn] = TempMain + TempMain2 + ")";

                            //总价
                            data[i3, CabinetColumn.totalPriceColumn] = TempMain + stringTempNumbers + i3 + "*" + stringTempMarket_Price + i3 + ")";
                            //成本价
                            data[i3, CabinetColumn.costPriceColumn] = TempMain + stringTempMarked_Price + i3 + "*" + stringTempDiscount + i3 + ")";
                            //总成本价
                            data[i3, CabinetColumn.totalCostPriceColumn] = TempMain + stringTempCostPrice + i3 + "*" + stringTempNumbers + i3 + ")";


                            // An existing formula is re-anchored to row i3 by SetFormulaRow. A
                            // blank cell gets a default of 1 wrapped in TempMain. A constant value
                            // is left as it is.
                            if (data[i3, CabinetColumn.discountColumn] != null && data[i3, CabinetColumn.discountColumn].ToString().Trim().StartsWith("="))
                            {
                                data[i3, CabinetColumn.discountColumn] = CommonHelper.SetFormulaRow(data[i3, CabinetColumn.discountColumn].ToString(), i3);
                            }
                            else if (data[i3, CabinetColumn.discountColumn] == null || data2[i3, CabinetColumn.discountColumn] == null || data2[i3, CabinetColumn.discountColumn].ToString().Trim() == "")
                            {
                                data[i3, CabinetColumn.discountColumn] = TempMain + "1)";
                            }

                            if (data[i3, CabinetColumn.quotingDiscountColumn] != null && data[i3, CabinetColumn.quotingDiscountColumn].ToString().Trim().StartsWith("="))
                            {
                                data[i3, CabinetColumn.quotingDiscountColumn] = CommonHelper.SetFormulaRow(data[i3, CabinetColumn.quotingDiscountColumn].ToString(), i3);
                            }
                            else if (data[i3, CabinetColumn.quotingDiscountColumn] == null || data2[i3, CabinetColumn.quotingDiscountColumn] == null || data2[i3, CabinetColumn.quotingDiscountColumn].ToString().Trim() == "")
                            {
                                data[i3, CabinetColumn.quotingDiscountColumn] = TempMain + "1)";
                            }

                            // Quantity defaults to 1 only when the marked price is empty and the
                            // quantity is blank or a formula.
                            if (data2[i3, CabinetColumn.marked_PriceColumn] == null || data2[i3, CabinetColumn.marked_PriceColumn].ToString().Trim() == "")
                            {
                                if (data2[i3, CabinetColumn.numbersColumn] == null || data2[i3, CabinetColumn.numbersColumn].ToString().Trim() == ""
                                    || data[i3, CabinetColumn.numbersColumn] == null || data[i3, CabinetColumn.numbersColumn].ToString().Trim().StartsWith("="))
                                {
                                    data[i3, CabinetColumn.numbersColumn] = TempMain + "1)";
                                }
                            }

                            // An empty type cell defaults to "元件" behind the same blank-row guard.
                            if (data2[i3, CabinetColumn.typeColumn] == null || data2[i3, CabinetColumn.typeColumn].ToString().Trim() == "")
                            {
                                data[i3, CabinetColumn.typeColumn] = TempMain + "\"元件\")";
                            }

                            string fee = "";

                            if (feetype == "1")
                            {
                                fee = TempMain + root.FeeType.FeeValue + ")";
                            }
                            else if (feetype == "2")
                            {
                                List<FeeSection> feeSectionList = ProjectFeeHelper.GetSystemFeeSectionListByString(exInfo.F_FeeFormula);

                                // GetFormula builds a sectioned fee from the market price cell.
                                // Its leading "=" is stripped so it can sit inside TempMain.
                                TempMain2 = RibbonScm.GetFormula(feeSectionList, stringTempMarket_Price + i3);
                                TempMain2 = TempMain2.TrimStart('=');

                                fee = TempMain + TempMain2 + ")";
                            }

                            // An existing fee formula is kept after re-anchoring. If it differs
                            // from the project's fee, ignoring spaces and case, _qufeixishu is set
                            // for the warning below. Blank fee cells get the computed fee, which
                            // is empty for other fee types.
                            if (data[i3, CabinetColumn.feeColumn] != null && data[i3, CabinetColumn.feeColumn].ToString().Trim().StartsWith("="))
                            {
                                data[i3, CabinetColumn.feeColumn] = CommonHelper.SetFormulaRow(data[i3, CabinetColumn.feeColumn].ToString(), i3);
                                if (fee.Replace(" ", "").ToLower() != data[i3, CabinetColumn.feeColumn].ToString().Replace(" ", "").ToLower())
                                {
                                    _qufeixishu = true;
                                }
                            }
                            else if (data[i3, CabinetColumn.feeColumn] == null || data2[i3, CabinetColumn.feeColumn] == null || data2[i3, CabinetColumn.feeColumn].ToString().Trim() == "")
                            {
                                data[i3, CabinetColumn.feeColumn] = fee;
                            }

                            //含费用价
                            data[i3, CabinetColumn.feePriceColumn] = TempMain + stringTempTotalPrice + i3 + "*" + stringTempFee + i3 + ")";
                        }

                        // The scan covers reserve rows from Reserve_Start+1 up to Reserve_End-2.
                        // The first total-cost formula starting with "=H" that
                        // CommonHelper.FormulaEquals accepts for its own row flags the cabinet and
                        // stops the scan.
                        bool hasMisplacedRow = false;

                        for (int i4 = cabinet.Reserve_Start + 1; i4 < cabinet.Reserve_End - 1; i4++)
                        {
                            if (data[i4, CabinetColumn.totalCostPriceColumn] != null && data[i4, CabinetColumn.totalCostPriceColumn].ToString().Trim().StartsWith("=H") && CommonHelper.FormulaEquals(data[i4, CabinetColumn.totalCostPriceColumn].ToString().Trim(), i4, i4))
                            {
                                _cuohang = true;
                                hasMisplacedRow = true;
                                break;
                            }
                        }

                        // The whole reserve block of a flagged cabinet is colored purple, not just
                        // the matched row.
                        if (hasMisplacedRow)
                        {
                            ws.Range[ws.Cells[cabinet.Reserve_Start + 1, 1],
                                ws.Cells[cabinet.Reserve_End - 1, 1]].EntireRow.Font.Color = ColorTranslator.ToOle(Color.Purple);
                        }

                        // The reserve total row's market price is the total price of the row
                        // above. Its total price is quantity × market price, and its total cost is
                        // quantity × the total cost of the row above.
                        data[cabinet.Reserve_End, CabinetColumn.market_PriceColumn] = "=" + stringTempTotalPrice + (cabinet.Reserve_End - 1);
                        data[cabinet.Reserve_End, CabinetColumn.totalPriceColumn] = "=" + stringTempNumbers + cabinet.Reserve_End + "*" + stringTempMarket_Price + cabinet.Reserve_End;
                        data[cabinet.Reserve_End, CabinetColumn.totalCostPriceColumn] = "=" + stringTempNumbers + cabinet.Reserve_End + "*" + stringTempTotalCostPrice + (cabinet.Reserve_End - 1);
                    }
                    // The edited formula array is written back in a single assignment over the
                    // same rows and its full width.
                    ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Rows.Count + ws.UsedRange.Row - 1, data.GetUpperBound(1)]].Formula = data;
                }
            }

            // The coefficient warning is shown only when the coefficient method is active.
            if (_qufeixishu && _xishufa)
            {
                writeLog("注意：源项目中某些元件的取费系数与项目设定不一致，可能造成后继报价出现计算错误。");
                writeLog("请在菜单项【费用调整】->【系数法调价】重新设置。");
            }

            if (_cuohang)
            {
                writeLog("注意：检测到源项目中某些行的公式可能错位，这些行在修复后的项目中被标为紫色。");
            }

            //修改后的价格和源文件比较
            Globals.ThisAddIn.Application.Calculation = XlCalculation.xlCalculationAutomatic;
            // The rebuilt total is read after automatic calculation is switched on. It comes from
            // column 3, one row below Reserve_End, or three rows below Data_End when there is no
            // reserve area.
            string receivables2 = "未知";
            object receivablesObj = null;
            if (scmdt.Reserve_End > 0)
            {
                receivablesObj = projectSheet.Cells[scmdt.Reserve_End + 1, 3].Value2;
            }
            else
            {
                receivablesObj = projectSheet.Cells[scmdt.Data_End + 3, 3].Value2;
            }
            if (receivablesObj != null && receivablesObj.ToString().Trim() != "" && receivablesObj.ToString().Trim() != "#REF!" && receivablesObj.ToString().Trim() != "-2146826273")
            {
                receivables2 = receivablesObj.ToString().Trim();
            }

            // The checks run in order. An unknown source total or an unreadable rebuilt total each
            // log once and return before the comparison.
            if (receivables == "未知")
            {
                writeLog("注意：由于源项目的公式存在某些问题，导致项目总价无法获得，不能确定修复后的价格是否准确！");
                return;
            }

            if (receivables2 == "未知")
            {
                writeLog("注意：由于源项目的公式存在某些问题，导致修复后的文件无法显示项目总价，请人工检查并修复问题后再次使用自动修复功能！");
                return;
            }

            // The totals are compared as exact strings, so any difference in the recalculated
            // value, however small, triggers the warning.
            if (receivables != receivables2)
            {
                writeLog("注意：由于源项目的公式存在某些问题，修复后的总价与原总价不相等，请人工检查并修复问题后再次使用自动修复功能！");
            }

        }
    }
}
