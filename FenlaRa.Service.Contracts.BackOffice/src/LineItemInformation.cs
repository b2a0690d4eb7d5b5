using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Container for information about Ticket Item
    /// </summary>
    [DataContract]
    public class LineItemInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LineItemInformation()
        {
            // Id starts as the all-zero Guid, the same value as Guid.Empty, and so does not mark
            // the item as saved or unique until a caller assigns one.
            Id = default(Guid);
            // The ticket head link starts empty, so an item built here belongs to no ticket until
            // the caller sets it.
            ItemTicketHeadId = Guid.Empty;
            // Commodity is created rather than left null, so readers of Commodity fields on a new
            // item do not hit a null reference.
            Commodity = new CommodityListInformation();
            Price = 0;
            PriceInAssignedCurrency = 0;
            GrossWeight = 0;
            TareWeight = 0;
            ExtendedAmount = 0;
            ExtendedAmountInAssignedCurrency = 0;
            PrintDescription = string.Empty;
            // Both units default to "LB", so an item whose units are never set is read in pounds;
            // change the two together or weights and units disagree.
            UnitOfMeasure = "LB";
            ScaleUsed = string.Empty;
            ScaleUnit = "LB";
            PointsAwarded = 0;
            RewardPerUnit = 0;
            // The creation stamp is taken from DateHelper.Now() at construction, not at save, so
            // it records when this object was built.
            DateCreated = DateHelper.Now();
            NeedsVehicleIdentificationNumber = false;
            Sequence = 0;
            TicketItemStatus = 0;
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            NetWeight = 0;
            PriceList = string.Empty;
            // Deductions and taxes start as empty lists rather than null, so callers can add to
            // them or loop over them without a null check.
            LineItemDeduction = new List<LineItemDeductionInformation>();
            LineItemTax = new List<TicketItemTaxInformation>();
            // PackId and CurrencyId default to null, meaning no pack and no assigned currency,
            // which differs from an empty Guid.
            PackId = default(Guid?);
            Quantity = 0;
            CurrencyId = default(Guid?);
            PackNumber = string.Empty;
            SerialNumber = string.Empty;
            Notes = string.Empty;
            // TruckPercentage starts at zero, so an item that never had a truck fill entered reads
            // as an empty truck.
            TruckPercentage = 0;
            // A new item counts as system priced until something marks the price as entered by
            // hand.
            WasPricedManually = false;
            // Logs is left null rather than an empty list, so readers must check for null before
            // looping. QuoteCommodityId, PurchaseOrderItemId, InventoryIds and the quote and
            // purchase order weights and units are not set here and keep their type defaults: null
            // for the references, strings and list.
            Logs = null;
        }

        /// <summary>
        /// Ticket Item Status Category
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TicketItemStatus { get; set; }
        /// <summary>
        /// Unique identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Commodity Information
        /// </summary>
        [DataMember(IsRequired = true)]
        public CommodityListInformation Commodity { get; set; }
        /// <summary>
        /// Gross Weight of the Subject for sale
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        /// <summary>
        /// Print description
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        /// <summary>
        /// Unit in Tares
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        /// <summary>
        /// Extended Amount or Number of Dollars for Subject
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        /// <summary>
        /// Extended Amount in Assigned Currency
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        /// <summary>
        /// Measure by which Subject is handled
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }
        /// <summary>
        /// Measure by which Subject is handled
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// Collect price for Subject
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        /// <summary>
        /// Price of Subject in the Assigned Currency
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PriceInAssignedCurrency { get; set; }
        /// <summary>
        /// Scale that measured Subject
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ScaleUsed { get; set; }
        /// <summary>
        /// Date transaction occurred
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Reward Points
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }
        /// <summary>
        /// Reward Per Unit
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RewardPerUnit { get; set; }
        /// <summary>
        /// Requires the Vehicle Identification Information
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool NeedsVehicleIdentificationNumber { get; set; }
        /// <summary>
        /// Shows the order the Subject appear on the Ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        /// <summary>
        /// List of applied deductions to the Subject
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<LineItemDeductionInformation> LineItemDeduction { get; set; }
        /// <summary>
        /// Gross weight of the shipment as shown by the scale
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }
        /// <summary>
        /// Price List
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PriceList { get; set; }
        /// <summary>
        /// Tare weight of the shipment as shown by the scale
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }
        /// <summary>
        /// Total weight of the Subject
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        /// <summary>
        /// Pack unique identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PackId { get; set; }
        /// <summary>
        /// Ititial quantity of Item on Ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
        /// <summary>
        /// Collection of Taxes to be applied to the Ticket Item
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<TicketItemTaxInformation> LineItemTax { get; set; }
        /// <summary>
        /// Ticket Head unique identifier 
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ItemTicketHeadId { get; set; }
        /// <summary>
        /// Currency unique identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        /// <summary>
        /// Quote Commodity Unique Identifier. If populated will inherit the quote for the line item it points to
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? QuoteCommodityId { get; set; }
        /// <summary>
        /// Remaining weight available to consume on the Quote
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? AvailableQuoteWeight { get; set; }
        /// <summary>
        /// Unit type/ Unit of Measurement of the Quote commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string QuoteUnitOfMeasure { get; set; }
        /// <summary>
        /// Ticket Item Unique Identifier. If populated it will inherit the purchase order of the line item it points to.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PurchaseOrderItemId { get; set; }
        /// <summary>
        /// Remaining weight available to be consumed by the ticket item
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? AvailablePurchaseOrderWeight { get; set; }
        /// <summary>
        /// Ticket Item Unit of Measurement. Is usually the pounds or kilograms. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderUnitOfMeasure { get; set; }
        /// <summary>
        /// Container for adding inventories 
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> InventoryIds { get; set; }
        /// <summary>
        /// Number that matches with paperwork at the datacapture location
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PackNumber { get; set; }
        /// <summary>
        /// Shows if the Tare Weight has been entered on a certain item
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasTareWeightBeenEntered { get; set; }
        /// <summary>
        /// Number that the Serial number that is assigned to the item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Container for Notes about the Item
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
        /// <summary>
        /// Percentage of truck that was filled with material
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TruckPercentage { get; set; }
        /// <summary>
        /// True if it is an advance line item, false if not
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsAdvance { get; set; }
        /// <summary>
        /// Was the ticket line item price entered manually?
        /// </summary>
        [DataMember]
        public bool WasPricedManually { get; set; }
        /// <summary>
        /// Manages overrides for the Ticket Item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Information.TicketItemLogInformation> Logs { get; set; }
    }
}
