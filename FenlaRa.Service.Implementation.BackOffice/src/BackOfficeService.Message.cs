/*
 * Handles messages shown to customers and the assignments that link a message to customers. Reads
 * project entities to contract objects through MessageListOf, ordered by number, and
 * MessageAssignmentsOf, ordered by customer name. MessageAssignmentsOf stays a query, so
 * GetMessageAssignments can page it in the database. Writes stage adds and removals and call
 * SaveChanges only when BypassSave is off. GetMessagesByCustomer is a read that also writes: it
 * marks one-time messages viewed as it returns them. Once that is saved, a later call no longer
 * returns them.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Message
        /// <summary>
        /// Matches SearchText as a substring of the title or the content, treating a null
        /// SearchText as empty. Results are listed in number order.
        /// </summary>
        public SearchMessagesResponse SearchMessages(SearchMessagesRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                return new SearchMessagesResponse
                {
                    Success = true,
                    Messages = MessageListOf(context.Messages.Where(m => m.Title.Contains(text) || m.Content.Contains(text)))
                };
            });
        }

        /// <summary>
        /// Works like the location suggestions but over message titles: distinct, sorted, then
        /// capped by a positive MaxReturn.
        /// </summary>
        public AutoCompleteSuggestionsResponse GetMessageAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                var query = context.Messages.Where(m => m.Title.StartsWith(text)).Select(m => m.Title).Distinct().OrderBy(t => t);
                var titles = request.MaxReturn > 0 ? query.Take(request.MaxReturn).ToList() : query.ToList();
                return new AutoCompleteSuggestionsResponse
                {
                    Success = true,
                    AutoCompleteSuggestionsList = titles.Select(t => new AutoCompleteSuggestionsInformation { Suggestion = t }).ToList()
                };
            });
        }

        public GetMessageListResponse GetMessageList(GetMessageListRequest request)
        {
            // Every message, enabled or not, in number order.
            return Run(request, context => new GetMessageListResponse { Success = true, Messages = MessageListOf(context.Messages) });
        }

        public GetMessageResponse GetMessage(GetMessageRequest request)
        {
            return Run(request, context =>
            {
                var message = context.Messages.FirstOrDefault(m => m.Id == request.Id);
                if (message == null) return new GetMessageResponse { FailureInformation = "Message not found" };
                var information = new MessageInformation
                {
                    Id = message.Id, Number = message.Number, Title = message.Title, IsDisabled = message.IsDisabled, Content = message.Content,
                    CategoryUdlvId = message.CategoryUdlvId, ForegroundColor = message.ForegroundColor, BackgroundColor = message.BackgroundColor,
                    IsPermanent = message.IsPermanent, BeginDate = message.BeginDate, EndDate = message.EndDate, DisplayScale = message.DisplayScale,
                    DisplayCashier = message.DisplayCashier, Priority = message.Priority, LastUpdate = message.LastUpdate, IsEveryTime = message.IsEveryTime,
                    CreatedByUserId = message.CreatedByUserId,
                    CreateByUserName = context.Users.Where(u => u.Id == message.CreatedByUserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty
                };
                return new GetMessageResponse
                {
                    Success = true,
                    MessageItem = information,
                    MessageAssignments = MessageAssignmentsOf(context.MessageAssignments.Where(a => a.MessageId == message.Id)).ToList()
                };
            });
        }

        public GetMessageAssignmentsResponse GetMessageAssignments(GetMessageAssignmentsRequest request)
        {
            // One page (Take rows, page 1 first) of the message's customers, those matching SearchText unless IsShowAll.
            return Run(request, context =>
            {
                var query = context.MessageAssignments.Where(a => a.MessageId == request.Id);
                if (!request.IsShowAll && !string.IsNullOrEmpty(request.SearchText))
                {
                    var text = request.SearchText;
                    query = query.Where(a => a.Customer.Company.Contains(text) || a.Customer.FirstName.Contains(text) || a.Customer.LastName.Contains(text));
                }
                // A Take of zero or less falls back to 30 rows per page.
                var take = request.Take > 0 ? request.Take : 30;
                var count = query.Count();
                // Ceiling division: 61 rows at 30 per page gives (61 + 29) / 30 = 3 pages, and 0
                // rows gives 0 pages.
                var totalPages = (count + take - 1) / take;
                // Clamps the page to between 1 and the page count. With 3 pages, Page 5 becomes 3
                // and Page 0 becomes 1. With no rows, the page is 1 while TotalPages is 0.
                var page = Math.Max(1, Math.Min(request.Page, Math.Max(totalPages, 1)));
                return new GetMessageAssignmentsResponse
                {
                    Success = true,
                    Page = page,
                    TotalPages = totalPages,
                    PaginatedId = request.PaginatedId,
                    MessageAssignments = MessageAssignmentsOf(query).Skip((page - 1) * take).Take(take).ToList()
                };
            });
        }

        public GetMessageComboListsResponse GetMessageComboLists(GetMessageComboListsRequest request)
        {
            // Category choices come from the user-defined list of type MessageCategories.
            // GetMessageLibraryList below reads the MessageLibrary list the same way.
            return Run(request, context => new GetMessageComboListsResponse
            {
                Success = true,
                Categories = UserDefinedListQuickValues(context, UserDefinedType.MessageCategories)
            });
        }

        public GetMessageLibraryListResponse GetMessageLibraryList(GetMessageLibraryListRequest request)
        {
            return Run(request, context => new GetMessageLibraryListResponse
            {
                Success = true,
                Libraries = UserDefinedListQuickValues(context, UserDefinedType.MessageLibrary)
            });
        }

        public SaveMessageResponse SaveMessage(SaveMessageRequest request)
        {
            return Run(request, context =>
            {
                var information = request.MessageItem;
                // A title is required before any lookup or change.
                if (string.IsNullOrWhiteSpace(information.Title)) return new SaveMessageResponse { FailureInformation = "A message needs a title" };
                var message = context.Messages.FirstOrDefault(m => m.Id == information.Id);
                if (message == null)
                {
                    // A new message takes the next number.
                    var last = context.Messages.Select(m => (int?)m.Number).Max() ?? 0;
                    // The nullable cast above makes Max yield null on an empty table, so the first
                    // message gets number 1; a highest number of 41 gives 42. CreatedByUserId is
                    // set only here, so later saves keep the original creator.
                    message = new Message { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, Number = last + 1, CreatedByUserId = information.CreatedByUserId };
                    context.Messages.Add(message);
                }
                message.Title = information.Title;
                message.Content = information.Content;
                message.CategoryUdlvId = information.CategoryUdlvId;
                message.ForegroundColor = information.ForegroundColor;
                message.BackgroundColor = information.BackgroundColor;
                message.IsPermanent = information.IsPermanent;
                message.BeginDate = information.BeginDate;
                message.EndDate = information.EndDate;
                message.DisplayScale = information.DisplayScale;
                message.DisplayCashier = information.DisplayCashier;
                message.Priority = information.Priority;
                message.IsEveryTime = information.IsEveryTime;
                message.IsDisabled = information.IsDisabled;
                // Stamped with the server's local time on every save.
                message.LastUpdate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveMessageResponse { Success = true };
            });
        }

        public DeleteMessageResponse DeleteMessage(DeleteMessageRequest request)
        {
            // DeleteAssignmentOnly removes the message's assignments (only the one customer's when CustomerId
            // is given) and keeps the message; otherwise the message goes with all its assignments.
            return Run(request, context =>
            {
                var message = context.Messages.FirstOrDefault(m => m.Id == request.Id);
                if (message == null) return new DeleteMessageResponse { FailureInformation = "Message not found" };
                // If DeleteAssignmentOnly is set but CustomerId is Guid.Empty, every assignment of
                // the message is removed and the message is kept.
                var assignments = context.MessageAssignments.Where(a => a.MessageId == message.Id);
                if (request.DeleteAssignmentOnly && request.CustomerId != Guid.Empty) assignments = assignments.Where(a => a.CustomerId == request.CustomerId);
                // ToList materializes the assignments before any is removed. The message itself is
                // removed only after its assignments.
                foreach (var assignment in assignments.ToList()) context.MessageAssignments.Remove(assignment);
                if (!request.DeleteAssignmentOnly) context.Messages.Remove(message);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteMessageResponse { Success = true };
            });
        }

        public AddMessageAssignmentsResponse AddMessageAssignments(AddMessageAssignmentsRequest request)
        {
            // Customers that already have the message are skipped; the new assignments are answered.
            return Run(request, context =>
            {
                // An unknown message fails before anything is staged.
                if (!context.Messages.Any(m => m.Id == request.MessageId)) return new AddMessageAssignmentsResponse { FailureInformation = "Message not found" };
                var assigned = context.MessageAssignments.Where(a => a.MessageId == request.MessageId).Select(a => a.CustomerId).ToList();
                var response = new AddMessageAssignmentsResponse { Success = true };
                foreach (var information in request.MessageAssignments)
                {
                    // Adding each customer to assigned also skips repeats within the same request.
                    // The same customer sent twice gets one assignment.
                    if (assigned.Contains(information.CustomerId)) continue;
                    assigned.Add(information.CustomerId);
                    var assignment = new MessageAssignment
                    {
                        Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id,
                        MessageId = request.MessageId,
                        CustomerId = information.CustomerId,
                        Viewed = information.Viewed,
                        LastViewed = information.LastViewed
                    };
                    context.MessageAssignments.Add(assignment);
                    // The reply echoes each new assignment with its final id, including any
                    // generated here.
                    response.NewMessageAssignments.Add(new MessageAssignmentInformation
                    {
                        Id = assignment.Id, MessageId = assignment.MessageId, CustomerId = assignment.CustomerId, Viewed = assignment.Viewed, LastViewed = assignment.LastViewed
                    });
                }
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        /// <summary>
        /// Removes this message's assignments for the customer ids in the request, ignoring the
        /// other fields of each item. Customers without an assignment are passed over without a
        /// failure.
        /// </summary>
        public DeleteMessageAssignmentsResponse DeleteMessageAssignments(DeleteMessageAssignmentsRequest request)
        {
            return Run(request, context =>
            {
                var customers = request.MessageAssignments.Select(a => a.CustomerId).ToList();
                foreach (var assignment in context.MessageAssignments.Where(a => a.MessageId == request.MessageId && customers.Contains(a.CustomerId)).ToList())
                    context.MessageAssignments.Remove(assignment);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteMessageAssignmentsResponse { Success = true };
            });
        }

        public GetMessagesByCustomerResponse GetMessagesByCustomer(GetMessagesByCustomerRequest request)
        {
            // The customer's messages to show now: enabled, permanent or within their dates on the ticket date
            // (today when none is given), for the cashier and/or scale as asked, highest priority first. A
            // message that is not shown every time is shown once: showing it marks the assignment viewed.
            return Run(request, context =>
            {
                // DateTime.MinValue means no ticket date was given. Only the date part is kept for
                // the range test below.
                var day = (request.TicketDate == DateTime.MinValue ? DateTime.Now : request.TicketDate).Date;
                var query = context.MessageAssignments.Where(a => a.CustomerId == request.CustomerId && !a.Message.IsDisabled);
                if (request.OnCashier) query = query.Where(a => a.Message.DisplayCashier);
                if (request.OnScale) query = query.Where(a => a.Message.DisplayScale);
                var now = DateTime.Now;
                // Customer names are read once and reused for every message. They become empty
                // strings when the customer is not found.
                var customer = context.Customers.Where(c => c.Id == request.CustomerId).Select(c => new { c.Company, c.FirstName, c.LastName }).FirstOrDefault();
                var response = new GetMessagesByCustomerResponse { Success = true };
                // ToList loads the ordered assignments before the loop, which then changes them. A
                // missing BeginDate or EndDate leaves that end of the range open.
                foreach (var assignment in query.OrderByDescending(a => a.Message.Priority).ThenBy(a => a.Message.Number).ToList())
                {
                    var message = assignment.Message;
                    // The date test runs in memory on date parts only. A message ending at 3 PM on
                    // the ticket day is still shown that day.
                    if (!message.IsPermanent && ((message.BeginDate.HasValue && message.BeginDate.Value.Date > day)
                                                 || (message.EndDate.HasValue && message.EndDate.Value.Date < day))) continue;
                    if (!message.IsEveryTime && assignment.Viewed) continue;
                    response.Messages.Add(new MessageInActionInformation
                    {
                        Id = assignment.Id, MessageId = message.Id, CustomerId = assignment.CustomerId, Viewed = assignment.Viewed, LastViewed = assignment.LastViewed,
                        Company = customer == null ? string.Empty : customer.Company,
                        FirstName = customer == null ? string.Empty : customer.FirstName,
                        LastName = customer == null ? string.Empty : customer.LastName,
                        ForegroundColor = message.ForegroundColor, BackgroundColor = message.BackgroundColor, IsPermanent = message.IsPermanent,
                        DisplayScale = message.DisplayScale, DisplayCashier = message.DisplayCashier, Priority = message.Priority, LastUpdate = message.LastUpdate,
                        IsEveryTime = message.IsEveryTime, Number = message.Number, Title = message.Title, Content = message.Content,
                        CategoryUdlvId = message.CategoryUdlvId,
                        Category = context.UserDefinedListValues.Where(v => v.Id == message.CategoryUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty
                    });
                    // Marking comes after the reply item is built, so the reply carries Viewed and
                    // LastViewed as they were before this showing. LastViewed takes the actual
                    // time even when a ticket date is given.
                    assignment.Viewed = true;
                    assignment.LastViewed = now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        private static List<MessageListInformation> MessageListOf(IQueryable<Message> query)
        {
            // Sorted by message number. Only list fields are projected; colors, priority and
            // display flags are left out.
            return query.OrderBy(m => m.Number)
                .Select(m => new MessageListInformation
                {
                    Id = m.Id, Title = m.Title, IsDisabled = m.IsDisabled, Content = m.Content, IsPermanent = m.IsPermanent, BeginDate = m.BeginDate, EndDate = m.EndDate
                }).ToList();
        }

        /// <summary>
        /// Returns a query, not a list, so callers can filter, count, skip and take in the
        /// database. Ties in company fall back to last and then first name. SortName repeats the
        /// company.
        /// </summary>
        private static IQueryable<MessageAssignmentDisplayInformation> MessageAssignmentsOf(IQueryable<MessageAssignment> query)
        {
            return query.OrderBy(a => a.Customer.Company).ThenBy(a => a.Customer.LastName).ThenBy(a => a.Customer.FirstName)
                .Select(a => new MessageAssignmentDisplayInformation
                {
                    Id = a.Id, MessageId = a.MessageId, CustomerId = a.CustomerId, Viewed = a.Viewed, LastViewed = a.LastViewed,
                    Company = a.Customer.Company, FirstName = a.Customer.FirstName, LastName = a.Customer.LastName,
                    SortName = a.Customer.Company
                });
        }
        #endregion
    }
}
