// Stand-in for the outside CAD takeoff tool (DwgGrillTool.exe) that the add-in's CAD扒图 starts with "EXWINNER".
// The real tool reads drawings with the CAD library; this one reads none. It does the tool's side of the
// exchange only: a takeoff file (a DataSet written as XML: T_ProjectTree with F_ProjectTree_ID, F_Name2;
// T_BOM with F_ProjectTree_ID, F_Model, F_Numbers), from the argument after EXWINNER or an open-file dialog,
// handed to the add-in over the IPC channel whose name the add-in published in the registry.
using System;
using System.Data;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using Microsoft.Win32;
using RemoteObj;

namespace DwgGrillTool
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string file = args.Length > 1 ? args[1] : null;
            if (file == null)
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "扒图数据 (*.xml)|*.xml" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return 1;
                    }
                    file = dialog.FileName;
                }
            }
            try
            {
                DataSet takeoff = new DataSet();
                takeoff.ReadXml(file);
                string channel = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\SuperProduct", "ExWinnerChannel", null);
                // Without ensureSecurity, as the add-in registers its side: Mono's IPC channel is not securable.
                ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                IRemoteObject exWinner = (IRemoteObject)Activator.GetObject(typeof(IRemoteObject), "ipc://" + channel + "/ExWinnerRemoteObject.rem");
                exWinner.InsertExWinner2(takeoff);
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("扒图数据没有交给ExWinner：" + ex.Message, "CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 1;
            }
        }
    }
}
