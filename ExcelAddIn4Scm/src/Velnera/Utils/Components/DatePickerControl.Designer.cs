namespace Velnera.Utils.Components
{
    partial class DatePickerControl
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

        private void InitializeComponent()
        {
            this.comboBoxExQuickSelect = new System.Windows.Forms.ComboBox();
            this.labelX3 = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.lb_DateTime = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.DateTimeStart = new System.Windows.Forms.DateTimePicker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxExQuickSelect
            // 
            this.comboBoxExQuickSelect.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxExQuickSelect.FormattingEnabled = true;
            this.comboBoxExQuickSelect.Location = new System.Drawing.Point(349, 3);
            this.comboBoxExQuickSelect.Name = "comboBoxExQuickSelect";
            this.comboBoxExQuickSelect.Size = new System.Drawing.Size(94, 20);
            this.comboBoxExQuickSelect.TabIndex = 19;
            this.comboBoxExQuickSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExQuickSelect.SelectedValueChanged += new System.EventHandler(this.comboBoxExQuickSelect_SelectedValueChanged);
            // 
            // labelX3
            // 
            this.labelX3.AutoSize = true;
            this.labelX3.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelX3.Location = new System.Drawing.Point(204, 3);
            this.labelX3.Margin = new System.Windows.Forms.Padding(3);
            this.labelX3.Name = "labelX3";
            this.labelX3.Padding = new System.Windows.Forms.Padding(3);
            this.labelX3.Size = new System.Drawing.Size(23, 18);
            this.labelX3.TabIndex = 18;
            this.labelX3.Text = "到";
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            this.labelX2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelX2.Location = new System.Drawing.Point(59, 3);
            this.labelX2.Margin = new System.Windows.Forms.Padding(3);
            this.labelX2.Name = "labelX2";
            this.labelX2.Padding = new System.Windows.Forms.Padding(3);
            this.labelX2.Size = new System.Drawing.Size(23, 18);
            this.labelX2.TabIndex = 17;
            this.labelX2.Text = "从";
            // 
            // lb_DateTime
            // 
            this.lb_DateTime.AutoSize = true;
            this.lb_DateTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.lb_DateTime.Location = new System.Drawing.Point(0, 3);
            this.lb_DateTime.Margin = new System.Windows.Forms.Padding(3);
            this.lb_DateTime.Name = "lb_DateTime";
            this.lb_DateTime.Padding = new System.Windows.Forms.Padding(3);
            this.lb_DateTime.Size = new System.Drawing.Size(59, 18);
            this.lb_DateTime.TabIndex = 16;
            this.lb_DateTime.Text = "创建时间";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxExQuickSelect);
            this.panel1.Controls.Add(this.DateTimeEnd);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.DateTimeStart);
            this.panel1.Controls.Add(this.labelX2);
            this.panel1.Controls.Add(this.lb_DateTime);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panel1.Size = new System.Drawing.Size(448, 23);
            this.panel1.TabIndex = 10;
            // 
            // DateTimeEnd
            // 
            this.DateTimeEnd.Dock = System.Windows.Forms.DockStyle.Left;
            this.DateTimeEnd.Location = new System.Drawing.Point(227, 3);
            this.DateTimeEnd.Name = "DateTimeEnd";
            this.DateTimeEnd.Size = new System.Drawing.Size(122, 21);
            this.DateTimeEnd.TabIndex = 19;
            // 
            // DateTimeStart
            // 
            this.DateTimeStart.Dock = System.Windows.Forms.DockStyle.Left;
            this.DateTimeStart.Location = new System.Drawing.Point(82, 3);
            this.DateTimeStart.Name = "DateTimeStart";
            this.DateTimeStart.Size = new System.Drawing.Size(122, 21);
            this.DateTimeStart.TabIndex = 11;
            // 
            // DatePickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "DatePickerControl";
            this.Size = new System.Drawing.Size(448, 40);
            this.Load += new System.EventHandler(this.DatePickerControl_Load);
            this.Resize += new System.EventHandler(this.DatePickerControl_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelX3;
        private System.Windows.Forms.Label labelX2;
        public System.Windows.Forms.Label lb_DateTime;
        private System.Windows.Forms.ComboBox comboBoxExQuickSelect;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.DateTimePicker DateTimeEnd;
        public System.Windows.Forms.DateTimePicker DateTimeStart;
    }
}
