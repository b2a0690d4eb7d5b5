/*
 * Handles back-office work on accounts-payable checks: marking checks cleared, listing checks for
 * clearance, finding the ticket a check paid, renumbering a check, and working out which check
 * numbers a checking account has used or can use next. Each method passes Run the request and a
 * lambda over the data context. The lambda returns a response with Success set, or with a
 * FailureInformation message. Writes reach the database only when the request's BypassSave is
 * false; otherwise they stay pending in the context for the caller. Every check-number lookup and
 * test is limited to a single checking account, so the same number can appear on checks of
 * different accounts.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Check
        /// <summary>
        /// Sets Cleared to the request's value on every check whose id is in CheckIds. Ids that
        /// match no check are ignored, and an empty list changes nothing but still reports success.
        /// </summary>
        public UpdateCheckClearanceResponse UpdateCheckClearance(UpdateCheckClearanceRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.CheckIds.ToList();
                // The matching checks are loaded in full before the loop, so each one is changed
                // as an entity held by the context.
                foreach (var check in context.AccountsPayableChecks.Where(c => ids.Contains(c.Id)).ToList()) check.Cleared = request.Cleared;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCheckClearanceResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists checks in a range of whole days, ordered by check number. Void checks are left
        /// out. The list can be narrowed to one checking account, and cleared checks can be left
        /// out.
        /// </summary>
        public GetChecksByClearanceResponse GetChecksByClearance(GetChecksByClearanceRequest request)
        {
            return Run(request, context =>
            {
                // Both dates are cut to midnight and the end is moved one day on, so both days are
                // included in full. A start on day 3 at 14:00 and an end on day 5 at 09:00 select
                // checks from day 3 at midnight up to, but not including, day 6 at midnight.
                var start = request.StartDate.Date;
                var end = request.EndDate.Date.AddDays(1);
                // The enum value is cast to int in a local first, so the query compares it with
                // the integer CheckStatus column.
                var voidStatus = (int)CheckStatus.Void;
                var query = context.AccountsPayableChecks.Where(c => c.CheckDate >= start && c.CheckDate < end && c.CheckStatus != voidStatus);
                // A CheckAccountId of Guid.Empty means checks of every account.
                if (request.CheckAccountId != Guid.Empty) query = query.Where(c => c.CheckAccountId == request.CheckAccountId);
                if (!request.IncludeClearedChecks) query = query.Where(c => !c.Cleared);
                // The anonymous projection pulls only these columns, including the cashier's
                // receipt number and the account name through navigation properties, before the
                // contract objects are built in memory.
                var rows = query.OrderBy(c => c.CheckNumber).Select(c => new
                {
                    c.Id, c.CheckNumber, c.AccountsPayableCashier.ReceiptNumber, c.CheckDate, c.PayToTheOrderOf, c.CheckAccountId, c.CheckAccount.Name, c.Amount, c.Cleared
                }).ToList();
                var response = new GetChecksByClearanceResponse { Success = true };
                response.Checks = rows.Select(c => new FenlaRa.Service.Contracts.BackOffice.Information.Check.GetChecksByClearanceInformation
                {
                    Id = c.Id,
                    CheckNumber = c.CheckNumber,
                    ReceiptNumber = c.ReceiptNumber,
                    CheckDate = c.CheckDate,
                    PayToTheOrderOf = c.PayToTheOrderOf,
                    CheckingAccountId = c.CheckAccountId,
                    CheckingAccountName = c.Name,
                    Amount = c.Amount,
                    Cleared = c.Cleared
                }).ToList();
                return response;
            });
        }

        /// <summary>
        /// Follows the check's AccountsPayableCashierId to the accounts-payable line items and
        /// takes the ticket head of the first one the query returns. When several line items share
        /// that cashier, only one ticket is reported.
        /// </summary>
        public GetTicketByCheckResponse GetTicketByCheck(GetTicketByCheckRequest request)
        {
            return Run(request, context =>
            {
                // The client sends the check's own id under the name CheckAccountId.
                var check = context.AccountsPayableChecks.FirstOrDefault(c => c.Id == request.CheckAccountId);
                if (check == null) return new GetTicketByCheckResponse { FailureInformation = "Check not found" };
                var ticket = context.AccountPayableLineItems.Where(l => l.CashierId == check.AccountsPayableCashierId).Select(l => l.TicketHead).FirstOrDefault();
                if (ticket == null) return new GetTicketByCheckResponse { FailureInformation = "No ticket was paid by this check" };
                var response = new GetTicketByCheckResponse { Success = true };
                // Copies the ticket's values onto the Ticket object the new response holds.
                Mapper.Map(ticket, response.Ticket);
                return response;
            });
        }

        /// <summary>
        /// Renumbers one check. A number already held by any other check on the same checking
        /// account is refused, void checks included. The account's NextNo is moved past the new
        /// number when needed.
        /// </summary>
        public UpdateCheckNumberResponse UpdateCheckNumber(UpdateCheckNumberRequest request)
        {
            return Run(request, context =>
            {
                var check = context.AccountsPayableChecks.FirstOrDefault(c => c.Id == request.Id);
                if (check == null) return new UpdateCheckNumberResponse { FailureInformation = "Check not found" };
                if (context.AccountsPayableChecks.Any(c => c.Id != check.Id && c.CheckAccountId == check.CheckAccountId && c.CheckNumber == request.CheckNumber))
                    return new UpdateCheckNumberResponse { FailureInformation = "This check number is already in use" };
                check.CheckNumber = request.CheckNumber;
                var account = context.CheckAccounts.FirstOrDefault(a => a.Id == check.CheckAccountId);
                // NextNo only moves forward here. With NextNo 105, renumbering a check to 110
                // makes it 111, while renumbering to 90 leaves it at 105. If no account row is
                // found, this step is skipped.
                if (account != null && request.CheckNumber >= account.NextNo)
                {
                    account.NextNo = request.CheckNumber + 1;
                    account.LastUpdate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCheckNumberResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns every check number used on the account, void checks included, each number once,
        /// in ascending order.
        /// </summary>
        public GetCheckNumbersResponse GetCheckNumbers(GetCheckNumbersRequest request)
        {
            return Run(request, context => new GetCheckNumbersResponse
            {
                Success = true,
                CheckNumberList = context.AccountsPayableChecks.Where(c => c.CheckAccountId == request.CheckingAccountId).Select(c => c.CheckNumber).Distinct().OrderBy(n => n).ToList()
            });
        }

        /// <summary>
        /// Takes the requested number, or the account's NextNo when the request gives zero or less.
        /// It reports whether a non-void check holds that number, whether only void checks hold it,
        /// and the first number at or above it that no check of the account uses.
        /// </summary>
        public GetCheckNumberResponse GetCheckNumber(GetCheckNumberRequest request)
        {
            return Run(request, context =>
            {
                var account = context.CheckAccounts.FirstOrDefault(a => a.Id == request.CheckingAccountId);
                if (account == null) return new GetCheckNumberResponse { FailureInformation = "Checking account not found" };
                // All numbers and statuses for the account are loaded once, so the tests and the
                // search below run in memory.
                var used = context.AccountsPayableChecks.Where(c => c.CheckAccountId == account.Id).Select(c => new { c.CheckNumber, c.CheckStatus }).ToList();
                var number = request.CheckNumber > 0 ? request.CheckNumber : account.NextNo;
                var inUse = used.Where(c => c.CheckNumber == number).ToList();
                // Counts upward past every used number, void ones included. With checks 100, 101
                // and 103 and a candidate of 100, the result is 102. An unused candidate is
                // returned unchanged.
                var next = number;
                while (used.Any(c => c.CheckNumber == next)) next++;
                // IsVoidedCheckNumber is true only when the number is used and every check
                // carrying it is void. A number held by one void check and one live check counts
                // as in use and not as voided.
                return new GetCheckNumberResponse
                {
                    Success = true,
                    InUse = inUse.Any(c => c.CheckStatus != (int)CheckStatus.Void),
                    IsVoidedCheckNumber = inUse.Any() && inUse.All(c => c.CheckStatus == (int)CheckStatus.Void),
                    NextAvailableNumber = next
                };
            });
        }

        /// <summary>
        /// Tests whether Count consecutive numbers starting at CheckNumber are all free on the
        /// account, treating a Count below 1 as 1. When they are not, it finds the lowest start at
        /// or above CheckNumber from which that many numbers are free.
        /// </summary>
        public ValidateCheckNumberRangeResponse ValidateCheckNumberRange(ValidateCheckNumberRangeRequest request)
        {
            return Run(request, context =>
            {
                // The last number of the block: CheckNumber 500 with Count 10 gives 509, and a
                // Count of 0 gives 500 alone.
                var last = request.CheckNumber + Math.Max(request.Count, 1) - 1;
                var used = context.AccountsPayableChecks
                    .Where(c => c.CheckAccountId == request.CheckingAccountId && c.CheckNumber >= request.CheckNumber && c.CheckNumber <= last)
                    .Select(c => c.CheckNumber).OrderBy(n => n).ToList();
                var response = new ValidateCheckNumberRangeResponse { Success = true, IsValid = !used.Any() };
                if (used.Any())
                {
                    // The list is sorted, so its first entry is the lowest taken number inside the
                    // block.
                    response.CheckNumberInUse = used.First();
                    var taken = context.AccountsPayableChecks.Where(c => c.CheckAccountId == request.CheckingAccountId && c.CheckNumber >= request.CheckNumber)
                        .Select(c => c.CheckNumber).ToList();
                    // While the block starting at next holds a taken number, next jumps to one
                    // past the smallest taken number at or above it. With 500 to 509 wanted and
                    // 503 and 512 taken, next becomes 504. The block 504 to 513 holds 512, so next
                    // becomes 513, and 513 to 522 is free.
                    var next = request.CheckNumber;
                    while (Enumerable.Range(next, Math.Max(request.Count, 1)).Any(taken.Contains)) next = taken.Where(n => n >= next).Min() + 1;
                    response.NextAvailableCheckNumber = next;
                }
                else response.NextAvailableCheckNumber = request.CheckNumber;
                return response;
            });
        }
        #endregion
    }
}
