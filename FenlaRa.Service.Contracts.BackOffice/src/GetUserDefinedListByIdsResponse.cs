/*
 * Response contract that returns UserDefinedListValueQuickInformation items, the same element type
 * that GetTransportTypesResponse uses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetUserDefinedListByIdsResponse : BaseResponse
    {
        public GetUserDefinedListByIdsResponse()
        {
            // The list is created empty, so the response is never sent with a null list unless
            // code replaces it.
            UserDefinedListValuesQuickInformation = new List<UserDefinedListValueQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> UserDefinedListValuesQuickInformation { get; set; }
    }
}
