/*
 * Carries the id of the pack to fetch and a flag asking for it to be locked, as a session update
 * request.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackRequest : SessionUpdateRequest
    {
        public GetPackRequest()
        {
            PackId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        [DataMember(IsRequired = true)]
        public bool LockPack { get; set; }
    }
}
