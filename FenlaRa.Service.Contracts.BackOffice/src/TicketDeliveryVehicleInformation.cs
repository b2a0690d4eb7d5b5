/*
 * Holds a ticket's delivery vehicle and trailer details for the data contract. For the vehicle it
 * keeps make, model, body, year, colour and plate; for the trailer it keeps make, model, body and
 * plate. It also keeps the ticket's id, number, numeric status, close time and yard. Every member
 * is required, so data missing any one of them does not meet the contract.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketDeliveryVehicleInformation
    {
        public TicketDeliveryVehicleInformation()
        {
            this.Id = Guid.Empty;
            this.YardId = Guid.Empty;
            // DateClosed starts as null, so a new instance reads as a ticket with no close time.
            // The ids start as Guid.Empty rather than fresh values, so callers must copy in the
            // real ticket and yard ids.
            this.DateClosed = null;
            this.TicketNumber = 0;
            
            this.TicketStatus = 0;
            this.VehicleBody = string.Empty;
            // VehicleYear is text rather than a number, so an unknown year is the empty string.
            this.VehicleYear = string.Empty;
            this.VehicleModel = string.Empty;
            this.VehicleMake = string.Empty;
            this.TrailerBody = string.Empty;
            this.TrailerModel = string.Empty;
            this.TrailerMake = string.Empty;
            this.VehiclePlate = string.Empty;
            this.TrailerPlate = string.Empty;
            this.VehicleColor = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int TicketStatus { get; set; }        
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }        
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }       
        [DataMember(IsRequired = true)]
        public string TrailerBody { get; set; }
        [DataMember(IsRequired = true)]
        public string TrailerModel { get; set; }
        [DataMember(IsRequired = true)]
        public string TrailerMake { get; set; }
        [DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }
        [DataMember(IsRequired = true)]
        public string TrailerPlate { get; set; }
    }
}
