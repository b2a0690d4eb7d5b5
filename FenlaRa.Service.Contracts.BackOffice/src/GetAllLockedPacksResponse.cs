using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response object containing a list of locked pack records.
    /// </summary>
    public class GetAllLockedPacksResponse : BaseResponse
    {
        public GetAllLockedPacksResponse()
        {
            // Starts empty so a response with no locked packs carries an empty list, not null.
            LockedPacks = new List<PackUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackUnlockViewerInformation> LockedPacks { get; set; }
    }
}
