using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ScmClient.Components.OtherUserControl;

namespace ScmClient
{
    /// <summary>A pick in the drawer form of the cabinet tab (the drawer given by size and price).</summary>
    public class DrawerEventArgs : EventArgs { }

    /// <summary>A pick in the "my drawers" list of the cabinet tab.</summary>
    public class MyDrawerEventArgs : EventArgs { }

    /// <summary>A pick in the "my cabinets" list of the cabinet tab.</summary>
    public class MyCabinetEventArgs : EventArgs { }

    /// <summary>A pick in the busbar size table of the busbar tab.</summary>
    public class BusEventArgs : EventArgs { }

    /// <summary>A pick in the "my busbars" list of the busbar tab.</summary>
    public class MyBusEventArgs : EventArgs { }

    /// <summary>
    /// The product picker shown in the task pane "元件选型": one tab each for the catalogue, my
    /// products, cabinets/drawers and busbars. A tab whose own events nobody handles yet hands its
    /// first add or replace to Add/Replace here (the sender is the tab's control, the event args
    /// tell which list it came from); a tab's new/edited product goes to NewMethod/EditMethod the
    /// same way.
    /// </summary>
    public class UserTabControl : UserControl
    {
        public TabControl superTabControl1;
        public Dq123ProductControl dq123ProductControl1;
        public MyProductControl myProductControl1;
        public CabinetControl cabinetControl1;
        public BusControl busControl1;

        public event EventHandler Add;
        public event EventHandler Replace;
        public event EventHandler NewMethod;
        public event EventHandler EditMethod;

        /// <summary>
        /// The member the pane works for (the data calls go through the add-in's signed-in data
        /// layer), the tab to open on and a model to look up in the catalogue at once (none when
        /// empty). The last two texts are the name and manufacturer of that model.
        /// </summary>
        public UserTabControl(string tenantLoginId, string loginId, string password, string memberId, int selectedIndex,
            string model, string name, string manufacturer)
        {
            dq123ProductControl1 = new Dq123ProductControl();
            myProductControl1 = new MyProductControl(memberId);
            cabinetControl1 = new CabinetControl();
            busControl1 = new BusControl();
            myProductControl1.Owner = this;
            cabinetControl1.Owner = this;
            busControl1.Owner = this;

            superTabControl1 = new TabControl { Dock = DockStyle.Fill };
            AddTab("电气元件", dq123ProductControl1);
            AddTab("我的元件", myProductControl1);
            AddTab("柜体抽屉", cabinetControl1);
            AddTab("母排", busControl1);
            Controls.Add(superTabControl1);
            Size = new Size(450, 600);
            superTabControl1.SelectedIndex = selectedIndex;
            if (!string.IsNullOrEmpty(model))
            {
                dq123ProductControl1.QueryDx2ByExWinner(model);
            }
        }

        private void AddTab(string text, Control control)
        {
            TabPage page = new TabPage(text);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            superTabControl1.TabPages.Add(page);
        }

        internal void OnAdd(object sender, EventArgs e)
        {
            if (Add != null) Add(sender, e);
        }

        internal void OnReplace(object sender, EventArgs e)
        {
            if (Replace != null) Replace(sender, e);
        }

        internal void OnNewMethod(object sender, EventArgs e)
        {
            if (NewMethod != null) NewMethod(sender, e);
        }

        internal void OnEditMethod(object sender, EventArgs e)
        {
            if (EditMethod != null) EditMethod(sender, e);
        }

        /// <summary>A read-only, one-row-select grid with the given columns (name, header; hidden when the header is empty).</summary>
        internal static DataGridView NewGrid(params string[] columns)
        {
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            };
            for (int i = 0; i + 1 < columns.Length; i += 2)
            {
                // A name ending in "2" (the second list of a tab) is bound to the field without it.
                string field = columns[i].EndsWith("2") ? columns[i].Substring(0, columns[i].Length - 1) : columns[i];
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = columns[i], DataPropertyName = field, HeaderText = columns[i + 1], Visible = columns[i + 1] != "" });
            }
            return grid;
        }

        /// <summary>Shows the first table of the data set in the grid (an empty grid when there is none).</summary>
        internal static void Fill(DataGridView grid, DataSet ds)
        {
            grid.DataSource = ds != null && ds.Tables.Count > 0 ? ds.Tables[0].Copy() : null;
        }

        internal static FlowLayoutPanel NewBar(DockStyle dock, params Control[] controls)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = dock, AutoSize = true, WrapContents = true };
            bar.Controls.AddRange(controls);
            return bar;
        }

        internal static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }
    }
}
