using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
 
    /// <summary>
    /// Deletes one email record, picked by Id.
    /// </summary>
    public class DeleteEmailInformationRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmailInformationRequest"/> class.
        /// </summary>
        public DeleteEmailInformationRequest()
        {

            // Guid.Empty means nothing was chosen; the caller must set Id.
            Id = Guid.Empty;
        }
        /// <summary>
        /// Id to delete
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
    /// <summary>
    /// The outcome is told only by the base success flag and failure text.
    /// </summary>
    public class DeleteEmailInformationResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmailInformationResponse"/> class.
        /// </summary>
        public DeleteEmailInformationResponse()
        {
        }
    
    }
}
