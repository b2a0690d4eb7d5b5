/*
 * Returns a customer's addresses as a list that the constructor creates empty. A response that
 * adds nothing therefore holds a zero-length list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerAddressesResponse : BaseResponse
    {
        public GetCustomerAddressesResponse()
            : base()
        {
            Addresses = new List<CustomerAddressInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CustomerAddressInformation> Addresses { get; set; }
    }
}
