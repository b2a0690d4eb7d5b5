/*
 * Carries the position list. Positions starts as an empty list rather than null, so callers can
 * enumerate it even when nothing was added.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetPositionsResponse : BaseResponse
    {
        public GetPositionsResponse()
        {
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<PositionInformation> Positions { get; set; }
    }
}
