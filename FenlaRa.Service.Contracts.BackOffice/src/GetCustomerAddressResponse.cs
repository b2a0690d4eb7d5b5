/*
 * Returns one customer address. Address is built in the constructor, so a new response holds an
 * empty CustomerAddressInformation rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerAddressResponse : BaseResponse
    {
        public GetCustomerAddressResponse()
            : base()
        {
            Address = new CustomerAddressInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerAddressInformation Address { get; set; }
    }
}
