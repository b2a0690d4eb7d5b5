/*
 * Request for the usage numbers of one yard; YardId starts as Guid.Empty until a caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.License
{
    public class GetUsageNumbersRequest : BaseRequest
    {
        public GetUsageNumbersRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember]
        public Guid YardId { get; set; }
    }
}
