using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ExcelAddIn4Scm.Common
{
    public partial class Repair : IDisposable
    {
        /// <summary>
        /// Rebuilds one category (folder) sheet: reads the damaged sheet, carries its cabinet rows,
        /// prices and trailing rows into the template sheet, rebuilds each cabinet's summary row,
        /// totals, validation and links, then logs and marks in red the rows it could not repair.
        /// Returns early, touching nothing, when the markers are missing or out of order.
        /// </summary>
        private void RepairFolder(Worksheet workSheet, Worksheet newWorkSheet, Worksheet projectSheetSource, Worksheet projectSheetNew)
        {
            string sCMID = CommonClass.GetSCMID(newWorkSheet);
            Folder folder = SCMData.GetSCMDATA((Workbook)newWorkSheet.Parent).Folders[sCMID];
            // Both arrays are 1-based, span row 1 to the last used row so indexes match sheet
            // rows, and are CabinetColumn.ColumnsCount wide. Value2 gives computed values; Formula
            // gives the formula text of the same cells.
            object[,] oldArray = workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            object[,] oldArray2 = workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            // Marker scan over column B: the first 柜号, 小计 and 合计 rows are recorded, and a second
            // occurrence of any of them ends the scan, so only the first block is used.
            for (int i = 1; i <= oldArray.GetUpperBound(0); i++)
            {
                if (oldArray[i, 2] != null)
                {
                    if (oldArray[i, 2].ToString().Trim().StartsWith("柜号"))
                    {
                        if (num != 0)
                        {
                            break;
                        }
                        num = i;
                    }
                    else if (oldArray[i, 2].ToString().Trim().StartsWith("小计"))
                    {
                        if (num2 != 0)
                        {
                            break;
                        }
                        num2 = i;
                    }
                    else if (oldArray[i, 2].ToString().Trim().StartsWith("合计"))
                    {
                        if (num4 != 0)
                        {
                            break;
                        }
                        num4 = i;
                    }
                }
                // Column A markers (说明, 报价人) count only after 合计 has been found. A 序号 or 柜号
                // header, or an =T( formula there, marks the start of the next section and ends
                // the scan.
                if (num4 <= 0 || oldArray[i, 1] == null)
                {
                    continue;
                }
                if (oldArray[i, 1].ToString().Trim().StartsWith("说明"))
                {
                    num3 = i;
                }
                else if (oldArray[i, 1].ToString().Trim().StartsWith("报价人"))
                {
                    num5 = i;
                }
                else if (oldArray[i, 1].ToString().Trim().StartsWith("序号") || oldArray[i, 1].ToString().Trim().StartsWith("柜号") || oldArray2[i, 1].ToString().Trim().StartsWith("=T("))
                {
                    break;
                }
            }
            // The layout must be 柜号 < 小计 < 合计. Each failed condition is logged separately so the
            // user sees every problem at once.
            if (num == 0 || num2 == 0 || num4 == 0 || num > num2 || num2 > num4)
            {
                writeLog("无法修复分类【" + workSheet.Name + "】，存在的问题：");
                if (num == 0)
                {
                    writeLog("报价清单B列中找不到“柜号”");
                }
                if (num2 == 0)
                {
                    writeLog("报价清单B列中找不到“小计”");
                }
                if (num4 == 0)
                {
                    writeLog("报价清单B列中找不到“合计”");
                }
                if (num > num2)
                {
                    writeLog("报价清单B列中“柜号”出现在“小计”之后");
                }
                if (num2 > num4)
                {
                    writeLog("报价清单B列中“小计”出现在“合计”之后");
                }
                return;
            }
            _cabCount2++;
            // Progress advances in steps of 5%: curValue runs from 0 to 20 and is scaled by 5,
            // capped at 100. For example, 3 of 12 folders gives 3*20/12 = 5, which shows 25%.
            int curValue = _cabCount2 * 20 / _cabCount;
            _progressBarForm.progressBarX1.Invoke(new EventHandler(delegate
            {
                if (_progressBarForm.progressBarX1.Value != curValue * 5 && curValue * 5 <= 100)
                {
                    _progressBarForm.progressBarX1.Value = curValue * 5;
                }
                else if (curValue * 5 > 100)
                {
                    _progressBarForm.progressBarX1.Value = 100;
                }
            }));
            // dictionary maps a row number referenced by a price formula to its row data.
            // dictionary2 maps name keys to rows that carry literal prices.
            Dictionary<int, ProjectTreeDTO> dictionary = new Dictionary<int, ProjectTreeDTO>();
            Dictionary<string, ProjectTreeDTO> dictionary2 = new Dictionary<string, ProjectTreeDTO>();
            for (int j = num + 1; j < num2; j++)
            {
                ProjectTreeDTO value = new ProjectTreeDTO
                {
                    F_Name = ((oldArray[j, FolderColumn.nameColumn] == null) ? "" : oldArray[j, FolderColumn.nameColumn].ToString()),
                    F_Name2 = ((oldArray[j, FolderColumn.name2Column] == null) ? "" : oldArray[j, FolderColumn.name2Column].ToString()),
                    F_Model = ((oldArray[j, FolderColumn.modelColumn] == null) ? "" : oldArray[j, FolderColumn.modelColumn].ToString()),
                    F_Unit = ((oldArray[j, FolderColumn.unitColumn] == null) ? "" : oldArray[j, FolderColumn.unitColumn].ToString())
                };
                double result = 0.0;
                if (oldArray[j, FolderColumn.numColumn] != null)
                {
                    double.TryParse(oldArray[j, FolderColumn.numColumn].ToString().Trim(), out result);
                }
                value.F_Number = result.ToString();
                value.F_Remark = ((oldArray[j, FolderColumn.remarkColumn] == null) ? "" : oldArray[j, FolderColumn.remarkColumn].ToString());
                value.F_Size = ((oldArray[j, FolderColumn.sizeColumn] == null) ? "" : oldArray[j, FolderColumn.sizeColumn].ToString());
                // A price formula such as "=H57" marks a cabinet summary row. Substring(2) drops
                // "=" and the column letter, leaving 57, so this only parses single-letter
                // references. These rows keep no price, because the price is relinked to the
                // cabinet later.
                if (oldArray2[j, FolderColumn.priceColumn] != null && oldArray2[j, FolderColumn.priceColumn].ToString().Trim().StartsWith("="))
                {
                    int result2 = 0;
                    if (int.TryParse(oldArray2[j, FolderColumn.priceColumn].ToString().Trim().Substring(2), out result2) && !dictionary.ContainsKey(result2))
                    {
                        dictionary.Add(result2, value);
                    }
                    continue;
                }
                result = 0.0;
                if (oldArray2[j, FolderColumn.priceColumn] != null)
                {
                    double.TryParse(oldArray2[j, FolderColumn.priceColumn].ToString().Trim(), out result);
                }
                value.F_Price = result;
                result = 0.0;
                if (oldArray2[j, FolderColumn.price2Column] != null)
                {
                    double.TryParse(oldArray2[j, FolderColumn.price2Column].ToString().Trim(), out result);
                }
                // The stored cost is divided by the quantity to give a unit cost, and it is
                // multiplied back when written out. A zero quantity skips the division to avoid
                // dividing by zero.
                value.F_Price2 = ((value.F_Number == "0") ? result : (result / double.Parse(value.F_Number)));
                // Two keys are stored: a row-qualified one for an exact positional match, and a
                // name-only one as a fallback. A row whose name fields are all empty would give
                // "≌≌≌", so the name-only key is skipped for it.
                string key = j + "≌" + value.F_Name + "≌" + value.F_Name2 + "≌" + value.F_Model;
                if (!dictionary2.ContainsKey(key))
                {
                    dictionary2.Add(key, value);
                }
                key = value.F_Name + "≌" + value.F_Name2 + "≌" + value.F_Model;
                if (key != "≌≌≌" && !dictionary2.ContainsKey(key))
                {
                    dictionary2.Add(key, value);
                }
            }
            // Trailing content starts after the last of 报价人, 说明 or 合计, in that order of
            // preference. Everything below that point is copied under the template table.
            int num6 = num4;
            if (num5 > 0)
            {
                num6 = num5;
            }
            else if (num3 > 0)
            {
                num6 = num3;
            }
            num6++;
            if (num6 <= workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1)
            {
                workSheet.Range[workSheet.Cells[num6, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, workSheet.UsedRange.Column + workSheet.UsedRange.Columns.Count - 1]].Copy(newWorkSheet.Cells[folder.Table_End + 1, 1]);
            }
            // num8 is the row offset between the old sheet and the new one. It is kept in step
            // with every row insert and delete below so that old row numbers stored in dictionary
            // can still be matched against new cabinet rows.
            int num8 = folder.Table_End + 1 - num6;
            if (projectSheetSource != null)
            {
                RibbonScm.ReplaceTemplateFileNameFromFormula(newWorkSheet.UsedRange, "[" + Path.GetFileName(((Workbook)workSheet.Parent).FullName) + "]" + projectSheetSource.Name, projectSheetNew.Name);
            }
            object value2 = ((Range)folder.TableName.RefersToRange.Cells[2, 1]).Value2;
            object formula = ((Range)folder.TableName.RefersToRange.Cells[2, 1]).Formula;
            // When the folder title cell holds a =T( formula, copied cells whose text equals its
            // displayed value are turned back into that formula, so they keep following the title.
            if (formula != null && formula.ToString().Trim().StartsWith("=T(") && value2 != null && value2.ToString().Trim() != "")
            {
                double result3 = 0.0;
                if (!double.TryParse(value2.ToString().Trim(), out result3))
                {
                    object[,] array = newWorkSheet.Range[newWorkSheet.Cells[newWorkSheet.UsedRange.Row, newWorkSheet.UsedRange.Column], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newWorkSheet.UsedRange.Column]].Formula;
                    bool flag2 = false;
                    for (int num9 = 1; num9 <= array.GetUpperBound(0); num9++)
                    {
                        if (array[num9, 1] != null && array[num9, 1].ToString().Trim() == value2.ToString().Trim())
                        {
                            array[num9, 1] = formula;
                            flag2 = true;
                        }
                    }
                    if (flag2)
                    {
                        newWorkSheet.Range[newWorkSheet.Cells[newWorkSheet.UsedRange.Row, newWorkSheet.UsedRange.Column], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newWorkSheet.UsedRange.Column]].Formula = array;
                    }
                }
            }
            object[,] newValueArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            object[,] newArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            // RepairCabinet fills _noRepairLine with start/end row pairs. Every later row insert
            // or delete must shift these entries by the same amount.
            _noRepairLine = new List<int>();
            RepairCabinet(newWorkSheet, sCMID, newValueArray, newArray, folder.Table_End + 1, 1);
            // The template's data area holds Data_End - Data_Start rows. Any shortfall against the
            // cabinet count is inserted above Data_End - 1.
            int num10 = folder.Cabinets.Count - folder.Data_End + folder.Data_Start;
            if (num10 > 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.Data_End - 1, 1], newWorkSheet.Cells[folder.Data_End - 1 + num10 - 1, 1]].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Missing.Value);
                num8 += num10;
                for (int k = 0; k < _noRepairLine.Count; k++)
                {
                    _noRepairLine[k] += num10;
                }
            }
            // The reserve area is resized to hold exactly the old 小计..合计 block, both ends
            // included, before that block is copied into it.
            num10 = num4 - num2 + 1 - folder.ReserveName.RefersToRange.Rows.Count;
            if (num10 > 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + folder.ReserveName.RefersToRange.Rows.Count - 1, 1], newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + folder.ReserveName.RefersToRange.Rows.Count - 1 + num10 - 1, 1]].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Missing.Value);
            }
            else if (num10 < 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + 1, 1], newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row - num10, 1]].EntireRow.Delete(Missing.Value);
            }
            num8 += num10;
            for (int l = 0; l < _noRepairLine.Count; l++)
            {
                _noRepairLine[l] += num10;
            }
            workSheet.Range[workSheet.Cells[num2 + 1, 1], workSheet.Cells[num4, workSheet.UsedRange.Column + workSheet.UsedRange.Columns.Count - 1]].Copy(newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + 1, 1]);
            // Arrays are re-read because the inserts and deletes above have moved rows.
            newValueArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            newArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            for (int n = 1; n <= folder.Cabinets.Count; n++)
            {
                Cabinet cabinet = folder.Cabinets[n - 1];
                ProjectTreeDTO projectTreeDTO = new ProjectTreeDTO();
                projectTreeDTO.F_ProjectTree_ID = cabinet.F_ProjectTree_ID;
                // Maps this cabinet's summary row back to its old row number, so it can be matched
                // with a price formula that pointed there.
                int num11 = cabinet.Reserve_End - 1 - num8;
                if (dictionary.ContainsKey(num11))
                {
                    ProjectTreeDTO projectTreeDTO2 = dictionary[num11];
                    projectTreeDTO.F_Name = projectTreeDTO2.F_Name;
                    projectTreeDTO.F_Name2 = projectTreeDTO2.F_Name2;
                    projectTreeDTO.F_Model = projectTreeDTO2.F_Model;
                    projectTreeDTO.F_Unit = projectTreeDTO2.F_Unit;
                    projectTreeDTO.F_Number = projectTreeDTO2.F_Number;
                    projectTreeDTO.F_Remark = projectTreeDTO2.F_Remark;
                    projectTreeDTO.F_Size = projectTreeDTO2.F_Size;
                }
                else
                {
                    projectTreeDTO.F_Name = ((newValueArray[cabinet.Data_Start - 2, 2] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 2].ToString());
                    projectTreeDTO.F_Name2 = ((newValueArray[cabinet.Data_Start - 2, 7] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 7].ToString());
                    projectTreeDTO.F_Model = ((newValueArray[cabinet.Data_Start - 2, 4] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 4].ToString());
                    projectTreeDTO.F_Unit = ((newValueArray[cabinet.Reserve_End, 5] == null) ? "" : newValueArray[cabinet.Reserve_End, 5].ToString());
                    projectTreeDTO.F_Number = ((newValueArray[cabinet.Reserve_End, 6] == null) ? "" : newValueArray[cabinet.Reserve_End, 6].ToString());
                    projectTreeDTO.F_Size = ((newValueArray[cabinet.Data_Start - 2, 11] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 11].ToString());
                    string key3 = (num + n) + "≌" + projectTreeDTO.F_Name + "≌" + projectTreeDTO.F_Name2 + "≌" + projectTreeDTO.F_Model;
                    string key4 = projectTreeDTO.F_Name + "≌" + projectTreeDTO.F_Name2 + "≌" + projectTreeDTO.F_Model;
                    // Matching order: position plus name first, then name alone. A match means the
                    // price was a literal, so F_isShow is set to 0. The cabinet detail rows are
                    // then hidden, and the literal price is written instead of a link.
                    if (dictionary2.ContainsKey(key3))
                    {
                        ProjectTreeDTO projectTreeDTO3 = dictionary2[key3];
                        projectTreeDTO.F_Price = projectTreeDTO3.F_Price;
                        projectTreeDTO.F_Price2 = projectTreeDTO3.F_Price2;
                        projectTreeDTO.F_isShow = 0;
                    }
                    else if (dictionary2.ContainsKey(key4))
                    {
                        ProjectTreeDTO projectTreeDTO4 = dictionary2[key4];
                        projectTreeDTO.F_Price = projectTreeDTO4.F_Price;
                        projectTreeDTO.F_Price2 = projectTreeDTO4.F_Price2;
                        projectTreeDTO.F_isShow = 0;
                    }
                }
                int num12 = folder.Data_Start + n - 1;
                // The row number is worked out relative to the header row, so it stays correct
                // when rows are inserted.
                newArray[num12, FolderColumn.indexColumn] = "=ROW()-ROW(" + GetColumnName(newWorkSheet, FolderColumn.indexColumn) + "$" + (folder.Data_Start - 1) + ")";
                newArray[num12, FolderColumn.nameColumn] = projectTreeDTO.F_Name;
                newArray[num12, FolderColumn.name2Column] = projectTreeDTO.F_Name2;
                newArray[num12, FolderColumn.modelColumn] = projectTreeDTO.F_Model;
                newArray[num12, FolderColumn.unitColumn] = projectTreeDTO.F_Unit;
                newArray[num12, FolderColumn.numColumn] = projectTreeDTO.F_Number;
                newArray[num12, FolderColumn.remarkColumn] = projectTreeDTO.F_Remark;
                newArray[num12, FolderColumn.sizeColumn] = projectTreeDTO.F_Size;
                if (projectTreeDTO.F_isShow == 1)
                {
                    newWorkSheet.Hyperlinks.Add(newWorkSheet.Cells[num12, CabinetColumn.indexColumn], "", SubAddress: cabinet.TableName.Name);
                    // Linked rows take their price from the cabinet's total row, Reserve_End - 1,
                    // and their cost from Reserve_End. The "$" signs are stripped so the
                    // references stay relative.
                    newArray[num12, FolderColumn.priceColumn] = "=" + ((Range)newWorkSheet.Cells[cabinet.Reserve_End - 1, CabinetColumn.totalPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    newArray[num12, FolderColumn.price2Column] = "=" + ((Range)newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.totalCostPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                }
                else
                {
                    newArray[num12, FolderColumn.priceColumn] = projectTreeDTO.F_Price;
                    double result4 = 0.0;
                    double.TryParse(projectTreeDTO.F_Number, out result4);
                    newArray[num12, FolderColumn.price2Column] = ((result4 == 0.0) ? projectTreeDTO.F_Price2 : (projectTreeDTO.F_Price2 * result4));
                    newWorkSheet.Range[newWorkSheet.Cells[cabinet.Table_Start, 1], newWorkSheet.Cells[cabinet.Table_End, 1]].EntireRow.Hidden = true;
                    ((Range)newWorkSheet.Cells[num12, FolderColumn.price2Column]).Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                }
                newArray[num12, 8] = "=F" + num12 + "*G" + num12;
                newArray[num12, 11] = "=H" + num12 + "-J" + num12;
                newArray[num12, 12] = "=IF(H" + num12 + "=0,0,K" + num12 + "/H" + num12 + ")";
                newArray[cabinet.Data_Start - 2, 10] = "箱柜尺寸：";
                // The same array is passed as both source and target.
                ProjectTreeExSrv.Update2Worksheet(num12, cabinet.Data_Start - 2, cabinet.Reserve_End, newArray, newArray);
                newWorkSheet.Cells[cabinet.Data_Start - 2, 2].NumberFormatLocal = "G/通用格式";
                newWorkSheet.Cells[cabinet.Data_Start - 2, 4].NumberFormatLocal = "G/通用格式";
                newWorkSheet.Cells[cabinet.Data_Start - 2, 7].NumberFormatLocal = "G/通用格式";
                // The subtotal sums from the row above the data down to the row just above itself,
                // through INDEX. Rows inserted inside the block are therefore still counted.
                newArray[cabinet.Reserve_Start, CabinetColumn.totalPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.totalPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(H:H,row()-1))";
                newArray[cabinet.Reserve_Start, CabinetColumn.totalCostPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.totalCostPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(K:K,row()-1))";
                for (int num13 = cabinet.Reserve_Start + 1; num13 < cabinet.Reserve_End - 1; num13++)
                {
                    if (newArray[num13, CabinetColumn.totalPriceColumn] != null && newArray[num13, CabinetColumn.totalPriceColumn].ToString() != "")
                    {
                        // Fee subtotals over column P are rebuilt the same way. If one of them
                        // matches the standard form, _xishufa is set.
                        if (newArray[num13, CabinetColumn.totalPriceColumn].ToString().ToLower().Trim().StartsWith("=sum(p"))
                        {
                            newArray[num13, CabinetColumn.totalPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.feePriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(P:P,row()-1))";
                        }
                        string value5 = newArray[num13, CabinetColumn.totalPriceColumn].ToString().ToLower().Trim().Replace(" ", "")
                            .Replace("$", "");
                        if (value5 == "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.feePriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "").ToLower() + ":index(p:p,row()-1))")
                        {
                            _xishufa = true;
                        }
                    }
                    if (newArray[num13, CabinetColumn.typeColumn] == null || newArray[num13, CabinetColumn.typeColumn].ToString().Trim() == "")
                    {
                        newArray[num13, CabinetColumn.typeColumn] = "=类别(B" + num13 + ")";
                    }
                }
                newWorkSheet.Range[newWorkSheet.Cells[cabinet.Data_Start, CabinetColumn.typeColumn], newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.typeColumn]].Validation.Delete();
                newWorkSheet.Range[newWorkSheet.Cells[cabinet.Data_Start, CabinetColumn.typeColumn], newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.typeColumn]].Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, Type.Missing, "元件,母排,辅料,箱体,费用", Type.Missing);
                for (int num14 = cabinet.Data_Start; num14 < cabinet.Reserve_End; num14++)
                {
                    newArray[num14, CabinetColumn.indexColumn] = "=ROW()-ROW(" + GetColumnName(newWorkSheet, CabinetColumn.indexColumn) + "$" + (cabinet.Data_Start - 1) + ")";
                }
            }
            // One bulk write puts every change made in the array onto the sheet, so changes made
            // before it count only if they are in newArray.
            newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newArray.GetUpperBound(1)]].Formula = newArray;
            ((Range)newWorkSheet.Cells[1, FolderColumn.indexColumn]).EntireColumn.NumberFormatLocal = "G/通用格式";
            ((Range)newWorkSheet.Cells[1, FolderColumn.numColumn]).EntireColumn.NumberFormatLocal = "G/通用格式";
            newWorkSheet.UsedRange.Locked = true;
            newWorkSheet.Range[newWorkSheet.Cells[1, CabinetColumn.feePriceColumn], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.feePriceColumn]].Copy();
            ((Range)newWorkSheet.Cells[1, CabinetColumn.typeColumn]).PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            ((Range)newWorkSheet.Cells[1, CabinetColumn.typeColumn]).EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Activate can fail, for example when the sheet is not active. The failure is ignored
            // because it only affects the selection.
            try
            {
                ((Range)newWorkSheet.Cells[1, 1]).Activate();
            }
            catch
            {
            }
            if (_noRepairLine.Count > 0)
            {
                string text2 = "";
                // Entries are read as pairs (start, end). For each pair, the span is trimmed to
                // the first and last row that has any content, and those rows are listed and
                // marked in red.
                for (int m = 0; m < _noRepairLine.Count; m += 2)
                {
                    int num15 = 0;
                    int num16 = 0;
                    if (_noRepairLine[m] > 0 && _noRepairLine[m + 1] > 0 && _noRepairLine[m + 1] >= _noRepairLine[m])
                    {
                        for (int num17 = _noRepairLine[m]; num17 <= _noRepairLine[m + 1]; num17++)
                        {
                            for (int num18 = 1; num18 <= newArray.GetUpperBound(1); num18++)
                            {
                                if (newArray[num17, num18] != null && newArray[num17, num18].ToString().Trim() != "")
                                {
                                    if (num15 == 0)
                                    {
                                        num15 = num17;
                                    }
                                    num16 = num17;
                                }
                            }
                        }
                    }
                    if (num15 > 0 && num16 > 0)
                    {
                        text2 = ((num15 != num16) ? (text2 + "第" + num15 + "行至" + num16 + "行,") : (text2 + "第" + num15 + "行,"));
                        newWorkSheet.Range[newWorkSheet.Cells[num15, 1], newWorkSheet.Cells[num16, 1]].EntireRow.Font.Color = ColorTranslator.ToOle(Color.Red);
                    }
                }
                if (text2 != "")
                {
                    writeLog("分类【" + workSheet.Name + "】中存在无法修复的数据（标红）：");
                    writeLog("在修复后的表中的" + text2.TrimEnd(','));
                }
            }
        }
    

        /// <summary>
        /// Finds the cabinet tables copied below the folder table from startRow on: a "序号" header in
        /// column A with at least one row above it, "小计" in column B with at least one item row
        /// between, and "总计" in column A at least two rows below 小计; the table ends three rows
        /// after 总计, as in the template. Each table found gets its range names and is put into the
        /// folder at position order; rows that do not make up such a table are left for
        /// _noRepairLine.
        /// </summary>
        private void RepairCabinet(Worksheet sheet, string sCMID, object[,] values, object[,] formulas, int startRow, int order)
        {
            int lastRow = values.GetUpperBound(0);
            if (startRow > lastRow)
            {
                return;
            }
            Folder folder = SCMData.GetSCMDATA((Workbook)sheet.Parent).Folders[sCMID];
            int header = 0;
            int subtotal = 0;
            int total = 0;
            for (int i = startRow; i <= lastRow && total == 0; i++)
            {
                string a = values[i, 1] == null ? "" : values[i, 1].ToString().Trim();
                string b = values[i, 2] == null ? "" : values[i, 2].ToString().Trim();
                if (header == 0 || (subtotal == 0 && a.StartsWith("序号")))
                {
                    header = a.StartsWith("序号") ? i : 0;
                }
                else if (subtotal == 0)
                {
                    subtotal = b.StartsWith("小计") ? i : 0;
                }
                else if (a.StartsWith("总计"))
                {
                    total = i;
                }
            }
            if (total == 0)
            {
                AddNoRepairLine(startRow, lastRow);
                return;
            }
            int tableEnd = total + 3;
            if (header - startRow < 1 || subtotal - header < 2 || total - subtotal < 2)
            {
                AddNoRepairLine(startRow, tableEnd);
                RepairCabinet(sheet, sCMID, values, formulas, tableEnd + 1, order);
                return;
            }
            Cabinet cabinet = CommonClass.NameCabinet(folder, Guid.NewGuid().ToString(), startRow, tableEnd, header + 1, subtotal - 1, total);
            folder.InsertCabinet(order - 1, cabinet);
            RepairCabinet(sheet, sCMID, values, formulas, tableEnd + 1, order + 1);
        }
    }
}
