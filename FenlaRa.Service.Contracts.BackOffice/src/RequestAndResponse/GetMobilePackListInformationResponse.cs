/*
 * Returns a single MobilePackListInformation object for the mobile pack list request, which
 * filters by yard, beginning date, pack status and contract.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data for <see cref="GetMobilePackListInformationResponse"/>
    /// </summary>
    public class GetMobilePackListInformationResponse : BaseResponse
    {
        public GetMobilePackListInformationResponse()
        {
            // A blank instance is created up front so handlers can populate it in place, and
            // callers never read a null result.
            MobilePackListInformation = new MobilePackListInformation();
        }

        /// <summary>
        /// Mobile Pack List Information Data
        /// </summary>
        [DataMember(IsRequired = true)]
        public MobilePackListInformation MobilePackListInformation { get; set; }
    }
}
