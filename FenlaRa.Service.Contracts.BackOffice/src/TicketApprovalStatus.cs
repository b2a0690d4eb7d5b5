using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// With no explicit values, Closed is 0 and Void is 1.
    /// </summary>
    public enum TicketApprovalStatus { Closed, Void, Approved, Pending }
}
