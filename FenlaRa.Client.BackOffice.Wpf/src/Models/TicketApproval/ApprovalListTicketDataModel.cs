/*
 * Carries the data for ticket approval lists, with no change notifications: all users, the
 * approval lists, and a customer id and ticket head id that both start as Guid.Empty.
 * ApprovalLists has a private setter, so callers fill the list made in the constructor instead of
 * replacing it. AllUsers can be swapped out.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    public class ApprovalListTicketDataModel
    {
        public List<Service.Contracts.BackOffice.ApprovalListUserAndTicketInformation> AllUsers { get; set; }
        public Guid CustomerId { get; set; }
        public Guid TicketHeadId { get; set; }
        public List<Service.Contracts.BackOffice.ApprovalListBasicInformation> ApprovalLists { get; private set; }

        public ApprovalListTicketDataModel()
        {
            ApprovalLists = new List<Service.Contracts.BackOffice.ApprovalListBasicInformation>();
            AllUsers = new List<Service.Contracts.BackOffice.ApprovalListUserAndTicketInformation>();
            CustomerId = Guid.Empty;
            TicketHeadId = Guid.Empty;
        }
    }
}
