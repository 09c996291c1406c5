/*
 * Edits the project tree held in the T_ProjectTree table of a caller's DataSet. Each node row
 * points to its parent through F_ParentID and has a position F_OrderID among its siblings. Insert
 * and Delete keep sibling positions in step by shifting the order numbers of later siblings.
 * Delete also walks the subtree and removes each node's T_BOM, T_BOM_Del and ProjectTreeExSrv rows
 * before the node itself. GetSameName and GetNewName pick a name not yet used under a parent, and
 * every lookup builds a DataTable.Select filter with the id inside quotes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Velnera.Common.DTO;


namespace ExcelAddIn4Scm.Project
{
    public partial class ProjectTreeSrv
    {
        /// <summary>
        /// Makes room at dto.F_OrderID by adding one to every sibling at or after it, then adds the
        /// node. For siblings ordered 0, 1, 2 and a new node at 1, the old 1 and 2 become 2 and 3.
        /// The name is first made unique among the siblings through GetSameName, which replaces
        /// dto.F_Name.
        /// </summary>
        public static void Insert(ProjectTreeDTO dto, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];
            dto.F_Name = GetSameName(dto.F_ParentID, dto.F_Name, ds);
            DataRow dr;
            DataRow[] drs = dt.Select("F_ParentID='" + dto.F_ParentID + "' and F_OrderID>=" + dto.F_OrderID);
            for (int i = 0; i < drs.Length; i++)
            {
                dr = drs[i];
                // The stored value is read back as text and parsed, so a value that is not an
                // integer throws FormatException.
                dr["F_OrderID"] = int.Parse(dr["F_OrderID"].ToString()) + 1;
            }

            DataRow newRow;
            newRow = dt.NewRow();
            newRow["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            newRow["F_Name"] = dto.F_Name;
            newRow["F_ParentID"] = dto.F_ParentID;
            newRow["F_isShow"] = dto.F_isShow;
            newRow["F_Name_PinYin"] = dto.F_Name_PinYin;
            newRow["F_OrderID"] = dto.F_OrderID;
            newRow["F_Price"] = dto.F_Price;
            newRow["F_Model"] = dto.F_Model;
            newRow["F_Number"] = dto.F_Number;
            newRow["F_Remark"] = dto.F_Remark;
            newRow["F_Style"] = (int)dto.F_Style;
            newRow["F_XH"] = dto.F_XH;
            newRow["F_Name2"] = dto.F_Name2;
            newRow["F_Size"] = dto.F_Size;
            newRow["F_Unit"] = dto.F_Unit;
            newRow["F_Price2"] = dto.F_Price2;

            dt.Rows.Add(newRow);
        }

        /// <summary>
        /// Does the same shifting and builds the same row as Insert, but stores F_Name as given
        /// with no suffix from GetSameName, so two siblings can end up with the same name.
        /// </summary>
        public static void Insert2(ProjectTreeDTO dto, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];
            DataRow dr;
            DataRow[] drs = dt.Select("F_ParentID='" + dto.F_ParentID + "' and F_OrderID>=" + dto.F_OrderID);
            for (int i = 0; i < drs.Length; i++)
            {
                dr = drs[i];
                dr["F_OrderID"] = int.Parse(dr["F_OrderID"].ToString()) + 1;
            }

            DataRow newRow;
            newRow = dt.NewRow();
            newRow["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            newRow["F_Name"] = dto.F_Name;
            newRow["F_ParentID"] = dto.F_ParentID;
            newRow["F_isShow"] = dto.F_isShow;
            newRow["F_Name_PinYin"] = dto.F_Name_PinYin;
            newRow["F_OrderID"] = dto.F_OrderID;
            newRow["F_Price"] = dto.F_Price;
            newRow["F_Model"] = dto.F_Model;
            newRow["F_Number"] = dto.F_Number;
            newRow["F_Remark"] = dto.F_Remark;
            newRow["F_Style"] = (int)dto.F_Style;
            newRow["F_XH"] = dto.F_XH;
            newRow["F_Name2"] = dto.F_Name2;
            newRow["F_Size"] = dto.F_Size;
            newRow["F_Unit"] = dto.F_Unit;
            newRow["F_Price2"] = dto.F_Price2;
            dt.Rows.Add(newRow);
        }

        /// <summary>
        /// Overwrites every column of the first row with this id from the DTO; an unknown id
        /// changes nothing. Moving a node by changing F_ParentID or F_OrderID here does not
        /// renumber any siblings.
        /// </summary>
        public static void Update(ProjectTreeDTO dto, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                drs[0]["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
                drs[0]["F_Name"] = dto.F_Name;
                drs[0]["F_ParentID"] = dto.F_ParentID;
                drs[0]["F_isShow"] = dto.F_isShow;
                drs[0]["F_Name_PinYin"] = dto.F_Name_PinYin;
                drs[0]["F_OrderID"] = dto.F_OrderID;
                drs[0]["F_Price"] = dto.F_Price;
                drs[0]["F_Model"] = dto.F_Model;
                drs[0]["F_Number"] = dto.F_Number;
                drs[0]["F_Remark"] = dto.F_Remark;
                drs[0]["F_Style"] = (int)dto.F_Style;
                drs[0]["F_XH"] = dto.F_XH;
                drs[0]["F_Name2"] = dto.F_Name2;
                drs[0]["F_Size"] = dto.F_Size;
                drs[0]["F_Unit"] = dto.F_Unit;
                drs[0]["F_Price2"] = dto.F_Price2;
            }

        }
        /// <summary>
        /// Returns F_Name itself if no sibling under F_ParentID has it, otherwise the first free
        /// F_Name(n) with n counting from 1; with siblings "Box" and "Box(1)" it returns "Box(2)".
        /// A null parent matches rows whose F_ParentID is null or empty.
        /// </summary>
        public static string GetSameName(string F_ParentID, string F_Name, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            string tmpName = F_Name; int num = 0;
            DataRow[] drs = null;
            if (F_ParentID == null)
            {
                drs = dt.Select("F_ParentID is null or F_ParentID = ''");
            }
            else
            {
                drs = dt.Select("F_ParentID = '" + F_ParentID + "'");
            }
            if (drs == null || drs.Length == 0)
            {

                return tmpName;
            }
            bool bl = true;
            // Each pass tries a new number against the finite set of sibling names, so some
            // candidate is eventually absent and the loop returns.
            while (true)
            {
                bl = false;
                foreach (DataRow dr in drs)
                {
                    if (dr["F_Name"].ToString() == tmpName)
                    {
                        bl = true;
                        break;
                    }
                }
                if (bl)
                {
                    num = num + 1;
                    // The suffix is added to the original name each time, so candidates run
                    // Box(1), Box(2) rather than Box(1)(2).
                    tmpName = F_Name + "(" + num.ToString() + ")";
                }
                else
                {

                    return tmpName;
                }
            }

        }

        /// <summary>
        /// Only the node's own F_ProjectTree_ID is rewritten here; its children point to it through
        /// F_ParentID, which UpdateF_ParentID renames, and its extension row is renamed by
        /// ProjectTreeExSrv.UpdateF_ProjectTree_ID.
        /// </summary>
        public static void UpdateF_ProjectTree_ID(string oldF_ProjectTree_ID, string newF_ProjectTree_ID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + oldF_ProjectTree_ID + "'");

            foreach (DataRow dr in drs)
            {
                dr["F_ProjectTree_ID"] = newF_ProjectTree_ID;
            }
        }
        /// <summary>
        /// Moves every child of the old parent id under the new id and keeps their F_OrderID
        /// values.
        /// </summary>
        public static void UpdateF_ParentID(string oldF_ParentID, string newF_ParentID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            DataRow[] drs = dt.Select("F_ParentID='" + oldF_ParentID + "'");

            foreach (DataRow dr in drs)
            {
                dr["F_ParentID"] = newF_ParentID;
            }
        }
        /// <summary>
        /// Removes the node's descendants first through DeleteSub, then the node's own BOM,
        /// BOM_Del, extension and tree rows, and finally closes the gap in sibling order. The
        /// parent and position used for that come from dto, not from the removed row, so they must
        /// match it.
        /// </summary>
        public static void Delete(ProjectTreeDTO dto, DataSet ds)
        {
            DataRow[] drs = GetProjectTree(dto.F_ProjectTree_ID, ds);
            foreach (DataRow dr in drs)
            {
                DeleteSub(dr["F_ProjectTree_ID"].ToString(), ds);
            }

            //删除相应的物资BOM
            drs = ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID.ToString() + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_BOM"].Rows.Remove(drs[i]);
            }
            drs = ds.Tables["T_BOM_Del"].Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID.ToString() + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_BOM_Del"].Rows.Remove(drs[i]);
            }

            //删除相应的物资扩展表
            ProjectTreeExSrv.Delete(dto.F_ProjectTree_ID, ds);

            drs = ds.Tables["T_ProjectTree"].Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID.ToString() + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_ProjectTree"].Rows.Remove(drs[i]);
            }

            //更新排序
            DataRow dr2;
            // Only siblings after the removed position move down by one: for siblings 0, 1, 2, 3
            // with 1 removed, 2 and 3 become 1 and 2.
            DataRow[] drs2 = ds.Tables["T_ProjectTree"].Select("F_ParentID='" + dto.F_ParentID + "' and F_OrderID>" + dto.F_OrderID);
            for (int i = 0; i < drs2.Length; i++)
            {
                dr2 = drs2[i];
                dr2["F_OrderID"] = int.Parse(dr2["F_OrderID"].ToString()) - 1;
            }
        }
        /// <summary>
        /// Works depth first: each child's subtree goes before this node's own rows, so every node
        /// under the start is gone when the outermost call returns. Order numbers are not touched
        /// here, since each level is removed along with its parent.
        /// </summary>
        public static void DeleteSub(string F_ProjectTree_ID, DataSet ds)
        {
            DataRow[] drs = GetProjectTree(F_ProjectTree_ID, ds);
            foreach (DataRow dr in drs)
            {
                DeleteSub(dr["F_ProjectTree_ID"].ToString(), ds);
            }

            //删除相应的物资BOM
            drs = ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_BOM"].Rows.Remove(drs[i]);
            }
            drs = ds.Tables["T_BOM_Del"].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_BOM_Del"].Rows.Remove(drs[i]);
            }

            //删除相应的物资扩展表
            ProjectTreeExSrv.Delete(F_ProjectTree_ID, ds);

            drs = ds.Tables["T_ProjectTree"].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                ds.Tables["T_ProjectTree"].Rows.Remove(drs[i]);
            }
        }

        /// <summary>
        /// Builds a DTO from the first row with this id, or returns null when there is none.
        /// </summary>
        public static ProjectTreeDTO GetOneDTO(string F_ProjectTree_ID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                return new ProjectTreeDTO(drs[0]);
            }

            return null;
        }


        /// <summary>
        /// Returns the children of Id ordered by F_Style descending, then F_OrderID ascending;
        /// Delete and DeleteSub walk them in this order.
        /// </summary>
        public static DataRow[] GetProjectTree(string Id, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];

            return dt.Select("F_ParentID='" + Id + "'", "F_Style desc, F_OrderID asc");
        }
        /// <summary>
        /// Does the same as GetProjectTree, but returns only children whose F_isShow equals 1.
        /// </summary>
        public static DataRow[] GetShowProjectTree(string Id, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];
            return dt.Select("F_ParentID='" + Id + "'and F_isShow = 1 ", "F_Style desc, F_OrderID asc");

        }

        /// <summary>
        /// Gives the lowest numbered name, the fixed prefix followed by 1, 2 and so on, that no
        /// child of F_ParentID already has. With children named prefix1 and prefix2 it returns
        /// prefix3; with only prefix2 it returns prefix1.
        /// </summary>
        public static string GetNewName(string F_ParentID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTree"];
            string tmpName = "箱柜"; int num = 1;
            DataRow[] drs = null;
            if (F_ParentID == null)
            {
                drs = dt.Select("F_ParentID is null or F_ParentID = ''");
            }
            else
            {
                drs = dt.Select("F_ParentID = '" + F_ParentID + "'");
            }
            if (drs == null || drs.Length == 0)
            {

                return tmpName + num.ToString();
            }
            bool bl = true;
            while (true)
            {
                bl = false;
                foreach (DataRow dr in drs)
                {
                    if (dr["F_Name"].ToString() == tmpName + num.ToString())
                    {
                        bl = true;
                        break;
                    }
                }
                if (bl)
                {
                    num = num + 1;
                }
                else
                {

                    return tmpName + num.ToString();
                }
            }
        }

        /// <summary>
        /// Returns true when at least one T_BOM row has this id; a null or empty id gives false
        /// without a lookup.
        /// </summary>
        public static bool HaveBOM(string F_ProjectTree_ID, DataSet ds)//根据F_ProjectTree_ID判断是否有添加BOM
        {
            DataTable dt = ds.Tables["T_BOM"];
            DataRow[] drs = null;
            if (!string.IsNullOrEmpty(F_ProjectTree_ID))
            {
                drs = dt.Select("F_ProjectTree_ID = '" + F_ProjectTree_ID + "'");
            }
            if (drs == null || drs.Length == 0)
            {

                return false;
            }
            else
            {
                return true;
            }

        }

    }
}
