/*
 * Request for settlements, narrowed by an optional customer and a list of integer status codes.
 * CustomerId is nullable and starts null rather than Guid.Empty, and the status list starts empty.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSettlementListRequest : RequestAndResponse.BaseRequest
    {
        public GetSettlementListRequest()
        {
            this.CustomerId = null;
            this.SettlementStatusList = new List<int>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Nullable<System.Guid> CustomerId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<int> SettlementStatusList { get; set; }
    }
}
