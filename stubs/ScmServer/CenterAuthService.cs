// Stands in for the cloud server's sign-in service of the project centre (AuthService.asmx at the
// server's root), which DataLayer (002) calls: sign-in with the accounts in the server's data.
using System;
using System.Data;
using System.Reflection;
using System.Web.Services;
using Newtonsoft.Json;
using Velnera.DataCenter.Core.DTO;

namespace ScmServer.Center
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class AuthService : System.Web.Services.WebService
    {
        /// <summary>
        /// Signs a member in: a new ticket, followed with IsGetMemberInfo by "~" and the member as
        /// JSON; "-7" when no member has this tenant, login and password.
        /// </summary>
        [WebMethod]
        public string GetTicket(string TenantId, string MemberId, string Password, string Encrypt, bool IsBrowseLog, bool IsGetMemberInfo)
        {
            DataRow member = Store.FindMember(TenantId, MemberId, Password);
            if (member == null)
            {
                return "-7";
            }
            string ticket = Store.NewTicket(member);
            return IsGetMemberInfo ? ticket + "~" + JsonConvert.SerializeObject(ToMemberDTO(member)) : ticket;
        }

        /// <summary>Ends the ticket.</summary>
        [WebMethod]
        public string Logout(string ticket, string EncryptString)
        {
            DataTable tickets = Store.Table("T_Ticket", "F_Ticket", typeof(string));
            foreach (DataRow row in tickets.Select())
            {
                if (Store.Value(row["F_Ticket"]) == ticket) row.Delete();
            }
            tickets.AcceptChanges();
            Store.Save();
            return "1";
        }

        [WebMethod]
        public string GetServerTime()
        {
            return Store.Value(DateTime.Now);
        }

        /// <summary>The member's row as the client's MemberDTO (the password stays on the server).</summary>
        public static MemberDTO ToMemberDTO(DataRow member)
        {
            MemberDTO dto = new MemberDTO();
            foreach (FieldInfo field in typeof(MemberDTO).GetFields())
            {
                string text = Store.Text(member, field.Name);
                if (text == "" || field.Name == "F_Password") continue;
                field.SetValue(dto, field.FieldType == typeof(Guid) ? new Guid(text)
                    : Convert.ChangeType(text, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return dto;
        }
    }
}
