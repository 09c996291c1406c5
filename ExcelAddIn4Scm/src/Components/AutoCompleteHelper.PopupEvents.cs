/*
 * Handles events of the autocomplete popup. When its text box loses focus, the popup hides, and
 * non-blank text that differs from the value of _lastRange is written to that cell: it is copied
 * to the clipboard and pasted through a DDE command to Excel. Return, Escape and CheckResult only
 * hide _autoCompleteForm.
 */
using System;
using System.Windows.Forms;
using NDde.Client;
using log4net;
// ReSharper disable ConvertClosureToMethodGroup
// ReSharper disable InconsistentNaming

namespace ExcelAddIn4Scm.Components
{
    public partial class AutoCompleteHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AutoCompleteHelper));

        private static int __dpi_x = -1;
        private static int __dpi_y = -1;
        private static AutoCompleteStringCollection _AutoCompleteStringCollection = new AutoCompleteStringCollection();

        private static void textBox1_LostFocus2(object sender, EventArgs e)
        {
            var senderTextBox = (TextBox)sender;
            senderTextBox.FindForm().Hide();
            // A null Value2 counts as different, so any non-blank text is written into an empty
            // cell. Both sides are trimmed, so edits to whitespace alone are skipped.
            if (_lastRange.Value2 == null || senderTextBox.Text.Trim() != _lastRange.Value2.ToString().Trim())
            {
                if (senderTextBox.Text.Trim() != "")
                {
                    System.Windows.Forms.Clipboard.Clear();
                    System.Windows.Forms.Clipboard.SetText(senderTextBox.Text.Trim());

                    var dde = new DdeClient("EXCEL", "System");
                    ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                    dde.Connect();
                    // Builds an R1C1 address, so row 3, column 2 selects "R3C2". The pasted
                    // clipboard text then lands in that cell, and 5 is the TryExecute timeout.
                    dde.TryExecute("[SELECT(\"R" + _lastRange.Row + "C" + _lastRange.Column + "\")][PASTE][APP.Activate]", 5);
                    dde.Disconnect();
                }
            }
        }


        private static void ls(object sender, KeyEventArgs e)
        {
            // Neither key writes anything here; any write is left to textBox1_LostFocus2.
            if (e.KeyCode == Keys.Return)
            {
                _autoCompleteForm.Hide();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                _autoCompleteForm.Hide();
            }
        }

        /// <summary>
        /// Hides the box once its text box no longer has the focus, that is once the LostFocus
        /// handlers have taken the typed result.
        /// </summary>
        private static void CheckResult(object sender, EventArgs e)
        {
            if (_autoCompleteForm != null && !_autoCompleteForm.textBox1.Focused)
            {
                _autoCompleteForm.Hide();
            }
        }

    }
}
