using System;
using System.Data;
using System.Windows.Forms;
using SCM.Core.DTO;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ScmClient.Components.OtherUserControl
{
    /// <summary>What a new or edited product tells the pane: its fields joined with '|'.</summary>
    public class MyEventArgs : EventArgs
    {
        public string Modal;
    }

    /// <summary>
    /// The "my products" tab of the product picker: the member's own product list
    /// (GetPageFactoryProduct), searched by model, with add/replace into the sheet and new/edit of
    /// a product. A new product is reported as "model|name|manufacturer|unit|price|discount|quoting
    /// discount", an edited one with its price detail before the two discounts.
    /// </summary>
    public class MyProductControl : UserControl
    {
        public event EventHandler GridAddClick;
        public event EventHandler GridAddDoubleClick;
        public event EventHandler GridReplaceClick;
        public event EventHandler NewMethod;
        public event EventHandler EditMethod;

        internal UserTabControl Owner;

        public DataGridView dataGridViewX1 = UserTabControl.NewGrid("F_Name", "名称", "F_Model", "型号", "F_Manufacturer_Name", "厂家",
            "F_Unit", "单位", "F_Price", "单价", "F_Purchase_Discount", "采购折扣", "F_Quoting_Discount", "报价折扣", "F_Remark", "备注",
            "F_Other_ID", "", "F_Product_ID", "", "F_DataSourcesType", "", "F_ProductAppendix", "", "F_PriceDetail", "");

        private TextBox txtKey = new TextBox { Width = 200 };
        private string _memberId;

        /// <summary>
        /// memberId must be a GUID string, because SaveProduct parses it and throws on any other
        /// text.
        /// </summary>
        public MyProductControl(string memberId)
        {
            _memberId = memberId;
            Controls.Add(dataGridViewX1);
            Controls.Add(UserTabControl.NewBar(DockStyle.Top, new Label { Text = "型号", AutoSize = true }, txtKey,
                UserTabControl.NewButton("查询", delegate { SelectMyProducts(txtKey.Text); })));
            Controls.Add(UserTabControl.NewBar(DockStyle.Bottom,
                UserTabControl.NewButton("添加", delegate { Raise(GridAddClick, true); }),
                UserTabControl.NewButton("替换", delegate { Raise(GridReplaceClick, false); }),
                UserTabControl.NewButton("新增", delegate { SaveProduct(null); }),
                UserTabControl.NewButton("编辑", delegate { if (dataGridViewX1.SelectedRows.Count > 0) SaveProduct((DataRowView)dataGridViewX1.SelectedRows[0].DataBoundItem); })));
            txtKey.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) SelectMyProducts(txtKey.Text); };
            dataGridViewX1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Raise(GridAddDoubleClick, true); };
        }

        /// <summary>Lists my products whose model contains the text (all of them when it is empty).</summary>
        public void SelectMyProducts(string model)
        {
            txtKey.Text = model;
            QueryFactoryProductDTO dto = new QueryFactoryProductDTO();
            // Trimmed, and an empty model lists all products.
            dto.F_Model = model.Trim();
            if (GlobalDefine.m_DataLayer.GetPageFactoryProduct(dto, 500, 1) != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("查询失败，请检查网络后再试！");
                return;
            }
            UserTabControl.Fill(dataGridViewX1, GlobalDefine.m_DataLayer.DsFactoryProduct);
        }

        private void Raise(EventHandler handler, bool add)
        {
            // Add and replace need a selected row. A subscriber takes precedence over Owner.
            if (dataGridViewX1.SelectedRows.Count == 0)
            {
                return;
            }
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            else if (Owner != null)
            {
                if (add) Owner.OnAdd(this, EventArgs.Empty);
                else Owner.OnReplace(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds a product (row null) or edits the one in the row, saves it to my product list and
        /// tells the pane.
        /// </summary>
        private void SaveProduct(DataRowView row)
        {
            FactoryProductDTO dto = new FactoryProductDTO();
            // A new product gets a new id; an edit takes the row's id so the update reaches the
            // same product.
            dto.F_Product_ID = Guid.NewGuid();
            dto.F_Member_ID4Factory = new Guid(_memberId);
            dto.F_Issue_Date = DateTime.Now;
            dto.F_isShow = true;
            // Both discounts start at 1 for a new product and are shown that way in the form.
            dto.F_Purchase_Discount = 1;
            dto.F_Quoting_Discount = 1;
            if (row != null)
            {
                dto.F_Product_ID = new Guid(row["F_Product_ID"].ToString());
                dto.F_Name = row["F_Name"].ToString();
                dto.F_Model = row["F_Model"].ToString();
                dto.F_Manufacturer_Name = row["F_Manufacturer_Name"].ToString();
                dto.F_Unit = row["F_Unit"].ToString();
                dto.F_Price = Convert.ToDouble(row["F_Price"]);
                dto.F_Purchase_Discount = Convert.ToDouble(row["F_Purchase_Discount"]);
                dto.F_Quoting_Discount = Convert.ToDouble(row["F_Quoting_Discount"]);
                dto.F_Remark = row["F_Remark"].ToString();
                dto.F_Other_ID = row["F_Other_ID"].ToString();
                dto.F_DataSourcesType = row["F_DataSourcesType"].ToString();
            }
            // Cancelling, or leaving the model blank, saves nothing.
            if (!EditForm.Edit(dto, row == null ? "新增元件" : "编辑元件"))
            {
                return;
            }
            // The price detail is the purchase discount as text: 0.9 gives "0.9".
            dto.F_PriceDetail = dto.F_Purchase_Discount.ToString();
            DataLayerResult result = row == null ? GlobalDefine.m_DataLayer.InsertFactoryProduct(dto) : GlobalDefine.m_DataLayer.UpdateFactoryProduct(dto);
            if (result != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("保存失败，请检查网络后再试！");
                return;
            }
            // Numbers are written in the current culture. A new product with model M1, name N1,
            // maker F1, unit 个, price 120 and discounts 0.9 and 1 gives "M1|N1|F1|个|120|0.9|1".
            // The same product edited gives "M1|N1|F1|个|120|0.9|0.9|1".
            string text = dto.F_Model + "|" + dto.F_Name + "|" + dto.F_Manufacturer_Name + "|" + dto.F_Unit + "|" + dto.F_Price + "|";
            MyEventArgs e = new MyEventArgs();
            if (row == null)
            {
                e.Modal = text + dto.F_Purchase_Discount + "|" + dto.F_Quoting_Discount;
                if (NewMethod != null) NewMethod(this, e);
                else if (Owner != null) Owner.OnNewMethod(this, e);
            }
            else
            {
                e.Modal = text + dto.F_PriceDetail + "|" + dto.F_Purchase_Discount + "|" + dto.F_Quoting_Discount;
                if (EditMethod != null) EditMethod(this, e);
                else if (Owner != null) Owner.OnEditMethod(this, e);
            }
            // Re-queried by the saved model, so the list shows the product just saved.
            SelectMyProducts(dto.F_Model);
        }

        /// <summary>The small form for a product's fields; numbers that do not parse keep their old value.</summary>
        private class EditForm : Form
        {
            /// <summary>
            /// One box per label; Edit passes eight labels.
            /// </summary>
            private TextBox[] boxes = new TextBox[8];

            public static bool Edit(FactoryProductDTO dto, string title)
            {
                using (EditForm form = new EditForm(title, new[] { "名称", "型号", "厂家", "单位", "单价", "采购折扣", "报价折扣", "备注" },
                    new object[] { dto.F_Name, dto.F_Model, dto.F_Manufacturer_Name, dto.F_Unit, dto.F_Price, dto.F_Purchase_Discount, dto.F_Quoting_Discount, dto.F_Remark }))
                {
                    // The model is required; without it the edit counts as cancelled.
                    if (form.ShowDialog() != DialogResult.OK || form.boxes[1].Text.Trim() == "")
                    {
                        return false;
                    }
                    dto.F_Name = form.boxes[0].Text.Trim();
                    dto.F_Model = form.boxes[1].Text.Trim();
                    dto.F_Manufacturer_Name = form.boxes[2].Text.Trim();
                    dto.F_Unit = form.boxes[3].Text.Trim();
                    // double.TryParse writes 0 when the text does not parse, so a blank or
                    // non-numeric price or discount is saved as 0. Parsing uses the current
                    // culture.
                    double.TryParse(form.boxes[4].Text, out dto.F_Price);
                    double.TryParse(form.boxes[5].Text, out dto.F_Purchase_Discount);
                    double.TryParse(form.boxes[6].Text, out dto.F_Quoting_Discount);
                    dto.F_Remark = form.boxes[7].Text.Trim();
                    return true;
                }
            }

            private EditForm(string title, string[] labels, object[] values)
            {
                Text = title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                MaximizeBox = MinimizeBox = false;
                AutoSize = true;
                TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
                for (int i = 0; i < labels.Length; i++)
                {
                    // Null values show as blank.
                    boxes[i] = new TextBox { Width = 220, Text = values[i] == null ? "" : values[i].ToString() };
                    table.Controls.Add(new Label { Text = labels[i], AutoSize = true });
                    table.Controls.Add(boxes[i]);
                }
                // Buttons with a DialogResult close the dialog with that result. Enter and Esc
                // press them through AcceptButton and CancelButton.
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
                table.Controls.Add(ok);
                table.Controls.Add(cancel);
                AcceptButton = ok;
                CancelButton = cancel;
                Controls.Add(table);
            }
        }
    }
}
