/*
 * Returns the locked tickets as a list of TicketUnlockViewerInformation entries. The list is
 * created empty, so a response with no locked tickets still carries a non-null list.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAllLockedTicetsResponse : BaseResponse
    {
        public GetAllLockedTicetsResponse()
        {
            TicketList = new List<TicketUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketUnlockViewerInformation> TicketList { get; set; } 
    }
}
