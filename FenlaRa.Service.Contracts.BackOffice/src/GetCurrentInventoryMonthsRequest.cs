using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return a current inventory month by yard list
    /// </summary>
    public class GetCurrentInventoryMonthsRequest : BaseRequest
    {
        public GetCurrentInventoryMonthsRequest()
        {
            // Yard ids to look up; starts empty so a local request never sends null.
            Yards = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
