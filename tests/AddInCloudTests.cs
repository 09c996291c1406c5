/*
 * Runs the add-in's cloud jobs in ExcelHost against the stub server, each test first signed in and
 * then acting as a user would: ribbon presses through host.Press, Cell menu commands after a
 * right-click, or buttons and grids inside the add-in's own windows. Answers to the dialogs a job
 * opens are handed to User before the action that opens them, as ordered steps. Results are
 * checked in the workbook's cells, in the windows' grids, or in the add-in's data layer. Names
 * built from a fresh Guid keep each test's part or project apart from the server's other entries.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using ExcelHost;
using Microsoft.Office.Core;
using Velnera.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in's jobs on the cloud server (stubs/ScmServer) as a user runs them in ExcelHost: my products (我的元件),
    /// the avatar of the user menu, and the 云端项目 window's 模板 and 我的项目 tabs.
    /// </summary>
    [Collection("AddIn")]
    public class AddInCloudTests : AddInSteps
    {
        public AddInCloudTests(AddIn addIn) : base(addIn)
        {
        }

        /// <summary>加入我的产品 (the right-click menu of a part's row): the part is then listed by the picker's 我的元件 tab.</summary>
        [Fact]
        public void APartAddedToMyProductsIsListedInMyParts()
        {
            SignedIn();
            NewProject("变电所");
            Folder folder = FolderOf("分类1");
            Excel.Worksheet sheet = folder.TableName.RefersToRange.Worksheet;
            // Data_Start is the first part row of the folder's first cabinet; the five values
            // below fill it from the name column to the quantity column.
            int row = folder.Cabinets[0].Data_Start;
            // A 6-hex-digit suffix makes the model unique, so the 查询 further down returns exactly
            // the one row that Assert.Single requires.
            string model = "DZ47-63 C" + Guid.NewGuid().ToString("N").Substring(0, 6);
            ((Excel.Range)sheet.Range[sheet.Cells[row, CabinetColumn.nameColumn], sheet.Cells[row, CabinetColumn.numbersColumn]]).Value2 =
                new object[,] { { "小型断路器", model, "正泰", "只", 3 } };
            // The sheet is activated and the model cell selected so that the right-click opens the
            // Cell menu for this part's row.
            sheet.Activate();
            ((Excel.Range)sheet.Cells[row, CabinetColumn.modelColumn]).Select();

            Assert.True(host.Application.RightClick());
            // Single fails if the ExWinner元件 popup is missing or visible more than once in the
            // Cell menu.
            CommandBarPopup bomMenu = host.Application.CommandBars["Cell"].Controls.Cast<CommandBarControl>().OfType<CommandBarPopup>().Single(c => c.Visible && c.Caption == "ExWinner元件");
            // The OK answer is set up before Execute, which shows the message that confirms the
            // add.
            User(Answer(DialogResult.OK));
            bomMenu.Controls.Cast<CommandBarControl>().Single(c => c.Caption == "加入我的产品").Execute();

            Assert.True(host.Press("toggleDq123Product__btn"));
            ScmClient.Components.OtherUserControl.MyProductControl myParts = RibbonScm.mInstance._toggleDq123ProductControl.UserTabContol.myProductControl1;
            // Index 1 of the picker's tab control is the 我的元件 tab that holds myParts.
            RibbonScm.mInstance._toggleDq123ProductControl.UserTabContol.superTabControl1.SelectedIndex = 1;
            // DoEvents lets the tab switch take effect before the query box is filled.
            Application.DoEvents();
            All(myParts).OfType<TextBox>().First().Text = model;
            All(myParts).OfType<Button>().Single(b => b.Text == "查询").PerformClick();
            DataGridViewRow listed = Assert.Single(myParts.dataGridViewX1.Rows.Cast<DataGridViewRow>());
            Assert.Equal(model, listed.Cells["F_Model"].Value);
            Assert.Equal("正泰", listed.Cells["F_Manufacturer_Name"].Value);

            // 编辑, a new price: the smart input's list of my products has it.
            listed.Selected = true;
            // Each step returns whether it could act yet; this one waits for EditForm, enters the
            // new price and confirms.
            User(() =>
            {
                Form edit = Window("EditForm");
                if (edit == null)
                {
                    return false;
                }
                // The fifth text box in All's order takes the price, which the F_Price check below
                // expects to be 12.5.
                All(edit).OfType<TextBox>().ElementAt(4).Text = "12.5";
                All(edit).OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                return true;
            });
            All(myParts).OfType<Button>().Single(b => b.Text == "编辑").PerformClick();
            // The edit must also reach the add-in's in-memory list of my products, the list that
            // smart input draws from, not only the server.
            DataRow cached = Assert.Single(RibbonScm.mInstance.m_DataLayer.DsFactoryProductAllModel.Tables[0].Select("F_Model='" + model + "'"));
            Assert.Equal(12.5, Convert.ToDouble(cached["F_Price"]));
        }

        /// <summary>ExWinner元件 > 按我的产品更新价格 on a part's row: the part gets my price; 撤销调价 gives the project back as it was.</summary>
        [Fact]
        public void SelectedPartIsPricedFromMyProductsAndTheUndoRestoresIt()
        {
            SignedIn();
            NewProject("选中更新");
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            sheet.Activate();
            ((Excel.Range)sheet.Cells[row, CabinetColumn.modelColumn]).Select();

            Assert.True(host.Application.RightClick());
            CommandBarPopup bomMenu = host.Application.CommandBars["Cell"].Controls.Cast<CommandBarControl>().OfType<CommandBarPopup>().Single(c => c.Visible && c.Caption == "ExWinner元件");
            bomMenu.Controls.Cast<CommandBarControl>().Single(c => c.Caption == "按我的产品更新价格").Execute();
            // 356 is the price of LC1D25M7C in the seeded my-products entry, the same figure the
            // whole-project refresh test expects.
            Assert.Equal(356.0, ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2);

            // Yes confirms the undo and OK dismisses the message that follows it.
            User(Answer(DialogResult.Yes), Answer(DialogResult.OK));
            Assert.True(host.Press("buttonUndoAdjustFee"));
            // After the undo, the price cell is read from the sheet looked up by name through Book
            // and must be empty again.
            Assert.Equal("", Cell((Excel.Worksheet)Book.Worksheets[sheet.Name], row, CabinetColumn.marked_PriceColumn));
        }

        /// <summary>更换头像: the avatar uploaded is the user menu's picture after signing in again on a machine without a copy of it.</summary>
        [Fact]
        public void AnAvatarUploadedIsShownAfterSigningInAgain()
        {
            SignedIn();
            string picture = Path.Combine(Path.GetTempPath(), "avatar-" + Guid.NewGuid().ToString("N") + ".png");
            // A solid red 100×100 PNG, so the colour of the avatar shown proves it is this upload.
            using (Bitmap red = new Bitmap(100, 100))
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                red.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            User(PickFile(picture), Answer(DialogResult.OK));
            Assert.True(host.Press("bt_user2"));

            // The member's own copies (as on another computer) are gone; signing out and in again.
            string copies = MemberFolder("picture");
            // Removing the member's local picture folder means the avatar shown after signing in
            // again can only come from the server.
            if (Directory.Exists(copies)) Directory.Delete(copies, true);
            SignOut();
            // SignIn returns null on success and an error value, such as AuthenticationFailure, on
            // a refusal.
            Assert.Null(SignIn("admin888"));

            Assert.True(host.Visible(host.Find("bt_user2")));
            Assert.True(host.Visible(host.Find("bt_user3")));
            // The ribbon's getImage callback is called directly for the user menu button; the
            // 100-pixel upload comes back 64 pixels wide, and its middle pixel (32, 32) must still
            // be red.
            Bitmap shown = (Bitmap)host.Call("getImage", new RibbonControl("menu_State__btn", null));
            Assert.Equal(64, shown.Width);
            Color middle = shown.GetPixel(32, 32);
            Assert.True(middle.R > 200 && middle.G < 50 && middle.B < 50, "the avatar's middle is " + middle);
        }

        /// <summary>云端项目, 模板 tab: the seeded template workbook with its type and upload time.</summary>
        [Fact]
        public void TheTemplateTabListsATemplateWithItsTypeAndTime()
        {
            SignedIn();
            DataGridViewRow listed = null;
            User(() => Window("frmMyFilesContainer") != null,
                () =>
                {
                    // Tab 0 of the window is 模板.
                    All(Window("frmMyFilesContainer")).OfType<TabControl>().First().SelectedIndex = 0;
                    return true;
                },
                () =>
                {
                    listed = All(Window("frmMyFilesContainer")).OfType<TemplateControl>().Single().superGridControl1.Rows.Cast<DataGridViewRow>()
                        .FirstOrDefault(r => Convert.ToString(r.Cells["F_Name"].Value) == "低压配电柜报价模板.xlsx");
                    // The window is closed once the row is found, which lets the press of
                    // buttonMyFiles return.
                    if (listed != null) Window("frmMyFilesContainer").Close();
                    return listed != null;
                });
            Assert.True(host.Press("buttonMyFiles"));

            // The grid's column names do not match their content: Column4 holds the type and
            // F_QuotationNumber holds the upload time.
            Assert.Equal("Template", listed.Cells["Column4"].Value);
            Assert.Equal(new DateTime(2024, 1, 15, 8, 0, 0), DateTime.Parse(Convert.ToString(listed.Cells["F_QuotationNumber"].Value)));
            Assert.Equal("1", listed.Cells["F_Factory_Bidder"].Value);
        }

        /// <summary>
        /// 云端项目, 我的项目 tab: a project closed signed in (the add-in hands it to UploadFiles) is downloaded and opened.
        /// </summary>
        [Fact]
        public void AProjectUploadedByUploadFilesIsDownloadedFromMyProjects()
        {
            SignedIn();
            EndUploadFiles();
            string name = "商业中心配电" + Guid.NewGuid().ToString("N").Substring(0, 4);
            NewProject(name);
            Book.Save();
            // The quotation number is read while the book is open; it is the key used to find the
            // project's row in 我的项目 later.
            string number = CommonClass.GetSCMDATA2(Book).Tables["T_ProjectEx"].Rows[0]["F_QuotationNumber"].ToString();
            // Closing the project while signed in hands it to UploadFiles, the upload that the
            // download steps below depend on.
            Book.Close(false);
            Velnera.Common.DataLayer2 dataLayer = RibbonScm.mInstance.m_DataLayer;
            // Polls at most 300 times at 100 ms intervals, about 30 s, until the server lists a
            // file of this name; it stops early if the query itself does not succeed.
            for (int i = 0; i < 300 && dataLayer.GetPageProducts(new Velnera.Common.DTO.QueryWinnerFileDTO { FileName = name }, 20, 1, "", true) == DataLayerResult.Success
                && dataLayer.dsWinnerFileList.Tables[0].Rows.Count == 0; i++)
            {
                Thread.Sleep(100);
            }

            string saved = Path.Combine(Path.GetTempPath(), "download-" + Guid.NewGuid().ToString("N") + ".xlsx");
            User(() => Window("frmMyFilesContainer") != null,
                () =>
                {
                    // Tab 1 of the window is 我的项目.
                    All(Window("frmMyFilesContainer")).OfType<TabControl>().First().SelectedIndex = 1;
                    return true;
                },
                () =>
                {
                    MyFilesControl myProjects = All(Window("frmMyFilesContainer")).OfType<MyFilesControl>().Single();
                    DataGridViewRow row = myProjects.gridFiles.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells["F_QuotationNumber"].Value) == number);
                    // The upload may not be listed yet, so the step returns false and does not
                    // act.
                    if (row == null) return false;
                    row.Selected = true;
                    // Clicked after this step, so that the next one answers the save dialog it opens.
                    Button download = All(myProjects).OfType<Button>().Single(b => b.Text == "下载并打开");
                    download.BeginInvoke((Action)download.PerformClick);
                    return true;
                },
                PickFile(saved));
            Assert.True(host.Press("buttonMyFiles"));

            // The workbook opened by 下载并打开 is the file saved at the path given to the save dialog.
            Assert.Equal(saved, Book.FullName);
            Assert.Equal(name, CommonClass.GetSCMDATA2(Book).Tables["T_ProjectInfo"].Rows[0]["F_Name"]);
        }
    }
}
