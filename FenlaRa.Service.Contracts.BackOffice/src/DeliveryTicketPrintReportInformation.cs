/*
 * Gathers what is needed to print one delivery ticket into a single flat object: the yard's name,
 * address and phone, shipment and transfer identifiers, ship-to, sell-to and bill-to parties, the
 * carrier and driver, order, purchase, mill, booking, container and seal numbers, material and
 * weights, pack-list settings and a company logo as raw bytes. IsTransfer sits beside both a
 * shipment pair and a transfer pair of identifiers, and both pairs are always present on the wire.
 * Every member is required when a message is read, and the constructor starts strings empty, so an
 * instance built in code holds no null string.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DeliveryTicketPrintReportInformation
    {
        /// <summary>
        /// Ids start at Guid.Empty, numbers at zero and flags at false; CompanyLogo alone starts
        /// null. The serializer skips this constructor when it rebuilds an instance from a message,
        /// so received objects get none of these defaults.
        /// </summary>
        public DeliveryTicketPrintReportInformation()
        {
            // IsTransfer starts false with ShipmentItemId and TransferItemId both Guid.Empty; the
            // class does not enforce that only the identifiers matching the flag are filled.
            IsTransfer = false;
            ShipmentItemId = Guid.Empty;
            TransferItemId = Guid.Empty;
            YardName = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            City = string.Empty;
            YardState = string.Empty;
            YardCountry = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            ShipmentNumber = string.Empty;
            // TransferNumber is a long while ShipmentNumber is a string, so the two cannot be
            // compared or swapped directly.
            TransferNumber = 0;
            // Both dates are non-nullable, so a fresh instance reports a ship date equal to
            // whatever DateHelper.Now() returned at construction until a caller sets it.
            DateCreated = DateHelper.Now();
            DateShipped = DateHelper.Now();
            ShipToCompany = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
            SellToCompany = string.Empty;
            SellToAddress1 = string.Empty;
            SellToAddress2 = string.Empty;
            SellToCity = string.Empty;
            SellToState = string.Empty;
            SellToCountry = string.Empty;
            SellToZip = string.Empty;
            Description = string.Empty;
            MillOrderNumber = string.Empty;
            BillToCompany = string.Empty;
            CarrierId = Guid.Empty;
            Carrier = string.Empty;
            CarrierNumber = string.Empty;
            CarrierAddress1 = string.Empty;
            CarrierAddress2 = string.Empty;
            CarrierCity = string.Empty;
            CarrierState = string.Empty;
            CarrierCountry = string.Empty;
            CarrierZip = string.Empty;
            Driver = string.Empty;
            PurchaseOrderNumber = string.Empty;
            VehicleIdNumber = string.Empty;
            Material = string.Empty;
            UnitOfMeasure = string.Empty;
            // GrossWeight and TareWeight are stored apart from the Shipment-prefixed pair, all as
            // decimals; no net weight member exists here, and none of the four is derived from
            // another.
            GrossWeight = 0;
            TareWeight = 0;
            ContractNumber = 0;
            // PackListOn, Units and PackListNumber start at false and zero; nothing here links
            // Units or PackListNumber to the flag.
            PackListOn = false;
            Units = 0;
            ShipmentGrossWeight = 0;
            ShipmentTareWeight = 0;
            CompanyLogo = null;
            PackListNumber = 0;
            OrderNumber = string.Empty;
            BookingNumber = string.Empty;
            ContainerNumber = string.Empty;
            SealNumber = string.Empty;
            // Starts false, so only code that sets it explicitly marks a row this way.
            WasAddedManually = false;
        }       
    
        /// <summary>
        /// Members carry no Order, so the data-contract serializer writes them alphabetically by
        /// name; the grouping below has no effect on the wire layout.
        /// </summary>
        [DataMember(IsRequired = true)]        
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }
        [DataMember(IsRequired = true)]
        public string YardCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateShipped { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCity { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToState { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToZip { get; set; }        
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string MillOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }
        /// <summary>
        /// CarrierId is the only Guid among the carrier members; the carrier name, number and
        /// address strings sit beside it and are not looked up from it here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Carrier { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierAddress1{ get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierCity { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierState { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierZip { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }        
        [DataMember(IsRequired = true)]
        public string Material { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToCompany { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToAddress1 { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToAddress2 { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToCity { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToState { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToCountry { get; set; }
        [DataMember(IsRequired = true)]        
        public string SellToZip { get; set; }
        [DataMember(IsRequired = true)]        
        public long ContractNumber { get; set; }
        [DataMember(IsRequired = true)]        
        public bool PackListOn { get; set; }
        [DataMember(IsRequired = true)]        
        public int Units { get; set; }
        [DataMember(IsRequired = true)]        
        public decimal ShipmentGrossWeight { get; set; }
        [DataMember(IsRequired = true)]        
        public decimal ShipmentTareWeight { get; set; }
        /// <summary>
        /// A null logo is still written as a nil element because the member is required and keeps
        /// the default EmitDefaultValue, so readers must handle null bytes.
        /// </summary>
        [DataMember(IsRequired = true)]        
        public byte[] CompanyLogo { get; set; }
        [DataMember(IsRequired = true)]        
        public Guid ShipmentItemId { get; set; }
        [DataMember(IsRequired = true)]        
        public long PackListNumber { get; set; }
        [DataMember(IsRequired = true)]        
        public string OrderNumber { get; set; }        
        [DataMember(IsRequired = true)]        
        public bool IsTransfer { get; set; }
        [DataMember(IsRequired = true)]        
        public long TransferNumber { get; set; }
        [DataMember(IsRequired = true)]        
        public Guid TransferItemId { get; set; }
        [DataMember(IsRequired = true)]        
        public string BookingNumber { get; set; }
        [DataMember(IsRequired = true)]        
        public string ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool WasAddedManually { get; set; }        
        
    }
}
