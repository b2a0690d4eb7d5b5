#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Lists the models that belong to one make.
    /// </summary>
    public class GetVehicleModelsByMakeRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleModelsByMakeRequest" /> class.
        /// </summary>
        public GetVehicleModelsByMakeRequest()
        {
            // Guid.Empty names no make and must be replaced.
            MakeId = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the make id.
        /// </summary>
        /// <value>The make id.</value>
        [DataMember(IsRequired = true)]
        public Guid MakeId { get; set; }
    }
}
