// Stand-in for Excel's calculation engine: formulas are parsed with NPOI's formula parser and worked out
// here with NPOI's function library (NPOI's own evaluator cannot be used under Mono: its cache assumes
// non-negative object hash codes). Results are remembered until the workbook changes. Also here: moving
// references when cells are inserted, deleted or copied, and R1C1 to A1 conversion.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    internal class Calc
    {
        private readonly Workbook wb;
        private readonly Dictionary<long, ValueEval> memo = new Dictionary<long, ValueEval>();
        private readonly HashSet<long> busy = new HashSet<long>();

        internal Calc(Workbook wb)
        {
            this.wb = wb;
        }

        internal void Clear() => memo.Clear();

        internal Ptg[] Parse(string formula, int sheetIndex, FormulaType type = FormulaType.Cell)
        {
            return FormulaParser.Parse(formula, wb.ParsingBook, type, sheetIndex);
        }

        internal string Render(Ptg[] ptgs)
        {
            return FormulaRenderer.ToFormulaString((IFormulaRenderingWorkbook)wb.ParsingBook, ptgs);
        }

        /// <summary>The value of a cell (0-based), working out its formula if it has one.</summary>
        internal ValueEval CellValue(int sheet, int row, int col)
        {
            ICell cell = wb.Book.GetSheetAt(sheet).GetRow(row)?.GetCell(col);
            if (cell == null)
            {
                return BlankEval.instance;
            }
            switch (cell.CellType)
            {
                case CellType.Numeric: return new NumberEval(cell.NumericCellValue);
                case CellType.String: return new StringEval(cell.StringCellValue);
                case CellType.Boolean: return BoolEval.ValueOf(cell.BooleanCellValue);
                case CellType.Error: return ErrorEval.ValueOf(cell.ErrorCellValue);
                case CellType.Formula: return FormulaValue(cell, sheet);
                default: return BlankEval.instance;
            }
        }

        internal ValueEval FormulaValue(ICell cell, int sheet)
        {
            long key = ((long)sheet << 40) | ((long)cell.RowIndex << 16) | (long)cell.ColumnIndex;
            if (memo.TryGetValue(key, out ValueEval known))
            {
                return known;
            }
            if (!busy.Add(key))
            {
                // A formula that reaches its own cell again gets NPOI's circular-reference error
                // value here. Excel instead warns and shows 0.
                return ErrorEval.CIRCULAR_REF_ERROR;
            }
            ValueEval v;
            try
            {
                v = OperandResolver.GetSingleValue(Run(Parse(cell.CellFormula, sheet), sheet, cell.RowIndex, cell.ColumnIndex), cell.RowIndex, cell.ColumnIndex);
                if (v is BlankEval)
                {
                    v = NumberEval.ZERO;
                }
            }
            catch (EvaluationException e)
            {
                v = e.GetErrorEval();
            }
            catch (Exception)
            {
                v = ErrorEval.NAME_INVALID;
            }
            finally
            {
                busy.Remove(key);
            }
            memo[key] = v;
            return v;
        }

        /// <summary>Works out parsed formula tokens (reverse Polish order) for the cell at row, col.</summary>
        internal ValueEval Run(Ptg[] ptgs, int sheet, int row, int col)
        {
            Stack<ValueEval> stack = new Stack<ValueEval>();
            foreach (Ptg ptg in ptgs)
            {
                if (ptg is AttrPtg attr)
                {
                    if (attr.IsSum)
                    {
                        stack.Push(FunctionEval.GetBasicFunction(4).Evaluate(new[] { stack.Pop() }, row, col));
                    }
                    continue;
                }
                if (ptg is ControlPtg || ptg is MemFuncPtg || ptg is MemAreaPtg)
                {
                    continue;
                }
                if (ptg is OperationPtg op)
                {
                    ValueEval[] args = new ValueEval[op.NumberOfOperands];
                    for (int i = args.Length - 1; i >= 0; i--)
                    {
                        args[i] = stack.Pop();
                    }
                    stack.Push(Operate(op, args, row, col));
                    continue;
                }
                stack.Push(Operand(ptg, sheet, row, col));
            }
            return stack.Pop();
        }

        private ValueEval Operate(OperationPtg op, ValueEval[] args, int row, int col)
        {
            Function f;
            switch (op)
            {
                case AbstractFunctionPtg fp when fp.FunctionIndex == 255:
                    return External(args, row, col);
                case AbstractFunctionPtg fp when fp.FunctionIndex == 125:
                    return CellInfo(args, row, col);
                case AbstractFunctionPtg fp:
                    f = FunctionEval.GetBasicFunction(fp.FunctionIndex);
                    break;
                case AddPtg _: f = TwoOperandNumericOperation.AddEval; break;
                case SubtractPtg _: f = TwoOperandNumericOperation.SubtractEval; break;
                case MultiplyPtg _: f = TwoOperandNumericOperation.MultiplyEval; break;
                case DividePtg _: f = TwoOperandNumericOperation.DivideEval; break;
                case PowerPtg _: f = TwoOperandNumericOperation.PowerEval; break;
                case ConcatPtg _: f = ConcatEval.instance; break;
                case EqualPtg _: f = RelationalOperationEval.EqualEval; break;
                case NotEqualPtg _: f = RelationalOperationEval.NotEqualEval; break;
                case LessThanPtg _: f = RelationalOperationEval.LessThanEval; break;
                case LessEqualPtg _: f = RelationalOperationEval.LessEqualEval; break;
                case GreaterThanPtg _: f = RelationalOperationEval.GreaterThanEval; break;
                case GreaterEqualPtg _: f = RelationalOperationEval.GreaterEqualEval; break;
                case UnaryMinusPtg _: f = UnaryMinusEval.instance; break;
                case UnaryPlusPtg _: f = UnaryPlusEval.instance; break;
                case PercentPtg _: f = PercentEval.instance; break;
                case RangePtg _: f = RangeEval.instance; break;
                case IntersectionPtg _: f = IntersectionEval.instance; break;
                default: return ErrorEval.VALUE_INVALID;
            }
            if (f == null)
            {
                return ErrorEval.NAME_INVALID;
            }
            try
            {
                return f.Evaluate(args, row, col);
            }
            catch (NotImplementedException)
            {
                return ErrorEval.NAME_INVALID;
            }
        }

        /// <summary>Functions newer than the file format's built-in list; of these only IFERROR is known.</summary>
        private static ValueEval External(ValueEval[] args, int row, int col)
        {
            if (args.Length == 3 && args[0] is FunctionName name && name.Text.Equals("IFERROR", StringComparison.OrdinalIgnoreCase))
            {
                ValueEval v = args[1] is RefEval || args[1] is AreaEval ? OperandResolver.GetSingleValue(args[1], row, col) : args[1];
                return v is ErrorEval ? args[2] : args[1];
            }
            return ErrorEval.NAME_INVALID;
        }

        /// <summary>
        /// CELL (not in NPOI's library), for the kind of information the workbooks ask, "filename": the folder, the
        /// file name in brackets and the sheet of the reference; empty while the workbook has no file.
        /// </summary>
        private ValueEval CellInfo(ValueEval[] args, int row, int col)
        {
            string kind = OperandResolver.CoerceValueToString(OperandResolver.GetSingleValue(args[0], row, col));
            // Only the "filename" kind is answered. Every other kind gives #VALUE! here, while
            // Excel also answers kinds such as "address", "row" and "col".
            if (!kind.Equals("filename", StringComparison.OrdinalIgnoreCase) || args.Length < 2 || !(args[1] is RefEval || args[1] is AreaEval))
            {
                return ErrorEval.VALUE_INVALID;
            }
            int sheet = args[1] is RefEval r ? r.FirstSheetIndex : ((AreaEval)args[1]).FirstSheetIndex;
            return new StringEval(wb.Path == "" ? "" : System.IO.Path.Combine(wb.Path, "[" + wb.Name + "]" + wb.Book.GetSheetName(sheet)));
        }

        private ValueEval Operand(Ptg ptg, int sheet, int row, int col)
        {
            switch (ptg)
            {
                case IntPtg p: return new NumberEval(p.Value);
                case NumberPtg p: return new NumberEval(p.Value);
                case StringPtg p: return new StringEval(p.Value);
                case BoolPtg p: return BoolEval.ValueOf(p.Value);
                case ErrPtg p: return ErrorEval.ValueOf(p.ErrorCode);
                case MissingArgPtg _: return MissingArgEval.instance;
                case RefErrorPtg _:
                case AreaErrPtg _:
                case DeletedRef3DPtg _:
                case DeletedArea3DPtg _:
                case Deleted3DPxg _:
                    return ErrorEval.REF_INVALID;
                case RefPtgBase p:
                    {
                        int s = SheetOf(p, sheet);
                        return s < 0 ? (ValueEval)ErrorEval.REF_INVALID : new CellRefEval(this, s, p.Row, p.Column);
                    }
                case AreaPtgBase p:
                    {
                        int s = SheetOf(p, sheet);
                        return s < 0 ? (ValueEval)ErrorEval.REF_INVALID : new CellAreaEval(this, s, p.FirstRow, p.FirstColumn, p.LastRow, p.LastColumn);
                    }
                case NamePtg p:
                    {
                        IName n = wb.Book.GetNameAt(p.Index);
                        return Run(Parse(n.RefersToFormula, n.SheetIndex, FormulaType.NamedRange), sheet, row, col);
                    }
                case NameXPxg p: return new FunctionName(p.NameName);
                case NameXPtg p: return new FunctionName(((HSSFEvaluationWorkbook)wb.ParsingBook).ResolveNameXText(p));
                default: return ErrorEval.VALUE_INVALID;
            }
        }

        /// <summary>The sheet a reference token points at: its own for plain references, -1 when unknown.</summary>
        internal int SheetOf(Ptg ptg, int formulaSheet)
        {
            switch (ptg)
            {
                case Ref3DPxg p: return p.ExternalWorkbookNumber > 0 ? -1 : wb.Book.GetSheetIndex(p.SheetName);
                case Area3DPxg p: return p.ExternalWorkbookNumber > 0 ? -1 : wb.Book.GetSheetIndex(p.SheetName);
                case Ref3DPtg p: return ((HSSFEvaluationWorkbook)wb.ParsingBook).ConvertFromExternSheetIndex(p.ExternSheetIndex);
                case Area3DPtg p: return ((HSSFEvaluationWorkbook)wb.ParsingBook).ConvertFromExternSheetIndex(p.ExternSheetIndex);
                default: return formulaSheet;
            }
        }

        /// <summary>Writes each formula's result into the cell as its stored result, as Excel keeps it in the file.</summary>
        internal void StoreResults()
        {
            for (int s = 0; s < wb.Book.NumberOfSheets; s++)
            {
                foreach (IRow r in wb.Book.GetSheetAt(s))
                {
                    foreach (ICell c in r)
                    {
                        if (c.CellType != CellType.Formula)
                        {
                            continue;
                        }
                        ValueEval v = FormulaValue(c, s);
                        if (v is NumberEval n)
                        {
                            c.SetCellValue(n.NumberValue);
                        }
                        else if (v is StringEval t)
                        {
                            if (t.StringValue.Length == 0 && c is XSSFCell xc)
                            {
                                // NPOI blanks a cell given "" and drops its formula; the empty text is stored as Excel stores it.
                                CT_Cell ct = (CT_Cell)Engine.Internal(xc, "GetCTCell");
                                ct.t = ST_CellType.str;
                                ct.v = "";
                            }
                            else
                            {
                                c.SetCellValue(t.StringValue);
                            }
                        }
                        else if (v is BoolEval b)
                        {
                            c.SetCellValue(b.BooleanValue);
                        }
                    }
                }
            }
            if (wb.Book is NPOI.XSSF.UserModel.XSSFWorkbook x)
            {
                x.SetForceFormulaRecalculation(true);
            }
            else
            {
                ((HSSFWorkbook)wb.Book).ForceFormulaRecalculation = true;
            }
        }

        /// <summary>Moves the references of parsed tokens for cells inserted (n &gt; 0) or deleted (n &lt; 0) at
        /// index at (0-based) along rows or columns of one sheet, within the span lo..hi across; true if any changed.</summary>
        /// <summary>A whole column (H:H), as NPOI reads it: rows 1 to 65536 (the last row of .xls) in either kind of workbook.</summary>
        internal static bool WholeColumn(AreaPtgBase a) => a.FirstRow == 0 && a.LastRow == NPOI.SS.SpreadsheetVersion.EXCEL97.LastRowIndex;

        internal bool Shift(Ptg[] ptgs, int formulaSheet, int sheet, bool rows, int at, int n, int lo, int hi)
        {
            bool changed = false;
            int max = (rows ? wb.MaxRows : wb.MaxColumns) - 1;
            for (int i = 0; i < ptgs.Length; i++)
            {
                if (!(ptgs[i] is RefPtgBase || ptgs[i] is AreaPtgBase) || SheetOf(ptgs[i], formulaSheet) != sheet)
                {
                    continue;
                }
                if (ptgs[i] is RefPtgBase r)
                {
                    int pos = rows ? r.Row : r.Column, across = rows ? r.Column : r.Row;
                    if (across < lo || across > hi || pos < at)
                    {
                        continue;
                    }
                    int moved = n > 0 || pos >= at - n ? pos + n : -1;
                    if (moved < 0 || moved > max)
                    {
                        ptgs[i] = ErrorToken(ptgs[i]);
                    }
                    else if (rows)
                    {
                        r.Row = moved;
                    }
                    else
                    {
                        r.Column = moved;
                    }
                    changed = true;
                }
                else
                {
                    AreaPtgBase a = (AreaPtgBase)ptgs[i];
                    int p1 = rows ? a.FirstRow : a.FirstColumn, p2 = rows ? a.LastRow : a.LastColumn;
                    int q1 = rows ? a.FirstColumn : a.FirstRow, q2 = rows ? a.LastColumn : a.LastRow;
                    if (q1 < lo || q2 > hi || p2 < at || (p1 == 0 && p2 == max) || (rows && WholeColumn(a)))
                    {
                        continue;
                    }
                    if (n > 0)
                    {
                        p1 = p1 >= at ? Math.Min(p1 + n, max) : p1;
                        p2 = Math.Min(p2 + n, max);
                    }
                    else
                    {
                        int d2 = at - n - 1;
                        if (p1 >= at && p2 <= d2)
                        {
                            ptgs[i] = ErrorToken(ptgs[i]);
                            changed = true;
                            continue;
                        }
                        p1 = p1 > d2 ? p1 + n : p1 >= at ? at : p1;
                        p2 = p2 > d2 ? p2 + n : at - 1;
                    }
                    if (rows)
                    {
                        a.FirstRow = p1;
                        a.LastRow = p2;
                    }
                    else
                    {
                        a.FirstColumn = p1;
                        a.LastColumn = p2;
                    }
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>Turns the references of parsed tokens to a sheet that is deleted into #REF!; true if any changed.</summary>
        internal bool DeletedSheet(Ptg[] ptgs, int formulaSheet, int sheet)
        {
            bool changed = false;
            for (int i = 0; i < ptgs.Length; i++)
            {
                if ((ptgs[i] is RefPtgBase || ptgs[i] is AreaPtgBase) && SheetOf(ptgs[i], formulaSheet) == sheet)
                {
                    ptgs[i] = ErrPtg.REF_INVALID;
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>Maps the rows (1-based) that references to one sheet point at; a range covering all of lo..hi is kept.</summary>
        internal bool MapRows(Ptg[] ptgs, int formulaSheet, int sheet, Func<int, int> map, int lo, int hi)
        {
            bool changed = false;
            int max = wb.MaxRows - 1;
            foreach (Ptg ptg in ptgs)
            {
                if (!(ptg is RefPtgBase || ptg is AreaPtgBase) || SheetOf(ptg, formulaSheet) != sheet)
                {
                    continue;
                }
                if (ptg is RefPtgBase r)
                {
                    int to = map(r.Row + 1) - 1;
                    changed |= to != r.Row;
                    r.Row = to;
                }
                else
                {
                    AreaPtgBase a = (AreaPtgBase)ptg;
                    if (a.FirstRow + 1 <= lo && a.LastRow + 1 >= hi || a.FirstRow == 0 && a.LastRow == max)
                    {
                        continue;
                    }
                    int f = map(a.FirstRow + 1) - 1, l = map(a.LastRow + 1) - 1;
                    changed |= f != a.FirstRow || l != a.LastRow;
                    a.FirstRow = Math.Min(f, l);
                    a.LastRow = Math.Max(f, l);
                }
            }
            return changed;
        }

        /// <summary>Moves the relative parts of references by dr rows and dc columns, as copying a formula does.</summary>
        internal bool Offset(Ptg[] ptgs, int dr, int dc)
        {
            bool changed = false;
            int maxRow = wb.MaxRows - 1, maxCol = wb.MaxColumns - 1;
            for (int i = 0; i < ptgs.Length; i++)
            {
                if (ptgs[i] is RefPtgBase r)
                {
                    int row = r.IsRowRelative ? r.Row + dr : r.Row, col = r.IsColRelative ? r.Column + dc : r.Column;
                    if (row < 0 || row > maxRow || col < 0 || col > maxCol)
                    {
                        ptgs[i] = ErrorToken(r);
                    }
                    else
                    {
                        r.Row = row;
                        r.Column = col;
                    }
                    changed = true;
                }
                else if (ptgs[i] is AreaPtgBase a)
                {
                    bool wholeCols = a.FirstRow == 0 && a.LastRow == maxRow, wholeRows = a.FirstColumn == 0 && a.LastColumn == maxCol;
                    int r1 = a.IsFirstRowRelative && !wholeCols ? a.FirstRow + dr : a.FirstRow;
                    int r2 = a.IsLastRowRelative && !wholeCols ? a.LastRow + dr : a.LastRow;
                    int c1 = a.IsFirstColRelative && !wholeRows ? a.FirstColumn + dc : a.FirstColumn;
                    int c2 = a.IsLastColRelative && !wholeRows ? a.LastColumn + dc : a.LastColumn;
                    if (r1 < 0 || r2 > maxRow || c1 < 0 || c2 > maxCol)
                    {
                        ptgs[i] = ErrorToken(a);
                    }
                    else
                    {
                        a.FirstRow = r1;
                        a.LastRow = r2;
                        a.FirstColumn = c1;
                        a.LastColumn = c2;
                    }
                    changed = true;
                }
            }
            return changed;
        }

        private static Ptg ErrorToken(Ptg ptg)
        {
            switch (ptg)
            {
                case Ref3DPxg p: return new Deleted3DPxg(p.ExternalWorkbookNumber, p.SheetName);
                case Area3DPxg p: return new Deleted3DPxg(p.ExternalWorkbookNumber, p.SheetName);
                case Ref3DPtg p: return new DeletedRef3DPtg(p.ExternSheetIndex);
                case Area3DPtg p: return new DeletedArea3DPtg(p.ExternSheetIndex);
                case RefPtgBase _: return new RefErrorPtg();
                default: return new AreaErrPtg();
            }
        }

        /// <summary>
        /// A reference needs a C part to match, so a whole-row "R2" or a whole-column "C3" is left
        /// as written. Excel's R1C1 style reads those as a whole row or column.
        /// </summary>
        private static readonly Regex R1C1Ref = new Regex(@"(?<![A-Za-z0-9_.$])R(\[-?\d+\]|\d+)?C(\[-?\d+\]|\d+)?(?![A-Za-z0-9_(])", RegexOptions.IgnoreCase);

        /// <summary>Turns R1C1 references into A1 ones for a formula sitting in cell (row, col), 1-based.</summary>
        internal static string R1C1ToA1(string formula, int row, int col)
        {
            StringBuilder sb = new StringBuilder();
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i++)
            {
                sb.Append(i % 2 == 1 ? "\"" + parts[i] + "\"" : R1C1Ref.Replace(parts[i], m =>
                {
                    string rs = m.Groups[1].Value, cs = m.Groups[2].Value;
                    int r = rs == "" ? row : rs.StartsWith("[") ? row + int.Parse(rs.Trim('[', ']'), CultureInfo.InvariantCulture) : int.Parse(rs, CultureInfo.InvariantCulture);
                    int c = cs == "" ? col : cs.StartsWith("[") ? col + int.Parse(cs.Trim('[', ']'), CultureInfo.InvariantCulture) : int.Parse(cs, CultureInfo.InvariantCulture);
                    return (cs.StartsWith("[") || cs == "" ? "" : "$") + CellReference.ConvertNumToColString(c - 1) + (rs.StartsWith("[") || rs == "" ? "" : "$") + r;
                }));
            }
            return sb.ToString();
        }
    }

    /// <summary>The name of a function that is not in the built-in list, carried to its call.</summary>
    internal class FunctionName : ValueEval
    {
        internal FunctionName(string text)
        {
            Text = text;
        }

        internal string Text { get; }
    }

    internal class SheetSpan : ISheetRange
    {
        internal SheetSpan(int sheet)
        {
            FirstSheetIndex = LastSheetIndex = sheet;
        }

        public int FirstSheetIndex { get; }
        public int LastSheetIndex { get; }
    }

    internal class CellRefEval : RefEvalBase
    {
        private readonly Calc calc;

        internal CellRefEval(Calc calc, int sheet, int row, int col) : base(new SheetSpan(sheet), row, col)
        {
            this.calc = calc;
        }

        public override ValueEval GetInnerValueEval(int sheetIndex) => calc.CellValue(sheetIndex, Row, Column);

        public override AreaEval Offset(int relFirstRowIx, int relLastRowIx, int relFirstColIx, int relLastColIx)
        {
            return new CellAreaEval(calc, FirstSheetIndex, Row + relFirstRowIx, Column + relFirstColIx, Row + relLastRowIx, Column + relLastColIx);
        }
    }

    internal class CellAreaEval : AreaEvalBase
    {
        private readonly Calc calc;
        private readonly int sheet;

        internal CellAreaEval(Calc calc, int sheet, int r1, int c1, int r2, int c2) : base(new SheetSpan(sheet), r1, c1, r2, c2)
        {
            this.calc = calc;
            this.sheet = sheet;
        }

        public override ValueEval GetRelativeValue(int relativeRowIndex, int relativeColumnIndex) => GetRelativeValue(sheet, relativeRowIndex, relativeColumnIndex);

        public override ValueEval GetRelativeValue(int sheetIndex, int relativeRowIndex, int relativeColumnIndex)
        {
            return calc.CellValue(sheetIndex, FirstRow + relativeRowIndex, FirstColumn + relativeColumnIndex);
        }

        public override AreaEval Offset(int relFirstRowIx, int relLastRowIx, int relFirstColIx, int relLastColIx)
        {
            return new CellAreaEval(calc, sheet, FirstRow + relFirstRowIx, FirstColumn + relFirstColIx, FirstRow + relLastRowIx, FirstColumn + relLastColIx);
        }

        public override TwoDEval GetRow(int rowIndex) => new CellAreaEval(calc, sheet, FirstRow + rowIndex, FirstColumn, FirstRow + rowIndex, LastColumn);

        public override TwoDEval GetColumn(int columnIndex) => new CellAreaEval(calc, sheet, FirstRow, FirstColumn + columnIndex, LastRow, FirstColumn + columnIndex);
    }
}
