#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Asks whether a model with this name exists under one make.
    /// </summary>
    public class GetDoesVehicleModelExistRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetDoesVehicleModelExistRequest" /> class.
        /// </summary>
        public GetDoesVehicleModelExistRequest()
        {
            // The name starts empty and MakeId starts as Guid.Empty.
            Model = string.Empty;
            MakeId = Guid.Empty;
        }

        [DataMember]
        public Guid MakeId { get; set; }

        /// <summary>
        ///     Gets or sets the model.
        /// </summary>
        /// <value>The Model.</value>
        [DataMember(IsRequired = true)]
        public string Model { get; set; }
    }
}
