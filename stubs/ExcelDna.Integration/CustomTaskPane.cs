// Stand-in for Excel-DNA's custom task panes (ExcelDna.Integration.CustomUI): the pane's control is shown
// in a tool window of its own while Visible is true, sized by Width/Height.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelDna.Integration.CustomUI
{
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4 }
    public enum MsoCTPDockPositionRestrict { msoCTPDockPositionRestrictNone = 0, msoCTPDockPositionRestrictNoChange = 1, msoCTPDockPositionRestrictNoHorizontal = 2, msoCTPDockPositionRestrictNoVertical = 3 }

    public delegate void CustomTaskPaneEvents_VisibleStateChangeEventHandler(CustomTaskPane CustomTaskPaneInst);

    public class CustomTaskPane
    {
        private readonly Form window;

        internal CustomTaskPane(Control control, string title)
        {
            ContentControl = control;
            window = new Form { Text = title, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Size = new Size(300, 600) };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            // Closing the window only hides the pane, as the close box of an Excel pane does.
            window.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Visible = false;
                }
            };
        }

        public object ContentControl { get; }
        public string Title => window.Text;
        /// <summary>
        /// DockPosition and DockPositionRestrict are only stored in this stub, and the pane always
        /// shows as a floating tool window. Office docks a pane at the side that DockPosition
        /// names.
        /// </summary>
        public MsoCTPDockPosition DockPosition { get; set; } = MsoCTPDockPosition.msoCTPDockPositionRight;
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }

        public event CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;

        public int Width
        {
            get => window.Width;
            set => window.Width = value;
        }

        public int Height
        {
            get => window.Height;
            set => window.Height = value;
        }

        public bool Visible
        {
            get => window.Visible;
            set
            {
                if (value == window.Visible)
                {
                    return;
                }
                if (value)
                {
                    window.Show();
                }
                else
                {
                    window.Hide();
                }
                VisibleStateChange?.Invoke(this);
            }
        }

        public void Delete()
        {
            window.Dispose();
        }
    }

    public static class CustomTaskPaneFactory
    {
        public static CustomTaskPane CreateCustomTaskPane(Type userControlType, string title)
        {
            return new CustomTaskPane((Control)Activator.CreateInstance(userControlType), title);
        }

        public static CustomTaskPane CreateCustomTaskPane(Control userControl, string title)
        {
            return new CustomTaskPane(userControl, title);
        }
    }
}
