namespace Velnera.Common.DataWS {

    /// <summary>Backing fields of the events that are declared with add/remove accessors.</summary>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Every field here stays null until its first handler is added. Code that raises an event
        /// must copy the field into a local and test that local for null. If it tests the field and
        /// then calls it, a concurrent remove can empty the field between the test and the call.
        /// </summary>
        private UpdateFactoryCabinetCompletedEventHandler dk;

        private ShowHideFactoryCabinetCompletedEventHandler dl;

        private DeleteFactoryCabinetCompletedEventHandler dm;

        /// <summary>
        /// Each field's type must be exactly the handler type of its own event. Two delegate types
        /// with the same signature still cannot be assigned to each other, so a mismatch fails at
        /// compile time rather than at the raise.
        /// </summary>
        private GetPageFactoryDrawerCompletedEventHandler dn;

        private GetFactoryDrawerOne2CompletedEventHandler dp;

        private GetDrawerManufacturesCompletedEventHandler dq;

        private GetFactoryDrawerCountCompletedEventHandler dr;

        private InsertFactoryDrawerCompletedEventHandler du;

        private UpdateFactoryDrawerCompletedEventHandler dv;

        private ShowHideFactoryDrawerCompletedEventHandler dw;

        private DeleteFactoryDrawerCompletedEventHandler dx;

        /// <summary>
        /// Adding or removing a handler builds a new delegate and replaces the field's reference. A
        /// local copy taken before raising therefore keeps the subscriber list it saw, even if the
        /// field changes during the raise.
        /// </summary>
        private GetPageFactoryBusCompletedEventHandler dy;

        private GetFactoryBusOne2CompletedEventHandler dz;

        private GetBusManufacturesCompletedEventHandler ea;

        private GetFactoryBusCountCompletedEventHandler eb;

        private InsertFactoryBusCompletedEventHandler ec;

        private UpdateFactoryBusCompletedEventHandler ed;

        private ShowHideFactoryBusCompletedEventHandler ee;

        private DeleteFactoryBusCompletedEventHandler ef;

        private GetTopUpdateUserJsonCompletedEventHandler eg;

        private GetTopUpdateUserJson2CompletedEventHandler eh;

        private GetOneFactoryByNameCompletedEventHandler ei;

        private GetAllFactoryCompletedEventHandler ej;

        private GetMyAllFactoryCompletedEventHandler ek;

        private InsertFactoryCompletedEventHandler el;

        private UpdateFactoryCompletedEventHandler em;

        /// <summary>
        /// Removing a handler that was never added leaves the field unchanged. Removing the last
        /// remaining handler sets the field back to null, not to an empty list, which is why every
        /// raise needs its null test.
        /// </summary>
        private GetFileDsCompletedEventHandler ko;

        private GetFileDs2CompletedEventHandler kp;

        private GetFileDs2JsonCompletedEventHandler kq;

        private GetFileJsonCompletedEventHandler kr;

        private GetFileDs3CompletedEventHandler ks;

        private GetFileDs4CompletedEventHandler kt;

        private SetSnapFileNameCompletedEventHandler ku;

        private SetStatusCompletedEventHandler kv;

        private DeleteUpdoadFileCompletedEventHandler kw;

        private InsertErrorCorrectCompletedEventHandler kx;

        private DownloadFileCompletedEventHandler ky;

        private UploadFileCompletedEventHandler kz;

        private UploadWinnerFileCompletedEventHandler la;

        private UploadWinnerFileAndTypeCompletedEventHandler lb;

        private UpdateMd5WinnerProjectsCompletedEventHandler lc;

        private GetWinnerFileListCompletedEventHandler ld;

        private GetWinnerFileList2CompletedEventHandler le;

        private GetWinnerFileList4JsonExtCompletedEventHandler lf;

        private GetWinnerFileList4JsonExt2CompletedEventHandler lg;

        private GetWinnerProjectListCompletedEventHandler lh;

        private GetWinnerFileListExtCompletedEventHandler li;

        private DownloadWinnerFileCompletedEventHandler lj;

        private GetWinnerFileAndTypeCompletedEventHandler lk;

        /// <summary>
        /// If the same handler is added twice, it is called twice per raise. One remove takes out
        /// only its last occurrence, so the handler keeps firing until it has been removed as often
        /// as it was added.
        /// </summary>
        private GetData4ReplaceProductCompletedEventHandler bj;

        private GetData4ReplaceProduct2CompletedEventHandler bk;

        private GetProductAndAppendixCompletedEventHandler bl;

        private GetProductAndAppendixsCompletedEventHandler bm;

        private GetProductAndAppendixByIDCompletedEventHandler bn;

        private GetForceAppendixListCompletedEventHandler bo;

        private GetReplaceProductListCompletedEventHandler bp;

        private UpdatePriceCompletedEventHandler bq;

