/*
 * Names the customer whose age is wanted. CustomerId stays Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerAgeRequest : BaseRequest
    {
        public GetCustomerAgeRequest()
            : base()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
