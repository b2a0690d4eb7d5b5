/*
 * Asks for the pay list of one customer by CustomerId, which stays Guid.Empty until the caller
 * sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketPayListByCustomerRequest : BaseRequest
    {
        public GetTicketPayListByCustomerRequest()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
