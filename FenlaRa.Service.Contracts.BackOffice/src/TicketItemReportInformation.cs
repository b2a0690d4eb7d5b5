/*
 * Holds one line item of a ticket for reporting. It records the item's place in the ticket, its
 * print text, price and unit, the gross, tare and deduct weights, a deduct amount and the extended
 * amount, with every numeric value kept as a decimal.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketItemReportInformation
    {
        public TicketItemReportInformation()
        {
            // TicketHeadId gets a new random Guid here, so a caller must overwrite it with the
            // owning ticket's id to tie the line to its ticket.
            this.TicketHeadId = Guid.NewGuid();
            this.Sequence = 0;
            this.Price = 0.0M;
            
            this.UnitOfMeasure = string.Empty;
            this.GrossWeight = 0.0M;
            this.TareWeight = 0.0M;
            this.DeductWeight = 0.0M;
            this.DedcutDollarAmount = 0.0M;
            this.ExtendedAmount = 0.0M;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// PrintDescription is the one member the constructor leaves unset, so it is null on a new
        /// instance.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DeductWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DedcutDollarAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
    }
}
