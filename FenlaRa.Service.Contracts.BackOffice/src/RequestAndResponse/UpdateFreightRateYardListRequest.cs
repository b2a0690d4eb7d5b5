#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Replaces the set of yards tied to one freight rate.
    /// </summary>
    public class UpdateFreightRateYardListRequest : BaseRequest
    {
        public UpdateFreightRateYardListRequest()
        {
            FreightRateId = Guid.Empty;
            // An empty list is a valid value for this member.
            YardIds = new List<Guid>();
        }

        /// <summary>
        ///     Gets or sets the freight rate id.
        /// </summary>
        /// <value>The freight rate id.</value>
        [DataMember(IsRequired = true)]
        public Guid FreightRateId { get; set; }


        /// <summary>
        ///     Gets or sets the yard ids.
        /// </summary>
        /// <value>The yard ids.</value>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
}
