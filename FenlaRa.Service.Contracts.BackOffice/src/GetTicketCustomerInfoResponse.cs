/*
 * Returns one CustomerInformation object with the shared response fields; CustomerInfo begins as
 * an empty object, so it is not null when constructed.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketCustomerInfoResponse : BaseResponse
    {
        public GetTicketCustomerInfoResponse()
        {
            CustomerInfo = new CustomerInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerInformation CustomerInfo { get; set; }
    }
}
