#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Answers the model-exists check.
    /// </summary>
    public class GetDoesVehicleModelExistResponse : BaseResponse
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetDoesVehicleModelExistResponse" /> class.
        /// </summary>
        public GetDoesVehicleModelExistResponse()
        {
            // Defaults to false, so the model reads as missing unless the service sets this.
            Exists = false;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance exists.
        /// </summary>
        /// <value><c>true</c> if this instance exists; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool Exists { get; set; }
    }
}
