/*
 * A minimal vehicle make entry with only an id and the make name; each new instance gets a fresh
 * Guid and an empty name.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class VehicleMakeListInformation
    {
        public VehicleMakeListInformation()
        {
            this.Id = Guid.NewGuid();
            this.Make = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Make { get; set; }
    }
}
