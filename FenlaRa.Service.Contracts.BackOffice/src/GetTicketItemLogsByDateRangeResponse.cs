/*
 * Returns the ticket item log entries found for the requested date range as a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemLogsByDateRangeResponse : BaseResponse
    {
        public GetTicketItemLogsByDateRangeResponse()
        {
            // Starts empty, so a response built without entries carries an empty list, not null.
            TicketItemLogInformationList = new List<Information.TicketItemLogInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Information.TicketItemLogInformation> TicketItemLogInformationList { get; set; }
    }
}
