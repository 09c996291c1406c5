/*
 * One member account: tenant and department links, login and contact details, password and salt
 * fields, picture bytes, role, lock and validity flags, and creation and modification stamps. A
 * new member defaults to type "User", mail notification "only_my_events", notification send type
 * "3", valid, status 1, and both winner upload and winner sharing switched on.
 */
using System;

namespace Velnera.DataCenter.Core.DTO
{
    public class MemberDTO
    {

        public Guid F_Member_ID;
        public Guid F_Tenant_ID;
        public string F_Tenant_Name;
        public Guid F_Department_ID;
        public string F_Tenant_Login_ID;
        public string F_Login_ID;
        public string F_Password;
        public string F_NickName;
        public string F_Mail;
        public string F_Type = "User";
        public DateTime F_Last_Login_Time;
        public bool F_No_Self_Notified;
        public string F_Mail_Notification = "only_my_events";
        public bool F_IsValid = true;
        public int F_Status = 1;
        public string F_Last_Modify_IP;
        public string F_MSN;
        public string F_QQ;
        public string F_Ali;
        public string F_Skype;
        public string F_Sina;
        public string F_Remark;
        public string F_Create_User_Account;
        public DateTime F_Create_Time;
        public string F_Last_Modify_User_Account;
        public DateTime F_Last_Modify_Time;
        public int F_Role;
        public byte[] F_Picture;
        public string F_Title;
        public string F_Salt;
        public string F_Mobile;
        public string F_Notification_SendType = "3";
        /// <summary>
        /// Defaults to five field names, such as Price and CostPrice, joined by "、".
        /// </summary>
        public string F_HideSensitiveInformation = "Price、Price2、MarkedPrice、CompleteFee、CostPrice";
        public bool F_IsLocked;
        public string F_OnlyUseSoft;
        public bool F_UploadExWinner = true;
        public bool F_ShareExWinner = true;
        public int CheckDays;
        public int credit;

    }
}
