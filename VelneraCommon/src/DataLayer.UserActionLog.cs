using System;
using Velnera.Utils;

namespace Velnera.Common
{
    /// <summary>
    /// DataLayer's form with separate sign-in and data servers, and the user-action log that
    /// UserActionLog sends.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>
        /// Like getInstance(URL, ...), with centerURL as the URL; a non-empty authURL is the
        /// server of the sign-in service (AuthService.asmx).
        /// </summary>
        public static DataLayer getInstance(string authURL, string centerURL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID, string softwareSubmitFromVersion)
        {
            CommonDefine.SoftwareSubmitFromVersion = softwareSubmitFromVersion;
            DataLayer dataLayer = getInstance(centerURL, SoftwareSubmitFrom, F_DogID);
            if (authURL != "")
            {
                if (!authURL.EndsWith("/")) authURL += "/";
                dataLayer.m_WsAuth.Url = authURL.IndexOf("127.0.0.1") > 0 || authURL.IndexOf("localhost") > 0
                    ? authURL + "AuthService.asmx"
                    : authURL + dataLayer.WS_VirtualPath + "/AuthService.asmx";
            }
            return dataLayer;
        }

        /// <summary>Asks the server whether user actions are to be logged: Success when they are.</summary>
        public DataLayerResult IsAddUserActionLog()
        {
            try
            {
                return m_WsData.IsAddUserActionLog() ? DataLayerResult.Success : DataLayerResult.Failed;
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
        }

        /// <summary>Sends one user-action entry (comma-separated, as UserActionLog builds it).</summary>
        public DataLayerResult UserActionLog(string userActionInfo)
        {
            try
            {
                return m_WsData.InsertUserActionLog(userActionInfo) > 0 ? DataLayerResult.Success : DataLayerResult.ConstraintViolation;
            }
            catch (Exception e)
            {
                return HandleException(e);
            }
        }
    }
}
