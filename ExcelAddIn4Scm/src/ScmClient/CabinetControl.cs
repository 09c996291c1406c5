using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ScmClient.Components;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ScmClient
{
    /// <summary>
    /// The cabinet tab of the product picker: a cabinet given by its size (W*H*D) and a drawer
    /// given by its size, each with price, manufacturer and unit, and the member's own cabinets
    /// (dataGridViewX1) and drawers (dataGridViewX2) from GetPageFactoryCabinet/Drawer.
    /// </summary>
    public class CabinetControl : UserControl
    {
        public event EventHandler CabinetAddClick;
        public event EventHandler CabinetReplaceClick;
        public event EventHandler DrawerAddClick;
        public event EventHandler DrawerReplaceClick;
        public event EventHandler CabinetAddMyClick;
        public event EventHandler CabinetAddMyDoubleClick;
        public event EventHandler CabinetReplaceMyClick;
        public event EventHandler DrawerAddMyClick;
        public event EventHandler DrawerAddMyDoubleClick;
        public event EventHandler DrawerReplaceMyClick;

        internal UserTabControl Owner;

        public TextBox txtCabinetWidth = new TextBox { Width = 50 };
        public TextBox txtCabinetHeight = new TextBox { Width = 50 };
        public TextBox txtCabinetDepth = new TextBox { Width = 50 };
        public TextBox txtCabinetUnitPrice = new TextBox { Width = 80 };
        public ComboBox cbManufactureCpt = new ComboBox { Width = 120 };
        public TextBox txtCabinetUnit = new TextBox { Width = 40, Text = "台" };
        public TextBox txtDrawerSpecification = new TextBox { Width = 120 };
        public TextBox txtDrawerUnitPrice = new TextBox { Width = 80 };
        public ComboBox cbManufactureCpt2 = new ComboBox { Width = 120 };
        public TextBox txtDrawerUnit = new TextBox { Width = 40, Text = "个" };
        public TextBox txtDrawerNumber = new TextBox { Width = 40, Text = "1" };

        public DataGridView dataGridViewX1 = UserTabControl.NewGrid("F_Name", "名称", "F_Model", "规格", "F_Manufacturer_Name", "厂家",
            "F_Unit", "单位", "F_Price", "单价", "F_Remark", "备注", "F_Other_ID", "", "F_Cabinet_ID", "");
        /// <summary>
        /// Column names end in 2, and this grid's cells are read under those names. In both grids
        /// the last two columns carry IDs under an empty header.
        /// </summary>
        public DataGridView dataGridViewX2 = UserTabControl.NewGrid("F_Name2", "名称", "F_Model2", "规格", "F_Manufacturer_Name2", "厂家",
            "F_Unit2", "单位", "F_Price2", "单价", "F_Remark2", "备注", "F_Other_ID2", "", "F_Drawer_ID2", "");

        private bool loaded;

        public CabinetControl()
        {
            TabControl lists = new TabControl { Dock = DockStyle.Fill };
            lists.TabPages.Add(ListPage("我的柜体", dataGridViewX1, CabinetAddMy, CabinetReplaceMy));
            lists.TabPages.Add(ListPage("我的抽屉", dataGridViewX2, DrawerAddMy, DrawerReplaceMy));
            // The lists go in first and the bars after them. WinForms docks the last-added control
            // first, so the cabinet bar is on top, the drawer bar is under it, and the lists fill
            // the rest.
            Controls.Add(lists);
            Controls.Add(UserTabControl.NewBar(DockStyle.Top,
                new Label { Text = "抽屉 规格", AutoSize = true }, txtDrawerSpecification, new Label { Text = "数量", AutoSize = true }, txtDrawerNumber,
                new Label { Text = "单价", AutoSize = true }, txtDrawerUnitPrice, new Label { Text = "单位", AutoSize = true }, txtDrawerUnit,
                new Label { Text = "厂家", AutoSize = true }, cbManufactureCpt2,
                UserTabControl.NewButton("添加", delegate { Raise(DrawerAddClick, new DrawerEventArgs(), true); }),
                UserTabControl.NewButton("替换", delegate { Raise(DrawerReplaceClick, new DrawerEventArgs(), false); })));
            // Cabinet buttons send EventArgs.Empty and drawer buttons send DrawerEventArgs. Unlike
            // the "my" lists, neither needs a selected row.
            Controls.Add(UserTabControl.NewBar(DockStyle.Top,
                new Label { Text = "柜体 宽*高*深", AutoSize = true }, txtCabinetWidth, txtCabinetHeight, txtCabinetDepth,
                new Label { Text = "单价", AutoSize = true }, txtCabinetUnitPrice, new Label { Text = "单位", AutoSize = true }, txtCabinetUnit,
                new Label { Text = "厂家", AutoSize = true }, cbManufactureCpt,
                UserTabControl.NewButton("添加", delegate { Raise(CabinetAddClick, EventArgs.Empty, true); }),
                UserTabControl.NewButton("替换", delegate { Raise(CabinetReplaceClick, EventArgs.Empty, false); })));
            // Double-clicks on the header (RowIndex -1) are ignored.
            dataGridViewX1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) RaiseMy(dataGridViewX1, CabinetAddMyDoubleClick, new MyCabinetEventArgs(), true); };
            dataGridViewX2.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) RaiseMy(dataGridViewX2, DrawerAddMyDoubleClick, new MyDrawerEventArgs(), true); };
            // Both lists are fetched once, on first show; "刷新" on either page fetches both again.
            VisibleChanged += delegate
            {
                if (Visible && !loaded)
                {
                    loaded = true;
                    LoadMyLists();
                }
            };
        }

        /// <summary>The cabinet's size as W*H*D from the parts given.</summary>
        public string GetCabinetSpecification()
        {
            // Blank boxes are left out: 600, blank, 400 gives "600*400", and all blank gives "".
            List<string> parts = new List<string>();
            foreach (TextBox box in new[] { txtCabinetWidth, txtCabinetHeight, txtCabinetDepth })
            {
                if (box.Text.Trim() != "") parts.Add(box.Text.Trim());
            }
            return string.Join("*", parts.ToArray());
        }

        private void CabinetAddMy(object sender, EventArgs e) { RaiseMy(dataGridViewX1, CabinetAddMyClick, new MyCabinetEventArgs(), true); }
        private void CabinetReplaceMy(object sender, EventArgs e) { RaiseMy(dataGridViewX1, CabinetReplaceMyClick, new MyCabinetEventArgs(), false); }
        private void DrawerAddMy(object sender, EventArgs e) { RaiseMy(dataGridViewX2, DrawerAddMyClick, new MyDrawerEventArgs(), true); }
        private void DrawerReplaceMy(object sender, EventArgs e) { RaiseMy(dataGridViewX2, DrawerReplaceMyClick, new MyDrawerEventArgs(), false); }

        private TabPage ListPage(string text, DataGridView grid, EventHandler add, EventHandler replace)
        {
            TabPage page = new TabPage(text);
            page.Controls.Add(grid);
            page.Controls.Add(UserTabControl.NewBar(DockStyle.Bottom, UserTabControl.NewButton("添加", add), UserTabControl.NewButton("替换", replace),
                UserTabControl.NewButton("刷新", delegate { LoadMyLists(); })));
            return page;
        }

        /// <summary>Loads my cabinets and drawers, and offers their manufacturers in the two boxes.</summary>
        public void LoadMyLists()
        {
            // Each list is fetched on its own (first 500 rows). A failure leaves that grid and its
            // manufacturer box as they were.
            if (GlobalDefine.m_DataLayer.GetPageFactoryCabinet(new QueryFactoryCabinetDTO(), 500, 1) == DataLayerResult.Success)
            {
                UserTabControl.Fill(dataGridViewX1, GlobalDefine.m_DataLayer.DsFactoryCabinet);
                FillManufacturers(cbManufactureCpt, GlobalDefine.m_DataLayer.DsFactoryCabinet);
            }
            if (GlobalDefine.m_DataLayer.GetPageFactoryDrawer(new QueryFactoryDrawerDTO(), 500, 1) == DataLayerResult.Success)
            {
                UserTabControl.Fill(dataGridViewX2, GlobalDefine.m_DataLayer.DsFactoryDrawer);
                FillManufacturers(cbManufactureCpt2, GlobalDefine.m_DataLayer.DsFactoryDrawer);
            }
        }

        private static void FillManufacturers(ComboBox box, DataSet ds)
        {
            // Cleared first so a refresh does not repeat names.
            box.Items.Clear();
            // With no table, the box stays empty.
            if (ds.Tables.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string name = row["F_Manufacturer_Name"].ToString().Trim();
                // Blank names are skipped, and each name is listed once, in first-seen order.
                if (name != "" && !box.Items.Contains(name)) box.Items.Add(name);
            }
        }

        private void RaiseMy(DataGridView grid, EventHandler handler, EventArgs e, bool add)
        {
            // No event fires without a selected row in that list.
            if (grid.SelectedRows.Count > 0)
            {
                Raise(handler, e, add);
            }
        }

        private void Raise(EventHandler handler, EventArgs e, bool add)
        {
            // A subscriber takes precedence; Owner gets the add or replace only when nobody
            // subscribed.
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
