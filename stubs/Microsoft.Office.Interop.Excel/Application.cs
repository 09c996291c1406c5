// Stand-in for Excel's Application, Workbooks and Window objects: an Excel that lives in memory. It keeps
// the open workbooks, the active workbook/sheet/selection, the copy/cut clipboard, the user's last edit
// (for Undo) and the right-click command bars, and raises the application events the add-in handles
// (when EnableEvents is on).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Holds Application's members (the real object model declares them on _Application too).</summary>
    public class _Application
    {
        /// <summary>
        /// Window handles here are counted up from a fixed start, so the first Application gets
        /// 0x20100 and each one after it 0x100 more; Excel's are handles the system gives out.
        /// </summary>
        private static int nextHwnd = 0x20000;

        internal readonly List<Workbook> books = new List<Workbook>();
        internal Workbook active;
        internal Range clip;
        internal bool clipCut;
        internal Shape clipShape;
        private Range undoRange;
        private string[,] undoFormulas;

        internal _Application()
        {
            Workbooks = new Workbooks((Application)this);
            Hwnd = nextHwnd += 0x100;
        }

        public Application Application => (Application)this;
        public object Parent => this;
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => active;
        public dynamic ActiveSheet => active?.activeSheet;
        public Range ActiveCell => active?.activeSheet?.ActiveCellRange;
        public dynamic Selection => active?.activeSheet?.SelectionRange;
        public Window ActiveWindow => active?.Window;
        public Windows Windows => new Windows(books.Select(b => b.Window));
        public Sheets Worksheets => active?.Worksheets;
        public Sheets Sheets => active?.Worksheets;
        public Range Cells => active?.activeSheet?.Cells;
        public Range Rows => active?.activeSheet?.Rows;
        public Range Columns => active?.activeSheet?.Columns;
        public CommandBars CommandBars { get; } = new CommandBars();

        public dynamic StatusBar { get; set; } = false;
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool Visible { get; set; }
        public bool Interactive { get; set; } = true;
        public bool UserControl { get; set; }
        public bool ShowWindowsInTaskbar { get; set; } = true;
        public bool IgnoreRemoteRequests { get; set; }
        public bool EditDirectlyInCell { get; set; } = true;
        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;
        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;
        public XlReferenceStyle ReferenceStyle { get; set; } = XlReferenceStyle.xlA1;
        public XlFileFormat DefaultSaveFormat { get; set; } = XlFileFormat.xlOpenXMLWorkbook;
        public int DataEntryMode { get; set; } = -4146;
        public int SheetsInNewWorkbook { get; set; } = 1;
        public string StandardFont { get; set; } = "Calibri";
        public double StandardFontSize { get; set; } = 11;
        public string Caption { get; set; } = "Microsoft Excel";
        /// <summary>
        /// This is fixed here; Excel reports the version that is installed.
        /// </summary>
        public string Version => "16.0";
        public int Hwnd { get; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; } = 1024;
        public double Height { get; set; } = 768;

        public XlCutCopyMode CutCopyMode
        {
            get => clip == null ? 0 : clipCut ? XlCutCopyMode.xlCut : XlCutCopyMode.xlCopy;
            set
            {
                if (value == 0)
                {
                    clip = null;
                }
            }
        }

        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;
        public event AppEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick;

        /// <summary>Formulas are worked out when read, so this only drops remembered results.</summary>
        public void Calculate()
        {
            books.ForEach(b => b.Touch());
        }

        /// <summary>Undoes the user's last edit (see Enter): its cells get back what they held. Changes made through
        /// the object model since then cleared Excel's undo list, and then there is nothing to undo.</summary>
        public void Undo()
        {
            Range range = undoRange;
            if (range == null)
            {
                return;
            }
            undoRange = null;
            Write(range, undoFormulas);
        }

        /// <summary>The user's edit, as typed into the cells from the top-left cell of At or pasted there as text
        /// (a row per line, a cell per tab): the cells take the texts as typed (a formula, number or text; null
        /// leaves a cell as it is), their old contents are kept for Undo, and SheetChange is raised.</summary>
        public void Enter(Range At, string[,] Texts)
        {
            Range range = new Range(At.ws, new Area(At.Row, At.Column, At.Row + Texts.GetLength(0) - 1, At.Column + Texts.GetLength(1) - 1));
            string[,] old = new string[Texts.GetLength(0), Texts.GetLength(1)];
            for (int r = 0; r < Texts.GetLength(0); r++)
            {
                for (int c = 0; c < Texts.GetLength(1); c++)
                {
                    old[r, c] = Texts[r, c] == null ? null : range.ws.FormulaAt(range.Row + r, range.Column + c);
                }
            }
            Write(range, Texts);
            undoRange = range;
            undoFormulas = old;
            if (EnableEvents)
            {
                SheetChange?.Invoke(range.ws, range);
            }
        }

        private static void Write(Range range, string[,] texts)
        {
            for (int r = 0; r < texts.GetLength(0); r++)
            {
                for (int c = 0; c < texts.GetLength(1); c++)
                {
                    if (texts[r, c] != null)
                    {
                        range.ws.WriteCell(range.Row + r, range.Column + c, texts[r, c]);
                    }
                }
            }
            range.wb.Edited();
        }

        /// <summary>
        /// Every workbook is marked saved and closed without saving, whatever DisplayAlerts says.
        /// Excel asks whether to save changed workbooks when alerts are on.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook wb in books.ToList())
            {
                wb.Saved = true;
                wb.Close(false);
            }
        }

        public void Save(object Filename = null)
        {
            active?.Save();
        }

        /// <summary>No macros exist in this Excel, so every macro name is unknown.</summary>
        public dynamic Run(object Macro, params object[] Args)
        {
            throw new COMException("Cannot run the macro '" + Macro + "'. The macro may not be available in this workbook.", unchecked((int)0x800A03EC));
        }

        public Range Intersect(Range Arg1, Range Arg2, params object[] Args)
        {
            Range result = Arg1;
            foreach (Range r in new[] { Arg2 }.Concat(Args.OfType<Range>()))
            {
                result = result?.IntersectWith(r);
            }
            return result;
        }

        public Range Union(Range Arg1, Range Arg2, params object[] Args)
        {
            Range result = Arg1;
            foreach (Range r in new[] { Arg2 }.Concat(Args.OfType<Range>()))
            {
                result = result.UnionWith(r);
            }
            return result;
        }

        /// <summary>Double-clicks the active cell: raises SheetBeforeDoubleClick; true when the cell may be edited.</summary>
        public bool DoubleClick()
        {
            Worksheet ws = active?.activeSheet;
            bool cancel = false;
            if (ws != null && EnableEvents)
            {
                SheetBeforeDoubleClick?.Invoke(ws, ws.ActiveCellRange, ref cancel);
            }
            return !cancel;
        }

        /// <summary>Right-clicks the selection: raises SheetBeforeRightClick; true when the menu may show.</summary>
        public bool RightClick()
        {
            Worksheet ws = active?.activeSheet;
            bool cancel = false;
            if (ws != null && EnableEvents)
            {
                SheetBeforeRightClick?.Invoke(ws, ws.SelectionRange, ref cancel);
            }
            return !cancel;
        }

        internal void Activate(Workbook wb)
        {
            if (active == wb)
            {
                return;
            }
            Workbook old = active;
            active = wb;
            if (EnableEvents)
            {
                if (old != null)
                {
                    WorkbookDeactivate?.Invoke(old);
                }
                if (wb != null)
                {
                    WorkbookActivate?.Invoke(wb);
                }
            }
        }

        internal void OnNewWorkbook(Workbook wb, bool opened)
        {
            books.Add(wb);
            if (EnableEvents)
            {
                if (opened)
                {
                    WorkbookOpen?.Invoke(wb);
                }
                else
                {
                    NewWorkbook?.Invoke(wb);
                }
            }
            Activate(wb);
        }

        internal bool OnBeforeClose(Workbook wb)
        {
            bool cancel = false;
            if (EnableEvents)
            {
                WorkbookBeforeClose?.Invoke(wb, ref cancel);
            }
            return !cancel;
        }

        internal bool OnBeforeSave(Workbook wb, bool saveAsUI)
        {
            bool cancel = false;
            if (EnableEvents)
            {
                WorkbookBeforeSave?.Invoke(wb, saveAsUI, ref cancel);
            }
            return !cancel;
        }

        internal void OnClosed(Workbook wb)
        {
            books.Remove(wb);
            if (clip != null && clip.ws.wb == wb)
            {
                clip = null;
            }
            if (active == wb)
            {
                active = null;
                Activate(books.LastOrDefault());
            }
        }

        internal void OnSheetActivate(Worksheet old, Worksheet ws)
        {
            if (EnableEvents)
            {
                if (old != null)
                {
                    SheetDeactivate?.Invoke(old);
                }
                SheetActivate?.Invoke(ws);
            }
        }

        internal void OnSheetChange(Range target)
        {
            undoRange = null;
            if (EnableEvents)
            {
                SheetChange?.Invoke(target.ws, target);
            }
        }

        internal void OnSelectionChange(Range target)
        {
            if (EnableEvents)
            {
                SheetSelectionChange?.Invoke(target.ws, target);
            }
        }
    }

    public class Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        private readonly Dictionary<string, int> newCount = new Dictionary<string, int>();

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Application Application => app;
        public object Parent => app;
        public int Count => app.books.Count;

        public Workbook this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return app.books.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(b.FullName, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
                }
                // A number outside 1..Count throws ArgumentOutOfRangeException here, while Excel
                // throws a COMException ("Subscript out of range") as it does for an unknown name.
                return app.books[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A new workbook; with a file name as Template, an unsaved copy of that file.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook wb;
            if (Template is string path)
            {
                wb = Workbook.Load(app, path);
                wb.SetUnsaved(Next(Path.GetFileNameWithoutExtension(path)));
            }
            else
            {
                wb = Workbook.Create(app, Next("Book"), Template == null || Template is System.Reflection.Missing ? app.SheetsInNewWorkbook : 1);
            }
            app.OnNewWorkbook(wb, false);
            return wb;
        }

        /// <summary>Book1, Book2, ...; a copy of a template is named after it: Quote1, Quote2, ...</summary>
        internal string Next(string stem)
        {
            newCount[stem] = newCount.TryGetValue(stem, out int n) ? n + 1 : 1;
            return stem + newCount[stem];
        }

        public Workbook Open(object Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string path = Path.GetFullPath((string)Filename);
            Workbook open = app.books.FirstOrDefault(b => string.Equals(b.FullName, path, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                open.Activate();
                return open;
            }
            Workbook wb = Workbook.Load(app, path);
            wb.ReadOnly = ReadOnly is bool ro && ro;
            app.OnNewWorkbook(wb, true);
            return wb;
        }

        public void Close()
        {
            foreach (Workbook wb in app.books.ToList())
            {
                wb.Close();
            }
        }

        public IEnumerator GetEnumerator() => app.books.ToList().GetEnumerator();
    }

    public class Windows : IEnumerable
    {
        private readonly List<Window> list;

        internal Windows(IEnumerable<Window> windows)
        {
            list = windows.ToList();
        }

        public int Count => list.Count;
        public Window this[object Index] => list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>The one window of a workbook: scroll position, zoom and view, and frozen panes.</summary>
    public class Window
    {
        private static int nextHwnd = 0x30000;
        private readonly Workbook wb;

        internal Window(Workbook wb)
        {
            this.wb = wb;
            Hwnd = nextHwnd += 0x10;
        }

        public Application Application => wb.app;
        public dynamic Parent => wb;
        public int Hwnd { get; }
        public string Caption => wb.Name;
        public int ScrollRow { get; set; } = 1;
        public int ScrollColumn { get; set; } = 1;
        public dynamic Zoom { get; set; } = 100;
        public XlWindowView View { get; set; } = XlWindowView.xlNormalView;
        public bool DisplayZeros { get; set; } = true;
        public bool DisplayGridlines { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Worksheet ActiveSheet => wb.activeSheet;
        public Range ActiveCell => wb.activeSheet?.ActiveCellRange;

        /// <summary>The cells a 40-row, 20-column window shows from the scroll position.</summary>
        public Range VisibleRange => new Range(wb.activeSheet, new Area(ScrollRow, ScrollColumn, ScrollRow + 39, ScrollColumn + 19));

        /// <summary>Freezes the rows above and the columns left of the active cell.</summary>
        public bool FreezePanes
        {
            get => wb.activeSheet?.Sh.PaneInformation?.IsFreezePane() == true;
            set
            {
                Worksheet ws = wb.activeSheet;
                ws.Sh.CreateFreezePane(value ? ws.actCol - 1 : 0, value ? ws.actRow - 1 : 0);
            }
        }

        /// <summary>Where the host shows the sheet's top-left corner on the screen, in pixels.</summary>
        public int ScreenX { get; set; }
        public int ScreenY { get; set; }

        /// <summary>
        /// This always counts 96 pixels per inch, so 150 points come out as ScreenX + 200; Excel
        /// uses the screen's own resolution.
        /// </summary>
        public int PointsToScreenPixelsX(int Points) => ScreenX + (int)Math.Round(Points * 96 / 72.0);
        public int PointsToScreenPixelsY(int Points) => ScreenY + (int)Math.Round(Points * 96 / 72.0);

        public void Activate() => wb.Activate();
    }
}
