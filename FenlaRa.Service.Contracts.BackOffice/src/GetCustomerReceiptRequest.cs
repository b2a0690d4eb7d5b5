/*
 * Request selecting one customer receipt by Id, which the constructor sets to Guid.Empty until a
 * caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerReceiptRequest : BaseRequest
    {
        public GetCustomerReceiptRequest()
        {
            Id = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
