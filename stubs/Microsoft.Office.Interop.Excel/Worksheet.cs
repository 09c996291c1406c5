// Stand-in for Excel's Worksheet and the objects hanging off it: custom properties, hyperlinks, shapes
// (pictures), comments, fonts/fills/borders and data validation. Cells live in the sheet's NPOI ISheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using XRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }
        Shapes Shapes { get; }
        XRange this[object Cell1, object Cell2 = null] { get; }
        void Copy(object Before = null, object After = null);
        void Select(object Replace = null);
        XRange get_Range(object Cell1, object Cell2 = null);
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook wb;
        internal ISheet Sh;
        internal int actRow = 1, actCol = 1;
        internal XRange sel;
        internal bool autoFilter;

        internal Worksheet(Workbook wb, ISheet sh)
        {
            this.wb = wb;
            Sh = sh;
            CustomProperties = new CustomProperties(this);
            autoFilter = sh is XSSFSheet x && CT(x).autoFilter != null;
        }

        internal static NPOI.OpenXmlFormats.Spreadsheet.CT_Worksheet CT(XSSFSheet x) => (NPOI.OpenXmlFormats.Spreadsheet.CT_Worksheet)Engine.Internal(x, "GetCTWorksheet");

        public Application Application => wb.app;
        public dynamic Parent => wb;
        public CustomProperties CustomProperties { get; }
        public int Index => wb.sheets.IndexOf(this) + 1;
        public dynamic Next => Index < wb.sheets.Count ? wb.sheets[Index] : null;
        public dynamic Previous => Index > 1 ? wb.sheets[Index - 2] : null;

        public string Name
        {
            get => Sh.SheetName;
            set => Engine.RenameSheet(this, value);
        }

        public XlSheetVisibility Visible
        {
            get
            {
                int i = Index - 1;
                return wb.Book.IsSheetVeryHidden(i) ? XlSheetVisibility.xlSheetVeryHidden : wb.Book.IsSheetHidden(i) ? XlSheetVisibility.xlSheetHidden : XlSheetVisibility.xlSheetVisible;
            }
            set
            {
                wb.Book.SetSheetHidden(Index - 1, value == XlSheetVisibility.xlSheetVisible ? SheetState.Visible : value == XlSheetVisibility.xlSheetHidden ? SheetState.Hidden : SheetState.VeryHidden);
                wb.Touch();
            }
        }

        public XRange Cells => new XRange(this, new Area(1, 1, wb.MaxRows, wb.MaxColumns));
        public XRange Rows => new XRange(this, new Area(1, 1, wb.MaxRows, wb.MaxColumns), RangeKind.Rows);
        public XRange Columns => new XRange(this, new Area(1, 1, wb.MaxRows, wb.MaxColumns), RangeKind.Columns);
        public RangeIndexer Range => new RangeIndexer(this);
        public XRange this[object Cell1, object Cell2 = null] => get_Range(Cell1, Cell2);
        public Shapes Shapes => new Shapes(this);
        public Hyperlinks Hyperlinks => new Hyperlinks(this, null);

        /// <summary>From the first to the last cell in use, as Excel counts it (rows and cells that exist).</summary>
        public XRange UsedRange
        {
            get
            {
                int r1 = int.MaxValue, r2 = 0, c1 = int.MaxValue, c2 = 0;
                foreach (IRow row in Sh)
                {
                    r1 = Math.Min(r1, row.RowNum + 1);
                    r2 = Math.Max(r2, row.RowNum + 1);
                    if (row.FirstCellNum >= 0)
                    {
                        c1 = Math.Min(c1, row.FirstCellNum + 1);
                        c2 = Math.Max(c2, row.LastCellNum);
                    }
                }
                if (r2 == 0)
                {
                    return new XRange(this, new Area(1, 1, 1, 1));
                }
                if (c2 == 0)
                {
                    c1 = c2 = 1;
                }
                return new XRange(this, new Area(r1, c1, r2, c2));
            }
        }

        public bool AutoFilterMode
        {
            get => autoFilter;
            set
            {
                if (!value && Sh is XSSFSheet x)
                {
                    CT(x).autoFilter = null;
                    for (int i = wb.Book.NumberOfNames - 1; i >= 0; i--)
                    {
                        IName n = wb.Book.GetNameAt(i);
                        if (n.SheetIndex == Index - 1 && n.NameName == "_xlnm._FilterDatabase")
                        {
                            wb.Book.RemoveName(i);
                        }
                    }
                }
                autoFilter = value && autoFilter;
                wb.Touch();
            }
        }

        public bool ProtectContents { get; private set; }

        /// <summary>Cell1 as an address ("A1", "A1:B2", "A:A", "3:5", "A1,C3", a defined name) or a Range; with Cell2, the block spanning both.</summary>
        public XRange get_Range(object Cell1, object Cell2 = null)
        {
            XRange first = Cell1 is XRange r ? r : Resolve((string)Cell1);
            if (XRange.Missing(Cell2))
            {
                return first;
            }
            XRange second = Cell2 is XRange r2 ? r2 : Resolve((string)Cell2);
            return new XRange(this, new Area(Math.Min(first.A.R1, second.A.R1), Math.Min(first.A.C1, second.A.C1),
                Math.Max(first.A.R2, second.A.R2), Math.Max(first.A.C2, second.A.C2)));
        }

        internal XRange Resolve(string address)
        {
            return TryResolve(address) ?? throw new COMException("Method 'Range' of object '_Worksheet' failed", unchecked((int)0x800A03EC));
        }

        private static readonly Regex AreaPattern = new Regex(@"^\$?([A-Za-z]{1,3})?\$?(\d+)?(?::\$?([A-Za-z]{1,3})?\$?(\d+)?)?$");

        internal XRange TryResolve(string address)
        {
            List<Area> areas = new List<Area>();
            RangeKind kind = RangeKind.Cells;
            foreach (string part in address.Split(','))
            {
                string text = part.Trim();
                int bang = text.LastIndexOf('!');
                if (bang > 0)
                {
                    text = text.Substring(bang + 1);
                }
                Match m = AreaPattern.Match(text);
                if (!m.Success || text.Length == 0)
                {
                    IName n = _Name.Find(wb, text, Index - 1) ?? _Name.Find(wb, text, -1);
                    XRange named = n == null ? null : XRange.FromExternal(wb, n.RefersToFormula);
                    if (named == null)
                    {
                        return null;
                    }
                    areas.AddRange(named.areas);
                    continue;
                }
                string c1 = m.Groups[1].Value, r1 = m.Groups[2].Value;
                string c2 = m.Groups[3].Success && m.Groups[3].Value != "" ? m.Groups[3].Value : text.Contains(":") ? "" : c1;
                string r2 = m.Groups[4].Success && m.Groups[4].Value != "" ? m.Groups[4].Value : text.Contains(":") ? "" : r1;
                bool wholeRows = c1 == "" && c2 == "", wholeCols = r1 == "" && r2 == "";
                if (wholeRows && wholeCols || (c1 == "") != (c2 == "") || (r1 == "") != (r2 == ""))
                {
                    return null;
                }
                int col(string s) => CellReference.ConvertColStringToIndex(s.ToUpperInvariant()) + 1;
                areas.Add(new Area(wholeCols ? 1 : int.Parse(r1, CultureInfo.InvariantCulture), wholeRows ? 1 : col(c1),
                    wholeCols ? wb.MaxRows : int.Parse(r2, CultureInfo.InvariantCulture), wholeRows ? wb.MaxColumns : col(c2)));
                kind = wholeRows ? RangeKind.Rows : wholeCols ? RangeKind.Columns : RangeKind.Cells;
            }
            return areas.Count == 0 ? null : new XRange(this, areas, areas.Count == 1 ? kind : RangeKind.Cells);
        }

        // ---- cells ----

        internal ICell CellAt(int r, int c) => Sh.GetRow(r - 1)?.GetCell(c - 1);

        internal ICell MakeCell(int r, int c)
        {
            IRow row = Sh.GetRow(r - 1) ?? Sh.CreateRow(r - 1);
            ICell cell = row.GetCell(c - 1);
            if (cell == null)
            {
                cell = row.CreateCell(c - 1);
                ICellStyle style = row.RowStyle ?? ColumnStyle(c);
                if (style != null)
                {
                    cell.CellStyle = style;
                }
            }
            return cell;
        }

        /// <summary>The column's own format, or null (NPOI fails on column records without one).</summary>
        internal ICellStyle ColumnStyle(int c)
        {
            try
            {
                return Sh.GetColumnStyle(c - 1);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        internal object ValueAt(int r, int c, bool value2)
        {
            ICell cell = CellAt(r, c);
            switch (cell?.CellType)
            {
                case CellType.Numeric:
                    return !value2 && DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.Error:
                    return Engine.ErrorValue(cell.ErrorCellValue);
                case CellType.Formula:
                    object v = Engine.ToClr(wb.calc.FormulaValue(cell, Index - 1));
                    return !value2 && v is double d && DateUtil.IsCellDateFormatted(cell) ? DateUtil.GetJavaDate(d) : v;
                default:
                    return null;
            }
        }

        internal string FormulaAt(int r, int c)
        {
            ICell cell = CellAt(r, c);
            switch (cell?.CellType)
            {
                case CellType.Formula: return "=" + cell.CellFormula;
                case CellType.Numeric: return cell.NumericCellValue.ToString("R", CultureInfo.InvariantCulture);
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case CellType.Error: return FormulaError.ForInt(cell.ErrorCellValue).String;
                default: return "";
            }
        }

        internal string TextAt(int r, int c)
        {
            ICell cell = CellAt(r, c);
            if (cell == null)
            {
                return "";
            }
            DataFormatter formatter = wb.formatter;
            if (cell.CellType != CellType.Formula)
            {
                return formatter.FormatCellValue(cell);
            }
            object v = ValueAt(r, c, true);
            switch (v)
            {
                case double d: return formatter.FormatRawCellContents(d, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                case bool b: return b ? "TRUE" : "FALSE";
                case int e: return Engine.ErrorText(e);
                default: return Convert.ToString(v, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>Writes one cell as Excel takes a value: "=..." is a formula, numeric text becomes a number
        /// unless the cell is formatted as text ("@"), a leading apostrophe keeps text, null or "" empties the cell.</summary>
        internal void WriteCell(int r, int c, object value)
        {
            if (value is System.Reflection.Missing)
            {
                value = null;
            }
            if (value == null || value is string empty && empty.Length == 0)
            {
                ICell old = CellAt(r, c);
                if (old != null && old.CellType != CellType.Blank)
                {
                    old.SetCellType(CellType.Blank);
                }
                return;
            }
            ICell cell = MakeCell(r, c);
            // A value written over a formula replaces it, as in Excel (NPOI would keep the formula
            // and take the value as its cached result).
            if (cell.CellType == CellType.Formula && !(value is string f && f.Length > 1 && f.StartsWith("=")))
            {
                cell.SetCellType(CellType.Blank);
            }
            switch (value)
            {
                case string s when s.Length > 1 && s.StartsWith("="):
                    Engine.SetFormula(this, cell, s.Substring(1));
                    break;
                case string s when s.StartsWith("'"):
                    cell.SetCellValue(s.Substring(1));
                    break;
                case string s when cell.CellStyle.GetDataFormatString() == "@":
                    cell.SetCellValue(s);
                    break;
                case string s when double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d):
                    cell.SetCellValue(d);
                    break;
                case string s when s.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || s.Equals("FALSE", StringComparison.OrdinalIgnoreCase):
                    cell.SetCellValue(s.Equals("TRUE", StringComparison.OrdinalIgnoreCase));
                    break;
                case string s:
                    cell.SetCellValue(s);
                    break;
                case bool b:
                    cell.SetCellValue(b);
                    break;
                case DateTime dt:
                    cell.SetCellValue(dt);
                    if (!DateUtil.IsCellDateFormatted(cell))
                    {
                        Engine.Restyle(new XRange(this, new Area(r, c, r, c)), "fmt:yyyy/m/d", st => st.DataFormat = wb.Book.CreateDataFormat().GetFormat("yyyy/m/d"));
                    }
                    break;
                case IConvertible n when !(value is char):
                    cell.SetCellValue(n.ToDouble(CultureInfo.InvariantCulture));
                    break;
                default:
                    WriteCell(r, c, value.ToString());
                    break;
            }
        }

        internal double RowHeight(int r) => Sh.GetRow(r - 1) is IRow row ? (row.ZeroHeight ? 0 : row.HeightInPoints) : Sh.DefaultRowHeightInPoints;

        internal double ColumnWidth(int c) => Sh.GetColumnWidth(c - 1) / 256.0;

        internal double ColumnPoints(int c) => Sh.IsColumnHidden(c - 1) ? 0 : Math.Round(ColumnWidth(c) * 7 + 5) * 0.75;

        // ---- selection ----

        internal XRange ActiveCellRange => new XRange(this, new Area(actRow, actCol, actRow, actCol));
        internal XRange SelectionRange => sel ?? ActiveCellRange;

        internal void SelectRange(XRange range, XRange active)
        {
            Activate();
            sel = range;
            actRow = active.Row;
            actCol = active.Column;
            wb.app.OnSelectionChange(range);
        }

        // ---- sheet operations ----

        public void Activate()
        {
            wb.Activate();
            Worksheet old = wb.activeSheet;
            if (old != this)
            {
                wb.activeSheet = this;
                wb.app.OnSheetActivate(old, this);
            }
        }

        /// <summary>
        /// Replace is ignored and the sheet only becomes active; in Excel, Replace false adds the
        /// sheet to the sheets already selected.
        /// </summary>
        public void Select(object Replace = null) => Activate();

        public void Delete() => Engine.DeleteSheet(this);

        /// <summary>Copies the sheet before Before or after After (in that sheet's workbook), or into a new workbook.</summary>
        public void Copy(object Before = null, object After = null)
        {
            Engine.CopySheet(this, Before as Worksheet, After as Worksheet);
        }

        public void Move(object Before = null, object After = null)
        {
            Engine.MoveSheet(this, Before as Worksheet, After as Worksheet);
        }

        /// <summary>Pastes the clipboard (copied or cut cells, or a copied picture) at Destination or the selection.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            // Link is ignored and copied cells always paste in full; in Excel, Link true pastes a
            // link to the source cells instead.
            XRange target = Destination as XRange ?? SelectionRange;
            if (wb.app.clipShape != null)
            {
                Engine.CopyPicture(wb.app.clipShape, target);
            }
            else if (wb.app.clip != null && wb.app.clipCut)
            {
                Engine.Move(wb.app.clip, target);
            }
            else if (wb.app.clip != null)
            {
                Engine.Paste(wb.app.clip, target, XlPasteType.xlPasteAll);
            }
        }

        public void Calculate() => wb.Touch();

        /// <summary>
        /// Only the password is used. DrawingObjects, Contents, Scenarios and UserInterfaceOnly are
        /// ignored and the contents always count as protected, unlike Excel, which protects only
        /// what these arguments ask for.
        /// </summary>
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null, object UserInterfaceOnly = null)
        {
            Sh.ProtectSheet(Password as string ?? "");
            ProtectContents = true;
        }

        /// <summary>
        /// The password is not checked in this stub, while Excel fails when it does not match the
        /// one the sheet was protected with.
        /// </summary>
        public void Unprotect(object Password = null)
        {
            Sh.ProtectSheet(null);
            ProtectContents = false;
        }
    }

    /// <summary>Worksheet.Range[Cell1, Cell2].</summary>
    public class RangeIndexer
    {
        private readonly Worksheet ws;

        internal RangeIndexer(Worksheet ws)
        {
            this.ws = ws;
        }

        public XRange this[object Cell1, object Cell2 = null] => ws.get_Range(Cell1, Cell2);
    }

    public class CustomProperties : IEnumerable
    {
        private readonly Worksheet ws;
        internal readonly List<CustomProperty> list = new List<CustomProperty>();

        internal CustomProperties(Worksheet ws)
        {
            this.ws = ws;
        }

        public dynamic Parent => ws;
        public int Count => list.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public CustomProperty this[object Index] => Index is string name ? list.First(p => p.Name == name) : list[Convert.ToInt32(Index) - 1];

        public CustomProperty Item(object Index) => this[Index];

        /// <summary>Adds a property; Excel keeps its value as text.</summary>
        public CustomProperty Add(string Name, object Value)
        {
            CustomProperty p = new CustomProperty(Name, Convert.ToString(Value, CultureInfo.InvariantCulture)) { owner = this };
            list.Add(p);
            ws.wb.Touch();
            return p;
        }

        internal void Remove(CustomProperty p)
        {
            list.Remove(p);
            ws.wb.Touch();
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class CustomProperty
    {
        internal CustomProperties owner;
        private object value;

        internal CustomProperty(string name, object value)
        {
            Name = name;
            this.value = value;
        }

        public string Name { get; set; }

        public dynamic Value
        {
            get => value;
            set => this.value = Convert.ToString((object)value, CultureInfo.InvariantCulture);
        }

        public void Delete() => owner?.Remove(this);
    }

    /// <summary>The hyperlinks of a sheet, or of the cells of one range.</summary>
    public class Hyperlinks : IEnumerable
    {
        private readonly Worksheet ws;
        private readonly XRange scope;

        internal Hyperlinks(Worksheet ws, XRange scope)
        {
            this.ws = ws;
            this.scope = scope;
        }

        private List<Hyperlink> All()
        {
            IEnumerable<(int r, int c)> cells = Engine.ExistingCells(ws, scope?.areas ?? new[] { new Area(1, 1, ws.wb.MaxRows, ws.wb.MaxColumns) }, false);
            return cells.Where(p => ws.CellAt(p.r, p.c).Hyperlink != null).Select(p => new Hyperlink(ws, p.r, p.c)).ToList();
        }

        public int Count => All().Count;
        public Hyperlink this[object Index] => All()[Convert.ToInt32(Index) - 1];

        /// <summary>Links Anchor to Address (a file or URL) or to SubAddress (a place in the workbook such as "Sheet1!A1" or a defined name).</summary>
        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            XRange at = (XRange)Anchor;
            Engine.SetHyperlink(at.ws, at.Row, at.Column, Address, SubAddress as string, ScreenTip as string);
            string shown = TextToDisplay as string;
            if (shown == null && at.ws.CellAt(at.Row, at.Column)?.CellType is CellType t && t != CellType.Blank)
            {
                return new Hyperlink(at.ws, at.Row, at.Column);
            }
            at.ws.WriteCell(at.Row, at.Column, "'" + (shown ?? (string.IsNullOrEmpty(Address) ? SubAddress as string : Address)));
            return new Hyperlink(at.ws, at.Row, at.Column);
        }

        public void Delete()
        {
            foreach (Hyperlink h in All())
            {
                h.Delete();
            }
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class Hyperlink
    {
        private readonly Worksheet ws;
        private readonly int row, col;

        internal Hyperlink(Worksheet ws, int row, int col)
        {
            this.ws = ws;
            this.row = row;
            this.col = col;
        }

        private IHyperlink Link => ws.CellAt(row, col)?.Hyperlink;
        public XRange Range => new XRange(ws, new Area(row, col, row, col));
        public string Address => Link?.Type == HyperlinkType.Document ? "" : Link?.Address;
        public string SubAddress => Link?.Type == HyperlinkType.Document ? Link.Address : "";
        public string TextToDisplay => ws.TextAt(row, col);

        public void Delete()
        {
            Engine.RemoveHyperlink(ws, row, col);
        }
    }

    /// <summary>The pictures on a sheet (and the box of a cell comment).</summary>
    public class Shapes : IEnumerable
    {
        private readonly Worksheet ws;

        internal Shapes(Worksheet ws)
        {
            this.ws = ws;
        }

        private List<Shape> All() => Engine.Pictures(ws).Select(p => new Shape(ws, p)).ToList();

        public int Count => All().Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Shape this[object Index] => Item(Index);
        public Shape Item(object Index) => Index is string name ? All().First(s => s.Name == name) : All()[Convert.ToInt32(Index) - 1];

        /// <summary>Places the picture in Filename with its top left at (Left, Top) points; Width/Height -1 keep its own size.</summary>
        public Shape AddPicture(string Filename, Microsoft.Office.Core.MsoTriState LinkToFile, Microsoft.Office.Core.MsoTriState SaveWithDocument,
            float Left, float Top, float Width = -1, float Height = -1)
        {
            // LinkToFile and SaveWithDocument are ignored and the file is always read in; Excel
            // links to the file when LinkToFile is true.
            return new Shape(ws, Engine.AddPicture(ws, File.ReadAllBytes(Filename), Path.GetExtension(Filename), Left, Top, Width, Height));
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class Shape
    {
        internal readonly Worksheet ws;
        internal readonly IPicture picture;
        private float width, height;

        internal Shape(Worksheet ws, IPicture picture)
        {
            this.ws = ws;
            this.picture = picture;
        }

        internal Shape(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public string Name => picture is XSSFPicture x ? ((NPOI.OpenXmlFormats.Dml.Spreadsheet.CT_Picture)Engine.Internal(x, "GetCTPicture")).nvPicPr.cNvPr.name : "Picture";

        public XRange TopLeftCell => new XRange(ws, new Area(picture.ClientAnchor.Row1 + 1, picture.ClientAnchor.Col1 + 1, picture.ClientAnchor.Row1 + 1, picture.ClientAnchor.Col1 + 1));

        public float Width
        {
            get => picture == null ? width : Engine.PictureSize(this).w;
            set
            {
                width = value;
                if (picture != null)
                {
                    Engine.SizePicture(this, value, Engine.PictureSize(this).h);
                }
            }
        }

        public float Height
        {
            get => picture == null ? height : Engine.PictureSize(this).h;
            set
            {
                height = value;
                if (picture != null)
                {
                    Engine.SizePicture(this, Engine.PictureSize(this).w, value);
                }
            }
        }

        public void Copy()
        {
            ws.wb.app.clipShape = this;
            ws.wb.app.clip = null;
        }

        public void Delete()
        {
            Engine.DeletePicture(this);
        }
    }

    public class Comment
    {
        private readonly Worksheet ws;
        private readonly int row, col;

        internal Comment(Worksheet ws, int row, int col)
        {
            this.ws = ws;
            this.row = row;
            this.col = col;
            Shape = new Shape(108, 59.25f);
        }

        /// <summary>The comment's box; its size is kept only while the workbook is open.</summary>
        public Shape Shape { get; }
        public XRange Parent => new XRange(ws, new Area(row, col, row, col));
        public string Author => ws.CellAt(row, col)?.CellComment?.Author;

        public bool Visible
        {
            get => ws.CellAt(row, col)?.CellComment?.Visible ?? false;
            set => ws.CellAt(row, col).CellComment.Visible = value;
        }

        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            IComment c = ws.CellAt(row, col).CellComment;
            if (Text is string s)
            {
                c.String = ws.wb.Book.GetCreationHelper().CreateRichTextString(s);
                ws.wb.Touch();
            }
            return c.String.String;
        }

        public void Delete()
        {
            ws.CellAt(row, col)?.RemoveCellComment();
            ws.wb.Touch();
        }
    }

    public class Font
    {
        private readonly XRange r;

        internal Font(XRange r)
        {
            this.r = r;
        }

        private IFont Current => r.wb.Book.GetFontAt((r.ws.CellAt(r.Row, r.Column)?.CellStyle ?? r.wb.Book.GetCellStyleAt(0)).FontIndex);

        public dynamic Name
        {
            get => Current.FontName;
            set => Engine.RestyleFont(r, "fname:" + (object)value, f => f.FontName = (string)value);
        }

        public dynamic Size
        {
            get => Current.FontHeightInPoints;
            set => Engine.RestyleFont(r, "fsize:" + (object)value, f => f.FontHeightInPoints = Convert.ToDouble((object)value));
        }

        public dynamic Bold
        {
            get => Current.IsBold;
            set => Engine.RestyleFont(r, "bold:" + (object)value, f => f.IsBold = (bool)value);
        }

        public dynamic Italic
        {
            get => Current.IsItalic;
            set => Engine.RestyleFont(r, "italic:" + (object)value, f => f.IsItalic = (bool)value);
        }

        /// <summary>The colour as Excel gives it: red + green*256 + blue*65536.</summary>
        public dynamic Color
        {
            get => Engine.FontColor(r.wb, Current);
            set => Engine.RestyleFont(r, "fcolor:" + (object)value, f => Engine.SetFontColor(r.wb, f, Convert.ToInt32((object)value)));
        }

        /// <summary>
        /// This stub has no getter, so reading ColorIndex fails, while Excel returns the index.
        /// </summary>
        public dynamic ColorIndex
        {
            set => Engine.RestyleFont(r, "fci:" + (object)value, f => f.Color = (short)(Convert.ToInt32((object)value) + 7));
        }
    }

    public class Interior
    {
        private readonly XRange r;

        internal Interior(XRange r)
        {
            this.r = r;
        }

        public dynamic Color
        {
            get => Engine.FillColor(r.wb, r.ws.CellAt(r.Row, r.Column)?.CellStyle);
            set => Engine.Restyle(r, "fill:" + (object)value, s => Engine.SetFillColor(r.wb, s, Convert.ToInt32((object)value)));
        }

        /// <summary>
        /// There is no getter here either, unlike Excel, where ColorIndex can be read.
        /// </summary>
        public dynamic ColorIndex
        {
            set => Engine.Restyle(r, "fillci:" + (object)value, s =>
            {
                int ci = Convert.ToInt32((object)value);
                if (ci < 0)
                {
                    s.FillPattern = FillPattern.NoFill;
                }
                else
                {
                    s.FillForegroundColor = (short)(ci + 7);
                    s.FillPattern = FillPattern.SolidForeground;
                }
            });
        }

        public dynamic Pattern
        {
            // Every pattern other than none becomes a solid fill, unlike Excel, which keeps the
            // chosen pattern, such as a gray or striped one.
            set => Engine.Restyle(r, "pattern:" + (object)value, s => s.FillPattern = Convert.ToInt32((object)value) == (int)XlPattern.xlPatternNone ? FillPattern.NoFill : FillPattern.SolidForeground);
        }
    }

    public class Borders
    {
        private readonly XRange r;

        internal Borders(XRange r)
        {
            this.r = r;
        }

        /// <summary>Sets the line of every edge of every cell.</summary>
        public dynamic LineStyle
        {
            set
            {
                // Line styles other than none, double, dash and dot become thin lines here, while
                // Excel keeps the given style, such as dash-dot.
                BorderStyle b = Convert.ToInt32((object)value) == (int)XlLineStyle.xlLineStyleNone ? BorderStyle.None
                    : Convert.ToInt32((object)value) == (int)XlLineStyle.xlDouble ? BorderStyle.Double
                    : Convert.ToInt32((object)value) == (int)XlLineStyle.xlDash ? BorderStyle.Dashed
                    : Convert.ToInt32((object)value) == (int)XlLineStyle.xlDot ? BorderStyle.Dotted : BorderStyle.Thin;
                Engine.Restyle(r, "border:" + b, s => s.BorderTop = s.BorderBottom = s.BorderLeft = s.BorderRight = b);
            }
        }
    }

    public class Validation
    {
        private readonly XRange r;

        internal Validation(XRange r)
        {
            this.r = r;
        }

        /// <summary>Adds a rule; of the types, lists (Formula1 "a,b,c" or "=range") are kept, the others allow any value.</summary>
        public void Add(object Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            // Only list rules are added. Any other type returns without adding a rule, and
            // Operator and Formula2 are ignored, whereas Excel adds a rule of the given type.
            if (!(Type is XlDVType t) || t != XlDVType.xlValidateList)
            {
                return;
            }
            IDataValidationHelper helper = r.ws.Sh.GetDataValidationHelper();
            string list = (string)Formula1;
            IDataValidationConstraint constraint = list.StartsWith("=") ? helper.CreateFormulaListConstraint(list.Substring(1)) : helper.CreateExplicitListConstraint(list.Split(','));
            CellRangeAddressList cells = new CellRangeAddressList();
            foreach (Area a in r.areas)
            {
                cells.AddCellRangeAddress(a.R1 - 1, a.C1 - 1, a.R2 - 1, a.C2 - 1);
            }
            IDataValidation dv = helper.CreateValidation(constraint, cells);
            dv.ShowErrorBox = true;
            dv.ErrorStyle = AlertStyle is XlDVAlertStyle s ? (s == XlDVAlertStyle.xlValidAlertStop ? 0 : s == XlDVAlertStyle.xlValidAlertWarning ? 1 : 2) : 0;
            r.ws.Sh.AddValidationData(dv);
            r.wb.Touch();
        }

        /// <summary>Drops the rules that cover any of the cells.</summary>
        public void Delete()
        {
            if (r.ws.Sh is XSSFSheet x && Worksheet.CT(x).dataValidations is NPOI.OpenXmlFormats.Spreadsheet.CT_DataValidations dvs)
            {
                dvs.dataValidation.RemoveAll(dv => dv.sqref.Split(' ').Select(CellRangeAddress.ValueOf)
                    .Any(a => r.areas.Any(b => a.FirstRow < b.R2 && a.LastRow >= b.R1 - 1 && a.FirstColumn < b.C2 && a.LastColumn >= b.C1 - 1)));
                if (dvs.dataValidation.Count == 0)
                {
                    Worksheet.CT(x).dataValidations = null;
                }
                else
                {
                    dvs.count = (uint)dvs.dataValidation.Count;
                }
                r.wb.Touch();
            }
        }
    }
}
