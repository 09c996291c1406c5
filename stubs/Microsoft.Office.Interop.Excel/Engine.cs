// Stand-in for Excel's editing machinery, on NPOI cells: inserting and deleting rows, columns and cells
// (whole rows go through NPOI's ShiftRows, which moves formulas, defined names and merged cells with
// them; columns and partial blocks are moved here), copy/cut/paste with Excel's relative-reference
// adjustment, copying and moving sheets between workbooks, formats, pictures, comments and hyperlinks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.OpenXmlFormats.Dml.Spreadsheet;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    internal static class Engine
    {
        // ---- values ----

        /// <summary>Calls a method NPOI keeps internal (the XML objects behind cells, sheets, names and pictures).</summary>
        internal static object Internal(object target, string method)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(target, null);
        }

        internal static int ErrorValue(byte code) => unchecked((int)0x800A07D0) + code;

        internal static string ErrorText(int value) => FormulaError.ForInt((byte)(value - unchecked((int)0x800A07D0))).String;

        internal static object ToClr(ValueEval v)
        {
            switch (v)
            {
                case NumberEval n: return n.NumberValue;
                case StringEval s: return s.StringValue;
                case BoolEval b: return b.BooleanValue;
                case ErrorEval e: return ErrorValue((byte)e.ErrorCode);
                default: return null;
            }
        }

        /// <summary>Sets a formula; one NPOI cannot parse (e.g. an unknown name) is kept as written, as Excel keeps it.</summary>
        internal static void SetFormula(Worksheet ws, ICell cell, string formula)
        {
            try
            {
                ws.wb.LearnFunctions(formula, ws.Index - 1);
                cell.SetCellFormula(formula);
            }
            catch (FormulaParseException e)
            {
                if (!(cell is XSSFCell x))
                {
                    throw new COMException(e.Message, unchecked((int)0x800A03EC));
                }
                x.SetCellType(CellType.Blank);
                ((CT_Cell)Internal(x, "GetCTCell")).f = new CT_CellFormula { Value = formula };
            }
        }

        internal static Ptg[] ParseForCell(Worksheet ws, string formula) => ws.wb.calc.Parse(formula, ws.Index - 1);

        /// <summary>The formula as it reads after copying it dr rows down and dc columns right.</summary>
        internal static string MoveFormula(Worksheet ws, string formula, int dr, int dc)
        {
            try
            {
                Ptg[] ptgs = ParseForCell(ws, formula);
                ws.wb.calc.Offset(ptgs, dr, dc);
                return ws.wb.calc.Render(ptgs);
            }
            catch (FormulaParseException)
            {
                return formula;
            }
        }

        internal static List<(int r, int c)> ExistingCells(Worksheet ws, IEnumerable<Area> areas, bool byColumns)
        {
            HashSet<(int, int)> seen = new HashSet<(int, int)>();
            List<(int r, int c)> cells = new List<(int r, int c)>();
            foreach (Area a in areas)
            {
                foreach (IRow row in ws.Sh)
                {
                    if (row.RowNum + 1 < a.R1 || row.RowNum + 1 > a.R2)
                    {
                        continue;
                    }
                    foreach (ICell cell in row)
                    {
                        if (cell.ColumnIndex + 1 >= a.C1 && cell.ColumnIndex + 1 <= a.C2 && seen.Add((row.RowNum + 1, cell.ColumnIndex + 1)))
                        {
                            cells.Add((row.RowNum + 1, cell.ColumnIndex + 1));
                        }
                    }
                }
            }
            return byColumns ? cells.OrderBy(p => p.c).ThenBy(p => p.r).ToList() : cells.OrderBy(p => p.r).ThenBy(p => p.c).ToList();
        }

        /// <summary>Runs action on every cell of the area, or only on the existing ones (always so for huge areas).</summary>
        internal static void ForEachCell(Worksheet ws, Area a, Action<int, int> action, bool existingOnly)
        {
            // Areas of more than a million cells get only their existing cells here, while Excel
            // formats every cell of the range.
            if (existingOnly || (long)a.Rows * a.Cols > 1000000)
            {
                foreach ((int r, int c) in ExistingCells(ws, new[] { a }, false))
                {
                    action(r, c);
                }
                return;
            }
            for (int r = a.R1; r <= a.R2; r++)
            {
                for (int c = a.C1; c <= a.C2; c++)
                {
                    action(r, c);
                }
            }
        }

        internal static void RemoveCell(Worksheet ws, int r, int c)
        {
            ICell cell = ws.CellAt(r, c);
            if (cell != null)
            {
                RemoveHyperlink(ws, r, c);
                cell.RemoveCellComment();
                cell.Row.RemoveCell(cell);
            }
        }

        // ---- formats ----

        /// <summary>Gives the cells (whole rows/columns: their row/column format and existing cells) a changed copy of their style.</summary>
        internal static void Restyle(Range range, string key, Action<ICellStyle> change) => Restyle(range, key, change, null);

        internal static void RestyleFont(Range range, string key, Action<IFont> change) => Restyle(range, "font|" + key, null, change);

        private static void Restyle(Range range, string key, Action<ICellStyle> change, Action<IFont> fontChange)
        {
            Workbook wb = range.wb;
            Worksheet ws = range.ws;
            ICellStyle Changed(ICellStyle old)
            {
                old = old ?? wb.Book.GetCellStyleAt(0);
                string k = key + "|" + old.Index;
                if (!wb.styleCache.TryGetValue(k, out ICellStyle style))
                {
                    style = wb.Book.CreateCellStyle();
                    style.CloneStyleFrom(old);
                    change?.Invoke(style);
                    if (fontChange != null)
                    {
                        IFont font = CloneFont(wb, wb.Book.GetFontAt(old.FontIndex), !key.StartsWith("font|fc"));
                        fontChange(font);
                        style.SetFont(font);
                    }
                    wb.styleCache[k] = style;
                }
                return style;
            }
            foreach (Area a in range.areas)
            {
                bool wholeRows = a.C1 == 1 && a.C2 == wb.MaxColumns, wholeCols = a.R1 == 1 && a.R2 == wb.MaxRows;
                if (wholeCols)
                {
                    // Only the first 1024 columns get a column format here, while Excel formats
                    // every column of the range.
                    for (int c = a.C1; c <= Math.Min(a.C2, 1024); c++)
                    {
                        ws.Sh.SetDefaultColumnStyle(c - 1, Changed(ws.ColumnStyle(c)));
                    }
                }
                else if (wholeRows)
                {
                    // Huge areas (e.g. down to the last row): only the rows that exist, as for cells.
                    bool huge = a.Rows > 100000;
                    for (int r = a.R1; r <= a.R2; r++)
                    {
                        IRow row = ws.Sh.GetRow(r - 1) ?? (huge ? null : ws.Sh.CreateRow(r - 1));
                        if (row != null)
                        {
                            row.RowStyle = Changed(row.RowStyle);
                        }
                    }
                }
                ForEachCell(ws, a, (r, c) =>
                {
                    ICell cell = ws.MakeCell(r, c);
                    cell.CellStyle = Changed(cell.CellStyle);
                }, wholeRows || wholeCols);
            }
            wb.Edited();
        }

        /// <summary>A new font like f; its colour is left unset when a new one follows (NPOI keeps an indexed colour over an RGB one).</summary>
        private static IFont CloneFont(Workbook wb, IFont f, bool withColor)
        {
            IFont n = wb.Book.CreateFont();
            n.FontName = f.FontName;
            n.FontHeight = f.FontHeight;
            n.IsBold = f.IsBold;
            n.IsItalic = f.IsItalic;
            n.Underline = f.Underline;
            n.IsStrikeout = f.IsStrikeout;
            n.TypeOffset = f.TypeOffset;
            n.Charset = f.Charset;
            if (!withColor)
            {
                return n;
            }
            if (!(f is XSSFFont xf))
            {
                n.Color = f.Color;
            }
            else if (xf.GetXSSFColor()?.RGB is byte[] rgb)
            {
                ((XSSFFont)n).SetColor(new XSSFColor(rgb));
            }
            else if (xf.GetXSSFColor() != null)
            {
                n.Color = f.Color;
            }
            return n;
        }

        private static int Bgr(byte[] rgb) => rgb == null || rgb.Length < 3 ? 0 : rgb[rgb.Length - 3] | rgb[rgb.Length - 2] << 8 | rgb[rgb.Length - 1] << 16;

        private static byte[] Rgb(int bgr) => new[] { (byte)(bgr & 0xFF), (byte)(bgr >> 8 & 0xFF), (byte)(bgr >> 16 & 0xFF) };

        internal static int FontColor(Workbook wb, IFont f)
        {
            if (f is XSSFFont xf)
            {
                return Bgr(xf.GetXSSFColor()?.RGB);
            }
            return Bgr(((HSSFWorkbook)wb.Book).GetCustomPalette().GetColor(f.Color)?.RGB.Select(s => (byte)s).ToArray());
        }

        internal static void SetFontColor(Workbook wb, IFont f, int bgr)
        {
            byte[] rgb = Rgb(bgr);
            if (f is XSSFFont xf)
            {
                xf.SetColor(new XSSFColor(rgb));
            }
            else
            {
                f.Color = ((HSSFWorkbook)wb.Book).GetCustomPalette().FindSimilarColor(rgb[0], rgb[1], rgb[2]).Indexed;
            }
        }

        internal static int FillColor(Workbook wb, ICellStyle s)
        {
            if (s == null || s.FillPattern == FillPattern.NoFill)
            {
                return 16777215;
            }
            if (s is XSSFCellStyle xs)
            {
                return Bgr(((XSSFColor)xs.FillForegroundColorColor)?.RGB);
            }
            return Bgr(((HSSFWorkbook)wb.Book).GetCustomPalette().GetColor(s.FillForegroundColor)?.RGB.Select(v => (byte)v).ToArray());
        }

        internal static void SetFillColor(Workbook wb, ICellStyle s, int bgr)
        {
            byte[] rgb = Rgb(bgr);
            if (s is XSSFCellStyle xs)
            {
                xs.SetFillForegroundColor(new XSSFColor(rgb));
            }
            else
            {
                s.FillForegroundColor = ((HSSFWorkbook)wb.Book).GetCustomPalette().FindSimilarColor(rgb[0], rgb[1], rgb[2]).Indexed;
            }
            s.FillPattern = FillPattern.SolidForeground;
        }

        internal static XlHAlign ToXl(HorizontalAlignment a)
        {
            switch (a)
            {
                case HorizontalAlignment.Center: return XlHAlign.xlHAlignCenter;
                case HorizontalAlignment.Left: return XlHAlign.xlHAlignLeft;
                case HorizontalAlignment.Right: return XlHAlign.xlHAlignRight;
                case HorizontalAlignment.Fill: return XlHAlign.xlHAlignFill;
                case HorizontalAlignment.Justify: return XlHAlign.xlHAlignJustify;
                case HorizontalAlignment.CenterSelection: return XlHAlign.xlHAlignCenterAcrossSelection;
                // Distributed alignment has no match here and reads as general, though Excel has
                // xlHAlignDistributed.
                default: return XlHAlign.xlHAlignGeneral;
            }
        }

        internal static HorizontalAlignment ToNpoi(XlHAlign a)
        {
            switch (a)
            {
                case XlHAlign.xlHAlignCenter: return HorizontalAlignment.Center;
                case XlHAlign.xlHAlignLeft: return HorizontalAlignment.Left;
                case XlHAlign.xlHAlignRight: return HorizontalAlignment.Right;
                case XlHAlign.xlHAlignFill: return HorizontalAlignment.Fill;
                case XlHAlign.xlHAlignJustify: return HorizontalAlignment.Justify;
                case XlHAlign.xlHAlignCenterAcrossSelection: return HorizontalAlignment.CenterSelection;
                default: return HorizontalAlignment.General;
            }
        }

        internal static XlVAlign ToXl(VerticalAlignment a)
        {
            // Distributed reads as bottom here, and ToNpoi below maps xlVAlignDistributed to
            // bottom, though Excel keeps it as distributed.
            return a == VerticalAlignment.Center ? XlVAlign.xlVAlignCenter : a == VerticalAlignment.Top ? XlVAlign.xlVAlignTop
                : a == VerticalAlignment.Justify ? XlVAlign.xlVAlignJustify : XlVAlign.xlVAlignBottom;
        }

        internal static VerticalAlignment ToNpoi(XlVAlign a)
        {
            return a == XlVAlign.xlVAlignCenter ? VerticalAlignment.Center : a == XlVAlign.xlVAlignTop ? VerticalAlignment.Top
                : a == XlVAlign.xlVAlignJustify ? VerticalAlignment.Justify : VerticalAlignment.Bottom;
        }

        // ---- merged cells ----

        internal static Area? MergedAreaAt(Worksheet ws, int r, int c)
        {
            for (int i = 0; i < ws.Sh.NumMergedRegions; i++)
            {
                CellRangeAddress m = ws.Sh.GetMergedRegion(i);
                if (m.IsInRange(r - 1, c - 1))
                {
                    return new Area(m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1);
                }
            }
            return null;
        }

        private static void RemoveMerged(Worksheet ws, Area a, bool insideOnly)
        {
            for (int i = ws.Sh.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = ws.Sh.GetMergedRegion(i);
                bool inside = m.FirstRow + 1 >= a.R1 && m.LastRow + 1 <= a.R2 && m.FirstColumn + 1 >= a.C1 && m.LastColumn + 1 <= a.C2;
                bool touches = m.FirstRow + 1 <= a.R2 && m.LastRow + 1 >= a.R1 && m.FirstColumn + 1 <= a.C2 && m.LastColumn + 1 >= a.C1;
                if (insideOnly ? inside : touches)
                {
                    ws.Sh.RemoveMergedRegion(i);
                }
            }
        }

        internal static void Merge(Range range, bool across)
        {
            foreach (Area a in range.areas)
            {
                RemoveMerged(range.ws, a, false);
                for (int r = a.R1; r <= (across ? a.R2 : a.R1); r++)
                {
                    if (across ? a.Cols > 1 : a.Rows * a.Cols > 1)
                    {
                        range.ws.Sh.AddMergedRegion(new CellRangeAddress(r - 1, across ? r - 1 : a.R2 - 1, a.C1 - 1, a.C2 - 1));
                    }
                }
            }
            range.wb.Edited();
        }

        internal static void UnMerge(Range range)
        {
            foreach (Area a in range.areas)
            {
                RemoveMerged(range.ws, a, false);
            }
            range.wb.Touch();
        }

        // ---- comments, hyperlinks ----

        internal static void AddComment(Worksheet ws, int r, int c, string text)
        {
            ICell cell = ws.MakeCell(r, c);
            IDrawing drawing = ws.Sh.DrawingPatriarch ?? ws.Sh.CreateDrawingPatriarch();
            ICreationHelper helper = ws.wb.Book.GetCreationHelper();
            IClientAnchor anchor = helper.CreateClientAnchor();
            anchor.Col1 = c;
            anchor.Row1 = r - 1;
            anchor.Col2 = c + 2;
            anchor.Row2 = r + 3;
            IComment comment = drawing.CreateCellComment(anchor);
            comment.String = helper.CreateRichTextString(text);
            // The author is the login name of the process user, where Excel writes
            // Application.UserName.
            comment.Author = Environment.UserName;
            cell.CellComment = comment;
            ws.wb.Touch();
        }

        internal static void SetHyperlink(Worksheet ws, int r, int c, string address, string subAddress, string tip)
        {
            RemoveHyperlink(ws, r, c);
            bool inside = string.IsNullOrEmpty(address);
            HyperlinkType type = inside ? HyperlinkType.Document : address.Contains("://") ? HyperlinkType.Url
                : address.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? HyperlinkType.Email : HyperlinkType.File;
            IHyperlink link = ws.wb.Book.GetCreationHelper().CreateHyperlink(type);
            link.Address = inside ? subAddress : address;
            // An .xls link gets no screen tip here, though Excel keeps a screen tip in both file
            // formats.
            if (tip != null && link is XSSFHyperlink x)
            {
                x.Tooltip = tip;
            }
            ws.MakeCell(r, c).Hyperlink = link;
            ws.wb.Edited();
        }

        internal static void RemoveHyperlink(Worksheet ws, int r, int c)
        {
            if (ws.Sh is XSSFSheet x)
            {
                x.RemoveHyperlink(r - 1, c - 1);
            }
            else
            {
                ws.CellAt(r, c)?.RemoveHyperlink();
            }
            ws.wb.Touch();
        }

        /// <summary>The sheet's own list of hyperlinks (NPOI's ShiftRows leaves them where they were).</summary>
        private static List<XSSFHyperlink> HyperlinkList(Worksheet ws)
        {
            return ws.Sh is XSSFSheet x ? (List<XSSFHyperlink>)typeof(XSSFSheet).GetField("hyperlinks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x) : null;
        }

        // ---- pictures ----

        internal static IEnumerable<IPicture> Pictures(Worksheet ws)
        {
            if (ws.Sh is XSSFSheet x)
            {
                return x.GetDrawingPatriarch()?.GetShapes().OfType<XSSFPicture>().Cast<IPicture>() ?? Enumerable.Empty<IPicture>();
            }
            return (ws.Sh.DrawingPatriarch as HSSFPatriarch)?.Children.OfType<HSSFPicture>().Cast<IPicture>() ?? Enumerable.Empty<IPicture>();
        }

        internal static IPicture AddPicture(Worksheet ws, byte[] data, string extension, float left, float top, float width, float height)
        {
            string ext = extension.TrimStart('.').ToLowerInvariant();
            PictureType type = ext == "jpg" || ext == "jpeg" ? PictureType.JPEG : ext == "bmp" ? PictureType.DIB : ext == "gif" ? PictureType.GIF : PictureType.PNG;
            int index = ws.wb.Book.AddPicture(data, type);
            IDrawing drawing = ws.Sh.DrawingPatriarch ?? ws.Sh.CreateDrawingPatriarch();
            IClientAnchor anchor = ws.wb.Book.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = CellAtPoints(left, c => ws.ColumnPoints(c)) - 1;
            anchor.Row1 = CellAtPoints(top, r => ws.RowHeight(r)) - 1;
            anchor.Col2 = anchor.Col1 + 1;
            anchor.Row2 = anchor.Row1 + 1;
            anchor.AnchorType = AnchorType.MoveDontResize;
            IPicture picture = drawing.CreatePicture(anchor, index);
            if (width < 0 || height < 0)
            {
                picture.Resize();
            }
            else
            {
                SizePicture(new Shape(ws, picture), width, height);
            }
            ws.wb.Touch();
            return picture;
        }

        private static int CellAtPoints(double points, Func<int, double> size)
        {
            int i = 1;
            for (double at = size(1); at <= points && i < 16384; at += size(++i))
            {
            }
            return i;
        }

        private const double EmuPerPoint = 12700;

        internal static (float w, float h) PictureSize(Shape shape)
        {
            IClientAnchor a = shape.picture.ClientAnchor;
            double w = Enumerable.Range(a.Col1 + 1, Math.Max(0, a.Col2 - a.Col1)).Sum(c => shape.ws.ColumnPoints(c));
            double h = Enumerable.Range(a.Row1 + 1, Math.Max(0, a.Row2 - a.Row1)).Sum(r => shape.ws.RowHeight(r));
            if (shape.picture is XSSFPicture)
            {
                w += (a.Dx2 - a.Dx1) / EmuPerPoint;
                h += (a.Dy2 - a.Dy1) / EmuPerPoint;
            }
            return ((float)w, (float)h);
        }

        internal static void SizePicture(Shape shape, float width, float height)
        {
            IClientAnchor a = shape.picture.ClientAnchor;
            double left = width + (shape.picture is XSSFPicture ? a.Dx1 / EmuPerPoint : 0);
            int col = a.Col1 + 1;
            while (left >= shape.ws.ColumnPoints(col) && col < 16384)
            {
                left -= shape.ws.ColumnPoints(col++);
            }
            double up = height + (shape.picture is XSSFPicture ? a.Dy1 / EmuPerPoint : 0);
            int row = a.Row1 + 1;
            while (up >= shape.ws.RowHeight(row) && row < shape.ws.wb.MaxRows)
            {
                up -= shape.ws.RowHeight(row++);
            }
            a.Col2 = col - 1;
            a.Row2 = row - 1;
            if (shape.picture is XSSFPicture)
            {
                a.Dx2 = (int)(left * EmuPerPoint);
                a.Dy2 = (int)(up * EmuPerPoint);
            }
            shape.ws.wb.Touch();
        }

        internal static void DeletePicture(Shape shape)
        {
            if (shape.picture is XSSFPicture x)
            {
                CT_Picture ct = (CT_Picture)Internal(x, "GetCTPicture");
                ((XSSFSheet)shape.ws.Sh).GetDrawingPatriarch().GetCTDrawing().CellAnchors.RemoveAll(a => a is CT_TwoCellAnchor t && t.picture == ct);
            }
            else
            {
                ((HSSFPatriarch)shape.ws.Sh.DrawingPatriarch).RemoveShape((HSSFShape)shape.picture);
            }
            shape.ws.wb.Touch();
        }

        internal static void CopyPicture(Shape shape, Range target)
        {
            (float w, float h) = PictureSize(shape);
            IPictureData data = shape.picture.PictureData;
            AddPicture(target.ws, data.Data, data.SuggestFileExtension(), (float)target.LeftPoints, (float)target.TopPoints, w, h);
        }

        // ---- copying cells ----

        private class CellData
        {
            internal int R, C;
            internal CellType Type;
            internal object Value;
            internal string Formula;
            internal ICellStyle Style;
            internal string Comment, Author;
            internal HyperlinkType LinkType;
            internal string LinkAddress;
        }

        private static List<CellData> Snapshot(Worksheet ws, Area a, bool values)
        {
            List<CellData> list = new List<CellData>();
            foreach ((int r, int c) in ExistingCells(ws, new[] { a }, false))
            {
                ICell cell = ws.CellAt(r, c);
                CellData d = new CellData { R = r, C = c, Type = cell.CellType, Style = cell.CellStyle };
                if (cell.CellType == CellType.Formula && !values)
                {
                    d.Formula = cell.CellFormula;
                }
                else if (cell.CellType != CellType.Blank)
                {
                    d.Value = ws.ValueAt(r, c, true);
                    d.Type = d.Value is string ? CellType.String : d.Value is bool ? CellType.Boolean : d.Value is int ? CellType.Error : d.Value == null ? CellType.Blank : CellType.Numeric;
                }
                if (cell.CellComment != null)
                {
                    d.Comment = cell.CellComment.String.String;
                    d.Author = cell.CellComment.Author;
                }
                if (cell.Hyperlink != null)
                {
                    d.LinkType = cell.Hyperlink.Type;
                    d.LinkAddress = cell.Hyperlink.Address;
                }
                list.Add(d);
            }
            return list;
        }

        private static ICellStyle ImportStyle(Workbook from, Workbook to, ICellStyle style)
        {
            if (style == null || from == to)
            {
                return style;
            }
            string key = "import|" + from.GetHashCode() + "|" + style.Index;
            if (!to.styleCache.TryGetValue(key, out ICellStyle copy))
            {
                copy = to.Book.CreateCellStyle();
                if (from.IsXlsx == to.IsXlsx)
                {
                    copy.CloneStyleFrom(style);
                }
                else
                {
                    // Between .xls and .xlsx only the number format, alignment, wrapping, borders,
                    // font name, size and bold carry over here. Fill, italics and colours are
                    // lost, where Excel keeps them.
                    copy.DataFormat = to.Book.CreateDataFormat().GetFormat(style.GetDataFormatString());
                    copy.Alignment = style.Alignment;
                    copy.VerticalAlignment = style.VerticalAlignment;
                    copy.WrapText = style.WrapText;
                    copy.BorderTop = style.BorderTop;
                    copy.BorderBottom = style.BorderBottom;
                    copy.BorderLeft = style.BorderLeft;
                    copy.BorderRight = style.BorderRight;
                    IFont f = style.GetFont(from.Book), nf = to.Book.CreateFont();
                    nf.FontName = f.FontName;
                    nf.FontHeight = f.FontHeight;
                    nf.IsBold = f.IsBold;
                    copy.SetFont(nf);
                }
                to.styleCache[key] = copy;
            }
            return copy;
        }

        /// <summary>Writes snapshot cells dr rows and dc columns away; relative references in formulas follow when adjust is set.</summary>
        private static void WriteCells(Worksheet from, Worksheet to, List<CellData> cells, int dr, int dc, XlPasteType type, bool adjust)
        {
            // Every other paste type pastes full formats and contents here.
            // xlPasteAllExceptBorders keeps borders, xlPasteValuesAndNumberFormats copies the
            // whole style, and xlPasteComments pastes contents but no comments, unlike Excel.
            bool formats = type != XlPasteType.xlPasteValues && type != XlPasteType.xlPasteFormulas;
            bool contents = type != XlPasteType.xlPasteFormats && type != XlPasteType.xlPasteColumnWidths;
            foreach (CellData d in cells)
            {
                int r = d.R + dr, c = d.C + dc;
                if (r < 1 || c < 1 || r > to.wb.MaxRows || c > to.wb.MaxColumns)
                {
                    continue;
                }
                ICell cell = to.MakeCell(r, c);
                if (formats)
                {
                    cell.CellStyle = ImportStyle(from.wb, to.wb, d.Style);
                }
                if (!contents)
                {
                    continue;
                }
                if (d.Formula != null)
                {
                    string formula = adjust && (dr != 0 || dc != 0) ? MoveFormula(from, d.Formula, dr, dc) : d.Formula;
                    SetFormula(to, cell, formula);
                }
                else
                {
                    switch (d.Type)
                    {
                        case CellType.Numeric: cell.SetCellValue((double)d.Value); break;
                        case CellType.String: cell.SetCellValue((string)d.Value); break;
                        case CellType.Boolean: cell.SetCellValue((bool)d.Value); break;
                        case CellType.Error: cell.SetCellErrorValue((byte)((int)d.Value - unchecked((int)0x800A07D0))); break;
                    }
                }
                if (type == XlPasteType.xlPasteAll || type == XlPasteType.xlPasteAllExceptBorders)
                {
                    if (d.Comment != null)
                    {
                        AddComment(to, r, c, d.Comment);
                        cell.CellComment.Author = d.Author;
                    }
                    if (d.LinkAddress != null)
                    {
                        IHyperlink link = to.wb.Book.GetCreationHelper().CreateHyperlink(d.LinkType);
                        link.Address = d.LinkAddress;
                        cell.Hyperlink = link;
                    }
                }
            }
        }

        private static void ClearArea(Worksheet ws, Area a, bool everything)
        {
            foreach ((int r, int c) in ExistingCells(ws, new[] { a }, false))
            {
                if (everything)
                {
                    RemoveCell(ws, r, c);
                }
                else
                {
                    ws.WriteCell(r, c, null);
                }
            }
        }

        /// <summary>Pastes source (its first area) with its top left at the top left of each of target's areas.</summary>
        internal static void Paste(Range source, Range target, XlPasteType type)
        {
            foreach (Area a in target.areas)
            {
                Paste(source, target.ws, a, type);
            }
        }

        private static void Paste(Range source, Worksheet to, Area t, XlPasteType type)
        {
            Area s = source.A;
            int dr = source.IsWholeColumns ? 0 : t.R1 - s.R1, dc = source.IsWholeRows ? 0 : t.C1 - s.C1;
            Area d = new Area(s.R1 + dr, s.C1 + dc, Math.Min(s.R2 + dr, to.wb.MaxRows), Math.Min(s.C2 + dc, to.wb.MaxColumns));
            List<CellData> cells = Snapshot(source.ws, s, type == XlPasteType.xlPasteValues);
            List<CellRangeAddress> merged = MergedInside(source.ws, s);
            if (type == XlPasteType.xlPasteColumnWidths)
            {
                for (int c = s.C1; c <= s.C2; c++)
                {
                    to.Sh.SetColumnWidth(c + dc - 1, source.ws.Sh.GetColumnWidth(c - 1));
                }
                to.wb.Touch();
                return;
            }
            bool formats = type != XlPasteType.xlPasteValues && type != XlPasteType.xlPasteFormulas;
            if (formats)
            {
                RemoveMerged(to, d, false);
            }
            if (type != XlPasteType.xlPasteFormats)
            {
                // Formats only keep the values.
                ClearArea(to, d, type == XlPasteType.xlPasteAll || type == XlPasteType.xlPasteAllExceptBorders);
            }
            WriteCells(source.ws, to, cells, dr, dc, type, true);
            if (formats)
            {
                foreach (CellRangeAddress m in merged)
                {
                    to.Sh.AddMergedRegion(new CellRangeAddress(m.FirstRow + dr, m.LastRow + dr, m.FirstColumn + dc, m.LastColumn + dc));
                }
                if (source.IsWholeRows)
                {
                    for (int r = s.R1; r <= s.R2; r++)
                    {
                        IRow from = source.ws.Sh.GetRow(r - 1);
                        IRow row = to.Sh.GetRow(r + dr - 1) ?? to.Sh.CreateRow(r + dr - 1);
                        row.Height = from?.Height ?? -1;
                        row.RowStyle = from?.RowStyle == null ? null : ImportStyle(source.wb, to.wb, from.RowStyle);
                    }
                }
            }
            to.wb.Touch();
            to.wb.app.OnSheetChange(new Range(to, d));
        }

        private static List<CellRangeAddress> MergedInside(Worksheet ws, Area a)
        {
            List<CellRangeAddress> list = new List<CellRangeAddress>();
            for (int i = 0; i < ws.Sh.NumMergedRegions; i++)
            {
                CellRangeAddress m = ws.Sh.GetMergedRegion(i);
                if (m.FirstRow + 1 >= a.R1 && m.LastRow + 1 <= a.R2 && m.FirstColumn + 1 >= a.C1 && m.LastColumn + 1 <= a.C2)
                {
                    list.Add(m);
                }
            }
            return list;
        }

        /// <summary>Cut and paste: whole rows on one sheet move with NPOI (references to them follow, as in Excel);
        /// other blocks are moved cell by cell, their formulas unchanged.</summary>
        internal static void Move(Range source, Range target)
        {
            Area s = source.A;
            Worksheet ws = source.ws;
            if (source.IsWholeRows && target.ws == ws)
            {
                // The rows moved onto replace the rows there, as in Excel (NPOI would keep their records beside them).
                int n = target.Row - s.R1;
                for (int r = s.R1 + n; r <= s.R2 + n; r++)
                {
                    if ((r < s.R1 || r > s.R2) && ws.Sh.GetRow(r - 1) is IRow row)
                    {
                        ClearArea(ws, new Area(r, 1, r, ws.wb.MaxColumns), true);
                        ws.Sh.RemoveRow(row);
                    }
                }
                ShiftRows(ws, s.R1, s.R2, n);
            }
            else
            {
                // Formulas elsewhere that point at the cut cells are not adjusted here, whereas
                // Excel makes them follow the cells.
                int dr = target.Row - s.R1, dc = target.Column - s.C1;
                List<CellData> cells = Snapshot(ws, s, false);
                ClearArea(ws, s, true);
                Area d = new Area(s.R1 + dr, s.C1 + dc, s.R2 + dr, s.C2 + dc);
                ClearArea(target.ws, d, true);
                WriteCells(ws, target.ws, cells, dr, dc, XlPasteType.xlPasteAll, false);
            }
            if (ws.wb.app.clip == source)
            {
                ws.wb.app.clip = null;
            }
            ws.wb.Touch();
            target.wb.Touch();
        }

        // ---- inserting and deleting ----

        /// <summary>Moves whole rows r1..r2 (1-based) by n rows with NPOI, which also moves the formulas' and
        /// names' references, merged cells and comments; hyperlinks are moved here.</summary>
        internal static void ShiftRows(Worksheet ws, int r1, int r2, int n)
        {
            if (n == 0)
            {
                return;
            }
            List<XSSFHyperlink> links = HyperlinkList(ws);
            int d1 = r1 + n, d2 = r2 + n;
            links?.RemoveAll(h => h.FirstRow + 1 >= d1 && h.FirstRow + 1 <= d2 && (h.FirstRow + 1 < r1 || h.FirstRow + 1 > r2));
            List<(XSSFHyperlink h, int row)> moving = links?.Where(h => h.FirstRow + 1 >= r1 && h.FirstRow + 1 <= r2).Select(h => (h, h.FirstRow)).ToList();
            List<(ICell cell, Ptg[] before)> wholeColumns = WholeColumnFormulas(ws.wb);
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Null);
            try
            {
                // NPOI prints (and leaves alone) formulas it cannot parse while shifting.
                ws.Sh.ShiftRows(r1 - 1, r2 - 1, n, true, false);
            }
            finally
            {
                Console.SetOut(console);
            }
            // NPOI reads a whole column (H:H) as rows 1 to 65536 and shifts it as such; it stays a whole column, as in Excel.
            foreach ((ICell cell, Ptg[] before) in wholeColumns.Where(w => w.cell.CellType == CellType.Formula))
            {
                Ptg[] after;
                try
                {
                    after = ws.wb.calc.Parse(cell.CellFormula, ws.wb.Book.GetSheetIndex(cell.Sheet));
                }
                catch (FormulaParseException)
                {
                    continue;
                }
                bool mended = false;
                for (int i = 0; i < Math.Min(before.Length, after.Length); i++)
                {
                    if (before[i] is AreaPtgBase b && Calc.WholeColumn(b) && after[i] is AreaPtgBase a && !Calc.WholeColumn(a))
                    {
                        a.FirstRow = 0;
                        a.LastRow = b.LastRow;
                        mended = true;
                    }
                }
                if (mended)
                {
                    cell.SetCellFormula(ws.wb.calc.Render(after));
                }
            }
            // NPOI leaves an empty entry for each merged region it moved (it reads back as null); they are dropped here.
            if (ws.Sh is XSSFSheet x && Worksheet.CT(x).mergeCells is CT_MergeCells merges)
            {
                merges.mergeCell.RemoveAll(m => m == null);
                if (merges.mergeCell.Count == 0)
                {
                    Worksheet.CT(x).UnsetMergeCells();
                }
            }
            // NPOI leaves hyperlinks where they were; they are moved here (a link is one cell).
            foreach ((XSSFHyperlink h, int row) in moving ?? new List<(XSSFHyperlink, int)>())
            {
                if (h.FirstRow == row)
                {
                    h.FirstRow = row + n;
                }
            }
            ws.wb.Touch();
        }

        private static List<(ICell cell, Ptg[] before)> WholeColumnFormulas(Workbook wb)
        {
            List<(ICell, Ptg[])> list = new List<(ICell, Ptg[])>();
            for (int s = 0; s < wb.Book.NumberOfSheets; s++)
            {
                foreach (IRow row in wb.Book.GetSheetAt(s))
                {
                    foreach (ICell cell in row.Cells.Where(c => c.CellType == CellType.Formula && WholeColumn.IsMatch(c.CellFormula)))
                    {
                        try
                        {
                            list.Add((cell, wb.calc.Parse(cell.CellFormula, s)));
                        }
                        catch (FormulaParseException)
                        {
                        }
                    }
                }
            }
            return list;
        }

        private static readonly System.Text.RegularExpressions.Regex WholeColumn = new System.Text.RegularExpressions.Regex(@"(?<![A-Za-z0-9_.$])\$?[A-Za-z]{1,3}:\$?[A-Za-z]{1,3}(?![A-Za-z0-9_(])");

        /// <summary>Cut rows a..b inserted before row d: the rows between move up or down to make room. References
        /// follow the rows they point at; a range spanning all the rows concerned stays as it is, as in Excel.
        /// NPOI moves the cells (in three shifts through free rows below); formulas and names are then set here.</summary>
        internal static void MoveRowsBefore(Worksheet ws, int a, int b, int d)
        {
            if (d >= a && d <= b + 1)
            {
                return;
            }
            Workbook wb = ws.wb;
            int k = b - a + 1, lo = Math.Min(a, d), hi = Math.Max(b, d - 1), sheet = ws.Index - 1;
            int Map(int r) => r < lo || r > hi ? r : r >= a && r <= b ? (d < a ? r - (a - d) : r + (d - 1 - b)) : (d < a ? r + k : r - k);
            List<(int s, int r, int c, string f)> formulas = new List<(int, int, int, string)>();
            for (int s = 0; s < wb.Book.NumberOfSheets; s++)
            {
                foreach (IRow row in wb.Book.GetSheetAt(s))
                {
                    foreach (ICell cell in row)
                    {
                        if (cell.CellType == CellType.Formula)
                        {
                            string f = cell.CellFormula;
                            try
                            {
                                Ptg[] ptgs = wb.calc.Parse(f, s);
                                f = wb.calc.MapRows(ptgs, s, sheet, Map, lo, hi) ? wb.calc.Render(ptgs) : f;
                            }
                            catch (FormulaParseException)
                            {
                            }
                            formulas.Add((s, s == sheet ? Map(row.RowNum + 1) : row.RowNum + 1, cell.ColumnIndex + 1, f));
                        }
                    }
                }
            }
            List<(IName n, string f)> names = new List<(IName, string)>();
            for (int i = 0; i < wb.Book.NumberOfNames; i++)
            {
                IName n = wb.Book.GetNameAt(i);
                try
                {
                    Ptg[] ptgs = wb.calc.Parse(n.RefersToFormula, n.SheetIndex, FormulaType.NamedRange);
                    names.Add((n, wb.calc.MapRows(ptgs, -1, sheet, Map, lo, hi) ? wb.calc.Render(ptgs) : n.RefersToFormula));
                }
                catch (FormulaParseException)
                {
                }
            }
            int t = Math.Max(ws.Sh.LastRowNum + 2, hi + 1) + 1;
            ShiftRows(ws, a, b, t - a);
            if (d < a)
            {
                ShiftRows(ws, d, a - 1, k);
                ShiftRows(ws, t, t + k - 1, d - t);
            }
            else
            {
                ShiftRows(ws, b + 1, d - 1, -k);
                ShiftRows(ws, t, t + k - 1, d - k - t);
            }
            foreach ((int s, int r, int c, string f) in formulas)
            {
                ICell cell = wb.Book.GetSheetAt(s).GetRow(r - 1)?.GetCell(c - 1);
                if (cell != null && (cell.CellType != CellType.Formula || cell.CellFormula != f))
                {
                    SetFormula(wb.sheets[s], cell, f);
                }
            }
            foreach ((IName n, string f) in names)
            {
                n.RefersToFormula = f;
            }
            wb.Touch();
        }

        /// <summary>Inserts n blank rows at row at; they take the format of the row above, as in Excel.</summary>
        internal static void InsertRows(Worksheet ws, int at, int n)
        {
            ShiftRows(ws, at, ws.wb.MaxRows - n, n);
            IRow above = at > 1 ? ws.Sh.GetRow(at - 2) : null;
            if (above != null)
            {
                for (int r = at; r < at + n; r++)
                {
                    IRow row = ws.Sh.CreateRow(r - 1);
                    row.Height = above.Height;
                    row.RowStyle = above.RowStyle;
                    foreach (ICell cell in above)
                    {
                        if (cell.CellStyle.Index != 0)
                        {
                            row.CreateCell(cell.ColumnIndex).CellStyle = cell.CellStyle;
                        }
                    }
                }
            }
        }

        internal static void DeleteRows(Worksheet ws, int at, int n)
        {
            Area gone = new Area(at, 1, at + n - 1, ws.wb.MaxColumns);
            RemoveMerged(ws, gone, true);
            foreach ((int r, int c) in ExistingCells(ws, new[] { gone }, false))
            {
                RemoveCell(ws, r, c);
            }
            for (int r = at; r < at + n; r++)
            {
                if (ws.Sh.GetRow(r - 1) is IRow row)
                {
                    ws.Sh.RemoveRow(row);
                }
            }
            if (at + n <= ws.wb.MaxRows - 1)
            {
                ShiftRows(ws, at + n, ws.wb.MaxRows - 1, -n);
            }
        }

        /// <summary>Moves the cells from index at onwards (rows or columns, 1-based) by n within the span lo..hi
        /// across, after dropping the n deleted ones when n &lt; 0; references in every formula and name follow.</summary>
        private static void ShiftCells(Worksheet ws, bool rows, int at, int n, int lo, int hi)
        {
            Workbook wb = ws.wb;
            int max = rows ? wb.MaxRows : wb.MaxColumns;
            Area Block(int from, int to) => rows ? new Area(from, lo, to, hi) : new Area(lo, from, hi, to);
            if (n < 0)
            {
                Area gone = Block(at, at - n - 1);
                RemoveMerged(ws, gone, true);
                ClearArea(ws, gone, true);
            }
            Area moving = Block(n < 0 ? at - n : at, max);
            List<CellData> cells = Snapshot(ws, moving, false);
            List<CellRangeAddress> merged = MergedInside(ws, moving);
            RemoveMerged(ws, moving, true);
            ClearArea(ws, moving, true);
            WriteCells(ws, ws, cells.Where(d => (rows ? d.R : d.C) + n <= max).ToList(), rows ? n : 0, rows ? 0 : n, XlPasteType.xlPasteAll, false);
            foreach (CellRangeAddress m in merged)
            {
                ws.Sh.AddMergedRegion(rows ? new CellRangeAddress(m.FirstRow + n, m.LastRow + n, m.FirstColumn, m.LastColumn)
                    : new CellRangeAddress(m.FirstRow, m.LastRow, m.FirstColumn + n, m.LastColumn + n));
            }
            if (!rows && lo == 1 && hi == wb.MaxRows)
            {
                // Column widths move with whole columns; inserted columns take the width of the one to their left.
                int last = Math.Min(wb.MaxColumns, ws.UsedRange.A.C2 + Math.Abs(n) + 1);
                List<(int w, bool hidden)> old = Enumerable.Range(0, last).Select(c => (ws.Sh.GetColumnWidth(c), ws.Sh.IsColumnHidden(c))).ToList();
                for (int c = at - 1; c < last; c++)
                {
                    int from = n > 0 && c < at - 1 + n ? at - 2 : c - n;
                    (int w, bool hidden) = from >= 0 && from < last ? old[from] : (ws.Sh.DefaultColumnWidth * 256, false);
                    ws.Sh.SetColumnWidth(c, w);
                    ws.Sh.SetColumnHidden(c, hidden);
                }
            }
            int sheet = ws.Index - 1;
            for (int s = 0; s < wb.Book.NumberOfSheets; s++)
            {
                foreach (IRow row in wb.Book.GetSheetAt(s))
                {
                    foreach (ICell cell in row)
                    {
                        if (cell.CellType != CellType.Formula)
                        {
                            continue;
                        }
                        try
                        {
                            Ptg[] ptgs = wb.calc.Parse(cell.CellFormula, s);
                            if (wb.calc.Shift(ptgs, s, sheet, rows, at - 1, n, lo - 1, hi - 1))
                            {
                                cell.SetCellFormula(wb.calc.Render(ptgs));
                            }
                        }
                        catch (FormulaParseException)
                        {
                        }
                    }
                }
            }
            for (int i = 0; i < wb.Book.NumberOfNames; i++)
            {
                IName name = wb.Book.GetNameAt(i);
                try
                {
                    Ptg[] ptgs = wb.calc.Parse(name.RefersToFormula, name.SheetIndex, FormulaType.NamedRange);
                    if (wb.calc.Shift(ptgs, -1, sheet, rows, at - 1, n, lo - 1, hi - 1))
                    {
                        name.RefersToFormula = wb.calc.Render(ptgs);
                    }
                }
                catch (FormulaParseException)
                {
                }
            }
            wb.Touch();
        }

        /// <summary>Range.Insert: the clipboard's copied or cut cells, or blank cells, go in at the range.</summary>
        internal static void Insert(Range range, XlInsertShiftDirection? direction)
        {
            Worksheet ws = range.ws;
            Application app = ws.wb.app;
            Range clip = app.clip;
            if (clip != null)
            {
                Area s = clip.A;
                int at = range.Row;
                if (clip.IsWholeRows && app.clipCut && clip.ws == ws)
                {
                    MoveRowsBefore(ws, s.R1, s.R2, at);
                    app.clip = null;
                    return;
                }
                if (clip.IsWholeRows)
                {
                    InsertRows(ws, at, s.Rows);
                    int from = clip.ws == ws && s.R1 >= at ? s.R1 + s.Rows : s.R1;
                    Range shifted = new Range(clip.ws, new Area(from, 1, from + s.Rows - 1, clip.wb.MaxColumns), RangeKind.Rows);
                    if (app.clipCut)
                    {
                        Move(shifted, ws.Rows.Item(at));
                        DeleteRows(clip.ws, from, s.Rows);
                        app.clip = null;
                    }
                    else
                    {
                        Paste(shifted, ws.Rows.Item(at), XlPasteType.xlPasteAll);
                        app.clip = shifted;
                    }
                    return;
                }
                bool right = direction == XlInsertShiftDirection.xlShiftToRight || clip.IsWholeColumns;
                at = clip.IsWholeColumns ? 1 : at;
                InsertBlank(ws, new Area(at, range.Column, at + s.Rows - 1, range.Column + s.Cols - 1), right);
                Area moved = clip.ws == ws ? MovedBy(s, new Area(at, range.Column, at + s.Rows - 1, range.Column + s.Cols - 1), right) : s;
                Range source = new Range(clip.ws, moved);
                if (app.clipCut)
                {
                    Move(source, range.ws.Cells.Item(at, range.Column));
                    DeleteBlock(clip.ws, moved, !right);
                    app.clip = null;
                }
                else
                {
                    Paste(source, range.ws.Cells.Item(at, range.Column), XlPasteType.xlPasteAll);
                    app.clip = source;
                }
                return;
            }
            foreach (Area a in range.areas.OrderByDescending(a => a.R1).ThenByDescending(a => a.C1))
            {
                if (range.IsWholeRows)
                {
                    InsertRows(ws, a.R1, a.Rows);
                }
                else
                {
                    // With no direction, a range that is not whole columns always shifts down
                    // here; Excel picks the direction from the shape of the range.
                    InsertBlank(ws, a, direction == XlInsertShiftDirection.xlShiftToRight || (direction == null && range.IsWholeColumns));
                }
            }
            ws.wb.Edited();
        }

        private static Area MovedBy(Area s, Area inserted, bool right)
        {
            if (right)
            {
                return s.R1 >= inserted.R1 && s.R2 <= inserted.R2 && s.C1 >= inserted.C1 ? new Area(s.R1, s.C1 + inserted.Cols, s.R2, s.C2 + inserted.Cols) : s;
            }
            return s.C1 >= inserted.C1 && s.C2 <= inserted.C2 && s.R1 >= inserted.R1 ? new Area(s.R1 + inserted.Rows, s.C1, s.R2 + inserted.Rows, s.C2) : s;
        }

        private static void InsertBlank(Worksheet ws, Area a, bool right)
        {
            if (right)
            {
                ShiftCells(ws, false, a.C1, a.Cols, a.R1, a.R2);
            }
            else
            {
                ShiftCells(ws, true, a.R1, a.Rows, a.C1, a.C2);
            }
        }

        private static void DeleteBlock(Worksheet ws, Area a, bool up)
        {
            if (up)
            {
                ShiftCells(ws, true, a.R1, -a.Rows, a.C1, a.C2);
            }
            else
            {
                ShiftCells(ws, false, a.C1, -a.Cols, a.R1, a.R2);
            }
        }

        /// <summary>Range.Delete: whole rows, whole columns, or cells with the others shifted up or left.</summary>
        internal static void Delete(Range range, XlDeleteShiftDirection? direction)
        {
            Worksheet ws = range.ws;
            foreach (Area a in range.areas.OrderByDescending(a => a.R1).ThenByDescending(a => a.C1))
            {
                if (range.IsWholeRows)
                {
                    DeleteRows(ws, a.R1, a.Rows);
                }
                else if (range.IsWholeColumns)
                {
                    DeleteBlock(ws, a, false);
                }
                else
                {
                    // With no direction, cells always shift up here, where Excel decides from the
                    // shape of the range.
                    DeleteBlock(ws, a, direction != XlDeleteShiftDirection.xlShiftToLeft);
                }
            }
            ws.wb.Edited();
        }

        // ---- sheets ----

        internal static Worksheet AddSheet(Workbook wb, string name, int at)
        {
            ISheet sh = wb.Book.CreateSheet(name);
            at = Math.Max(0, Math.Min(at, wb.sheets.Count));
            wb.Book.SetSheetOrder(name, at);
            Worksheet ws = new Worksheet(wb, sh);
            wb.sheets.Insert(at, ws);
            wb.Touch();
            return ws;
        }

        internal static void RenameSheet(Worksheet ws, string name)
        {
            if (ws.wb.sheets.Any(s => s != ws && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new COMException("That name is already taken. Try a different one.", unchecked((int)0x800A03EC));
            }
            ws.wb.Book.SetSheetName(ws.Index - 1, name);
            ws.wb.Touch();
        }

        internal static void DeleteSheet(Worksheet ws)
        {
            Workbook wb = ws.wb;
            // This checks only the total sheet count, so the last visible sheet can be deleted
            // while hidden ones remain, which Excel refuses.
            if (wb.sheets.Count == 1)
            {
                throw new COMException("A workbook must contain at least one visible worksheet.", unchecked((int)0x800A03EC));
            }
            int i = ws.Index - 1;
            // References to the sheet, in the other sheets' formulas and in the names, become #REF!.
            for (int s = 0; s < wb.Book.NumberOfSheets; s++)
            {
                foreach (IRow row in wb.Book.GetSheetAt(s))
                {
                    foreach (ICell cell in row.Cells.Where(c => s != i && c.CellType == CellType.Formula))
                    {
                        try
                        {
                            Ptg[] ptgs = wb.calc.Parse(cell.CellFormula, s);
                            if (wb.calc.DeletedSheet(ptgs, s, i))
                            {
                                cell.SetCellFormula(wb.calc.Render(ptgs));
                            }
                        }
                        catch (FormulaParseException)
                        {
                        }
                    }
                }
            }
            for (int k = 0; k < wb.Book.NumberOfNames; k++)
            {
                IName name = wb.Book.GetNameAt(k);
                try
                {
                    Ptg[] ptgs = name.SheetIndex == i ? new Ptg[0] : wb.calc.Parse(name.RefersToFormula, name.SheetIndex, FormulaType.NamedRange);
                    if (wb.calc.DeletedSheet(ptgs, -1, i))
                    {
                        name.RefersToFormula = wb.calc.Render(ptgs);
                    }
                }
                catch (FormulaParseException)
                {
                }
            }
            wb.Book.RemoveSheetAt(i);
            wb.sheets.RemoveAt(i);
            if (wb.app.clip?.ws == ws)
            {
                wb.app.clip = null;
            }
            if (wb.activeSheet == ws)
            {
                wb.activeSheet = null;
                wb.sheets[Math.Min(i, wb.sheets.Count - 1)].Activate();
            }
            wb.Touch();
        }

        private static string FreeName(Workbook wb, string name)
        {
            string candidate = name;
            for (int k = 2; wb.sheets.Any(s => string.Equals(s.Name, candidate, StringComparison.OrdinalIgnoreCase)); k++)
            {
                string suffix = " (" + k + ")";
                candidate = (name.Length + suffix.Length > 31 ? name.Substring(0, 31 - suffix.Length) : name) + suffix;
            }
            return candidate;
        }

        /// <summary>Worksheet.Copy: the copy goes before/after the given sheet, or into a new workbook, and becomes active.
        /// Names that refer to the sheet come along (as sheet-level names where the workbook has them already).</summary>
        internal static Worksheet CopySheet(Worksheet src, Worksheet before, Worksheet after)
        {
            Workbook target = before?.wb ?? after?.wb;
            bool fresh = target == null;
            if (fresh)
            {
                target = Workbook.Create(src.wb.app, src.wb.app.Workbooks.Next("Book"), 0);
            }
            int at = before != null ? before.Index - 1 : after != null ? after.Index : 0;
            Worksheet copy = AddSheet(target, FreeName(target, src.Name), at);
            CopySheetContent(src, copy);
            for (int i = 0; i < src.wb.Book.NumberOfNames; i++)
            {
                IName n = src.wb.Book.GetNameAt(i);
                Range r = n.NameName.StartsWith("_xlnm.") || (n.SheetIndex >= 0 && n.SheetIndex != src.Index - 1) ? null : Range.FromExternal(src.wb, n.RefersToFormula);
                if (r?.ws != src)
                {
                    continue;
                }
                IName made = target.Book.CreateName();
                if (target == src.wb || _Name.Find(target, n.NameName, -1) != null)
                {
                    made.SheetIndex = copy.Index - 1;
                }
                made.NameName = n.NameName;
                made.RefersToFormula = new Range(copy, r.areas).ExternalAddress();
            }
            if (fresh)
            {
                target.app.OnNewWorkbook(target, false);
            }
            copy.Activate();
            return copy;
        }

        internal static void MoveSheet(Worksheet src, Worksheet before, Worksheet after)
        {
            Workbook wb = src.wb;
            if (before == src || after == src)
            {
                // Before or after itself: the order stays as it is.
                return;
            }
            if ((before ?? after)?.wb == wb)
            {
                wb.sheets.Remove(src);
                int at = before != null ? before.Index - 1 : after.Index;
                wb.sheets.Insert(at, src);
                wb.Book.SetSheetOrder(src.Name, at);
                wb.Touch();
                return;
            }
            CopySheet(src, before, after);
            DeleteSheet(src);
        }

        /// <summary>Everything of a sheet into an empty one: cells, formats, sizes, merged cells, pictures, custom properties.</summary>
        internal static void CopySheetContent(Worksheet src, Worksheet dst)
        {
            ISheet s = src.Sh, d = dst.Sh;
            d.DefaultColumnWidth = s.DefaultColumnWidth;
            d.DefaultRowHeight = s.DefaultRowHeight;
            int lastCol = 0;
            foreach (IRow row in s)
            {
                IRow copy = d.CreateRow(row.RowNum);
                if (row.IsFormatted || row.Height != s.DefaultRowHeight)
                {
                    copy.Height = row.Height;
                }
                copy.ZeroHeight = row.ZeroHeight;
                if (row.RowStyle != null)
                {
                    copy.RowStyle = ImportStyle(src.wb, dst.wb, row.RowStyle);
                }
                lastCol = Math.Max(lastCol, row.LastCellNum);
            }
            // Widths are copied only up to the widest row or 64 columns, whichever is more, while
            // Excel's copy keeps every column's width.
            for (int c = 0; c < Math.Max(lastCol, 64) && c < dst.wb.MaxColumns; c++)
            {
                d.SetColumnWidth(c, s.GetColumnWidth(c));
                d.SetColumnHidden(c, s.IsColumnHidden(c));
            }
            Area all = new Area(1, 1, src.wb.MaxRows, src.wb.MaxColumns);
            WriteCells(src, dst, Snapshot(src, all, false), 0, 0, XlPasteType.xlPasteAll, false);
            foreach (CellRangeAddress m in MergedInside(src, all))
            {
                d.AddMergedRegion(m);
            }
            foreach (IPicture p in Pictures(src))
            {
                Shape shape = new Shape(src, p);
                (float w, float h) = PictureSize(shape);
                IPictureData data = p.PictureData;
                Range at = dst.Cells.Item(p.ClientAnchor.Row1 + 1, p.ClientAnchor.Col1 + 1);
                AddPicture(dst, data.Data, data.SuggestFileExtension(), (float)at.LeftPoints, (float)at.TopPoints, w, h);
            }
            if (s.PaneInformation is PaneInformation pane && pane.IsFreezePane())
            {
                d.CreateFreezePane(pane.VerticalSplitPosition, pane.HorizontalSplitPosition);
            }
            foreach (CustomProperty p in src.CustomProperties.list)
            {
                dst.CustomProperties.Add(p.Name, p.Value);
            }
            dst.wb.Touch();
        }
    }
}
