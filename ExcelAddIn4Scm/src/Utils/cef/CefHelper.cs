using System;
using System.Collections.Generic;
using Xilium.CefGlue;

namespace Utils.cef
{
    /// <summary>
    /// The add-in's embedded browser: the objects its pages call, by the name a page knows them
    /// (e.g. "frmNewWizard"), and the start and stop of the browser runtime.
    /// </summary>
    public static class CefHelper
    {
        public static Dictionary<string, MainFrameEvent> JsEventDic = new Dictionary<string, MainFrameEvent>();

        private class App : CefApp
        {
        }

        public static void Init()
        {
            CefRuntime.Load();
            CefSettings settings = new CefSettings();
            settings.MultiThreadedMessageLoop = true;
            settings.Locale = "zh-CN";
            CefRuntime.Initialize(new CefMainArgs(new string[0]), settings, new App(), IntPtr.Zero);
        }

        public static void Shutdown()
        {
            CefRuntime.Shutdown();
        }
    }
}
