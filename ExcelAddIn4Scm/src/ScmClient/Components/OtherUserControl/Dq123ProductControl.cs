using System;
using System.Data;
using System.Windows.Forms;
using SCM.Core.DTO;
using ScmClient.Components;
using Velnera.Utils;

namespace ScmClient.Components.OtherUserControl
{
    /// <summary>
    /// The catalogue tab of the product picker: searches the cloud catalogue (GetProductList: name,
    /// model or manufacturer), and the picked row becomes CurrentProductDto with the quantity set
    /// below the list; "插入"/"替换" (or a double-click) hand it to the sheet.
    /// </summary>
    public class Dq123ProductControl : UserControl
    {
        /// <summary>The object a catalogue page reaches under the name "Dq123ProductControl".</summary>
        public class JsEvent : Utils.cef.MainFrameEvent
        {
        }

        public event EventHandler onFirstLoad;
        public event EventHandler InsertExWinnerClick;
        public event EventHandler ReplaceExWinnerClick;

        public FactoryProductDTO CurrentProductDto;

        public double CurrentProductNum
        {
            // The control keeps the value between 1 and 100000, so the quantity is never below 1.
            get { return (double)numNumber.Value; }
        }

        private TextBox txtKey = new TextBox { Width = 200 };
        private NumericUpDown numNumber = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 1, Width = 70 };
        private DataGridView grid = UserTabControl.NewGrid("F_Product_Name", "名称", "F_Model", "型号", "F_Manufacturer_Name", "厂家",
            "F_Unit", "单位", "F_Price", "单价");
        private bool loaded;

        public Dq123ProductControl()
        {
            // The grid goes in before the bars, so with docking both bars take their edges and the
            // grid fills the middle.
            Controls.Add(grid);
            Controls.Add(UserTabControl.NewBar(DockStyle.Top, new Label { Text = "名称/型号/厂家", AutoSize = true }, txtKey,
                UserTabControl.NewButton("查询", delegate { QueryDx2ByExWinner(txtKey.Text); })));
            Controls.Add(UserTabControl.NewBar(DockStyle.Bottom, new Label { Text = "数量", AutoSize = true }, numNumber,
                UserTabControl.NewButton("插入", delegate { Raise(InsertExWinnerClick); }),
                UserTabControl.NewButton("替换", delegate { Raise(ReplaceExWinnerClick); })));
            txtKey.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) QueryDx2ByExWinner(txtKey.Text); };
            // Rebuilt on every selection change. No selection gives null, which keeps Insert and
            // Replace from firing.
            grid.SelectionChanged += delegate { CurrentProductDto = GetProduct(); };
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Raise(InsertExWinnerClick); };
            VisibleChanged += delegate
            {
                if (Visible && !loaded)
                {
                    loaded = true;
                    // Raised only on the first show, so a handler attached later never gets it.
                    if (onFirstLoad != null) onFirstLoad(this, EventArgs.Empty);
                }
            };
        }

        /// <summary>Searches the catalogue for the text and lists the first 100 products found.</summary>
        public void QueryDx2ByExWinner(string key)
        {
            // The text is shown even when it is blank and no search runs.
            txtKey.Text = key;
            if (string.IsNullOrEmpty(key.Trim()))
            {
                return;
            }
            // On failure the list keeps its old rows and CurrentProductDto is unchanged.
            if (GlobalDefine.m_DataLayer.GetProductList(key.Trim(), 100, 1) != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("查询失败，请检查网络后再试！");
                return;
            }
            UserTabControl.Fill(grid, GlobalDefine.m_DataLayer.DsProduct);
            // Set again so it matches the new list's selection.
            CurrentProductDto = GetProduct();
        }

        /// <summary>The selected catalogue product at list price (purchase discount 1), or null.</summary>
        private FactoryProductDTO GetProduct()
        {
            if (grid.SelectedRows.Count == 0)
            {
                return null;
            }
            // The cast needs rows bound to DataRowView items.
            DataRowView row = (DataRowView)grid.SelectedRows[0].DataBoundItem;
            double price;
            // A price that does not parse counts as 0.
            double.TryParse(row["F_Price"].ToString(), out price);
            return new FactoryProductDTO
            {
                F_Name = row["F_Product_Name"].ToString(),
                F_Model = row["F_Model"].ToString(),
                F_Unit = row["F_Unit"].ToString(),
                F_Manufacturer_Name = row["F_Manufacturer_Name"].ToString(),
                F_Price = price,
                F_Purchase_Discount = 1,
                F_PriceDetail = "",
            };
        }

        private void Raise(EventHandler handler)
        {
            // Nothing happens without a product or a subscriber; this tab has no Owner to fall
            // back on.
            if (CurrentProductDto != null && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
