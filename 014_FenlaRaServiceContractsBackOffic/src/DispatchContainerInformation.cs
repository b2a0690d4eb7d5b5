using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchContainerInformation
    {
        public DispatchContainerInformation()
        {
            Id = Guid.Empty;
            LocationId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
    }
}
