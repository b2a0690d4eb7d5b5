using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines the request used to get a collection of <see cref="UserDefinedListValueInformation"/>
    /// </summary>
    public class GetUserDefinedListValueCollectionRequest : BaseRequest
    {
        public GetUserDefinedListValueCollectionRequest()
        {
            // Starts as Guid.Empty, meaning no list was chosen; the member is not required on the
            // wire.
            UserDefinedListId = Guid.Empty;
        }

        /// <summary>
        /// Requested <see cref="UserDefinedListInformation"/>
        /// </summary>
        [DataMember]
        public Guid UserDefinedListId { get; set; }
    }
}
