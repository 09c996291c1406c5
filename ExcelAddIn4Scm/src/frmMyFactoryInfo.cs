/*
 * Runs a dialog for editing the current user's company profile: Chinese and English names, bidder,
 * contact, phone, sales region, quote notes and a logo image. The constructor fills the fields
 * from MyConfigCache and the logo from a file found through PrivUtilTools. Saving writes each
 * field into a MyFacSetting.ini under userInfoPath\tenant\member\MySetting, uploads it compressed
 * through the ribbon's data layer, then reloads the cache and syncs the logo. The download button
 * restores both from the cloud. The static PrivUtilTools.userFilePath is reset or reassigned
 * before each helper call that works with a file, and the _strFile field carries the chosen logo
 * path between the picker, delete and save handlers.
 */
using ExcelAddIn4Scm.Common;
using Velnera.Utils;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// Dialog opened with the add-in's ribbon and data layer already set up, because every handler
    /// reads RibbonScm.mInstance.m_DataLayer and its CurrentMemberDTO.
    /// </summary>
    public class frmMyFactoryInfo : Form
    {
        private IContainer components;
        private Label lblFactoryFax;
        private Label lblFactoryZip;
        private Label lblFactoryContact;
        private Label lblFactoryName;
        private Label lblFactoryBidder;
        private Label lblFactoryEnglishName;
        private PictureBox pictureBox1;
        /// <summary>
        /// Used only by bt_setupLogo, to record exceptions raised while reading or uploading the
        /// logo.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(frmMyFactoryInfo));
        private Label label1;
        private Label label2;
        private Label labelX1;
        private Label labelX2;
        private Label labelX3;
        /// <summary>
        /// Delete link for the logo; it is enabled only after an image has been loaded into
        /// pictureBox1, and disabled again once the logo is removed.
        /// </summary>
        private LinkLabel btCanel2;
        private Label labelX4;
        private PictureBox pictureBox2;
        public TextBox txtFactoryName;
        public TextBox txtFactoryEnglishName;
        private Button bt_setup;

        /// <summary>
        /// Full path of the logo source file; an empty value means no logo, and bt_setupLogo then
        /// uploads a one-byte array under the logo type instead of a file.
        /// </summary>
        private string _strFile = "";
        private Button btnCancela;
        public TextBox txtFactoryBidder;

        public TextBox txtFactoryContact;

        public TextBox txtFactoryFax;

        public TextBox txtFactoryZip;
        private Button btnOKa;
        private Button btnGetCloudsa;
        private Panel panel1;
        private Label labProjectContent;
        public TextBox txtProjectContent;



        /// <summary>
        /// Values are shown exactly as the cache holds them; the quote notes are stored with
        /// &lt;br&gt; in place of line breaks, so "a&lt;br&gt;b" is shown as two lines "a" and "b".
        /// </summary>
        public frmMyFactoryInfo()
        {
            this.InitializeComponent();
            btCanel2.Enabled = false;
            this.txtFactoryName.Text = MyConfigCache.FactoryName;
            this.txtFactoryBidder.Text = MyConfigCache.FactoryBidder;
            this.txtFactoryEnglishName.Text = MyConfigCache.FactoryEnglishName;
            this.txtFactoryContact.Text = MyConfigCache.FactoryContact;
            this.txtFactoryZip.Text = MyConfigCache.FactoryAddress;
            this.txtFactoryFax.Text = MyConfigCache.FactoryFax;
            if (!string.IsNullOrEmpty(MyConfigCache.ProjectContent))
            {
                this.txtProjectContent.Text = MyConfigCache.ProjectContent.Replace("<br>", System.Environment.NewLine);
            }

            // Cleared first so a path left by an earlier call is not mistaken for a logo found by
            // this lookup.
            PrivUtilTools.userFilePath = "";
            PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
            if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
            {
                // When no per-user logo is found, the default excelLogo.jpg next to the add-in is
                // tried.
                PrivUtilTools.userFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
            }
            if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
            {
                // The bytes are copied into a MemoryStream before decoding, so the file stream can
                // be closed while the Image keeps a stream it can still read from.
                FileStream exFile = new FileStream(PrivUtilTools.userFilePath, FileMode.Open, FileAccess.Read);
                byte[] byData = new byte[exFile.Length];
                exFile.Read(byData, 0, (int)exFile.Length);
                Image imgDevides = Image.FromStream(new MemoryStream(byData));
                exFile.Close();
                this.pictureBox1.Image = imgDevides;
                // Remembering the loaded path lets bt_setupLogo recognise that this logo already
                // sits in the per-member folder and skip copying it again.
                _strFile = PrivUtilTools.userFilePath;
                if (this.pictureBox1.Image != null)
                {
                    if (btCanel2.Enabled == false)
                    {
                        btCanel2.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Builds userInfoPath\tenant\member\MySetting step by step, creating each missing level,
        /// writes all fields into the ini there, and uploads it. The cache reload, logo sync,
        /// message and Close run only if the upload succeeds; otherwise the dialog stays open with
        /// no message.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            string _strTenantID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string _strUserID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();

            string strPath = "";
            if (!Directory.Exists(PrivUtilTools.userInfoPath))
            {
                Directory.CreateDirectory(PrivUtilTools.userInfoPath);
            }

            string _InfoTenantIDPath = System.IO.Path.Combine(PrivUtilTools.userInfoPath, _strTenantID);
            if (!Directory.Exists(_InfoTenantIDPath))
            {
                Directory.CreateDirectory(_InfoTenantIDPath);
            }
            string _InfoMemIDPath = System.IO.Path.Combine(_InfoTenantIDPath, _strUserID);
            if (!Directory.Exists(_InfoMemIDPath))
            {
                Directory.CreateDirectory(_InfoMemIDPath);
            }

            strPath = System.IO.Path.Combine(_InfoMemIDPath, "MySetting");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            string _fileName = "MyFacSetting.ini";

            string _file = System.IO.Path.Combine(strPath, _fileName);
            if (!File.Exists(_file))
            {
                // A missing per-member ini is seeded from the MyFacSetting.ini shipped in the
                // application base; File.Copy throws if that template is absent.
                File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, _fileName), System.IO.Path.Combine(strPath, _fileName), true);
            }
            
            // Points the shared path at this member's ini just before the keys are written, so the
            // writes that follow use this file.
            PrivUtilTools.userFilePath = System.IO.Path.Combine(strPath, _fileName);
            
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryName", this.txtFactoryName.Text.Trim());
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryBidder", this.txtFactoryBidder.Text.Trim());
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryEnglishName", this.txtFactoryEnglishName.Text.Trim());
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryContact", this.txtFactoryContact.Text.Trim());
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryAddress", this.txtFactoryZip.Text.Trim());
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "FactoryFax", this.txtFactoryFax.Text.Trim());
            // Multi-line notes are flattened for a single ini value: "line1\r\nline2" is stored as
            // "line1<br>line2", and the constructor and download handler reverse this.
            string projectContent = this.txtProjectContent.Text.Trim().Replace("\r\n", "<br>");
            PrivUtilTools.WritePerConfigure("MyFactoryInfo", "ProjectContent", projectContent);
            if (File.Exists(_file))
            {

                //文件上传
                FileStream fs = null;
                // FileShare.ReadWrite lets the file be opened even if another handle still has it
                // open for writing.
                fs = new FileStream(_file, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                byte[] byData = new byte[fs.Length];
                fs.Read(byData, 0, (int)fs.Length);
                byte[] compressData = ZipUtils.Compress(byData);
                fs.Close();

                DataLayerResult r = RibbonScm.mInstance.m_DataLayer.UploadWinnerFileAndType(compressData, _fileName, "MySetting", false);
                if (r == DataLayerResult.Successed)
                {
                    // 重新加载配置文件信息
                    MyConfigCache.GetMyFacConfigCache();

                    // The logo is synced only after the settings upload has succeeded.
                    bt_setupLogo();
                    PrivUtilTools.MessageBoxShowInformation("保存成功");

                    Close();
                }
            }
        }

        /// <summary>
        /// Stores and uploads the logo in _strFile. An empty value sends the one-byte array and
        /// stops. A file already in userInfoPath\tenant\member\logo is left alone. Any other file
        /// replaces the folder's contents and is uploaded compressed.
        /// </summary>
        private void bt_setupLogo()
        {

            if (string.IsNullOrEmpty(this._strFile))
            {
                byte[] bytes = new byte[1];
                RibbonScm.mInstance.m_DataLayer.UploadWinnerFileAndType(bytes, null, "logo",true);
                return;
            }

            string _strTenantID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string _strUserID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();

            string strPath = "";
            if (!Directory.Exists(PrivUtilTools.userInfoPath))
            {
                Directory.CreateDirectory(PrivUtilTools.userInfoPath);
            }

            string _InfoTenantIDPath = System.IO.Path.Combine(PrivUtilTools.userInfoPath, _strTenantID);
            if (!Directory.Exists(_InfoTenantIDPath))
            {
                Directory.CreateDirectory(_InfoTenantIDPath);
            }
            string _InfoMemIDPath = System.IO.Path.Combine(_InfoTenantIDPath, _strUserID);
            if (!Directory.Exists(_InfoMemIDPath))
            {
                Directory.CreateDirectory(_InfoMemIDPath);
            }

            strPath = System.IO.Path.Combine(_InfoMemIDPath, "logo");
            // The stored name keeps only the source extension after the last dot:
            // "C:\pics\brand.png" becomes "logo.png".
            string _fileName = "logo" + _strFile.Substring(_strFile.LastIndexOf("."));
            // If _strFile already equals this target, for example a logo loaded or downloaded from
            // the member folder, the method returns before deleting or uploading anything.
            string _file = System.IO.Path.Combine(strPath, _fileName);
            //如果为云端获取的文件 则不再导入
            if (_strFile == _file) return;
            // 如果已经存在路径
            if (Directory.Exists(strPath))
            {
                // Every file in the folder is removed, so a previous logo with a different
                // extension, such as logo.jpg when saving logo.png, does not stay beside the new
                // one.
                if (Directory.GetFiles(strPath).Length > 0)
                {
                    // 有则删除
                    string[] FilePaths = Directory.GetFiles(strPath);
                    foreach (string sFile in FilePaths)
                    {
                        File.Delete(sFile);
                    }
                }
            }
            else
            {

                Directory.CreateDirectory(strPath);
            }
            if (!File.Exists(_file))
            {
                File.Copy(_strFile, _file, true);
            }
            // From here the shared path refers to the member's stored copy, not the picked source
            // file.
            PrivUtilTools.userFilePath = _file;
            if (File.Exists(_file))
            {
                // Read or upload failures are only logged; the save handler has already decided to
                // close and reports success either way.
                try
                {
                    //文件上传
                    FileStream fs = null;
                    fs = new FileStream(_file, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                    byte[] byData = new byte[fs.Length];
                    fs.Read(byData, 0, (int)fs.Length);
                    byte[] compressData = ZipUtils.Compress(byData);
                    fs.Close();

                    DataLayerResult r = RibbonScm.mInstance.m_DataLayer.UploadWinnerFileAndType(compressData, _fileName, "logo", true);
                    if (r == DataLayerResult.Successed)
                    {
                        // The preview is replaced only after a successful upload, with the exact
                        // bytes that were sent, before compression.
                        this.pictureBox1.Image = Image.FromStream(new MemoryStream(byData));
                    }
                }
                catch (Exception ex_assign) { log.Error(null, ex_assign); }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Restores settings and logo from the cloud. A null result from the ini download means no
        /// backup exists, and the user is told to back up first.
        /// </summary>
        private void btnGetClouds_Click(object sender, EventArgs e)
        {
            if (PrivUtilTools.DownloadWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, "MyFacSetting.ini", "MySetting") != null)
            {
                MyConfigCache.GetMyFacConfigCache();
                this.txtFactoryName.Text = MyConfigCache.FactoryName;
                this.txtFactoryBidder.Text = MyConfigCache.FactoryBidder;
                this.txtFactoryEnglishName.Text = MyConfigCache.FactoryEnglishName;
                this.txtFactoryContact.Text = MyConfigCache.FactoryContact;
                this.txtFactoryZip.Text = MyConfigCache.FactoryAddress;
                this.txtFactoryFax.Text = MyConfigCache.FactoryFax;
                // Empty cloud notes leave the current text box content in place rather than
                // clearing it.
                if (!string.IsNullOrEmpty(MyConfigCache.ProjectContent))
                {
                    this.txtProjectContent.Text = MyConfigCache.ProjectContent.Replace("<br>", System.Environment.NewLine);
                }
                // Reset so that a non-empty path afterwards can only come from this logo download.
                PrivUtilTools.userFilePath = "";
                PrivUtilTools.DownloadWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
                if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                {
                    FileStream exFile = new FileStream(PrivUtilTools.userFilePath, FileMode.Open, FileAccess.Read);
                    byte[] byData = new byte[exFile.Length];
                    exFile.Read(byData, 0, (int)exFile.Length);
                    Image imgDevides = Image.FromStream(new MemoryStream(byData));
                    exFile.Close();
                    this.pictureBox1.Image = imgDevides;
                    btCanel2.Enabled = true;
                }
                // Runs even when no logo came down, so _strFile becomes empty and a later save
                // sends the one-byte array under the logo type, although the old preview stays on
                // screen.
                _strFile = PrivUtilTools.userFilePath;
                PrivUtilTools.MessageBoxShowInformation("从云端同步至本地成功！");
            }
            else
            {
                PrivUtilTools.MessageBoxShowInformation("云端没有备份信息，请先备份！");
            }

        }

        /// <summary>
        /// Only previews the picked image and records its path; nothing is copied or uploaded until
        /// Save runs bt_setupLogo.
        /// </summary>
        private void bt_setup_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "请选择图像文件";
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = " 图像文件|*.gif;*.jpg;*.bmp;*.png";
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Multiselect is off and the loop breaks after the first entry, so at most one
                // file is used.
                foreach (string file in openFileDialog1.FileNames)
                {
                    //以只读方式打开文件  
                    _strFile = file;
                    FileStream exFile = null;
                    exFile = new FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                    byte[] byData = new byte[exFile.Length];
                    exFile.Read(byData, 0, (int)exFile.Length);
                    Image imgDevides = Image.FromStream(new MemoryStream(byData));
                    exFile.Close();
                    this.pictureBox1.Image = imgDevides;
                    if (this.pictureBox1.Image == null)
                    {
                        break;
                    }
                    if (btCanel2.Enabled == false)
                    {
                        btCanel2.Enabled = true;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// 删除logo
        /// </summary>
        private void btCanel2_Click(object sender, EventArgs e)
        {
            // Removes the member's local logo folder and the default excelLogo.jpg, so neither the
            // constructor nor the fallback finds a logo later. The cloud copy changes only on the
            // next successful Save, when the empty _strFile makes bt_setupLogo send the one-byte
            // array.
            string _strTenantID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string _strUserID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            
            string strPath = "";

            string _InfoTenantIDPath = System.IO.Path.Combine(PrivUtilTools.userInfoPath, _strTenantID);
            string _InfoMemIDPath = System.IO.Path.Combine(_InfoTenantIDPath, _strUserID);

            strPath = System.IO.Path.Combine(_InfoMemIDPath, "logo");
            if (Directory.Exists(strPath)) Directory.Delete(strPath, true);
            string file=System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
            if (File.Exists(file))  File.Delete(file);
            // The image is detached from the picture box before Dispose so the control never
            // paints a disposed image.
            Image img = this.pictureBox1.Image;
            this.pictureBox1.Image = null;
            img.Dispose();
            _strFile = "";
            btCanel2.Enabled = false;
        }



        /// <summary>
        /// components is never assigned in InitializeComponent, so this disposes only the base form
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The bottom-docked panel holds the download, Save and Cancel buttons,
        /// and their Click handlers are wired here. The label beside txtFactoryFax reads "contact
        /// phone". The label beside txtFactoryZip reads "sales region", and that box is saved under
        /// the FactoryAddress key.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFactoryFax = new Label();
            this.lblFactoryZip = new Label();
            this.lblFactoryContact = new Label();
            this.lblFactoryName = new Label();
            this.lblFactoryBidder = new Label();
            this.lblFactoryEnglishName = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.labelX1 = new Label();
            this.labelX2 = new Label();
            this.labelX3 = new Label();
            this.btCanel2 = new LinkLabel();
            this.labelX4 = new Label();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.txtFactoryName = new TextBox();
            this.txtFactoryEnglishName = new TextBox();
            this.bt_setup = new Button();
            this.btnCancela = new Button();
            this.txtFactoryBidder = new TextBox();
            this.txtFactoryContact = new TextBox();
            this.txtFactoryFax = new TextBox();
            this.txtFactoryZip = new TextBox();
            this.btnOKa = new Button();
            this.btnGetCloudsa = new Button();
            this.panel1 = new Panel();
            this.labProjectContent = new System.Windows.Forms.Label();
            this.txtProjectContent = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFactoryFax
            // 
            this.lblFactoryFax.Location = new System.Drawing.Point(11, 279);
            this.lblFactoryFax.Name = "lblFactoryFax";
            this.lblFactoryFax.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryFax.TabIndex = 260;
            this.lblFactoryFax.Text = "联系电话：";
            this.lblFactoryFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFactoryZip
            // 
            this.lblFactoryZip.Location = new System.Drawing.Point(10, 308);
            this.lblFactoryZip.Name = "lblFactoryZip";
            this.lblFactoryZip.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryZip.TabIndex = 258;
            this.lblFactoryZip.Text = "销售地区：";
            this.lblFactoryZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFactoryContact
            // 
            this.lblFactoryContact.Location = new System.Drawing.Point(12, 245);
            this.lblFactoryContact.Name = "lblFactoryContact";
            this.lblFactoryContact.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryContact.TabIndex = 256;
            this.lblFactoryContact.Text = "联 系 人：";
            this.lblFactoryContact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFactoryName
            // 
            this.lblFactoryName.Location = new System.Drawing.Point(12, 11);
            this.lblFactoryName.Name = "lblFactoryName";
            this.lblFactoryName.Size = new System.Drawing.Size(68, 18);
            this.lblFactoryName.TabIndex = 251;
            this.lblFactoryName.Text = "企业名称：";
            this.lblFactoryName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFactoryBidder
            // 
            this.lblFactoryBidder.Location = new System.Drawing.Point(12, 216);
            this.lblFactoryBidder.Name = "lblFactoryBidder";
            this.lblFactoryBidder.Size = new System.Drawing.Size(71, 23);
            this.lblFactoryBidder.TabIndex = 253;
            this.lblFactoryBidder.Text = "报 价 人：";
            this.lblFactoryBidder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFactoryEnglishName
            // 
            this.lblFactoryEnglishName.Location = new System.Drawing.Point(12, 39);
            this.lblFactoryEnglishName.Name = "lblFactoryEnglishName";
            this.lblFactoryEnglishName.Size = new System.Drawing.Size(68, 18);
            this.lblFactoryEnglishName.TabIndex = 254;
            this.lblFactoryEnglishName.Text = "英文名称：";
            this.lblFactoryEnglishName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(79, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 272;
            this.label1.Text = "(获取云端备份的设置)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(577, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 273;
            this.label2.Text = "(自动备份至云端)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 68);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(67, 23);
            this.labelX1.TabIndex = 274;
            this.labelX1.Text = "logo设置：";
            this.labelX1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelX2
            // 
            this.labelX2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelX2.Location = new System.Drawing.Point(143, 66);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(185, 18);
            this.labelX2.TabIndex = 275;
            this.labelX2.Text = "支持gif、jpg、bmp、png 格式";
            // 
            // labelX3
            // 
            this.labelX3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelX3.Location = new System.Drawing.Point(144, 82);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(162, 23);
            this.labelX3.TabIndex = 276;
            this.labelX3.Text = "建议宽高小于250*70像素。";
            // 
            // btCanel2
            // 
            this.btCanel2.AutoSize = true;
            this.btCanel2.LinkColor = System.Drawing.Color.Black;
            this.btCanel2.Location = new System.Drawing.Point(277, 101);
            this.btCanel2.Name = "btCanel2";
            this.btCanel2.Size = new System.Drawing.Size(29, 12);
            this.btCanel2.TabIndex = 277;
            this.btCanel2.TabStop = true;
            this.btCanel2.Text = "删除";
            this.btCanel2.Click += new System.EventHandler(this.btCanel2_Click);
            // 
            // labelX4
            // 
            this.labelX4.Location = new System.Drawing.Point(10, 190);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(250, 23);
            this.labelX4.TabIndex = 278;
            this.labelX4.Text = "以上用于报价文件表头显示，如右图示例。";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(59, 118);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(250, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 270;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::ExcelAddIn4Scm.Properties.Resources.sample;
            this.pictureBox2.Location = new System.Drawing.Point(333, 15);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(348, 315);
            this.pictureBox2.TabIndex = 279;
            this.pictureBox2.TabStop = false;
            // 
            // txtFactoryName
            // 
            this.txtFactoryName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryName.Location = new System.Drawing.Point(80, 10);
            this.txtFactoryName.Name = "txtFactoryName";
            this.txtFactoryName.Size = new System.Drawing.Size(231, 21);
            this.txtFactoryName.TabIndex = 282;
            // 
            // txtFactoryEnglishName
            // 
            this.txtFactoryEnglishName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryEnglishName.Location = new System.Drawing.Point(80, 39);
            this.txtFactoryEnglishName.Name = "txtFactoryEnglishName";
            this.txtFactoryEnglishName.Size = new System.Drawing.Size(231, 21);
            this.txtFactoryEnglishName.TabIndex = 283;
            // 
            // bt_setup
            // 
            this.bt_setup.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_setup.BackColor = System.Drawing.Color.Transparent;
            this.bt_setup.Location = new System.Drawing.Point(80, 68);
            this.bt_setup.Name = "bt_setup";
            this.bt_setup.Size = new System.Drawing.Size(64, 25);
            this.bt_setup.TabIndex = 284;
            this.bt_setup.Text = "选择图片";
            this.bt_setup.UseVisualStyleBackColor = false;
            this.bt_setup.Click += new System.EventHandler(this.bt_setup_Click);
            // 
            // btnCancela
            // 
            this.btnCancela.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancela.Location = new System.Drawing.Point(439, 8);
            this.btnCancela.Name = "btnCancela";
            this.btnCancela.Size = new System.Drawing.Size(56, 25);
            this.btnCancela.TabIndex = 274;
            this.btnCancela.Text = "取 消";
            this.btnCancela.UseVisualStyleBackColor = true;
            this.btnCancela.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtFactoryBidder
            // 
            this.txtFactoryBidder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryBidder.Location = new System.Drawing.Point(79, 217);
            this.txtFactoryBidder.Name = "txtFactoryBidder";
            this.txtFactoryBidder.Size = new System.Drawing.Size(169, 21);
            this.txtFactoryBidder.TabIndex = 285;
            // 
            // txtFactoryContact
            // 
            this.txtFactoryContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryContact.Location = new System.Drawing.Point(79, 247);
            this.txtFactoryContact.Name = "txtFactoryContact";
            this.txtFactoryContact.Size = new System.Drawing.Size(169, 21);
            this.txtFactoryContact.TabIndex = 286;
            // 
            // txtFactoryFax
            // 
            this.txtFactoryFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryFax.Location = new System.Drawing.Point(78, 279);
            this.txtFactoryFax.Name = "txtFactoryFax";
            this.txtFactoryFax.Size = new System.Drawing.Size(169, 21);
            this.txtFactoryFax.TabIndex = 287;
            // 
            // txtFactoryZip
            // 
            this.txtFactoryZip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFactoryZip.Location = new System.Drawing.Point(78, 310);
            this.txtFactoryZip.Name = "txtFactoryZip";
            this.txtFactoryZip.Size = new System.Drawing.Size(169, 21);
            this.txtFactoryZip.TabIndex = 288;
            // 
            // btnOKa
            // 
            this.btnOKa.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOKa.Location = new System.Drawing.Point(519, 8);
            this.btnOKa.Name = "btnOKa";
            this.btnOKa.Size = new System.Drawing.Size(56, 25);
            this.btnOKa.TabIndex = 275;
            this.btnOKa.Text = "保 存";
            this.btnOKa.UseVisualStyleBackColor = true;
            this.btnOKa.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnGetCloudsa
            // 
            this.btnGetCloudsa.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGetCloudsa.Image = global::ExcelAddIn4Scm.Properties.Resources.download_16;
            this.btnGetCloudsa.Location = new System.Drawing.Point(47, 7);
            this.btnGetCloudsa.Name = "btnGetCloudsa";
            this.btnGetCloudsa.Size = new System.Drawing.Size(32, 25);
            this.btnGetCloudsa.TabIndex = 276;
            this.btnGetCloudsa.UseVisualStyleBackColor = true;
            this.btnGetCloudsa.Click += new System.EventHandler(this.btnGetClouds_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.btnGetCloudsa);
            this.panel1.Controls.Add(this.btnOKa);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnCancela);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 421);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(694, 38);
            this.panel1.TabIndex = 289;
            // 
            // labProjectContent
            // 
            this.labProjectContent.Location = new System.Drawing.Point(10, 356);
            this.labProjectContent.Name = "labProjectContent";
            this.labProjectContent.Size = new System.Drawing.Size(71, 23);
            this.labProjectContent.TabIndex = 290;
            this.labProjectContent.Text = "报价说明：";
            this.labProjectContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProjectContent
            // 
            this.txtProjectContent.AcceptsReturn = true;
            this.txtProjectContent.AcceptsTab = true;
            this.txtProjectContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProjectContent.Location = new System.Drawing.Point(78, 345);
            this.txtProjectContent.Multiline = true;
            this.txtProjectContent.Name = "txtProjectContent";
            this.txtProjectContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProjectContent.Size = new System.Drawing.Size(603, 70);
            this.txtProjectContent.TabIndex = 291;
            // 
            // frmMyFactoryInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 459);
            this.Controls.Add(this.txtProjectContent);
            this.Controls.Add(this.labProjectContent);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtFactoryZip);
            this.Controls.Add(this.txtFactoryFax);
            this.Controls.Add(this.txtFactoryContact);
            this.Controls.Add(this.txtFactoryBidder);
            this.Controls.Add(this.bt_setup);
            this.Controls.Add(this.txtFactoryEnglishName);
            this.Controls.Add(this.txtFactoryName);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.btCanel2);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lblFactoryFax);
            this.Controls.Add(this.lblFactoryZip);
            this.Controls.Add(this.lblFactoryContact);
            this.Controls.Add(this.lblFactoryName);
            this.Controls.Add(this.lblFactoryBidder);
            this.Controls.Add(this.lblFactoryEnglishName);
            this.Name = "frmMyFactoryInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "我的企业设置";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
