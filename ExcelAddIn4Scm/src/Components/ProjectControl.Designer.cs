using System;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components
{
    partial class ProjectControl
    {
        /// <summary>
        /// 必须的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtQuotationTime = new System.Windows.Forms.DateTimePicker();
            this.lblfactory = new System.Windows.Forms.Label();
            this.lblCutline4 = new System.Windows.Forms.Label();
            this.lblcustom = new System.Windows.Forms.Label();
            this.lblCutline3 = new System.Windows.Forms.Label();
            this.labelX1 = new System.Windows.Forms.Label();
            this.lbCutline1 = new System.Windows.Forms.Label();
            this.lbCutline2 = new System.Windows.Forms.Label();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.lblFactoryFax = new System.Windows.Forms.Label();
            this.lblFactoryContact = new System.Windows.Forms.Label();
            this.lblFactoryEnglishName = new System.Windows.Forms.Label();
            this.lblFactoryBidder = new System.Windows.Forms.Label();
            this.lblFactoryName = new System.Windows.Forms.Label();
            this.lblCustomFax = new System.Windows.Forms.Label();
            this.lblCustomSellArea = new System.Windows.Forms.Label();
            this.lblCustomContact = new System.Windows.Forms.Label();
            this.lblCustomName = new System.Windows.Forms.Label();
            this.lblQuotationTime = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblCustomAddress = new System.Windows.Forms.Label();
            this.lblQuotationNumber = new System.Windows.Forms.Label();
            this.lblProjectRemark = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.labelX3 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnSetDefault = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtProjectRemark = new System.Windows.Forms.TextBox();
            this.txtQuotationNumber = new System.Windows.Forms.TextBox();
            this.txtFactoryBidder = new System.Windows.Forms.TextBox();
            this.txtCustomName = new System.Windows.Forms.TextBox();
            this.txtCustomContact = new System.Windows.Forms.TextBox();
            this.txtCustomAddress = new System.Windows.Forms.TextBox();
            this.txtCustomFax = new System.Windows.Forms.TextBox();
            this.txtFactoryName = new System.Windows.Forms.TextBox();
            this.txtCustomSellArea = new System.Windows.Forms.TextBox();
            this.txtFactoryEnglishName = new System.Windows.Forms.TextBox();
            this.txtFactoryContact = new System.Windows.Forms.TextBox();
            this.txtFactoryFax = new System.Windows.Forms.TextBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.chxxNew = new System.Windows.Forms.RadioButton();
            this.chxxMerge = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // txtQuotationTime
            // 
            this.txtQuotationTime.CalendarTitleBackColor = System.Drawing.SystemColors.ControlDark;
            this.txtQuotationTime.Location = new System.Drawing.Point(417, 36);
            this.txtQuotationTime.Name = "txtQuotationTime";
            this.txtQuotationTime.Size = new System.Drawing.Size(200, 21);
            this.txtQuotationTime.TabIndex = 77;
            this.txtQuotationTime.ValueChanged += new System.EventHandler(this.txtQuotationTime_ValueChanged);
            // 
            // lblfactory
            // 
            this.lblfactory.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblfactory.Location = new System.Drawing.Point(60, 237);
            this.lblfactory.Name = "lblfactory";
            this.lblfactory.Size = new System.Drawing.Size(73, 24);
            this.lblfactory.TabIndex = 92;
            this.lblfactory.Text = "成套厂信息";
            // 
            // lblCutline4
            // 
            this.lblCutline4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutline4.Location = new System.Drawing.Point(58, 254);
            this.lblCutline4.Name = "lblCutline4";
            this.lblCutline4.Size = new System.Drawing.Size(564, 16);
            this.lblCutline4.TabIndex = 109;
            this.lblCutline4.Text = "...............................................................................................................";
            // 
            // lblcustom
            // 
            this.lblcustom.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblcustom.Location = new System.Drawing.Point(64, 142);
            this.lblcustom.Name = "lblcustom";
            this.lblcustom.Size = new System.Drawing.Size(60, 24);
            this.lblcustom.TabIndex = 83;
            this.lblcustom.Text = "客户信息";
            // 
            // lblCutline3
            // 
            this.lblCutline3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutline3.Location = new System.Drawing.Point(62, 159);
            this.lblCutline3.Name = "lblCutline3";
            this.lblCutline3.Size = new System.Drawing.Size(564, 16);
            this.lblCutline3.TabIndex = 107;
            this.lblCutline3.Text = "...............................................................................................................";
            // 
            // labelX1
            // 
            this.labelX1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelX1.Location = new System.Drawing.Point(13, 101);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(60, 24);
            this.labelX1.TabIndex = 82;
            this.labelX1.Text = "以下选填";
            // 
            // lbCutline1
            // 
            this.lbCutline1.BackColor = System.Drawing.Color.Gainsboro;
            this.lbCutline1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCutline1.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbCutline1.Location = new System.Drawing.Point(8, 128);
            this.lbCutline1.Margin = new System.Windows.Forms.Padding(0);
            this.lbCutline1.Name = "lbCutline1";
            this.lbCutline1.Size = new System.Drawing.Size(664, 1);
            this.lbCutline1.TabIndex = 105;
            // 
            // lbCutline2
            // 
            this.lbCutline2.BackColor = System.Drawing.Color.Gainsboro;
            this.lbCutline2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCutline2.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbCutline2.Location = new System.Drawing.Point(8, 370);
            this.lbCutline2.Margin = new System.Windows.Forms.Padding(0);
            this.lbCutline2.Name = "lbCutline2";
            this.lbCutline2.Size = new System.Drawing.Size(664, 1);
            this.lbCutline2.TabIndex = 104;
            // 
            // lblFilePath
            // 
            this.lblFilePath.Location = new System.Drawing.Point(62, 425);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(71, 23);
            this.lblFilePath.TabIndex = 111;
            this.lblFilePath.Text = "保存地址：";
            // 
            // lblFilename
            // 
            this.lblFilename.Location = new System.Drawing.Point(62, 392);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(71, 23);
            this.lblFilename.TabIndex = 109;
            this.lblFilename.Text = "文件名称：";
            // 
            // lblFactoryFax
            // 
            this.lblFactoryFax.Location = new System.Drawing.Point(348, 330);
            this.lblFactoryFax.Name = "lblFactoryFax";
            this.lblFactoryFax.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryFax.TabIndex = 103;
            this.lblFactoryFax.Text = "联系电话：";
            // 
            // lblFactoryContact
            // 
            this.lblFactoryContact.Location = new System.Drawing.Point(348, 301);
            this.lblFactoryContact.Name = "lblFactoryContact";
            this.lblFactoryContact.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryContact.TabIndex = 99;
            this.lblFactoryContact.Text = "联 系 人：";
            // 
            // lblFactoryEnglishName
            // 
            this.lblFactoryEnglishName.Location = new System.Drawing.Point(63, 301);
            this.lblFactoryEnglishName.Name = "lblFactoryEnglishName";
            this.lblFactoryEnglishName.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryEnglishName.TabIndex = 97;
            this.lblFactoryEnglishName.Text = "英文名称：";
            // 
            // lblFactoryBidder
            // 
            this.lblFactoryBidder.Location = new System.Drawing.Point(348, 272);
            this.lblFactoryBidder.Name = "lblFactoryBidder";
            this.lblFactoryBidder.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryBidder.TabIndex = 95;
            this.lblFactoryBidder.Text = "报 价 人：";
            // 
            // lblFactoryName
            // 
            this.lblFactoryName.Location = new System.Drawing.Point(63, 272);
            this.lblFactoryName.Name = "lblFactoryName";
            this.lblFactoryName.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryName.TabIndex = 93;
            this.lblFactoryName.Text = "单位名称：";
            // 
            // lblCustomFax
            // 
            this.lblCustomFax.Location = new System.Drawing.Point(348, 208);
            this.lblCustomFax.Name = "lblCustomFax";
            this.lblCustomFax.Size = new System.Drawing.Size(71, 23);
            this.lblCustomFax.TabIndex = 90;
            this.lblCustomFax.Text = "电话传真：";
            // 
            // lblCustomSellArea
            // 
            this.lblCustomSellArea.Location = new System.Drawing.Point(63, 331);
            this.lblCustomSellArea.Name = "lblCustomSellArea";
            this.lblCustomSellArea.Size = new System.Drawing.Size(71, 23);
            this.lblCustomSellArea.TabIndex = 107;
            this.lblCustomSellArea.Text = "销售地区：";
            // 
            // lblCustomContact
            // 
            this.lblCustomContact.Location = new System.Drawing.Point(348, 179);
            this.lblCustomContact.Name = "lblCustomContact";
            this.lblCustomContact.Size = new System.Drawing.Size(71, 23);
            this.lblCustomContact.TabIndex = 86;
            this.lblCustomContact.Text = "联 系 人：";
            // 
            // lblCustomName
            // 
            this.lblCustomName.Location = new System.Drawing.Point(63, 179);
            this.lblCustomName.Name = "lblCustomName";
            this.lblCustomName.Size = new System.Drawing.Size(71, 23);
            this.lblCustomName.TabIndex = 84;
            this.lblCustomName.Text = "客户名称：";
            // 
            // lblQuotationTime
            // 
            this.lblQuotationTime.Location = new System.Drawing.Point(349, 34);
            this.lblQuotationTime.Name = "lblQuotationTime";
            this.lblQuotationTime.Size = new System.Drawing.Size(71, 23);
            this.lblQuotationTime.TabIndex = 76;
            this.lblQuotationTime.Text = "制作日期：";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(64, 34);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(73, 23);
            this.lblName.TabIndex = 74;
            this.lblName.Text = "项目名称：";
            // 
            // lblCustomAddress
            // 
            this.lblCustomAddress.Location = new System.Drawing.Point(62, 208);
            this.lblCustomAddress.Name = "lblCustomAddress";
            this.lblCustomAddress.Size = new System.Drawing.Size(75, 23);
            this.lblCustomAddress.TabIndex = 88;
            this.lblCustomAddress.Text = "客户地址：";
            // 
            // lblQuotationNumber
            // 
            this.lblQuotationNumber.Location = new System.Drawing.Point(63, 68);
            this.lblQuotationNumber.Name = "lblQuotationNumber";
            this.lblQuotationNumber.Size = new System.Drawing.Size(75, 23);
            this.lblQuotationNumber.TabIndex = 78;
            this.lblQuotationNumber.Text = "报价单号：";
            // 
            // lblProjectRemark
            // 
            this.lblProjectRemark.Location = new System.Drawing.Point(348, 68);
            this.lblProjectRemark.Name = "lblProjectRemark";
            this.lblProjectRemark.Size = new System.Drawing.Size(75, 23);
            this.lblProjectRemark.TabIndex = 80;
            this.lblProjectRemark.Text = "项目备注：";
            // 
            // labelX2
            // 
            this.labelX2.ForeColor = System.Drawing.Color.Red;
            this.labelX2.Location = new System.Drawing.Point(333, 34);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(17, 23);
            this.labelX2.TabIndex = 117;
            this.labelX2.Text = "*";
            // 
            // labelX3
            // 
            this.labelX3.ForeColor = System.Drawing.Color.Red;
            this.labelX3.Location = new System.Drawing.Point(333, 66);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(17, 23);
            this.labelX3.TabIndex = 117;
            this.labelX3.Text = "*";
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrowse.Location = new System.Drawing.Point(550, 421);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(65, 25);
            this.btnBrowse.TabIndex = 118;
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnSetDefault
            // 
            this.btnSetDefault.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSetDefault.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetDefault.Location = new System.Drawing.Point(622, 421);
            this.btnSetDefault.Name = "btnSetDefault";
            this.btnSetDefault.Size = new System.Drawing.Size(92, 24);
            this.btnSetDefault.TabIndex = 119;
            this.btnSetDefault.Text = "设为默认地址";
            this.btnSetDefault.UseVisualStyleBackColor = true;
            this.btnSetDefault.Click += new System.EventHandler(this.btnSetDefault_Click);
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(132, 34);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(199, 21);
            this.txtName.TabIndex = 120;
            this.txtName.Text = "新建项目";
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // txtProjectRemark
            // 
            this.txtProjectRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProjectRemark.Location = new System.Drawing.Point(418, 68);
            this.txtProjectRemark.Name = "txtProjectRemark";
            this.txtProjectRemark.Size = new System.Drawing.Size(199, 21);
            this.txtProjectRemark.TabIndex = 121;
            // 
            // txtQuotationNumber
            // 
            this.txtQuotationNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQuotationNumber.Location = new System.Drawing.Point(132, 67);
            this.txtQuotationNumber.Name = "txtQuotationNumber";
            this.txtQuotationNumber.Size = new System.Drawing.Size(199, 21);
            this.txtQuotationNumber.TabIndex = 122;
            // 
            // txtFactoryBidder
            // 
            this.txtFactoryBidder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryBidder.Location = new System.Drawing.Point(418, 272);
            this.txtFactoryBidder.Name = "txtFactoryBidder";
            this.txtFactoryBidder.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryBidder.TabIndex = 123;
            this.txtFactoryBidder.TextChanged += new System.EventHandler(this.txtFactoryBidder_TextChanged);
            // 
            // txtCustomName
            // 
            this.txtCustomName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomName.Location = new System.Drawing.Point(132, 179);
            this.txtCustomName.Name = "txtCustomName";
            this.txtCustomName.Size = new System.Drawing.Size(199, 21);
            this.txtCustomName.TabIndex = 124;
            // 
            // txtCustomContact
            // 
            this.txtCustomContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomContact.Location = new System.Drawing.Point(418, 179);
            this.txtCustomContact.Name = "txtCustomContact";
            this.txtCustomContact.Size = new System.Drawing.Size(199, 21);
            this.txtCustomContact.TabIndex = 125;
            // 
            // txtCustomAddress
            // 
            this.txtCustomAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomAddress.Location = new System.Drawing.Point(132, 209);
            this.txtCustomAddress.Name = "txtCustomAddress";
            this.txtCustomAddress.Size = new System.Drawing.Size(199, 21);
            this.txtCustomAddress.TabIndex = 126;
            // 
            // txtCustomFax
            // 
            this.txtCustomFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomFax.Location = new System.Drawing.Point(418, 208);
            this.txtCustomFax.Name = "txtCustomFax";
            this.txtCustomFax.Size = new System.Drawing.Size(199, 21);
            this.txtCustomFax.TabIndex = 127;
            // 
            // txtFactoryName
            // 
            this.txtFactoryName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryName.Location = new System.Drawing.Point(132, 272);
            this.txtFactoryName.Name = "txtFactoryName";
            this.txtFactoryName.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryName.TabIndex = 128;
            // 
            // txtCustomSellArea
            // 
            this.txtCustomSellArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomSellArea.Location = new System.Drawing.Point(132, 331);
            this.txtCustomSellArea.Name = "txtCustomSellArea";
            this.txtCustomSellArea.Size = new System.Drawing.Size(199, 21);
            this.txtCustomSellArea.TabIndex = 129;
            // 
            // txtFactoryEnglishName
            // 
            this.txtFactoryEnglishName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryEnglishName.Location = new System.Drawing.Point(132, 301);
            this.txtFactoryEnglishName.Name = "txtFactoryEnglishName";
            this.txtFactoryEnglishName.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryEnglishName.TabIndex = 130;
            // 
            // txtFactoryContact
            // 
            this.txtFactoryContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryContact.Location = new System.Drawing.Point(418, 301);
            this.txtFactoryContact.Name = "txtFactoryContact";
            this.txtFactoryContact.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryContact.TabIndex = 131;
            // 
            // txtFactoryFax
            // 
            this.txtFactoryFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryFax.Location = new System.Drawing.Point(418, 330);
            this.txtFactoryFax.Name = "txtFactoryFax";
            this.txtFactoryFax.Size = new System.Drawing.Size(199, 21);
            this.txtFactoryFax.TabIndex = 132;
            // 
            // txtFileName
            // 
            this.txtFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFileName.Location = new System.Drawing.Point(132, 391);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(412, 21);
            this.txtFileName.TabIndex = 133;
            this.txtFileName.Text = "新建项目";
            // 
            // txtFilePath
            // 
            this.txtFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilePath.Location = new System.Drawing.Point(132, 425);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(412, 21);
            this.txtFilePath.TabIndex = 134;
            this.txtFilePath.Text = "C:\\";
            // 
            // chxxNew
            // 
            this.chxxNew.AutoSize = true;
            this.chxxNew.Checked = true;
            this.chxxNew.Location = new System.Drawing.Point(57, 459);
            this.chxxNew.Name = "chxxNew";
            this.chxxNew.Size = new System.Drawing.Size(71, 16);
            this.chxxNew.TabIndex = 135;
            this.chxxNew.TabStop = true;
            this.chxxNew.Text = "新建项目";
            this.chxxNew.UseVisualStyleBackColor = true;
            this.chxxNew.Visible = false;
            // 
            // chxxMerge
            // 
            this.chxxMerge.AutoSize = true;
            this.chxxMerge.Location = new System.Drawing.Point(140, 459);
            this.chxxMerge.Name = "chxxMerge";
            this.chxxMerge.Size = new System.Drawing.Size(131, 16);
            this.chxxMerge.TabIndex = 136;
            this.chxxMerge.Text = "合并至当前打开项目";
            this.chxxMerge.UseVisualStyleBackColor = true;
            this.chxxMerge.Visible = false;
            this.chxxMerge.CheckedChanged += new System.EventHandler(this.chxxMerge_CheckedChanged);
            // 
            // ProjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chxxMerge);
            this.Controls.Add(this.chxxNew);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.txtFactoryFax);
            this.Controls.Add(this.txtFactoryContact);
            this.Controls.Add(this.txtFactoryEnglishName);
            this.Controls.Add(this.txtCustomSellArea);
            this.Controls.Add(this.txtFactoryName);
            this.Controls.Add(this.txtCustomFax);
            this.Controls.Add(this.txtCustomAddress);
            this.Controls.Add(this.txtCustomContact);
            this.Controls.Add(this.txtCustomName);
            this.Controls.Add(this.txtFactoryBidder);
            this.Controls.Add(this.txtQuotationNumber);
            this.Controls.Add(this.txtProjectRemark);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnSetDefault);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.lblProjectRemark);
            this.Controls.Add(this.lblQuotationNumber);
            this.Controls.Add(this.lblCustomAddress);
            this.Controls.Add(this.txtQuotationTime);
            this.Controls.Add(this.lblfactory);
            this.Controls.Add(this.lblCutline4);
            this.Controls.Add(this.lblcustom);
            this.Controls.Add(this.lblCutline3);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lbCutline1);
            this.Controls.Add(this.lbCutline2);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.lblFilename);
            this.Controls.Add(this.lblFactoryFax);
            this.Controls.Add(this.lblFactoryContact);
            this.Controls.Add(this.lblFactoryEnglishName);
            this.Controls.Add(this.lblFactoryBidder);
            this.Controls.Add(this.lblFactoryName);
            this.Controls.Add(this.lblCustomFax);
            this.Controls.Add(this.lblCustomSellArea);
            this.Controls.Add(this.lblCustomContact);
            this.Controls.Add(this.lblCustomName);
            this.Controls.Add(this.lblQuotationTime);
            this.Controls.Add(this.lblName);
            this.Name = "ProjectControl";
            this.Size = new System.Drawing.Size(751, 507);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public DateTimePicker txtQuotationTime;
        private Label lblfactory;
        private Label lblCutline4;
        private Label lblcustom;
        private Label lblCutline3;
        private Label labelX1;
        private Label lbCutline1;
        private Label lbCutline2;
        private Label lblFilePath;
        private Label lblFilename;
        private Label lblFactoryFax;
        private Label lblFactoryContact;
        private Label lblFactoryEnglishName;
        private Label lblFactoryBidder;
        private Label lblFactoryName;
        private Label lblCustomFax;
        private Label lblCustomSellArea;
        private Label lblCustomContact;
        private Label lblCustomName;
        private Label lblQuotationTime;
        private Label lblName;
        private Label lblProjectRemark;
        private Label lblQuotationNumber;
        private Label lblCustomAddress;
        private Label labelX3;
        private Label labelX2;
        private Button btnSetDefault;
        private Button btnBrowse;
        public TextBox txtQuotationNumber;
        public TextBox txtProjectRemark;
        public TextBox txtName;
        public TextBox txtCustomFax;
        public TextBox txtCustomAddress;
        public TextBox txtCustomContact;
        public TextBox txtCustomName;
        public TextBox txtFactoryEnglishName;
        public TextBox txtCustomSellArea;
        public TextBox txtFactoryName;
        public TextBox txtFactoryBidder;
        public TextBox txtFactoryFax;
        public TextBox txtFactoryContact;
        public TextBox txtFilePath;
        public TextBox txtFileName;
        public RadioButton chxxMerge;
        public RadioButton chxxNew;
    }
}
