/*
 * Response returning a list of basic yard entries that include time zone data.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicYardInfoWithTimeZoneResponse : BaseResponse
    {
        public GetBasicYardInfoWithTimeZoneResponse()
        {
            // Starts as an empty list rather than null, so callers can add entries straight away.
            YardInformationList = new List<BasicYardWithTimeZoneInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<BasicYardWithTimeZoneInformation> YardInformationList { get; set; }
    }
}
