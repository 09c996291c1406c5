using System;
using System.Windows.Forms;
using ScmClient.Components;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ScmClient
{
    /// <summary>
    /// The busbar tab of the product picker. Above: copper or aluminium bar of a standard size
    /// (dgv), priced per metre from its weight per metre times the material price per kg, in the
    /// length given. Below: the member's own busbars (dataGridViewX1, GetPageFactoryBus).
    /// </summary>
    public class BusControl : UserControl
    {
        public event EventHandler ButtonAddClick;
        public event EventHandler GridDoubleClick;
        public event EventHandler GridReplaceClick;
        public event EventHandler GridItemAddClick;
        public event EventHandler GridItemReplaceClick;

        internal UserTabControl Owner;

        /// <summary>Standard bar sizes, width*thickness in mm.</summary>
        private static readonly int[,] Sizes = { { 15, 3 }, { 20, 3 }, { 25, 3 }, { 30, 4 }, { 40, 4 }, { 40, 5 }, { 50, 5 }, { 50, 6 }, { 60, 6 }, { 60, 8 },
            { 60, 10 }, { 80, 6 }, { 80, 8 }, { 80, 10 }, { 100, 6 }, { 100, 8 }, { 100, 10 }, { 120, 8 }, { 120, 10 } };

        public DataGridView dgv = UserTabControl.NewGrid("F_Width", "宽(mm)", "F_Thickness", "厚(mm)", "F_Weight", "单重(kg/m)");
        public DataGridView dataGridViewX1 = UserTabControl.NewGrid("F_Name", "名称", "F_Model", "型号", "F_Manufacturer_Name", "厂家",
            "F_Unit", "单位", "F_Price", "单价", "F_Remark", "备注");

        private ComboBox cbType = new ComboBox { Width = 60, DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox txtKgPrice = new TextBox { Width = 60 };
        private TextBox txtLength = new TextBox { Width = 50, Text = "1" };
        private TextBox txtManufacture = new TextBox { Width = 100 };
        private bool loaded;

        public BusControl()
        {
            cbType.Items.AddRange(new object[] { "铜排", "铝排" });
            cbType.SelectedIndex = 0;
            // Changing the material recomputes every weight; the rows are rebuilt, so the
            // selection starts over.
            cbType.SelectedIndexChanged += delegate { FillSizes(); };
            FillSizes();

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            // The grid goes in before its bar: WinForms docks the last-added control first, so the
            // bar sits on top and the grid fills the rest.
            split.Panel1.Controls.Add(dgv);
            split.Panel1.Controls.Add(UserTabControl.NewBar(DockStyle.Top, cbType, new Label { Text = "材料单价(元/kg)", AutoSize = true }, txtKgPrice,
                new Label { Text = "长度(米)", AutoSize = true }, txtLength, new Label { Text = "厂家", AutoSize = true }, txtManufacture,
                UserTabControl.NewButton("添加", delegate { Raise(ButtonAddClick, new BusEventArgs(), true); }),
                UserTabControl.NewButton("替换", delegate { Raise(GridReplaceClick, new BusEventArgs(), false); })));
            split.Panel2.Controls.Add(dataGridViewX1);
            split.Panel2.Controls.Add(UserTabControl.NewBar(DockStyle.Top, new Label { Text = "我的母排", AutoSize = true },
                UserTabControl.NewButton("添加", delegate { RaiseMy(GridItemAddClick, true); }),
                UserTabControl.NewButton("替换", delegate { RaiseMy(GridItemReplaceClick, false); }),
                UserTabControl.NewButton("刷新", delegate { LoadMyBus(); })));
            Controls.Add(split);
            // RowIndex -1 is the header row, and double-clicking it adds nothing.
            dgv.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Raise(GridDoubleClick, new BusEventArgs(), true); };
            dataGridViewX1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) RaiseMy(GridItemAddClick, true); };
            // My busbars are fetched once, the first time the tab shows; "刷新" fetches them again.
            VisibleChanged += delegate
            {
                if (Visible && !loaded)
                {
                    loaded = true;
                    LoadMyBus();
                }
            };
        }

        /// <summary>Lists the sizes with their weight per metre: width × thickness × density (copper 8.9, aluminium 2.7 g/cm³).</summary>
        private void FillSizes()
        {
            // Anything other than "铝排" counts as copper.
            double density = GetDataType() == "铝排" ? 2.7 : 8.9;
            dgv.Rows.Clear();
            for (int i = 0; i < Sizes.GetLength(0); i++)
            {
                // mm × mm × g/cm³ / 1000 gives kg/m. An 80×8 copper bar is 640 × 8.9 / 1000 =
                // 5.696; in aluminium it is 1.728.
                dgv.Rows.Add(Sizes[i, 0], Sizes[i, 1], Math.Round(Sizes[i, 0] * Sizes[i, 1] * density / 1000, 3));
            }
        }

        public void LoadMyBus()
        {
            // Only the first 500 rows are fetched. On failure the grid keeps what it had.
            if (GlobalDefine.m_DataLayer.GetPageFactoryBus(new QueryFactoryBusDTO(), 500, 1) == DataLayerResult.Success)
            {
                UserTabControl.Fill(dataGridViewX1, GlobalDefine.m_DataLayer.DsFactoryBus);
            }
        }

        /// <summary>"铜排" or "铝排".</summary>
        public string GetDataType()
        {
            return cbType.Text;
        }

        /// <summary>The bar's model, e.g. TMY-80*8 (copper) or LMY-80*8 (aluminium).</summary>
        public string GetModel()
        {
            // Needs a selected size row; Raise checks for one before any event fires.
            DataGridViewRow row = dgv.SelectedRows[0];
            return (GetDataType() == "铝排" ? "LMY-" : "TMY-") + row.Cells["F_Width"].Value + "*" + row.Cells["F_Thickness"].Value;
        }

        /// <summary>Price per metre: weight per metre × material price per kg, to the cent.</summary>
        public decimal GetPrice()
        {
            decimal kgPrice;
            // A kg price that does not parse counts as 0. At 5.696 kg/m and 60 per kg, the price
            // is 341.76.
            decimal.TryParse(txtKgPrice.Text.Trim(), out kgPrice);
            return Math.Round(Convert.ToDecimal(dgv.SelectedRows[0].Cells["F_Weight"].Value) * kgPrice, 2);
        }

        /// <summary>The length in metres (1 when empty or not a number).</summary>
        public double GetNumber()
        {
            double number;
            // Zero or negative numbers parse and are returned as typed.
            return double.TryParse(txtLength.Text.Trim(), out number) ? number : 1;
        }

        public string GetManufacture()
        {
            return txtManufacture.Text.Trim();
        }

        public string GetUnit()
        {
            return "米";
        }

        private void RaiseMy(EventHandler handler, bool add)
        {
            // Raise also needs a standard size row, so both grids must have a selection.
            if (dataGridViewX1.SelectedRows.Count > 0 && dgv.SelectedRows.Count > 0)
            {
                Raise(handler, new MyBusEventArgs(), add);
            }
        }

        private void Raise(EventHandler handler, EventArgs e, bool add)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                return;
            }
            // A subscriber takes precedence; Owner is called only when nobody subscribed.
            if (handler != null)
            {
                handler(this, e);
            }
            else if (Owner != null)
            {
                if (add) Owner.OnAdd(this, e);
                else Owner.OnReplace(this, e);
            }
        }
    }
}
