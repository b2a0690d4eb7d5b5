/*
 * Describes one software module's license state: its name, its current version as text, its
 * SoftwareModule type, whether a license is held and when it expires. A new object starts
 * unlicensed, typed SoftwareModule.Buy, with ExpireDate taken from DateHelper.Now().
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LicenseModuleInformation
    {
        public LicenseModuleInformation()
        {
            SoftwareName = string.Empty;
            CurrentVersion = string.Empty;
            SoftwareType = SoftwareModule.Buy;
            HasLicense = false;
            ExpireDate = DateHelper.Now();
        }
        [DataMember(IsRequired = true)]
        public string CurrentVersion { get; set; }

        [DataMember(IsRequired = true)]
        public string SoftwareName { get; set; }

        [DataMember(IsRequired = true)]
        public SoftwareModule SoftwareType { get; set; }

        [DataMember(IsRequired = true)]
        public bool HasLicense { get; set; }

        /// <summary>
        /// Nullable, yet the constructor gives it a value, so null appears only when it is set or
        /// received that way.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? ExpireDate { get; set; }
    }
}
