using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches one email list by Id, optionally active lists only.
    /// </summary>
    public class GetEmailListInformationRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListInformationRequest"/> class.
        /// </summary>
        public GetEmailListInformationRequest()
        {
            // Guid.Empty means no list was chosen.
            Id = Guid.Empty;
            // Inactive lists are included unless ActiveOnly is set.
            ActiveOnly = false;
        }
		/// <summary>
		/// Id of the email list to find
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

        /// <summary>
        /// Should we only include active list
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ActiveOnly { get; set; }
    }
    /// <summary>
    /// Returns the found email list.
    /// </summary>
    public class GetEmailListInformationResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailListInformationResponse"/> class.
        /// </summary>
		public GetEmailListInformationResponse()
        {

            // Pre-built so the member is never null when nothing is found.
            EmailListInformation = new EmailListInformation();
        }
        /// <summary>
        /// Email list information
        /// </summary>
        [DataMember(IsRequired = true)]
        public EmailListInformation EmailListInformation { get; set; }
    }
}
