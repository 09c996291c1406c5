/*
 * Runs the cloud jobs end to end against the running stub server: each test gets a layer from
 * DataLayer, signs in through SignIn as the seed tenant's admin (except the wrong-password test),
 * calls the jobs and checks the result code and the dataset or count property each call fills.
 * Writes and reads are paired, so a test writes a project, product, scheme or file and then finds
 * it again through the listing and reading calls. Counts, prices and names asserted without having
 * been written come from the server's seed data. Everything a test writes is keyed by a fresh
 * Guid, so runs against the same server don't collide.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using SCM.Core.DTO;
using Velnera.Common;
using Velnera.Common.DB;
using Velnera.Common.DTO;
using Velnera.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The cloud jobs through the data layers (DataLayer2 and its DataLayer) against the cloud
    /// server's replacement (stubs/ScmServer), which must be running at the address in App.config
    /// with its seed data (.ci/run starts it).
    /// </summary>
    public class ServerTests
    {
        private const string Tenant = "example";
        /// <summary>
        /// The seed tenant's id, compared with CurrentFactoryDTO.guid after sign-in and passed to
        /// GetMyProductAndAppendixs.
        /// </summary>
        private const string TenantId = "2b7e1f30-5c4d-4e8a-b6f2-71d9e0a4c001";
        private const string ProjectId = "90000000-0000-4000-8000-000000000001";

        /// <summary>
        /// The data layer, at the server named by App.config's ServerURL. The layers read that
        /// setting themselves in a program; in the test runner's application domain under Mono the
        /// app settings are gone once a SOAP client exists, so the test reads the file (through
        /// CommonDefine.Configuration) and hands the address to getInstance.
        /// </summary>
        internal static DataLayer2 DataLayer()
        {
            // Settings["ServerURL"] returns null when the key is absent, so a config file without
            // it fails here with a NullReferenceException.
            string url = CommonDefine.Configuration.AppSettings.Settings["ServerURL"].Value;
            // The one address is passed for all three service addresses, so every service the
            // layer reaches is the same stub server.
            return DataLayer2.getInstance(true, url, url, url, GlobalDefines.SoftwareSubmitFrom.Excel, "", "test");
        }

        /// <summary>
        /// Builds a layer and logs in; the Equal fails the test at once on a refused login, so no
        /// later assertion runs against a layer that isn't signed in.
        /// </summary>
        internal static DataLayer2 SignIn()
        {
            DataLayer2 dataLayer = DataLayer();
            // NewLogin reports success as Successful, while the other jobs use Success or OK; each
            // assertion compares with the member its call returns.
            Assert.Equal(DataLayerResult.Successful, dataLayer.NewLogin(Tenant, "admin", "admin888"));
            return dataLayer;
        }

        [Fact]
        public void SignInGivesTheMemberAndATicketBothServicesTake()
        {
            DataLayer2 dataLayer = SignIn();

            // The login leaves the member and the tenant on the layer, read here against the seed.
            Assert.Equal("张工", dataLayer.CurrentMemberDTO.F_NickName);
            Assert.Equal(new Guid(TenantId), dataLayer.CurrentFactoryDTO.guid);
            // GetSettingList goes through the inner m_DataLayer and GetProjectTemplateTreeList
            // through DataLayer2, so both succeeding shows the one login is accepted on both
            // paths.
            Assert.Equal(DataLayerResult.Success, dataLayer.m_DataLayer.GetSettingList(false));
            // Settings come back as F_Keyword/F_Value rows; the value is compared as the string
            // "0.06", not as a number.
            Assert.Equal("0.06", dataLayer.m_DataLayer.DsSettings.Tables[0].Select("F_Keyword='Member_safetyFactor'")[0]["F_Value"]);
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateTreeList(false));
        }

        [Fact]
        public void AWrongPasswordIsRefusedAsAuthenticationFailure()
        {
            // A fresh layer with no SignIn, since the logins here are expected to fail.
            DataLayer2 dataLayer = DataLayer();

            Assert.Equal(DataLayerResult.ErrorAuthentication, dataLayer.NewLogin(Tenant, "admin", "wrong"));
            // An unknown tenant gives the same ErrorAuthentication as a wrong password, so the
            // result can't tell the two apart.
            Assert.Equal(DataLayerResult.ErrorAuthentication, dataLayer.NewLogin("other", "admin", "admin888"));
        }

        [Fact]
        public void AProjectSubmittedWithItsBomIsReadBackWithItsVersions()
        {
            Velnera.Common.DataLayer dataLayer = SignIn().m_DataLayer;
            // Closes any open cache database and gives SQLiteHelper4Cache a new temp file, so this
            // test's calls start on an empty cache; it is closed again at the end.
            SQLiteHelper4Cache.CloseDB();
            SQLiteHelper4Cache.DBPath = Path.Combine(Path.GetTempPath(), "server-test-" + Guid.NewGuid().ToString("N") + ".db3");
            string projectId = Guid.NewGuid().ToString();
            string cabinetId = Guid.NewGuid().ToString();
            // The project id is part of the name, making the name unique as well, which the
            // duplicate check at 207 relies on.
            string name = "测试工程 " + projectId;

            DataSet submitted = new DataSet();
            DataTable project = submitted.Tables.Add("T_Projects");
            foreach (string column in new[] { "F_Project_ID", "F_Name", "F_Submit", "F_Tenant_ID", "F_Create_User_Account", "F_Last_Modify_User_Account" }) project.Columns.Add(column);
            project.Columns.Add("F_Submit_From", typeof(int));
            // Only id, name and F_Submit_From are set; F_Submit_From 1 is the source later asked
            // for by GetProjectTreeBomListCurrentBySource.
            project.Rows.Add(projectId, name, null, null, null, null, 1);
            DataTable tree = submitted.Tables.Add("T_ProjectTree");
            tree.Columns.Add("F_ProjectTree_ID");
            tree.Columns.Add("F_Name");
            tree.Columns.Add("F_Style");
            tree.Rows.Add(cabinetId, "AA2 出线柜", "0");
            DataTable bom = submitted.Tables.Add("T_BOM");
            foreach (string column in new[] { "F_BOM_ID", "F_ProjectTree_ID", "F_Parent_BOM_ID", "F_Name", "F_Model" }) bom.Columns.Add(column);
            bom.Columns.Add("F_Numbers", typeof(double));
            // One BOM row under the cabinet, with no parent row, three of the model LC1D25M7C.
            bom.Rows.Add(Guid.NewGuid().ToString(), cabinetId, null, "交流接触器", "LC1D25M7C", 3.0);
            Assert.Equal(DataLayerResult.Success, dataLayer.ImportBoms2(submitted, ""));
            // The same project name under a new id is refused with ConstraintViolation, so the
            // server checks names, not only ids; Renamed works on a copy, leaving submitted as it
            // was.
            Assert.Equal(DataLayerResult.ConstraintViolation, dataLayer.ImportBoms2(Renamed(submitted, Guid.NewGuid().ToString()), ""));
            // StrError carries the server's message text for the refused import.
            Assert.Contains("该工程已存在，请查看", dataLayer.StrError);

            Assert.Equal(DataLayerResult.Success, dataLayer.GetOneProject(projectId));
            Assert.Equal(name, dataLayer.DsOneProject.Tables[0].Rows[0]["F_Name"]);
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeList(projectId));
            Assert.Equal("AA2 出线柜", dataLayer.DsProjectTree.Tables[0].Rows[0]["F_Name"]);
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeBomListLatestVersion(projectId, new[] { cabinetId }));
            // A version's BOM comes back as XML in F_BOM_XML, with each product's fields as
            // attributes such as F_Model.
            Assert.Contains("F_Model=\"LC1D25M7C\"", dataLayer.DsBomListLatestVersion.Tables[0].Rows[0]["F_BOM_XML"].ToString());

            DataSet version = new DataSet();
            DataTable versions = version.Tables.Add();
            versions.Columns.Add("F_ProjectTree_ID", typeof(Guid));
            versions.Columns.Add("F_Project_ID", typeof(Guid));
            versions.Columns.Add("F_Submit_From", typeof(int));
            versions.Columns.Add("F_BOM_XML");
            versions.Columns.Add("F_Remark");
            versions.Columns.Add("F_Price2");
            // A second version of the same cabinet, from source 2, with a different model so the
            // two versions can be told apart.
            versions.Rows.Add(new Guid(cabinetId), new Guid(projectId), 2, "<cabinet><product F_Model=\"NSX160F\" /></cabinet>", "改型", "8580");
            Assert.Equal(DataLayerResult.Success, dataLayer.InsertBomsDataSet2(version, ""));

            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeBomListAllVersion(projectId, new[] { cabinetId }));
            // Two versions now: the one from ImportBoms2 and the one just inserted.
            Assert.Equal(2, dataLayer.DsBomListAllVersion.Tables[0].Rows.Count);
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeBomListCurrentBySource(projectId, 1, new[] { cabinetId }));
            // Asking by source 1 still gives the imported BOM, although a newer version from
            // source 2 exists.
            Assert.Contains("LC1D25M7C", dataLayer.DsBomListCurrentBySource.Tables[0].Rows[0]["F_BOM_XML"].ToString());
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeBomListLatestVersion(projectId, new[] { cabinetId }));
            // The latest version is now the inserted one, with NSX160F instead of LC1D25M7C.
            Assert.Contains("NSX160F", dataLayer.DsBomListLatestVersion.Tables[0].Rows[0]["F_BOM_XML"].ToString());
            string submitFrom;
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTreeLatestVersionSubmitFrom(projectId, cabinetId, out submitFrom));
            // The source of the latest version comes back as the string "2".
            Assert.Equal("2", submitFrom);
            SQLiteHelper4Cache.CloseDB();
        }

        private static DataSet Renamed(DataSet ds, string projectId)
        {
            // DataSet.Copy copies schema and rows, so changing the copy's first project id leaves
            // ds untouched; the name is not changed.
            DataSet copy = ds.Copy();
            copy.Tables["T_Projects"].Rows[0]["F_Project_ID"] = projectId;
            return copy;
        }

        [Fact]
        public void ThePurchasePlansAreListedAndTheirBomRead()
        {
            Velnera.Common.DataLayer dataLayer = SignIn().m_DataLayer;
            Velnera.Common.SCDataWS.QueryPurchasePlanDTO query = new Velnera.Common.SCDataWS.QueryPurchasePlanDTO();
            query.Name = "小区";
            // Name and F_CommisGroup together narrow the seed's purchase plans to exactly one.
            query.F_CommisGroup = 2;

            Assert.Equal(DataLayerResult.Success, dataLayer.GetPurchasePlanList(query, 10, 1));
            // IntPurchasePlanCount holds the number of matching plans, filled by the same call as
            // DsPurchasePlan4Page.
            Assert.Equal(1, dataLayer.IntPurchasePlanCount);
            DataRow plan = dataLayer.DsPurchasePlan4Page.Tables[0].Rows[0];
            Assert.Equal("CG-2024-001", plan["F_Identifier"]);
            // The caller wraps the id in single quotes, as it also does for DeleteProjects below.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPurchasePlanF_BOM_XML("'" + plan["F_Purchase_Plan_ID"] + "'"));
            Assert.Contains("LC1D25M7C", dataLayer.DsPurchasePlanF_BOM_XML.Tables[0].Rows[0]["F_BOM_XML"].ToString());

            query.Name = "没有这个工程";
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPurchasePlanList(query, 10, 1));
            // A name that matches nothing is still Success, with a count of 0: an empty result is
            // not an error.
            Assert.Equal(0, dataLayer.IntPurchasePlanCount);
        }

        [Fact]
        public void ProductsAreFoundByTextAndReadWithTheirAppendicesAndPrices()
        {
            DataLayer2 dataLayer = SignIn();

            Assert.Equal(DataLayerResult.OK, dataLayer.GetProductList("塑壳断路器", 10, 1));
            Assert.Equal(2, dataLayer.IntProductCount);
            // A lower-case text still finds one product, so letter case in the search text doesn't
            // stop a match.
            Assert.Equal(DataLayerResult.OK, dataLayer.GetProductList("nsx160", 10, 1));
            Assert.Equal(1, dataLayer.IntProductCount);
            DataRow found = dataLayer.DsProduct.Tables[0].Rows[0];
            Assert.Equal("施耐德", found["F_Manufacturer_Name"]);

            // F_Product_ID arrives as text, so it is parsed into a Guid for the next call.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProductAndAppendix(new Guid(found["F_Product_ID"].ToString())));
            Assert.Equal("MX 220-240VAC", dataLayer.DsProductAndAppendix.Tables["T_ProductAppendix"].Rows[0]["F_Model"]);

            // Products are asked for by keys of the form model≌manufacturer.
            Assert.Equal(DataLayerResult.OK, dataLayer.GetProductAndAppendixs(new List<string> { "LC1D25M7C≌施耐德" }));
            Assert.Equal(356.0, dataLayer.DsProductAndAppendix.Tables["T_Product"].Rows[0]["F_Price"]);
            // The price is read from T_Product and the tenant's purchase discount from
            // T_Factory_Product, both tables of the same DsProductAndAppendix.
            Assert.Equal(0.45, dataLayer.DsProductAndAppendix.Tables["T_Factory_Product"].Rows[0]["F_Purchase_Discount"]);

            // My products, for a model asked without its manufacturer: one entry, found under "model≌".
            Assert.Equal(DataLayerResult.OK, dataLayer.GetMyProductAndAppendixs(new List<string> { "LC1D25M7C≌" }, TenantId));
            // The result's F_Model column holds the key as it was asked, so callers match results
            // to their keys by it.
            Assert.Single(dataLayer.DsProductAndAppendix.Tables[0].Select("F_Model='LC1D25M7C≌'"));

            // My own entry, for a candidate picked in the smart input and for a product added from the catalogue.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetFactoryProductOne("LC1D25M7C 【施耐德】 ￥356"));
            // The candidate text has the form model 【manufacturer】 ￥price; Assert.Single fails on
            // zero rows as well as on several.
            Assert.Equal(0.45, Assert.Single(dataLayer.dtFactoryProductOne.Rows.Cast<DataRow>())["F_Purchase_Discount"]);
            Assert.Equal(DataLayerResult.Success, dataLayer.GetFactoryProductOne2(new QueryFactoryProductDTO { F_Name = "交流接触器", F_Model = "LC1D25M7C", F_Manufacturer_Name = "施耐德" }));
            // GetFactoryProductOne2 fills DsFactoryProductOne, a different property from the
            // dtFactoryProductOne that GetFactoryProductOne fills.
            Assert.Equal(0.6, Assert.Single(dataLayer.DsFactoryProductOne.Tables[0].Rows.Cast<DataRow>())["F_Quoting_Discount"]);
        }

        [Fact]
        public void AProductInsertedIntoMyProductsIsFoundByThePageQueryAndUpdated()
        {
            DataLayer2 dataLayer = SignIn();
            // A model unique to this run, so the page query below can match only the product
            // inserted here.
            string model = "DZ47-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FactoryProductDTO product = new FactoryProductDTO { F_Product_ID = Guid.NewGuid(), F_Name = "小型断路器", F_Model = model, F_Manufacturer_Name = "正泰",
                F_Unit = "只", F_Price = 18.5, F_Purchase_Discount = 0.7, F_Quoting_Discount = 0.9, F_PriceDetail = "0.7", F_Issue_Date = DateTime.Now };
            Assert.Equal(DataLayerResult.Success, dataLayer.InsertFactoryProduct(product));

            // Filtered by model alone, the count must be exactly one.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPageFactoryProduct(new QueryFactoryProductDTO { F_Model = model }, 500, 1));
            Assert.Equal(1, dataLayer.IntFactoryProductCount);
            DataRow found = Assert.Single(dataLayer.DsFactoryProduct.Tables[0].Rows.Cast<DataRow>());
            // F_Product_ID comes back as a string, so the Guid is compared through ToString.
            Assert.Equal(product.F_Product_ID.ToString(), found["F_Product_ID"]);
            Assert.Equal(0.7, found["F_Purchase_Discount"]);
            // The candidate text is built as in the seed case, with the price written as 18.5.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetFactoryProductOne(model + " 【正泰】 ￥18.5"));
            Assert.Equal("0.7", Assert.Single(dataLayer.dtFactoryProductOne.Rows.Cast<DataRow>())["F_PriceDetail"]);

            product.F_Price = 20;
            product.F_Quoting_Discount = 0.85;
            // The same DTO, with its F_Product_ID unchanged, updates the existing entry rather
            // than adding one.
            Assert.Equal(DataLayerResult.Success, dataLayer.UpdateFactoryProduct(product));
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPageFactoryProduct(new QueryFactoryProductDTO { F_Model = model }, 500, 1));
            found = Assert.Single(dataLayer.DsFactoryProduct.Tables[0].Rows.Cast<DataRow>());
            // Comparing with the double 20.0 requires the column to come back typed double; a
            // decimal or a string would not be equal.
            Assert.Equal(20.0, found["F_Price"]);
            Assert.Equal(0.85, found["F_Quoting_Discount"]);

            // Asked by model and manufacturer, of a manufacturer without a short name: found under "model≌manufacturer".
            product.F_Manufacturer_Name = "德力西";
            Assert.Equal(DataLayerResult.Success, dataLayer.UpdateFactoryProduct(product));
            Assert.Equal(DataLayerResult.OK, dataLayer.GetMyProductAndAppendixs(new List<string> { model + "≌德力西" }, TenantId));
            Assert.Equal(20.0, Assert.Single(dataLayer.DsProductAndAppendix.Tables[0].Select("F_Model='" + model + "≌德力西'"))["F_Price"]);
        }

        [Fact]
        public void ASchemeIsSavedWithItsBomPricedSharedAndDeleted()
        {
            DataLayer2 dataLayer = SignIn();
            string id = Guid.NewGuid().ToString();
            ProjectTemplateTreeDTO scheme = new ProjectTemplateTreeDTO();
            scheme.F_ProjectTemplateTree_ID = id;
            scheme.F_ParentID = "94000000-0000-4000-8000-000000000001";
            scheme.F_Name = "GCS 出线柜";
            scheme.F_TemplateTypeName = "箱柜方案";
            // GetSameName is asked before the insert; the assertion checks only that the returned
            // name is the base name followed by an opening bracket.
            scheme.F_Name = dataLayer.GetSameName(scheme);
            Assert.StartsWith("GCS 出线柜(", scheme.F_Name);
            Assert.Equal(DataLayerResult.Success, dataLayer.InsertProjectTemplateTree(scheme));

            DataSet ds = new DataSet();
            ds.Tables.Add("T_ProjectTemplate_Tree").Columns.Add("F_ProjectTemplateTree_ID");
            ds.Tables[0].Rows.Add(id);
            DataTable bom = ds.Tables.Add("T_ProjectTemplate_BOM");
            bom.Columns.Add("F_BOM_ID", typeof(Guid));
            bom.Columns.Add("F_ProjectTemplateTree_ID", typeof(Guid));
            bom.Columns.Add("F_Model");
            bom.Columns.Add("F_Numbers", typeof(double));
            bom.Columns.Add("F_Marked_Price", typeof(double));
            bom.Columns.Add("F_Discount", typeof(double));
            bom.Columns.Add("F_OrderID", typeof(int));
            // Priced lines: 2 × 420 × 0.5 = 420 and 1 × 356 × 1.0 = 356.
            bom.Rows.Add(Guid.NewGuid(), new Guid(id), "NM1-125S/3300 100A", 2.0, 420.0, 0.5, 10);
            bom.Rows.Add(Guid.NewGuid(), new Guid(id), "LC1D25M7C", 1.0, 356.0, 1.0, 20);
            Assert.Equal(DataLayerResult.Success, dataLayer.UpdateProjectTemplateBomDataSet(ds));
            // The price update comes after the BOM save, and the figure checked at 362 is the sum
            // of the saved lines.
            Assert.Equal(DataLayerResult.Success, dataLayer.UpdateProjectTemplateTreePrice(scheme));

            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateBomList(id));
            // The models come back in the order given, which is also F_OrderID ascending (10, then
            // 20).
            Assert.Equal(new[] { "NM1-125S/3300 100A", "LC1D25M7C" }, dataLayer.DsProjectTemplateBOMList.Tables[0].Rows.Cast<DataRow>().Select(r => r["F_Model"].ToString()));
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateTreeList(false));
            // 420 + 356 = 776, the total of the two lines worked out at 354.
            Assert.Equal(776.0, dataLayer.DsProjectTemplateTreeList.Tables[0].Select("F_ProjectTemplateTree_ID='" + id + "'")[0]["F_Price"]);

            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateTreeList(true));
            // With true, the list doesn't yet hold the new scheme; it appears there only after
            // ShareProjectTemplateTree.
            Assert.Empty(dataLayer.DsProjectTemplateTreeList.Tables[0].Select("F_ProjectTemplateTree_ID='" + id + "'"));
            Assert.Equal(DataLayerResult.Success, dataLayer.ShareProjectTemplateTree(id));
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateTreeList(true));
            Assert.Single(dataLayer.DsProjectTemplateTreeList.Tables[0].Select("F_ProjectTemplateTree_ID='" + id + "'"));

            Assert.Equal(DataLayerResult.Success, dataLayer.DeleteProjectTemplateTree(id));
            Assert.Equal(DataLayerResult.Success, dataLayer.GetProjectTemplateTreeList(false));
            // After deletion the scheme is gone from the tenant's own list too.
            Assert.Empty(dataLayer.DsProjectTemplateTreeList.Tables[0].Select("F_ProjectTemplateTree_ID='" + id + "'"));
        }

        [Fact]
        public void AnUploadedWorkbookIsListedDownloadedAndDeleted()
        {
            DataLayer2 dataLayer = SignIn();
            // A quotation number unique to this run, used below as the file name filter.
            string number = "BJ-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string projectId = Guid.NewGuid().ToString();
            DataSet data = new DataSet();
            DataTable info = data.Tables.Add("T_ProjectInfo");
            info.Columns.Add("F_Project_ID");
            info.Columns.Add("F_Name");
            info.Columns.Add("F_Factory_Bidder");
            info.Columns.Add("F_Price", typeof(double));
            info.Columns.Add("F_QuotationTime", typeof(DateTime));
            info.Rows.Add(projectId, "商业中心", "示例成套电气厂", 125000.0, DateTime.Today);
            data.Tables.Add("T_ProjectEx").Columns.Add("F_QuotationNumber");
            data.Tables["T_ProjectEx"].Rows.Add(number);
            DataTable bom = data.Tables.Add("T_BOM");
            bom.Columns.Add("F_Model");
            bom.Rows.Add("NSX160F TM160D 3P3D");
            // The dataset is zipped with ZipUtils.Zipbuffer before it is sent; the result isn't
            // checked here, and the listing that follows shows whether it was stored.
            dataLayer.InsertFactoryProducts2(ZipUtils.Zipbuffer(data));

            QueryWinnerFileDTO query = new QueryWinnerFileDTO();
            query.FileName = number;
            // GetPageProducts reports its count in IntFactoryProductCount and its rows in
            // dsWinnerFileList.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPageProducts(query, 10, 1, "", true));
            Assert.Equal(1, dataLayer.IntFactoryProductCount);
            Assert.Equal(projectId, dataLayer.dsWinnerFileList.Tables[0].Rows[0]["F_Project_ID"]);

            // The file name is number-project name-bidder, matching the row just stored.
            string fileName = number + "-商业中心-示例成套电气厂";
            // The workbook bytes here are plain text; the download at 406 must give them back
            // exactly.
            byte[] workbook = Encoding.UTF8.GetBytes("PK workbook of " + fileName);
            // The bytes are compressed with ZipUtils.Compress before upload, yet 406 compares the
            // download with the uncompressed bytes, so DownloadWinnerFile returns them
            // decompressed.
            Assert.Equal(DataLayerResult.Success, dataLayer.UploadWinnerFile(ZipUtils.Compress(workbook), "", fileName + ".xlsx"));
            Assert.Equal(DataLayerResult.Success, dataLayer.DownloadWinnerFile(fileName + ".xlsx", false));
            Assert.Equal(workbook, dataLayer.winnerFileBuffer);

            // Deleting the project and then its file leaves the listing empty and the download no
            // longer successful.
            Assert.Equal(DataLayerResult.Success, dataLayer.DeleteProjects(new[] { "'" + projectId + "'" }));
            Assert.Equal(DataLayerResult.Success, dataLayer.DeleteWinnerFile(fileName));
            Assert.Equal(DataLayerResult.Success, dataLayer.GetPageProducts(query, 10, 1, "", true));
            Assert.Equal(0, dataLayer.IntFactoryProductCount);
            Assert.NotEqual(DataLayerResult.Success, dataLayer.DownloadWinnerFile(fileName + ".xlsx", false));
        }

        [Fact]
        public void TemplateWorkbooksAndSettingsFilesAreReadBack()
        {
            DataLayer2 dataLayer = SignIn();
            QueryWinnerFileDTO query = new QueryWinnerFileDTO();
            query.FileName = "报价模板";
            Assert.Equal(DataLayerResult.Success, dataLayer.GetWinnerFileList(query));
            string template = dataLayer.dsWinnerFileList.Tables[0].Rows[0]["F_Name"].ToString();
            Assert.Equal(DataLayerResult.Success, dataLayer.DownloadWinnerFile(template, true));
            // The file begins with "PK", the zip signature that every .xlsx carries.
            Assert.Equal("PK", Encoding.ASCII.GetString(dataLayer.winnerFileBuffer, 0, 2));

            byte[] settings = Encoding.UTF8.GetBytes("[MySection]\r\nFactoryName=示例成套电气厂\r\n");
            Assert.Equal(DataLayerResult.Success, dataLayer.UploadWinnerFileAndType(ZipUtils.Compress(settings), "MyFacSetting.ini", "MySetting", true));
            // With null as the first argument, the names stored under the type MySetting are
            // listed into winnerFilenames; here exactly one.
            Assert.Equal(DataLayerResult.Success, dataLayer.GetDownloadWinnerFileAndType(null, "MySetting"));
            Assert.Equal(new[] { "MyFacSetting.ini" }, dataLayer.winnerFilenames);
            Assert.Equal(DataLayerResult.Success, dataLayer.DownloadWinnerFileAndType("MyFacSetting.ini", "MySetting"));
            // Unlike DownloadWinnerFile at 406, DownloadWinnerFileAndType leaves the buffer
            // compressed, so it is decompressed with ZipUtils.DeCompress before comparing.
            Assert.Equal(settings, ZipUtils.DeCompress(dataLayer.winnerFileBuffer));
            // The download also leaves the stored file's name in downFileName.
            Assert.Equal("MyFacSetting.ini", dataLayer.downFileName);
        }
    }
}
