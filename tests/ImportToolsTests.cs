using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
    /// The two upload programs, run as their users run them (mono Program.exe), against the cloud
    /// server's replacement (stubs/ScmServer) at the address in App.config and in each program's own
    /// config file (.ci/run starts it).
    /// </summary>
    public class ImportToolsTests
    {
        /// <summary>
        /// Same tenant as in ServerTests. The import program's folder for the workbook is named by
        /// it.
        /// </summary>
        private const string TenantId = "2b7e1f30-5c4d-4e8a-b6f2-71d9e0a4c001";

        /// <summary>A program's own build output, beside the tests' in the repository.</summary>
        internal static string Program(string part, string exe)
        {
            string tests = Path.GetDirectoryName(typeof(ImportToolsTests).Assembly.Location);
            // Four levels up from the tests' bin/Debug/net48 folder is the repository root. Each
            // program sits under its own part folder there.
            return Path.GetFullPath(Path.Combine(tests, "..", "..", "..", "..", part, "bin", "Debug", "net48", exe));
        }

        private static DataTable Table(DataSet ds, string name, string columns)
        {
            DataTable dt = ds.Tables.Add(name);
            // Columns are split on single spaces and all hold strings.
            foreach (string column in columns.Split(' ')) dt.Columns.Add(column);
            return dt;
        }

        private static string Run(string exe, string workingDirectory, string arguments)
        {
            // The program path is quoted so that a space in it survives. The arguments are passed
            // as given.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory,
            };
            // Lets Mono resolve the programs' Windows-style paths, with backslashes and any letter
            // case.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full output pipe cannot stall the
                // child while the test waits for it.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>The projects of the example tenant that the server finds by this quotation number.</summary>
        private static DataTable ServerProjects(string number)
        {
            DataLayer2 dataLayer = ServerTests.SignIn();
            QueryWinnerFileDTO query = new QueryWinnerFileDTO();
            query.FileName = number;
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPageProducts(query, 10, 1, "", true));
            return dataLayer.dsWinnerFileList.Tables[0];
        }

        [Fact]
        public void ImportExWinnerProductsUploadsTheProjectOfAWorkbookInItsFolderAndDeletesIt()
        {
            // The server keeps its data between runs, so a fresh quotation number per run makes
            // the lookup find only this run's project.
            string number = "BJ" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string projectId = Guid.NewGuid().ToString();

            // The project data as an earlier add-in (data version 1.3.0) kept it in the workbook.
            DataSet data = new DataSet();
            DataTable info = data.Tables.Add("T_ProjectInfo");
            foreach (string column in new[] { "F_Project_ID", "F_Name", "F_QuotationTime" }) info.Columns.Add(column);
            info.Rows.Add(projectId, "商业中心配电", "2020-03-01T00:00:00");
            DataTable ex = data.Tables.Add("T_ProjectEx");
            foreach (string column in new[] { "F_Data_Start", "F_Data_End", "F_Description", "F_QuotationNumber" }) ex.Columns.Add(column);
            ex.Rows.Add("5", "20", "", number);
            DataTable bom = data.Tables.Add("T_BOM");
            foreach (string column in new[] { "F_BOM_ID", "F_ProjectTree_ID", "F_Parent_BOM_ID", "F_OrderID", "F_Name", "F_Model" }) bom.Columns.Add(column);
            bom.Rows.Add(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "", "1", "交流接触器", "LC1D25M7C");
            DataTable sysSet = data.Tables.Add("T_SysSet");
            sysSet.Columns.Add("F_Keyword");
            sysSet.Columns.Add("F_Value");
            sysSet.Rows.Add("F_Version", "1.3.0");

            // Its folder: <customer (tenant)>\<factory (account)> under D:\scm\proddata\exWinnerFiles,
            // which under Mono is a folder "D:" in the working directory.
            string work = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));
            // The last folder, "admin", comes back as the project's F_Create_User_Account.
            string folder = Path.Combine(work, "D:", "scm", "proddata", "exWinnerFiles", TenantId, "admin");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, number + "-2020-3.xlsx");
            Excel.Application excel = new Excel.ApplicationClass();
            Excel.Workbook wb = excel.Workbooks.Add();
            Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[1];
            // The data set goes into the sheet as compressed XML under the custom property
            // SCMDATA, with SCMZIP set to "1" beside it.
            ws.CustomProperties.Add("SCMDATA", ZipUtils.Compress(data.GetXml()));
            ws.CustomProperties.Add("SCMZIP", "1");
            wb.SaveAs(file);
            // Excel is closed before the program runs, so the workbook file is no longer held
            // open.
            excel.Quit();

            Run(Program("ImportExWinnerProducts", "ImportExWinnerProducts.exe"), work, "");

            // The program deletes the workbook once its project is uploaded.
            Assert.False(File.Exists(file));
            DataTable projects = ServerProjects(number);
            Assert.Equal(1, projects.Rows.Count);
            Assert.Equal(projectId, projects.Rows[0]["F_Project_ID"]);
            Assert.Equal("商业中心配电", projects.Rows[0]["F_Name"]);
            Assert.Equal("admin", projects.Rows[0]["F_Create_User_Account"]);
            Directory.Delete(work, true);
        }
        [Fact]
        public void UploadFilesUploadsTheProjectAndTheWorkbookHandedToItAndDeletesThem()
        {
            // Numbers and ids are fresh per run for the same reason as above.
            string number = "BJ" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string projectId = Guid.NewGuid().ToString();
            string cabinetId = Guid.NewGuid().ToString();

            // What the add-in leaves in a folder of its own for the upload: the project's data
            // (dsOut.dat) and the workbook, whose cabinet rows hold the BOM.
            DataSet data = new DataSet();
            Table(data, "T_ProjectInfo", "F_Project_ID F_Name F_Factory_Bidder F_Price F_QuotationTime").Rows.Add(projectId, "商业中心配电", "示例成套电气厂", "0", "2024-05-01");
            DataTable ex = Table(data, "T_ProjectEx", "F_Data_Start F_Data_End F_OtherFee_Start F_OtherFee_End F_Description F_QuotationNumber F_Custom_Address "
                + "F_Custom_ZipCode F_Custom_URL F_Custom_Email F_Quotation_Auditor F_Supervisor F_Project_Type F_Name_Cell F_QuotationTime_Cell F_Custom_Name_Cell "
                + "F_Custom_Contact_Cell F_Custom_SellArea_Cell F_Custom_Fax_Cell F_Factory_Name_Cell F_Factory_Bidder_Cell F_Factory_EnglishName_Cell "
                + "F_Factory_Contact_Cell F_Factory_Zip_Cell F_Factory_Fax_Cell F_Description_Cell F_QuotationNumber_Cell F_Custom_Address_Cell F_Custom_ZipCode_Cell "
                + "F_Custom_URL_Cell F_Custom_Email_Cell F_Quotation_Auditor_Cell F_Supervisor_Cell F_Project_Type_Cell F_FormulaTemplate F_FeeType F_FeeFormula");
            // Only the first six columns get values; the rest are left empty.
            ex.Rows.Add("5", "7", "8", "9", "", number);
            DataTable tree = Table(data, "T_ProjectTree", "F_ProjectTree_ID F_Name");
            tree.Columns.Add("F_Style", typeof(int));
            tree.Rows.Add(cabinetId, "AA1 进线柜", 0);
            Table(data, "T_ProjectTreeEx", "F_ProjectTree_ID F_Table_Start F_Data_Start F_Data_End F_Table_End F_Reserve_Start F_Reserve_End F_Number_Cell")
                .Rows.Add(cabinetId, "0", "0", "0", "0", "0", "0", "");
            Table(data, "T_BOM", "F_BOM_ID F_ProjectTree_ID F_Parent_BOM_ID F_OrderID F_Name F_Model F_Unit F_Numbers F_TotalPrice F_Manufacturer F_Series "
                + "F_Marked_Price F_Discount F_Cost_Price F_Quotation_Factor F_Market_Price T_Supplier_Discount T_Supplier T_DataType T_DataSourcesType "
                + "T_DqShopping_GoodsId F_Other_ID F_Product_ID F_IsSecondary F_OrderNO F_Manufacturer_ID F_Category_ID F_Remark F_MD5 "
                + "F_Last_Modify_User_Account F_Last_Modify_Time F_QuoteDiscount");

            string folder = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "dsOut.dat"), ZipUtils.Zipbuffer(data));
            string name = number + "-商业中心配电.xlsx";
            string workbook = Path.Combine(folder, name);
            IWorkbook book = new XSSFWorkbook();
            // Row 10, column 2 counted from zero is cell C11. Its "￥12500" comes back as the
            // project's F_Price of 12500.
            book.CreateSheet("报价").CreateRow(10).CreateCell(2).SetCellValue("￥12500");
            ISheet category = book.CreateSheet("配电柜");
            IRow row = category.CreateRow(5);
            row.CreateCell(1).SetCellValue("塑壳断路器");
            row.CreateCell(2).SetCellValue("NSX160F TM160D 3P3D");
            row.CreateCell(3).SetCellValue("施耐德");
            row.CreateCell(5).SetCellValue(2);
            IName range = book.CreateName();
            // The range name ties the sheet range to the cabinet: "cabinetData" followed by the
            // cabinet id without hyphens. The part row, CreateRow(5), is sheet row 6, which lies
            // inside A5:Q8.
            range.NameName = "cabinetData" + cabinetId.Replace("-", "");
            range.RefersToFormula = "'配电柜'!$A$5:$Q$8";
            using (FileStream stream = File.Create(workbook)) book.Write(stream);
            // The bytes are kept before the run, since the program deletes the folder and the
            // downloaded copy must match them.
            byte[] content = File.ReadAllBytes(workbook);

            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Program("UploadFiles", "UploadFiles.exe") + "\" example admin admin888 "
                + workbook + " " + folder + " " + name + " True") { UseShellExecute = false, RedirectStandardInput = true };
            using (Process p = Process.Start(info))
            {
                // The request is done once its folder is gone; a line on the console ends the program.
                for (int i = 0; i < 600 && Directory.Exists(folder); i++) Thread.Sleep(100);
                // A line is written only while the program still runs, since its input pipe is
                // gone once it exits.
                if (!p.HasExited) p.StandardInput.WriteLine();
                p.WaitForExit();
            }

            Assert.False(Directory.Exists(folder));
            DataTable projects = ServerProjects(number);
            Assert.Equal(1, projects.Rows.Count);
            Assert.Equal(projectId, projects.Rows[0]["F_Project_ID"]);
            Assert.Equal(12500.0, projects.Rows[0]["F_Price"]);
            DataLayer2 dataLayer = ServerTests.SignIn();
            // Kept as the project's workbook, under the name 我的项目 asks for.
            Assert.Equal(DataLayerResult.Success, dataLayer.DownloadWinnerFile(number + "-商业中心配电-示例成套电气厂.xlsx", false));
            Assert.Equal(content, dataLayer.winnerFileBuffer);
        }
    }
}
