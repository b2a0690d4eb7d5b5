/*
 * Request carrying one required Guid Id for the yard info lookup.
 */
#region

using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicYardInfoWithTimeZoneRequest : BaseRequest
    {
        public GetBasicYardInfoWithTimeZoneRequest()
        {
            // This explicit assignment matches what an unassigned Guid auto-property would already
            // hold.
            Id = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
