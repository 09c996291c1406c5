namespace Velnera.Common.SCDataWS {

    /// <summary>Backing fields of the events that are declared with add/remove accessors.</summary>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Each field holds the handler list of one Completed event, reached only through that
        /// event's add and remove accessors. It stays null until the first handler attaches and
        /// becomes null again when the last one is removed, so anything that invokes it must check
        /// for null first.
        /// </summary>
        private GetLogsList4JsonByQuery2CompletedEventHandler bl;

        private GetMemberList4JsonCompletedEventHandler bm;

        private InsertUserInfoCollectCompletedEventHandler bn;

        private InsertUserInfoCollect4JsonCompletedEventHandler bo;

        private InsertBugInfoCollectCompletedEventHandler bp;

        private InsertBugInfoCollect4JsonCompletedEventHandler bq;

        private GetMyRealTimeDataCompletedEventHandler br;

        private SendMessageCompletedEventHandler bs;

        private GetMemberList2CompletedEventHandler bt;

        private GetMemberListAllCompletedEventHandler bu;

        private GetMemberListAll4JsonCompletedEventHandler bv;

        private GetTenantUsers4JsonCompletedEventHandler bw;

        private GetTreeInfo4JsonCompletedEventHandler bx;

        private GetDepartmentPersonListCompletedEventHandler bz;

        private GetDepartmentPersonListIDCompletedEventHandler ca;

        private GetMemberLockList4JsonCompletedEventHandler cb;

        private GetMemberList2_XmlCompletedEventHandler cc;

        private GetMemberRoleList4JsonCompletedEventHandler cd;

        private GetMemberDepartmentRoleList4JsonCompletedEventHandler ce;

        private GetDepartmentListCompletedEventHandler cf;

        private GetDepartmentList4JsonCompletedEventHandler cg;

        private GetDepartmentList_XmlCompletedEventHandler ch;

        private InsertDepartmentCompletedEventHandler ci;

        private InsertDepartment4JsonCompletedEventHandler cj;

        private UpdateDepartmentCompletedEventHandler ck;

        private UpdateDepartment4JsonCompletedEventHandler cl;
    }
}
