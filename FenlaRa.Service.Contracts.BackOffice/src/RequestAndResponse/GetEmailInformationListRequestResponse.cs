using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Lists email records, either all of them or those tied to RefId when ById is set.
    /// </summary>
    public class GetEmailInformationListRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailInformationListRequest"/> class.
        /// </summary>
        public GetEmailInformationListRequest()
        {
            // Guid.Empty together with ById false asks for every email, not one reference.
            RefId = Guid.Empty;
            ById = false;
            // -1 is the starting value meaning no type was picked; 0 is not used for that.
            Type = -1;
            Name = string.Empty;
        }
        /// <summary>
        /// Should we return the emails by the refid or all emailinformation
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ById { get; set; }
        /// <summary>
        /// Email name filter; empty by default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Id related to the email (like the invoice id)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }

        /// <summary>
        /// Type of email that is being retrieved
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Type { get; set; }

        /// <summary>
        /// Do they want to include the dispatch record
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeDispatch { get; set; }
    }
    /// <summary>
    /// Returns the matching email records.
    /// </summary>
    public class GetEmailInformationListResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEmailInformationListResponse"/> class.
        /// </summary>
		public GetEmailInformationListResponse()
        {

            // An empty list, never null, when nothing matches.
            EmailInformationList = new System.Collections.Generic.List<EmailInformation>();
        }
        /// <summary>
        /// List of email information
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<EmailInformation> EmailInformationList { get; set; }
    }
}
