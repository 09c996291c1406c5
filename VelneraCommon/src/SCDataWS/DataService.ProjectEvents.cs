/*
 * Declares the completion events of a partial SOAP web-service client proxy built on
 * SoapHttpClientProtocol, one public event for each service operation on departments, project
 * trees, tree assignments and projects. Each event has its own delegate type, so a subscriber's
 * handler must match the signature of that operation's delegate. The events carry no data beyond
 * their subscriber lists, and nothing here raises them.
 */
namespace Velnera.Common.SCDataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public event DeleteDepartmentCompletedEventHandler DeleteDepartmentCompleted;
        
        public event MoveDepartmentCompletedEventHandler MoveDepartmentCompleted;
        
        public event GetProjectTreeListCompletedEventHandler GetProjectTreeListCompleted;
        
        public event GetProjectTreeSubListCompletedEventHandler GetProjectTreeSubListCompleted;
        
        public event InsertProjectTreeCompletedEventHandler InsertProjectTreeCompleted;
        
        public event UpdateProjectTreeCompletedEventHandler UpdateProjectTreeCompleted;
        
        public event UpdateProjectTreePriceCompletedEventHandler UpdateProjectTreePriceCompleted;
        
        public event DeleteProjectTreeCompletedEventHandler DeleteProjectTreeCompleted;
        
        public event MoveProjectTreeCompletedEventHandler MoveProjectTreeCompleted;
        
        public event GetProjectTreeAssignListCompletedEventHandler GetProjectTreeAssignListCompleted;
        
        /// <summary>
        /// The single-executor and multi-executor updates are separate events, so a handler
        /// attached to one is not called for the other.
        /// </summary>
        public event UpdateProjectTreeAssignExecutorCompletedEventHandler UpdateProjectTreeAssignExecutorCompleted;
        
        public event UpdateProjectTreeAssignExecutorsCompletedEventHandler UpdateProjectTreeAssignExecutorsCompleted;
        
        public event UpdateProjectTreeAssignPlanFinishTimeCompletedEventHandler UpdateProjectTreeAssignPlanFinishTimeCompleted;
        
        public event UpdateProjectTreeAssignRemarkCompletedEventHandler UpdateProjectTreeAssignRemarkCompleted;
        
        /// <summary>
        /// The list and its count have separate events, and a handler on one receives nothing from
        /// the other.
        /// </summary>
        public event GetProjectsListCompletedEventHandler GetProjectsListCompleted;
        
        public event GetProjectsListCountCompletedEventHandler GetProjectsListCountCompleted;
        
        public event GetOneProjectCompletedEventHandler GetOneProjectCompleted;
        
        public event InsertProjectsCompletedEventHandler InsertProjectsCompleted;
        
        public event UpdateProjectsCompletedEventHandler UpdateProjectsCompleted;
        
        public event ChangeProjectsStatusCompletedEventHandler ChangeProjectsStatusCompleted;
        
        public event InsertProjectsTrackCompletedEventHandler InsertProjectsTrackCompleted;
        
        public event DeleteProjectsTrackCompletedEventHandler DeleteProjectsTrackCompleted;
        
        /// <summary>
        /// Recycle-bin delete-or-restore and outright project deletion are distinct events with
        /// distinct handler types.
        /// </summary>
        public event DeleteOrRestoreProjectsRecycleBinCompletedEventHandler DeleteOrRestoreProjectsRecycleBinCompleted;
        
        public event DeleteProjectsCompletedEventHandler DeleteProjectsCompleted;
        
        public event GetProjectNameCompletedEventHandler GetProjectNameCompleted;
        
        /// <summary>
        /// Adding the same handler twice makes it run twice per raise, and each -= removes one
        /// copy.
        /// </summary>
        public event CopyProjectCompletedEventHandler CopyProjectCompleted;
    }
}
