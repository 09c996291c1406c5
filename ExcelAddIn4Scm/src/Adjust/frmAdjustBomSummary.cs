/*
 * A single-instance dialog that walks through three steps for adjusting a component summary: build
 * the summary, edit prices, and apply the changes to every cabinet. The dialog itself does none of
 * this work. The 重新生成 label raises CreateBomSummaryClick, the 一键更新 button raises UpdateBomClick,
 * and CloseBomSummaryClick is raised once the form has closed. Callers change the public step
 * items and labels to show progress, and SetInfo writes red status text. CreateForm hands out the
 * shared instance, and closing the form clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;

namespace ExcelAddIn4Scm.Adjust
{
    /// <summary>
    /// Three-step dialog: build the component summary, edit prices, apply to every cabinet; callers
    /// do the work through its events.
    /// </summary>
    public class frmAdjustBomSummary : DevComponents.DotNetBar.OfficeForm
    {
        /// <summary>
        /// Private so forms come only from CreateForm, which keeps one live instance.
        /// </summary>
        private frmAdjustBomSummary()
        {
            InitializeComponent();
            // The multi-price checkbox is always hidden, so UpdateMultiPriceBom reads whatever its
            // checked state is, unchecked by default.
            this.chxMultiPriceBomUpdate.Visible = false;
        }

        /// <summary>
        /// Overwrites the text of the red, auto-sizing status label and does nothing else.
        /// </summary>
        public void SetInfo(string info)
        {
            this.lblInfo.Text = info;
        }

        public bool UpdateMultiPriceBom
        {
            get {
                return this.chxMultiPriceBomUpdate.Checked;
            }
        }

        /// <summary>
        /// CreateForm, Instance and FormClosing all share this field. Instance returns null before
        /// the first CreateForm call and again once closing starts.
        /// </summary>
        private static frmAdjustBomSummary instance = null;
        public static frmAdjustBomSummary Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the existing form unless none exists or it was disposed, then builds a new one.
        /// </summary>
        public static frmAdjustBomSummary CreateForm()
        {
            // The IsDisposed check also covers a disposed form whose reference was never cleared,
            // so a dead form is not handed back.
            if (instance == null || instance.IsDisposed)
            {
                instance = new frmAdjustBomSummary();
            }
            return instance;
        }

        public event EventHandler CreateBomSummaryClick;
        /// <summary>
        /// Raised by the "重新生成" label; the summary itself is built by the subscriber.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing. The sender passed on is the clicked
            // label, not the form.
            if (CreateBomSummaryClick != null)
            {
                CreateBomSummaryClick(sender, e);
            }
        }

        public event EventHandler UpdateBomClick;
        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The sender is btnAdjustBom, and the whole update runs inside the subscriber on the
            // UI thread.
            if (UpdateBomClick != null)
            {
                UpdateBomClick(sender, e);
            }
        }

        /// <summary>
        /// Clears the singleton on closing so the next CreateForm builds a fresh form instead of
        /// reusing a closing one.
        /// </summary>
        private void frmAdjustBomSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // FormClosing runs before FormClosed, so Instance is already null when
            // CloseBomSummaryClick handlers run.
            instance = null;
        }

        public event EventHandler CloseBomSummaryClick;
        private void buttonX3_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing and FormClosed, so this path also clears the instance
            // and raises CloseBomSummaryClick.
            this.Close();
        }

        /// <summary>
        /// CloseBomSummaryClick fires after close from any path, not only from the hidden close
        /// button.
        /// </summary>
        private void frmAdjustBomSummary_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Firing here rather than in the button handler means closing from the title bar
            // notifies subscribers too.
            if(this.CloseBomSummaryClick!=null)
            {
                this.CloseBomSummaryClick(sender, e);
            }
        }

        /// <summary>
        /// Nothing ever assigns this field, so the null check in Dispose always skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX lblInfo;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.Controls.CheckBoxX chxMultiPriceBomUpdate;
        public DevComponents.DotNetBar.LabelX lb_gx;
        public DevComponents.DotNetBar.LabelX lb_yjtz;
        private DevComponents.DotNetBar.ProgressSteps progressSteps4;
        public DevComponents.DotNetBar.StepItem stepItem_yjhz;
        public DevComponents.DotNetBar.StepItem stepItem_yjtz;
        public DevComponents.DotNetBar.StepItem stepItem_gx;
        public DevComponents.DotNetBar.LabelX lb_yjhz;
        public DevComponents.DotNetBar.LabelX lb_yjhz2;
        public DevComponents.DotNetBar.LabelX lb_yjtz2;
        public DevComponents.DotNetBar.LabelX lb_gx2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX btnAdjustBom;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// At start only the first step's caption and arrow are visible; lb_yjtz, lb_gx and their
        /// arrow labels begin hidden. The public fields let outside code reveal them and move the
        /// steps forward.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new DevComponents.DotNetBar.LabelX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.chxMultiPriceBomUpdate = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lb_gx = new DevComponents.DotNetBar.LabelX();
            this.lb_yjtz = new DevComponents.DotNetBar.LabelX();
            this.progressSteps4 = new DevComponents.DotNetBar.ProgressSteps();
            this.stepItem_yjhz = new DevComponents.DotNetBar.StepItem();
            this.stepItem_yjtz = new DevComponents.DotNetBar.StepItem();
            this.stepItem_gx = new DevComponents.DotNetBar.StepItem();
            this.lb_yjhz = new DevComponents.DotNetBar.LabelX();
            this.lb_yjhz2 = new DevComponents.DotNetBar.LabelX();
            this.lb_yjtz2 = new DevComponents.DotNetBar.LabelX();
            this.lb_gx2 = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.btnAdjustBom = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(13, 119);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 0);
            this.lblInfo.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClose.Location = new System.Drawing.Point(290, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(117, 23);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关 闭";
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.buttonX3_Click);
            // 
            // chxMultiPriceBomUpdate
            // 
            this.chxMultiPriceBomUpdate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chxMultiPriceBomUpdate.Location = new System.Drawing.Point(18, 10);
            this.chxMultiPriceBomUpdate.Name = "chxMultiPriceBomUpdate";
            this.chxMultiPriceBomUpdate.Size = new System.Drawing.Size(307, 23);
            this.chxMultiPriceBomUpdate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chxMultiPriceBomUpdate.TabIndex = 6;
            this.chxMultiPriceBomUpdate.Text = "存在不同价格的元件强制更新为同一价格";
            // 
            // lb_gx
            // 
            this.lb_gx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_gx.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_gx.Location = new System.Drawing.Point(255, 38);
            this.lb_gx.Name = "lb_gx";
            this.lb_gx.Size = new System.Drawing.Size(136, 23);
            this.lb_gx.TabIndex = 19;
            this.lb_gx.Text = "（0K，点击一键更新）";
            this.lb_gx.Visible = false;
            // 
            // lb_yjtz
            // 
            this.lb_yjtz.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_yjtz.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_yjtz.Location = new System.Drawing.Point(120, 38);
            this.lb_yjtz.Name = "lb_yjtz";
            this.lb_yjtz.Size = new System.Drawing.Size(144, 23);
            this.lb_yjtz.TabIndex = 17;
            this.lb_yjtz.Text = "（快去编辑元件吧...）";
            this.lb_yjtz.Visible = false;
            // 
            // progressSteps4
            // 
            this.progressSteps4.AutoSize = true;
            this.progressSteps4.BackgroundStyle.Class = "ProgressSteps";
            this.progressSteps4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressSteps4.ContainerControlProcessDialogKey = true;
            this.progressSteps4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.stepItem_yjhz,
            this.stepItem_yjtz,
            this.stepItem_gx});
            this.progressSteps4.Location = new System.Drawing.Point(16, 13);
            this.progressSteps4.Name = "progressSteps4";
            this.progressSteps4.Size = new System.Drawing.Size(356, 24);
            this.progressSteps4.TabIndex = 16;
            // 
            // stepItem_yjhz
            // 
            this.stepItem_yjhz.HotTracking = false;
            this.stepItem_yjhz.MinimumSize = new System.Drawing.Size(100, 0);
            this.stepItem_yjhz.Name = "stepItem_yjhz";
            this.stepItem_yjhz.Padding.Bottom = 4;
            this.stepItem_yjhz.Padding.Top = 4;
            this.stepItem_yjhz.SymbolSize = 13F;
            this.stepItem_yjhz.Text = "生成元件汇总表";
            this.stepItem_yjhz.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
            // 
            // stepItem_yjtz
            // 
            this.stepItem_yjtz.HotTracking = false;
            this.stepItem_yjtz.MinimumSize = new System.Drawing.Size(115, 0);
            this.stepItem_yjtz.Name = "stepItem_yjtz";
            this.stepItem_yjtz.Padding.Bottom = 4;
            this.stepItem_yjtz.Padding.Left = 5;
            this.stepItem_yjtz.Padding.Top = 4;
            this.stepItem_yjtz.SymbolSize = 13F;
            this.stepItem_yjtz.Text = "编辑调价（白色背景列）";
            this.stepItem_yjtz.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
            // 
            // stepItem_gx
            // 
            this.stepItem_gx.HotTracking = false;
            this.stepItem_gx.MinimumSize = new System.Drawing.Size(100, 0);
            this.stepItem_gx.Name = "stepItem_gx";
            this.stepItem_gx.Padding.Bottom = 4;
            this.stepItem_gx.Padding.Top = 4;
            this.stepItem_gx.SymbolSize = 13F;
            this.stepItem_gx.Text = "应用到工程";
            this.stepItem_gx.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
            // 
            // lb_yjhz
            // 
            this.lb_yjhz.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_yjhz.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_yjhz.Location = new System.Drawing.Point(14, 38);
            this.lb_yjhz.Name = "lb_yjhz";
            this.lb_yjhz.Size = new System.Drawing.Size(98, 23);
            this.lb_yjhz.TabIndex = 15;
            this.lb_yjhz.Text = "（正在生成...）";
            // 
            // lb_yjhz2
            // 
            this.lb_yjhz2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_yjhz2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_yjhz2.Location = new System.Drawing.Point(6, 0);
            this.lb_yjhz2.Name = "lb_yjhz2";
            this.lb_yjhz2.Size = new System.Drawing.Size(43, 18);
            this.lb_yjhz2.TabIndex = 14;
            this.lb_yjhz2.Text = "--->";
            // 
            // lb_yjtz2
            // 
            this.lb_yjtz2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_yjtz2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_yjtz2.Location = new System.Drawing.Point(95, -1);
            this.lb_yjtz2.Name = "lb_yjtz2";
            this.lb_yjtz2.Size = new System.Drawing.Size(43, 20);
            this.lb_yjtz2.TabIndex = 18;
            this.lb_yjtz2.Text = "--->";
            this.lb_yjtz2.Visible = false;
            // 
            // lb_gx2
            // 
            this.lb_gx2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lb_gx2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_gx2.Location = new System.Drawing.Point(247, -2);
            this.lb_gx2.Name = "lb_gx2";
            this.lb_gx2.Size = new System.Drawing.Size(43, 20);
            this.lb_gx2.TabIndex = 20;
            this.lb_gx2.Text = "--->";
            this.lb_gx2.Visible = false;
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelX3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelX3.Location = new System.Drawing.Point(427, 38);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(58, 23);
            this.labelX3.TabIndex = 21;
            this.labelX3.Text = "重新生成";
            this.labelX3.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelX1.Location = new System.Drawing.Point(20, 23);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(317, 16);
            this.labelX1.TabIndex = 2;
            this.labelX1.Text = "第一步：点击【生成元件汇总表】按钮 \r\n\r\n第二步：修改元件名称、厂家、报出/折扣系数、价格等\r\n\r\n第三步：点击【强制更新明细表】按钮，应用到每个屏柜";
            // 
            // btnAdjustBom
            // 
            this.btnAdjustBom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAdjustBom.BackColor = System.Drawing.Color.YellowGreen;
            this.btnAdjustBom.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.btnAdjustBom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdjustBom.Location = new System.Drawing.Point(417, 13);
            this.btnAdjustBom.Name = "btnAdjustBom";
            this.btnAdjustBom.Size = new System.Drawing.Size(75, 23);
            this.btnAdjustBom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.btnAdjustBom.TabIndex = 22;
            this.btnAdjustBom.Text = "一键更新";
            this.btnAdjustBom.Click += new System.EventHandler(this.buttonX2_Click);
            // 
            // frmAdjustBomSummary
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(511, 65);
            this.Controls.Add(this.progressSteps4);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.btnAdjustBom);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.lb_gx);
            this.Controls.Add(this.lb_yjtz);
            this.Controls.Add(this.lb_yjhz);
            this.Controls.Add(this.lb_yjhz2);
            this.Controls.Add(this.lb_yjtz2);
            this.Controls.Add(this.lb_gx2);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.chxMultiPriceBomUpdate);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmAdjustBomSummary";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "元件汇总调价";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAdjustBomSummary_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAdjustBomSummary_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
