/*
 * Returns the requested transaction as a list of entries rather than a single object. The list
 * starts empty for responses built in code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAddRemoveCashTransactionResponse : BaseResponse
    {
        public GetAddRemoveCashTransactionResponse()
        {
            AddRemoveCash = new List<AddRemoveCashInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AddRemoveCashInformation> AddRemoveCash { get; set; }
    }
}
