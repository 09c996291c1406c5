/*
 * Plain data holders for a template tree. TreeNodeStyle names four node kinds as strings, and
 * TreeNodeDto holds one node's name, ID, price, kind, order and discount.
 */
using System;

namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    public class TreeNodeStyle
    {
        public static string Root = "root";
        public static string Folder = "folder";
        public static string Cabinet = "cabinet";
        public static string Drawer = "drawer";
    }

    public class TreeNodeDto
    {
        public string F_Name = "";
        /// <summary>
        /// Each new node gets its own fresh GUID string as its ID.
        /// </summary>
        public string F_ProjectTemplateTree_ID = Guid.NewGuid().ToString();
        public double F_Price;
        /// <summary>
        /// 0根 1文件夹 2柜体 3抽屉
        /// </summary>
        public int F_Style;
        public int F_OrderID;
        /// <summary>
        /// 1点折扣，默认1
        /// </summary>
        public double discount = 1;
    }


}
