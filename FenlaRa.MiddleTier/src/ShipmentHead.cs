/*
 * Header record for one shipment, tying a contract to its bill-to and ship-to parties, carrier,
 * yard and unit of measure, and optionally to an invoice, pack list, ticket, booking, container
 * and work order. It stores scale weights, a second set of gross, tare and net weights, mill data,
 * shipping details such as seal and container numbers, status and type codes, lifecycle dates,
 * void data and a workstation lock. Line detail lives in ShipmentItems, each pointing back by
 * ShipmentHeadId, while ticket heads join through ShipmentHeadTicketHeadXLinks and voided invoice
 * lines through VoidInvoiceShipmentItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ShipmentHead
    {
        public ShipmentHead()
        {
            // The three collections start empty, while DispatchWorkOrder and every other single
            // navigation starts null until assigned.
            this.ShipmentHeadTicketHeadXLinks = new HashSet<ShipmentHeadTicketHeadXLink>();
            this.ShipmentItems = new HashSet<ShipmentItem>();
            this.VoidInvoiceShipmentItems = new HashSet<VoidInvoiceShipmentItem>();
        }

        public System.Guid Id { get; set; }
        /// <summary>
        /// Nullable ids mark optional links such as ship-from, invoice, carrier, addresses, lookup
        /// values, pack list, ticket, booking and container, while the contract, bill-to, ship-to,
        /// unit of measure, creator and yard ids always hold a value.
        /// </summary>
        public Nullable<System.Guid> ShipFromId { get; set; }
        public System.Guid ContractHeadId { get; set; }
        public Nullable<System.Guid> InvoiceHeadId { get; set; }
        public System.Guid BillToId { get; set; }
        public Nullable<System.Guid> CarrierAddressId { get; set; }
        public System.Guid ShipToId { get; set; }
        public Nullable<System.Guid> ShipToAddressId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public Nullable<System.Guid> CarrierId { get; set; }
        public string ShipToContact { get; set; }
        public Nullable<System.Guid> FreightOnBoardUdlvId { get; set; }
        public Nullable<System.Guid> FreightTermsUdlvId { get; set; }
        public Nullable<System.Guid> ShipViaUdlvId { get; set; }
        public Nullable<System.Guid> BillOfLadingNameUdlvId { get; set; }
        public Nullable<System.Guid> PackListHeadId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// TicketHeadId is one optional ticket; ShipmentHeadTicketHeadXLinks can join any number of
        /// ticket heads as well.
        /// </summary>
        public Nullable<System.Guid> TicketHeadId { get; set; }
        public Nullable<System.Guid> BookingId { get; set; }
        public Nullable<System.Guid> ContainerId { get; set; }
        /// <summary>
        /// ShipmentNumber is a long and InternalShipmentNumber a string, and setting one does not
        /// change the other.
        /// </summary>
        public long ShipmentNumber { get; set; }
        public int ShipmentStatus { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateIn { get; set; }
        public Nullable<System.DateTime> DateOut { get; set; }
        public Nullable<System.DateTime> DateShipped { get; set; }
        public Nullable<System.DateTime> DateDelivered { get; set; }
        public Nullable<System.DateTime> ManifestDate { get; set; }
        /// <summary>
        /// Both weight triples are stored as given and net is never derived here, so with gross
        /// 40000 and tare 15000 net stays at whatever was last set rather than becoming 25000; a
        /// caller that changes gross or tare must update net too.
        /// </summary>
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public decimal ScaleNetWeight { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public string MillTicket { get; set; }
        /// <summary>
        /// MillNetWeight and MillTicket sit beside the scale weights, with no mill gross or tare at
        /// this level, unlike ShipmentItem.
        /// </summary>
        public decimal MillNetWeight { get; set; }
        /// <summary>
        /// This text UnitOfMeasure sits beside UnitOfMeasureId and the UnitsOfMeasure navigation,
        /// and setting one does not change the others.
        /// </summary>
        public string UnitOfMeasure { get; set; }
        public string OrderNumber { get; set; }
        public string ShipToOrderNumber { get; set; }
        public string DeliveryVehicleIdNumber { get; set; }
        public string DriverName { get; set; }
        public string BookingNumber { get; set; }
        public string SealNumber { get; set; }
        public string ContainerNumber { get; set; }
        public string Description { get; set; }
        public int ShipmentType { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        /// <summary>
        /// The three ShipmentLocked fields record when, from which workstation and by whom the
        /// shipment is held; they are plain properties, so any lock check happens outside this
        /// class.
        /// </summary>
        public Nullable<System.DateTime> ShipmentLockedOn { get; set; }
        public string ShipmentLockedWorkstation { get; set; }
        public Nullable<System.Guid> ShipmentLockedByUserId { get; set; }
        /// <summary>
        /// JpeggerPicturesSent and JpeggerFetchSent are separate flags, and both are false on a new
        /// instance.
        /// </summary>
        public bool JpeggerPicturesSent { get; set; }
        public string InternalShipmentNumber { get; set; }
        public bool JpeggerFetchSent { get; set; }
        public decimal FreightCost { get; set; }
        public Nullable<System.Guid> RelatedWorkOrderId { get; set; }
    
        public virtual Booking Booking { get; set; }
        public virtual Container Container { get; set; }
        public virtual ContractHead ContractHead { get; set; }
        /// <summary>
        /// There are four Customer, two CustomerAddress, three User and four UserDefinedListValue
        /// navigations beside the matching ids, and their numbered names do not say which id each
        /// one follows.
        /// </summary>
        public virtual Customer Customer { get; set; }
        public virtual Customer Customer1 { get; set; }
        public virtual Customer Customer2 { get; set; }
        public virtual Customer Customer3 { get; set; }
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual CustomerAddress CustomerAddress1 { get; set; }
        public virtual InvoiceHead InvoiceHead { get; set; }
        public virtual PackListHead PackListHead { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual User User2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue3 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<ShipmentHeadTicketHeadXLink> ShipmentHeadTicketHeadXLinks { get; set; }
        public virtual ICollection<ShipmentItem> ShipmentItems { get; set; }
        public virtual ICollection<VoidInvoiceShipmentItem> VoidInvoiceShipmentItems { get; set; }
        /// <summary>
        /// DispatchWorkOrder is a single navigation next to the nullable RelatedWorkOrderId, and
        /// nothing in this class links the two.
        /// </summary>
        public virtual DispatchWorkOrder DispatchWorkOrder { get; set; }
    }
}
