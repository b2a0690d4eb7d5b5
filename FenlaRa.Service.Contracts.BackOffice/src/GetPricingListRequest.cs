/*
 * Request message holding two required Guids, CommodityId and CustomerId, both set to Guid.Empty
 * by the constructor and sent that way if the caller leaves them unassigned.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPricingListRequest : BaseRequest
    {
        public GetPricingListRequest() :
            base()
        {
            CustomerId = Guid.Empty;
            CommodityId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
