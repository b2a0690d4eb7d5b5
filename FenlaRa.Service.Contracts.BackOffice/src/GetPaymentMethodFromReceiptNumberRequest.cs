/*
 * Carries a receipt number and a yard id as a plain request. Both start empty, with the receipt
 * number as string.Empty rather than null, so it starts non-null.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentMethodFromReceiptNumberRequest : BaseRequest
    {
        public GetPaymentMethodFromReceiptNumberRequest()
        {
            YardId = Guid.Empty;
            ReceiptNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
