using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.SuperGrid;
using TaskImportControl;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.SuperDataCenter.Components;
using Velnera.Utils;
using Xunit;

namespace Tests
{
    /// <summary>012's jobs that run without the server: the submit comparison, the BOM grid, the member tree and the task tree.</summary>
    public class TaskImportTests
    {
        /// <summary>
        /// The first non-public instance method with that name and parameter count is taken;
        /// overloads that differ only in parameter type are not told apart. Invoke writes ref and
        /// out values back into the args array, so callers read results from it afterwards.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        private static void Set(object target, string field, object value)
        {
            // Only fields declared on the runtime type itself are found; a private field of a base
            // class is not.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Derived prices: with price 10 and numbers 3, the total is 30 and the cost price 8, at a
        /// fixed discount of 0.8.
        /// </summary>
        private static DataRow Bom(DataTable dt, string id, string parent, string model, double numbers, double price, int dataType = 1)
        {
            DataRow dr = dt.NewRow();
            dr["F_BOM_ID"] = id;
            dr["F_ProjectTree_ID"] = "cab1";
            dr["F_Parent_BOM_ID"] = parent;
            dr["F_Name"] = "name " + id;
            dr["F_Model"] = model;
            dr["F_Unit"] = "个";
            dr["F_Numbers"] = numbers;
            dr["F_TotalPrice"] = numbers * price;
            dr["F_Manufacturer"] = "M";
            dr["F_Series"] = "S";
            dr["F_Marked_Price"] = price;
            dr["F_Discount"] = 0.8;
            dr["F_Cost_Price"] = price * 0.8;
            dr["F_Market_Price"] = price;
            dr["T_DataType"] = dataType;
            dr["F_IsSecondary"] = 0;
            dr["F_Remark"] = "";
            dr["F_MD5"] = "";
            dt.Rows.Add(dr);
            return dr;
        }

        private static DataTable BomTable()
        {
            DataTable dt = new DataTable("T_BOM");
            // Columns come from BomDTO, so GetMD5 and DataTable2Xml see the same shape as real
            // rows.
            BomDTO.IntDataTableColumns(dt);
            return dt;
        }

        [Fact]
        public void SubmitComparesLocalStoredAndServerHashesRowByRow()
        {
            DataTable local = BomTable();
            DataTable net = BomTable();
            DataTable deleted = new DataTable("T_BOM_Del");
            deleted.Columns.Add("F_BOM_ID");
            deleted.Columns.Add("F_MD5");

            // An empty F_MD5 means the row has no stored hash.
            Bom(local, "A", "", "new", 1, 10);                                   // never synchronised
            foreach (string id in new[] { "B", "C", "D", "E", "F" })
            {
                DataRow dr = Bom(local, id, "", "m" + id, 1, 10);
                // The stored hash is compared with the row's current hash to tell a local edit,
                // and with the server row's hash to tell a server edit.
                dr["F_MD5"] = BomDTO.GetMD5(dr);                                  // as last synchronised
                // F is never copied to the server, so it counts as deleted there.
                if (id != "F") net.ImportRow(dr);
            }
            local.Select("F_BOM_ID='C'")[0]["F_Numbers"] = 2;                     // edited here
            local.Select("F_BOM_ID='E'")[0]["F_Numbers"] = 3;                     // edited here and on the server
            // D and E get a new server hash; D is unchanged here, so it is a server edit, and E,
            // edited on both sides, is the conflict.
            foreach (string id in new[] { "D", "E" })
            {
                DataRow dr = net.Select("F_BOM_ID='" + id + "'")[0];
                dr["F_Cost_Price"] = 5.0;
                dr["F_MD5"] = BomDTO.GetMD5(dr);
            }
            DataRow g = Bom(net, "G", "", "mG", 1, 10);                          // deleted here
            g["F_MD5"] = BomDTO.GetMD5(g);
            // G is listed as deleted here with the hash the server still has.
            deleted.Rows.Add("G", g["F_MD5"]);
            DataRow h = Bom(net, "H", "", "mH", 1, 10);                          // added on the server
            h["F_MD5"] = BomDTO.GetMD5(h);

            DataTable versions = new DataTable();
            versions.Columns.Add("F_BOM_XML");
            versions.Rows.Add(BomDTO.DataTable2Xml(net));

            ScmToSuperCenterControl control = new ScmToSuperCenterControl();
            Set(control, "m_DataLayer", DataLayer.getInstance("http://127.0.0.1:1/", GlobalDefines.SoftwareSubmitFrom.ExcelAddIn, ""));
            DataSet dsDeleted = new DataSet();
            dsDeleted.Tables.Add(deleted);
            Set(control, "_dsDelBoms", dsDeleted);
            DataSet dsMember = new DataSet();
            dsMember.Tables.Add().Columns.AddRange(new[] { new DataColumn("F_Member_ID"), new DataColumn("F_NickName") });
            Set(control, "_dsMember", dsMember);
            control.GetBom += id =>
            {
                DataSet ds = new DataSet();
                // A copy is returned so that the control's changes never reach the local table the
                // test compares against.
                ds.Tables.Add(local.Copy());
                return ds;
            };
            control.GetBoms += id =>
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(local.Clone());
                return ds;
            };

            Node cabinet = new Node("cab1");
            // Slots 3 and 4 are the needAlert and needWarning flags, set by the call and read back
            // below.
            object[] args = { cabinet, "cab1", versions.Rows[0], false, false };
            Call(control, "SetupVersionNode", args);

            Func<string, string> ids = key =>
            {
                Node n = cabinet.Nodes.Cast<Node>().First(x => x.DataKeyString == key);
                // Each classification node's Tag maps BOM id to row.
                return string.Join(",", ((Dictionary<string, DataRow>)n.Tag).Keys.OrderBy(x => x));
            };
            Assert.Equal("A", ids("localAdd"));
            Assert.Equal("C", ids("localModify"));
            Assert.Equal("B", ids("noChange"));
            Assert.Equal("D", ids("netModify"));
            Assert.Equal("F", ids("netDelete"));
            Assert.Equal("G", ids("localDelete"));
            Assert.Equal("H", ids("netAdd"));
            Node conflict = cabinet.Nodes.Cast<Node>().First(x => x.DataKeyString == "conflict");
            // The conflict node holds one child, for E.
            Assert.Single(conflict.Nodes);
            Assert.True((bool)args[3]);   // needAlert: a row changed on both sides
            Assert.True((bool)args[4]);   // needWarning: the server changed rows

            // What is submitted: the local adds and edits, the server's adds and edits, the
            // unchanged rows and "mine" of the conflict; deleted rows stay out.
            object[] submitArgs = { cabinet, "cab1", false, false };
            // Slots 2 and 3 are flags set by the call, like those of SetupVersionNode.
            DataSet submitted = (DataSet)Call(control, "GetDSBomsAll", submitArgs);
            Assert.Equal("A,B,C,D,E,H", string.Join(",", submitted.Tables[0].Rows.Cast<DataRow>().Select(r => r["F_BOM_ID"].ToString()).OrderBy(x => x)));
            // D is submitted with the server's cost price, and E with the local quantity ("mine").
            Assert.Equal("5", submitted.Tables[0].Select("F_BOM_ID='D'")[0]["F_Cost_Price"].ToString());
            Assert.Equal("3", submitted.Tables[0].Select("F_BOM_ID='E'")[0]["F_Numbers"].ToString());
            Assert.True((bool)submitArgs[2]);
            Assert.True((bool)submitArgs[3]);
        }

