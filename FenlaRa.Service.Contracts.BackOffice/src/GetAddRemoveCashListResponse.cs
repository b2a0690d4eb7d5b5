/*
 * Returns the add or remove cash entries as a list. The list starts empty, so a response built in
 * code never carries a null list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAddRemoveCashListResponse : BaseResponse
    {
        public GetAddRemoveCashListResponse()
        {
            AddRemoveCashList = new List<AddRemoveCashInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AddRemoveCashInformation> AddRemoveCashList { get; set; }
    }
}
