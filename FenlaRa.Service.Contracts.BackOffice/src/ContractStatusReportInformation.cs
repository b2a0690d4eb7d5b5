/*
 * Flattens one contract line for a contract status report. It carries contract identity and dates,
 * the yard, ship-to and bill-to details, shipping terms, the inventory item and its price,
 * ordered, loaded, shipped and balance weights, matching revenues, and currency data. The class
 * only holds values, and every member is a required data-contract field, so a message missing any
 * of them fails to deserialize. Because the serializer does not run constructors, the defaults set
 * below apply only to instances built in code.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractStatusReportInformation
    {
        public ContractStatusReportInformation()
        {
            YardName = string.Empty;
            YardId = Guid.Empty;
            ContractId = Guid.Empty;
            ContractNumber = 0;
            ContractItemId = Guid.Empty;
            ShipToId = Guid.Empty;
            BillToId = Guid.Empty;
            ContractDescription = string.Empty;
            MillOrder = string.Empty;
            BookingNumber = string.Empty;
            ShipToCompany = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            BillToCompany = string.Empty;
            PurchaseOrderNumber = string.Empty;
            FreightOnBoard = string.Empty;
            ShipVia = string.Empty;
            DateCreated = DateHelper.Now();
            // EndDate starts null here, meaning no end date. The position-by-material report
            // instead defaults it to the current time.
            EndDate = null;
            ContractStatus = 0;
            InventoryCode = string.Empty;
            InventoryName = string.Empty;
            ItemPrice = decimal.Zero;
            ItemUnitOfMeasure = string.Empty;
            ContractUnitOfMeasure = string.Empty;
            OrderWeight = decimal.Zero;
            WeightLoaded = decimal.Zero;
            ShippedWeight = decimal.Zero;
            // Each weight and revenue value is a stored figure. The class does not derive
            // BalanceWeight or BalanceRevenue from the ordered and shipped amounts, so a producer
            // that changes one has to update the matching balance as well.
            BalanceWeight = decimal.Zero;
            ContractRevenue = decimal.Zero;
            ShippedRevenue = decimal.Zero;
            BalanceRevenue = decimal.Zero;
            ContractYardId = Guid.Empty;
            ContractYardName = string.Empty;
            // Four unit-of-measure strings are carried: for the item, the contract, the contract
            // line and a default. None of them is converted into another here.
            DefaultUnitOfMeasure = string.Empty;
            CurrencyCode = string.Empty;
            // CurrencyId is nullable but starts as Guid.Empty, not null, so a code-built row
            // reports an empty id rather than no currency. The same holds for
            // ContractTypeBasedOnCommodityUdlvId two lines down.
            CurrencyId = Guid.Empty;
            ContractItemUnitOfMeasure = string.Empty;
            ContractTypeBasedOnCommodityUdlvId = Guid.Empty;
            DefaultCurrencyId = Guid.Empty;
            DefaultCurrencyCode = string.Empty;
            // The conversion factor defaults to zero, not one, so no neutral conversion is
            // supplied. A producer has to set it before any amount is converted with it.
            CurrencyConversionFactor = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string MillOrder { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCity { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToState { get; set; }

        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string FreightOnBoard { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipVia { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public int ContractStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemPrice { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OrderWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal WeightLoaded { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShippedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal BalanceWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ContractRevenue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShippedRevenue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal BalanceRevenue { get; set; }

        /// <summary>
        /// ContractYardId and ContractYardName are separate from YardId and YardName above and are
        /// filled independently, so the two yards can differ.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractYardId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractYardName { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContractTypeBasedOnCommodityUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultCurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }

    }
}
