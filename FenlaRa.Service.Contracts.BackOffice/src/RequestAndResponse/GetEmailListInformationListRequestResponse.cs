using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Lists email lists that match a search string.
    /// </summary>
    public class GetEmailListInformationListRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListInformationListRequest"/> class.
        /// </summary>
        public GetEmailListInformationListRequest()
        {
            // Empty rather than null; how the service treats an empty search is up to the handler.
            SearchString = string.Empty;
        }

        /// <summary>
		/// Search string to use
		/// </summary>
		[DataMember(IsRequired = true)]
		public string SearchString { get; set; }    
    }
    /// <summary>
    /// Returns the matching email lists.
    /// </summary>
    public class GetEmailListInformationListResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListInformationListResponse"/> class.
        /// </summary>
		public GetEmailListInformationListResponse()
        {

            // Starts as an empty list so a response with no matches still serializes as an empty
            // collection.
            EmailListInformationList = new System.Collections.Generic.List<EmailListInformation>();
        }
        /// <summary>
        /// List of email list informatoin
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<EmailListInformation> EmailListInformationList { get; set; }
    }
}
