/*
 * Request identifying a customer and a list of yard ids for the certificate check. A new request
 * has Guid.Empty for the customer and an empty yard list.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShowCustomerCertificateRequest : BaseRequest
    {
        public ShowCustomerCertificateRequest()
        {
            CustomerId = Guid.Empty;
            YardIds = new List<Guid>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
}
