// Stand-in for the embedded browser's WinForms control (Xilium.CefGlue.WindowsForms.CefWebBrowser).
// No page is rendered: the control keeps every URL it is sent (StartUrl once its window exists, then
// each Browser.GetMainFrame().LoadUrl) and every script run in its frame, and after each navigation
// raises LoadEnd, or LoadError when the URL names a local file that does not exist.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Xilium.CefGlue.WindowsForms
{
    public class CefWebBrowser : Control
    {
        public CefWebBrowser()
        {
            Browser = new CefBrowser(Navigate);
        }

        /// <summary>The page loaded when the control's window is created.</summary>
        public string StartUrl { get; set; }

        public CefBrowser Browser { get; private set; }

        /// <summary>Every URL sent to the browser, in order.</summary>
        public IList<string> LoadedUrls
        {
            get { return Browser.Urls; }
        }

        /// <summary>Every script run in the main frame, in order.</summary>
        public IList<string> ExecutedScripts
        {
            get { return Browser.Scripts; }
        }

        public event EventHandler<LoadEndEventArgs> LoadEnd;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!string.IsNullOrEmpty(StartUrl))
                Navigate(StartUrl);
        }

        private void Navigate(string url)
        {
            Browser.Urls.Add(url);
            CefFrame frame = Browser.GetMainFrame();
            frame.Url = url;
            // The load is reported from the message loop, as a browser reports it after the call
            // that started it has returned.
            if (IsHandleCreated)
                BeginInvoke(new Action(() => Loaded(frame, url)));
        }

        private void Loaded(CefFrame frame, string url)
        {
            Uri uri;
            bool isFile = !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile;
            string path = isFile && uri != null ? uri.LocalPath : url;
            if (isFile && !File.Exists(path))
            {
                if (LoadError != null)
                    LoadError(this, new LoadErrorEventArgs(frame, "File not found.", url));
            }
            else if (LoadEnd != null)
                LoadEnd(this, new LoadEndEventArgs(frame));
        }
    }

    public class LoadEndEventArgs : EventArgs
    {
        public LoadEndEventArgs(CefFrame frame)
        {
            Frame = frame;
        }

        public CefFrame Frame { get; private set; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(CefFrame frame, string errorText, string failedUrl)
        {
            Frame = frame;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public CefFrame Frame { get; private set; }
        public string ErrorText { get; private set; }
        public string FailedUrl { get; private set; }
    }
}
