/*
 * Describes one check, carrying a cashier link in AccountsPayableCashierId, the payee name and
 * mailing address, the check number, amount, status and currency. As with the other contracts
 * here, the constructor supplies in-code defaults and every member is marked required for the data
 * contract serializer.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableCheckInformation
    {
        public AccountPayableCheckInformation()
        {
            // Id is fresh for each instance, while AccountsPayableCashierId and CheckAccountId
            // start as Guid.Empty, which stays distinguishable from any generated Guid.
            Id = Guid.NewGuid();
            AccountsPayableCashierId = Guid.Empty;
            CheckAccountId = Guid.Empty;
            CheckNumber = 0;
            Amount = 0;
            PayToTheOrderOf = string.Empty;
            Memo = string.Empty;
            Company = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            CheckStatus = 0;
            // CheckAccountName is the only string left null; the payee, memo and address strings
            // start empty.
            CheckAccountName = null;

			// CurrencyId here is a non-nullable Guid defaulting to Guid.Empty, whereas the cashier
			// contract uses a nullable CurrencyId defaulting to null. Code mapping between the two
			// has to convert one representation to the other.
			CurrencyId = Guid.Empty;
			CurrencyConversionFactor = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AccountsPayableCashierId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToTheOrderOf { get; set; }

        [DataMember(IsRequired = true)]
        public String Memo { get; set; }

        [DataMember(IsRequired = true)]
        public String Company { get; set; }

        [DataMember(IsRequired = true)]
        public String Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public String Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public String City { get; set; }

        [DataMember(IsRequired = true)]
        public String State { get; set; }

        [DataMember(IsRequired = true)]
        public String Zip { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckAccountName { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CurrencyId { get; set; }
		[DataMember(IsRequired = true)]
		public decimal CurrencyConversionFactor { get; set; }
	}
}
