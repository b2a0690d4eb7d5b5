/*
 * Request/response pair for cloning the parent commodity named by Id into the yard named by
 * YardId. The response adds nothing to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CloneParentCommodityRequest : BaseRequest
    {
        public CloneParentCommodityRequest()
            : base()
        {
            // A new request starts with freshly generated random Guids, not Guid.Empty. Any id the
            // caller does not overwrite is sent as a random value.
            Id = Guid.NewGuid();
            YardId = Guid.NewGuid();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class CloneParentCommodityResponse : BaseResponse
    {
        public CloneParentCommodityResponse()
            : base()
        {
        }
    }
}
