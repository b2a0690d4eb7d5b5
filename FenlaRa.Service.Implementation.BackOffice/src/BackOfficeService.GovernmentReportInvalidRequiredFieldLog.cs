/*
 * Stores and reports log entries that record which required fields of a government report were
 * invalid on a ticket. Each public method does its work inside Run with an entity context and
 * saves only when BypassSave is not set. Replacing a ticket's entries and adding one entry both
 * build the entity through GovernmentReportInvalidLogOf, which fills in a missing Id and creation
 * time. The report reads the entries in a date range, loads their tickets with an optional
 * customer and user, and nests each ticket's entries under it.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;

using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.Information;
namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GovernmentReportInvalidRequiredFieldLog
        /// <summary>
        /// Removes and adds go to the same context, so with a save both take effect in one
        /// SaveChanges; without one, the ticket's rows stay marked for deletion and the new ones
        /// stay pending.
        /// </summary>
        public UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogs( UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest request)
        {
            return Run(request, context =>
            {
                // The ticket's log becomes the given entries.
                context.GovernmentReportInvalidRequiredFieldLogs.RemoveRange(context.GovernmentReportInvalidRequiredFieldLogs.Where(l => l.TicketHeadId == request.TicketHeadId));
                // An empty collection leaves the ticket with no entries at all.
                foreach (var info in request.GovernmentReportInvalidRequiredFieldLogCollection)
                {
                    var log = GovernmentReportInvalidLogOf(info);
                    // The request's ticket overrides whatever TicketHeadId the entry carried, so
                    // every added row belongs to the ticket being replaced.
                    log.TicketHeadId = request.TicketHeadId;
                    context.GovernmentReportInvalidRequiredFieldLogs.Add(log);
                }
                // With BypassSave the changes stay pending in the context for the caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse { Success = true };
            });
        }

        public RemoveGovernmentReportInvalidRequiredFieldLogResponse RemoveGovernmentReportInvalidRequiredFieldLog(RemoveGovernmentReportInvalidRequiredFieldLogRequest request)
        {
            return Run(request, context =>
            {
                var log = context.GovernmentReportInvalidRequiredFieldLogs.FirstOrDefault(l => l.Id == request.GovernmentReportInvalidRequiredFieldLogId);
                // An unknown Id returns a failure without Success, and nothing is removed.
                if (log == null) return new RemoveGovernmentReportInvalidRequiredFieldLogResponse { FailureInformation = "Log entry not found" };
                context.GovernmentReportInvalidRequiredFieldLogs.Remove(log);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveGovernmentReportInvalidRequiredFieldLogResponse { Success = true };
            });
        }

        public RemoveGovernmentReportInvalidRequiredFieldLogsResponse RemoveGovernmentReportInvalidRequiredFieldLogs(RemoveGovernmentReportInvalidRequiredFieldLogsRequest request)
        {
            return Run(request, context =>
            {
                var logs = context.GovernmentReportInvalidRequiredFieldLogs.Where(l => l.TicketHeadId == request.TicketHeadId);
                // With RemoveAll the ticket loses every entry; without it, only entries whose
                // GovernmentReportValidationResultType equals the request's ResultType are
                // removed.
                if (!request.RemoveAll) logs = logs.Where(l => l.GovernmentReportValidationResultType == request.ResultType);
                context.GovernmentReportInvalidRequiredFieldLogs.RemoveRange(logs);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveGovernmentReportInvalidRequiredFieldLogsResponse { Success = true };
            });
        }

        public AddGovernmentReportInvalidRequiredFieldLogResponse AddGovernmentReportInvalidRequiredFieldLog(AddGovernmentReportInvalidRequiredFieldLogRequest request)
        {
            return Run(request, context =>
            {
                var info = request.GovernmentReportInvalidRequiredFieldLog;
                // The entry must name an existing required field, or a failure is returned and
                // nothing is added. Unlike the replace method, the TicketHeadId comes from the
                // entry itself.
                if (!context.GovernmentReportTemplateFieldItemRequiredFields.Any(f => f.Id == info.GovernmentReportTemplateFieldItemRequiredFieldId))
                    return new AddGovernmentReportInvalidRequiredFieldLogResponse { FailureInformation = "Required field not found" };
                context.GovernmentReportInvalidRequiredFieldLogs.Add(GovernmentReportInvalidLogOf(info));
                if (!request.BypassSave) context.SaveChanges();
                return new AddGovernmentReportInvalidRequiredFieldLogResponse { Success = true };
            });
        }

        public GetGovernmentReportInvalidRequiredFieldLogReportResponse GetGovernmentReportInvalidRequiredFieldLogReport(GetGovernmentReportInvalidRequiredFieldLogReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // The end counts as a whole day: an end at any time on day N gives midnight at the
                // start of day N+1, and the filter below is "less than" that. ReportFilter.MaxDate
                // is mapped straight to DateTime.MaxValue instead of being moved forward a day.
                var endDay = end == ReportFilter.MaxDate ? DateTime.MaxValue : end.Date.AddDays(1);
                var response = new GetGovernmentReportInvalidRequiredFieldLogReportResponse { Success = true };
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = start, EndDate = end });
                // The entries are loaded into memory once; the ticket query and the per-ticket
                // grouping below both work from this list.
                var logs = context.GovernmentReportInvalidRequiredFieldLogs.Where(l => l.DateCreated >= start && l.DateCreated < endDay).ToList();
                // Duplicate ticket ids are removed so the Contains below becomes a short list of
                // distinct ids.
                var ticketIds = logs.Select(l => l.TicketHeadId).Distinct().ToList();
                // The joins into customers and users with DefaultIfEmpty are left joins, so a
                // ticket without a customer or user is still listed. Entries whose ticket is not
                // found produce no row, because the loop below goes over tickets, not entries.
                var tickets = (from head in context.TicketHeads
                               where ticketIds.Contains(head.Id)
                               join customer in context.Customers on head.CustomerId equals customer.Id into customers
                               from customer in customers.DefaultIfEmpty()
                               join user in context.Users on head.UserId equals user.Id into users
                               from user in users.DefaultIfEmpty()
                               orderby head.TicketNumber
                               select new { head, customer, UserName = user.UserName }).ToList();
                foreach (var ticket in tickets)
                {
                    // A missing customer or user name becomes an empty string instead of null.
                    var item = new GovernmentReportInvalidRequiredFieldLogReportInformation
                    {
                        Id = ticket.head.Id, CustomerId = ticket.head.CustomerId, CustomerName = ticket.customer == null ? string.Empty : CustomerDisplayName(ticket.customer),
                        CreatedByUserId = ticket.head.UserId, UserName = ticket.UserName ?? string.Empty, HomeMenuId = ticket.head.HomeMenuId, TicketNumber = ticket.head.TicketNumber,
                        Description = ticket.head.Description, TicketHeaderStatus = (TicketHeaderStatus)ticket.head.TicketStatus, DateClosed = ticket.head.DateClosed, DateCreated = ticket.head.DateCreated
                    };
                    // Each ticket's entries come from the in-memory list, oldest first.
                    foreach (var log in logs.Where(l => l.TicketHeadId == ticket.head.Id).OrderBy(l => l.DateCreated))
                    {
                        var logInfo = new GovernmentReportInvalidRequiredFieldLogInformation();
                        Mapper.Map(log, logInfo);
                        item.LogCollection.Add(logInfo);
                    }
                    response.TicketHeadCollection.Add(item);
                }
                return response;
            });
        }

        /// <summary>
        /// Makes a new log entity from the contract object, filling in what the caller left unset.
        /// </summary>
        private static GovernmentReportInvalidRequiredFieldLog GovernmentReportInvalidLogOf(GovernmentReportInvalidRequiredFieldLogInformation info)
        {
            var log = new GovernmentReportInvalidRequiredFieldLog();
            Mapper.Map(info, log);
            // An empty Id after mapping gets a new Guid, so callers may send entries without one.
            if (log.Id == Guid.Empty) log.Id = Guid.NewGuid();
            // DateTime.MinValue means the date was never set; such an entry is stamped with the
            // local current time.
            if (log.DateCreated == DateTime.MinValue) log.DateCreated = DateTime.Now;
            return log;
        }
        #endregion
    }
}
