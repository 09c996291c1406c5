using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Core;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Jobs that rest on Excel's row, paste and sheet operations and on the FarPoint grid, run as a user runs them in
    /// ExcelHost: the reports, 插入箱柜, moving part rows, 公式法调价.
    /// </summary>
    [Collection("AddIn")]
    public class AddInRowsAndReportsTests : AddInSteps
    {
        public AddInRowsAndReportsTests(AddIn addIn) : base(addIn)
        {
        }

        // ---- the user's steps ----

        /// <summary>Presses a ribbon control, or runs a menu item; returns the text of a message box it shows (closed), or null.</summary>
        private string BoxDuring(Action press)
        {
            string shown = null;
            bool done = false;
            User(() =>
            {
                Form box = Window("MessageBoxForm");
                if (box != null)
                {
                    shown = Convert.ToString(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) ?? box.Text);
                    box.Close();
                    return true;
                }
                return done;
            });
            press();
            done = true;
            return shown;
        }

        /// <summary>Right-clicks the selection and clicks the Cell menu's item (in a submenu too) with that caption.</summary>
        private string CellMenu(string caption) => BoxDuring(() =>
        {
            Assert.True(host.Application.RightClick());
            Items(host.Application.CommandBars["Cell"].Controls).First(c => c.Visible && c.Caption == caption).Execute();
        });

        private static IEnumerable<CommandBarControl> Items(CommandBarControls controls) =>
            controls.Cast<CommandBarControl>().SelectMany(c => new[] { c }.Concat(c is CommandBarPopup p ? Items(p.Controls) : Enumerable.Empty<CommandBarControl>()));

        /// <summary>A new project's folder sheet with the given number of cabinets (新建箱柜 from the last one's row).</summary>
        private Excel.Worksheet ProjectWithCabinets(string name, int cabinets)
        {
            NewProject(name);
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            sheet.Activate();
            for (int i = 1; i < cabinets; i++)
            {
                ((Excel.Range)sheet.Cells[folder.Data_Start + i - 1, 2]).Select();
                Assert.True(host.Press("buttonAddCabinet"));
            }
            return sheet;
        }

        private static void TypeParts(Excel.Worksheet sheet, int row, object[,] parts) =>
            ((Excel.Range)sheet.Range[sheet.Cells[row, CabinetColumn.nameColumn], sheet.Cells[row + parts.GetLength(0) - 1, CabinetColumn.nameColumn + parts.GetLength(1) - 1]]).Value2 = parts;

        /// <summary>The row whose column B reads this name, up to the used range's last row (the range starts below row 1).</summary>
        private static int RowOf(Excel.Worksheet sheet, string name) =>
            Enumerable.Range(1, sheet.UsedRange.Row + sheet.UsedRange.Rows.Count - 1).Single(r => Cell(sheet, r, 2) == name);

        private static List<string> CabinetRows(Excel.Worksheet sheet)
        {
            Folder folder = SCMData.GetSCMDATA(sheet.Parent).Folders[ExcelAddIn4Scm.Common.CommonClass.GetSCMID(sheet)];
            return Enumerable.Range(folder.Data_Start, folder.Cabinets.Count).Select(r => Cell(sheet, r, 2)).ToList();
        }

        // ---- the jobs ----

        /// <summary>内部审核报表: the summary lists every cabinet with its price, the itemised sheet every priced cabinet's parts.</summary>
        [Fact]
        public void InternalReviewReportListsEveryCabinetWithItsPrice()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("审核工程", 3);
            List<Cabinet> cabinets = FolderOf("分类1").Cabinets;
            TypeParts(sheet, cabinets[1].Data_Start, new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2 } });
            TypeParts(sheet, cabinets[2].Data_Start, new object[,] { { "断路器", "NSX100F", "施耐德", "只", 3 } });
            ((Excel.Range)sheet.Cells[cabinets[1].Data_Start, CabinetColumn.marked_PriceColumn]).Value2 = 100;
            ((Excel.Range)sheet.Cells[cabinets[2].Data_Start, CabinetColumn.marked_PriceColumn]).Value2 = 50;
            // 运费, the project's first fee row under the folders' 小计, at 100.
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            SCMData data = SCMData.GetSCMDATA(Book);
            ((Excel.Range)project.Cells[data.Reserve_Start, ProjectColumn.totalpriceColumn]).Value2 = 100;
            double projectTotal = (double)((Excel.Range)project.Cells[data.Reserve_End + 1, ProjectColumn.totalpriceColumn]).Value2;
            Book.Save();
            // The report keeps its formulas: 设置's 报表保留公式 ticked.
            MySet(null, true);

            Assert.True(host.Press("buttonReport"));
            Assert.EndsWith("(内部审核报表).xlsx", Book.FullName);
            Excel.Worksheet summary = (Excel.Worksheet)Book.Worksheets["屏柜汇总表"];
            Func<string, string> price = name => Cell(summary, RowOf(summary, name), 8);
            Assert.Equal(new[] { "0", "200", "150" }, new[] { "箱柜1", "箱柜2", "箱柜3" }.Select(price));
            // With the report's formulas, 总计 counts the 运费 row too.
            Assert.Equal("100", price("运费"));
            Assert.Equal(Math.Round(projectTotal).ToString(), Cell(summary, RowOf(summary, "总计"), 3));
            Excel.Worksheet items = (Excel.Worksheet)Book.Worksheets["屏柜分项表"];
            List<string> names = Enumerable.Range(1, items.UsedRange.Rows.Count).Select(r => Cell(items, r, 2)).ToList();
            Assert.Contains(" 箱柜2", names);
            Assert.Contains(" 箱柜3", names);
            Assert.Contains("NSX100F", Enumerable.Range(1, items.UsedRange.Rows.Count).Select(r => Cell(items, r, 3)));
            // The cost analysis: the parts' 合价 are 材料(元件), the rest of the quote 其他.
            Excel.Worksheet cost = (Excel.Worksheet)Book.Worksheets[3];
            Assert.Equal(new[] { "材料(元件)", "350" }, new[] { Cell(cost, 12, 2), Cell(cost, 12, 4) });
            Assert.False(Cell(cost, 12, 3).StartsWith("0.00"), Cell(cost, 12, 3));
            Assert.Equal(double.Parse(Cell(cost, 11, 4)) - 350, double.Parse(Cell(cost, 13, 4)), 6);
        }

        /// <summary>设置 saved (报表保留公式 off, 小数位 3), then, the add-in started again, signed in without opening it: 内部审核报表 shows
        /// values, and the settings cache holds 小数位 3.</summary>
        [Fact]
        public void SettingsSavedAreInForceAfterSigningInAgain()
        {
            SignedIn();
            MySet(3, false);
            try
            {
                // Signed out; the add-in started again, its settings cache at its start values.
                SignOut();
                SettingsCache.GetField("numberdecimal", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 2);
                SettingsCache.GetField("reportDisplayFormula", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
                SignedIn();
                Assert.Equal(3, SettingsCache.GetProperty("NumberDecimal").GetValue(null));

                Excel.Worksheet sheet = ProjectWithCabinets("设置工程", 1);
                int row = FolderOf("分类1").Cabinets[0].Data_Start;
                TypeParts(sheet, row, new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2 } });
                ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2 = 100;
                Book.Save();
                Assert.True(host.Press("buttonReport"));
                Excel.Worksheet summary = (Excel.Worksheet)Book.Worksheets["屏柜汇总表"];
                Excel.Range total = (Excel.Range)summary.Cells[RowOf(summary, "总计"), 3];
                Assert.Equal("200", Convert.ToString(total.Text));
                Assert.False((bool)total.HasFormula);
            }
            finally
            {
                MySet(2, true);
            }
        }

        /// <summary>插入箱柜 at the second of three cabinets: the new cabinet is listed before it, with a table of its own.</summary>
        [Fact]
        public void CabinetIsInsertedBeforeOneThatIsNotTheLast()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("插柜工程", 3);
            ((Excel.Range)sheet.Cells[FolderOf("分类1").Data_Start + 1, 2]).Select();

            Assert.Null(CellMenu("插入箱柜"));
            Assert.Equal(new[] { "箱柜1", "箱柜4", "箱柜2", "箱柜3" }, CabinetRows(sheet));
            List<Cabinet> cabinets = FolderOf("分类1").Cabinets;
            Assert.Equal(4, cabinets.Count);
            Assert.Equal(cabinets.Count, Enumerable.Range(1, sheet.UsedRange.Rows.Count).Count(r => Cell(sheet, r, 1) == "柜号："));
        }

        /// <summary>下移 on a part row of the first of two cabinets: the part changes places with the one below.</summary>
        [Fact]
        public void PartRowMovesDown()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("移行工程", 2);
            int row = FolderOf("分类1").Cabinets[0].Data_Start;
            TypeParts(sheet, row, new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2 }, { "断路器", "NSX100F", "施耐德", "只", 1 } });
            ((Excel.Range)sheet.Cells[row, CabinetColumn.modelColumn]).Select();

            Assert.Null(CellMenu("下移"));
            Assert.Equal(new[] { "NSX100F", "LC1D25M7C" }, new[] { Cell(sheet, row, CabinetColumn.modelColumn), Cell(sheet, row + 1, CabinetColumn.modelColumn) });
            Assert.Equal(new[] { "1", "2" }, new[] { Cell(sheet, row, CabinetColumn.numbersColumn), Cell(sheet, row + 1, CabinetColumn.numbersColumn) });
        }

        /// <summary>A new project saved and opened again: a part typed into 箱柜1's first row gets its 单价 and 合价, and the 小计 counts it.</summary>
        [Fact]
        public void PartTypedIntoAReopenedProjectIsPriced()
        {
            SignedIn();
            string file = NewProject("存盘工程");
            Book.Close(false);
            host.Application.Workbooks.Open(file);
            Cabinet cabinet = FolderOf("分类1").Cabinets[0];
            Excel.Worksheet sheet = FolderOf("分类1").TableName.RefersToRange.Worksheet;
            TypeParts(sheet, cabinet.Data_Start, new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2 } });
            ((Excel.Range)sheet.Cells[cabinet.Data_Start, CabinetColumn.marked_PriceColumn]).Value2 = 100;

            Func<int, int, object> value = (row, column) => ((Excel.Range)sheet.Cells[row, column]).Value2;
            Assert.Equal(new object[] { 100.0, 200.0 }, new[] { CabinetColumn.market_PriceColumn, CabinetColumn.totalPriceColumn }.Select(c => value(cabinet.Data_Start, c)));
            Assert.Equal(200.0, value(cabinet.Reserve_Start, CabinetColumn.totalPriceColumn));
        }

        /// <summary>下移 on the first of three cabinets, then 上移 on the last: saved, the project opens again with the cabinets in their new order.</summary>
        [Fact]
        public void CabinetsMovedAreSavedInTheirNewPlaces()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("移柜工程", 3);
            int first = FolderOf("分类1").Data_Start;
            ((Excel.Range)sheet.Cells[first, 2]).Select();
            Assert.Null(CellMenu("下移"));
            ((Excel.Range)sheet.Cells[first + 2, 2]).Select();
            Assert.Null(CellMenu("上移"));

            string file = Book.FullName;
            Book.Save();
            Book.Close(false);
            host.Application.Workbooks.Open(file);
            Assert.Equal(new[] { "箱柜2", "箱柜3", "箱柜1" }, CabinetRows(FolderOf("分类1").TableName.RefersToRange.Worksheet));
        }

        /// <summary>The Cell menu on the first of two folder rows and of two cabinet rows: 上移 and 移到顶部 are greyed, 下移 is not.</summary>
        [Fact]
        public void FirstRowsOfTheListsCannotMoveUp()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("置顶工程", 2);
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            project.Activate();
            ((Excel.Range)project.Cells[SCMData.GetSCMDATA(Book).Data_Start + 1, 2]).Select();
            Assert.True(host.Press("buttonAddFolder"));
            foreach ((Excel.Worksheet list, int row) in new[] { (project, SCMData.GetSCMDATA(Book).Data_Start), (sheet, FolderOf("分类1").Data_Start) })
            {
                list.Activate();
                ((Excel.Range)list.Cells[row, 2]).Select();
                Assert.True(host.Application.RightClick());
                Func<string, bool> enabled = caption => Items(host.Application.CommandBars["Cell"].Controls).First(c => c.Visible && c.Caption == caption).Enabled;
                Assert.Equal(new[] { false, false, true }, new[] { "移到顶部", "上移", "下移" }.Select(enabled));
            }
        }

        /// <summary>
        /// 公式法调价 with a part's cell selected: the window shows the cabinet's formula rows (小计, 合计, 总计); the user types a
        /// service rate and a fee formula into the 合计 row and presses 更新当前箱柜; the cabinet's fee columns take them.
        /// </summary>
        [Fact]
        public void FormulaPricingRewritesTheCabinetsFeeColumns()
        {
            SignedIn();
            Excel.Worksheet sheet = ProjectWithCabinets("调价工程", 2);
            Cabinet cabinet = FolderOf("分类1").Cabinets[1];
            TypeParts(sheet, cabinet.Data_Start, new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2, 100 } });
            ((Excel.Range)sheet.Cells[cabinet.Data_Start, CabinetColumn.feeColumn]).Value2 = 0.1;
            Book.Save();
            ((Excel.Range)sheet.Cells[cabinet.Data_Start, 2]).Select();

            Assert.Null(BoxDuring(() => Assert.True(host.Press("btnFormula"))));
            Form form = Window("frmAdjustBomByFormula");
            DataGridView formulas = All(All(form).OfType<FarPoint.Win.Spread.FpSpread>().Single()).OfType<DataGridView>().Single();
            Application.DoEvents();
            Assert.Equal(new[] { "小计", "合计" }, Enumerable.Range(1, 2).Select(r => Convert.ToString(formulas.Rows[r].Cells[1].Value)));
            formulas.Rows[2].Cells[CabinetColumn.feeColumn - 1].Value = "0.1";
            formulas.Rows[2].Cells[CabinetColumn.feePriceColumn - 1].Value = "=H3*O3";
            Assert.Null(BoxDuring(() => All(form).OfType<Button>().Single(b => b.Text == "更新当前箱柜").PerformClick()));

            int total = FolderOf("分类1").Cabinets[1].Reserve_Start + 1;
            Assert.Equal("合计", Cell(sheet, total, 2));
            Assert.Equal(0.1, ((Excel.Range)sheet.Cells[total, CabinetColumn.feeColumn]).Value2);
            Assert.Equal("=H" + total + "*O" + total, ((Excel.Range)sheet.Cells[total, CabinetColumn.feePriceColumn]).Formula);
            Assert.Equal(20.0, ((Excel.Range)sheet.Cells[total, CabinetColumn.feePriceColumn]).Value2);
            // The fee price's 小计 is still the sum of the part rows' fee prices (20 for the one part).
            Assert.Equal("=SUM(P" + (cabinet.Data_Start - 1) + ":INDEX(P:P,ROW()-1))", ((Excel.Range)sheet.Cells[total - 1, CabinetColumn.feePriceColumn]).Formula);
            Assert.Equal(20.0, ((Excel.Range)sheet.Cells[total - 1, CabinetColumn.feePriceColumn]).Value2);
        }
    }
}
