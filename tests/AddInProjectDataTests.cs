using System;
using System.Data;
using System.Text;
using AdjustPriceControl;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using Velnera.Utils;
using Xunit;
using DataTable = System.Data.DataTable;

namespace Tests
{
    /// <summary>
    /// The project data the add-in keeps in the workbook (the SCMDATA property of the project sheet) and
    /// the folder and cabinet rows it keeps in range names, on the Excel stand-in.
    /// </summary>
    [Collection("AddIn")]
    public class AddInProjectDataTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this static is set again each time, always
        /// from the one shared AddIn fixture of the "AddIn" collection.
        /// </summary>
        private static Application app;

        public AddInProjectDataTests(AddIn addIn)
        {
            app = addIn.Host.Application;
        }

        /// <summary>Excel with the add-in, loaded once by ExcelHost.</summary>
        private static Application Excel()
        {
            return app;
        }

        /// <summary>
        /// Columns added here have no type given, so they hold strings; callers add any typed
        /// column afterwards.
        /// </summary>
        private static DataTable Table(DataSet ds, string name, params string[] columns)
        {
            DataTable dt = ds.Tables.Add(name);
            foreach (string column in columns)
            {
                dt.Columns.Add(column);
            }
            return dt;
        }

        /// <summary>Project "配电工程" in the columns and order the add-in writes, its name kept in B5.</summary>
        private static DataSet Project(string projectId, string version)
        {
            DataSet ds = new DataSet();
            DataTable info = Table(ds, "T_ProjectInfo", "F_Project_ID", "F_Name");
            info.Columns.Add("F_QuotationTime", typeof(DateTime));
            info.Rows.Add(projectId, "配电工程", new DateTime(2024, 3, 5));
            DataTable ex = Table(ds, "T_ProjectEx", "F_Description", "F_QuotationNumber", "F_Custom_Address", "F_Custom_ZipCode", "F_Custom_URL",
                "F_Custom_Email", "F_Quotation_Auditor", "F_Supervisor", "F_Project_Type", "F_Name_Cell", "F_QuotationTime_Cell", "F_Custom_Name_Cell",
                "F_Custom_Contact_Cell", "F_Custom_SellArea_Cell", "F_Custom_Fax_Cell", "F_Factory_Name_Cell", "F_Factory_Bidder_Cell",
                "F_Factory_EnglishName_Cell", "F_Factory_Contact_Cell", "F_Factory_Zip_Cell", "F_Factory_Fax_Cell", "F_Description_Cell",
                "F_QuotationNumber_Cell", "F_Custom_Address_Cell", "F_Custom_ZipCode_Cell", "F_Custom_URL_Cell", "F_Custom_Email_Cell",
                "F_Quotation_Auditor_Cell", "F_Supervisor_Cell", "F_Project_Type_Cell", "F_FeeType", "F_FeeFormula");
            // Every column starts as "" rather than DBNull, because DataSet XML leaves out null
            // columns and each column should appear in SCMDATA.
            DataRow dr = ex.NewRow();
            foreach (DataColumn column in ex.Columns)
            {
                dr[column] = "";
            }
            dr["F_QuotationNumber"] = "Q-001";
            // Must name the cell ProjectWorkbook writes the project name into (row 5, column 2).
            // The save test changes that cell and expects the new name in the saved data.
            dr["F_Name_Cell"] = "$B$5";
            // Fee settings are kept as serialized XML text inside a single column.
            dr["F_FeeType"] = XmlHelper.XmlSerialize(new FeeTypeRoot { FeeType = new FeeType { SuitFeeType = "1", FeeValue = "0.1" } }, Encoding.UTF8);
            dr["F_FeeFormula"] = XmlHelper.XmlSerialize(new FeeSectionList(), Encoding.UTF8);
            ex.Rows.Add(dr);
            // The version row. OlderProjectDataGetsItsRangeNamesWhenRead starts from "1.5.0" and
            // expects "1.6.1" after the read.
            Table(ds, "T_SysSet", "F_Keyword", "F_Value").Rows.Add("F_Version", version);
            return ds;
        }

