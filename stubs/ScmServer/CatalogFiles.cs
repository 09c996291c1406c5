// Stands in for the cloud server's catalogue data service (WebService/DataService.asmx), which
// DataLayer2 (003) calls: this part serves "my files" (uploaded project workbooks and the projects
// read from them), the template workbooks, the settings files kept by type, and the upload tools.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ScmServer.Catalog
{
    public partial class DataService
    {
        /// <summary>
        /// Stored files: F_Type "WinnerFile" (a tenant's project workbooks), "Template" (the
        /// template workbooks everyone sees) or a type the add-in names (a member's settings files,
        /// logo, picture...). F_Content holds the file's bytes in Base64 (a type's files as sent).
        /// </summary>
        private static DataTable Files()
        {
            return Store.Table("T_WinnerFile", "F_File_ID", typeof(string), "F_Tenant_ID", typeof(string), "F_Member_ID", typeof(string),
                "F_Type", typeof(string), "F_FilePath", typeof(string), "F_Name", typeof(string), "F_Size", typeof(int),
                "F_Create_Time", typeof(DateTime), "F_Content", typeof(string));
        }

        private static void AddFile(DataRow member, string type, string filePath, string fileName, byte[] content)
        {
            DataRow file = Files().NewRow();
            file["F_File_ID"] = Guid.NewGuid().ToString();
            file["F_Tenant_ID"] = Store.TenantOf(member);
            file["F_Member_ID"] = Store.Value(member["F_Member_ID"]);
            file["F_Type"] = type;
            file["F_FilePath"] = filePath;
            file["F_Name"] = fileName;
            file["F_Size"] = content.Length;
            file["F_Create_Time"] = DateTime.Now;
            file["F_Content"] = Convert.ToBase64String(content);
            file.Table.Rows.Add(file);
        }

        private static bool IsTenantFile(DataRow file, DataRow member)
        {
            return Store.Same(file["F_Type"], "WinnerFile") && Store.Same(file["F_Tenant_ID"], Store.TenantOf(member));
        }

        private static bool IsMemberFile(DataRow file, DataRow member, string type)
        {
            return Store.Same(file["F_Type"], type) && Store.Same(file["F_Member_ID"], member["F_Member_ID"]);
        }

        private static bool NameIs(DataRow file, string name)
        {
            string stored = Store.Value(file["F_Name"]);
            return string.Equals(stored, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(System.IO.Path.GetFileNameWithoutExtension(stored), name, StringComparison.OrdinalIgnoreCase);
        }

        #region 我的文件
        /// <summary>The project each member uploaded last (InsertFactoryProducts2), until the workbook UploadFiles sends after it comes.</summary>
        private static readonly Dictionary<string, string> UploadedProjects = new Dictionary<string, string>();

        /// <summary>
        /// Keeps a project workbook (sent compressed) among the tenant's files, in place of one of the
        /// same name. The workbook of the project the member uploaded just before it, or else of a project
        /// whose F_FileName it bears, is kept under the name 我的项目 asks for, "quotation
        /// number-name-bidder.xlsx"; another under its own name.
        /// </summary>
        [WebMethod]
        public int UploadWinnerFile(string ticket, byte[] bytes, string filePath, string fileName)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            string memberId = Store.Value(member["F_Member_ID"]);
            UploadedProjects.TryGetValue(memberId, out string uploaded);
            UploadedProjects.Remove(memberId);
            DataRow project = WinnerProjects().Rows.Cast<DataRow>().LastOrDefault(p => Store.Same(p["F_Tenant_ID"], Store.TenantOf(member))
                && (uploaded != null ? Store.Same(p["F_Project_ID"], uploaded)
                    : Store.Text(p, "F_FileName") != "" && (Store.Same(p["F_FileName"], fileName) || Store.Same(p["F_FileName"], System.IO.Path.GetFileNameWithoutExtension(fileName)))));
            if (project != null)
            {
                fileName = Store.Text(project, "F_QuotationNumber") + "-" + Store.Text(project, "F_Name") + "-" + Store.Text(project, "F_Factory_Bidder") + ".xlsx";
            }
            foreach (DataRow old in Files().Rows.Cast<DataRow>().Where(f => IsTenantFile(f, member) && Store.Same(f["F_Name"], fileName)).ToList())
            {
                old.Table.Rows.Remove(old);
            }
            AddFile(member, "WinnerFile", filePath, fileName, ZipUtils.DeCompress(bytes));
            Store.Save();
            return 1;
        }

        /// <summary>A project workbook of the tenant, or a template workbook; null when there is none of that name.</summary>
        [WebMethod]
        public byte[] DownloadWinnerFileOrTemplate(string ticket, string fileName, bool isTemplate)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataRow file = Files().Rows.Cast<DataRow>().FirstOrDefault(f => (isTemplate ? Store.Same(f["F_Type"], "Template") : IsTenantFile(f, member)) && NameIs(f, fileName));
            return file == null ? null : Convert.FromBase64String(Store.Value(file["F_Content"]));
        }

        /// <summary>Deletes the tenant's project workbooks and the template workbooks of these names (joined by "||" or ","; the extension may be left out).</summary>
        [WebMethod]
        public int DeleteWinnerFile(string ticket, string fileName)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            string[] names = (fileName ?? "").Split(new string[] { "||", "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (DataRow file in Files().Rows.Cast<DataRow>().Where(f => (IsTenantFile(f, member) || Store.Same(f["F_Type"], "Template"))
                && names.Any(n => NameIs(f, n))).ToList())
            {
                file.Table.Rows.Remove(file);
            }
            Store.Save();
            return 1;
        }

        /// <summary>
        /// The template workbooks whose name contains dto.FileName, created in the dto's time span; the
        /// columns type, upload time, name and size first (the 模板 tab reads them by position).
        /// </summary>
        [WebMethod]
        public byte[] GetWinnerFileList2(string ticket, QueryWinnerFileDTO dto)
        {
            if (Store.Member(ticket) == null) return null;
            DataTable rows = Store.Rows(Files(), f => Store.Same(f["F_Type"], "Template")
                && (string.IsNullOrEmpty(dto.FileName) || Store.Value(f["F_Name"]).IndexOf(dto.FileName, StringComparison.OrdinalIgnoreCase) >= 0)
                && InSpan(f["F_Create_Time"], dto.CreateTimeFrom, dto.CreateTimeTo), "F_Content");
            string[] first = { "F_Type", "F_Create_Time", "F_Name", "F_Size" };
            for (int i = 0; i < first.Length; i++)
            {
                rows.Columns[first[i]].SetOrdinal(i);
            }
            return Store.Pack(Store.Sorted(rows, "F_Create_Time", true));
        }

        private static bool InSpan(object time, DateTime? from, DateTime? to)
        {
            return (from == null || (time != DBNull.Value && (DateTime)time >= from.Value.Date))
                && (to == null || (time != DBNull.Value && (DateTime)time < to.Value.Date.AddDays(1)));
        }

        private static DataTable WinnerProjects()
        {
            return Store.Table("T_WinnerProject", "F_Project_ID", typeof(string), "F_Tenant_ID", typeof(string), "F_Create_User_Account", typeof(string),
                "F_Name", typeof(string), "F_QuotationNumber", typeof(string), "F_Factory_Bidder", typeof(string), "F_Price", typeof(double),
                "F_QuotationTime", typeof(DateTime), "F_Create_Time", typeof(DateTime), "F_Last_Modify_Time", typeof(DateTime), "F_FileName", typeof(string));
        }

        /// <summary>
        /// The tenant's projects read from uploaded workbooks, whose name, quotation number or
        /// bidder contains dto.FileName, created in the dto's time span; one page, sorted by orderName.
        /// </summary>
        [WebMethod]
        public byte[] GetPageFactoryProducts(string ticket, QueryWinnerFileDTO dto, string F_Member_ID, int intPageSize, int intPage, string orderName, bool orderType)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            string text = dto.FileName ?? "";
            DataTable rows = Store.Rows(WinnerProjects(), p => Store.Same(p["F_Tenant_ID"], Store.TenantOf(member))
                && (Contains(p, "F_Name", text) || Contains(p, "F_QuotationNumber", text) || Contains(p, "F_Factory_Bidder", text))
                && InSpan(p["F_Create_Time"], dto.CreateTimeFrom, dto.CreateTimeTo));
            return Store.Page(Store.Sorted(rows, string.IsNullOrEmpty(orderName) ? "F_Create_Time" : orderName, string.IsNullOrEmpty(orderName) || orderType), intPageSize, intPage);
        }

        /// <summary>Deletes the tenant's projects with these ids (each may be quoted, as "'id'").</summary>
        [WebMethod]
        public int DeleteProjects(string ticket, string[] F_Project_IDs)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            foreach (DataRow row in WinnerProjects().Rows.Cast<DataRow>().Where(p => Store.Same(p["F_Tenant_ID"], Store.TenantOf(member))
                && F_Project_IDs.Any(id => Store.Same(id.Trim('\''), p["F_Project_ID"]))).ToList())
            {
                row.Table.Rows.Remove(row);
            }
            Store.Save();
            return 1;
        }
        #endregion

        #region 按类别的文件
        /// <summary>
        /// Keeps a file of this type for the member as it is sent (compressed: the add-in unpacks it
        /// when it fetches it). With IsDelete the member's other files of the type go first; with no
        /// file name nothing is kept.
        /// </summary>
        [WebMethod]
        public int UploadWinnerFileAndType(string ticket, byte[] bytes, string fileName, string type, bool IsDelete)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            foreach (DataRow old in Files().Rows.Cast<DataRow>().Where(f => IsMemberFile(f, member, type) && (IsDelete || Store.Same(f["F_Name"], fileName))).ToList())
            {
                old.Table.Rows.Remove(old);
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                AddFile(member, type, "", fileName, bytes);
            }
            Store.Save();
            return 1;
        }

        /// <summary>The names of the member's files of this type.</summary>
        [WebMethod]
        public object[] GetWinnerFileAndType(string ticket, string type)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Files().Rows.Cast<DataRow>().Where(f => IsMemberFile(f, member, type)).Select(f => (object)Store.Value(f["F_Name"])).ToArray();
        }

        /// <summary>The member's file of this type and name (with no name, the first of the type) as it was sent, and its name.</summary>
        [WebMethod]
        public byte[] DownloadWinnerFileAndType(string ticket, string fileName, string type, out string downFileName)
        {
            downFileName = null;
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataRow file = Files().Rows.Cast<DataRow>().FirstOrDefault(f => IsMemberFile(f, member, type) && (string.IsNullOrEmpty(fileName) || Store.Same(f["F_Name"], fileName)));
            if (file == null) return null;
            downFileName = Store.Value(file["F_Name"]);
            return Convert.FromBase64String(Store.Value(file["F_Content"]));
        }
        #endregion

        #region 上传工具
        /// <summary>Keeps the project of an uploaded workbook's data (T_ProjectInfo, T_ProjectEx, T_BOM) for the signed-in member's tenant.</summary>
        [WebMethod]
        public void InsertFactoryProducts2(string ticket, byte[] data)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return;
            DataSet ds = ZipUtils.UnZipbuffer(data);
            AddWinnerProject(ds, Store.TenantOf(member), Store.Value(member["F_Login_ID"]), DateTime.Now);
            UploadedProjects[Store.Value(member["F_Member_ID"])] = Store.Text(ds.Tables["T_ProjectInfo"].Rows[0], "F_Project_ID");
        }

        /// <summary>The same for the import tool (with its service ticket), which names the tenant, the account and the workbook's time.</summary>
        [WebMethod]
        public void InsertFactoryProducts3(string ticket, byte[] data, string F_Tenant_ID, string F_Create_User_Account, DateTime F_Last_Modify_Time)
        {
            if (ticket != Store.ServiceTicket && Store.Member(ticket) == null) return;
            AddWinnerProject(ZipUtils.UnZipbuffer(data), F_Tenant_ID, F_Create_User_Account, F_Last_Modify_Time);
        }

        /// <summary>
        /// The project (in place of one with its id) and, among the factory's own products, each
        /// model of its BOM that the factory has not yet.
        /// </summary>
        private static void AddWinnerProject(DataSet ds, string tenantId, string account, DateTime modified)
        {
            DataRow info = ds.Tables["T_ProjectInfo"].Rows[0];
            DataTable projects = WinnerProjects();
            foreach (DataRow old in projects.Rows.Cast<DataRow>().Where(p => Store.Same(p["F_Project_ID"], info["F_Project_ID"])).ToList())
            {
                projects.Rows.Remove(old);
            }
            DataRow project = projects.NewRow();
            projects.Rows.Add(project);
            foreach (string column in new[] { "F_Project_ID", "F_Name", "F_Factory_Bidder", "F_Price", "F_QuotationTime", "F_FileName" })
            {
                Store.Set(project, column, Store.Text(info, column));
            }
            DataTable ex = ds.Tables["T_ProjectEx"];
            Store.Set(project, "F_QuotationNumber", ex != null && ex.Rows.Count > 0 ? Store.Text(ex.Rows[0], "F_QuotationNumber") : null);
            Store.Set(project, "F_Tenant_ID", tenantId);
            Store.Set(project, "F_Create_User_Account", account);
            Store.Set(project, "F_Create_Time", DateTime.Now);
            Store.Set(project, "F_Last_Modify_Time", modified);

            DataTable products = FactoryProducts();
            foreach (DataRow bom in ds.Tables["T_BOM"].Rows.Cast<DataRow>().Where(b => Store.Text(b, "F_Model") != ""))
            {
                if (products.Rows.Cast<DataRow>().Any(p => Store.Same(p["F_Factory_ID"], tenantId) && Store.Same(p["F_Model"], bom["F_Model"])
                    && Store.Same(p["F_Manufacturer_Name"], bom["F_Manufacturer"])))
                {
                    continue;
                }
                DataRow product = products.NewRow();
                products.Rows.Add(product);
                product["F_Other_ID"] = Guid.NewGuid().ToString();
                product["F_Product_ID"] = Guid.NewGuid().ToString();
                product["F_Factory_ID"] = tenantId;
                Store.Set(product, "F_Dq123_ID", Store.Text(bom, "F_Product_ID"));
                Store.Set(product, "F_Name", Store.Text(bom, "F_Name"));
                Store.Set(product, "F_Model", Store.Text(bom, "F_Model"));
                Store.Set(product, "F_Unit", Store.Text(bom, "F_Unit"));
                Store.Set(product, "F_Manufacturer_Name", Store.Text(bom, "F_Manufacturer"));
                Store.Set(product, "F_Price", Store.Text(bom, "F_Marked_Price"));
                Store.Set(product, "F_Purchase_Discount", Store.Text(bom, "F_Discount"));
            }
            Store.Save();
        }

        /// <summary>How many projects of this tenant, quotation number, name, bidder and account are kept (asked by the import tool with its service ticket).</summary>
        [WebMethod]
        public int ExistWinnerProjects(string ticket, string F_Tenant_ID, string F_QuotationNumber, string F_Name, string F_Factory_Bidder, string F_Create_User_Account)
        {
            if (ticket != Store.ServiceTicket && Store.Member(ticket) == null) return 0;
            return WinnerProjects().Rows.Cast<DataRow>().Count(p => Store.Same(p["F_Tenant_ID"], F_Tenant_ID) && Store.Same(p["F_QuotationNumber"], F_QuotationNumber)
                && Store.Same(p["F_Name"], F_Name) && Store.Same(p["F_Factory_Bidder"], F_Factory_Bidder) && Store.Same(p["F_Create_User_Account"], F_Create_User_Account));
        }
        #endregion
    }
}
