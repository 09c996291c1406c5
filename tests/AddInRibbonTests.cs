using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Utils.cef;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>The steps the ribbon's job tests share: selecting, right-clicking, message boxes, folders and cabinets.</summary>
    public abstract class AddInRibbonSteps : AddInSteps
    {
        protected AddInRibbonSteps(AddIn addIn) : base(addIn)
        {
        }

        protected Excel.Worksheet ProjectSheet => CommonClass.GetProjectSheet(Book);

        protected void Select(Excel.Worksheet sheet, int row, int column = 2)
        {
            sheet.Activate();
            ((Excel.Range)sheet.Cells[row, column]).Select();
        }

        /// <summary>Right-clicks the selection and clicks the item of the menu the add-in shows.</summary>
        protected void RightClick(string caption)
        {
            Assert.True(host.Application.RightClick());
            CommandBarControl item = Items(host.Application.CommandBars["Cell"].Controls).First(c => c.Caption == caption);
            item.Execute();
        }

        protected static IEnumerable<CommandBarControl> Items(CommandBarControls controls) =>
            controls.Cast<CommandBarControl>().Where(c => c.Visible).SelectMany(c => c is CommandBarPopup p ? Items(p.Controls) : new[] { c });

        /// <summary>A second folder (分类2) from the folder list's next row.</summary>
        protected void AddFolder()
        {
            Select(ProjectSheet, SCMData.GetSCMDATA(Book).Data_Start + SCMData.GetSCMDATA(Book).Folders.Count);
            Assert.True(host.Press("buttonAddFolder"));
        }

        /// <summary>Reads the message box shown and clicks its OK.</summary>
        protected static Func<bool> Message(Action<string> read) => () =>
        {
            Form box = Window("MessageBoxForm");
            if (box == null)
            {
                return false;
            }
            read((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            return Answer(DialogResult.OK)();
        };

        protected Excel.Range Selection => (Excel.Range)host.Application.Selection;

        /// <summary>A second cabinet (箱柜2) below a folder's first one.</summary>
        protected Folder AddCabinet(string folderSheet)
        {
            Select(FolderOf(folderSheet)._worksheet, FolderOf(folderSheet).Data_Start);
            Assert.True(host.Press("buttonAddCabinet"));
            return FolderOf(folderSheet);
        }

        protected static string Model(Cabinet cabinet, int part = 0) => Cell(cabinet.folder._worksheet, cabinet.Data_Start + part, CabinetColumn.modelColumn);
    }

    /// <summary>
    /// The add-in's ribbon and right-click jobs in ExcelHost, by part of the ribbon (分类和箱柜, 工具, 项目), each on a
    /// project of its own made through the wizard, signed in at the server replacement.
    /// </summary>
    [Collection("AddIn")]
    public class AddInRibbonTests : AddInRibbonSteps
    {
        public AddInRibbonTests(AddIn addIn) : base(addIn)
        {
        }

        // ---- 分类和箱柜 ----

        [Fact]
        public void TwoFoldersCopiedArePastedWithTheirCabinets()
        {
            SignedIn();
            NewProject("复制分类");
            PartInFirstCabinet(out _);
            AddFolder();
            int first = SCMData.GetSCMDATA(Book).Data_Start;
            ProjectSheet.Activate();
            ((Excel.Range)ProjectSheet.Range["B" + first + ":B" + (first + 1)]).Select();
            Assert.True(host.Press("buttonCopyFolder"));
            Select(ProjectSheet, first + 2);
            Assert.True(host.Press("buttonPasteFolder"));

            Assert.Equal(new[] { "分类1", "分类2", "分类1(1)", "分类2(1)" }, FolderRows());
            Folder copy = FolderOf("分类1(1)");
            Assert.Equal("箱柜1", Cell(copy._worksheet, copy.Data_Start, 2));
            Assert.Equal("LC1D25M7C", Model(Assert.Single(copy.Cabinets)));
            Assert.Single(FolderOf("分类2(1)").Cabinets);
        }

        [Fact]
        public void CabinetsCopiedAndCutArePastedIntoAnotherFolder()
        {
            SignedIn();
            NewProject("复制箱柜");
            PartInFirstCabinet(out _);
            AddFolder();
            Folder source = AddCabinet("分类1");

            // 箱柜1 copied into 分类2, below its cabinet: with its parts; the source keeps it.
            Select(source._worksheet, source.Data_Start);
            Assert.True(host.Press("buttonCopyCabinet"));
            Select(FolderOf("分类2")._worksheet, FolderOf("分类2").Data_Start + 1);
            Assert.True(host.Press("buttonPasteCabinet"));
            Folder target = FolderOf("分类2");
            Assert.Equal(2, target.Cabinets.Count);
            Assert.Equal("LC1D25M7C", Model(target.Cabinets[1]));
            Assert.Equal(2, FolderOf("分类1").Cabinets.Count);

            // 箱柜2 cut from 分类1 and pasted below them: it leaves 分类1.
            Select(source._worksheet, source.Data_Start + 1);
            Assert.True(host.Press("buttonCutCabinet"));
            Select(target._worksheet, target.Data_Start + 2);
            Assert.True(host.Press("buttonPasteCabinet"));
            Assert.Equal(3, FolderOf("分类2").Cabinets.Count);
            Assert.Equal("箱柜2", Cell(target._worksheet, target.Data_Start + 2, 2));
            Assert.Equal("箱柜1", Cell(source._worksheet, source.Data_Start, 2));
            Assert.Equal("", Cell(source._worksheet, source.Data_Start + 1, 2));
            Assert.Single(FolderOf("分类1").Cabinets);
        }

        [Fact]
        public void RightClickReturnsToTheCabinetListAndTheFolderList()
        {
            SignedIn();
            NewProject("返回列表");
            AddFolder();
            Folder folder = AddCabinet("分类2");

            Select(folder._worksheet, folder.Cabinets[1].Data_Start, 3);
            RightClick("返回箱柜列表");
            Assert.Equal(folder._worksheet, host.Application.ActiveSheet);
            Assert.Equal(folder.Data_Start + 1, Selection.Row);

            RightClick("返回分类列表");
            Assert.Equal(ProjectSheet, host.Application.ActiveSheet);
            Assert.Equal(SCMData.GetSCMDATA(Book).Data_Start + 1, Selection.Row);
            Assert.Equal(2, Selection.Column);
        }

        // ---- 工具 ----

        [Fact]
        public void ThreeDecimalsReformatThePricesAndAreKept()
        {
            SignedIn();
            NewProject("小数位数");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2 = 12.5;
            Folder folder = FolderOf("分类1");
            Func<string[]> prices = () => new[]
            {
                Cell(ProjectSheet, SCMData.GetSCMDATA(Book).Data_Start, 3), Cell(sheet, folder.Data_Start, 7), Cell(sheet, row, CabinetColumn.marked_PriceColumn),
            };
            Assert.Equal(new[] { "25.00", "25.00", "12.50" }, prices());

            Assert.Equal(2, MySet(3));
            try
            {
                Assert.Equal(new[] { "25.000", "25.000", "12.500" }, prices());
                Assert.Equal(3, MySet(null));
            }
            finally
            {
                MySet(2);
            }
        }

        // 云方案 and a cabinet's right-click 保存为方案: the schemes kept on the server.

        /// <summary>云方案: the page lists the schemes (GetTreeNodes) and inserts the seed's GCS 出线柜 (InsertTemplate) into the folder shown.</summary>
        [Fact]
        public void CloudSchemeComesInAsACabinetWithItsParts()
        {
            SignedIn();
            NewProject("云方案");
            FolderOf("分类1")._worksheet.Activate();
            Assert.True(host.Press("bt_MyTemplateNew"));
            Form window = Window("frmMyTemplateNew");
            try
            {
                frmMyTemplateNew.JsEvent page = (frmMyTemplateNew.JsEvent)CefHelper.JsEventDic["frmMyTemplateNew"];
                JToken scheme = JObject.Parse(page.GetTreeNodes())["KEY_ProjectTemplate_Tree"].Single(n => (string)n["name"] == "GCS 出线柜");
                Assert.True(page.InsertTemplate((string)scheme["projectTemplateTreeID"]));
            }
            finally
            {
                window.Close();
            }

            Folder folder = FolderOf("分类1");
            Cabinet cabinet = folder.Cabinets[1];
            Assert.Equal("GCS 出线柜", Cell(folder._worksheet, folder.Data_Start + 1, 2));
            Assert.Equal("NM1-125S/3300 100A", Model(cabinet));
            Assert.Equal("4", Cell(folder._worksheet, cabinet.Data_Start, CabinetColumn.numbersColumn));
            Assert.Equal("420.00", Cell(folder._worksheet, cabinet.Data_Start, CabinetColumn.marked_PriceColumn));
            Assert.Equal("", Model(cabinet, 1));
        }

        /// <summary>保存为方案 on a cabinet's list row: the page names the scheme (SavePlan); the scheme and its parts are on the server.</summary>
        [Fact]
        public void CabinetIsSavedAsASchemeOnTheServer()
        {
            SignedIn();
            NewProject("保存方案");
            PartInFirstCabinet(out _);
            Folder folder = FolderOf("分类1");
            string name = "方案" + Guid.NewGuid().ToString("N").Substring(0, 6), said = null;
            User(() => Window("frmAddPlanSet") != null, () =>
            {
                frmAddPlanSet.JsEvent page = (frmAddPlanSet.JsEvent)CefHelper.JsEventDic["frmAddPlanSet"];
                Assert.Contains("箱柜方案", page.GetAddPlanSetJson());
                page.SavePlan(new JObject { ["PlanName"] = name, ["ParentId"] = "" }.ToString());
                return true;
            }, Message(m => said = m));
            Select(folder._worksheet, folder.Data_Start);
            RightClick("保存为方案");
            Until(() => said != null);
            Assert.Equal("方案“" + name + "”已保存到我的方案！", said);

            DataRow part = Assert.Single(SchemeParts(name, out _));
            Assert.Equal("LC1D25M7C", part["F_Model"]);
            Assert.Equal(2.0, Convert.ToDouble(part["F_Numbers"]));
        }

        /// <summary>导入扒图数据: without the CAD tool's file, the message; with it (tmpBatu.xml as its push writes it), its cabinets and parts come into the folder shown.</summary>
        [Fact]
        public void CadTakeoffDataIsImportedIntoTheFolder()
        {
            SignedIn();
            NewProject("扒图导入");
            Folder folder = FolderOf("分类1");
            folder._worksheet.Activate();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp", "tmpBatu.xml"), said = null;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            User(Message(m => said = m));
            Assert.True(host.Press("btnBatuData"));
            Assert.Equal("CAD扒图里的提交按钮点击后，不能导入数据时再来点这里吧！", said);
            Assert.Single(FolderOf("分类1").Cabinets);

            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Takeoff(file);
            Assert.True(host.Press("btnBatuData"));

            HasTakeoff(FolderOf("分类1"));
            Assert.False(File.Exists(file));
        }

        /// <summary>CAD扒图's tool (its stand-in, from ExcelHost's folder, where the button starts it) hands its takeoff file over the channel the folder sheet's activation started; the cabinets and parts come into that folder.</summary>
        [Fact]
        public void CadToolHandsItsTakeoffToTheActiveFolder()
        {
            SignedIn();
            NewProject("扒图工具");
            FolderOf("分类1")._worksheet.Activate();
            string file = Path.GetTempFileName();
            Takeoff(file);
            Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\SuperProduct").Flush();   // Mono's registry shows the channel's new name to other processes only seconds later, from its file
            string tool = ImportToolsTests.Program(Path.Combine("example", "ExcelHost"), Path.Combine("DwgGrillTool", "DwgGrillTool.exe"));
            using (Process run = Process.Start(new ProcessStartInfo("mono", "\"" + tool + "\" EXWINNER \"" + file + "\"") { UseShellExecute = false }))
            {
                try
                {
                    Until(() => run.HasExited);
                }
                finally
                {
                    if (!run.HasExited) run.Kill();   // its message box says why the hand-over failed
                }
                Assert.Equal(0, run.ExitCode);
            }
            HasTakeoff(FolderOf("分类1"));
        }

        /// <summary>A CAD takeoff as the tool hands it on (and the add-in writes to tmpBatu.xml): two cabinets, three parts.</summary>
        private static void Takeoff(string file)
        {
            DataSet push = new DataSet();
            DataTable cabinets = push.Tables.Add("T_ProjectTree");
            cabinets.Columns.Add("F_ProjectTree_ID");
            cabinets.Columns.Add("F_Name2");
            cabinets.Rows.Add("c1", "AP1");
            cabinets.Rows.Add("c2", "AP2");
            DataTable parts = push.Tables.Add("T_BOM");
            parts.Columns.Add("F_ProjectTree_ID");
            parts.Columns.Add("F_Model");
            parts.Columns.Add("F_Numbers");
            parts.Rows.Add("c1", "NM1-63", "3");
            parts.Rows.Add("c1", "LC1D25M7C", "2");
            parts.Rows.Add("c2", "DZ47-60", "5");
            push.WriteXml(file);
        }

        /// <summary>The takeoff's cabinets follow the folder's own, with their parts' models and quantities.</summary>
        private void HasTakeoff(Folder folder)
        {
            Assert.Equal(new[] { "箱柜1", "AP1", "AP2" }, Enumerable.Range(folder.Data_Start, 3).Select(r => Cell(folder._worksheet, r, 2)));
            Assert.Equal(new[] { "NM1-63", "LC1D25M7C", "" }, Enumerable.Range(0, 3).Select(i => Model(folder.Cabinets[1], i)));
            Assert.Equal("2", Cell(folder._worksheet, folder.Cabinets[1].Data_Start + 1, CabinetColumn.numbersColumn));
            Assert.Equal("DZ47-60", Model(folder.Cabinets[2]));
            Assert.Equal("5", Cell(folder._worksheet, folder.Cabinets[2].Data_Start, CabinetColumn.numbersColumn));
        }

        // ---- 项目 ----

        /// <summary>Excel's save of a project whose name (工程名称, B5) holds a character a file name can't: the message, and the file stays as it was.</summary>
        [Fact]
        public void SavingAProjectNamedWithARefusedCharacterIsStopped()
        {
            SignedIn();
            string file = NewProject("名称检查");
            byte[] saved = File.ReadAllBytes(file);
            ((Excel.Range)ProjectSheet.Range["B5"]).Value2 = "配电/工程";
            string said = null;
            User(Message(m => said = m));
            Book.Save();
            Assert.Equal("操作失败！【项目信息表中】的【工程名称】输入格式有误，\n不能包含 \\ / : * ? \" < > | 中的任意字符", said);
            Assert.Equal(saved, File.ReadAllBytes(file));
        }
    }
}
