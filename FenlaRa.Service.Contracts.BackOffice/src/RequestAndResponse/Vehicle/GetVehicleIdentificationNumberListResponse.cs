#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Returns the vehicle identification numbers for the ticket items.
    /// </summary>
    public class GetVehicleIdentificationNumberListResponse : BaseResponse
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleIdentificationNumberListResponse" /> class.
        /// </summary>
        public GetVehicleIdentificationNumberListResponse()
        {
            //Assign Default
            VehicleIdentificationNumbers = new List<VehicleIdentificationNumberInformation>();
        }

        /// <summary>
        ///     Gets or sets the vehicle identification numbers.
        /// </summary>
        /// <value>The vehicle identification numbers.</value>
        [DataMember(IsRequired = true)]
        public List<VehicleIdentificationNumberInformation> VehicleIdentificationNumbers { get; set; }
    }
}
