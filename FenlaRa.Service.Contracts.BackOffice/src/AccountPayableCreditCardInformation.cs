/*
 * Holds the authorization number, memo and integer status recorded for a credit card payment,
 * linked through AccountsPayableCashierId. The constructor gives a new Guid Id, Guid.Empty for the
 * link, empty strings and status 0.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableCreditCardInformation
    {
        public AccountPayableCreditCardInformation()
        {
            Id = Guid.NewGuid();
            AccountsPayableCashierId = Guid.Empty;
            AuthorizationNumber = string.Empty;
            Memo = string.Empty;
            Status = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AccountsPayableCashierId { get; set; }

        [DataMember(IsRequired = true)]
        public String AuthorizationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public String Memo { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }
    }
}
