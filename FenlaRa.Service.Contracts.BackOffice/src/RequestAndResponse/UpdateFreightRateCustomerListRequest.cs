#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Replaces the set of customers tied to one freight rate.
    /// </summary>
    public class UpdateFreightRateCustomerListRequest : BaseRequest
    {
        public UpdateFreightRateCustomerListRequest()
        {
            // assign defaults
            FreightRateId = Guid.Empty;
            // An empty list is a valid value for this member.
            CustomerIds = new List<Guid>();
        }

        /// <summary>
        ///     Gets or sets the freight rate id.
        /// </summary>
        /// <value>The freight rate id.</value>
        [DataMember(IsRequired = true)]
        public Guid FreightRateId { get; set; }


        /// <summary>
        ///     Gets or sets the customer ids.
        /// </summary>
        /// <value>The customer ids.</value>
        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }
    }
}
