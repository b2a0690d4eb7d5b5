/*
 * Sends a list of customer address ids to look up. The list starts empty, so callers can Add ids
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileCustomerAddressesRequest : BaseRequest
    {
        public GetMobileCustomerAddressesRequest()
        {
            CustomerAddressIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerAddressIdList { get; set; }
    }
}
