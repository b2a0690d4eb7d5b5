/*
 * Request message keyed by a single required Guid Id; a new instance starts with Guid.Empty until
 * the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerFingerprintImageRequest : BaseRequest
    {
        public GetCustomerFingerprintImageRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
