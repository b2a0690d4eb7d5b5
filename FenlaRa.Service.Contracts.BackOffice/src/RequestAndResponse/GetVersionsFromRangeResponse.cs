using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains the versions within the requested range
    /// </summary>
    public class GetVersionsFromRangeResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetVersionsFromRangeResponse()
        {
            // Empty rather than null, so a range with no versions still returns a valid required
            // list.
            Versions = new List<string>();
        }

        /// <summary>
        /// Collection of versions requested
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> Versions { get; set; }
    }
}
