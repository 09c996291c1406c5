// The host's part for the add-in, what Excel and Excel-DNA do and no more: starts Excel (the stand-in) and
// hands it to ExcelDnaUtil.Application, reads the add-in's .dna, loads its ExternalLibrary, creates its
// ribbon class, calls the ribbon's onLoad and presses ribbon controls by calling the callbacks the ribbon
// XML names. The window shows one button per ribbon control and a grid of the active sheet's cells (task
// panes open in windows of their own); with --press ID[,ID...] the controls are pressed in order without
// the window and the active sheet is printed.
//   ExcelHost.exe [workbook] [--press ID[,ID...]] [--save]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using Microsoft.Office.Core;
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

        public static Host Load(string dnaPath)
        {
            Host host = new Host { Application = new Excel.Application { Visible = true } };
            ExcelDnaUtil.Application = host.Application;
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

    /// <summary>Excel's window: the ribbon's controls as buttons, the sheet tabs, the active sheet's cells.</summary>
    public class HostWindow : Form
    {
        private readonly Host host;
        private readonly Dictionary<XElement, Button> buttons = new Dictionary<XElement, Button>();
        private readonly TabControl sheetTabs = new TabControl { Dock = DockStyle.Bottom, Height = 24 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersWidth = 50 };
        private readonly StatusStrip status = new StatusStrip();
        private bool showingSheets;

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
            grid.CellDoubleClick += (s, e) => { SelectCell(e.RowIndex, e.ColumnIndex); host.Application.DoubleClick(); ShowSheet(); };
            grid.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) RightClick(e.RowIndex, e.ColumnIndex); };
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
            // The add-in's background workers change cells and ribbon states too: the window shows them on its own thread.
            host.Invalidated += id => OnWindowThread(ShowRibbon);
            host.Application.SheetChange += (sh, target) => OnWindowThread(ShowSheet);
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

        private void ShowRibbon()
        {
            foreach (KeyValuePair<XElement, Button> b in buttons)
            {
                b.Value.Text = host.Label(b.Key);
                b.Value.Enabled = host.Enabled(b.Key);
                b.Value.Visible = host.Visible(b.Key);
            }
        }

        private void ShowSheet()
        {
            Excel.Workbook wb = host.Application.ActiveWorkbook;
            status.Items[1].Text = Convert.ToString(host.Application.StatusBar);
            showingSheets = true;
            sheetTabs.TabPages.Clear();
            grid.Rows.Clear();
            grid.Columns.Clear();
            if (wb != null)
            {
                Text = wb.Name + " - Excel (ExcelHost)";
                foreach (Excel.Worksheet s in wb.Worksheets)
                {
                    sheetTabs.TabPages.Add(new TabPage(s.Name) { Tag = s });
                    if (s == wb.ActiveSheet)
                        sheetTabs.SelectedIndex = sheetTabs.TabPages.Count - 1;
                }
                Excel.Worksheet ws = (Excel.Worksheet)wb.ActiveSheet;
                string[,] cells = Host.Cells(ws);
                int first = ws.UsedRange.Row;
                for (int c = 0; c < cells.GetLength(1); c++)
                    grid.Columns.Add("c" + c, ((Excel.Range)ws.Cells[1, c + 1]).get_Address(false, false).TrimEnd('1'));
                for (int r = 0; r < cells.GetLength(0); r++)
                {
                    int i = grid.Rows.Add(Enumerable.Range(0, cells.GetLength(1)).Select(c => (object)cells[r, c]).ToArray());
                    grid.Rows[i].HeaderCell.Value = (first + r).ToString();
                }
            }
            showingSheets = false;
        }

        private void SelectCell(int row, int column)
        {
            Excel.Worksheet ws = host.Application.ActiveSheet as Excel.Worksheet;
            if (ws == null || row < 0 || column < 0)
                return;
            ((Excel.Range)ws.Cells[ws.UsedRange.Row + row, column + 1]).Select();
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
}
