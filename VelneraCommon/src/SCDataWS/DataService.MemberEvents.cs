#pragma warning disable 1591

namespace Velnera.Common.SCDataWS {
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// These accessors use plain += and -=, not the lock-free update of field-like events, so
        /// handlers attached or removed from two threads at once can be lost.
        /// </summary>
        public event GetLogsList4JsonByQuery2CompletedEventHandler GetLogsList4JsonByQuery2Completed {
            add {
                this.bl += value;
            }
            remove {
                this.bl -= value;
            }
        }
        
        /// <summary>
        /// Attaching the same handler twice makes it run twice; one removal takes out only the last
        /// copy.
        /// </summary>
        public event GetMemberList4JsonCompletedEventHandler GetMemberList4JsonCompleted {
            add {
                this.bm += value;
            }
            remove {
                this.bm -= value;
            }
        }
        
        /// <summary>
        /// Removing a handler that was never attached changes nothing and throws nothing.
        /// </summary>
        public event InsertUserInfoCollectCompletedEventHandler InsertUserInfoCollectCompleted {
            add {
                this.bn += value;
            }
            remove {
                this.bn -= value;
            }
        }
        
        public event InsertUserInfoCollect4JsonCompletedEventHandler InsertUserInfoCollect4JsonCompleted {
            add {
                this.bo += value;
            }
            remove {
                this.bo -= value;
            }
        }
        
        public event InsertBugInfoCollectCompletedEventHandler InsertBugInfoCollectCompleted {
            add {
                this.bp += value;
            }
            remove {
                this.bp -= value;
            }
        }
        
        public event InsertBugInfoCollect4JsonCompletedEventHandler InsertBugInfoCollect4JsonCompleted {
            add {
                this.bq += value;
            }
            remove {
                this.bq -= value;
            }
        }
        
        public event GetMyRealTimeDataCompletedEventHandler GetMyRealTimeDataCompleted {
            add {
                this.br += value;
            }
            remove {
                this.br -= value;
            }
        }
        
        /// <summary>
        /// A handler attached after a call has completed does not see that completion; the field
        /// holds handlers only, no earlier results.
        /// </summary>
        public event SendMessageCompletedEventHandler SendMessageCompleted {
            add {
                this.bs += value;
            }
            remove {
                this.bs -= value;
            }
        }
        
        public event GetMemberList2CompletedEventHandler GetMemberList2Completed {
            add {
                this.bt += value;
            }
            remove {
                this.bt -= value;
            }
        }
        
        public event GetMemberListAllCompletedEventHandler GetMemberListAllCompleted {
            add {
                this.bu += value;
            }
            remove {
                this.bu -= value;
            }
        }
        
        public event GetMemberListAll4JsonCompletedEventHandler GetMemberListAll4JsonCompleted {
            add {
                this.bv += value;
            }
            remove {
                this.bv -= value;
            }
        }
        
        public event GetTenantUsers4JsonCompletedEventHandler GetTenantUsers4JsonCompleted {
            add {
                this.bw += value;
            }
            remove {
                this.bw -= value;
            }
        }
        
        public event GetTreeInfo4JsonCompletedEventHandler GetTreeInfo4JsonCompleted {
            add {
                this.bx += value;
            }
            remove {
                this.bx -= value;
            }
        }
        
        /// <summary>
        /// Handlers run in the order they were attached; one that throws stops the handlers after
        /// it from running.
        /// </summary>
        public event GetDepartmentPersonListCompletedEventHandler GetDepartmentPersonListCompleted {
            add {
                this.bz += value;
            }
            remove {
                this.bz -= value;
            }
        }
        
        public event GetDepartmentPersonListIDCompletedEventHandler GetDepartmentPersonListIDCompleted {
            add {
                this.ca += value;
            }
            remove {
                this.ca -= value;
            }
        }
        
        public event GetMemberLockList4JsonCompletedEventHandler GetMemberLockList4JsonCompleted {
            add {
                this.cb += value;
            }
            remove {
                this.cb -= value;
            }
        }
        
        public event GetMemberList2_XmlCompletedEventHandler GetMemberList2_XmlCompleted {
            add {
                this.cc += value;
            }
            remove {
                this.cc -= value;
            }
        }
        
        public event GetMemberRoleList4JsonCompletedEventHandler GetMemberRoleList4JsonCompleted {
            // The field keeps a reference to each attached handler, so a subscriber stays
            // reachable as long as this DataService does; detach handlers that are no longer
            // wanted.
            add {
                this.cd += value;
            }
            remove {
                this.cd -= value;
            }
        }
        
        public event GetMemberDepartmentRoleList4JsonCompletedEventHandler GetMemberDepartmentRoleList4JsonCompleted {
            add {
                this.ce += value;
            }
            remove {
                this.ce -= value;
            }
        }
        
        /// <summary>
        /// The event and its private backing field must have the same delegate type; these
        /// accessors are the only way outside code reaches the field.
        /// </summary>
        public event GetDepartmentListCompletedEventHandler GetDepartmentListCompleted {
            add {
                this.cf += value;
            }
            remove {
                this.cf -= value;
            }
        }
        
        public event GetDepartmentList4JsonCompletedEventHandler GetDepartmentList4JsonCompleted {
            add {
                this.cg += value;
            }
            remove {
                this.cg -= value;
            }
        }
        
        public event GetDepartmentList_XmlCompletedEventHandler GetDepartmentList_XmlCompleted {
            add {
                this.ch += value;
            }
            remove {
                this.ch -= value;
            }
        }
        
        public event InsertDepartmentCompletedEventHandler InsertDepartmentCompleted {
            add {
                this.ci += value;
            }
            remove {
                this.ci -= value;
            }
        }
        
        public event InsertDepartment4JsonCompletedEventHandler InsertDepartment4JsonCompleted {
            add {
                this.cj += value;
            }
            remove {
                this.cj -= value;
            }
        }
        
        public event UpdateDepartmentCompletedEventHandler UpdateDepartmentCompleted {
            add {
                this.ck += value;
            }
            remove {
                this.ck -= value;
            }
        }
        
        public event UpdateDepartment4JsonCompletedEventHandler UpdateDepartment4JsonCompleted {
            add {
                this.cl += value;
            }
            remove {
                this.cl -= value;
            }
        }
    }
}
#pragma warning restore 1591
