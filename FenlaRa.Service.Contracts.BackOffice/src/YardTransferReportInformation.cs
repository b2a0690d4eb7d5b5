/*
 * A serializable flat row for a yard transfer report. Each instance holds the sent and received
 * transfer ids and numbers, the origin and destination yards with ship-to and ship-from addresses,
 * outgoing and incoming weights, and carrier, driver and order details. It also carries pack list
 * data and the fields of one inventory item. The constructor gives every member a value, mostly
 * empty strings, empty Guids and zeros, with two nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class YardTransferReportInformation
    {
        public YardTransferReportInformation()
        {
            // Both transfer ids start as Guid.Empty rather than a new Guid, unlike the vehicle
            // classes, so a row built in code never creates an id of its own.
            SentTransferId = Guid.Empty;
            ReceivedTransferId = Guid.Empty;
            ToYardId = Guid.Empty;
            FromYardId = Guid.Empty;
            // Yard names and address parts start as string.Empty, so code that joins them can skip
            // null checks for rows built in code.
            OriginationYard = string.Empty;
            DestinationYard = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipFromAddress1 = string.Empty;
            ShipFromAddress2 = string.Empty;
            ShipFromCity = string.Empty;
            ShipFromState = string.Empty;
            ShipFromCountry = string.Empty;
            // CarrierName starts null while the other strings start empty, so code reading it must
            // handle null. IsRequired still makes the member appear in the serialized data,
            // written as a nil value.
            CarrierName = null;
            // DateShipped and DateReceived come from two separate DateHelper.Now() calls and may
            // differ slightly. Each holds its construction-time value until set.
            DateShipped = DateHelper.Now();
            DateReceived = DateHelper.Now();
            // The out and in gross, tare and net weights are stored independently. Nothing here
            // derives net from gross and tare, so a row holding gross 1000 and tare 200 keeps
            // whatever net it was given, not 800.
            OutGrossWeight = 0.0m;
            OutTareWeight = 0.0m;
            OutNetWeight = 0.0m;
            InGrossWeight = 0.0m;
            InTareWeight = 0.0m;
            InNetWeight = 0.0m;
            // YardUnitsOn and the default, sent and received unit of measure strings are separate
            // members. The class does not choose one unit based on the flag.
            YardUnitsOn = false;
            DefaultUnitOfMeasure = string.Empty;
            SentTransferUnitOfMeasure = string.Empty;
            ReceivedTransferUnitOfMeasure = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            SentTransferNumber = string.Empty;
            ReceivedTransferNumber = string.Empty;
            SentTransferDescription = string.Empty;
            BookingNumber = string.Empty;
            OrderNumber = string.Empty;
            ShipmentType = string.Empty;
            // FreightCharge is a nullable decimal that starts null, so no charge and a zero charge
            // stay distinguishable.
            FreightCharge = null;
            // PackListNumber and PackNumber are nullable longs and PackListHeadId is a nullable
            // Guid. The constructor sets them to 0 and Guid.Empty, so a row built in code has
            // non-null values until someone assigns null.
            PackListNumber = 0;
            PackListHeadId = Guid.Empty;
            PackNumber = 0;
            // The inventory members describe a single item per row, with its own gross, tare and
            // net weight, cost and unit of measure, all starting at zero or empty.
            InventoryId = Guid.Empty;
            InventoryDescription = string.Empty;
            InventoryCode = string.Empty;
            InventoryGrossWeight = 0.0m;
            InventoryTareWeight = 0.0m;
            InventoryNetWeight = 0.0m;
            InventoryCost = 0.0m;
            InventoryUnitOfMeasure = string.Empty;
            // SentItems and ReceivedItems are independent booleans that start false; nothing here
            // stops both from being true on one row.
            SentItems = false;
            ReceivedItems = false;
            // TransferSentItemId starts empty. InternalPackNumber is a string, unlike the long
            // PackNumber.
            TransferSentItemId = Guid.Empty;
            InternalPackNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid SentTransferId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ToYardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid FromYardId { get; set; }

        [DataMember(IsRequired = true)]
        public string OriginationYard { get; set; }

        [DataMember(IsRequired = true)]
        public string DestinationYard { get; set; }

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
        public string ShipFromAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipFromAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipFromCity { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipFromState { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipFromCountry { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OutGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OutTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OutNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string DeliveryVehicleIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }

        [DataMember(IsRequired = true)]
        public string SentTransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceivedTransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string SentTransferDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? FreightCharge { get; set; }

        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PackListHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public long? PackNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InventoryGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InventoryTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InventoryNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InventoryCost { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateReceived { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        [DataMember(IsRequired = true)]
        public string SentTransferUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceivedTransferUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public bool YardUnitsOn { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReceivedTransferId { get; set; }

        [DataMember(IsRequired = true)]
        public bool SentItems { get; set; }

        [DataMember(IsRequired = true)]
        public bool ReceivedItems { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalPackNumber { get; set; }
    }
}
