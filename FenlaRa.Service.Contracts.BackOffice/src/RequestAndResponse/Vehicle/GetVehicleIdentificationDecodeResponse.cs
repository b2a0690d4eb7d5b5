#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Returns the decoded details of the vehicle identification number.
    /// </summary>
    public class GetVehicleIdentificationDecodeResponse : BaseResponse
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleIdentificationDecodeResponse" /> class.
        /// </summary>
        public GetVehicleIdentificationDecodeResponse()
        {
            //Assign Defaults
            DecodedVehicleIdentificationNumber = new VehicleIdentificationNumberDecodeInformation();
        }

        /// <summary>
        ///     Gets or sets the decoded vehicle identification number.
        /// </summary>
        /// <value>The decoded vehicle identification number.</value>
        [DataMember(IsRequired = true)]
        public VehicleIdentificationNumberDecodeInformation DecodedVehicleIdentificationNumber { get; set; }
    }
}
