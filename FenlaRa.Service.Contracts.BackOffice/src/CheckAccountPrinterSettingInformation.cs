/*
 * Carries one check-account printer setting across the service boundary, linking a settings entry
 * and a check account to a report printer name and the PdfToJpegger flag.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;

    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class CheckAccountPrinterSettingInformation
    {
        /// <summary>
        /// Each new instance gets its own random Id, while SettingsId and CheckAccountId stay
        /// Guid.Empty until a caller assigns them.
        /// </summary>
        public CheckAccountPrinterSettingInformation()
        {
            Id = Guid.NewGuid();
            SettingsId = Guid.Empty;
            CheckAccountId = Guid.Empty;
            CheckReportPrinter = string.Empty;
            PdfToJpegger = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckReportPrinter { get; set; }

        [DataMember(IsRequired = true)]
        public bool PdfToJpegger { get; set; }



    }
}
