/*
 * Returns the matching ticket head as TicketHeadInformation; TicketHead starts as an empty object,
 * so it is not null when constructed.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketHeaderByTicketNumberResponse : BaseResponse
    {
        public GetTicketHeaderByTicketNumberResponse()
        {
            TicketHead = new TicketHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public TicketHeadInformation TicketHead { get; set; }
    }
}
