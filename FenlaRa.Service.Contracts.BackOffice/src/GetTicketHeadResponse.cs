/*
 * Returns one ticket head as TicketHeadInformation, created empty in the constructor so TicketInfo
 * is never null on a new response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketHeadResponse : BaseResponse
    {
        public GetTicketHeadResponse()
        {
            TicketInfo = new TicketHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public TicketHeadInformation TicketInfo { get; set; }
    }
}
