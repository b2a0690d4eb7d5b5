/*
 * Sends a cashier id, the default and paid-in currency ids, payable line items, and ticket-head
 * currency conversion logs. The matching response returns a list of payable line items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetApLineItemsWithTicketCloseCurrencyConversionsRequest : BaseRequest
    {
        public GetApLineItemsWithTicketCloseCurrencyConversionsRequest()
        {
            CashierId = Guid.Empty;
            DefaultCurrencyId = Guid.Empty;
            PaidInCurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CashierId { get; set; }

        /// <summary>
        /// The two collections, unlike the ids, are neither created by the constructor nor flagged
        /// IsRequired, so each stays null unless the caller assigns it.
        /// </summary>
        [DataMember()]
        public IEnumerable<AccountPayableLineItemInformation> AccountPayableLineItems { get; set; }

        [DataMember()]
        public IEnumerable<TicketHeadCurrencyConversionLogItemInformation> ConversionLogs { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PaidInCurrencyId { get; set; }
    }
}
