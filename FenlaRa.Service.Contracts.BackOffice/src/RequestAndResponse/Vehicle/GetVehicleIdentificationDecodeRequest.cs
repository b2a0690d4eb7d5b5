#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Asks for one vehicle identification number to be decoded.
    /// </summary>
    public class GetVehicleIdentificationDecodeRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleIdentificationDecodeRequest" /> class.
        /// </summary>
        public GetVehicleIdentificationDecodeRequest()
        {
            // Empty rather than null, so the member is always present on the wire.
            VehicleIdentificationNumber = string.Empty;
        }

        /// <summary>
        ///     Gets or sets the vehicle identification number.
        /// </summary>
        /// <value>The vehicle identification number.</value>
        [DataMember(IsRequired = true)]
        public string VehicleIdentificationNumber { get; set; }
    }
}
