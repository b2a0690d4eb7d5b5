/*
 * Links one truck type to one container type by their ids and gives the link its own Id. The
 * constructor gives each new link a fresh Id from Guid.NewGuid() and leaves both type ids as
 * Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TruckContainerTypesXLinkInformation
    {
        public TruckContainerTypesXLinkInformation()
        {
            Id = Guid.NewGuid();
            TruckTypeId = Guid.Empty;
            ContainerTypeId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TruckTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContainerTypeId { get; set; }
    }
}
