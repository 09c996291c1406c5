/*
 * Declares the completion events the DataService SOAP client exposes for category-append values,
 * factory products, winner projects, project info, manufacturer lists and factory cabinets. Each
 * event has its own delegate type, so a handler receives the completion arguments of that one
 * operation.
 */
namespace Velnera.Common.DataWS {
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// As a field-like event, each of these stays null until a handler subscribes, so code that
        /// raises one must check for null first.
        /// </summary>
        public event DeleteCategoryAppendCompletedEventHandler DeleteCategoryAppendCompleted;
        
        public event InsertCategoryAppendValueCompletedEventHandler InsertCategoryAppendValueCompleted;
        
        public event InsertCategoryAppendValuesCompletedEventHandler InsertCategoryAppendValuesCompleted;
        
        public event DeleteCategoryAppendValueCompletedEventHandler DeleteCategoryAppendValueCompleted;
        
        public event GetFactoryProductAllModelAndProducerCompletedEventHandler GetFactoryProductAllModelAndProducerCompleted;
        
        public event GetFactoryProductCountCompletedEventHandler GetFactoryProductCountCompleted;
        
        public event InsertFactoryProductCompletedEventHandler InsertFactoryProductCompleted;
        
        /// <summary>
        /// InsertFactoryProducts2 and InsertFactoryProducts3 each have their own delegate type,
        /// distinct from the one behind InsertFactoryProductsCompleted, so each needs its own
        /// subscription.
        /// </summary>
        public event InsertFactoryProducts2CompletedEventHandler InsertFactoryProducts2Completed;
        
        public event InsertFactoryProducts3CompletedEventHandler InsertFactoryProducts3Completed;
        
        public event ExistWinnerProjectsCompletedEventHandler ExistWinnerProjectsCompleted;
        
        public event GetWinnerProjectsCompletedEventHandler GetWinnerProjectsCompleted;
        
        public event GetPageFactoryProductsCompletedEventHandler GetPageFactoryProductsCompleted;
        
        public event InsertFactoryProductsCompletedEventHandler InsertFactoryProductsCompleted;
        
        public event UpdateFactoryProductCompletedEventHandler UpdateFactoryProductCompleted;
        
        public event UpdateFactoryProductPriceCompletedEventHandler UpdateFactoryProductPriceCompleted;
        
        public event UpdateProjectInfoCompletedEventHandler UpdateProjectInfoCompleted;
        
        public event ExistProjectInfoCompletedEventHandler ExistProjectInfoCompleted;

        public event ShowHideFactoryProductCompletedEventHandler ShowHideFactoryProductCompleted;
        
        public event DeleteFactoryProductCompletedEventHandler DeleteFactoryProductCompleted;
        
        /// <summary>
        /// The two manufacturer-list events are separate, so a handler on one is not told when the
        /// other completes.
        /// </summary>
        public event GetMyManufacturerListCompletedEventHandler GetMyManufacturerListCompleted;
        
        public event GetMyManufacturerListByMPCompletedEventHandler GetMyManufacturerListByMPCompleted;
        
        /// <summary>
        /// The cabinet events follow the same per-operation pattern as the factory-product events
        /// above.
        /// </summary>
        public event GetPageFactoryCabinetCompletedEventHandler GetPageFactoryCabinetCompleted;
        
        public event GetFactoryCabinetOne2CompletedEventHandler GetFactoryCabinetOne2Completed;
        
        public event GetCabinetManufacturesCompletedEventHandler GetCabinetManufacturesCompleted;
        
        public event GetFactoryCabinetCountCompletedEventHandler GetFactoryCabinetCountCompleted;
        
        public event InsertFactoryCabinetCompletedEventHandler InsertFactoryCabinetCompleted;
    }
}
