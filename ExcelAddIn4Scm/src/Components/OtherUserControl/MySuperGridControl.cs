  /*
   * Wraps a SuperGrid in a user control with a toolbar and a right-click menu. Toolbar and menu
   * clicks and grid cell changes are passed on to the host through the control's own events
   * (SubmitClick, RefreshClick, ProductClick, cellValueChanged). A shared _isEdited flag is raised
   * by edits, imports, deletes and insert clicks, and is cleared only after a save is handed to a
   * subscriber. Deleting a row renumbers the first column while the change handler is detached.
   * NPOI helpers read the first sheet of a workbook into a DataTable and build bordered cell
   * styles.
   */
  using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.ComponentModel;
using DevComponents.DotNetBar;
using Velnera.Utils;

namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    public partial class MySuperGridControl : UserControl
    {
        #region 日志和变量
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MySuperGridControl));
        /// <summary>
        /// Tracks unsaved changes. It is set to true by import, delete, insert-menu clicks and
        /// forwarded cell changes, and reset to false only in buttonItemSubmit_Click when a
        /// SubmitClick handler exists.
        /// </summary>
        private bool _isEdited = false;
        /// <summary>
        /// Lets the host read the flag or overwrite it directly, for example after loading data.
        /// </summary>
        public bool isEdited
        {
            get { return _isEdited; }
            set
            {
                _isEdited = value;
            }
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// Binds bProductPopup as the grid's context menu. Invoke runs the delegate synchronously
        /// on the control's UI thread, which is possible here because the handle exists by the time
        /// Load fires.
        /// </summary>
        private void MySpreadControl_Load(object sender, EventArgs e)
        {
            //定义操作项目的右键菜单弹出时机
            this.Invoke(new EventHandler((object h1, EventArgs h2) =>
            {
                contextMenuBar1.SetContextMenuEx(superGridControl1, this.bProductPopup);
            }));    
        }
        #endregion

        #region 提交按钮
        [Category("操作")]
        [Description("提交事件。")]
        [Browsable(true)]
        public event EventHandler SubmitClick;
        /// <summary>
        /// With no SubmitClick subscriber the click does nothing and the edited flag stays as it
        /// was.
        /// </summary>
        private void buttonItemSubmit_Click(object sender, EventArgs e)
        {
            if (SubmitClick != null)
            {
                SubmitClick(this, e);
                _isEdited = false;
            }
        }
        #endregion

        #region 刷新按钮

        [Category("操作")]
        [Description("刷新事件。")]
        [Browsable(true)]
        public event EventHandler RefreshClick;

        private void buttonItemRefresh_Click(object sender, EventArgs e)
        {
            if (RefreshClick != null)
            {
                RefreshClick(this, e);
            }
        }
        #endregion

        #region 导入按钮
        /// <summary>
        /// The edited flag is set after Import returns, whether or not the file dialog was
        /// confirmed.
        /// </summary>
        private void buttonItemImport_Click(object sender, EventArgs e)
        {
            Import();
            _isEdited = true;
        }
        #endregion
        
        #region 导出按钮
        private void buttonItemExport_Click(object sender, EventArgs e)
        {
            Export();
        }
        #endregion

        #region 更新表格的索引
        /// <summary>
        /// Writes a 1-based sequence into column 0 of every row. For example, after the second of
        /// three rows is deleted, the two remaining rows get 1 and 2.
        /// </summary>
        public void UpdateSpreadIndex()
        {
            for (int i = 0; i < superGridControl1.PrimaryGrid.Rows.Count; i++)
            {
                (superGridControl1.PrimaryGrid.Rows[i] as DevComponents.DotNetBar.SuperGrid.GridRow).Cells[0].Value = i + 1;
            }      
        }
        #endregion

        #region 删除元件
        private void bProductDelete_Click(object sender, EventArgs e)
        {
            // Column 0 holds the sequence number. A null or empty value means the active row is
            // not a numbered item row, so nothing is deleted.
            object oCode = (superGridControl1.PrimaryGrid.Rows[superGridControl1.PrimaryGrid.ActiveRow.Index] as DevComponents.DotNetBar.SuperGrid.GridRow).Cells[0].Value;
            if (oCode == null || oCode.ToString() == "")
            {
                return;
            } 
            if (MyMessageBox.MessageBoxShowQuestion("是否删除元件？") == DialogResult.Yes)
            {
                // The row must be removed before renumbering so the indexes reflect only the
                // remaining rows.
                superGridControl1.PrimaryGrid.Rows.Remove(superGridControl1.PrimaryGrid.ActiveRow);
                // Detaching the handler keeps the renumbering writes from reaching
                // superGridControl1_CellValueChanged and the host's cellValueChanged. The handler
                // is reattached right after.
                this.superGridControl1.CellValueChanged -= new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs>(this.superGridControl1_CellValueChanged);
                UpdateSpreadIndex();
                this.superGridControl1.CellValueChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs>(this.superGridControl1_CellValueChanged);
                
                _isEdited = true;
                // Save starts disabled in the designer; a confirmed delete is one of the paths
                // that enables it.
                this.buttonItemSubmit.Enabled = true;
            }
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// On a right-click inside a real cell, Delete is enabled only when column 0 of that row
        /// carries a Tag. The clicked cell is made active so the delete acts on that row, and the
        /// menu then opens at the mouse position.
        /// </summary>
        private void fpSpread_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Row >= 0 && e.Column >= 0)
            {
                //判断右键单击的位置是否是元件盘点的行
                if ((superGridControl1.PrimaryGrid.Rows[e.Row] as DevComponents.DotNetBar.SuperGrid.GridRow).Cells[0].Tag == null)
                {
                    this.bProductDelete.Enabled = false;
                }
                else
                {
                    this.bProductDelete.Enabled = true;
                }
                superGridControl1.PrimaryGrid.SetActiveCell((superGridControl1.PrimaryGrid.Rows[e.Row] as DevComponents.DotNetBar.SuperGrid.GridRow).Cells[e.Column]);
                bProductPopup.PopupMenu(Control.MousePosition);
            }
        }
        #endregion

        #region 导入数据
        private void Import()
        {
            string excelPath = "";
            // If the dialog is cancelled, nothing is read.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                excelPath = openFileDialog1.FileName;
                Import(excelPath);
            }
        }

        private int Import(string filePath)
        {
            return 0;
        }

        //获取第一个标记为空的行的索引，未找到时返回0
        private int GetFirstIndex()
        {
            // Starting at 0 means both "no matching row" and "match at row 0" return 0.
            int index = 0;
            for (int i = 0; i < superGridControl1.PrimaryGrid.Rows.Count; i++)
            {
                // A row matches when the Tag of its column-0 cell converts to an empty string.
                if ((superGridControl1.PrimaryGrid.Rows[i] as DevComponents.DotNetBar.SuperGrid.GridRow).Cells[0].Tag.ToString() == "")
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        #region 与excel交互
        /// <summary>
        /// 从excel表里获取数据
        /// </summary>
        /// <param name="xlsPath">excel路径</param>
        /// <param name="fieldNames">数据导入后的列名数组</param>
        /// <returns></returns>
        private DataTable GetExcelData(string xlsPath, string[] fieldNames)
        {
            // Builds one DataColumn per field name in the given order, so sheet column k is copied
            // into field k.
            DataTable dt = new DataTable();

            //根据字段名给datatable添加每一列
            for (int k = 0; k < fieldNames.Length; k++)
            {
                DataColumn dc = new DataColumn(fieldNames[k]);
                dt.Columns.Add(dc);
            }

            //初始化excelBookManage,并根据excel的路径打开excel表
            XSSFWorkbook excelBookManage;
            // The workbook is built from the stream inside the using block. After the stream
            // closes, only the in-memory workbook object is used.
            using (FileStream fstream = new FileStream(xlsPath, FileMode.Open, FileAccess.Read))
            {
                excelBookManage = new XSSFWorkbook(fstream);
            }

            // Only the first sheet is read; any other sheets are ignored.
            XSSFSheet sheet = excelBookManage.GetSheetAt(0) as XSSFSheet;

            // Caps the columns read per row at the number of field names, so extra sheet columns
            // are dropped.
            int mRengCount = fieldNames.Length;

            //根据第一行作为字段来导入，遍历excel表的行,第一行为表头规则，所以从第二行开始
            for (int i_sheet = sheet.FirstRowNum + 1; i_sheet <= sheet.LastRowNum; i_sheet++)
            {
                XSSFRow row = sheet.GetRow(i_sheet) as XSSFRow;
                DataRow nrow = dt.NewRow();//创建datatable新的一行

                //遍历excel表的列
                for (int i_row = row.FirstCellNum; i_row < mRengCount; i_row++)
                {
                    if (row.GetCell(i_row)!= null)
                    {
                        nrow[i_row] = row.GetCell(i_row).ToString();//设置datatable新的一行的列值，导入数据和得到DataTable的结构(userName,pwd)有关
                    }
                }
                // Each sheet row produces a DataRow, even when all of its cells are empty.
                dt.Rows.Add(nrow);
            }
            excelBookManage = null;//回收excelbookmanage对象
            sheet = null;
            return dt;
        }
        /// <summary>
        /// 设置excel表格格式1
        /// </summary>
        /// <param name="hwb"></param>
        /// <returns></returns>
        private HSSFCellStyle GetCellStyle1(HSSFWorkbook hwb)
        {
            // Each call creates a new style and font inside the given workbook. The style has thin
            // borders on all four sides, centred text both ways, wrapped text and 10-point Arial.
            HSSFCellStyle hs = hwb.CreateCellStyle() as HSSFCellStyle;
            hs.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            hs.WrapText = true;
            hs.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            HSSFFont hf = hwb.CreateFont() as HSSFFont;
            hf.FontHeightInPoints = 10;
            hf.FontName = "Arial";
            hf.Boldweight = 12;
            hs.SetFont(hf);
            return hs;
        }
        /// <summary>
        /// 设置excel表格格式2
        /// </summary>
        /// <param name="hwb"></param>
        /// <returns></returns>
        private HSSFCellStyle GetCellStyle2(HSSFWorkbook hwb)
        {
            // Same as GetCellStyle1 but without text wrapping and without setting Boldweight.
            HSSFCellStyle hs = hwb.CreateCellStyle() as HSSFCellStyle;
            hs.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            hs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            hs.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            HSSFFont hf = hwb.CreateFont() as HSSFFont;
            hf.FontHeightInPoints = 10;
            hf.FontName = "Arial";
            hs.SetFont(hf);
            return hs;
        }
        #endregion
        #endregion

        #region 导出列表
        private void Export()
        {
            string excelPath = "";
            // Only a confirmed save dialog passes a path on; cancelling does nothing.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                excelPath = saveFileDialog1.FileName;
                Export(excelPath);
            }
        }

        private void Export(string filePath)
        {

        }

        #endregion

        #region 更改事件
        [Category("操作")]
        [Description("编辑事件。")]
        [Browsable(true)]
        public event EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs> cellValueChanged;

        /// <summary>
        /// The edited flag is raised only when a cellValueChanged subscriber exists. Without one, a
        /// cell edit is neither forwarded nor recorded.
        /// </summary>
        private void superGridControl1_CellValueChanged(object sender, DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs e)
        {
            if (cellValueChanged != null)
            {
                _isEdited = true;
                cellValueChanged(this, e);
            }
        }
        #endregion

        #region 添加元件
        [Category("操作")]
        [Description("增加元件事件。")]
        [Browsable(true)]
        public event EventHandler ProductClick;
        /// <summary>
        /// All six insert items raise the same ProductClick and pass the clicked menu item as
        /// sender. The host tells component, copper bar, aluminium bar, accessory, cabinet and
        /// drawer apart by that sender.
        /// </summary>
        private void btnProduct_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }

        /// <summary>
        /// The copper-bar item, like the others, marks the grid edited only when ProductClick has a
        /// subscriber.
        /// </summary>
        private void btnBusCu_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }

        private void btnBusAl_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }

        private void btnAccessoriesProduct_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }

        private void btnCabinet_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }
        /// <summary>
        /// The drawer item follows the same pattern as the other insert items.
        /// </summary>
        private void btnDrawer_Click(object sender, EventArgs e)
        {
            if (ProductClick != null)
            {
                _isEdited = true;
                ProductClick(sender, e);
            }
        }
        #endregion

        //禁止拖动表格行（用拖动表格行来计算序号）
        private void fpSpread_RowDragMove(object sender, DragMoveEventArgs e)
        {
            // Cancels every row drag, so dragging cannot reorder rows and the column-0 sequence
            // numbers stay in row order.
            e.Cancel = true;
        }
    }
}
