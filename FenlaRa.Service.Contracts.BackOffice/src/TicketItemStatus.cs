/*
 * Ticket item states, numbered by position: Closed is 0 and WeighComplete is 4.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TicketItemStatus { Closed, Void, Approved, Unknown, WeighComplete }
}
