namespace Velnera.Utils
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Alert popup that shows a news page, with a "do not show again" checkbox.
    /// </summary>
    public class AlertCustomBalloon : Balloon
    {
        private IContainer components;
        private CheckBoxX cbNotShow;
        private LabelX labelX2;
        private PanelEx panelEx1;
        private WebBrowser webBrowser1;

        public AlertCustomBalloon()
        {
            this.InitializeComponent();
            // The balloon is shown from DocumentCompleted, so it only appears once this page has
            // loaded.
            this.webBrowser1.Navigate("http://www.industry-news.example/company/shownews.php");
        }
        private void cbNotShow_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box turns the alert flag off, and unchecking it turns the flag back on.
            GlobalDefines.ShowAlertBalloon4Dalritec = !this.cbNotShow.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlertCustomBalloon));
            this.cbNotShow = new CheckBoxX();
            this.panelEx1 = new PanelEx();
            this.webBrowser1 = new WebBrowser();
            this.labelX2 = new LabelX();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.cbNotShow.AccessibleDescription = "不再提示";
            this.cbNotShow.BackColor = Color.Transparent;
            this.cbNotShow.BackgroundStyle.CornerType = eCornerType.Square;
            this.cbNotShow.Location = new Point(3, 0xc0);
            this.cbNotShow.Name = "cbNotShow";
            this.cbNotShow.Size = new Size(0x113, 0x17);
            this.cbNotShow.Style = eDotNetBarStyle.StyleManagerControlled;
            this.cbNotShow.TabIndex = 8;
            this.cbNotShow.Text = "不再提示";
            this.cbNotShow.CheckedChanged += new EventHandler(this.cbNotShow_CheckedChanged);
            this.panelEx1.CanvasColor = SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.Metro;
            this.panelEx1.Controls.Add(this.webBrowser1);
            this.panelEx1.Location = new Point(3, 0x1d);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new Size(0x126, 0x97);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 9;
            this.panelEx1.Text = "panelEx1";
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new Size(0x126, 0x97);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.labelX2.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX2.Image = (Image) resources.GetObject("labelX2.Image");
            this.labelX2.Location = new Point(3, 5);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new Size(0xa7, 0x12);
            this.labelX2.TabIndex = 1;
            this.labelX2.Text = "<b>天下快讯</b>";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor2 = Color.FromArgb(0xc9, 0xd9, 0xef);
            base.BorderColor = Color.FromArgb(0x65, 0x93, 0xcf);
            base.ClientSize = new Size(300, 0xb8);
            base.Controls.Add(this.labelX2);
            base.Controls.Add(this.panelEx1);
            base.Controls.Add(this.cbNotShow);
            this.ForeColor = Color.FromArgb(0x4c, 0x4c, 0x4c);
            base.Location = new Point(0, 0);
            base.Name = "AlertCustomBalloon";
            base.Style = eBallonStyle.Office2007Alert;
            base.TopMost = true;
            this.panelEx1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.webBrowser1.ReadyState < WebBrowserReadyState.Complete)
            {
                return;
            }
            // DocumentCompleted also fires for frames, so only the top-level page may show the
            // balloon.
            if (e.Url != this.webBrowser1.Url)
            {
                return;
            }
            base.Visible = true;
        }
    }
}
