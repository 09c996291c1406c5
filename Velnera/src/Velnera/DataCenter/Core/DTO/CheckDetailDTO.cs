/*
 * One check record for a member: member and login IDs, IP address, creation time, a row number and
 * an istype flag.
 */
using System;

namespace Velnera.DataCenter.Core.DTO
{
    public class CheckDetailDTO
    {
        public Guid F_ID;
        public Guid F_Member_ID;
        public string F_IP;
        public DateTime F_Create_Time;
        public int rowID;
        public string F_Tenant_Login_ID;
        public string F_Login_ID;
        public int istype;
    }
}
