/*
 * Declares the completion events of a SOAP client proxy derived from SoapHttpClientProtocol, one
 * for each web service operation, such as tenant info lookup, ticket validation, server time and
 * member listing, import and editing. Each event has explicit add and remove accessors that apply
 * += and -= to a member set aside for that event alone. No two events share a member. The class is
 * partial, and this part holds only these event accessors.
 */
namespace Velnera.Common.SCAuthWS {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class AuthService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetTenantInfoCompletedEventHandler GetTenantInfoCompleted {
            // Subscribing applies += to fn. The remove accessor below must name the same member,
            // or unsubscribing would leave the handler in place.
            add { this.fn += value; }
            // Unsubscribing applies -= to fn, the member the add accessor used.
            remove { this.fn -= value; }
        }
        
        /// <remarks/>
        public event UpdateTenantInfoCompletedEventHandler UpdateTenantInfoCompleted {
            // UpdateTenantInfoCompleted uses fo, so its subscribers are kept apart from those of
            // GetTenantInfoCompleted in fn.
            add { this.fo += value; }
            remove { this.fo -= value; }
        }
        
        /// <remarks/>
        public event IsTicketValidCompletedEventHandler IsTicketValidCompleted {
            // IsTicketValidCompleted keeps its subscribers in fp, apart from the two tenant events
            // above.
            add { this.fp += value; }
            remove { this.fp -= value; }
        }
        
        /// <remarks/>
        public event GetServerTimeCompletedEventHandler GetServerTimeCompleted {
            add { this.fq += value; }
            remove { this.fq -= value; }
        }
        
        /// <remarks/>
        public event GetMemberListCompletedEventHandler GetMemberListCompleted {
            add { this.fr += value; }
            remove { this.fr -= value; }
        }
        
        /// <remarks/>
        public event GetMemberList4JsonCompletedEventHandler GetMemberList4JsonCompleted {
            // The 4Json variant has its own event and member, ft, separate from fr used by
            // GetMemberListCompleted. A caller interested in both operations must subscribe to
            // each.
            add { this.ft += value; }
            remove { this.ft -= value; }
        }
        
        /// <remarks/>
        public event GetMemberListCountCompletedEventHandler GetMemberListCountCompleted {
            add { this.fu += value; }
            remove { this.fu -= value; }
        }
        
        /// <remarks/>
        public event GetOneMemberCompletedEventHandler GetOneMemberCompleted {
            // GetOneMemberCompleted uses fv, and its 4Json counterpart below uses fw.
            add { this.fv += value; }
            remove { this.fv -= value; }
        }
        
        /// <remarks/>
        public event GetOneMember4JsonCompletedEventHandler GetOneMember4JsonCompleted {
            add { this.fw += value; }
            remove { this.fw -= value; }
        }
        
        /// <remarks/>
        public event CheckMemberSameEmailCompletedEventHandler CheckMemberSameEmailCompleted {
            add { this.fx += value; }
            remove { this.fx -= value; }
        }
        
        /// <remarks/>
        public event ImportMembersCompletedEventHandler ImportMembersCompleted {
            add { this.fy += value; }
            remove { this.fy -= value; }
        }
        
        /// <remarks/>
        public event InsertMemberCompletedEventHandler InsertMemberCompleted {
            add { this.fz += value; }
            remove { this.fz -= value; }
        }
        
        /// <remarks/>
        public event InsertMember4JsonCompletedEventHandler InsertMember4JsonCompleted {
            // InsertMember4JsonCompleted likewise uses ga rather than fz, which
            // InsertMemberCompleted uses.
            add { this.ga += value; }
            remove { this.ga -= value; }
        }
        
        /// <remarks/>
        public event UpdateMemberCompletedEventHandler UpdateMemberCompleted {
            add { this.gb += value; }
            remove { this.gb -= value; }
        }
        
        /// <remarks/>
        public event UpdateMember4JsonCompletedEventHandler UpdateMember4JsonCompleted {
            // UpdateMember4JsonCompleted uses gc, apart from gb used by UpdateMemberCompleted.
            add { this.gc += value; }
            remove { this.gc -= value; }
        }
        
        /// <remarks/>
        public event DeleteMemberCompletedEventHandler DeleteMemberCompleted {
            add { this.gd += value; }
            remove { this.gd -= value; }
        }
        
        /// <remarks/>
        public event LockMemberCompletedEventHandler LockMemberCompleted {
            add { this.ge += value; }
            remove { this.ge -= value; }
        }
        
        /// <remarks/>
        public event ChangeMemberInfoCompletedEventHandler ChangeMemberInfoCompleted {
            add { this.gf += value; }
            remove { this.gf -= value; }
        }
        
        /// <remarks/>
        public event ChangeMemberDepartmentCompletedEventHandler ChangeMemberDepartmentCompleted {
            // ChangeMemberDepartmentCompleted uses gg, distinct from gf used by
            // ChangeMemberInfoCompleted, although both operations change member data.
            add { this.gg += value; }
            remove { this.gg -= value; }
        }
        
        /// <remarks/>
        public event AutoUpdateCompletedEventHandler AutoUpdateCompleted {
            add { this.gh += value; }
            remove { this.gh -= value; }
        }
        
        /// <remarks/>
        public event GetForgetPassWordTenantInfo4JsonCompletedEventHandler GetForgetPassWordTenantInfo4JsonCompleted {
            add { this.gi += value; }
            remove { this.gi -= value; }
        }
        
        /// <remarks/>
        public event GetForgetPassWordTenantInfoEmail4JsonCompletedEventHandler GetForgetPassWordTenantInfoEmail4JsonCompleted {
            // The email variant of the forgotten-password lookup uses gj, separate from gi, which
            // the variant above uses.
            add { this.gj += value; }
            remove { this.gj -= value; }
        }
        
        /// <remarks/>
        public event GetMemberListAllCompletedEventHandler GetMemberListAllCompleted {
            add { this.gk += value; }
            remove { this.gk -= value; }
        }
        
        /// <remarks/>
        public event GetMemberListAll4JsonCompletedEventHandler GetMemberListAll4JsonCompleted {
            // GetMemberListAll4JsonCompleted uses gl, apart from gk used by
            // GetMemberListAllCompleted.
            add { this.gl += value; }
            remove { this.gl -= value; }
        }
        
        /// <remarks/>
        public event SetMemberShareExWinnerCompletedEventHandler SetMemberShareExWinnerCompleted {
            add { this.gm += value; }
            remove { this.gm -= value; }
        }
        
        /// <remarks/>
        public event SetMemberUploadExWinnerCompletedEventHandler SetMemberUploadExWinnerCompleted {
            // The upload setter's event uses gn, while the share setter above uses gm.
            add { this.gn += value; }
            remove { this.gn -= value; }
        }
        
        /// <remarks/>
        public event GetBoolShareExWinnerByMemberIDCompletedEventHandler GetBoolShareExWinnerByMemberIDCompleted {
            // The last event follows the same pattern. An event added for a new operation needs
            // its own member, named by both its add and its remove accessor.
            add { this.go += value; }
            remove { this.go -= value; }
        }
    }
}
