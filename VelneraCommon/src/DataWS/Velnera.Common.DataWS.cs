/*
 * Declares public events on a SOAP-over-HTTP client class, which callers subscribe to for notices
 * that data-service operations have completed. The class is partial and derives from
 * SoapHttpClientProtocol, so the endpoint URL, credentials and the sending of requests come from
 * that base class. These declarations only add subscription points. Every event is typed by its
 * own delegate named after the operation.
 */
namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// A field-like event stays null until a handler is added, so code that raises it must
        /// check for null or it will fail when nobody has subscribed.
        /// </summary>
        public event GetClassFileCompletedEventHandler GetClassFileCompleted;
        
        public event UpdateProductIssueDateCompletedEventHandler UpdateProductIssueDateCompleted;
        
        /// <summary>
        /// This is separate from DeleteClassCacheCompleted below. Each event has its own delegate
        /// type, so a handler added to one is not run for the other.
        /// </summary>
        public event DeleteClassCache2CompletedEventHandler DeleteClassCache2Completed;
        
        public event DeleteClassCacheCompletedEventHandler DeleteClassCacheCompleted;
        
        public event GetVisitCount4ClassAndManufacturerCompletedEventHandler GetVisitCount4ClassAndManufacturerCompleted;
        
        /// <summary>
        /// The 4Json events are distinct from their plain counterparts, so subscribing to one does
        /// not subscribe to the other.
        /// </summary>
        public event GetVisitCount4ClassAndManufacturer4JsonCompletedEventHandler GetVisitCount4ClassAndManufacturer4JsonCompleted;
        
        public event GetMyVisitCount4ClassAndManufacturerCompletedEventHandler GetMyVisitCount4ClassAndManufacturerCompleted;
        
        public event GetMyVisitCount4ClassAndManufacturer4JsonCompletedEventHandler GetMyVisitCount4ClassAndManufacturer4JsonCompleted;
        
        public event DownloadWinnerFileAndTypeCompletedEventHandler DownloadWinnerFileAndTypeCompleted;
        
        public event DownloadImportMyProductFileCompletedEventHandler DownloadImportMyProductFileCompleted;
        
        public event DownloadWinnerFileOrTemplateCompletedEventHandler DownloadWinnerFileOrTemplateCompleted;
        
        public event DeleteProjectsCompletedEventHandler DeleteProjectsCompleted;
        
        public event DeleteWinnerFileCompletedEventHandler DeleteWinnerFileCompleted;
        
        public event GetDsBySqlCompletedEventHandler GetDsBySqlCompleted;
        
        public event GetDsCountBySqlCompletedEventHandler GetDsCountBySqlCompleted;
        
        public event GetDsBySql4JsonCompletedEventHandler GetDsBySql4JsonCompleted;
        
        public event GetInitDataList4JsonCompletedEventHandler GetInitDataList4JsonCompleted;
        
        public event GetProductDynamicData4JsonCompletedEventHandler GetProductDynamicData4JsonCompleted;
        
        public event GetPageProductListFromIndex4JsonCompletedEventHandler GetPageProductListFromIndex4JsonCompleted;
        
        public event GetPageProductListFromIndex4Json2CompletedEventHandler GetPageProductListFromIndex4Json2Completed;
        
        public event GetPageProductListFromIndex4Json24UGCCompletedEventHandler GetPageProductListFromIndex4Json24UGCCompleted;
        
        public event GetPageProductListCountFromIndex4JsonCompletedEventHandler GetPageProductListCountFromIndex4JsonCompleted;
        
        public event GetClassList24JsonCompletedEventHandler GetClassList24JsonCompleted;
        
        /// <summary>
        /// Like all these events, this one is multicast: several handlers may be added, and they
        /// run in the order they were added when it is raised.
        /// </summary>
        public event GetClassListAll4JsonCompletedEventHandler GetClassListAll4JsonCompleted;
    }
}
