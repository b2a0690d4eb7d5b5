namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Setting Buy Information
    /// </summary>
    public class SettingBuyInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [warn if no tare].
        /// </summary>
        [DataMember]
        public bool WarnIfNoTare { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if weight change].
        /// </summary>
        [DataMember]
        public bool WarnIfWeightChange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if held tickets].
        /// </summary>
        [DataMember]
        public bool WarnIfHeldTickets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if no delivery vehicle].
        /// </summary>
        [DataMember]
        public bool WarnIfNoDeliveryVehicle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if no certificate].
        /// </summary>
        [DataMember]
        public bool WarnIfNoCertificate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if under18].
        /// </summary>
        [DataMember]
        public bool WarnIfUnder18 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn no reward tier].
        /// </summary>
        /// <value>
        /// <c>true</c> if [warn no reward tier]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool WarnNoRewardTier { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [pay tickets].
        /// </summary>
        [DataMember]
        public bool PayTickets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tare weight required.
        /// </summary>
        [DataMember]
        public bool IsTareWeightRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide price display].
        /// </summary>
        [DataMember]
        public bool HidePriceDisplay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [prompt for id image capture].
        /// </summary>
        [DataMember]
        public bool PromptForIdImageCapture { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow manual price entry].
        /// </summary>
        [DataMember]
        public bool AllowManualPriceEntry { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use quick ticket].
        /// </summary>
        [DataMember]
        public bool EnableQuickTicket { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [tickets by work order].
        /// </summary>
        [DataMember]
        public bool TicketsByWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hold description screen].
        /// </summary>
        [DataMember]
        public bool HoldDescriptionScreen { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is hold description required].
        /// </summary>
        [DataMember]
        public bool IsHoldDescriptionRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [create weight only tickets].
        /// </summary>
        [DataMember]
        public bool CreateWeightOnlyTickets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is input entered right to left.
        /// </summary>
        [DataMember]
        public bool IsInputEnteredRightToLeft { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow inventory pack override].
        /// </summary>
        [DataMember]
        public bool AllowInventoryPackOverride { get; set; }

        /// <summary>
        /// Gets or sets the pop up pricing decimal.
        /// </summary>
        [DataMember]
        public int PopUpPricingDecimal { get; set; }

        /// <summary>
        /// Gets or sets the edit details by decimal.
        /// </summary>
        [DataMember]
        public int EditDetailsByDecimal { get; set; }

        /// <summary>
        /// Gets or sets the screen time out minutes.
        /// </summary>
        [DataMember]
        public int ScreenTimeOutMinutes { get; set; }

        /// <summary>
        /// Gets or sets the default commodity weight setting.
        /// </summary>
        [DataMember]
        public DefaultCommodityWeight DefaultCommodityWeight { get; set; }

        /// <summary>
        /// Gets or sets the receipt description option
        /// </summary>
        [DataMember]
        public ReceiptDescription ReceiptDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [warn if no line item dollar amount].
        /// </summary>
        [DataMember]
        public bool IsNotWarnNoLineItemDollarAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [change payto with cust].
        /// </summary>
        [DataMember]
        public bool ChangePaytoWithCust { get; set; }
    }
}
