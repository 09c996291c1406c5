// Stand-in for the FarPoint Spread for WinForms spreadsheet control (namespaces FarPoint.Win.Spread
// and .Spread.Model): sheets of cells holding values or formula text with row, column and cell
// styles, shown and edited through a hosted DataGridView, saved to and opened from an XML file laid
// out as FarPoint's (the cells' text under Spread/Data/Sheets/Sheet/DataArea/Cells/Cell/Data, as its
// callers read it). Formulas are kept as text, not calculated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread.Model
{
    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount) { Row = row; Column = column; RowCount = rowCount; ColumnCount = columnCount; }
        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
    }
}

namespace FarPoint.Win.Spread
{
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum SplitBoxPolicy { AsNeeded, Always, Never }
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum NonEmptyItemFlag { Data, Style, Tag }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column, MouseButtons button) { Row = row; Column = column; Button = button; }
        public int Row { get; }
        public int Column { get; }
        public MouseButtons Button { get; }
    }

    public class DragMoveEventArgs : CancelEventArgs { }

    internal class CellData
    {
        public object Value;
        public string Formula;
        public bool Locked;
        public Color BackColor, ForeColor;
        public CellData Copy(bool dataOnly) => dataOnly ? new CellData { Value = Value, Formula = Formula } : (CellData)MemberwiseClone();
    }

    internal class RowData
    {
        public readonly Dictionary<int, CellData> Cells = new Dictionary<int, CellData>();
        public bool Locked, Visible = true;
        public float Height = 20;
        public Color BackColor;
        public CellHorizontalAlignment HorizontalAlignment;
        public CellVerticalAlignment VerticalAlignment;
    }

    internal class ColumnData
    {
        public bool Visible = true;
        public float Width = 60;
    }

    /// <summary>One cell of a sheet; writing past the sheet's end grows the sheet.</summary>
    public class Cell
    {
        private readonly SheetView _sheet;
        private readonly int _row, _column;

        internal Cell(SheetView sheet, int row, int column) { _sheet = sheet; _row = row; _column = column; }

        private CellData Data => _sheet.Data(_row, _column, false) ?? new CellData();
        private void Set(Action<CellData> change) { change(_sheet.Data(_row, _column, true)); _sheet.CellChanged(_row, _column); }

        public Row Row => _sheet.Rows[_row];
        public object Value { get { return Data.Value; } set { Set(d => { d.Value = value; d.Formula = null; }); } }
        public string Formula { get { return Data.Formula ?? ""; } set { Set(d => { d.Formula = string.IsNullOrEmpty(value) ? null : value.TrimStart('='); if (d.Formula != null) d.Value = null; }); } }
        public bool Locked { get { return Data.Locked; } set { Set(d => d.Locked = value); } }
        public Color BackColor { get { return Data.BackColor; } set { Set(d => d.BackColor = value); } }
        public Color ForeColor { get { return Data.ForeColor; } set { Set(d => d.ForeColor = value); } }
        internal string Text => SheetView.TextOf(Data);
        public override string ToString() => Text;
    }

    public class Row
    {
        private readonly SheetView _sheet;
        private readonly int _index;

        internal Row(SheetView sheet, int index) { _sheet = sheet; _index = index; }

        private RowData Data => _index >= 0 && _index < _sheet.RowList.Count ? _sheet.RowList[_index] : new RowData();
        private void Set(Action<RowData> change) { change(_sheet.RowAt(_index)); _sheet.Changed(); }

        public bool Locked { get { return Data.Locked; } set { Set(d => d.Locked = value); } }
        public bool Visible { get { return Data.Visible; } set { Set(d => d.Visible = value); } }
        public float Height { get { return Data.Height; } set { Set(d => d.Height = value); } }
        public Color BackColor { get { return Data.BackColor; } set { Set(d => d.BackColor = value); } }
        public CellHorizontalAlignment HorizontalAlignment { get { return Data.HorizontalAlignment; } set { Set(d => d.HorizontalAlignment = value); } }
        public CellVerticalAlignment VerticalAlignment { get { return Data.VerticalAlignment; } set { Set(d => d.VerticalAlignment = value); } }

        /// <summary>The height that fits the tallest text of the row.</summary>
        public float GetPreferredHeight()
        {
            float h = 20;
            foreach (var d in Data.Cells.Values)
                h = Math.Max(h, TextRenderer.MeasureText(SheetView.TextOf(d), Control.DefaultFont).Height + 6);
            return h;
        }
    }

    public class Column
    {
        private readonly SheetView _sheet;
        private readonly int _index;

        internal Column(SheetView sheet, int index) { _sheet = sheet; _index = index; }

        private ColumnData Data => _index >= 0 && _index < _sheet.ColumnList.Count ? _sheet.ColumnList[_index] : new ColumnData();

        public bool Visible { get { return Data.Visible; } set { _sheet.ColumnAt(_index).Visible = value; _sheet.Changed(); } }
        public float Width { get { return Data.Width; } set { _sheet.ColumnAt(_index).Width = value; _sheet.Changed(); } }

        /// <summary>The column's letters, as in A1 references: A to Z, then AA and on.</summary>
        public string Label
        {
            get
            {
                string s = "";
                for (int n = _index + 1; n > 0; n = (n - 1) / 26) s = (char)('A' + (n - 1) % 26) + s;
                return s;
            }
        }

        /// <summary>The width that fits the widest text of the column.</summary>
        public float GetPreferredWidth()
        {
            float w = 20;
            for (int r = 0; r < _sheet.RowCount; r++)
            {
                var d = _sheet.Data(r, _index, false);
                if (d != null) w = Math.Max(w, TextRenderer.MeasureText(SheetView.TextOf(d), Control.DefaultFont).Width + 8);
            }
            return w;
        }
    }

    public class RowCollection : IEnumerable<Row>
    {
        private readonly SheetView _sheet;
        internal RowCollection(SheetView sheet) { _sheet = sheet; }

        public int Count => _sheet.RowCount;
        public Row this[int index] => new Row(_sheet, index);

        /// <summary>Inserts empty rows at the index; the rows below move down.</summary>
        public void Add(int index, int count) => _sheet.InsertRows(index, count);
        public void Remove(int index, int count) => _sheet.RemoveRows(index, count);

        public IEnumerator<Row> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnCollection : IEnumerable<Column>
    {
        private readonly SheetView _sheet;
        internal ColumnCollection(SheetView sheet) { _sheet = sheet; }

        public int Count => _sheet.ColumnCount;
        public Column this[int index] => new Column(_sheet, index);

        public IEnumerator<Column> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CellCollection
    {
        private readonly SheetView _sheet;
        internal CellCollection(SheetView sheet) { _sheet = sheet; }
        public Cell this[int row, int column] => new Cell(_sheet, row, column);
    }

    public class ColumnHeader
    {
        private readonly SheetView _sheet;
        private bool _visible = true;
        internal ColumnHeader(SheetView sheet) { _sheet = sheet; }
        public bool Visible { get { return _visible; } set { _visible = value; _sheet.Changed(); } }
    }

    /// <summary>One sheet: rows of cells, column and row settings, the active cell and the selections.</summary>
    public class SheetView : ISupportInitialize
    {
        internal readonly List<RowData> RowList = new List<RowData>();
        internal readonly List<ColumnData> ColumnList = new List<ColumnData>();
        internal readonly List<CellRange> Selections = new List<CellRange>();
        internal FpSpread Owner;
        internal int ActiveColumnIndex;
        private int _activeRow;

        public SheetView()
        {
            Rows = new RowCollection(this);
            Columns = new ColumnCollection(this);
            Cells = new CellCollection(this);
            ColumnHeader = new ColumnHeader(this);
        }

        public string SheetName { get; set; }
        public RowCollection Rows { get; }
        public ColumnCollection Columns { get; }
        public CellCollection Cells { get; }
        public ColumnHeader ColumnHeader { get; }
        public Cell ActiveCell => Cells[_activeRow, ActiveColumnIndex];

        public int ActiveRowIndex
        {
            get { return _activeRow; }
            set { _activeRow = value; Owner?.ShowActive(this); }
        }

        public int RowCount
        {
            get { return RowList.Count; }
            set { while (RowList.Count < value) RowList.Add(new RowData()); if (RowList.Count > value) RowList.RemoveRange(value, RowList.Count - value); Changed(); }
        }

        public int ColumnCount
        {
            get { return ColumnList.Count; }
            set
            {
                while (ColumnList.Count < value) ColumnList.Add(new ColumnData());
                if (ColumnList.Count > value) ColumnList.RemoveRange(value, ColumnList.Count - value);
                foreach (var r in RowList) foreach (var c in r.Cells.Keys.Where(c => c >= value).ToList()) r.Cells.Remove(c);
                Changed();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Empties the sheet: no rows, columns, cells or selections.</summary>
        public void Reset()
        {
            RowList.Clear();
            ColumnList.Clear();
            Selections.Clear();
            _activeRow = ActiveColumnIndex = 0;
            ColumnHeader.Visible = true;
            Changed();
        }

        public void SetFormula(int row, int column, string formula) => Cells[row, column].Formula = formula;
        public string GetFormula(int row, int column) => Cells[row, column].Formula;
        public string GetText(int row, int column) => Cells[row, column].Text;
        public void SetText(int row, int column, string text) => Cells[row, column].Value = text;

        /// <summary>The last row holding a value or formula, or -1.</summary>
        public int GetLastNonEmptyRow(NonEmptyItemFlag flag)
        {
            for (int r = RowList.Count - 1; r >= 0; r--)
                if (RowList[r].Cells.Values.Any(d => d.Formula != null || !string.IsNullOrEmpty(Convert.ToString(d.Value)))) return r;
            return -1;
        }

        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            var copies = new List<Tuple<int, int, CellData>>();
            for (int r = 0; r < rowCount; r++)
                for (int c = 0; c < columnCount; c++)
                {
                    var d = Data(fromRow + r, fromColumn + c, false);
                    copies.Add(Tuple.Create(toRow + r, toColumn + c, d?.Copy(dataOnly)));
                }
            foreach (var t in copies)
            {
                var d = Data(t.Item1, t.Item2, true);
                if (t.Item3 == null) { d.Value = null; d.Formula = null; continue; }
                if (dataOnly) { d.Value = t.Item3.Value; d.Formula = t.Item3.Formula; }
                else RowList[t.Item1].Cells[t.Item2] = t.Item3;
            }
            Changed();
        }

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            Selections.Add(new CellRange(row, column, rowCount, columnCount));
            Owner?.ShowSelections(this);
        }

        public CellRange[] GetSelections() => Selections.ToArray();

        /// <summary>
        /// This stub gives a formula cell's text as the formula itself with a leading "=". FarPoint
        /// calculates the formula and gives the text of its result.
        /// </summary>
        internal static string TextOf(CellData d) => d.Formula != null ? "=" + d.Formula : Convert.ToString(d.Value, CultureInfo.CurrentCulture);

        internal RowData RowAt(int row) { if (row >= RowList.Count) RowCount = row + 1; return RowList[row]; }
        internal ColumnData ColumnAt(int column) { if (column >= ColumnList.Count) ColumnCount = column + 1; return ColumnList[column]; }

        internal CellData Data(int row, int column, bool create)
        {
            if (!create && (row < 0 || row >= RowList.Count)) return null;
            if (create && column >= ColumnList.Count) ColumnCount = column + 1;
            var r = create ? RowAt(row) : RowList[row];
            if (r.Cells.TryGetValue(column, out CellData d)) return d;
            if (!create) return null;
            return r.Cells[column] = new CellData();
        }

        internal void InsertRows(int index, int count)
        {
            index = Math.Max(0, Math.Min(index, RowList.Count));
            for (int i = 0; i < count; i++) RowList.Insert(index, new RowData());
            Changed();
        }

        internal void RemoveRows(int index, int count)
        {
            if (index < 0 || index >= RowList.Count) return;
            RowList.RemoveRange(index, Math.Min(count, RowList.Count - index));
            Changed();
        }

        internal void Changed() => Owner?.ModelChanged(this);
        internal void CellChanged(int row, int column) => Owner?.ShowCell(this, row, column);

        internal XElement ToXml(bool dataOnly)
        {
            var x = new XElement("Sheet", new XAttribute("Name", SheetName ?? ""), new XAttribute("RowCount", RowCount), new XAttribute("ColumnCount", ColumnCount));
            for (int c = 0; c < ColumnList.Count && !dataOnly; c++)
                x.Add(new XElement("Column", new XAttribute("Index", c), new XAttribute("Width", ColumnList[c].Width), new XAttribute("Visible", ColumnList[c].Visible)));
            var cells = new XElement("Cells");
            for (int r = 0; r < RowList.Count; r++)
            {
                var row = RowList[r];
                if (!dataOnly)
                    x.Add(new XElement("Row", new XAttribute("Index", r), new XAttribute("Locked", row.Locked), new XAttribute("Visible", row.Visible), new XAttribute("Height", row.Height),
                        new XAttribute("BackColor", Html(row.BackColor)), new XAttribute("HorizontalAlignment", row.HorizontalAlignment), new XAttribute("VerticalAlignment", row.VerticalAlignment)));
                foreach (var kv in row.Cells.OrderBy(k => k.Key))
                {
                    var e = new XElement("Cell", new XAttribute("row", r), new XAttribute("column", kv.Key),
                        new XElement("Data", kv.Value.Formula != null ? null : Convert.ToString(kv.Value.Value, CultureInfo.InvariantCulture)));
                    if (kv.Value.Formula != null) e.Add(new XElement("Formula", kv.Value.Formula));
                    if (!dataOnly) e.Add(new XAttribute("Locked", kv.Value.Locked), new XAttribute("BackColor", Html(kv.Value.BackColor)), new XAttribute("ForeColor", Html(kv.Value.ForeColor)));
                    cells.Add(e);
                }
            }
            x.Add(new XElement("DataArea", cells));
            return x;
        }

        internal void FromXml(XElement x)
        {
            RowList.Clear(); ColumnList.Clear(); Selections.Clear();
            SheetName = (string)x.Attribute("Name");
            RowCount = (int)x.Attribute("RowCount");
            ColumnCount = (int)x.Attribute("ColumnCount");
            foreach (var e in x.Elements("Column"))
            {
                var c = ColumnAt((int)e.Attribute("Index"));
                c.Width = (float)e.Attribute("Width"); c.Visible = (bool)e.Attribute("Visible");
            }
            foreach (var e in x.Elements("Row"))
            {
                var r = RowAt((int)e.Attribute("Index"));
                r.Locked = (bool)e.Attribute("Locked"); r.Visible = (bool)e.Attribute("Visible"); r.Height = (float)e.Attribute("Height");
                r.BackColor = Color((string)e.Attribute("BackColor"));
                r.HorizontalAlignment = (CellHorizontalAlignment)Enum.Parse(typeof(CellHorizontalAlignment), (string)e.Attribute("HorizontalAlignment"));
                r.VerticalAlignment = (CellVerticalAlignment)Enum.Parse(typeof(CellVerticalAlignment), (string)e.Attribute("VerticalAlignment"));
            }
            foreach (var e in x.Elements("DataArea").Elements("Cells").Elements("Cell"))
            {
                var d = Data((int)e.Attribute("row"), (int)e.Attribute("column"), true);
                d.Formula = (string)e.Element("Formula");
                d.Value = d.Formula != null ? null : (string)e.Element("Data");
                d.Locked = (bool?)e.Attribute("Locked") ?? false;
                d.BackColor = Color((string)e.Attribute("BackColor"));
                d.ForeColor = Color((string)e.Attribute("ForeColor"));
            }
            _activeRow = ActiveColumnIndex = 0;
            Changed();
        }

        private static string Html(Color c) => c.IsEmpty ? "" : ColorTranslator.ToHtml(c);
        private static Color Color(string s) => string.IsNullOrEmpty(s) ? System.Drawing.Color.Empty : ColorTranslator.FromHtml(s);
    }

    public class SheetViewCollection : Collection<SheetView>
    {
        private readonly FpSpread _owner;
        internal SheetViewCollection(FpSpread owner) { _owner = owner; }

        public void AddRange(SheetView[] sheets) { foreach (var s in sheets) Add(s); }

        protected override void InsertItem(int index, SheetView item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.ModelChanged(item);
        }
    }

    /// <summary>The spreadsheet control: the active sheet is shown in a docked DataGridView.</summary>
    public class FpSpread : Control, ISupportInitialize
    {
        private readonly DataGridView _view;
        private bool _dirty = true, _pending, _syncing;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            _view = new DataGridView
            {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect, BackgroundColor = SystemColors.Window, RowHeadersWidth = 50
            };
            Controls.Add(_view);
            _view.CellValueChanged += View_CellValueChanged;
            _view.SelectionChanged += View_SelectionChanged;
            _view.CurrentCellChanged += (s, e) =>
            {
                var sheet = ActiveSheet;
                if (_syncing || sheet == null || _view.CurrentCell == null) return;
                sheet.ActiveColumnIndex = _view.CurrentCell.ColumnIndex;
                _syncing = true;
                try { sheet.ActiveRowIndex = _view.CurrentCell.RowIndex; } finally { _syncing = false; }
            };
            _view.CellMouseDown += (s, e) =>
            {
                var sheet = ActiveSheet;
                if (sheet != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    BeginInvoke(new Action(() => CellClick?.Invoke(this, new CellClickEventArgs(e.RowIndex, e.ColumnIndex, e.Button))));
            };
            _view.DataError += (s, e) => e.ThrowException = false;
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.KeyUp += (s, e) => OnKeyUp(e);
            _view.MouseDown += (s, e) => OnMouseDown(e);
            _view.MouseUp += (s, e) => OnMouseUp(e);
        }

        public SheetViewCollection Sheets { get; }
        internal int ActiveSheetIndex;
        public SheetView ActiveSheet => ActiveSheetIndex >= 0 && ActiveSheetIndex < Sheets.Count ? Sheets[ActiveSheetIndex] : null;
        /// <summary>
        /// The scroll bar and split box policies and EditModeReplace are only stored in this stub.
        /// FarPoint's control applies them to its scroll bars, split boxes and cell editing.
        /// </summary>
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public SplitBoxPolicy ColumnSplitBoxPolicy { get; set; }
        public SplitBoxPolicy RowSplitBoxPolicy { get; set; }
        public bool EditModeReplace { get; set; }

        public event ChangeEventHandler Change;
        public event CellClickEventHandler CellClick;

        /// <summary>Control.Invoke; called while its form is being built (no window yet), the spread runs it at once.</summary>
        public new object Invoke(Delegate method)
        {
            // Control.Invoke throws when neither the control nor a parent has a handle. This stub
            // instead runs the delegate at once on the calling thread.
            if (IsHandleCreated) return base.Invoke(method);
            if (method is EventHandler handler) { handler(this, EventArgs.Empty); return null; }
            return method.DynamicInvoke();
        }

        public void BeginInit() { }
        public void EndInit() { }

        public void Reset()
        {
            foreach (var s in Sheets) s.Reset();
            ActiveSheetIndex = 0;
        }

        /// <summary>Writes every sheet to an XML file (Spread/Data/Sheets/Sheet, its cells under DataArea/Cells/Cell[@row,@column]/Data,
        /// as FarPoint's own files); dataOnly leaves out row, column and cell styles.</summary>
        public void Save(string fileName, bool dataOnly)
        {
            new XDocument(new XElement("Spread", new XElement("Data", new XElement("Sheets", Sheets.Select(s => s.ToXml(dataOnly)))))).Save(fileName);
        }

        /// <summary>Reads the sheets of a file written by Save.</summary>
        public void Open(string fileName)
        {
            var sheets = XDocument.Load(fileName).Root.Elements("Data").Elements("Sheets").Elements("Sheet").ToList();
            for (int i = 0; i < sheets.Count; i++)
            {
                if (i >= Sheets.Count) Sheets.Add(new SheetView());
                Sheets[i].FromXml(sheets[i]);
            }
            ActiveSheetIndex = 0;
        }

        protected override void OnContextMenuStripChanged(EventArgs e) { _view.ContextMenuStrip = ContextMenuStrip; base.OnContextMenuStripChanged(e); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        internal void ModelChanged(SheetView sheet)
        {
            if (sheet != ActiveSheet) return;
            _dirty = true;
            if (_pending || !IsHandleCreated) return;
            _pending = true;
            BeginInvoke(new Action(Rebuild));
        }

        private void Rebuild()
        {
            _pending = false;
            var sheet = ActiveSheet;
            if (!_dirty || sheet == null) return;
            _dirty = false;
            _view.EndEdit();
            _syncing = true;
            try
            {
                _view.Rows.Clear();
                _view.Columns.Clear();
                _view.ColumnHeadersVisible = sheet.ColumnHeader.Visible;
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    var col = sheet.Columns[c];
                    _view.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = col.Label, Width = Math.Max(5, (int)col.Width), Visible = col.Visible, SortMode = DataGridViewColumnSortMode.NotSortable });
                }
                if (sheet.ColumnCount > 0 && sheet.RowCount > 0)
                {
                    _view.Rows.Add(sheet.RowCount);
                    for (int r = 0; r < sheet.RowCount; r++)
                    {
                        var rd = sheet.RowList[r];
                        var vr = _view.Rows[r];
                        vr.HeaderCell.Value = (r + 1).ToString();
                        vr.Visible = rd.Visible;
                        vr.Height = Math.Max(5, (int)rd.Height);
                        for (int c = 0; c < sheet.ColumnCount; c++) ShowData(sheet, vr.Cells[c], r, c);
                    }
                }
            }
            finally { _syncing = false; }
            ShowActive(sheet);
            ShowSelections(sheet);
        }

        private void ShowData(SheetView sheet, DataGridViewCell cell, int r, int c)
        {
            var rd = sheet.RowList[r];
            rd.Cells.TryGetValue(c, out CellData d);
            cell.Value = d == null ? "" : SheetView.TextOf(d);
            cell.ReadOnly = rd.Locked || d != null && d.Locked;
            var st = cell.Style;
            st.BackColor = d != null && !d.BackColor.IsEmpty ? d.BackColor : rd.BackColor;
            st.ForeColor = d?.ForeColor ?? Color.Empty;
            st.Alignment = Align(rd.HorizontalAlignment, rd.VerticalAlignment);
        }

        private static DataGridViewContentAlignment Align(CellHorizontalAlignment h, CellVerticalAlignment v)
        {
            string hs = h == CellHorizontalAlignment.Center ? "Center" : h == CellHorizontalAlignment.Right ? "Right" : "Left";
            string vs = v == CellVerticalAlignment.Top ? "Top" : v == CellVerticalAlignment.Bottom ? "Bottom" : "Middle";
            return (DataGridViewContentAlignment)Enum.Parse(typeof(DataGridViewContentAlignment), vs + hs);
        }

        internal void ShowCell(SheetView sheet, int row, int column)
        {
            if (sheet != ActiveSheet) return;
            if (_dirty || row >= _view.Rows.Count || column >= _view.Columns.Count) { ModelChanged(sheet); return; }
            _syncing = true;
            try { ShowData(sheet, _view.Rows[row].Cells[column], row, column); }
            finally { _syncing = false; }
        }

        internal void ShowActive(SheetView sheet)
        {
            if (_syncing || _dirty || sheet != ActiveSheet) return;
            int r = sheet.ActiveRowIndex, c = sheet.ActiveColumnIndex;
            if (r < 0 || r >= _view.Rows.Count || c < 0 || c >= _view.Columns.Count || !_view.Rows[r].Visible || !_view.Columns[c].Visible) return;
            _syncing = true;
            try { _view.CurrentCell = _view.Rows[r].Cells[c]; }
            catch (InvalidOperationException) { }
            finally { _syncing = false; }
        }

        internal void ShowSelections(SheetView sheet)
        {
            if (_dirty || sheet != ActiveSheet) return;
            _syncing = true;
            try
            {
                foreach (var range in sheet.Selections)
                    for (int r = range.Row; r < range.Row + range.RowCount && r < _view.Rows.Count; r++)
                        for (int c = range.Column; c < range.Column + range.ColumnCount && c < _view.Columns.Count; c++)
                            if (r >= 0 && c >= 0) _view.Rows[r].Cells[c].Selected = true;
            }
            finally { _syncing = false; }
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            var sheet = ActiveSheet;
            if (_syncing || sheet == null) return;
            sheet.Selections.Clear();
            foreach (DataGridViewCell c in _view.SelectedCells) sheet.Selections.Add(new CellRange(c.RowIndex, c.ColumnIndex, 1, 1));
        }

        /// <summary>A user edit is stored in the sheet and raises Change.</summary>
        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var sheet = ActiveSheet;
            if (_syncing || sheet == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var d = sheet.Data(e.RowIndex, e.ColumnIndex, true);
            d.Value = _view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            d.Formula = null;
            Change?.Invoke(this, new ChangeEventArgs(e.RowIndex, e.ColumnIndex));
        }
    }

    /// <summary>A text box for editing a formula.</summary>
    public class FormulaTextBox : TextBox { }
}
