/*
 * Response returning one vehicle make as a VehicleMakeInformation object.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    public class GetVehicleMakeResponse : BaseResponse
    {
        public GetVehicleMakeResponse()
        {
            // Built in the constructor, so the property is not null on a freshly created response.
            VehicleMakeInformation = new VehicleMakeInformation();
        }

        /// <summary>
        ///     Gets or sets the Vehicle Make.
        /// </summary>
        /// <value>The details.</value>
        [DataMember(IsRequired = true)]
        public VehicleMakeInformation VehicleMakeInformation { get; set; }
    }
}
