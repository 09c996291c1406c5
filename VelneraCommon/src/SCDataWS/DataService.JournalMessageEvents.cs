/*
 * Declares public events on the DataService SOAP HTTP client proxy, each typed by its own handler
 * delegate and named for one inquiry, journal, message or log operation. Warning CS1591 is turned
 * off around the declarations so these public members need no XML documentation comments, and it
 * is restored after the namespace so later code keeps the check. Because the class is partial,
 * every declaration of it that names a base class must name SoapHttpClientProtocol.
 */
#pragma warning disable 1591

namespace Velnera.Common.SCDataWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each of these is a field-like event: its delegate stays null until a handler is added
        /// with +=, so code that raises it must check for null first. Handlers attached to one
        /// event are kept apart from those of every other event.
        /// </summary>
        public event GetOneInquiryCompletedEventHandler GetOneInquiryCompleted;
        
        public event GetInquirySubmitListCompletedEventHandler GetInquirySubmitListCompleted;
        
        public event GetInquiryListCompletedEventHandler GetInquiryListCompleted;
        
        public event GetInquiryListCountCompletedEventHandler GetInquiryListCountCompleted;
        
        public event DeleteInquiryListCompletedEventHandler DeleteInquiryListCompleted;
        
        public event InsertJournalsDataSetCompletedEventHandler InsertJournalsDataSetCompleted;
        
        public event GetJournalsDateList4PageCompletedEventHandler GetJournalsDateList4PageCompleted;
        
        public event GetJournalsDateListCountCompletedEventHandler GetJournalsDateListCountCompleted;
        
        public event GetJournalsCreatorList4PageCompletedEventHandler GetJournalsCreatorList4PageCompleted;
        
        public event GetJournalsCreatorListCountCompletedEventHandler GetJournalsCreatorListCountCompleted;
        
        public event GetJournalsListCompletedEventHandler GetJournalsListCompleted;
        
        public event GetJournalsDetailsListCompletedEventHandler GetJournalsDetailsListCompleted;
        
        public event GetJournalsDetailsList4ProjectCompletedEventHandler GetJournalsDetailsList4ProjectCompleted;
        
        public event InsertMessageCompletedEventHandler InsertMessageCompleted;
        
        public event GetMessageListCompletedEventHandler GetMessageListCompleted;
        
        public event GetMessageListCountCompletedEventHandler GetMessageListCountCompleted;
        
        public event DeleteMessageCompletedEventHandler DeleteMessageCompleted;
        
        public event DeleteAllMessagesCompletedEventHandler DeleteAllMessagesCompleted;
        
        public event UpdateMsgReadStatusCompletedEventHandler UpdateMsgReadStatusCompleted;
        
        public event SignMsgReadedCompletedEventHandler SignMsgReadedCompleted;
        
        public event CollectMessageCompletedEventHandler CollectMessageCompleted;
        
        /// <summary>
        /// GetOneMsgCompleted and GetOneMessageCompleted are separate events with separate handler
        /// types, so a handler attached to one is never called through the other.
        /// </summary>
        public event GetOneMsgCompletedEventHandler GetOneMsgCompleted;
        
        public event GetOneMessageCompletedEventHandler GetOneMessageCompleted;
        
        public event GetReceiveUserHasMsgCompletedEventHandler GetReceiveUserHasMsgCompleted;
        
        public event GetLogsListCompletedEventHandler GetLogsListCompleted;
        
        public event GetLogsList4DistinctCompletedEventHandler GetLogsList4DistinctCompleted;
        
        public event GetLogsList2CompletedEventHandler GetLogsList2Completed;
    }
}

#pragma warning restore 1591
