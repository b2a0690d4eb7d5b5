namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting customer search information.
    /// </summary>
    public class SettingCustomerSearchInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [filter customer search by yard].
        /// </summary>
        [DataMember]
        public bool FilterCustomerSearchByYard { get; set; }

        /// <summary>
        /// Gets or sets the default customer search filter.
        /// </summary>
        [DataMember]
        public CustomerSearchFilter DefaultCustomerSearchFilter { get; set; }
    }
}
