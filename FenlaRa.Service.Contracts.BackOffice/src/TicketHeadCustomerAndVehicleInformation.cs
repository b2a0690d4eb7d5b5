/*
 * Groups the customer, pay-to party, vehicle and trailer details of one ticket head. Make, model
 * and body, plus color for the vehicle, appear both as nullable ids and as text, while plate,
 * state and year are text only. The constructor starts TicketHeadId, CustomerId and PayToId at
 * Guid.Empty, every nullable id at null, and every string at empty.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TicketHeadCustomerAndVehicleInformation
    {
        public TicketHeadCustomerAndVehicleInformation()
        {
            // These three links are plain Guids, so an unassigned one reads as Guid.Empty and
            // never as null.
            TicketHeadId = System.Guid.Empty;
            CustomerId = System.Guid.Empty;
            PayToId = System.Guid.Empty;
            // Lookup ids start null independently of the text fields below, which start empty.
            // Setting an id does not fill its text, and setting the text does not fill its id.
            VehicleMakeId = null;
            VehicleModelId = null;
            VehicleColorId = null;
            VehicleBodyId = null;
            TrailerMakeId = null;
            TrailerModelId = null;
            TrailerBodyId = null;
            // Every string starts empty, not null, so a new instance can be compared, trimmed or
            // concatenated without null checks.
            VehicleMake = string.Empty;
            VehicleColor = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            VehicleModel = string.Empty;
            // VehicleYear is held as text, so it keeps whatever form the caller supplies,
            // including empty, and nothing here checks it as a number.
            VehicleYear = string.Empty;
            TrailerModel = string.Empty;
            TrailerMake = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerState = string.Empty;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        /// <summary>
        /// The vehicle has four lookup ids: make, model, color and body.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleColorId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? VehicleBodyId { get; set; }

        /// <summary>
        /// The trailer has three lookup ids: make, model and body. It has no color id and no color
        /// text.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerMakeId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerModelId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? TrailerBodyId { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleColor { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleBody { get; set; }

        /// <summary>
        /// Plate and state, for both the vehicle and the trailer, exist only as text and have no id
        /// counterparts.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehiclePlate { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleState { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string VehicleYear { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerModel { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerMake { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerBody { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerPlate { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TrailerState { get; set; }
    }
}
