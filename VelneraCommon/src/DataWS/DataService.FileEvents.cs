/*
 * Part of a SOAP client proxy built on SoapHttpClientProtocol, with two kinds of members. The
 * first kind is 23 completion events, each of whose add and remove accessors updates its own
 * backing delegate field through a lock-free compare-and-swap loop. The second kind is three
 * category operations (update, insert and delete), each offered as a blocking call and as an
 * event-based asynchronous call. A blocking call packs its arguments into an object array, passes
 * it to Invoke with the operation name, and unboxes the first returned value as an int. An
 * asynchronous call creates its SendOrPostCallback once and hands it to InvokeAsync. That callback
 * later copies the InvokeCompletedEventArgs into typed event args and raises a completion
 * delegate, if one is attached.
 */
namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscribing and unsubscribing never take a lock. Each accessor retries until its
        /// compare-and-swap lands on an unchanged value of this.ko, so subscribers on different
        /// threads cannot overwrite each other's changes.
        /// </summary>
        public event GetFileDsCompletedEventHandler GetFileDsCompleted {
            add {
                // This snapshot is null while nothing is subscribed, and Delegate.Combine treats
                // null as an empty list.
                GetFileDsCompletedEventHandler seen = this.ko;
                GetFileDsCompletedEventHandler before;
                // Worked case: the field holds A, one thread adds B and another adds C. Both
                // snapshot A and the first exchange stores A+B. The second exchange finds A+B
                // instead of A and gets A+B back, so it loops with before = A+B and stores A+B+C.
                // Neither handler is lost.
                do {
                    before = seen;
                    // CompareExchange writes the new list only if this.ko still equals before, and
                    // it always returns the value it found. The cast is needed because Combine
                    // returns the base Delegate type. Combine appends, so handlers run in
                    // subscription order, and a handler added twice runs twice.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ko, (GetFileDsCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            // Removal runs the same retry loop as add; only the list-building call differs.
            remove {
                GetFileDsCompletedEventHandler seen = this.ko;
                GetFileDsCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegate.Remove drops the last occurrence of value. If value is null or
                    // absent, the same reference comes back and the exchange stores it again
                    // unchanged. Removing the only handler leaves this.ko null.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ko, (GetFileDsCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// The same pattern, applied to this.kp. Each event has a separate field, so its subscriber
        /// list is independent of every other event's.
        /// </summary>
        public event GetFileDs2CompletedEventHandler GetFileDs2Completed {
            add {
                GetFileDs2CompletedEventHandler seen = this.kp;
                GetFileDs2CompletedEventHandler before;
                do {
                    before = seen;
                    // Adding a null handler changes nothing, because Combine returns before itself
                    // and the exchange succeeds on the first pass.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kp, (GetFileDs2CompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetFileDs2CompletedEventHandler seen = this.kp;
                GetFileDs2CompletedEventHandler before;
                do {
                    before = seen;
                    // A handler subscribed twice needs two removals before it stops running.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kp, (GetFileDs2CompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// Lock-free subscribe and unsubscribe for GetFileDs2JsonCompleted, with its list kept in
        /// this.kq.
        /// </summary>
        public event GetFileDs2JsonCompletedEventHandler GetFileDs2JsonCompleted {
            add {
                GetFileDs2JsonCompletedEventHandler seen = this.kq;
                GetFileDs2JsonCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kq, (GetFileDs2JsonCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetFileDs2JsonCompletedEventHandler seen = this.kq;
                GetFileDs2JsonCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kq, (GetFileDs2JsonCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetFileJsonCompleted keeps its handlers in this.kr and updates them with the same retry
        /// loop.
        /// </summary>
        public event GetFileJsonCompletedEventHandler GetFileJsonCompleted {
            add {
                GetFileJsonCompletedEventHandler seen = this.kr;
                GetFileJsonCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegates are immutable, so Combine builds a new list, and a snapshot
                    // another thread is already invoking stays intact.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kr, (GetFileJsonCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetFileJsonCompletedEventHandler seen = this.kr;
                GetFileJsonCompletedEventHandler before;
                do {
                    before = seen;
                    // Delegate equality compares target and method, so a freshly created delegate
                    // for the same instance method removes an earlier subscription of it.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kr, (GetFileJsonCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// Handlers for GetFileDs3Completed live in this.ks. On a retry, each accessor takes the
        /// value CompareExchange returned as its next snapshot rather than reading the field again.
        /// </summary>
        public event GetFileDs3CompletedEventHandler GetFileDs3Completed {
            add {
                GetFileDs3CompletedEventHandler seen = this.ks;
                GetFileDs3CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ks, (GetFileDs3CompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetFileDs3CompletedEventHandler seen = this.ks;
                GetFileDs3CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ks, (GetFileDs3CompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetFileDs4Completed uses this.kt in the same way. When one thread adds a handler while
        /// another removes it, the outcome follows whichever exchange lands first.
        /// </summary>
        public event GetFileDs4CompletedEventHandler GetFileDs4Completed {
            add {
                GetFileDs4CompletedEventHandler seen = this.kt;
                GetFileDs4CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kt, (GetFileDs4CompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetFileDs4CompletedEventHandler seen = this.kt;
                GetFileDs4CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kt, (GetFileDs4CompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// SetSnapFileNameCompleted, backed by this.ku. A rename of the field must reach every read
        /// and exchange in both accessors, or the accessors will work on different lists.
        /// </summary>
        public event SetSnapFileNameCompletedEventHandler SetSnapFileNameCompleted {
            add {
                SetSnapFileNameCompletedEventHandler seen = this.ku;
                SetSnapFileNameCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ku, (SetSnapFileNameCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                SetSnapFileNameCompletedEventHandler seen = this.ku;
                SetSnapFileNameCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ku, (SetSnapFileNameCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// SetStatusCompleted, backed by this.kv. A retry only repeats the Combine or Remove call,
        /// because nothing else inside the loop has side effects.
        /// </summary>
        public event SetStatusCompletedEventHandler SetStatusCompleted {
            add {
                SetStatusCompletedEventHandler seen = this.kv;
                SetStatusCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kv, (SetStatusCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                SetStatusCompletedEventHandler seen = this.kv;
                SetStatusCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kv, (SetStatusCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// DeleteUpdoadFileCompleted, backed by this.kw. Subscribers refer to the event by exactly
        /// this spelling.
        /// </summary>
        public event DeleteUpdoadFileCompletedEventHandler DeleteUpdoadFileCompleted {
            add {
                DeleteUpdoadFileCompletedEventHandler seen = this.kw;
                DeleteUpdoadFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kw, (DeleteUpdoadFileCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                DeleteUpdoadFileCompletedEventHandler seen = this.kw;
                DeleteUpdoadFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kw, (DeleteUpdoadFileCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// InsertErrorCorrectCompleted, backed by this.kx, with the same append and retry behaviour
        /// as the events above.
        /// </summary>
        public event InsertErrorCorrectCompletedEventHandler InsertErrorCorrectCompleted {
            add {
                InsertErrorCorrectCompletedEventHandler seen = this.kx;
                InsertErrorCorrectCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kx, (InsertErrorCorrectCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                InsertErrorCorrectCompletedEventHandler seen = this.kx;
                InsertErrorCorrectCompletedEventHandler before;
                do {
                    before = seen;
                    // Removing a multicast value takes it out only when its handlers appear as one
                    // contiguous run in this.kx; otherwise the list stays unchanged.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kx, (InsertErrorCorrectCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// DownloadFileCompleted, backed by this.ky.
        /// </summary>
        public event DownloadFileCompletedEventHandler DownloadFileCompleted {
            add {
                DownloadFileCompletedEventHandler seen = this.ky;
                DownloadFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ky, (DownloadFileCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                DownloadFileCompletedEventHandler seen = this.ky;
                DownloadFileCompletedEventHandler before;
                do {
                    before = seen;
                    // Unsubscribing a lambda works only with the same delegate instance, or one
                    // with the same target and method; an equivalent lambda written anew leaves
                    // the original subscribed.
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ky, (DownloadFileCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// UploadFileCompleted, backed by this.kz.
        /// </summary>
        public event UploadFileCompletedEventHandler UploadFileCompleted {
            add {
                UploadFileCompletedEventHandler seen = this.kz;
                UploadFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kz, (UploadFileCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                UploadFileCompletedEventHandler seen = this.kz;
                UploadFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.kz, (UploadFileCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// UploadWinnerFileCompleted, backed by this.la.
        /// </summary>
        public event UploadWinnerFileCompletedEventHandler UploadWinnerFileCompleted {
            add {
                UploadWinnerFileCompletedEventHandler seen = this.la;
                UploadWinnerFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.la, (UploadWinnerFileCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                UploadWinnerFileCompletedEventHandler seen = this.la;
                UploadWinnerFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.la, (UploadWinnerFileCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// UploadWinnerFileAndTypeCompleted, backed by this.lb.
        /// </summary>
        public event UploadWinnerFileAndTypeCompletedEventHandler UploadWinnerFileAndTypeCompleted {
            add {
                UploadWinnerFileAndTypeCompletedEventHandler seen = this.lb;
                UploadWinnerFileAndTypeCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lb, (UploadWinnerFileAndTypeCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                UploadWinnerFileAndTypeCompletedEventHandler seen = this.lb;
                UploadWinnerFileAndTypeCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lb, (UploadWinnerFileAndTypeCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// UpdateMd5WinnerProjectsCompleted, backed by this.lc.
        /// </summary>
        public event UpdateMd5WinnerProjectsCompletedEventHandler UpdateMd5WinnerProjectsCompleted {
            add {
                UpdateMd5WinnerProjectsCompletedEventHandler seen = this.lc;
                UpdateMd5WinnerProjectsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lc, (UpdateMd5WinnerProjectsCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                UpdateMd5WinnerProjectsCompletedEventHandler seen = this.lc;
                UpdateMd5WinnerProjectsCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lc, (UpdateMd5WinnerProjectsCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileListCompleted, backed by this.ld.
        /// </summary>
        public event GetWinnerFileListCompletedEventHandler GetWinnerFileListCompleted {
            add {
                GetWinnerFileListCompletedEventHandler seen = this.ld;
                GetWinnerFileListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ld, (GetWinnerFileListCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileListCompletedEventHandler seen = this.ld;
                GetWinnerFileListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.ld, (GetWinnerFileListCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileList2Completed, backed by this.le.
        /// </summary>
        public event GetWinnerFileList2CompletedEventHandler GetWinnerFileList2Completed {
            add {
                GetWinnerFileList2CompletedEventHandler seen = this.le;
                GetWinnerFileList2CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.le, (GetWinnerFileList2CompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileList2CompletedEventHandler seen = this.le;
                GetWinnerFileList2CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.le, (GetWinnerFileList2CompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileList4JsonExtCompleted, backed by this.lf.
        /// </summary>
        public event GetWinnerFileList4JsonExtCompletedEventHandler GetWinnerFileList4JsonExtCompleted {
            add {
                GetWinnerFileList4JsonExtCompletedEventHandler seen = this.lf;
                GetWinnerFileList4JsonExtCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lf, (GetWinnerFileList4JsonExtCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileList4JsonExtCompletedEventHandler seen = this.lf;
                GetWinnerFileList4JsonExtCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lf, (GetWinnerFileList4JsonExtCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileList4JsonExt2Completed, backed by this.lg, which is a field separate from
        /// the one behind the previous event despite the similar name.
        /// </summary>
        public event GetWinnerFileList4JsonExt2CompletedEventHandler GetWinnerFileList4JsonExt2Completed {
            add {
                GetWinnerFileList4JsonExt2CompletedEventHandler seen = this.lg;
                GetWinnerFileList4JsonExt2CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lg, (GetWinnerFileList4JsonExt2CompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileList4JsonExt2CompletedEventHandler seen = this.lg;
                GetWinnerFileList4JsonExt2CompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lg, (GetWinnerFileList4JsonExt2CompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerProjectListCompleted, backed by this.lh.
        /// </summary>
        public event GetWinnerProjectListCompletedEventHandler GetWinnerProjectListCompleted {
            add {
                GetWinnerProjectListCompletedEventHandler seen = this.lh;
                GetWinnerProjectListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lh, (GetWinnerProjectListCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerProjectListCompletedEventHandler seen = this.lh;
                GetWinnerProjectListCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lh, (GetWinnerProjectListCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileListExtCompleted, backed by this.li.
        /// </summary>
        public event GetWinnerFileListExtCompletedEventHandler GetWinnerFileListExtCompleted {
            add {
                GetWinnerFileListExtCompletedEventHandler seen = this.li;
                GetWinnerFileListExtCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.li, (GetWinnerFileListExtCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileListExtCompletedEventHandler seen = this.li;
                GetWinnerFileListExtCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.li, (GetWinnerFileListExtCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// DownloadWinnerFileCompleted, backed by this.lj.
        /// </summary>
        public event DownloadWinnerFileCompletedEventHandler DownloadWinnerFileCompleted {
            add {
                DownloadWinnerFileCompletedEventHandler seen = this.lj;
                DownloadWinnerFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lj, (DownloadWinnerFileCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                DownloadWinnerFileCompletedEventHandler seen = this.lj;
                DownloadWinnerFileCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lj, (DownloadWinnerFileCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// GetWinnerFileAndTypeCompleted, backed by this.lk, the last event in this group.
        /// </summary>
        public event GetWinnerFileAndTypeCompletedEventHandler GetWinnerFileAndTypeCompleted {
            add {
                GetWinnerFileAndTypeCompletedEventHandler seen = this.lk;
                GetWinnerFileAndTypeCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lk, (GetWinnerFileAndTypeCompletedEventHandler)System.Delegate.Combine(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
            remove {
                GetWinnerFileAndTypeCompletedEventHandler seen = this.lk;
                GetWinnerFileAndTypeCompletedEventHandler before;
                do {
                    before = seen;
                    seen = System.Threading.Interlocked.CompareExchange(ref this.lk, (GetWinnerFileAndTypeCompletedEventHandler)System.Delegate.Remove(before, value), before);
                } while (!object.ReferenceEquals(seen, before));
            }
        }
        
        /// <summary>
        /// The SOAP action and the request and response namespaces must match what the service
        /// publishes, or the server will not dispatch the call. Literal use with Wrapped style
        /// sends the arguments as child elements of one element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateCategory(string ticket, CategoryDTO dto) {
            // Invoke finds this method by the name string and maps the array to its parameters by
            // position, so the order must be ticket and then dto. The call blocks until the
            // response arrives, and a SOAP fault is thrown from here as an exception.
            object[] results = this.Invoke("UpdateCategory", new object[] {
                        ticket,
                        dto});
            // Element 0 holds the operation's return value; the unboxing throws
            // InvalidCastException if that value is not an int.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// This overload passes a null userState, so completions of concurrent calls made through
        /// it cannot be told apart by UserState.
        /// </summary>
        public void UpdateCategoryAsync(string ticket, CategoryDTO dto) {
            this.UpdateCategoryAsync(ticket, dto, null);
        }
        
        public void UpdateCategoryAsync(string ticket, CategoryDTO dto, object userState) {
            // The callback delegate is built on the first asynchronous call and reused by later
            // ones.
            if ((this.UpdateCategoryOperationCompleted == null)) {
                this.UpdateCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCategoryOperationCompleted);
            }
            // This call returns at once. The result comes back later through the callback,
            // carrying the userState given here.
            this.InvokeAsync("UpdateCategory", new object[] {
                        ticket,
                        dto}, this.UpdateCategoryOperationCompleted, userState);
        }
        
        private void OnUpdateCategoryOperationCompleted(object arg) {
            // With no handler on this.updateCategoryCompleted, the outcome of the call is dropped silently, including
            // any error.
            if ((this.updateCategoryCompleted != null)) {
                // InvokeAsync hands its callback an InvokeCompletedEventArgs, which is why this
                // cast is expected to succeed.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass unchanged into the typed args, with
                // this proxy as sender.
                this.updateCategoryCompleted(this, new UpdateCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The same attribute settings as UpdateCategory, apart from the action and the operation
        /// name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertCategory(string ticket, CategoryDTO dto) {
            // The operation name and the argument order must match this method's name and
            // signature, because Invoke resolves the call through them.
            object[] results = this.Invoke("InsertCategory", new object[] {
                        ticket,
                        dto});
            // Unboxing the first result as an int throws if the service's reply carries a
            // different type.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void InsertCategoryAsync(string ticket, CategoryDTO dto) {
            this.InsertCategoryAsync(ticket, dto, null);
        }
        
        public void InsertCategoryAsync(string ticket, CategoryDTO dto, object userState) {
            // The callback is created once and shared by every later InsertCategory asynchronous
            // call on this proxy.
            if ((this.InsertCategoryOperationCompleted == null)) {
                this.InsertCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertCategoryOperationCompleted);
            }
            // This overload starts the request and returns before any response; completion goes
            // through OnInsertCategoryOperationCompleted.
            this.InvokeAsync("InsertCategory", new object[] {
                        ticket,
                        dto}, this.InsertCategoryOperationCompleted, userState);
        }
        
        private void OnInsertCategoryOperationCompleted(object arg) {
            // Nothing is raised when this.insertCategoryCompleted has no handler, so errors from this call go unseen
            // unless a handler is attached.
            if ((this.insertCategoryCompleted != null)) {
                // The argument is the InvokeCompletedEventArgs supplied by InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised with this proxy as sender and the original userState, so a handler can
                // match the result to its request.
                this.insertCategoryCompleted(this, new InsertCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// DeleteCategory shares the attribute settings of the other two operations; only the
        /// action and the name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteCategory(string ticket, string F_Category_ID) {
            // F_Category_ID is sent as a string element named after the parameter, following
            // ticket in the same order as the signature.
            object[] results = this.Invoke("DeleteCategory", new object[] {
                        ticket,
                        F_Category_ID});
            // Only the first element of the returned array is read, and it must be a boxed int.
            return ((int)(results[0]));
        }
        
        public void DeleteCategoryAsync(string ticket, string F_Category_ID) {
            // A null userState leaves UserState null in the completion args.
            this.DeleteCategoryAsync(ticket, F_Category_ID, null);
        }
        
        public void DeleteCategoryAsync(string ticket, string F_Category_ID, object userState) {
            // After the first asynchronous delete, the same callback instance is reused.
            if ((this.DeleteCategoryOperationCompleted == null)) {
                this.DeleteCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCategoryOperationCompleted);
            }
            // Returns without waiting. Errors and cancellation are reported only through the
            // completion path.
            this.InvokeAsync("DeleteCategory", new object[] {
                        ticket,
                        F_Category_ID}, this.DeleteCategoryOperationCompleted, userState);
        }
        
        private void OnDeleteCategoryOperationCompleted(object arg) {
            // With no handler on this.deleteCategoryCompleted, the outcome of the delete is dropped, including any
            // error.
            if ((this.deleteCategoryCompleted != null)) {
                // The cast relies on InvokeAsync passing an InvokeCompletedEventArgs to the
                // callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four values pass unchanged into DeleteCategoryCompletedEventArgs before the
                // handler runs.
                this.deleteCategoryCompleted(this, new DeleteCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
