/*
 * Returns that customer's basic information. The object is pre-created, so a freshly built reply
 * holds an empty record rather than null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCustomerForTicketItemResponse : BaseResponse
    {
        public GetCustomerForTicketItemResponse()
        {
            CustomerInformation = new BasicCustomerInformation();
        }

        [DataMember(IsRequired = true)]
        public BasicCustomerInformation CustomerInformation { get; set; }
    }
}
