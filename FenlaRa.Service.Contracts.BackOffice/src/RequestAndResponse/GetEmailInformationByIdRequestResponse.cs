using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches one email record by Id, with its dispatch record if wanted.
    /// </summary>
    public class GetEmailInformationByIdRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailInformationByIdRequest"/> class.
        /// </summary>
        public GetEmailInformationByIdRequest()
        {
            // Guid.Empty means no email was picked; the caller must set it.
            Id = Guid.Empty;
            // The dispatch record is left out unless asked for.
            IncludeDispatch = false;
        }
		/// <summary>
		/// Id of the email information
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

        /// <summary>
        /// Should we get the dispatch record as well
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeDispatch { get; set; }
        
    }
    /// <summary>
    /// Holds the found email, or an empty placeholder when nothing was loaded.
    /// </summary>
    public class GetEmailInformationByIdResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailInformationByIdResponse"/> class.
        /// </summary>
		public GetEmailInformationByIdResponse()
        {

            // Pre-built so the member is never null, even on failure.
            EmailInformation = new EmailInformation();
        }
        /// <summary>
        /// Informatoin about the email
        /// </summary>
        [DataMember(IsRequired = true)]
        public EmailInformation EmailInformation { get; set; }
    }
}
