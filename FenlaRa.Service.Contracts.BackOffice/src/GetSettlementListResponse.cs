/*
 * Response carrying settlement records in a required list. The constructor creates the list empty,
 * so it is not null on a new response.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSettlementListResponse : RequestAndResponse.BaseResponse
    {
        public GetSettlementListResponse()
        {
            this.SettlementList = new List<SettlementInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<SettlementInformation> SettlementList { get; set; }
    }
}
