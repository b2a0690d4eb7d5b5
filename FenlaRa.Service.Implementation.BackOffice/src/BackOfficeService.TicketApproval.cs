/*
 * Manages approval lists, which link users and customers, and the per-ticket approval rows that
 * ask each user of a list to approve a ticket. Lists and their user and customer links are read
 * and written through the link tables, and ApprovalBasicInformation and ApprovalFullInformation
 * shape the replies. When approvals change, ApprovalSetStatus updates each row first, and only
 * then does ApprovalReleaseTicket decide in the same context whether a held ticket becomes
 * Approved. Writers make their changes in the context and save them only when the request does not
 * set BypassSave, except AddApprovalToTicket, which always saves.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region TicketApproval
        public GetTicketApprovalListsResponse GetTicketApprovalLists(GetTicketApprovalListsRequest request)
        {
            // Lists are read into memory before mapping because ApprovalBasicInformation runs its
            // own queries for each list. With IncludeInactive set, disabled lists are returned
            // too; otherwise only enabled ones are, sorted by name.
            return Run(request, context => new GetTicketApprovalListsResponse
            {
                ApprovalList = context.ApprovalLists.Where(l => request.IncludeInactive || !l.IsDisabled).OrderBy(l => l.Name).ToList()
                    .Select(l => ApprovalBasicInformation(context, l)).ToList(),
                Success = true
            });
        }

        public GetTicketApprovalListResponse GetTicketApprovalList(GetTicketApprovalListRequest request)
        {
            return Run(request, context =>
            {
                var list = context.ApprovalLists.FirstOrDefault(l => l.Id == request.Id);
                // An unknown Id gives a failed response rather than an exception.
                if (list == null) return new GetTicketApprovalListResponse { FailureInformation = "Approval list not found" };
                // A null ticket id gives the approval rows of every ticket on the list.
                return new GetTicketApprovalListResponse { ApprovalList = ApprovalFullInformation(context, list, null), Success = true };
            });
        }

        public SaveTicketApprovalListResponse SaveTicketApprovalList(SaveTicketApprovalListRequest request)
        {
            return Run(request, context =>
            {
                var given = request.ApprovalList;
                if (given == null || given.Info == null) return new SaveTicketApprovalListResponse { FailureInformation = "No approval list given" };
                // An empty Id creates a list under a fresh Guid. A non-empty Id that matches no
                // row creates a list under that given Id.
                var listId = given.Info.Id == Guid.Empty ? Guid.NewGuid() : given.Info.Id;
                var list = context.ApprovalLists.FirstOrDefault(l => l.Id == listId);
                if (list == null)
                {
                    // DateCreated is set only on creation; an update leaves the stored value as it
                    // is.
                    list = new ApprovalList { Id = listId, DateCreated = DateTime.Now };
                    context.ApprovalLists.Add(list);
                }
                list.Name = given.Info.Name;
                list.Description = given.Info.Description;
                list.IsDisabled = given.Info.IsDisabled;
                // The users are synced to the given set: duplicates are dropped, links to users no
                // longer given are removed, and missing ones are added. Example: stored A and B
                // with given B, C and C removes A and adds one link for C. A null Users list
                // removes every user link of the list.
                var users = (given.Users ?? new List<ApprovalListUserInformation>()).Select(u => u.UserId).Distinct().ToList();
                foreach (var old in context.ApprovalListUserXLinks.Where(x => x.ListId == listId && !users.Contains(x.UserId)).ToList()) context.ApprovalListUserXLinks.Remove(old);
                // This is read after the removals, but any removed link belongs to a user outside
                // the given set, so it cannot block an addition.
                var haveUsers = context.ApprovalListUserXLinks.Where(x => x.ListId == listId).Select(x => x.UserId).ToList();
                foreach (var userId in users.Where(u => !haveUsers.Contains(u)))
                    context.ApprovalListUserXLinks.Add(new ApprovalListUserXLink { Id = Guid.NewGuid(), ListId = listId, UserId = userId });
                // Customers follow the same sync as users, so a null Customers list removes every
                // customer link of the list.
                var customers = (given.Customers ?? new List<ApprovalListCustomerInformation>()).Select(c => c.CustomerId).Distinct().ToList();
                foreach (var old in context.ApprovalListCustomerXLinks.Where(x => x.ListId == listId && !customers.Contains(x.CustomerId)).ToList()) context.ApprovalListCustomerXLinks.Remove(old);
                var haveCustomers = context.ApprovalListCustomerXLinks.Where(x => x.ListId == listId).Select(x => x.CustomerId).ToList();
                foreach (var customerId in customers.Where(c => !haveCustomers.Contains(c)))
                    context.ApprovalListCustomerXLinks.Add(new ApprovalListCustomerXLink { Id = Guid.NewGuid(), ListId = listId, CustomerId = customerId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketApprovalListResponse { Success = true };
            });
        }

        public GetTicketApprovalsResponse GetTicketApprovals(GetTicketApprovalsRequest request)
        {
            return Run(request, context => new GetTicketApprovalsResponse { TicketApprovals = TicketApprovalsOf(context, request.TicketHeadId), Success = true });
        }

        public SaveTicketApprovalResponse SaveTicketApproval(SaveTicketApprovalRequest request)
        {
            return Run(request, context =>
            {
                var ticketIds = new List<Guid>();
                // Each entry sets rows for one ticket and one list. An empty ApproverId sets every
                // approver's row on that list for the ticket; otherwise only that approver's row
                // is set. An entry that matches no rows changes nothing, but its ticket is still
                // checked for release.
                foreach (var approval in request.TicketApprovals ?? new List<ApprovalListTicketInformation>())
                {
                    var rows = context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == approval.TicketHeadId && x.ListId == approval.ListId
                        && (approval.ApproverId == Guid.Empty || x.ApproverId == approval.ApproverId)).ToList();
                    foreach (var row in rows) ApprovalSetStatus(row, approval.Status, approval.DateApproved);
                    ticketIds.Add(approval.TicketHeadId);
                }
                // Release runs after all statuses are set and once per ticket, so a ticket named
                // by several entries is judged on its final statuses.
                foreach (var ticketId in ticketIds.Distinct()) ApprovalReleaseTicket(context, ticketId);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketApprovalResponse { Success = true };
            });
        }

        public SearchTicketApprovalResponse SearchTicketApproval(SearchTicketApprovalRequest request)
        {
            return Run(request, context =>
            {
                // Null search text counts as empty. After trimming, empty text returns every list
                // that passes the inactive filter; otherwise only lists whose name or description
                // contains the text are returned.
                var text = (request.SearchText ?? string.Empty).Trim();
                var query = context.ApprovalLists.Where(l => request.IncludeInactive || !l.IsDisabled);
                if (text.Length > 0) query = query.Where(l => l.Name.Contains(text) || l.Description.Contains(text));
                return new SearchTicketApprovalResponse { Approvals = query.OrderBy(l => l.Name).ToList().Select(l => ApprovalBasicInformation(context, l)).ToList(), Success = true };
            });
        }

        public GetTicketApprovalListsForCustomerResponse GetTicketApprovalListsForCustomer(GetTicketApprovalListsForCustomerRequest request)
        {
            return Run(request, context =>
            {
                // Lists are found through the customer links. An empty TicketHeadId becomes null,
                // so each list then carries its approval rows for all tickets instead of one.
                var listIds = context.ApprovalListCustomerXLinks.Where(x => x.CustomerId == request.CustomerId).Select(x => x.ListId).ToList();
                var lists = context.ApprovalLists.Where(l => listIds.Contains(l.Id) && (request.IncludeInactive || !l.IsDisabled)).OrderBy(l => l.Name).ToList();
                var ticketId = request.TicketHeadId == Guid.Empty ? (Guid?)null : request.TicketHeadId;
                return new GetTicketApprovalListsForCustomerResponse { ApprovalLists = lists.Select(l => ApprovalFullInformation(context, l, ticketId)).ToList(), Success = true };
            });
        }

        public GetTicketsByApprovalUserResponse GetTicketsByApprovalUser(GetTicketsByApprovalUserRequest request)
        {
            return Run(request, context =>
            {
                // The rows store their status as an int, so the enum value is cast before the
                // query uses it.
                var pending = (int)TicketApprovalStatus.Pending;
                var end = TicketEndOfDay(request.EndDate);
                // This collects each ticket with at least one pending row for this user, once. The
                // next query keeps those created between StartDate and the bound TicketEndOfDay
                // returns for EndDate, both inclusive, in ticket number order.
                var ticketIds = context.ApprovalListTicketHeadXLinks.Where(x => x.ApproverId == request.UserId && x.Status == pending).Select(x => x.TicketHeadId).Distinct().ToList();
                var heads = context.TicketHeads.Where(t => ticketIds.Contains(t.Id) && t.DateCreated >= request.StartDate && t.DateCreated <= end).OrderBy(t => t.TicketNumber).ToList();
                return new GetTicketsByApprovalUserResponse { Tickets = TicketListInformations(context, heads), Success = true };
            });
        }
        #endregion

        #region TicketApproval Methods
        public SaveTicketApprovalByTicketHeadIdResponse SaveTicketApprovalByTicketHeadId(SaveTicketApprovalByTicketHeadIdRequest request)
        {
            return Run(request, context =>
            {
                // A null id list counts as empty and so ends in the failure below.
                var ids = request.TicketHeadIds ?? new List<Guid>();
                var pending = (int)TicketApprovalStatus.Pending;
                var rows = context.ApprovalListTicketHeadXLinks.Where(x => ids.Contains(x.TicketHeadId) && x.ApproverId == request.UserId && x.Status == pending).ToList();
                // The failure covers the whole batch: it is returned only when none of the given
                // tickets has a pending row for this user.
                if (rows.Count == 0) return new SaveTicketApprovalByTicketHeadIdResponse { FailureInformation = "No approval of these tickets waits for this user" };
                // One approver approving a ticket answers for each list that asks him.
                foreach (var row in rows) ApprovalSetStatus(row, (int)TicketApprovalStatus.Approved, null);
                // Every given id is checked for release, including tickets where this user had
                // nothing pending. Such a ticket may still move to Approved if its rows already
                // allow it.
                foreach (var id in ids.Distinct()) ApprovalReleaseTicket(context, id);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketApprovalByTicketHeadIdResponse { Success = true };
            });
        }

        public DeleteCustomerFromApprovalResponse DeleteCustomerFromApproval(DeleteCustomerFromApprovalRequest request)
        {
            return Run(request, context =>
            {
                // Every matching link is removed, so duplicate links of the same customer and list
                // go together.
                var rows = context.ApprovalListCustomerXLinks.Where(x => x.CustomerId == request.CustomerId && x.ListId == request.ListId).ToList();
                if (rows.Count == 0) return new DeleteCustomerFromApprovalResponse { FailureInformation = "The customer is not on that approval list" };
                foreach (var row in rows) context.ApprovalListCustomerXLinks.Remove(row);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteCustomerFromApprovalResponse { Success = true };
            });
        }

        public SaveCustomerToTicketApprovalsResponse SaveCustomerToTicketApprovals(SaveCustomerToTicketApprovalsRequest request)
        {
            return Run(request, context =>
            {
                // This only adds links: lists already linked to the customer are skipped, and
                // links to lists that are not given stay in place. A duplicated id is added once.
                var lists = (request.ApprovalLists ?? new List<Guid>()).Distinct().ToList();
                var have = context.ApprovalListCustomerXLinks.Where(x => x.CustomerId == request.CustomerId).Select(x => x.ListId).ToList();
                foreach (var listId in lists.Where(l => !have.Contains(l)))
                    context.ApprovalListCustomerXLinks.Add(new ApprovalListCustomerXLink { Id = Guid.NewGuid(), ListId = listId, CustomerId = request.CustomerId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCustomerToTicketApprovalsResponse { Success = true };
            });
        }

        public AddApprovalToTicketResponse AddApprovalToTicket(AddApprovalToTicketRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId);
                if (head == null) return new AddApprovalToTicketResponse { FailureInformation = "Ticket not found" };
                var list = context.ApprovalLists.FirstOrDefault(l => l.Id == request.ListId);
                if (list == null) return new AddApprovalToTicketResponse { FailureInformation = "Approval list not found" };
                // The approvers are the list's current users. A list with none is refused rather
                // than leaving the ticket without rows.
                var approvers = context.ApprovalListUserXLinks.Where(x => x.ListId == list.Id).Select(x => x.UserId).ToList();
                if (approvers.Count == 0) return new AddApprovalToTicketResponse { FailureInformation = "Approval list " + list.Name + " has no approvers" };
                var have = context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == head.Id && x.ListId == list.Id).ToList();
                // One row per approver: a missing row is added as Pending, and a Void row is reset
                // to Pending with its approval date cleared. A row in any other status is kept as
                // it is.
                foreach (var approverId in approvers)
                {
                    var row = have.FirstOrDefault(x => x.ApproverId == approverId);
                    if (row == null)
                    {
                        context.ApprovalListTicketHeadXLinks.Add(new ApprovalListTicketHeadXLink
                        {
                            Id = Guid.NewGuid(), ListId = list.Id, TicketHeadId = head.Id, ApproverId = approverId,
                            EntryDate = DateTime.Now, Status = (int)TicketApprovalStatus.Pending
                        });
                    }
                    else if (row.Status == (int)TicketApprovalStatus.Void) ApprovalSetStatus(row, (int)TicketApprovalStatus.Pending, null);
                }
                // The save happens whatever BypassSave says, and it comes before the ticket's
                // approvals are read back for the response.
                context.SaveChanges();
                return new AddApprovalToTicketResponse { TicketApprovals = TicketApprovalsOf(context, head.Id), Success = true };
            });
        }

        public GetTicketApprovalByTicketHeadIdResponse GetTicketApprovalByTicketHeadId(GetTicketApprovalByTicketHeadIdRequest request)
        {
            return Run(request, context =>
            {
                // Lists are found through the ticket's approval rows, each list once, and each
                // carries only this ticket's rows. With IncludeInactive false, a disabled list is
                // left out even if it has rows for the ticket.
                var listIds = context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == request.TicketHeadId).Select(x => x.ListId).Distinct().ToList();
                var lists = context.ApprovalLists.Where(l => listIds.Contains(l.Id) && (request.IncludeInactive || !l.IsDisabled)).OrderBy(l => l.Name).ToList();
                return new GetTicketApprovalByTicketHeadIdResponse { ApprovalLists = lists.Select(l => ApprovalFullInformation(context, l, request.TicketHeadId)).ToList(), Success = true };
            });
        }
        #endregion

        #region TicketApproval helpers
        /// <summary>
        /// Only an Approved row keeps a date: the given date, or now when none is given. Any other
        /// status clears DateApproved, so resetting an approved row to Pending removes its date.
        /// </summary>
        private static void ApprovalSetStatus(ApprovalListTicketHeadXLink row, int status, DateTime? dateApproved)
        {
            row.Status = status;
            row.DateApproved = status == (int)TicketApprovalStatus.Approved ? (dateApproved ?? DateTime.Now) : null;
        }

        /// <summary>
        /// A ticket held for approval (awaiting approval or the controller) is approved once no approval of it is
        /// pending and at least one was given. The rows are read as entities, so the statuses just set on them and
        /// not yet saved count.
        /// </summary>
        private static void ApprovalReleaseTicket(FenlaRaEntities context, Guid ticketId)
        {
            var head = context.TicketHeads.FirstOrDefault(t => t.Id == ticketId);
            // A ticket that is not found, or that is in any other status, is left alone.
            if (head == null || (head.TicketStatus != (int)TicketHeaderStatus.Awaiting_Approval && head.TicketStatus != (int)TicketHeaderStatus.AwaitingController)) return;
            var statuses = context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == ticketId).ToList().Select(x => x.Status).ToList();
            // Example: statuses Approved and Void release the ticket. Approved with Pending, only
            // Void, or no rows at all leave it held.
            if (statuses.Contains((int)TicketApprovalStatus.Pending) || !statuses.Contains((int)TicketApprovalStatus.Approved)) return;
            head.TicketStatus = (int)TicketHeaderStatus.Approved;
        }

        private static string ApprovalCustomerName(Customer customer)
        {
            if (customer == null) return string.Empty;
            // Example: first name F with no last name gives "F" after trimming. With company C the
            // result is "C - F"; with no names it is just "C", and with a blank company just "F".
            // A null customer gives an empty string.
            var name = (customer.FirstName + " " + customer.LastName).Trim();
            return string.IsNullOrWhiteSpace(customer.Company) ? name : (name.Length == 0 ? customer.Company : customer.Company + " - " + name);
        }

        private static ApprovalListBasicInformation ApprovalBasicInformation(FenlaRaEntities context, ApprovalList list)
        {
            var info = new ApprovalListBasicInformation { Id = list.Id, Name = list.Name, Description = list.Description, IsDisabled = list.IsDisabled, DateCreated = list.DateCreated };
            var userIds = context.ApprovalListUserXLinks.Where(x => x.ListId == list.Id).Select(x => x.UserId).ToList();
            // A link whose user no longer exists is dropped here. Users are ordered by user name,
            // CodeValue carries the user name, and ReportDescription carries the trimmed full
            // name.
            info.Users = context.Users.Where(u => userIds.Contains(u.Id)).OrderBy(u => u.UserName).ToList()
                .Select(u => new UserDefinedListValueInformation { Id = u.Id, ListId = list.Id, CodeValue = u.UserName, ReportDescription = (u.FirstName + " " + u.LastName).Trim() }).ToList();
            var customerIds = context.ApprovalListCustomerXLinks.Where(x => x.ListId == list.Id).Select(x => x.CustomerId).ToList();
            // Customers are not ordered, so they come in whatever order the database returns.
            // CodeValue carries the customer number and ReportDescription the name built by
            // ApprovalCustomerName.
            info.Customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToList()
                .Select(c => new UserDefinedListValueInformation { Id = c.Id, ListId = list.Id, CodeValue = c.CustomerNumber, ReportDescription = ApprovalCustomerName(c) }).ToList();
            return info;
        }

        private static ApprovalListInformation ApprovalFullInformation(FenlaRaEntities context, ApprovalList list, Guid? ticketId)
        {
            var info = new ApprovalListInformation { Info = ApprovalBasicInformation(context, list) };
            // NameDisplay falls back to the user name when the full name is blank, as for a user
            // with no first or last name.
            info.Users = info.Info.Users.Select(u => new ApprovalListUserInformation { UserId = u.Id, ListId = list.Id, NameDisplay = string.IsNullOrWhiteSpace(u.ReportDescription) ? u.CodeValue : u.ReportDescription }).ToList();
            info.Customers = info.Info.Customers.Select(c => new ApprovalListCustomerInformation { CustomerId = c.Id, ListId = list.Id, NameDisplay = c.ReportDescription }).ToList();
            info.RelatedTickets = TicketApprovalsOfList(context, list, ticketId);
            return info;
        }

        private static List<ApprovalListTicketInformation> TicketApprovalsOfList(FenlaRaEntities context, ApprovalList list, Guid? ticketId)
        {
            // A null ticket id gives every ticket's row on the list. The list name is passed with
            // each row to TicketApprovalInformation.
            var rows = context.ApprovalListTicketHeadXLinks.Where(x => x.ListId == list.Id && (ticketId == null || x.TicketHeadId == ticketId)).ToList();
            return rows.Select(row => TicketApprovalInformation(context, row, list.Name)).ToList();
        }
        #endregion
    }
}
