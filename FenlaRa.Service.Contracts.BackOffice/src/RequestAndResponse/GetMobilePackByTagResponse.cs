using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data for <see cref="GetMobilePackByTagResponse"/>
    /// </summary>
    public class GetMobilePackByTagResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMobilePackByTagResponse()
        {
            // Created up front so the required Pack member is present even when no pack matches.
            Pack = new PackListInformation();
        }

        /// <summary>
        /// Pack
        /// </summary>
        [DataMember(IsRequired = true)]
        public PackListInformation Pack { get; set; }
    }
}
