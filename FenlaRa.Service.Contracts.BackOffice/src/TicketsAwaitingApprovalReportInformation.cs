/*
 * Holds one line of a report of tickets awaiting approval: a ticket with its close date and
 * customer, the approving user and whether that user was notified, the yard, one commodity line
 * identified by Sequence with weights and pricing, and a deduction on that line. The constructor
 * gives every member a neutral starting value and no member is derived from another.
 * DataContractSerializer skips constructors when deserializing, so these defaults matter only for
 * rows made in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketsAwaitingApprovalReportInformation
    {
        public TicketsAwaitingApprovalReportInformation()
        {
            this.TicketHeadId = Guid.Empty;
            this.TicketNumber = 0;
            // TicketCloseDate is nullable but starts as DateHelper.Now(), so a new row has a close
            // date until it is assigned or received as null.
            this.TicketCloseDate = DateHelper.Now();
            this.CustomerId = Guid.Empty;
            this.CustomerNumber = string.Empty;
            this.CustomerName = string.Empty;
            this.EntryDate = DateHelper.Now();
            this.ApprovingUserId = Guid.Empty;
            this.ApprovingUserName = string.Empty;
            this.ApproverNotified = false;
            this.YardId = Guid.Empty;
            this.YardName = string.Empty;
            this.TicketItemId = Guid.Empty;
            this.Sequence = 0;
            this.CommodityId = Guid.Empty;
            this.CommodityDescription = string.Empty;
            // GrossWeight, TareWeight and NetWeight are independent: setting gross 800 and tare
            // 300 leaves NetWeight at 0 until it is assigned 500.
            this.GrossWeight = 0;
            this.TareWeight = 0;
            this.NetWeight = 0;
            this.ScaleUnit = string.Empty;
            this.Price = 0;
            this.UnitOfMeasure = string.Empty;
            this.ExtendedAmount = 0;
            // The deduction members are nullable, yet the constructor sets them to Guid.Empty,
            // string.Empty and 0, so code that tests HasValue to find a line without a deduction
            // sees true on a new row.
            this.DeductionId = Guid.Empty;
            this.DeductionDescription = string.Empty;
            this.DeductionWeight = 0;
            this.DeductionDollar = 0;
            // DeductionPercent is an int?, so only whole percents such as 2 or 3 fit; a value like
            // 2.5 cannot be held.
            this.DeductionPercent = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TicketCloseDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ApprovingUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string ApprovingUserName { get; set; }
        [DataMember(IsRequired = true)]
        public bool ApproverNotified { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? DeductionId { get; set; }
        [DataMember(IsRequired = true)]
        public string DeductionDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? DeductionWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? DeductionDollar { get; set; }
        [DataMember(IsRequired = true)]
        public int? DeductionPercent { get; set; }
    }
}
