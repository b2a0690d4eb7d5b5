/*
 * Flattens what is needed to print one invoice line into a single data contract: the yard's
 * address, the sell-to and ship-to parties, the contract and shipment references, the item's
 * weights, price and amounts, and the currency, adjustment and tax totals. Each instance also
 * carries the ids of the contract item, shipment item and shipment head it relates to. Only
 * members marked DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InvoicePrintReportInformation
    {
        /// <summary>
        /// Text members default to empty and numbers to zero, so code reading a new instance gets
        /// no null text from the fields set here.
        /// </summary>
        public InvoicePrintReportInformation()
        {
            Id = Guid.Empty;
            ContractItemId = Guid.Empty;
            ShipmentItemId = Guid.Empty;
            YardName = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            City = string.Empty;
            YardState = string.Empty;
            YardCountry = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            InvoiceNumber = string.Empty;
            // InvoiceDate and DateShipped start at DateHelper.Now() and are non-nullable, so an
            // unset date cannot be told apart from one that was really assigned.
            InvoiceDate = DateHelper.Now();
            FreightTerms = string.Empty;
            SellToName = string.Empty;
            SellToAddress1 = string.Empty;
            SellToAddress2 = string.Empty;
            SellToCity = string.Empty;
            SellToState = string.Empty;
            SellToCountry = string.Empty;
            SellToZip = string.Empty;
            ShipToName = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
            ContractName = string.Empty;
            FreightOnBoardType = string.Empty;
            InvoiceOnMillOn = false;
            MillOrderNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            DateShipped = DateHelper.Now();
            BillOfLadingNumber = string.Empty;
            ShipmentNumber = string.Empty;
            MillTicket = string.Empty;
            Carrier = string.Empty;
            VehicleIdNumber = string.Empty;
            InventoryName = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            InvoiceUnitOfMeasure = string.Empty;
            Price = 0;
            ExtendedAmount = 0;
            AmountDue = 0;
            CompanyLogo = null;
            TotalTaxAmount = 0;
            ShipmentHeadId = Guid.Empty;
            CurrencyCode = string.Empty;
            // CurrencyConversionFactor starts at 1.00 and RecoveryPercentage at 100, the neutral
            // values for a factor and a percentage. AdjustmentAmount and AdjustmentDate start as
            // null to mean no adjustment.
            CurrencyConversionFactor = 1.00M;
            AdjustmentAmount = null;
            // ConvertedWeight is a separate figure from NetWeight, paired with
            // InvoiceUnitOfMeasure; nothing here converts one into the other.
            ConvertedWeight = 0;
            BookingNumber = string.Empty;
            ContainerNumber = string.Empty;
            SealNumber = string.Empty;
            PaymentTerms = string.Empty;
            AdjustmentReason = string.Empty;
            AdjustmentDate = null;
            RecoveryPercentage = 100.0M;
            FederalId = string.Empty;
            FreightCost = 0;
            ContractNumber = 0;
    }
    
        /// <summary>
        /// Every serialized member carries IsRequired, so a message missing any of them fails to
        /// deserialize. A null reference or nullable member still counts as present when it is
        /// written as nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ShipmentItemId { get; set; }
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
        /// <summary>
        /// InvoiceNumber is text here, while InvoiceInformation holds it as a long, so a number
        /// copied across must be formatted as a string.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InvoiceNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime InvoiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public string FreightTerms { get; set; }
        [DataMember(IsRequired = true)]
        public string SellToName { get; set; }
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
        public string ShipToName { get; set; }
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
        public string ContractName { get; set; }
        [DataMember(IsRequired = true)]
        public string FreightOnBoardType { get; set; }
        [DataMember(IsRequired = true)]
        public bool InvoiceOnMillOn { get; set; }
        [DataMember(IsRequired = true)]
        public string MillOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateShipped { get; set; }
        [DataMember(IsRequired = true)]
        public string BillOfLadingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string MillTicket { get; set; }
        [DataMember(IsRequired = true)]
        public string Carrier { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }
        /// <summary>
        /// Weights and money values are independent properties. ExtendedAmount, TotalTaxAmount and
        /// AmountDue are not computed here from Price, NetWeight or each other, so whoever fills
        /// the object must keep them consistent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }
        /// <summary>
        /// CompanyLogo has no DataMember attribute, so the serializer skips it. It is null on any
        /// instance that arrives through deserialization, and image bytes exist only on the
        /// instance where they were set.
        /// </summary>
        public byte[] CompanyLogo { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TotalTaxAmount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }
        /// <summary>
        /// AdjustmentReason defaults to an empty string rather than null, so whether an adjustment
        /// exists is shown by AdjustmentAmount and AdjustmentDate being non-null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? AdjustmentAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string InvoiceUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ConvertedWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string PaymentTerms { get; set; }
        [DataMember(IsRequired = true)]
        public string AdjustmentReason { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? AdjustmentDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal RecoveryPercentage { get; set; }
        [DataMember(IsRequired = true)]
        public string FederalId { get; set; }
        /// <summary>
        /// ContractNotes is required on the wire like the rest, but the constructor never sets it,
        /// so it is sent as null unless a caller assigns it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractNotes { get; set; }
        [DataMember(IsRequired = true)]
        public decimal FreightCost { get; set; }
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }
    }
}
