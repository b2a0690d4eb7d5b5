/*
 * Holds one driver's row in a compliance report, grouped under a yard by YardId and YardName. It
 * carries license details, DOT physical and drug test dates, and hazmat and TWIC flags. The
 * constructor fills EmploymentDate, DateOfBirth and LicenseExpiration from DateHelper.Now()
 * because they are non-nullable DateTime values. The four physical and drug test dates are
 * nullable and start null.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DriverComplianceReportInformation
    {
        public DriverComplianceReportInformation()
        {
            YardName = string.Empty;
            YardId = Guid.Empty;
            DriverName = string.Empty;
            EmployeeNumber = string.Empty;
            LicenseNumber = string.Empty;
            LicenseState = string.Empty;
            // These three dates cannot be null, so a row whose source lacks one shows the
            // DateHelper.Now() value unless the builder overwrites it.
            EmploymentDate = DateHelper.Now();
            DateOfBirth = DateHelper.Now();
            LicenseExpiration = DateHelper.Now();
            // A null last or next physical or drug test date means no date is recorded, so any
            // comparison with today must skip nulls.
            LastDotPhysicalDate = null;
            NextDotPhysicalDate = null;
            LastDrugTestDate = null;
            NextDrugTestDate = null;
            // Both endorsement flags start false, so an unset flag reads the same as a driver who
            // lacks the endorsement.
            HasHazmatEndorsement = false;
            HasTwicCard = false;
            TitleDisplay = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }
        [DataMember(IsRequired = true)]
        public string EmployeeNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string LicenseNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string LicenseState { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EmploymentDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateOfBirth { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime LicenseExpiration { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastDotPhysicalDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? NextDotPhysicalDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastDrugTestDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? NextDrugTestDate { get; set; }
        [DataMember(IsRequired = true)]
        public bool HasHazmatEndorsement { get; set; }
        [DataMember(IsRequired = true)]
        public bool HasTwicCard { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
