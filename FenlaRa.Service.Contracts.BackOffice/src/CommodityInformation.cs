using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A small information class to provide all needed information about a commodity
    /// </summary>
    [DataContract]
    public class CommodityInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityInformation()
        {
            // A new Guid gives each commodity created locally its own identity.
            // DataContractSerializer skips this constructor, so received commodities keep the
            // sender's Id and defaults.
            Id = Guid.NewGuid();
            NumberOfUsages = 0;
            Code = String.Empty;
            IsDisabled = false;
            IsReward = false;
            // LastModifiedDate comes from DateHelper.Now() at construction. A locally built
            // instance therefore carries its creation time until it is set again.
            LastModifiedDate = DateHelper.Now();
            PrintDescription = String.Empty;
            Taxable = false;
            CommodityTypeUdlvId = Guid.Empty;
            // Null means no smallest purchase quantity applies. Code reading this value must
            // handle the missing case rather than assume a unit.
            SmallestPurchaseQuantityUdlvId = null; // no smallest purchase quantity
            CommodityGroupUdlvId = null;
            ConditionalFormPrintUdlvId = null;
            IsGovExempt = false;
            GovDescription = String.Empty;
            GovMetalUdlvId = null;
            GovValue = 0;
            GovMetalFormUdlvId = null;
            // A zero Shrink means no handling fee is taken off the ticket by default.
            Shrink = 0m;
            // StandardWeight 0 means the weight is unknown. Only a value above zero switches the
            // Touch View to its standard-weight handling.
            StandardWeight = 0m; // set as weight unknown as default
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            // The default text size here is 12, while MenuButtonInformation defaults to 11. Keep
            // this in mind when comparing defaults between the two contracts.
            TextSize =12;
            MenuText = String.Empty;
            ScalePrice =0m;
            ScaleUomId = null;
            // MaxPrice defaults to 0 with no MaxPriceUomId.
            MaxPrice =0m;
            MaxPriceUomId = null;
            // Every payment flag starts false, so a new commodity allows neither cash nor check
            // until configured. The hold periods start at zero days.
            PayByCash = false;
            PayByCheck =false;
            MailCheckOnly = false;
            HoldForCashDays = 0;
            HoldForCheckDays = 0;
            DefaultPayment = 0;
            // The collections are created empty so local callers can add tiers, rewards and
            // inventory links without null checks. A received instance may still carry null if the
            // sender sent null.
            PricingList = new List<CommodityPricingInformation>();

            RewardList = new List<CommodityRewardInformation>();

            NeedsVehicleIdentificationNumber = false;

            // Guid.Empty for ParentId together with IsParentItem false is the default for a
            // commodity with no parent.
            ParentId = Guid.Empty;
            YardId = Guid.Empty;
            IsParentItem = false;
            InventoryInfo = new List<InventoryCommodityInformation>();

            IsFreight = false;
            DefaultItemValue = 0M;
            IsAutoAdd = false;

            // Image starts null, meaning no image is attached.
            Image = null;
            RequireVerifyImage = false;

            IsAdvance = false;
            IsDeleted = false;

            // The WIP cost starts at 0 with no unit to spread it over.
            WIPCost = 0M;
            WIPUomId = null;
        }

        /// <summary>
        /// The unique Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The total number of time a commodity has been bought, used to sort common items on the buy screen to be at the top
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 NumberOfUsages { get; set; }
        
        /// <summary>
        /// The short code for the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Code { get; set; }
        
        /// <summary>
        /// Whether the commodity is disabled, dis abled items are the same as deleted, you can still bring them back
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsDisabled { get; set; }

        /// <summary>
        /// marks whether the commodity is also a reward
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsReward { get; set; }
        /// <summary>
        /// gets the last date the comodity was modified
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Printed description on the ticket
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PrintDescription { get; set; }
        /// <summary>
        /// Indicates whether the item is taxable or not
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean Taxable { get; set; }

        /// <summary>
        /// Unique Id of the user defined code value that defines whether this is merchandise, ferrous, non-ferrous, or paper
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityTypeUdlvId { get; set; }
        
        /// <summary>
        /// the code of the actual commodity type
        /// </summary>
        [DataMember(IsRequired = true)]
        public String CommodityType { get; set; }
        
        /// <summary>
        /// Assigns the smallest purchase quantity that we can buy for, the default unit
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? SmallestPurchaseQuantityUdlvId { get; set; }
        /// <summary>
        /// The broad commodity group, ie: computer hardware is a group
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CommodityGroupUdlvId { get; set; }

        /// <summary>
        /// A field that isn't used anymore and is scheduled for removall
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ConditionalFormPrintUdlvId { get; set; }
        /// <summary>
        /// Records whether an item is government regulated and require specific information to be printed (gold is the original use)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsGovExempt { get; set; }
        /// <summary>
        /// This text allows us to write out exemption informaiton (such as : Refined Silver), used with IsGovExempt
        /// </summary>
        [DataMember(IsRequired = true)]
        public String GovDescription { get; set; }
        /// <summary>
        /// Guid on the select metal for goverment regulatd items
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GovMetalUdlvId { get; set; }
        /// <summary>
        /// The karat, or quality of the metal, used for government reporting
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 GovValue { get; set; }
        /// <summary>
        /// Gets the type of metal, such as, bar or coin
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GovMetalFormUdlvId { get; set; }
        /// <summary>
        /// used to take money off the ticket to compensate for the handling fee of an item
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal Shrink { get; set; }
        /// <summary>
        /// The standard weight, if we know the weight, there are cases we don't know the weight and just buy everything based
        /// on the unit of measure.  If the standard weight is set (ie, above zero), the item processes potentially differently
        /// on the touch view.  The standard weight ties to a few other things like impact weights.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal StandardWeight { get; set; }
        /// <summary>
        /// Touch View Foreground color
        /// </summary>
        [DataMember(IsRequired = true)]
        public  String ForegroundColor { get; set; }
        /// <summary>
        /// Touch View background color
        /// </summary>
        [DataMember(IsRequired = true)]
        public String BackgroundColor { get; set; }
        /// <summary>
        /// size of text on the touch view
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 TextSize { get; set; }
        /// <summary>
        /// Different display text to use (currently not used)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String MenuText { get; set; }
        /// <summary>
        /// The standard buy price per unit amount
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        /// <summary>
        /// the UOM that is used to buy the commodity by
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ScaleUomId { get; set; }
        /// <summary>
        /// Code value for the Unit Of Measure used to buy the item by 
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }
        /// <summary>
        /// Maximum amount this commodity can be purchased for, regardless of calculated price
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MaxPrice { get; set; }
        /// <summary>
        /// UOM for max price - can't just assume scale UOM, since might be different (Quantity Price method, Price Per Quantity)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? MaxPriceUomId { get; set; }
        /// <summary>
        /// Code value for the Unit Of Measure that defines the total weight threshold an item can go to
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MaxPriceUnitOfMeasure { get; set; }
        /// <summary>
        /// Whether the commodity can be paid for with a check
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean PayByCheck { get; set; }
        /// <summary>
        /// If the commodity is paid by check, we have to prefill the check correctly if the item can only be mailed
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean MailCheckOnly { get; set; }
        /// <summary>
        /// Is the commodity able to be paid by cash?
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean PayByCash { get; set; }
        /// <summary>
        /// To be removed, but will tell the processing to amounts in the default types automatically
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 DefaultPayment { get; set; }
        /// <summary>
        /// The number of holding days we must place a customers check in
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 HoldForCheckDays { get; set; }
        /// <summary>
        /// The number of holding days we must put a customer payment in on cash payments
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 HoldForCashDays { get; set; }
        
        /// <summary>
        /// the set of pricing levels and rules assigned to a commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityPricingInformation> PricingList { get; set; }

        /// <summary>
        /// The set of reward pointing levels much like pricing levels and rules assigned to a commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityRewardInformation> RewardList { get; set; }

        /// <summary>
        /// Whether a customer must provide a Vehicle Identification Number when selling this commodity, used with vehicles and tvs
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean NeedsVehicleIdentificationNumber { get; set; }

        /// <summary>
        /// Gets the unique id of the Commodity that this particular commodty  item has as its parent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
        /// <summary>
        /// The yard in which this commodity will trade at
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Show whether this commodity item is a parent item.  This being false assumes this is a propcessing commodity (child)
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsParentItem { get; set; }

        /// <summary>
        /// A List of items that represent the Sell to Inventory Items that are assocated with this commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryCommodityInformation> InventoryInfo { get; set; }

        /// <summary>
        /// Is this item included on the Taxable Freight List
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsFreight { get; set; }

        /// <summary>
        /// Gets or sets the value that should be placed on a freight item when it is added automatically.
        /// This is applicable only for freight items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal DefaultItemValue { get; set; }

        /// <summary>
        /// Gets or sets a flag that determines if an item should be added automatically on a customer's journey every time this commodity is bought.
        /// This is applicable only for freight items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsAutoAdd { get; set; }

        /// <summary>
        /// The Commodity Image Information
        /// </summary>
        [DataMember(IsRequired = true)]
        public CommodityImageInformation Image { get; set; }

        /// <summary>
        /// Specifies whether or not this commodity needs the image verification tab to be checked before commiting a message
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean RequireVerifyImage { get; set; }

        /// <summary>
        /// The name of the yard the commodity is for
        /// </summary>
        [DataMember(IsRequired = true)]
        public String YardName { get; set; }

        /// <summary>
        /// The commodity group
        /// </summary>
        [DataMember]
        public string Group { get; set; }

        /// <summary>
        /// Whether the item is an advance
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsAdvance { get; set; }

        /// <summary>
        /// Is the commodity deleted?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// The total amount this commodity costs to work into salable condition
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal WIPCost { get; set; }

        /// <summary>
        /// The unit of measure to spread the cost on
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? WIPUomId { get; set; }

    }
}
