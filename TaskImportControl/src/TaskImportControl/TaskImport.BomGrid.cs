/*
 * Turns BOM data into DevComponents SuperGrid rows and drives part of the import wizard. BOM
 * entries arrive as XML nodes and are copied into a DataTable. Rows of that table then become grid
 * rows in one of two column layouts. In the main layout, each price difference is computed and
 * colour-coded against the cost price, and each modifier account is mapped to a nickname through
 * `_dsMember`. Picking a source in `comboBoxEx1` stores its value on the selected tree node's
 * DataRow, sets the price columns' visibility from global flags, and rebuilds `superGridControl2`.
 * The wizard handlers restore the last folder from the current user's registry, fill the form from
 * `_dsOneProject`, and switch the input fields between the New and Merge modes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.AdvTree;
using DevComponents.Editors;
using DevComponents.DotNetBar.SuperGrid.Style;
using System.IO;
using Velnera.Common.DTO;
using Velnera.Utils;
using ICSharpCode.SharpZipLib.Zip;

namespace TaskImportControl
{
    public partial class TaskImport : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 建立新行
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <param name="rowIndex">行号</param>
        /// <returns></returns>
        private GridRow GetNewGridRow(DataRow dr, int rowIndex)
        {
            // Cells are added by position, so the order of the `Add` calls below must follow the
            // grid's column order. Inserting, removing or reordering one call shifts every later
            // value into the wrong column.
            GridRow gr = new GridRow();//新行

            // A positive `rowIndex` gets a sequence number. Zero or a negative value leaves the
            // sequence and name cells blank and skips the `F_Remark` quantity override further
            // down.
            if (rowIndex > 0)
            {
                gr.Cells.Add(new GridCell(rowIndex));//序号
            }
            else
            {
                gr.Cells.Add(new GridCell(""));//序号
            }

            // A blank `T_DataType` counts as 1 and a blank `F_IsSecondary` counts as 0. A
            // non-numeric value makes `int.Parse` throw out of this method.
            int iDateType = 1;
            if (dr["T_DataType"].ToString().Trim() != "")
            {
                iDateType = int.Parse(dr["T_DataType"].ToString().Trim());
            }
            int isSecondary = 0;
            if (dr["F_IsSecondary"].ToString().Trim() != "")
            {
                isSecondary = int.Parse(dr["F_IsSecondary"].ToString().Trim());
            }

            // Only type 1 is labelled here, as a secondary or ordinary component depending on
            // `F_IsSecondary`. Every other value is cast to `DataType` and named by
            // `BomDTO.GetDataTypeName`.
            switch (iDateType)
            {
                case 1://普通
                    {
                        if (isSecondary > 0)
                        {
                            gr.Cells.Add(new GridCell("二次元件"));//类型
                        }
                        else
                        {
                            gr.Cells.Add(new GridCell("元件"));//类型
                        }
                    }
                    break;
                default:
                    {
                        string strDataTypeName = BomDTO.GetDataTypeName((DataType)iDateType);
                        gr.Cells.Add(new GridCell(strDataTypeName));//类型
                    }
                    break;
            }


            if (rowIndex > 0)
            {
                string F_Name = dr["F_Name"].ToString();
                gr.Cells.Add(new GridCell(F_Name));//名称
            }
            else
            {
                gr.Cells.Add(new GridCell(""));//名称
            }


            gr.Cells.Add(new GridCell(dr["F_Model"].ToString()));//型号

            gr.Cells.Add(new GridCell(dr["F_Unit"].ToString()));//单位
            // Unlike the price fields, `F_Numbers` goes through `double.Parse` directly, so an
            // empty or non-numeric quantity throws instead of becoming 0.
            double dbNum = double.Parse(dr["F_Numbers"].ToString());
            if (rowIndex > 0)
            {
                if (!string.IsNullOrEmpty(dr["F_Remark"].ToString()))
                {
                    // If the remark holds a '≌' separator, the second segment replaces the
                    // quantity. For example, "x≌3" gives 3, and "a≌2.5≌b" gives 2.5. A non-numeric
                    // second segment throws.
                    string[] sourceInfo = dr["F_Remark"].ToString().Split(new char[] { '≌' });//拆分源路径
                    if (sourceInfo.Length > 1)
                    {
                        dbNum = double.Parse(sourceInfo[1]);
                    }
                }
            }
            gr.Cells.Add(new GridCell(dbNum));//数量
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Market_Price"].ToString()))));//市场价

            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Cost_Price"].ToString()))));//成本价格
            // Market price minus cost price, with empty or unparseable values treated as 0 by
            // `DoubleParse`. For example, market 120 and cost 100 give 20.
            double difference_Price = DoubleParse(dr["F_Market_Price"].ToString()) - DoubleParse(dr["F_Cost_Price"].ToString());

            GridCell gc1 = new GridCell();
            gc1.Value = StringUtils.ConvertDouble(difference_Price);
            // The cost price is passed as the reference value, so the colour threshold scales with
            // cost even though the parameter is called `marketprice`.
            GetSafetyFactorColour(difference_Price, DoubleParse(dr["F_Cost_Price"].ToString()), gc1);
            gr.Cells.Add(gc1);//差价
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_TotalPrice"].ToString()))));//成本总价
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Marked_Price"].ToString()))));//标价
            gr.Cells.Add(new GridCell(dr["F_Discount"].ToString()));//折扣
            gr.Cells.Add(new GridCell(dr["F_Manufacturer"].ToString()));//厂商
            gr.Cells.Add(new GridCell(dr["F_Series"].ToString()));//系列/品牌
            gr.Cells.Add(new GridCell(dr["T_Supplier"].ToString()));//供应商
            gr.Cells.Add(new GridCell(dr["F_OrderNO"].ToString()));//排序
            gr.Cells.Add(new GridCell(GetNickNameByMemberID(dr["F_Last_Modify_User_Account"].ToString())));//最后修改人
            gr.Cells.Add(new GridCell(dr["F_Last_Modify_Time"].ToString()));//最后修改时间


            // Uses the quantity after any remark override. For example, a difference of 20 and a
            // quantity of 3 give 60. This value is not colour-coded.
            double F_DifferTotalPrice = difference_Price * dbNum;

            GridCell gc3 = new GridCell();//（市场价-成本价格）*数量
            gc3.Value = StringUtils.ConvertDouble(F_DifferTotalPrice);
            gr.Cells.Add(gc3);

            return gr;
        }

        /// <summary>
        /// 获取成本价格与市场价格标色
        /// </summary>
        /// <param name="difference_Price"></param>
        /// <param name="marketprice"></param>
        /// <param name="cell"></param>
        private void GetSafetyFactorColour(double difference_Price, double marketprice, GridCell cell)
        {
            // The branch order matters: the white test comes before the negative test. If a
            // reference were 100 and the factor 0.1, a difference of 15 would be white, -5 red,
            // and 0 to 10 yellow. With a zero reference, any positive difference is white and zero
            // is yellow.
            if (difference_Price > marketprice * GlobalDefines.safetyFactor)//白色
            {
                cell.CellStyles.Default.Background.Color1 = Color.White;
            }
            else if (difference_Price < 0)//红色
            {
                cell.CellStyles.Default.Background.Color1 = Color.Red;
            }
            else//黄色
            {
                cell.CellStyles.Default.Background.Color1 = Color.Yellow;
            }
        }

        /// <summary>
        /// Returns 0 for an empty string and for any text `double.Parse` rejects, such as "abc" or
        /// an overflowing value. The parse uses the current culture's number format. Null is not
        /// guarded and makes `double.Parse` throw, which the catch also turns into 0.
        /// </summary>
        private double DoubleParse(string str)
        {
            double dbTemp = 0;
            if (str != "")
            {
                try
                {
                    dbTemp = double.Parse(str);
                }
                catch
                {
                }
            }
            return dbTemp;
        }

        /// <summary>
        /// 添加数据行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="productNode"></param>
        private void AddBomDataRow(DataTable dt, XmlNode productNode)
        {
            // Every attribute read below must exist on `productNode`. A missing one makes
            // `Attributes[...]` return null, and `InnerText` then throws. `dt` must also already
            // contain columns with these names.
            DataRow dr = dt.NewRow();

            dr["F_BOM_ID"] = productNode.Attributes["F_BOM_ID"].InnerText;
            dr["F_Parent_BOM_ID"] = productNode.Attributes["F_Parent_BOM_ID"].InnerText;
            dr["F_Name"] = productNode.Attributes["F_Name"].InnerText;
            dr["F_Model"] = productNode.Attributes["F_Model"].InnerText;
            dr["F_Unit"] = productNode.Attributes["F_Unit"].InnerText;
            dr["F_Numbers"] = productNode.Attributes["F_Numbers"].InnerText;
            dr["F_Marked_Price"] = productNode.Attributes["F_Marked_Price"].InnerText;
            dr["F_TotalPrice"] = productNode.Attributes["F_TotalPrice"].InnerText;
            dr["F_Manufacturer"] = productNode.Attributes["F_Manufacturer"].InnerText;
            dr["F_Series"] = productNode.Attributes["F_Series"].InnerText;
            // An empty `F_Discount` defaults to 1.0, meaning no discount. A present value is
            // parsed and normalised through `StringUtils.ConvertDoubleStr`, and non-numeric text
            // throws.
            double dbdb = 1.0d;
            if (!string.IsNullOrEmpty(productNode.Attributes["F_Discount"].InnerText))
            {
                dbdb = double.Parse(productNode.Attributes["F_Discount"].InnerText);
            }
            dr["F_Discount"] = StringUtils.ConvertDoubleStr(dbdb);
            dr["F_Cost_Price"] = productNode.Attributes["F_Cost_Price"].InnerText;
            dr["T_Supplier"] = productNode.Attributes["T_Supplier"].InnerText;
            dr["F_OrderNO"] = productNode.Attributes["F_OrderNO"].InnerText;
            dr["T_DataType"] = productNode.Attributes["T_DataType"].InnerText;
            dr["F_IsSecondary"] = productNode.Attributes["F_IsSecondary"].InnerText;
            dr["F_Last_Modify_User_Account"] = productNode.Attributes["F_Last_Modify_User_Account"].InnerText;
            dr["F_Last_Modify_Time"] = productNode.Attributes["F_Last_Modify_Time"].InnerText;
            dr["F_Remark"] = productNode.Attributes["F_Remark"].InnerText;
            dr["F_Market_Price"] = productNode.Attributes["F_Market_Price"].InnerText;
            // The row only becomes part of the table here. An exception above leaves `dt`
            // unchanged.
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// 建立新行--专业为价格视图
        /// </summary>
        /// <param name="dr">数据行</param>
        /// <returns></returns>
        private GridRow GetNewGridRow(DataRow dr)
        {
            // This price-view layout differs from the other overload in several ways. The type
            // cell comes last. The quantity is kept as raw text. The difference and
            // total-difference values are read from the precomputed `F_difference_Price` and
            // `F_difference_TotalPrice` columns rather than calculated. There is no colour coding
            // and no remark override.
            GridRow gr = new GridRow();//新行
            string strName = dr["F_Name"].ToString();
            gr.Cells.Add(new GridCell(strName));//名称            
            gr.Cells.Add(new GridCell(dr["F_Model"].ToString()));//型号            
            gr.Cells.Add(new GridCell(dr["F_Unit"].ToString()));//单位
            gr.Cells.Add(new GridCell(dr["F_Numbers"].ToString()));//数量
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Market_Price"].ToString()))));//市场价
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Cost_Price"].ToString()))));//成本价格
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_difference_Price"].ToString()))));//差价
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_TotalPrice"].ToString()))));//成本总价
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Marked_Price"].ToString()))));//标价               
            gr.Cells.Add(new GridCell(dr["F_Manufacturer"].ToString()));//厂商
            gr.Cells.Add(new GridCell(dr["F_Series"].ToString()));//系列/品牌
            gr.Cells.Add(new GridCell(dr["F_Discount"].ToString()));//折扣
            gr.Cells.Add(new GridCell(dr["T_Supplier"].ToString()));//供应商
            gr.Cells.Add(new GridCell(dr["F_OrderNO"].ToString()));//排序            
            gr.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_difference_TotalPrice"].ToString()))));//（市场价-成本价格）*数量

            // This uses the same type-label rules as the other overload, including throwing on a
            // non-numeric `T_DataType` or `F_IsSecondary`.
            int iDateType = 1;
            if (dr["T_DataType"].ToString().Trim() != "")
            {
                iDateType = int.Parse(dr["T_DataType"].ToString().Trim());
            }
            int isSecondary = 0;
            if (dr["F_IsSecondary"].ToString().Trim() != "")
            {
                isSecondary = int.Parse(dr["F_IsSecondary"].ToString().Trim());
            }

            switch (iDateType)
            {
                case 1://普通
                    {
                        if (isSecondary > 0)
                        {
                            gr.Cells.Add(new GridCell("二次元件"));//类型
                        }
                        else
                        {
                            gr.Cells.Add(new GridCell("元件"));//类型
                        }
                    }
                    break;
                default:
                    {
                        string strDataTypeName = BomDTO.GetDataTypeName((DataType)iDateType);
                        gr.Cells.Add(new GridCell(strDataTypeName));//类型
                    }
                    break;
            }
            return gr;
        }

        /// <summary>
        /// 获取昵称
        /// </summary>
        /// <param name="F_Member_ID">昵称</param>
        /// <returns></returns>
        private string GetNickNameByMemberID(string F_Member_ID)
        {
            string sRes = "";
            // Single quotes are doubled so the account is read as a literal inside the
            // `DataTable.Select` filter. For example, O'Neil becomes 'O''Neil'. A null account is
            // treated as empty, and only the first match is used.
            DataRow[] drsPerson = _dsMember.Tables[0].Select("F_Member_ID = '" + (F_Member_ID ?? "").Replace("'", "''") + "'");
            if (drsPerson.Length > 0)
            {
                sRes = drsPerson[0]["F_NickName"].ToString();
            }
            // Falls back to the account itself when there is no match or the nickname is empty, so
            // a null account comes back as null.
            if (sRes != "")
            {
                return sRes;
            }
            else
            {
                return F_Member_ID;
            }
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing until both a tree node and a combo value are selected, which also
            // covers selection changes while the combo is being filled.
            if (advTreeBom.SelectedNode == null)
            {
                return;
            }
            if (comboBoxEx1.SelectedValue == null)
            {
                return;
            }
            // The selected node's `Tag` must be a DataRow, or the cast throws. The chosen source
            // value is written directly into that row's `F_BOM_XML`.
            DataRow currentDr = (DataRow)advTreeBom.SelectedNode.Tag;
            currentDr["F_BOM_XML"] = this.comboBoxEx1.SelectedValue.ToString();
            // Only nodes with more than six cells have an `F_Submit_From` cell to show the source
            // name in.
            if (advTreeBom.SelectedNode.Cells.Count > 6)
            {
                advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = this.comboBoxEx1.Text;//显示引用源
            }
            // Marked-price visibility follows `_IsShowMarkedPrice`, and the cost total is always
            // hidden whatever source is chosen.
            superGridControl2.PrimaryGrid.Columns["F_Marked_Price"].Visible = this._IsShowMarkedPrice;
            superGridControl2.PrimaryGrid.Columns["F_TotalPrice"].Visible = false;
            // The source name is matched by substring, and the SuperWORKS test runs first. A name
            // containing both "SuperWORKS" and "Winner" therefore hides every price column.
            if (comboBoxEx1.Text.Contains("SuperWORKS"))
            {
                superGridControl2.PrimaryGrid.Columns["F_Market_Price"].Visible = false;
                superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].Visible = false;
                superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = false;
                superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = false;
                superGridControl2.PrimaryGrid.Columns["F_Discount"].Visible = false;
                superGridControl2.PrimaryGrid.Columns["T_Supplier"].Visible = false;
            }
            else
            {
                superGridControl2.PrimaryGrid.Columns["F_Market_Price"].Visible = GlobalDefines.IsShowPrice;

                // Winner sources label the cost column 成本价格 and gate it with `IsShowCostPrice`.
                // Every other source labels it 采购价 and uses `IsShowPrice2`.
                if (comboBoxEx1.Text.Contains("Winner"))
                {
                    superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].HeaderText = "成本价格";
                    superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].Visible = GlobalDefines.IsShowCostPrice;

                    // The difference columns are derived from both market and cost prices, so they
                    // are shown only when both of those columns are visible.
                    if (GlobalDefines.IsShowPrice && GlobalDefines.IsShowCostPrice)
                    {
                        superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = true;
                        superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = true;
                    }
                    else
                    {
                        superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = false;
                        superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = false;
                    }
                    superGridControl2.PrimaryGrid.Columns["F_Discount"].Visible = GlobalDefines.IsShowCostPrice;
                    superGridControl2.PrimaryGrid.Columns["T_Supplier"].Visible = GlobalDefines.IsShowCostPrice;

                }
                else
                {
                    superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].HeaderText = "采购价";
                    superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].Visible = GlobalDefines.IsShowPrice2;

                    if (GlobalDefines.IsShowPrice && GlobalDefines.IsShowPrice2)
                    {
                        superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = true;
                        superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = true;
                    }
                    else
                    {
                        superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = false;
                        superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = false;
                    }

                    superGridControl2.PrimaryGrid.Columns["F_Discount"].Visible = GlobalDefines.IsShowPrice2;
                    superGridControl2.PrimaryGrid.Columns["T_Supplier"].Visible = GlobalDefines.IsShowPrice2;
                }
            }

            // Rebuilding runs after the visibility changes, so the grid is redrawn with the new
            // column set.
            this.SetSuperGridControl2(advTreeBom.SelectedNode);
        }

        private void wizardPage4_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Defaults to New mode, which also runs `chxxNew_CheckedChanged` if the state changes.
            // Merge stays disabled when `_canMerge` is false.
            this.chxxNew.Checked = true;
            if (!_canMerge)//不允许合并
            {
                this.chxxMerge.Enabled = false;
            }
            //读取注册表
            string subKey = "Software\\Microsoft\\SuperBOM";//要读取的二级制表的项值
            // The folder stored in the registry is used only if it still exists. If the path box
            // is still empty afterwards, My Documents is used. Any registry or IO exception is
            // swallowed, leaving the box as it was.
            try
            {
                Microsoft.Win32.RegistryKey keyHKLM = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey);
                if (keyHKLM != null)
                {
                    string lastOpenDir = (string)keyHKLM.GetValue("LastRecFilePath");
                    if (!string.IsNullOrEmpty(lastOpenDir))
                    {
                        if (Directory.Exists(lastOpenDir))
                        {
                            this.txtFilePath.Text = lastOpenDir;
                        }
                    }
                    keyHKLM.Close();
                }
                if (string.IsNullOrEmpty(this.txtFilePath.Text))
                {
                    //获取指定的特殊文件夹路径
                    this.txtFilePath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
            }
            catch { }



            // Reads the first row of `_dsOneProject` table 0, so an empty table throws. An
            // unparseable `F_QuotationTime` makes `DateTime.Parse` throw, and a blank one falls
            // back to the current time.
            this.txtName.Text = this.rootNode2.Text;
            if (_dsOneProject.Tables[0].Rows[0]["F_QuotationTime"].ToString() != "")
            {
                this.txtQuotationTime.Value = DateTime.Parse(_dsOneProject.Tables[0].Rows[0]["F_QuotationTime"].ToString());
            }
            else
            {
                this.txtQuotationTime.Value = System.DateTime.Now;
            }
            this.txtCustomName.Text = _dsOneProject.Tables[0].Rows[0]["F_Custom_Name"].ToString();
            this.txtCustomContact.Text = _dsOneProject.Tables[0].Rows[0]["F_Custom_Contact"].ToString();
            this.txtCustomSellArea.Text = _dsOneProject.Tables[0].Rows[0]["F_Custom_SellArea"].ToString();
            this.txtCustomFax.Text = _dsOneProject.Tables[0].Rows[0]["F_Custom_Fax"].ToString();
            this.txtFactoryBidder.Text = _dsOneProject.Tables[0].Rows[0]["F_Factory_Bidder"].ToString();
            // Factory contact and fax keep whatever they already show when the stored value is
            // empty. The fax box is filled from `F_Factory_Tel`.
            this.txtFactoryContact.Text = _dsOneProject.Tables[0].Rows[0]["F_Factory_Contact"].ToString() != "" ? _dsOneProject.Tables[0].Rows[0]["F_Factory_Contact"].ToString() : this.txtFactoryContact.Text;
            this.txtFactoryFax.Text = _dsOneProject.Tables[0].Rows[0]["F_Factory_Tel"].ToString() != "" ? _dsOneProject.Tables[0].Rows[0]["F_Factory_Tel"].ToString() : this.txtFactoryFax.Text;



            // In auto mode with `f` set, `f` is invoked with a null sender and a new
            // `CancelEventArgs`, and then the help-button state is updated.
            if (IsAuto && this.f != null)
            {
                f(null, new CancelEventArgs());
                this.SetButtonEnable4HelpButton();
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            try
            {
                string path;
                // If the box holds a path with an extension, the dialog starts in that path's
                // directory. An invalid path throws inside the try, and the dialog then opens at
                // its default location.
                if (Path.HasExtension(this.txtFilePath.Text))
                {
                    path = Path.GetDirectoryName(this.txtFilePath.Text);
                }
                else
                {
                    path = this.txtFilePath.Text;
                }
                if (!string.IsNullOrEmpty(path))
                {
                    fbd.SelectedPath = path;
                }
            }
            catch { }
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.txtFilePath.Text = fbd.SelectedPath;

                try
                {
                    string subKey = "Software\\Microsoft\\SuperBOM";//要读取的二级制表的项值
                    // `CreateSubKey` creates the key if it is missing, and the same value is read
                    // back when the wizard page is next advanced. Registry failures are ignored
                    // and the chosen path stays in the box.
                    Microsoft.Win32.RegistryKey keyHKLM = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey);
                    if (keyHKLM != null)
                    {
                        keyHKLM.SetValue("LastRecFilePath", fbd.SelectedPath, Microsoft.Win32.RegistryValueKind.String);
                        keyHKLM.Close();
                    }
                }
                catch { }
            }

        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // The file name copies the project name on every edit, overwriting anything typed into
            // the file-name box.
            this.txtFileName.Text = this.txtName.Text;
        }

        private void chxxNew_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on every check-state change, whether checked or unchecked, and enables all
            // the fields each time.
            this.txtName.Enabled = true;
            this.txtQuotationTime.Enabled = true;
            this.txtCustomContact.Enabled = true;
            this.txtCustomFax.Enabled = true;
            this.txtCustomName.Enabled = true;
            this.txtCustomSellArea.Enabled = true;
            this.txtFactoryName.Enabled = true;
            this.txtFactoryEnglishName.Enabled = true;
            this.txtFactoryContact.Enabled = true;
            this.txtFactoryZip.Enabled = true;
            this.txtFactoryFax.Enabled = true;
            this.txtFactoryEnglishName.Enabled = true;
            this.txtFactoryBidder.Enabled = true;
            this.txtFileName.Enabled = true;
            this.txtFilePath.Enabled = true;
        }

        private void chxxMerge_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on every check-state change, whether checked or unchecked, and disables
            // the fields that New mode enables.
            this.txtName.Enabled = false;
            this.txtQuotationTime.Enabled = false;
            this.txtCustomContact.Enabled = false;
            this.txtCustomFax.Enabled = false;
            this.txtCustomName.Enabled = false;
            this.txtCustomSellArea.Enabled = false;
            this.txtFactoryName.Enabled = false;
            this.txtFactoryEnglishName.Enabled = false;
            this.txtFactoryContact.Enabled = false;
            this.txtFactoryZip.Enabled = false;
            this.txtFactoryFax.Enabled = false;
            this.txtFactoryEnglishName.Enabled = false;
            this.txtFactoryBidder.Enabled = false;
            this.txtFileName.Enabled = false;
            this.txtFilePath.Enabled = false;
        }
    }
}
