/*
 * Returns pay items for one ticket plus lock details: the TicketLockedBy and
 * TicketLockedWorkstation strings and an ItemLockEnum status. It also returns a cash card display
 * flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketNumberResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByTicketNumberResponse()
        {
            ApPayList = new List<ApLineItemPayInformation>();
            TicketLockedBy = string.Empty;
            TicketLockedWorkstation = string.Empty;
            // Lock status starts as ItemDoesNotExist and both lock strings start empty, so a
            // response built in code that never sets them reports exactly that.
            ItemLockEnum = ItemLockEnum.ItemDoesNotExist;
        }

        [DataMember(IsRequired = true)]
        public List<ApLineItemPayInformation> ApPayList { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowCashCard { get; set; }
    }
}
