/*
 * Carries one row of an aged payables report as a data contract: amounts due and paid, due,
 * created and pay-after dates, pay-to and yard identifiers, currency details, week or month flags,
 * and a set of decimal bucket columns. Every member is marked IsRequired, so
 * DataContractSerializer rejects an incoming message that omits any of them. That serializer does
 * not run constructors, so the defaults below only apply to instances built in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class AgedPayableReportInformation
    {
        /// <summary>
        /// Gives each assigned member a non-null starting value (empty strings, zero amounts,
        /// Guid.Empty ids, false flags). PaidAmount is not assigned here and keeps the decimal
        /// default of zero.
        /// </summary>
        public AgedPayableReportInformation()
        {
            AgingFilterHeader = string.Empty;
            WeekMonthHeader = false;
            IsPayableByMonth = false;
            IsPayableByWeek = false;
            AmountDue = 0.0M;
            CustomerNumber = string.Empty;
            // DueDate, CreatedDate and PayAfterDate all take DateHelper.Now() at construction, so
            // the two nullable dates start with a value rather than null; a caller that wants no
            // date there must set null explicitly.
            DueDate = DateHelper.Now();
            CreatedDate = DateHelper.Now();
            PayAfterDate = DateHelper.Now();
            PayToCompany = string.Empty;
            TicketNumber = 0L;
            // The bucket columns all start at zero, so a report that sums a column over many rows
            // gets 0 from any row whose bucket was never set.
            Max7DaysOver = 0.0M;
            Max14DaysOver = 0.0M;
            Max21DaysOver = 0.0M;
            Max22DaysOver = 0.0M;
            Max0to30DaysOver = 0.0M;
            Max31to60DaysOver = 0.0M;
            Max61to90DaysOver = 0.0M;
            Max91plusDaysOver = 0.0M;
            PayToId = Guid.Empty;
            AccountsPayableLineItemId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            MultiYard = false;
            AmountDueInAssignedCurrency = 0.0M;
            CurrencyId = Guid.Empty;
            CurrencyDescription = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string AgingFilterHeader { get; set; }

        [DataMember(IsRequired = true)]
        public bool WeekMonthHeader { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CreatedDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PayAfterDate { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max7DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max14DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max21DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max22DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max0to30DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max31to60DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max61to90DaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Max91plusDaysOver { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPayableByWeek { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPayableByMonth { get; set; }

        /// <summary>
        /// Guid.Empty is the unset marker for this and the other identifier members below; nothing
        /// in this class checks that a real id was assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AccountsPayableLineItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public bool MultiYard { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDueInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyDescription { get; set; }
    }
}
