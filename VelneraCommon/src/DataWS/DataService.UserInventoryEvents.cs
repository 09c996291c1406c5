/*
 * Declares public events on the DataService SOAP client proxy, which derives from
 * SoapHttpClientProtocol, for statistics, logs, price votes, system users, factory inventory and
 * factory product pages. Being partial, these members join the rest of the DataService class.
 * Callers subscribe handlers of the matching delegate types to these events.
 */
namespace Velnera.Common.DataWS
{
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each field-like event is null until a handler is added. Its add and remove accessors are
        /// generated by the compiler, so handlers can be attached or detached from any thread
        /// without explicit locking.
        /// </summary>
        public event GetPraise4ManufacturerStatisticsListCompletedEventHandler GetPraise4ManufacturerStatisticsListCompleted;
        
        /// <summary>
        /// The 4Json variant has its own event, separate from the plain list event above, so a
        /// handler on one is never invoked through the other.
        /// </summary>
        public event GetPraise4ManufacturerStatisticsList4JsonCompletedEventHandler GetPraise4ManufacturerStatisticsList4JsonCompleted;
        
        public event GetPraise4ClassStatisticsListCompletedEventHandler GetPraise4ClassStatisticsListCompleted;
        
        public event GetPraise4ClassStatisticsList4JsonCompletedEventHandler GetPraise4ClassStatisticsList4JsonCompleted;
        
        public event GetLogsList4JsonByQuery2CompletedEventHandler GetLogsList4JsonByQuery2Completed;
        
        public event InsertPriceVoteCompletedEventHandler InsertPriceVoteCompleted;
        
        public event GetPriceVoteStatisticsCompletedEventHandler GetPriceVoteStatisticsCompleted;
        
        /// <summary>
        /// The DS statistics variant keeps a subscriber list apart from
        /// GetPriceVoteStatisticsCompleted.
        /// </summary>
        public event GetPriceVoteStatisticsDSCompletedEventHandler GetPriceVoteStatisticsDSCompleted;
        
        public event GetSysUserCompletedEventHandler GetSysUserCompleted;
        
        /// <summary>
        /// Password updates are raised apart from UpdateSysUserCompleted.
        /// </summary>
        public event UpdateSysUserPasswordCompletedEventHandler UpdateSysUserPasswordCompleted;
        
        public event GetSysUserListCountCompletedEventHandler GetSysUserListCountCompleted;
        
        public event GetSysUserListByPageCompletedEventHandler GetSysUserListByPageCompleted;
        
        public event DeleteSysUserCompletedEventHandler DeleteSysUserCompleted;
        
        public event InsertSysUserCompletedEventHandler InsertSysUserCompleted;
        
        public event UpdateSysUserCompletedEventHandler UpdateSysUserCompleted;
        
        public event UpdateSysUserDatasCompletedEventHandler UpdateSysUserDatasCompleted;
        
        public event InsertFactoryInventoryCompletedEventHandler InsertFactoryInventoryCompleted;
        
        public event UpdateFactoryInventoryCompletedEventHandler UpdateFactoryInventoryCompleted;
        
        public event DeleteFactoryInventoryCompletedEventHandler DeleteFactoryInventoryCompleted;
        
        public event GetFactoryInventoryListByPageCompletedEventHandler GetFactoryInventoryListByPageCompleted;
        
        public event GetFactoryInventoryListCountCompletedEventHandler GetFactoryInventoryListCountCompleted;
        
        public event GetFactoryInventoryByProductIdCompletedEventHandler GetFactoryInventoryByProductIdCompleted;
        
        public event UpdateFactoryInventoryByProductIdCompletedEventHandler UpdateFactoryInventoryByProductIdCompleted;
        
        /// <summary>
        /// The IsExact page query has its own event, distinct from GetPageFactoryProductCompleted
        /// below.
        /// </summary>
        public event GetPageFactoryProductIsExactCompletedEventHandler GetPageFactoryProductIsExactCompleted;
        
        public event GetPageFactoryProductCompletedEventHandler GetPageFactoryProductCompleted;
    }
}
