/*
 * Builds a cabinet's block of rows on an Excel sheet from a formula template. GetFormula reads the
 * template from an XML spreadsheet file into a 2-D array and checks each formula by trying it in a
 * cell. Update turns placeholder tokens in that array into sheet formulas and can carry over
 * constants already typed into the cabinet's rows, which GetCabinetFormula reads. It then resizes
 * the cabinet's reserve rows to the template's height and writes the whole array in one
 * assignment. The static isMistaken flag is shared state that GetFormula resets and sets.
 */
namespace ExcelAddIn4Scm.Components
{
    using ExcelAddIn4Scm.Project;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public partial class UpdateFormulaTable
    {
        /// <summary>
        /// Reset at the start of each GetFormula call and set when a template cell holds #REF! or a
        /// formula Excel rejects.
        /// </summary>
        public static bool isMistaken = false;

        /// <summary>
        /// ReplaceWithOldValue reads the cabinet's current rows from the sheet, so it must run
        /// before the row deletion below removes them.
        /// </summary>
        public static void Update(object[,] value2, Worksheet sheet, int F_isShow, Cabinet cabinet, bool isReplaceWithOldValue)
        {
            SetFormula(value2, sheet, cabinet);
            if (isReplaceWithOldValue)
            {
                ReplaceWithOldValue(value2, cabinet);
            }
            // Shrinks the reserve block to three rows: Start, plus the old End-1 and End shifted
            // up. For example, Start 10 and End 15 delete rows 11 to 13.
            if ((cabinet.Reserve_End - cabinet.Reserve_Start) >= 3)
            {
                sheet.get_Range((cabinet.Reserve_Start + 1) + ":" + (cabinet.Reserve_End - 2), Type.Missing).Delete(Type.Missing);
            }
            if (value2.GetUpperBound(0) > 2)
            {
                // Clearing copy mode makes the insert add blank rows rather than inserting cells
                // still on the clipboard.
                Globals.ThisAddIn.Application.CutCopyMode = 0;
                // Adds ub0-2 rows after Start, so the three kept rows grow to ub0+1. A 6-row array
                // (ub0 = 5) inserts rows Start+1 to Start+3.
                sheet.Range[sheet.Cells[cabinet.Reserve_Start + 1, 1], sheet.Cells[(cabinet.Reserve_Start + value2.GetUpperBound(0)) - 2, 1]].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
            }
            if (F_isShow == 0)
            {
                cabinet.TableName.RefersToRange.EntireRow.Hidden = true;
            }
            if (sheet.AutoFilterMode)
            {
                sheet.AutoFilterMode = false;
            }
            // The target spans ub0+1 rows and ub1+1 columns from column 1, matching the array's
            // size exactly.
            sheet.get_Range(sheet.Cells[cabinet.Reserve_Start, 1], sheet.Cells[cabinet.Reserve_Start + value2.GetUpperBound(0), value2.GetUpperBound(1) + 1]).Value2 = value2;
            // Used only when the template does not reach the type column. Its loop bounds come
            // from the cabinet's Reserve_Start and Reserve_End as they stand at this point.
            if ((value2.GetUpperBound(1) + 1) < CabinetColumn.typeColumn)
            {
                string columnName = CommonHelper.GetColumnName(sheet.Cells[1, CabinetColumn.nameColumn].Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
                for (int i = 1; i < ((cabinet.Reserve_End - cabinet.Reserve_Start) - 1); i++)
                {
                    sheet.Cells[cabinet.Reserve_Start + i, CabinetColumn.typeColumn].Formula = "=类别(" + columnName + (cabinet.Reserve_Start + i) + ")";
                }
            }
        }


        private static void SetFormula(object[,] formulaTable, Worksheet sheet, Cabinet cabinet)
        {
            // Each name is the letter part of a row-1 address. The first one comes from the column
            // whose number equals the used range's first row.
            string columnName = CommonHelper.GetColumnName(sheet.Cells[1, sheet.UsedRange.Row].Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            string totalColumn = CommonHelper.GetColumnName(sheet.Cells[1, CabinetColumn.totalPriceColumn].Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            string costColumn = CommonHelper.GetColumnName(sheet.Cells[1, CabinetColumn.totalCostPriceColumn].Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            string letter = CommonHelper.GetColumnName(sheet.Cells[1, CabinetColumn.feePriceColumn].Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            for (int i = 0; i <= formulaTable.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= formulaTable.GetUpperBound(1); j++)
                {
                    if (formulaTable[i, j] != null)
                    {
                        // Placeholders must match exactly, untrimmed. They are tested before the
                        // generic "=" branch, which would otherwise never see them.
                        if (formulaTable[i, j].ToString() == "[序号]")
                        {
                            // Running number counted from Data_Start. With Data_Start 5 and column
                            // A, this gives =ROW()-ROW(A$4), which yields 3 in row 7.
                            formulaTable[i, j] = "=ROW()-ROW(" + columnName + "$" + (cabinet.Data_Start - 1) + ")";
                        }
                        else if (formulaTable[i, j].ToString() == "[总价小计]")
                        {
                            // Sums from row Data_Start-1 down to the row just above. With total
                            // column H and Data_Start 5, row 20 gets =SUM(H4:INDEX(H:H,ROW()-1)),
                            // that is H4:H19.
                            formulaTable[i, j] = "=SUM(" + totalColumn + (cabinet.Data_Start - 1) + ":INDEX(" + totalColumn + ":" + totalColumn + ",ROW()-1))";
                        }
                        else if (formulaTable[i, j].ToString() == "[成本总价小计]")
                        {
                            formulaTable[i, j] = "=SUM(" + costColumn + (cabinet.Data_Start - 1) + ":INDEX(" + costColumn + ":" + costColumn + ",ROW()-1))";
                        }
                        else if (formulaTable[i, j].ToString() == "[成套费]" || formulaTable[i, j].ToString() == "[按元件计费]")
                        {
                            formulaTable[i, j] = "=SUM(" + letter + (cabinet.Data_Start - 1) + ":INDEX(" + letter + ":" + letter + ",ROW()-1))";
                        }
                        else if (formulaTable[i, j].ToString().Trim().StartsWith("="))
                        {
                            // Any other formula is trimmed and passed to FormulaIndexing with the
                            // offset Reserve_Start-2.
                            formulaTable[i, j] = CommonHelper.FormulaIndexing(formulaTable[i, j].ToString().Trim(), cabinet.Reserve_Start - 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries the values typed into the cabinet's reserve rows over to the template rows of the
        /// same item (the name cell, else the row's first filled cell), cell by cell by the rule
        /// below. formulaTable column j is sheet column j + 1, as Update writes it.
        /// </summary>
        private static void ReplaceWithOldValue(object[,] formulaTable, Cabinet cabinet)
        {
            Dictionary<string, List<string>> oldValues = GetCabinetFormula(cabinet);
            for (int i = 0; i <= formulaTable.GetUpperBound(0); i++)
            {
                // Sheet columns are 1-based and the array is 0-based, hence the -1.
                object nameCell = formulaTable[i, CabinetColumn.nameColumn - 1];
                string name = nameCell == null || nameCell.ToString().Trim() == "" ? "" : nameCell.ToString();
                // Runs only while name is empty and stops at the first non-blank cell. Unlike the
                // name-column value, this value is trimmed.
                for (int j = 0; name == "" && j <= formulaTable.GetUpperBound(1); j++)
                {
                    name = formulaTable[i, j] == null ? "" : formulaTable[i, j].ToString().Trim();
                }
                // Rows whose key is missing from the old values keep their template content
                // unchanged.
                if (name == "" || !oldValues.ContainsKey(name))
                {
                    continue;
                }
                List<string> old = oldValues[name];
                // Stops at whichever is shorter, the template row or the stored list.
                for (int j = 0; j <= formulaTable.GetUpperBound(1) && j < old.Count; j++)
                {
                    object newValue = formulaTable[i, j];
                    ReplaceWithOldValue(old[j], ref newValue);
                    formulaTable[i, j] = newValue;
                }
            }
        }

        private static void ReplaceWithOldValue(string oldValue, ref object newValue)
        {
            // A non-blank, non-formula old value replaces a null or constant new value. So "" with
            // old "5" becomes "5". A new "=A1" is kept, and an old "=B2" is never copied.
            if (((newValue == null) || ((newValue != null) && !newValue.ToString().Trim().StartsWith("="))) && (((oldValue != null) && (oldValue.Trim() != "")) && !oldValue.Trim().StartsWith("=")))
            {
                newValue = oldValue;
            }
        }

        public static object[,] GetFormula(string guid)
        {
            // Cleared first, so a null return or a clean read always leaves it false.
            isMistaken = false;
            int maxRow = 0;
            int maxColumn = 0;
            string path = System.IO.Path.Combine(AdjustPriceControl.ProjectFeeHelper.basePath, "Formula_" + guid + ".xml");
            if (!File.Exists(path))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.Load(path);
            // The first pass sizes the array from cells whose Data text is non-empty.
            foreach (XmlNode node in document.SelectSingleNode("/Spread/Data/Sheets/Sheet[1]/DataArea/Cells").SelectNodes("Cell"))
            {
                if (!string.IsNullOrEmpty(node.SelectSingleNode("Data").InnerText))
                {
                    maxRow = Math.Max(maxRow, int.Parse(node.Attributes["row"].Value));
                    maxColumn = Math.Max(maxColumn, int.Parse(node.Attributes["column"].Value));
                }
            }
            // Returns null when no such cell exists, or when every non-empty cell sits in row 0 or
            // column 0.
            if ((maxRow == 0) || (maxColumn == 0))
            {
                return null;
            }
            // Rows are stored at row-1. The column index is used as it is, hence maxColumn+1
            // columns. For example, max row 3 and max column 5 give a 3x6 array, and that cell
            // goes to [2,5].
            object[,] formulas = new object[maxRow, maxColumn + 1];
            foreach (XmlNode node in document.SelectSingleNode("/Spread/Data/Sheets/Sheet[1]/DataArea/Cells").SelectNodes("Cell"))
            {
                // Row 0 is never stored, so template row r lands in array row r-1.
                if (node.Attributes["row"].Value != "0")
                {
                    if (int.Parse(node.Attributes["row"].Value) > maxRow || int.Parse(node.Attributes["column"].Value) > maxColumn)
                    {
                        continue;
                    }
                    // Breaking leaves the array filled only up to this cell, yet it is still
                    // returned.
                    if (node.SelectSingleNode("Data").InnerText.Contains("#REF!"))
                    {
                        isMistaken = true;
                        break;
                    }
                    if (!TestValidateFormula(node.SelectSingleNode("Data").InnerText))
                    {
                        isMistaken = true;
                        break;
                    }
                    // Empty Data within bounds is stored as "" rather than left null.
                    formulas[int.Parse(node.Attributes["row"].Value) - 1, int.Parse(node.Attributes["column"].Value)] = node.SelectSingleNode("Data").InnerText;
                }
            }
            return formulas;
        }

        /// <summary>
        /// 检查公式是否有效
        /// </summary>
        public static bool TestValidateFormula(string formula)
        {
            // Blank text and constants count as valid, because only text starting with "=" is
            // tried in Excel.
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("="))
            {
                return true;
            }
            bool isValid = false;
            Worksheet activeSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // The probe cell is I1 of whichever sheet is active when this runs.
            Range range = activeSheet.get_Range("I1", Type.Missing);
            object oldFormula = range.Formula;
            try
            {
                range.Formula = formula;
                isValid = true;
            }
            catch
            {
                isValid = false;
            }
            finally
            {
                // Runs whether the assignment threw or not, restoring I1's previous formula.
                range.Formula = oldFormula;
            }
            return isValid;
        }

        public static Dictionary<string, List<string>> GetCabinetFormula(Cabinet cabinet)
        {
            Dictionary<string, List<string>> values = new Dictionary<string, List<string>>();

            //获取整个柜体的公式表格范围,以公式表格确定行列范围
            object[,] rangValue = cabinet.ReserveName.RefersToRange.Value2;
            // Value2 and Formula of the same range give parallel 1-based arrays. Formula returns a
            // constant cell's value as text.
            object[,] allFormula = cabinet.ReserveName.RefersToRange.Formula;
            // The last row is excluded here and handled after this loop. List index j holds range
            // column j+1, matching formulaTable column j.
            for (int i = 1; i < (rangValue.GetUpperBound(0)); i++)
            {
                List<string> formulaColumnInfo = new List<string>();

                object obj = rangValue[i, CabinetColumn.nameColumn];
                if (obj != null && obj.ToString().Trim() != "")
                {
                    string name = obj.ToString();
                    for (int j = 1; j <= rangValue.GetUpperBound(1); j++)
                    {
                        obj = allFormula[i, j];
                        formulaColumnInfo.Add(obj == null ? "" : obj.ToString());
                    }
                    // With duplicate names, the first row wins.
                    if (!values.ContainsKey(name))
                    {
                        values.Add(name, formulaColumnInfo);
                    }
                }
            }
            //最后一行公式列表
            List<string> formulaList_s = new List<string>();
            string cabinetName = null;
            // Reads the last row up to, but not including, the last column.
            for (int i = 1; i < rangValue.GetUpperBound(1); i++)
            {
                object obj = allFormula[allFormula.GetUpperBound(0), i];
                formulaList_s.Add(obj == null ? "" : obj.ToString());
                // The first non-blank entry, trimmed, becomes the key for this row's list.
                if (string.IsNullOrEmpty(cabinetName) && obj != null && obj.ToString().Trim() != "")
                {
                    cabinetName = obj.ToString().Trim();
                }
            }
            // This row is skipped when it has no non-blank entry or its key already exists.
            if (!string.IsNullOrEmpty(cabinetName) && !values.ContainsKey(cabinetName))
            {
                values.Add(cabinetName, formulaList_s);
            }

            return values;
        }
    }
}
