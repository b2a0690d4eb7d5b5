using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderStatusDetailInformation
    /// </summary>
    public class PurchaseOrderStatusDetailInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderStatusDetailInformation()
        {
            // PurchaseOrderItemId is nullable here, unlike on the report row, although the
            // constructor sets it to Guid.Empty rather than null.
            PurchaseOrderItemId = Guid.Empty;
            TicketHeadId = Guid.Empty;
            // TicketNumber is a long, and 0 means no ticket number has been assigned.
            TicketNumber = 0;
            Sequence = 0;
            TicketDate = DateHelper.Now();
            TicketDescription = string.Empty;
            // TicketPrice, NetWeight and TicketLineExtendedAmount are taken from the ticket line
            // as given. Nothing in this class multiplies them.
            TicketPrice = 0.00M;
            NetWeight = 0.00M;
            TicketUOM = string.Empty;
            TicketLineExtendedAmount = 0.00M;
            // NoTickets starts false. A row with NoTickets true stands for an order line that has
            // no tickets, so its ticket fields keep these defaults.
            NoTickets = false;
        }

        /// <summary>
        /// Gets or sets PurchaseOrderItemId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? PurchaseOrderItemId { get; set; }

        /// <summary>
        /// Gets or sets TicketHeadId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets TicketNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets Sequence
        /// </summary>
        [DataMember(IsRequired = true)]public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets TicketDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime TicketDate { get; set; }

        /// <summary>
        /// Gets or sets TicketDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string TicketDescription { get; set; }

        /// <summary>
        /// Gets or sets TicketPrice
        /// </summary>
        [DataMember(IsRequired = true)]public decimal TicketPrice { get; set; }

        /// <summary>
        /// Gets or sets NetWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets TicketUOM
        /// </summary>
        [DataMember(IsRequired = true)]public string TicketUOM { get; set; }

        /// <summary>
        /// Gets or sets TicketLineExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal TicketLineExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets NoTickets
        /// </summary>
        [DataMember(IsRequired = true)]public bool NoTickets { get; set; }
    }
}
