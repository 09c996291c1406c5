/*
 * Declares completion events on the SOAP client proxy class, one for each supplier, discount, file
 * and table operation, each typed by its own CompletedEventHandler delegate. This part only holds
 * the subscriber lists and contains no code that raises any event. Handlers are added with += and
 * removed with -=, and an event stays null until something subscribes.
 */
namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
public event UpdateSupplierCompletedEventHandler UpdateSupplierCompleted;

public event GetSupplierListCompletedEventHandler GetSupplierListCompleted;

public event GetSupplierDiscountListCompletedEventHandler GetSupplierDiscountListCompleted;

public event GetSupplierDiscountListOptionCompletedEventHandler GetSupplierDiscountListOptionCompleted;

/// <summary>
/// This is a separate event from GetSupplierDiscountListCompleted, so a handler attached to one is
/// never notified through the other.
/// </summary>
public event GetSupplierDiscountList2CompletedEventHandler GetSupplierDiscountList2Completed;

public event HasSupplierManufacturerDiscountCompletedEventHandler HasSupplierManufacturerDiscountCompleted;

public event UpdateSupplierManufacturerDiscountCompletedEventHandler UpdateSupplierManufacturerDiscountCompleted;

public event HasSupplierClassDiscountCompletedEventHandler HasSupplierClassDiscountCompleted;

public event UpdateSupplierClassDiscountCompletedEventHandler UpdateSupplierClassDiscountCompleted;

public event GetClassDiscountCompletedEventHandler GetClassDiscountCompleted;

public event DeleteMySupplierDiscountCompletedEventHandler DeleteMySupplierDiscountCompleted;

public event GetClassDiscount4PageCompletedEventHandler GetClassDiscount4PageCompleted;

public event InsertDiscountCompletedEventHandler InsertDiscountCompleted;

/// <summary>
/// InsertDiscount2Completed and InsertDiscountCompleted keep separate subscriber lists, so a
/// handler must be attached to each event it should receive.
/// </summary>
public event InsertDiscount2CompletedEventHandler InsertDiscount2Completed;

public event GetPublicClassDiscountALLCompletedEventHandler GetPublicClassDiscountALLCompleted;

public event GetPublicManufacturerDiscountALLCompletedEventHandler GetPublicManufacturerDiscountALLCompleted;

public event GetPublicDiscountALLByTimeCompletedEventHandler GetPublicDiscountALLByTimeCompleted;

public event DeleteDiscountBySupplierCompletedEventHandler DeleteDiscountBySupplierCompleted;

/// <summary>
/// This JSON-named event is distinct from DeleteDiscountBySupplierCompleted, and subscribing to
/// either one does not register a handler on the other.
/// </summary>
public event DeleteDiscountBySupplierJsonCompletedEventHandler DeleteDiscountBySupplierJsonCompleted;

public event GetInitDataListCompletedEventHandler GetInitDataListCompleted;

public event GetBinaryFileCompletedEventHandler GetBinaryFileCompleted;

public event GetFileListCompletedEventHandler GetFileListCompleted;

public event UpdateDataTableCompletedEventHandler UpdateDataTableCompleted;

public event GetTableStructureCompletedEventHandler GetTableStructureCompleted;

public event BuildIndexDBCompletedEventHandler BuildIndexDBCompleted;

/// <summary>
/// Like every event in this class, this one has no subscribers until a handler is attached.
/// </summary>
public event GetUploadFileListCompletedEventHandler GetUploadFileListCompleted;
}
}