        [Fact]
        public void SubmittedVersionGridSumsAccessoriesIntoTheirItemAndHidesFees()
        {
            DataTable dt = BomTable();
            Bom(dt, "P", "", "RT18", 2, 100);
            Bom(dt, "P1", "P", "base", 3, 10);
            Bom(dt, "S", "", "NS1", 1, 50);
            // DataType.Price marks a fee line, which the grid hides unless prices are shown.
            Bom(dt, "FEE", "", "", 1, 300, (int)DataType.Price);

            // The material-list version marked current is the one shown (tab 1, grid 1).
            DataTable versions = new DataTable();
            foreach (string c in new[] { "F_ProjectTree_ID", "F_Submit_From", "F_Is_Current", "F_Is_SubCurrent", "F_Submit", "F_Submit_Time", "F_BOM_XML", "F_Remark", "F_Project_Tree_BOMs_ID" })
                versions.Columns.Add(c);
            versions.Rows.Add("cab1", "2", "0", "0", "m1", "2026-03-01 10:00", "<cabinet />", "", "v1");
            // Only v2 has F_Is_Current "1", so its XML is the one shown.
            versions.Rows.Add("cab1", "2", "1", "0", "m1", "2026-03-02 10:00", BomDTO.DataTable2Xml(dt), "", "v2");
            DataSet dsVersions = new DataSet();
            dsVersions.Tables.Add(versions);
            DataSet dsMember = new DataSet();
            dsMember.Tables.Add().Columns.AddRange(new[] { new DataColumn("F_Member_ID"), new DataColumn("F_NickName") });
            DataTable tree = new DataTable();
            tree.Columns.Add("F_ProjectTree_ID");
            tree.Columns.Add("F_BOM_XML");
            tree.Rows.Add("cab1", "");
            AdvTree advTreeBom = new AdvTree();
            Node cabinet = new Node("AH1") { Tag = tree.Rows[0] };
            // The cabinet needs a cell named F_Submit_From; the five empty cells fill the places
            // before it.
            for (int i = 0; i < 5; i++) cabinet.Cells.Add(new Cell());
            cabinet.Cells.Add(new Cell { Name = "F_Submit_From" });
            advTreeBom.Nodes.Add(cabinet);
            advTreeBom.SelectedNode = cabinet;

            BOMSubmitFromViewControl view = new BOMSubmitFromViewControl();
            // The box is cleared before Refresh so the first fill leaves the fee line out.
            view.chkShowPrice.Checked = false;
            view.Refresh(dsVersions, dsMember, "cab1", advTreeBom);

            GridPanel grid = view.superGridControl1.PrimaryGrid;
            // P and S show; FEE is hidden and P1 sits under P.
            Assert.Equal(2, grid.Rows.Count);
            GridRow item = grid.Rows.Cast<GridRow>().Single(r => r.Rows.Count > 0);
            Assert.Equal(2, item.Rows.Count);                                  // the item itself, then its accessory
            Assert.Equal("RT18+附件", item.Cells[3].Value);
            // Market: 100 × 2 + 10 × 3 = 230; cost: 80 × 2 + 8 × 3 = 184.
            Assert.Equal(StringUtils.ConvertDouble(100 * 2 + 10 * 3), item["F_Market_Price"].Value);
            Assert.Equal(StringUtils.ConvertDouble(80 * 2 + 8 * 3), item["F_Cost_Price"].Value);
            Assert.Equal(versions.Rows[1]["F_BOM_XML"], tree.Rows[0]["F_BOM_XML"]);   // the chosen version goes to the cabinet

            view.chkShowPrice.Checked = true;                                    // "显示费用" shows the fee line too
            // Changing the box refills the grid, adding FEE as a third row.
            Assert.Equal(3, grid.Rows.Count);
        }

