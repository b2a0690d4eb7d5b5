/*
 * Carries a ticket head id, a ticket number, a yard id and a cash card check flag as a
 * serializable request, on top of the session update request it extends.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.MiddleTier;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAccountPayableRequest : SessionUpdateRequest
    {
        public GetAccountPayableRequest()
        {
            // The inherited UserId and SessionItemType are reset here as well.
            // DataContractSerializer skips constructors, so these defaults apply only to requests
            // built in code.
            TicketHeadId = Guid.Empty;
            TicketNumber = 0;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            SessionItemType = 0;
            CheckForCashCard = false;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public bool CheckForCashCard { get; set; }
    }
}
