/*
 * Returns dispatch container records for the mobile containers call. The list starts empty, so a
 * reply with no containers still carries a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileContainersResponse : BaseResponse
    {
        public GetMobileContainersResponse()
        {
            DispatchContainerInformationList = new List<DispatchContainerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DispatchContainerInformation> DispatchContainerInformationList { get; set; }
    }
}
