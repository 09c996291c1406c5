// Stands in for the cloud server's sign-in service of the catalogue (WebService/AuthService.asmx),
// which DataLayer2 (003) calls for the ticket its data service's calls carry.
using System.Data;
using System.Web.Services;

namespace ScmServer.Catalog
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class AuthService : System.Web.Services.WebService
    {
        /// <summary>A new ticket for the member with this tenant, login and password; "-7" when none matches.</summary>
        [WebMethod]
        public string GetAuthorizationTicket(string TenantId, string MemberId, string Password, bool IsBrowseLog)
        {
            DataRow member = Store.FindMember(TenantId, MemberId, Password);
            return member == null ? "-7" : Store.NewTicket(member);
        }
    }
}
