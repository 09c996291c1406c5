/*
 * Builds DevComponents AdvTree nodes for a project template tree from TreeNodeDto values, which
 * GetTreeNodeDto fills from a DataRow. The constructor copies the name, ID, style and order, then
 * uses the numeric style to choose a TreeNodeStyle tag and 16-pixel icons. Style 300 is a root
 * with no ID, 100 a folder, 200 a drawer, and any other value a cabinet, which alone gets a
 * centred price cell and a unit cell.
 */
using System;
using DevComponents.AdvTree;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DevComponents.DotNetBar;
using ExcelAddIn4Scm.Adjust;

namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    public class MyAdvTreeNode : Node
    {
       
        public string F_ProjectTemplateTree_ID;
        public int F_Style;
        public int F_OrderID;//排序
        public double  price;
        public MyAdvTreeNode(TreeNodeDto dto)
        {
            ElementStyle estyleCell = new ElementStyle();
            estyleCell.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;

            this.Text = dto.F_Name;
            // Root nodes (style 300) skip this block, so they keep no F_ProjectTemplateTree_ID and
            // no DataKey.
            if (dto.F_Style != 300)
            {
                if (string.IsNullOrEmpty(dto.F_ProjectTemplateTree_ID))
                {
                    // An empty ID gets a fresh GUID, so a new node still has a key of its own.
                    this.F_ProjectTemplateTree_ID = Guid.NewGuid().ToString();
                }
                else
                {
                    this.F_ProjectTemplateTree_ID = dto.F_ProjectTemplateTree_ID;
                }


                // DataKey takes the DTO's ID rather than the field set above, so a node that
                // received a new GUID has an empty DataKey.
                this.DataKey = dto.F_ProjectTemplateTree_ID;
            }

            

            this.F_Style = dto.F_Style;
            this.F_OrderID = dto.F_OrderID;

            // Any style other than 100, 200 and 300 falls to the default case and becomes a
            // cabinet; for example, 400.
            switch (F_Style)
            {
                case 100:
                    this.Tag = TreeNodeStyle.Folder;
                
                    this.Image = ExcelAddIn4Scm.Properties.Resources.FolderClosed_16.GetThumbnailImage(16, 16, null, new IntPtr());
                     this.ImageExpanded = ExcelAddIn4Scm.Properties.Resources.FolderOpen_16.GetThumbnailImage(16, 16, null, new IntPtr());
                    break;
                case 200:
                    this.Tag = TreeNodeStyle.Drawer;
                   
                    this.Image = ExcelAddIn4Scm.Properties.Resources.drawer2.GetThumbnailImage(16, 16, null, new IntPtr());
                    this.ImageExpanded = ExcelAddIn4Scm.Properties.Resources.drawer2.GetThumbnailImage(16, 16, null, new IntPtr());
                    break;
                case 300:
                    this.Tag = TreeNodeStyle.Root;
                    this.Image = ExcelAddIn4Scm.Properties.Resources.Document.GetThumbnailImage(16, 16, null, new IntPtr());
                    break;
                default:
                    this.Tag = TreeNodeStyle.Cabinet;
                    
                    this.Image = ExcelAddIn4Scm.Properties.Resources.drawer.GetThumbnailImage(16, 16, null, new IntPtr());
                      this.ImageExpanded = ExcelAddIn4Scm.Properties.Resources.drawer.GetThumbnailImage(16, 16, null, new IntPtr());
                    break;
            }

            // A cabinet gets an empty cell, then the price cell, then the "1台" cell, while every
            // other node gets one empty cell, so the column count differs by node type.
            Cell cell;
            if (this.TagString == TreeNodeStyle.Cabinet)
            {
                this.Cells.Add(new Cell());
                
                // Only cabinets store a price; other nodes leave price at 0.
                this.price = dto.F_Price;
                cell = new Cell(Velnera.Utils.StringUtils.ConvertDouble(this.price));
                cell.Name = "price";
                cell.StyleNormal = estyleCell;
                this.Cells.Add(cell);
            }

            Cell cell2;
            if (this.TagString == TreeNodeStyle.Cabinet)
            {
                cell2 = new Cell("1台");
                ElementStyle estyleCell2 = new ElementStyle();
                estyleCell2.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
                cell2.StyleNormal = estyleCell2;
                this.Cells.Add(cell2);
            }
            else
            {
                this.Cells.Add(new Cell());
            }
        }

        /// <summary>
        /// An empty or non-numeric F_Style or F_OrderID makes int.Parse throw. For example, with
        /// F_Style "100" and F_Price "12.5", F_Price is left unset because folders skip price
        /// parsing.
        /// </summary>
        public static TreeNodeDto GetTreeNodeDto(DataRow dr)
        {
            TreeNodeDto dto = new TreeNodeDto();
            dto.F_Name = dr["F_Name"].ToString();
            dto.F_ProjectTemplateTree_ID = dr["F_ProjectTemplateTree_ID"].ToString();
            dto.F_Style = int.Parse(dr["F_Style"].ToString());
          
            if ((!string.IsNullOrEmpty(dr["F_Price"].ToString())) && dto.F_Style != 100)
            {
                dto.F_Price = double.Parse(dr["F_Price"].ToString());
            }

            dto.F_OrderID = int.Parse(dr["F_OrderID"].ToString());
            return dto;
        }
    }
}
