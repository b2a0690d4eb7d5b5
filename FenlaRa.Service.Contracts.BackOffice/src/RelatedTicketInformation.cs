#pragma warning disable 1591

using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This defines the object used to display information about a related ticket (advance or freight).
    /// </summary>
    public class RelatedTicketInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedTicketInformation"/> class.
        /// </summary>
        public RelatedTicketInformation()
        {
            // Guid.Empty marks a related ticket that is not yet linked. This type has no
            // DataContract attribute, so its DataMember settings do not control how it is
            // serialized.
            TicketHeadId = Guid.Empty;
            TicketNumber = 0;
            TotalExtendedAmount = Decimal.Zero;
            UnitOfMeasure = string.Empty;
            // TicketStatus here is a plain int rather than TicketHeaderStatus. Zero is its
            // starting value.
            TicketStatus = 0;
        }

        /// <summary>
        /// Gets or sets the ticket head id.
        /// </summary>
        /// <value>The ticket head id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the total extended amount.
        /// </summary>
        /// <value>The total extended amount.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal TotalExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>The unit of measure.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the ticket status.
        /// </summary>
        /// <value>The ticket status.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int TicketStatus { get; set; }
    }
}
