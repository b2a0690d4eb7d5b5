/*
 * Serves the ACH transfer screen of one checking account: it lists the checks that can still be
 * sent by ACH, filtered by date range or check-number range, reads and saves the account's
 * transfer settings, and records a transfer. SaveAchTransfer writes a log row and marks the chosen
 * checks as transferred, so those checks no longer come back from GetChecksForAchTransfer.
 * GetAchTransferLastLog returns the logs of the most recent transfer day. Both save methods leave
 * SaveChanges to the caller when the request sets BypassSave.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ACH Transfer Methods
        public GetChecksForAchTransferResponse GetChecksForAchTransfer(GetChecksForAchTransferRequest request)
        {
            return Run(request, context =>
            {
                var voidStatus = (int)CheckStatus.Void;
                // Void checks and checks already marked by an ACH transfer are left out, so a
                // check is offered for transfer only until a transfer records it.
                var query = context.AccountsPayableChecks.Where(c => c.CheckAccountId == request.CheckAccountId && c.CheckStatus != voidStatus && !c.IsAchTransfer);
                if (request.AchTransferFilter == AchTransferFilter.Date)
                {
                    var start = request.StartDate.Date;
                    // The end is the start of the day after EndDate and is compared with "<", so
                    // the whole last day counts. A Monday-to-Friday request takes checks from
                    // Monday 00:00 up to, but not including, Saturday 00:00.
                    var end = request.EndDate.Date.AddDays(1);
                    query = query.Where(c => c.CheckDate >= start && c.CheckDate < end);
                }
                else
                {
                    var first = (int)request.StartCheckNumber;
                    // An end number above int.MaxValue is clamped to int.MaxValue before the cast,
                    // so a very large end number means no upper limit.
                    var last = (int)Math.Min(request.EndCheckNumber, int.MaxValue);
                    query = query.Where(c => c.CheckNumber >= first && c.CheckNumber <= last);
                }
                // PayToId comes from the check's cashier row in the same query and becomes each
                // row's CustomerId. Rows are sorted by check number in both filter modes.
                var rows = query.OrderBy(c => c.CheckNumber).Select(c => new { Check = c, c.AccountsPayableCashier.PayToId }).ToList();
                var response = new GetChecksForAchTransferResponse { Success = true };
                foreach (var row in rows)
                {
                    var info = new FenlaRa.Service.Contracts.BackOffice.Information.Ach.AchTransferCheckInformation();
                    Mapper.Map(row.Check, info);
                    info.CustomerId = row.PayToId;
                    response.Checks.Add(info);
                }
                return response;
            });
        }

        public GetAchTransferSettingsResponse GetAchTransferSettings(GetAchTransferSettingsRequest request)
        {
            return Run(request, context =>
            {
                var settings = context.AchTransferSettings.FirstOrDefault(s => s.CheckAccountId == request.CheckAccountId);
                var response = new GetAchTransferSettingsResponse { Success = true };
                // With no saved settings, the response still returns its settings object, carrying
                // only the account id, so the caller can fill it in and save it as new.
                if (settings != null) Mapper.Map(settings, response.Settings);
                else response.Settings.CheckAccountId = request.CheckAccountId;
                return response;
            });
        }

        public GetAchTransferLastLogsResponse GetAchTransferLastLog(GetAchTransferLastLogsRequest request)
        {
            return Run(request, context =>
            {
                // Every log of the account is loaded newest first, and the newest log decides
                // which calendar day is returned. Three transfers on that day give three entries.
                // An account with no logs gets a successful, empty list.
                var logs = context.AchTransferLogs.Where(l => l.CheckAccountId == request.CheckAccountId).OrderByDescending(l => l.TransferDate).ToList();
                var response = new GetAchTransferLastLogsResponse { Success = true };
                if (!logs.Any()) return response;
                var lastDay = logs.First().TransferDate.Date;
                foreach (var log in logs.Where(l => l.TransferDate.Date == lastDay))
                {
                    var info = new FenlaRa.Service.Contracts.BackOffice.Information.Ach.AchTransferLogInformation();
                    Mapper.Map(log, info);
                    // The filter is stored as an int on the log row and is cast back to the enum
                    // here.
                    info.AchTransferFilter = (AchTransferFilter)log.AchTransferFilter;
                    response.Logs.Add(info);
                }
                return response;
            });
        }

        public SaveAchTransferSettingsResponse SaveAchTransferSettings(SaveAchTransferSettingsRequest request)
        {
            return Run(request, context =>
            {
                var info = request.AchTransferSettingsInformation;
                var settings = context.AchTransferSettings.FirstOrDefault(s => s.CheckAccountId == info.CheckAccountId);
                if (settings == null)
                {
                    // A new row keeps the id the caller sent, or gets a new one when the caller
                    // sent Guid.Empty.
                    settings = new AchTransferSetting { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                    context.AchTransferSettings.Add(settings);
                }
                // The key is saved before Mapper.Map and put back after it, so the mapping cannot
                // replace the key of a row that was found by account id.
                var id = settings.Id;
                Mapper.Map(info, settings);
                settings.Id = id;
                settings.LastUpdate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAchTransferSettingsResponse { Success = true };
            });
        }

        public SaveAchTransferResponse SaveAchTransfer(SaveAchTransferRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Log;
                var log = new AchTransferLog();
                Mapper.Map(info, log);
                if (log.Id == Guid.Empty) log.Id = Guid.NewGuid();
                log.AchTransferFilter = (int)info.AchTransferFilter;
                // A log that arrives without a user is credited to the user of the request.
                if (log.UserId == Guid.Empty) log.UserId = request.CurrentUserId;
                context.AchTransferLogs.Add(log);
                var ids = request.Checks.Select(c => c.Id).ToList();
                // Only checks found by the given ids are marked, and an unknown id is skipped.
                // Each marked check takes the log's TransferDate, and its IsAchTransfer flag keeps
                // it out of later transfer lists.
                foreach (var check in context.AccountsPayableChecks.Where(c => ids.Contains(c.Id)).ToList())
                {
                    check.IsAchTransfer = true;
                    check.AchTransferDate = log.TransferDate;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAchTransferResponse { Success = true };
            });
        }
        #endregion
    }
}
