/*
 * Runs add-in jobs in ExcelHost the way a user would, each on a project made by NewProject after
 * SignedIn. A test passes callbacks to User before the ribbon press, right-click entry or page
 * call that brings up the window they handle. Each callback returns true once its step is done.
 * OkUntil answers message boxes with OK and keeps their texts in a list that the test then checks.
 * MenuEntry finds right-click entries among the visible controls of Excel's Cell menu, walked
 * through its popups by Shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Wizard;
using Microsoft.Office.Core;
using Newtonsoft.Json.Linq;
using Utils.cef;
using Velnera.Common.DTO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Add-in jobs that stopped in the add-in's own code, run as a user runs them in ExcelHost: the
    /// company settings, the project repair, the loop scheme, the project navigator, the summary sheets' edits,
    /// the right-click entries and the cabinet window's lists.
    /// </summary>
    [Collection("AddIn")]
    public class AddInRepairsTests : AddInSteps
    {
        public AddInRepairsTests(AddIn addIn) : base(addIn)
        {
        }

        // ---- steps of these jobs ----

        /// <summary>Excel's right-click on the selection; the entry of the Cell menu (or its popups) shown with this caption.</summary>
        private CommandBarControl MenuEntry(string caption)
        {
            // Single fails the test when the caption is missing among the visible entries or
            // appears more than once.
            Assert.True(host.Application.RightClick());
            return Shown(host.Application.CommandBars["Cell"].Controls).Single(c => c.Caption == caption);
        }

        /// <summary>
        /// Depth-first: each visible control comes before the visible controls of its popup.
        /// Visibility is filtered before recursing, so entries of a hidden popup are never
        /// returned.
        /// </summary>
        private static IEnumerable<CommandBarControl> Shown(CommandBarControls controls) =>
            controls.Cast<CommandBarControl>().Where(c => c.Visible)
                .SelectMany(c => new[] { c }.Concat(c is CommandBarPopup p ? Shown(p.Controls) : Enumerable.Empty<CommandBarControl>()));

        /// <summary>Clicks OK on the message boxes shown until the job is done (boxes a failing job shows).</summary>
        private static Func<bool> OkUntil(Func<bool> done, List<string> seen) => () =>
        {
            Form box = Window("MessageBoxForm");
            // When a box is shown, its text is read from the non-public field msgbox_text, or from
            // the window title if that field is absent or null. The box is then answered with OK.
            if (box != null)
            {
                // The text Mono's message box draws.
                seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) ?? box.Text);
                Answer(DialogResult.OK)();
            }
            // done() decides whether the step ends, whether or not a box was answered on this
            // call, so the step keeps answering boxes until the condition holds.
            return done();
        };

        /// <summary>
        /// Queues the click on the form's thread instead of clicking now. The callback can then
        /// return true, and the save's message boxes are left to the following OkUntil step.
        /// </summary>
        private static void ClickLater(Control form, Button button) => form.BeginInvoke((Action)button.PerformClick);

        // ---- the jobs ----

        /// <summary>工厂配置: saved, then (after a restart) signed out and in again, the wizard's factory fields hold it.</summary>
        [Fact]
        public void FactorySettingsSavedFillTheWizardAfterSigningInAgain()
        {
            SignedIn();
            EndUploadFiles();
            // The settings file is deleted first, so any values seen later can only come from the
            // save made in this test.
            string settings = Path.Combine(MemberFolder("MySetting"), "MyFacSetting.ini");
            File.Delete(settings);

            List<string> seen = new List<string>();
            // Three steps in order: wait for the window, fill the four factory fields and queue 保
            // 存, then answer boxes until the window has closed.
            User(() => Window("frmMyFactoryInfo") != null,
                () =>
                {
                    frmMyFactoryInfo form = (frmMyFactoryInfo)Window("frmMyFactoryInfo");
                    form.txtFactoryName.Text = "示例成套设备厂";
                    form.txtFactoryBidder.Text = "王工";
                    form.txtFactoryContact.Text = "李经理";
                    form.txtFactoryFax.Text = "010-12345678";
                    ClickLater(form, All(form).OfType<Button>().Single(b => b.Text == "保 存"));
                    return true;
                },
                OkUntil(() => Window("frmMyFactoryInfo") == null, seen));
            // The steps registered above run while the window opened by this press is shown.
            Assert.True(host.Press("bt_user3"));
            Assert.Contains(seen, s => s.Contains("保存成功"));

            // Signed out; the add-in started again (its settings cache empty), on a machine without the local copy.
            SignOut();
            // Clearing these static fields with reflection stands for a fresh start of the add-in.
            // If a field name is missing, GetField returns null and SetValue throws, failing the
            // test.
            foreach (string key in new[] { "factoryName", "factoryBidder", "factoryContact", "factoryFax" })
            {
                SettingsCache.GetField(key, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            }
            // With the local file gone as well, the wizard cannot take the values from this
            // machine's copy.
            File.Delete(settings);
            SignedIn();

            // Filled by the step below and read only after the press returns.
            JObject info = null;
            User(() => Window("frmNewWizard2") != null,
                () =>
                {
                    // The wizard's page is registered under "frmNewWizard" although its window is
                    // "frmNewWizard2". SetProjectInfo returns JSON, and the first element of its
                    // KEY_ProjectInfo array holds the factory fields.
                    info = (JObject)JObject.Parse(((frmNewWizard2.JsEvent)CefHelper.JsEventDic["frmNewWizard"]).SetProjectInfo())["KEY_ProjectInfo"][0];
                    Window("frmNewWizard2").Close();
                    return true;
                });
            Assert.True(host.Press("buttonNewWizard"));
            Assert.Equal("示例成套设备厂", (string)info["FactoryName"]);
            Assert.Equal("王工", (string)info["FactoryBidder"]);
            Assert.Equal("李经理", (string)info["FactoryContact"]);
            Assert.Equal("010-12345678", (string)info["FactoryFax"]);
        }

        /// <summary>
        /// 项目修复: the repaired copy beside the project holds its folders and cabinets, with the cabinet's part; the
        /// project keeps a note far to the right, and, when the user declines, its 逆调价汇总表.
        /// </summary>
        [Fact]
        public void RepairGivesACopyWithTheProjectsFoldersAndCabinets()
        {
            SignedIn();
            string file = NewProject("修复工程");
            // PartInFirstCabinet gives the folder sheet and the row of the part placed in the
            // first cabinet.
            Excel.Worksheet folderSheet = PartInFirstCabinet(out int row);
            ((Excel.Range)folderSheet.Cells[row, 120]).Value2 = "备注";
            // Saved so that the note in column 120 is part of the project file that the repair
            // reads.
            Book.Save();

            ((Excel.Worksheet)Book.Worksheets.Add()).Name = "逆调价汇总表";
            // First repair: its question is answered No, and the 逆调价汇总表 sheet must still be in the
            // workbook afterwards.
            User(Answer(DialogResult.No));
            Assert.True(host.Press("buttonRepair"));
            Assert.Contains(Book.Worksheets.Cast<Excel.Worksheet>(), s => s.Name == "逆调价汇总表");

            // For a project "修复工程.xlsx", the copy is expected as "修复工程修复1.xlsx" in the same
            // folder.
            string copy = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "修复1.xlsx");
            List<string> seen = new List<string>();
            bool done = false;
            // done is set only after Press returns, so every box shown during the repair is
            // answered and recorded.
            User(Answer(DialogResult.Yes), OkUntil(() => done, seen));
            Assert.True(host.Press("buttonRepair"));
            done = true;
            Assert.Contains(seen, s => s.Contains("项目文件修复完成"));
            // The note far to the right survives in the original project.
            Assert.Equal("备注", Cell(folderSheet, row, 120));

            // Exactly one open workbook must have the copy's path.
            Excel.Workbook repaired = host.Application.Workbooks.Cast<Excel.Workbook>().Single(b => b.FullName == copy);
            repaired.Activate();
            Assert.Equal(new[] { "分类1" }, FolderRows());
            Folder folder = FolderOf("分类1");
            Cabinet cabinet = Assert.Single(folder.Cabinets);
            Assert.Equal("LC1D25M7C", Cell(folder.TableName.RefersToRange.Worksheet, cabinet.Data_Start, CabinetColumn.modelColumn));
        }

        /// <summary>保存为回路方案 on a part's row: the scheme is on the server with that row.</summary>
        [Fact]
        public void LoopSchemeIsSavedWithItsBomRows()
        {
            SignedIn();
            NewProject("回路工程");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            // Its prices, as typed: 标书价 356, total 712.
            ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2 = 356;
            ((Excel.Range)sheet.Cells[row, CabinetColumn.totalPriceColumn]).Value2 = 712;
            // The sheet is activated and column 2 of the part's row selected, so the right-click
            // acts on that row.
            sheet.Activate();
            ((Excel.Range)sheet.Cells[row, 2]).Select();

            List<string> seen = new List<string>();
            // SavePlan gets the scheme name and an empty ParentId as JSON. The boxes are then
            // answered until either the success or the failure text has been seen.
            User(() => Window("frmAddPlanSet") != null,
                () =>
                {
                    ((frmAddPlanSet.JsEvent)CefHelper.JsEventDic["frmAddPlanSet"]).SavePlan(new JObject { ["PlanName"] = "接触器回路", ["ParentId"] = "" }.ToString());
                    return true;
                },
                OkUntil(() => seen.Any(s => s.Contains("已保存到我的方案") || s.Contains("方案保存失败")), seen));
            MenuEntry("保存为回路方案").Execute();
            // Waits for one of the two texts, so the asserts below see the outcome of the save.
            Until(() => seen.Any(s => s.Contains("已保存到我的方案") || s.Contains("方案保存失败")));
            Assert.Contains(seen, s => s.Contains("已保存到我的方案"));
            Assert.DoesNotContain(seen, s => s.Contains("报错模板失败"));

            // SchemeParts returns the scheme's BOM rows and puts the scheme row in scheme. Exactly
            // one BOM row is expected, whose total is the 712 typed above.
            DataRow bom = Assert.Single(SchemeParts("接触器回路", out DataRow scheme));
            Assert.Equal("回路方案", scheme["F_TemplateTypeName"]);
            Assert.Equal("LC1D25M7C", bom["F_Model"]);
            Assert.Equal("施耐德", bom["F_Manufacturer"]);
            Assert.Equal(712.0, Convert.ToDouble(bom["F_TotalPrice"]));
        }

        /// <summary>项目导航: the first press shows the project's folders and cabinets.</summary>
        [Fact]
        public void NavigatorListsFoldersAndCabinetsOnTheFirstPress()
        {
            SignedIn();
            NewProject("导航工程");
            Assert.True(host.Press("buttonTreeProject"));
            TreeView tree = All(RibbonScm.mInstance._treeProjectControl).OfType<TreeView>().Single();
            List<string> shown = new List<string>();
            // Declared as null first so that the lambda can call itself for child nodes. Every
            // node's text is collected, depth-first.
            Action<TreeNodeCollection> walk = null;
            walk = nodes =>
            {
                foreach (TreeNode n in nodes)
                {
                    shown.Add(n.Text);
                    walk(n.Nodes);
                }
            };
            walk(tree.Nodes);
            Assert.Contains("分类1", shown);
            Assert.Contains(shown, t => t.StartsWith("箱柜1"));
            Assert.True(global::Globals.ThisAddIn._MyProjectTreePane.Visible);
            // Pressed again after the checks; the result of this press is not asserted.
            host.Press("buttonTreeProject");
        }

        /// <summary>元件分布调价: a quantity typed on 元件汇总分布表, then 更新, is the cabinet's quantity.</summary>
        [Fact]
        public void TypedQuantityIsWrittenBackToTheCabinet()
        {
            SignedIn();
            NewProject("分布工程");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            // The part on two rows of the cabinet, 1 each.
            ((Excel.Range)sheet.Range[sheet.Cells[row, CabinetColumn.nameColumn], sheet.Cells[row + 1, CabinetColumn.numbersColumn]]).Value2 =
                new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 1 }, { "交流接触器", "LC1D25M7C", "施耐德", "只", 1 } };
            // The page's handler is called directly below instead of waiting for the page to load.
            Assert.True(host.Press("btnBomDistribution"));
            frmAdjustBomByDistr.JsEvent page = (frmAdjustBomByDistr.JsEvent)CefHelper.JsEventDic["frmAdjustBomByDistr"];
            page.btnRedistr_Click();   // what the page does once loaded

            Excel.Worksheet distr = Book.Worksheets.Cast<Excel.Worksheet>().Single(s => s.Name == "元件汇总分布表");
            // Scans rows 7 to 26 of column 3 for the model. First throws if it is not found.
            int partRow = Enumerable.Range(7, 20).First(r => Cell(distr, r, 3) == "LC1D25M7C");
            // Two cabinet rows of 1 each are summed to 2.
            Assert.Equal("2", Cell(distr, partRow, 7));
            ((Excel.Range)distr.Cells[partRow, 7]).Value2 = 3;

            bool done = false;
            List<string> seen = new List<string>();
            // seen must stay empty: any box shown during 更新 fails the test.
            User(OkUntil(() => done, seen));
            page.btnAdjustBom_Click();   // 更新
            done = true;
            Assert.Empty(seen);
            // The cabinet holds 3 in all: the first row 3, the other 0.
            Assert.Equal(new object[] { 3.0, 0.0 }, new[] { row, row + 1 }.Select(r => ((Excel.Range)sheet.Cells[r, CabinetColumn.numbersColumn]).Value2));
        }

        /// <summary>Right-click on the project's folder list with no folder copied: 粘贴分类 is not offered.</summary>
        [Fact]
        public void PasteFolderIsNotOfferedWithNothingCopied()
        {
            SignedIn();
            NewProject("粘贴工程");
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            project.Activate();
            ((Excel.Range)project.Cells[SCMData.GetSCMDATA(Book).Data_Start, 2]).Select();
            // Each MenuEntry call right-clicks again and reads the menu afresh.
            Assert.True(MenuEntry("复制分类").Enabled);
            Assert.False(MenuEntry("粘贴分类").Enabled);
        }

        /// <summary>所在箱柜 on a part's row of 元件汇总表 (元件汇总调价): the cabinets that hold the part.</summary>
        [Fact]
        public void CabinetsOfAPartAreFound()
        {
            SignedIn();
            NewProject("查找工程");
            // The first cabinet gets the part; the cabinet added below gets the same model.
            PartInFirstCabinet(out int row);
            // A second cabinet, holding the same part.
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            sheet.Activate();
            ((Excel.Range)sheet.Cells[folder.Data_Start, 2]).Select();
            // With the folder's first data row selected, this press adds 箱柜2 to 分类1.
            Assert.True(host.Press("buttonAddCabinet"));
            // The folder is read again, because the earlier Folder object was taken before the
            // second cabinet existed.
            Cabinet second = FolderOf("分类1").Cabinets[1];
            ((Excel.Range)sheet.Range[sheet.Cells[second.Data_Start, CabinetColumn.nameColumn], sheet.Cells[second.Data_Start, CabinetColumn.numbersColumn]]).Value2 =
                new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 1 } };

            Assert.True(host.Press("bt_modelSum"));
            ((frmAdjustBomProjectClass.JsEvent)CefHelper.JsEventDic["frmAdjustBomProjectClass"]).ButOk_Click(0, "");   // 生成
            Excel.Worksheet summary = Book.Worksheets.Cast<Excel.Worksheet>().Single(s => s.Name == "元件汇总表");
            Assert.Equal(summary, Book.ActiveSheet);
            // Scans rows 5 to 24 of the summary's column 3 for the part.
            int partRow = Enumerable.Range(5, 20).First(r => Cell(summary, r, 3) == "LC1D25M7C");
            ((Excel.Range)summary.Cells[partRow, 2]).Select();

            MenuEntry("所在箱柜").Execute();
            Form found = Window("frmProjectCabinet");
            Assert.NotNull(found);
            JArray folders = JArray.Parse(((frmProjectCabinet.JsEvent)CefHelper.JsEventDic["frmProjectCabinet"]).GetData());
            Assert.Equal("分类1", (string)Assert.Single(folders)["name"]);
            // Sorted, so the assertion holds whatever order the page lists the cabinets in.
            Assert.Equal(new[] { "箱柜1", "箱柜2" }, folders[0]["children"].Select(c => (string)c["name"]).OrderBy(n => n));
            found.Close();
            // Both the found-cabinets window and the summary's window are closed, so neither stays
            // open after the test.
            RibbonScm.mInstance._frmAdjustBomProjectClass.Close();
        }

        /// <summary>编辑箱柜: the page takes the cabinet and the lists, and its OK rewrites the cabinet's row and header.</summary>
        [Fact]
        public void EditCabinetRewritesTheCabinetsRowAndHeader()
        {
            SignedIn();
            NewProject("箱柜工程");
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            sheet.Activate();
            ((Excel.Range)sheet.Cells[folder.Data_Start, 2]).Select();

            // Filled inside the step and checked after the press returns.
            JObject cabinet = null;
            string models = null, names = null, sizes = null;
            User(() => Window("frmCabinetInfo2") != null,
                () =>
                {
                    frmCabinetInfo2.JsEvent page = (frmCabinetInfo2.JsEvent)CefHelper.JsEventDic["frmCabinetInfo"];
                    cabinet = (JObject)JObject.Parse(page.SetCabinetInfo())["KEY_CabinetInfo"][0];
                    models = page.InitalizeModelComBox();
                    names = page.InitalizeNameComBox();
                    sizes = page.InitalizeSizecomboBox();
                    // If reading the lists or the OK throws, the window is closed instead. The
                    // press can then return, and the asserts below report what was read.
                    try
                    {
                        // The asserts below expect the second model ("GCS"), the first name
                        // ("进线柜") and the first size ("800*2200*600") to be the values chosen
                        // here.
                        cabinet["F_Model"] = JArray.Parse(models)[1];
                        cabinet["F_Name2"] = JArray.Parse(names)[0];
                        cabinet["F_Size"] = JArray.Parse(sizes)[0];
                        cabinet["F_Number"] = 2;
                        page.btnOK_Click(cabinet.ToString(), true);
                    }
                    catch (Exception)
                    {
                        Window("frmCabinetInfo2").Close();
                    }
                    return true;
                });
            Assert.True(host.Press("buttonEditCabinet"));
            Assert.Equal("箱柜1", (string)cabinet["F_Name"]);
            Assert.Contains("GCS", JArray.Parse(models).Select(m => (string)m));
            Assert.Contains("进线柜", JArray.Parse(names).Select(m => (string)m));
            Assert.Contains("800*2200*600", JArray.Parse(sizes).Select(m => (string)m));

            // The project must hold exactly one folder with exactly one cabinet.
            ProjectTreeDTO dto = ProjectTreeExSrv.GetFolderAndCabinetDTO(Book).Single().subTreeNodeList.Single();
            Assert.Equal("GCS", dto.F_Model);
            Assert.Equal("进线柜", dto.F_Name2);
            Assert.Equal("800*2200*600", dto.F_Size);
            Cabinet edited = FolderOf("分类1").Cabinets.Single();
            // The header is every cell from Table_Start up to the row before Data_Start, across
            // all cabinet columns, joined with spaces. For example, Table_Start 11 and Data_Start
            // 13 give rows 11 and 12.
            string header = string.Join(" ", Enumerable.Range(edited.Table_Start, edited.Data_Start - edited.Table_Start)
                .SelectMany(r => Enumerable.Range(1, CabinetColumn.ColumnsCount).Select(c => Cell(sheet, r, c))));
            Assert.Contains("进线柜", header);
            Assert.Contains("GCS", header);
        }
    }
}
