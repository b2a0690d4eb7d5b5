/*
 * Request contract asking for a count for one yard, identified by YardId, which starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripsInProcessCountRequest : RequestAndResponse.BaseRequest
    {
        public GetTripsInProcessCountRequest()
            : base()
        {
            this.YardId = Guid.Empty;
        }

        [DataMember( IsRequired=true )]
        public Guid YardId { get; set; }
    }
}
