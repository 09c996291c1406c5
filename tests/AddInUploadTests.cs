using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Project;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// A project closed in ExcelHost, signed in with 保存时上传项目文件到云端 on (the setting's default), goes to the
    /// cloud through UploadFiles.exe, which the add-in starts beside itself.
    /// </summary>
    [Collection("AddIn")]
    public class AddInUploadTests : AddInSteps
    {
        public AddInUploadTests(AddIn addIn) : base(addIn)
        {
        }

        /// <summary>
        /// 撤销调价 closes the priced workbook without uploading it; the restored project, closed, is listed by 我的项目 and
        /// its workbook downloads, the part without the price the undone pricing gave it.
        /// </summary>
        [Fact]
        public void ClosedProjectIsUploadedAndNotTheWorkbookUndoCloses()
        {
            SignedIn();
            EndUploadFiles();
            string name = "上传" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = NewProject(name);
            Excel.Worksheet sheet = PartInFirstCabinet(out int row);
            sheet.Activate();
            Book.Save();

            // 按我的产品更新价格 backs the file up and prices the part; 撤销调价 (是, then 撤销成功's OK) puts the backup back.
            User(Answer(DialogResult.Yes));
            Assert.True(host.Press("btnUpdateAll2MyProduct"));
            Assert.Equal(356.0, ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2);
            User(Answer(DialogResult.Yes), Answer(DialogResult.OK));
            Assert.True(host.Press("buttonUndoAdjustFee"));
            Assert.Equal(file, Book.FullName);
            Assert.Equal("", Cell((Excel.Worksheet)Book.Worksheets[sheet.Name], row, CabinetColumn.marked_PriceColumn));

            Book.Close(false);

            IRow part = Downloaded(name).GetSheet(sheet.Name).GetRow(row - 1);
            Assert.Equal("LC1D25M7C", part.GetCell(CabinetColumn.modelColumn - 1).StringCellValue);
            Assert.Equal(CellType.Blank, part.GetCell(CabinetColumn.marked_PriceColumn - 1, MissingCellPolicy.CREATE_NULL_AS_BLANK).CellType);
        }

        /// <summary>A project saved under another file name (Excel's Save As), closed: its workbook downloads as 我的项目 asks for it.</summary>
        [Fact]
        public void ProjectClosedUnderAnotherFileNameDownloads()
        {
            SignedIn();
            EndUploadFiles();
            string name = "另存" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = NewProject(name);
            Book.SaveAs(Path.Combine(Path.GetDirectoryName(file), "p07.xlsx"));
            Book.Close(false);

            Assert.NotNull(Downloaded(name).GetSheet("分类1"));
        }

        /// <summary>
        /// Two priced projects closed one after the other, the second while the UploadFiles the first started still runs:
        /// both are kept, each at its 合计, and their parts are among the factory's own products.
        /// </summary>
        [Fact]
        public void ProjectsClosedTogetherGoUpWithTheirPricesAndParts()
        {
            SignedIn();
            EndUploadFiles();
            // A request sent while no UploadFiles listens fails, and the next ones still go.
            new Remoting().UploadFile("");
            string[] names = { "合计一" + Guid.NewGuid().ToString("N").Substring(0, 6), "合计二" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            string[] models = names.Select(n => "UP-" + n.Substring(3)).ToArray();
            var books = new Excel.Workbook[2];
            var totals = new double[2];
            for (int i = 0; i < 2; i++)
            {
                NewProject(names[i]);
                Excel.Worksheet sheet = PartInFirstCabinet(out int row);
                ((Excel.Range)sheet.Cells[row, CabinetColumn.modelColumn]).Value2 = models[i];
                ((Excel.Range)sheet.Cells[row, CabinetColumn.marked_PriceColumn]).Value2 = 100 + i;
                Book.Save();
                books[i] = Book;
                totals[i] = (double)((Excel.Range)ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Book).Cells[SCMData.GetSCMDATA(Book).Reserve_End + 1, 3]).Value2;
            }
            Assert.Equal(new[] { 200.0, 202.0 }, totals);

            books[0].Close(false);
            Downloaded(names[0], totals[0]);
            // The second request goes to the running UploadFiles through Remoting.
            Assert.False(UploadFiles.HasExited);
            books[1].Close(false);
            Downloaded(names[1], totals[1]);
            DataLayer2 dataLayer = RibbonScm.mInstance.m_DataLayer;
            Assert.Equal(DataLayerResult.Success, dataLayer.GetFactoryProductAllModel());
            Assert.Subset(dataLayer.DsFactoryProductAllModel.Tables[0].Rows.Cast<DataRow>().Select(r => r["F_Model"].ToString()).ToHashSet(), models.ToHashSet());
        }

        /// <summary>
        /// The workbook of the project of this name, as 我的项目 lists it (at this price, when one is given) and 下载 gets it
        /// once UploadFiles has sent both.
        /// </summary>
        private static XSSFWorkbook Downloaded(string name, double? price = null)
        {
            DataLayer2 dataLayer = RibbonScm.mInstance.m_DataLayer;
            bool downloaded = false;
            for (int i = 0; i < 300 && !downloaded; i++, Thread.Sleep(100))
            {
                Assert.Equal(DataLayerResult.Success, dataLayer.GetPageProducts(new QueryWinnerFileDTO { FileName = name }, 20, 1, "", true));
                DataRow project = dataLayer.dsWinnerFileList.Tables[0].Rows.Cast<DataRow>().SingleOrDefault();
                // 下载 asks for "quotation number-name-bidder.xlsx".
                downloaded = project != null && (price == null || Convert.ToDouble(project["F_Price"]) == price)
                    && dataLayer.DownloadWinnerFile(project["F_QuotationNumber"] + "-" + name + "-" + project["F_Factory_Bidder"] + ".xlsx", false) == DataLayerResult.Success;
            }
            Assert.True(downloaded);
            return new XSSFWorkbook(new MemoryStream(dataLayer.winnerFileBuffer));
        }
    }
}
