/*
 * Response contract that returns transport types as a list of
 * UserDefinedListValueQuickInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTransportTypesResponse : BaseResponse
    {
        public GetTransportTypesResponse()
        {
            // The list starts empty, so a response with no entries sends an empty collection
            // rather than null.
            TransportTypes = new List<UserDefinedListValueQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> TransportTypes { get; set; }
    }
}
