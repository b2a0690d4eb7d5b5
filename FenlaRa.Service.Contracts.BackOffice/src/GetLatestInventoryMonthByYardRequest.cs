using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return the latest inventory month for a yard
    /// </summary>
    public class GetLatestInventoryMonthByYardRequest : BaseRequest
    {
        public GetLatestInventoryMonthByYardRequest()
        {
            // Guid.Empty is only the default; the caller must set the yard id.
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
