using System;
using System.Collections.Generic;
using System.Data;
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
    /// The user at the screen of ExcelHost with the add-in loaded: signing in, the new-project wizard, answering
    /// dialogs through their own controls, reading the project's sheets. The add-in's job tests derive from it.
    /// </summary>
    public abstract class AddInSteps
    {
        protected readonly Host host;

        /// <summary>The users' steps still waiting; a test's steps that never came to pass end with that test.</summary>
        private static readonly List<Timer> waiting = new List<Timer>();

        protected AddInSteps(AddIn addIn)
        {
            host = addIn.Host;
            foreach (Timer timer in waiting)
            {
                timer.Dispose();
            }
            waiting.Clear();
        }

        protected string Label(string id) => host.Label(host.Find(id));

        protected bool Enabled(string id) => host.Enabled(host.Find(id));

        // ---- the user at the screen ----

        /// <summary>
        /// Runs the steps one after the other on the window thread (from a timer that the open dialogs' message
        /// loops run), each until it returns true; after a minute the dialogs still open are closed.
        /// </summary>
        protected static void User(params Func<bool>[] steps)
        {
            Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
            DateTime deadline = DateTime.Now.AddMinutes(1);
            Timer timer = new Timer { Interval = 100 };
            waiting.Add(timer);
            timer.Tick += delegate
            {
                timer.Stop();
                while (queue.Count > 0 && queue.Peek()())
                {
                    queue.Dequeue();
                }
                if (queue.Count > 0 && DateTime.Now > deadline)
                {
                    queue.Clear();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.Close();
                    }
                }
                if (queue.Count > 0)
                {
                    timer.Start();
                }
                else
                {
                    waiting.Remove(timer);
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        protected static Form Window(string typeName) =>
            Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == typeName);

        protected static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Answers the open or save file dialog with this file.</summary>
        protected static Func<bool> PickFile(string file) => () =>
        {
            Form dialog = Window("DialogForm");
            if (dialog == null)
            {
                return false;
            }
            object fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            ((ComboBox)field("fileNameComboBox")).Text = file;
            ((Button)field("openSaveButton")).PerformClick();
            return true;
        };

        /// <summary>Pumps the window's messages (dialogs, background workers' ends) until the condition holds.</summary>
        protected static void Until(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            Assert.True(done());
        }

        /// <summary>Clicks the button of a message box (Yes, No, OK ...).</summary>
        protected static Func<bool> Answer(DialogResult result) => () =>
        {
            Form box = Window("MessageBoxForm");
            Button button = box == null ? null : All(box).OfType<Button>().FirstOrDefault(b => b.DialogResult == result || b.Text.Replace("&", "") == result.ToString());
            button?.PerformClick();
            return button != null;
        };

        protected static UniformLoginUserControl LoginControls() =>
            Window("frmLogin") == null ? null : All(Window("frmLogin")).OfType<UniformLoginUserControl>().First();

        /// <summary>
        /// Signs in through the login window with the seeded company account; returns the note the window shows
        /// when it refuses, or null when it closed signed in.
        /// </summary>
        protected string SignIn(string password)
        {
            string refused = null;
            UniformLoginUserControl login = null;
            User(() => (login = LoginControls()) != null,
                () =>
                {
                    // The company account: the "公司" link, then the three boxes and 登录.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(login.linkLabelCompany, new object[] { new LinkLabelLinkClickedEventArgs(login.linkLabelCompany.Links[0]) });
                    login.txtTenantName.Text = "example";
                    login.txtUserName.Text = "admin";
                    login.txtPassword.Text = password;
                    login.btnOK.PerformClick();
                    return true;
                },
                () =>
                {
                    if (Window("frmLogin") == null)
                    {
                        return true;
                    }
                    if (login.btnOK.Text != "登录")
                    {
                        return false;
                    }
                    // Still open: the refusal is shown over the window; the user gives up.
                    refused = login.Parent.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault();
                    login.linkLabelCancel.PerformClick();
                    return true;
                });
            Assert.True(host.Press("toggleButtonLogin"));
            return refused;
        }

        protected void SignedIn()
        {
            if (Label("toggleButtonLogin").Contains("登录"))
            {
                Assert.Null(SignIn("admin888"));
            }
        }

        /// <summary>退出 answered 是: signed out.</summary>
        protected void SignOut()
        {
            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("toggleButtonLogin"));
        }

        /// <summary>The signed-in member's own folder for files of this type ("MySetting", "picture"), as the add-in keeps them.</summary>
        protected static string MemberFolder(string type)
        {
            var member = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO;
            return Path.Combine(ExcelAddIn4Scm.Common.PrivUtilTools.userInfoPath, member.F_Tenant_ID.ToString(), member.F_Member_ID.ToString(), type);
        }

        /// <summary>The add-in's settings cache (MyConfigCache), whose fields a test puts back to stand for a new start.</summary>
        protected static Type SettingsCache => typeof(RibbonScm).Assembly.GetType("ExcelAddIn4Scm.MyConfigCache");

        /// <summary>设置: the dialog's 价格小数位数 and 报表保留公式 set to the values given (null: left as shown), closed with 确定, or with
        /// 取消 when none is given; gives the 价格小数位数 shown.</summary>
        protected decimal MySet(decimal? decimals, bool? reportFormulas = null)
        {
            decimal shown = -1;
            User(() => Window("FrmMySet") != null, () =>
            {
                Form form = Window("FrmMySet");
                NumericUpDown box = All(form).OfType<NumericUpDown>().Single();
                shown = box.Value;
                if (decimals.HasValue)
                {
                    box.Value = decimals.Value;
                }
                if (reportFormulas.HasValue)
                {
                    All(form).OfType<CheckBox>().Single(c => c.Text == "报表保留公式").Checked = reportFormulas.Value;
                }
                All(form).OfType<Button>().Single(b => b.Text == (decimals.HasValue || reportFormulas.HasValue ? "确定" : "取消")).PerformClick();
                return true;
            });
            Assert.True(host.Press("buttonMySet"));
            return shown;
        }

        /// <summary>New project through the wizard; its page fills in the project and presses OK. Returns the file.</summary>
        protected string NewProject(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "exwinner-" + Guid.NewGuid().ToString("N"));
            User(() => Window("frmNewWizard2") != null,
                () =>
                {
                    // What the page does: asks C# for the defaults, lets the user name the project, hands it back.
                    frmNewWizard2.JsEvent page = (frmNewWizard2.JsEvent)CefHelper.JsEventDic["frmNewWizard"];
                    JObject info = (JObject)JObject.Parse(page.SetProjectInfo())["KEY_ProjectInfo"][0];
                    JObject project = new JObject
                    {
                        ["F_Name"] = name,
                        ["F_QuotationTime"] = DateTime.Today,
                        ["F_QuotationNumber"] = info["QuotationNumber"],
                        ["F_Factory_Bidder"] = info["FactoryBidder"],
                        ["F_FileName"] = info["QuotationNumber"] + "-" + name,
                        ["FilePath"] = folder,
                    };
                    page.ButOK_Click(project.ToString());
                    return true;
                });
            Assert.True(host.Press("buttonNewWizard"));
            return Directory.GetFiles(folder, "*.xlsx").Single();
        }

        protected Excel.Workbook Book => host.Application.ActiveWorkbook;

        protected static string Cell(Excel.Worksheet sheet, int row, int column) => Convert.ToString(((Excel.Range)sheet.Cells[row, column]).Text);

        /// <summary>The folder names the project sheet lists, as the sheet shows them.</summary>
        protected List<string> FolderRows()
        {
            Excel.Worksheet project = ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book);
            SCMData data = SCMData.GetSCMDATA(Book);
            return Enumerable.Range(data.Data_Start, data.Folders.Count).Select(r => Cell(project, r, 2)).ToList();
        }

        protected Folder FolderOf(string sheetName) =>
            SCMData.GetSCMDATA(Book).Folders.Values.Single(f => f.TableName.RefersToRange.Worksheet.Name == sheetName);

        /// <summary>Types a part (LC1D25M7C by 施耐德, two of them) into the first row of 分类1's first cabinet; gives its sheet and row.</summary>
        protected Excel.Worksheet PartInFirstCabinet(out int row)
        {
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            row = folder.Cabinets[0].Data_Start;
            ((Excel.Range)sheet.Range[sheet.Cells[row, CabinetColumn.nameColumn], sheet.Cells[row, CabinetColumn.numbersColumn]]).Value2 =
                new object[,] { { "交流接触器", "LC1D25M7C", "施耐德", "只", 2 } };
            return sheet;
        }

        /// <summary>The parts of my scheme of this name, as the server keeps them.</summary>
        protected static DataRow[] SchemeParts(string name, out DataRow scheme)
        {
            Velnera.Common.DataLayer2 server = RibbonScm.mInstance.m_DataLayer;
            Assert.Equal(DataLayerResult.Success, server.GetProjectTemplateTreeList(false));
            scheme = server.DsProjectTemplateTreeList.Tables[0].Rows.Cast<DataRow>().Single(r => r["F_Name"].ToString() == name);
            Assert.Equal(DataLayerResult.Success, server.GetProjectTemplateBomList(scheme["F_ProjectTemplateTree_ID"].ToString()));
            return server.DsProjectTemplateBOMList.Tables[0].Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>The UploadFiles program the add-in started last, or null.</summary>
        protected static Process UploadFiles => (Process)typeof(RibbonScm).GetField("uploadFiles", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>An UploadFiles started by an earlier test's close ends on a line at its console (so this test's starts afresh).</summary>
        protected static void EndUploadFiles()
        {
            Process running = UploadFiles;
            if (running != null && !running.HasExited)
            {
                running.StandardInput.WriteLine();
                running.WaitForExit();
            }
        }
    }
}
