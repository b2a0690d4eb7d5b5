/*
 * Returns the matching tickets as TicketListInformation rows, in a list that starts empty so it is
 * never null when constructed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketsByCommodityResponse : BaseResponse
    {
        public GetTicketsByCommodityResponse()
        {
            Tickets = new List<TicketListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketListInformation> Tickets { get; set; }
    }
}
