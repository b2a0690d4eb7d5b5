/*
 * Carries one accounts-payable ticket head, its line items, a cash card display flag and a list of
 * unpaid ticket numbers back to the caller.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAccountPayableResponse : BaseResponse
    {
        public GetAccountPayableResponse()
        {
            // The head and both lists start as empty objects rather than null, so code that builds
            // a response can add to them directly.
            ApTicketHead = new AccountPayableTicketHeadInformation();
            ApLineItems = new List<AccountPayableLineItemInformation>();
            UnpaidTickets = new List<long>();
        }

        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; }

        [DataMember(IsRequired = true)]
        public AccountPayableTicketHeadInformation ApTicketHead { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowCashCard { get; set; }

        [DataMember(IsRequired = true)]
        public List<long> UnpaidTickets { get; set; }
    }
}
