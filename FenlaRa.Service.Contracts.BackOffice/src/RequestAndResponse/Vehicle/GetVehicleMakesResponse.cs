/*
 * Response returning a list of vehicle makes, while the request side searches by term with Page 0
 * and Take 50 as defaults.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    public class GetVehicleMakesResponse : BaseResponse
    {
        public GetVehicleMakesResponse()
        {
            // Starts empty, so a response with no makes added carries an empty list rather than
            // null.
            VehicleMakeList = new List<VehicleMakeInformation>();
        }

        /// <summary>
        ///     Gets or sets the Vehicle Makes.
        /// </summary>
        /// <value>The details.</value>
        [DataMember(IsRequired = true)]
        public List<VehicleMakeInformation> VehicleMakeList { get; set; }
    }
}
