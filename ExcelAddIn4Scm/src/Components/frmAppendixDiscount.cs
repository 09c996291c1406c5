/*
 * A dialog for setting the price of a component that has attachments, either in a single-discount
 * layout that hosts the AppendixDiscountControl alone or in a multi-price layout that lists
 * several prices of the same component in a grid. Init sets up the single layout and Init2 parses
 * a '∨'-separated list of '≌'-separated price entries into grid rows. Each grid row holds a unit
 * price, cost, quoting factor, marked price, discount and discount formula; editing one of these,
 * or a change raised by the lower control, recomputes price and cost for the selected row.
 * Selecting a row keeps exactly that row checked and loads it into the lower control, or opens the
 * cabinet lookup for the last column. OK writes the result back into the public fields, either
 * copied from the control or rebuilt as a '≌' string from the first checked row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using log4net;

namespace ExcelAddIn4Scm.Components {
    public partial class frmAppendixDiscount : Form {
        /// <summary>
        /// Result fields for the single-discount layout; Init seeds the first two and
        /// buttonXOK_Click overwrites all three from the hosted control.
        /// </summary>
        public double _marked_Price;
        public string _discountString;
        public string _model;
        /// <summary>
        /// Input of Init2 and, after OK in the multi-price layout, the rebuilt entry of the chosen
        /// row.
        /// </summary>
        public string _bomString;
        /// <summary>
        /// Row most recently selected in the grid; the lower control's cellValueChanged writes its
        /// results into this row.
        /// </summary>
        public DataGridViewRow _selectedRow;

        /// <summary>
        /// Set once from Init2's parameters and used as the first fields of the rebuilt _bomString.
        /// </summary>
        private string _name;
        private string _manufacturer;
        /// <summary>
        /// Cabinet lookup window and the workbook it was last shown for; SelectCabinet compares the
        /// active workbook against projectCabinetWorkbook.
        /// </summary>
        public frmProjectCabinet _frmProjectCabinet;
        public Microsoft.Office.Interop.Excel.Workbook projectCabinetWorkbook;

        private static readonly ILog log = LogManager.GetLogger(typeof(frmAppendixDiscount));

        /// <summary>
        /// Starts in the single-discount layout: the grid panel and both captions are hidden, and
        /// the form shrinks by the hidden panel's height (183 pixels in the designer) so only the
        /// lower control and the button bar remain.
        /// </summary>
        public frmAppendixDiscount() {
            InitializeComponent();

            panelEx1.Visible = false;
            labelX1.Visible = false;
            labelX2.Visible = false;
            this.Height -= panelEx1.Height;
            // Columns 4 (quoting factor) and 6 (discount) show three decimals; marked price in
            // column 5 keeps its designer format.
            superGridControl1.Columns[4].DefaultCellStyle.Format = "0.000";
            superGridControl1.Columns[6].DefaultCellStyle.Format = "0.000";
            this.superGridControl1.MultiSelect = false;
            // Every programmatic or user change of a cell value goes through
            // superGridControl1_EditorValueChanged, including the writes made by the delegate
            // below.
            this.superGridControl1.CellValueChanged += new DataGridViewCellEventHandler(superGridControl1_EditorValueChanged);
            // The control reports its result as "markedPrice,discount" where the second part is
            // either a number or a formula starting with '='; the selected grid row is updated
            // from it.
            this.appendixDiscountControl.cellValueChanged += delegate(string s) {
                if (_selectedRow != null) {
                    if (_selectedRow != null && !string.IsNullOrEmpty(s)) {
                        // Writing column 5 raises CellValueChanged, so the grid handler already
                        // recomputes columns 2 and 3 with the old discount before the new one is
                        // set below.
                        _selectedRow.Cells[5].Value = s.Split(',')[0] as string;
                        double marked_Price1 = double.Parse(_selectedRow.Cells[5].Value.ToString());
                        double discount1 = 0;
                        double QuotingDiscount1 = 0;
                        double Price1 = 0;
                        double cost1 = 0;
                        string parserMode = s.Split(',')[1];
                        // A formula has the form "=(a*b*c+d*e*f)/n": each three-factor term is
                        // multiplied, the products are summed and the sum divided by n. For
                        // "=(100*0.5*2+50*0.4*1)/3" the terms give 100 and 20, so the discount is
                        // 120/3 = 40.
                        if (parserMode.StartsWith("=")) {
                            // Takes the text before the first ')' and drops its first two
                            // characters, the "=(" prefix.
                            string p1 = parserMode.Trim().Substring(0, parserMode.Trim().IndexOf(')')).Substring(2);
                            // The divisor is everything after the first '/'; a missing '/' makes
                            // IndexOf return -1, so the whole formula is parsed and double.Parse
                            // throws.
                            double p2 = double.Parse(parserMode.Trim().Substring(parserMode.Trim().IndexOf('/') + 1).Trim());
                            List<string> p3 = new List<string>();
                            // A formula starting with '=' but not "=(" leaves the term list empty,
                            // which yields a discount of 0.
                            if (parserMode.Trim().StartsWith("=(")) {
                                p3 = new List<string>(p1.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                            }
                            double[] p3v = new double[p3.Count];
                            double avg = 0;
                            for (int i = 0; i < p3.Count; i++) {
                                List<string> p4 = new List<string>(p3[i].Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries));
                                // Terms that do not have exactly three factors keep their slot at
                                // 0 and add nothing to the sum.
                                if (p4.Count == 3) {
                                    double tPrice = 0;
                                    double.TryParse(p4[2], out tPrice);
                                    p3v[i] = double.Parse(p4[0].ToString()) * double.Parse(p4[1].ToString()) * double.Parse(p4[2].ToString());
                                }
                            }

                            for (int i = 0; i < p3v.Length; i++) {
                                avg += p3v[i];
                            }
                            discount1 = avg / p2;
                        } else {
                            // A plain discount is taken as it is.
                            double.TryParse(parserMode, out discount1);
                        }
                        // Unit price is marked price × discount × quoting factor and cost is
                        // marked price × discount; with marked price 10, discount 0.6 and factor 2
                        // that gives 12 and 6.
                        QuotingDiscount1 = double.Parse(_selectedRow.Cells[4].Value.ToString());
                        Price1 = marked_Price1 * discount1 * QuotingDiscount1;
                        cost1 = marked_Price1 * discount1;
                        // These unformatted values replace the strings that the CellValueChanged
                        // handler wrote for columns 2 and 3; column 7 keeps the raw formula or
                        // number for later selection and for OK.
                        _selectedRow.Cells[6].Value = discount1;
                        _selectedRow.Cells[2].Value = Price1;
                        _selectedRow.Cells[3].Value = cost1;
                        _selectedRow.Cells[7].Value = s.Split(',')[1] as string;
                    }
                }
            };
        }


        /// <summary>
        /// Finds the project BOM rows matching this component and price, and either opens the
        /// cabinet list for them or jumps straight to the single matching cabinet. Numeric values
        /// are compared as text, so the arguments must be formatted as the grid formats them:
        /// marked price with two decimals, discount and quoting factor with three.
        /// </summary>
        private void SelectCabinet(string name, string mode, string factory,
                                   string markedPrice, string discount, string quotingdiscount) {
            try {
                Microsoft.Office.Interop.Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                // When the active workbook differs from the one last used and the Office version
                // value is 15 or higher, the previous lookup window is dropped.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != projectCabinetWorkbook
                    && (int)Globals.ThisAddIn.OfficeVersion >= 15 && _frmProjectCabinet != null) {
                    _frmProjectCabinet = null;
                }
                PrivUtilTools.SetApplicationCursorWait(true);
                _frmProjectCabinet = new frmProjectCabinet();
                _frmProjectCabinet.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _frmProjectCabinet.name = name;
                _frmProjectCabinet.Mode = mode;
                _frmProjectCabinet.ManuFacturer = factory;
                SCMData data = SCMData.GetSCMDATA();
                if (data != null) {
                    // The full BOM table is rebuilt from the current SCM data on every call; if
                    // GetSCMDATA returns null nothing is shown.
                    DataTable dt = DataSetHelper.InitT_BOM();
                    CommonClass.GetT_BOM(data, dt);
                    List<DataRow> rows = new List<DataRow>();
                    foreach (DataRow row in dt.Rows) {
                        double dbmarkedPrice = 0;
                        // Values that fail to parse count as 0, so they only match grid text
                        // "0.00" or "0.000".
                        double.TryParse(row["F_Marked_Price"].ToString(), out dbmarkedPrice);
                        double dbdiscount = 0;
                        double.TryParse(row["F_Discount"].ToString(), out dbdiscount);
                        double dbquotingdiscount = 0;
                        double.TryParse(row["F_QuoteDiscount"].ToString(), out dbquotingdiscount);
                        if (row["F_Name"].ToString().Trim() == name
                            && row["F_Model"].ToString().Trim() == mode
                            && row["F_ManuFacturer"].ToString().Trim() == factory
                            && dbmarkedPrice.ToString("F2") == markedPrice
                            && dbdiscount.ToString("F3") == discount
                            && dbquotingdiscount.ToString("F3") == quotingdiscount) {
                            rows.Add(row);
                        }
                    }
                    // Matches are grouped by F_ProjectTree_ID; duplicates of the same id count
                    // once.
                    if (rows.Count > 0) {
                        List<string> ids = new List<string>();
                        foreach (DataRow row in rows) {
                            if (!ids.Contains(row["F_ProjectTree_ID"].ToString())) {
                                ids.Add(row["F_ProjectTree_ID"].ToString());
                            }
                        }
                        // Several distinct cabinets open the list window owned by the Excel main
                        // window; exactly one is handed to onClickRow without showing the list.
                        if (ids.Count > 1) {
                            _frmProjectCabinet.SetData(rows.ToArray(), Globals.ThisAddIn.Application.ActiveWorkbook);
                            _frmProjectCabinet.Show(System.Windows.Forms.NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                            if (Globals.ThisAddIn.Application.ActiveWorkbook != projectCabinetWorkbook
                                && (int)Globals.ThisAddIn.OfficeVersion >= 15) {
                                // Remembers the workbook the list was shown for, used by the
                                // comparison at the top on the next call.
                                projectCabinetWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                            }
                        } else {
                            _frmProjectCabinet.onClickRow(ids[0]);
                        }
                    }
                }
                // The wait cursor is turned off only on this path; an exception skips it and is
                // only logged.
                PrivUtilTools.SetApplicationCursorWait(false);
            } catch (Exception ex) {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 初始化窗口（单折扣）
        /// </summary>
        public void Init(string model, double marked_Price, string discountString) {
            // Stores the inputs so OK can return them unchanged if the hosted control does not
            // replace them, and passes them on to the control.
            this._marked_Price = marked_Price;
            this._discountString = discountString;
            this.appendixDiscountControl.Init(model, marked_Price, discountString);
        }

        /// <summary>
        /// 初始化窗口（多折扣）
        /// </summary>
        public void Init2(string bomString, string F_Name, string F_Mode, string F_Factory) {
            // Switches to the multi-price layout: the grid fills the form, the lower control stays
            // hidden until a formula row is selected, and the OK caption about checked rows is
            // shown.
            panelEx1.Visible = true;
            panel2.Visible = false;
            panel2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            labelX1.Visible = false;
            labelX2.Visible = true;
            panelEx1.Dock = DockStyle.Fill;
            this.Text = "同元件不同价格";
            _bomString = bomString;
            this.superGridControl1.Rows.Clear();
            double marked_Price0 = 0;
            double marked_Price = 0;
            double discount = 0;
            double discount0 = 0;
            double discount1 = 0;
            // Numbers the "价格n" captions; it advances only for entries not seen before, so
            // duplicates do not leave gaps.
            int index = 1;
            List<string> priceKeys = new List<string>();
            // Fields of an entry, by position: 3 marked price, 4 discount or formula, 5 quoting
            // factor; 6 is a flag when there are 7 fields, 7 a stored unit price and 9 a flag when
            // there are 10.
            string[] strs = bomString.Split(new char[] { '∨' });
            foreach (string str in strs) {
                // The key drops the entry's last character, so entries that differ only in their
                // final character produce one row; an empty entry makes Substring throw.
                if (!priceKeys.Contains(str.Substring(0, str.Length - 1))) {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewCheckBoxCell checkboxCell = new DataGridViewCheckBoxCell();
                    checkboxCell.Value = false;
                    row.Cells.Add(checkboxCell);
                    DataGridViewTextBoxCell textBox = new DataGridViewTextBoxCell();
                    textBox = new DataGridViewTextBoxCell();
                    textBox.Value = "价格" + index;
                    row.Cells.Add(textBox);
                    string[] strSp1 = str.Split(new char[] { '≌' });
                    // Entries with fewer than 7 fields add no row but still advance the numbering
                    // and are not recorded as seen.
                    if (strSp1.Length >= 7) {
                        string[] strs1s1 = str.Split(new char[] { '≌' });
                        // The header labels are filled from the parameters on the first full entry
                        // only; the entries' own name fields are not read.
                        if (string.IsNullOrEmpty(label2.Text)) {
                            _name = F_Name;
                            _model = F_Mode;
                            _manufacturer = F_Factory;
                            label2.Text = F_Name;
                            label4.Text = F_Mode;
                            label6.Text = F_Factory;
                        }
                        // Cells are appended in grid column order: unit price (2), cost (3),
                        // quoting factor (4), marked price (5), discount (6), then formula text
                        // (7) and the "查看" link (8).
                        if (strs1s1[3] == "") {
                            // With no marked price, unit price is field4 × field5 × field6 and
                            // cost is field4 × field5; the marked price column then shows 0.00
                            // because TryParse of the empty field fails.
                            marked_Price0 = double.Parse(strs1s1[4]) * double.Parse(strs1s1[5]) * double.Parse(strs1s1[6]);
                            discount0 = double.Parse(strs1s1[4]) * double.Parse(strs1s1[5]);

                            textBox = new DataGridViewTextBoxCell();
                            textBox.Value = marked_Price0.ToString("F2");
                            row.Cells.Add(textBox);
                            textBox = new DataGridViewTextBoxCell();
                            textBox.Value = discount0.ToString("F2");
                            row.Cells.Add(textBox);
                            double strs1s1val = 0;
                            double.TryParse(strs1s1[5], out strs1s1val);
                            textBox = new DataGridViewTextBoxCell();
                            textBox.Value = strs1s1val.ToString("F3");
                            row.Cells.Add(textBox);
                            strs1s1val = 0;
                            double.TryParse(strs1s1[3], out strs1s1val);
                            textBox = new DataGridViewTextBoxCell();
                            textBox.Value = strs1s1val.ToString("F2");
                            row.Cells.Add(textBox);
                            strs1s1val = 0;
                            double.TryParse(strs1s1[4], out strs1s1val);
                            textBox = new DataGridViewTextBoxCell();
                            textBox.Value = strs1s1val.ToString("F3");
                            row.Cells.Add(textBox);
                        } else {
                            // Same formula evaluation as in the constructor's delegate; the
                            // resulting discount drives unit price = marked price × discount ×
                            // quoting factor and cost = marked price × discount.
                            if (strs1s1[4].StartsWith("=")) {
                                string p1 = strs1s1[4].Trim().Substring(0, strs1s1[4].Trim().IndexOf(')')).Substring(2);
                                double p2 = double.Parse(strs1s1[4].Trim().Substring(strs1s1[4].Trim().IndexOf('/') + 1).Trim());
                                List<string> p3 = new List<string>();
                                if (strs1s1[4].Trim().StartsWith("=(")) {
                                    p3 = new List<string>(p1.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                                }
                                double[] p3v = new double[p3.Count];
                                double avg = 0;
                                for (int i = 0; i < p3.Count; i++) {
                                    List<string> p4 = new List<string>(p3[i].Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries));
                                    if (p4.Count == 3) {
                                        double tPrice = 0;
                                        double.TryParse(p4[2], out tPrice);
                                        p3v[i] = double.Parse(p4[0].ToString()) * double.Parse(p4[1].ToString()) * double.Parse(p4[2].ToString());
                                    }
                                }

                                for (int i = 0; i < p3v.Length; i++) {
                                    avg += p3v[i];
                                }
                                discount = avg / p2;
                                marked_Price0 = double.Parse(strs1s1[3]) * discount * double.Parse(strs1s1[5]);
                                discount0 = double.Parse(strs1s1[3]) * discount;
                                textBox = new DataGridViewTextBoxCell();
                                textBox.Value = marked_Price0.ToString("F2");
                                row.Cells.Add(textBox);
                                textBox = new DataGridViewTextBoxCell();
                                textBox.Value = discount0.ToString("F2");
                                row.Cells.Add(textBox);

                                double testval = 0;
                                double.TryParse(strs1s1[5], out testval);
                                textBox = new DataGridViewTextBoxCell();
                                textBox.Value = testval.ToString("F3");
                                row.Cells.Add(textBox);

                                testval = 0;
                                double.TryParse(strs1s1[3], out testval);
                                textBox = new DataGridViewTextBoxCell();
                                textBox.Value = testval.ToString("F2");
                                row.Cells.Add(textBox);

                                textBox = new DataGridViewTextBoxCell();
                                textBox.Value = discount.ToString("F3");
                                row.Cells.Add(textBox);
                            } else {
                                // The initial values, except the stored unit price, carry over from
                                // the previous entry when a field is empty, because these variables
                                // are declared outside the loop.
                                if (!string.IsNullOrEmpty(strs1s1[3])) {
                                    marked_Price = double.Parse(strs1s1[3]);
                                }
                                marked_Price0 = 0;
                                if (strs1s1.Length > 7 && !string.IsNullOrEmpty(strs1s1[7])) {
                                    marked_Price0 = double.Parse(strs1s1[7]);
                                }
                                if (!string.IsNullOrEmpty(strs1s1[5])) {
                                    discount1 = double.Parse(strs1s1[5]);
                                }
                                // A discount field of "/" is treated like an empty one and keeps
                                // the previous value.
                                if (!string.IsNullOrEmpty(strs1s1[4]) && strs1s1[4] != "/") {
                                    discount = double.Parse(strs1s1[4]);
                                }
                                // With a stored unit price, one factor is back-computed from it
                                // according to MyConfigCache.MarkedFormulaType: "1" recomputes the
                                // discount, e.g. 12 / (10 × 2) = 0.6; "2" recomputes the quoting
                                // factor, e.g. 12 / 10 = 1.2. Other values leave both as parsed.
                                if (marked_Price0 != 0 && marked_Price != 0) {
                                    if (MyConfigCache.MarkedFormulaType == "1") {
                                        discount = marked_Price0 / (marked_Price * discount1);
                                    }
                                    if (MyConfigCache.MarkedFormulaType == "2") {
                                        discount1 = marked_Price0 / marked_Price;
                                    }
                                }
                                // Cost uses the marked price and the possibly recomputed discount;
                                // it can only be parsed here because the empty case took the other
                                // branch.
                                discount0 = double.Parse(strs1s1[3]) * discount;
                                // A formatting failure here leaves the row with fewer cells, and
                                // the exception is ignored.
                                try {
                                    textBox = new DataGridViewTextBoxCell();
                                    textBox.Value = marked_Price0.ToString("F2");
                                    row.Cells.Add(textBox);
                                    textBox = new DataGridViewTextBoxCell();
                                    textBox.Value = discount0.ToString("F2");
                                    row.Cells.Add(textBox);
                                    textBox = new DataGridViewTextBoxCell();
                                    textBox.Value = discount1.ToString("F3");
                                    row.Cells.Add(textBox);
                                    double dbstrs1s13 = 0;
                                    double.TryParse(strs1s1[3], out dbstrs1s13);
                                    textBox = new DataGridViewTextBoxCell();
                                    textBox.Value = dbstrs1s13.ToString("F2");
                                    row.Cells.Add(textBox);
                                    textBox = new DataGridViewTextBoxCell();
                                    textBox.Value = discount.ToString("F3");
                                    row.Cells.Add(textBox);
                                }
                                catch {
                                }
                            }
                        }
                        textBox = new DataGridViewTextBoxCell();
                        // Column 7 keeps field 4 as text, so a formula is preserved for
                        // SelectionChanged and OK.
                        textBox.Value = strs1s1[4];
                        row.Cells.Add(textBox);

                        textBox = new DataGridViewTextBoxCell();
                        textBox.Value = "查看";
                        row.Cells.Add(textBox);
                        // The first price row is always checked; an entry whose flag field is "1"
                        // is checked as well, so more than one row can start checked.
                        if (index == 1) {
                            row.Cells[0].Value = true;
                        }
                        superGridControl1.Rows.Add(row);
                        if (strSp1.Length == 7 && strSp1[6] == "1" || strSp1.Length == 10 && strSp1[9] == "1") {
                            superGridControl1.Rows[(superGridControl1.Rows.Count - 1)].Cells["CheckBox"].Value = true;
                        }
                        // Only entries that produced a row are recorded as seen.
                        priceKeys.Add(str.Substring(0, str.Length - 1));
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Finishes the dialog with OK. In the single layout the result is copied from the hosted
        /// control; in the multi-price layout _bomString is rebuilt from the first checked grid
        /// row.
        /// </summary>
        private void buttonXOK_Click(object sender, EventArgs e) {
            try {
                if (!panelEx1.Visible) {
                    // The control's first row must name the main component; otherwise a message is
                    // shown and the dialog stays open.
                    DataGridViewRow row = appendixDiscountControl.superGridControl1.Rows[0];
                    string objectName = row.Cells[1].Value.ToString();
                    if (string.IsNullOrEmpty(objectName)) {
                        PrivUtilTools.MessageBoxShowInformation("必须先设置主元件型号！");
                        return;
                    }
                    else {
                        this._marked_Price = appendixDiscountControl._marked_Price;
                        this._discountString = appendixDiscountControl._discountString;
                        this._model = appendixDiscountControl._model;
                    }
                }
                else {
                    // The rebuilt entry is name≌model≌manufacturer≌ followed by cells 0 and 2–6 of
                    // the row, each ending in '≌', then "1". A plain row with marked price 10,
                    // discount 0.6 and factor 2 gives "N≌M≌F≌True≌12.00≌6.00≌2.000≌10.00≌0.600≌1".
                    this._bomString = string.Empty;
                    this._bomString = this._bomString + this._name + "≌";
                    this._bomString = this._bomString + this._model + "≌";
                    this._bomString = this._bomString + this._manufacturer + "≌";
                    foreach (DataGridViewRow row in superGridControl1.Rows) {
                        // Column 0 holds a bool in rows built by Init2, so its text parses back as
                        // True or False.
                        bool flag = bool.Parse(row.Cells["CheckBox"].Value.ToString());
                        if (flag == true) {
                            // For formula rows the formula text from column 7 is written in place
                            // of the numeric discount of column 6.
                            if (row.Cells[7].Value.ToString().StartsWith("=")) {
                                string discountString = "";
                                foreach (DataGridViewCell cell in row.Cells) {
                                    if (cell.ColumnIndex == 7) {
                                        discountString = cell.Value.ToString();
                                    }
                                }
                                foreach (DataGridViewCell cell in row.Cells) {
                                    if (cell.ColumnIndex == 6) {
                                        this._bomString = this._bomString + discountString + "≌";
                                    }
                                    else if (cell.ColumnIndex == 7) {
                                        break;
                                    }
                                    else {
                                        // Column 1 only holds the "价格n" caption and is left out.
                                        if (cell.ColumnIndex != 1) {
                                            this._bomString = this._bomString + cell.Value.ToString() + "≌";
                                        }
                                    }
                                }
                            }
                            else {
                                foreach (DataGridViewCell cell in row.Cells) {
                                    if (cell.ColumnIndex == 7) {
                                        break;
                                    }
                                    else {
                                        if (cell.ColumnIndex != 1) {
                                            this._bomString = this._bomString + cell.Value.ToString() + "≌";
                                        }
                                    }
                                }
                            }
                            this._bomString += "1";
                            // Only the first checked row is used; if none is checked the string
                            // ends after the manufacturer without the trailing "1".
                            break;
                        }
                    }
                    if (_bomString.EndsWith("∨")) {
                        this._bomString = _bomString.TrimEnd(new char[] { '∨' });
                    }
                }
                // Marks on the ribbon that attachment pricing was set, then closes with OK.
                RibbonScm.mInstance.IsAppendixSet = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            } catch (Exception ex) {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Keeps unit price (column 2) and cost (column 3) in line with edits of quoting factor
        /// (4), marked price (5) or discount (6). The edited cell is rewritten in its display
        /// format: two decimals for marked price, three for the factors. A cell that does not parse
        /// as a number makes double.Parse throw.
        /// </summary>
        void superGridControl1_EditorValueChanged(object sender, DataGridViewCellEventArgs e) {
            double marked_Price0 = 0;
            double discount = 0;
            double QuotingDiscount = 0;
            double Price = 0;
            double cost = 0;
            DataGridViewRow row = superGridControl1.Rows[e.RowIndex];
            if (e.ColumnIndex == 5) {
                marked_Price0 = double.Parse(row.Cells[5].Value.ToString());
                row.Cells[5].Value = marked_Price0.ToString("F2");
                discount = double.Parse(row.Cells[6].Value.ToString());
                QuotingDiscount = double.Parse(row.Cells[4].Value.ToString());
                Price = marked_Price0 * discount * QuotingDiscount;
                cost = marked_Price0 * discount;
                row.Cells[2].Value = Price.ToString("F2");
                row.Cells[3].Value = cost.ToString("F2");
            }
            if (e.ColumnIndex == 6) {
                marked_Price0 = double.Parse(row.Cells[5].Value.ToString());
                discount = double.Parse(row.Cells[6].Value.ToString());
                row.Cells[6].Value = discount.ToString("F3");
                QuotingDiscount = double.Parse(row.Cells[4].Value.ToString());
                Price = marked_Price0 * discount * QuotingDiscount;
                cost = marked_Price0 * discount;
                row.Cells[2].Value = Price.ToString("F2");
                row.Cells[3].Value = cost.ToString("F2");
            }
            if (e.ColumnIndex == 4) {
                marked_Price0 = double.Parse(row.Cells[5].Value.ToString());
                discount = double.Parse(row.Cells[6].Value.ToString());
                QuotingDiscount = double.Parse(row.Cells[4].Value.ToString());
                row.Cells[4].Value = QuotingDiscount.ToString("F3");
                Price = marked_Price0 * discount * QuotingDiscount;
                cost = marked_Price0 * discount;
                row.Cells[2].Value = Price.ToString("F2");
                row.Cells[3].Value = cost.ToString("F2");
            }
        }

        /// <summary>
        /// Closes without setting DialogResult to OK, so the result fields are not updated from the
        /// grid or control.
        /// </summary>
        private void buttonXCancel_Click(object sender, EventArgs e) {
            try {
                this.Close();
            } catch (Exception ex) {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Makes the selected row the only checked one and acts on it. With MultiSelect off and
        /// cell selection, at most one cell is selected, so the loop runs once at most.
        /// </summary>
        private void superGridControl1_SelectionChanged(object sender, EventArgs e) {
            int index = -1;
            foreach (DataGridViewCell cell in superGridControl1.SelectedCells) {
                DataGridViewRow select = superGridControl1.Rows[cell.RowIndex];
                index = select.Index;
                select.Cells["CheckBox"].Value = true;
                for (int i = 0; i < superGridControl1.Rows.Count; i++) {
                    DataGridViewRow item = superGridControl1.Rows[i];
                    if (item != select) {
                        item.Cells["CheckBox"].Value = false;
                    }
                }
            }
            // An empty selection leaves index at -1 and does nothing.
            if (index >= 0) {
                DataGridViewRow select = superGridControl1.Rows[index];
                _selectedRow = select;
                // Column 8 is the "查看" link: it looks up the cabinets holding this component at
                // this row's price, passing the grid's formatted text that SelectCabinet compares
                // against.
                if (superGridControl1.SelectedCells[0].ColumnIndex == 8) {
                    string name = label2.Text;
                    string mode = label4.Text;
                    string factory = label6.Text;
                    DataGridViewRow row = superGridControl1.Rows[index];
                    string discount = row.Cells[6].Value.ToString();
                    string markedPrice = row.Cells[5].Value.ToString();
                    string quotingdiscount = row.Cells[4].Value.ToString();
                    this.SelectCabinet(name, mode, factory, markedPrice, discount, quotingdiscount);
                } else {
                    // Any other column loads the row's marked price and discount or formula into
                    // the lower control.
                    this.appendixDiscountControl.Init(_model, Convert.ToDouble(select.Cells[5].Value.ToString()), select.Cells[7].Value.ToString());
                    // Formula rows lock marked price and discount in the grid, since the lower
                    // control then supplies them, and reveal the control with its caption.
                    if (select.Cells[7].Value.ToString().StartsWith("=")) {
                        select.Cells[5].ReadOnly = true;
                        select.Cells[6].ReadOnly = true;
                        panelEx1.Dock = DockStyle.Top;
                        panel2.Visible = true;
                        labelX1.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// The editing TextBox can be reused between cells, so the key filter is attached for the
        /// numeric columns 4–6 and removed for the others.
        /// </summary>
        private void superGridControl1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            if (superGridControl1.Rows[superGridControl1.CurrentCell.RowIndex].Cells[0].Value != null) {
                if (superGridControl1.CurrentCell.ColumnIndex == 4 || superGridControl1.CurrentCell.ColumnIndex == 5 || superGridControl1.CurrentCell.ColumnIndex == 6) {
                    e.Control.KeyPress += new KeyPressEventHandler(keypress);
                } else {
                    e.Control.KeyPress -= new KeyPressEventHandler(keypress);
                }
            }
        }

        /// <summary>
        /// Lets through only digits, the decimal point, Enter and Backspace; any other key is
        /// swallowed, so minus signs or separators cannot be typed.
        /// </summary>
        private void keypress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == '\r' || e.KeyChar == '\b' || e.KeyChar == '.') {
                e.Handled = false;
            } else {
                e.Handled = true;
            }
        }
    }
}
