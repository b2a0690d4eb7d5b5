/*
 * Reply listing usage numbers as UsageNumberInformation items; the constructor starts Collection
 * as an empty list, so a reply without numbers holds zero items, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.License;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.License
{
    public class GetUsageNumbersResponse : BaseResponse
    {
        public GetUsageNumbersResponse()
        {
            Collection = new List<UsageNumberInformation>();
        }

        [DataMember]
        public List<UsageNumberInformation> Collection { get; set; }
    }
}
