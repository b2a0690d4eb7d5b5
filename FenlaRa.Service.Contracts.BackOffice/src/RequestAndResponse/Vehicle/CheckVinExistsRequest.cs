#region

using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Asks whether a vehicle identification number is already recorded.
    /// </summary>
    public class CheckVinExistsRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CheckVinExistsRequest" /> class.
        /// </summary>
        public CheckVinExistsRequest()
        {
            // Empty rather than null, so the member is always present on the wire.
            Vin = string.Empty;
        }

        /// <summary>
        ///     Gets or sets the vin.
        /// </summary>
        /// <value>The vin.</value>
        [DataMember(IsRequired = true)]
        public string Vin { get; set; }
    }
}
