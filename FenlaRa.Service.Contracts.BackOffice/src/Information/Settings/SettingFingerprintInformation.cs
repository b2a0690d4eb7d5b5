namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting fingerprint information
    /// </summary>
    public class SettingFingerprintInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [fingerprint capture at close].
        /// </summary>
        [DataMember]
        public bool FingerprintCaptureAtClose { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [fingerprint capture at pay].
        /// </summary>
        [DataMember]
        public bool FingerprintCaptureAtPay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [reuse fingerprint].
        /// </summary>
        [DataMember]
        public bool ReuseFingerprint { get; set; }

        /// <summary>
        /// Gets or sets the fingerprint scanner interface.
        /// </summary>
        [DataMember]
        public int FingerprintScannerInterface { get; set; }

        /// <summary>
        /// Gets or sets the fingerprint scanner.
        /// </summary>
        [DataMember]
        public string FingerprintScanner { get; set; }

        /// <summary>
        /// Gets or sets the fingerprint scanner USB directory.
        /// </summary>
        [DataMember]
        public string FingerprintScannerUsbDirectory { get; set; }

        /// <summary>
        /// Gets or sets the fingerprint scanner USB capture program path.
        /// </summary>
        [DataMember]
        public string FingerprintScannerUsbCaptureProgramPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow manual fingerprint].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow manual fingerprint]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool AllowManualFingerprint { get; set; }

        /// <summary>
        /// Gets or sets the fingerprint scanner ip address.
        /// </summary>
        /// <value>
        /// The fingerprint scanner ip address.
        /// </value>
        [DataMember]
        public string FingerprintScannerIpAddress { get; set; }
    }
}
