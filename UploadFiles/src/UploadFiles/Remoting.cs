using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;

namespace UploadFiles
{
    /// <summary>
    /// The upload program's end of the IPC channel: the server of ipc://ExUploadFilesChannel/RemoteObject.rem,
    /// which the add-in's Remoting.UploadFile calls.
    /// </summary>
    public static class Remoting
    {
        /// <summary>The object published on the channel; its uploadFile event carries each request.</summary>
        public static RemoteObject RemoteObj;

        public static void Start()
        {
            BinaryServerFormatterSinkProvider providerOfServer = new BinaryServerFormatterSinkProvider();
            BinaryClientFormatterSinkProvider providerOfClient = new BinaryClientFormatterSinkProvider();
            providerOfServer.TypeFilterLevel = TypeFilterLevel.Low;

            IDictionary parameterOfIpcChannel = new Hashtable();
            parameterOfIpcChannel["portName"] = "ExUploadFilesChannel";
            parameterOfIpcChannel["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            IpcChannel serverChannel = new IpcChannel(parameterOfIpcChannel, providerOfClient, providerOfServer);
            // Registered without ensureSecurity: Mono's IPC channel is not securable and refuses
            // it; authorizedGroup still keeps other users off the channel on Windows.
            ChannelServices.RegisterChannel(serverChannel, false);

            RemoteObj = new RemoteObject();
            RemotingServices.Marshal(RemoteObj, "RemoteObject.rem");
        }
    }
}
