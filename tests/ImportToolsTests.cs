using System;
using System.Data;
using System.Diagnostics;
using System.IO;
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
        private const string TenantId = "2b7e1f30-5c4d-4e8a-b6f2-71d9e0a4c001";

        /// <summary>A program's own build output, beside the tests' in the repository.</summary>
        private static string Program(string part, string exe)
        {
            string tests = Path.GetDirectoryName(typeof(ImportToolsTests).Assembly.Location);
            return Path.GetFullPath(Path.Combine(tests, "..", "..", "..", "..", part, "bin", "Debug", "net48", exe));
        }

        private static string Run(string exe, string workingDirectory, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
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
            string folder = Path.Combine(work, "D:", "scm", "proddata", "exWinnerFiles", TenantId, "admin");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, number + "-2020-3.xlsx");
            Excel.Application excel = new Excel.ApplicationClass();
            Excel.Workbook wb = excel.Workbooks.Add();
            Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[1];
            ws.CustomProperties.Add("SCMDATA", ZipUtils.Compress(data.GetXml()));
            ws.CustomProperties.Add("SCMZIP", "1");
            wb.SaveAs(file);
            excel.Quit();

            Run(Program("009_ImportExWinnerProducts", "ImportExWinnerProducts.exe"), work, "");

            Assert.False(File.Exists(file));
            DataTable projects = ServerProjects(number);
            Assert.Equal(1, projects.Rows.Count);
            Assert.Equal(projectId, projects.Rows[0]["F_Project_ID"]);
            Assert.Equal("商业中心配电", projects.Rows[0]["F_Name"]);
            Assert.Equal("admin", projects.Rows[0]["F_Create_User_Account"]);
            Directory.Delete(work, true);
        }
    }
}
