/*
 * Wraps a GetNextNumberRequest, created in the constructor so the nested request exists before the
 * caller fills it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReceiptNumberRequest : BaseRequest
    {
        public GetReceiptNumberRequest()
        {
            NextNumberRequest = new GetNextNumberRequest();
        }

        [DataMember(IsRequired = true)]
        public GetNextNumberRequest NextNumberRequest { get; set; }
    }
}
