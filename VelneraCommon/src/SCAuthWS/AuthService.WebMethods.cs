namespace Velnera.Common.SCAuthWS {
    
    /// <summary>The web methods that the data layer calls (SOAP 1.1, document/literal, wrapped).</summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthServiceSoap", Namespace="http://tempuri.org/")]
    public partial class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AutoUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AutoUpdate(string F_MemberName, string F_Password, byte[] fileBytes) {
            // fileBytes goes out as base64 text inside the request body, so the whole file is held
            // in memory and grows by a third on the wire. For example, a 3 MB file becomes about 4
            // MB of body.
            object[] results = this.Invoke("AutoUpdate", new object[] {
                        F_MemberName,
                        F_Password,
                        fileBytes});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeMemberDepartment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ChangeMemberDepartment(string ticket, string F_Member_ID, string F_Department_ID) {
            // Invoke finds the proxy method by this string among the class's
            // SoapDocumentMethodAttribute methods. Renaming ChangeMemberDepartment without
            // changing the string compiles but fails at run time.
            object[] results = this.Invoke("ChangeMemberDepartment", new object[] {
                        ticket,
                        F_Member_ID,
                        F_Department_ID});
            // The declared return type of this method drives how the response element is
            // deserialized, and the cast only unboxes that result. Changing int here needs a
            // matching change in the service contract.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeMemberInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ChangeMemberInfo(string ticket, Velnera.DataCenter.Core.DTO.MemberDTO dto) {
            // In wrapped literal style each parameter name becomes an XML element name inside the
            // request wrapper. Renaming ticket or dto here changes the message the server
            // receives.
            object[] results = this.Invoke("ChangeMemberInfo", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteEncryptDog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteEncryptDog(string ticket, string[] F_IDs) {
            object[] results = this.Invoke("DeleteEncryptDog", new object[] {
                        ticket,
                        F_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteMember(string ticket, string F_Member_ID) {
            // Invoke is synchronous: the calling thread waits for the full response. A SOAP fault
            // from the service is thrown as SoapException rather than returned, and transport
            // failures are thrown as WebException.
            object[] results = this.Invoke("DeleteMember", new object[] {
                        ticket,
                        F_Member_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteSoftwareLicensing", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteSoftwareLicensing(string ticket, string[] F_License_IDs) {
            object[] results = this.Invoke("DeleteSoftwareLicensing", new object[] {
                        ticket,
                        F_License_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteTenant", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteTenant(string ticket, System.Guid F_Tenant_ID) {
            // F_Tenant_ID is a Guid here but a string in GetMemberListAll and ImportMembers.
            // XmlSerializer writes a Guid as its text form, so both arrive as text, but only the
            // Guid parameter ensures that text is well formed before sending.
            object[] results = this.Invoke("DeleteTenant", new object[] {
                        ticket,
                        F_Tenant_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/EmptyTenantData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EmptyTenantData(string ticket, System.Guid F_Tenant_ID) {
            object[] results = this.Invoke("EmptyTenantData", new object[] {
                        ticket,
                        F_Tenant_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCheckDaysByMemberID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetCheckDaysByMemberID(string ticket, string F_Member_ID) {
            object[] results = this.Invoke("GetCheckDaysByMemberID", new object[] {
                        ticket,
                        F_Member_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetEncryptDogListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetEncryptDogListAll(string ticket, string F_License_ID) {
            object[] results = this.Invoke("GetEncryptDogListAll", new object[] {
                        ticket,
                        F_License_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMemberList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMemberList(string ticket, QueryMemberDTO dto, int intPageSize, int intPageIndex) {
            object[] results = this.Invoke("GetMemberList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMemberListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMemberListAll(string ticket, string F_Tenant_ID) {
            object[] results = this.Invoke("GetMemberListAll", new object[] {
                        ticket,
                        F_Tenant_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneMember(string ticket, string guid) {
            object[] results = this.Invoke("GetOneMember", new object[] {
                        ticket,
                        guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServerTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerTime() {
            // The operation takes no arguments, so an empty array is passed. The request still
            // carries an empty wrapper element named after the operation.
            object[] results = this.Invoke("GetServerTime", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSoftwareLicensingList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSoftwareLicensingList(string ticket, QuerySoftwareLicensingDTO dto, int intPageSize, int intPage) {
            // The last element is named intPage, while GetMemberList and GetTenantList use
            // intPageIndex. Element names come from parameter names, so making them match would
            // change this request.
            object[] results = this.Invoke("GetSoftwareLicensingList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTenantList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTenantList(string ticket, QueryTenantDTO dto, int intPageSize, int intPageIndex) {
            object[] results = this.Invoke("GetTenantList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTenantListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTenantListAll(string ticket) {
            object[] results = this.Invoke("GetTenantListAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTenantMemberList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTenantMemberList(string ticket, string TenantId) {
            object[] results = this.Invoke("GetTenantMemberList", new object[] {
                        ticket,
                        TenantId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTenantOne", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTenantOne(string ticket, System.Guid F_Tenant_ID) {
            object[] results = this.Invoke("GetTenantOne", new object[] {
                        ticket,
                        F_Tenant_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTicket", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTicket(string TenantId, string MemberId, string Password, string Encrypt, bool IsBrowseLog, bool IsGetMemberInfo) {
            // Invoke maps array slots to the method's parameters by position, so this order must
            // match the signature. IsBrowseLog and IsGetMemberInfo are adjacent bools, so swapping
            // them still compiles and sends the wrong values.
            object[] results = this.Invoke("GetTicket", new object[] {
                        TenantId,
                        MemberId,
                        Password,
                        Encrypt,
                        IsBrowseLog,
                        IsGetMemberInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImportMembers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportMembers(string ticket, System.Data.DataTable dtMembers, string F_Tenant_ID, string F_Login_ID) {
            // The DataTable is serialized together with its schema, and DataTable serialization
            // throws when TableName is empty. dtMembers therefore needs a name before this call.
            object[] results = this.Invoke("ImportMembers", new object[] {
                        ticket,
                        dtMembers,
                        F_Tenant_ID,
                        F_Login_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertCheckInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertCheckInfo(string ticket, CheckDetailDTO dto) {
            object[] results = this.Invoke("InsertCheckInfo", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertEncryptDog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertEncryptDog(string ticket, EncryptDogDTO dto) {
            object[] results = this.Invoke("InsertEncryptDog", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertMember(string ticket, Velnera.DataCenter.Core.DTO.MemberDTO dto) {
            object[] results = this.Invoke("InsertMember", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertSoftwareLicensing", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertSoftwareLicensing(string ticket, SoftwareLicensingDTO dto) {
            object[] results = this.Invoke("InsertSoftwareLicensing", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LockMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int LockMember(string ticket, string F_Member_ID, bool locked) {
            object[] results = this.Invoke("LockMember", new object[] {
                        ticket,
                        F_Member_ID,
                        locked});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Logout", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Logout(string ticket, string EncryptString) {
            object[] results = this.Invoke("Logout", new object[] {
                        ticket,
                        EncryptString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveTenantAllMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RemoveTenantAllMember(string ticket, string TenantId) {
            object[] results = this.Invoke("RemoveTenantAllMember", new object[] {
                        ticket,
                        TenantId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMemberShareExWinner", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetMemberShareExWinner(string ticket, string F_Member_ID, bool shareExWinner) {
            object[] results = this.Invoke("SetMemberShareExWinner", new object[] {
                        ticket,
                        F_Member_ID,
                        shareExWinner});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMemberUploadExWinner", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetMemberUploadExWinner(string ticket, string F_Member_ID, bool uploadExWinner) {
            object[] results = this.Invoke("SetMemberUploadExWinner", new object[] {
                        ticket,
                        F_Member_ID,
                        uploadExWinner});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateEncryptDog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateEncryptDog(string ticket, EncryptDogDTO dto) {
            object[] results = this.Invoke("UpdateEncryptDog", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateMaxLgoinNumber", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateMaxLgoinNumber(string ticket, string F_License_ID, int F_MaxLgoinNumber) {
            // The SOAP action, the operation name and the F_MaxLgoinNumber element are all sent as
            // spelled. They must stay exactly as written for the service to accept the request.
            object[] results = this.Invoke("UpdateMaxLgoinNumber", new object[] {
                        ticket,
                        F_License_ID,
                        F_MaxLgoinNumber});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateMember(string ticket, Velnera.DataCenter.Core.DTO.MemberDTO dto) {
            object[] results = this.Invoke("UpdateMember", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateSoftwareLicensing", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateSoftwareLicensing(string ticket, SoftwareLicensingDTO dto) {
            object[] results = this.Invoke("UpdateSoftwareLicensing", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateTenant", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateTenant(string ticket, TenantDTO dto) {
            object[] results = this.Invoke("UpdateTenant", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
    }
}
