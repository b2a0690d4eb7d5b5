/*
 * Flattened row for a shipment-summary-by-material report. Each instance joins contract fields
 * (number, description, price, ordered and shipped weight, status), shipment fields (number, date,
 * weights, order, mill and invoice numbers), one inventory item's weights, quantity, cost and
 * extended amount, the yard, parent inventory fields and currency fields. Weights and units appear
 * twice, once as-is and once under a Default prefix next to a default currency and conversion
 * factor; this type stores both sets and computes neither. Grouping flags and the start and end of
 * the report range repeat on every row.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ShipmentSummaryByMaterialReportInformation
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor, so these defaults only apply to
        /// rows built in code; deserialized rows take every value from the incoming data.
        /// </summary>
        public ShipmentSummaryByMaterialReportInformation()
        {
            ContractId = Guid.Empty;
            InventoryId = Guid.Empty;
            ShipToCustomerId = Guid.Empty;
            ShipmentId = Guid.Empty;
            IsCustomerGrouping = false;
            // ContractNumber is a long, while ShipmentNumber, OrderNumber and MillNumber are
            // strings.
            ContractNumber = 0;
            ContractDescription = string.Empty;
            ContractPrice = 0.0M;
            ShipToCompany = string.Empty;
            OrderedWeight = 0.0M;
            ShippedWeight = 0.0M;
            // Status is an int code and ContractStatus a separate string; nothing here maps one to
            // the other.
            Status = 0;
            ContractStatus = string.Empty;
            ShipmentNumber = string.Empty;
            // DateShipped is the only nullable date and starts null, so a row with no shipment
            // date stays null rather than holding a placeholder date.
            DateShipped = null;
            GrossWeight = 0.0M;
            TareWeight = 0.0M;
            NetWeight = 0.0M;
            // The Default weight fields start at 0 alongside the plain weights and are filled
            // independently.
            DefaultGrossWeight = 0.0M;
            DefaultTareWeight = 0.0M;
            DefaultNetWeight = 0.0M;
            OrderNumber = string.Empty;
            MillNumber = string.Empty;
            // InvoiceNumber starts null while the other number strings start empty, so a null
            // check and an empty check give different answers on a fresh row.
            InvoiceNumber = null;
            InventoryCode = string.Empty;
            InventoryDescription = string.Empty;
            ItemGross = 0.0M;
            ItemTare = 0.0M;
            ItemNet = 0.0M;
            DefaultItemGross = 0.0M;
            DefaultItemTare = 0.0M;
            DefaultItemNet = 0.0M;
            // ExtendedAmount starts at 0 and is not computed from Quantity, TotalUnitCost or
            // ContractPrice here.
            ExtendedAmount = 0.0M;
            ItemUnitOfMeasure = string.Empty;
            ContractUnitOfMeasure = string.Empty;
            ShipmentUnitOfMeasure = string.Empty;
            // Four unit-of-measure strings (item, contract, shipment, default) are stored
            // separately, and no conversion between them happens here.
            DefaultUnitOfMeasure = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            IsConsolidated = false;
            InventoryType = string.Empty;
            InventoryGroup = string.Empty;
            // The parent fields start as Guid.Empty and empty strings, so a row without a parent
            // holds those values rather than nulls.
            ParentId = Guid.Empty;
            ParentCode = string.Empty;
            ParentPrintDescription = string.Empty;
            Quantity = 0.0M;
            TotalUnitCost = 0.0M;
            // The report range is kept as strings on each row; nothing here parses them as dates.
            StartDateValue = string.Empty;
            EndDateValue = string.Empty;
            GroupByCustomer = false;
            // CurrencyId and DefaultCurrencyId are nullable, yet the constructor sets them to
            // Guid.Empty, so on a fresh row CurrencyId.HasValue is true and a null check does not
            // detect an unset currency.
            CurrencyId = Guid.Empty;
            CurrencyCode = string.Empty;
            DefaultCurrencyId = Guid.Empty;
            DefaultCurrencyCode = string.Empty;
            // The conversion factor starts at 0 and is not checked here, so an unfilled row
            // carries a zero factor.
            CurrencyConversionFactor = 0.0M;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToCustomerId { get; set; }

        /// <summary>
        /// IsCustomerGrouping and GroupByCustomer are two separate flags, both false by default;
        /// nothing here keeps them equal.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsCustomerGrouping { get; set; }

        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ContractPrice { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal OrderedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ShippedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Nullable, so the report can carry shipments with no date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string MillNumber { get; set; }

        /// <summary>
        /// Starts null from the constructor; see the note there.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InvoiceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// Int status code, set independently of the ContractStatus text.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        /// <summary>
        /// Default weights are stored next to the plain weights; any conversion between them
        /// happens before they are set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal DefaultGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal DefaultTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal DefaultNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ItemGross { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ItemTare { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ItemNet { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal DefaultItemGross { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal DefaultItemTare { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal DefaultItemNet { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// RelatedPurchasesAccount, CustomerAddress2 and CustomerAccountNumber are not set by the
        /// constructor, so they stay null until filled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string RelatedPurchasesAccount { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAccountNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// IsConsolidated starts false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsConsolidated { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryType { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryGroup { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        [DataMember(IsRequired = true)]
        public string ParentCode { get; set; }

        [DataMember(IsRequired = true)]
        public string ParentPrintDescription { get; set; }

        /// <summary>
        /// Quantity and TotalUnitCost start at 0 and are set independently.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal Quantity { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal TotalUnitCost { get; set; }

        [DataMember(IsRequired = true)]
        public string StartDateValue { get; set; }

        [DataMember(IsRequired = true)]
        public string EndDateValue { get; set; }

        /// <summary>
        /// A second grouping flag, separate from IsCustomerGrouping.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GroupByCustomer { get; set; }

        /// <summary>
        /// Nullable but set to Guid.Empty by the constructor, so only data or an explicit
        /// assignment makes it null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultCurrencyCode { get; set; }

        /// <summary>
        /// Starts at 0; nothing here applies it to any amount or weight.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal CurrencyConversionFactor { get; set; }
    }
}
