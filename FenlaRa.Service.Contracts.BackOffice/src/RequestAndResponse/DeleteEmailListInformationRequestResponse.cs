using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
 
    /// <summary>
    /// Removes one email list, picked by Id.
    /// </summary>
    public class DeleteEmailListInformationRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmailListInformationRequest"/> class.
        /// </summary>
        public DeleteEmailListInformationRequest()
        {

            // Guid.Empty means no list was chosen, so the caller must set Id before sending.
            Id = Guid.Empty;
        }
		/// <summary>
		/// Id of the email list to delete
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
        
    }
    /// <summary>
    /// The outcome is told only by the base Success and FailureInformation.
    /// </summary>
    public class DeleteEmailListInformationResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmailListInformationResponse"/> class.
        /// </summary>
        public DeleteEmailListInformationResponse()
        {
        }
    
    }
}
