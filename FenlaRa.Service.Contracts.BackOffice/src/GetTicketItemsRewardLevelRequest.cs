/*
 * Asks for reward points for a ticket's items, given the ticket id, the customer id and an integer
 * award level.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemsRewardLevelRequest : BaseRequest
    {
        public GetTicketItemsRewardLevelRequest()
        {
            TicketId = Guid.Empty;
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Not set in the constructor, so it is 0 until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }
    }
}
