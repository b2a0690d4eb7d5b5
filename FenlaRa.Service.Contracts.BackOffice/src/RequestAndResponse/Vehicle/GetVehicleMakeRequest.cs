/*
 * Request identifying one vehicle make by its Guid.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{

    public class GetVehicleMakeRequest : BaseRequest
    {

        public GetVehicleMakeRequest()
        {
            // Defaults to Guid.Empty until the caller assigns the id of the make to fetch.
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
