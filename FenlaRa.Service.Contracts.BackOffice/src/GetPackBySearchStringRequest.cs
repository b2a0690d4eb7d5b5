/*
 * Request looking up a pack by a SearchString within one YardId, built on SessionUpdateRequest;
 * SearchString starts as an empty string and YardId as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackBySearchStringRequest : SessionUpdateRequest
    {
        public GetPackBySearchStringRequest()
        {
            SearchString = string.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string SearchString { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
