using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for the generic properties of a reference within a yard.
    /// </summary>
    public class GetGenericPropertiesRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGenericPropertiesRequest"/> class.
        /// </summary>
        public GetGenericPropertiesRequest()
        {
            // Both ids start as Guid.Empty, meaning not chosen.
            YardId = Guid.Empty;
            ReferenceId = Guid.Empty;
        }

        /// <summary>
        /// Id of the object the properties belong to.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        /// <summary>
        /// Yard whose settings apply.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    /// <summary>
    /// Returns the generic properties found.
    /// </summary>
    public class GetGenericPropertiesResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGenericPropertiesResponse"/> class.
        /// </summary>
        public GetGenericPropertiesResponse()
        {
            
            // Pre-built so the member is never null.
            GenericPropertiesInformation = new GenericPropertiesInformation();
        }

        [DataMember(IsRequired = true)]
        public GenericPropertiesInformation GenericPropertiesInformation { get; set; }
    }
}
