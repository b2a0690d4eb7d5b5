/*
 * Holds one row of the shipment summary report, flattening a contract, its ship-to customer and
 * address, carrier and driver, shipper and address, shipment weights and one inventory item with
 * its weights and extended amount into a single record. Weights come in two parallel sets, plain
 * and Default-prefixed, with separate unit-of-measure fields, and the type stores both without
 * converting or checking either. Every member is marked required, so DataContractSerializer fails
 * on incoming XML that lacks any element. The contract name is pinned by the attribute, while
 * member names follow the property names.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This is the DataContract class that will be used as the ADO.NET Entity Framework
    /// ComplexType for returning shipment information in the shipment summary report
    /// </summary>
    [DataContract(Name = "ShipmentSummaryReportInformation")]
    public class ShipmentSummaryReportInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentSummaryReportInformation()
        {
            // Defaults here apply only to objects built in code, since DataContractSerializer does
            // not run constructors. IsBillable is the one property this constructor leaves out, so
            // it starts at the CLR default false, which its own comment equates with no charge.
            ContractId = Guid.Empty;
            ShipToCustomerId = Guid.Empty;
            ShipmentId = Guid.Empty;
            BookingNumber = string.Empty;

            // A plain flag carried on the row; nothing here derives it from ShipToCustomerId or
            // any other field.
            IsCustomerGrouping = false;
            // ContractNumber is a long defaulting to 0, while ShipmentNumber, OrderNumber and
            // InvoiceNumber are strings.
            ContractNumber = 0;
            ContractDescription = string.Empty;
            ShipToCompany = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToZip = string.Empty;
            CarrierId = Guid.Empty;
            CarrierCompany = string.Empty;
            DriverName = string.Empty;
            ShipperId = Guid.Empty;
            ShipperCompany = string.Empty;
            ShipperAddress1 = string.Empty;
            ShipperAddress2 = string.Empty;
            ShipperCity = string.Empty;
            ShipperState = string.Empty;
            ShipperZip = string.Empty;
            OrderedWeight = 0;
            ShippedWeight = 0;
            // Status (int) and ContractStatus (string) are separate members, as are ShipmentStatus
            // (int) and ShipmentStatusDesc (string); setting one of a pair leaves the other
            // unchanged.
            Status = 0;
            ContractStatus = string.Empty;
            ShipmentStatus = 0;
            ShipmentStatusDesc = string.Empty;
            ShipmentNumber = string.Empty;
            DateShipped = null;
            // Gross, tare and net are independent fields: nothing checks that net equals gross
            // minus tare, so a row of 1000, 200 and 800 needs all three supplied.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            // The Default-prefixed weights are a second set, not derived from GrossWeight,
            // TareWeight or NetWeight; each set is filled on its own.
            DefaultGrossWeight = 0;
            DefaultTareWeight = 0;
            DefaultNetWeight = 0;
            OrderNumber = string.Empty;
            MillNumber = string.Empty;
            // InvoiceNumber starts as null, unlike the other strings, which start empty, so string
            // calls on it need a null check.
            InvoiceNumber = null;
            InventoryCode = string.Empty;
            InventoryDescription = string.Empty;
            // Item weights are kept apart from the shipment-level weights; this type does not sum
            // or compare them.
            ItemGross = 0;
            ItemTare = 0;
            ItemNet = 0;
            DefaultItemGross = 0;
            DefaultItemTare = 0;
            DefaultItemNet = 0;
            // Extended is stored as supplied; it is not computed here from item weight or any
            // price.
            Extended = 0;
            ItemUnitOfMeasure = string.Empty;
            ContractUnitOfMeasure = string.Empty;
            ShipmentUnitOfMeasure = string.Empty;
            DefaultUnitOfMeasure = string.Empty;
            // InvoiceHeadId starts as null, so HasValue is false until an invoice head is set.
            InvoiceHeadId = null;
            ContainerNumber = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToCustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCustomerGrouping { get; set; }
        
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }
    
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }
       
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
        public string ShipToZip { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierCompany { get; set; }
        
        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipperId { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipperCompany { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipperAddress1 { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipperAddress2 { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipperCity { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipperState { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipperZip { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OrderedWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal ShippedWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ContractStatus { get; set; }
        
        [DataMember(IsRequired = true)]
        public int ShipmentStatus { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipmentStatusDesc { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Required but nullable: DataContractSerializer expects the element to be present, though
        /// it may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string MillNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Unit labels for the contract, shipment, default and item figures are separate strings;
        /// nothing here converts a weight from one unit to another.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractUnitOfMeasure { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ShipmentUnitOfMeasure { get; set; }
        
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DefaultGrossWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal DefaultTareWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal DefaultNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }
        
        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemGross { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemTare { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemNet { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DefaultItemGross { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal DefaultItemTare { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal DefaultItemNet { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Extended { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public string DeliveryVehicleIdNumber { get; set; }

        /// <summary>
        /// Is the Inventory Billable? (True - Billable, False- No Charge)
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsBillable { get; set; }
    }
} 
