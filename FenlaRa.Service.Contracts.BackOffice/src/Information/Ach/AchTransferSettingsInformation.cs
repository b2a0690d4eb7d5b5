using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Ach
{
    /// <summary>
    /// Stores ACH file output settings for one check account as a data contract. These cover a
    /// local folder, a file name, a date-prefix flag, and FTP host, credentials, port and
    /// secure-FTP flag. As with the other ACH contracts, every member is IsRequired, and the
    /// constructor's defaults do not run on deserialization.
    /// </summary>
    [DataContract]
    public class AchTransferSettingsInformation
    {
        public AchTransferSettingsInformation()
        {
            // Both ids start as Guid.Empty, so a new settings object is tied to no check account
            // until they are set.
            Id = Guid.Empty;
            CheckAccountId = Guid.Empty;
            FileFolderLocation = string.Empty;
            FileName = string.Empty;
            // LastUpdate uses local time, unlike CheckDate on AchTransferCheckInformation, which
            // uses UTC.
            LastUpdate = DateTime.Now;
            DatePrefix = false;
            FtpHost = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            // Port starts at 0 and IsSecureFtp at false; nothing here derives a port from the
            // secure flag, so both need setting together.
            Port = 0;
            IsSecureFtp = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string FileFolderLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string FileName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        [DataMember(IsRequired = true)]
        public bool DatePrefix { get; set; }

        [DataMember(IsRequired = true)]
        public string FtpHost { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public string Password { get; set; }

        [DataMember(IsRequired = true)]
        public int Port { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsSecureFtp { get; set; }
    }
}
