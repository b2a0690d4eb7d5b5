/*
 * Gathers what a printed dispatch container record shows: container number, commodity, yard name
 * and address, phone, type, location and description. The constructor sets most strings to empty,
 * ContainerNumber to 0 and the GUIDs to empty or null. UnitOfMeasure is the one string it skips,
 * so a fresh instance has it null.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DispatchContainerPrintInformation
    {
        public DispatchContainerPrintInformation()
        {
            // ContainerNumber is a long, unlike the string UserAssignedNumber next to it, and
            // starts at 0 until a real number is assigned.
            ContainerNumber = 0;
            UserAssignedNumber = string.Empty;
            // CommodityId is nullable and starts null, while LocationId is a plain Guid that
            // starts as Guid.Empty. "No value" therefore looks different for the two ids: null for
            // one, Guid.Empty for the other.
            CommodityId = null;
            CommodityName = string.Empty;
            CommodityCode = string.Empty;
            YardName = string.Empty;
            Address = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            Type = string.Empty;
            LocationId = Guid.Empty;
            Location = string.Empty;
            Description = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public long ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityName { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string Address { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public string UserAssignedNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Type { get; set; }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
    }
}
