/*
 * Models one node of a project's cabinet tree and moves it between object and DataTable form.
 * IntDataTableColumns builds the table schema, DTO2DataRow writes a node into a row, and the
 * DataRow constructor reads a row back. GetCabinetStyleName and GetCabinetStyle translate
 * CabinetStyle values to and from Chinese display names. Nodes link by string IDs, with an empty
 * F_ParentID for a root, and can also hold object links to their parent, children, project and BOM
 * lines, which no constructor here fills.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Management;
using System.Windows.Forms;
using System.Data;

namespace Velnera.Common.DTO
{
    public class ProjectTreeDTO
    {
        #region 方法
        /// <summary>
        /// Writes ten fields into dr and leaves out F_isShow, F_Name_PinYin, F_Remark, F_XH,
        /// F_Price and F_Price2. dr must belong to a table with every column named here, otherwise
        /// the indexer throws ArgumentException; a table set up by IntDataTableColumns has them
        /// all.
        /// </summary>
        public static void DTO2DataRow(ProjectTreeDTO dto, DataRow dr)
        {
            dr["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            dr["F_ParentID"] = dto.F_ParentID;
            dr["F_Name"] = dto.F_Name;
            dr["F_Model"] = dto.F_Model;
            dr["F_Number"] = dto.F_Number.ToString();
            //暂时把类型设为undefine 因为导入后无法生成树节点
            dr["F_Style"] = (int)((int)dto.F_Style <= 8 ? CabinetStyle.undefine : dto.F_Style);
            dr["F_OrderID"] = dto.F_OrderID;
            dr["F_Unit"] = dto.F_Unit;

            dr["F_Name2"] = dto.F_Name2;
            dr["F_Size"] = dto.F_Size;

        }

        /// <summary>
        /// Adds the tree columns to a table, once per table, since DataColumnCollection.Add throws
        /// on a duplicate name. This schema lacks F_isShow, F_Name_PinYin, F_Remark and F_XH, which
        /// the DataRow constructor reads, so those columns must be added before such a row is read
        /// back.
        /// </summary>
        public static void IntDataTableColumns(DataTable dtProjectTree)
        {
            dtProjectTree.Columns.Add("F_ProjectTree_ID", typeof(String));            
                dtProjectTree.Columns.Add("F_ParentID", typeof(String));
                dtProjectTree.Columns.Add("F_Name", typeof(String));
                dtProjectTree.Columns.Add("F_Model", typeof(String));            
                dtProjectTree.Columns.Add("F_Number", typeof(String));            
                dtProjectTree.Columns.Add("F_Style", typeof(String));            
                // F_OrderID is the only Int32 column; every other column, prices included, holds
                // text.
                dtProjectTree.Columns.Add("F_OrderID", typeof(Int32));            
                dtProjectTree.Columns.Add("F_Unit", typeof(String));            
            //规格尺寸2
                dtProjectTree.Columns.Add("F_Name2", typeof(String));
            //柜体型号
            dtProjectTree.Columns.Add("F_Size", typeof(String));
            //柜体编号1
            dtProjectTree.Columns.Add("F_CAD_No_1", typeof(String));
            //柜体编号2
            dtProjectTree.Columns.Add("F_CAD_No_2", typeof(String));
            //自定义属性xml
            dtProjectTree.Columns.Add("F_Other_XML", typeof(String));
            dtProjectTree.Columns.Add("F_Style2", typeof(String));
            dtProjectTree.Columns.Add("F_Price", typeof(String));
            dtProjectTree.Columns.Add("F_Price2", typeof(String));
            dtProjectTree.Columns.Add("BOMSubmit", typeof(String));
            dtProjectTree.Columns.Add("PurchuseSubmit", typeof(String));

          
        }
        /// <summary>
        /// Maps the nine listed styles to display names. Every other value, including the default
        /// F_Style of folder, falls through to the final return and gets the same name as undefine.
        /// </summary>
        public static string GetCabinetStyleName(CabinetStyle cabinetStyle)
        {
            switch (cabinetStyle)
            {
                case CabinetStyle.undefine:
                    return "未定义";
                case CabinetStyle.LowPCabinet:
                    return "低压柜";
                case CabinetStyle.PowerDCabinet:
                    return "配电柜";
                case CabinetStyle.NonSCabinet:
                    return "非标柜";
                case CabinetStyle.HighPCabinet:
                    return "高压柜";
                case CabinetStyle.ChangeBox:
                    return "箱变";
                case CabinetStyle.DoorBox:
                    return "户箱";
                case CabinetStyle.MeterBox:
                    return "表箱";  
                case CabinetStyle.DistributionBox:
                    return "配电箱";  

            }
            return "未定义";

        }

        /// <summary>
        /// Reverses GetCabinetStyleName by exact, case-sensitive comparison against each display
        /// name in turn; an unknown or null name yields undefine. The round trip loses styles
        /// outside the switch: folder gives "未定义", which maps back to undefine. A new style must be
        /// added to both methods to survive the round trip.
        /// </summary>
        public static CabinetStyle GetCabinetStyle(string name)
        {
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.undefine))
                return CabinetStyle.undefine;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.LowPCabinet))
                return CabinetStyle.LowPCabinet;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.PowerDCabinet))
                return CabinetStyle.PowerDCabinet;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.NonSCabinet))
                return CabinetStyle.NonSCabinet;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.HighPCabinet))
                return CabinetStyle.HighPCabinet;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.ChangeBox))
                return CabinetStyle.ChangeBox;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.DoorBox))
                return CabinetStyle.DoorBox;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.MeterBox))
                return CabinetStyle.MeterBox;
            if (name == ProjectTreeDTO.GetCabinetStyleName(CabinetStyle.DistributionBox))
                return CabinetStyle.DistributionBox;
     
            return CabinetStyle.undefine;

        }

        #endregion

        #region 属性

        /// <summary>
        /// BOM单ID
        /// </summary>
        public string F_ProjectTree_ID = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string F_Name = "";
        /// <summary> 
        /// 父ID
        /// </summary>
        public string F_ParentID = "";
        /// <summary>
        /// 是否显示
        /// </summary>
        public int F_isShow = 1;
        /// <summary>
        /// 名称大写拼音
        /// </summary>
        public string F_Name_PinYin = "";

        /// <summary>
        /// 型号
        /// </summary>
        public string F_Model = "";
        /// <summary>
        /// 数量
        /// </summary>
        public string F_Number = "1";
        /// <summary>
        /// 备注
        /// </summary>
        public string F_Remark = "";
        /// <summary>
        /// 项目号
        /// </summary>
        public string F_XH = "";
        /// <summary>
        /// 柜体类型
        /// </summary>
        public CabinetStyle  F_Style = CabinetStyle.folder;
        /// <summary>
        /// 规格尺寸2
        /// </summary>
        public string F_Name2 = "";
        public string F_Size = "";
        /// <summary>
        /// 单位
        /// </summary>
        public string F_Unit = "";
        public int F_OrderID=0;
        /// <summary>
        /// 可折总价
        /// </summary>
        public double F_Price = 0.0; //可折总价
        public double F_Price2 = 0.0; //不可折总价
        
        /// <summary>
        /// 柜体（节点）成本价
        /// </summary>
        public double CostPrice;
        public string cabinetNoName;
        /// <summary>
        /// 此节点的订单单价（供水部项目专用）
        /// </summary>
        public double Price;
        /// <summary>
        /// 柜体总数量（供水部项目专用）
        /// </summary>
        public double TotalNumbers = 1;
        /// <summary>
        /// 所属的方案
        /// </summary>
        public ProjectInfoDTO Project;
        /// <summary>
        /// Children, parent, project and BomList are not set by any constructor; the lists start
        /// empty and the references start null until tree-building code fills them.
        /// </summary>
        public List<ProjectTreeDTO> subTreeNodeList = new List<ProjectTreeDTO>();
        public ProjectTreeDTO Parent;

        public List<BomDTO> BomList = new List<BomDTO>();

        #endregion
        /// <summary>
        /// Keeps the defaults: empty IDs, F_Number "1", F_isShow 1, F_Style folder and TotalNumbers
        /// 1.
        /// </summary>
        public ProjectTreeDTO()
        { }
        /// <summary>
        /// Guid.Empty is stored as an empty ID string, as the full constructor also does.
        /// </summary>
        public ProjectTreeDTO(Guid projectTree_ID)
        {
            this.F_ProjectTree_ID = projectTree_ID == Guid.Empty ? "" : projectTree_ID.ToString();
        }

        /// <summary>
        /// Stores the arguments as given, except that Guid.Empty for the node or its parent becomes
        /// an empty string and isShow becomes 1 or 0. Cost price, order price, cabinetNoName and
        /// the tree links are not parameters.
        /// </summary>
        public ProjectTreeDTO(Guid projectTree_ID, string name, Guid parentID, bool isShow, string name_PinYin, int orderID, double price, string model, string number, string remark, string XH, CabinetStyle style, string name2, string size, string unit,double price2)
        {
            this.F_ProjectTree_ID = projectTree_ID == Guid.Empty ? "" : projectTree_ID.ToString();
            this.F_Name = name;
            this.F_ParentID = parentID == Guid.Empty ? "" : parentID.ToString();
            this.F_isShow = isShow ? 1 : 0;
            this.F_Name_PinYin = name_PinYin;
            this.F_OrderID = orderID;
            this.F_Price = price;

            this.F_Model = model;
            this.F_Number = number;
            this.F_Remark = remark;
            this.F_XH = XH;
            this.F_Style = style;
            this.F_Name2 = name2;
            this.F_Size = size;
            this.F_Unit = unit;

            this.F_Price2 = price2;



        }
        /// <summary>
        /// F_ProjectTree_ID must hold Guid text or the Guid constructor throws; an empty F_ParentID
        /// gives a root with an empty parent ID. An empty F_isShow counts as shown; otherwise it is
        /// parsed as an int and any nonzero value means shown, so "0" hides and "2" shows. A blank
        /// F_Number becomes "1", blank prices become 0.0, and an empty F_Style becomes CabinetStyle
        /// value 100. The row must contain every column read here.
        /// </summary>
        public ProjectTreeDTO(DataRow dr):this(new Guid(dr["F_ProjectTree_ID"].ToString()), dr["F_Name"].ToString(), dr["F_ParentID"].ToString() == "" ? Guid.Empty : new Guid(dr["F_ParentID"].ToString()), dr["F_isShow"].ToString() == "" || Convert.ToBoolean(int.Parse(dr["F_isShow"].ToString())), dr["F_Name_PinYin"].ToString(), dr["F_OrderID"].ToString() == "" ? 0 : int.Parse(dr["F_OrderID"].ToString()), dr["F_Price"].ToString().Trim() == "" ? 0.0 : double.Parse(dr["F_Price"].ToString()), dr["F_Model"].ToString(), dr["F_Number"].ToString().Trim() == "" ? "1" : dr["F_Number"].ToString(), dr["F_Remark"].ToString(), dr["F_XH"].ToString(), (CabinetStyle)(dr["F_Style"].ToString() == "" ? 100 : int.Parse(dr["F_Style"].ToString())), dr["F_Name2"].ToString(), dr["F_Size"].ToString(), dr["F_Unit"].ToString(), dr["F_Price2"].ToString().Trim() == "" ? 0.0 : double.Parse(dr["F_Price2"].ToString()))
        {
        }

    }
}
