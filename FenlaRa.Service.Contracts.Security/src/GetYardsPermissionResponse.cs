/*
 * Returns yards as YardListInformation entries, each with a PositionEnabledForYard flag and a
 * UserIds list. The outer list starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetYardsPermissionResponse : BaseResponse
    {
        public GetYardsPermissionResponse()
        {
            this.Yards = new System.Collections.Generic.List<YardListInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<YardListInformation> Yards { get; set; }
    }
}
