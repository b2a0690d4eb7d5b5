/*
 * Request for a list of purchase orders, filtered by customer and yards and by flags for including
 * finished and voided orders, plus FullData and ForScrapBuy flags. Every member is marked required
 * for serialization, so each must be present in a serialized request. The constructor gives each
 * member a default: all four flags false, CustomerId Guid.Empty, and Yards an empty list that
 * callers append yard ids to.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderListRequest : RequestAndResponse.BaseRequest
    {
        public GetPurchaseOrderListRequest()
        {
            this.CustomerId = System.Guid.Empty;
            this.IncludeFinished = false;
            this.IncludeVoided = false;
            this.Yards = new List<System.Guid>();
            this.FullData = false;
            this.ForScrapBuy = false;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeFinished { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IncludeVoided { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<System.Guid> Yards { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool FullData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool ForScrapBuy { get; set; }
    }
}
