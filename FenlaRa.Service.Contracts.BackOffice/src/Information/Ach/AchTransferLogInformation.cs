/*
 * Records one ACH transfer file as a data contract. It holds the check account it came from, the
 * file name, the transfer date, a date range, a check-number range, the AchTransferFilter choice,
 * the user, and a per-day file count. Every member is IsRequired for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Ach
{
    [DataContract]
    public class AchTransferLogInformation
    {
        public AchTransferLogInformation()
        {
            // Id starts as Guid.Empty rather than a new Guid, so a log has no identity until a
            // caller assigns one.
            Id = Guid.Empty;
            CheckAccountId = Guid.Empty;
            FileName = string.Empty;
            // The three separate DateTime.Now calls can return slightly different ticks, so
            // StartDate and EndDate need not be exactly equal on a new object.
            TransferDate = DateTime.Now;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            StartCheckNumber = 0;
            EndCheckNumber = 0;
            AchTransferFilter = AchTransferFilter.Check_Number;
            UserId = Guid.Empty;
            FilesCreatedOnDay = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string FileName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime TransferDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Check numbers are long here but int on AchTransferCheckInformation, so a value above
        /// 2,147,483,647 fits this range but not a single check.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long StartCheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long EndCheckNumber { get; set; }

        /// <summary>
        /// Check_Number and Date are the filter's only members; it defaults to Check_Number, the
        /// enum's 0 value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AchTransferFilter AchTransferFilter { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public int FilesCreatedOnDay { get; set; }
    }
}
