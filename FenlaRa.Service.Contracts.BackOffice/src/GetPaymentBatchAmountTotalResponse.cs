/*
 * Returns one decimal sum for line items. A response built in code reports 0 until the sum is set.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentBatchAmountTotalResponse : BaseResponse
    {
        public GetPaymentBatchAmountTotalResponse()
        {
            ApLineItemsSum = 0;
        }

        [DataMember(IsRequired = true)]
        public decimal ApLineItemsSum { get; set; }
    }
}
