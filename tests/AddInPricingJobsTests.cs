using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.Editors;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ScmClient;
using Utils.cef;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in's jobs on parts and prices in ExcelHost, by part of the ribbon (选型, 调价, 报表), each on a project
    /// of its own made through the wizard, signed in at the server replacement.
    /// </summary>
    [Collection("AddIn")]
    public class AddInPricingJobsTests : AddInRibbonSteps
    {
        public AddInPricingJobsTests(AddIn addIn) : base(addIn)
        {
        }

        private static void Click(Control parent, string text) => All(parent).OfType<Button>().First(b => b.Text == text).PerformClick();

        /// <summary>Runs the action; a message box it shows (a question, a note) is answered with the button given.</summary>
        private static void Answering(DialogResult result, Action action)
        {
            bool done = false;
            User(() => done || Answer(result)());
            action();
            done = true;
        }

        /// <summary>元件选型: the product picker, opened for the project shown, with one of its tabs shown.</summary>
        private UserTabControl Picker(int tab)
        {
            Assert.True(host.Press("toggleDq123Product__btn"));
            UserTabControl picker = RibbonScm.mInstance._toggleDq123ProductControl.UserTabContol;
            picker.superTabControl1.SelectedIndex = tab;
            Application.DoEvents();
            return picker;
        }

        /// <summary>A catalogue product found by the picker's 电气元件 tab.</summary>
        private static void Find(UserTabControl picker, string key)
        {
            All(picker.dq123ProductControl1).OfType<TextBox>().First().Text = key;
            Click(picker.dq123ProductControl1, "查询");
        }

        /// <summary>Catalogue parts put in a cabinet (电气元件, 插入 on its first part row), each above the last one.</summary>
        private static void CatalogueParts(UserTabControl picker, Cabinet cabinet, params string[] keys)
        {
            foreach (string key in keys)
            {
                ((Excel.Range)cabinet.folder._worksheet.Cells[cabinet.Data_Start, 2]).Select();
                Find(picker, key);
                Click(picker.dq123ProductControl1, "插入");
            }
        }

        private static object Value(Excel.Worksheet sheet, int row, int column) => ((Excel.Range)sheet.Cells[row, column]).Value2;

        /// <summary>A part's model and list price (标书价).</summary>
        private static object[] Part(Excel.Worksheet sheet, int row) =>
            new[] { Cell(sheet, row, CabinetColumn.modelColumn), Value(sheet, row, CabinetColumn.marked_PriceColumn) };

        // ---- 选型 ----

        [Fact]
        public void CataloguePartIsInsertedAndReplacesAPart()
        {
            SignedIn();
            NewProject("电气元件");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            Select(sheet, row);
            UserTabControl picker = Picker(0);
            Find(picker, "NM1-125S");
            Click(picker.dq123ProductControl1, "插入");
            Assert.Equal(new object[] { "NM1-125S/3300 100A", 420.0 }, Part(sheet, row));
            Assert.Equal("LC1D25M7C", Cell(sheet, row + 1, CabinetColumn.modelColumn));

            // 替换 on the typed part: asks first; the quantity typed (2) stays.
            Select(sheet, row + 1);
            Find(picker, "NSX160F");
            Answering(DialogResult.Yes, () => Click(picker.dq123ProductControl1, "替换"));
            Assert.Equal(new object[] { "NM1-125S/3300 100A", 420.0 }, Part(sheet, row));
            Assert.Equal(new object[] { "NSX160F TM160D 3P3D", 2860.0 }, Part(sheet, row + 1));
            Assert.Equal("6140.00", Cell(sheet, FolderOf("分类1").Data_Start, 8));
        }

        [Fact]
        public void MyCabinetIsInsertedAndMyDrawerReplacesAPart()
        {
            SignedIn();
            NewProject("柜体抽屉");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            Select(sheet, row);
            CabinetControl mine = Picker(2).cabinetControl1;
            TabPage cabinets = (TabPage)mine.dataGridViewX1.Parent, drawers = (TabPage)mine.dataGridViewX2.Parent;
            mine.dataGridViewX1.Rows[0].Selected = true;
            Click(cabinets, "添加");
            Assert.Equal(new object[] { "800*2200*600", 4200.0 }, Part(sheet, row));
            Assert.Equal("LC1D25M7C", Cell(sheet, row + 1, CabinetColumn.modelColumn));

            Select(sheet, row + 1);
            ((TabControl)drawers.Parent).SelectedTab = drawers;
            Application.DoEvents();
            mine.dataGridViewX2.Rows[0].Selected = true;
            Answering(DialogResult.Yes, () => Click(drawers, "替换"));
            Assert.Equal(new object[] { "800*2200*600", 4200.0 }, Part(sheet, row));
            Assert.Equal(new object[] { "8E/4", 650.0 }, Part(sheet, row + 1));
        }

        /// <summary>云端查找 on a part's row: the picker shows the catalogue's entries of its model.</summary>
        [Fact]
        public void CloudSearchShowsThePartsModel()
        {
            SignedIn();
            NewProject("云端查找");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            Select(sheet, row, CabinetColumn.nameColumn);
            RightClick("云端查找");
            UserTabControl picker = RibbonScm.mInstance._toggleDq123ProductControl.UserTabContol;
            Assert.True(picker.Visible);
            Assert.Equal(0, picker.superTabControl1.SelectedIndex);
            DataGridView found = All(picker.dq123ProductControl1).OfType<DataGridView>().Single();
            Assert.Equal("LC1D25M7C", Assert.Single(found.Rows.Cast<DataGridViewRow>()).Cells["F_Model"].Value);
        }

        /// <summary>
        /// 附件折扣 on a part's row: the part at 0.8 and an accessory (OF, 50 × 2 at 0.5), 确定: the row holds the
        /// model with its accessory, the summed list price and the discount formula, and its price follows.
        /// </summary>
        [Fact]
        public void AccessoryDiscountFormulaIsComputedForTheRow()
        {
            SignedIn();
            NewProject("附件折扣");
            Cabinet cabinet = FolderOf("分类1").Cabinets[0];
            CatalogueParts(Picker(0), cabinet, "NM1-125S");
            Excel.Worksheet sheet = cabinet.folder._worksheet;
            int row = cabinet.Data_Start;
            Select(sheet, row, CabinetColumn.modelColumn);
            User(() =>
            {
                Form dialog = Window("frmAppendixDiscount");
                if (dialog == null)
                {
                    return false;
                }
                DataGridView grid = ((frmAppendixDiscount)dialog).appendixDiscountControl.superGridControl1;
                grid.Rows[0].Cells["Discount"].Value = "0.8";
                grid.Rows[grid.Rows.Add(null, "OF", "50", "2", "1")].Cells["Discount"].Value = "0.5";
                Click(dialog, "确定");
                return true;
            });
            RightClick("附件折扣");

            Assert.Equal("NM1-125S/3300 100A+OF", Cell(sheet, row, CabinetColumn.modelColumn));
            Assert.Equal(520.0, Convert.ToDouble(Value(sheet, row, CabinetColumn.marked_PriceColumn)));
            Assert.Equal("=(420*1*0.8+50*2*0.5)/520", ((Excel.Range)sheet.Cells[row, CabinetColumn.discountColumn]).Formula);
            Assert.Equal(386.0, Math.Round(Convert.ToDouble(Value(sheet, row, CabinetColumn.market_PriceColumn)), 6));
        }

        // ---- 调价 ----

        /// <summary>系数法调价: 调整取费系数, this coefficient, 确定.</summary>
        private void Coefficient(double value)
        {
            // Its error box, if any, is answered (ShowRows' Invoke before the grid has a handle).
            Answering(DialogResult.OK, () => Assert.True(host.Press("button4")));
            Form formula = Window("frmAdjustBomByFormula");
            try
            {
                Click(formula, "调整取费系数");
                Form fee = Window("frmProjectFee");
                ((DoubleInput)fee.Controls.Find("doubleInputScale_D", true)[0]).Value = value;
                Click(fee, "确定");
                fee.Close();
            }
            finally
            {
                formula.Close();
            }
        }

        /// <summary>
        /// 撤销调价 after 系数法调价 closes the project, puts its backup back and opens it again; a second 系数法调价 then
        /// lands in the workbook open now.
        /// </summary>
        [Fact]
        public void UndoneCoefficientIsFollowedByOneInTheReopenedWorkbook()
        {
            SignedIn();
            NewProject("撤销调价");
            CatalogueParts(Picker(0), FolderOf("分类1").Cabinets[0], "NM1-125S", "NSX160F");
            Book.Save();
            Coefficient(0.1);
            User(Answer(DialogResult.Yes), Answer(DialogResult.OK));
            Assert.True(host.Press("buttonUndoAdjustFee"));
            Cabinet cabinet = FolderOf("分类1").Cabinets[0];
            Assert.Equal(0.0, Value(cabinet.folder._worksheet, cabinet.Data_Start, CabinetColumn.feeColumn));

            Coefficient(0.2);
            Assert.Equal(0.2, Value((Excel.Worksheet)Book.Worksheets["分类1"], cabinet.Data_Start, CabinetColumn.feeColumn));
        }

        /// <summary>系数法调价: 调整取费系数, a coefficient of 0.1, 确定: every part's 服务费率 (column O) is 0.1, its fee follows.</summary>
        [Fact]
        public void CoefficientBecomesEveryPartsFeeRate()
        {
            SignedIn();
            NewProject("系数法");
            Cabinet cabinet = FolderOf("分类1").Cabinets[0];
            CatalogueParts(Picker(0), cabinet, "NM1-125S", "NSX160F");
            Excel.Worksheet sheet = cabinet.folder._worksheet;
            Book.Save();
            Coefficient(0.1);

            int row = cabinet.Data_Start;
            Assert.Equal(new object[] { 0.1, 0.1 }, new[] { Value(sheet, row, CabinetColumn.feeColumn), Value(sheet, row + 1, CabinetColumn.feeColumn) });
            Assert.Equal(new object[] { 286.0, 42.0 }, new[] { Value(sheet, row, CabinetColumn.feePriceColumn), Value(sheet, row + 1, CabinetColumn.feePriceColumn) });
            Assert.Equal("328.00", Cell(sheet, cabinet.Reserve_Start, CabinetColumn.feePriceColumn));
        }

        /// <summary>逆调价: the page asks for the total (3280) and hands back a target of 2000 spread over the parts.</summary>
        [Fact]
        public void ReversePricingReachesTheTargetTotalAndKeepsABackup()
        {
            SignedIn();
            string file = NewProject("逆调价");
            CatalogueParts(Picker(0), FolderOf("分类1").Cabinets[0], "NM1-125S", "NSX160F");
            Book.Save();
            Assert.True(host.Press("ButFeeFormula"));
            frmProjectFeeFormula.JsEvent page = (frmProjectFeeFormula.JsEvent)CefHelper.JsEventDic["frmProjectFeeFormula"];
            Assert.Equal(3280.0, page.GetLabPrice2());
            string said = null;
            User(Message(m => said = m));
            page.ButOK_Click("2000", "1", "", "", "", "", false, page.GetLabPrice2().ToString());

            string backup = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "出价1.xlsx");
            Assert.Equal("调价完成，工程总价：2000\r\n调价前的文件已备份为：" + backup, said);
            Assert.True(File.Exists(backup));
            int first = SCMData.GetSCMDATA(Book).Data_Start;
            Assert.Equal("2000.00", Cell(ProjectSheet, first, 3));
            int total = Enumerable.Range(first, 60).First(r => Cell(ProjectSheet, r, 2) == "合计");
            Assert.Equal(2000.0, Math.Round(Convert.ToDouble(Value(ProjectSheet, total, 3)), 6));
        }

        /// <summary>逆调价's 保存设置 for a member without settings of his own: his MySetting.ini is made from the one beside the
        /// add-in with the values given, and the window opened again gives them back.</summary>
        [Fact]
        public void ReversePricingSettingsAreSavedForAMemberWithoutSettings()
        {
            SignedIn();
            NewProject("调价设置");
            // No copy on this machine, and the server's removed (one byte, as frmMyFactoryInfo removes a logo).
            string settings = Path.Combine(MemberFolder("MySetting"), "MySetting.ini");
            File.Delete(settings);
            RibbonScm.mInstance.m_DataLayer.UploadWinnerFileAndType(new byte[1], "MySetting.ini", "MySetting", false);
            Assert.True(host.Press("ButFeeFormula"));
            string said = null;
            User(Message(m => said = m));
            ((frmProjectFeeFormula.JsEvent)CefHelper.JsEventDic["frmProjectFeeFormula"]).SaveSeting_Click("1.5", "0.1", "0.2", "0.3", "0.4", true);
            Assert.Equal("保存成功", said);
            Assert.Contains("HotKey=Ctrl+Shift+X,Ctrl+Shift+V", File.ReadAllLines(settings));
            Window("frmProjectFeeFormula").Close();

            Assert.True(host.Press("ButFeeFormula"));
            frmProjectFeeFormula.JsEvent page = (frmProjectFeeFormula.JsEvent)CefHelper.JsEventDic["frmProjectFeeFormula"];
            Assert.Equal(new object[] { "1.5", "0.1", "0.2", "0.3", "0.4", true },
                new object[] { page.GetFee(), page.GetElement(), page.GetFactoryBus(), page.GetAccessoriesProduct(), page.GetCabinet(), page.GetFormula() });
            Window("frmProjectFeeFormula").Close();
        }

        /// <summary>元件筛选调价: a part picked in 箱柜1, its 报价系数 set to 1.2 in the current cabinet only.</summary>
        [Fact]
        public void PickedPartsQuoteFactorIsSetInItsCabinetOnly()
        {
            SignedIn();
            NewProject("筛选调价");
            Folder folder = AddCabinet("分类1");
            UserTabControl picker = Picker(0);
            CatalogueParts(picker, folder.Cabinets[1], "NM1-125S");
            CatalogueParts(picker, folder.Cabinets[0], "NM1-125S", "NSX160F");
            Excel.Worksheet sheet = folder._worksheet;
            int picked = folder.Cabinets[0].Data_Start + 1, other = folder.Cabinets[1].Data_Start;
            Assert.Equal("NM1-125S/3300 100A", Cell(sheet, picked, CabinetColumn.modelColumn));
            Assert.Equal("NM1-125S/3300 100A", Cell(sheet, other, CabinetColumn.modelColumn));

            Select(sheet, picked);
            Assert.True(host.Press("button3"));
            Form option = Window("frmAdjustBomOption");
            try
            {
                Click(option, "拾取元件");
                Assert.Equal("NM1-125S/3300 100A", ((frmAdjustBomOption)option).Model);
                All(option).OfType<TextBox>().First().Text = "1.2";
                Click(option, "调价");
            }
            finally
            {
                option.Close();
            }
            Assert.Equal(1.2, Value(sheet, picked, CabinetColumn.quotingDiscountColumn));
            Assert.Equal(504.0, Math.Round(Convert.ToDouble(Value(sheet, picked, CabinetColumn.market_PriceColumn)), 6));
            Assert.Equal(1.0, Value(sheet, picked - 1, CabinetColumn.quotingDiscountColumn));
            Assert.Equal(1.0, Value(sheet, other, CabinetColumn.quotingDiscountColumn));
        }

        // ---- 报表 ----

        /// <summary>The rows of a saved report's folder sheet, read from the file (cells tab-separated, numbers as they are).</summary>
        private static string[] ReportRows(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheet("分类1");
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)).Where(r => r != null)
                    .Select(r => string.Join("\t", Enumerable.Range(0, Math.Max(0, (int)r.LastCellNum)).Select(c => Text(r.GetCell(c)))).TrimEnd('\t'))
                    .ToArray();
            }
        }

        private static string Text(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            return type == CellType.Numeric ? cell.NumericCellValue.ToString(CultureInfo.InvariantCulture) : type == CellType.String ? cell.StringCellValue : "";
        }

        [Fact]
        public void NoCostReportAndConfigurationListHoldEachCabinetsParts()
        {
            SignedIn();
            string file = NewProject("报表");
            Folder folder = AddCabinet("分类1");
            UserTabControl picker = Picker(0);
            CatalogueParts(picker, folder.Cabinets[1], "NSX160F");
            CatalogueParts(picker, folder.Cabinets[0], "NM1-125S");
            Excel.Workbook project = Book;
            project.Save();
            string folderName = Path.GetDirectoryName(file);

            Assert.True(host.Press("buttonReportHidePrice"));
            string noCost = Path.Combine(folderName, "报表(无成本列报表).xlsx");
            Assert.Equal(noCost, Book.FullName);
            string[] rows = ReportRows(noCost);
            Assert.Contains("1\t塑壳断路器\tNM1-125S/3300 100A\t正泰\t台\t1\t420\t420", rows);
            Assert.Contains("1\t塑壳断路器\tNSX160F TM160D 3P3D\t施耐德\t台\t1\t2860\t2860", rows);
            Assert.Contains("\t合计\t\t\t\t\t\t3280", rows);
            Assert.DoesNotContain(rows, r => r.Contains("成本"));

            project.Activate();
            Assert.True(host.Press("CabinetConfigList"));
            string list = Path.Combine(folderName, "报表(配置清单).xlsx");
            Assert.Equal(list, Book.FullName);
            rows = ReportRows(list);
            Assert.Contains("1\t塑壳断路器\tNM1-125S/3300 100A\t台\t1\t正泰", rows);
            Assert.Contains("1\t塑壳断路器\tNSX160F TM160D 3P3D\t台\t1\t施耐德", rows);
        }
    }
}
