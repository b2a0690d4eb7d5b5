/*
 * Returns packs for transfer sent items split into two lists, on a session update response typed
 * to PackInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPacksByTransferSentItemsResponse : SessionUpdateResponse<PackInformation>
    {
        public GetPacksByTransferSentItemsResponse()
        {
            // Both lists start empty rather than null.
            AvailablePacks = new List<PackInformation>();
            ExistingPacks = new List<PackInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackInformation> AvailablePacks { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackInformation> ExistingPacks { get; set; }
    }
}
