using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Wizard;
using ExcelDna.Integration;
using ExcelHost;
using Newtonsoft.Json.Linq;
using Utils.cef;
using Velnera.Common;
using Velnera.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in's jobs as a user runs them in ExcelHost: the host loads the add-in from its .dna (as Excel-DNA
    /// does) and presses ribbon controls; the dialogs the jobs open are answered through their own controls, as
    /// the user (or, for the wizard, its page) would. Needs the cloud server's replacement on the port
    /// App.config names (seeded account: factory example, user admin, password admin888).
    /// </summary>
    [Collection("AddIn")]
    public class AddInJobsTests : AddInSteps
    {
        public AddInJobsTests(AddIn addIn) : base(addIn)
        {
        }

        // ---- the jobs ----

        [Fact]
        public void SignInRefusesAWrongPasswordThenSignsInAndOut()
        {
            if (!Label("toggleButtonLogin").Contains("登录"))
            {
                User(Answer(DialogResult.Yes));
                host.Press("toggleButtonLogin");
            }
            Assert.False(Enabled("buttonNewWizard"));

            Assert.Equal(CommonDefine.AuthenticationFailure, SignIn("admin999"));
            Assert.Contains("登录", Label("toggleButtonLogin"));
            Assert.Equal("离线", Label("menu_State__btn"));

            Assert.Null(SignIn("admin888"));
            Assert.Equal("退出", Label("toggleButtonLogin"));
            Assert.True(Enabled("buttonNewWizard"));
            Assert.NotEqual("离线", Label("menu_State__btn"));
            // Signed in, the models of my products come in the background, as the candidates of smart input.
            for (int i = 0; i < 100 && AutoCompleteHelper.DsFactoryProduct == null; i++, System.Threading.Thread.Sleep(100))
            {
                Application.DoEvents();
            }
            Assert.Equal("施耐德", AutoCompleteHelper.DsFactoryProduct.Tables[0].Select("F_Model='LC1D25M7C'")[0]["F_Manufacturer_Name"]);

            // Signing out asks first.
            SignOut();
            Assert.Contains("登录", Label("toggleButtonLogin"));
            Assert.False(Enabled("buttonNewWizard"));
        }

        [Fact]
        public void NewProjectIsMadeFromTheEmbeddedTemplate()
        {
            SignedIn();
            string file = NewProject("配电工程");

            Assert.Equal(file, Book.FullName);
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            Assert.Equal("配电工程", ExcelAddIn4Scm.Common.CommonClass.GetSCMDATA2(Book).Tables["T_ProjectInfo"].Rows[0]["F_Name"]);
            Assert.Contains(Enumerable.Range(1, 10).Select(r => Cell(project, r, 2)), t => t == "配电工程");
            // One folder sheet with one cabinet, listed on the project sheet.
            Assert.Equal(new[] { "分类1" }, FolderRows());
            Folder folder = SCMData.GetSCMDATA(Book).Folders.Values.Single();
            Assert.Equal("分类1", folder.TableName.RefersToRange.Worksheet.Name);
            Assert.Single(folder.Cabinets);
            Assert.True(Enabled("buttonReport"));
        }

        [Fact]
        public void FoldersAndCabinetsAreAddedDeletedSavedAndOpenedAgain()
        {
            SignedIn();
            string file = NewProject("厂房配电");
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            project.Activate();

            // Two folders: each at the row below the folders listed.
            ((Excel.Range)project.Cells[SCMData.GetSCMDATA(Book).Data_Start + 1, 2]).Select();
            Assert.True(host.Press("buttonAddFolder"));
            project.Activate();
            ((Excel.Range)project.Cells[SCMData.GetSCMDATA(Book).Data_Start + 2, 2]).Select();
            Assert.True(host.Press("buttonAddFolder"));
            Assert.Equal(new[] { "分类1", "分类2", "分类3" }, FolderRows());
            Assert.Contains("分类3", Book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
            Folder folder3 = FolderOf("分类3");
            Assert.Single(folder3.Cabinets);

            // A second cabinet in folder 3, from its first cabinet's row.
            Excel.Worksheet sheet3 = folder3.TableName.RefersToRange.Worksheet;
            sheet3.Activate();
            ((Excel.Range)sheet3.Cells[folder3.Data_Start, 2]).Select();
            Assert.True(host.Press("buttonAddCabinet"));
            Assert.Equal(2, FolderOf("分类3").Cabinets.Count);

            // Delete it again: its row in the folder's cabinet list, then 是.
            ((Excel.Range)sheet3.Cells[FolderOf("分类3").Data_Start + 1, 2]).Select();
            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("buttonDelCabinet"));
            Assert.Single(FolderOf("分类3").Cabinets);

            // Delete folder 2: its row on the project sheet, then 是.
            project.Activate();
            ((Excel.Range)project.Cells[SCMData.GetSCMDATA(Book).Data_Start + 1, 2]).Select();
            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("buttonDelFolder"));
            Assert.Equal(new[] { "分类1", "分类3" }, FolderRows());
            Assert.DoesNotContain("分类2", Book.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));

            // Folder 1's only cabinet deleted too: the folder stays, with no cabinet.
            Excel.Worksheet sheet1 = FolderOf("分类1").TableName.RefersToRange.Worksheet;
            sheet1.Activate();
            ((Excel.Range)sheet1.Cells[FolderOf("分类1").Data_Start, 2]).Select();
            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("buttonDelCabinet"));

            // Excel's save.
            Book.Save();

            // 本地项目: the user picks the saved file; the add-in opens it in a new Excel (ExcelHost.exe "file").
            User(PickFile(file));
            Assert.True(host.Press("buttonOpenFile"));
            Assert.Equal(file, ExcelAddIn4Scm.Common.PrivUtilTools.getConfigFileValue("MySection", "LastOpenFile"));

            Process excel = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelHost.exe") + "\" \"" + file + "\" --press \"\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string shown = excel.StandardOutput.ReadToEnd();
            excel.WaitForExit();
            Assert.Contains("sheets: ", shown);
            Assert.Contains("分类1", shown);
            Assert.Contains("分类3", shown);
            Assert.DoesNotContain("分类2", shown);

            // The project data read back from the saved file, closed and opened again.
            Book.Close(false);
            host.Application.Workbooks.Open(file);
            Assert.Equal(new[] { "分类1", "分类3" }, FolderRows());
            Assert.Empty(FolderOf("分类1").Cabinets);
            Assert.Single(FolderOf("分类3").Cabinets);
        }

        /// <summary>
        /// 按我的产品更新价格: a part of the new project's cabinet (LC1D25M7C by 施耐德) gets the price and the purchase
        /// and quoting discounts of the factory's own entry for it (356, 0.45, 0.6).
        /// </summary>
        [Fact]
        public void PricesAreRefreshedFromMyProducts()
        {
            SignedIn();
            NewProject("泵房配电");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            sheet.Activate();

            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("btnUpdateAll2MyProduct"));
            Assert.Equal(356.0, ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2);
            Assert.Equal(0.45, ((Excel.Range)sheet.Cells[row, CabinetColumn.discountColumn]).Value2);
            Assert.Equal(0.6, ((Excel.Range)sheet.Cells[row, CabinetColumn.quotingDiscountColumn]).Value2);
        }

        /// <summary>天下选型: the product picker's 柜体抽屉 and 母排 tabs list the factory's own cabinets, drawers and busbars.</summary>
        [Fact]
        public void PickerListsMyCabinetsDrawersAndBusbars()
        {
            SignedIn();
            NewProject("配电室");
            Assert.True(host.Press("toggleDq123Product__btn"));
            ScmClient.UserTabControl picker = RibbonScm.mInstance._toggleDq123ProductControl.UserTabContol;
            picker.superTabControl1.SelectedIndex = 2;
            Application.DoEvents();
            Assert.Equal("800*2200*600", Assert.Single(picker.cabinetControl1.dataGridViewX1.Rows.Cast<DataGridViewRow>()).Cells["F_Model"].Value);
            Assert.Equal("8E/4", Assert.Single(picker.cabinetControl1.dataGridViewX2.Rows.Cast<DataGridViewRow>()).Cells["F_Model2"].Value);
            picker.superTabControl1.SelectedIndex = 3;
            Application.DoEvents();
            Assert.Equal("TMY-80*8", Assert.Single(picker.busControl1.dataGridViewX1.Rows.Cast<DataGridViewRow>()).Cells["F_Model"].Value);
        }

        /// <summary>元器件汇总表: the saved project's parts summed, by name, in a workbook of its own beside the project.</summary>
        [Fact]
        public void ComponentSummaryReportListsTheProjectsParts()
        {
            SignedIn();
            string file = NewProject("水泵房");
            PartInFirstCabinet(out _);
            Book.Save();

            Assert.True(host.Press("SummaryBomByName"));
            Assert.Equal(Path.Combine(Path.GetDirectoryName(file), "水泵房(元器件汇总表).xlsx"), Book.FullName);
            Excel.Worksheet summary = (Excel.Worksheet)Book.ActiveSheet;
            Assert.Equal("LC1D25M7C", Cell(summary, 5, 3));
            Assert.Equal("2", Cell(summary, 5, 5));
        }
    }
}
