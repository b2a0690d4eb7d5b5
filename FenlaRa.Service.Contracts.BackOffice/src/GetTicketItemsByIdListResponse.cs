/*
 * Returns ticket item records for the requested ids as TicketItemInformation entries, in a list
 * that starts empty so it is never null when constructed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemsByIdListResponse : BaseResponse
    {
        public GetTicketItemsByIdListResponse()
        {
            TicketItemInformationList = new List<Information.TicketItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Information.TicketItemInformation> TicketItemInformationList { get; set; }
    }
}
