/*
 * Returns one full TicketInformation plus the AccountPyblExist flag; Ticket starts as an empty
 * object, so it is not null on a new response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketResponse : BaseResponse
    {
        public GetTicketResponse()
        {
            Ticket = new TicketInformation();
        }

        [DataMember(IsRequired = true)]
        public TicketInformation Ticket { get; set; }

        [DataMember(IsRequired = true)]
        public bool AccountPyblExist { get; set; }
    }
}
