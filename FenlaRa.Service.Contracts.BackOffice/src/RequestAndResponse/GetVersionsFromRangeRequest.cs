/*
 * Requests every version that lies between an old and a new version string; the response returns
 * them as a list of strings.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetVersionsFromRangeRequest : BaseRequest
    {
        public GetVersionsFromRangeRequest()
        {
            // Both bounds default to empty strings rather than null, and both members are marked
            // as required.
            NewVersion = string.Empty;
            OldVersion = string.Empty;
        }

        /// <summary>
        /// New Version
        /// </summary>
        [DataMember(IsRequired = true)]
        public string NewVersion { get; set; }

        /// <summary>
        /// Old Version
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OldVersion { get; set; }
    }
}
