#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Saves the vehicle identification numbers for one set of ticket items, identified by
    /// TicketItemsId.
    /// </summary>
    public class SaveVehicleIdentificationNumbersRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SaveVehicleIdentificationNumbersRequest" /> class.
        /// </summary>
        public SaveVehicleIdentificationNumbersRequest()
        {
            // An empty list is a valid value, meaning no numbers are sent.
            VehicleIdentificationNumbers = new List<VehicleIdentificationNumberInformation>();
            // Guid.Empty names no ticket items and must be replaced.
            TicketItemsId = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the ticket items id.
        /// </summary>
        /// <value>The ticket items id.</value>
        [DataMember(IsRequired = true)]
        public Guid TicketItemsId { get; set; }

        /// <summary>
        ///     Gets or sets the vehicle identification numbers.
        /// </summary>
        /// <value>The vehicle identification numbers.</value>
        [DataMember(IsRequired = true)]
        public List<VehicleIdentificationNumberInformation> VehicleIdentificationNumbers { get; set; }
    }
}
