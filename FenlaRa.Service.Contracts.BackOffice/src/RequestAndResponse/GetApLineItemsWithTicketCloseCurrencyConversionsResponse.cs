/*
 * Returns the payable line items for the matching request. The constructor creates an empty list,
 * so a freshly built reply carries a list rather than null even when no items are added.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetApLineItemsWithTicketCloseCurrencyConversionsResponse : BaseResponse
    {
        public GetApLineItemsWithTicketCloseCurrencyConversionsResponse()
        {
            AccountPayableLineItems = new List<AccountPayableLineItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemInformation> AccountPayableLineItems { get; set; }
    }
}
