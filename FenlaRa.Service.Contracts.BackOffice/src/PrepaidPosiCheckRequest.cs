/*
 * Carries a prepaid payment by check: customer and check account identifiers, a decimal amount, a
 * check number, a void flag and a transaction number, all reset to empty or zero values in the
 * constructor.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrepaidPosiCheckRequest : BaseRequest
    {
        public PrepaidPosiCheckRequest()
        {
            CustomerId = Guid.Empty;
            CheckAccountId = Guid.Empty;
            AmountPaid = 0M;
            IsVoid = false;
            TransactionNumber = 0;
            // CheckNumber is a string and defaults to the text "0", not to an empty string like
            // the other string members in these contracts.
            CheckNumber = "0";
        }

        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsVoid { get; set; }

        [DataMember(IsRequired = true)]
        public int TransactionNumber { get; set; }
    }
}
