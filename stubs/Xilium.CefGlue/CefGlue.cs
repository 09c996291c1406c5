// Stand-in for the embedded browser runtime (Xilium.CefGlue). No browser engine runs: the runtime
// start and stop do nothing, a browser's main frame keeps the URL it is sent to and every script it
// is asked to run, and hands navigation to the control that shows it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Xilium.CefGlue.WindowsForms")]

namespace Xilium.CefGlue
{
    /// <summary>Process arguments handed to the runtime at start.</summary>
    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
            Args = args;
        }

        public string[] Args { get; private set; }
    }

    /// <summary>Runtime settings; kept, not acted on.</summary>
    public sealed class CefSettings
    {
        public bool MultiThreadedMessageLoop { get; set; }
        public string CachePath { get; set; }
        public string Locale { get; set; }
    }

    /// <summary>Base of the application's handler object given to the runtime at start.</summary>
    public abstract class CefApp
    {
    }

    /// <summary>Start and stop of the browser runtime: nothing to load or start here.</summary>
    public static class CefRuntime
    {
        public static void Load()
        {
        }

        public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, IntPtr windowsSandboxInfo)
        {
        }

        public static void Shutdown()
        {
        }
    }

    /// <summary>One browser: its main frame and host, and what it has been sent.</summary>
    public sealed class CefBrowser
    {
        private readonly CefFrame _mainFrame;
        private readonly CefBrowserHost _host = new CefBrowserHost();

        internal CefBrowser(Action<string> navigate)
        {
            Navigate = navigate;
            _mainFrame = new CefFrame(this);
        }

        internal Action<string> Navigate { get; private set; }
        internal List<string> Urls { get; } = new List<string>();
        internal List<string> Scripts { get; } = new List<string>();

        public CefFrame GetMainFrame()
        {
            return _mainFrame;
        }

        public CefBrowserHost GetHost()
        {
            return _host;
        }
    }

    /// <summary>The window side of a browser.</summary>
    public sealed class CefBrowserHost
    {
        public void NotifyMoveOrResizeStarted()
        {
        }
    }

    /// <summary>A frame of a browser: the page URL, loading a URL and running a script in it.</summary>
    public sealed class CefFrame
    {
        private readonly CefBrowser _browser;

        internal CefFrame(CefBrowser browser)
        {
            _browser = browser;
        }

        public string Url { get; internal set; }

        public void LoadUrl(string url)
        {
            _browser.Navigate(url);
        }

        public void ExecuteJavaScript(string code, string url, int line)
        {
            _browser.Scripts.Add(code);
        }
    }
}
