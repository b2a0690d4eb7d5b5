/*
 * Request selecting one customer by a required Guid Id, built on SessionUpdateRequest rather than
 * BaseRequest.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerRequest : SessionUpdateRequest
    {
        public GetCustomerRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
