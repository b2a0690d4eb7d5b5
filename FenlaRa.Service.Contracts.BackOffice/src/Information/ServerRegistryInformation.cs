/*
 * Registers a server by name, description and IP address. It also holds the server's version
 * details, distributor and active flags, and creation and modification times.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ServerRegistryInformation
    {
        public ServerRegistryInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            IpAddress = String.Empty;
            // VersionInformation starts as a new instance rather than null, so a default registry
            // entry already carries a version object.
            VersionInformation = new VersionInformation();
            IsDistributor = false;
            DateCreated = DateHelper.Now();
            // DateModified starts null while DateCreated gets a value. The constructor does not
            // set IsActive, so it starts false.
            DateModified = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string IpAddress { get; set; }
      
        [DataMember(IsRequired = true)]
        public VersionInformation VersionInformation { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDistributor { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }
        
    }
}
