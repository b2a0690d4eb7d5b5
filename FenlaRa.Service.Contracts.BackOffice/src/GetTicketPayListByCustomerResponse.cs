/*
 * Returns TicketPayListInformation entries in TicketIdList, which starts as an empty list, so a
 * response built without entries carries an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketPayListByCustomerResponse : BaseResponse
    {
        public GetTicketPayListByCustomerResponse()
        {
            TicketIdList = new List<TicketPayListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketPayListInformation> TicketIdList { get; set; }
    }
}
