/*
 * Request contract that names one yard by YardId.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetYardAccountingSystemRequest : BaseRequest
    {
        public GetYardAccountingSystemRequest()
        {
            // The id starts at Guid.Empty, and the contract itself does not reject an empty id.
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
