/*
 * Defines the invoice header contract and its tax lines. InvoiceInformation carries the customer,
 * yard, currency, status, amounts, and the void, transfer and adjustment details, and it holds its
 * taxes as a list of InvoiceTaxInformation. Each tax line refers to a header through
 * InvoiceHeadId. Both types mark their serialized members as required, so a serialized invoice
 * must carry every one of them, including the nested tax list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
   public class InvoiceInformation
    {
       /// <summary>
       /// Unlike a tax line, a new invoice gets a fresh Guid at once, so two invoices built in code
       /// do not share an Id. InvoiceNumber stays 0 until assigned, and ShipmentIds is not set
       /// here, so it is null on a new instance.
       /// </summary>
       public InvoiceInformation() {
           Id = Guid.NewGuid();
           CustomerId = Guid.Empty;
           YardId = Guid.Empty;
           CurrencyId = Guid.Empty;
           CurrencyFactor = 1.00M;
           InvoiceNumber = 0;
           DateCreated = DateHelper.Now();
           InvoiceDate = DateHelper.Now();
           // The enum is qualified with its namespace because, inside this class, the name
           // InvoiceStatus refers to the int property. The status is stored as its integer value,
           // so Open is sent as that number.
           InvoiceStatus = (int)BackOffice.InvoiceStatus.Open;
           Printed = false;
           AmountDue = 0;
           DueDate = null;
           VoidDate = null;
           VoidedByUserId = null;
           VoidReason = null;
           IsTransferred = false;
           TransferDate = null;
           // The nullable adjustment, void and transfer members start as null, which keeps "not
           // adjusted" or "not voided" apart from a zero amount or a default date.
           AdjustmentAmount = null;
           AdjustmentDate = null;
           AdjustmentReason = null;
           MerchandiseAmount = 0;
           // Taxes starts as an empty list, so code that builds a new invoice can add tax lines
           // without a null check.
           Taxes = new List<InvoiceTaxInformation>();
           InternalInvoiceNumber = string.Empty;
           CurrencyName = "";
           TaxCode = string.Empty;
           IsPaid = false;
       }

       [DataMember(IsRequired = true)]
       public DateTime InvoiceDate { get; set; }
       [DataMember(IsRequired = true)]
       public Guid Id { get; set; }
       [DataMember(IsRequired = true)]
       public Guid CustomerId { get; set; }
       [DataMember(IsRequired = true)]
       public Guid YardId { get; set; }
       [DataMember(IsRequired = true)]
       public long InvoiceNumber { get; set; }
       [DataMember(IsRequired = true)]
       public DateTime DateCreated { get; set; }
       [DataMember(IsRequired = true)]
       public int InvoiceStatus { get; set; }
       [DataMember(IsRequired = true)]
       public bool Printed { get; set; }
       [DataMember(IsRequired = true)]
       public decimal AmountDue { get; set; }
       [DataMember(IsRequired = true)]
       public DateTime? DueDate { get; set; }
       [DataMember(IsRequired = true)]
       public DateTime? VoidDate { get; set; }
       [DataMember(IsRequired = true)]
       public Guid? VoidedByUserId { get; set; }
       [DataMember(IsRequired = true)]
       public bool IsTransferred { get; set; }
       [DataMember(IsRequired = true)]
       public DateTime? TransferDate { get; set; }
       [DataMember(IsRequired = true)]
       public decimal? AdjustmentAmount { get; set; }
       [DataMember(IsRequired = true)]
       public DateTime? AdjustmentDate { get; set; }
       [DataMember(IsRequired = true)]
       public string AdjustmentReason { get; set; }
       [DataMember(IsRequired = true)]
       public decimal MerchandiseAmount { get; set; }
       [DataMember(IsRequired = true)]
       public List<InvoiceTaxInformation> Taxes { get; set; }
       /// <summary>
       /// These two amounts have no DataMember attribute, so under the opt-in data contract rules
       /// they are never serialized, and a deserialized invoice always has them at zero.
       /// </summary>
       public decimal ShipWeightBasedAmount { get; set; }
       public decimal MillWeightBasedAmount { get; set; }
       [DataMember(IsRequired = true)]
       public long OriginationDocumentNumber { get; set; }
       [DataMember(IsRequired = true)]
       public List<Guid> ShipmentIds { get; set; }
       [DataMember(IsRequired = true)]
       public Guid CurrencyId { get; set; }
       [DataMember(IsRequired = true)]
       public decimal CurrencyFactor { get; set; }
       [DataMember(IsRequired = true)]
       public string TaxCode { get; set; }
       [DataMember(IsRequired = true)]
       public string InternalInvoiceNumber { get; set; }
       [DataMember(IsRequired = true)]
       public VoidReasonInformation VoidReason { get; set; }
       [DataMember(IsRequired = true)]
       public string CurrencyName { get; set; }
       [DataMember(IsRequired = true)]
       public bool IsPaid { get; set; }
    }

    [DataContract]
    public class InvoiceTaxInformation
    {
        /// <summary>
        /// All ids start as Guid.Empty, unlike InvoiceInformation, which creates its own Id, so a
        /// caller must assign them.
        /// </summary>
        public InvoiceTaxInformation()
        {
            Id = Guid.Empty;
            InvoiceHeadId = Guid.Empty;
            SalesTaxId = Guid.Empty;
            TaxName = string.Empty;
            TaxAmount = 0;
            TaxPercent = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid SalesTaxId { get; set; }
        [DataMember(IsRequired = true)]
        public string TaxName { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TaxAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TaxPercent { get; set; }
        [DataMember(IsRequired = true)]
        public Guid InvoiceHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
