/*
 * Carries a prepaid payment: a customer identifier, a decimal amount paid, a void flag and a
 * transaction number.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrepaidPayRequest : BaseRequest
    {
        public PrepaidPayRequest()
        {
            // Each member is reset here, so unset values go out as Guid.Empty, 0, false and 0.
            CustomerId = Guid.Empty;
            AmountPaid = 0M;
            IsVoid = false;
            TransactionNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsVoid { get; set; }

        [DataMember(IsRequired = true)]
        public int TransactionNumber { get; set; }
    }
}
