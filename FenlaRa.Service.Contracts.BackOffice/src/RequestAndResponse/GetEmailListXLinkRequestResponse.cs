using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches the email lists linked to the object given by RefId.
    /// </summary>
    public class GetEmailListsXLinkRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListsXLinkRequest"/> class.
        /// </summary>
        public GetEmailListsXLinkRequest()
        {
            // Guid.Empty means no object was named; the caller must set it.
            RefId = Guid.Empty;
        }
        /// <summary>
        /// The ref id of the object we want to get the email lists for
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }

        
    }
    /// <summary>
    /// Returns the email lists linked to the reference.
    /// </summary>
    public class GetEmailListsXLinkResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListsXLinkResponse"/> class.
        /// </summary>
		public GetEmailListsXLinkResponse()
        {

            // An empty list, never null, when there are no links.
            EmailListInformationList = new System.Collections.Generic.List<EmailListInformation>();
        }
        /// <summary>
        /// List of info
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<EmailListInformation> EmailListInformationList { get; set; }
    }
}
