namespace Velnera.Common.AuthWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the catalogue service's sign-in service (AuthService.asmx beside DataWS's
    /// DataService.asmx): it gives DataLayer2 the ticket that the data service's calls carry.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthServiceSoap", Namespace="http://tempuri.org/")]
    public partial class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAuthorizationTicket", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAuthorizationTicket(string TenantId, string MemberId, string Password, bool IsBrowseLog) {
            // The arguments go out in this order, and their names become the element names of the
            // wrapped request.
            object[] results = this.Invoke("GetAuthorizationTicket", new object[] {
                        TenantId,
                        MemberId,
                        Password,
                        IsBrowseLog});
            // The reply carries one return value, the ticket. A missing value casts to null.
            return ((string)(results[0]));
        }
    }
    
    /// <summary>A system (back-office) user.</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SysUserDTO {
    }
}
