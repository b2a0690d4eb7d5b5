/*
 * Request identifying one vehicle model by its Guid.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{

    public class GetVehicleModelRequest : BaseRequest
    {

        public GetVehicleModelRequest()
        {
            // Defaults to Guid.Empty until the caller assigns the id of the model to fetch.
            Id = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

    }
}
