/*
 * Returns yard location records for the requested yards. The list starts empty, so a reply with no
 * matches still holds a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileYardLocationsResponse : BaseResponse
    {
        public GetMobileYardLocationsResponse()
        {
            YardLocationInformationList = new List<YardLocationInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<YardLocationInformation> YardLocationInformationList { get; set; }
    }
}
