namespace Velnera.Common.SCAuthWS {

    /// <summary>Backing fields of the events that are declared with add/remove accessors.</summary>
    public partial class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback GetAuthorizationTicketOperationCompleted;

        /// <summary>
        /// This field backs the GetAuthorizationTicketCompleted event through the accessors below.
        /// It stays null until a handler is added.
        /// </summary>
        private GetAuthorizationTicketCompletedEventHandler ev;

        /// <remarks/>
        public event GetAuthorizationTicketCompletedEventHandler GetAuthorizationTicketCompleted {
            // Each combine builds a new delegate instance. Subscribing the same handler twice
            // makes it run twice per completion.
            add { this.ev += value; }
            // Delegate removal drops only the last matching occurrence. Removing a handler that
            // was never added leaves ev unchanged, and removing the only handler sets ev back to
            // null, so any code raising the event must test for null first.
            remove { this.ev -= value; }
        }

        private InsertCheckInfoCompletedEventHandler gp;

        private GetCheckDaysByMemberIDCompletedEventHandler gq;

        private InsertTenant4JsonCompletedEventHandler gr;

        private CheckTenantSameLoginIDCompletedEventHandler gs;

        private CheckTenantSameNameCompletedEventHandler gt;

        private GetTenantListCompletedEventHandler gu;

        private GetTenantList4JsonCompletedEventHandler gv;

        private GetTenantOneCompletedEventHandler gw;

        private GetTenantOne4JsonCompletedEventHandler gx;

        private GetTenantOneByLoginID4JsonCompletedEventHandler gy;

        private GetTenantInfo4JsonCompletedEventHandler gz;

        private GetTenantListAllCompletedEventHandler ha;

        private UpdateTenantCompletedEventHandler hb;

        private UpdateTenant4JsonCompletedEventHandler hc;

        private EmptyTenantDataCompletedEventHandler hd;

        private DeleteTenantCompletedEventHandler he;

        private GetSoftwareLicensingListCompletedEventHandler hf;

        private InsertSoftwareLicensingCompletedEventHandler hg;

        private UpdateSoftwareLicensingCompletedEventHandler hh;

        private UpdateMaxLgoinNumberCompletedEventHandler hi;

        private DeleteSoftwareLicensingCompletedEventHandler hj;

        private GetEncryptDogListAllCompletedEventHandler hk;

        private InsertEncryptDogCompletedEventHandler hl;

        private UpdateEncryptDogCompletedEventHandler hm;

        private DeleteEncryptDogCompletedEventHandler hn;

        private GetTenantInfoCompletedEventHandler fn;

        private UpdateTenantInfoCompletedEventHandler fo;

        private IsTicketValidCompletedEventHandler fp;

        private GetServerTimeCompletedEventHandler fq;

        private GetMemberListCompletedEventHandler fr;

        private GetMemberList4JsonCompletedEventHandler ft;

        private GetMemberListCountCompletedEventHandler fu;

        private GetOneMemberCompletedEventHandler fv;

        private GetOneMember4JsonCompletedEventHandler fw;

        private CheckMemberSameEmailCompletedEventHandler fx;

        private ImportMembersCompletedEventHandler fy;

        private InsertMemberCompletedEventHandler fz;

        private InsertMember4JsonCompletedEventHandler ga;

        private UpdateMemberCompletedEventHandler gb;

        private UpdateMember4JsonCompletedEventHandler gc;

        private DeleteMemberCompletedEventHandler gd;

        private LockMemberCompletedEventHandler ge;

        private ChangeMemberInfoCompletedEventHandler gf;

        private ChangeMemberDepartmentCompletedEventHandler gg;

        private AutoUpdateCompletedEventHandler gh;

        private GetForgetPassWordTenantInfo4JsonCompletedEventHandler gi;

        private GetForgetPassWordTenantInfoEmail4JsonCompletedEventHandler gj;

        private GetMemberListAllCompletedEventHandler gk;

        private GetMemberListAll4JsonCompletedEventHandler gl;

        private SetMemberShareExWinnerCompletedEventHandler gm;

        private SetMemberUploadExWinnerCompletedEventHandler gn;

        private GetBoolShareExWinnerByMemberIDCompletedEventHandler go;
    }
}
