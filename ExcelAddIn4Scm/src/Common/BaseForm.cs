using System.Windows.Forms;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// Base of the add-in's windows (most show a page in the embedded browser); they use only what
    /// a WinForms form has.
    /// </summary>
    public class BaseForm : Form
    {
    }
}
