/*
 * One node of a project template tree, linked to its parent through the F_ParentID string, with
 * display, order, price and style fields.
 */
namespace SCM.Core.DTO
{
    public class ProjectTemplateTreeDTO
    {
        public string F_Factory_ID;
        public string F_ProjectTemplateTree_ID;
        public string F_Name;
        public string F_ParentID;
        public int F_isShow;
        public string F_Name_PinYin;
        public int F_OrderID;
        public double F_Price;
        public int F_Style   ;
        public string F_TemplateTypeName;
 
    }
}
