/*
 * Names the customer whose requirements are to be checked. CustomerId starts as Guid.Empty, so a
 * caller that never sets it sends the empty id.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerRequirementsRequest : BaseRequest
    {
        public CheckCustomerRequirementsRequest()
            : base()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
