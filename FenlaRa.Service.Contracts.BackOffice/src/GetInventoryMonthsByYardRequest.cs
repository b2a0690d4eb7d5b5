/*
 * Names a yard by its Guid identifier and carries a CurrentOnly flag for an inventory month
 * lookup.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return all inventory months by yard Id
    /// </summary>
    public class GetInventoryMonthsByYardRequest : BaseRequest
    {
        public GetInventoryMonthsByYardRequest()
        {
            // CurrentOnly starts false and YardId starts as Guid.Empty, so both keep these values
            // until the caller sets them.
            CurrentOnly = false;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public bool CurrentOnly { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
