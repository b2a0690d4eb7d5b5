/*
 * A serializable vehicle model entry that links a model name, code and type to a make id, with a
 * nullable disabled flag.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VehicleModelInformation
    {
        public VehicleModelInformation()
        {
            // Id is a fresh Guid for each constructed object, while the make id stays Guid.Empty
            // until set. IsDisabled is nullable but starts false, not null.
            Id = Guid.NewGuid();
            VehicleMakeId = Guid.Empty;
            Model = String.Empty;
            ModelCode = String.Empty;
            ModelType = String.Empty;
            IsDisabled = false;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid VehicleMakeId { get; set; }

        [DataMember(IsRequired = true)]
        public string Model { get; set; }

        [DataMember(IsRequired = true)]
        public string ModelCode { get; set; }

        [DataMember(IsRequired = true)]
        public string ModelType { get; set; }

        [DataMember(IsRequired = true)]
        public bool? IsDisabled { get; set; }
    }
}
