/*
 * Links a checking account to a settings record and a yard, with a display name, a printer name
 * and the SavePdfToJpegger flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings
{
    public class SettingCheckingAccountInformation : BaseInformation
    {
        public SettingCheckingAccountInformation()
        {
            // CheckingAccountId is not set here but still starts as Guid.Empty, the default value
            // of a Guid, so all three ids begin empty.
            SettingsId = Guid.Empty;
            Name = string.Empty;
            YardId = Guid.Empty;
            PrinterName = string.Empty;
            SavePdfToJpegger = false;
        }

        [DataMember]
        public Guid CheckingAccountId { get; set; }

        [DataMember]
        public Guid SettingsId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid YardId { get; set; }

        [DataMember]
        public string PrinterName { get; set; }

        [DataMember]
        public bool SavePdfToJpegger { get; set; }
    }
}
