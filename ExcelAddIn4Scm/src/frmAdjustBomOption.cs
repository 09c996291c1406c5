using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 拾取调价: shows the component picked from the detail sheet and the options of the pickup
    /// adjustment; the picking and the adjusting are done by the ribbon through its events.
    /// </summary>
    public class frmAdjustBomOption : Form
    {
        private static frmAdjustBomOption instance = null;
        /// <summary>
        /// Null while no form is open, and from the moment one starts closing.
        /// </summary>
        public static frmAdjustBomOption Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the existing form unless none exists or it was disposed, then builds a new one.
        /// </summary>
        public static frmAdjustBomOption CreateForm()
        {
            // IsDisposed also covers a form that was disposed without passing through FormClosing.
            if (instance == null || instance.IsDisposed)
            {
                instance = new frmAdjustBomOption();
            }
            return instance;
        }

        private frmAdjustBomOption()
        {
            InitializeComponent();
        }

        public event EventHandler GetBomClick;
        public event EventHandler PickupAjustClick;
        public event EventHandler ClosePickupAdjust;

        #region 拾取的元件
        public string BomName
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }

        public string Model
        {
            get { return lblModel.Text; }
            set { lblModel.Text = value; }
        }

        public string Manufacturer
        {
            get { return lblManufacturer.Text; }
            set { lblManufacturer.Text = value; }
        }

        /// <summary>报价系数</summary>
        public string Quote
        {
            get { return lblQuote.Text; }
            set { lblQuote.Text = value; }
        }

        /// <summary>折扣系数</summary>
        public string Discount
        {
            get { return lblDiscount.Text; }
            set { lblDiscount.Text = value; }
        }
        #endregion

        #region 调价选项
        /// <summary>当前箱柜 (otherwise every cabinet of the project)</summary>
        public bool CurrentCabinet
        {
            get { return rbCurrentCabinet.Checked; }
        }

        /// <summary>名称型号全部相同 (otherwise the same manufacturer)</summary>
        public bool AllSame
        {
            get { return rbAllSame.Checked; }
        }

        /// <summary>调整报价系数 (otherwise the discount)</summary>
        public bool AdjustQuote
        {
            get { return rbAdjustQuote.Checked; }
        }

        /// <summary>添加模式: the ratio multiplies the present value (otherwise it replaces it)</summary>
        public bool AddPattern
        {
            get { return rbAddPattern.Checked; }
        }

        public string QuoteRatio
        {
            // Trimmed text only, not parsed, so it may be empty or not a number.
            get { return txtQuoteRatio.Text.Trim(); }
        }

        public string DiscountRatio
        {
            get { return txtDiscountRatio.Text.Trim(); }
        }
        #endregion

        private void btnGetBom_Click(object sender, EventArgs e)
        {
            // Raised only when subscribed. The sender passed on is the button, not the form.
            if (GetBomClick != null)
            {
                GetBomClick(sender, e);
            }
        }

        private void btnAdjust_Click(object sender, EventArgs e)
        {
            if (PickupAjustClick != null)
            {
                PickupAjustClick(sender, e);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rbAdjustQuote_CheckedChanged(object sender, EventArgs e)
        {
            // Exactly one ratio box is editable, the one of the chosen target. The handler is
            // attached after the defaults are checked, so InitializeComponent sets the discount
            // box's first disabled state itself.
            txtQuoteRatio.Enabled = rbAdjustQuote.Checked;
            txtDiscountRatio.Enabled = !rbAdjustQuote.Checked;
        }

        private void frmAdjustBomOption_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared at FormClosing, before FormClosed raises ClosePickupAdjust. Its handlers
            // therefore already see Instance as null, and CreateForm builds a new form.
            instance = null;
        }

        private void frmAdjustBomOption_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ClosePickupAdjust != null)
            {
                ClosePickupAdjust(sender, e);
            }
        }

        public Label lblName;
        public Label lblModel;
        public Label lblManufacturer;
        public Label lblQuote;
        public Label lblDiscount;
        public Label label1;
        public Label label2;
        private RadioButton rbCurrentCabinet;
        private RadioButton rbAllCabinet;
        private RadioButton rbAllSame;
        private RadioButton rbSameManufacturer;
        private RadioButton rbAdjustQuote;
        private RadioButton rbAdjustDiscount;
        private RadioButton rbAddPattern;
        private RadioButton rbNormalPattern;
        private TextBox txtQuoteRatio;
        private TextBox txtDiscountRatio;
        private Button btnGetBom;
        private Button btnAdjust;
        private Button btnClose;

        private Label AddCaption(string text, int x, int y)
        {
            Label caption = new Label();
            caption.AutoSize = true;
            caption.Text = text;
            caption.Location = new Point(x, y);
            this.Controls.Add(caption);
            return caption;
        }

        private Label AddValue(int x, int y, int width)
        {
            Label value = new Label();
            value.AutoSize = false;
            value.BorderStyle = BorderStyle.FixedSingle;
            value.Location = new Point(x, y);
            value.Size = new Size(width, 20);
            this.Controls.Add(value);
            return value;
        }

        /// <summary>
        /// Options in one panel form one exclusive group. Each AddGroup panel is separate, so the
        /// four choices are independent.
        /// </summary>
        private RadioButton AddOption(Panel group, string text, int x, bool isChecked)
        {
            RadioButton option = new RadioButton();
            option.AutoSize = true;
            option.Text = text;
            option.Location = new Point(x, 2);
            option.Checked = isChecked;
            group.Controls.Add(option);
            return option;
        }

        private Panel AddGroup(string text, int y)
        {
            AddCaption(text, 12, y + 5);
            Panel group = new Panel();
            group.Location = new Point(90, y);
            group.Size = new Size(330, 24);
            this.Controls.Add(group);
            return group;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddCaption("名称", 12, 15);
            lblName = AddValue(50, 12, 150);
            AddCaption("型号", 215, 15);
            lblModel = AddValue(250, 12, 170);
            AddCaption("厂家", 12, 45);
            lblManufacturer = AddValue(50, 42, 150);
            AddCaption("报价系数", 215, 45);
            lblQuote = AddValue(275, 42, 55);
            AddCaption("折扣", 335, 45);
            lblDiscount = AddValue(370, 42, 50);

            label1 = new Label();
            label1.AutoSize = true;
            label1.ForeColor = Color.Red;
            label1.Location = new Point(22, 72);
            this.Controls.Add(label1);

            btnGetBom = new Button();
            btnGetBom.Text = "拾取元件";
            btnGetBom.Location = new Point(330, 70);
            btnGetBom.Size = new Size(90, 25);
            btnGetBom.Click += new EventHandler(btnGetBom_Click);
            this.Controls.Add(btnGetBom);

            label2 = new Label();
            label2.AutoSize = true;
            label2.ForeColor = Color.Red;
            label2.Location = new Point(22, 122);
            this.Controls.Add(label2);

            Panel range = AddGroup("调价范围", 150);
            rbCurrentCabinet = AddOption(range, "当前箱柜", 0, true);
            rbAllCabinet = AddOption(range, "所有箱柜", 150, false);
            Panel match = AddGroup("匹配方式", 180);
            rbAllSame = AddOption(match, "名称型号相同", 0, true);
            rbSameManufacturer = AddOption(match, "厂家相同", 150, false);
            Panel target = AddGroup("调整对象", 210);
            rbAdjustQuote = AddOption(target, "报价系数", 0, true);
            rbAdjustDiscount = AddOption(target, "折扣", 150, false);
            rbAdjustQuote.CheckedChanged += new EventHandler(rbAdjustQuote_CheckedChanged);
            Panel pattern = AddGroup("调整方式", 240);
            rbNormalPattern = AddOption(pattern, "设为新值", 0, true);
            rbAddPattern = AddOption(pattern, "按比例调整", 150, false);

            AddCaption("报价系数", 12, 275);
            txtQuoteRatio = new TextBox();
            txtQuoteRatio.Location = new Point(90, 272);
            txtQuoteRatio.Size = new Size(100, 21);
            txtQuoteRatio.Text = "1";
            this.Controls.Add(txtQuoteRatio);
            AddCaption("折扣", 215, 275);
            txtDiscountRatio = new TextBox();
            txtDiscountRatio.Location = new Point(250, 272);
            txtDiscountRatio.Size = new Size(100, 21);
            txtDiscountRatio.Text = "1";
            txtDiscountRatio.Enabled = false;
            this.Controls.Add(txtDiscountRatio);

            btnAdjust = new Button();
            btnAdjust.Text = "调价";
            btnAdjust.Location = new Point(230, 310);
            btnAdjust.Size = new Size(90, 25);
            btnAdjust.Click += new EventHandler(btnAdjust_Click);
            this.Controls.Add(btnAdjust);

            btnClose = new Button();
            btnClose.Text = "关闭";
            btnClose.Location = new Point(330, 310);
            btnClose.Size = new Size(90, 25);
            btnClose.Click += new EventHandler(btnClose_Click);
            this.Controls.Add(btnClose);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(434, 347);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "frmAdjustBomOption";
            this.Text = "拾取调价";
            this.FormClosing += new FormClosingEventHandler(frmAdjustBomOption_FormClosing);
            this.FormClosed += new FormClosedEventHandler(frmAdjustBomOption_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
