using System.Windows.Forms;

namespace Utils.cef
{
    /// <summary>
    /// Base of the objects a page calls (each window's JsEvent): the window showing the page and the
    /// page that Common/MainFrame.html navigates to.
    /// </summary>
    public class MainFrameEvent
    {
        public Form form;
        public string Url;
    }
}
