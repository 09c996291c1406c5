#pragma warning disable 1591

namespace Velnera.Common.DataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event GetProductInnerModelAndPriceList4JsonCompletedEventHandler GetProductInnerModelAndPriceList4JsonCompleted;

        /// <remarks/>
        public event GetClassJson4Dq123CompletedEventHandler GetClassJson4Dq123Completed;

        /// <remarks/>
        public event GetClassJson4Dq123PlusCompletedEventHandler GetClassJson4Dq123PlusCompleted;

        /// <remarks/>
        public event GetProductInfoByClassIdAndInnerModel4JsonCompletedEventHandler GetProductInfoByClassIdAndInnerModel4JsonCompleted;

        /// <remarks/>
        public event GetProductInfoByProducId4JsonCompletedEventHandler GetProductInfoByProducId4JsonCompleted;

        /// <remarks/>
        public event GetClassListByQuery4JsonCompletedEventHandler GetClassListByQuery4JsonCompleted;

        /// <remarks/>
        public event GetPageFactoryProductJsonCompletedEventHandler GetPageFactoryProductJsonCompleted;

        /// <remarks/>
        public event GetPageFactoryProduct2JsonCompletedEventHandler GetPageFactoryProduct2JsonCompleted;

        /// <remarks/>
        public event GetClassDiscount4Page4JsonCompletedEventHandler GetClassDiscount4Page4JsonCompleted;

        /// <remarks/>
        public event GetUGCBrandCountCompletedEventHandler GetUGCBrandCountCompleted;

        /// <remarks/>
        public event GetUGCUploaderCountCompletedEventHandler GetUGCUploaderCountCompleted;

        /// <remarks/>
        public event GetDq123PraiseCountCompletedEventHandler GetDq123PraiseCountCompleted;

        /// <remarks/>
        public event GetDq123PraiseMemberCountCompletedEventHandler GetDq123PraiseMemberCountCompleted;

        /// <remarks/>
        public event GetDq123PraiseProductCountCompletedEventHandler GetDq123PraiseProductCountCompleted;

        /// <remarks/>
        public event GetActiveUserCount4SuperProductCompletedEventHandler GetActiveUserCount4SuperProductCompleted;

        /// <remarks/>
        public event GetActiveUserCount4ExWinnerCompletedEventHandler GetActiveUserCount4ExWinnerCompleted;

        /// <remarks/>
        public event InsertPraiseCompletedEventHandler InsertPraiseCompleted;

        /// <remarks/>
        public event InsertPraise2CompletedEventHandler InsertPraise2Completed;

        /// <remarks/>
        public event GetPraiseStatisticsCompletedEventHandler GetPraiseStatisticsCompleted;

        /// <remarks/>
        public event GetPraiseUsersCompletedEventHandler GetPraiseUsersCompleted;

        /// <remarks/>
        public event GetPraiseUsersDSCompletedEventHandler GetPraiseUsersDSCompleted;

        /// <remarks/>
        public event GetLatestPraiseListJsonCompletedEventHandler GetLatestPraiseListJsonCompleted;

        /// <remarks/>
        public event GetMostPopularPraiseListJsonCompletedEventHandler GetMostPopularPraiseListJsonCompleted;

        /// <remarks/>
        public event GetPraiseListCompletedEventHandler GetPraiseListCompleted;

        /// <remarks/>
        public event GetPraiseList4JsonCompletedEventHandler GetPraiseList4JsonCompleted;
    }
}

#pragma warning restore 1591
