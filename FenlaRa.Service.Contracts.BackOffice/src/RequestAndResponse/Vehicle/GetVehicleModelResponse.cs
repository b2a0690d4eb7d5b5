/*
 * Response returning one vehicle model as a VehicleModelInformation object.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    public class GetVehicleModelResponse : BaseResponse
    {
        public GetVehicleModelResponse()
        {
            // Built in the constructor, so the property is not null on a freshly created response.
            VehicleModelInformation = new VehicleModelInformation();
        }

        /// <summary>
        ///     Gets or sets the Vehicle Model.
        /// </summary>
        /// <value>The details.</value>
        [DataMember(IsRequired = true)]
        public VehicleModelInformation VehicleModelInformation { get; set; }
    }
}
