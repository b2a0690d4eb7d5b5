/*
 * Response contract that returns a list of CustomerListInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTypeCustomerResponse : BaseResponse
    {
        public GetTypeCustomerResponse()
        {
            // The list is created empty, so a response with no matching customers still has a
            // non-null list.
            Customers = new List<CustomerListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CustomerListInformation> Customers { get; set; }
    }
}
