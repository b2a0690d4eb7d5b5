using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches customer list entries for a given set of ids.
    /// </summary>
    public class GetCustomerListByIdsRequest: BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerListByIdsRequest"/> class.
        /// </summary>
        public GetCustomerListByIdsRequest()
        {
            // Starts empty; the caller adds the customer ids.
            CustomerIds = new List<Guid>();
        }

        /// <summary>
        /// Ids of the customers to load.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }
    }
    /// <summary>
    /// Returns the customers found.
    /// </summary>
    public class GetCustomerListByIdsResponse: BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerListByIdsResponse"/> class.
        /// </summary>
        public GetCustomerListByIdsResponse()
        {
            
            // An empty list, never null, when none match.
            CustomersInformation = new List<CustomerListInformation>();
        }

        /// <summary>
        /// The customer list entries that were loaded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CustomerListInformation> CustomersInformation { get; set; }
    }
}
