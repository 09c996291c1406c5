/*
 * Holds a user's login details as plain get/set properties over private fields, with no validation
 * or defaults: LoginID, Password, TenantName and IsSSO are strings, and IsFirst is a boolean.
 */
using System;
using Velnera.Utils;

namespace Velnera.Common
{
    /// <summary>
    /// [Serializable] makes runtime serializers copy the private fields, the password included, so
    /// renaming a field can break data that was already serialized.
    /// </summary>
    [Serializable]
    public class User    //用户对象
    {
        public string LoginID
        {
            set { loginID = value; }
            get { return loginID; }
        }
        public string Password
        {
            set { password = value; }
            get { return password; }
        }
        public string TenantName
        {
            set { tenantName = value; }
            get { return tenantName; }
        }
        public string IsSSO
        {
            set { isSSO = value; }
            get { return isSSO; }
        }
        public bool IsFirst
        {
            set { isFirst = value; }
            get { return isFirst; }
        }
        private string loginID;
        private string password;
        private string tenantName;
        private string isSSO;
        private bool isFirst;
    }
}
