/*
 * Hosts a singleton RemoteObject on an IPC server channel whose port name ends in a timestamp. It
 * writes that port name to a current-user registry value so that another process can look it up,
 * and keeps a client proxy to the object in RemoteObj. Start calls Stop first, and Stop tears down
 * only the channels whose URI appears in _portNameList, deleting the registry value for each one.
 * UploadFile works on its own: it registers a temporary client channel, calls an object behind a
 * fixed port name, and unregisters the channel afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using Microsoft.Win32;
using RemoteObj;

public class Remoting
{
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Remoting));

    public RemoteObject RemoteObj;

    public List<String> _portNameList = new List<String>();

    public void Start()
    {
        // A repeated Start first releases the channel from the previous Start, so the new channel
        // does not sit next to the old one.
        this.Stop();
        BinaryServerFormatterSinkProvider providerOfServer = new BinaryServerFormatterSinkProvider();
        BinaryClientFormatterSinkProvider providerOfClient = new BinaryClientFormatterSinkProvider();
        providerOfServer.TypeFilterLevel = TypeFilterLevel.Low;
        #region 服务器端
        // The timestamp runs to milliseconds, so port names from separate starts differ unless
        // both starts fall in the same millisecond.
        string curChannelNameAddTime = "ExWinnerChannel" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        //将通道名称添加到List表中
        _portNameList.Add("ipc://" + curChannelNameAddTime);

        // 向注册表里增加通道名信息
        RegistryKey regKey;
        try
        {
            regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\SuperProduct", true);
            if (regKey == null)
            {
                regKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\SuperProduct");
            }
            // The value is overwritten on each start, so it holds only the latest port name.
            regKey.SetValue("ExWinnerChannel", curChannelNameAddTime);
        }
        catch (Exception ex)
        {
            // A registry failure is only logged. The channel still starts, but its name is not
            // published.
            log.Error(ex);
        }

        IDictionary parameterOfIpcChannel = new Hashtable();
        parameterOfIpcChannel["portName"] = curChannelNameAddTime;
        // Only the current Windows account is authorized to connect to this pipe.
        parameterOfIpcChannel["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;

        IpcChannel serverChannel = new IpcChannel(parameterOfIpcChannel, providerOfClient, providerOfServer);
        // Registered without ensureSecurity, as UploadFile registers its channel: Mono's IPC channel is not securable.
        ChannelServices.RegisterChannel(serverChannel, false);
        #endregion

        #region 唯一标识通讯地址和服务工作模式

        //唯一标识通讯地址和服务工作模式
        RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject),
            "ExWinnerRemoteObject.rem", WellKnownObjectMode.Singleton);

        #endregion

        #region 客户端

        // The URI joins the port name with the object URI registered above.
        RemoteObj = (RemoteObject)Activator.GetObject(typeof(RemoteObject),    //声明操作的类型
            "ipc://" + curChannelNameAddTime + "/ExWinnerRemoteObject.rem");
        #endregion
    }

    public void Stop()
    {
        IChannel[] registeredChannels = ChannelServices.RegisteredChannels;
        foreach (var channel in registeredChannels)
        {
            // An IpcChannel built without a "name" entry takes the default name "ipc".
            // UploadFile's channel, named "channel", is skipped here.
            if (channel.ChannelName == "ipc")
            {
                IpcChannel ipcChannel = (IpcChannel)channel;
                string channelAddUri = ((ChannelDataStore)ipcChannel.ChannelData).ChannelUris[0];
                if (_portNameList.Contains(channelAddUri))
                {
                    //从通道名称集合里移除当前通道
                    _portNameList.Remove(channelAddUri);
                    //停止对应的通道，以便于端口的重用
                    ipcChannel.StopListening(null);
                    //注销通道
                    ChannelServices.UnregisterChannel(ipcChannel);

                    //从注册表里移除对应的信息名
                    try
                    {
                        RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\SuperProduct", true);
                        if (regKey != null)
                        {
                            // DeleteValue throws if the value is already gone. That exception is
                            // caught and logged below.
                            regKey.DeleteValue("ExWinnerChannel");
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
        }
    }

    public void UploadFile(string file)
    {
        //客户端通道和服务端的通道虽然不是同一端口但协议名称与工作模式都一样所以通道可以共用一个类名
        IpcChannel registeredChannel = null;
        try
        {
            IDictionary parameterOfIpcChannel = new Hashtable();
            // Channel names must be unique within a process, and this name keeps the client
            // channel from clashing with the server channel named "ipc".
            parameterOfIpcChannel["name"] = "channel";
            IpcChannel ipcChannel = new IpcChannel(parameterOfIpcChannel, null, null);
            // Registered without ensureSecurity, as UploadFiles registers its side: Mono's IPC channel is not securable.
            ChannelServices.RegisterChannel(ipcChannel, false);
            registeredChannel = ipcChannel;

            IRemoteObject remoteObject = (IRemoteObject)Activator.GetObject(typeof(IRemoteObject),    //声明操作的类型
                                                    "ipc://ExUploadFilesChannel/RemoteObject.rem");

            // If no process is listening on that fixed port name, the call throws and the error is
            // only logged.
            remoteObject.UploadWinnerFile(file);
        }
        catch (Exception ex)
        {
            log.Error(ex);
        }
        finally
        {
            // Unregistered after a failed call too, so that the next upload can register the name again.
            if (registeredChannel != null)
            {
                ChannelServices.UnregisterChannel(registeredChannel);
            }
        }
    }
}
