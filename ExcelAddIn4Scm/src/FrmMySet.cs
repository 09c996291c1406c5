using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using log4net;
using Velnera.Common;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 设置: the member's own settings (section "MySection" of his MySetting.ini), kept on the
    /// server as his "MySetting" file and read back into MyConfigCache.
    /// </summary>
    public class FrmMySet : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FrmMySet));
        private const string FileName = "MySetting.ini";
        private DataLayer2 m_DataLayer;

        /// <summary>Raised after saving when the number of price decimals changed.</summary>
        public event EventHandler SetPriceNumberFormatEvent;

        public FrmMySet() : this(RibbonScm.mInstance)
        {
        }

        public FrmMySet(RibbonScm ribbonScm)
        {
            m_DataLayer = ribbonScm.m_DataLayer;
            InitializeComponent();
            try
            {
                // The member's copy when there is one (local or on the server), else the file beside the add-in.
                PrivUtilTools.userFilePath = "";
                PrivUtilTools.GetWinnerFileAndType(m_DataLayer, FileName, "MySetting");
                if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                {
                    PrivUtilTools.userFilePath = PrivUtilTools.settingFile;
                }
                MyConfigCache.GetMyConfigCache();
                txtFilePath.Text = MyConfigCache.LastRecFilePath;
                // Clamped to 0..6 because NumericUpDown.Value throws outside Minimum..Maximum,
                // e.g. a stored 8 shows as 6.
                numDecimal.Value = Math.Max(numDecimal.Minimum, Math.Min(numDecimal.Maximum, MyConfigCache.NumberDecimal));
                // "2" maps to index 1 (牌价×系数) and anything else to index 0; btnOK_Click writes the
                // reverse mapping.
                cbMarkedFormulaType.SelectedIndex = MyConfigCache.MarkedFormulaType == "2" ? 1 : 0;
                chkSaveWinnerFile.Checked = MyConfigCache.SaveWinnerFile;
                chkAutoOpenLastFile.Checked = MyConfigCache.AutoOpenLastFile;
                chkDisplayZeros.Checked = MyConfigCache.DisplayZeros;
                chkReportDisplayFormula.Checked = MyConfigCache.ReportDisplayFormula;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (Directory.Exists(txtFilePath.Text))
            {
                dialog.SelectedPath = txtFilePath.Text;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Taken before the cache is reread below, so a change of decimals can be detected.
                int oldDecimal = MyConfigCache.NumberDecimal;
                // The member's own copy is written, seeded from the file in use on the first save.
                string folder = Path.Combine(PrivUtilTools.userInfoPath, m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString(),
                    m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString(), "MySetting");
                string file = Path.Combine(folder, FileName);
                // An existing copy is edited in place. If there is no file to seed from, the
                // writes start an empty file.
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(folder);
                    if (File.Exists(PrivUtilTools.userFilePath))
                    {
                        File.Copy(PrivUtilTools.userFilePath, file, true);
                    }
                }
                // Points the writes and the reread below at the member's copy.
                PrivUtilTools.userFilePath = file;
                PrivUtilTools.WritePerConfigure("MySection", "LastRecFilePath", txtFilePath.Text.Trim());
                PrivUtilTools.WritePerConfigure("MySection", "NumberDecimal", numDecimal.Value.ToString());
                PrivUtilTools.WritePerConfigure("MySection", "MarkedFormulaType", cbMarkedFormulaType.SelectedIndex == 1 ? "2" : "1");
                PrivUtilTools.WritePerConfigure("MySection", "SaveWinnerFile", chkSaveWinnerFile.Checked.ToString());
                PrivUtilTools.WritePerConfigure("MySection", "AutoOpenLastFile", chkAutoOpenLastFile.Checked.ToString());
                PrivUtilTools.WritePerConfigure("MySection", "DisplayZeros", chkDisplayZeros.Checked.ToString());
                PrivUtilTools.WritePerConfigure("MySection", "ReportDisplayFormula", chkReportDisplayFormula.Checked.ToString());

                // Uploaded only after all keys are written. A failed upload keeps the local save
                // and the dialog still closes with OK.
                byte[] compressData = ZipUtils.Compress(File.ReadAllBytes(file));
                if (m_DataLayer.UploadWinnerFileAndType(compressData, FileName, "MySetting", false) != DataLayerResult.Success)
                {
                    PrivUtilTools.MessageBoxShowWarning(this, "设置已保存在本机，上传云端失败");
                }
                MyConfigCache.GetMyConfigCache();
                if (oldDecimal != MyConfigCache.NumberDecimal && SetPriceNumberFormatEvent != null)
                {
                    SetPriceNumberFormatEvent(this, EventArgs.Empty);
                }
                // Reached only on success; any exception leaves the form open with the error
                // shown.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowError(this, ex.Message);
            }
        }

        public TextBox txtFilePath;
        private NumericUpDown numDecimal;
        private ComboBox cbMarkedFormulaType;
        private CheckBox chkSaveWinnerFile;
        private CheckBox chkAutoOpenLastFile;
        private CheckBox chkDisplayZeros;
        private CheckBox chkReportDisplayFormula;

        private void AddLabel(string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = text;
            label.Location = new Point(12, y + 3);
            this.Controls.Add(label);
        }

        private CheckBox AddCheck(string text, int y)
        {
            CheckBox check = new CheckBox();
            check.AutoSize = true;
            check.Text = text;
            check.Location = new Point(15, y);
            this.Controls.Add(check);
            return check;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel("文件保存路径", 15);
            txtFilePath = new TextBox();
            txtFilePath.Location = new Point(110, 15);
            txtFilePath.Size = new Size(250, 21);
            this.Controls.Add(txtFilePath);
            Button btnBrowse = new Button();
            btnBrowse.Text = "浏览...";
            btnBrowse.Location = new Point(365, 14);
            btnBrowse.Size = new Size(60, 23);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            this.Controls.Add(btnBrowse);

            AddLabel("价格小数位数", 47);
            numDecimal = new NumericUpDown();
            numDecimal.Location = new Point(110, 47);
            numDecimal.Size = new Size(60, 21);
            numDecimal.Minimum = 0;
            numDecimal.Maximum = 6;
            this.Controls.Add(numDecimal);

            AddLabel("成本价计算", 79);
            cbMarkedFormulaType = new ComboBox();
            cbMarkedFormulaType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbMarkedFormulaType.Items.AddRange(new object[] { "牌价×折扣×系数", "牌价×系数" });
            cbMarkedFormulaType.Location = new Point(110, 79);
            cbMarkedFormulaType.Size = new Size(150, 20);
            this.Controls.Add(cbMarkedFormulaType);

            chkSaveWinnerFile = AddCheck("保存时上传项目文件到云端", 112);
            chkAutoOpenLastFile = AddCheck("启动时打开上次的文件", 137);
            chkDisplayZeros = AddCheck("显示零值", 162);
            chkReportDisplayFormula = AddCheck("报表保留公式", 187);

            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.Location = new Point(265, 222);
            btnOK.Size = new Size(75, 25);
            btnOK.Click += new EventHandler(btnOK_Click);
            this.Controls.Add(btnOK);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(350, 222);
            btnCancel.Size = new Size(75, 25);
            this.Controls.Add(btnCancel);

            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "FrmMySet";
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
