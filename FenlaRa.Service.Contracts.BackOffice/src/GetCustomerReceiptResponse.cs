/*
 * Reply holding a single receipt reprint record; the constructor creates an empty
 * QuickReceiptReprintInformation so Receipt is non-null on a fresh response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerReceiptResponse : BaseResponse
    {
        public GetCustomerReceiptResponse()
        {
            Receipt = new QuickReceiptReprintInformation();
        }

        [DataMember(IsRequired = true)]
        public QuickReceiptReprintInformation Receipt { get; set; }
    }
}
