/*
 * Carries the shipping settings of one contract to shipment code. It holds the parties and ship-to
 * address, unit of measure, carrier, the freight-on-board, bill-of-lading, freight-terms and
 * ship-via choices, booking, container and shipment weight limits, flags for invoicing, freight
 * and additional items, and per-line order weights in OrderWeights. Every member is a required
 * data-contract field. The nullable ids use null for no choice, which is also what a code-built
 * instance starts with.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ShipmentContractInformation
    {
        public ShipmentContractInformation()
        {
            ContractId = Guid.Empty;
            ContractNumber = 0;
            ShipToId = Guid.Empty;
            ShipToAddressId = Guid.Empty;
            BillToId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            CarrierId = null;
            ContractDescription = string.Empty;
            // The Udlv ids for freight on board, bill-of-lading name, freight terms and ship via
            // start null. BillOfLadingName travels alongside as text, and nothing here keeps it in
            // step with its id.
            FreightOnBoardUdlvId = null;
            BillOfLadingNameUdlvId = null;
            BillOfLadingName = string.Empty;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            ShipToOrderNumber = string.Empty;
            ShipToContact = string.Empty;
            InvoiceOnMillOn = false;
            BookingNumber = string.Empty;
            BookingId = null;
            // The container weight and the minimum and maximum shipment weights start at zero.
            // Nothing here checks that the minimum stays at or below the maximum.
            ContainerWeight = decimal.Zero;
            MinShipmentWeight = decimal.Zero;
            MaxShipmentWeight = decimal.Zero;
            AutoCreateFreight = false;
            // This later assignment replaces the Guid.Empty given above, so a new instance starts
            // with ShipToAddressId null.
            ShipToAddressId = null;
            AllowAdditionalItems = false;
            ContractMaterialId = null;
            ContractMaterialDescription = string.Empty;
            // Starts as an empty list, so a consumer can iterate OrderWeights without a null check
            // until the producer adds entries.
            OrderWeights = new List<OrderWeightInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public String ContractDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? FreightOnBoardUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? BillOfLadingNameUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? FreightTermsUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ShipViaUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public String BillOfLadingName { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToContact { get; set; }

        [DataMember(IsRequired = true)]
        public bool InvoiceOnMillOn { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ContainerWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MinShipmentWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MaxShipmentWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? BookingId { get; set; }

        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoCreateFreight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ShipToAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowAdditionalItems { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContractMaterialId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractMaterialDescription { get; set; } 
        
        [DataMember(IsRequired = true)]
        public List<OrderWeightInformation> OrderWeights { get; set; }
    }

    /// <summary>
    /// Holds one contract line's ordered and shipped weight, keyed by ContractItemId and
    /// InventoryId. It has its own unit string, so nothing forces it to match the contract's
    /// UnitOfMeasure.
    /// </summary>
    public class OrderWeightInformation
    {
        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OrderWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShippedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
    }
}
