/*
 * Static helpers for Excel formulas and worksheet cells. Five methods share one character scanner.
 * A letter or '$' arms the scan, the digits that follow are gathered as one row number, and the
 * next non-digit closes that number. The methods differ only in what they do with each number:
 * shift it, replace it, test it against limits, or collect it. Digits that do not follow a letter
 * or '$' are never treated as rows, so numeric constants pass through untouched. The remaining
 * helpers read one cell through a pre-fetched value array, write a whole array back from A1, and
 * take the column letters of an address.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace ExcelAddIn4Scm.Components
{
    public class CommonHelper
    {
        /// <summary>
        /// Copies formula and adds add to every row number the scan finds, copying letters, '$'
        /// signs and all other text as they are. Traced with "=A1+$B$10*2" and add 2: '=' is
        /// copied, 'A' arms the scan, '1' is held, '+' writes 3, "$B$" is copied, "10" is written
        /// as 12 at '*', and the bare '2' is copied because '*' disarmed the scan, giving
        /// "=A3+$B$12*2".
        /// </summary>
        public static string FormulaIndexing(string formula, int add)
        {
            // flagChar is set while the scan is inside a letter/'$' run. flagDigit is set while
            // digits are being gathered in temp, and those digits stay out of result until the
            // number ends.
            string result = "";
            bool flagChar = false;
            bool flagDigit = false;
            string temp = "";

            foreach (char c in formula)
            {
                if (flagChar == true)
                {
                    if (flagDigit == true)
                    {
                        if (char.IsDigit(c))
                        {
                            temp = temp + c;
                        }
                        else
                        {
                            try
                            {
                                // If temp cannot be parsed as an int, for example because it has
                                // more digits than fit, the exception is swallowed and those
                                // digits are not written to result at all.
                                result = result + (int.Parse(temp) + add);
                            }
                            catch { }

                            temp = "";
                            flagDigit = false;

                            // A letter or '$' straight after the digits keeps the scan armed, so
                            // in "A1B2" both 1 and 2 are shifted; any other character ends the
                            // reference.
                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }

                            result = result + c;
                        }
                    }
                    else
                    {
                        // The first digit after a letter run is held in temp instead of being
                        // copied, because its final value is only known once the whole number is
                        // read.
                        if (char.IsDigit(c))
                        {
                            flagDigit = true;
                            temp = temp + c;
                        }
                        else
                        {
                            if (char.IsLetter(c) || c == '$')
                            {
                                result = result + c;
                            }
                            else
                            {
                                // A non-letter before any digit, such as the '(' in "SUM(",
                                // disarms the scan, so digits inside the parentheses count as rows
                                // only when they follow their own letters.
                                flagChar = false;
                                result = result + c;
                            }
                        }
                    }
                }
                else
                {
                    if (char.IsLetter(c) || c == '$')
                    {
                        flagChar = true;
                    }

                    result = result + c;
                }
            }

            // A number at the very end of the formula has no later character to close it, so it is
            // written here; "=B7" with add -1 ends as "=B6".
            if (temp != "")
            {
                try
                {
                    result = result + (int.Parse(temp) + add);
                }
                catch { }
            }

            return result;
        }
        /// <summary>
        /// Uses the same scan as FormulaIndexing, but every row number is replaced by row whatever
        /// its old value, so "=A5+B7" with row 3 becomes "=A3+B3". The digit count can change, so
        /// "A100" becomes "A3".
        /// </summary>
        public static string SetFormulaRow(string formula, int row)
        {
            string result = "";
            bool flagChar = false;
            bool flagDigit = false;
            string temp = "";

            foreach (char c in formula)
            {
                if (flagChar == true)
                {
                    if (flagDigit == true)
                    {
                        if (char.IsDigit(c))
                        {
                            temp = temp + c;
                        }
                        else
                        {
                            try
                            {
                                result = result + row.ToString();
                            }
                            catch { }

                            temp = "";
                            flagDigit = false;

                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }

                            result = result + c;
                        }
                    }
                    else
                    {
                        if (char.IsDigit(c))
                        {
                            flagDigit = true;
                            temp = temp + c;
                        }
                        else
                        {
                            if (char.IsLetter(c) || c == '$')
                            {
                                result = result + c;
                            }
                            else
                            {
                                flagChar = false;
                                result = result + c;
                            }
                        }
                    }
                }
                else
                {
                    if (char.IsLetter(c) || c == '$')
                    {
                        flagChar = true;
                    }

                    result = result + c;
                }
            }
            // A row number that ends the formula is replaced here, because no later character
            // triggered the replacement inside the loop.
            if (temp != "")
            {
                try
                {
                    result = result + row.ToString();
                }
                catch { }

            }

            return result;
        }
        /// <summary>
        /// Uses the same scan but builds no text. It returns true as soon as one row number is
        /// below min, and false if none is. For "=A1+B5" with min 3 it returns true when '+' closes
        /// the number 1. Numbers that fail to parse are skipped.
        /// </summary>
        public static bool FormulaEquals(string formula, int min)
        {
            bool flagChar = false;
            bool flagDigit = false;
            string temp = "";

            foreach (char c in formula)
            {
                if (flagChar == true)
                {
                    if (flagDigit == true)
                    {
                        if (char.IsDigit(c))
                        {
                            temp = temp + c;
                        }
                        else
                        {
                            try
                            {
                                if (int.Parse(temp) < min)
                                {
                                    return true;
                                }
                            }
                            catch { }

                            temp = "";
                            flagDigit = false;

                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                    else
                    {
                        if (char.IsDigit(c))
                        {
                            flagDigit = true;
                            temp = temp + c;
                        }
                        else
                        {
                            // Before any digit, a letter or '$' keeps the scan armed without
                            // output, and anything else disarms it.
                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                }
                else
                {
                    if (char.IsLetter(c) || c == '$')
                    {
                        flagChar = true;
                    }
                }
            }
            // The last row number is checked here when the formula ends in digits; "=C1" with min
            // 2 returns true only through this check.
            if (temp != "")
            {
                try
                {
                    if (int.Parse(temp) < min)
                    {
                        return true;
                    }
                }
                catch { }

            }
            return false;

        }
        /// <summary>
        /// Returns true when any row number lies outside the closed range min..max. With min 2 and
        /// max 3, "=C2+C4" returns true at the end, where the trailing 4 is checked, while "=C2+C3"
        /// returns false.
        /// </summary>
        public static bool FormulaEquals(string formula, int min, int max)
        {
            bool flagChar = false;
            bool flagDigit = false;
            string temp = "";

            foreach (char c in formula)
            {
                if (flagChar == true)
                {
                    if (flagDigit == true)
                    {
                        if (char.IsDigit(c))
                        {
                            temp = temp + c;
                        }
                        else
                        {
                            try
                            {
                                if (int.Parse(temp) < min || int.Parse(temp) > max)
                                {
                                    return true;
                                }
                            }
                            catch { }

                            temp = "";
                            flagDigit = false;

                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                    else
                    {
                        if (char.IsDigit(c))
                        {
                            flagDigit = true;
                            temp = temp + c;
                        }
                        else
                        {
                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                }
                else
                {
                    if (char.IsLetter(c) || c == '$')
                    {
                        flagChar = true;
                    }
                }
            }
            if (temp != "")
            {
                try
                {
                    if (int.Parse(temp) < min || int.Parse(temp) > max)
                    {
                        return true;
                    }
                }
                catch { }

            }
            return false;

        }
        /// <summary>
        /// Collects the distinct row numbers the scan finds, so "=A1+B1+C12" yields {1, 12}. An
        /// empty formula, or one with no letter-then-digit run, gives an empty set.
        /// </summary>
        public static HashSet<int> FormulaRef(string formula)
        {
            HashSet<int> refRows = new HashSet<int>();
            bool flagChar = false;
            bool flagDigit = false;
            string temp = "";

            foreach (char c in formula)
            {
                if (flagChar == true)
                {
                    if (flagDigit == true)
                    {
                        if (char.IsDigit(c))
                        {
                            temp = temp + c;
                        }
                        else
                        {
                            try
                            {
                                if (!refRows.Contains(int.Parse(temp)))
                                {
                                    refRows.Add(int.Parse(temp));
                                }
                            }
                            catch { }

                            temp = "";
                            flagDigit = false;

                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                    else
                    {
                        if (char.IsDigit(c))
                        {
                            flagDigit = true;
                            temp = temp + c;
                        }
                        else
                        {
                            if (!char.IsLetter(c) && c != '$')
                            {
                                flagChar = false;
                            }
                        }
                    }
                }
                else
                {
                    if (char.IsLetter(c) || c == '$')
                    {
                        flagChar = true;
                    }
                }
            }
            if (temp != "")
            {
                try
                {
                    if (!refRows.Contains(int.Parse(temp)))
                    {
                        refRows.Add(int.Parse(temp));
                    }
                }
                catch { }

            }
            return refRows;

        }
        /// <summary>
        /// Reads one cell's value as text from value2 instead of from the sheet. Excel is asked
        /// only to turn Address into a row and column, and the offsets map those onto array
        /// indices. For row 10 and column 3, with row_offset 4 and column_offset 0, it reads
        /// value2[6, 3]. Address must not be null, because Trim runs before the emptiness test.
        /// </summary>
        public static void GetWorksheetCellValue(Worksheet Sh, string Address, ref string result, object[,] value2, int row_offset, int column_offset)
        {
            if (string.IsNullOrEmpty(Address.Trim())) return;
            try
            {
                int row = Sh.Range[Address].Row;
                int column = Sh.Range[Address].Column;

                var res = value2[row - row_offset, column - column_offset];

                // A null array entry becomes ""; every other value goes through ToString.
                result = res == null ? "" : res.ToString(); ;
            }
            catch (Exception ex)
            {
                // Only an exception whose message matches this exact text resets result to "". Any
                // other failure, such as an index outside value2 or an address Excel rejects,
                // leaves result as the caller passed it in.
                if (ex.Message.ToString().Equals("无法对 null 引用执行运行时绑定"))
                {
                    result = "";
                }
            }
        }
        /// <summary>
        /// In this date variant, the array entry only decides whether the cell counts as blank. The
        /// date itself is parsed from the cell's displayed Text with DateTime.Parse under the
        /// current culture. Blank cells and any lookup or parse failure leave result unchanged.
        /// </summary>
        public static void GetWorksheetCellValue(Worksheet Sh, string Address, ref DateTime result, object[,] value2, int row_offset, int column_offset)
        {
            if (string.IsNullOrEmpty(Address.Trim())) return;
            try
            {
                int row = Sh.Range[Address].Row;
                int column = Sh.Range[Address].Column;


                var tempValue = value2[row - row_offset, column - column_offset];
                if (tempValue != null && tempValue.ToString().Trim() != "")
                {
                    // 妈的,不知道excel怎么抽风,如果单元格的数字Text属性和Value属性不相等的话,直接用Sh.Range[Address].Value会有问题,所以用Text属性来获取数值
                    var val = (Sh.Cells[row, column] as Microsoft.Office.Interop.Excel.Range).Text;// 临时解决,也可能是EXCEL没有进行全面更新的问题
                    result = DateTime.Parse(val.ToString().Trim());
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Writes value2 to the rectangle from A1 to the cell at (upper bound of dimension 0, upper
        /// bound of dimension 1) through the Formula property, so strings starting with "=" become
        /// formulas. A 1-based 10×4 array fills A1:D10. Any AutoFilter on the sheet is removed
        /// first and is not put back.
        /// </summary>
        public static void SetWorksheetValue2(Worksheet Sh, Object[,] value2)
        {
            if (Sh.AutoFilterMode)
            {
                Sh.AutoFilterMode = false;
            }
            Sh.Range[Sh.Cells[1, 1], Sh.Cells[value2.GetUpperBound(0), value2.GetUpperBound(1)]].Formula = value2;
        }
        /// <summary>
        /// Skips every '$' and stops at the first other character that is not a letter. "$AB$12"
        /// gives "AB", "C5" gives "C", and an address that starts with a digit gives "".
        /// </summary>
        public static string GetColumnName(string address)
        {
            string returnStr = "";
            foreach (char ch in address)
            {
                if (ch != '$')
                {
                    if (char.IsLetter(ch))
                    {
                        returnStr = returnStr + ch;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return returnStr;
        }
    }
}
