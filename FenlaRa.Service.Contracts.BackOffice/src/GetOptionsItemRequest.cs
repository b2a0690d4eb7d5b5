/*
 * Request for one options item by Id within a yard; both Guids start at Guid.Empty until the
 * caller sets them.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetOptionsItemRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetOptionsItemRequest()
            : base()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
