/*
 * Holds one row of shipment profit data: ids and names for the shipment, inventory item and group,
 * bill-to and ship-to customers, yard, invoice and currency, plus decimal weight, cost, profit,
 * adjustment, freight and payable amounts. The type only stores values and computes none of them,
 * so whoever fills a row has to keep the amounts consistent. Every member is marked required, so
 * DataContractSerializer rejects XML that lacks any element rather than keeping a default. The
 * contract name is fixed by the attribute, but member names follow the property names, so renaming
 * a property changes the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This is the DataContract class that will be used as the ADO.NET Entity Framework
    /// ComplexType for returning shipment profit information
    /// </summary>
    [DataContract(Name = "ShipmentProfitReportInformation")]
    public class ShipmentProfitReportInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
         public ShipmentProfitReportInformation()
        {
            // Every property is assigned here, but DataContractSerializer creates instances
            // without running constructors, so these defaults hold only for objects built in code.
            GroupByMill = false;
            ShipmentId = Guid.Empty;
            ShipmentNumber = string.Empty;
            BookingNumber = string.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            PrintDescription = string.Empty;
            BillToId = Guid.Empty;
            BillToCompany = string.Empty;
            BillToCustomerNumber = string.Empty;
            ShipToId = Guid.Empty;
            ShipToCompany = string.Empty;
            ShipToCustomerNumber = string.Empty;
            NetWeight = 0;
            TotalExtendedAmount = 0;
            InvoiceAmount = 0;
            ShipmentCost = 0;
            ShipmentProfit = 0;
            ContractDescription = string.Empty;
            // DateShipped starts as null rather than a date, so readers need a branch for a row
            // with no ship date.
            DateShipped = null;
            VehicleIdNumber = string.Empty;
            YardName = string.Empty;
            YardId = Guid.Empty;
            IsInvoiced = false;
            AdjustmentAmount = 0;
            FreightCost = 0;
            // The nullable InvoiceHeadId, InvoiceNumber, CurrencyId, DefaultCurrencyId and
            // InventoryGroupId get Guid.Empty or 0 instead of null, so on a fresh object HasValue
            // is true and a null test alone does not detect an unset value.
            InvoiceHeadId = Guid.Empty;
            InvoiceNumber = 0;
            CurrencyId = Guid.Empty;
            CurrencyCode = string.Empty;
            DefaultCurrencyId = Guid.Empty;
            DefaultCurrencyCode = string.Empty;
            // A factor left at this default turns any amount multiplied by it into 0, e.g.
            // 1,250.00 × 0 = 0.
            CurrencyConversionFactor = 0;
            InventoryGroupId = Guid.Empty;
            InventoryGroup = string.Empty;
            ShipmentPayable = 0;

        }

        [DataMember(IsRequired = true)]
        public bool GroupByMill { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string BillToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCustomerNumber { get; set; }

        /// <summary>
        /// Amounts are decimal, so values such as 0.1 are held exactly in base 10 with no binary
        /// rounding.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InvoiceAmount { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }
        
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentCost { get; set; }

        /// <summary>
        /// ShipmentProfit is stored as supplied; nothing in this type keeps it in step with
        /// ShipmentCost or InvoiceAmount.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentProfit { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsInvoiced { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AdjustmentAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal FreightCost { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }

        /// <summary>
        /// InvoiceNumber is a nullable Int64 while ShipmentNumber and BookingNumber are strings, so
        /// they sort and compare differently.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64? InvoiceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultCurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InventoryGroupId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryGroup { get; set; }

        /// <summary>
        /// ShipmentCost times NetWeights
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentPayable { get; set; }
    }
}