        private UpdateProductAppendixCompletedEventHandler br;

        private UpdateAppendixPriceCompletedEventHandler bs;

        private UpdateProductNameCompletedEventHandler bt;

        private UpdateCustomIDRelationsCompletedEventHandler bu;

        private GetProductIDCompletedEventHandler bv;

        private GetCategoryLastModifyTimeListAllCompletedEventHandler bw;

        private GetCategoryListCompletedEventHandler bx;

        private GetCategoryChildListCompletedEventHandler bz;

        private GetCategoryListByParentIDCompletedEventHandler ca;

        private GetCategoryCompletedEventHandler cb;

        private GetCategoryByNameCompletedEventHandler cc;

        private GetCategoryAppendListCompletedEventHandler cd;

        private GetCategoryAppendCompletedEventHandler ce;

        private GetCategoryAppendAndValueCompletedEventHandler cf;

        private GetCategoryAppendValueCompletedEventHandler cg;

        private GetCategoryListByQueryCompletedEventHandler ch;

        private InsertCategoryAppendCompletedEventHandler ci;

        private UpdateCategoryAppendCompletedEventHandler cj;

        /// <summary>
        /// A handler that throws ends the invocation list for that raise. Subscribers after it on
        /// the same field are not called, and the exception reaches the code that raised the event.
        /// </summary>
        private GetMyProductAndAppendixCompletedEventHandler io;

        private GetMyProductAndAppendixsCompletedEventHandler ip;

        private BatGetFactoryProductCompletedEventHandler iq;

        private GetFactoryProductOneCompletedEventHandler ir;

        private GetFactoryProductOne2CompletedEventHandler it;

        private GetFactoryProductOne4CompletedEventHandler iu;

        private GetFactoryProductAllModelCompletedEventHandler iv;

        private GetProjectTemplateTreeListByFactoryIdCompletedEventHandler iw;

        private GetProjectTemplateTreeListByFactoryIdAndParentIdCompletedEventHandler ix;

        private GetProjectTemplateBomListCompletedEventHandler iy;

        private InsertProjectTemplateBomCompletedEventHandler iz;

        private UpdateProjectTemplateBomCompletedEventHandler ja;

        private UpdateProjectTemplateBomDataSetCompletedEventHandler jb;

        private DeleteProjectTemplateBomCompletedEventHandler jc;

        private InsertProjectTemplateTreeCompletedEventHandler jd;

        private GetSameNameCompletedEventHandler je;

        private ExistNameCompletedEventHandler jf;

        private UpdateProjectTemplateTreeCompletedEventHandler jg;

        private UpdateProjectTemplateTreesCompletedEventHandler jh;

        private DeleteProjectTemplateTreeCompletedEventHandler ji;

        private ShareProjectTemplateTreeCompletedEventHandler jj;

        private ProjectTemplateTreeMoveCompletedEventHandler jk;

        private UpdateProjectTemplateTreePriceCompletedEventHandler jl;

        private DeleteSupplierCompletedEventHandler jm;

        private InsertSupplierCompletedEventHandler jn;

        /// <summary>
        /// These fields are per instance. Handlers added on one DataService are never called for
        /// calls made on another instance, even when both instances target the same server.
        /// </summary>
        private GetPageProductListFromIndexCompletedEventHandler ah;

        private GetPageProductModalListFromIndexCompletedEventHandler ai;

        private GetPageProductListCountFromIndexCompletedEventHandler aj;

        private GetProductInfoCompletedEventHandler ak;

        private GetProductInfo2CompletedEventHandler al;

        private GetProductInfoFromModelCompletedEventHandler am;

        private GetProductListXmlCompletedEventHandler an;

        private GetProductListCompletedEventHandler ao;

        private GetProductList2CompletedEventHandler ap;

        private GetProductList2PageCompletedEventHandler aq;

        private GetProductList2CountCompletedEventHandler ar;

        private GetProductListAllInfoCompletedEventHandler at;

        private GetProductModelListCompletedEventHandler au;

        private GetProductModelListByQueryValCompletedEventHandler av;

        private GetPageProductListCompletedEventHandler aw;

        private GetProductListCountCompletedEventHandler ax;

        private GetProductInnerModelListCompletedEventHandler ay;

        private GetProductAppendixListCompletedEventHandler az;

        private GetProductAppendixList2CompletedEventHandler ba;

        private GetProductAppendixInfoCompletedEventHandler bb;

        private GetProductAppendixInnerModelListCompletedEventHandler bc;

        private GetData4ProductSelectCompletedEventHandler bd;

        private GetData4ProductSelect2CompletedEventHandler be;

        private GetData4ProductSelect3CompletedEventHandler bf;

        private GetData4ProductSelectStatisticsCompletedEventHandler bg;

        private GetProductIDsCompletedEventHandler bh;

        private GetProductIDs2CompletedEventHandler bi;
    }
}
