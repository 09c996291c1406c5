// The host's part for the add-in, what Excel and Excel-DNA do and no more: starts Excel (the stand-in) and
// hands it to ExcelDnaUtil.Application, reads the add-in's .dna, loads its ExternalLibrary, creates its
// ribbon class, calls the ribbon's onLoad and presses ribbon controls by calling the callbacks the ribbon
// XML names, and carries out the DDE commands the add-in sends to Excel. The window shows one button per
// ribbon control and a grid of the active sheet's cells, where the user types, double-clicks, right-clicks
// and presses Ctrl+X / Ctrl+C as in Excel (task panes open in windows of their own); with --press ID[,ID...]
// the controls are pressed in order without the window and the active sheet is printed.
//   ExcelHost.exe [workbook] [--press ID[,ID...]] [--save]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using Microsoft.Office.Core;
using NDde.Server;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string workbook = null, press = null;
            bool save = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--press" && i + 1 < args.Length)
                    press = args[++i];
                else if (args[i] == "--save")
                    save = true;
                else
                    workbook = args[i];
            }
            Application.EnableVisualStyles();
            Host host = Host.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAddIn4Scm.dna"));
            if (workbook != null)
                host.Application.Workbooks.Open(Path.GetFullPath(workbook));
            if (press == null)
            {
                Application.Run(new HostWindow(host));
            }
            else
            {
                foreach (string id in press.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    Console.WriteLine(host.Press(id) ? "pressed " + id : "disabled " + id);
                if (save)
                    host.Application.ActiveWorkbook?.Save();
                Console.Write(host.ActiveSheetText());
            }
            host.Shutdown();
            return 0;
        }
    }

    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, string tag)
        {
            Id = id;
            Tag = tag;
        }

        public string Id { get; }
        public string Tag { get; }
        public object Context => null;
    }

    /// <summary>Excel with the add-in loaded: the ribbon object, its XML, and the calls Office makes on it.</summary>
    public class Host : IRibbonUI
    {
        public Excel.Application Application { get; private set; }
        public ExcelRibbon Ribbon { get; private set; }
        public XElement CustomUI { get; private set; }
        public string ActiveTab { get; private set; }

        /// <summary>Raised when the add-in asks the ribbon to ask again (null: every control).</summary>
        public event Action<string> Invalidated;

        /// <summary>Raised for the DDE commands that act on Excel's window: "Esc" and "APP.Activate".</summary>
        public event Action<string> WindowCommand;

        public static Host Load(string dnaPath)
        {
            Host host = new Host { Application = new Excel.Application { Visible = true } };
            ExcelDnaUtil.Application = host.Application;
            new ExcelDdeServer(host).Register();
            ExcelRibbon.DnaFolder = Path.GetDirectoryName(dnaPath);
            foreach (XElement library in XDocument.Load(dnaPath).Root.Elements("ExternalLibrary"))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(ExcelRibbon.DnaFolder, (string)library.Attribute("Path")));
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                Type ribbonType = types.FirstOrDefault(t => typeof(ExcelRibbon).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
                if (ribbonType != null)
                    host.Ribbon = (ExcelRibbon)Activator.CreateInstance(ribbonType);
            }
            Array custom = new object[0];
            host.Ribbon.OnConnection(host.Application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            host.CustomUI = XElement.Parse(host.Ribbon.GetCustomUI(host.Ribbon.GetType().FullName));
            string onLoad = (string)host.CustomUI.Attribute("onLoad");
            if (onLoad != null)
                host.Call(onLoad, host);
            host.Ribbon.OnStartupComplete(ref custom);
            return host;
        }

        /// <summary>The controls that run something (onAction), in ribbon order.</summary>
        public IEnumerable<XElement> Buttons => CustomUI.Descendants().Where(e => e.Attribute("onAction") != null);

        public IEnumerable<XElement> Groups => CustomUI.Descendants().Where(e => e.Name.LocalName == "group");

        public XElement Find(string id) => CustomUI.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == id);

        public object Call(string callback, params object[] args)
        {
            MethodInfo method = Ribbon.GetType().GetMethods().First(m => m.Name == callback && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(Ribbon, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private string Attr(XElement control, string name, string getter)
        {
            if (control.Attribute(getter) != null)
                return Convert.ToString(Call((string)control.Attribute(getter), new RibbonControl((string)control.Attribute("id"), (string)control.Attribute("tag"))));
            return (string)control.Attribute(name);
        }

        /// <summary>A control can be used when it and every control holding it are enabled and visible.</summary>
        public bool Enabled(XElement control) => control.AncestorsAndSelf().All(e => Attr(e, "enabled", "getEnabled") != "False" && Attr(e, "enabled", "getEnabled") != "false");

        public bool Visible(XElement control) => control.AncestorsAndSelf().All(e => Attr(e, "visible", "getVisible") != "False" && Attr(e, "visible", "getVisible") != "false");

        public string Label(XElement control) => (Attr(control, "label", "getLabel") ?? (string)control.Attribute("id")).Trim();

        /// <summary>Clicks a ribbon control; false when it is disabled or hidden (Office ignores the click).</summary>
        public bool Press(string id)
        {
            XElement control = Find(id) ?? throw new ArgumentException("no ribbon control " + id);
            if (!Enabled(control) || !Visible(control))
                return false;
            Call((string)control.Attribute("onAction"), new RibbonControl(id, (string)control.Attribute("tag")));
            return true;
        }

        public void Invalidate() => Invalidated?.Invoke(null);

        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(ControlID);

        public void ActivateTab(string ControlID) => ActiveTab = ControlID;

        /// <summary>Closing Excel: the add-in's shutdown calls.</summary>
        public void Shutdown()
        {
            Array custom = new object[0];
            Ribbon.OnBeginShutdown(ref custom);
            Ribbon.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        /// <summary>
        /// Carries out one of Excel's DDE commands on the active workbook: SELECT("R1C1") or SELECT("R1C1:R2C2"),
        /// PASTE (the clipboard's text, a row per line and a cell per tab, as the user's paste; else the cells
        /// copied or cut in Excel), CLEAR (the selection's contents), EDIT.DELETE() (the selection, whole rows as
        /// Excel does), ESC and APP.ACTIVATE (for the window). False for a command it does not know.
        /// </summary>
        public bool Execute(string command)
        {
            Excel.Worksheet ws = Application.ActiveSheet as Excel.Worksheet;
            Excel.Range selection = Application.Selection as Excel.Range;
            Match select = Regex.Match(command, @"^SELECT\(""R(\d+)C(\d+)(?::R(\d+)C(\d+))?""\)$", RegexOptions.IgnoreCase);
            Func<int, int> number = g => int.Parse(select.Groups[select.Groups[g].Success ? g : g - 2].Value);
            if (select.Success && ws != null)
            {
                ws.Range[ws.Cells[number(1), number(2)], ws.Cells[number(3), number(4)]].Select();
                return true;
            }
            switch (command.ToUpperInvariant())
            {
                case "PASTE" when selection != null && Clipboard.ContainsText():
                    string[][] rows = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n').Select(l => l.Split('\t')).ToArray();
                    string[,] texts = new string[rows.Length, rows.Max(r => r.Length)];
                    for (int r = 0; r < rows.Length; r++)
                        for (int c = 0; c < rows[r].Length; c++)
                            texts[r, c] = rows[r][c];
                    Application.Enter((Excel.Range)selection.Cells[1, 1], texts);
                    return true;
                case "PASTE" when ws != null:
                    ws.Paste();
                    return true;
                case "CLEAR" when selection != null:
                    string[,] blank = new string[selection.Rows.Count, selection.Columns.Count];
                    for (int r = 0; r < blank.GetLength(0); r++)
                        for (int c = 0; c < blank.GetLength(1); c++)
                            blank[r, c] = "";
                    Application.Enter(selection, blank);
                    return true;
                case "EDIT.DELETE()" when selection != null:
                    selection.Delete();
                    return true;
                case "ESC":
                case "APP.ACTIVATE":
                    WindowCommand?.Invoke(command);
                    return true;
            }
            return false;
        }

        /// <summary>The active workbook's sheets and the active sheet's used cells as shown (row by row, tab-separated).</summary>
        public string ActiveSheetText()
        {
            Excel.Workbook wb = Application.ActiveWorkbook;
            if (wb == null)
                return "(no workbook)" + Environment.NewLine;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("workbook: " + wb.FullName);
            sb.AppendLine("sheets: " + string.Join(" | ", wb.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name)));
            Excel.Worksheet ws = (Excel.Worksheet)wb.ActiveSheet;
            sb.AppendLine("active sheet: " + ws.Name);
            string[,] cells = Cells(ws);
            for (int r = 0; r < cells.GetLength(0); r++)
            {
                string[] row = Enumerable.Range(0, cells.GetLength(1)).Select(c => cells[r, c]).ToArray();
                if (row.Any(t => t != ""))
                    sb.AppendLine((ws.UsedRange.Row + r) + ": " + string.Join("\t", row).TrimEnd('\t'));
            }
            return sb.ToString();
        }

        public static string[,] Cells(Excel.Worksheet ws)
        {
            Excel.Range used = ws.UsedRange;
            int rows = used.Row + used.Rows.Count - 1, columns = used.Column + used.Columns.Count - 1;
            string[,] cells = new string[rows - used.Row + 1, columns];
            for (int r = used.Row; r <= rows; r++)
                for (int c = 1; c <= columns; c++)
                    cells[r - used.Row, c - 1] = Convert.ToString(((Excel.Range)ws.Cells[r, c]).Text) ?? "";
            return cells;
        }
    }

    /// <summary>Excel's DDE service ("EXCEL"): carries out each [command] of what a client executes.</summary>
    public class ExcelDdeServer : DdeServer
    {
        private readonly Host host;

        public ExcelDdeServer(Host host) : base("EXCEL")
        {
            this.host = host;
        }

        protected override ExecuteResult OnExecute(DdeConversation conversation, string command)
        {
            foreach (Match m in Regex.Matches(command, @"\[([^\]]*)\]"))
                if (!host.Execute(m.Groups[1].Value))
                    return ExecuteResult.NotProcessed;
            return ExecuteResult.Processed;
        }
    }

    /// <summary>Excel's window: the ribbon's controls as buttons, the sheet tabs, the active sheet's cells.</summary>
    public class HostWindow : Form
    {
        private readonly Host host;
        private readonly Dictionary<XElement, Button> buttons = new Dictionary<XElement, Button>();
        private readonly TabControl sheetTabs = new TabControl { Dock = DockStyle.Bottom, Height = 24 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 50 };
        private readonly StatusStrip status = new StatusStrip();
        private bool showingSheets, showPending;
        private string editing;

        public HostWindow(Host host)
        {
            this.host = host;
            Text = "Excel (ExcelHost)";
            Size = new Size(1200, 800);
            FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (XElement group in host.Groups)
            {
                // Columns of four buttons; the group takes the size of its columns.
                FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Location = new Point(3, 16) }, column = null;
                foreach (XElement control in group.Descendants().Where(e => e.Attribute("onAction") != null))
                {
                    if (column == null || column.Controls.Count == 4)
                    {
                        column = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
                        panel.Controls.Add(column);
                    }
                    Button button = new Button { AutoSize = true, Tag = control };
                    button.Click += (s, e) => Press((string)control.Attribute("id"));
                    buttons[control] = button;
                    column.Controls.Add(button);
                }
                GroupBox box = new GroupBox { Text = host.Label(group), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Tag = group };
                box.Controls.Add(panel);
                ribbon.Controls.Add(box);
            }
            ToolStripButton saveButton = new ToolStripButton("保存");
            saveButton.Click += (s, e) => { host.Application.ActiveWorkbook?.Save(); ShowSheet(); };
            status.Items.Add(saveButton);
            status.Items.Add(new ToolStripStatusLabel());
            // Excel's close of the workbook, its changes not saved (as answering 不保存).
            ToolStripButton closeButton = new ToolStripButton("关闭");
            closeButton.Click += (s, e) => { host.Application.ActiveWorkbook?.Close(false); ShowSheet(); };
            status.Items.Add(closeButton);
            grid.CellClick += (s, e) => SelectCell(e.RowIndex, e.ColumnIndex);
            // Excel's double-click: the sheet event, then editing in the cell unless the add-in took it.
            grid.CellDoubleClick += (s, e) =>
            {
                SelectCell(e.RowIndex, e.ColumnIndex);
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && host.Application.DoubleClick())
                    Edit(null);
                else
                    ShowSheet();
            };
            grid.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) RightClick(e.RowIndex, e.ColumnIndex); };
            // A character typed on a cell starts editing it with that character, F2 with what it holds.
            grid.KeyPress += (s, e) => e.Handled = !char.IsControl(e.KeyChar) && !grid.IsCurrentCellInEditMode && Edit(e.KeyChar.ToString());
            grid.KeyDown += (s, e) => e.Handled = e.KeyCode == Keys.F2 && !grid.IsCurrentCellInEditMode && Edit(null);
            // Typing into a cell: it shows its formula while edited; the text typed goes to Excel as the user's edit.
            grid.CellBeginEdit += (s, e) =>
            {
                SelectCell(e.RowIndex, e.ColumnIndex);
                editing = Convert.ToString(((Excel.Range)host.Application.ActiveCell).Formula);
                grid[e.ColumnIndex, e.RowIndex].Value = editing;
            };
            grid.CellEndEdit += (s, e) =>
            {
                string typed = Convert.ToString(grid[e.ColumnIndex, e.RowIndex].Value) ?? "", old = editing;
                Excel.Range cell = host.Application.ActiveCell;
                editing = null;
                // Once the grid is done with the key that ended the edit (the add-in's work may show the sheet anew).
                BeginInvoke((Action)(() =>
                {
                    grid.ReadOnly = true;
                    if (typed != old && cell != null)
                        host.Application.Enter(cell, new[,] { { typed } });
                    ShowSheet();
                }));
            };
            sheetTabs.SelectedIndexChanged += (s, e) =>
            {
                if (showingSheets || sheetTabs.SelectedTab == null)
                    return;
                ((Excel.Worksheet)sheetTabs.SelectedTab.Tag).Activate();
                ShowSheet();
            };
            Controls.Add(grid);
            Controls.Add(sheetTabs);
            Controls.Add(ribbon);
            Controls.Add(status);
            // The add-in's background workers change cells and ribbon states too: the window shows them on its own
            // thread, once the change is done.
            Action<string> invalidated = id => OnWindowThread(ShowRibbon);
            Excel.AppEvents_SheetChangeEventHandler changed = (sh, target) => ShowSheetLater();
            Excel.AppEvents_SheetActivateEventHandler activated = sh => ShowSheetLater();
            Excel.AppEvents_WorkbookActivateEventHandler opened = wb => ShowSheetLater();
            Action<string> command = WindowCommand;
            EventHandler idle = (s, e) => FocusLeftHidden();
            host.Invalidated += invalidated;
            host.Application.SheetChange += changed;
            host.Application.SheetActivate += activated;
            host.Application.WorkbookActivate += opened;
            host.WindowCommand += command;
            Application.Idle += idle;
            FormClosed += (s, e) =>
            {
                Application.Idle -= idle;
                host.Invalidated -= invalidated;
                host.Application.SheetChange -= changed;
                host.Application.SheetActivate -= activated;
                host.Application.WorkbookActivate -= opened;
                host.WindowCommand -= command;
            };
            Shown += (s, e) => X11.Activate(this);
            // Clicking Excel's window activates it and gives the sheet the focus again, taken from a box the add-in
            // laid over a cell (Mono's grid keeps its place as the window's active control and asks for no focus).
            grid.MouseDown += (s, e) =>
            {
                X11.Activate(this);
                grid.Focus();
            };
            ShowRibbon();
            ShowSheet();
        }

        private void Press(string id)
        {
            try
            {
                host.Press(id);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), id);
            }
            ShowRibbon();
            ShowSheet();
        }

        private void OnWindowThread(Action show)
        {
            if (InvokeRequired)
                BeginInvoke(show);
            else
                show();
        }

        /// <summary>Starts editing the current cell: with the character typed, or (null) with what it holds. The grid
        /// is read-only otherwise, as Mono's grid would start editing on any letter key, Ctrl+X too.</summary>
        private bool Edit(string typed)
        {
            grid.ReadOnly = false;
            if (!grid.BeginEdit(typed == null))
            {
                grid.ReadOnly = true;
                return false;
            }
            if (typed != null && grid.EditingControl is TextBox box)
            {
                box.Text = typed;
                box.SelectionStart = typed.Length;
            }
            return true;
        }

        /// <summary>Windows gives the focus back to Excel's window when the window holding it hides (the add-in's box
        /// over a cell after Return): Mono with no window manager leaves it in the hidden window.</summary>
        private void FocusLeftHidden()
        {
            if (Visible && Application.OpenForms.Cast<Form>().Any(f => f != this && !f.Visible && f.ContainsFocus))
                grid.Focus();
        }

        private void ShowSheetLater()
        {
            if (showPending || !IsHandleCreated)
                return;
            showPending = true;
            BeginInvoke((Action)(() => { showPending = false; ShowSheet(); }));
        }

        /// <summary>Excel's Esc leaves the cell being edited; APP.Activate brings Excel's window to the front.</summary>
        private void WindowCommand(string command)
        {
            OnWindowThread(() =>
            {
                if (command.Equals("Esc", StringComparison.OrdinalIgnoreCase) && grid.IsCurrentCellInEditMode)
                    grid.CancelEdit();
                else if (command.Equals("APP.Activate", StringComparison.OrdinalIgnoreCase))
                    Activate();
            });
        }

        /// <summary>Excel's Ctrl+X and Ctrl+C on the cells (the add-in sends them too): the selection is cut or copied.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == (Keys.Control | Keys.X) || keyData == (Keys.Control | Keys.C)) && !grid.IsCurrentCellInEditMode && host.Application.Selection is Excel.Range selection)
            {
                if (keyData == (Keys.Control | Keys.X))
                    selection.Cut();
                else
                    selection.Copy();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ShowRibbon()
        {
            foreach (KeyValuePair<XElement, Button> b in buttons)
            {
                b.Value.Text = host.Label(b.Key);
                b.Value.Enabled = host.Enabled(b.Key);
                b.Value.Visible = host.Visible(b.Key);
            }
        }

        /// <summary>Shows the workbook's sheets and the active sheet's cells (in Excel's sizes), keeping the scroll
        /// position, with Excel's active cell as the current cell. The tabs are made again only when the sheets
        /// changed, so the focus stays where it is (on a box the add-in opened over a cell, say).</summary>
        public void ShowSheet()
        {
            Excel.Workbook wb = host.Application.ActiveWorkbook;
            status.Items[1].Text = Convert.ToString(host.Application.StatusBar);
            showingSheets = true;
            int scrollRow = grid.FirstDisplayedScrollingRowIndex, scrollColumn = grid.HorizontalScrollingOffset;
            List<Excel.Worksheet> sheets = wb == null ? new List<Excel.Worksheet>() : wb.Worksheets.Cast<Excel.Worksheet>().ToList();
            if (!sheets.Select(t => t.Name).SequenceEqual(sheetTabs.TabPages.Cast<TabPage>().Select(t => t.Text)) || sheets.Where((t, i) => sheetTabs.TabPages[i].Tag != t).Any())
            {
                sheetTabs.TabPages.Clear();
                foreach (Excel.Worksheet t in sheets)
                    sheetTabs.TabPages.Add(new TabPage(t.Name) { Tag = t });
            }
            Excel.Worksheet ws = (Excel.Worksheet)wb?.ActiveSheet;
            string[,] cells = ws == null ? new string[0, 0] : Host.Cells(ws);
            // Cells of the same number are shown again in place: Mono's grid scrolls elsewhere when its rows are made
            // anew (its FirstDisplayedScrollingRowIndex keeps no position), away from a box the add-in laid over a cell.
            if (grid.RowCount != cells.GetLength(0) || grid.ColumnCount != cells.GetLength(1))
            {
                grid.Rows.Clear();
                grid.Columns.Clear();
            }
            if (wb != null)
            {
                Text = wb.Name + " - Excel (ExcelHost)";
                sheetTabs.SelectedIndex = sheets.IndexOf(ws);
                int first = ws.UsedRange.Row;
                for (int c = 0; c < cells.GetLength(1); c++)
                {
                    Excel.Range column = (Excel.Range)ws.Columns[c + 1];
                    if (c == grid.ColumnCount)
                    {
                        grid.Columns.Add("c" + c, ((Excel.Range)ws.Cells[1, c + 1]).get_Address(false, false).TrimEnd('1'));
                        grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    grid.Columns[c].Width = Math.Max(5, Pixels(column.Width));
                    grid.Columns[c].Visible = Pixels(column.Width) > 0;
                }
                for (int r = 0; r < cells.GetLength(0); r++)
                {
                    Excel.Range row = (Excel.Range)ws.Rows[first + r];
                    if (r == grid.RowCount)
                        grid.Rows.Add();
                    grid.Rows[r].SetValues(Enumerable.Range(0, cells.GetLength(1)).Select(c => (object)cells[r, c]).ToArray());
                    grid.Rows[r].HeaderCell.Value = (first + r).ToString();
                    grid.Rows[r].Height = Math.Max(3, Pixels(row.Height));
                    grid.Rows[r].Visible = Pixels(row.Height) > 0;
                }
                Excel.Range active = host.Application.ActiveCell;
                int activeRow = active.Row - first, activeColumn = active.Column - 1;
                if (activeRow >= 0 && activeRow < grid.RowCount && activeColumn < grid.ColumnCount && grid.Rows[activeRow].Visible && grid.Columns[activeColumn].Visible)
                    grid.CurrentCell = grid[activeColumn, activeRow];
                if (scrollRow >= 0 && scrollRow < grid.RowCount && grid.Rows[scrollRow].Visible)
                    grid.FirstDisplayedScrollingRowIndex = scrollRow;
                grid.HorizontalScrollingOffset = scrollColumn;
            }
            showingSheets = false;
            PlaceSheet();
        }

        /// <summary>Points to screen pixels (96 dpi at 100%).</summary>
        private static int Pixels(object points) => (int)Math.Round(Convert.ToDouble(points) * 96 / 72);

        /// <summary>Tells Excel's window where the sheet's top-left corner is on the screen (from the current cell),
        /// so that the add-in can place its box over a cell.</summary>
        private void PlaceSheet()
        {
            Excel.Range cell = host.Application.ActiveCell;
            if (cell == null || grid.CurrentCell == null)
                return;
            Rectangle shown = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex, false);
            Point screen = grid.PointToScreen(shown.Location);
            host.Application.ActiveWindow.ScreenX = screen.X - Pixels(cell.Left);
            host.Application.ActiveWindow.ScreenY = screen.Y - Pixels(cell.Top);
        }

        private void SelectCell(int row, int column)
        {
            Excel.Worksheet ws = host.Application.ActiveSheet as Excel.Worksheet;
            if (ws == null || row < 0 || column < 0 || showingSheets)
                return;
            ((Excel.Range)ws.Cells[ws.UsedRange.Row + row, column + 1]).Select();
            PlaceSheet();
            ShowRibbon();
        }

        /// <summary>Excel's right-click: the sheet event, then the Cell menu as the add-in left it.</summary>
        private void RightClick(int row, int column)
        {
            SelectCell(row, column);
            if (!host.Application.RightClick())
                return;
            ContextMenuStrip menu = new ContextMenuStrip();
            AddItems(menu.Items, host.Application.CommandBars["Cell"].Controls);
            menu.Show(Cursor.Position);
        }

        private void AddItems(ToolStripItemCollection items, CommandBarControls controls)
        {
            foreach (CommandBarControl control in controls)
            {
                if (!control.Visible)
                    continue;
                ToolStripMenuItem item = new ToolStripMenuItem(control.Caption) { Enabled = control.Enabled };
                if (control is CommandBarPopup popup)
                    AddItems(item.DropDownItems, popup.Controls);
                else
                    item.Click += (s, e) => { control.Execute(); ShowSheet(); };
                items.Add(item);
            }
        }
    }

    /// <summary>
    /// Under X with no window manager (Xvfb) no window is made the active one, so Mono's SendKeys (the add-in's
    /// Ctrl+X) has nowhere to go: when Excel's window is shown or clicked, the host marks it active on the root
    /// window as a window manager does (_NET_ACTIVE_WINDOW, which Mono follows).
    /// </summary>
    internal static class X11
    {
        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int elements);

        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        private static IntPtr display;

        public static void Activate(Form form)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            if (display == IntPtr.Zero)
                display = XOpenDisplay(IntPtr.Zero);
            IntPtr window = form.Handle;
            // Type WINDOW (33), 32-bit items, replacing the old value.
            XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref window, 1);
            XFlush(display);
        }
    }
}
