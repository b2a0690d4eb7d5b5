/*
 * Handles back-office work on checking accounts: reading one, saving one, listing them in several
 * shapes, removing a yard's unreferenced accounts along with the yard's accounting rows, and
 * reading the accounts linked to a local computer setting. Each method passes Run the request and
 * a lambda over the data context, and answers with Success or a FailureInformation message.
 * CheckingAccountPriority orders accounts within a yard, and two lookups fall back to the lowest
 * priority among a yard's enabled accounts when no account is named or matched.
 * CheckingAccountToInformation builds the full contract for an account and adds its check report
 * name. CheckingAccountConversionFactor gives the list rows a currency factor.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region CheckingAccount
        /// <summary>
        /// With an Id, the account is looked up directly, whether or not it is disabled. Without
        /// one, the yard's enabled account with the lowest priority number is chosen. A yard whose
        /// accounts are all disabled therefore gets the not-found failure.
        /// </summary>
        public GetCheckingAccountResponse GetCheckingAccount(GetCheckingAccountRequest request)
        {
            return Run(request, context =>
            {
                var account = request.Id != Guid.Empty
                    ? context.CheckAccounts.FirstOrDefault(a => a.Id == request.Id)
                    : context.CheckAccounts.Where(a => a.YardId == request.YardId && !a.IsDisabled).OrderBy(a => a.CheckingAccountPriority).FirstOrDefault();
                if (account == null) return new GetCheckingAccountResponse { FailureInformation = "Checking account not found" };
                return new GetCheckingAccountResponse { Success = true, CheckingAccount = CheckingAccountToInformation(context, account) };
            });
        }

        /// <summary>
        /// Inserts or updates one account from the request. The name must be non-blank and unique
        /// within the yard. A new account takes the request's Id, or a fresh one when that is
        /// empty. It starts at check number 1 with one report copy.
        /// </summary>
        public SaveCheckingAccountResponse SaveCheckingAccount(SaveCheckingAccountRequest request)
        {
            return Run(request, context =>
            {
                var info = request.CheckingAccount;
                if (string.IsNullOrWhiteSpace(info.Name)) return new SaveCheckingAccountResponse { FailureInformation = "A checking account needs a name" };
                // Uniqueness is tested against the incoming YardId, so an account moved to another
                // yard is checked against that yard's names.
                if (context.CheckAccounts.Any(a => a.Id != info.Id && a.YardId == info.YardId && a.Name == info.Name))
                    return new SaveCheckingAccountResponse { FailureInformation = "A checking account with this name already exists" };
                var account = context.CheckAccounts.FirstOrDefault(a => a.Id == info.Id);
                if (account == null)
                {
                    account = new CheckAccount { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, NextNo = 1, ReportPrintCopies = 1 };
                    // The nullable Max gives null for a yard with no accounts, so the first
                    // account gets priority 1. With priorities 1, 2 and 5 present, a new account
                    // gets 6. Its report list sequence starts at the same value.
                    account.CheckingAccountPriority = (context.CheckAccounts.Where(a => a.YardId == info.YardId).Select(a => (int?)a.CheckingAccountPriority).Max() ?? 0) + 1;
                    account.CheckReportListSequence = account.CheckingAccountPriority;
                    context.CheckAccounts.Add(account);
                }
                // These fields are overwritten from the request on every save, for new and
                // existing accounts alike.
                account.YardId = info.YardId;
                account.Name = info.Name;
                account.Description = info.Description;
                account.GlAccountUdlvId = info.GlAccountUdlvId;
                account.RouteNo = info.RouteNo;
                account.AcctNo = info.AcctNo;
                account.CurrencyId = info.CurrencyId;
                account.PosiPay = info.PosiPay;
                account.AllowAchTransfer = info.AllowAchTransfer;
                account.IsDisabled = info.IsDisabled;
                account.CheckNoChanges = info.CheckNoChanges;
                account.CheckReportPrintIsPdf = info.CheckReportPrintIsPdf;
                account.CheckReportFormId = info.CheckReportFormId;
                account.BankName = info.BankName;
                // These four change only when the request gives a positive value. Zero keeps the
                // stored value, or the defaults set above for a new account.
                if (info.NextNo > 0) account.NextNo = info.NextNo;
                if (info.CheckingAccountPriority > 0) account.CheckingAccountPriority = info.CheckingAccountPriority;
                if (info.ReportPrintCopies > 0) account.ReportPrintCopies = info.ReportPrintCopies;
                if (info.CheckReportListSequence > 0) account.CheckReportListSequence = info.CheckReportListSequence;
                account.LastUpdate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCheckingAccountResponse { Success = true };
            });
        }

        /// <summary>
        /// Each filter applies only when given: an account Id, the yards from YardIds plus YardId,
        /// and a currency. With no filter, every account is listed, disabled ones included. ToList
        /// makes a new list, so adding YardId does not change the request.
        /// </summary>
        public GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardIds.ToList();
                if (request.YardId != Guid.Empty) yards.Add(request.YardId);
                var query = context.CheckAccounts.AsQueryable();
                if (request.Id != Guid.Empty) query = query.Where(a => a.Id == request.Id);
                if (yards.Count > 0) query = query.Where(a => yards.Contains(a.YardId));
                // A CurrencyId that is null or Guid.Empty means no currency filter.
                if (request.CurrencyId.HasValue && request.CurrencyId.Value != Guid.Empty) query = query.Where(a => a.CurrencyId == request.CurrencyId);
                var response = new GetCheckingAccountListResponse { Success = true };
                foreach (var account in query.OrderBy(a => a.CheckingAccountPriority).ThenBy(a => a.Name).ToList())
                {
                    // The currency description and the conversion factor are each looked up with a
                    // separate query per account.
                    var currency = account.CurrencyId.HasValue ? context.Currencies.FirstOrDefault(c => c.Id == account.CurrencyId.Value) : null;
                    response.CheckingAccounts.Add(new CheckingAccountListInformation
                    {
                        Id = account.Id,
                        Name = account.Name,
                        Description = account.Description,
                        YardId = account.YardId,
                        PriorityNumber = account.CheckingAccountPriority,
                        IsDisabled = account.IsDisabled,
                        NextNo = account.NextNo,
                        PosiPay = account.PosiPay,
                        CurrencyId = account.CurrencyId,
                        CurrencyDescription = currency != null ? currency.Description : string.Empty,
                        CurrencyConversionFactor = CheckingAccountConversionFactor(context, account)
                    });
                }
                // The edit screen reads the list as the priorities the listed accounts already take.
                response.UsedCheckNumberList = response.CheckingAccounts.Select(a => a.PriorityNumber).Distinct().OrderBy(n => n).ToList();
                // UsedCheckNumber is the count of distinct priority numbers. Accounts with
                // priorities 1, 1 and 3 give the list 1, 3 and a count of 2.
                response.UsedCheckNumber = response.UsedCheckNumberList.Count;
                return response;
            });
        }

        /// <summary>
        /// Returns the accounts of one yard, or of all yards when YardId is empty, disabled ones
        /// included, ordered by name. Each is shaped as a user-defined list entry with the account
        /// name in CodeMast.
        /// </summary>
        public GetCheckingAccountShortListResponse GetCheckingAccountShortList(GetCheckingAccountShortListRequest request)
        {
            return Run(request, context =>
            {
                var accounts = context.CheckAccounts.Where(a => request.YardId == Guid.Empty || a.YardId == request.YardId).OrderBy(a => a.Name).ToList();
                return new GetCheckingAccountShortListResponse
                {
                    Success = true,
                    CheckingAccounts = accounts.Select(a => new UserDefinedListInformation { Id = a.Id, CodeMast = a.Name, IsDisabled = a.IsDisabled, LastUpdate = a.LastUpdate }).ToList()
                };
            });
        }

        /// <summary>
        /// Picks the yard's enabled account with exactly the requested priority, or the
        /// lowest-priority enabled account when none matches. If several share the requested
        /// priority, the first one the query returns is used.
        /// </summary>
        public GetCheckingAccountBySequenceResponse GetCheckingAccountBySequence(GetCheckingAccountBySequenceRequest request)
        {
            return Run(request, context =>
            {
                var accounts = context.CheckAccounts.Where(a => a.YardId == request.YardId && !a.IsDisabled);
                var account = accounts.FirstOrDefault(a => a.CheckingAccountPriority == request.CheckingAccountPriorityNumber)
                              ?? accounts.OrderBy(a => a.CheckingAccountPriority).FirstOrDefault();
                if (account == null) return new GetCheckingAccountBySequenceResponse { FailureInformation = "No checking account for this yard" };
                return new GetCheckingAccountBySequenceResponse { Success = true, CheckingAccount = CheckingAccountToInformation(context, account) };
            });
        }

        /// <summary>
        /// With LoadAll, every account of every yard is returned, disabled ones included, and
        /// YardId is ignored. Otherwise only enabled accounts are returned, narrowed to YardId when
        /// one is given.
        /// </summary>
        public GetCheckingAccountsResponse GetCheckingAccounts(GetCheckingAccountsRequest request)
        {
            return Run(request, context =>
            {
                var query = context.CheckAccounts.AsQueryable();
                if (!request.LoadAll)
                {
                    query = query.Where(a => !a.IsDisabled);
                    if (request.YardId != Guid.Empty) query = query.Where(a => a.YardId == request.YardId);
                }
                // ToList runs the query first, so CheckingAccountToInformation, which queries the
                // context itself, then runs in memory once per account.
                return new GetCheckingAccountsResponse
                {
                    Success = true,
                    CheckingAccounts = query.OrderBy(a => a.CheckingAccountPriority).ThenBy(a => a.Name).ToList().Select(a => CheckingAccountToInformation(context, a)).ToList()
                };
            });
        }

        /// <summary>
        /// Clears a yard's accounting setup. Each of the yard's checking accounts that no check
        /// references is removed, along with its settings links and ACH transfer settings. Accounts
        /// that checks still reference are kept. Then all of the yard's general ledger account
        /// numbers, general ledger vendors and accounting parameters are removed.
        /// </summary>
        public DeleteYardOrphansResponse DeleteYardOrphans(DeleteYardOrphansRequest request)
        {
            return Run(request, context =>
            {
                var yardId = request.YardId;
                // The ids of accounts that any check references, in any yard, are loaded once for
                // the loop below.
                var usedAccounts = context.AccountsPayableChecks.Select(c => c.CheckAccountId).Distinct().ToList();
                foreach (var account in context.CheckAccounts.Where(a => a.YardId == yardId).ToList())
                {
                    if (usedAccounts.Contains(account.Id)) continue;
                    context.SettingsCheckAccountXLinks.RemoveRange(context.SettingsCheckAccountXLinks.Where(x => x.CheckAccountId == account.Id).ToList());
                    context.AchTransferSettings.RemoveRange(context.AchTransferSettings.Where(x => x.CheckAccountId == account.Id).ToList());
                    context.CheckAccounts.Remove(account);
                }
                context.GeneralLedgerAccountNumbers.RemoveRange(context.GeneralLedgerAccountNumbers.Where(g => g.YardId == yardId).ToList());
                context.GeneralLedgerVendors.RemoveRange(context.GeneralLedgerVendors.Where(g => g.YardId == yardId).ToList());
                context.AccountingParameters.RemoveRange(context.AccountingParameters.Where(g => g.YardId == yardId).ToList());
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteYardOrphansResponse { Success = true };
            });
        }

        /// <summary>
        /// Builds full contracts for the listed account ids, ordered by name. Ids with no account
        /// are left out.
        /// </summary>
        public GetCheckingAccountListByIdsResponse GetCheckingAccountListByIds(GetCheckingAccountListByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.CheckingAccountIds.ToList();
                return new GetCheckingAccountListByIdsResponse
                {
                    Success = true,
                    CheckingAccountsInformation = context.CheckAccounts.Where(a => ids.Contains(a.Id)).OrderBy(a => a.Name).ToList().Select(a => CheckingAccountToInformation(context, a)).ToList()
                };
            });
        }

        /// <summary>
        /// Lists the links of one local computer setting to checking accounts, with each link's
        /// check report printer and PdfToJpegger value.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.GetLocalComputerSettingsCheckingAccountCollectionResponse GetLocalComputerSettingsCheckingAccountCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.GetLocalComputerSettingsCheckingAccountCollectionRequest request)
        {
            return Run(request, context =>
            {
                // Projecting through the CheckAccount navigation brings each account's name and
                // yard back in the same query as the links.
                var links = context.SettingsCheckAccountXLinks.Where(x => x.SettingsId == request.SettingId)
                    .Select(x => new { x.CheckAccountId, x.SettingsId, x.CheckReportPrinter, x.PdfToJpegger, x.CheckAccount.Name, x.CheckAccount.YardId }).ToList();
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.GetLocalComputerSettingsCheckingAccountCollectionResponse { Success = true };
                response.InformationCollection = links.Select(x => new FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings.SettingCheckingAccountInformation
                {
                    CheckingAccountId = x.CheckAccountId,
                    SettingsId = x.SettingsId,
                    Name = x.Name,
                    YardId = x.YardId,
                    PrinterName = x.CheckReportPrinter,
                    SavePdfToJpegger = x.PdfToJpegger
                }).ToList();
                return response;
            });
        }
        #endregion

        #region CheckingAccount helpers
        /// <summary>
        /// Copies the account's values onto a new contract with Mapper. CheckReportName is then
        /// filled from the report that CheckReportFormId points at. It is left empty when no form
        /// is set or no report has that id.
        /// </summary>
        private static CheckingAccountInformation CheckingAccountToInformation(FenlaRaEntities context, CheckAccount account)
        {
            var info = new CheckingAccountInformation();
            Mapper.Map(account, info);
            info.CheckReportName = account.CheckReportFormId.HasValue
                ? context.Reports.Where(r => r.Id == account.CheckReportFormId.Value).Select(r => r.Name).FirstOrDefault() ?? string.Empty
                : string.Empty;
            return info;
        }

        /// <summary>The factor from the account's currency to the yard's base currency; 1 where none is set.</summary>
        private static decimal CheckingAccountConversionFactor(FenlaRaEntities context, CheckAccount account)
        {
            // The first conversion row the query returns for the account's currency is used. A
            // zero or missing factor gives 1, so this helper never returns 0.
            if (!account.CurrencyId.HasValue) return 1m;
            var factor = context.CurrencyConversions.Where(c => c.ConvertedCurrencyId == account.CurrencyId.Value).Select(c => (decimal?)c.ConversionFactor).FirstOrDefault();
            return factor.HasValue && factor.Value != 0 ? factor.Value : 1m;
        }
        #endregion
    }
}
