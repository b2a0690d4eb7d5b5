/*
 * Carries one check's details for an ACH transfer as a data contract. These are ids linking it to
 * a payable payment, a check account and a customer, plus the check number, date, amount, payee
 * and currency. Every member is marked IsRequired, so DataContractSerializer rejects incoming data
 * that omits any of them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Ach
{
    [DataContract]
    public class AchTransferCheckInformation
    {
        /// <summary>
        /// These defaults apply only to objects created in code; DataContractSerializer does not
        /// run this constructor when deserializing.
        /// </summary>
        public AchTransferCheckInformation()
        {
            Id = Guid.NewGuid();
            AccountsPayableCashierId = Guid.Empty;
            CheckAccountId = Guid.Empty;
            CustomerId = Guid.Empty;
            CheckNumber = 0;
            // CheckDate defaults to UTC time, whereas the ACH log and settings contracts default
            // their dates to local time.
            CheckDate = DateTime.UtcNow;
            Amount = 0.0m;
            CurrencyId = Guid.Empty;
            CurrencyConversionFactor = 0.0m;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AccountsPayableCashierId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CheckDate { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        /// <summary>
        /// PayToTheOrderOf is the one member the constructor leaves unset, so it stays null until
        /// assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PayToTheOrderOf { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }
    }
}
