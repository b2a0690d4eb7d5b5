/*
 * Session update response over ApLineItemPayInformation that adds a list of payable items, created
 * empty, and a SomeItemsAreLocked flag that starts false.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketIdsResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByTicketIdsResponse()
        {
            ApPayList = new List<ApLineItemPayInformation>();
            SomeItemsAreLocked = false;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<ApLineItemPayInformation> ApPayList { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool SomeItemsAreLocked { get; set; }
    }
}
