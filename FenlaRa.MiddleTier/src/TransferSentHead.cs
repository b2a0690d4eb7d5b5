/*
 * Holds one outgoing transfer record: the ids of the yard, destination yard, users and units;
 * weights, shipping and void dates; lock fields and flags; and references and collections for
 * related records. The constructor fills the three collections with empty HashSets, so a new
 * instance can take children at once. Every other member is a plain auto-property with no checks.
 * Values are kept exactly as assigned, and non-nullable ids, dates and numbers keep their type
 * defaults until set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TransferSentHead
    {
        /// <summary>
        /// Only the collections are set up here, and their setters are public, so callers can still
        /// replace them or set them to null later.
        /// </summary>
        public TransferSentHead()
        {
            this.TransferPackListHeads = new HashSet<TransferPackListHead>();
            this.TransferReceivedHeads = new HashSet<TransferReceivedHead>();
            this.TransferSentItems = new HashSet<TransferSentItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid ToYardId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public Nullable<System.Guid> BillOfLadingNameUdlvId { get; set; }
        public Nullable<System.Guid> CarrierId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public long TransferNumber { get; set; }
        public Nullable<System.DateTime> DateShipped { get; set; }
        public Nullable<System.DateTime> DateDelivered { get; set; }
        /// <summary>
        /// Gross, tare and net weight are independent auto-properties: after GrossWeight is set to
        /// 1000 and TareWeight to 200, NetWeight still holds whatever was last assigned to it.
        /// </summary>
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DeliveryVehicleIdNumber { get; set; }
        public string DriverName { get; set; }
        public string Description { get; set; }
        public string BookingNumber { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// ShipmentType, TransferStatus and InventoryTagPrintOption are bare int codes; nothing
        /// here checks their range, so any int is accepted.
        /// </summary>
        public int ShipmentType { get; set; }
        public int TransferStatus { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public Nullable<System.Guid> TransferPackListHeadId { get; set; }
        public Nullable<System.Guid> TicketHeadId { get; set; }
        public Nullable<decimal> FreightCharge { get; set; }
        public int InventoryTagPrintOption { get; set; }
        /// <summary>
        /// LockedByUserId, LockedOn and LockedWorkstation are set separately, so clearing one
        /// leaves the other two unchanged.
        /// </summary>
        public Nullable<System.Guid> LockedByUserId { get; set; }
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
        public string InternalTransferNumber { get; set; }
        public bool IsFinished { get; set; }
        /// <summary>
        /// This nullable bool has three states, and code reading it must handle null;
        /// GetValueOrDefault() turns null into false.
        /// </summary>
        public Nullable<bool> AllowAdditionalMaterials { get; set; }
        public bool FactorFreightChargeInCost { get; set; }
        public bool AutoCreateFreight { get; set; }
        public System.DateTime ExpectedDate { get; set; }
        public string ScaleUnitOfMeasure { get; set; }
        public Nullable<System.Guid> ScaleUnitOfMeasureId { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        public virtual TransferPackListHead TransferPackListHead { get; set; }
        public virtual ICollection<TransferPackListHead> TransferPackListHeads { get; set; }
        public virtual ICollection<TransferReceivedHead> TransferReceivedHeads { get; set; }
        /// <summary>
        /// Nothing in this class ties User, User1 and User2 to a particular user id property, nor
        /// Yard and Yard1 to YardId or ToYardId.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual Yard Yard1 { get; set; }
        public virtual ICollection<TransferSentItem> TransferSentItems { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure1 { get; set; }
        public virtual User User2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
