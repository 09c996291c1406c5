/*
 * A user control that collects project, customer and factory details and chooses a file name and
 * save folder for the result. The constructor loads per-user settings through PrivUtilTools,
 * restores the last save folder from the config value "LastRecFilePath", and builds a quotation
 * number from today's date plus a four-digit serial. Changes to the quotation number, project
 * name, bidder or date rebuild the file name as number-name-bidder. Browse starts the folder
 * dialog from a folder stored in the current-user registry. Choosing a folder presses the default
 * button, which writes the path back to the config file.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components
{
    public partial class ProjectControl : UserControl

    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ProjectControl));

        /// <summary>
        /// Next serial number: the stored "SerialNumber" plus one, or 1 when the value is empty.
        /// For example, a stored "41" gives 42. A non-numeric value makes Convert.ToInt32 throw.
        /// </summary>
        public int BaseNumber
        {
            get
            {
                if (Common.PrivUtilTools.getConfigFileValue("MySection", "SerialNumber") != "")
                {
                    return Convert.ToInt32(Common.PrivUtilTools.getConfigFileValue("MySection", "SerialNumber")) + 1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Created once per control instance. The constructor and updateFactory read the current
        /// member and factory from it.
        /// </summary>
        public Velnera.Common.DataLayer2 m_DataLayer = Velnera.Common.DataLayer2.getInstance(true, "",
            "", "", Velnera.Utils.GlobalDefines.SoftwareSubmitFrom.ExcelTianDao, "", ConfigCache.AppVersion);

        private string c_RegistryKey = Velnera.Utils.GlobalDefines.c_WinnerRegistryKey;

        public ProjectControl()
        {
            InitializeComponent();

            // Attached after InitializeComponent, so setting the quotation number below already
            // fires this handler.
            this.txtQuotationNumber.TextChanged += new System.EventHandler(this.txtQuotationNumber_TextChanged);
            try
            {
                // Cleared first so that, if GetWinnerFileAndType leaves it empty, the fallback to
                // settingFile below applies.
                Common.PrivUtilTools.userFilePath = "";
                Common.PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MySetting.ini", "MySetting");
                if (string.IsNullOrEmpty(Common.PrivUtilTools.userFilePath))
                {
                    Common.PrivUtilTools.userFilePath = Common.PrivUtilTools.settingFile;
                }
                txtFilePath.Text = Common.PrivUtilTools.getConfigFileValue("MySection", "LastRecFilePath");

                // An 8-digit date followed by the padded serial. For example, serial 42 gives the
                // date followed by "0042".
                txtQuotationNumber.Text = DateTime.Now.ToString("yyyyMMdd") + Convert.ToString(BaseNumber).PadLeft(4, '0');

                if (String.IsNullOrEmpty(txtFilePath.Text))
                {
                    // Fallback folder on the drive root of the add-in's base directory. For
                    // example, a base directory on D:\ gives D:\ExWinnerData.
                    txtFilePath.Text = System.IO.Path.Combine(System.IO.Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "ExWinnerData");
                }

                // Overwrites the name set by the TextChanged handler, using the member nickname in
                // place of the empty bidder. If any earlier step throws, this line is skipped and
                // the designer defaults remain; the error is only logged.
                txtFileName.Text = txtQuotationNumber.Text + "-" + txtName.Text + "-" + m_DataLayer.CurrentMemberDTO.F_NickName;
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }

        private void txtQuotationNumber_TextChanged(object sender, EventArgs e)
        {
            txtFileName.Text = this.txtQuotationNumber.Text + "-" + this.txtName.Text + "-" + this.txtFactoryBidder.Text.Trim();
        }

        #region

        /// <summary>
        /// 浏览
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Returns "" when the registry holds no usable folder. In that case the dialog keeps
            // its own start folder.
            string selectpath = GetLastRecFilePath();
            if (!string.IsNullOrEmpty(selectpath))
            {
                dialog.SelectedPath = selectpath;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = dialog.SelectedPath;
                // Runs btnSetDefault_Click, which saves the chosen path and shows the success
                // message.
                btnSetDefault.PerformClick();
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // When the control's Text equals the settings title, editing the name leaves the file
            // name unchanged.
            if (this.Text != "设置"+ Velnera.Utils.CommonDefine.project_Title)
            {
                txtFileName.Text = this.txtQuotationNumber.Text + "-" + this.txtName.Text + "-" + this.txtFactoryBidder.Text.Trim();
            }
        }

        /// <summary>
        /// 更新工厂信息
        /// </summary>
        public void updateFactory(object sender, EventArgs e)
        {
            this.txtFactoryName.Text = this.m_DataLayer.CurrentFactoryDTO.UserName;
            this.txtFactoryEnglishName.Text = this.m_DataLayer.CurrentFactoryDTO.EnglishShortName;
            this.txtFactoryContact.Text = this.m_DataLayer.CurrentFactoryDTO.Contact;
            this.txtFactoryFax.Text = this.m_DataLayer.CurrentFactoryDTO.Tel;
            this.txtFactoryEnglishName.Text = this.m_DataLayer.CurrentFactoryDTO.EnglishShortName;
        }

        /// <summary>
        /// Disables most fields while merging into the open project. The customer address, remark
        /// and quotation number stay editable. Both radio buttons start hidden.
        /// </summary>
        private void chxxMerge_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chxxMerge.Checked)
            {
                this.txtName.Enabled = false;
                this.txtQuotationTime.Enabled = false;
                this.txtCustomContact.Enabled = false;
                this.txtCustomFax.Enabled = false;
                this.txtCustomName.Enabled = false;
                this.txtCustomSellArea.Enabled = false;
                this.txtFactoryName.Enabled = false;
                this.txtFactoryEnglishName.Enabled = false;
                this.txtFactoryContact.Enabled = false;
                this.txtFactoryFax.Enabled = false;
                this.txtFactoryEnglishName.Enabled = false;
                this.txtFactoryBidder.Enabled = false;

                this.txtFileName.Enabled = false;
                this.txtFilePath.Enabled = false;

            }
            else
            {
                this.txtName.Enabled = true;
                this.txtQuotationTime.Enabled = true;
                this.txtCustomContact.Enabled = true;
                this.txtCustomFax.Enabled = true;
                this.txtCustomName.Enabled = true;
                this.txtCustomSellArea.Enabled = true;
                this.txtFactoryName.Enabled = true;
                this.txtFactoryEnglishName.Enabled = true;
                this.txtFactoryContact.Enabled = true;
                this.txtFactoryFax.Enabled = true;
                this.txtFactoryEnglishName.Enabled = true;
                this.txtFactoryBidder.Enabled = true;

                this.txtFileName.Enabled = true;
                this.txtFilePath.Enabled = true;
            }
        }

        /// <summary>
        /// Reads LastRecFilePath from the current-user registry key. Returns "" if the key or value
        /// is missing, or the folder no longer exists.
        /// </summary>
        private string GetLastRecFilePath()
        {
            string filePath = "";
            Microsoft.Win32.RegistryKey registrykey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(c_RegistryKey);    //C# 打开注册表键值    
            if (registrykey != null)
            {
                if (registrykey.GetValue("LastRecFilePath") != null)
                {
                    filePath = (string)registrykey.GetValue("LastRecFilePath");
                }
                registrykey.Close();
            }
            if (!System.IO.Directory.Exists(filePath))
            {
                filePath = "";
            }
            return filePath;
        }
        #endregion

        /// <summary>
        /// The picked date is not used; the file name is rebuilt from the same three fields.
        /// </summary>
        private void txtQuotationTime_ValueChanged(object sender, EventArgs e)
        {
            this.txtFileName.Text = this.txtQuotationNumber.Text + "-" + this.txtName.Text + "-" + this.txtFactoryBidder.Text.Trim();
        }

        private void btnSetDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the trimmed path. On failure the exception is logged and no message is
                // shown.
                Common.PrivUtilTools.WritePerConfigure("MySection", "LastRecFilePath", this.txtFilePath.Text.Trim());// 写默认文件路径

                Velnera.Utils.MyMessageBox.MessageBoxShowInformation("设置成功！");
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }

        }

        private void txtFactoryBidder_TextChanged(object sender, EventArgs e)
        {
            if (this.Text != "设置" + Velnera.Utils.CommonDefine.project_Title)
            {
                txtFileName.Text = this.txtQuotationNumber.Text + "-" + this.txtName.Text + "-" + this.txtFactoryBidder.Text.Trim();
            }
        }
    }
}
