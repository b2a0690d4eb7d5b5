/*
 * Holds the summary of one driver as shown in a driver list: name, employee and license details,
 * disabled flag, yard and default truck. It is a [DataContract] type whose members are all
 * required, so serialized data must include each one. DataContractSerializer skips the constructor
 * when deserializing, so these defaults apply only to instances created with new.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DriverListInformation
    {
        public DriverListInformation()
        {
            // Guid.NewGuid() gives each new instance its own Id, which must be replaced with the
            // stored id when the row describes an existing driver.
            Id = Guid.NewGuid();
            FirstName = string.Empty;
            LastName = string.Empty;
            EmployeeNumber = string.Empty;
            LicenseNumber = string.Empty;
            LicenseState = string.Empty;
            // LicenseExpiration is non-nullable and holds DateHelper.Now() until a caller sets the
            // real date.
            LicenseExpiration = DateHelper.Now();
            IsDisabled = false;
            // DefaultTruck, the display text, starts empty while DefaultTruckId starts null, so
            // both read as having no default truck.
            DefaultTruck = string.Empty;
            DefaultTruckId = null;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string EmployeeNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string LicenseNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string LicenseState { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LicenseExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultTruck { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DefaultTruckId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

    }
}
