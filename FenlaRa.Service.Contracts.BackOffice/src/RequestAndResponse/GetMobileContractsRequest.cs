using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to load a collection of <see cref="ContractListInformation"/>
    /// </summary>
    public class GetMobileContractsRequest : BaseRequest
    {
        /// <summary>
        /// Defaults send an empty search, no yard, and no finished contracts.
        /// </summary>
        public GetMobileContractsRequest()
        {
            SearchText = string.Empty;
            YardId = Guid.Empty;
            // Finished contracts are left out unless the caller sets this to true.
            IncludeFinished = false;
        }

        /// <summary>
        /// A value indicating whether the request should return finished contracts.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }

        /// <summary>
        /// SearchText
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
