using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An information set used for the buy screen to transfer information on a commodity to use for info display and ticket printing use only
    /// </summary>
    [DataContract]
    public class CommodityTicketPricingInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityTicketPricingInformation()
        {
            // These defaults describe a commodity with zero prices, no reward and no image.
            // Received instances skip this constructor.
            Id = Guid.Empty;
            Code = String.Empty;
            PrintDescription = String.Empty;
            ScalePrice = 0M;
            ScaleUnit = String.Empty;
            MaxPrice = 0M;
            MaxUnit = String.Empty;
            IsReward = false;
            IsDisabled = false;
            // With a reward of 0 per unit, the customer earns nothing from this commodity unless
            // the value is set.
            CustomerRewardPerUnit = 0;
            CommodityRewardUom = String.Empty;
            // Image is null when the commodity has no picture. Ticket and display code must handle
            // that case.
            Image = null;
            IsAdvance = false;
            // DefaultItemValue 0 means an automatically added item, usually freight, starts with
            // no amount.
            DefaultItemValue = 0M;
        }

        /// <summary>
        /// The Unique ID of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// The code representing the commodity (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Code { get; set; }
        /// <summary>
        /// The user editable description of the commodity that also prints on the ticket (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PrintDescription { get; set; }
        /// <summary>
        /// The price to pay for the commodity at the selected unit of measure (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal ScalePrice { get; set; }
        /// <summary>
        /// The code for the unit of measure in which you pay for the commodity in (This is specific to the yard, this is the UF Code)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ScaleUnit { get; set; }
        /// <summary>
        /// Maximum allowed price for item (This is specific to the yard)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal MaxPrice { get; set; }
        /// <summary>
        /// The code for the unit of measure in which the maximum price is paid in (This is specific to the yard, this is the UF Code)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String MaxUnit { get; set; }

        /// <summary>
        /// IsDisabled is required on the wire and defaults to false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsDisabled { get; set; }

        /// <summary>
        /// Whether this commodity is defined as a reward
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsReward { get; set; }
        /// <summary>
        /// Defines that amount of reward credit the customer gets when this commodity is bought.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 CustomerRewardPerUnit { get; set; }
        /// <summary>
        /// Stores the unit of measure that the customer is rewarded with, as an abbreviation.
        /// </summary>
        [DataMember(IsRequired = true)]
        public String CommodityRewardUom { get; set; }

        /// <summary>
        /// Specifies whether or not this commodity needs the image verification tab to be checked before commiting a message
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean NeedsImageVerification { get; set; }

        /// <summary>
        /// the image associated to this commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }

        /// <summary>
        /// Notes surrounding any images
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ImageNotes { get; set; }

        /// <summary>
        /// Whether the item is an advance
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsAdvance { get; set; }
        /// <summary>
        /// The default item amount to give the the item when it is added (usually used for freight)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal DefaultItemValue { get; set; }
    }
}
