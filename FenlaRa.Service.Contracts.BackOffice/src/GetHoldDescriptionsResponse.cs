/*
 * Reply listing hold descriptions as HoldDescriptionInformation items, the same type
 * SaveHoldDescriptionsRequest sends, so a fetched list can be edited and sent back; it starts
 * empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHoldDescriptionsResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetHoldDescriptionsResponse()
            : base()
        {
            HoldDescriptions = new List<HoldDescriptionInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<HoldDescriptionInformation> HoldDescriptions { get; set; }
    }
}
