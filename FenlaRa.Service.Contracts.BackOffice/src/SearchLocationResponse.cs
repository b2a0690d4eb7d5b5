/*
 * Response listing locations; the constructor starts Locations empty, so a response built in code
 * with no entries sends an empty list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SearchLocationResponse : BaseResponse
    {
        public SearchLocationResponse()
        {
            Locations = new List<LocationListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocationListInformation> Locations { get; set; }
    }
}
