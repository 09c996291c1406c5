// Stands in for the cloud server's data service of the project centre (DataService.asmx at the
// server's root), which DataLayer (002) calls: members, settings, projects, their trees and BOM
// versions, journals, purchase plans and bug reports, kept in the server's tables.
using System;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Xml;
using Velnera.DataCenter.Core.DTO;
using Velnera.Common.SCDataWS;
using Velnera.Utils;

namespace ScmServer.Center
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class DataService : System.Web.Services.WebService
    {
        private static readonly object[] BomVersionColumns =
        {
            "F_Project_Tree_BOMs_ID", typeof(string), "F_Project_ID", typeof(string), "F_ProjectTree_ID", typeof(string),
            "F_Submit_From", typeof(int), "F_Submit", typeof(string), "F_Submit_Time", typeof(DateTime),
            "F_Is_Current", typeof(int), "F_Is_SubCurrent", typeof(int), "F_Is_Approved", typeof(int),
            "F_Remark", typeof(string), "F_Price2", typeof(string), "F_BOM_XML", typeof(string)
        };

        /// <summary>Keeps a bug report; needs no ticket.</summary>
        [WebMethod]
        public int InsertBugInfoCollect(BugInfoCollectDTO dto)
        {
            DataRow row = Store.Table("T_BugInfoCollect").NewRow();
            row.Table.Rows.Add(row);
            Store.Set(row, "F_ID", dto.F_ID == Guid.Empty ? Guid.NewGuid() : dto.F_ID);
            Store.Set(row, "F_Info_Type", dto.F_Info_Type);
            Store.Set(row, "F_SoftName", dto.F_SoftName);
            Store.Set(row, "F_Info_Content", dto.F_Info_Content);
            Store.Set(row, "F_Submit_Date", DateTime.Now);
            Store.Save();
            return 1;
        }

        /// <summary>Whether the clients are to send the user-action log: the server's own setting IsAddUserActionLog (a setting of no tenant) is 1.</summary>
        [WebMethod]
        public bool IsAddUserActionLog()
        {
            return Store.Table("T_Setting", "F_Tenant_ID", typeof(string), "F_Keyword", typeof(string), "F_Value", typeof(string)).Rows.Cast<DataRow>()
                .Any(r => Store.Text(r, "F_Tenant_ID") == "" && Store.Same(r["F_Keyword"], "IsAddUserActionLog") && Store.Same(r["F_Value"], "1"));
        }

        /// <summary>
        /// Keeps one user-action entry as UserActionLog (003) writes it: status, user, OS version, tenant,
        /// client id, then the software, module and action (those the action has); needs no ticket.
        /// </summary>
        [WebMethod]
        public int InsertUserActionLog(string userActionInfo)
        {
            string[] fields = (userActionInfo ?? "").Split(',');
            string[] columns = { "F_Status", "F_Login_ID", "F_OS_Version", "F_Tenant_Name", "F_Client_ID", "F_Software", "F_Module", "F_Action" };
            DataRow row = Store.Table("T_UserActionLog", "F_Create_Time", typeof(DateTime)).NewRow();
            row.Table.Rows.Add(row);
            for (int i = 0; i < columns.Length; i++)
            {
                Store.Set(row, columns[i], i < fields.Length ? fields[i] : "");
            }
            row["F_Create_Time"] = DateTime.Now;
            Store.Save();
            return 1;
        }

        /// <summary>The tenant's settings (F_Keyword, F_Value).</summary>
        [WebMethod]
        public byte[] GetSettingList(string ticket)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(Store.Table("T_Setting", "F_Tenant_ID", typeof(string), "F_Keyword", typeof(string), "F_Value", typeof(string)),
                r => Store.Same(r["F_Tenant_ID"], Store.TenantOf(member))));
        }

        /// <summary>The tenant's members, without their passwords.</summary>
        [WebMethod]
        public byte[] GetMemberList2(string ticket)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(Store.Table("T_Member"), r => Store.Same(r["F_Tenant_ID"], Store.TenantOf(member)), "F_Password"));
        }

        /// <summary>The tenant's departments.</summary>
        [WebMethod]
        public byte[] GetDepartmentList(string ticket)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(Store.Table("T_Department", "F_Department_ID", typeof(string), "F_Tenant_ID", typeof(string), "F_Name", typeof(string), "F_ParentID", typeof(string)),
                r => Store.Same(r["F_Tenant_ID"], Store.TenantOf(member))));
        }

        #region 项目
        [WebMethod]
        public byte[] GetOneProject(string ticket, string guid)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(Store.Table("T_Projects", "F_Project_ID", typeof(string), "F_Tenant_ID", typeof(string)),
                r => Store.Same(r["F_Project_ID"], guid) && Store.Same(r["F_Tenant_ID"], Store.TenantOf(member))));
        }

        [WebMethod]
        public byte[] GetProjectTreeList(string ticket, string F_Project_ID)
        {
            if (Store.Member(ticket) == null) return null;
            return Store.Pack(Store.Sorted(Store.Rows(Store.Table("T_ProjectTree", "F_ProjectTree_ID", typeof(string), "F_Project_ID", typeof(string), "F_OrderID", typeof(int)),
                r => Store.Same(r["F_Project_ID"], F_Project_ID)), "F_OrderID", false));
        }

        /// <summary>Who carries out which cabinet of the project.</summary>
        [WebMethod]
        public byte[] GetProjectTreeAssignList(string ticket, string F_Project_ID)
        {
            if (Store.Member(ticket) == null) return null;
            return Store.Pack(Store.Rows(Store.Table("T_ProjectTreeAssign", "F_ProjectTree_ID", typeof(string), "F_Project_ID", typeof(string), "F_Executor", typeof(string)),
                r => Store.Same(r["F_Project_ID"], F_Project_ID)));
        }

        /// <summary>Adds a submitted project with its tree and one BOM version per node that has BOM rows.</summary>
        [WebMethod]
        public string ImportBoms(string ticket, byte[] buffer)
        {
            return ImportBoms2(ticket, buffer, "");
        }

        [WebMethod]
        public string ImportBoms2(string ticket, byte[] buffer, string receiveUsers)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return "0";
            DataSet ds = ZipUtils.UnZipbuffer(buffer);
            DataRow project = ds.Tables["T_Projects"].Rows[0];
            string projectId = Store.Text(project, "F_Project_ID");
            DataTable projects = Store.Table("T_Projects", "F_Project_ID", typeof(string), "F_Tenant_ID", typeof(string), "F_Name", typeof(string));
            if (projects.Rows.Cast<DataRow>().Any(r => Store.Same(r["F_Tenant_ID"], Store.TenantOf(member))
                && Store.Same(r["F_Name"], project["F_Name"]) && !Store.Same(r["F_Project_ID"], projectId)))
            {
                return "该工程已存在，请查看：" + Store.Text(project, "F_Name");
            }
            foreach (DataRow old in projects.Rows.Cast<DataRow>().Where(r => Store.Same(r["F_Project_ID"], projectId)).ToList())
            {
                projects.Rows.Remove(old);
            }
            DataRow saved = Store.AddCopy(projects, project);
            Store.Set(saved, "F_Tenant_ID", Store.TenantOf(member));
            Store.Set(saved, "F_Create_Time", DateTime.Now);

            DataTable tree = Store.Table("T_ProjectTree", "F_ProjectTree_ID", typeof(string), "F_Project_ID", typeof(string));
            foreach (DataRow node in ds.Tables["T_ProjectTree"].Rows)
            {
                foreach (DataRow old in tree.Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTree_ID"], node["F_ProjectTree_ID"])).ToList())
                {
                    tree.Rows.Remove(old);
                }
                Store.Set(Store.AddCopy(tree, node), "F_Project_ID", projectId);
                DataRow[] boms = ds.Tables["T_BOM"].Rows.Cast<DataRow>().Where(b => Store.Same(b["F_ProjectTree_ID"], node["F_ProjectTree_ID"])).ToArray();
                if (boms.Length > 0)
                {
                    AddBomVersion(projectId, Store.Text(node, "F_ProjectTree_ID"), Convert.ToInt32(project["F_Submit_From"]),
                        Store.Text(project, "F_Submit"), BomXml(ds.Tables["T_BOM"], boms), "", Store.Text(node, "F_Price2"));
                }
            }
            Store.Save();
            return "1";
        }

        /// <summary>Adds a BOM version per row (F_ProjectTree_ID, F_Project_ID, F_Submit_From, F_BOM_XML, F_Remark, F_Price2).</summary>
        [WebMethod]
        public int InsertBomsDataSet(string ticket, byte[] buffer, string noticeType)
        {
            return InsertBomsDataSet2(ticket, buffer, noticeType, "");
        }

        [WebMethod]
        public int InsertBomsDataSet2(string ticket, byte[] buffer, string noticeType, string extraReceiveUsers)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            DataSet ds = ZipUtils.UnZipbuffer(buffer);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                AddBomVersion(Store.Text(row, "F_Project_ID"), Store.Text(row, "F_ProjectTree_ID"), Convert.ToInt32(row["F_Submit_From"]),
                    Store.Text(member, "F_Member_ID"), Store.Text(row, "F_BOM_XML"), Store.Text(row, "F_Remark"), Store.Text(row, "F_Price2"));
                foreach (DataRow node in Store.Table("T_ProjectTree").Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTree_ID"], row["F_ProjectTree_ID"])))
                {
                    Store.Set(node, "F_Price2", Store.Text(row, "F_Price2"));
                }
            }
            Store.Save();
            return 1;
        }

        /// <summary>
        /// A new version of a node's BOM: it becomes the node's current version, and the current
        /// one of its submit source.
        /// </summary>
        private static void AddBomVersion(string projectId, string treeId, int submitFrom, string submitter, string xml, string remark, string price2)
        {
            DataTable versions = Store.Table("T_Project_Tree_BOMs", BomVersionColumns);
            foreach (DataRow old in versions.Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTree_ID"], treeId)))
            {
                old["F_Is_Current"] = 0;
                if (Store.Same(old["F_Submit_From"], submitFrom)) old["F_Is_SubCurrent"] = 0;
            }
            DataRow version = versions.NewRow();
            version["F_Project_Tree_BOMs_ID"] = Guid.NewGuid().ToString();
            version["F_Project_ID"] = projectId;
            version["F_ProjectTree_ID"] = treeId;
            version["F_Submit_From"] = submitFrom;
            version["F_Submit"] = submitter;
            version["F_Submit_Time"] = DateTime.Now;
            version["F_Is_Current"] = 1;
            version["F_Is_SubCurrent"] = 1;
            version["F_Is_Approved"] = 0;
            version["F_Remark"] = remark;
            version["F_Price2"] = price2;
            version["F_BOM_XML"] = xml;
            versions.Rows.Add(version);
        }

        /// <summary>A node's BOM rows as the version XML the client reads: a cabinet element with one product element per row.</summary>
        private static string BomXml(DataTable columns, DataRow[] rows)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement cabinet = doc.CreateElement("cabinet");
            doc.AppendChild(cabinet);
            foreach (DataRow row in rows)
            {
                XmlElement product = doc.CreateElement("product");
                foreach (DataColumn column in columns.Columns)
                {
                    product.SetAttribute(column.ColumnName, Store.Value(row[column]));
                }
                cabinet.AppendChild(product);
            }
            return doc.OuterXml;
        }

        /// <summary>The versions of the project's nodes (all nodes when the list is empty) that match, without their XML.</summary>
        private static byte[] BomVersions(string F_Project_ID, string[] F_ProjectTree_IDList, Func<DataRow, bool> match)
        {
            DataTable rows = Store.Rows(Store.Table("T_Project_Tree_BOMs", BomVersionColumns), r => Store.Same(r["F_Project_ID"], F_Project_ID)
                && (F_ProjectTree_IDList == null || F_ProjectTree_IDList.Length == 0 || F_ProjectTree_IDList.Any(id => Store.Same(id, r["F_ProjectTree_ID"])))
                && match(r));
            foreach (DataRow row in rows.Rows)
            {
                row["F_BOM_XML"] = DBNull.Value;
            }
            return Store.Pack(Store.Sorted(rows, "F_Submit_Time", true));
        }

        [WebMethod]
        public byte[] GetProjectTreeBomListAllVersion(string ticket, string F_Project_ID, string[] F_ProjectTree_IDList)
        {
            if (Store.Member(ticket) == null) return null;
            return BomVersions(F_Project_ID, F_ProjectTree_IDList, r => true);
        }

        /// <summary>The newest version of each node.</summary>
        [WebMethod]
        public byte[] GetProjectTreeBomListLatestVersion(string ticket, string F_Project_ID, string[] F_ProjectTree_IDList)
        {
            if (Store.Member(ticket) == null) return null;
            DataTable versions = Store.Table("T_Project_Tree_BOMs", BomVersionColumns);
            return BomVersions(F_Project_ID, F_ProjectTree_IDList, r => !versions.Rows.Cast<DataRow>().Any(o =>
                Store.Same(o["F_ProjectTree_ID"], r["F_ProjectTree_ID"]) && (DateTime)o["F_Submit_Time"] > (DateTime)r["F_Submit_Time"]));
        }

        /// <summary>Each node's current version of the submit source F_Source.</summary>
        [WebMethod]
        public byte[] GetProjectTreeBomListCurrentBySource(string ticket, string F_Project_ID, int F_Source, string[] F_ProjectTree_IDList)
        {
            if (Store.Member(ticket) == null) return null;
            return BomVersions(F_Project_ID, F_ProjectTree_IDList, r => (int)r["F_Submit_From"] == F_Source && (int)r["F_Is_SubCurrent"] == 1);
        }

        /// <summary>The XML of these versions (F_Project_Tree_BOMs_ID, F_ProjectTree_ID, F_BOM_XML).</summary>
        [WebMethod]
        public byte[] GetProjectTreeBomByF_Project_Tree_BOMs_IDs(string ticket, string[] F_Project_Tree_BOMs_IDs)
        {
            if (Store.Member(ticket) == null) return null;
            DataTable rows = Store.Rows(Store.Table("T_Project_Tree_BOMs", BomVersionColumns),
                r => F_Project_Tree_BOMs_IDs.Any(id => Store.Same(id, r["F_Project_Tree_BOMs_ID"])));
            return Store.Pack(rows.DefaultView.ToTable("T_Project_Tree_BOMs", false, "F_Project_Tree_BOMs_ID", "F_ProjectTree_ID", "F_BOM_XML"));
        }

        /// <summary>The submit source of the node's newest version; "" when it has none.</summary>
        [WebMethod]
        public string GetProjectTreeLatestVersionSubmitFrom(string ticket, string F_Project_ID, string F_ProjectTree_ID)
        {
            if (Store.Member(ticket) == null) return "-1";
            DataRow latest = Store.Table("T_Project_Tree_BOMs", BomVersionColumns).Rows.Cast<DataRow>()
                .Where(r => Store.Same(r["F_Project_ID"], F_Project_ID) && Store.Same(r["F_ProjectTree_ID"], F_ProjectTree_ID))
                .OrderByDescending(r => (DateTime)r["F_Submit_Time"]).FirstOrDefault();
            return latest == null ? "" : Store.Value(latest["F_Submit_From"]);
        }

        /// <summary>Keeps the journal rows sent, each table in the stored table of its name.</summary>
        [WebMethod]
        public string InsertJournalsDataSet(string ticket, byte[] buffer)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return "0";
            foreach (DataTable dt in ZipUtils.UnZipbuffer(buffer).Tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    Store.Set(Store.AddCopy(Store.Table(dt.TableName), row), "F_Tenant_ID", Store.TenantOf(member));
                }
            }
            Store.Save();
            return "1";
        }
        #endregion

        #region 物料需求
        /// <summary>
        /// The tenant's purchase plans, filtered by name, submit time, status and whose they are
        /// (0 mine, 1 others', 2 all), sorted by OrderName, one page.
        /// </summary>
        [WebMethod]
        public byte[] GetPurchasePlanList(string ticket, QueryPurchasePlanDTO dto, int intPageSize, int intPageIndex)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataTable plans = Store.Table("T_Purchase_Plan", "F_Purchase_Plan_ID", typeof(string), "F_Project_ID", typeof(string), "F_Tenant_ID", typeof(string),
                "F_Name", typeof(string), "F_Identifier", typeof(string), "F_Submit", typeof(string), "F_NickName", typeof(string), "F_Submit_Time", typeof(DateTime),
                "F_Commis", typeof(string), "F_Commis_DateTime", typeof(DateTime), "F_Status", typeof(int), "F_Remark", typeof(string), "F_BOM_XML", typeof(string));
            DataTable rows = Store.Rows(plans, r => Store.Same(r["F_Tenant_ID"], Store.TenantOf(member))
                && (string.IsNullOrEmpty(dto.Name) || Store.Value(r["F_Name"]).IndexOf(dto.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (dto.StartTime == null || (r["F_Submit_Time"] != DBNull.Value && (DateTime)r["F_Submit_Time"] >= dto.StartTime.Value))
                && (dto.EndTime == null || (r["F_Submit_Time"] != DBNull.Value && (DateTime)r["F_Submit_Time"] <= dto.EndTime.Value))
                && (dto.F_Status == null || Store.Same(r["F_Status"], dto.F_Status.Value))
                && (dto.F_CommisGroup == 2 || Store.Same(r["F_Commis"], dto.F_Member_ID) == (dto.F_CommisGroup == 0)));
            string orderName = (dto.OrderName ?? "").Substring((dto.OrderName ?? "").IndexOf('.') + 1);
            return Store.Page(Store.Sorted(rows, orderName == "" ? "F_Submit_Time" : orderName, orderName == "" || dto.SortType), intPageSize, intPageIndex);
        }

        /// <summary>The BOM XML of the plans with these ids (quoted and comma-joined, as "'a','b'").</summary>
        [WebMethod]
        public byte[] GetPurchasePlanF_BOM_XML(string ticket, string F_Purchase_Plan_IDs)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            string[] ids = (F_Purchase_Plan_IDs ?? "").Split(',').Select(id => id.Trim().Trim('\'')).ToArray();
            DataTable rows = Store.Rows(Store.Table("T_Purchase_Plan", "F_Purchase_Plan_ID", typeof(string), "F_Project_ID", typeof(string), "F_BOM_XML", typeof(string)),
                r => ids.Any(id => Store.Same(id, r["F_Purchase_Plan_ID"])));
            return Store.Pack(rows.DefaultView.ToTable("T_Purchase_Plan", false, "F_Purchase_Plan_ID", "F_Project_ID", "F_BOM_XML"));
        }
        #endregion
    }
}
