/*
 * Saves a yard's LeadsOnline settings and transfer logs, reads back the yard's settings together
 * with its newest log, and builds a CSV report of the items on closed, non-void tickets for a yard
 * and date range. Both save methods follow one pattern: find the row, or create and add it, then
 * map the request info onto it while keeping the chosen key, and save unless BypassSave is set.
 * The report joins ticket items to their heads and customers, then turns each row into a quoted
 * line through LeadsOnlineCsvLine, with the header line first.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using System.Text;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region LeadsOnline
        public SaveLeadsOnlineSettingsResponse SaveLeadsOnlineSettings(SaveLeadsOnlineSettingsRequest request)
        {
            return Run(request, context =>
            {
                var info = request.LeadsOnlineSettings;
                // The yard is tried first, so a yard keeps a single settings row that later saves
                // update even when they send a different Id; the Id lookup runs only when no row
                // matches the yard and the sent Id is not empty.
                var setting = context.LeadsOnlineSettings.FirstOrDefault(s => s.YardId == info.YardId) ?? (info.Id == Guid.Empty ? null : context.LeadsOnlineSettings.FirstOrDefault(s => s.Id == info.Id));
                if (setting == null)
                {
                    setting = new LeadsOnlineSetting { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                    context.LeadsOnlineSettings.Add(setting);
                }
                // The key is read before the map and written back after it, so mapping info (with
                // its own Id) cannot re-key a row that was found by yard.
                var id = setting.Id;
                Mapper.Map(info, setting);
                setting.Id = id;
                // With BypassSave the changes stay pending in the context and nothing is written
                // here.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLeadsOnlineSettingsResponse { Success = true };
            });
        }

        public SaveLeadsOnlineLogResponse SaveLeadsOnlineLog(SaveLeadsOnlineLogRequest request)
        {
            return Run(request, context =>
            {
                var info = request.LeadsLog;
                // Unlike settings there is no yard lookup, so an empty or unknown Id always adds a
                // new log row.
                var log = info.Id == Guid.Empty ? null : context.LeadsOnlineLogs.FirstOrDefault(l => l.Id == info.Id);
                if (log == null)
                {
                    log = new LeadsOnlineLog { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                    context.LeadsOnlineLogs.Add(log);
                }
                var id = log.Id;
                Mapper.Map(info, log);
                log.Id = id;
                // A TransferDate left at DateTime.MinValue means unset and takes the server's
                // local time.
                if (log.TransferDate == DateTime.MinValue) log.TransferDate = DateTime.Now;
                // The user falls back from CurrentUserId to request.UserId when the former is
                // Guid.Empty.
                if (log.UserId == Guid.Empty) log.UserId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLeadsOnlineLogResponse { Success = true };
            });
        }

        public GetLeadsOnlineDataResponse GetLeadsOnlineData(GetLeadsOnlineDataRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetLeadsOnlineDataResponse { Success = true };
                var setting = context.LeadsOnlineSettings.FirstOrDefault(s => s.YardId == request.YardId);
                // With no settings row the response still carries the yard id, so the client can
                // fill in and save new settings.
                if (setting != null) Mapper.Map(setting, response.LeadsOnlineSettings);
                else response.LeadsOnlineSettings.YardId = request.YardId;
                // Only the newest log by TransferDate is returned.
                var log = context.LeadsOnlineLogs.Where(l => l.YardId == request.YardId).OrderByDescending(l => l.TransferDate).FirstOrDefault();
                if (log != null)
                {
                    Mapper.Map(log, response.LeadsLog);
                    response.LeadsLog.LeadsOnlineSettingsId = setting == null ? Guid.Empty : setting.Id;
                    // An unknown user gives an empty name, not null.
                    response.LeadsLog.TransferLogUserName = context.Users.Where(u => u.Id == log.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                }
                else response.LeadsLog.YardId = request.YardId;
                return response;
            });
        }

        public GetLeadsOnlineReportResponse GetLeadsOnlineReport(GetLeadsOnlineReportRequest request)
        {
            return Run(request, context =>
            {
                var info = request.LeadsOnlineReportInfo;
                var start = info.NewBeginDate;
                var end = info.NewEndDate;
                var voided = (int)TicketHeaderStatus.Void;
                // Both date bounds are inclusive, and open tickets (DateClosed null) are left out;
                // ordering by ticket number and then item sequence keeps each ticket's items
                // together.
                var rows = (from item in context.TicketItems
                            join head in context.TicketHeads on item.TicketHeadId equals head.Id
                            join customer in context.Customers on head.CustomerId equals customer.Id
                            where head.YardId == info.YardId && head.TicketStatus != voided && head.DateClosed != null && head.DateClosed >= start && head.DateClosed <= end
                            orderby head.TicketNumber, item.Sequence
                            select new { item, head, customer }).ToList();
                var response = new GetLeadsOnlineReportResponse { Success = true };
                // The header has 19 columns, the same count as the values in each data line below.
                response.CsvStringLineList.Add(LeadsOnlineCsvLine("TicketNumber", "Date", "FirstName", "LastName", "Company", "Address", "City", "State", "Zip", "IdNumber", "IdState", "Plate", "PlateState", "Commodity", "Quantity", "Weight", "Unit", "Price", "Amount"));
                // Exempt flags blank city, state, commodity, price and amount but keep their
                // columns, so each line still has 19 fields. Formats: quantity 12.50 becomes
                // "12.5" and 3 becomes "3"; price 1.23456 becomes "1.2346"; amount always has two
                // decimals.
                foreach (var row in rows)
                    response.CsvStringLineList.Add(LeadsOnlineCsvLine(
                        row.head.TicketNumber.ToString(), row.head.DateClosed.Value.ToString("MM/dd/yyyy HH:mm"), row.customer.FirstName, row.customer.LastName, row.customer.Company, row.customer.Address1,
                        info.IsCityExempt ? string.Empty : row.customer.City, info.IsStateExempt ? string.Empty : row.customer.State, row.customer.Zip, row.customer.IdNumber, row.customer.IdState,
                        row.head.VehiclePlate, row.head.VehicleState, info.IsCommodityExempt ? string.Empty : row.item.PrintDescription, row.item.Quantity.ToString("0.##"), row.item.NetWeight.ToString("0.##"),
                        row.item.UnitOfMeasure, info.IsPriceExempt ? string.Empty : row.item.Price.ToString("0.00##"), info.IsPriceExempt ? string.Empty : row.item.ExtendedAmount.ToString("0.00")));
                return response;
            });
        }

        /// <summary>One CSV line with its own terminator (the client writes the lines as they are).</summary>
        private static string LeadsOnlineCsvLine(params string[] values)
        {
            var line = new StringBuilder();
            for (var i = 0; i < values.Length; i++)
            {
                if (i > 0) line.Append(',');
                // Each value is quoted and inner quotes are doubled, so a"b is written as "a""b";
                // null is written as "".
                line.Append('"').Append((values[i] ?? string.Empty).Replace("\"", "\"\"")).Append('"');
            }
            // The CRLF is appended here, so callers must not add their own.
            return line.Append("\r\n").ToString();
        }
        #endregion
    }
}
