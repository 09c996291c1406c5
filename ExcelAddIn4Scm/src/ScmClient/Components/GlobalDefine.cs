using ExcelAddIn4Scm;
using Velnera.Common;
using Velnera.Utils;

namespace ScmClient.Components
{
    /// <summary>Outcome of a data-layer call as the windows test it; the four names are one outcome.</summary>
    public enum ResultStatus
    {
        OK = 0,
        Success = OK,
        SUCCESS = OK,
        Successful = OK,
        Error = 1,
    }

    /// <summary>The client's shared settings: its name, registry key, data layer and login state.</summary>
    public static class GlobalDefine
    {
        public const string Application_Name = "ExWinner";

        /// <summary>Where the login and the windows keep their values (HKCU).</summary>
        public const string c_RegistryKey = GlobalDefines.c_WinnerRegistryKey;

        /// <summary>Set when a manager (role below 5) or an individual account has logged in.</summary>
        public static bool haveLogin4Manage = false;

        public static DataLayer2 m_DataLayer
        {
            get { return RibbonScm.mInstance.m_DataLayer; }
        }

        public static ResultStatus CheckResult(DataLayerResult result)
        {
            return result == DataLayerResult.Success ? ResultStatus.OK : ResultStatus.Error;
        }
    }
}
