// Stand-in for the DevComponents DotNetBar control library (namespace DevComponents.DotNetBar):
// each control is the nearest WinForms control under the library's name, with the style members
// the project sets kept as plain properties.
using System.Drawing;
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

    /// <summary>A colour that may be taken from a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The visual style of an item or panel.</summary>
    public class ElementStyle
    {
        public eCornerType CornerType { get; set; }
        public string Class { get; set; }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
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

    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A pop-up window with a coloured border.</summary>
    public class Balloon : Form
    {
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public eBallonStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }
}
