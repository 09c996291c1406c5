using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Project;
using ExcelHost;
using Microsoft.Office.Core;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in's jobs that rest on Excel's own part, run in ExcelHost's window as the user runs them: typing
    /// into cells, the Cell menu's commands that have Excel paste (DDE) or cut (Ctrl+X), and a hotkey. The
    /// hotkeys are set in the MySetting.ini that ships beside the add-in, as the add-in reads them at start.
    /// </summary>
    [Collection("AddIn")]
    public class AddInExcelHostTests : AddInSteps, IDisposable
    {
        private readonly HostWindow window;

        public AddInExcelHostTests(AddIn addIn) : base(addIn)
        {
            window = new HostWindow(host);
            window.Show();
            Until(() => Form.ActiveForm == window);
        }

        public void Dispose()
        {
            window.Close();
        }

        // ---- the user at Excel's window ----

        private DataGridView Grid => All(window).OfType<DataGridView>().Single();

        /// <summary>Runs the window's message loop until the condition holds (or the seconds have passed).</summary>
        private static bool Until(Func<bool> condition, double seconds = 5)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            using (ApplicationContext loop = new ApplicationContext())
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    if (condition() || DateTime.Now > end)
                    {
                        timer.Stop();
                        loop.ExitThread();
                    }
                };
                timer.Start();
                Application.Run(loop);
            }
            return condition();
        }

        /// <summary>Clicks a cell of the sheet (shown in the grid, which has the focus).</summary>
        private void Click(Excel.Worksheet sheet, int row, int column)
        {
            // The add-in works with Excel's events off: the window shows what it made.
            sheet.Activate();
            window.ShowSheet();
            Grid.Focus();
            Grid.CurrentCell = Grid[column - 1, row - sheet.UsedRange.Row];
            ((Excel.Range)sheet.Cells[row, column]).Select();
        }

        /// <summary>Types a text into a cell (keys on the keyboard) and leaves it.</summary>
        private void Type(Excel.Worksheet sheet, int row, int column, string text)
        {
            Click(sheet, row, column);
            SendKeys.Send(text);
            Assert.True(Until(() => Grid.EditingControl?.Text == text));
            Assert.True(Grid.EndEdit());
            Until(() => false, 0.5);
        }

        /// <summary>Double-clicks a cell of the sheet.</summary>
        private void DoubleClick(Excel.Worksheet sheet, int row, int column)
        {
            Click(sheet, row, column);
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new DataGridViewCellEventArgs(column - 1, row - sheet.UsedRange.Row) });
        }

        /// <summary>The add-in's box over a cell, while it is shown.</summary>
        private static TextBox Box =>
            Application.OpenForms.OfType<ExcelAddIn4Scm.Components.AutoCompleteForm>().Where(f => f.Visible).Select(f => f.textBox1).FirstOrDefault();

        /// <summary>Right-clicks the selection and clicks an item of the Cell menu.</summary>
        private void CellMenu(string caption)
        {
            Assert.True(host.Application.RightClick());
            Func<CommandBarControls, IEnumerable<CommandBarControl>> items = null;
            items = controls => controls.Cast<CommandBarControl>().SelectMany(c => new[] { c }.Concat(c is CommandBarPopup p ? items(p.Controls) : new CommandBarControl[0]));
            CommandBarControl item = items(host.Application.CommandBars["Cell"].Controls).First(c => c.Caption == caption && c.Visible && c.Enabled);
            item.Execute();
        }

        // ---- the jobs ----

        /// <summary>A folder name typed below the project sheet's folder list makes the folder; typed over it, renames it.</summary>
        [Fact]
        public void TypedFolderNameMakesAFolderAndATypedNameRenamesIt()
        {
            SignedIn();
            NewProject("typed folders");
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            int row = SCMData.GetSCMDATA(Book).Data_Start + 1;

            Type(project, row, 2, "Pumps");
            Assert.Equal(new[] { "分类1", "Pumps" }, FolderRows());
            Assert.Single(FolderOf("Pumps").Cabinets);

            Type(project, row, 2, "Fans");
            Assert.Equal(new[] { "分类1", "Fans" }, FolderRows());
            Assert.Contains("Fans", Book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
            Assert.DoesNotContain("Pumps", Book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
        }

        /// <summary>恢复公式 on a part's row with a price typed over: the row's default formulas, the price a formula again.</summary>
        [Fact]
        public void RestoringFormulasWritesTheRowsDefaultFormulas()
        {
            SignedIn();
            NewProject("formulas");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);

            Type(sheet, row, CabinetColumn.totalPriceColumn, "5");
            Assert.Equal(5.0, ((Excel.Range)sheet.Cells[row, CabinetColumn.totalPriceColumn]).Value2);
            CellMenu("恢复公式");
            Assert.StartsWith("=", Convert.ToString(((Excel.Range)sheet.Cells[row, CabinetColumn.totalPriceColumn]).Formula));
            Assert.Equal("LC1D25M7C", Cell(sheet, row, CabinetColumn.modelColumn));
        }

        /// <summary>LC1D25M7C (two) typed into the first row of 分类1's first cabinet, NSX100F (one) below it; gives its sheet and the first row.</summary>
        private Excel.Worksheet TwoParts(out int row)
        {
            Excel.Worksheet sheet = PartInFirstCabinet(out row);
            ((Excel.Range)sheet.Range[sheet.Cells[row + 1, CabinetColumn.nameColumn], sheet.Cells[row + 1, CabinetColumn.numbersColumn]]).Value2 =
                new object[,] { { "断路器", "NSX100F", "施耐德", "只", 1 } };
            return sheet;
        }

        /// <summary>剪切元件 on a part's row (Excel cuts it: Ctrl+X), then 插入复制的元件 two rows below: the part moves there.</summary>
        [Fact]
        public void CutPartIsInsertedBelow()
        {
            SignedIn();
            NewProject("cut parts");
            Excel.Worksheet sheet = TwoParts(out int row);

            Click(sheet, row, CabinetColumn.modelColumn);
            CellMenu("剪切元件");

            Assert.True(Until(() => host.Application.CutCopyMode == Excel.XlCutCopyMode.xlCut));
            Click(sheet, row + 2, CabinetColumn.modelColumn);
            CellMenu("插入复制的元件");

            Assert.Equal("NSX100F", Cell(sheet, row, CabinetColumn.modelColumn));
            Assert.Equal("LC1D25M7C", Cell(sheet, row + 1, CabinetColumn.modelColumn));
            Assert.Equal("2", Cell(sheet, row + 1, CabinetColumn.numbersColumn));
        }

        /// <summary>
        /// The hotkeys set for 剪切元件 (Ctrl+Shift+X) and 插入复制的元件 (Ctrl+Shift+V): a part's row cut and inserted
        /// two rows below. Signed out, as the add-in then reads the operations from the settings beside it.
        /// </summary>
        [Fact]
        public void HotkeysCutAndInsertAPart()
        {
            SignedIn();
            NewProject("hotkeys");
            Excel.Worksheet sheet = TwoParts(out int row);
            SignOut();

            Click(sheet, row, CabinetColumn.modelColumn);
            SendKeys.Send("^+x");
            Assert.True(Until(() => host.Application.CutCopyMode == Excel.XlCutCopyMode.xlCut));
            Click(sheet, row + 2, CabinetColumn.modelColumn);
            SendKeys.Send("^+v");
            Assert.True(Until(() => Cell(sheet, row, CabinetColumn.modelColumn) == "NSX100F"));
            Assert.Equal("LC1D25M7C", Cell(sheet, row + 1, CabinetColumn.modelColumn));
        }
    
        /// <summary>
        /// A model typed into the box that a double-click on a cabinet's model cell opens (smart input) stays
        /// over it while typed; Return fills the row from my products.
        /// </summary>
        [Fact]
        public void SmartInputFillsTheRowOnReturn()
        {
            SignedIn();
            NewProject("smart input");
            Until(() => ExcelAddIn4Scm.Components.AutoCompleteHelper.AutoCompleteStringCollection.Count > 0);
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            int row = folder.Cabinets[0].Data_Start;

            DoubleClick(sheet, row, CabinetColumn.modelColumn);
            Assert.True(Until(() => Box?.Focused == true));
            Rectangle cell = Grid.RectangleToScreen(Grid.GetCellDisplayRectangle(CabinetColumn.modelColumn - 1, row - sheet.UsedRange.Row, false));
            Assert.True(cell.Contains(Box.FindForm().Location), cell + " " + Box.FindForm().Location);
            SendKeys.Send("LC1D25M7C");
            Assert.True(Until(() => Box?.Text.StartsWith("LC1D25M7C") == true));
            SendKeys.Send("{ENTER}");
            Assert.True(Until(() => Cell(sheet, row, CabinetColumn.nameColumn) == "交流接触器"));
            Assert.Equal("施耐德", Cell(sheet, row, CabinetColumn.manufacturerColumn));
            Assert.Null(Box);
        }

        /// <summary>编辑分类 on a folder's row: the new name typed into the box over its cell renames the folder once the user clicks another cell.</summary>
        [Fact]
        public void FolderNameEditedInTheBoxRenamesItOnAClickElsewhere()
        {
            SignedIn();
            NewProject("edit folder");
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            int row = SCMData.GetSCMDATA(Book).Data_Start;

            Click(project, row, 2);
            Assert.True(host.Press("buttonEditFolder"));
            Assert.True(Until(() => Box?.Focused == true && Box.Text == "分类1"));
            SendKeys.Send("{BS 3}Pumps");
            Assert.True(Until(() => Box?.Text == "Pumps"));
            Rectangle other = Grid.GetCellDisplayRectangle(0, row + 1 - project.UsedRange.Row, false);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, other.X + 2, other.Y + 2, 0) });
            Assert.True(Until(() => FolderRows().SequenceEqual(new[] { "Pumps" })));
            Assert.Contains("Pumps", Book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
        }
}
}
