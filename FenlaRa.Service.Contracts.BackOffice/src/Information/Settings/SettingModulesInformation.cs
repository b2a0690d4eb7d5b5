namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting modules information
    /// </summary>
    public class SettingModulesInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingModulesInformation"/> class.
        /// </summary>
        public SettingModulesInformation()
        {
            // These assignments only restate the bool defaults. Every module starts disabled until
            // settings loaded from the payload turn it on.
            this.IsScrapBuyingEnabled = false;
            this.IsUserMenuEnabled = false;
            this.IsDispatchEnabled = false;
            // InventoryMenuId and BuyMenuId are left null here. Null means no menu is assigned,
            // which is distinct from Guid.Empty.
            this.IsShippingEnabled = false;
            this.IsInventoryEnabled = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is scrap buying enabled.
        /// </summary>
        [DataMember]
        public bool IsScrapBuyingEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user menu enabled.
        /// </summary>
        [DataMember]
        public bool IsUserMenuEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dispatch enabled.
        /// </summary>
        [DataMember]
        public bool IsDispatchEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shipping enabled.
        /// </summary>
        [DataMember]
        public bool IsShippingEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inventory enabled.
        /// </summary>
        [DataMember]
        public bool IsInventoryEnabled { get; set; }

        /// <summary>
        /// Gets or sets the inventory menu id.
        /// </summary>
        /// <value>
        /// The inventory menu id.
        /// </value>
        [DataMember]
        public Guid? InventoryMenuId { get; set; }

        /// <summary>
        /// Gets or sets the buy menu id.
        /// </summary>
        /// <value>
        /// The buy menu id.
        /// </value>
        [DataMember]
        public Guid? BuyMenuId { get; set; }
    }
}
