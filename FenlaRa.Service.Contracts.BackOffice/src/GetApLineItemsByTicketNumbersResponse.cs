/*
 * Returns pay items for several tickets with a single SomeItemsAreLocked flag that starts false.
 * Unlike the single-ticket response, it gives no per-ticket lock holder or status.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketNumbersResponse : SessionUpdateResponse<ApLineItemPayInformation>
    {
        public GetApLineItemsByTicketNumbersResponse()
        {
            ApPayList = new List<ApLineItemPayInformation>();
            SomeItemsAreLocked = false;
        }

        [DataMember(IsRequired = true)]
        public List<ApLineItemPayInformation> ApPayList { get; set; }

        [DataMember(IsRequired = true)]
        public bool SomeItemsAreLocked { get; set; }
    }
}
