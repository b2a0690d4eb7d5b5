/*
 * Returns one CustomerAddressInformation per found address. The list starts empty, so a reply with
 * no matches still holds a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileCustomerAddressesResponse : BaseResponse
    {
        public GetMobileCustomerAddressesResponse()
        {
            CustomerAddressInformationList = new List<CustomerAddressInformation>();
        }

        [DataMember(IsRequired=true)]
        public List<CustomerAddressInformation> CustomerAddressInformationList { get; set; }
    }
}
