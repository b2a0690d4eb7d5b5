/*
 * Wraps a GetNextNumberResponse, created in the constructor so readers get an instance before the
 * service fills it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReceiptNumberResponse : BaseResponse
    {
        public GetReceiptNumberResponse()
	    {
            NextNumberResponse = new GetNextNumberResponse(); 
        }

        [DataMember(IsRequired = true)]
        public GetNextNumberResponse NextNumberResponse { get; set; }
    }
}
