/*
 * Runs the template library window: a tree of template nodes on the left and a bill-of-materials
 * grid on the right, with a bottom tab strip that picks which tree is loaded (index 1, the
 * default, or index 0). Selecting a tree node loads that node's rows from the data layer into
 * m_DsProjectTemplateBOMList, and FillSuperGridControl turns them into grid rows. Cell edits and
 * inserts recalculate prices, enable the submit button and mark the grid as edited. Submit
 * rebuilds a DataSet from the grid, sends it to the data layer and pushes the price change up the
 * tree. The grid's isEdited flag is checked on node change and on close, where the user is offered
 * a save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScmClient.Components;
using DevComponents.DotNetBar;
using System.Data;
using Velnera.Utils;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.AdvTree;
using ExcelAddIn4Scm.Components.OtherUserControl;
using Velnera.Common.DTO;
using Excel = Microsoft.Office.Interop.Excel;
using DevComponents.Editors.DateTimeAdv;
using Velnera.Common.DataWS;
using log4net;

namespace ExcelAddIn4Scm
{
	public partial class frmMyTemplate : Form
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(frmMyTemplate));
		/// <summary>
		/// Data access shared with the tree control; every load, save, delete and share goes
		/// through it and reads results back from its DataSet properties.
		/// </summary>
		Velnera.Common.DataLayer2 m_DataLayer;
		RibbonScm m_ribbonScm;
		/// <summary>
		/// InitializeComponent must run before the tab index is set and the handler is called,
		/// because both touch designer-created controls.
		/// </summary>
		public frmMyTemplate(Velnera.Common.DataLayer2 _DataLayer, RibbonScm _ribbonScm)
		{
			m_DataLayer = _DataLayer;
			m_ribbonScm = _ribbonScm;
			InitializeComponent();
			// Created before the tab handler runs, because selecting a node later clears and
			// merges into this cache without checking it for null.
			m_DsProjectTemplateBOMList = new DataSet();
			
            superTabStripSwitch.SelectedTabIndex = 1;//默认显示“我的模板”
            // Called directly so that the tree for tab 1 is loaded and the grid is locked when the
            // form is built.
            superTabStripSwitch_SelectedTabChanged(null, null);

			// Remembers the initial right-panel width so the splitter click can restore it on the
			// first expand.
			m_RightWidth = panelEx_Right.Width;
		}

		#region 事件管理

		/// <summary>
		/// Both branches clear the grid and lock it; only a cabinet node selected on tab 1 unlocks
		/// it again. The two boolean arguments to Refresh are swapped between the tabs, which is
		/// all that tells the two tree loads apart.
		/// </summary>
		private void superTabStripSwitch_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
		{
			mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Clear();

			//天下模板
			if (superTabStripSwitch.SelectedTabIndex == 0)
			{
				myTreeViewControl1.Refresh(m_DataLayer, m_ribbonScm, false, true);
				SetFpSpreadEnabled(false);
			}
			else
			{
                myTreeViewControl1.Refresh(m_DataLayer, m_ribbonScm, true, false);
				SetFpSpreadEnabled(false);
			}
		}

		/// <summary>
		/// Runs before the tree's selection moves, so SelectedNode is still the node being left;
		/// its name goes into the save prompt. Yes saves through the same path as the submit
		/// button, No drops the edited flag, and then the new node (e.Node) is loaded either way.
		/// </summary>
		private void myTreeViewControl1_TreeViewBeforeNodeSelect(object sender, AdvTreeNodeCancelEventArgs e)
		{
			if (mySuperGridControl1.isEdited)
			{
				if (MyMessageBox.MessageBoxShowQuestion("是否保存对屏柜【"+myTreeViewControl1.treeView.SelectedNode.Text+"】的修改？") == DialogResult.Yes)
				{
					this.mySuperGridControl1_SubmitClick(null, null);
				}
				else
				{
					mySuperGridControl1.isEdited = false;
				}
			}

			if (e.Node == null)
			{
				NodeSelect(null);
			}
			else
			{
				Node selectedNode = e.Node;			
				NodeSelect(selectedNode);
			}
		}

		/// <summary>
		/// 选择节点
		/// </summary>
		private void NodeSelect(Node myNode)
		{
			// A null node skips the data layer and leaves an empty, visible grid.
			if (myNode != null)
			{
				try
				{
					Node node = myNode;
					//判断屏柜节点
					if (superTabStripSwitch.SelectedTabIndex == 1)
						if (node.Tag != null )
						{
							if (node.Tag.ToString()==TreeNodeStyle.Cabinet)
							{
								SetFpSpreadEnabled(true);
							}
							else
							{
								SetFpSpreadEnabled(false);
							}
						}

					//选择模样显示样式
					if (node.DataKey == null || string.IsNullOrEmpty(node.DataKey.ToString()))
					{
						// Nodes without a data key have no stored rows, so the cache is emptied
						// and the grid is filled with nothing.
						m_DsProjectTemplateBOMList.Clear();
						FillSuperGridControl(node);
					}
					else
					{
						DataLayerResult result = m_DataLayer.GetProjectTemplateBomList(node.DataKey.ToString());
						// On a failed load the grid is emptied and locked before the method
						// returns early.
						if (GlobalDefine.CheckResult(result) != ResultStatus.OK)
						{
							m_DsProjectTemplateBOMList.Clear();
							FillSuperGridControl(node);
							SetFpSpreadEnabled(false);
							return;
						}
						// A successful call that leaves no DataSet is turned into an exception,
						// which the catch below reports to the user.
						if (m_DataLayer.DsProjectTemplateBOMList == null)
						{
							throw new Exception("获得模版数据时出错。");
						}
						// Clear then Merge copies the data layer's rows into the form's own cache,
						// so later reloads of the data layer do not change what
						// FillSuperGridControl reads.
						m_DsProjectTemplateBOMList.Clear();
						m_DsProjectTemplateBOMList.Merge(m_DataLayer.DsProjectTemplateBOMList);
						FillSuperGridControl(myNode);
					}
				}
				catch (Exception ex)
				{
					this.ExceptionHandler(ex);
				}
			}
			else
			{
				m_DsProjectTemplateBOMList.Clear();
				FillSuperGridControl(myNode);
			}
		}

        /// <summary>
        /// 设置FpSpread编辑状态
        /// </summary>
        /// <param name="enable"></param>
        private void SetFpSpreadEnabled(bool enable)
        {
			// The submit button is disabled whatever the argument is; it is turned on again only
			// by a cell edit or an insert.
			this.mySuperGridControl1.Enabled = enable;
			mySuperGridControl1.buttonItemSubmit.Enabled = false;
			this.mySuperGridControl1.bProductDelete.Enabled = enable;
        }

		/// <summary>
		/// 将对象转换传字符串
		/// </summary>
		private string GetObjStr(object obj)
		{
			// Returns "" for null and the trimmed text otherwise; DBNull.Value also yields "", so
			// empty database fields fall back to the numeric defaults in FillSuperGridControl.
			if (obj == null)
			{
				return "";
			}
			else
			{
				return obj.ToString().Trim();
			}
		}

        /// <summary>
        /// 填充屏柜清单
        /// </summary>
        private void FillSuperGridControl(Node myNode)
		{
			// Column layout used throughout the form: 0 row number (Tag holds the data type), 1
			// name (Tag holds the BOM id), 2 model, 3 manufacturer, 4 unit, 5 quantity, 6 marked
			// price, 7 discount, 8 factor, 9 cost, 10 total, 11 order number.
			mySuperGridControl1.superGridControl1.Visible = true;
			mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Clear();
			if (myNode != null)
			{
				// The grid is shown only for cabinet nodes; other node types get a hidden grid.
				if (myNode.Tag.ToString() != TreeNodeStyle.Cabinet)
				{
					mySuperGridControl1.superGridControl1.Visible = false;
				}
			}
			// DataSet.Clear keeps the tables and removes only their rows, so this returns early
			// only while nothing has ever been merged into the cache.
			if (m_DsProjectTemplateBOMList.Tables.Count == 0)
			{
				return;
			}
			int i = 0;
			foreach (DataRow row in m_DsProjectTemplateBOMList.Tables[0].Rows)
			{
				GridRow gridRow = new GridRow();
				GridCell gridCell = new GridCell(i + 1);
				gridCell.Tag = GetObjStr(row["T_DataType"]);
				gridRow.Cells.Add(gridCell);
				gridCell = new GridCell(row["F_Name"].ToString());
				gridCell.Tag = GetObjStr(row["F_BOM_ID"]);
				gridRow.Cells.Add(gridCell);
				gridCell = new GridCell(GetObjStr(row["F_Model"]));
				gridRow.Cells.Add(gridCell);
				gridCell = new GridCell(GetObjStr(row["F_Manufacturer"]));
				gridRow.Cells.Add(gridCell);
				gridCell = new GridCell(GetObjStr(row["F_Unit"]));
				gridRow.Cells.Add(gridCell);
				// Missing values default to quantity 0, price 0, discount 1 and factor 1;
				// non-empty text is parsed with double.Parse, so text that is not a number throws.
				double quantity = 0;
				if (!string.IsNullOrEmpty(GetObjStr(row["F_Numbers"])))
				{
					quantity = double.Parse(GetObjStr(row["F_Numbers"]));
				}
				gridCell = new GridCell(quantity);
				gridRow.Cells.Add(gridCell);
				double mkPrice = 0;
				if (!string.IsNullOrEmpty(GetObjStr(row["F_Marked_Price"])))
				{
					mkPrice = double.Parse(GetObjStr(row["F_Marked_Price"]));
				}
				gridCell = new GridCell(mkPrice);
				gridRow.Cells.Add(gridCell);
				double discount = 1;
				if (!string.IsNullOrEmpty(GetObjStr(row["F_Discount"])))
				{
					discount = double.Parse(GetObjStr(row["F_Discount"]));
				}
				gridCell = new GridCell(discount);
				gridRow.Cells.Add(gridCell);
				double factory = 1;
				if (!string.IsNullOrEmpty(GetObjStr(row["F_Quotation_Factor"])))
				{
					factory = double.Parse(GetObjStr(row["F_Quotation_Factor"]));
				}
				gridCell = new GridCell(factory);
				gridRow.Cells.Add(gridCell);
				double cost = 0;
				double market = 0;
				// With formula type "2" the discount is left out. Example: price 100, discount
				// 0.8, factor 1.2, quantity 3 gives cost 96 and total 288 normally, but cost 120
				// and total 360 with type "2".
				if (MyConfigCache.MarkedFormulaType == "2")
				{
					cost = mkPrice * factory;
					market = mkPrice * factory * quantity;
				}
				else
				{
					cost = mkPrice * discount * factory;
					market = mkPrice * discount * factory * quantity;
				}
				gridCell = new GridCell(cost);
				gridRow.Cells.Add(gridCell);
				gridCell = new GridCell(market);
				gridRow.Cells.Add(gridCell);
                gridCell = new GridCell(GetObjStr(row["F_OrderNO"]));
                gridRow.Cells.Add(gridCell);
				mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Add(gridRow);
				i++;
			}
			if (myNode != null && myNode.Tag.ToString() == TreeNodeStyle.Cabinet)
			{
				// Cabinets get a trailing blank row for typing new entries;
				// superGridControl1_CellValueChanged treats the last row as this entry row.
				mySuperGridControl1.superGridControl1.PrimaryGrid.NewRow(true);
			}
			mySuperGridControl1.superGridControl1.EndUpdate();
		}
		
		/// <summary>
		/// 单元格值改变
		/// </summary>
		private void superGridControl1_CellValueChanged(object sender, GridCellValueChangedEventArgs e)
		{
			// Any edit makes the submit button available.
			mySuperGridControl1.buttonItemSubmit.Enabled = true;
			// The handler is detached while it writes cells, so that its own assignments do not
			// raise the event again, and it is attached again at the end.
			mySuperGridControl1.cellValueChanged -= new EventHandler<GridCellValueChangedEventArgs>(superGridControl1_CellValueChanged);
			//除最后一行
			int max =mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Count-1;
			// max is the index of the last row, the blank entry row; rows above it are existing
			// entries.
			if (e.GridCell.RowIndex < max)
			{
				// The row number column cannot be edited: it is reset to its position plus one.
				if (e.GridCell.ColumnIndex==0)
				{
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[e.GridCell.ColumnIndex].Value = e.GridCell.RowIndex + 1;
				}
				// Only the quantity, price, discount or factor columns trigger a new cost and
				// total, using the same formula as FillSuperGridControl. Here an empty cell counts
				// as 0, so an empty discount gives a cost of 0 under the default formula. The
				// results are stored as strings.
				if (e.GridCell.ColumnIndex==5 || e.GridCell.ColumnIndex==6 || e.GridCell.ColumnIndex==7 || e.GridCell.ColumnIndex==8 )//数量、牌价，折扣，系数改变
				{
					double quantity = 0;
					double mkPrice = 0;
					double discount = 0;
					double factory = 0;
					if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[5].Value != null)
						quantity = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[5].Value.ToString());
					if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[7].Value != null)
						discount = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[7].Value.ToString());
					if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[8].Value != null)
						factory = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[8].Value.ToString());
					if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[6].Value != null)
						mkPrice = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[6].Value.ToString());
					double cost = 0;
					double market = 0;
					if (MyConfigCache.MarkedFormulaType == "2")
					{
						cost = mkPrice * factory;
						market = mkPrice * factory * quantity;
					}
					else
					{
						cost = mkPrice * discount * factory;
						market = mkPrice * discount * factory * quantity;
					}
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[9].Value = cost.ToString();
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[10].Value = market.ToString();
				}
			}
			else
			{
				// In the entry row, typing into a numeric column only resets that cell to 0; it
				// does not create a row.
				if (e.GridCell.ColumnIndex == 5 || e.GridCell.ColumnIndex == 6 || e.GridCell.ColumnIndex == 7 || e.GridCell.ColumnIndex == 8 || e.GridCell.ColumnIndex == 9 || e.GridCell.ColumnIndex == 10)
				{
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[e.GridCell.ColumnIndex].Value = 0d;
				}
				else
				{
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[0].Value = max + 1;
					((GridElement)((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[0]).Tag = 1;
					
					//模式
					if (e.GridCell.ColumnIndex != 1)
						((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[1].Value = "元件";
					((GridElement)((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[1]).Tag = Guid.NewGuid();
					
					//单位
					if (e.GridCell.ColumnIndex != 4)
						((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[4].Value = "台";
					//数量
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[5].Value = 1d;
					//牌价
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[6].Value = 0d;
					//折扣
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[7].Value = 1d;
					//系数
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[8].Value = 1d;
					//成本价
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[9].Value = 0d;
					//合计
					((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[e.GridCell.RowIndex]).Cells[10].Value = 0d;

					// A fresh blank entry row is appended so that there is always one at the
					// bottom.
					mySuperGridControl1.superGridControl1.PrimaryGrid.NewRow(true);
				}
			}
			mySuperGridControl1.cellValueChanged += this.superGridControl1_CellValueChanged;
		}

		/// <summary>
		/// 提交
		/// </summary>
		private void mySuperGridControl1_SubmitClick(object sender, EventArgs e)
		{
            // Without a selected node there is no tree id to save under.
            if (myTreeViewControl1.treeView.SelectedNode == null)
            {
                MyMessageBox.MessageBoxShowInformation("请选择节点保存");
                return;
            }

			//如果最后一个单元格处于编辑状态时，切换行为,造成cellValue_Change事件不可调用
			GridCell activeCell = mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveCell;
			if (activeCell!=null)
			{
				// Moving the active cell to the first cell and then moving focus away and back
				// ends any cell edit still in progress, so its value changed event fires before
				// Submit reads the grid.
				mySuperGridControl1.superGridControl1.PrimaryGrid.SetActiveCell(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[0])[0]);
			}

			mySuperGridControl1.textBoxItemQuery.Focus();
			mySuperGridControl1.superGridControl1.Focus();

			// Submit returns false on a failed save or any exception, and both give the same
			// warning.
			if (Submit())
			{
				MyMessageBox.MessageBoxShowInformation("保存成功");
			}
			else
			{
				MyMessageBox.MessageBoxShowWarning("提交失败");
			}
		}

		/// <summary>
		/// 插入数据
		/// </summary>
        private void mySuperGridControl1_ProductClick(object sender, EventArgs e)
		{
			mySuperGridControl1.buttonItemSubmit.Enabled = true;

			// Works out where the new row goes: with no active row it goes at the top; if the
			// active row is the last (entry) row, it goes just above it; otherwise just below the
			// active row. Example: 5 rows with the active row at 4 inserts at 4, and with the
			// active row at 2 inserts at 3.
			int minBlankIndex = mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Count;
			if (mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveRow == null)
			{
				minBlankIndex = 0;
			}
			else
			{
				if (mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveRow.Index < minBlankIndex)
				{
					int index = minBlankIndex - 1;
					if (mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveRow.Index == index)
					{
						minBlankIndex = mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveRow.Index;
					}
					else
					{
						minBlankIndex = mySuperGridControl1.superGridControl1.PrimaryGrid.ActiveRow.Index + 1;
					}
				}
			}

			GridRow gridRow = new GridRow();
			DataType dataType = DataType.Product;
			// The sender must be the ButtonItem that was clicked; its Name picks the data type,
			// and an unknown name keeps Product.
			ButtonItem m_item = (ButtonItem)sender;
			switch (m_item.Name)
			{
				case "btnProduct":
					dataType = DataType.Product;
					break;
				case "btnBusCu":
					dataType = DataType.CopperBus;
					break;
				case "btnBusAl":
					dataType = DataType.AluminumBus;
					break;
				case "btnAccessoriesProduct":
					dataType = DataType.Accessories;
					break;
				case "btnCabinet":
					dataType = DataType.Cabinet;
					break;
				case "btnDrawer":
					dataType = DataType.Drawer;
					break;
			}
			
			AddProduct(dataType, minBlankIndex, gridRow);
			mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Insert(minBlankIndex, gridRow);
            // Renumbering with UpdateSpreadIndex writes cells, so the edit handler is detached
            // around it so that no row is treated as a user edit.
            mySuperGridControl1.cellValueChanged -= new EventHandler<GridCellValueChangedEventArgs>(superGridControl1_CellValueChanged);
			mySuperGridControl1.UpdateSpreadIndex();
			mySuperGridControl1.cellValueChanged += this.superGridControl1_CellValueChanged;
		}

		/// <summary>
		/// Builds the cells of a new row for the given type: the first cell holds the row number
		/// and the data type as an int Tag, then name, model, supplier, unit, quantity 1, price,
		/// discount 1, factor 1, cost, total and order number. It must add exactly twelve cells so
		/// the column indexes used by the edit handler and Submit line up.
		/// </summary>
		private void AddProduct(DataType dataType, int rowIndex, GridRow gridRow)
		{
			GridCell gridCell = new GridCell();
			gridCell.Value = rowIndex + 1;
			gridCell.Tag = Convert.ToInt32(dataType);
			gridRow.Cells.Add(gridCell);

			gridCell = new GridCell();
			gridCell.Tag = Guid.NewGuid();

			switch (dataType)
			{
				case DataType.Product:
					//模式
					gridRow.Cells.Add(new GridCell("元件"));
					//型号
					gridRow.Cells.Add(new GridCell(""));
					//供应商
					gridRow.Cells.Add(new GridCell(""));
					//单位
					gridRow.Cells.Add(new GridCell("台"));
					//数量
					gridRow.Cells.Add(new GridCell(1d));
					//牌价
					gridRow.Cells.Add(new GridCell(0d));
					//折扣
					gridRow.Cells.Add(new GridCell(1d));
					//系数
					gridRow.Cells.Add(new GridCell(1d));
					//成本价
					gridRow.Cells.Add(new GridCell(1d));
					//合计
					gridRow.Cells.Add(new GridCell(0));
					//订货号
					gridRow.Cells.Add(new GridCell(""));
					break;
				case DataType.Cabinet:
					//模式
					gridRow.Cells.Add(new GridCell("柜体"));
					//型号
					gridRow.Cells.Add(new GridCell(""));
					//供应商
					gridRow.Cells.Add(new GridCell(""));
					//单位
					gridRow.Cells.Add(new GridCell("台"));
					//数量
					gridRow.Cells.Add(new GridCell(1d));
					//牌价
					gridRow.Cells.Add(new GridCell(0d));
					//折扣
					gridRow.Cells.Add(new GridCell(1d));
					//系数
					gridRow.Cells.Add(new GridCell(1d));
					//成本价
					gridRow.Cells.Add(new GridCell(0d));
					//合计
					gridRow.Cells.Add(new GridCell(0d));
					//订货号
					gridRow.Cells.Add(new GridCell(""));
					break;
				case DataType.Drawer:
					//模式
					gridRow.Cells.Add(new GridCell("抽体"));
					//型号
					gridRow.Cells.Add(new GridCell(""));
					//供应商
					gridRow.Cells.Add(new GridCell(""));
					//单位
					gridRow.Cells.Add(new GridCell("台"));
					//数量
					gridRow.Cells.Add(new GridCell(1d));
					//牌价
					gridRow.Cells.Add(new GridCell(0d));
					//折扣
					gridRow.Cells.Add(new GridCell(1d));
					//系数
					gridRow.Cells.Add(new GridCell(1d));
					//成本价
					gridRow.Cells.Add(new GridCell(0d));
					//合计
					gridRow.Cells.Add(new GridCell(0d));
					//订货号
					gridRow.Cells.Add(new GridCell(""));
					break;
                case DataType.Accessories:
                    //模式
                    gridRow.Cells.Add(new GridCell("辅料"));
                    //型号
                    gridRow.Cells.Add(new GridCell(""));
                    //供应商
                    gridRow.Cells.Add(new GridCell(""));
                    //单位
                    gridRow.Cells.Add(new GridCell("台"));
                    //数量
                    gridRow.Cells.Add(new GridCell(1d));
                    //牌价
                    gridRow.Cells.Add(new GridCell(0d));
                    //折扣
                    gridRow.Cells.Add(new GridCell(1d));
                    //系数
                    gridRow.Cells.Add(new GridCell(1d));
                    //成本价
                    gridRow.Cells.Add(new GridCell(0d));
                    //合计
                    gridRow.Cells.Add(new GridCell(0d));
                    //订货号
                    gridRow.Cells.Add(new GridCell(""));
                    break;
                case DataType.CopperBus:
                    //模式
                    gridRow.Cells.Add(new GridCell("铜排 TMY"));
                    //型号
                    gridRow.Cells.Add(new GridCell(""));
                    //供应商
                    gridRow.Cells.Add(new GridCell(""));
                    //单位
                    gridRow.Cells.Add(new GridCell("公斤"));
                    //数量
                    gridRow.Cells.Add(new GridCell(1d));
					// Copper and aluminium bars take their price from the configured value divided
					// by 1000; for example a setting of 60000 gives 60. With quantity, discount
					// and factor all 1, the same value is used for cost and total.
					double cprice = Convert.ToDouble(ConfigCache.CuPrice);
					cprice = cprice / 1000;
                    //牌价
                    gridRow.Cells.Add(new GridCell(cprice));
                    //折扣
                    gridRow.Cells.Add(new GridCell(1d));
                    //系数
                    gridRow.Cells.Add(new GridCell(1d));
					//成本价
					gridRow.Cells.Add(new GridCell(cprice));
                    //合计
					gridRow.Cells.Add(new GridCell(cprice));
                    //订货号
                    gridRow.Cells.Add(new GridCell(""));
                    break;
                case DataType.AluminumBus:
					 //模式
                    gridRow.Cells.Add(new GridCell("铝排 LMY"));
                    //型号
                    gridRow.Cells.Add(new GridCell(""));
                    //供应商
                    gridRow.Cells.Add(new GridCell(""));
                    //单位
                    gridRow.Cells.Add(new GridCell("公斤"));
                    //数量
                    gridRow.Cells.Add(new GridCell(1d));
					double alprice = Convert.ToDouble(ConfigCache.AlPrice);
					alprice = alprice / 1000;
                    //牌价
                    gridRow.Cells.Add(new GridCell(alprice));
                    //折扣
                    gridRow.Cells.Add(new GridCell(1d));
                    //系数
                    gridRow.Cells.Add(new GridCell(1d));
					//成本价
					gridRow.Cells.Add(new GridCell(alprice));
                    //合计
					gridRow.Cells.Add(new GridCell(alprice));
                    //订货号
                    gridRow.Cells.Add(new GridCell(""));
                    break ;

            }
		}
			
		#region 私有方法
		/// <summary>
		/// Returns the index of the first row whose number cell is null or empty. The loop has no
		/// upper bound, so such a row has to exist before this is called.
		/// </summary>
		private int GetMinBlankRowIndex()
		{
			int i = 0;
			while (true)
			{
				object obj = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[0].Value;
				if (obj == null || obj.ToString()=="")
				{
					break;
				}
				i++;
			}
			return i;
		}

		/// <summary>
		/// 提交数据，创建Excel模板。
		/// </summary>
		private bool Submit()
		{
			try
			{
				DataSet ds = new DataSet();

				// The request carries two tables: one row naming the tree node being saved, and
				// the full set of BOM rows for it.
				System.Data.DataTable dtTree = new DataTable("T_ProjectTemplate_Tree");
				dtTree.Columns.Add("F_ProjectTemplateTree_ID", typeof(string));

				MyAdvTreeNode currNode = (MyAdvTreeNode)(myTreeViewControl1.treeView.SelectedNode);
				// Built before the save, because the price refresh after a successful save needs
				// the node id, parent id and style.
				SCM.Core.DTO.ProjectTemplateTreeDTO treeDTO = this.GetProjectTemplateTreeDTO(currNode);
				
				DataRow row = dtTree.NewRow();
				row["F_ProjectTemplateTree_ID"] = currNode.F_ProjectTemplateTree_ID;
				dtTree.Rows.Add(row);

				ds.Tables.Add(dtTree);


				System.Data.DataTable dt = new DataTable("T_ProjectTemplate_BOM");

				ds.Tables.Add(dt);

				dt.Columns.Add("F_BOM_ID", typeof(Guid));
				dt.Columns.Add("F_ProjectTemplateTree_ID", typeof(Guid));
				dt.Columns.Add("F_Parent_BOM_ID", typeof(Guid));
				dt.Columns.Add("F_Name", typeof(string));
				dt.Columns.Add("F_Model", typeof(string));
				dt.Columns.Add("F_Unit", typeof(string));
				dt.Columns.Add("F_Numbers", typeof(double));
				dt.Columns.Add("F_Marked_Price", typeof(double));
				dt.Columns.Add("F_Marked_Price_Formula", typeof(string));
				dt.Columns.Add("F_TotalPrice", typeof(double));
				dt.Columns.Add("F_TotalPrice_Formula", typeof(string));
				dt.Columns.Add("F_Manufacturer", typeof(string));
				dt.Columns.Add("F_Series", typeof(string));
				dt.Columns.Add("F_Discount", typeof(double));
				dt.Columns.Add("F_Cost_Price", typeof(double));
				dt.Columns.Add("F_Quotation_Factor", typeof(double));
				dt.Columns.Add("F_Market_Price", typeof(double));
				dt.Columns.Add("T_Supplier_Discount", typeof(double));
				dt.Columns.Add("T_Supplier", typeof(string));
				dt.Columns.Add("F_OrderID", typeof(int));
				dt.Columns.Add("F_Product_ID", typeof(Guid));
                dt.Columns.Add("T_DataType", typeof(int));
                dt.Columns.Add("T_DataSourcesType", typeof(int));
                dt.Columns.Add("T_DqShopping_GoodsId", typeof(int));
                dt.Columns.Add("F_OrderNO", typeof(string));

				int n = 1;
				//其他栏位可以忽略
				for (int i = 0; i < mySuperGridControl1.superGridControl1.PrimaryGrid.Rows.Count; i++)
				{
					// Rows whose name cell is null are skipped; every other row is written with a
					// new BOM id, so the whole list goes out again and not just the changed rows.
					if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[1].Value!=null)
					{
						row = dt.NewRow();
						row["F_BOM_ID"] = Guid.NewGuid();
						row["F_ProjectTemplateTree_ID"] = new Guid(currNode.F_ProjectTemplateTree_ID);
						row["F_Parent_BOM_ID"] = System.DBNull.Value;

						// The data type comes from the row number cell's Tag; a missing or empty
						// Tag is saved as 1.
						if (((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[0].Tag == null
							|| ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[0].Tag.ToString()=="")
						{
							row["T_DataType"] = 1;
						}
						else
						{
							row["T_DataType"] =int.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[0].Tag.ToString());
						}
						
						row["F_Name"] = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[1].Value;
						row["F_Model"] = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[2].Value;
						row["F_Manufacturer"] = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[3].Value;
						row["F_Unit"] = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[4].Value;
						// Each numeric cell that is empty or cannot be parsed is stored as DBNull
						// instead of stopping the save.
						try
						{
							row["F_Numbers"] = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[5].Value.ToString());
						}
						catch
						{
							row["F_Numbers"] = DBNull.Value;
						}
						try
						{
							row["F_Marked_Price"] = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[6].Value.ToString());
						}
						catch
						{
							row["F_Marked_Price"] = DBNull.Value;
						}
						try
						{
							row["F_Discount"] = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[7].Value.ToString());
						}
						catch
						{
							row["F_Discount"] = DBNull.Value;
						}
						try
						{
							row["F_Quotation_Factor"] = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[8].Value.ToString());
						}
						catch
						{
							row["F_Quotation_Factor"] = DBNull.Value;
						}
						try
						{
							// The saved cost is price × discount and the market price is cost ×
							// factor, both worked out here. The total is taken from grid column 10
							// as it stands. Example: price 100, discount 0.8, factor 1.2 saves
							// cost 80 and market price 96.
							row["F_Cost_Price"] = double.Parse(row["F_Marked_Price"].ToString()) * double.Parse(row["F_Discount"].ToString());
						}
						catch
						{
							row["F_Cost_Price"] = DBNull.Value;
						}
						try
						{
							row["F_TotalPrice"] = double.Parse(((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[10].Value.ToString());
						}
						catch
						{
							row["F_TotalPrice"] = DBNull.Value;
						}
						try
						{
							row["F_Market_Price"] = double.Parse(row["F_Cost_Price"].ToString()) * double.Parse(row["F_Quotation_Factor"].ToString());
						}
						catch
						{
							row["F_Market_Price"] = DBNull.Value;
						}
						row["F_OrderNO"] = ((GridRow)mySuperGridControl1.superGridControl1.PrimaryGrid.Rows[i]).Cells[11].Value;
						row["F_TotalPrice_Formula"] = DBNull.Value;
						// Sort keys go in steps of 10 over the rows that are saved: 10, 20, 30 and
						// so on.
						row["F_OrderID"] = n * 10;
						row["F_Product_ID"] = DBNull.Value;

						dt.Rows.Add(row);
						n++;
					}
				}
                
				DataLayerResult result = m_DataLayer.UpdateProjectTemplateBomDataSet(ds);
				if (GlobalDefine.CheckResult(result) == ResultStatus.OK)
				{
					//刷新价格
					m_DataLayer.UpdateProjectTemplateTreePrice(treeDTO);
					// -1 means the node's price could not be read back, so the whole tree is
					// reloaded. The UI thread pumps messages until the tree's background worker is
					// done, so that the tree is complete before the method returns.
					double newPrice = GetPriceByTreeId(treeDTO.F_ProjectTemplateTree_ID);
					//当树中没有该节点,则需要进行树节点台刷新
					if (newPrice < 0)
					{
						myTreeViewControl1.Refresh(m_DataLayer, m_ribbonScm, true, false);
						while (myTreeViewControl1.myBbackgroundWorker.IsBusy)
						{
							Application.DoEvents();
						}
					}
					else
					{
						// Otherwise only the difference is pushed up the tree. Example: a node
						// priced 500 whose new price is 650 adds 150 to it and to its cabinet
						// ancestors.
						newPrice = newPrice - currNode.price;
						if (newPrice != 0)
						{
							UpdateNodePrice(currNode, newPrice);
						}
					}
					// The edited flag is cleared only after a successful save, so a failed save
					// still prompts again on the next node change or on close.
					mySuperGridControl1.isEdited = false;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				log.Error(null, e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 根据节点ID获取模板价格
		/// </summary>
		/// <param name="treeId"></param>
		/// <returns></returns>
		private double GetPriceByTreeId(string treeId)
		{
			// Returns -1 when the list cannot be loaded, when no row matches, or after an error
			// has been shown to the user.
			double price = -1;
			try
			{
				DataLayerResult result = m_DataLayer.GetProjectTemplateTreeList(false);
				if (GlobalDefine.CheckResult(result) != ResultStatus.OK)
				{
					return price;
				}
				if (m_DataLayer.DsProjectTemplateTreeList == null)
				{
					return price;
				}
                DataSet tempDataTable = m_DataLayer.DsProjectTemplateTreeList;
				DataRow[] rows;
				if (tempDataTable != null && tempDataTable.Tables.Count > 0 && tempDataTable.Tables[0].Rows.Count > 0)
				{
					// Single quotes in the id are doubled so that the value stays a single string
					// literal in the DataTable.Select filter.
					rows = tempDataTable.Tables[0].Select("F_ProjectTemplateTree_ID = '" + (treeId ?? "").Replace("'", "''") + "'");
					if (rows.Length > 0)
					{
						price = Convert.ToDouble(rows[0]["F_Price"]);
					}
				}
			}
			catch (Exception e)
			{
				this.ExceptionHandler(e);
			}
			return price;

		}

		/// <summary>
		/// 得到对应节点
		/// </summary>
		/// <param name="node"></param>
		private SCM.Core.DTO.ProjectTemplateTreeDTO GetProjectTemplateTreeDTO(MyAdvTreeNode node)
		{
			SCM.Core.DTO.ProjectTemplateTreeDTO treeDTO = new SCM.Core.DTO.ProjectTemplateTreeDTO();
			treeDTO.F_ProjectTemplateTree_ID = node.F_ProjectTemplateTree_ID;
			if (node.Parent != null)
			{
				MyAdvTreeNode parentNode = (MyAdvTreeNode)node.Parent;
				treeDTO.F_ParentID = parentNode.F_ProjectTemplateTree_ID;
			}
			string tag = node.Tag.ToString();
			// Style codes: folder 100, drawer 200, cabinet 0; other tags leave the DTO default.
			if (tag == TreeNodeStyle.Folder)
			{
				treeDTO.F_Style = 100;
			}
			if (tag == TreeNodeStyle.Drawer)
			{
				treeDTO.F_Style = 200;
			}
			if (tag == TreeNodeStyle.Cabinet)
			{
				treeDTO.F_Style = 0;
			}
			
			return treeDTO;
		}

		/// <summary>
		/// 删除节点
		/// </summary>
		private void myTreeViewControl1_BtnItemDeleteClick(object sender, EventArgs e)
		{
			try
			{
				if (sender != null)
				{
					// The tree control passes the node to delete as the sender.
					MyAdvTreeNode node = (MyAdvTreeNode)sender;

                    string nodeType = "节点";
					if (node.Tag.ToString() == TreeNodeStyle.Cabinet)
					{
						nodeType = "屏柜";
					}
					if (node.Tag.ToString() == TreeNodeStyle.Folder)
					{
						nodeType = "分类";
					}
					if (MyMessageBox.MessageBoxShowQuestion("是否要删除" + nodeType + "【" + node.Text + "】？") == DialogResult.No)
					{
						return;
					}
                    // Cleared before the delete so that moving the selection afterwards does not
                    // offer to save rows that are going away.
                    mySuperGridControl1.isEdited = false;

					// Neighbours are captured before the node is removed, so a replacement
					// selection can still be found afterwards.
					MyAdvTreeNode prevNode = (MyAdvTreeNode)node.PrevNode;
					MyAdvTreeNode nextNode = (MyAdvTreeNode)node.NextNode;
					MyAdvTreeNode parentNode = (MyAdvTreeNode)node.Parent;
					DataLayerResult result = m_DataLayer.DeleteProjectTemplateTree(node.F_ProjectTemplateTree_ID);
					if (GlobalDefine.CheckResult(result) == ResultStatus.OK)
					{
						//当父节点不为空且父节点不为自根节点时
						if (node.Parent != null && node.Parent.Tag != TreeNodeStyle.Root)
						{
							// For a nested node, the parent chain's price is lowered by the node's
							// price both on the server and in the tree before the node is
							// detached; top-level nodes are removed from the root without a price
							// update.
							SCM.Core.DTO.ProjectTemplateTreeDTO treeDTO = new SCM.Core.DTO.ProjectTemplateTreeDTO();
							treeDTO.F_ProjectTemplateTree_ID = node.F_ProjectTemplateTree_ID;
							treeDTO.F_Name = node.Text;
							treeDTO.F_ParentID = node.Parent.DataKey.ToString();
							treeDTO.F_OrderID = node.F_OrderID;
							treeDTO.F_Style = node.F_Style; 
							treeDTO.F_Price = -(node.price);
							m_DataLayer.UpdateProjectTemplateTreePrice(treeDTO);
							UpdateNodePrice((MyAdvTreeNode)node.Parent, -(node.price));
							//删除非根节点节点
							((MyAdvTreeNode)node.Parent).Nodes.Remove(node);
						}
						else
						{
							myTreeViewControl1.rootNode.Nodes.Remove(node);
						}
						
						// If removing the node left nothing selected, the next sibling is
						// selected, then the previous one, then the parent; with none of these the
						// grid is emptied.
						if (myTreeViewControl1.treeView.SelectedNode == null)
						{
							if (nextNode != null)
							{
								myTreeViewControl1.treeView.SelectedNode = nextNode;
							}
							else if (prevNode != null)//删除的是兄弟节点中的最后一个时，选择其上一位兄弟节点
							{
								myTreeViewControl1.treeView.SelectedNode = prevNode;
							}
							else if (parentNode != null)//否则，选择父节点
							{
								myTreeViewControl1.treeView.SelectedNode = parentNode;
							}
							else
							{
                                m_DsProjectTemplateBOMList.Clear();
								FillSuperGridControl(node);
							}
						}
					}
					else
					{
						MyMessageBox.MessageBoxShowWarning("删除节点失败");
						return;
					}
				}
			}
			catch (Exception ex)
			{
				this.ExceptionHandler(ex);
			}
		}

		#endregion

		#endregion

		#region 事件

		/// <summary>
		/// 我的模板——共享
		/// </summary>
		private void myTreeViewControl1_btnItemShareClick(object sender, EventArgs e)
		{
			try
			{
				if (sender != null)
				{
					// Sharing removes the node from this tree and takes its price off the parent
					// chain, the same way a delete does.
					MyAdvTreeNode node = (MyAdvTreeNode)sender;

					MyAdvTreeNode prevNode = (MyAdvTreeNode)node.PrevNode;
					MyAdvTreeNode nextNode = (MyAdvTreeNode)node.NextNode;
					MyAdvTreeNode parentNode = (MyAdvTreeNode)node.Parent;
					DataLayerResult result = m_DataLayer.ShareProjectTemplateTree(node.F_ProjectTemplateTree_ID);
					if (GlobalDefine.CheckResult(result) == ResultStatus.OK)
					{
						//当父节点不为空
						if (node.Parent != null)
						{
							SCM.Core.DTO.ProjectTemplateTreeDTO treeDTO = new SCM.Core.DTO.ProjectTemplateTreeDTO();
							treeDTO.F_ProjectTemplateTree_ID = node.F_ProjectTemplateTree_ID;
							treeDTO.F_Name = node.Text;
							if (node.Parent != null)
							{
								treeDTO.F_ParentID = node.Parent.DataKey.ToString();
							}
							treeDTO.F_OrderID = node.F_OrderID;
							treeDTO.F_Style = node.F_Style;
							treeDTO.F_Price = -(node.price);
							m_DataLayer.UpdateProjectTemplateTreePrice(treeDTO);
							UpdateNodePrice((MyAdvTreeNode)node.Parent, -(node.price));
							//删除非根节点节点
							((MyAdvTreeNode)node.Parent).Nodes.Remove(node);
						}
						else
						{
							myTreeViewControl1.treeView.Nodes.Remove(node);
						}

						if (myTreeViewControl1.treeView.SelectedNode == null)
						{
							if (nextNode != null)
							{
								myTreeViewControl1.treeView.SelectedNode = nextNode;
							}
							else if (prevNode != null)
							{
								myTreeViewControl1.treeView.SelectedNode = prevNode;
							}
							else if (parentNode != null)
							{
								myTreeViewControl1.treeView.SelectedNode = parentNode;
							}
						}
					}
					else
					{
						MyMessageBox.MessageBoxShowWarning("删除节点失败");
						return;
					}
				}
			}
			catch (Exception ex)
			{
				this.ExceptionHandler(ex);
			}
		}

		#endregion

		#region 错误处理，锁定节点

		/// <summary>
		/// Every caught exception shows the same generic message box to the user and writes the
		/// exception to the log.
		/// </summary>
		private void ExceptionHandler(Exception e)
		{
			MyMessageBox.MessageBoxShowError("未知错误！请返回。");
			log.Error(null,e);
		}

		#endregion

		/// <summary>
		/// Adds the price difference to a cabinet node and refreshes its price cell, then repeats
		/// on the parent while the parent is also a cabinet. Example: a cabinet of 200 inside a
		/// cabinet of 1000, with -50, becomes 150 and 950. Nodes of other types are left unchanged.
		/// </summary>
		private void UpdateNodePrice(MyAdvTreeNode node, double price)
		{
			if (node.Tag == "cabinet")
			{
				node.price += price;
				node.Cells["price"].Text = StringUtils.ConvertDouble(node.price);
				if (node.Parent.Tag == "cabinet")
				{
					UpdateNodePrice((MyAdvTreeNode)node.Parent, price);
				}
			}
		}

		private void expandableSplitter1_LocationChanged(object sender, EventArgs e)
		{
			// The splitter position is written to user settings and saved on every move.
			Point p = expandableSplitter1.Location;
			Properties.Settings.Default.Setting1 = p;
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Width of the right panel kept across collapse and expand, so the form can grow back by
		/// the same amount.
		/// </summary>
		private int m_RightWidth;

		private void expandableSplitter1_Click(object sender, EventArgs e)
		{
			// While Expanded is true the current panel width is recorded and the form shrinks by
			// it; otherwise the form grows by the recorded width.
			if (expandableSplitter1.Expanded)
			{
				m_RightWidth = panelEx_Right.Width;
				this.Width = this.Width - m_RightWidth;
			}
			else
			{
				this.Width = this.Width + m_RightWidth;
			}
		}

		private void frmMyTemplate_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Offers the same save prompt as a node change; the close is never cancelled, so
			// choosing No discards the changes.
			if (mySuperGridControl1.isEdited)
			{
				if (MyMessageBox.MessageBoxShowQuestion("是否保存对屏柜【" + myTreeViewControl1.treeView.SelectedNode.Text + "】的修改？") == DialogResult.Yes)
				{
					this.mySuperGridControl1_SubmitClick(null, null);
				}
				else
				{
					mySuperGridControl1.isEdited = false;
				}
			}
		}

		/// <summary>
		/// 清单缓存
		/// </summary>
		private DataSet m_DsProjectTemplateBOMList;
	}
}
