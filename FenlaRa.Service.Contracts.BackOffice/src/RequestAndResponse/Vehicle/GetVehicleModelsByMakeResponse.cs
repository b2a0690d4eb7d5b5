/*
 * Response returning the vehicle models for a make, while the request names that make by its
 * MakeId Guid.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    public class GetVehicleModelsByMakeResponse : BaseResponse
    {
        public GetVehicleModelsByMakeResponse()
        {
            // Starts empty, so a response with no models added carries an empty list rather than
            // null.
            VehicleModelList = new List<VehicleModelInformation>();
        }

        /// <summary>
        ///     Gets or sets the Vehicle Models.
        /// </summary>
        /// <value>The details.</value>
        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> VehicleModelList { get; set; }
    }
}
