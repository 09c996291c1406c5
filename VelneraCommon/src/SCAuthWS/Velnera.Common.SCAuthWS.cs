/*
 * Client-side SOAP proxy for an authorization web service: it exposes completion events for many
 * remote operations and calls the GetAuthorizationTicket operation either synchronously or
 * asynchronously. Each public event's add and remove accessors combine or remove handlers on a
 * separate delegate field, so subscribers never touch that field directly. The synchronous call
 * packs its four arguments into an object array and unwraps the first reply value as a string. The
 * asynchronous path builds one reusable SendOrPostCallback and hands it to InvokeAsync. When the
 * base class posts the result back, the callback wraps the raw completion data in typed event
 * arguments before raising them.
 */
namespace Velnera.Common.SCAuthWS {
    public partial class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event InsertCheckInfoCompletedEventHandler InsertCheckInfoCompleted {
            // Delegate combination with += appends this handler after any already stored. A
            // handler added twice runs twice, and -= removes only its last occurrence.
            add { this.gp += value; }
            remove { this.gp -= value; }
        }
        
        /// <remarks/>
        public event GetCheckDaysByMemberIDCompletedEventHandler GetCheckDaysByMemberIDCompleted {
            add { this.gq += value; }
            remove { this.gq -= value; }
        }
        
        /// <remarks/>
        public event InsertTenant4JsonCompletedEventHandler InsertTenant4JsonCompleted {
            add { this.gr += value; }
            remove { this.gr -= value; }
        }
        
        /// <remarks/>
        public event CheckTenantSameLoginIDCompletedEventHandler CheckTenantSameLoginIDCompleted {
            add { this.gs += value; }
            remove { this.gs -= value; }
        }
        
        /// <remarks/>
        public event CheckTenantSameNameCompletedEventHandler CheckTenantSameNameCompleted {
            add { this.gt += value; }
            remove { this.gt -= value; }
        }
        
        /// <remarks/>
        public event GetTenantListCompletedEventHandler GetTenantListCompleted {
            add { this.gu += value; }
            remove { this.gu -= value; }
        }
        
        /// <remarks/>
        public event GetTenantList4JsonCompletedEventHandler GetTenantList4JsonCompleted {
            add { this.gv += value; }
            remove { this.gv -= value; }
        }
        
        /// <remarks/>
        public event GetTenantOneCompletedEventHandler GetTenantOneCompleted {
            add { this.gw += value; }
            remove { this.gw -= value; }
        }
        
        /// <remarks/>
        public event GetTenantOne4JsonCompletedEventHandler GetTenantOne4JsonCompleted {
            add { this.gx += value; }
            remove { this.gx -= value; }
        }
        
        /// <remarks/>
        public event GetTenantOneByLoginID4JsonCompletedEventHandler GetTenantOneByLoginID4JsonCompleted {
            add { this.gy += value; }
            remove { this.gy -= value; }
        }
        
        /// <remarks/>
        public event GetTenantInfo4JsonCompletedEventHandler GetTenantInfo4JsonCompleted {
            add { this.gz += value; }
            remove { this.gz -= value; }
        }
        
        /// <remarks/>
        public event GetTenantListAllCompletedEventHandler GetTenantListAllCompleted {
            add { this.ha += value; }
            remove { this.ha -= value; }
        }
        
        /// <remarks/>
        public event UpdateTenantCompletedEventHandler UpdateTenantCompleted {
            add { this.hb += value; }
            remove { this.hb -= value; }
        }
        
        /// <remarks/>
        public event UpdateTenant4JsonCompletedEventHandler UpdateTenant4JsonCompleted {
            add { this.hc += value; }
            remove { this.hc -= value; }
        }
        
        /// <remarks/>
        public event EmptyTenantDataCompletedEventHandler EmptyTenantDataCompleted {
            add { this.hd += value; }
            remove { this.hd -= value; }
        }
        
        /// <remarks/>
        public event DeleteTenantCompletedEventHandler DeleteTenantCompleted {
            add { this.he += value; }
            remove { this.he -= value; }
        }
        
