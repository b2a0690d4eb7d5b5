using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains a collection of packs
    /// </summary>
    public class GetPacksByPackStatusResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPacksByPackStatusResponse()
        {
            // Empty rather than null, so no matching packs comes back as an empty required list.
            Packs = new List<PackInformation>();
        }

        /// <summary>
        /// A List of <see cref="PackInformation"/>
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<PackInformation> Packs { get; set; }
    }
}
