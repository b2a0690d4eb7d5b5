/*
 * Holds the header of one customer invoice in a yard: its numbers, status as an int, dates,
 * printed, paid and transfer flags, the amounts, and a CurrencyFactor beside its CurrencyId.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InvoiceHead
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid CurrencyId { get; set; }
        /// <summary>
        /// VoidedByUserId and VoidDate are nullable, so null records no voiding user or date.
        /// </summary>
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public long InvoiceNumber { get; set; }
        public string InternalInvoiceNumber { get; set; }
        public long OriginationDocumentNumber { get; set; }
        public int InvoiceStatus { get; set; }
        public System.DateTime InvoiceDate { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public bool Printed { get; set; }
        public bool IsPaid { get; set; }
        public bool IsTransferred { get; set; }
        public Nullable<System.DateTime> TransferDate { get; set; }
        public decimal AmountDue { get; set; }
        public decimal MerchandiseAmount { get; set; }
        public decimal ShipWeightBasedAmount { get; set; }
        public decimal MillWeightBasedAmount { get; set; }
        /// <summary>
        /// AdjustmentAmount and AdjustmentDate are nullable, so an absent adjustment reads as null
        /// rather than 0 or DateTime.MinValue.
        /// </summary>
        public Nullable<decimal> AdjustmentAmount { get; set; }
        public Nullable<System.DateTime> AdjustmentDate { get; set; }
        public string AdjustmentReason { get; set; }
        /// <summary>
        /// As a decimal, the factor holds base-ten fractions exactly, unlike a double.
        /// </summary>
        public decimal CurrencyFactor { get; set; }
        public string TaxCode { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
