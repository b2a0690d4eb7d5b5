/*
 * Describes a booking as it crosses the service boundary: its identifiers, creating user, yard and
 * customer, status, shipment counts, scheduling dates, void details and lock details. The
 * constructor gives each new booking its own Guid. It leaves the optional dates and every void and
 * lock member null, with counts at 0 and names and numbers empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class BookingInformation
    {
        public BookingInformation()
        {
            // Guid.NewGuid() gives every object built in code a fresh id. A deserialized instance
            // skips the constructor and keeps the Id from the message.
            Id = Guid.NewGuid();
            ShipToId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            BookingNumber = string.Empty;
            DateCreated = DateHelper.Now();
            // Status is a plain int that starts at 0; no enum or valid range is enforced in this
            // class.
            Status = 0;
            DueDate = null;
            // ExpectedShipments and ShipmentsMade both start at 0 and are never checked against
            // each other here, so nothing stops ShipmentsMade exceeding ExpectedShipments.
            ExpectedShipments = 0;
            YardId = Guid.Empty;
            YardName = string.Empty;
            CustomerName = String.Empty;
            ShipmentsMade = 0;
            VoidDate = null;
            VoidedByUserId = null;
            VoidReason = null;
            PickUpDate = null;
            EarlyReturnDate = null;
            PortCutoffDate = null;
            DocCutoffDate = null;
            // The three lock members start null together. This class does not keep them
            // consistent, so code that sets or clears a lock must update LockedOn, LockedByUserId
            // and LockedWorkstation as a group.
            LockedOn = null;
            LockedByUserId = null;
            LockedWorkstation = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public int Status { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }
        [DataMember(IsRequired = true)]
        public int ExpectedShipments { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        [DataMember(IsRequired = true)]
        public int ShipmentsMade { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? PickUpDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? EarlyReturnDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? PortCutoffDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DocCutoffDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }
        /// <summary>
        /// VoidReason is a nested contract. Because of IsRequired it must appear on the wire, but
        /// it may be nil, which is its constructor default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }
    }
}
