/*
 * Two deduction states: Closed is 0 and Void is 1.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TicketItemDeductionStatus { Closed, Void }
}
