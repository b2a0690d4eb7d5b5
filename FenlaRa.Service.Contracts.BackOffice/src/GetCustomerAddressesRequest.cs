/*
 * Asks for all addresses of the customer in CustomerId, whereas GetCustomerAddressRequest takes a
 * single address Id. Both requests share the IncludeDefault flag, which is false by default here;
 * CustomerId starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for getting a customer address
    /// </summary>
    public class GetCustomerAddressesRequest : BaseRequest
    {
        public GetCustomerAddressesRequest()
            : base()
        {
            CustomerId = Guid.Empty;
            IncludeDefault = false;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean IncludeDefault { get; set; }
    }
}
