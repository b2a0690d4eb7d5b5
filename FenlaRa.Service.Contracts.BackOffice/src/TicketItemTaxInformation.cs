/*
 * Carries one tax line applied to a ticket item, along with a log form of the same record.
 * TicketItemTaxLogInformation inherits every member. The base constructor runs first, so a new log
 * object gets a fresh Id and the same tax defaults before ActionDateTime and TicketItemLogId are
 * set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketItemTaxInformation
    {
        public TicketItemTaxInformation()
        {
            // A new Guid per instance. The derived log class inherits this, so each log record
            // also gets its own Id, separate from the tax line it copies.
            Id = Guid.NewGuid();
            TicketItemId = Guid.Empty;
            SalesTaxId = Guid.Empty;
            TaxName = string.Empty;
            TaxPercent = 0;
            DateApplied = DateHelper.Now();
            TaxAmount = 0;
            // The tax amount is kept in two forms, one of them in the assigned currency. Both
            // start at 0, and the class does not convert between them, so callers must set each
            // one.
            TaxAmountInAssignedCurrency = 0;
            CustomerRateOverride = false;
            TaxCode = string.Empty;
            // Starts as null here, whereas InvoiceSummaryReportInformation starts its CurrencyId
            // at Guid.Empty.
            CurrencyId = null;
        }
        
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SalesTaxId { get; set; }

        [DataMember(IsRequired = true)]
        public string TaxName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxPercent { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateApplied { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxAmountInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public bool CustomerRateOverride { get; set; }

        [DataMember(IsRequired = true)]
        public string TaxCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
    }

    [DataContract]
    public class TicketItemTaxLogInformation : TicketItemTaxInformation
    {
        public TicketItemTaxLogInformation()
        {
            ActionDateTime = DateHelper.Now();
            // Starts as Guid.Empty and must be set by the caller. It is a separate value from the
            // inherited TicketItemId.
            TicketItemLogId = Guid.Empty;
        }

        /// <summary>
        /// Date the the log was created.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ActionDateTime { get; set; }

        /// <summary>
        /// TicketItem the log is associated with.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketItemLogId { get; set; }

    }
}
