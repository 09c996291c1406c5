/*
 * Declares subscription points on the SOAP client DataService for a series of calls on products,
 * factory products, project template trees and BOM lists, supplier records, and name checks. Each
 * event has hand-written add and remove accessors instead of a field-like event. Each accessor
 * joins the given handler to, or takes it off, a field named only for that event. Subscribers
 * therefore attach to each call's result on its own, and nothing here raises the events or sets an
 * order of calls.
 */
namespace Velnera.Common.DataWS {
    public partial class DataService : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscribing with += combines the handler into io, so adding the same handler twice makes
        /// it run twice, and one -= takes off only its last occurrence. Removing a handler that was
        /// never added leaves io as it was.
        /// </summary>
        public event GetMyProductAndAppendixCompletedEventHandler GetMyProductAndAppendixCompleted {
            add { io += value; }
            remove { io -= value; }
        }
        
        /// <summary>
        /// The name differs from the event above by one letter, but its handlers go to ip, not io,
        /// so a subscriber to one never hears the other.
        /// </summary>
        public event GetMyProductAndAppendixsCompletedEventHandler GetMyProductAndAppendixsCompleted {
            add { ip += value; }
            remove { ip -= value; }
        }
        
        public event BatGetFactoryProductCompletedEventHandler BatGetFactoryProductCompleted {
            add { iq += value; }
            remove { iq -= value; }
        }
        
        public event GetFactoryProductOneCompletedEventHandler GetFactoryProductOneCompleted {
            add { ir += value; }
            remove { ir -= value; }
        }
        
        /// <summary>
        /// The numbered variants One2 and One4 each keep their own field, it and iu, so handlers
        /// for one variant stay apart from those for the other.
        /// </summary>
        public event GetFactoryProductOne2CompletedEventHandler GetFactoryProductOne2Completed {
            add { it += value; }
            remove { it -= value; }
        }
        
        public event GetFactoryProductOne4CompletedEventHandler GetFactoryProductOne4Completed {
            add { iu += value; }
            remove { iu -= value; }
        }
        
        public event GetFactoryProductAllModelCompletedEventHandler GetFactoryProductAllModelCompleted {
            add { iv += value; }
            remove { iv -= value; }
        }
        
        public event GetProjectTemplateTreeListByFactoryIdCompletedEventHandler GetProjectTemplateTreeListByFactoryIdCompleted {
            add { iw += value; }
            remove { iw -= value; }
        }
        
        public event GetProjectTemplateTreeListByFactoryIdAndParentIdCompletedEventHandler GetProjectTemplateTreeListByFactoryIdAndParentIdCompleted {
            add { ix += value; }
            remove { ix -= value; }
        }
        
        public event GetProjectTemplateBomListCompletedEventHandler GetProjectTemplateBomListCompleted {
            add { iy += value; }
            remove { iy -= value; }
        }
        
        public event InsertProjectTemplateBomCompletedEventHandler InsertProjectTemplateBomCompleted {
            add { iz += value; }
            remove { iz -= value; }
        }
        
        public event UpdateProjectTemplateBomCompletedEventHandler UpdateProjectTemplateBomCompleted {
            add { ja += value; }
            remove { ja -= value; }
        }
        
        /// <summary>
        /// The DataSet update keeps its own field, jb, apart from the plain BOM update's ja, so
        /// each kind of update has its own list of subscribers.
        /// </summary>
        public event UpdateProjectTemplateBomDataSetCompletedEventHandler UpdateProjectTemplateBomDataSetCompleted {
            add { jb += value; }
            remove { jb -= value; }
        }
        
        public event DeleteProjectTemplateBomCompletedEventHandler DeleteProjectTemplateBomCompleted {
            add { jc += value; }
            remove { jc -= value; }
        }
        
        public event InsertProjectTemplateTreeCompletedEventHandler InsertProjectTemplateTreeCompleted {
            add { jd += value; }
            remove { jd -= value; }
        }
        
        public event GetSameNameCompletedEventHandler GetSameNameCompleted {
            add { je += value; }
            remove { je -= value; }
        }
        
        public event ExistNameCompletedEventHandler ExistNameCompleted {
            add { jf += value; }
            remove { jf -= value; }
        }
        
        public event UpdateProjectTemplateTreeCompletedEventHandler UpdateProjectTemplateTreeCompleted {
            add { jg += value; }
            remove { jg -= value; }
        }
        
        /// <summary>
        /// The plural tree update stores handlers in jh, not in jg, which the single tree update
        /// above uses.
        /// </summary>
        public event UpdateProjectTemplateTreesCompletedEventHandler UpdateProjectTemplateTreesCompleted {
            add { jh += value; }
            remove { jh -= value; }
        }
        
        public event DeleteProjectTemplateTreeCompletedEventHandler DeleteProjectTemplateTreeCompleted {
            add { ji += value; }
            remove { ji -= value; }
        }
        
        public event ShareProjectTemplateTreeCompletedEventHandler ShareProjectTemplateTreeCompleted {
            add { jj += value; }
            remove { jj -= value; }
        }
        
        /// <summary>
        /// The move event follows the same pattern as the others: adding and removing handlers only
        /// changes jk.
        /// </summary>
        public event ProjectTemplateTreeMoveCompletedEventHandler ProjectTemplateTreeMoveCompleted {
            add { jk += value; }
            remove { jk -= value; }
        }
        
        public event UpdateProjectTemplateTreePriceCompletedEventHandler UpdateProjectTemplateTreePriceCompleted {
            add { jl += value; }
            remove { jl -= value; }
        }
        
        /// <summary>
        /// The two supplier events at the end keep apart as well. Delete handlers go to jm and
        /// insert handlers to jn.
        /// </summary>
        public event DeleteSupplierCompletedEventHandler DeleteSupplierCompleted {
            add { jm += value; }
            remove { jm -= value; }
        }
        
        public event InsertSupplierCompletedEventHandler InsertSupplierCompleted {
            add { jn += value; }
            remove { jn -= value; }
        }
    }
}
