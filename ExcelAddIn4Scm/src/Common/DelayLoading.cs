using System;
using System.Threading;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// Runs a delegate on a control's UI thread after a delay, from a separate background thread,
    /// and skips it if the control was disposed.
    /// </summary>
    public class DelayLoading
    {
        private Control control;
        private int delayed = 1000;
        private Delegate callback;
        private object[] arguments;
        public DelayLoading(Control control, int delayedMiniseconds, Delegate callback)
            : this(control, delayedMiniseconds, callback, (object []) null)
        {

        }
        public DelayLoading(Control control, int delayedMiniseconds, Delegate callback,params object []args)
        {
            this.control = control;
            delayed = delayedMiniseconds;
            this.callback = callback;
            this.arguments = args;
        }

        public void Execute()
        {
            Thread thread = new Thread(ThreadProc);
            thread.Start();
        }

        private void ThreadProc()
        {
            // Waits the full delay before the first check.
            Thread.Sleep(delayed);
            while (control.Disposing||control.IsDisposed)
            {
                return;
            }
            // Polls with the same interval until the window has a handle and is created, because
            // Invoke needs a handle; exits if the window is disposed while waiting.
            while(!control.IsHandleCreated || !control.Created)
            {
                Thread.Sleep(delayed);
                if (control.Disposing || control.IsDisposed)
                {
                    return;
                }
            }
            try
            {
                // A null or empty argument array invokes the delegate with no parameters.
                if (arguments == null || arguments.Length==0)
                {
                    control.Invoke(callback);
                    return;
                }
                else
                {
                    control.Invoke(callback, arguments);
                    return;
                }
            }
            catch (Exception) when (control.Disposing || control.IsDisposed || !control.IsHandleCreated)
            {
                // The window closed after the checks above: the call is skipped, as it would have
                // been before them.
            }
        }

    }
}