        [Fact]
        public void MemberTreeNestsDepartmentsAndListsActiveMembers()
        {
            DataSet departments = new DataSet();
            DataTable dept = departments.Tables.Add();
            dept.Columns.Add("F_Department_ID");
            dept.Columns.Add("F_ParentID");
            dept.Columns.Add("F_Name");
            dept.Rows.Add("d1", "", "设计部");
            dept.Rows.Add("d2", "d1", "电气组");
            DataSet members = new DataSet();
            DataTable mem = members.Tables.Add();
            mem.Columns.Add("F_Member_ID");
            mem.Columns.Add("F_NickName");
            mem.Columns.Add("F_Department_ID");
            mem.Columns.Add("F_IsValid", typeof(int));
            mem.Rows.Add("m1", "张三", "d2", 1);
            // F_IsValid 0 leaves this member out of the tree.
            mem.Rows.Add("m2", "李四", "d2", 0);
            // An empty department puts the member directly under the root, after the departments.
            mem.Rows.Add("m3", "王五", "", 1);

            MemberTreeControl tree = new MemberTreeControl();
            Set(tree, "_dsMember", members);
            Set(tree, "_dsDepartment", departments);
            // The completion handler is called directly with null sender and args, so the worker's
            // own loading never runs; the data comes from the fields set above.
            Call(tree, "backgroundWorker1_RunWorkerCompleted", null, null);

            Node design = tree.rootNode.Nodes[0];
            Assert.Equal("设计部", design.Text);
            Assert.Equal("department", design.TagString);
            Assert.Equal("电气组", design.Nodes[0].Text);
            Assert.Equal(new[] { "张三" }, design.Nodes[0].Nodes.Cast<Node>().Select(n => n.Text).ToArray());
            Assert.Equal("王五", tree.rootNode.Nodes[1].Text);
            Assert.Equal("member", tree.rootNode.Nodes[1].TagString);
        }

