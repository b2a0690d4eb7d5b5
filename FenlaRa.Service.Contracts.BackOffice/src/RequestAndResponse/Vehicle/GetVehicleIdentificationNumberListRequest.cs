#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Lists the vehicle identification numbers recorded against one set of ticket items.
    /// </summary>
    public class GetVehicleIdentificationNumberListRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleIdentificationNumberListRequest" /> class.
        /// </summary>
        public GetVehicleIdentificationNumberListRequest()
        {
            // Guid.Empty names no ticket items and must be replaced.
            TicketItemsId = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the ticket items id.
        /// </summary>
        /// <value>The ticket items id.</value>
        [DataMember(IsRequired = true)]
        public Guid TicketItemsId { get; set; }
    }
}
