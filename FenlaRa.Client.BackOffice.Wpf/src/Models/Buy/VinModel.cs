using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Display names and yard/customer IDs layered on the VIN information contract, so the screen
    /// can show text rather than only the IDs the contract carries.
    /// </summary>
    public class VinModel :  VehicleIdentificationNumberInformation
    {
        /// <summary>
        /// The make of the vehicle.
        /// </summary>
        public string Make { get; set; }

        /// <summary>
        /// The model of the vehicle.
        /// </summary>
        public string Model { get; set; }
        
        /// <summary>
        /// The body of the vehicle.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// The color of the vehicle.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Yard ID.  Used to determine if the vehicles has been added to the inventory at the current yard.
        /// </summary>
        public Guid YardId { get; set; }

        /// <summary>
        /// Customer ID.
        /// </summary>
        public Guid CustomerId { get; set; }
    }
}
