// Stand-in for the DevComponents DotNetBar control library (namespaces DevComponents.DotNetBar,
// .DotNetBar.Controls, .DotNetBar.Rendering and .DotNetBar.Validator): each control is the nearest
// WinForms control under the library's name; items (buttons, labels, boxes in bars and menus) are
// ToolStrip items; style members the project sets are kept as plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Default, Square, Rounded, Diagonal }
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007, StyleManagerControlled, Metro }
    public enum eBorderType { None, SingleLine, Etched, Raised, Sunken }
    public enum eBallonStyle { Balloon, Alert, Office2007Alert }
    public enum eColorSchemePart
    {
        None, PanelBackground, PanelBackground2, PanelBorder, PanelText, ItemText, BarBackground, BarBackground2,
        BarDockedBorder, ItemPressedBackground, ItemPressedBackground2, ItemCheckedBackground
    }
    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eButtonTextAlignment { Left, Center, Right }
    public enum eButtonColor { Blue, BlueWithBackground, Orange, OrangeWithBackground, Office2007WithBackground, Flat }
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
    public enum eItemAlignment { Near, Center, Far }
    public enum eShortcut { None, F2, AltDown }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }
    public enum eBarType { Toolbar, StatusBar, MenuBar, DockWindow }
    public enum eGrabHandleStyle { None, Office2003, ResizeHandle }
    public enum eTooltipColor { Default, Yellow, Blue, Gray }
    public enum eToastGlowColor { None, Red, Blue, Green, Orange }
    public enum eToastPosition { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eSplitterStyle { Default, Office2003, Office2007 }
    public enum eSuperTabStyle { Office2007, Office2010BackstageBlue, VisualStudio2008Dock, VisualStudio2008Document }
    public enum eTabStripAlignment { Top, Bottom, Left, Right }
    public enum eWizardButtonState { Auto, True, False }

    /// <summary>A colour that may be taken from a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The visual style of an item, node, cell or panel.</summary>
    public class ElementStyle
    {
        public ElementStyle() { }
        public ElementStyle(Color textColor) { TextColor = textColor; }
        public ElementStyle(Color textColor, Color backColor) { TextColor = textColor; BackColor = backColor; }

        public eCornerType CornerType { get; set; }
        public string Class { get; set; }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
        public Color BorderTopColor { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
    }

    /// <summary>The style of a PanelEx.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    public class ItemPadding
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    /// <summary>Items of a bar, menu or tab strip; adding one shows it in its owner.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action<BaseItem> _added;
        internal SubItemsCollection(Action<BaseItem> added) { _added = added; }

        public void AddRange(BaseItem[] items) { foreach (var i in items) Add(i); }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            _added?.Invoke(item);
        }
    }

    /// <summary>An item shown through a ToolStrip item; Click is raised with the item as sender.</summary>
    public class BaseItem : Component
    {
        internal readonly ToolStripItem Strip;

        public BaseItem() : this(new ToolStripLabel()) { }

        internal BaseItem(ToolStripItem strip)
        {
            Strip = strip;
            Strip.Tag = this;
            Strip.Click += (s, e) => OnClick(e);
            SubItems = new SubItemsCollection(OnSubItemAdded);
        }

        public SubItemsCollection SubItems { get; }
        public string Name { get { return Strip.Name; } set { Strip.Name = value; } }
        public virtual string Text { get { return Strip.Text; } set { Strip.Text = value; } }
        public virtual bool Visible { get { return Strip.Available; } set { Strip.Available = value; } }
        public bool Enabled { get { return Strip.Enabled; } set { Strip.Enabled = value; } }
        public string Tooltip { get { return Strip.ToolTipText; } set { Strip.ToolTipText = value; } }
        public Image Image { get { return Strip.Image; } set { Strip.Image = value; } }
        public object Tag { get; set; }
        /// <summary>
        /// BeginGroup is only stored, so no separator is drawn before the item in this stub, unlike
        /// DotNetBar, which starts a new group with a separator line.
        /// </summary>
        public bool BeginGroup { get; set; }
        public bool GlobalItem { get; set; }

        public eItemAlignment ItemAlignment
        {
            get { return Strip.Alignment == ToolStripItemAlignment.Right ? eItemAlignment.Far : eItemAlignment.Near; }
            set { Strip.Alignment = value == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left; }
        }

        public event EventHandler Click;
        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);

        protected virtual void OnSubItemAdded(BaseItem item)
        {
            if (Strip is ToolStripDropDownItem d) d.DropDownItems.Add(item.Strip);
        }
    }

    public class Command : Component { }

    public class ButtonItem : BaseItem
    {
        public ButtonItem() : base(new ToolStripMenuItem()) { }

        public bool AutoExpandOnClick { get; set; }
        public Command Command { get; set; }

        public eButtonStyle ButtonStyle
        {
            get { return Strip.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText ? eButtonStyle.ImageAndText : eButtonStyle.Default; }
            set { Strip.DisplayStyle = value == eButtonStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText; }
        }

        /// <summary>Shows the sub items as a pop-up menu at that screen point.</summary>
        public void PopupMenu(Point screenPoint)
        {
            var menu = (ToolStripMenuItem)Strip;
            var drop = menu.DropDown;
            if (menu.Owner == null)
            {
                // A menu of an item that sits in no bar opens on its own, like a context menu.
                drop.OwnerItem = null;
                ToolStripDropDownClosedEventHandler closed = null;
                closed = (s, e) => { drop.Closed -= closed; drop.OwnerItem = menu; };
                drop.Closed += closed;
            }
            drop.Show(screenPoint);
        }
    }

    public class LabelItem : BaseItem
    {
        public LabelItem() : base(new ToolStripLabel()) { }
    }

    public class TextBoxItem : BaseItem
    {
        private ToolStripTextBox Box => (ToolStripTextBox)Strip;

        public TextBoxItem() : base(new ToolStripTextBox())
        {
            Box.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
        }

        public int TextBoxWidth { get { return Box.Width; } set { Box.Width = value; } }
        public HorizontalAlignment TextAlign { get { return Box.TextBox.TextAlign; } set { Box.TextBox.TextAlign = value; } }
        /// <summary>
        /// The watermark members are only stored, so an empty box shows nothing in this stub,
        /// unlike DotNetBar, which draws the watermark text in an empty box.
        /// </summary>
        public string WatermarkText { get; set; }
        public Color WatermarkColor { get; set; }
        public Image WatermarkImage { get; set; }
        public ContentAlignment WatermarkImageAlignment { get; set; }
        public event KeyEventHandler KeyDown;
        public void Focus() => Box.Focus();
    }

    public class ComboBoxItem : BaseItem
    {
        private ToolStripComboBox Combo => (ToolStripComboBox)Strip;

        public ComboBoxItem() : base(new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList })
        {
            Combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public ComboBox.ObjectCollection Items => Combo.Items;
        public int SelectedIndex { get { return Combo.SelectedIndex; } set { Combo.SelectedIndex = value; } }
        public object SelectedItem { get { return Combo.SelectedItem; } set { Combo.SelectedItem = value; } }
        public int ComboWidth { get { return Combo.Width; } set { Combo.Width = value; } }
        public int DropDownHeight { get { return Combo.DropDownHeight; } set { Combo.DropDownHeight = value; } }
        public event EventHandler SelectedIndexChanged;
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    public class CheckBoxChangeEventArgs : EventArgs
    {
        public CheckBoxChangeEventArgs(eEventSource source) { EventSource = source; }
        public eEventSource EventSource { get; }
    }

    public enum eEventSource { Code, Mouse, Keyboard }

    public class CheckBoxItem : BaseItem
    {
        private CheckBox Box => (CheckBox)((ToolStripControlHost)Strip).Control;

        public CheckBoxItem() : base(new ToolStripControlHost(new CheckBox { AutoSize = true, BackColor = Color.Transparent }))
        {
            // A change made from the keyboard while the box has focus is reported as Mouse in this
            // stub, which never reports Keyboard.
            Box.CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs(Box.Focused ? eEventSource.Mouse : eEventSource.Code));
        }

        public override string Text { get { return Box.Text; } set { Box.Text = value; } }
        public bool Checked { get { return Box.Checked; } set { Box.Checked = value; } }
        public event CheckBoxChangeEventHandler CheckedChanged;
    }

    /// <summary>Hosts any control in a bar or drop-down.</summary>
    public class ControlContainerItem : BaseItem
    {
        private Panel Holder => (Panel)((ToolStripControlHost)Strip).Control;
        private Control _control;

        public ControlContainerItem() : base(new ToolStripControlHost(new Panel())) { }

        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }

        public Control Control
        {
            get { return _control; }
            set
            {
                Holder.Controls.Clear();
                _control = value;
                if (value == null) return;
                Holder.Size = value.Size;
                value.Dock = DockStyle.Fill;
                Holder.Controls.Add(value);
            }
        }
    }

    public class ProgressBarItem : BaseItem
    {
        public ProgressBarItem() : base(new ToolStripProgressBar()) { }

        public ElementStyle BackStyle { get; } = new ElementStyle();
        public float ChunkGradientAngle { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public bool RecentlyUsed { get; set; }
    }

    /// <summary>An on/off switch: a toggle button showing OnText or OffText.</summary>
    public class SwitchButtonItem : BaseItem
    {
        private ToolStripButton Button => (ToolStripButton)Strip;
        private string _onText = "ON", _offText = "OFF";

        public SwitchButtonItem() : base(new ToolStripButton { CheckOnClick = true, Text = "OFF" })
        {
            Button.CheckedChanged += (s, e) => { ShowState(); ValueChanged?.Invoke(this, EventArgs.Empty); };
        }

        public bool Value { get { return Button.Checked; } set { Button.Checked = value; } }
        public string OnText { get { return _onText; } set { _onText = value; ShowState(); } }
        public string OffText { get { return _offText; } set { _offText = value; ShowState(); } }
        public int ButtonWidth { get; set; }
        public int SwitchWidth { get; set; }
        public event EventHandler ValueChanged;

        private void ShowState() { Button.Text = Value ? _onText : _offText; }
    }

    public class StepItem : BaseItem
    {
        public StepItem() : base(new ToolStripLabel()) { }

        public ItemPadding Padding { get; } = new ItemPadding();
        public bool HotTracking { get; set; }
        public Size MinimumSize { get; set; }
        public float SymbolSize { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; }
    }

    public class SuperTabControlBoxItem : BaseItem { }

    public class SuperTabControlBox : BaseItem
    {
        public SuperTabControlBoxItem MenuBox { get; } = new SuperTabControlBoxItem();
        public SuperTabControlBoxItem CloseBox { get; } = new SuperTabControlBoxItem();
    }

    /// <summary>A tab of a SuperTabStrip or SuperTabControl: a button in the strip, with the panel it shows.</summary>
    public class SuperTabItem : BaseItem
    {
        private Control _attached;
        internal SuperTabStrip Owner;

        public SuperTabItem() : base(new ToolStripButton()) { }

        public bool CloseButtonVisible { get; set; }

        public Control AttachedControl
        {
            get { return _attached; }
            set { _attached = value; if (value is SuperTabControlPanel p) p.TabItem = this; Owner?.ShowSelected(); }
        }

        public override bool Visible { get { return base.Visible; } set { base.Visible = value; Owner?.TabVisibilityChanged(this); } }
    }

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource source) { OldValue = oldValue; NewValue = newValue; EventSource = source; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
        public eEventSource EventSource { get; }
    }

    public class SuperTabStripSelectedTabChangingEventArgs : CancelEventArgs
    {
        public SuperTabStripSelectedTabChangingEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource source) { OldValue = oldValue; NewValue = newValue; EventSource = source; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
        public eEventSource EventSource { get; }
    }

    /// <summary>A strip of tabs (a ToolStrip of toggle buttons) with one selected tab.</summary>
    public class SuperTabStrip : Control, ISupportInitialize
    {
        internal readonly ToolStrip Header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        private SuperTabItem _selected;
        private int _wantedIndex = -1;
        private eTabStripAlignment _alignment;

        public SuperTabStrip()
        {
            Tabs = new SubItemsCollection(TabAdded);
            Controls.Add(Header);
            Header.ItemClicked += (s, e) => { if (e.ClickedItem.Tag is SuperTabItem t) Select(t, eEventSource.Mouse); };
        }

        public SubItemsCollection Tabs { get; }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool AutoSelectAttachedControl { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        /// <summary>
        /// Tab reordering and close buttons on tabs are only stored here, so tabs cannot be dragged
        /// or closed from the strip, unlike DotNetBar.
        /// </summary>
        public bool ReorderTabsEnabled { get; set; }
        public bool CloseButtonOnTabsVisible { get; set; }
        public Font SelectedTabFont { get; set; }
        public Font TabFont { get { return Header.Font; } set { Header.Font = value; } }
        public Image TabCloseButtonHot { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        public Rendering.SuperTabColorTable TabStripColor { get; set; }

        public eTabStripAlignment TabAlignment
        {
            get { return _alignment; }
            // Left and Right keep the strip docked at the top in this stub, unlike DotNetBar,
            // which lays the tabs down that side.
            set { _alignment = value; Header.Dock = value == eTabStripAlignment.Bottom ? DockStyle.Bottom : DockStyle.Top; }
        }

        public event EventHandler<SuperTabStripSelectedTabChangingEventArgs> SelectedTabChanging;
        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;

        public SuperTabItem SelectedTab { get { return _selected; } set { Select(value, eEventSource.Code); } }

        public int SelectedTabIndex
        {
            get { return _selected == null ? _wantedIndex : Tabs.IndexOf(_selected); }
            set { if (value >= 0 && value < Tabs.Count) Select((SuperTabItem)Tabs[value], eEventSource.Code); else _wantedIndex = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        private void TabAdded(BaseItem item)
        {
            // Other items (a check box, a label) sit in the strip beside the tabs.
            var tab = item as SuperTabItem;
            if (tab == null) { Header.Items.Add(item.Strip); return; }
            tab.Owner = this;
            Header.Items.Add(tab.Strip);
            if (_selected == null && (_wantedIndex < 0 || Tabs.IndexOf(tab) == _wantedIndex) && tab.Visible) Select(tab, eEventSource.Code);
            else ShowSelected();
        }

        internal void TabVisibilityChanged(SuperTabItem tab)
        {
            if (tab == _selected && !tab.Visible)
                Select(Tabs.OfType<SuperTabItem>().FirstOrDefault(t => t.Visible), eEventSource.Code);
        }

        private void Select(SuperTabItem tab, eEventSource source)
        {
            if (tab == _selected) return;
            var old = _selected;
            var changing = new SuperTabStripSelectedTabChangingEventArgs(old, tab, source);
            SelectedTabChanging?.Invoke(this, changing);
            if (changing.Cancel) { ShowSelected(); return; }
            _selected = tab;
            ShowSelected();
            SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(old, tab, source));
        }

        /// <summary>Marks the selected tab's button and shows only the selected tab's panel.</summary>
        internal virtual void ShowSelected()
        {
            foreach (var t in Tabs.OfType<SuperTabItem>())
            {
                var b = (ToolStripButton)t.Strip;
                b.Checked = t == _selected;
                b.Font = t == _selected && SelectedTabFont != null ? SelectedTabFont : Header.Font;
                if (t.AttachedControl != null) t.AttachedControl.Visible = t == _selected;
            }
            _selected?.AttachedControl?.BringToFront();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The strip docks first, so panels docked to fill take the rest.
            if (e.Control != Header) Header.SendToBack();
        }
    }

    /// <summary>Tabs with a panel each; the selected tab's panel is shown.</summary>
    public class SuperTabControl : SuperTabStrip
    {
    }

    public class SuperTabControlPanel : Panel
    {
        public SuperTabItem TabItem { get; set; }
    }

    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A button; with sub items it opens them as a drop-down menu below itself.</summary>
    public class ButtonX : Button
    {
        private readonly ToolStripDropDownMenu _drop = new ToolStripDropDownMenu();
        private ToolTip _tip;
        private string _tooltip;

        public ButtonX()
        {
            SubItems = new SubItemsCollection(i => _drop.Items.Add(i.Strip));
            _drop.Closed += (s, e) => Invalidate();
        }

        public SubItemsCollection SubItems { get; }
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public bool SplitButton { get; set; }
        public string Symbol { get; set; }
        public float SymbolSize { get; set; }
        public event EventHandler PopupOpen;

        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; (_tip ?? (_tip = new ToolTip())).SetToolTip(this, value); }
        }

        public bool Expanded
        {
            get { return _drop.Visible; }
            set
            {
                if (value == _drop.Visible) return;
                if (!value) { _drop.Close(); return; }
                PopupOpen?.Invoke(this, EventArgs.Empty);
                _drop.Show(this, new Point(0, Height));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // With SplitButton set and AutoExpandOnClick off, a click only raises Click, so the
            // menu never opens. DotNetBar opens it from the button's arrow part, which this stub
            // does not have.
            if (SubItems.Count > 0 && (AutoExpandOnClick || !SplitButton)) Expanded = !Expanded;
            else base.OnClick(e);
        }
    }

    /// <summary>A splitter that, when clicked, hides or shows the control it collapses.</summary>
    public class ExpandableSplitter : Splitter
    {
        private bool _expanded = true;

        public Control ExpandableControl { get; set; }
        public eSplitterStyle Style { get; set; }
        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; if (ExpandableControl != null) ExpandableControl.Visible = value; }
        }

        protected override void OnClick(EventArgs e) { Expanded = !Expanded; base.OnClick(e); }

        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }

    /// <summary>A tool bar: its items are shown in a docked ToolStrip; other controls may sit on it.</summary>
    public class Bar : Control, ISupportInitialize
    {
        internal readonly ToolStrip Strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };

        public Bar()
        {
            Items = new SubItemsCollection(ItemAdded);
            Controls.Add(Strip);
        }

        public SubItemsCollection Items { get; }
        public bool AntiAlias { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public Color SingleLineColor { get; set; }
        public eBarType BarType { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public int ItemSpacing { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingTop { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void ItemAdded(BaseItem item) => Strip.Items.Add(item.Strip);

        protected override void OnFontChanged(EventArgs e) { Strip.Font = Font; base.OnFontChanged(e); }
    }

    /// <summary>Holds pop-up menus (ButtonItems with sub items) and opens them on right-click of a control.</summary>
    public class ContextMenuBar : Bar
    {
        private readonly Dictionary<Control, ButtonItem> _menus = new Dictionary<Control, ButtonItem>();

        public ContextMenuBar() { Visible = false; }

        protected override void ItemAdded(BaseItem item) { }

        public void SetContextMenuEx(Control control, BaseItem menu)
        {
            if (!_menus.ContainsKey(control)) control.MouseUp += Control_MouseUp;
            _menus[control] = (ButtonItem)menu;
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && _menus.TryGetValue((Control)sender, out ButtonItem menu) && menu != null)
                menu.PopupMenu(Control.MousePosition);
        }
    }

    /// <summary>A row of step labels.</summary>
    public class ProgressSteps : Bar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
    }

    /// <summary>A pop-up window with a coloured border.</summary>
    public class Balloon : Form
    {
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public eBallonStyle Style { get; set; }
    }

    public class OfficeForm : Form { }

    public class Office2007Form : Form { }

    /// <summary>A short message shown over a control for a while.</summary>
    public static class ToastNotification
    {
        private static readonly List<Label> Shown = new List<Label>();

        /// <summary>
        /// glowColor is ignored in this stub, unlike DotNetBar, which draws a coloured glow around
        /// the toast.
        /// </summary>
        public static void Show(Control parent, string message, Image image, int timeoutInterval, eToastGlowColor glowColor, eToastPosition toastPosition)
        {
            var label = new Label
            {
                Text = message, Image = image, AutoSize = true, Padding = new Padding(12, 8, 12, 8), BorderStyle = BorderStyle.FixedSingle,
                BackColor = Color.FromArgb(64, 64, 64), ForeColor = Color.White, ImageAlign = ContentAlignment.MiddleLeft
            };
            parent.Controls.Add(label);
            var p = toastPosition.ToString();
            int x = p.EndsWith("Left") ? 8 : p.EndsWith("Right") ? parent.ClientSize.Width - label.Width - 8 : (parent.ClientSize.Width - label.Width) / 2;
            int y = p.StartsWith("Top") ? 8 : p.StartsWith("Bottom") ? parent.ClientSize.Height - label.Height - 8 : (parent.ClientSize.Height - label.Height) / 2;
            label.Location = new Point(Math.Max(0, x), Math.Max(0, y));
            label.BringToFront();
            Shown.Add(label);
            if (timeoutInterval <= 0) return;
            var timer = new Timer { Interval = timeoutInterval };
            timer.Tick += (s, e) => { timer.Dispose(); Remove(label); };
            timer.Start();
        }

        /// <summary>Closes the notifications shown over that control.</summary>
        public static void Close(Control parent)
        {
            foreach (var l in Shown.Where(l => l.Parent == parent).ToList()) Remove(l);
        }

        private static void Remove(Label label)
        {
            Shown.Remove(label);
            label.Parent?.Controls.Remove(label);
            label.Dispose();
        }
    }

    public interface ISuperTooltipInfoProvider
    {
        Rectangle ComponentRectangle { get; }
        event EventHandler DisplayTooltip;
        event EventHandler HideTooltip;
    }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText; FooterText = footerText; BodyText = bodyText; BodyImage = bodyImage; FooterImage = footerImage; Color = color;
        }
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }
    }

    /// <summary>Shows a tooltip under a provider's rectangle when the provider asks.</summary>
    public class SuperTooltip : Component
    {
        private readonly Dictionary<ISuperTooltipInfoProvider, SuperTooltipInfo> _infos = new Dictionary<ISuperTooltipInfoProvider, SuperTooltipInfo>();
        private readonly ToolStripDropDown _popup = new ToolStripDropDown { AutoClose = false };
        private readonly ToolStripLabel _label = new ToolStripLabel();

        public SuperTooltip() { _popup.Items.Add(_label); }

        public void SetSuperTooltip(object component, SuperTooltipInfo info)
        {
            // Only an ISuperTooltipInfoProvider gets a tooltip here, and any other component is
            // ignored. DotNetBar also gives tooltips to plain controls.
            if (!(component is ISuperTooltipInfoProvider p)) return;
            if (!_infos.ContainsKey(p)) { p.DisplayTooltip += Provider_Display; p.HideTooltip += (s, e) => _popup.Close(); }
            _infos[p] = info;
        }

        private void Provider_Display(object sender, EventArgs e)
        {
            var p = (ISuperTooltipInfoProvider)sender;
            var info = _infos[p];
            if (info == null) return;
            // Header, body and footer are joined as plain lines in one label, and FooterImage is
            // not shown. DotNetBar draws them as separate parts.
            _label.Text = string.Join(Environment.NewLine, new[] { info.HeaderText, info.BodyText, info.FooterText }.Where(t => !string.IsNullOrEmpty(t)));
            _label.Image = info.BodyImage;
            // Only Yellow gets its own colour here, and every other eTooltipColor shows the system
            // tooltip colour, unlike DotNetBar, which has a colour scheme for each.
            _popup.BackColor = info.Color == eTooltipColor.Yellow ? System.Drawing.Color.LightYellow : SystemColors.Info;
            var r = p.ComponentRectangle;
            _popup.Show(new Point(r.Left, r.Bottom));
        }
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard _owner;
        internal WizardPageCollection(Wizard owner) { _owner = owner; }

        public void AddRange(WizardPage[] pages) { foreach (var p in pages) Add(p); }

        protected override void InsertItem(int index, WizardPage item)
        {
            base.InsertItem(index, item);
            item.Wizard = _owner;
            _owner.PageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var page = this[index];
            base.RemoveItem(index);
            _owner.PageRemoved(page);
        }
    }

    /// <summary>One page of a Wizard; each button's state is Auto (the wizard decides), True or False.</summary>
    public class WizardPage : Panel
    {
        private eWizardButtonState _back, _next, _finish, _cancel, _help, _backVisible, _nextVisible, _helpVisible;
        internal Wizard Wizard;

        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public bool AntiAlias { get; set; }
        public bool InteriorPage { get; set; } = true;
        public bool IsSelected => Wizard != null && Wizard.SelectedPage == this;

        public eWizardButtonState BackButtonEnabled { get { return _back; } set { _back = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState NextButtonEnabled { get { return _next; } set { _next = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState FinishButtonEnabled { get { return _finish; } set { _finish = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState CancelButtonEnabled { get { return _cancel; } set { _cancel = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState HelpButtonEnabled { get { return _help; } set { _help = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState BackButtonVisible { get { return _backVisible; } set { _backVisible = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState NextButtonVisible { get { return _nextVisible; } set { _nextVisible = value; Wizard?.ShowButtons(); } }
        public eWizardButtonState HelpButtonVisible { get { return _helpVisible; } set { _helpVisible = value; Wizard?.ShowButtons(); } }

        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler HelpButtonClick;

        internal bool OnNextButtonClick(CancelEventArgs e) { NextButtonClick?.Invoke(this, e); return !e.Cancel; }
        internal void OnHelpButtonClick(CancelEventArgs e) => HelpButtonClick?.Invoke(this, e);
    }

    /// <summary>A wizard: a header, one page shown at a time, and Back/Next/Finish/Cancel/Help buttons.</summary>
    public class Wizard : UserControl
    {
        private readonly Panel _header = new Panel { Dock = DockStyle.Top, Height = 40 };
        private readonly Label _caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly FlowLayoutPanel _footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private readonly Panel _body = new Panel { Dock = DockStyle.Fill };
        private readonly Button _back = new Button { Text = "< Back" }, _next = new Button { Text = "Next >" }, _finish = new Button { Text = "Finish" },
            _cancel = new Button { Text = "Cancel" }, _help = new Button { Text = "Help" };
        private WizardPage _selected;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            _header.Controls.Add(_caption);
            _footer.Controls.AddRange(new Control[] { _help, _cancel, _finish, _next, _back });
            Controls.Add(_body);
            Controls.Add(_footer);
            Controls.Add(_header);
            _back.Click += (s, e) => { int i = WizardPages.IndexOf(_selected); if (i > 0) SelectedPage = WizardPages[i - 1]; };
            _next.Click += (s, e) => NavigateNext();
            _finish.Click += (s, e) => FinishButtonClick?.Invoke(this, new CancelEventArgs());
            _cancel.Click += (s, e) => CancelButtonClick?.Invoke(this, new CancelEventArgs());
            _help.Click += (s, e) => _selected?.OnHelpButtonClick(new CancelEventArgs());
        }

        public WizardPageCollection WizardPages { get; }
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public Font HeaderCaptionFont { get { return _caption.Font; } set { _caption.Font = value; } }
        public Font HeaderDescriptionFont { get; set; }
        public int HeaderDescriptionIndent { get; set; }
        public string BackButtonText { get { return _back.Text; } set { _back.Text = value; } }
        public string NextButtonText { get { return _next.Text; } set { _next.Text = value; } }
        public string FinishButtonText { get { return _finish.Text; } set { _finish.Text = value; } }
        public string CancelButtonText { get { return _cancel.Text; } set { _cancel.Text = value; } }
        public string HelpButtonText { get { return _help.Text; } set { _help.Text = value; } }
        public int FinishButtonTabIndex { get { return _finish.TabIndex; } set { _finish.TabIndex = value; } }

        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;

        public WizardPage SelectedPage
        {
            get { return _selected; }
            set
            {
                _selected = value;
                foreach (var p in WizardPages) p.Visible = p == value;
                _header.Visible = value == null || value.InteriorPage;
                _caption.Text = value?.Text;
                ShowButtons();
            }
        }

        /// <summary>Raises the page's NextButtonClick and, unless cancelled, shows the next page.</summary>
        public void NavigateNext()
        {
            int i = WizardPages.IndexOf(_selected);
            if (_selected != null && !_selected.OnNextButtonClick(new CancelEventArgs())) return;
            if (i + 1 < WizardPages.Count) SelectedPage = WizardPages[i + 1];
        }

        internal void PageAdded(WizardPage page)
        {
            page.Dock = DockStyle.Fill;
            _body.Controls.Add(page);
            if (_selected == null) SelectedPage = page;
            else { page.Visible = false; ShowButtons(); }
        }

        internal void PageRemoved(WizardPage page)
        {
            _body.Controls.Remove(page);
            if (page == _selected) SelectedPage = WizardPages.Count > 0 ? WizardPages[0] : null;
            else ShowButtons();
        }

        internal void ShowButtons()
        {
            var p = _selected;
            int i = WizardPages.IndexOf(p), n = WizardPages.Count;
            Func<eWizardButtonState, bool, bool> on = (s, auto) => s == eWizardButtonState.Auto ? auto : s == eWizardButtonState.True;
            _back.Enabled = p != null && on(p.BackButtonEnabled, i > 0);
            _next.Enabled = p != null && on(p.NextButtonEnabled, i < n - 1);
            _finish.Enabled = p != null && on(p.FinishButtonEnabled, true);
            _cancel.Enabled = p == null || on(p.CancelButtonEnabled, true);
            _help.Enabled = p != null && on(p.HelpButtonEnabled, true);
            _back.Visible = p == null || on(p.BackButtonVisible, true);
            _next.Visible = p == null || on(p.NextButtonVisible, true);
            _help.Visible = p == null || on(p.HelpButtonVisible, true);
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public object CheckValue { get; set; }
        public bool FocusCuesEnabled { get; set; }

        private eCheckBoxStyle _checkBoxStyle;

        /// <summary>RadioButton: a click only checks it, and checking it unchecks the radio-style boxes beside it.</summary>
        public eCheckBoxStyle CheckBoxStyle
        {
            get { return _checkBoxStyle; }
            set { _checkBoxStyle = value; AutoCheck = value != eCheckBoxStyle.RadioButton; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (_checkBoxStyle == eCheckBoxStyle.RadioButton) Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && _checkBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckBoxX x && x._checkBoxStyle == eCheckBoxStyle.RadioButton) x.Checked = false;
            base.OnCheckedChanged(e);
        }
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        /// <summary>
        /// WatermarkText is only stored, so an empty box shows no watermark in this stub, unlike
        /// DotNetBar.
        /// </summary>
        public string WatermarkText { get; set; }
    }

    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Owner-drawn lists are drawn here: the item's text on the usual background.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class GroupPanel : Panel
    {
        public ElementStyle Style { get; } = new ElementStyle();
    }

    public class ProgressBarX : ProgressBar { }

    /// <summary>A spinning busy mark, drawn while IsRunning.</summary>
    public class CircularProgress : Control
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private int _step;

        public CircularProgress()
        {
            DoubleBuffered = true;
            _timer.Tick += (s, e) => { _step = (_step + 1) % 12; Invalidate(); };
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public bool IsRunning { get { return _timer.Enabled; } set { _timer.Enabled = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!IsRunning) return;
            int d = Math.Min(Width, Height) - 4;
            if (d <= 0) return;
            using (var pen = new Pen(Color.SteelBlue, Math.Max(2, d / 8)))
                e.Graphics.DrawArc(pen, (Width - d) / 2, (Height - d) / 2, d, d, _step * 30, 270);
        }

        protected override void Dispose(bool disposing) { if (disposing) _timer.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A drop-down list of a node tree (shown indented); SelectedNode is the chosen node.</summary>
    public class ComboTree : ComboBox
    {
        public ComboTree()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Nodes = new AdvTree.NodeCollection(null, null) { Changed = Fill };
        }

        public AdvTree.NodeCollection Nodes { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Editors.InputButtonSettings ButtonDropDown { get; } = new Editors.InputButtonSettings();
        public eDotNetBarStyle Style { get; set; }

        public AdvTree.Node SelectedNode
        {
            get { return SelectedItem as AdvTree.Node; }
            set { Fill(); SelectedItem = value; }
        }

        private void Fill()
        {
            var selected = SelectedItem;
            BeginUpdate();
            Items.Clear();
            foreach (var n in Nodes) Add(n);
            if (selected != null && Items.Contains(selected)) SelectedItem = selected;
            EndUpdate();
        }

        private void Add(AdvTree.Node n)
        {
            Items.Add(n);
            foreach (var c in n.Nodes) Add(c);
        }

        protected override void OnDropDown(EventArgs e) { Fill(); base.OnDropDown(e); }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            if (e.ListItem is AdvTree.Node n) e.Value = new string(' ', n.Level * 4) + n.Text;
            else base.OnFormat(e);
        }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class SuperTabLinearGradientColorTable
    {
        public Color[] Colors { get; set; }
        public int GradientAngle { get; set; }
    }

    public class SuperTabColorTable
    {
        public SuperTabLinearGradientColorTable Background { get; set; }
    }
}

namespace DevComponents.DotNetBar.Validator
{
    /// <summary>Marks the control that has the focus with a light background.</summary>
    public class Highlighter : Component
    {
        private readonly Dictionary<Control, Color> _colors = new Dictionary<Control, Color>();

        public Control ContainerControl { get; set; }

        public void SetHighlightOnFocus(Control control, bool highlight)
        {
            if (!highlight || _colors.ContainsKey(control)) return;
            _colors[control] = control.BackColor;
            control.Enter += (s, e) => control.BackColor = Color.LightYellow;
            control.Leave += (s, e) => control.BackColor = _colors[control];
        }
    }
}
