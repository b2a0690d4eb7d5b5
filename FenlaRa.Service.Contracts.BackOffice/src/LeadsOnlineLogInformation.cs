/*
 * Records one LeadsOnline transfer log entry: the settings record and yard it belongs to, the date
 * window covered, when the transfer ran, the user and the last uploaded file name. The constructor
 * gives each new entry its own Id and dates from DateHelper.Now(), and leaves the rest empty.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LeadsOnlineLogInformation
    {
        public LeadsOnlineLogInformation()
        {
            // Each instance gets a new Guid, so two log objects built in code never share an Id.
            Id = Guid.NewGuid();
            LeadsOnlineSettingsId = Guid.Empty;
            // StartDate and EndDate use .Date, which drops the time to midnight, so a fresh entry
            // covers just the current day. TransferDate keeps the full time of day.
            StartDate = DateHelper.Now().Date;
            EndDate = DateHelper.Now().Date;
            TransferDate = DateHelper.Now();
            UserId = Guid.Empty;
            TransferLogUserName = string.Empty;
            LastUploadFileName = string.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LeadsOnlineSettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime TransferDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public string TransferLogUserName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastUploadFileName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
