/*
 * Borderless, taskbar-hidden form whose WebBrowser loads a fixed advertisement page each time the
 * form loads.
 */
using System;
using System.Windows.Forms;

namespace ExcelAddIn4Scm
{
    public partial class frmAdv : Form
    {
        public frmAdv()
        {
            InitializeComponent();
        }

        private void frmAdv_Load(object sender, EventArgs e)
        {
            webBrowserAdv.Navigate("http://www.portal.example/company/showad.php");
        }
    }
}
