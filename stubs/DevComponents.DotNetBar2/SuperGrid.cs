// Stand-in for the DevComponents SuperGrid control (namespaces DevComponents.DotNetBar.SuperGrid and
// .SuperGrid.Style): a grid model of panels, rows, cells and columns, shown and edited through a
// hosted WinForms DataGridView. Nested rows and panels are shown indented under an expanded row.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    public enum Alignment { NotSet, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class Background
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
    }

    public class VisualStyle
    {
        public Alignment Alignment { get; set; }
        public Background Background { get; } = new Background();
        public Color TextColor { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>The styles of a cell, row or header in its states.</summary>
    public class VisualStyles
    {
        public VisualStyle Default { get; } = new VisualStyle();
        public VisualStyle ReadOnly { get; } = new VisualStyle();
        public VisualStyle SelectedMouseOver { get; } = new VisualStyle();
        public VisualStyle ReadOnlySelectedMouseOver { get; } = new VisualStyle();
    }

    public class DefaultVisualStyles
    {
        public VisualStyles CellStyles { get; } = new VisualStyles();
        public VisualStyles RowStyles { get; } = new VisualStyles();
        public VisualStyles HeaderStyles { get; } = new VisualStyles();
    }

    public class FilterExprColors
    {
        public Color SysFunction { get; set; }
    }
}

namespace DevComponents.DotNetBar.SuperGrid
{
    public enum ColumnAutoSizeMode { NotSet, None, AllCells, AllCellsExceptHeader, DisplayedCells, DisplayedCellsExceptHeader, ColumnHeader, Fill }
    public enum ColumnDragBehavior { None, Move, CopyColumns }
    public enum ColumnSortMode { None, Single, Multiple }
    public enum RelativeRow { None, FirstRow, LastRow }
    public enum RelativeSelection { None, Row, Cell }
    public enum RowHeaderVisibility { Always, PanelControlled, Never, EmptySpace }
    public enum RowWhitespaceClickBehavior { Default, None, ExtendSelection, ClearSelection }
    public enum WhitespaceClickBehavior { None, ClearSelection, Mark }
    public enum SelectionGranularity { Cell, Row, RowWithCellHighlight }
    public enum SortDirection { None, Ascending, Descending }
    public enum SortIndicator { None, Ascending, Descending, Auto }

    /// <summary>Editor types a column may name; the hosted grid edits every cell as text.</summary>
    public class GridTextBoxXEditControl { }
    public class GridDoubleInputEditControl { }

    public class GridElement
    {
        public GridElement Parent { get; internal set; }
        public object Tag { get; set; }

        internal SuperGridControl SuperGrid
        {
            get
            {
                GridElement e = this;
                while (e.Parent != null) e = e.Parent;
                return (e as GridPanel)?.Grid;
            }
        }

        /// <summary>The panel holding this element (a panel holds itself).</summary>
        public GridPanel GridPanel
        {
            get
            {
                GridElement e = this;
                while (e != null && !(e is GridPanel)) e = e.Parent;
                return (GridPanel)e;
            }
        }
    }

    public class GridContainer : GridElement
    {
        private bool _checked, _expanded, _visible = true;
        internal bool Selected;
        internal int ViewIndex = -1;

        public GridContainer() { Rows = new GridItemsCollection(this); }

        public GridItemsCollection Rows { get; }
        public bool ShowCheckBox { get; set; } = true;
        public bool IsSelected => Selected;
        public int Index => (Parent as GridContainer)?.Rows.IndexOf(this) ?? -1;
        public int RowIndex => Index;

        public bool Checked
        {
            get { return _checked; }
            set { if (_checked == value) return; _checked = value; SuperGrid?.ShowChecked(this); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { if (_visible == value) return; _visible = value; SuperGrid?.ModelChanged(); }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                var grid = SuperGrid;
                if (grid == null) return;
                grid.ModelChanged();
                if (value) grid.OnAfterExpand(new GridAfterExpandEventArgs(Parent?.GridPanel ?? GridPanel, this));
            }
        }

        public void CollapseAll() { foreach (var c in Rows) { c.Expanded = false; c.CollapseAll(); } }
        public void ExpandAll() { foreach (var c in Rows) { c.Expanded = true; c.ExpandAll(); } }
    }

    public class GridRow : GridContainer
    {
        public GridRow() { Cells = new GridCellCollection(this); }
        public GridRow(params object[] values) : this() { foreach (var v in values) Cells.Add(new GridCell(v)); }

        public GridCellCollection Cells { get; }
        public bool ReadOnly { get; set; }
        public VisualStyles CellStyles { get; } = new VisualStyles();
        public GridCell this[int index] => Cells[index];
        public GridCell this[string columnName] => Cells[columnName];
    }

    public class GridCell : GridElement
    {
        private object _value;

        public GridCell() { }
        public GridCell(object value) { _value = value; }

        public GridRow GridRow => Parent as GridRow;
        public int ColumnIndex => GridRow?.Cells.IndexOf(this) ?? -1;
        public int RowIndex => GridRow?.Index ?? -1;
        public VisualStyles CellStyles { get; } = new VisualStyles();
        public GridColumn GridColumn { get { var p = GridRow?.GridPanel; int i = ColumnIndex; return p != null && i >= 0 && i < p.Columns.Count ? p.Columns[i] : null; } }

        /// <summary>Setting a new value shows it and raises the grid's CellValueChanged.</summary>
        public object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;
                object old = _value;
                _value = value;
                var grid = SuperGrid;
                if (grid == null) return;
                grid.ShowValue(this);
                grid.OnCellValueChanged(new GridCellValueChangedEventArgs(GridRow.GridPanel, this, old, value));
            }
        }
    }

    public class GridColumn : GridElement
    {
        private string _headerText;
        private bool _visible = true;
        private int _width = 100;

        public string Name { get; set; }
        public string DataPropertyName { get; set; }
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public ColumnSortMode ColumnSortMode { get; set; } = ColumnSortMode.Single;
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public Type EditorType { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public int MinimumWidth { get; set; }
        public int DisplayIndex { get; set; }
        public VisualStyles CellStyles { get; } = new VisualStyles();
        public int ColumnIndex => GridPanel?.Columns.IndexOf(this) ?? -1;
        public string HeaderText { get { return _headerText; } set { _headerText = value; SuperGrid?.ModelChanged(); } }
        public bool Visible { get { return _visible; } set { _visible = value; SuperGrid?.ModelChanged(); } }
        public int Width { get { return _width; } set { _width = value; SuperGrid?.ModelChanged(); } }
    }

    public class GridHeader
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
        public RowHeaderVisibility RowHeaderVisibility { get; set; }
    }

    public class GridColumnHeader
    {
        public bool Visible { get; set; } = true;
        public Alignment SortImageAlignment { get; set; }
    }

    public class GridPanel : GridContainer
    {
        internal SuperGridControl Grid;
        private GridCell _activeCell;
        private GridContainer _activeRow;

        public GridPanel() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public GridHeader Header { get; } = new GridHeader();
        public GridHeader Title { get; } = new GridHeader();
        public GridColumnHeader ColumnHeader { get; } = new GridColumnHeader();
        public DefaultVisualStyles DefaultVisualStyles { get; } = new DefaultVisualStyles();
        public bool ShowRowHeaders { get; set; } = true;
        public bool FocusCuesEnabled { get; set; }
        public RelativeSelection InitialSelection { get; set; }
        public RelativeRow InitialActiveRow { get; set; }
        public bool MultiSelect { get; set; } = true;
        public SelectionGranularity SelectionGranularity { get; set; }
        public bool ShowTreeButtons { get; set; }
        public bool ShowTreeLines { get; set; }
        public bool ReadOnly { get; set; }
        public bool CheckBoxes { get; set; }
        public ColumnDragBehavior ColumnDragBehavior { get; set; }
        public RowWhitespaceClickBehavior RowWhitespaceClickBehavior { get; set; }
        public WhitespaceClickBehavior WhitespaceClickBehavior { get; set; }

        public GridContainer ActiveRow => _activeRow;
        public GridCell ActiveCell => _activeCell;
        public int SelectedRowCount => GetSelectedRows().Count;

        /// <summary>The selected rows of this panel; a selection inside a nested panel counts as that panel.</summary>
        public SelectedElementCollection GetSelectedRows()
        {
            var list = new SelectedElementCollection();
            Collect(this, list);
            return list;
        }

        private static void Collect(GridContainer c, SelectedElementCollection list)
        {
            foreach (var r in c.Rows)
            {
                if (r is GridPanel p) { if (p.GetSelectedRows().Count > 0) list.Add(p); }
                else { if (r.Selected) list.Add(r); Collect(r, list); }
            }
        }

        /// <summary>Makes the row the only selected one and raises SelectionChanged.</summary>
        public void Select(GridContainer row)
        {
            ClearSelection(SuperGrid?.PrimaryGrid ?? this);
            if (row != null) { row.Selected = true; _activeRow = row; }
            SuperGrid?.ShowSelection(true);
        }

        public void SetActiveCell(GridCell cell)
        {
            _activeCell = cell;
            Select(cell?.GridRow);
        }

        /// <summary>The row under the mouse point, or null.</summary>
        public GridElement GetElementAt(MouseEventArgs e) => SuperGrid?.RowAt(e.X, e.Y);

        internal void SetActive(GridContainer row, GridCell cell) { _activeRow = row; _activeCell = cell; }

        internal static void ClearSelection(GridContainer c)
        {
            foreach (var r in c.Rows) { r.Selected = false; ClearSelection(r); }
        }

        /// <summary>A new row with an empty cell per column, added at the end when asked.</summary>
        public GridRow NewRow(bool add)
        {
            var row = new GridRow();
            foreach (var col in Columns) row.Cells.Add(new GridCell(null));
            if (add) Rows.Add(row);
            return row;
        }

        /// <summary>Sorts the rows by the column's values (numbers as numbers) and raises RowsSorted.</summary>
        public void SetSort(GridColumn column, SortDirection direction)
        {
            foreach (var c in Columns) c.SortIndicator = SortIndicator.None;
            column.SortIndicator = direction == SortDirection.Descending ? SortIndicator.Descending : SortIndicator.Ascending;
            int i = column.ColumnIndex;
            Func<GridContainer, object> key = r => r is GridRow g && i < g.Cells.Count ? g.Cells[i].Value : null;
            Rows.Replace((direction == SortDirection.Descending ? Rows.OrderByDescending(key, CellComparer.Instance) : Rows.OrderBy(key, CellComparer.Instance)).ToList());
            SuperGrid?.OnRowsSorted(new GridEventArgs(this));
        }

        private class CellComparer : IComparer<object>
        {
            public static readonly CellComparer Instance = new CellComparer();
            public int Compare(object x, object y)
            {
                string a = Convert.ToString(x), b = Convert.ToString(y);
                if (double.TryParse(a, out double da) && double.TryParse(b, out double db)) return da.CompareTo(db);
                return string.CompareOrdinal(a, b);
            }
        }
    }

    public class GridItemsCollection : Collection<GridContainer>
    {
        private readonly GridContainer _owner;
        internal GridItemsCollection(GridContainer owner) { _owner = owner; }

        public bool Remove(GridElement item) => base.Remove(item as GridContainer);

        internal void Replace(List<GridContainer> items)
        {
            Items.Clear();
            foreach (var i in items) Items.Add(i);
            _owner.SuperGrid?.ModelChanged();
        }

        protected override void InsertItem(int index, GridContainer item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
            // A row added to a panel gets an empty cell for every column it lacks.
            if (item is GridRow row && _owner is GridPanel panel)
                while (row.Cells.Count < panel.Columns.Count) row.Cells.Add(new GridCell(null));
            _owner.SuperGrid?.ModelChanged();
        }

        protected override void RemoveItem(int index)
        {
            var grid = _owner.SuperGrid;
            var item = this[index];
            base.RemoveItem(index);
            grid?.Removed(item);
            item.Parent = null;
            grid?.ModelChanged();
        }

        protected override void ClearItems()
        {
            var grid = _owner.SuperGrid;
            foreach (var i in this) { grid?.Removed(i); i.Parent = null; }
            base.ClearItems();
            grid?.ModelChanged();
        }

        protected override void SetItem(int index, GridContainer item) { RemoveItem(index); InsertItem(index, item); }
    }

    public class GridCellCollection : Collection<GridCell>
    {
        private readonly GridRow _owner;
        internal GridCellCollection(GridRow owner) { _owner = owner; }

        /// <summary>The cell under the column of that name.</summary>
        public GridCell this[string columnName]
        {
            get
            {
                var cols = _owner.GridPanel?.Columns;
                int i = cols == null ? -1 : cols.IndexOf(cols[columnName]);
                return i >= 0 && i < Count ? this[i] : null;
            }
        }

        protected override void InsertItem(int index, GridCell item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
            _owner.SuperGrid?.ModelChanged();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridPanel _owner;
        internal GridColumnCollection(GridPanel owner) { _owner = owner; }

        public GridColumn this[string name] => this.FirstOrDefault(c => c.Name == name);

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
            _owner.SuperGrid?.ModelChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            _owner.SuperGrid?.ModelChanged();
        }
    }

    public class SelectedElementCollection : Collection<GridElement> { }

    public class GridEventArgs : EventArgs
    {
        public GridEventArgs(GridPanel gridPanel) { GridPanel = gridPanel; }
        public GridPanel GridPanel { get; }
    }

    public class GridCellValueChangedEventArgs : GridEventArgs
    {
        public GridCellValueChangedEventArgs(GridPanel panel, GridCell cell, object oldValue, object newValue) : base(panel)
        { GridCell = cell; OldValue = oldValue; NewValue = newValue; }
        public GridCell GridCell { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class GridColumnHeaderClickEventArgs : GridEventArgs
    {
        public GridColumnHeaderClickEventArgs(GridPanel panel, GridColumn column) : base(panel) { GridColumn = column; }
        public GridColumn GridColumn { get; }
        public bool Cancel { get; set; }
    }

    public class GridCellMouseEventArgs : GridEventArgs
    {
        public GridCellMouseEventArgs(GridPanel panel, GridCell cell, MouseEventArgs e) : base(panel) { GridCell = cell; MouseArgs = e; }
        public GridCell GridCell { get; }
        public MouseEventArgs MouseArgs { get; }
    }

    public class GridAfterExpandEventArgs : GridEventArgs
    {
        public GridAfterExpandEventArgs(GridPanel panel, GridContainer container) : base(panel) { GridContainer = container; }
        public GridContainer GridContainer { get; }
    }

    public class GridRowClickEventArgs : GridEventArgs
    {
        public GridRowClickEventArgs(GridPanel panel, GridRow row, MouseEventArgs e) : base(panel) { GridRow = row; MouseEventArgs = e; }
        public GridRow GridRow { get; }
        public MouseEventArgs MouseEventArgs { get; }
    }

    public class GridRowDoubleClickEventArgs : GridRowClickEventArgs
    {
        public GridRowDoubleClickEventArgs(GridPanel panel, GridRow row, MouseEventArgs e) : base(panel, row, e) { }
    }

    /// <summary>The grid control: PrimaryGrid is the model, a docked DataGridView shows it.</summary>
    public class SuperGridControl : Control
    {
        private readonly DataGridView _view;
        private readonly List<GridContainer> _shown = new List<GridContainer>();
        private bool _dirty = true, _pending, _syncing;
        private int _updating;

        public SuperGridControl()
        {
            PrimaryGrid = new GridPanel { Grid = this };
            _view = new DataGridView
            {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false,
                BackgroundColor = SystemColors.Window, AllowUserToResizeRows = false, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            Controls.Add(_view);
            _view.CellFormatting += View_CellFormatting;
            _view.CellValueChanged += View_CellValueChanged;
            _view.CurrentCellDirtyStateChanged += (s, e) => { if (_view.CurrentCell is DataGridViewCheckBoxCell) _view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            _view.SelectionChanged += View_SelectionChanged;
            _view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            _view.CellMouseUp += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) OnCellMouseUp(new GridCellMouseEventArgs(PanelOf(e.RowIndex), CellAt(e.RowIndex, e.ColumnIndex), e)); };
            _view.CellMouseClick += View_CellMouseClick;
            _view.CellMouseDoubleClick += (s, e) => { if (e.RowIndex >= 0 && _shown[e.RowIndex] is GridRow r) RowDoubleClick?.Invoke(this, new GridRowDoubleClickEventArgs(PanelOf(e.RowIndex), r, e)); };
            _view.DataError += (s, e) => e.ThrowException = false;
            _view.MouseDown += (s, e) => OnMouseDown(e);
            _view.MouseUp += (s, e) => OnMouseUp(e);
            _view.MouseClick += (s, e) => OnMouseClick(e);
            _view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            _view.DoubleClick += (s, e) => OnDoubleClick(e);
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.KeyUp += (s, e) => OnKeyUp(e);
        }

        public GridPanel PrimaryGrid { get; }
        public FilterExprColors FilterExprColors { get; } = new FilterExprColors();
        public DefaultVisualStyles DefaultVisualStyles { get; } = new DefaultVisualStyles();

        public event EventHandler<GridCellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<GridEventArgs> SelectionChanged;
        public event EventHandler<GridColumnHeaderClickEventArgs> ColumnHeaderClick;
        public event EventHandler<GridEventArgs> RowsSorted;
        public event EventHandler<GridCellMouseEventArgs> CellMouseUp;
        public event EventHandler<GridAfterExpandEventArgs> AfterExpand;
        public event EventHandler<GridRowClickEventArgs> RowClick;
        public event EventHandler<GridRowDoubleClickEventArgs> RowDoubleClick;

        public void BeginUpdate() { _updating++; }
        public void EndUpdate() { if (_updating > 0) _updating--; ModelChanged(); }

        internal void OnCellValueChanged(GridCellValueChangedEventArgs e) => CellValueChanged?.Invoke(this, e);
        internal void OnRowsSorted(GridEventArgs e) => RowsSorted?.Invoke(this, e);
        internal void OnAfterExpand(GridAfterExpandEventArgs e) => AfterExpand?.Invoke(this, e);
        protected virtual void OnCellMouseUp(GridCellMouseEventArgs e) => CellMouseUp?.Invoke(this, e);

        protected override void OnContextMenuStripChanged(EventArgs e) { _view.ContextMenuStrip = ContextMenuStrip; base.OnContextMenuStripChanged(e); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        /// <summary>Marks the view stale; it is rebuilt from the model once the current work is done.</summary>
        internal void ModelChanged()
        {
            _dirty = true;
            if (_pending || _updating > 0 || !IsHandleCreated) return;
            _pending = true;
            BeginInvoke(new Action(Rebuild));
        }

        internal void Removed(GridContainer c)
        {
            var p = c.GridPanel ?? PrimaryGrid;
            if (p.ActiveRow == c || (c.Parent != null && p.ActiveRow != null && IsInside(p.ActiveRow, c))) p.SetActive(null, null);
            if (PrimaryGrid.ActiveRow == c) PrimaryGrid.SetActive(null, null);
        }

        private static bool IsInside(GridElement e, GridElement ancestor)
        {
            for (; e != null; e = e.Parent) if (e == ancestor) return true;
            return false;
        }

        private int Offset => PrimaryGrid.CheckBoxes ? 1 : 0;

        private void Rebuild()
        {
            _pending = false;
            if (!_dirty || _updating > 0) return;
            _dirty = false;
            _view.EndEdit();
            _syncing = true;
            try
            {
                var p = PrimaryGrid;
                foreach (var c in _shown) c.ViewIndex = -1;
                _shown.Clear();
                if (p.Columns.Count > 0 || p.CheckBoxes) Flatten(p, _shown);
                _view.SuspendLayout();
                _view.Rows.Clear();
                _view.Columns.Clear();
                if (p.CheckBoxes) _view.Columns.Add(new DataGridViewCheckBoxColumn { Width = 24, HeaderText = "" });
                // Only the primary panel's columns become view columns, and the rows of nested
                // panels are laid out under them. In SuperGrid, a nested panel shows its own
                // columns and header.
                foreach (var col in p.Columns)
                {
                    // A column's DisplayIndex and MinimumWidth are not carried over, so the
                    // columns show in collection order. SuperGrid orders columns by DisplayIndex.
                    var dc = new DataGridViewTextBoxColumn
                    {
                        HeaderText = col.HeaderText, Name = col.Name, Visible = col.Visible, Width = Math.Max(col.Width, 5),
                        ReadOnly = p.ReadOnly || !col.AllowEdit || col.ReadOnly, SortMode = DataGridViewColumnSortMode.Programmatic
                    };
                    if (col.AutoSizeMode == ColumnAutoSizeMode.Fill) dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    if (col.SortIndicator != SortIndicator.None)
                        dc.HeaderCell.SortGlyphDirection = col.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.Ascending;
                    _view.Columns.Add(dc);
                }
                _view.RowHeadersVisible = p.ShowRowHeaders;
                _view.ColumnHeadersVisible = p.ColumnHeader.Visible;
                _view.MultiSelect = p.MultiSelect;
                _view.SelectionMode = p.SelectionGranularity == SelectionGranularity.Cell ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                int off = Offset;
                foreach (var c in _shown)
                {
                    var values = new object[_view.Columns.Count];
                    // Every shown row gets a check box here, whatever its ShowCheckBox says.
                    // SuperGrid leaves the box off a row where ShowCheckBox is false.
                    if (off == 1) values[0] = c.Checked;
                    if (c is GridRow r)
                        for (int i = 0; i < r.Cells.Count && i + off < values.Length; i++) values[i + off] = r.Cells[i].Value;
                    c.ViewIndex = _view.Rows.Add(values);
                    var vr = _view.Rows[c.ViewIndex];
                    vr.Tag = c;
                    if (c is GridRow rr && rr.ReadOnly) vr.ReadOnly = true;
                }
                _view.ResumeLayout();
                ShowSelection(false);
            }
            finally { _syncing = false; }
        }

        private static void Flatten(GridContainer c, List<GridContainer> list)
        {
            foreach (var r in c.Rows)
            {
                if (!r.Visible) continue;
                if (r is GridPanel) { Flatten(r, list); continue; }
                list.Add(r);
                if (r.Expanded) Flatten(r, list);
            }
        }

        private static int Depth(GridContainer c)
        {
            int d = 0;
            for (var e = c.Parent; e != null; e = e.Parent) if (e is GridRow) d++;
            return d;
        }

        private static bool HasChildren(GridContainer c) => c.Rows.Count > 0;

        private GridPanel PanelOf(int viewRow) => viewRow >= 0 && viewRow < _shown.Count ? _shown[viewRow].GridPanel : PrimaryGrid;

        private GridCell CellAt(int viewRow, int viewCol)
        {
            if (viewRow < 0 || viewRow >= _shown.Count) return null;
            int i = viewCol - Offset;
            return _shown[viewRow] is GridRow r && i >= 0 && i < r.Cells.Count ? r.Cells[i] : null;
        }

        internal void ShowValue(GridCell cell)
        {
            var r = cell.GridRow;
            if (_dirty || r == null || r.ViewIndex < 0) return;
            int col = cell.ColumnIndex + Offset;
            if (col >= _view.Columns.Count) { ModelChanged(); return; }
            _syncing = true;
            try { _view.Rows[r.ViewIndex].Cells[col].Value = cell.Value; }
            finally { _syncing = false; }
        }

        internal void ShowChecked(GridContainer c)
        {
            if (_dirty || c.ViewIndex < 0 || Offset == 0) return;
            _syncing = true;
            try { _view.Rows[c.ViewIndex].Cells[0].Value = c.Checked; }
            finally { _syncing = false; }
        }

        /// <summary>Shows the model's selection in the view; raises SelectionChanged when asked.</summary>
        internal void ShowSelection(bool raise)
        {
            if (!_dirty)
            {
                bool was = _syncing;
                if (!was) _view.EndEdit();
                _syncing = true;
                try
                {
                    _view.ClearSelection();
                    foreach (var c in _shown)
                        if (c.Selected) _view.Rows[c.ViewIndex].Selected = true;
                    var active = PrimaryGrid.ActiveRow;
                    if (active != null && active.ViewIndex >= 0)
                    {
                        int col = PrimaryGrid.ActiveCell != null ? PrimaryGrid.ActiveCell.ColumnIndex + Offset : FirstVisibleColumn();
                        if (col >= 0 && col < _view.Columns.Count && _view.Columns[col].Visible)
                            _view.CurrentCell = _view.Rows[active.ViewIndex].Cells[col];
                        _view.Rows[active.ViewIndex].Selected = true;
                    }
                    else if (_view.CurrentCell != null && !_view.CurrentCell.Selected) _view.CurrentCell = null;
                }
                catch (InvalidOperationException) { }
                finally { _syncing = was; }
            }
            if (raise) SelectionChanged?.Invoke(this, new GridEventArgs(PrimaryGrid));
        }

        internal GridContainer RowAt(int x, int y)
        {
            int i = _view.HitTest(x, y).RowIndex;
            return i >= 0 && i < _shown.Count && !_dirty ? _shown[i] : null;
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn c in _view.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (_syncing) return;
            // The DataGridView picks a first cell of its own when bound; only the user's picks count.
            if (!_view.ContainsFocus && MouseButtons == MouseButtons.None)
            {
                if (IsHandleCreated) BeginInvoke(new Action(() => ShowSelection(false)));
                return;
            }
            GridPanel.ClearSelection(PrimaryGrid);
            foreach (DataGridViewRow vr in _view.Rows)
                if (vr.Selected || vr.Cells.Cast<DataGridViewCell>().Any(c => c.Selected)) ((GridContainer)vr.Tag).Selected = true;
            var cur = _view.CurrentCell;
            if (cur != null) PrimaryGrid.SetActive(_shown[cur.RowIndex], CellAt(cur.RowIndex, cur.ColumnIndex));
            else PrimaryGrid.SetActive(null, null);
            SelectionChanged?.Invoke(this, new GridEventArgs(PrimaryGrid));
        }

        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_syncing || e.RowIndex < 0 || e.RowIndex >= _shown.Count) return;
            object v = _view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (Offset == 1 && e.ColumnIndex == 0) { _shown[e.RowIndex].Checked = v is bool b && b; return; }
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null) cell.Value = v;
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shown.Count || (Offset == 1 && e.ColumnIndex == 0)) return;
            var c = _shown[e.RowIndex];
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            var col = cell?.GridColumn;
            bool ro = c.GridPanel != null && c.GridPanel.ReadOnly || col != null && (!col.AllowEdit || col.ReadOnly);
            // This stub applies only the Default and ReadOnly states. Of each style it uses only
            // the alignment, the text color and Color1. SuperGrid also uses the selected and
            // mouse-over states, images and the second background color.
            foreach (var vs in new[] { DefaultVisualStyles.CellStyles, c.GridPanel?.DefaultVisualStyles.CellStyles, col?.CellStyles, (c as GridRow)?.CellStyles, cell?.CellStyles })
            {
                if (vs == null) continue;
                Apply(vs.Default, e.CellStyle);
                if (ro) Apply(vs.ReadOnly, e.CellStyle);
            }
            if (e.ColumnIndex == FirstVisibleColumn() && (Depth(c) > 0 || HasChildren(c)))
            {
                // The +/- mark is drawn whatever ShowTreeButtons is set to. In SuperGrid, that
                // property decides whether expand buttons show.
                string mark = HasChildren(c) ? (c.Expanded ? "- " : "+ ") : "  ";
                e.Value = new string(' ', Depth(c) * 4) + mark + Convert.ToString(e.Value);
                e.FormattingApplied = true;
            }
        }

        private static void Apply(VisualStyle s, DataGridViewCellStyle cs)
        {
            if (s.Alignment != Alignment.NotSet) cs.Alignment = (DataGridViewContentAlignment)Enum.Parse(typeof(DataGridViewContentAlignment), s.Alignment.ToString());
            if (!s.TextColor.IsEmpty) cs.ForeColor = s.TextColor;
            if (!s.Background.Color1.IsEmpty) cs.BackColor = s.Background.Color1;
        }

        private void View_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shown.Count) return;
            var c = _shown[e.RowIndex];
            // A click on the +/- mark of the first column opens or closes the row.
            if (HasChildren(c) && e.ColumnIndex == FirstVisibleColumn() && e.X < Depth(c) * 16 + 20) { c.Expanded = !c.Expanded; return; }
            if (c is GridRow r) RowClick?.Invoke(this, new GridRowClickEventArgs(c.GridPanel, r, e));
        }

        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int i = e.ColumnIndex - Offset;
            if (i < 0 || i >= PrimaryGrid.Columns.Count) return;
            var col = PrimaryGrid.Columns[i];
            var args = new GridColumnHeaderClickEventArgs(PrimaryGrid, col);
            ColumnHeaderClick?.Invoke(this, args);
            if (args.Cancel || col.ColumnSortMode == ColumnSortMode.None) return;
            PrimaryGrid.SetSort(col, col.SortIndicator == SortIndicator.Ascending ? SortDirection.Descending : SortDirection.Ascending);
        }
    }
}
