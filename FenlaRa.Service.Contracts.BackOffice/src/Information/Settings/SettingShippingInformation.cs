namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting scrapyardshipping information
    /// </summary>
    public class SettingShippingInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [shipping allow create invoice].
        /// </summary>
        [DataMember]
        public bool ShippingAllowCreateInvoice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shipment warn no inventory item].
        /// </summary>
        [DataMember]
        public bool ShipmentWarnNoInventoryItem { get; set; }
    }
}
