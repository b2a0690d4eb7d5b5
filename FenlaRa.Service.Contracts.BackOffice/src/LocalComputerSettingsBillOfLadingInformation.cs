using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice {
    /// <summary>
    /// This class encapsulates the bill of lading print settings of a local computer.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of settings information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class LocalComputerSettingsBillOfLadingInformation
    {
        #region Construction

        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public LocalComputerSettingsBillOfLadingInformation()
        {
            // Id gets a fresh Guid, so each settings row built in code already has a distinct key
            // before it reaches the service.
            Id = Guid.NewGuid();

            // SettingsId and NameUdlvId start empty until the row is tied to its parent settings
            // and name value.
            SettingsId  = Guid.Empty;
            NameUdlvId  = Guid.Empty;
            Description = string.Empty;
            // PrintReportId is nullable but starts as Guid.Empty rather than null, so an unset
            // report is Guid.Empty, not null, unless a caller clears it.
            PrintReportId = Guid.Empty;
            // PrintReportName and Name are not set here, so they stay null on a row built in code.
            Printer       = string.Empty;
            // PrintCopies and PrintLines start at zero; the service has to supply real counts
            // before they are used for printing.
            PrintCopies   = 0;
            PrintLines    = 0;
            PdfToJpegger  = false;

        }
        #endregion

        #region Data
        /// <summary>
        /// Gets or sets an unique id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the settings id.
        /// </summary>
        /// <value>
        /// The settings id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        /// <summary>
        /// Gets or sets the name list value id.
        /// </summary>
        /// <value>
        /// The name list value id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid NameUdlvId { get; set; }
        
        /// <summary>
        /// Gets or sets the print report id.
        /// </summary>
        /// <value>
        /// The print report id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? PrintReportId { get; set; }

        /// <summary>
        /// Gets or sets the printer.
        /// </summary>
        /// <value>
        /// The printer.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Printer { get; set; }

        /// <summary>
        /// Gets or sets the number of print copies.
        /// </summary>
        /// <value>
        /// The number of print copies.
        /// </value>
        [DataMember(IsRequired = true)]
        public int PrintCopies { get; set; }


        /// <summary>
        /// Gets or sets the print lines.
        /// </summary>
        /// <value>
        /// The print lines.
        /// </value>
        [DataMember(IsRequired = true)]
        public int PrintLines { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name of the print report.
        /// </summary>
        /// <value>
        /// The name of the print report.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PrintReportName { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        // ReSharper disable InconsistentNaming
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDF is sent to Jpegger.
        /// </summary>
        /// <value>
        /// <c>true</c> if the PDF is sent to Jpegger; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool PdfToJpegger { get; set; }

        # endregion
    }
}
