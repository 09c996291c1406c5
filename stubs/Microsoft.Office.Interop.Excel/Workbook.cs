// Stand-in for Excel's Workbook, Sheets and Names objects. A workbook is an NPOI workbook (XSSF for .xlsx,
// HSSF for .xls): Open reads the file with NPOI, Save/SaveAs write it with NPOI. The worksheets' custom
// properties go where Excel keeps them in an .xlsx file (a customPr entry in the sheet pointing at a
// customProperty part holding the text), so files of and for Excel keep them; in an .xls file they go to
// the file's custom document properties as "XLSHEETPROP:<sheet>:<order>:<name>".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using NPOI.HPSF;
using NPOI.OpenXml4Net.OPC;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private const string SheetPropPrefix = "XLSHEETPROP:";

        internal readonly Application app;
        internal IWorkbook Book;
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        internal Worksheet activeSheet;
        internal readonly Dictionary<string, ICellStyle> styleCache = new Dictionary<string, ICellStyle>();
        internal Calc calc;
        internal readonly DataFormatter formatter = new DataFormatter(System.Globalization.CultureInfo.CurrentCulture);
        private string fullName;
        private string name;

        private Workbook(Application app, IWorkbook book)
        {
            this.app = app;
            Book = book;
            Window = new Window(this);
            calc = new Calc(this);
        }

        internal static Workbook Create(Application app, string name, int sheetCount)
        {
            Workbook wb = new Workbook(app, new XSSFWorkbook()) { name = name };
            for (int i = 1; i <= sheetCount; i++)
            {
                wb.sheets.Add(new Worksheet(wb, wb.Book.CreateSheet("Sheet" + i)));
            }
            wb.activeSheet = wb.sheets.FirstOrDefault();
            wb.Saved = true;
            return wb;
        }

        internal static Workbook Load(Application app, string path)
        {
            path = System.IO.Path.GetFullPath(path);
            IWorkbook book;
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
            {
                book = WorkbookFactory.Create(ms);
            }
            Workbook wb = new Workbook(app, book) { fullName = path, name = System.IO.Path.GetFileName(path) };
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                wb.sheets.Add(new Worksheet(wb, book.GetSheetAt(i)));
            }
            wb.ReadSheetProperties();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                foreach (IRow row in book.GetSheetAt(i))
                {
                    foreach (ICell cell in row)
                    {
                        if (cell.CellType == CellType.Formula)
                        {
                            wb.LearnFunctions(cell.CellFormula, i);
                        }
                    }
                }
            }
            wb.activeSheet = wb.sheets[Math.Min(Math.Max(book.ActiveSheetIndex, 0), wb.sheets.Count - 1)];
            wb.Saved = true;
            return wb;
        }

        private readonly HashSet<string> userFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Makes functions the formula calls that Excel does not know (macros of the workbook or an add-in)
        /// known to NPOI, so their formulas parse and move with their cells; they work out as #NAME?, as in an Excel
        /// that lacks them.</summary>
        internal void LearnFunctions(string formula, int sheetIndex)
        {
            for (int tries = 0; tries < 20; tries++)
            {
                try
                {
                    calc.Parse(formula, sheetIndex);
                    return;
                }
                catch (FormulaParseException e)
                {
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(e.Message, "^Name '(.+)' is completely unknown");
                    if (!m.Success || !userFunctions.Add(m.Groups[1].Value))
                    {
                        return;
                    }
                    Book.AddToolPack(new NPOI.SS.Formula.Udf.DefaultUDFFinder(new[] { m.Groups[1].Value }, new NPOI.SS.Formula.Functions.FreeRefFunction[] { new UnknownFunction() }));
                }
            }
        }

        private class UnknownFunction : NPOI.SS.Formula.Functions.FreeRefFunction
        {
            public NPOI.SS.Formula.Eval.ValueEval Evaluate(NPOI.SS.Formula.Eval.ValueEval[] args, OperationEvaluationContext ec) => NPOI.SS.Formula.Eval.ErrorEval.NAME_INVALID;
        }

        internal void SetUnsaved(string newName)
        {
            fullName = null;
            name = newName;
        }

        public Application Application => app;
        public dynamic Parent => app;
        public string Name => name;
        public string FullName => fullName ?? name;
        public string Path => fullName == null ? "" : System.IO.Path.GetDirectoryName(fullName);
        public bool Saved { get; set; }
        public bool ReadOnly { get; internal set; }
        public Window Window { get; }
        public Windows Windows => new Windows(new[] { Window });
        public Sheets Worksheets => new Worksheets(this);
        public Sheets Sheets => new Worksheets(this);
        public dynamic ActiveSheet => activeSheet;
        public Names Names => new Names(this);
        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        public event WorkbookEvents_BeforeSaveEventHandler BeforeSave;

        internal bool IsXlsx => Book is XSSFWorkbook;
        internal int MaxRows => IsXlsx ? 1048576 : 65536;
        internal int MaxColumns => IsXlsx ? 16384 : 256;

        internal IFormulaParsingWorkbook ParsingBook => IsXlsx ? (IFormulaParsingWorkbook)XSSFEvaluationWorkbook.Create(Book) : HSSFEvaluationWorkbook.Create(Book);

        /// <summary>Marks the workbook changed and drops remembered formula results.</summary>
        internal void Touch()
        {
            Saved = false;
            calc.Clear();
        }

        /// <summary>A change made to the cells: besides Touch, it ends copy/cut mode, as editing does in Excel.</summary>
        internal void Edited()
        {
            Touch();
            app.clip = null;
            app.clipShape = null;
        }

        public void Activate()
        {
            app.Activate(this);
        }

        public void Save()
        {
            if (!app.OnBeforeSave(this, false) || !RaiseBeforeSave(false))
            {
                return;
            }
            Write(fullName ?? System.IO.Path.Combine(Environment.CurrentDirectory, name + (IsXlsx ? ".xlsx" : ".xls")), true);
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (!app.OnBeforeSave(this, true) || !RaiseBeforeSave(true))
            {
                return;
            }
            // Only Filename and FileFormat are used in this stub. Password, CreateBackup and the
            // other arguments are ignored, while Excel applies them. A FileFormat other than the
            // .xls ones, such as xlCSV, still writes an .xlsx workbook here, unlike Excel, which
            // writes that format.
            string path = Filename as string ?? FullName;
            bool xls = FileFormat is XlFileFormat f ? f == XlFileFormat.xlExcel8 || f == XlFileFormat.xlWorkbookNormal
                : string.Equals(System.IO.Path.GetExtension(path), ".xls", StringComparison.OrdinalIgnoreCase);
            if (xls == IsXlsx)
            {
                ConvertTo(xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook());
            }
            Write(path, true);
        }

        public void SaveCopyAs(object Filename)
        {
            Write((string)Filename, false);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            bool cancel = false;
            BeforeClose?.Invoke(ref cancel);
            if (cancel || !app.OnBeforeClose(this))
            {
                return;
            }
            // With SaveChanges omitted, this stub drops the changes without a prompt; Excel asks
            // the user when the workbook has unsaved changes and alerts are on.
            if (SaveChanges is bool save && save)
            {
                if (Filename is string path)
                {
                    SaveAs(path);
                }
                else
                {
                    Save();
                }
            }
            app.OnClosed(this);
        }

        /// <summary>No printer is attached to this Excel; printing does nothing.</summary>
        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null)
        {
        }

        /// <summary>
        /// Does nothing in this stub, unlike Excel, which shows the print preview.
        /// </summary>
        public void PrintPreview(object EnableChanges = null)
        {
        }

        private bool RaiseBeforeSave(bool saveAsUI)
        {
            bool cancel = false;
            BeforeSave?.Invoke(saveAsUI, ref cancel);
            return !cancel;
        }

        private void Write(string path, bool rename)
        {
            path = System.IO.Path.GetFullPath(path);
            calc.StoreResults();
            WriteSheetProperties();
            Book.SetActiveSheet(sheets.IndexOf(activeSheet));
            using (MemoryStream ms = new MemoryStream())
            {
                Book.Write(ms);
                File.WriteAllBytes(path, ms.ToArray());
            }
            if (rename)
            {
                fullName = path;
                name = System.IO.Path.GetFileName(path);
                Saved = true;
                calc.Clear();
            }
        }

        private const string CustomPropertyType = "application/vnd.openxmlformats-officedocument.spreadsheetml.customProperty";
        private const string CustomPropertyRelation = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customProperty";

        /// <summary>Reads the sheets' custom properties from the file.</summary>
        private void ReadSheetProperties()
        {
            if (Book is XSSFWorkbook)
            {
                foreach (Worksheet ws in sheets)
                {
                    XSSFSheet x = (XSSFSheet)ws.Sh;
                    PackagePart part = x.GetPackagePart();
                    foreach (CT_CustomProperty cp in Worksheet.CT(x).customProperties?.customPr ?? new List<CT_CustomProperty>())
                    {
                        PackageRelationship rel = part.GetRelationship(cp.id);
                        if (rel == null)
                        {
                            continue;
                        }
                        using (Stream data = part.GetRelatedPart(rel).GetInputStream())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            data.CopyTo(ms);
                            ws.CustomProperties.list.Add(new CustomProperty(cp.name, Encoding.Unicode.GetString(ms.ToArray()).TrimEnd('\0')));
                        }
                    }
                }
            }
            else if (Book is HSSFWorkbook h && h.DocumentSummaryInformation?.CustomProperties is NPOI.HPSF.CustomProperties props)
            {
                // Names read "XLSHEETPROP:<sheet>:<order>:<name>"; sheet names cannot hold ':'.
                foreach (var p in props.NameSet().Cast<string>().Where(k => k.StartsWith(SheetPropPrefix)).ToList()
                    .Select(k => (key: k, parts: k.Substring(SheetPropPrefix.Length).Split(new[] { ':' }, 3)))
                    .OrderBy(p => int.Parse(p.parts[1], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    sheets.FirstOrDefault(s => s.Name == p.parts[0])?.CustomProperties.list.Add(new CustomProperty(p.parts[2], Convert.ToString(props[p.key])));
                    props.Remove(p.key);
                }
            }
        }

        /// <summary>Writes the sheets' custom properties into the workbook before it is saved.</summary>
        private void WriteSheetProperties()
        {
            if (Book is XSSFWorkbook)
            {
                int n = 0;
                foreach (Worksheet ws in sheets)
                {
                    XSSFSheet x = (XSSFSheet)ws.Sh;
                    PackagePart part = x.GetPackagePart();
                    CT_Worksheet ct = Worksheet.CT(x);
                    foreach (CT_CustomProperty cp in ct.customProperties?.customPr ?? new List<CT_CustomProperty>())
                    {
                        PackageRelationship rel = part.GetRelationship(cp.id);
                        if (rel != null)
                        {
                            part.Package.RemovePart(part.GetRelatedPart(rel).PartName);
                            part.RemoveRelationship(cp.id);
                        }
                    }
                    ct.customProperties = null;
                    if (ws.CustomProperties.list.Count == 0)
                    {
                        continue;
                    }
                    ct.customProperties = new CT_CustomProperties { customPr = new List<CT_CustomProperty>() };
                    foreach (CustomProperty cp in ws.CustomProperties.list)
                    {
                        PackagePartName name;
                        do
                        {
                            name = PackagingUriHelper.CreatePartName("/xl/customProperty" + (++n) + ".bin");
                        }
                        while (part.Package.ContainPart(name));
                        PackagePart data = part.Package.CreatePart(name, CustomPropertyType);
                        using (Stream stream = data.GetOutputStream())
                        {
                            byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(cp.Value));
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        ct.customProperties.customPr.Add(new CT_CustomProperty { name = cp.Name, id = part.AddRelationship(name, TargetMode.Internal, CustomPropertyRelation).Id });
                    }
                }
            }
            else
            {
                HSSFWorkbook h = (HSSFWorkbook)Book;
                if (h.DocumentSummaryInformation == null)
                {
                    h.CreateInformationProperties();
                }
                NPOI.HPSF.CustomProperties props = h.DocumentSummaryInformation.CustomProperties ?? new NPOI.HPSF.CustomProperties();
                foreach (string key in props.NameSet().Cast<string>().Where(k => k.StartsWith(SheetPropPrefix)).ToList())
                {
                    props.Remove(key);
                }
                int n = 0;
                foreach (Worksheet ws in sheets)
                {
                    foreach (CustomProperty cp in ws.CustomProperties.list)
                    {
                        // The running number keeps the order, and two properties of the same name apart.
                        props.Put(SheetPropPrefix + ws.Name + ":" + (n++) + ":" + cp.Name, Convert.ToString(cp.Value));
                    }
                }
                h.DocumentSummaryInformation.CustomProperties = props;
            }
        }

        /// <summary>Moves every sheet into a workbook of the other file format (for SaveAs .xls/.xlsx).</summary>
        private void ConvertTo(IWorkbook target)
        {
            Workbook temp = new Workbook(app, target);
            foreach (Worksheet ws in sheets)
            {
                ISheet copy = target.CreateSheet(ws.Name);
                Engine.CopySheetContent(ws, new Worksheet(temp, copy));
            }
            for (int i = 0; i < Book.NumberOfNames; i++)
            {
                IName n = Book.GetNameAt(i);
                IName c = target.CreateName();
                c.NameName = n.NameName;
                c.SheetIndex = n.SheetIndex;
                c.RefersToFormula = n.RefersToFormula;
            }
            Book = target;
            for (int i = 0; i < sheets.Count; i++)
            {
                sheets[i].Sh = target.GetSheetAt(i);
            }
            styleCache.Clear();
            Touch();
        }
    }

    public class Sheets : IEnumerable
    {
        internal readonly Workbook wb;

        internal Sheets(Workbook wb)
        {
            this.wb = wb;
        }

        public Application Application => wb.app;
        public dynamic Parent => wb;
        public int Count => wb.sheets.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return wb.sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > wb.sheets.Count)
                {
                    throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
                }
                return wb.sheets[i - 1];
            }
        }

        public dynamic Item(object Index) => this[Index];

        /// <summary>Adds Count new sheets before Before, after After, or before the active sheet; the new sheet becomes active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int at = Before is Worksheet b ? b.Index - 1 : After is Worksheet a ? a.Index : wb.sheets.IndexOf(wb.activeSheet);
            Worksheet added = null;
            // Type is ignored, so only worksheets are added, unlike Excel, where xlChart adds a
            // chart sheet.
            for (int i = 0; i < (Count is int n ? n : 1); i++)
            {
                int k = wb.sheets.Count + 1;
                while (wb.sheets.Any(s => string.Equals(s.Name, "Sheet" + k, StringComparison.OrdinalIgnoreCase)))
                {
                    k++;
                }
                added = Engine.AddSheet(wb, "Sheet" + k, at);
            }
            added.Activate();
            return added;
        }

        public IEnumerator GetEnumerator() => wb.sheets.ToList().GetEnumerator();
    }

    public class Worksheets : Sheets
    {
        internal Worksheets(Workbook wb) : base(wb)
        {
        }
    }

    /// <summary>The workbook's defined names, workbook-level and sheet-level.</summary>
    public class Names : IEnumerable
    {
        private readonly Workbook wb;

        internal Names(Workbook wb)
        {
            this.wb = wb;
        }

        public Application Application => wb.app;
        public dynamic Parent => wb;
        public int Count => All().Count();

        private IEnumerable<Name> All()
        {
            var list = new List<Name>();
            for (int i = 0; i < wb.Book.NumberOfNames; i++)
            {
                IName n = wb.Book.GetNameAt(i);
                if (!n.NameName.StartsWith("_xlnm.", StringComparison.Ordinal))
                {
                    list.Add(new Name(wb, n));
                }
            }
            return list;
        }

        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            // RefersTo is ignored here, so a lookup by RefersTo alone throws; Excel finds the name
            // that refers to it.
            object key = Index is string || Index is int ? Index : IndexLocal;
            Name found = key is string s
                ? All().FirstOrDefault(n => string.Equals(n.Name, s, StringComparison.OrdinalIgnoreCase))
                : key is int i ? All().ElementAtOrDefault(i - 1) : null;
            return found ?? throw new COMException("The name '" + key + "' does not exist.", unchecked((int)0x800A03EC));
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Name this[object Index] => Item(Index);

        /// <summary>Adds or redefines a name; RefersTo is a Range or a formula such as "=Sheet1!$A$1:$B$2".</summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null,
            object Category = null, object NameLocal = null, object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null,
            object RefersToR1C1Local = null)
        {
            string name = (string)(Name ?? NameLocal);
            object target = RefersTo ?? RefersToLocal ?? RefersToR1C1 ?? RefersToR1C1Local;
            string formula = target is Range r ? r.ExternalAddress()
                : ((string)target).TrimStart('=');
            if (RefersTo == null && RefersToLocal == null && !(target is Range))
            {
                formula = Calc.R1C1ToA1(formula, 1, 1);
            }
            int sheetIndex = -1;
            int bang = name.LastIndexOf('!');
            if (bang > 0)
            {
                sheetIndex = wb.Book.GetSheetIndex(name.Substring(0, bang).Trim('\''));
                name = name.Substring(bang + 1);
            }
            IName n = _Name.Find(wb, name, sheetIndex);
            if (n == null)
            {
                n = wb.Book.CreateName();
                n.NameName = name;
                if (sheetIndex >= 0)
                {
                    n.SheetIndex = sheetIndex;
                }
            }
            n.RefersToFormula = formula;
            Name result = new Name(wb, n);
            if (Visible is bool v)
            {
                result.Visible = v;
            }
            wb.Touch();
            return result;
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class Name : _Name
    {
        internal Name(Workbook wb, IName n) : base(wb, n)
        {
        }
    }

    /// <summary>Holds Name's members (a class cannot have a member named as itself).</summary>
    public class _Name
    {
        private readonly Workbook wb;
        internal readonly IName n;

        internal _Name(Workbook wb, IName n)
        {
            this.wb = wb;
            this.n = n;
        }

        internal static IName Find(Workbook wb, string name, int sheetIndex)
        {
            for (int i = 0; i < wb.Book.NumberOfNames; i++)
            {
                IName n = wb.Book.GetNameAt(i);
                if (n.SheetIndex == sheetIndex && string.Equals(n.NameName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return n;
                }
            }
            return null;
        }

        public Application Application => wb.app;
        public dynamic Parent => wb;

        /// <summary>The name; a sheet-level name is given as "Sheet!name", as Excel does.</summary>
        public string Name
        {
            get => n.SheetIndex < 0 ? n.NameName : SheetNameFormatter.Format(wb.Book.GetSheetName(n.SheetIndex)) + "!" + n.NameName;
            set
            {
                n.NameName = value;
                wb.Touch();
            }
        }

        public string NameLocal => Name;

        public dynamic RefersTo
        {
            get => "=" + n.RefersToFormula;
            set
            {
                n.RefersToFormula = value is Range r ? r.ExternalAddress() : ((string)value).TrimStart('=');
                wb.Touch();
            }
        }

        public dynamic RefersToLocal
        {
            get => RefersTo;
            set => RefersTo = value;
        }

        /// <summary>The range the name stands for; fails, as in Excel, when it is not a range (e.g. "#REF!").</summary>
        public Range RefersToRange => Range.FromExternal(wb, n.RefersToFormula)
            ?? throw new COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));

        public bool Visible
        {
            get => !(n is XSSFName x) || !((NPOI.OpenXmlFormats.Spreadsheet.CT_DefinedName)Engine.Internal(x, "GetCTName")).hidden;
            set
            {
                // An .xls name cannot be hidden in this stub and always reads as visible, unlike
                // Excel, which hides names in either format.
                if (n is XSSFName x)
                {
                    ((NPOI.OpenXmlFormats.Spreadsheet.CT_DefinedName)Engine.Internal(x, "GetCTName")).hidden = !value;
                }
            }
        }

        public int Index
        {
            get
            {
                for (int i = 0; i < wb.Book.NumberOfNames; i++)
                {
                    if (wb.Book.GetNameAt(i) == n)
                    {
                        return i + 1;
                    }
                }
                return 0;
            }
        }

        public void Delete()
        {
            int i = Index;
            if (i > 0)
            {
                wb.Book.RemoveName(i - 1);
                wb.Touch();
            }
        }

        public override string ToString() => RefersTo;
    }
}
