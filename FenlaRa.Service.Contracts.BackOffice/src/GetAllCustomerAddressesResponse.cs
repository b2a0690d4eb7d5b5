/*
 * Carries the customer addresses as one list. The list is created empty in the constructor, so a
 * response built in code can be filled or returned without a null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAllCustomerAddressesResponse : BaseResponse
    {
        public GetAllCustomerAddressesResponse()
        {
            Addresses = new List<CustomerAddressInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CustomerAddressInformation> Addresses { get; set; }
    }
}
