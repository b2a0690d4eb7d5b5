namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting signature information
    /// </summary>
    public class SettingSignatureInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [usb signature enabled].
        /// </summary>
        [DataMember]
        public bool UsbSignatureEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mobile signature enabled].
        /// </summary>
        [DataMember]
        public bool MobileSignatureEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [signature at close].
        /// </summary>
        [DataMember]
        public bool SignatureAtClose { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [signature at pay].
        /// </summary>
        [DataMember]
        public bool SignatureAtPay { get; set; }

        /// <summary>
        /// Gets or sets the signature camera.
        /// </summary>
        [DataMember]
        public string SignatureCamera { get; set; }

        /// <summary>
        /// Gets or sets the signature path.
        /// </summary>
        [DataMember]
        public string SignaturePath { get; set; }

        /// <summary>
        /// Gets or sets the usb signature application path.
        /// </summary>
        /// <value>
        /// The usb signature application path.
        /// </value>
        [DataMember]
        public string UsbSignatureApplicationPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow manual signature].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow manual signature]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool AllowManualSignature { get; set; }
    }
}
