/*
 * Request scoped by two required Guids, CustomerId and YardId, both starting as Guid.Empty, plus
 * an IsBuy flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerTaxesRequest : BaseRequest
    {
        public GetCustomerTaxesRequest()
        {
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// IsBuy has no constructor default, so it is false unless the caller sets it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsBuy { get; set; }
    }
}
