/*
 * Asks to pay one accounts payable line item, with PaymentMethod as an int code, a check and a
 * nullable DrawerId. There is no constructor, so AccountsPayableLineItem and Check start null.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Check.Api;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api;
using System;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiPayAccountsPayableLineItemRequest
    {
        public ApiAccountsPayableLineItem AccountsPayableLineItem { get; set; }

        public int PaymentMethod { get; set; }

        public ApiAccountsPayableCheck Check { get; set; }

        public Guid? DrawerId { get; set; }
    }
}
