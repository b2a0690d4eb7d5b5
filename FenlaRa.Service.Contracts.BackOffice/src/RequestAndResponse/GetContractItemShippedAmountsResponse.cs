/*
 * Reports the shipped weight and shipped quantity for one contract item and carries that item's
 * id. Weight and quantity start at 0M and the id at Guid.Empty, so an unfilled reply reads as
 * nothing shipped.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetContractItemShippedAmountsResponse : BaseResponse
    {
        public GetContractItemShippedAmountsResponse()
        {
            ShippedWeight = 0M;
            ShippedQuantity = 0M;
            ContractItemId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public decimal ShippedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShippedQuantity { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }
    }
}
