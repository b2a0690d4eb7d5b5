namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting local bill of lading setting information
    /// </summary>
    public class SettingLocalBillOfLadingSettingInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets the udlv id.
        /// </summary>
        /// <value>
        /// The udlv id.
        /// </value>
        [DataMember]
        public Guid NameUdlvId { get; set; }

        /// <summary>
        /// Gets or sets the settings id.
        /// </summary>
        /// <value>
        /// The settings id.
        /// </value>
        [DataMember]
        public Guid SettingsId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the print report id.
        /// </summary>
        /// <value>
        /// The print report id.
        /// </value>
        [DataMember]
        public Guid? PrintReportId { get; set; }

        /// <summary>
        /// Gets or sets the printer.
        /// </summary>
        /// <value>
        /// The printer.
        /// </value>
        [DataMember]
        public string Printer { get; set; }

        /// <summary>
        /// Gets or sets the print copies.
        /// </summary>
        /// <value>
        /// The print copies.
        /// </value>
        [DataMember]
        public int PrintCopies { get; set; }

        /// <summary>
        /// Gets or sets the print lines.
        /// </summary>
        /// <value>
        /// The print lines.
        /// </value>
        [DataMember]
        public int PrintLines { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [PDF to Jpegger].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [PDF to Jpegger]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool PdfToJpegger { get; set; }
    }
}
