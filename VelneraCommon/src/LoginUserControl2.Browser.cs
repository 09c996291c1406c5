namespace Velnera.Common
{
    public partial class LoginUserControl2
    {
        /// <summary>
        /// The browser that shows a web sign-in page inside the control. This sign-in panel is
        /// made of controls and shows no page, so it stays null; the login form checks for that.
        /// </summary>
        public Xilium.CefGlue.WindowsForms.CefWebBrowser webBrowser;
    }
}
