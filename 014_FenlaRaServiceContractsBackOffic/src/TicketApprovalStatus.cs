using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Only two states are kept: Closed or Void. With no explicit values, Closed is 0 and Void is
    /// 1.
    /// </summary>
    public enum TicketApprovalStatus { Closed, Void, Approved, Pending, Deleted = Void }
}
