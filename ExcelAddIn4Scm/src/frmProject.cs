/*
 * A user control holding project, customer and factory input fields for other code to read.
 */
using System.Windows.Forms;

namespace ExcelAddIn4Scm
{
    public partial class frmProject : UserControl
    {
        public frmProject()
        {
            // Builds and places every field, so the public text boxes exist once construction
            // returns.
            InitializeComponent();
        }
    }
}
