/*
 * Carries one row of tax-report data across a WCF service boundary: a ticket with its company, an
 * item amount, one tax's name, id and amount, the ticket totals, closing date and yard. Every
 * property is a required data member, so deserializing a message that lacks any of them fails.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.MiddleTier;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Service.Contracts.BackOffice
{
    #region Data Contracts

    [DataContract]
    public class TaxReportInformation
    {
        /// <summary>
        /// These defaults apply only to instances built in code, because DataContractSerializer
        /// does not run the constructor when deserializing; received objects hold exactly what the
        /// message carried.
        /// </summary>
        public TaxReportInformation()
        {
            TicketHeadId = Guid.Empty;
            TicketNumber = 0;
            CompanyName = string.Empty;
            ItemAmount = 0m;
            TaxName = string.Empty;
            TaxAmount = 0m;
            TaxId = Guid.Empty;
            TaxIdTotal = Guid.Empty;
            TicketAmount = 0m;
            PaidAmount = 0m;
            BalanceDue = 0m;
            // ClosedDate is the one field not given a blank default: it is filled from
            // DateHelper.Now(), so a row built in code always has a date even if the caller never
            // sets one.
            ClosedDate = DateHelper.Now();
            DateDisplay = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string TaxName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxAmount { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TaxId { get; set; }

        /// <summary>
        /// The three ticket totals are nullable on the wire but start at 0m rather than null, so a
        /// constructed row reports zero amounts until the caller sets them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? TicketAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? BalanceDue { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime ClosedDate { get; set; }

        [DataMember(IsRequired = true)]
        public string DateDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TaxIdTotal { get; set; }
    }
    #endregion
}
