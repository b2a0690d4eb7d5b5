/*
 * Holds one line of a ticket status report: a ticket head with its yard, customer and operator,
 * one commodity line identified by Sequence with its weights and pricing, the paid and due
 * amounts, a status with its display text, and yard totals. The constructor gives neutral
 * defaults, and nothing in the class computes one field from another. DataContractSerializer does
 * not call constructors when deserializing, so these defaults apply only to rows built in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketStatusReportInformation
    {
        public TicketStatusReportInformation()
        {
            this.YardId = Guid.Empty;
            this.YardName = string.Empty;
            this.TicketHeadId = Guid.Empty;
            this.TicketNumber = 0;
            this.DateCreated = DateHelper.Now();
            // DateClosed is nullable yet starts as DateHelper.Now(), so HasValue is true on a new
            // row; it is null only when set or received as null.
            this.DateClosed = DateHelper.Now();
            this.CustomerId = Guid.Empty;
            this.CustomerName = string.Empty;
            this.OperatorId = Guid.Empty;
            this.OperatorName = string.Empty;
            this.Sequence = 0;
            this.Commodity = string.Empty;
            // Weights and amounts are stored as given: a line with gross 5000 and tare 1500 has
            // NetWeight 3500 only if the producer set it, and AmountDue is not worked out from
            // ExtendedAmount and PaidAmount here.
            this.GrossWeight = 0;
            this.TareWeight = 0;
            this.NetWeight = 0;
            this.ScaleUnit = string.Empty;
            this.Price = 0;
            this.UnitOfMeasure = string.Empty;
            this.ExtendedAmount = 0;
            this.PaidAmount = 0;
            this.AmountDue = 0;
            // Status is an int and StatusDisplay its text; the class keeps no mapping between
            // them, so setting one does not change the other.
            this.Status = 0;
            this.StatusDisplay = string.Empty;
            this.YardPaidTotal = 0;
            this.YardBalanceTotal = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// CustomerNumber is the one member the constructor skips, so on a new row it is null while
        /// CustomerName is string.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid OperatorId { get; set; }
        [DataMember(IsRequired = true)]
        public string OperatorName { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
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
        public decimal PaidAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }
        [DataMember(IsRequired = true)]
        public int Status { get; set; }
        [DataMember(IsRequired = true)]
        public string StatusDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal YardPaidTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal YardBalanceTotal { get; set; }
    }
}
