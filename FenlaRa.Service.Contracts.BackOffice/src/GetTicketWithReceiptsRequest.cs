/*
 * Asks for one ticket and its receipts by Id, as a session update request.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketWithReceiptsRequest : SessionUpdateRequest
    {
        public GetTicketWithReceiptsRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
