namespace Velnera.Common.SCDataWS {
    
    /// <summary>The web methods that the data layer calls (SOAP 1.1, document/literal, wrapped).</summary>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Decides from the URL text alone. Null or empty gives false before any parsing; any other
        /// value must be an absolute URI, or the Uri constructor throws.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeProjectsStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ChangeProjectsStatus(string ticket, string F_Project_ID, int F_Status) {
            // The name passed to Invoke must match this method's own name, because that is how
            // Invoke finds the attribute above with its SOAP action and namespaces. Arguments go
            // by position, so the array must list the parameters in declaration order. SOAP faults
            // surface as SoapException and transport failures as WebException.
            object[] results = this.Invoke("ChangeProjectsStatus", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Status});
            // results[0] holds the return value, deserialized to the declared return type, so this
            // unboxing cast holds only while the return type and the cast stay the same.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CollectMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CollectMessage(string ticket, string IDs, string MsgIDs, int mark) {
            // In the wrapped style each parameter name becomes an element name inside the request,
            // so renaming IDs, MsgIDs or mark changes what the service receives. Here IDs and
            // MsgIDs are single strings; DeleteAllMessages takes arrays under the same names.
            object[] results = this.Invoke("CollectMessage", new object[] {
                        ticket,
                        IDs,
                        MsgIDs,
                        mark});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyProject", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CopyProject(string ticket, string F_Project_ID, string F_Name, string copyInf, string currentUser) {
            // Five strings go by position; swapping F_Name and copyInf would still compile and
            // send each value under the other's element.
            object[] results = this.Invoke("CopyProject", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Name,
                        copyInf,
                        currentUser});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteAllMessages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteAllMessages(string ticket, string[] IDs, string[] MsgIDs, int mark) {
            // Each array goes as a wrapper element with one child per string, not as the single
            // string CollectMessage sends.
            object[] results = this.Invoke("DeleteAllMessages", new object[] {
                        ticket,
                        IDs,
                        MsgIDs,
                        mark});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteDepartment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteDepartment(string ticket, string F_Department_ID) {
            object[] results = this.Invoke("DeleteDepartment", new object[] {
                        ticket,
                        F_Department_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteInquiryList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteInquiryList(string ticket, string[] F_Purchase_Plan_IDs, string F_Title) {
            object[] results = this.Invoke("DeleteInquiryList", new object[] {
                        ticket,
                        F_Purchase_Plan_IDs,
                        F_Title});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteLog(string ticket, int logID) {
            // logID is an int here, while DeleteLogs takes its IDs as strings.
            object[] results = this.Invoke("DeleteLog", new object[] {
                        ticket,
                        logID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteLogs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteLogs(string ticket, string[] logIds) {
            object[] results = this.Invoke("DeleteLogs", new object[] {
                        ticket,
                        logIds});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteMessage(string ticket, string ID, string MsgID, int mark) {
            object[] results = this.Invoke("DeleteMessage", new object[] {
                        ticket,
                        ID,
                        MsgID,
                        mark});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteOrRestoreProjectsRecycleBin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteOrRestoreProjectsRecycleBin(string ticket, string F_Project_IDs, string F_Names, QueryProjectsDTO dto, string F_Status) {
            // F_Status is a string here but an int in ChangeProjectsStatus, so callers must
            // convert between them. The dto is serialized by the field rules of QueryProjectsDTO.
            object[] results = this.Invoke("DeleteOrRestoreProjectsRecycleBin", new object[] {
                        ticket,
                        F_Project_IDs,
                        F_Names,
                        dto,
                        F_Status});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjectMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjectMember(string ticket, string F_Project_ID, string[] F_Member_IDs) {
            object[] results = this.Invoke("DeleteProjectMember", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Member_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjectTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjectTree(string ticket, string F_ProjectTree_ID, string noticeType) {
            object[] results = this.Invoke("DeleteProjectTree", new object[] {
                        ticket,
                        F_ProjectTree_ID,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteProjects(string ticket, string F_Project_IDs, string F_Names, QueryProjectsDTO dto) {
            // Same arguments as DeleteOrRestoreProjectsRecycleBin without F_Status; both return
            // the service's string result rather than an int.
            object[] results = this.Invoke("DeleteProjects", new object[] {
                        ticket,
                        F_Project_IDs,
                        F_Names,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjectsTrack", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjectsTrack(string ticket, TrackDTO dto) {
            // The whole TrackDTO, both Guid fields included, goes as one child element;
            // InsertProjectsTrack sends the same shape.
            object[] results = this.Invoke("DeleteProjectsTrack", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeletePurchasePlan", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeletePurchasePlan(string ticket, string[] F_Purchase_Plan_IDs, string F_Names) {
            // The IDs go as a string array while F_Names goes as one string.
            object[] results = this.Invoke("DeletePurchasePlan", new object[] {
                        ticket,
                        F_Purchase_Plan_IDs,
                        F_Names});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDayFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDayFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            // time is written with its DateTimeKind: a Utc value carries "Z", a Local value
            // carries the machine's offset and an Unspecified value carries neither, so the same
            // clock reading can reach the service as different instants.
            object[] results = this.Invoke("GetDayFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDayProvinceFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Province[] GetDayProvinceFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            // Same seven arguments in the same order as GetDayFromSysLog, but the result is
            // deserialized into an array of Province instead of a string.
            object[] results = this.Invoke("GetDayProvinceFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((Province[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDepartmentList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetDepartmentList(string ticket) {
            // The data arrives as base64 text in the response; Invoke hands back the decoded
            // bytes, and what they encode is left to the caller that reads them.
            object[] results = this.Invoke("GetDepartmentList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHourFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHourFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            // As with the other SysLog calls, the Kind of time decides whether an offset is sent.
            object[] results = this.Invoke("GetHourFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInquiryList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetInquiryList(string ticket, QueryInquiryDTO dto, int intPageSize, int intPage) {
            // The page parameter is named intPage here, not intPageIndex as in the other paged
            // calls; because names become element names, it must stay as it is.
            object[] results = this.Invoke("GetInquiryList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInquirySubmitList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetInquirySubmitList(string ticket) {
            object[] results = this.Invoke("GetInquirySubmitList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetJournalsCreatorList4Page", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetJournalsCreatorList4Page(string ticket, QueryJournalsDTO dto, int intPageSize, int intPageIndex) {
            // Page size and index are ints with no check on this side; zero or negative values go
            // to the service unchanged.
            object[] results = this.Invoke("GetJournalsCreatorList4Page", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetJournalsDateList4Page", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetJournalsDateList4Page(string ticket, QueryJournalsDTO dto, int intPageSize, int intPageIndex) {
            object[] results = this.Invoke("GetJournalsDateList4Page", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetJournalsDetailsList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetJournalsDetailsList(string ticket, string F_Journalized_ID) {
            object[] results = this.Invoke("GetJournalsDetailsList", new object[] {
                        ticket,
                        F_Journalized_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetJournalsDetailsList4Project", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetJournalsDetailsList4Project(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetJournalsDetailsList4Project", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetJournalsList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetJournalsList(string ticket, QueryJournalsDTO dto) {
            object[] results = this.Invoke("GetJournalsList", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLogsList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetLogsList(string ticket, QueryLogsDTO dto, int intPageSize, int intPageIndex, string orderName, bool orderType) {
            // orderName goes as free text and orderType as a bool; neither is checked before
            // sending.
            object[] results = this.Invoke("GetLogsList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex,
                        orderName,
                        orderType});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLogsList4Distinct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetLogsList4Distinct(string ticket, QueryLogsDTO dto, int intPageSize, int intPageIndex, string orderName, bool orderType) {
            // Same parameters in the same order as GetLogsList; only the SOAP action and the
            // request element differ.
            object[] results = this.Invoke("GetLogsList4Distinct", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex,
                        orderName,
                        orderType});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMemberList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMemberList2(string ticket) {
            object[] results = this.Invoke("GetMemberList2", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMemberListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMemberListAll(string ticket) {
            object[] results = this.Invoke("GetMemberListAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessageList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMessageList(string ticket, QueryMessageDTO dto, string strOpt, int intPageSize, int intPageIndex, int mark) {
            // strOpt sits between dto and the paging values. intPageSize, intPageIndex and mark
            // are all ints, so a misordered array would still compile.
            object[] results = this.Invoke("GetMessageList", new object[] {
                        ticket,
                        dto,
                        strOpt,
                        intPageSize,
                        intPageIndex,
                        mark});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessageListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMessageListCount(string ticket, QueryMessageDTO dto, string strOpt, int mark) {
            // Same filter arguments as GetMessageList, without the two paging ints.
            object[] results = this.Invoke("GetMessageListCount", new object[] {
                        ticket,
                        dto,
                        strOpt,
                        mark});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMonthFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMonthFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            // The Kind of time decides whether an offset goes on the wire, as in GetDayFromSysLog.
            object[] results = this.Invoke("GetMonthFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMonthProvinceFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Province[] GetMonthProvinceFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            object[] results = this.Invoke("GetMonthProvinceFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((Province[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyRealTimeData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMyRealTimeData(string ticket, string F_Member_ID) {
            object[] results = this.Invoke("GetMyRealTimeData", new object[] {
                        ticket,
                        F_Member_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneInquiry", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneInquiry(string ticket, string F_Inquiry_ID) {
            object[] results = this.Invoke("GetOneInquiry", new object[] {
                        ticket,
                        F_Inquiry_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneMessage(string ticket, string guid, string senduserId) {
            // guid and senduserId are plain strings; nothing here checks their format before
            // sending.
            object[] results = this.Invoke("GetOneMessage", new object[] {
                        ticket,
                        guid,
                        senduserId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneMsg", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneMsg(string ticket, string guid, string strOpt) {
            object[] results = this.Invoke("GetOneMsg", new object[] {
                        ticket,
                        guid,
                        strOpt});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneProject", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneProject(string ticket, string guid) {
            object[] results = this.Invoke("GetOneProject", new object[] {
                        ticket,
                        guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectMemberList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectMemberList(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectMemberList", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProjectName(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectName", new object[] {
                        ticket,
                        F_Project_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectPurchasePlan", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectPurchasePlan(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectPurchasePlan", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeAssignList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeAssignList(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectTreeAssignList", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomByF_Project_Tree_BOMs_IDs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomByF_Project_Tree_BOMs_IDs(string ticket, string[] F_Project_Tree_BOMs_IDs) {
            // Unlike the other tree BOM calls, no F_Project_ID is sent; only the array of IDs
            // follows the ticket.
            object[] results = this.Invoke("GetProjectTreeBomByF_Project_Tree_BOMs_IDs", new object[] {
                        ticket,
                        F_Project_Tree_BOMs_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomCurrentVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomCurrentVersion(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectTreeBomCurrentVersion", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomListAllVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomListAllVersion(string ticket, string F_Project_ID, string[] F_ProjectTree_IDList) {
            // F_ProjectTree_IDList is a string array sent as one wrapper element after
            // F_Project_ID.
            object[] results = this.Invoke("GetProjectTreeBomListAllVersion", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_IDList});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomListCurrentBySource", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomListCurrentBySource(string ticket, string F_Project_ID, int F_Source, string[] F_ProjectTree_IDList) {
            // F_Source is an int between string arguments; the array must follow the parameter
            // list or the values land under the wrong elements.
            object[] results = this.Invoke("GetProjectTreeBomListCurrentBySource", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Source,
                        F_ProjectTree_IDList});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomListLastVersionBySource", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomListLastVersionBySource(string ticket, string F_Project_ID, int F_Source, string[] F_ProjectTree_IDList) {
            object[] results = this.Invoke("GetProjectTreeBomListLastVersionBySource", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Source,
                        F_ProjectTree_IDList});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomListLatestVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomListLatestVersion(string ticket, string F_Project_ID, string[] F_ProjectTree_IDList) {
            object[] results = this.Invoke("GetProjectTreeBomListLatestVersion", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_IDList});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeBomOneAllVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeBomOneAllVersion(string ticket, string F_Project_ID, string F_ProjectTree_ID) {
            object[] results = this.Invoke("GetProjectTreeBomOneAllVersion", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeLatestVersionSubmitFrom", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProjectTreeLatestVersionSubmitFrom(string ticket, string F_Project_ID, string F_ProjectTree_ID) {
            object[] results = this.Invoke("GetProjectTreeLatestVersionSubmitFrom", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeList(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectTreeList", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeListMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeListMember(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectTreeListMember", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeSubList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeSubList(string ticket, string F_Project_ID, string F_ProjectTree_ID, bool includeParent) {
            // includeParent is always sent; false goes on the wire as a real value, not as an
            // absent element.
            object[] results = this.Invoke("GetProjectTreeSubList", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID,
                        includeParent});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTreeVersionCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTreeVersionCount(string ticket, string F_Project_ID) {
            object[] results = this.Invoke("GetProjectTreeVersionCount", new object[] {
                        ticket,
                        F_Project_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectsList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectsList(string ticket, QueryProjectsDTO dto, int intPageSize, int intPageIndex) {
            object[] results = this.Invoke("GetProjectsList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectsList4JsonByquery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProjectsList4JsonByquery(string ticket, string strQueryProjectsDTO, int intPageSize, int intPageIndex) {
            // The query goes as a string, not as a QueryProjectsDTO, so no serialization of the
            // DTO happens here and the caller supplies its text. Keep the lowercase q in the
            // method name: the SOAP action and request element depend on it.
            object[] results = this.Invoke("GetProjectsList4JsonByquery", new object[] {
                        ticket,
                        strQueryProjectsDTO,
                        intPageSize,
                        intPageIndex});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectsListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetProjectsListCount(string ticket, QueryProjectsDTO dto) {
            // Shares the dto type with GetProjectsList but takes no paging values.
            object[] results = this.Invoke("GetProjectsListCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPurchasePlanF_BOM_XML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPurchasePlanF_BOM_XML(string ticket, string F_Purchase_Plan_IDs) {
            // Despite the plural name, F_Purchase_Plan_IDs is a single string here, while
            // DeletePurchasePlan takes the same name as a string array.
            object[] results = this.Invoke("GetPurchasePlanF_BOM_XML", new object[] {
                        ticket,
                        F_Purchase_Plan_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPurchasePlanList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPurchasePlanList(string ticket, QueryPurchasePlanDTO dto, int intPageSize, int intPageIndex) {
            // The dto's Nullable fields let a caller leave the time range and status unset, while
            // F_CommisGroup and SortType always go out.
            object[] results = this.Invoke("GetPurchasePlanList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetReceiveUserHasMsg", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetReceiveUserHasMsg(string ticket, string strOpt) {
            object[] results = this.Invoke("GetReceiveUserHasMsg", new object[] {
                        ticket,
                        strOpt});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSettingList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSettingList(string ticket) {
            object[] results = this.Invoke("GetSettingList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskAssignerList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTaskAssignerList(string ticket) {
            object[] results = this.Invoke("GetTaskAssignerList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTaskList(string ticket, QueryTaskDTO dto, int intPageSize, int intPageIndex) {
            // QueryTaskDTO carries MemberID as a string and F_Role as an int, both inside the dto
            // element.
            object[] results = this.Invoke("GetTaskList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPageIndex});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetTaskListCount(string ticket, QueryTaskDTO dto) {
            object[] results = this.Invoke("GetTaskListCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetYearProvinceFromSysLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Province[] GetYearProvinceFromSysLog(string ticket, System.DateTime time, int F_Type, int F_Operation, int F_UserRole, string F_UserCode, string tenantId) {
            object[] results = this.Invoke("GetYearProvinceFromSysLog", new object[] {
                        ticket,
                        time,
                        F_Type,
                        F_Operation,
                        F_UserRole,
                        F_UserCode,
                        tenantId});
            return ((Province[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImportBoms", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportBoms(string ticket, byte[] buffer) {
            // The buffer goes as base64 text, four characters for every three bytes: a
            // 300,000-byte buffer becomes 400,000 characters of request body.
            object[] results = this.Invoke("ImportBoms", new object[] {
                        ticket,
                        buffer});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImportBoms2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImportBoms2(string ticket, byte[] buffer, string receiveUsers) {
            // Same as ImportBoms, with receiveUsers as a third positional argument.
            object[] results = this.Invoke("ImportBoms2", new object[] {
                        ticket,
                        buffer,
                        receiveUsers});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertBomsDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertBomsDataSet(string ticket, byte[] buffer, string noticeType) {
            // noticeType follows the buffer as a string; InsertBomsDataSet2 adds extraReceiveUsers
            // after it.
            object[] results = this.Invoke("InsertBomsDataSet", new object[] {
                        ticket,
                        buffer,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertBomsDataSet2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertBomsDataSet2(string ticket, byte[] buffer, string noticeType, string extraReceiveUsers) {
            object[] results = this.Invoke("InsertBomsDataSet2", new object[] {
                        ticket,
                        buffer,
                        noticeType,
                        extraReceiveUsers});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertBugInfoCollect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertBugInfoCollect(Velnera.DataCenter.Core.DTO.BugInfoCollectDTO dto) {
            // No ticket: the array holds only the dto, whose type lives outside this namespace, so
            // its XML shape comes from that type's own definition.
            object[] results = this.Invoke("InsertBugInfoCollect", new object[] {
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertDepartment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertDepartment(string ticket, DepartmentDTO dto) {
            object[] results = this.Invoke("InsertDepartment", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertInquiryDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertInquiryDataSet(string ticket, byte[] buffer) {
            // The buffer grows by a third as base64, as in ImportBoms.
            object[] results = this.Invoke("InsertInquiryDataSet", new object[] {
                        ticket,
                        buffer});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertInquiryDataSetAndJournals", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertInquiryDataSetAndJournals(string ticket, byte[] buffer, string projectIDs) {
            object[] results = this.Invoke("InsertInquiryDataSetAndJournals", new object[] {
                        ticket,
                        buffer,
                        projectIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertJournalsDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertJournalsDataSet(string ticket, byte[] buffer) {
            object[] results = this.Invoke("InsertJournalsDataSet", new object[] {
                        ticket,
                        buffer});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertLog(string ticket, SysLogDTO dto) {
            object[] results = this.Invoke("InsertLog", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertMessage(string ticket, MessageDTO dto, byte[] buffer, bool IsShowIP) {
            // Mixes a dto, a raw buffer and a bool; the buffer grows by a third as base64, as in
            // the import calls.
            object[] results = this.Invoke("InsertMessage", new object[] {
                        ticket,
                        dto,
                        buffer,
                        IsShowIP});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertOrderJournals", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertOrderJournals(string ticket, string projectIDs, int orderId) {
            // projectIDs is one string and orderId an int.
            object[] results = this.Invoke("InsertOrderJournals", new object[] {
                        ticket,
                        projectIDs,
                        orderId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectMember", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectMember(string ticket, ProjectMemberDTO[] dtos) {
            // The array goes as one wrapper element with a child per item; InsertProjectMember2
            // sends the same shape under its own action.
            object[] results = this.Invoke("InsertProjectMember", new object[] {
                        ticket,
                        dtos});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectMember2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectMember2(string ticket, ProjectMemberDTO[] dtos) {
            object[] results = this.Invoke("InsertProjectMember2", new object[] {
                        ticket,
                        dtos});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectTree(string ticket, ProjectTreeDTO dto, string noticeType) {
            // noticeType follows the dto as a plain string, as in UpdateProjectTree.
            object[] results = this.Invoke("InsertProjectTree", new object[] {
                        ticket,
                        dto,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjects(string ticket, ProjectsDTO dto) {
            object[] results = this.Invoke("InsertProjects", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectsTrack", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectsTrack(string ticket, TrackDTO dto) {
            object[] results = this.Invoke("InsertProjectsTrack", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertPurchasePlanDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertPurchasePlanDataSet(string ticket, byte[] buffer) {
            object[] results = this.Invoke("InsertPurchasePlanDataSet", new object[] {
                        ticket,
                        buffer});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertUserActionLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertUserActionLog(string userActionInfo) {
            // No ticket: only userActionInfo is sent.
            object[] results = this.Invoke("InsertUserActionLog", new object[] {
                        userActionInfo});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertUserInfoCollect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertUserInfoCollect(string ticket, UserInfoCollectDTO dto) {
            object[] results = this.Invoke("InsertUserInfoCollect", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsAddUserActionLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsAddUserActionLog() {
            // No arguments; the empty array still produces an empty request element for the call.
            object[] results = this.Invoke("IsAddUserActionLog", new object[0]);
            // The cast needs a boxed bool, which holds while the declared return type stays bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveDepartment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int MoveDepartment(string ticket, string F_Department_ID, string OldParent, string NewParent, int NewOrder) {
            // OldParent and NewParent are adjacent strings; swapping them in the array would
            // compile and send each under the other's element.
            object[] results = this.Invoke("MoveDepartment", new object[] {
                        ticket,
                        F_Department_ID,
                        OldParent,
                        NewParent,
                        NewOrder});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveProjectTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int MoveProjectTree(string ticket, string F_ProjectTree_ID, string OldParent, string NewParent, int NewOrder, string F_Project_ID) {
            // F_Project_ID comes last here, after NewOrder, unlike most tree calls where it comes
            // right after the ticket.
            object[] results = this.Invoke("MoveProjectTree", new object[] {
                        ticket,
                        F_ProjectTree_ID,
                        OldParent,
                        NewParent,
                        NewOrder,
                        F_Project_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetProjectTreeVersionApproved", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetProjectTreeVersionApproved(string ticket, string F_Project_ID, string F_ProjectTree_ID, string memberId, bool Ischeck, string F_ParentID, bool IsRoot, bool IsSendMsg, string noticeType) {
            // Nine positional values, three of them bools (Ischeck, IsRoot, IsSendMsg); a
            // misordered bool compiles silently, so the array must match the parameter list
            // exactly.
            object[] results = this.Invoke("SetProjectTreeVersionApproved", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID,
                        memberId,
                        Ischeck,
                        F_ParentID,
                        IsRoot,
                        IsSendMsg,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetProjectTreeVersionCurrent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetProjectTreeVersionCurrent(string ticket, string F_Project_ID, string F_ProjectTree_ID, string F_Project_Tree_BOMs_ID, string noticeType) {
            object[] results = this.Invoke("SetProjectTreeVersionCurrent", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID,
                        F_Project_Tree_BOMs_ID,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetProjectTreeVersionSubCurrent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetProjectTreeVersionSubCurrent(string ticket, string F_Project_ID, string F_ProjectTree_ID, string F_Project_Tree_BOMs_ID, string F_Submit_From, string type, string noticeType) {
            // Seven strings in a row; only their order ties each value to its element.
            object[] results = this.Invoke("SetProjectTreeVersionSubCurrent", new object[] {
                        ticket,
                        F_Project_ID,
                        F_ProjectTree_ID,
                        F_Project_Tree_BOMs_ID,
                        F_Submit_From,
                        type,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SignMsgReaded", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SignMsgReaded(string ticket, string strOpt) {
            object[] results = this.Invoke("SignMsgReaded", new object[] {
                        ticket,
                        strOpt});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateDepartment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateDepartment(string ticket, DepartmentDTO dto) {
            object[] results = this.Invoke("UpdateDepartment", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateMsgReadStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateMsgReadStatus(string ticket, string ID) {
            object[] results = this.Invoke("UpdateMsgReadStatus", new object[] {
                        ticket,
                        ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTree(string ticket, ProjectTreeDTO dto, string noticeType) {
            object[] results = this.Invoke("UpdateProjectTree", new object[] {
                        ticket,
                        dto,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTreeAssignExecutors", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTreeAssignExecutors(string ticket, ProjectTreeAssignDTO[] dtoArray, string executorStr, string noticeType) {
            // The executors go as one string beside an array of DTOs.
            object[] results = this.Invoke("UpdateProjectTreeAssignExecutors", new object[] {
                        ticket,
                        dtoArray,
                        executorStr,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTreeAssignPlanFinishTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTreeAssignPlanFinishTime(string ticket, ProjectTreeAssignDTO[] dtoList) {
            object[] results = this.Invoke("UpdateProjectTreeAssignPlanFinishTime", new object[] {
                        ticket,
                        dtoList});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTreeAssignRemark", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTreeAssignRemark(string ticket, ProjectTreeAssignDTO dto) {
            object[] results = this.Invoke("UpdateProjectTreeAssignRemark", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTreePrice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTreePrice(string ticket, string F_ProjectTree_ID, string F_Project_ID) {
            // F_ProjectTree_ID comes before F_Project_ID here, the reverse of most tree calls;
            // both are strings, so the compiler would not catch a swap.
            object[] results = this.Invoke("UpdateProjectTreePrice", new object[] {
                        ticket,
                        F_ProjectTree_ID,
                        F_Project_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjects(string ticket, ProjectsDTO dto, string noticeType) {
            // noticeType is taken here but not by InsertProjects.
            object[] results = this.Invoke("UpdateProjects", new object[] {
                        ticket,
                        dto,
                        noticeType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateSettings", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateSettings(string ticket, System.Data.DataTable dtSettings, string F_Tenant_ID) {
            // The DataTable is written with its schema, and serialization throws if its TableName
            // is empty, so name the table before calling.
            object[] results = this.Invoke("UpdateSettings", new object[] {
                        ticket,
                        dtSettings,
                        F_Tenant_ID});
            return ((int)(results[0]));
        }
    }
}
