/*
 * Holds a ticket's vehicle identification details: the identification number, title number and
 * state, and an optional year. Make, model, body and colour appear both as text and as optional
 * ids. It also keeps the ticket's id, number, numeric status, close time and yard. The text fields
 * and the nullable ids are set independently, so one may be filled while its partner stays empty
 * or null.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketVehicleIdentificationNumberInformation
    {
        public TicketVehicleIdentificationNumberInformation()
        {
            // Id and YardId start as Guid.Empty, so a new instance points at no ticket or yard
            // until both are copied in.
            this.Id = Guid.Empty;
            this.YardId = Guid.Empty;
            this.TicketNumber = 0;
            this.TicketStatus = 0;

            // The four lookup ids and DateClosed start as null, meaning nothing is linked and
            // there is no close time.
            this.DateClosed = null;
            this.BodyStyleId = null;
            this.VehicleModelId = null;
            this.VehicleMakeId = null;
            this.ColorId = null;

            this.VehicleIdNumber = string.Empty;
            this.VehicleBody = string.Empty;
            this.VehicleModel = string.Empty;
            this.VehicleMake = string.Empty;            
            this.VehicleColor = string.Empty;
            // Year is an int? and starts as null, unlike VehicleYear on
            // TicketDeliveryVehicleInformation, which is a string.
            this.Year = null;
            this.TitleNumber = string.Empty;
            this.TitleState = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketStatus { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }
        [DataMember(IsRequired = true)]
        public int? Year { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? BodyStyleId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? ColorId { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleState { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }
    }
}
