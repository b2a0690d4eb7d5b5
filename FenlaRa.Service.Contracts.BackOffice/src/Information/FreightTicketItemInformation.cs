/*
 * Carries one freight ticket line between service and client. It holds the ticket's number, date,
 * status and weights, and the carrier's name, customer number and order number. It also holds
 * shipping references such as booking, container and purchase order numbers, and the weights of a
 * related ticket and of one item on that ticket. Yard, a shipment flag, price and a per-carrier
 * extended-amount total complete the row. The constructor gives each member a zero, empty or
 * Guid.Empty value and stamps both dates with DateHelper.Now(). Each member is IsRequired when a
 * message is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized. A property
    /// added without the attribute stays on one side of the wire.
    /// </summary>
    [DataContract]
    public class FreightTicketItemInformation
    {
        /// <summary>
        /// Default Contructor
        /// </summary>
        public FreightTicketItemInformation()
        {
            // Strings start empty rather than null, so a client can display or concatenate them
            // without a null check.
            RefNumber = string.Empty;
            FreightNumber = 0L;
            PrintDescription = string.Empty;
            // Gross, tare and net are stored as given, and nothing here derives net from the other
            // two. For example, gross 12000 and tare 4000 only show net 8000 if the producer sets
            // NetWeight to 8000.
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
            ExtendedAmount = decimal.Zero;
            TicketStatus = string.Empty;
            UnitOfMeasure = string.Empty;
            CarrierName = string.Empty;
            CarrierCustomerNumber = string.Empty;
            CarrierOrderNumber = string.Empty;
            // Each date comes from its own DateHelper.Now() call, so a row built in code shows a
            // current date until the real ticket dates are assigned.
            FreightTicketDate = DateHelper.Now();
            RelatedTicketDate = DateHelper.Now();
            BookingNumber = string.Empty;
            ContainerNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            FreightTicketId = Guid.Empty;
            RelatedTicketId = Guid.Empty;
            // The related ticket's totals and the weights of one item on it are kept as separate
            // gross, tare and net triples. This lets the row carry both the whole ticket and the
            // single item at once, each starting at zero.
            RelatedTicketGross = decimal.Zero;
            RelatedTicketTare = decimal.Zero;
            RelatedTicketNet = decimal.Zero;
            RelatedTicketItemGross = decimal.Zero;
            RelatedTicketItemTare = decimal.Zero;
            RelatedTicketItemNet = decimal.Zero;
            RelatedTicketItem = string.Empty;
            // Related ids start at Guid.Empty, since Guid members can't be null. Guid.Empty is the
            // placeholder for a link not yet filled.
            RelatedTicketItemId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            IsShipment = false;
            // CarrierCustomerId is a Guid, while CarrierCustomerNumber is text. Both travel on the
            // row and are set independently.
            CarrierCustomerId = Guid.Empty;
            Price = decimal.Zero;
            TotalExtendedAmountByCarrier = decimal.Zero;
            JobNumber = string.Empty;
        }

        #region Data Members
        /// <summary>
        /// Reference Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RefNumber { get; set; }

        /// <summary>
        /// Freight Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long FreightNumber { get; set; }


        /// <summary>
        /// Printed Description
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gross Weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Tare Weight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// ExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Unit Of Measure
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Carrier Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        /// <summary>
        /// CarrierCustomerNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierCustomerNumber { get; set; }

        /// <summary>
        /// CarrierOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierOrderNumber { get; set; }

        /// <summary>
        /// FreightTicketDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime FreightTicketDate { get; set; }

        /// <summary>
        /// RelatedTicketDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime RelatedTicketDate { get; set; }

        /// <summary>
        /// BookingNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        /// <summary>
        /// ContainerNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }

        /// <summary>
        /// PurchaseOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Ticket Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid FreightTicketId { get; set; }

        /// <summary>
        /// Related Ticket ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid RelatedTicketId { get; set; }

        /// <summary>
        /// Related Ticket Gross
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketGross { get; set; }

        /// <summary>
        /// Related Ticket Tare
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketTare { get; set; }

        /// <summary>
        /// Related Ticket Net
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketNet { get; set; }

        /// <summary>
        /// Related Ticket Item
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RelatedTicketItem { get; set; }

        /// <summary>
        /// Related Ticket Item Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid RelatedTicketItemId { get; set; }

        /// <summary>
        /// Related Ticket Item Gross
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketItemGross { get; set; }

        /// <summary>
        /// Related Ticket Item Tare
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketItemTare { get; set; }

        /// <summary>
        /// Related Ticket Item Net
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RelatedTicketItemNet { get; set; }

        /// <summary>
        /// Yard Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Yard Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TicketStatus { get; set; }

        /// <summary>
        /// Shipment
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsShipment { get; set; }

        /// <summary>
        /// Members from here on have no summary comment, but like the rest they are DataMembers
        /// with IsRequired, so a message lacking any of them fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CarrierCustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// TotalExtendedAmountByCarrier sits on each line beside that line's own ExtendedAmount.
        /// The class does no summing, so the total is whatever value the producer computed and
        /// stored.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalExtendedAmountByCarrier { get; set; }

        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }


        #endregion
    }
}