        /// <remarks/>
        public event GetSoftwareLicensingListCompletedEventHandler GetSoftwareLicensingListCompleted {
            add { this.hf += value; }
            remove { this.hf -= value; }
        }
        
        /// <remarks/>
        public event InsertSoftwareLicensingCompletedEventHandler InsertSoftwareLicensingCompleted {
            add { this.hg += value; }
            remove { this.hg -= value; }
        }
        
        /// <remarks/>
        public event UpdateSoftwareLicensingCompletedEventHandler UpdateSoftwareLicensingCompleted {
            add { this.hh += value; }
            remove { this.hh -= value; }
        }
        
        /// <remarks/>
        public event UpdateMaxLgoinNumberCompletedEventHandler UpdateMaxLgoinNumberCompleted {
            add { this.hi += value; }
            remove { this.hi -= value; }
        }
        
        /// <remarks/>
        public event DeleteSoftwareLicensingCompletedEventHandler DeleteSoftwareLicensingCompleted {
            add { this.hj += value; }
            remove { this.hj -= value; }
        }
        
        /// <remarks/>
        public event GetEncryptDogListAllCompletedEventHandler GetEncryptDogListAllCompleted {
            add { this.hk += value; }
            remove { this.hk -= value; }
        }
        
        /// <remarks/>
        public event InsertEncryptDogCompletedEventHandler InsertEncryptDogCompleted {
            add { this.hl += value; }
            remove { this.hl -= value; }
        }
        
        /// <remarks/>
        public event UpdateEncryptDogCompletedEventHandler UpdateEncryptDogCompleted {
            add { this.hm += value; }
            remove { this.hm -= value; }
        }
        
        /// <remarks/>
        public event DeleteEncryptDogCompletedEventHandler DeleteEncryptDogCompleted {
            add { this.hn += value; }
            remove { this.hn -= value; }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAuthorizationTicket", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAuthorizationTicket(string TenantId, string MemberId, string Password, bool IsBrowseLog) {
            // Invoke sends the request and blocks until the reply arrives, and a SOAP fault
            // surfaces as an exception here. The array must list the values in the same order as
            // this method's parameters, because the base class matches them to those parameters by
            // position.
            object[] results = this.Invoke("GetAuthorizationTicket", new object[] {
                        TenantId,
                        MemberId,
                        Password,
                        IsBrowseLog});
            // The wrapped response carries a single return value, so index 0 holds the ticket. A
            // null value casts to null rather than throwing.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAuthorizationTicketAsync(string TenantId, string MemberId, string Password, bool IsBrowseLog) {
            // Passing null as userState means completion handlers cannot use state to tell
            // overlapping calls from this overload apart.
            this.GetAuthorizationTicketAsync(TenantId, MemberId, Password, IsBrowseLog, null);
        }
        
        /// <remarks/>
        public void GetAuthorizationTicketAsync(string TenantId, string MemberId, string Password, bool IsBrowseLog, object userState) {
            // The callback is created on first use and cached, so later calls reuse one delegate
            // instance instead of allocating one per call.
            if ((this.GetAuthorizationTicketOperationCompleted == null)) {
                this.GetAuthorizationTicketOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAuthorizationTicketOperationCompleted);
            }
            // InvokeAsync returns at once, and the base class later posts the cached callback,
            // normally on the synchronization context captured when the call started. As a result,
            // handlers can run on the calling UI thread. userState is handed back unchanged in the
            // completion arguments.
            this.InvokeAsync("GetAuthorizationTicket", new object[] {
                        TenantId,
                        MemberId,
                        Password,
                        IsBrowseLog}, this.GetAuthorizationTicketOperationCompleted, userState);
        }
        
        private void OnGetAuthorizationTicketOperationCompleted(object arg) {
            // The delegate is checked before anything else, so with no subscriber the result is
            // dropped without building event arguments.
            if ((this.ev != null)) {
                // The argument posted by InvokeAsync is cast to InvokeCompletedEventArgs to reach
                // the results, error, cancel flag and user state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are forwarded rather than thrown, so handlers must check
                // them before using the result. The handler receives this proxy as the sender.
                this.ev(this, new GetAuthorizationTicketCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
