/*
 * Holds one row of the shipments report for a shipment item: the inventory item, shipment number,
 * ship-to company, yard and status, with loose and pack weights, cost, units shipped and sales
 * value and price. Values are stored as supplied and none is derived here. Every member is
 * required when read by DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A shipment load
    /// </summary>
    [DataContract(Name = "ShipmentsMtdReportInformation")]
    public class ShipmentsMtdReportInformation
    {
        /// <summary>
        /// Every property is assigned, with DateShipped alone starting null; this constructor does
        /// not run when DataContractSerializer creates the object.
        /// </summary>
        public ShipmentsMtdReportInformation()
        {

            //default instances
            InventoryId = Guid.Empty;
            InventoryName = string.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasure = string.Empty;

            ShipmentNumber = string.Empty;
            ShipToCompany = string.Empty;
            DateShipped = null ;
            // ShipmentType is a plain int, so 0 is only the default and no range is enforced.
            ShipmentType = 0;

            LooseWeight = 0 ;
            PackWeight = 0;
            Cost = 0;

            YardName = string.Empty;

            ItemUnitOfMeasure = string.Empty;

            UnitsShipped = 0;
            // SalesValue is not computed from SalesPrice and UnitsShipped: 10 units at 5.00 still
            // needs SalesValue set to 50.00 by the caller.
            SalesValue = 0;
            SalesPrice = 0;
            // SalesPriceUnitOfMeasure, UnitOfMeasure and ItemUnitOfMeasure are separate labels;
            // nothing here converts between them.
            SalesPriceUnitOfMeasure = string.Empty;
            ShipmentItemId = Guid.Empty;
            ShipmentStatus = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }
        
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }
            
        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LooseWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PackWeight { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal Cost { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }
        
        [DataMember(IsRequired = true)]
        public  int ShipmentType { get; set; }
       
        [DataMember(IsRequired = true)]
        public string ItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal UnitsShipped { get; set; }

        [DataMember(IsRequired = true)]
        public decimal SalesValue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal SalesPrice { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesPriceUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentStatus { get; set; }
    }
}
