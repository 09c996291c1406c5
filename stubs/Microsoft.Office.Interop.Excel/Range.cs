// Stand-in for Excel's Range object: one or more rectangular areas of a worksheet, 1-based like Excel.
// Reading and writing values, formulas and formats goes to the NPOI cells; Insert/Delete/Copy/Cut hand on
// to Engine, which moves the cells, names and references as Excel does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    internal struct Area
    {
        internal int R1, C1, R2, C2;

        internal Area(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2);
            R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2);
            C2 = Math.Max(c1, c2);
        }

        internal int Rows => R2 - R1 + 1;
        internal int Cols => C2 - C1 + 1;
        internal bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
    }

    internal enum RangeKind { Cells, Rows, Columns }

    public class Range : IEnumerable
    {
        internal readonly Worksheet ws;
        internal readonly Area[] areas;
        internal readonly RangeKind kind;

        internal Range(Worksheet ws, Area area, RangeKind kind = RangeKind.Cells) : this(ws, new[] { area }, kind)
        {
        }

        internal Range(Worksheet ws, IEnumerable<Area> areas, RangeKind kind = RangeKind.Cells)
        {
            this.ws = ws;
            this.areas = areas.ToArray();
            this.kind = kind;
        }

        internal Area A => areas[0];
        internal Workbook wb => ws.wb;
        internal bool IsWholeRows => areas.All(a => a.C1 == 1 && a.C2 == wb.MaxColumns);
        internal bool IsWholeColumns => areas.All(a => a.R1 == 1 && a.R2 == wb.MaxRows);

        public Application Application => ws.Application;
        public dynamic Parent => ws;
        public Worksheet Worksheet => ws;
        public int Row => A.R1;
        public int Column => A.C1;
        public Range Cells => new Range(ws, areas);
        public Range Rows => new Range(ws, areas, RangeKind.Rows);
        public Range Columns => new Range(ws, areas, RangeKind.Columns);
        public Range EntireRow => new Range(ws, areas.Select(a => new Area(a.R1, 1, a.R2, wb.MaxColumns)), RangeKind.Rows);
        public Range EntireColumn => new Range(ws, areas.Select(a => new Area(1, a.C1, wb.MaxRows, a.C2)), RangeKind.Columns);
        public Areas Areas => new Areas(this);
        public Range MergeArea => new Range(ws, Engine.MergedAreaAt(ws, Row, Column) ?? new Area(Row, Column, Row, Column));

        public int Count
        {
            get
            {
                long n = areas.Sum(a => kind == RangeKind.Rows ? a.Rows : kind == RangeKind.Columns ? a.Cols : (long)a.Rows * a.Cols);
                return n > int.MaxValue ? throw new OverflowException() : (int)n;
            }
        }

        /// <summary>Rows[i], Columns[i], Cells[r, c] and Cells[n] (n-th cell across the rows); strings are addresses.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => Item(RowIndex, ColumnIndex);
            set => Item(RowIndex, ColumnIndex).Value = value;
        }

        public Range Item(object RowIndex, object ColumnIndex = null)
        {
            if (RowIndex is string address && Missing(ColumnIndex))
            {
                if (kind == RangeKind.Columns && !address.Contains(":") && Regex.IsMatch(address, "^[A-Za-z]+$"))
                {
                    address += ":" + address;
                }
                Range r = ws.Resolve(address);
                return new Range(ws, r.areas.Select(a => new Area(a.R1 + A.R1 - 1, a.C1 + A.C1 - 1, a.R2 + A.R1 - 1, a.C2 + A.C1 - 1)), r.kind);
            }
            int i = Convert.ToInt32(RowIndex);
            if (Missing(ColumnIndex))
            {
                switch (kind)
                {
                    case RangeKind.Rows:
                        return new Range(ws, new Area(A.R1 + i - 1, A.C1, A.R1 + i - 1, A.C2), RangeKind.Rows);
                    case RangeKind.Columns:
                        return new Range(ws, new Area(A.R1, A.C1 + i - 1, A.R2, A.C1 + i - 1), RangeKind.Columns);
                    default:
                        return Cell(A.R1 + (i - 1) / A.Cols, A.C1 + (i - 1) % A.Cols);
                }
            }
            int c = ColumnIndex is string letters ? CellReference.ConvertColStringToIndex(letters) + 1 : Convert.ToInt32(ColumnIndex);
            return Cell(A.R1 + i - 1, A.C1 + c - 1);
        }

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = Missing(RowOffset) ? 0 : Convert.ToInt32(RowOffset), dc = Missing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(ws, areas.Select(a => new Area(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)), kind);
        }

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = Missing(RowSize) ? A.Rows : Convert.ToInt32(RowSize), cols = Missing(ColumnSize) ? A.Cols : Convert.ToInt32(ColumnSize);
            return new Range(ws, new Area(A.R1, A.C1, A.R1 + rows - 1, A.C1 + cols - 1), kind);
        }

        public RangeOffset Offset => new RangeOffset(this, false);
        public RangeOffset Resize => new RangeOffset(this, true);

        internal Range Cell(int r, int c) => new Range(ws, new Area(r, c, r, c));

        internal static bool Missing(object o) => o == null || o is System.Reflection.Missing;

        private static bool IsSingle(Range r) => r.areas.Length == 1 && r.A.R1 == r.A.R2 && r.A.C1 == r.A.C2;

        // ---- values ----

        public dynamic Value
        {
            get => Read(false);
            set => Write((object)value, false);
        }

        /// <summary>Value spelt as some callers write it (Excel's late binding ignores case).</summary>
        public dynamic value
        {
            get => Value;
            set => Value = value;
        }

        public dynamic Value2
        {
            get => Read(true);
            set => Write((object)value, false);
        }

        public dynamic get_Value(object RangeValueDataType = null) => Read(false);

        public void set_Value(object RangeValueDataType, object value) => Write((object)value, false);

        public dynamic Formula
        {
            get => IsSingle(this) ? (object)ws.FormulaAt(Row, Column) : Grid((r, c) => ws.FormulaAt(r, c));
            set => Write((object)value, true);
        }

        public dynamic FormulaLocal
        {
            get => Formula;
            set => Formula = value;
        }

        /// <summary>Sets R1C1 formulas; each cell gets the formula with its relative references taken from itself.</summary>
        public dynamic FormulaR1C1
        {
            set
            {
                foreach (Area a in areas)
                {
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        for (int c = a.C1; c <= a.C2; c++)
                        {
                            object v = value is Array arr ? arr.GetValue(arr.GetLowerBound(0) + r - a.R1, arr.GetLowerBound(1) + c - a.C1) : (object)value;
                            ws.WriteCell(r, c, v is string s && s.StartsWith("=") ? Calc.R1C1ToA1(s, r, c) : v);
                        }
                    }
                }
                Changed();
            }
        }

        public dynamic HasFormula => Cells.Cast<Range>().All(c => ws.CellAt(c.Row, c.Column)?.CellType == CellType.Formula);

        public dynamic Text
        {
            get
            {
                string first = ws.TextAt(Row, Column);
                return IsSingle(this) || Enumerable.Range(A.R1, A.Rows).All(r => Enumerable.Range(A.C1, A.Cols).All(c => ws.TextAt(r, c) == first)) ? first : null;
            }
        }

        private object Read(bool value2)
        {
            if (IsSingle(this) || areas.Length == 1 && A.Rows == 1 && A.Cols == 1)
            {
                return ws.ValueAt(Row, Column, value2);
            }
            return Grid((r, c) => ws.ValueAt(r, c, value2));
        }

        private object[,] Grid(Func<int, int, object> get)
        {
            object[,] grid = (object[,])Array.CreateInstance(typeof(object), new[] { A.Rows, A.Cols }, new[] { 1, 1 });
            for (int r = A.R1; r <= A.R2; r++)
            {
                for (int c = A.C1; c <= A.C2; c++)
                {
                    grid[r - A.R1 + 1, c - A.C1 + 1] = get(r, c);
                }
            }
            return grid;
        }

        /// <summary>Writes a value or a 1- or 2-dimensional array; a formula given for many cells is adjusted to each.</summary>
        private void Write(object value, bool formula)
        {
            // Only the cells the array covers in the first area are written, and a 1-D array fills
            // only the first row. Excel fills the cells beyond the array with #N/A and repeats a
            // 1-D array on every row.
            if (value is Array arr)
            {
                bool twoD = arr.Rank == 2;
                for (int r = 0; r < A.Rows && r < (twoD ? arr.GetLength(0) : 1); r++)
                {
                    for (int c = 0; c < A.Cols && c < arr.GetLength(twoD ? 1 : 0); c++)
                    {
                        object v = twoD ? arr.GetValue(arr.GetLowerBound(0) + r, arr.GetLowerBound(1) + c) : arr.GetValue(arr.GetLowerBound(0) + c);
                        ws.WriteCell(A.R1 + r, A.C1 + c, v);
                    }
                }
            }
            else if (value is string s && s.Length > 1 && s.StartsWith("=") && !IsSingle(this))
            {
                string text = s.Substring(1);
                foreach (Area a in areas)
                {
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        for (int c = a.C1; c <= a.C2; c++)
                        {
                            ws.WriteCell(r, c, "=" + Engine.MoveFormula(ws, text, r - Row, c - Column));
                        }
                    }
                }
            }
            else
            {
                foreach (Area a in areas)
                {
                    Engine.ForEachCell(ws, a, (r, c) => ws.WriteCell(r, c, value), value == null || value is string e && e.Length == 0);
                }
            }
            Changed();
        }

        internal void Changed()
        {
            wb.Edited();
            wb.app.OnSheetChange(this);
        }

        // ---- addresses ----

        public RangeAddress Address => new RangeAddress(this, false);
        public RangeAddress AddressLocal => new RangeAddress(this, true);

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
        {
            bool rowAbs = !(RowAbsolute is bool ra) || ra, colAbs = !(ColumnAbsolute is bool ca) || ca;
            bool r1c1 = ReferenceStyle is XlReferenceStyle st && st == XlReferenceStyle.xlR1C1;
            string text = string.Join(",", areas.Select(a => AreaAddress(a, rowAbs, colAbs, r1c1)));
            if (External is bool ext && ext)
            {
                string sheet = "[" + wb.Name + "]" + ws.Name;
                text = (Regex.IsMatch(sheet, @"^\[[^\]]*\][\p{L}_][\p{L}\p{N}_.]*$") ? sheet : "'" + sheet.Replace("'", "''") + "'") + "!" + text;
            }
            return text;
        }

        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
        {
            return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        }

        private string AreaAddress(Area a, bool rowAbs, bool colAbs, bool r1c1)
        {
            string rd = rowAbs ? "$" : "", cd = colAbs ? "$" : "";
            // R1C1 addresses always come out absolute here, and RelativeTo is ignored. Excel
            // writes relative parts as R[n]C[n], counted from RelativeTo.
            if (r1c1)
            {
                string one(int r, int c) => "R" + r + "C" + c;
                return a.Rows == 1 && a.Cols == 1 ? one(a.R1, a.C1) : one(a.R1, a.C1) + ":" + one(a.R2, a.C2);
            }
            string col(int c) => cd + CellReference.ConvertNumToColString(c - 1);
            if (a.C1 == 1 && a.C2 == wb.MaxColumns)
            {
                return rd + a.R1 + ":" + rd + a.R2;
            }
            if (a.R1 == 1 && a.R2 == wb.MaxRows)
            {
                return col(a.C1) + ":" + col(a.C2);
            }
            string first = col(a.C1) + rd + a.R1;
            return a.Rows == 1 && a.Cols == 1 ? first : first + ":" + col(a.C2) + rd + a.R2;
        }

        /// <summary>The address with its sheet, as a defined name refers to it.</summary>
        internal string ExternalAddress()
        {
            return string.Join(",", areas.Select(a => SheetNameFormatter.Format(ws.Name) + "!" + AreaAddress(a, true, true, false)));
        }

        /// <summary>The range a formula such as "Sheet1!$A$1:$B$2" stands for, or null.</summary>
        internal static Range FromExternal(Workbook wb, string formula)
        {
            int bang = formula.LastIndexOf('!');
            if (bang <= 0 || formula.Contains("#REF"))
            {
                return null;
            }
            string sheet = formula.Substring(0, bang).Trim();
            if (sheet.StartsWith("'"))
            {
                sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
            }
            Worksheet ws = wb.sheets.FirstOrDefault(s => string.Equals(s.Name, sheet, StringComparison.OrdinalIgnoreCase));
            return ws == null ? null : ws.TryResolve(formula.Substring(bang + 1));
        }

        // ---- formats ----

        public dynamic NumberFormat
        {
            get => Uniform(cell => cell?.CellStyle.GetDataFormatString() ?? "General");
            set => Engine.Restyle(this, "fmt:" + (object)value, s => s.DataFormat = wb.Book.CreateDataFormat().GetFormat((string)value));
        }

        public dynamic NumberFormatLocal
        {
            get => NumberFormat;
            set => NumberFormat = value;
        }

        public dynamic HorizontalAlignment
        {
            get => Uniform(cell => (object)Engine.ToXl(cell?.CellStyle.Alignment ?? NPOI.SS.UserModel.HorizontalAlignment.General));
            set => Engine.Restyle(this, "ha:" + (int)value, s => s.Alignment = Engine.ToNpoi((XlHAlign)(int)value));
        }

        public dynamic VerticalAlignment
        {
            get => Uniform(cell => (object)Engine.ToXl(cell?.CellStyle.VerticalAlignment ?? NPOI.SS.UserModel.VerticalAlignment.Bottom));
            set => Engine.Restyle(this, "va:" + (int)value, s => s.VerticalAlignment = Engine.ToNpoi((XlVAlign)(int)value));
        }

        public dynamic WrapText
        {
            get => Uniform(cell => (object)(cell?.CellStyle.WrapText ?? false));
            set => Engine.Restyle(this, "wrap:" + (bool)value, s => s.WrapText = (bool)value);
        }

        public dynamic ShrinkToFit
        {
            get => Uniform(cell => (object)(cell?.CellStyle.ShrinkToFit ?? false));
            set => Engine.Restyle(this, "shrink:" + (bool)value, s => s.ShrinkToFit = (bool)value);
        }

        public dynamic Locked
        {
            get => Uniform(cell => (object)(cell?.CellStyle.IsLocked ?? true));
            set => Engine.Restyle(this, "lock:" + (bool)value, s => s.IsLocked = (bool)value);
        }

        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        public Borders Borders => new Borders(this);

        private object Uniform(Func<ICell, object> get)
        {
            object first = get(ws.CellAt(Row, Column));
            foreach (Area a in areas)
            {
                if (a.Rows * (long)a.Cols > 10000)
                {
                    break;
                }
                for (int r = a.R1; r <= a.R2; r++)
                {
                    for (int c = a.C1; c <= a.C2; c++)
                    {
                        if (!Equals(get(ws.CellAt(r, c)), first))
                        {
                            return null;
                        }
                    }
                }
            }
            return first;
        }

        public dynamic MergeCells
        {
            get => Engine.MergedAreaAt(ws, Row, Column) is Area m && m.R1 == A.R1 && m.C1 == A.C1 && m.R2 == A.R2 && m.C2 == A.C2;
            set
            {
                if ((bool)value)
                {
                    Merge();
                }
                else
                {
                    UnMerge();
                }
            }
        }

        public void Merge(object Across = null)
        {
            Engine.Merge(this, Across is bool across && across);
        }

        public void UnMerge()
        {
            Engine.UnMerge(this);
        }

        // ---- rows and columns ----

        public dynamic Hidden
        {
            get => IsWholeColumns || kind == RangeKind.Columns ? (object)ws.Sh.IsColumnHidden(Column - 1) : (ws.Sh.GetRow(Row - 1)?.ZeroHeight ?? false);
            set
            {
                bool hide = (bool)value;
                foreach (Area a in areas)
                {
                    if (IsWholeColumns || kind == RangeKind.Columns)
                    {
                        for (int c = a.C1; c <= a.C2; c++)
                        {
                            ws.Sh.SetColumnHidden(c - 1, hide);
                        }
                    }
                    else
                    {
                        for (int r = a.R1; r <= a.R2; r++)
                        {
                            (ws.Sh.GetRow(r - 1) ?? ws.Sh.CreateRow(r - 1)).ZeroHeight = hide;
                        }
                    }
                }
                wb.Touch();
            }
        }

        public dynamic RowHeight
        {
            get
            {
                double first = ws.RowHeight(A.R1);
                return Enumerable.Range(A.R1, Math.Min(A.Rows, 10000)).All(r => ws.RowHeight(r) == first) ? (object)first : null;
            }
            set
            {
                foreach (Area a in areas)
                {
                    if (a.R1 == 1 && a.R2 == wb.MaxRows)
                    {
                        // Every row of the sheet (a whole column): the sheet's standard height, which the rows in use
                        // take too; no rows are added to it.
                        ws.Sh.DefaultRowHeightInPoints = (float)Convert.ToDouble((object)value);
                        foreach (IRow row in ws.Sh)
                        {
                            row.HeightInPoints = ws.Sh.DefaultRowHeightInPoints;
                        }
                        continue;
                    }
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        (ws.Sh.GetRow(r - 1) ?? ws.Sh.CreateRow(r - 1)).HeightInPoints = (float)Convert.ToDouble((object)value);
                    }
                }
                wb.Touch();
            }
        }

        public dynamic ColumnWidth
        {
            get
            {
                double first = ws.ColumnWidth(A.C1);
                return Enumerable.Range(A.C1, A.Cols).All(c => ws.ColumnWidth(c) == first) ? (object)first : null;
            }
            set
            {
                foreach (Area a in areas)
                {
                    for (int c = a.C1; c <= a.C2; c++)
                    {
                        // Widths over 255 are clipped to 255 here, where Excel raises an error.
                        ws.Sh.SetColumnWidth(c - 1, (int)Math.Round(Math.Min(255, Convert.ToDouble((object)value)) * 256));
                    }
                }
                wb.Touch();
            }
        }

        internal double LeftPoints => Enumerable.Range(1, A.C1 - 1).Sum(c => ws.ColumnPoints(c));
        internal double TopPoints => Enumerable.Range(1, A.R1 - 1).Sum(r => ws.RowHeight(r));
        public dynamic Left => LeftPoints;
        public dynamic Top => TopPoints;
        public dynamic Width => Enumerable.Range(A.C1, A.Cols).Sum(c => ws.ColumnPoints(c));
        public dynamic Height => Enumerable.Range(A.R1, A.Rows).Sum(r => ws.RowHeight(r));

        /// <summary>Columns take the width of their widest text; rows go back to the standard height.</summary>
        public dynamic AutoFit()
        {
            if (kind == RangeKind.Rows)
            {
                foreach (Area a in areas)
                {
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        IRow row = ws.Sh.GetRow(r - 1);
                        if (row != null)
                        {
                            // Excel fits a row to the height of its contents, while this stub only
                            // resets the row to the standard height.
                            row.Height = -1;
                        }
                    }
                }
            }
            else
            {
                foreach (Area a in areas)
                {
                    for (int c = a.C1; c <= a.C2; c++)
                    {
                        ws.Sh.AutoSizeColumn(c - 1);
                    }
                }
            }
            wb.Touch();
            return true;
        }

        // ---- editing ----

        public dynamic Select()
        {
            ws.SelectRange(this, Cell(Row, Column));
            return true;
        }

        public dynamic Activate()
        {
            Range sel = ws.SelectionRange;
            if (IsSingle(this) && sel.areas.Any(a => a.Contains(Row, Column)))
            {
                ws.actRow = Row;
                ws.actCol = Column;
            }
            else
            {
                Select();
            }
            return true;
        }

        public dynamic Copy(object Destination = null)
        {
            if (Missing(Destination))
            {
                wb.app.clip = this;
                wb.app.clipCut = false;
            }
            else
            {
                Engine.Paste(this, (Range)Destination, XlPasteType.xlPasteAll);
            }
            return true;
        }

        public dynamic Cut(object Destination = null)
        {
            if (Missing(Destination))
            {
                wb.app.clip = this;
                wb.app.clipCut = true;
            }
            else
            {
                Engine.Move(this, (Range)Destination);
            }
            return true;
        }

        public dynamic PasteSpecial(object Paste = null, object Operation = null, object SkipBlanks = null, object Transpose = null)
        {
            Range source = wb.app.clip ?? throw new COMException("PasteSpecial method of Range class failed", unchecked((int)0x800A03EC));
            // Operation, SkipBlanks and Transpose are ignored here, so only the paste type takes
            // effect. Excel applies all three.
            Engine.Paste(source, this, Paste is XlPasteType t ? t : XlPasteType.xlPasteAll);
            return true;
        }

        /// <summary>Inserts blank cells, or the copied/cut cells when the clipboard holds some, shifting the others away.</summary>
        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            // CopyOrigin is ignored here, while Excel uses it to pick which neighbouring cells the
            // inserted ones take their format from.
            Engine.Insert(this, Shift is XlInsertShiftDirection d ? (XlInsertShiftDirection?)d : null);
            return true;
        }

        public dynamic Delete(object Shift = null)
        {
            Engine.Delete(this, Shift is XlDeleteShiftDirection d ? (XlDeleteShiftDirection?)d : null);
            return true;
        }

        public dynamic ClearContents()
        {
            foreach (Area a in areas)
            {
                Engine.ForEachCell(ws, a, (r, c) => ws.WriteCell(r, c, null), true);
            }
            Changed();
            return true;
        }

        public dynamic Clear()
        {
            foreach (Area a in areas)
            {
                Engine.ForEachCell(ws, a, (r, c) => Engine.RemoveCell(ws, r, c), true);
            }
            Changed();
            return true;
        }

        public dynamic ClearFormats()
        {
            foreach (Area a in areas)
            {
                Engine.ForEachCell(ws, a, (r, c) => ws.CellAt(r, c).CellStyle = wb.Book.GetCellStyleAt(0), true);
            }
            wb.Touch();
            return true;
        }

        public dynamic Calculate()
        {
            wb.Touch();
            return true;
        }

        // ---- comments, links, validation ----

        public Comment Comment => ws.CellAt(Row, Column)?.CellComment == null ? null : new Comment(ws, Row, Column);

        public Comment AddComment(object Text = null)
        {
            if (Comment != null)
            {
                throw new COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));
            }
            Engine.AddComment(ws, Row, Column, Text as string ?? "");
            wb.Edited();
            return new Comment(ws, Row, Column);
        }

        public dynamic ClearComments()
        {
            foreach (Area a in areas)
            {
                Engine.ForEachCell(ws, a, (r, c) => ws.CellAt(r, c).RemoveCellComment(), true);
            }
            wb.Touch();
            return true;
        }

        public Hyperlinks Hyperlinks => new Hyperlinks(ws, this);
        public Validation Validation => new Validation(this);

        // ---- searching ----

        /// <summary>The next cell after After (wrapping round) whose formula or value text matches What; null if none.</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            object SearchDirection = null, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            // Omitted LookIn, LookAt, SearchOrder and MatchCase fall back to fixed defaults on
            // every call, and SearchFormat is ignored. Excel reuses the settings of the previous
            // Find or Replace for the omitted ones.
            string what = Convert.ToString(What, CultureInfo.InvariantCulture);
            bool whole = LookAt is XlLookAt la && la == XlLookAt.xlWhole, matchCase = MatchCase is bool mc && mc;
            bool formulas = !(LookIn is XlFindLookIn li) || li == XlFindLookIn.xlFormulas;
            bool backwards = SearchDirection is XlSearchDirection sd && sd == XlSearchDirection.xlPrevious;
            bool byCols = SearchOrder is XlSearchOrder so && so == XlSearchOrder.xlByColumns;
            List<(int r, int c)> cells = Engine.ExistingCells(ws, areas, byCols);
            if (backwards)
            {
                cells.Reverse();
            }
            // The search starts after After, or after the top left cell, which so comes last.
            (int r0, int c0) = After is Range after ? (after.Row, after.Column) : (Row, Column);
            int Order((int r, int c) p) => byCols ? (p.c != c0 ? p.c.CompareTo(c0) : p.r.CompareTo(r0)) : (p.r != r0 ? p.r.CompareTo(r0) : p.c.CompareTo(c0));
            int start = Math.Max(0, cells.FindIndex(p => backwards ? Order(p) < 0 : Order(p) > 0));
            for (int k = 0; k < cells.Count; k++)
            {
                (int r, int c) = cells[(start + k) % cells.Count];
                string text = formulas ? ws.FormulaAt(r, c) : ws.TextAt(r, c);
                if (text.Length > 0 && (whole ? string.Equals(text, what, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)
                    : text.IndexOf(what, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    return Cell(r, c);
                }
            }
            return null;
        }

        /// <summary>Replaces What by Replacement in the formulas and texts of the cells.</summary>
        public bool Replace(object What, object Replacement, object LookAt = null, object SearchOrder = null, object MatchCase = null,
            object MatchByte = null, object SearchFormat = null, object ReplaceFormat = null)
        {
            string what = Convert.ToString(What, CultureInfo.InvariantCulture), with = Convert.ToString(Replacement, CultureInfo.InvariantCulture);
            bool whole = LookAt is XlLookAt la && la == XlLookAt.xlWhole, matchCase = MatchCase is bool mc && mc;
            // SearchOrder, SearchFormat and ReplaceFormat are ignored here, and an omitted LookAt
            // always means a part match. Excel reuses the previous setting for LookAt.
            Regex pattern = new Regex(whole ? "^" + Regex.Escape(what) + "$" : Regex.Escape(what), matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            foreach ((int r, int c) in Engine.ExistingCells(ws, areas, false))
            {
                string text = ws.FormulaAt(r, c);
                if (text.Length > 0 && pattern.IsMatch(text))
                {
                    ws.WriteCell(r, c, pattern.Replace(text, with.Replace("$", "$$")));
                }
            }
            Changed();
            return true;
        }

        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            IEnumerable<(int r, int c)> cells = Engine.ExistingCells(ws, areas, false);
            switch (Type)
            {
                case XlCellType.xlCellTypeLastCell:
                    Range used = ws.UsedRange;
                    return Cell(used.A.R2, used.A.C2);
                case XlCellType.xlCellTypeVisible:
                    return new Range(ws, areas.SelectMany(a => Enumerable.Range(a.R1, a.Rows).Where(r => !(ws.Sh.GetRow(r - 1)?.ZeroHeight ?? false))
                        .Select(r => new Area(r, a.C1, r, a.C2))), kind);
                case XlCellType.xlCellTypeFormulas:
                    cells = cells.Where(p => ws.CellAt(p.r, p.c).CellType == CellType.Formula);
                    break;
                case XlCellType.xlCellTypeConstants:
                    cells = cells.Where(p => ws.CellAt(p.r, p.c).CellType != CellType.Formula && ws.CellAt(p.r, p.c).CellType != CellType.Blank);
                    break;
                case XlCellType.xlCellTypeBlanks:
                    Range used2 = ws.UsedRange;
                    cells = areas.SelectMany(a => Enumerable.Range(a.R1, Math.Min(a.R2, used2.A.R2) - a.R1 + 1).SelectMany(r =>
                        Enumerable.Range(a.C1, Math.Min(a.C2, used2.A.C2) - a.C1 + 1).Select(c => (r, c))))
                        .Where(p => (ws.CellAt(p.r, p.c)?.CellType ?? CellType.Blank) == CellType.Blank);
                    break;
            }
            List<Area> found = cells.Select(p => new Area(p.r, p.c, p.r, p.c)).ToList();
            if (found.Count == 0)
            {
                throw new COMException("No cells were found.", unchecked((int)0x800A03EC));
            }
            return new Range(ws, found);
        }

        /// <summary>Turns the sheet's AutoFilter on for this range (or off, when called with no field while on).</summary>
        public dynamic AutoFilter(object Field = null, object Criteria1 = null, object Operator = null, object Criteria2 = null, object VisibleDropDown = null)
        {
            // Field, Criteria1, Operator and Criteria2 are ignored here, so no rows are ever
            // filtered. Excel hides the rows that fail the criteria.
            if (Missing(Field) && ws.AutoFilterMode)
            {
                ws.AutoFilterMode = false;
            }
            else if (!ws.AutoFilterMode)
            {
                ws.Sh.SetAutoFilter(new CellRangeAddress(A.R1 - 1, A.R2 - 1, A.C1 - 1, IsWholeRows ? ws.UsedRange.A.C2 - 1 : A.C2 - 1));
                ws.autoFilter = true;
            }
            wb.Touch();
            return true;
        }

        // ---- combining ----

        internal Range IntersectWith(Range other)
        {
            List<Area> result = new List<Area>();
            foreach (Area a in areas)
            {
                foreach (Area b in other.areas)
                {
                    int r1 = Math.Max(a.R1, b.R1), r2 = Math.Min(a.R2, b.R2), c1 = Math.Max(a.C1, b.C1), c2 = Math.Min(a.C2, b.C2);
                    if (r1 <= r2 && c1 <= c2)
                    {
                        result.Add(new Area(r1, c1, r2, c2));
                    }
                }
            }
            return other.ws == ws && result.Count > 0 ? new Range(ws, result) : null;
        }

        internal Range UnionWith(Range other)
        {
            if (other.ws != ws)
            {
                throw new COMException("Method 'Union' of object '_Application' failed", unchecked((int)0x800A03EC));
            }
            return new Range(ws, areas.Concat(other.areas));
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Area a in areas)
            {
                if (kind == RangeKind.Rows)
                {
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        yield return new Range(ws, new Area(r, a.C1, r, a.C2), RangeKind.Rows);
                    }
                }
                else if (kind == RangeKind.Columns)
                {
                    for (int c = a.C1; c <= a.C2; c++)
                    {
                        yield return new Range(ws, new Area(a.R1, c, a.R2, c), RangeKind.Columns);
                    }
                }
                else
                {
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        for (int c = a.C1; c <= a.C2; c++)
                        {
                            yield return Cell(r, c);
                        }
                    }
                }
            }
        }
    }

    /// <summary>Range.Address and AddressLocal: the address as a string, or with arguments as Address[RowAbsolute, ...].</summary>
    public class RangeAddress
    {
        private readonly Range range;
        private readonly bool local;

        internal RangeAddress(Range range, bool local)
        {
            this.range = range;
            this.local = local;
        }

        public string this[object RowAbsolute, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null]
            => range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

        public override string ToString() => range.get_Address();
        public string Replace(string oldValue, string newValue) => ToString().Replace(oldValue, newValue);
        public string[] Split(params char[] separator) => ToString().Split(separator);
        public static implicit operator string(RangeAddress a) => a?.ToString();
    }

    /// <summary>Range.Offset[rows, cols] and Range.Resize[rows, cols].</summary>
    public class RangeOffset
    {
        private readonly Range range;
        private readonly bool resize;

        internal RangeOffset(Range range, bool resize)
        {
            this.range = range;
            this.resize = resize;
        }

        public Range this[object Row = null, object Column = null] => resize ? range.get_Resize(Row, Column) : range.get_Offset(Row, Column);
    }

    public class Areas : IEnumerable
    {
        private readonly Range range;

        internal Areas(Range range)
        {
            this.range = range;
        }

        public int Count => range.areas.Length;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[int Index] => new Range(range.ws, range.areas[Index - 1]);
        public Range Item(int Index) => this[Index];
        public IEnumerator GetEnumerator() => range.areas.Select(a => new Range(range.ws, a)).GetEnumerator();
    }
}
