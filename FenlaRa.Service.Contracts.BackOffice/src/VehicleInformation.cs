/*
 * Describes a customer's vehicle or trailer. Make, model, colour and body appear both as text and
 * as optional ids. Year and plate are kept as text, along with the plate's state, an int weight, a
 * last-update time and an IsTrailer flag.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class VehicleInformation
    {
        public VehicleInformation()
        {
            // Id gets a fresh Guid, while CustomerId stays Guid.Empty until the owning customer is
            // assigned.
            this.Id = Guid.NewGuid();
            this.CustomerId = Guid.Empty;

            // The four optional ids start null and their text partners start empty; nothing in
            // this class keeps an id and its text in step.
            this.ColorUdlvId = null;
            this.VehicleMakeId = null;
            this.VehicleModelId = null;
            this.BodyUdlvId = null;
            this.Make = string.Empty;
            this.Model = string.Empty;
            this.Color = string.Empty;

            this.Body = string.Empty;
            // Year is text, so an unknown year is the empty string rather than zero.
            this.Year = string.Empty;
            this.Plate = string.Empty;
            this.State = string.Empty;
            // Weight starts at 0, LastUpdate at DateHelper.Now() and IsTrailer at false, so a new
            // instance describes a vehicle, not a trailer.
            this.Weight = 0;
            this.LastUpdate = DateHelper.Now();
            this.IsTrailer = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ColorUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? BodyUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string Year { get; set; }

        [DataMember(IsRequired = true)]
        public string Plate { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public int Weight { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean IsTrailer { get; set; }

        [DataMember(IsRequired = true)]
        public string Make { get; set; }

        [DataMember(IsRequired = true)]
        public string Model { get; set; }

        [DataMember(IsRequired = true)]
        public string Color { get; set; }

        [DataMember(IsRequired = true)]
        public string Body { get; set; }
    }
}
