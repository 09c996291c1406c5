using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Velnera.Common
{
    /// <summary>
    /// The sign-in panel that LoginUserControl and LoginUserControl2 wrap: company account, user
    /// name and password, remember/auto sign-in, the OK button with its progress wheel, the
    /// company/personal switch, the third-party sign-in icons and the links (cancel, register,
    /// find password, demo, network settings). The wrapping controls attach the handlers.
    /// </summary>
    public class UniformLoginUserControl : UserControl
    {
        public LabelX lblAppName;
        public PictureBox pictureBox1;
        public LinkLabel linkLabelCompany;
        public LinkLabel linkLabelPersion;
        public Label line3;
        public Panel panelTenantName;
        public TextBoxX txtTenantName;
        public TextBoxX txtUserName;
        public TextBoxX txtPassword;
        public CheckBoxX cbRemember;
        public CheckBoxX cbAutoLogin;
        public ButtonX btnOK;
        public CircularProgress circularProgress1;
        public LinkLabelButton linkLabelCancel;
        public LinkLabel linkLabelRegister;
        public LinkLabel linkLabelForgettPassWord;
        public LinkLabel linkLabel4DemoLogin;
        public LinkLabel linkLbNetSet;
        public Panel panelOtherLogin;
        public PictureBox picQQlogin;
        public PictureBox picWeiboLogin;

        public UniformLoginUserControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblAppName = new LabelX { Location = new Point(130, 20), Size = new Size(450, 60), TextAlign = ContentAlignment.MiddleCenter };
            pictureBox1 = new PictureBox { Location = new Point(40, 20), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
            linkLabelCompany = new LinkLabel { Text = "公司账户", Location = new Point(170, 100), AutoSize = true };
            line3 = new Label { Text = "|", Location = new Point(245, 100), AutoSize = true };
            linkLabelPersion = new LinkLabel { Text = "个人账户", Location = new Point(265, 100), AutoSize = true };

            panelTenantName = new Panel { Location = new Point(100, 130), Size = new Size(400, 32) };
            panelTenantName.Controls.Add(new Label { Text = "公司账户", Location = new Point(0, 6), AutoSize = true });
            txtTenantName = new TextBoxX { Location = new Point(70, 3), Size = new Size(250, 23), WatermarkText = "公司账户" };
            panelTenantName.Controls.Add(txtTenantName);

            Controls.Add(new Label { Text = "用户名", Location = new Point(100, 176), AutoSize = true });
            txtUserName = new TextBoxX { Location = new Point(170, 173), Size = new Size(250, 23), WatermarkText = "用户名" };
            Controls.Add(new Label { Text = "密码", Location = new Point(100, 214), AutoSize = true });
            txtPassword = new TextBoxX { Location = new Point(170, 211), Size = new Size(250, 23), UseSystemPasswordChar = true, WatermarkText = "密码" };

            cbRemember = new CheckBoxX { Text = "记住密码", Location = new Point(170, 245), AutoSize = true };
            cbAutoLogin = new CheckBoxX { Text = "自动登录", Location = new Point(280, 245), AutoSize = true };
            btnOK = new ButtonX { Text = "登录", Location = new Point(170, 280), Size = new Size(250, 32) };
            circularProgress1 = new CircularProgress { Location = new Point(430, 282), Size = new Size(28, 28), Visible = false };

            linkLabelRegister = new LinkLabel { Text = "注册", Location = new Point(170, 325), AutoSize = true };
            linkLabelForgettPassWord = new LinkLabel { Text = "忘记密码", Location = new Point(220, 325), AutoSize = true };
            linkLabel4DemoLogin = new LinkLabel { Text = "体验账户", Location = new Point(300, 325), AutoSize = true };
            linkLbNetSet = new LinkLabel { Text = "网络设置", Location = new Point(380, 325), AutoSize = true };
            linkLabelCancel = new LinkLabelButton { Text = "取消", Location = new Point(540, 420), AutoSize = true };

            panelOtherLogin = new Panel { Location = new Point(170, 355), Size = new Size(250, 40), Visible = false };
            panelOtherLogin.Controls.Add(new Label { Text = "其他账号登录", Location = new Point(0, 12), AutoSize = true });
            picQQlogin = new PictureBox { Location = new Point(110, 4), Size = new Size(32, 32), Cursor = Cursors.Hand };
            picWeiboLogin = new PictureBox { Location = new Point(150, 4), Size = new Size(32, 32), Cursor = Cursors.Hand };
            panelOtherLogin.Controls.Add(picQQlogin);
            panelOtherLogin.Controls.Add(picWeiboLogin);

            Controls.AddRange(new Control[] { lblAppName, pictureBox1, linkLabelCompany, line3, linkLabelPersion, panelTenantName,
                txtUserName, txtPassword, cbRemember, cbAutoLogin, btnOK, circularProgress1, linkLabelRegister,
                linkLabelForgettPassWord, linkLabel4DemoLogin, linkLbNetSet, linkLabelCancel, panelOtherLogin });
            Size = new Size(600, 450);
        }
    }

    /// <summary>A link that can serve as a form's cancel button: Esc clicks it.</summary>
    public class LinkLabelButton : LinkLabel, IButtonControl
    {
        public DialogResult DialogResult { get; set; }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            OnLinkClicked(new LinkLabelLinkClickedEventArgs(Links.Count > 0 ? Links[0] : null));
        }
    }
}
