namespace ExcelAddIn4Scm
{
    partial class frmProject
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.txtQuotationTime = new System.Windows.Forms.DateTimePicker();
            this.lblfactory = new DevComponents.DotNetBar.LabelX();
            this.lblCutline4 = new System.Windows.Forms.Label();
            this.lblcustom = new DevComponents.DotNetBar.LabelX();
            this.lblCutline3 = new System.Windows.Forms.Label();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.lbCutline1 = new System.Windows.Forms.Label();
            this.txtFactoryBidder = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtFactoryFax = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryFax = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryZip = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryZip = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryContact = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryContact = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryEnglishName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryName = new DevComponents.DotNetBar.LabelX();
            this.txtCustomFax = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomFax = new DevComponents.DotNetBar.LabelX();
            this.lblFactoryBidder = new DevComponents.DotNetBar.LabelX();
            this.lblFactoryEnglishName = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtCustomSellArea = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomSellArea = new DevComponents.DotNetBar.LabelX();
            this.txtCustomContact = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomContact = new DevComponents.DotNetBar.LabelX();
            this.txtCustomName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomName = new DevComponents.DotNetBar.LabelX();
            this.lblQuotationTime = new DevComponents.DotNetBar.LabelX();
            this.txtName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblName = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // txtQuotationTime
            this.txtQuotationTime.CalendarTitleBackColor = System.Drawing.SystemColors.ControlDark;
            this.txtQuotationTime.Location = new System.Drawing.Point(411, 41);
            this.txtQuotationTime.Name = "txtQuotationTime";
            this.txtQuotationTime.Size = new System.Drawing.Size(200, 21);
            this.txtQuotationTime.TabIndex = 251;
            // lblfactory
            this.lblfactory.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblfactory.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblfactory.Location = new System.Drawing.Point(54, 205);
            this.lblfactory.Name = "lblfactory";
            this.lblfactory.Size = new System.Drawing.Size(73, 24);
            this.lblfactory.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblfactory.TabIndex = 250;
            this.lblfactory.Text = "成套厂信息";
            // lblCutline4
            this.lblCutline4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutline4.Location = new System.Drawing.Point(52, 222);
            this.lblCutline4.Name = "lblCutline4";
            this.lblCutline4.Size = new System.Drawing.Size(564, 16);
            this.lblCutline4.TabIndex = 249;
            this.lblCutline4.Text = "...............................................................................................................";
            // lblcustom
            this.lblcustom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblcustom.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblcustom.Location = new System.Drawing.Point(58, 110);
            this.lblcustom.Name = "lblcustom";
            this.lblcustom.Size = new System.Drawing.Size(60, 24);
            this.lblcustom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblcustom.TabIndex = 248;
            this.lblcustom.Text = "客户信息";
            // lblCutline3
            this.lblCutline3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutline3.Location = new System.Drawing.Point(56, 127);
            this.lblCutline3.Name = "lblCutline3";
            this.lblCutline3.Size = new System.Drawing.Size(564, 16);
            this.lblCutline3.TabIndex = 247;
            this.lblCutline3.Text = "...............................................................................................................";
            // labelX1
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelX1.Location = new System.Drawing.Point(-73, 92);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(60, 24);
            this.labelX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.labelX1.TabIndex = 246;
            this.labelX1.Text = "以下选填";
            // lbCutline1
            this.lbCutline1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCutline1.BackColor = System.Drawing.Color.Gainsboro;
            this.lbCutline1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCutline1.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbCutline1.Location = new System.Drawing.Point(0, 96);
            this.lbCutline1.Margin = new System.Windows.Forms.Padding(0);
            this.lbCutline1.Name = "lbCutline1";
            this.lbCutline1.Size = new System.Drawing.Size(681, 1);
            this.lbCutline1.TabIndex = 245;
            // txtFactoryBidder
            this.txtFactoryBidder.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryBidder.Border.Class = "TextBoxBorder";
            this.txtFactoryBidder.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryBidder.Location = new System.Drawing.Point(411, 239);
            this.txtFactoryBidder.Name = "txtFactoryBidder";
            this.txtFactoryBidder.Size = new System.Drawing.Size(200, 21);
            this.txtFactoryBidder.TabIndex = 244;
            // txtFactoryFax
            this.txtFactoryFax.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryFax.Border.Class = "TextBoxBorder";
            this.txtFactoryFax.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryFax.Location = new System.Drawing.Point(411, 299);
            this.txtFactoryFax.Name = "txtFactoryFax";
            this.txtFactoryFax.Size = new System.Drawing.Size(200, 21);
            this.txtFactoryFax.TabIndex = 243;
            // lblFactoryFax
            this.lblFactoryFax.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryFax.Location = new System.Drawing.Point(343, 298);
            this.lblFactoryFax.Name = "lblFactoryFax";
            this.lblFactoryFax.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryFax.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryFax.TabIndex = 242;
            this.lblFactoryFax.Text = "联系电话：";
            // txtFactoryZip
            this.txtFactoryZip.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryZip.Border.Class = "TextBoxBorder";
            this.txtFactoryZip.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryZip.Location = new System.Drawing.Point(126, 299);
            this.txtFactoryZip.Name = "txtFactoryZip";
            this.txtFactoryZip.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryZip.TabIndex = 241;
            // lblFactoryZip
            this.lblFactoryZip.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryZip.Location = new System.Drawing.Point(58, 298);
            this.lblFactoryZip.Name = "lblFactoryZip";
            this.lblFactoryZip.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryZip.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryZip.TabIndex = 240;
            this.lblFactoryZip.Text = "地址邮编：";
            // txtFactoryContact
            this.txtFactoryContact.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryContact.Border.Class = "TextBoxBorder";
            this.txtFactoryContact.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryContact.Location = new System.Drawing.Point(411, 268);
            this.txtFactoryContact.Name = "txtFactoryContact";
            this.txtFactoryContact.Size = new System.Drawing.Size(200, 21);
            this.txtFactoryContact.TabIndex = 239;
            // lblFactoryContact
            this.lblFactoryContact.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryContact.Location = new System.Drawing.Point(343, 267);
            this.lblFactoryContact.Name = "lblFactoryContact";
            this.lblFactoryContact.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryContact.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryContact.TabIndex = 238;
            this.lblFactoryContact.Text = "联 系 人：";
            // txtFactoryEnglishName
            this.txtFactoryEnglishName.AcceptsReturn = true;
            this.txtFactoryEnglishName.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryEnglishName.Border.Class = "TextBoxBorder";
            this.txtFactoryEnglishName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryEnglishName.Location = new System.Drawing.Point(126, 268);
            this.txtFactoryEnglishName.Name = "txtFactoryEnglishName";
            this.txtFactoryEnglishName.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryEnglishName.TabIndex = 237;
            // lblFactoryName
            this.lblFactoryName.AutoSize = true;
            this.lblFactoryName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryName.Location = new System.Drawing.Point(58, 240);
            this.lblFactoryName.Name = "lblFactoryName";
            this.lblFactoryName.Size = new System.Drawing.Size(68, 18);
            this.lblFactoryName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryName.TabIndex = 233;
            this.lblFactoryName.Text = "单位名称：";
            // txtCustomFax
            this.txtCustomFax.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtCustomFax.Border.Class = "TextBoxBorder";
            this.txtCustomFax.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCustomFax.Location = new System.Drawing.Point(411, 177);
            this.txtCustomFax.Name = "txtCustomFax";
            this.txtCustomFax.Size = new System.Drawing.Size(200, 21);
            this.txtCustomFax.TabIndex = 232;
            // lblCustomFax
            this.lblCustomFax.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCustomFax.Location = new System.Drawing.Point(343, 176);
            this.lblCustomFax.Name = "lblCustomFax";
            this.lblCustomFax.Size = new System.Drawing.Size(71, 23);
            this.lblCustomFax.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblCustomFax.TabIndex = 231;
            this.lblCustomFax.Text = "电话传真：";
            // lblFactoryBidder
            this.lblFactoryBidder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryBidder.Location = new System.Drawing.Point(343, 238);
            this.lblFactoryBidder.Name = "lblFactoryBidder";
            this.lblFactoryBidder.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryBidder.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryBidder.TabIndex = 235;
            this.lblFactoryBidder.Text = "报 价 人：";
            // lblFactoryEnglishName
            this.lblFactoryEnglishName.AutoSize = true;
            this.lblFactoryEnglishName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFactoryEnglishName.Location = new System.Drawing.Point(58, 269);
            this.lblFactoryEnglishName.Name = "lblFactoryEnglishName";
            this.lblFactoryEnglishName.Size = new System.Drawing.Size(68, 18);
            this.lblFactoryEnglishName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblFactoryEnglishName.TabIndex = 236;
            this.lblFactoryEnglishName.Text = "英文名称：";
            // txtFactoryName
            this.txtFactoryName.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtFactoryName.Border.Class = "TextBoxBorder";
            this.txtFactoryName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFactoryName.Location = new System.Drawing.Point(126, 239);
            this.txtFactoryName.Name = "txtFactoryName";
            this.txtFactoryName.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryName.TabIndex = 234;
            // txtCustomSellArea
            this.txtCustomSellArea.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtCustomSellArea.Border.Class = "TextBoxBorder";
            this.txtCustomSellArea.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCustomSellArea.Location = new System.Drawing.Point(126, 177);
            this.txtCustomSellArea.Name = "txtCustomSellArea";
            this.txtCustomSellArea.Size = new System.Drawing.Size(199, 21);
            this.txtCustomSellArea.TabIndex = 230;
            // lblCustomSellArea
            this.lblCustomSellArea.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCustomSellArea.Location = new System.Drawing.Point(58, 176);
            this.lblCustomSellArea.Name = "lblCustomSellArea";
            this.lblCustomSellArea.Size = new System.Drawing.Size(71, 23);
            this.lblCustomSellArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblCustomSellArea.TabIndex = 229;
            this.lblCustomSellArea.Text = "销售地区：";
            // txtCustomContact
            this.txtCustomContact.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtCustomContact.Border.Class = "TextBoxBorder";
            this.txtCustomContact.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCustomContact.Location = new System.Drawing.Point(411, 148);
            this.txtCustomContact.Name = "txtCustomContact";
            this.txtCustomContact.Size = new System.Drawing.Size(200, 21);
            this.txtCustomContact.TabIndex = 228;
            // lblCustomContact
            this.lblCustomContact.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCustomContact.Location = new System.Drawing.Point(343, 147);
            this.lblCustomContact.Name = "lblCustomContact";
            this.lblCustomContact.Size = new System.Drawing.Size(71, 23);
            this.lblCustomContact.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblCustomContact.TabIndex = 227;
            this.lblCustomContact.Text = "联 系 人：";
            // txtCustomName
            this.txtCustomName.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtCustomName.Border.Class = "TextBoxBorder";
            this.txtCustomName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCustomName.Location = new System.Drawing.Point(126, 148);
            this.txtCustomName.Name = "txtCustomName";
            this.txtCustomName.Size = new System.Drawing.Size(199, 21);
            this.txtCustomName.TabIndex = 226;
            // lblCustomName
            this.lblCustomName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCustomName.Location = new System.Drawing.Point(58, 147);
            this.lblCustomName.Name = "lblCustomName";
            this.lblCustomName.Size = new System.Drawing.Size(71, 23);
            this.lblCustomName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblCustomName.TabIndex = 225;
            this.lblCustomName.Text = "客户名称：";
            // lblQuotationTime
            this.lblQuotationTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblQuotationTime.Location = new System.Drawing.Point(343, 40);
            this.lblQuotationTime.Name = "lblQuotationTime";
            this.lblQuotationTime.Size = new System.Drawing.Size(71, 23);
            this.lblQuotationTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblQuotationTime.TabIndex = 224;
            this.lblQuotationTime.Text = "制作日期：";
            // txtName
            this.txtName.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtName.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(130)))), ((int)(((byte)(132)))));
            this.txtName.Border.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtName.Border.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtName.Border.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtName.Border.Class = "TextBoxBorder";
            this.txtName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtName.Location = new System.Drawing.Point(126, 41);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(199, 21);
            this.txtName.TabIndex = 223;
            this.txtName.Text = "新建工程";
            this.txtName.WatermarkText = "新建工程";
            // lblName
            this.lblName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblName.Location = new System.Drawing.Point(58, 40);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(73, 23);
            this.lblName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblName.TabIndex = 222;
            this.lblName.Text = "工程名称：";
            // frmProject
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtQuotationTime);
            this.Controls.Add(this.lblfactory);
            this.Controls.Add(this.lblCutline4);
            this.Controls.Add(this.lblcustom);
            this.Controls.Add(this.lblCutline3);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lbCutline1);
            this.Controls.Add(this.txtFactoryBidder);
            this.Controls.Add(this.txtFactoryFax);
            this.Controls.Add(this.lblFactoryFax);
            this.Controls.Add(this.txtFactoryZip);
            this.Controls.Add(this.lblFactoryZip);
            this.Controls.Add(this.txtFactoryContact);
            this.Controls.Add(this.lblFactoryContact);
            this.Controls.Add(this.txtFactoryEnglishName);
            this.Controls.Add(this.lblFactoryName);
            this.Controls.Add(this.txtCustomFax);
            this.Controls.Add(this.lblCustomFax);
            this.Controls.Add(this.lblFactoryBidder);
            this.Controls.Add(this.lblFactoryEnglishName);
            this.Controls.Add(this.txtFactoryName);
            this.Controls.Add(this.txtCustomSellArea);
            this.Controls.Add(this.lblCustomSellArea);
            this.Controls.Add(this.txtCustomContact);
            this.Controls.Add(this.lblCustomContact);
            this.Controls.Add(this.txtCustomName);
            this.Controls.Add(this.lblCustomName);
            this.Controls.Add(this.lblQuotationTime);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "frmProject";
            this.Size = new System.Drawing.Size(681, 344);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.DateTimePicker txtQuotationTime;
        private DevComponents.DotNetBar.LabelX lblfactory;
        private System.Windows.Forms.Label lblCutline4;
        private DevComponents.DotNetBar.LabelX lblcustom;
        private System.Windows.Forms.Label lblCutline3;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.Label lbCutline1;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryBidder;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryFax;
        private DevComponents.DotNetBar.LabelX lblFactoryFax;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryZip;
        private DevComponents.DotNetBar.LabelX lblFactoryZip;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryContact;
        private DevComponents.DotNetBar.LabelX lblFactoryContact;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryEnglishName;
        private DevComponents.DotNetBar.LabelX lblFactoryName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomFax;
        private DevComponents.DotNetBar.LabelX lblCustomFax;
        private DevComponents.DotNetBar.LabelX lblFactoryBidder;
        private DevComponents.DotNetBar.LabelX lblFactoryEnglishName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomSellArea;
        private DevComponents.DotNetBar.LabelX lblCustomSellArea;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomContact;
        private DevComponents.DotNetBar.LabelX lblCustomContact;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomName;
        private DevComponents.DotNetBar.LabelX lblCustomName;
        private DevComponents.DotNetBar.LabelX lblQuotationTime;
        public DevComponents.DotNetBar.Controls.TextBoxX txtName;
        private DevComponents.DotNetBar.LabelX lblName;
    }
}
