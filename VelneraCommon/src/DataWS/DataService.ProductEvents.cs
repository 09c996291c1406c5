/*
 * Provides the add and remove accessors for the product-related completion events of the
 * DataService SOAP client; each event keeps its subscribers as one immutable multicast delegate in
 * its own field. Every accessor follows the same lock-free pattern. It reads the field, builds a
 * new delegate with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange, retrying whenever another thread changed the field in between. No
 * accessor changes a delegate in place, so a thread that copies a field sees a complete list from
 * before or after a change. The accessors only store subscribers and never call a handler.
 */
namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event GetPageProductListFromIndexCompletedEventHandler GetPageProductListFromIndexCompleted {
            // Appends value to the handlers stored in ah without a lock. When two threads
            // subscribe at once, both handlers end up in the list, because the thread that loses
            // the race retries against the newer value.
            add {
                // The only direct read of ah. The loop below works from this snapshot and from
                // values handed back by CompareExchange, so it never rereads the field itself.
                GetPageProductListFromIndexCompletedEventHandler handler = this.ah;
                GetPageProductListFromIndexCompletedEventHandler handler2;
                do {
                    // Records the list this attempt is based on. It becomes the comparand, so the
                    // write lands only if ah still holds this same delegate object.
                    handler2 = handler;
                    // Delegate.Combine returns a new delegate and leaves handler2 untouched. With
                    // ah null it returns value alone, and with value null it returns handler2, so
                    // subscribing null changes nothing.
                    GetPageProductListFromIndexCompletedEventHandler handler3 = ((GetPageProductListFromIndexCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // Stores handler3 only if ah still equals handler2, and returns what ah held.
                    // Example: ah holds A, thread 1 builds A+B, and thread 2 builds A+C and wins;
                    // thread 1 gets back A+C, loops, and publishes A+C+B.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ah, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Takes value out of the handlers in ah with the same compare-and-swap loop as the add
            // accessor, so concurrent subscribe and unsubscribe calls on this event cannot
            // overwrite each other's result.
            remove {
                GetPageProductListFromIndexCompletedEventHandler handler = this.ah;
                GetPageProductListFromIndexCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove drops the last occurrence of value's invocation list. If
                    // value is null or not subscribed it returns handler2 unchanged; if it removes
                    // the only handler the result is null, leaving ah empty.
                    GetPageProductListFromIndexCompletedEventHandler handler3 = ((GetPageProductListFromIndexCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    // A failed swap means another thread changed ah after the snapshot. The
                    // returned value then becomes the next snapshot, and the removal is recomputed
                    // from it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ah, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        /// <remarks/>
        public event GetPageProductModalListFromIndexCompletedEventHandler GetPageProductModalListFromIndexCompleted {
            // Subscribes to GetPageProductModalListFromIndexCompleted by publishing a combined
            // delegate into ai. Combine appends at the end, so handlers sit in ai in the order
            // they were added.
            add {
                GetPageProductModalListFromIndexCompletedEventHandler handler = this.ai;
                GetPageProductModalListFromIndexCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // If value is itself a multicast delegate, its whole invocation list is
                    // appended: ai holding A plus a value of B+C gives A+B+C.
                    GetPageProductModalListFromIndexCompletedEventHandler handler3 = ((GetPageProductModalListFromIndexCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ai, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Unsubscribes from ai using the same retry loop. Only ai is touched, so a removal
            // here never alters the handlers of another event in this class.
            remove {
                GetPageProductModalListFromIndexCompletedEventHandler handler = this.ai;
                GetPageProductModalListFromIndexCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Removal matches a contiguous run. From A+B+C, removing B+C leaves A, while
                    // removing C+B finds no match and returns the list unchanged, so the swap
                    // stores the same list back.
                    GetPageProductModalListFromIndexCompletedEventHandler handler3 = ((GetPageProductModalListFromIndexCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ai, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        /// <remarks/>
        public event GetPageProductListCountFromIndexCompletedEventHandler GetPageProductListCountFromIndexCompleted {
            // Adds a handler to aj for GetPageProductListCountFromIndexCompleted. Subscribing the
            // same handler twice stores it twice, so it appears twice in the invocation list.
            add {
                GetPageProductListCountFromIndexCompletedEventHandler handler = this.aj;
                GetPageProductListCountFromIndexCompletedEventHandler handler2;
                do {
                    // On the first pass handler2 is the value read from aj. On later passes it is
                    // the value CompareExchange found, which is the latest list this thread has
                    // seen.
                    handler2 = handler;
                    GetPageProductListCountFromIndexCompletedEventHandler handler3 = ((GetPageProductListCountFromIndexCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aj, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes one copy of value from aj per call. With A+B+A stored, removing A yields
            // A+B, and a second removal yields B.
            remove {
                GetPageProductListCountFromIndexCompletedEventHandler handler = this.aj;
                GetPageProductListCountFromIndexCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetPageProductListCountFromIndexCompletedEventHandler handler3 = ((GetPageProductListCountFromIndexCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aj, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductInfoCompletedEventHandler GetProductInfoCompleted {
            // Publishes a new handler list for GetProductInfoCompleted into ak. The loop ends once
            // the value CompareExchange found equals the snapshot; otherwise the pass is repeated.
            add {
                GetProductInfoCompletedEventHandler handler = this.ak;
                GetProductInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfoCompletedEventHandler handler3 = ((GetProductInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ak, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Unsubscribing from GetProductInfoCompleted while ak is null makes Delegate.Remove
            // return null. The swap then writes null over null, and the loop ends after one pass.
            remove {
                GetProductInfoCompletedEventHandler handler = this.ak;
                GetProductInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfoCompletedEventHandler handler3 = ((GetProductInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ak, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductInfo2CompletedEventHandler GetProductInfo2Completed {
            // Subscribes to GetProductInfo2Completed through al. With no contention the loop body
            // runs once: one Combine and one successful CompareExchange.
            add {
                GetProductInfo2CompletedEventHandler handler = this.al;
                GetProductInfo2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfo2CompletedEventHandler handler3 = ((GetProductInfo2CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.al, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Unsubscribes from GetProductInfo2Completed through al. Each retry calls Remove again
            // on the newest list, so a handler that another thread added in the meantime is kept.
            remove {
                GetProductInfo2CompletedEventHandler handler = this.al;
                GetProductInfo2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfo2CompletedEventHandler handler3 = ((GetProductInfo2CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.al, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductInfoFromModelCompletedEventHandler GetProductInfoFromModelCompleted {
            // Adds to am for GetProductInfoFromModelCompleted. The cast back to the event's
            // delegate type is needed because Delegate.Combine returns the base Delegate type.
            add {
                GetProductInfoFromModelCompletedEventHandler handler = this.am;
                GetProductInfoFromModelCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfoFromModelCompletedEventHandler handler3 = ((GetProductInfoFromModelCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.am, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from am for GetProductInfoFromModelCompleted. Handlers are matched by
            // delegate equality, so a delegate with the same method and target removes the
            // subscribed one.
            remove {
                GetProductInfoFromModelCompletedEventHandler handler = this.am;
                GetProductInfoFromModelCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInfoFromModelCompletedEventHandler handler3 = ((GetProductInfoFromModelCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.am, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductListXmlCompletedEventHandler GetProductListXmlCompleted {
            // Adds a handler for GetProductListXmlCompleted to an. No lock is taken, so a
            // subscriber on one thread never blocks one on another; contention only costs another
            // loop pass.
            add {
                GetProductListXmlCompletedEventHandler handler = this.an;
                GetProductListXmlCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListXmlCompletedEventHandler handler3 = ((GetProductListXmlCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.an, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes a handler for GetProductListXmlCompleted from an. Code that had already
            // copied an still holds the earlier list after the swap, because the old delegate
            // object is never changed.
            remove {
                GetProductListXmlCompletedEventHandler handler = this.an;
                GetProductListXmlCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListXmlCompletedEventHandler handler3 = ((GetProductListXmlCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.an, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductListCompletedEventHandler GetProductListCompleted {
            // Adds to ao for GetProductListCompleted. Example: with ao null, adding A gives A and
            // adding B gives A+B, each step a fresh delegate stored by one successful swap.
            add {
                GetProductListCompletedEventHandler handler = this.ao;
                GetProductListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListCompletedEventHandler handler3 = ((GetProductListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ao, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from ao for GetProductListCompleted. Continuing that example, removing A
            // from A+B leaves B, and removing B then leaves null.
            remove {
                GetProductListCompletedEventHandler handler = this.ao;
                GetProductListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListCompletedEventHandler handler3 = ((GetProductListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ao, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductList2CompletedEventHandler GetProductList2Completed {
            // Subscribes to GetProductList2Completed by swapping a combined list into ap. Within
            // these accessors, ap is written only through CompareExchange.
            add {
                GetProductList2CompletedEventHandler handler = this.ap;
                GetProductList2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2CompletedEventHandler handler3 = ((GetProductList2CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ap, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Unsubscribes from GetProductList2Completed via ap. Passing a handler that was never
            // added leaves ap holding the same list and raises no exception.
            remove {
                GetProductList2CompletedEventHandler handler = this.ap;
                GetProductList2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2CompletedEventHandler handler3 = ((GetProductList2CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ap, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductList2PageCompletedEventHandler GetProductList2PageCompleted {
            // Adds to aq for GetProductList2PageCompleted. This event's subscribers stay apart
            // from those of GetProductList2Completed and GetProductList2CountCompleted, which use
            // ap and ar.
            add {
                GetProductList2PageCompletedEventHandler handler = this.aq;
                GetProductList2PageCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2PageCompletedEventHandler handler3 = ((GetProductList2PageCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aq, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from aq for GetProductList2PageCompleted. A remove racing an add on this
            // field makes one of them fail its swap and recompute against the other's result, so
            // both changes survive.
            remove {
                GetProductList2PageCompletedEventHandler handler = this.aq;
                GetProductList2PageCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2PageCompletedEventHandler handler3 = ((GetProductList2PageCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aq, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductList2CountCompletedEventHandler GetProductList2CountCompleted {
            // Adds to ar for GetProductList2CountCompleted. The combined list is rebuilt inside
            // the loop on every pass, because reusing a handler3 built from an older snapshot
            // would drop handlers added since.
            add {
                GetProductList2CountCompletedEventHandler handler = this.ar;
                GetProductList2CountCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2CountCompletedEventHandler handler3 = ((GetProductList2CountCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ar, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from ar for GetProductList2CountCompleted. ar is passed by ref, so
            // CompareExchange tests and replaces the field itself rather than a copy of it.
            remove {
                GetProductList2CountCompletedEventHandler handler = this.ar;
                GetProductList2CountCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductList2CountCompletedEventHandler handler3 = ((GetProductList2CountCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ar, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductListAllInfoCompletedEventHandler GetProductListAllInfoCompleted {
            // Adds to at for GetProductListAllInfoCompleted. The type of value matches the field's
            // type, so Delegate.Combine never receives two different delegate types here.
            add {
                GetProductListAllInfoCompletedEventHandler handler = this.at;
                GetProductListAllInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListAllInfoCompletedEventHandler handler3 = ((GetProductListAllInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.at, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from at for GetProductListAllInfoCompleted. When the removed handler is in
            // the middle, as in A+B+C minus B, the result A+C keeps the remaining order.
            remove {
                GetProductListAllInfoCompletedEventHandler handler = this.at;
                GetProductListAllInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListAllInfoCompletedEventHandler handler3 = ((GetProductListAllInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.at, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductModelListCompletedEventHandler GetProductModelListCompleted {
            // Adds to au for GetProductModelListCompleted. The new list is visible to other
            // threads as soon as CompareExchange succeeds, since Interlocked operations act as
            // full memory barriers.
            add {
                GetProductModelListCompletedEventHandler handler = this.au;
                GetProductModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductModelListCompletedEventHandler handler3 = ((GetProductModelListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.au, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from au for GetProductModelListCompleted. Once the last handler is gone, au
            // holds null rather than an empty delegate.
            remove {
                GetProductModelListCompletedEventHandler handler = this.au;
                GetProductModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductModelListCompletedEventHandler handler3 = ((GetProductModelListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.au, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductModelListByQueryValCompletedEventHandler GetProductModelListByQueryValCompleted {
            // Adds to av for GetProductModelListByQueryValCompleted. With three threads
            // subscribing at once, each successful swap forces the others to retry, so the last
            // may loop three times, but all three handlers end up in av.
            add {
                GetProductModelListByQueryValCompletedEventHandler handler = this.av;
                GetProductModelListByQueryValCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductModelListByQueryValCompletedEventHandler handler3 = ((GetProductModelListByQueryValCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.av, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from av for GetProductModelListByQueryValCompleted. Because of the
            // snapshot-then-swap order, the removal is computed from a list that av really held
            // when the write succeeded.
            remove {
                GetProductModelListByQueryValCompletedEventHandler handler = this.av;
                GetProductModelListByQueryValCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductModelListByQueryValCompletedEventHandler handler3 = ((GetProductModelListByQueryValCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.av, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetPageProductListCompletedEventHandler GetPageProductListCompleted {
            // Adds to aw for GetPageProductListCompleted. This is a separate field from ah, which
            // GetPageProductListFromIndexCompleted uses, so the two similarly named events keep
            // independent subscribers.
            add {
                GetPageProductListCompletedEventHandler handler = this.aw;
                GetPageProductListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetPageProductListCompletedEventHandler handler3 = ((GetPageProductListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aw, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from aw for GetPageProductListCompleted. If nothing matched, handler3 is the
            // same list as handler2, and the swap still runs and stores that list back.
            remove {
                GetPageProductListCompletedEventHandler handler = this.aw;
                GetPageProductListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetPageProductListCompletedEventHandler handler3 = ((GetPageProductListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aw, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductListCountCompletedEventHandler GetProductListCountCompleted {
            // Adds to ax for GetProductListCountCompleted. The while test compares the value
            // CompareExchange found with the snapshot; a difference means another thread changed
            // ax, and the pass is repeated.
            add {
                GetProductListCountCompletedEventHandler handler = this.ax;
                GetProductListCountCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListCountCompletedEventHandler handler3 = ((GetProductListCountCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ax, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from ax for GetProductListCountCompleted. With A+A stored, one removal
            // leaves a single A, because only the last matching occurrence is taken out.
            remove {
                GetProductListCountCompletedEventHandler handler = this.ax;
                GetProductListCountCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductListCountCompletedEventHandler handler3 = ((GetProductListCountCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ax, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductInnerModelListCompletedEventHandler GetProductInnerModelListCompleted {
            // Adds to ay for GetProductInnerModelListCompleted. Each pass allocates a new combined
            // delegate, and a pass that loses its swap simply discards it.
            add {
                GetProductInnerModelListCompletedEventHandler handler = this.ay;
                GetProductInnerModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInnerModelListCompletedEventHandler handler3 = ((GetProductInnerModelListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ay, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from ay for GetProductInnerModelListCompleted. A copy of ay taken before
            // this removal still has the removed handler in its list, since only the field's
            // reference is replaced.
            remove {
                GetProductInnerModelListCompletedEventHandler handler = this.ay;
                GetProductInnerModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductInnerModelListCompletedEventHandler handler3 = ((GetProductInnerModelListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ay, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductAppendixListCompletedEventHandler GetProductAppendixListCompleted {
            // Adds to az for GetProductAppendixListCompleted. The snapshot is held in a local, so
            // Combine works on a stable list even if az changes while it runs.
            add {
                GetProductAppendixListCompletedEventHandler handler = this.az;
                GetProductAppendixListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixListCompletedEventHandler handler3 = ((GetProductAppendixListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.az, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from az for GetProductAppendixListCompleted. If another thread empties az to
            // null first, the retry calls Remove on null, which returns null, and the loop then
            // stores null.
            remove {
                GetProductAppendixListCompletedEventHandler handler = this.az;
                GetProductAppendixListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixListCompletedEventHandler handler3 = ((GetProductAppendixListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.az, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductAppendixList2CompletedEventHandler GetProductAppendixList2Completed {
            // Adds to ba for GetProductAppendixList2Completed. The pattern never blocks or waits,
            // and a pass that finds ba unchanged since its read completes the call.
            add {
                GetProductAppendixList2CompletedEventHandler handler = this.ba;
                GetProductAppendixList2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixList2CompletedEventHandler handler3 = ((GetProductAppendixList2CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ba, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from ba for GetProductAppendixList2Completed. Neither Remove nor
            // CompareExchange throws for a handler that is missing, so the call just returns after
            // its swap.
            remove {
                GetProductAppendixList2CompletedEventHandler handler = this.ba;
                GetProductAppendixList2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixList2CompletedEventHandler handler3 = ((GetProductAppendixList2CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ba, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductAppendixInfoCompletedEventHandler GetProductAppendixInfoCompleted {
            // Adds to bb for GetProductAppendixInfoCompleted. Three subscriptions A, B and C from
            // one thread give bb = A+B+C, and invoking that delegate calls them in that order.
            add {
                GetProductAppendixInfoCompletedEventHandler handler = this.bb;
                GetProductAppendixInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixInfoCompletedEventHandler handler3 = ((GetProductAppendixInfoCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bb, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bb for GetProductAppendixInfoCompleted. From A+B+C, removing A+B gives
            // C, since a multicast value is removed only as a whole contiguous run.
            remove {
                GetProductAppendixInfoCompletedEventHandler handler = this.bb;
                GetProductAppendixInfoCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixInfoCompletedEventHandler handler3 = ((GetProductAppendixInfoCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bb, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductAppendixInnerModelListCompletedEventHandler GetProductAppendixInnerModelListCompleted {
            // Adds to bc for GetProductAppendixInnerModelListCompleted. handler2 and handler3 are
            // locals, so concurrent calls share no intermediate state, only the field bc itself.
            add {
                GetProductAppendixInnerModelListCompletedEventHandler handler = this.bc;
                GetProductAppendixInnerModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixInnerModelListCompletedEventHandler handler3 = ((GetProductAppendixInnerModelListCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bc, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bc for GetProductAppendixInnerModelListCompleted. A thread that loses
            // the swap gets the winner's list directly from CompareExchange and needs no separate
            // reload.
            remove {
                GetProductAppendixInnerModelListCompletedEventHandler handler = this.bc;
                GetProductAppendixInnerModelListCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductAppendixInnerModelListCompletedEventHandler handler3 = ((GetProductAppendixInnerModelListCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bc, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetData4ProductSelectCompletedEventHandler GetData4ProductSelectCompleted {
            // Adds to bd for GetData4ProductSelectCompleted. The published delegate is new each
            // time, so a list captured earlier from bd keeps its old contents after this
            // subscription.
            add {
                GetData4ProductSelectCompletedEventHandler handler = this.bd;
                GetData4ProductSelectCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelectCompletedEventHandler handler3 = ((GetData4ProductSelectCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bd, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bd for GetData4ProductSelectCompleted. After a failed swap, the
            // recomputation may find value already removed by another thread, and it then stores
            // the list unchanged.
            remove {
                GetData4ProductSelectCompletedEventHandler handler = this.bd;
                GetData4ProductSelectCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelectCompletedEventHandler handler3 = ((GetData4ProductSelectCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bd, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetData4ProductSelect2CompletedEventHandler GetData4ProductSelect2Completed {
            // Adds to be for GetData4ProductSelect2Completed. be and bd are separate fields, so
            // the numbered variants of the product-select events each hold their own subscribers.
            add {
                GetData4ProductSelect2CompletedEventHandler handler = this.be;
                GetData4ProductSelect2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelect2CompletedEventHandler handler3 = ((GetData4ProductSelect2CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.be, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from be for GetData4ProductSelect2Completed. When two threads remove the
            // same single handler at once, both calls complete; the second finds nothing left to
            // remove.
            remove {
                GetData4ProductSelect2CompletedEventHandler handler = this.be;
                GetData4ProductSelect2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelect2CompletedEventHandler handler3 = ((GetData4ProductSelect2CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.be, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetData4ProductSelect3CompletedEventHandler GetData4ProductSelect3Completed {
            // Adds to bf for GetData4ProductSelect3Completed. The loop ends on the first pass in
            // which no other thread writes bf between this thread's read and its swap.
            add {
                GetData4ProductSelect3CompletedEventHandler handler = this.bf;
                GetData4ProductSelect3CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelect3CompletedEventHandler handler3 = ((GetData4ProductSelect3CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bf, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bf for GetData4ProductSelect3Completed. Example: bf holds A+B, this
            // thread removes B while another adds C, the add wins with A+B+C, and the retry yields
            // A+C.
            remove {
                GetData4ProductSelect3CompletedEventHandler handler = this.bf;
                GetData4ProductSelect3CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelect3CompletedEventHandler handler3 = ((GetData4ProductSelect3CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bf, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetData4ProductSelectStatisticsCompletedEventHandler GetData4ProductSelectStatisticsCompleted {
            // Adds to bg for GetData4ProductSelectStatisticsCompleted. Subscribing a handler that
            // is already present is not rejected; it is appended again.
            add {
                GetData4ProductSelectStatisticsCompletedEventHandler handler = this.bg;
                GetData4ProductSelectStatisticsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelectStatisticsCompletedEventHandler handler3 = ((GetData4ProductSelectStatisticsCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bg, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bg for GetData4ProductSelectStatisticsCompleted. When value matches,
            // the stored list is shorter by exactly one occurrence of it; otherwise the list is
            // identical.
            remove {
                GetData4ProductSelectStatisticsCompletedEventHandler handler = this.bg;
                GetData4ProductSelectStatisticsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetData4ProductSelectStatisticsCompletedEventHandler handler3 = ((GetData4ProductSelectStatisticsCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bg, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductIDsCompletedEventHandler GetProductIDsCompleted {
            // Adds to bh for GetProductIDsCompleted. A thread working from a stale read of bh
            // loses only time, never handlers, because its swap fails and it rebuilds from the
            // current value.
            add {
                GetProductIDsCompletedEventHandler handler = this.bh;
                GetProductIDsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductIDsCompletedEventHandler handler3 = ((GetProductIDsCompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bh, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bh for GetProductIDsCompleted. bi, which GetProductIDs2Completed uses,
            // is never touched here, so the two ID events are unsubscribed separately.
            remove {
                GetProductIDsCompletedEventHandler handler = this.bh;
                GetProductIDsCompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductIDsCompletedEventHandler handler3 = ((GetProductIDsCompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bh, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        /// <remarks/>
        public event GetProductIDs2CompletedEventHandler GetProductIDs2Completed {
            // Adds to bi for GetProductIDs2Completed with the same snapshot, combine,
            // compare-exchange and retry steps as every other add accessor in this class.
            add {
                GetProductIDs2CompletedEventHandler handler = this.bi;
                GetProductIDs2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductIDs2CompletedEventHandler handler3 = ((GetProductIDs2CompletedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bi, handler3, handler2);
                }
                while ((handler != handler2));
            }
            // Removes from bi for GetProductIDs2Completed. Once this swap succeeds, later reads of
            // bi lack the last occurrence of value, while earlier copies still include it.
            remove {
                GetProductIDs2CompletedEventHandler handler = this.bi;
                GetProductIDs2CompletedEventHandler handler2;
                do {
                    handler2 = handler;
                    GetProductIDs2CompletedEventHandler handler3 = ((GetProductIDs2CompletedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bi, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
    }
}
