/*
 * Rebuilds a folder sheet on a new template from an old sheet. RepairFolder finds the 柜号, 小计 and
 * 合计 rows of the old list and records each old item's text and prices. It then pastes the old
 * cabinet tables and footer rows onto the new sheet and fills one folder row per cabinet.
 * RepairCabinet parses the pasted rows recursively: it adds each well-formed cabinet table to the
 * folder in sheet order and records rows it cannot parse in _noRepairLine as start/end pairs.
 * rowOffset maps old row numbers to new ones and must follow every row insert or delete. Edits to
 * newFormulaArray reach the sheet only in the single bulk write near the end.
 */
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
        private void RepairFolder(Worksheet workSheet, Worksheet newWorkSheet, Worksheet projectSheetSource, Worksheet projectSheetNew)
        {
            // The SCM id read from the new sheet selects the Folder in the new workbook's SCM
            // data. Its row properties (Table_End, Data_Start, Data_End, ReserveName) decide where
            // everything below is placed.
            string sCMID = CommonClass.GetSCMID(newWorkSheet);
            Folder folder = SCMData.GetSCMDATA((Workbook)newWorkSheet.Parent).Folders[sCMID];
            // The last used row is UsedRange.Row + Rows.Count - 1, because the used range need not
            // start at row 1. A used range over rows 3 to 40 has 38 rows and ends at 38 + 3 - 1 =
            // 40. The arrays are 1-based, so their indexes equal sheet row and column numbers.
            object[,] oldValueArray = workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            // Formula gives each cell's text as typed, either a formula string or the literal. The
            // price checks below need this to tell linked prices from plain numbers.
            object[,] oldFormulaArray = workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            // Marker rows found by the scan; 0 means the marker was not seen.
            int headerRow = 0;
            int subtotalRow = 0;
            int notesRow = 0;
            int totalRow = 0;
            int quoterRow = 0;
            // Column B is scanned for the 柜号, 小计 and 合计 markers. A second hit of any one of them
            // ends the scan, so only the first folder table counts.
            for (int i = 1; i <= oldValueArray.GetUpperBound(0); i++)
            {
                if (oldValueArray[i, 2] != null)
                {
                    if (oldValueArray[i, 2].ToString().Trim().StartsWith("柜号"))
                    {
                        if (headerRow != 0)
                        {
                            break;
                        }
                        headerRow = i;
                    }
                    else if (oldValueArray[i, 2].ToString().Trim().StartsWith("小计"))
                    {
                        if (subtotalRow != 0)
                        {
                            break;
                        }
                        subtotalRow = i;
                    }
                    else if (oldValueArray[i, 2].ToString().Trim().StartsWith("合计"))
                    {
                        if (totalRow != 0)
                        {
                            break;
                        }
                        totalRow = i;
                    }
                }
                // Column A markers are only checked after 合计 has been found, so 说明 or 报价人 text
                // inside the item list is ignored. The check also runs on the 合计 row itself.
                if (totalRow <= 0 || oldValueArray[i, 1] == null)
                {
                    continue;
                }
                if (oldValueArray[i, 1].ToString().Trim().StartsWith("说明"))
                {
                    notesRow = i;
                }
                else if (oldValueArray[i, 1].ToString().Trim().StartsWith("报价人"))
                {
                    quoterRow = i;
                }
                else if (oldValueArray[i, 1].ToString().Trim().StartsWith("序号") || oldValueArray[i, 1].ToString().Trim().StartsWith("柜号") || oldFormulaArray[i, 1].ToString().Trim().StartsWith("=T("))
                {
                    // A 序号 or 柜号 label in column A, or a =T( formula, marks the rows that follow
                    // the footer, so the footer search stops there.
                    break;
                }
            }
            // A marker that was not found, or markers in the wrong order, stop the repair of this
            // sheet. Each problem is logged on its own line, and the new sheet is left as it is.
            if (headerRow == 0 || subtotalRow == 0 || totalRow == 0 || headerRow > subtotalRow || subtotalRow > totalRow)
            {
                writeLog("无法修复分类【" + workSheet.Name + "】，存在的问题：");
                if (headerRow == 0)
                {
                    writeLog("报价清单B列中找不到“柜号”");
                }
                if (subtotalRow == 0)
                {
                    writeLog("报价清单B列中找不到“小计”");
                }
                if (totalRow == 0)
                {
                    writeLog("报价清单B列中找不到“合计”");
                }
                if (headerRow > subtotalRow)
                {
                    writeLog("报价清单B列中“柜号”出现在“小计”之后");
                }
                if (subtotalRow > totalRow)
                {
                    writeLog("报价清单B列中“小计”出现在“合计”之后");
                }
                return;
            }
            // Progress moves in steps of 5 percent. curValue is the share of sheets done, in
            // twentieths, by integer division. _cabCount 8 and _cabCount2 3 give 60 / 8 = 7, so
            // the bar goes to 35.
            _cabCount2++;
            int curValue = _cabCount2 * 20 / _cabCount;
            // Control.Invoke runs the update on the progress form's UI thread. The value is set
            // only when it changes and is capped at 100.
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
            // linkedRows maps a row number referenced by a price formula to its row data.
            // pricedRows maps name keys to rows that carry literal prices.
            Dictionary<int, ProjectTreeDTO> linkedRows = new Dictionary<int, ProjectTreeDTO>();
            Dictionary<string, ProjectTreeDTO> pricedRows = new Dictionary<string, ProjectTreeDTO>();
            // Rows strictly between the 柜号 header and 小计 are the old folder items. Each one goes
            // into linkedRows when its price is a formula, or into pricedRows when its price is a
            // literal.
            for (int j = headerRow + 1; j < subtotalRow; j++)
            {
                ProjectTreeDTO oldItem = new ProjectTreeDTO
                {
                    F_Name = ((oldValueArray[j, FolderColumn.nameColumn] == null) ? "" : oldValueArray[j, FolderColumn.nameColumn].ToString()),
                    F_Name2 = ((oldValueArray[j, FolderColumn.name2Column] == null) ? "" : oldValueArray[j, FolderColumn.name2Column].ToString()),
                    F_Model = ((oldValueArray[j, FolderColumn.modelColumn] == null) ? "" : oldValueArray[j, FolderColumn.modelColumn].ToString()),
                    F_Unit = ((oldValueArray[j, FolderColumn.unitColumn] == null) ? "" : oldValueArray[j, FolderColumn.unitColumn].ToString())
                };
                // A quantity that is blank or not a number becomes 0, so F_Number is "0" and the
                // division by it further down is skipped.
                double parsed = 0.0;
                if (oldValueArray[j, FolderColumn.numColumn] != null)
                {
                    double.TryParse(oldValueArray[j, FolderColumn.numColumn].ToString().Trim(), out parsed);
                }
                oldItem.F_Number = parsed.ToString();
                oldItem.F_Remark = ((oldValueArray[j, FolderColumn.remarkColumn] == null) ? "" : oldValueArray[j, FolderColumn.remarkColumn].ToString());
                oldItem.F_Size = ((oldValueArray[j, FolderColumn.sizeColumn] == null) ? "" : oldValueArray[j, FolderColumn.sizeColumn].ToString());
                // A price formula such as "=H42" is read as a row link: Substring(2) drops the
                // equals sign and the one-letter column, leaving 42. The first item to name a row
                // keeps it. If the rest does not parse as an int, the item is dropped. Linked
                // items store no price and never reach pricedRows.
                if (oldFormulaArray[j, FolderColumn.priceColumn] != null && oldFormulaArray[j, FolderColumn.priceColumn].ToString().Trim().StartsWith("="))
                {
                    int referencedRow = 0;
                    if (int.TryParse(oldFormulaArray[j, FolderColumn.priceColumn].ToString().Trim().Substring(2), out referencedRow) && !linkedRows.ContainsKey(referencedRow))
                    {
                        linkedRows.Add(referencedRow, oldItem);
                    }
                    continue;
                }
                // For a literal cell the formula text is the number as typed, so it parses
                // directly. Text that does not parse gives 0.
                parsed = 0.0;
                if (oldFormulaArray[j, FolderColumn.priceColumn] != null)
                {
                    double.TryParse(oldFormulaArray[j, FolderColumn.priceColumn].ToString().Trim(), out parsed);
                }
                oldItem.F_Price = parsed;
                parsed = 0.0;
                if (oldFormulaArray[j, FolderColumn.price2Column] != null)
                {
                    double.TryParse(oldFormulaArray[j, FolderColumn.price2Column].ToString().Trim(), out parsed);
                }
                // The second price is stored per unit: 300 with a quantity of 3 gives 100. It is
                // multiplied back by the quantity when written to the new sheet.
                oldItem.F_Price2 = ((oldItem.F_Number == "0") ? parsed : (parsed / double.Parse(oldItem.F_Number)));
                // Each literal-priced item is stored twice. One key includes its old row, for an
                // exact position match. The other uses the names only, as a fallback. When keys
                // repeat, the first item with that key wins.
                string key = j + "≌" + oldItem.F_Name + "≌" + oldItem.F_Name2 + "≌" + oldItem.F_Model;
                if (!pricedRows.ContainsKey(key))
                {
                    pricedRows.Add(key, oldItem);
                }
                key = oldItem.F_Name + "≌" + oldItem.F_Name2 + "≌" + oldItem.F_Model;
                if (key != "≌≌≌" && !pricedRows.ContainsKey(key))
                {
                    pricedRows.Add(key, oldItem);
                }
            }
            // The block to copy starts after the last footer row found: after 报价人 if present, else
            // after 说明, else after 合计. These trailing rows hold the old cabinet tables.
            int trailingStartRow = totalRow;
            if (quoterRow > 0)
            {
                trailingStartRow = quoterRow;
            }
            else if (notesRow > 0)
            {
                trailingStartRow = notesRow;
            }
            trailingStartRow++;
            // Nothing is copied when the old sheet ends at the footer. Otherwise the rows go
            // directly below the new folder table, which is where RepairCabinet looks for cabinet
            // tables.
            if (trailingStartRow <= workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1)
            {
                workSheet.Range[workSheet.Cells[trailingStartRow, 1], workSheet.Cells[workSheet.UsedRange.Rows.Count + workSheet.UsedRange.Row - 1, workSheet.UsedRange.Column + workSheet.UsedRange.Columns.Count - 1]].Copy(newWorkSheet.Cells[folder.Table_End + 1, 1]);
            }
            // rowOffset is the row offset between the old sheet and the new one. It is kept in step
            // with every row insert and delete below so that old row numbers stored in linkedRows
            // can still be matched against new cabinet rows.
            int rowOffset = folder.Table_End + 1 - trailingStartRow;
            // Formulas copied from another workbook can carry a reference of the form [file]sheet.
            // This replaces the prefix naming the old file and source project sheet with the new
            // project sheet's name.
            if (projectSheetSource != null)
            {
                RibbonScm.ReplaceTemplateFileNameFromFormula(newWorkSheet.UsedRange, "[" + Path.GetFileName(((Workbook)workSheet.Parent).FullName) + "]" + projectSheetSource.Name, projectSheetNew.Name);
            }
            // The second cell of the folder's TableName range is checked. If it holds a =T(
            // formula whose result is non-empty text, every first-column cell of the new sheet
            // whose text equals that result gets the formula instead of the plain text.
            object titleValue = ((Range)folder.TableName.RefersToRange.Cells[2, 1]).Value2;
            object titleFormula = ((Range)folder.TableName.RefersToRange.Cells[2, 1]).Formula;
            if (titleFormula != null && titleFormula.ToString().Trim().StartsWith("=T(") && titleValue != null && titleValue.ToString().Trim() != "")
            {
                double titleNumber = 0.0;
                // A numeric result is left alone, so numbers in the first column are never turned
                // into formulas.
                if (!double.TryParse(titleValue.ToString().Trim(), out titleNumber))
                {
                    object[,] firstColumnFormulas = newWorkSheet.Range[newWorkSheet.Cells[newWorkSheet.UsedRange.Row, newWorkSheet.UsedRange.Column], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newWorkSheet.UsedRange.Column]].Formula;
                    bool replaced = false;
                    for (int row = 1; row <= firstColumnFormulas.GetUpperBound(0); row++)
                    {
                        if (firstColumnFormulas[row, 1] != null && firstColumnFormulas[row, 1].ToString().Trim() == titleValue.ToString().Trim())
                        {
                            firstColumnFormulas[row, 1] = titleFormula;
                            replaced = true;
                        }
                    }
                    // The column is written back only when at least one cell changed.
                    if (replaced)
                    {
                        newWorkSheet.Range[newWorkSheet.Cells[newWorkSheet.UsedRange.Row, newWorkSheet.UsedRange.Column], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newWorkSheet.UsedRange.Column]].Formula = firstColumnFormulas;
                    }
                }
            }
            // The new sheet is read again after the paste and title changes, so the arrays hold
            // the copied cabinet tables that RepairCabinet parses.
            object[,] newValueArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            object[,] newFormulaArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            // RepairCabinet fills this list with start/end row pairs for rows it could not turn
            // into cabinet tables. It is reset here for this sheet.
            _noRepairLine = new List<int>();
            // Parsing starts at the first row after the folder table, where the trailing rows were
            // pasted. Cabinets are placed from position 1.
            RepairCabinet(newWorkSheet, sCMID, newValueArray, newFormulaArray, folder.Table_End + 1, 1);
            // This is the number of folder data rows needed beyond those the template has. With
            // Data_Start 5, Data_End 6 and 4 cabinets, 4 - 6 + 5 = 3 rows are inserted from row
            // Data_End - 1, here rows 5 to 7.
            int rowDelta = folder.Cabinets.Count - folder.Data_End + folder.Data_Start;
            if (rowDelta > 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.Data_End - 1, 1], newWorkSheet.Cells[folder.Data_End - 1 + rowDelta - 1, 1]].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Missing.Value);
                // The inserted rows push the pasted cabinet tables down. rowOffset and every
                // recorded unrepairable row therefore move by the same count.
                rowOffset += rowDelta;
                for (int k = 0; k < _noRepairLine.Count; k++)
                {
                    _noRepairLine[k] += rowDelta;
                }
            }
            // The old footer runs from 小计 to 合计 inclusive, and the template's reserve range is
            // resized to match. Old rows 30 to 33 give 4 rows; against a 3-row reserve one row is
            // inserted before its last row. A 6-row reserve instead loses rows Row + 1 and Row +
            // 2.
            rowDelta = totalRow - subtotalRow + 1 - folder.ReserveName.RefersToRange.Rows.Count;
            if (rowDelta > 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + folder.ReserveName.RefersToRange.Rows.Count - 1, 1], newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + folder.ReserveName.RefersToRange.Rows.Count - 1 + rowDelta - 1, 1]].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Missing.Value);
            }
            else if (rowDelta < 0)
            {
                newWorkSheet.Range[newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + 1, 1], newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row - rowDelta, 1]].EntireRow.Delete(Missing.Value);
            }
            // A negative delta from shrinking moves rowOffset and the unrepairable rows up
            // instead.
            rowOffset += rowDelta;
            for (int l = 0; l < _noRepairLine.Count; l++)
            {
                _noRepairLine[l] += rowDelta;
            }
            // The old rows after 小计 are copied into the reserve range from its second row, keeping
            // the template's first reserve row. After the resize exactly totalRow - subtotalRow
            // rows remain to be filled.
            workSheet.Range[workSheet.Cells[subtotalRow + 1, 1], workSheet.Cells[totalRow, workSheet.UsedRange.Column + workSheet.UsedRange.Columns.Count - 1]].Copy(newWorkSheet.Cells[folder.ReserveName.RefersToRange.Row + 1, 1]);
            // Rows have moved again, so both arrays are re-read before the per-cabinet edits.
            newValueArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Value2;
            newFormulaArray = newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.ColumnsCount]].Formula;
            for (int n = 1; n <= folder.Cabinets.Count; n++)
            {
                // Cabinets come in the order RepairCabinet inserted them, so the n-th cabinet
                // fills folder data row Data_Start + n - 1.
                Cabinet cabinet = folder.Cabinets[n - 1];
                ProjectTreeDTO projectTreeDTO = new ProjectTreeDTO();
                projectTreeDTO.F_ProjectTree_ID = cabinet.F_ProjectTree_ID;
                // This maps the row just above the cabinet's Reserve_End back to the old sheet.
                // The new price link below points at that row, so an old link "=H42", recorded as
                // 42, matches when this row minus rowOffset is 42.
                int oldSummaryRow = cabinet.Reserve_End - 1 - rowOffset;
                // A linked old item supplies only the text and quantity fields. F_isShow is not
                // set in this branch, and only a value of 1 takes the linked-formula branch below.
                if (linkedRows.ContainsKey(oldSummaryRow))
                {
                    ProjectTreeDTO linkedItem = linkedRows[oldSummaryRow];
                    projectTreeDTO.F_Name = linkedItem.F_Name;
                    projectTreeDTO.F_Name2 = linkedItem.F_Name2;
                    projectTreeDTO.F_Model = linkedItem.F_Model;
                    projectTreeDTO.F_Unit = linkedItem.F_Unit;
                    projectTreeDTO.F_Number = linkedItem.F_Number;
                    projectTreeDTO.F_Remark = linkedItem.F_Remark;
                    projectTreeDTO.F_Size = linkedItem.F_Size;
                }
                else
                {
                    // Without a link, name, model and size come from the row two above the
                    // cabinet's Data_Start. Unit and quantity come from its Reserve_End row.
                    projectTreeDTO.F_Name = ((newValueArray[cabinet.Data_Start - 2, 2] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 2].ToString());
                    projectTreeDTO.F_Name2 = ((newValueArray[cabinet.Data_Start - 2, 7] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 7].ToString());
                    projectTreeDTO.F_Model = ((newValueArray[cabinet.Data_Start - 2, 4] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 4].ToString());
                    projectTreeDTO.F_Unit = ((newValueArray[cabinet.Reserve_End, CabinetColumn.unitColumn] == null) ? "" : newValueArray[cabinet.Reserve_End, CabinetColumn.unitColumn].ToString());
                    projectTreeDTO.F_Number = ((newValueArray[cabinet.Reserve_End, CabinetColumn.numbersColumn] == null) ? "" : newValueArray[cabinet.Reserve_End, CabinetColumn.numbersColumn].ToString());
                    projectTreeDTO.F_Size = ((newValueArray[cabinet.Data_Start - 2, 11] == null) ? "" : newValueArray[cabinet.Data_Start - 2, 11].ToString());
                    // headerRow + n is the old row of the n-th old item. The position key
                    // therefore matches when the item sits in the same place with the same names;
                    // otherwise the name-only key is tried. Either match copies the literal prices
                    // and sets F_isShow to 0.
                    string positionKey = (headerRow + n) + "≌" + projectTreeDTO.F_Name + "≌" + projectTreeDTO.F_Name2 + "≌" + projectTreeDTO.F_Model;
                    string nameKey = projectTreeDTO.F_Name + "≌" + projectTreeDTO.F_Name2 + "≌" + projectTreeDTO.F_Model;
                    if (pricedRows.ContainsKey(positionKey))
                    {
                        ProjectTreeDTO exactMatch = pricedRows[positionKey];
                        projectTreeDTO.F_Price = exactMatch.F_Price;
                        projectTreeDTO.F_Price2 = exactMatch.F_Price2;
                        projectTreeDTO.F_isShow = 0;
                    }
                    else if (pricedRows.ContainsKey(nameKey))
                    {
                        ProjectTreeDTO nameMatch = pricedRows[nameKey];
                        projectTreeDTO.F_Price = nameMatch.F_Price;
                        projectTreeDTO.F_Price2 = nameMatch.F_Price2;
                        projectTreeDTO.F_isShow = 0;
                    }
                }
                int folderRow = folder.Data_Start + n - 1;
                // The index formula is ROW() minus the row of Data_Start - 1, numbering from 1.
                // With Data_Start 5, row 7 gives 7 - 4 = 3.
                newFormulaArray[folderRow, FolderColumn.indexColumn] = "=ROW()-ROW(" + GetColumnName(newWorkSheet, FolderColumn.indexColumn) + "$" + (folder.Data_Start - 1) + ")";
                newFormulaArray[folderRow, FolderColumn.nameColumn] = projectTreeDTO.F_Name;
                newFormulaArray[folderRow, FolderColumn.name2Column] = projectTreeDTO.F_Name2;
                newFormulaArray[folderRow, FolderColumn.modelColumn] = projectTreeDTO.F_Model;
                newFormulaArray[folderRow, FolderColumn.unitColumn] = projectTreeDTO.F_Unit;
                newFormulaArray[folderRow, FolderColumn.numColumn] = projectTreeDTO.F_Number;
                newFormulaArray[folderRow, FolderColumn.remarkColumn] = projectTreeDTO.F_Remark;
                newFormulaArray[folderRow, FolderColumn.sizeColumn] = projectTreeDTO.F_Size;
                // Only an F_isShow of 1 comes here. The index cell gets a hyperlink to the
                // cabinet's named table, and the prices become formulas pointing at its total
                // cells. The $ signs are removed so they read like "=H42", the form the old-sheet
                // parser above reads back.
                if (projectTreeDTO.F_isShow == 1)
                {
                    newWorkSheet.Hyperlinks.Add(newWorkSheet.Cells[folderRow, CabinetColumn.indexColumn], "", SubAddress: cabinet.TableName.Name);
                    newFormulaArray[folderRow, FolderColumn.priceColumn] = "=" + ((Range)newWorkSheet.Cells[cabinet.Reserve_End - 1, CabinetColumn.totalPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    newFormulaArray[folderRow, FolderColumn.price2Column] = "=" + ((Range)newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.totalCostPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                }
                else
                {
                    // Literal-priced items keep their prices. The per-unit second price is
                    // multiplied by the quantity: 100 and 3 give 300, and 100 stays 100 when the
                    // quantity is 0. The cabinet's table rows are hidden.
                    newFormulaArray[folderRow, FolderColumn.priceColumn] = projectTreeDTO.F_Price;
                    double quantity = 0.0;
                    double.TryParse(projectTreeDTO.F_Number, out quantity);
                    newFormulaArray[folderRow, FolderColumn.price2Column] = ((quantity == 0.0) ? projectTreeDTO.F_Price2 : (projectTreeDTO.F_Price2 * quantity));
                    newWorkSheet.Range[newWorkSheet.Cells[cabinet.Table_Start, 1], newWorkSheet.Cells[cabinet.Table_End, 1]].EntireRow.Hidden = true;
                    ((Range)newWorkSheet.Cells[folderRow, FolderColumn.price2Column]).Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                }
                // Folder row formulas: column 8 is F times G, column 11 is H minus J, and column
                // 12 is K divided by H. Column 12 gives 0 when H is 0, so no division error
                // appears.
                newFormulaArray[folderRow, 8] = "=F" + folderRow + "*G" + folderRow;
                newFormulaArray[folderRow, 11] = "=H" + folderRow + "-J" + folderRow;
                newFormulaArray[folderRow, 12] = "=IF(H" + folderRow + "=0,0,K" + folderRow + "/H" + folderRow + ")";
                newFormulaArray[cabinet.Data_Start - 2, 10] = "箱柜尺寸：";
                ProjectTreeExSrv.Update2Worksheet(folderRow, cabinet.Data_Start - 2, cabinet.Reserve_End, newFormulaArray, newFormulaArray);
                // NumberFormatLocal takes the format by its local name. These are the cells the
                // name and model were read from above.
                newWorkSheet.Cells[cabinet.Data_Start - 2, 2].NumberFormatLocal = "G/通用格式";
                newWorkSheet.Cells[cabinet.Data_Start - 2, 4].NumberFormatLocal = "G/通用格式";
                newWorkSheet.Cells[cabinet.Data_Start - 2, 7].NumberFormatLocal = "G/通用格式";
                // The Reserve_Start sums run from the row above Data_Start down to INDEX(column,
                // ROW()-1), the row just above the sum. Rows later inserted into the table
                // therefore stay inside the range; with Data_Start 7 the range starts at row 6.
                newFormulaArray[cabinet.Reserve_Start, CabinetColumn.totalPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.totalPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(H:H,row()-1))";
                newFormulaArray[cabinet.Reserve_Start, CabinetColumn.totalCostPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.totalCostPriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(K:K,row()-1))";
                // Middle reserve rows lie between Reserve_Start and the last two rows. Any sum
                // starting with =sum(p is rebuilt in the same INDEX form over the fee column. A
                // row whose formula, lowercased with spaces and $ removed, equals that form sets
                // _xishufa.
                for (int reserveRow = cabinet.Reserve_Start + 1; reserveRow < cabinet.Reserve_End - 1; reserveRow++)
                {
                    if (newFormulaArray[reserveRow, CabinetColumn.totalPriceColumn] != null && newFormulaArray[reserveRow, CabinetColumn.totalPriceColumn].ToString() != "")
                    {
                        if (newFormulaArray[reserveRow, CabinetColumn.totalPriceColumn].ToString().ToLower().Trim().StartsWith("=sum(p"))
                        {
                            newFormulaArray[reserveRow, CabinetColumn.totalPriceColumn] = "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.feePriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + ":index(P:P,row()-1))";
                        }
                        string normalizedFormula = newFormulaArray[reserveRow, CabinetColumn.totalPriceColumn].ToString().ToLower().Trim().Replace(" ", "")
                            .Replace("$", "");
                        if (normalizedFormula == "=sum(" + ((Range)newWorkSheet.Cells[cabinet.Data_Start - 1, CabinetColumn.feePriceColumn]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "").ToLower() + ":index(p:p,row()-1))")
                        {
                            _xishufa = true;
                        }
                    }
                    // Blank type cells get a formula that reads the item in column B of the same
                    // row.
                    if (newFormulaArray[reserveRow, CabinetColumn.typeColumn] == null || newFormulaArray[reserveRow, CabinetColumn.typeColumn].ToString().Trim() == "")
                    {
                        newFormulaArray[reserveRow, CabinetColumn.typeColumn] = "=类别(B" + reserveRow + ")";
                    }
                }
                // Existing validation is removed first, because Validation.Add raises an error on
                // a range that already has validation. The list limits type entries to the five
                // given categories.
                newWorkSheet.Range[newWorkSheet.Cells[cabinet.Data_Start, CabinetColumn.typeColumn], newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.typeColumn]].Validation.Delete();
                newWorkSheet.Range[newWorkSheet.Cells[cabinet.Data_Start, CabinetColumn.typeColumn], newWorkSheet.Cells[cabinet.Reserve_End, CabinetColumn.typeColumn]].Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, Type.Missing, "元件,母排,辅料,箱体,费用", Type.Missing);
                // The index formula is rewritten for each row from Data_Start to the row before
                // Reserve_End, numbering items from 1.
                for (int dataRow = cabinet.Data_Start; dataRow < cabinet.Reserve_End; dataRow++)
                {
                    newFormulaArray[dataRow, CabinetColumn.indexColumn] = "=ROW()-ROW(" + GetColumnName(newWorkSheet, CabinetColumn.indexColumn) + "$" + (cabinet.Data_Start - 1) + ")";
                }
            }
            // One bulk write puts every change made in the array onto the sheet, so changes made
            // before it count only if they are in newFormulaArray.
            newWorkSheet.Range[newWorkSheet.Cells[1, 1], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, newFormulaArray.GetUpperBound(1)]].Formula = newFormulaArray;
            ((Range)newWorkSheet.Cells[1, FolderColumn.indexColumn]).EntireColumn.NumberFormatLocal = "G/通用格式";
            ((Range)newWorkSheet.Cells[1, FolderColumn.numColumn]).EntireColumn.NumberFormatLocal = "G/通用格式";
            // The whole used range is locked. The fee column's cell formats are copied through the
            // clipboard onto the type column.
            newWorkSheet.UsedRange.Locked = true;
            newWorkSheet.Range[newWorkSheet.Cells[1, CabinetColumn.feePriceColumn], newWorkSheet.Cells[newWorkSheet.UsedRange.Rows.Count + newWorkSheet.UsedRange.Row - 1, CabinetColumn.feePriceColumn]].Copy();
            ((Range)newWorkSheet.Cells[1, CabinetColumn.typeColumn]).PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            ((Range)newWorkSheet.Cells[1, CabinetColumn.typeColumn]).EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Range.Activate can fail, for example when the sheet is not the active one; that
            // failure is ignored.
            try
            {
                ((Range)newWorkSheet.Cells[1, 1]).Activate();
            }
            catch
            {
            }
            // _noRepairLine is read two entries at a time as start and end rows. For each valid
            // pair, the first and last rows with any non-blank formula text are found, so blank
            // rows at the edges go unreported. A pair 40 to 52 with content in rows 41 to 50 logs
            // 第41行至50行 and colors those rows red.
            if (_noRepairLine.Count > 0)
            {
                string unrepairedRows = "";
                for (int m = 0; m < _noRepairLine.Count; m += 2)
                {
                    int firstRow = 0;
                    int lastRow = 0;
                    if (_noRepairLine[m] > 0 && _noRepairLine[m + 1] > 0 && _noRepairLine[m + 1] >= _noRepairLine[m])
                    {
                        for (int row = _noRepairLine[m]; row <= _noRepairLine[m + 1]; row++)
                        {
                            for (int column = 1; column <= newFormulaArray.GetUpperBound(1); column++)
                            {
                                if (newFormulaArray[row, column] != null && newFormulaArray[row, column].ToString().Trim() != "")
                                {
                                    if (firstRow == 0)
                                    {
                                        firstRow = row;
                                    }
                                    lastRow = row;
                                }
                            }
                        }
                    }
                    // A pair whose rows are all blank adds nothing to the log.
                    if (firstRow > 0 && lastRow > 0)
                    {
                        unrepairedRows = ((firstRow != lastRow) ? (unrepairedRows + "第" + firstRow + "行至" + lastRow + "行,") : (unrepairedRows + "第" + firstRow + "行,"));
                        newWorkSheet.Range[newWorkSheet.Cells[firstRow, 1], newWorkSheet.Cells[lastRow, 1]].EntireRow.Font.Color = ColorTranslator.ToOle(Color.Red);
                    }
                }
                // The log lists every range found, with the trailing comma trimmed.
                if (unrepairedRows != "")
                {
                    writeLog("分类【" + workSheet.Name + "】中存在无法修复的数据（标红）：");
                    writeLog("在修复后的表中的" + unrepairedRows.TrimEnd(','));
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
            // A start past the last row, as after a table that ended on the sheet's last row, ends
            // the recursion.
            int lastRow = values.GetUpperBound(0);
            if (startRow > lastRow)
            {
                return;
            }
            // Cabinets found are added to the same Folder that RepairFolder fills, looked up again
            // by the SCM id.
            Folder folder = SCMData.GetSCMDATA((Workbook)sheet.Parent).Folders[sCMID];
            int header = 0;
            int subtotal = 0;
            int total = 0;
            // Each call finds one table: the loop stops at the first 总计 row after a 小计.
            for (int i = startRow; i <= lastRow && total == 0; i++)
            {
                string a = values[i, 1] == null ? "" : values[i, 1].ToString().Trim();
                string b = values[i, 2] == null ? "" : values[i, 2].ToString().Trim();
                // Until 小计 is found, a new 序号 row in column A restarts the table at that row.
                // While no header is set, other rows keep header at 0.
                if (header == 0 || (subtotal == 0 && a.StartsWith("序号")))
                {
                    header = a.StartsWith("序号") ? i : 0;
                }
                else if (subtotal == 0)
                {
                    // After the header, each row is tested for 小计 in column B. Rows without it
                    // leave subtotal at 0 and the search goes on.
                    subtotal = b.StartsWith("小计") ? i : 0;
                }
                else if (a.StartsWith("总计"))
                {
                    total = i;
                }
            }
            // Without 总计, nothing from startRow down can form a table, so the whole remainder is
            // marked unrepairable.
            if (total == 0)
            {
                AddNoRepairLine(startRow, lastRow);
                return;
            }
            // The table ends three rows after 总计. 总计 at row 58 gives tableEnd 61, and the next
            // search starts at row 62.
            int tableEnd = total + 3;
            // A malformed table, such as 序号 on startRow itself or 小计 directly under the header, is
            // marked from startRow to tableEnd. The search then moves past it without using up an
            // order position.
            if (header - startRow < 1 || subtotal - header < 2 || total - subtotal < 2)
            {
                AddNoRepairLine(startRow, tableEnd);
                RepairCabinet(sheet, sCMID, values, formulas, tableEnd + 1, order);
                return;
            }
            // A new GUID identifies the cabinet. Inserting at order - 1 keeps cabinets in sheet
            // order, and the next call looks for the following table with order + 1.
            Cabinet cabinet = CommonClass.NameCabinet(folder, Guid.NewGuid().ToString(), startRow, tableEnd, header + 1, subtotal - 1, total);
            folder.InsertCabinet(order - 1, cabinet);
            RepairCabinet(sheet, sCMID, values, formulas, tableEnd + 1, order + 1);
        }
    }
}
