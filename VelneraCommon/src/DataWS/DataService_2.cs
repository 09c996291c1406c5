/*
 * Declares the subscribe and unsubscribe accessors for 26 completion events on DataService, a SOAP
 * client proxy derived from SoapHttpClientProtocol. Each event keeps its handlers in its own
 * delegate field, dk through em. Every add and remove body runs the same lock-free cycle: read the
 * field, build a new delegate with Delegate.Combine or Delegate.Remove, then publish it with
 * Interlocked.CompareExchange, retrying when another thread changed the field in between. The
 * accessors share no state beyond their own field and need no call order. Nothing here invokes any
 * handler; these members only maintain the lists.
 */
namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Handlers for UpdateFactoryCabinetCompleted are stored in dk. These add and remove bodies
        /// replace the field with a new delegate instead of taking a lock, so threads that
        /// subscribe at the same time do not lose each other's handlers.
        /// </summary>
        public event UpdateFactoryCabinetCompletedEventHandler UpdateFactoryCabinetCompleted {
            add {
                // The field is read once before the loop. A stale read loses nothing, because the
                // CompareExchange below then fails and returns the current value for the next
                // pass.
                UpdateFactoryCabinetCompletedEventHandler handler = this.dk;
                UpdateFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Delegate.Combine returns a new delegate whose invocation list is previous
                    // followed by value, so handlers run in the order they were added. Its result
                    // is typed as Delegate, which is why the cast is needed. If previous is null
                    // the result is value itself; if value is null it is previous.
                    UpdateFactoryCabinetCompletedEventHandler combined = (UpdateFactoryCabinetCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // CompareExchange stores combined only if dk still holds the same instance
                    // that was read into previous, and it returns whatever it found. In a race,
                    // this thread reads null and builds [h1] while another thread stores [h2]. The
                    // exchange finds [h2] and writes nothing, and the next pass combines [h2] with
                    // h1 into [h2, h1].
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dk, combined, previous);
                } while ((handler != previous));
            }
            remove {
                // Unsubscribing uses the same read, rebuild and publish cycle as subscribing. An
                // add and a remove that race on dk each retry until their own change is applied on
                // top of the other's.
                UpdateFactoryCabinetCompletedEventHandler handler = this.dk;
                UpdateFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list, so
                    // a handler added twice loses one copy per call: [a, b, a] minus a gives [a,
                    // b]. If value is not in the list, previous comes back unchanged; removing the
                    // only handler yields null.
                    UpdateFactoryCabinetCompletedEventHandler remaining = (UpdateFactoryCabinetCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // Delegates are immutable, so code that has already read dk keeps the old list
                    // even after this exchange succeeds. The removal only affects reads made
                    // afterwards.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dk, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// ShowHideFactoryCabinetCompleted keeps its handlers in dl, apart from every other event's
        /// field, so a subscription here never causes a retry in another event's loop.
        /// </summary>
        public event ShowHideFactoryCabinetCompletedEventHandler ShowHideFactoryCabinetCompleted {
            add {
                // handler starts as the value read from dl. After a failed exchange it holds the
                // newer value found there, and previous is refreshed from it at the top of each
                // pass.
                ShowHideFactoryCabinetCompletedEventHandler handler = this.dl;
                ShowHideFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    // value may itself be a multicast delegate; Combine then appends all of its
                    // entries, so [a] combined with [b, c] gives [a, b, c].
                    ShowHideFactoryCabinetCompletedEventHandler combined = (ShowHideFactoryCabinetCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // Only the swap is atomic; building combined is not. That is why a changed dl
                    // makes the whole pass repeat rather than patching the result.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dl, combined, previous);
                } while ((handler != previous));
            }
            remove {
                ShowHideFactoryCabinetCompletedEventHandler handler = this.dl;
                ShowHideFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    // A multicast value is removed only where its entries appear as one contiguous
                    // run. From [a, b, c], removing [b, c] leaves [a], while removing [a, c]
                    // leaves the list unchanged.
                    ShowHideFactoryCabinetCompletedEventHandler remaining = (ShowHideFactoryCabinetCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // If another thread changed dl after the read, remaining was built from an old
                    // list. It is dropped, and the next pass rebuilds it from the value returned
                    // here.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dl, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// DeleteFactoryCabinetCompleted uses dm in the same way. The loop has no fixed pass count;
        /// it ends at the first pass whose exchange meets no interference.
        /// </summary>
        public event DeleteFactoryCabinetCompletedEventHandler DeleteFactoryCabinetCompleted {
            add {
                DeleteFactoryCabinetCompletedEventHandler handler = this.dm;
                DeleteFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Subscribing null is harmless: Combine returns previous itself, the exchange
                    // writes back the same instance, and dm is left as it was.
                    DeleteFactoryCabinetCompletedEventHandler combined = (DeleteFactoryCabinetCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dm, combined, previous);
                } while ((handler != previous));
            }
            remove {
                // Removing from an empty dm changes nothing, because Delegate.Remove with a null
                // source returns null, so null is written back.
                DeleteFactoryCabinetCompletedEventHandler handler = this.dm;
                DeleteFactoryCabinetCompletedEventHandler previous;
                do {
                    previous = handler;
                    DeleteFactoryCabinetCompletedEventHandler remaining = (DeleteFactoryCabinetCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // A successful exchange here takes value out only of the list that was current
                    // at that moment. Later reads of dm see the shorter list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dm, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetPageFactoryDrawerCompleted stores its handlers in dn; the accessor pair below works
        /// exactly like the ones above.
        /// </summary>
        public event GetPageFactoryDrawerCompletedEventHandler GetPageFactoryDrawerCompleted {
            add {
                GetPageFactoryDrawerCompletedEventHandler handler = this.dn;
                GetPageFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // This cast cannot fail. Both operands are typed as
                    // GetPageFactoryDrawerCompletedEventHandler, and Combine builds a delegate of
                    // that same type. Mixing delegate types would make Combine throw, which the
                    // declared types rule out here.
                    GetPageFactoryDrawerCompletedEventHandler combined = (GetPageFactoryDrawerCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dn, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetPageFactoryDrawerCompletedEventHandler handler = this.dn;
                GetPageFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing the only handler sets dn back to null, the state it had before any
                    // subscription. A later add then starts again from Combine(null, value), which
                    // yields value itself.
                    GetPageFactoryDrawerCompletedEventHandler remaining = (GetPageFactoryDrawerCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dn, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetFactoryDrawerOne2Completed keeps its handlers in dp.
        /// </summary>
        public event GetFactoryDrawerOne2CompletedEventHandler GetFactoryDrawerOne2Completed {
            add {
                GetFactoryDrawerOne2CompletedEventHandler handler = this.dp;
                GetFactoryDrawerOne2CompletedEventHandler previous;
                do {
                    previous = handler;
                    // When two threads add the same handler at once, both additions survive: the
                    // loser of the exchange retries on top of the winner's list, so the handler
                    // appears twice and runs twice.
                    GetFactoryDrawerOne2CompletedEventHandler combined = (GetFactoryDrawerOne2CompletedEventHandler) System.Delegate.Combine(previous, value);
                    // On success the value returned equals previous and the loop stops after this
                    // pass. On failure it is the list another thread stored, and that list becomes
                    // the new base.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dp, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetFactoryDrawerOne2CompletedEventHandler handler = this.dp;
                GetFactoryDrawerOne2CompletedEventHandler previous;
                do {
                    previous = handler;
                    // A handler that was never added to dp comes back unchanged here, so the
                    // exchange stores the same instance and unsubscribing it has no effect.
                    GetFactoryDrawerOne2CompletedEventHandler remaining = (GetFactoryDrawerOne2CompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dp, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetDrawerManufacturesCompleted uses dq for its handler list.
        /// </summary>
        public event GetDrawerManufacturesCompletedEventHandler GetDrawerManufacturesCompleted {
            add {
                // No lock is held at any point, so a thread that reads dq and then stalls blocks
                // no one; it just retries if dq moved meanwhile.
                GetDrawerManufacturesCompletedEventHandler handler = this.dq;
                GetDrawerManufacturesCompletedEventHandler previous;
                do {
                    previous = handler;
                    // previous is never changed by Combine; a new list is built each pass, so a
                    // failed pass leaves nothing behind to undo.
                    GetDrawerManufacturesCompletedEventHandler combined = (GetDrawerManufacturesCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dq, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetDrawerManufacturesCompletedEventHandler handler = this.dq;
                GetDrawerManufacturesCompletedEventHandler previous;
                do {
                    previous = handler;
                    // When value was subscribed more than once, only its last copy is dropped per
                    // call. Removing every copy takes as many unsubscriptions as there were
                    // subscriptions.
                    GetDrawerManufacturesCompletedEventHandler remaining = (GetDrawerManufacturesCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dq, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetFactoryDrawerCountCompleted's handlers live in dr.
        /// </summary>
        public event GetFactoryDrawerCountCompletedEventHandler GetFactoryDrawerCountCompleted {
            add {
                GetFactoryDrawerCountCompletedEventHandler handler = this.dr;
                GetFactoryDrawerCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Each subscription appends to the end of the list, so with [a, b] in dr,
                    // adding c gives [a, b, c], and handlers run in that order when the delegate
                    // is invoked.
                    GetFactoryDrawerCountCompletedEventHandler combined = (GetFactoryDrawerCountCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // A failed exchange writes nothing to dr. The only write is the one that
                    // succeeds, so readers never see a half-built list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dr, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetFactoryDrawerCountCompletedEventHandler handler = this.dr;
                GetFactoryDrawerCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing b from [a, b, c] in dr gives a new delegate [a, c]; the old
                    // three-entry list stays intact for anyone still holding it.
                    GetFactoryDrawerCountCompletedEventHandler remaining = (GetFactoryDrawerCountCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dr, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// InsertFactoryDrawerCompleted stores its handlers in du, following the same add and
        /// remove cycle.
        /// </summary>
        public event InsertFactoryDrawerCompletedEventHandler InsertFactoryDrawerCompleted {
            add {
                InsertFactoryDrawerCompletedEventHandler handler = this.du;
                InsertFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine is called with previous as the first argument, so new handlers join
                    // the end of the list and never the front.
                    InsertFactoryDrawerCompletedEventHandler combined = (InsertFactoryDrawerCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // Contention only adds passes. With three threads adding at once, one succeeds
                    // on the first pass, one on the second, and one on the third at most, if
                    // nothing else intervenes.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.du, combined, previous);
                } while ((handler != previous));
            }
            remove {
                InsertFactoryDrawerCompletedEventHandler handler = this.du;
                InsertFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The removal result depends only on previous and value; if du is replaced
                    // concurrently, the retry recomputes it rather than reusing this result.
                    InsertFactoryDrawerCompletedEventHandler remaining = (InsertFactoryDrawerCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.du, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// UpdateFactoryDrawerCompleted's handlers are kept in dv.
        /// </summary>
        public event UpdateFactoryDrawerCompletedEventHandler UpdateFactoryDrawerCompleted {
            add {
                UpdateFactoryDrawerCompletedEventHandler handler = this.dv;
                UpdateFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Any delegate passed as value is appended as-is; Combine does not check for
                    // an existing copy, so duplicates are allowed.
                    UpdateFactoryDrawerCompletedEventHandler combined = (UpdateFactoryDrawerCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dv, combined, previous);
                } while ((handler != previous));
            }
            remove {
                UpdateFactoryDrawerCompletedEventHandler handler = this.dv;
                UpdateFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    UpdateFactoryDrawerCompletedEventHandler remaining = (UpdateFactoryDrawerCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // If dv was emptied by another thread after the read, the retry computes
                    // Remove(null, value), which is null, and stores that.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dv, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// ShowHideFactoryDrawerCompleted keeps its handlers in dw.
        /// </summary>
        public event ShowHideFactoryDrawerCompletedEventHandler ShowHideFactoryDrawerCompleted {
            add {
                ShowHideFactoryDrawerCompletedEventHandler handler = this.dw;
                ShowHideFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // With dw holding [a] and value [a], the result is [a, a]; identical handlers
                    // are not merged.
                    ShowHideFactoryDrawerCompletedEventHandler combined = (ShowHideFactoryDrawerCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dw, combined, previous);
                } while ((handler != previous));
            }
            remove {
                ShowHideFactoryDrawerCompletedEventHandler handler = this.dw;
                ShowHideFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    ShowHideFactoryDrawerCompletedEventHandler remaining = (ShowHideFactoryDrawerCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // Once this exchange succeeds, the removal is visible to all later reads of
                    // dw. A delegate copied out beforehand still holds the handler being removed.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dw, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// DeleteFactoryDrawerCompleted stores its handlers in dx.
        /// </summary>
        public event DeleteFactoryDrawerCompletedEventHandler DeleteFactoryDrawerCompleted {
            add {
                DeleteFactoryDrawerCompletedEventHandler handler = this.dx;
                DeleteFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The new list is built outside any lock, so building it here and then failing
                    // the exchange only costs the allocation of combined.
                    DeleteFactoryDrawerCompletedEventHandler combined = (DeleteFactoryDrawerCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dx, combined, previous);
                } while ((handler != previous));
            }
            remove {
                DeleteFactoryDrawerCompletedEventHandler handler = this.dx;
                DeleteFactoryDrawerCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Unsubscribing [a, b] from [a, b, a, b] takes out the last matching run,
                    // leaving [a, b].
                    DeleteFactoryDrawerCompletedEventHandler remaining = (DeleteFactoryDrawerCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dx, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetPageFactoryBusCompleted uses dy for its handler list.
        /// </summary>
        public event GetPageFactoryBusCompletedEventHandler GetPageFactoryBusCompleted {
            add {
                GetPageFactoryBusCompletedEventHandler handler = this.dy;
                GetPageFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Adding a handler to an empty dy gives back that handler itself, not a
                    // one-entry copy, because Combine with a null first argument returns value.
                    GetPageFactoryBusCompletedEventHandler combined = (GetPageFactoryBusCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dy, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetPageFactoryBusCompletedEventHandler handler = this.dy;
                GetPageFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // If dy holds exactly value, Remove returns null, so the event returns to
                    // having no subscribers.
                    GetPageFactoryBusCompletedEventHandler remaining = (GetPageFactoryBusCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dy, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetFactoryBusOne2Completed keeps its handlers in dz.
        /// </summary>
        public event GetFactoryBusOne2CompletedEventHandler GetFactoryBusOne2Completed {
            add {
                GetFactoryBusOne2CompletedEventHandler handler = this.dz;
                GetFactoryBusOne2CompletedEventHandler previous;
                do {
                    previous = handler;
                    GetFactoryBusOne2CompletedEventHandler combined = (GetFactoryBusOne2CompletedEventHandler) System.Delegate.Combine(previous, value);
                    // If dz is unchanged since the read, this single exchange finishes the
                    // subscription; the loop runs more than once only under concurrent changes to
                    // dz.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dz, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetFactoryBusOne2CompletedEventHandler handler = this.dz;
                GetFactoryBusOne2CompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removal compares handlers by target and method, so passing a new delegate
                    // built from the same method and target removes a matching earlier
                    // subscription.
                    GetFactoryBusOne2CompletedEventHandler remaining = (GetFactoryBusOne2CompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dz, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetBusManufacturesCompleted's handlers live in ea.
        /// </summary>
        public event GetBusManufacturesCompletedEventHandler GetBusManufacturesCompleted {
            add {
                GetBusManufacturesCompletedEventHandler handler = this.ea;
                GetBusManufacturesCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The cast restores the specific handler type that Combine loses by returning
                    // Delegate; ea can only hold GetBusManufacturesCompletedEventHandler values.
                    GetBusManufacturesCompletedEventHandler combined = (GetBusManufacturesCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ea, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetBusManufacturesCompletedEventHandler handler = this.ea;
                GetBusManufacturesCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing from [a] a value that was never added returns [a] itself, and the
                    // exchange writes that same instance back to ea.
                    GetBusManufacturesCompletedEventHandler remaining = (GetBusManufacturesCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ea, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetFactoryBusCountCompleted stores its handlers in eb.
        /// </summary>
        public event GetFactoryBusCountCompletedEventHandler GetFactoryBusCountCompleted {
            add {
                GetFactoryBusCountCompletedEventHandler handler = this.eb;
                GetFactoryBusCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    GetFactoryBusCountCompletedEventHandler combined = (GetFactoryBusCountCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // The value returned by CompareExchange is what eb held at the moment of the
                    // attempt. It is kept in handler so the next pass needs no separate read.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eb, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetFactoryBusCountCompletedEventHandler handler = this.eb;
                GetFactoryBusCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removal leaves the relative order of the remaining handlers unchanged: [a,
                    // b, c] minus a gives [b, c].
                    GetFactoryBusCountCompletedEventHandler remaining = (GetFactoryBusCountCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eb, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// InsertFactoryBusCompleted keeps its handlers in ec.
        /// </summary>
        public event InsertFactoryBusCompletedEventHandler InsertFactoryBusCompleted {
            add {
                InsertFactoryBusCompletedEventHandler handler = this.ec;
                InsertFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combining previous with value does not alter previous, so a thread invoking
                    // the old ec list during this add runs only the handlers it already had.
                    InsertFactoryBusCompletedEventHandler combined = (InsertFactoryBusCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ec, combined, previous);
                } while ((handler != previous));
            }
            remove {
                InsertFactoryBusCompletedEventHandler handler = this.ec;
                InsertFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // As with add, if another thread changes ec between the read and the exchange,
                    // remaining is dropped and rebuilt from the newer list.
                    InsertFactoryBusCompletedEventHandler remaining = (InsertFactoryBusCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ec, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// UpdateFactoryBusCompleted's handlers are stored in ed.
        /// </summary>
        public event UpdateFactoryBusCompletedEventHandler UpdateFactoryBusCompleted {
            add {
                UpdateFactoryBusCompletedEventHandler handler = this.ed;
                UpdateFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // A subscription made while another thread removes from ed still lands:
                    // whichever exchange loses retries against the other's result.
                    UpdateFactoryBusCompletedEventHandler combined = (UpdateFactoryBusCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ed, combined, previous);
                } while ((handler != previous));
            }
            remove {
                UpdateFactoryBusCompletedEventHandler handler = this.ed;
                UpdateFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Passing null as value to Remove returns previous unchanged, so unsubscribing
                    // null leaves ed as it was.
                    UpdateFactoryBusCompletedEventHandler remaining = (UpdateFactoryBusCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ed, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// ShowHideFactoryBusCompleted uses ee for its handler list.
        /// </summary>
        public event ShowHideFactoryBusCompletedEventHandler ShowHideFactoryBusCompleted {
            add {
                ShowHideFactoryBusCompletedEventHandler handler = this.ee;
                ShowHideFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Adding [b, c] to an ee that holds [a] gives [a, b, c], which a later removal
                    // of [b, c] can take out again as one run.
                    ShowHideFactoryBusCompletedEventHandler combined = (ShowHideFactoryBusCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ee, combined, previous);
                } while ((handler != previous));
            }
            remove {
                ShowHideFactoryBusCompletedEventHandler handler = this.ee;
                ShowHideFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Remove returns a new delegate whenever something is taken out, so ee is
                    // replaced and never edited in place.
                    ShowHideFactoryBusCompletedEventHandler remaining = (ShowHideFactoryBusCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ee, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// DeleteFactoryBusCompleted stores its handlers in ef.
        /// </summary>
        public event DeleteFactoryBusCompletedEventHandler DeleteFactoryBusCompleted {
            add {
                DeleteFactoryBusCompletedEventHandler handler = this.ef;
                DeleteFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    DeleteFactoryBusCompletedEventHandler combined = (DeleteFactoryBusCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // The exchange compares by reference, not by list contents, so a list rebuilt
                    // by another thread that happens to hold the same handlers still counts as a
                    // change.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ef, combined, previous);
                } while ((handler != previous));
            }
            remove {
                DeleteFactoryBusCompletedEventHandler handler = this.ef;
                DeleteFactoryBusCompletedEventHandler previous;
                do {
                    previous = handler;
                    // When ef is null, Remove returns null whatever value is, so unsubscribing
                    // before any subscription has no effect.
                    DeleteFactoryBusCompletedEventHandler remaining = (DeleteFactoryBusCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ef, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetTopUpdateUserJsonCompleted keeps its handlers in eg.
        /// </summary>
        public event GetTopUpdateUserJsonCompletedEventHandler GetTopUpdateUserJsonCompleted {
            add {
                GetTopUpdateUserJsonCompletedEventHandler handler = this.eg;
                GetTopUpdateUserJsonCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Subscribing the same handler twice to eg yields [h, h]. Each invocation of
                    // the list then calls h twice.
                    GetTopUpdateUserJsonCompletedEventHandler combined = (GetTopUpdateUserJsonCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eg, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetTopUpdateUserJsonCompletedEventHandler handler = this.eg;
                GetTopUpdateUserJsonCompletedEventHandler previous;
                do {
                    previous = handler;
                    // With eg holding [h, h], one removal leaves [h]; a second removal leaves
                    // null.
                    GetTopUpdateUserJsonCompletedEventHandler remaining = (GetTopUpdateUserJsonCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eg, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetTopUpdateUserJson2Completed's handlers live in eh, separate from eg, so subscribers
        /// to one of the two events are not notified through the other.
        /// </summary>
        public event GetTopUpdateUserJson2CompletedEventHandler GetTopUpdateUserJson2Completed {
            add {
                GetTopUpdateUserJson2CompletedEventHandler handler = this.eh;
                GetTopUpdateUserJson2CompletedEventHandler previous;
                do {
                    previous = handler;
                    // The first handler added to eh becomes the whole delegate; later ones extend
                    // the list behind it.
                    GetTopUpdateUserJson2CompletedEventHandler combined = (GetTopUpdateUserJson2CompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eh, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetTopUpdateUserJson2CompletedEventHandler handler = this.eh;
                GetTopUpdateUserJson2CompletedEventHandler previous;
                do {
                    previous = handler;
                    // If value is found, the result has one fewer run of entries than previous; if
                    // not, it is previous unchanged.
                    GetTopUpdateUserJson2CompletedEventHandler remaining = (GetTopUpdateUserJson2CompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eh, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetOneFactoryByNameCompleted stores its handlers in ei.
        /// </summary>
        public event GetOneFactoryByNameCompletedEventHandler GetOneFactoryByNameCompleted {
            add {
                GetOneFactoryByNameCompletedEventHandler handler = this.ei;
                GetOneFactoryByNameCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine(previous, value) with both null gives null, so adding null to an
                    // empty ei leaves it empty.
                    GetOneFactoryByNameCompletedEventHandler combined = (GetOneFactoryByNameCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ei, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetOneFactoryByNameCompletedEventHandler handler = this.ei;
                GetOneFactoryByNameCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing an entry from the middle of ei, such as b from [a, b, c], keeps a
                    // and c in their original order.
                    GetOneFactoryByNameCompletedEventHandler remaining = (GetOneFactoryByNameCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ei, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetAllFactoryCompleted uses ej for its handler list.
        /// </summary>
        public event GetAllFactoryCompletedEventHandler GetAllFactoryCompleted {
            add {
                GetAllFactoryCompletedEventHandler handler = this.ej;
                GetAllFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    GetAllFactoryCompletedEventHandler combined = (GetAllFactoryCompletedEventHandler) System.Delegate.Combine(previous, value);
                    // Each pass makes exactly one exchange attempt, and that attempt is the only
                    // point where ej can change.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ej, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetAllFactoryCompletedEventHandler handler = this.ej;
                GetAllFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The cast on the Remove result restores the handler type; null casts to null,
                    // which is how an emptied ej is stored.
                    GetAllFactoryCompletedEventHandler remaining = (GetAllFactoryCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ej, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// GetMyAllFactoryCompleted keeps its handlers in ek.
        /// </summary>
        public event GetMyAllFactoryCompletedEventHandler GetMyAllFactoryCompleted {
            add {
                GetMyAllFactoryCompletedEventHandler handler = this.ek;
                GetMyAllFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // A new delegate is built on every pass, so under heavy contention several
                    // temporary lists may be created before one is published to ek.
                    GetMyAllFactoryCompletedEventHandler combined = (GetMyAllFactoryCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ek, combined, previous);
                } while ((handler != previous));
            }
            remove {
                GetMyAllFactoryCompletedEventHandler handler = this.ek;
                GetMyAllFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Unsubscribing the whole current list of ek at once, as a multicast value
                    // equal to it, leaves null.
                    GetMyAllFactoryCompletedEventHandler remaining = (GetMyAllFactoryCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ek, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// InsertFactoryCompleted stores its handlers in el.
        /// </summary>
        public event InsertFactoryCompletedEventHandler InsertFactoryCompleted {
            add {
                InsertFactoryCompletedEventHandler handler = this.el;
                InsertFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine appends value after all entries already in el, even if value is
                    // already present.
                    InsertFactoryCompletedEventHandler combined = (InsertFactoryCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.el, combined, previous);
                } while ((handler != previous));
            }
            remove {
                InsertFactoryCompletedEventHandler handler = this.el;
                InsertFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing one handler from [a, b] in el leaves a one-entry list holding the
                    // other handler.
                    InsertFactoryCompletedEventHandler remaining = (InsertFactoryCompletedEventHandler) System.Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.el, remaining, previous);
                } while ((handler != previous));
            }
        }
        
        /// <summary>
        /// UpdateFactoryCompleted's handlers live in em, the last of the backing fields used here.
        /// </summary>
        public event UpdateFactoryCompletedEventHandler UpdateFactoryCompleted {
            add {
                UpdateFactoryCompletedEventHandler handler = this.em;
                UpdateFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The list built here becomes em only when the exchange below succeeds; until
                    // then other threads still see the previous list.
                    UpdateFactoryCompletedEventHandler combined = (UpdateFactoryCompletedEventHandler) System.Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.em, combined, previous);
                } while ((handler != previous));
            }
            remove {
                UpdateFactoryCompletedEventHandler handler = this.em;
                UpdateFactoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Remove searches from the end of em's list, so with [a, b, a] and value a, it
                    // is the trailing a that is removed.
                    UpdateFactoryCompletedEventHandler remaining = (UpdateFactoryCompletedEventHandler) System.Delegate.Remove(previous, value);
                    // A failed exchange here leaves em holding the other thread's list, and the
                    // next pass repeats the removal against that list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.em, remaining, previous);
                } while ((handler != previous));
            }
        }
    }
}
