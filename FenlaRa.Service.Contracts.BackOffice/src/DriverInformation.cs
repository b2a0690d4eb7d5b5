/*
 * Carries the full editable record of one driver: identity and yard, default truck, name, employee
 * and license details, compliance dates, employment status and an emergency contact. It is marked
 * [DataContract] and every member is [DataMember(IsRequired = true)]. DataContractSerializer
 * therefore serializes exactly these members and throws a SerializationException when reading data
 * that lacks one. That serializer does not run constructors when deserializing, so the defaults
 * set here apply only to instances created with new.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DriverInformation
    {
        public DriverInformation()
        {
            // Each new instance gets a fresh Id from Guid.NewGuid(). An object built to represent
            // an existing driver must have Id overwritten with the stored value, or it will carry
            // an id no stored driver has.
            Id = Guid.NewGuid();
            YardId = Guid.Empty;

            // DefaultTruckId is nullable and starts null. YardId and UserId are plain Guids and
            // start as Guid.Empty instead.
            DefaultTruckId = null;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            EmployeeNumber = string.Empty;
            LicenseNumber = string.Empty;
            LicenseState = string.Empty;

            // EmploymentDate, DateOfBirth and LicenseExpiration are non-nullable, so they hold
            // DateHelper.Now() until set. HireDate and TerminationDate further down are nullable
            // and start null.
            EmploymentDate = DateHelper.Now();
            DateOfBirth = DateHelper.Now();
            LicenseExpiration = DateHelper.Now();

            LastDotPhysicalDate = null;
            NextDotPhysicalDate = null;
            LastDrugTestDate = null;
            NextDrugTestDate = null;

            HasHazmatEndorsement = false;
            HasTwicCard = false;
            // IsDisabled starts false, so a newly created driver is not disabled.
            IsDisabled = false;
            
            UserId = Guid.Empty;
            HireDate = null;
            TerminationDate = null;

            // The emergency contact fields start empty rather than null, so they serialize as
            // empty text when no contact is given.
            EmergencyContactFirstName = string.Empty;
            EmergencyContactLastName = string.Empty;
            EmergencyContactEmail = string.Empty;
            EmergencyContactRelation = string.Empty;
            EmergencyContactAddress1 = string.Empty;
            EmergencyContactAddress2 = string.Empty;
            EmergencyContactCity = string.Empty;
            EmergencyContactState = string.Empty;
            EmergencyContactZip = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DefaultTruckId { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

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
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? HireDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TerminationDate { get; set; }

        [DataMember(IsRequired = true)]
        public string EmergencyContactFirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactLastName { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactEmail { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactRelation { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactCity { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactState { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyContactZip { get; set; }
    }
}
