/*
 * Stores one yard's LeadsOnline export settings: store id, export folder, FTP host, user name,
 * password, a numeric transfer method, an Alabama flag and four exemption flags. The constructor
 * gives each new object a fresh Id and leaves the strings empty, the flags false and the method 0.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LeadsOnlineSettingsInformation
    {
        public LeadsOnlineSettingsInformation()
        {
            // A new Guid per instance, so settings created in code already carry a distinct
            // identity.
            Id = Guid.NewGuid();
            StoreId = string.Empty;
            ExportFolder = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            FtpHost = string.Empty;
            IsAlabama = false;
            // A plain int that starts at 0. No enum here limits its values, so the code that reads
            // and writes it must agree on what each number means.
            TransferMethod = 0;
            YardId = Guid.Empty;

            IsCityExempt = false;
            IsCommodityExempt = false;
            IsStateExempt = false;
            IsPriceExempt = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string ExportFolder { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public string Password { get; set; }

        [DataMember(IsRequired = true)]
        public string FtpHost { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsAlabama { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public int TransferMethod { get; set; }

        [DataMember(IsRequired = true)]
        public string StoreId { get; set; }

        #region VUR
        /// <summary>
        /// These four flags match the exemption flags on LeadsOnlineReportInformation by name and
        /// type, and all of them start as false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsCityExempt { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsStateExempt { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsCommodityExempt { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPriceExempt { get; set; }
        #endregion
    }
}
