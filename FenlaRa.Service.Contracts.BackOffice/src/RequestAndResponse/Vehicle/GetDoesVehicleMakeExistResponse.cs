#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Answers the make-exists check.
    /// </summary>
    public class GetDoesVehicleMakeExistResponse : BaseResponse
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetDoesVehicleMakeExistResponse" /> class.
        /// </summary>
        public GetDoesVehicleMakeExistResponse()
        {
            // Defaults to false, so the make reads as missing unless the service sets this.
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
