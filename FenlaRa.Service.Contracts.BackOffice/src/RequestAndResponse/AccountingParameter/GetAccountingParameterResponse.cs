/*
 * Replies with Value and a separate HasValue flag that callers can read instead of testing Value
 * for null or empty.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter
{
    public class GetAccountingParameterResponse : BaseResponse
    {
        [DataMember]
        public bool HasValue { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
