namespace FenlaRa.Service.Contracts.BackOffice.Information.Form
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Form setting information.
    /// </summary>
    public class FormSettingInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets the Local Computer Settings Id.
        /// </summary>
        /// <value>LocalComputerSettingsId.</value>
        [DataMember]
        public Guid LocalComputerSettingsId { get; set; }

        /// <summary>
        /// Gets or sets the Report Id.
        /// </summary>
        /// <value>ReportId.</value>
        [DataMember]
        public Guid ReportId { get; set; }

        /// <summary>
        /// Gets or sets the Printer.
        /// </summary>
        /// <value>Printer.</value>
        [DataMember]
        public string Printer { get; set; }

        /// <summary>
        /// Gets or sets the Copies.
        /// </summary>
        /// <value>Copies.</value>
        [DataMember]
        public int Copies { get; set; }

        /// <summary>
        /// Gets or sets the Is Print.
        /// </summary>
        /// <value>Is Print.</value>
        [DataMember]
        public bool IsPrint { get; set; }

        /// <summary>
        /// Gets or sets the form parameter collection.
        /// </summary>
        /// <value>Form parameter collection.</value>
        [DataMember]
        public List<FormParameterInformation> FormParameterCollection { get; set; }
    }
}