        [Fact]
        public void TaskTreeHidesRestrictedCabinetsNotAssignedToTheMember()
        {
            Guid me = Guid.NewGuid();
            DataLayer dataLayer = DataLayer.getInstance("http://127.0.0.1:1/", GlobalDefines.SoftwareSubmitFrom.ExcelAddIn, "");
            dataLayer.CurrentMemberDTO.F_Member_ID = me;
            dataLayer.CurrentMemberDTO.F_Role = 3;

            DataSet tree = new DataSet();
            DataTable t = tree.Tables.Add();
            foreach (string c in new[] { "F_ProjectTree_ID", "F_ParentID", "F_Name", "F_Name2", "F_Style", "F_Restriction" }) t.Columns.Add(c);
            t.Rows.Add("f1", "", "一号楼", "", "100", "1");
            t.Rows.Add("c1", "f1", "AH1", "进线柜", "0", "1");
            t.Rows.Add("c2", "f1", "AH2", "出线柜", "0", "1");
            t.Rows.Add("c3", "", "AH3", "计量柜", "0", "0");
            DataSet assign = new DataSet();
            DataTable a = assign.Tables.Add();
            foreach (string c in new[] { "F_ProjectTree_ID", "F_Executor", "F_Plan_Finish_Time", "F_Execute_Desc", "F_Remark" }) a.Columns.Add(c);
            // Only c1 is assigned to the member; c2 is restricted and unassigned.
            a.Rows.Add("c1", me.ToString(), "2026-12-31", "", "");
            DataSet member = new DataSet();
            DataTable m = member.Tables.Add();
            m.Columns.Add("F_Member_ID");
            m.Columns.Add("F_NickName");
            m.Rows.Add(me.ToString(), "张三");

            TaskImport wizard = new TaskImport();
            wizard.m_DataLayer = dataLayer;
            Set(wizard, "_dsProjectTree", tree);
            Set(wizard, "_dsProjectTreeAssign", assign);
            Set(wizard, "_dsMember", member);
            // The empty key matches the empty F_ParentID of the top-level rows.
            Node root = new Node("工程") { DataKeyString = "" };
            Call(wizard, "BuildAdvTreeProject", root, false);

            // The restricted folder stays because it holds a cabinet assigned to the member; its
            // unassigned restricted cabinet is left out; the unrestricted cabinet is shown.
            Assert.Equal(new[] { "一号楼", "AH3" }, root.Nodes.Cast<Node>().Select(n => n.Text).ToArray());
            Node folder = root.Nodes[0];
            Assert.Equal(new[] { "AH1" }, folder.Nodes.Cast<Node>().Select(n => n.Text).ToArray());
            Assert.True(folder.Nodes[0].Checked);                                 // assigned to the member
            Assert.Contains("张三", folder.Nodes[0].Cells[2].Text);
            Assert.Equal("2026-12-31", folder.Nodes[0].Cells[3].Text);
            Assert.False(root.Nodes[1].Checked);
        }
    }
}
