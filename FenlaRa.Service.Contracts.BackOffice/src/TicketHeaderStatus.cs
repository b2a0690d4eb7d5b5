/*
 * Ticket header states, numbered by position from Open at 0 to Unpaid at 17, with Void at 5.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TicketHeaderStatus { Open, Closed, Hold, Paid, Partial_Paid, Void, ClosedWgtOnly, Awaiting_Approval, Expired, AccountsPayable, AccountsReceivable, Approved, AwaitingController, Buy, Unknown, WriteOff, Rejected, Unpaid }
}
