namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting inventory information
    /// </summary>
    public class SettingInventoryInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [inventory display print dialog].
        /// </summary>
        [DataMember]
        public bool InventoryDisplayPrintDialog { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory allow tag number change].
        /// </summary>
        [DataMember]
        public bool InventoryAllowTagNumberChange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory warn negative inventory].
        /// </summary>
        [DataMember]
        public bool InventoryWarnNegativeInventory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory prompt for substitutions].
        /// </summary>
        [DataMember]
        public bool InventoryPromptForSubstitutions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory prompt for ticket numbers].
        /// </summary>
        [DataMember]
        public bool InventoryPromptForTicketNumbers { get; set; }
    }
}
