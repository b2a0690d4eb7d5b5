namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Request to update the delivery vehicle of one ticket head.
    /// </summary>
    public class UpdateTicketHeadVehicleRequest : UpdateRequest<DeliveryVehicleInformation>
    {        
        /// <summary>
        ///   Gets or sets the TicketHeadId this vehicle is associated with.
        /// </summary>
        [DataMember]
        public Guid TicketHeadId { get; set; }
    }
}
