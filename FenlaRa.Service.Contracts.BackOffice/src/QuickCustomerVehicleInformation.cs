/*
 * A serializable vehicle record. It holds display strings for make, model, year, colour, plate,
 * state and body, matching Guid ids for make, model, colour and body, and a trailer flag.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class QuickCustomerVehicleInformation
    {
        public QuickCustomerVehicleInformation()
        {
            // Each new instance gets a fresh VehicleId, so code that builds one for an existing
            // vehicle must overwrite it. DataContractSerializer skips this constructor, so
            // deserialized records keep the id they were sent with.
            VehicleId = Guid.NewGuid();
            // The strings start empty, but ModelId, MakeId, ColorId, BodyId and IsTrailer are not
            // set here and stay at Guid.Empty and false.
            Model = string.Empty;
            Make = string.Empty;
            Year = string.Empty;
            Plate = string.Empty;
            State = string.Empty;
            Color = string.Empty;
            Body = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid VehicleId { get; set; }
        [DataMember(IsRequired = true)]
        public string Model { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ModelId { get; set; }
        [DataMember(IsRequired = true)]
        public string Make { get; set; }
        [DataMember(IsRequired = true)]
        public Guid MakeId { get; set; }
        [DataMember(IsRequired = true)]
        public string Year { get; set; }
        [DataMember(IsRequired = true)]
        public string Color { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ColorId { get; set; }
        [DataMember(IsRequired = true)]
        public string Plate { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Body { get; set; }
        [DataMember(IsRequired = true)]
        public Guid BodyId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsTrailer { get; set; }
    }
}
