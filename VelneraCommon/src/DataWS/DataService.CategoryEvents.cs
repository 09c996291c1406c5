/*
 * Lets callers subscribe to and unsubscribe from completion events on the DataService SOAP client
 * proxy, one event per product, price, appendix or category operation. Each event has explicit add
 * and remove accessors that keep its subscribers in a private multicast delegate field of this
 * partial class, a separate field per event. The accessors only change subscriptions; they never
 * call a handler.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Velnera.Common.DataWS
{
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscribing combines the handler into bj with Delegate.Combine: adding null leaves bj
        /// unchanged, and a handler added twice is called twice.
        /// </summary>
        public event GetData4ReplaceProductCompletedEventHandler GetData4ReplaceProductCompleted {
            add { bj += value; }
            // Unsubscribing removes only the last matching occurrence of the handler, so one of
            // two identical subscriptions survives. Removing a handler that was never added leaves
            // bj unchanged, and removing the only remaining one sets bj to null.
            remove { bj -= value; }
        }
        
        /// <summary>
        /// Stores into bk, not bj, so handlers for GetData4ReplaceProduct and
        /// GetData4ReplaceProduct2 never share a subscriber list even though the names are close.
        /// </summary>
        public event GetData4ReplaceProduct2CompletedEventHandler GetData4ReplaceProduct2Completed {
            add { bk += value; }
            remove { bk -= value; }
        }
        
        public event GetProductAndAppendixCompletedEventHandler GetProductAndAppendixCompleted {
            add { bl += value; }
            remove { bl -= value; }
        }
        
        /// <summary>
        /// GetProductAndAppendixs uses bm and GetProductAndAppendix uses bl, so the singular and
        /// plural names are separate events.
        /// </summary>
        public event GetProductAndAppendixsCompletedEventHandler GetProductAndAppendixsCompleted {
            add { bm += value; }
            remove { bm -= value; }
        }
        
        public event GetProductAndAppendixByIDCompletedEventHandler GetProductAndAppendixByIDCompleted {
            add { bn += value; }
            remove { bn -= value; }
        }
        
        public event GetForceAppendixListCompletedEventHandler GetForceAppendixListCompleted {
            add { bo += value; }
            remove { bo -= value; }
        }
        
        public event GetReplaceProductListCompletedEventHandler GetReplaceProductListCompleted {
            add { bp += value; }
            remove { bp -= value; }
        }
        
        /// <summary>
        /// Handlers for the update events (price, appendix, name, custom ID relations) are held in
        /// bq through bu, in the order these events are declared.
        /// </summary>
        public event UpdatePriceCompletedEventHandler UpdatePriceCompleted {
            add { bq += value; }
            remove { bq -= value; }
        }
        
        public event UpdateProductAppendixCompletedEventHandler UpdateProductAppendixCompleted {
            add { br += value; }
            remove { br -= value; }
        }
        
        public event UpdateAppendixPriceCompletedEventHandler UpdateAppendixPriceCompleted {
            add { bs += value; }
            remove { bs -= value; }
        }
        
        public event UpdateProductNameCompletedEventHandler UpdateProductNameCompleted {
            add { bt += value; }
            remove { bt -= value; }
        }
        
        public event UpdateCustomIDRelationsCompletedEventHandler UpdateCustomIDRelationsCompleted {
            add { bu += value; }
            remove { bu -= value; }
        }
        
        /// <summary>
        /// The same add and remove pattern holds for every event below. Only the delegate type and
        /// the backing field differ, so a new event needs both its own field and its own accessor
        /// pair.
        /// </summary>
        public event GetProductIDCompletedEventHandler GetProductIDCompleted {
            add { bv += value; }
            remove { bv -= value; }
        }
        
        public event GetCategoryLastModifyTimeListAllCompletedEventHandler GetCategoryLastModifyTimeListAllCompleted {
            add { bw += value; }
            remove { bw -= value; }
        }
        
        public event GetCategoryListCompletedEventHandler GetCategoryListCompleted {
            add { bx += value; }
            remove { bx -= value; }
        }
        
        /// <summary>
        /// The child-list event is kept in bz.
        /// </summary>
        public event GetCategoryChildListCompletedEventHandler GetCategoryChildListCompleted {
            add { bz += value; }
            remove { bz -= value; }
        }
        
        public event GetCategoryListByParentIDCompletedEventHandler GetCategoryListByParentIDCompleted {
            add { ca += value; }
            remove { ca -= value; }
        }
        
        public event GetCategoryCompletedEventHandler GetCategoryCompleted {
            add { cb += value; }
            remove { cb -= value; }
        }
        
        public event GetCategoryByNameCompletedEventHandler GetCategoryByNameCompleted {
            add { cc += value; }
            remove { cc -= value; }
        }
        
        public event GetCategoryAppendListCompletedEventHandler GetCategoryAppendListCompleted {
            add { cd += value; }
            remove { cd -= value; }
        }
        
        public event GetCategoryAppendCompletedEventHandler GetCategoryAppendCompleted {
            add { ce += value; }
            remove { ce -= value; }
        }
        
        public event GetCategoryAppendAndValueCompletedEventHandler GetCategoryAppendAndValueCompleted {
            add { cf += value; }
            remove { cf -= value; }
        }
        
        public event GetCategoryAppendValueCompletedEventHandler GetCategoryAppendValueCompleted {
            add { cg += value; }
            remove { cg -= value; }
        }
        
        /// <summary>
        /// Query results notify through ch, which is separate from cb, the field for the
        /// single-category lookup.
        /// </summary>
        public event GetCategoryListByQueryCompletedEventHandler GetCategoryListByQueryCompleted {
            add { ch += value; }
            remove { ch -= value; }
        }
        
        public event InsertCategoryAppendCompletedEventHandler InsertCategoryAppendCompleted {
            add { ci += value; }
            remove { ci -= value; }
        }
        
        /// <summary>
        /// Each accessor pair reads and writes its own field only, so subscriptions to one event
        /// never affect another.
        /// </summary>
        public event UpdateCategoryAppendCompletedEventHandler UpdateCategoryAppendCompleted {
            add { cj += value; }
            remove { cj -= value; }
        }
    }
}
