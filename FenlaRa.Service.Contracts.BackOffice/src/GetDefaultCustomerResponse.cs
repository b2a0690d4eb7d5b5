/*
 * Response holding a single CustomerInformation, the same type as GetCustomerResponse.Customer,
 * without the lists that response adds.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDefaultCustomerResponse : BaseResponse
    {
        public GetDefaultCustomerResponse()
        {
            Customer = new CustomerInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerInformation Customer { get; set; }
    }
}
