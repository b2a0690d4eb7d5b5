/*
 * Response reporting how a receipt was paid, the amount and when. A new instance has
 * PaymentMethod.None and a zero amount, and DatePaid holds the UTC time of construction rather
 * than DateTime.MinValue.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentMethodFromReceiptNumberResponse : RequestAndResponse.BaseResponse
    {
        public GetPaymentMethodFromReceiptNumberResponse()
        {
            PaymentMethod = PaymentMethod.None;
            AmountPaid = decimal.Zero;
            DatePaid = DateTime.UtcNow;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal AmountPaid { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public DateTime DatePaid { get; set; }
    }
}
