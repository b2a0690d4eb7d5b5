/*
 * Asks for one customer address by its Id; IncludeDefault is false by default. Id starts as
 * Guid.Empty, and nothing here checks that it is set before the request is sent.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for getting a customer address
    /// </summary>
    public class GetCustomerAddressRequest : BaseRequest
    {
        public GetCustomerAddressRequest()
            : base()
        {
            Id = Guid.Empty;
            IncludeDefault = false;
        }
        
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean IncludeDefault { get; set; }
    }
}
