#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Asks whether a vehicle make with this name exists.
    /// </summary>
    public class GetDoesVehicleMakeExistRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetDoesVehicleMakeExistRequest" /> class.
        /// </summary>
        public GetDoesVehicleMakeExistRequest()
        {
            // Empty rather than null, so the member is always present on the wire.
            Make = string.Empty;
        }

        /// <summary>
        ///     Gets or sets the make.
        /// </summary>
        /// <value>The make.</value>
        [DataMember(IsRequired = true)]
        public string Make { get; set; }
    }
}