        /// <summary>A workbook whose first sheet is a project sheet holding the project data, zipped or not.</summary>
        private static Workbook ProjectWorkbook(DataSet project, bool zipped)
        {
            Workbook wb = Excel().Workbooks.Add();
            Worksheet sheet = (Worksheet)wb.Worksheets[1];
            ((Range)sheet.Cells[5, 1]).Value2 = "工程名称";
            ((Range)sheet.Cells[5, 2]).Value2 = "配电工程";
            sheet.CustomProperties.Add("SCMPROJECTID", project.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"]);
            // A compressed SCMDATA is always paired with SCMZIP "1"; the plain form has no SCMZIP
            // property at all.
            sheet.CustomProperties.Add("SCMDATA", zipped ? ZipUtils.Compress(project.GetXml()) : project.GetXml());
            if (zipped)
            {
                sheet.CustomProperties.Add("SCMZIP", "1");
            }
            return wb;
        }

        /// <summary>
        /// Returns the value of the first property with this name, or null when the sheet has none.
        /// </summary>
        private static string Property(Worksheet sheet, string name)
        {
            foreach (CustomProperty p in sheet.CustomProperties)
            {
                if (p.Name == name)
                {
                    return p.Value;
                }
            }
            return null;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProjectDataIsReadFromTheProjectSheet(bool zipped)
        {
            Workbook wb = ProjectWorkbook(Project(Guid.NewGuid().ToString(), "1.6.1"), zipped);

            DataSet ds = CommonClass.GetSCMDATA2(wb);

            Assert.Equal("配电工程", ds.Tables["T_ProjectInfo"].Rows[0]["F_Name"]);
            Assert.Equal("Q-001", ds.Tables["T_ProjectEx"].Rows[0]["F_QuotationNumber"]);
            // A second read of the same workbook gives back the same DataSet instance, not a new
            // parse.
            Assert.Same(ds, CommonClass.GetSCMDATA2(wb));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SavingWritesTheRenamedProjectBackUnderANewId(bool zipped)
        {
            string projectId = Guid.NewGuid().ToString();
            Workbook wb = ProjectWorkbook(Project(projectId, "1.6.1"), zipped);
            Worksheet sheet = (Worksheet)wb.Worksheets[1];
            // The data is read before the name cell changes, so the save must take "配电工程二期" from
            // the sheet, not from the data already read.
            CommonClass.GetSCMDATA2(wb);
            ((Range)sheet.Cells[5, 2]).Value2 = "配电工程二期";

            bool cancel = false;
            RibbonScm.mInstance.Application_WorkbookBeforeSave(wb, false, ref cancel);

            Assert.False(cancel);
            // Saving gives the project a new id.
            Assert.NotEqual(projectId, Property(sheet, "SCMPROJECTID"));
            // The saved data stays in the form it was read in: compressed when SCMZIP was set.
            string xml = zipped ? ZipUtils.DeCompress(Property(sheet, "SCMDATA")) : Property(sheet, "SCMDATA");
            Assert.Contains("配电工程二期", xml);
            // The cached DataSet, keyed by the workbook's full name, is dropped so the next read
            // parses the saved property.
            RibbonScm.mInstance.SCMDATADic.Remove(wb.FullName);
            Assert.Equal("配电工程二期", CommonClass.GetSCMDATA2(wb).Tables["T_ProjectInfo"].Rows[0]["F_Name"]);
        }

        /// <summary>
        /// A project made from 报价模板.xlsx: its project sheet, folder sheet "分类1" and one cabinet table
        /// inserted under the folder table at row 35, as AddProject, AddStructure and AddCabinet lay them out.
        /// </summary>
        private static Workbook TemplateProject(DataSet project, string folderId)
        {
            Workbook wb = Excel().Workbooks.Add();
            Workbook template = app.Workbooks.Open(PrivUtilTools.GetManifestResourceStream("报价模板.xlsx"));
            ((Worksheet)template.Worksheets[1]).Copy(wb.Worksheets[1]);
            Worksheet projectSheet = (Worksheet)wb.Worksheets[1];
            ((Worksheet)template.Worksheets[2]).Copy(Type.Missing, projectSheet);
            Worksheet folderSheet = (Worksheet)wb.Worksheets[2];
            folderSheet.Name = "分类1";
            ((Worksheet)template.Worksheets[3]).UsedRange.Copy();
            ((Range)folderSheet.Cells[35, 1]).Insert(XlInsertShiftDirection.xlShiftDown);
            // Clears Excel's copy mode before the template is closed.
            app.CutCopyMode = 0;
            template.Close(false);
            projectSheet.CustomProperties.Add("SCMPROJECTID", project.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"]);
            projectSheet.CustomProperties.Add("SCMDATA", project.GetXml());
            folderSheet.CustomProperties.Add("SCMID", folderId);
            // Selecting a cell works only on the active workbook, so this one is activated.
            wb.Activate();
            return wb;
        }

        private static void AssertTemplateLayout(SCMData data, string folderId, string cabinetId)
        {
            // The same rows NameProject, NameFolder and NameCabinet get in the template test, and
            // the rows the older data stores.
            Assert.Equal(20, data.Data_Start);
            Assert.Equal(49, data.Data_End);
            Assert.Equal(54, data.Reserve_End);
            Folder folder = data.Folders[folderId];
            Assert.Equal(7, folder.Data_Start);
            Assert.Equal(30, folder.Data_End);
            Assert.Equal(34, folder.Table_End);
            Cabinet cabinet = Assert.Single(folder.Cabinets);
            Assert.Equal(cabinetId, cabinet.F_ProjectTree_ID);
            // Order: table start, data start, data end, reserve start, reserve end, table end.
            Assert.Equal(new[] { 35, 40, 42, 43, 45, 48 }, new[] { cabinet.Table_Start, cabinet.Data_Start, cabinet.Data_End, cabinet.Reserve_Start, cabinet.Reserve_End, cabinet.Table_End });
        }

        [Fact]
        public void CabinetRowsOfATemplateProjectFollowInsertedComponentRows()
        {
            string folderId = Guid.NewGuid().ToString(), cabinetId = Guid.NewGuid().ToString();
            Workbook wb = TemplateProject(Project(Guid.NewGuid().ToString(), "1.6.1"), folderId);
            Worksheet folderSheet = (Worksheet)wb.Worksheets[2];
            CommonClass.NameProject((Worksheet)wb.Worksheets[1], 20, 49, 54);
            Folder folder = CommonClass.NameFolder(folderSheet, folderId, null, 1, 34, 7, 30, 32);
            CommonClass.NameCabinet(folder, cabinetId, 35, 48, 40, 42, 45);
            AssertTemplateLayout(SCMData.GetSCMDATA(wb), folderId, cabinetId);
            // Row 34 is the folder table's last row, so it lies in no cabinet.
            Assert.Null(ProjectTreeExSrv.GetByRowIndex(34, null, folderId));

            folderSheet.Activate();
            ((Range)folderSheet.Cells[41, 2]).Select();
            RibbonScm.mInstance.buttonInsertBOM_Click(null);

            ProjectTreeExDTO cabinet = ProjectTreeExSrv.GetByRowIndex(41, null, folderId);
            Assert.Equal(cabinetId, cabinet.F_ProjectTree_ID);
            // One row is inserted. Data start stays 40, and every later row moves down by one:
            // 42→43, 45→46, 48→49.
            Assert.Equal(new[] { 40, 43, 46, 49 }, new[] { cabinet.F_Data_Start, cabinet.F_Data_End, cabinet.F_Reserve_End, cabinet.F_Table_End });
            // The number column counts from the row above the data (39), so row 41 shows 41 − 39 =
            // 2.
            Assert.Equal("=ROW()-ROW(A$39)", ((Range)folderSheet.Cells[41, 1]).Formula);
        }

        [Fact]
        public void OlderProjectDataGetsItsRangeNamesWhenRead()
        {
            string projectId = Guid.NewGuid().ToString(), folderId = Guid.NewGuid().ToString(), cabinetId = Guid.NewGuid().ToString();
            DataSet project = Project(projectId, "1.5.0");
            DataTable ex = project.Tables["T_ProjectEx"];
            // Older data keeps row numbers in columns, not range names. The read must build the
            // names from these values.
            ex.Columns.Add("F_Data_Start");
            ex.Columns.Add("F_Data_End");
            ex.Columns.Add("F_OtherFee_End");
            ex.Rows[0]["F_Data_Start"] = 20;
            ex.Rows[0]["F_Data_End"] = 49;
            ex.Rows[0]["F_OtherFee_End"] = 54;
            DataTable tree = Table(project, "T_ProjectTree", "F_ProjectTree_ID", "F_ParentID", "F_Style", "F_OrderID");
            tree.Rows.Add(folderId, projectId, 100, 1);
            tree.Rows.Add(cabinetId, folderId, 1, 1);
            DataTable treeEx = Table(project, "T_ProjectTreeEx", "F_ProjectTree_ID", "F_Table_Start", "F_Data_Start", "F_Data_End", "F_Table_End", "F_Reserve_Start", "F_Reserve_End", "F_Number_Cell");
            // Folder rows in column order: table 1–34, data 7–30, reserve 32–32.
            treeEx.Rows.Add(folderId, 1, 7, 30, 34, 32, 32, "");
            // Cabinet rows: table 35–48, data 40–42, reserve 43–45. These match TemplateProject's
            // layout.
            treeEx.Rows.Add(cabinetId, 35, 40, 42, 48, 43, 45, "");
            Workbook wb = TemplateProject(project, folderId);

            DataSet ds = CommonClass.GetSCMDATA2(wb);

            // Reading older data raises its stored version.
            Assert.Equal("1.6.1", ds.Tables["T_SysSet"].Rows[0]["F_Value"]);
            Assert.Equal("配电工程", ds.Tables["T_ProjectInfo"].Rows[0]["F_Name"]);
            AssertTemplateLayout(SCMData.GetSCMDATA(wb), folderId, cabinetId);
        }
    }
}
