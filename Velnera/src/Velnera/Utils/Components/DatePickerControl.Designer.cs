namespace Velnera.Utils.Components
{
    partial class DatePickerControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lb_DateTime;
        private System.Windows.Forms.Label labelX2;
        private System.Windows.Forms.Label labelX3;



        public System.Windows.Forms.DateTimePicker DateTimeStart;
        public System.Windows.Forms.DateTimePicker DateTimeEnd;
        public System.Windows.Forms.ComboBox comboBoxExQuickSelect;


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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lb_DateTime = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.comboBoxExQuickSelect = new System.Windows.Forms.ComboBox();
            this.DateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.labelX3 = new System.Windows.Forms.Label();
            this.DateTimeStart = new System.Windows.Forms.DateTimePicker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //   
            // panel1
            //   
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.lb_DateTime);
            this.panel1.Controls.Add(this.labelX2);
            this.panel1.Controls.Add(this.DateTimeStart);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.DateTimeEnd);
            this.panel1.Controls.Add(this.comboBoxExQuickSelect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 23);
            this.panel1.TabIndex = 10;
            //   
            // lb_DateTime
            //   
            this.lb_DateTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.lb_DateTime.Location = new System.Drawing.Point(2, 0);
            this.lb_DateTime.Name = "lb_DateTime";
            this.lb_DateTime.Size = new System.Drawing.Size(57, 23);
            this.lb_DateTime.TabIndex = 0;
            this.lb_DateTime.Text = "创建时间";
            this.lb_DateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //   
            // labelX2
            //   
            this.labelX2.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelX2.Location = new System.Drawing.Point(59, 0);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(17, 23);
            this.labelX2.TabIndex = 1;
            this.labelX2.Text = "从";
            this.labelX2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //   
            // comboBoxExQuickSelect
            //   
            this.comboBoxExQuickSelect.Dock = System.Windows.Forms.DockStyle.Right;
            this.comboBoxExQuickSelect.FormattingEnabled = true;
            this.comboBoxExQuickSelect.Location = new System.Drawing.Point(349, 0);
            this.comboBoxExQuickSelect.Name = "comboBoxExQuickSelect";
            this.comboBoxExQuickSelect.Size = new System.Drawing.Size(121, 20);
            this.comboBoxExQuickSelect.TabIndex = 2;
            this.comboBoxExQuickSelect.SelectedValueChanged += new System.EventHandler(this.comboBoxExQuickSelect_SelectedValueChanged);
            //   
            // DateTimeEnd
            //   
            this.DateTimeEnd.Dock = System.Windows.Forms.DockStyle.Right;
            this.DateTimeEnd.Location = new System.Drawing.Point(220, 0);
            this.DateTimeEnd.Name = "DateTimeEnd";
            this.DateTimeEnd.Size = new System.Drawing.Size(129, 21);
            this.DateTimeEnd.TabIndex = 3;
            this.DateTimeEnd.Value = new System.DateTime(2016, 6, 14, 9, 24, 45, 0);
            //   
            // labelX3
            //   
            this.labelX3.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelX3.Location = new System.Drawing.Point(203, 0);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(17, 23);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "到";
            this.labelX3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //   
            // DateTimeStart
            //   
            this.DateTimeStart.Dock = System.Windows.Forms.DockStyle.Right;
            this.DateTimeStart.Location = new System.Drawing.Point(76, 0);
            this.DateTimeStart.Name = "DateTimeStart";
            this.DateTimeStart.Size = new System.Drawing.Size(127, 21);
            this.DateTimeStart.TabIndex = 5;
            //   
            // DatePickerControl
            //   
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "DatePickerControl";
            this.Size = new System.Drawing.Size(470, 23);
            this.Load += new System.EventHandler(this.DatePickerControl_Load);
            this.Resize += new System.EventHandler(this.DatePickerControl_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
