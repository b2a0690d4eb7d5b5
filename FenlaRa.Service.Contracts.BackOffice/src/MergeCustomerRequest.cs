/*
 * Request contract that names two customers by Guid, CustomerId and MergeCustomerId.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class MergeCustomerRequest : BaseRequest
    {
        public MergeCustomerRequest()
        {
            // Both ids start at Guid.Empty, and nothing here rejects empty ids or two ids that are
            // equal.
            CustomerId = Guid.Empty;
            MergeCustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid MergeCustomerId { get; set; }
    }
}
