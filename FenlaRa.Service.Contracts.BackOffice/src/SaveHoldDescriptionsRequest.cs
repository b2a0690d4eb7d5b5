/*
 * Request sending hold descriptions to save as HoldDescriptionInformation items, the same type as
 * the fetched list; HoldDescriptions starts empty, so callers can add items directly.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveHoldDescriptionsRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public SaveHoldDescriptionsRequest()
            : base()
        {
            HoldDescriptions = new List<HoldDescriptionInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<HoldDescriptionInformation> HoldDescriptions { get; set; }
    }
}
