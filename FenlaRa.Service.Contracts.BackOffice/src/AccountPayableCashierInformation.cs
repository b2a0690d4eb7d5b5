/*
 * Carries one cashier payment record across a WCF data contract: who was paid, the amount,
 * rounding, drawer, currency and accounting-transfer state. The constructor fills every member
 * with a default, so a newly built instance has empty rather than null values in most of its
 * string members. DataContractSerializer does not run constructors when deserializing, so incoming
 * objects get only the values present in the message.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableCashierInformation
    {
        /// <summary>
        /// These defaults apply only to objects built in code. IsRequired = true on every member
        /// means a message missing any of these elements fails deserialization rather than falling
        /// back to these values.
        /// </summary>
        public AccountPayableCashierInformation()
        {
            // Each new instance gets a fresh Guid, so two separately constructed objects never
            // share an Id unless one is overwritten.
            Id = Guid.NewGuid();
            PayToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToCustomerName = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            // PaidDate is nullable but is stamped with DateHelper's current time at construction
            // instead of being left null.
            PaidDate = DateHelper.Now();
            AmountPaid = 0m;
            PaymentMethod = 0;
            UserId = Guid.Empty;
            // The drawer, yard, currency and invoice links start as null, meaning not set. PayToId
            // and UserId use Guid.Empty instead, because their types are not nullable.
            CashDrawerId = null;
            YardId = null;
            ReceiptNumber = string.Empty;
            TransferredToAccounting = false;
            DateTransferredToAccounting = null;
            RoundAmount = 0m;
            RoundAction = 0;
            Operator = null;
            Drawer = null;
            CashRemainderPaid = 0;
            CurrencyId = null;
            CurrencyConversionFactor = 0m;
            InvoiceHeadId = null;         
            IsVoid = false;
            PaymentMethodDeduction = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public String ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RoundAmount { get; set; }

        [DataMember(IsRequired = true)]
        public int RoundAction { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToCustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToLastName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CashDrawerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }

        [DataMember(IsRequired = true)]
        public bool TransferredToAccounting { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateTransferredToAccounting { get; set; }

        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        [DataMember(IsRequired = true)]
        public string Drawer { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }


		[DataMember(IsRequired = true)]
		public Guid? CurrencyId { get; set; }
		[DataMember(IsRequired = true)]
		public decimal CurrencyConversionFactor { get; set; }


		[DataMember(IsRequired = true)]
		public Guid? InvoiceHeadId { get; set; }

	    [DataMember(IsRequired = true)]
	    public bool IsVoid { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaymentMethodDeduction { get; set; }
    }
}
