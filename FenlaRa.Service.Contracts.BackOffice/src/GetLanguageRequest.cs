/*
 * Requests one language by its Guid identifier.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLanguageRequest : BaseRequest
    {
        public GetLanguageRequest()
        {
            // The identifier stays Guid.Empty until the caller sets it.
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
