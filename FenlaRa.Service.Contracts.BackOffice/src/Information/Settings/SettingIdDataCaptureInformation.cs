namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting general id data capture information
    /// </summary>
    public class SettingIdDataCaptureInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [ocr scanner enabled].
        /// </summary>
        [DataMember]
        public bool OcrScannerEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ocr scanner auto detect state].
        /// </summary>
        [DataMember]
        public bool OcrScannerAutoDetectState { get; set; }

        /// <summary>
        /// Gets or sets the ocr scanner country.
        /// </summary>
        [DataMember]
        public string OcrScannerCountry { get; set; }

        /// <summary>
        /// Gets or sets the ocr scanner state.
        /// </summary>
        [DataMember]
        public string OcrScannerState { get; set; }

        /// <summary>
        /// Gets or sets the ocr scanner region.
        /// </summary>
        [DataMember]
        public string OcrScannerRegion { get; set; }
    }
}
