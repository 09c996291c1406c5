namespace Utils.SocketAsync.Protocol
{
    /// <summary>Main command types of the socket channel (the first ushort of a request).</summary>
    public enum CmdMainType : ushort
    {
        Sys = 0,
        Data = 1,
    }

    /// <summary>System commands.</summary>
    public enum SysCmdChidType : ushort
    {
        /// <summary>The server's package version; a Success reply turns the socket channel on.</summary>
        GetCurPackVersion = 1,
    }

    /// <summary>Data commands named by the client (the others are sent by number).</summary>
    public enum DataCmdChidType : ushort
    {
        GetProductIDAndInnerModelList = 10,
        GetProductIDAndInnerModels = 20,
        GetInitDataList = 30,
    }

    /// <summary>Status in the first argument of a reply.</summary>
    public enum ErrorCodeType : ushort
    {
        Error = 0,
        Success = 1,
    }
}

namespace Utils.SocketAsync.DataAccess
{
    /// <summary>Modules of the socket channel's data-access commands.</summary>
    public enum Modular : ushort
    {
        DataAccess = 1,
    }

    /// <summary>Data-access commands.</summary>
    public enum DataAccessCommand : ushort
    {
        GetProductInfo = 40,
        GetProductInfo2 = 45,
    }
}
