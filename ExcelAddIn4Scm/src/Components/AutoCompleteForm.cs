using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components
{
    /// <summary>
    /// The borderless box laid over a cell for smart input: one text box with the suggestion list;
    /// AutoCompleteHelper places, sizes and shows it and reads the text when it loses focus.
    /// </summary>
    public class AutoCompleteForm : Form
    {
        public TextBox textBox1;

        public AutoCompleteForm()
        {
            textBox1 = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(textBox1);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}
