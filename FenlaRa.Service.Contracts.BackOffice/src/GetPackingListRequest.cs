/*
 * Asks for a single packing list by its id, sent as a session update request.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackingListRequest : SessionUpdateRequest
    {
        public GetPackingListRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
