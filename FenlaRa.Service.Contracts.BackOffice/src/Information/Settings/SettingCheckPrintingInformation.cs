namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LocalComputerSettings;
    using Shared;

    /// <summary>
    /// check printing setting information
    /// </summary>
    public class SettingCheckPrintingInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingCheckPrintingInformation"/> class.
        /// </summary>
        public SettingCheckPrintingInformation()
        {
            // The list starts empty rather than null, so callers can add accounts straight away. A
            // deserialized instance gets its value from the payload instead, because
            // DataContractSerializer does not run this constructor.
            this.SettingCheckingAccountCollection = new List<SettingCheckingAccountInformation>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is check printing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is check printing; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsCheckPrinting { get; set; }

        /// <summary>
        /// Gets or sets the setting checking account information.
        /// </summary>
        /// <value>
        /// The setting checking account collection.
        /// </value>
        [DataMember]
        public List<SettingCheckingAccountInformation> SettingCheckingAccountCollection { get; set; }
    }
}
