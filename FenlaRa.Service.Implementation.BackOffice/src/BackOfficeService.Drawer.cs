/*
 * Handles cash drawers. A Drawer is a till at a yard, and its CashDrawer rows are sessions;
 * DrawerOpenCashDrawer takes the newest session without DateClosed as the open one. SaveDrawer
 * opens a first session when the status is Open. CloseOutDrawer records the counted cash, closes
 * the session and starts the next one with that cash. SaveAddRemoveCash moves the CashAdded and
 * CashRemoved totals. Every change recomputes CashinDrawer through DrawerBalance. Reads project
 * rows through the DrawerTo… helpers, and writes call SaveChanges unless BypassSave is set.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Drawer
        public SearchDrawerListResponse SearchDrawerList(SearchDrawerListRequest request)
        {
            return Run(request, context =>
            {
                // YardList must not be null, because Select throws on a null source. An empty list
                // means all yards in DrawerQuery.
                var yards = request.YardList.Select(y => y.Id).ToList();
                var query = DrawerQuery(context, yards, request.IncludeInactive);
                if (!string.IsNullOrEmpty(request.SearchText))
                    query = query.Where(d => d.DrawerName.Contains(request.SearchText) || d.DrawerDescription.Contains(request.SearchText));
                return new SearchDrawerListResponse { Success = true, DrawerList = DrawerToListInformation(context, query.ToList()) };
            });
        }

        public AutoCompleteSuggestionsResponse GetDrawerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // Only enabled drawers are offered. A name used by drawers in several yards
                // appears once, and Take caps the count at MaxReturn.
                foreach (var name in context.Drawers.Where(d => !d.IsDisabled && d.DrawerName.StartsWith(text)).OrderBy(d => d.DrawerName)
                    .Select(d => d.DrawerName).Distinct().Take(request.MaxReturn).ToList())
                    response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = name });
                return response;
            });
        }

        public GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardList.Select(y => y.Id).ToList();
                var query = DrawerQuery(context, yards, request.IncludeInactive);
                // Drawers with no currency of their own are kept alongside those whose currency
                // matches the request.
                if (request.CurrencyId.HasValue && request.CurrencyId.Value != Guid.Empty)
                    query = query.Where(d => d.CurrencyId == null || d.CurrencyId == request.CurrencyId.Value);
                var list = DrawerToListInformation(context, query.ToList());
                // This filter runs in memory after projection, because CashDrawerId and the status
                // are filled in there. A drawer is kept only if it has an open session and its
                // stored status is Open.
                if (request.OpenDrawerOnly)
                    list = list.Where(d => d.CashDrawerId != Guid.Empty && d.CurrentDrawerStatus == DrawerStatusType.Open).ToList();
                return new GetDrawerListResponse { Success = true, DrawerList = list };
            });
        }

        public GetDrawerComboListsResponse GetDrawerComboLists(GetDrawerComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetDrawerComboListsResponse { Success = true };
                // ToList ends the database query, so the projection into the contract types runs
                // in memory.
                response.DrawerTypes = context.DrawerTypes.OrderBy(t => t.EnumValue).ToList()
                    .Select(t => new DrawerTypeListInformation { Id = t.Id, DrawerType = t.DrawerType1 }).ToList();
                response.YardList = context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.YardName).ToList()
                    .Select(y => new YardListInformation { Id = y.Id, Name = y.YardName, City = y.City, State = y.State, Zip = y.Zip, Phone = y.Phone, Latitude = y.Latitude, Longitude = y.Longitude }).ToList();
                return response;
            });
        }

        public GetDrawerResponse GetDrawer(GetDrawerRequest request)
        {
            return Run(request, context =>
            {
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == request.Id);
                if (drawer == null) return new GetDrawerResponse { FailureInformation = "Drawer not found" };
                return new GetDrawerResponse { Success = true, Drawer = DrawerToInformation(context, drawer) };
            });
        }

        public GetCloseOutDrawerResponse GetCloseOutDrawer(GetCloseOutDrawerRequest request)
        {
            return Run(request, context =>
            {
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == request.Id);
                if (drawer == null) return new GetCloseOutDrawerResponse { FailureInformation = "Drawer not found" };
                // A close-out screen needs a session, so a drawer without an open one is refused.
                var cashDrawer = DrawerOpenCashDrawer(context, drawer.Id);
                if (cashDrawer == null) return new GetCloseOutDrawerResponse { FailureInformation = "The drawer is not open" };
                var response = new GetCloseOutDrawerResponse { Success = true, Drawer = DrawerToInformation(context, drawer), CashDrawer = DrawerToCashInformation(context, cashDrawer) };

                // The payments of this session are loaded once, and each total below is summed in
                // memory. A method with no payments sums to 0.
                var payments = context.AccountsPayableCashiers.Where(c => c.CashDrawerId == cashDrawer.Id)
                    .Select(c => new { c.PaymentMethod, c.AmountPaid, c.CashRemainderPaid, c.PaymentMethodDeduction }).ToList();
                Func<PaymentMethod, decimal> sum = m => payments.Where(p => p.PaymentMethod == (int)m).Sum(p => p.AmountPaid);
                var totals = response.CashDrawerPayments;
                // Cash payments come from the session's stored CashPayements total, not from the
                // payment rows.
                totals.CashPayments = cashDrawer.CashPayements;
                totals.InvoicePayments = sum(PaymentMethod.Invoice);
                totals.EzCashPayments = sum(PaymentMethod.EZCash);
                totals.CheckPayments = sum(PaymentMethod.Check);
                totals.WriteOffs = sum(PaymentMethod.WriteOff);
                totals.CreditCardPayments = sum(PaymentMethod.CreditCard);
                // Deductions are summed over all payments, whatever their method.
                totals.PaymentMethodDeductions = payments.Sum(p => p.PaymentMethodDeduction);
                return response;
            });
        }

        public CloseOutDrawerResponse CloseOutDrawer(CloseOutDrawerRequest request)
        {
            return Run(request, context =>
            {
                // The session is found by the Id inside the request's CashDrawer; a session that
                // is already closed cannot be closed twice.
                var cashDrawer = context.CashDrawers.FirstOrDefault(c => c.Id == request.CashDrawer.Id);
                if (cashDrawer == null) return new CloseOutDrawerResponse { FailureInformation = "Cash drawer not found" };
                if (cashDrawer.DateClosed.HasValue) return new CloseOutDrawerResponse { FailureInformation = "The drawer has already been closed" };

                // As the close-out screen has them: the ending balance is what the drawer should hold, the cash in
                // drawer what was counted (the denominations' counts, else the total sent), over or short their difference.
                var counted = request.Denominations.Any(d => d.Count != 0) ? request.Denominations.Sum(d => d.Factor * d.Count) : request.CashDrawer.CashinDrawer;
                // Example: beginning 100, added 20, removed 10 and payments 30 give an ending
                // balance of 80, so a count of 70 is recorded as −10 over or short.
                cashDrawer.EndingBalance = DrawerBalance(cashDrawer);
                cashDrawer.CashinDrawer = counted;
                cashDrawer.CashOverorShort = counted - cashDrawer.EndingBalance;
                // There is one count row per session and denomination. An existing row is reused,
                // so repeated previews overwrite EndingCount instead of adding rows.
                foreach (var denomination in request.Denominations)
                {
                    var denominationId = DrawerDenominationId(denomination);
                    var count = context.CashDrawerCounts.FirstOrDefault(c => c.CashDrawerId == cashDrawer.Id && c.DenominationId == denominationId);
                    if (count == null)
                    {
                        count = new CashDrawerCount { Id = Guid.NewGuid(), CashDrawerId = cashDrawer.Id, DenominationId = denominationId };
                        context.CashDrawerCounts.Add(count);
                    }
                    count.EndingCount = denomination.Count;
                }
                // A preview stores the balance, the count and the denomination figures but leaves
                // the session open, so it can be run again.
                if (request.IsPreview)
                {
                    if (!request.BypassSave) context.SaveChanges();
                    return new CloseOutDrawerResponse { Success = true };
                }

                // One timestamp closes this session and opens the next, so the two sessions leave
                // no gap.
                var now = DateTime.Now;
                cashDrawer.DateClosed = now;
                // An empty current user is stored as null.
                cashDrawer.CloseOutUserId = request.CurrentUserId == Guid.Empty ? null : request.CurrentUserId;
                // The next session begins with the counted cash and keeps the same user, so the
                // till carries on from its physical count.
                var next = new CashDrawer
                {
                    Id = Guid.NewGuid(),
                    DrawerId = cashDrawer.DrawerId,
                    BeginingBalance = counted,
                    CashinDrawer = counted,
                    DateOpen = now,
                    UserId = cashDrawer.UserId
                };
                context.CashDrawers.Add(next);
                // The same denomination counts become the new session's BeginningCount rows.
                foreach (var denomination in request.Denominations)
                    context.CashDrawerCounts.Add(new CashDrawerCount
                    {
                        Id = Guid.NewGuid(),
                        CashDrawerId = next.Id,
                        DenominationId = DrawerDenominationId(denomination),
                        BeginningCount = denomination.Count
                    });
                if (!request.BypassSave) context.SaveChanges();
                return new CloseOutDrawerResponse { Success = true };
            });
        }

        public GetDenominationsResponse GetDenominations(GetDenominationsRequest request)
        {
            return Run(request, context =>
            {
                // Denominations are sorted from highest Factor down, and Id and DenominationId
                // both carry d.Id, which DrawerDenominationId relies on.
                var list = context.Denominations.Where(d => d.CurrencyId == request.CurrencyId).OrderByDescending(d => d.Factor).ToList()
                    .Select(d => new DenominationInformation { Id = d.Id, DenominationId = d.Id, CurrencyId = d.CurrencyId, Description = d.Description, Factor = d.Factor }).ToList();
                return new GetDenominationsResponse { Success = true, DenominationList = list };
            });
        }

        public SaveDrawerResponse SaveDrawer(SaveDrawerRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Drawer;
                // Names must be unique within a yard; the drawer's own Id is excluded so that it
                // can be saved again.
                if (string.IsNullOrWhiteSpace(info.DrawerName)) return new SaveDrawerResponse { FailureInformation = "A drawer needs a name" };
                if (context.Drawers.Any(d => d.Id != info.Id && d.YardId == info.YardId && d.DrawerName == info.DrawerName))
                    return new SaveDrawerResponse { FailureInformation = "A drawer with this name already exists" };
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == info.Id);
                var isNew = drawer == null;
                if (isNew)
                {
                    // An empty incoming Id gets a new Guid.
                    drawer = new Drawer { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                    context.Drawers.Add(drawer);
                }
                drawer.DrawerTypeId = info.DrawerTypeId;
                drawer.DrawerName = info.DrawerName;
                drawer.DrawerDescription = info.DrawerDescription;
                drawer.DeviceId = info.DeviceId;
                drawer.LastAtmSequence = info.LastAtmSequence;
                drawer.Logable = info.Logable;
                drawer.YardId = info.YardId;
                drawer.CurrencyId = info.CurrencyId;
                drawer.IsMultiUser = info.IsMultiUser;
                drawer.IsDisabled = info.IsDisabled;
                // The status enum is stored as its int value.
                drawer.CurrentDrawerStatus = (int)info.CurrentDrawerStatus;
                // A new drawer cannot have a session yet, so the lookup is skipped.
                var cashDrawer = isNew ? null : DrawerOpenCashDrawer(context, drawer.Id);
                // Setting the status to Open on a drawer with no open session starts one, with
                // CashinDrawer equal to the beginning balance and no user assigned.
                if (cashDrawer == null && info.CurrentDrawerStatus == DrawerStatusType.Open)
                    context.CashDrawers.Add(new CashDrawer
                    {
                        Id = Guid.NewGuid(),
                        DrawerId = drawer.Id,
                        BeginingBalance = info.BeginingBalance,
                        CashinDrawer = info.BeginingBalance,
                        DateOpen = DateTime.Now
                    });
                else if (cashDrawer != null && cashDrawer.BeginingBalance != info.BeginingBalance && !context.AccountsPayableCashiers.Any(c => c.CashDrawerId == cashDrawer.Id))
                {
                    cashDrawer.BeginingBalance = info.BeginingBalance;
                    cashDrawer.CashinDrawer = DrawerBalance(cashDrawer);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveDrawerResponse { Success = true };
            });
        }

        public DeleteDrawerResponse DeleteDrawer(DeleteDrawerRequest request)
        {
            return Run(request, context =>
            {
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == request.Id);
                if (drawer == null) return new DeleteDrawerResponse { FailureInformation = "Drawer not found" };
                // The Ids are cast to Guid? so that Contains can be compared with the nullable
                // CashDrawerId columns below.
                var cashDrawerIds = context.CashDrawers.Where(c => c.DrawerId == drawer.Id).Select(c => (Guid?)c.Id).ToList();
                // A drawer whose sessions hold any payment or added or removed cash is only
                // disabled, which keeps that history.
                if (context.AccountsPayableCashiers.Any(c => cashDrawerIds.Contains(c.CashDrawerId)) || context.AddRemoveCashes.Any(a => cashDrawerIds.Contains(a.CashDrawerId)))
                {
                    drawer.IsDisabled = true;
                }
                else
                {
                    // Otherwise each session's count rows are removed before the session itself,
                    // and the drawer is removed last.
                    foreach (var cashDrawer in context.CashDrawers.Where(c => c.DrawerId == drawer.Id).ToList())
                    {
                        context.CashDrawerCounts.RemoveRange(context.CashDrawerCounts.Where(c => c.CashDrawerId == cashDrawer.Id).ToList());
                        context.CashDrawers.Remove(cashDrawer);
                    }
                    context.Drawers.Remove(drawer);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteDrawerResponse { Success = true };
            });
        }

        public ChangeDrawerResponse ChangeDrawer(ChangeDrawerRequest request)
        {
            return Run(request, context =>
            {
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == request.DrawerId);
                if (drawer == null) return new ChangeDrawerResponse { FailureInformation = "Drawer not found" };
                // A session given by Id must belong to this drawer; with no Id the drawer's newest
                // open session is used.
                var cashDrawer = request.CashDrawerId != Guid.Empty
                    ? context.CashDrawers.FirstOrDefault(c => c.Id == request.CashDrawerId && c.DrawerId == drawer.Id)
                    : DrawerOpenCashDrawer(context, drawer.Id);
                if (cashDrawer == null || cashDrawer.DateClosed.HasValue) return new ChangeDrawerResponse { FailureInformation = "The drawer is not open" };
                // A single-user drawer held by another user is refused. A session with no user can
                // be claimed, and multi-user drawers never get a UserId here.
                if (!drawer.IsMultiUser && cashDrawer.UserId.HasValue && cashDrawer.UserId != request.UserId)
                    return new ChangeDrawerResponse { FailureInformation = "The drawer is in use by another user" };
                if (!drawer.IsMultiUser) cashDrawer.UserId = request.UserId;
                if (!request.BypassSave) context.SaveChanges();
                return new ChangeDrawerResponse { Success = true };
            });
        }

        public SaveAddRemoveCashResponse SaveAddRemoveCash(SaveAddRemoveCashRequest request)
        {
            return Run(request, context =>
            {
                // The next receipt number is the stored maximum plus one, or 1 when there are no
                // rows. It is computed once, before the loop.
                var receipt = (context.AddRemoveCashes.Select(a => (long?)a.ReceiptNumber).Max() ?? 0) + 1;
                foreach (var info in request.AddRemoveCash)
                {
                    var cashDrawer = context.CashDrawers.FirstOrDefault(c => c.Id == info.CashDrawerId);
                    // An unknown session returns before the SaveChanges at the end of the method
                    // is reached.
                    if (cashDrawer == null) return new SaveAddRemoveCashResponse { FailureInformation = "Cash drawer not found" };
                    var row = context.AddRemoveCashes.FirstOrDefault(a => a.Id == info.Id);
                    if (row == null)
                    {
                        // A new row keeps a non-zero ReceiptNumber that is sent with it; otherwise
                        // it takes the computed number.
                        row = new AddRemoveCash { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, ReceiptNumber = info.ReceiptNumber != 0 ? info.ReceiptNumber : receipt };
                        context.AddRemoveCashes.Add(row);
                    }
                    else
                    {
                        var old = context.CashDrawers.FirstOrDefault(c => c.Id == row.CashDrawerId);
                        // Editing a row first takes its old amount back off its old session.
                        // Example: an old removal of 50 lowers CashRemoved by 50 there before the
                        // new figures are applied.
                        if (old != null) DrawerApplyAddRemove(old, row.IsAdded, -Math.Abs(row.Amount));
                    }
                    row.CashDrawerId = cashDrawer.Id;
                    row.Date = info.Date;
                    row.TransactionType = (int)info.TransactionType;
                    row.Payee = info.Payee;
                    // The amount is stored as a positive figure, and its direction is carried by
                    // IsAdded.
                    row.Amount = Math.Abs(info.Amount);
                    row.TransactionId = info.TransactionId;
                    row.IsAdded = info.IsAdded;
                    // An empty UserId falls back to the user making the request.
                    row.UserId = info.UserId != Guid.Empty ? info.UserId : request.CurrentUserId;
                    row.AddRemoveReasonUdlvId = info.AddRemoveReasonUdlvId;
                    // The row's amount is then added to the current session's added or removed
                    // total, and CashinDrawer is recomputed there.
                    DrawerApplyAddRemove(cashDrawer, row.IsAdded, row.Amount);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAddRemoveCashResponse { Success = true };
            });
        }

        public GetAddRemoveCashListResponse GetAddRemoveCashList(GetAddRemoveCashListRequest request)
        {
            return Run(request, context =>
            {
                // An empty YardId returns rows from every yard, newest first.
                var rows = context.AddRemoveCashes.Where(a => request.YardId == Guid.Empty || a.CashDrawer.Drawer.YardId == request.YardId)
                    .OrderByDescending(a => a.Date).ToList();
                return new GetAddRemoveCashListResponse { Success = true, AddRemoveCashList = rows.Select(a => DrawerToAddRemoveInformation(context, a)).ToList() };
            });
        }

        public GetAddRemoveCashTransactionResponse GetAddRemoveCashTransaction(GetAddRemoveCashTransactionRequest request)
        {
            return Run(request, context =>
            {
                // Ordering by IsAdded puts removals (false) before additions (true).
                var rows = context.AddRemoveCashes.Where(a => a.TransactionId == request.TrancasctionId).OrderBy(a => a.IsAdded).ToList();
                if (!rows.Any()) return new GetAddRemoveCashTransactionResponse { FailureInformation = "Transaction not found" };
                return new GetAddRemoveCashTransactionResponse { Success = true, AddRemoveCash = rows.Select(a => DrawerToAddRemoveInformation(context, a)).ToList() };
            });
        }

        public GetDrawersByYardResponse GetDrawersByYard(GetDrawersByYardRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.YardIds.ToList();
                // The single YardId is added to a copy of YardIds only when it is set. If the
                // combined list is empty, every yard is included.
                if (request.YardId != Guid.Empty) yards.Add(request.YardId);
                var query = DrawerQuery(context, yards, request.IncludeInactive);
                // A negative DrawerStatus means no status filter.
                if (request.DrawerStatus >= 0) query = query.Where(d => d.CurrentDrawerStatus == request.DrawerStatus);
                return new GetDrawersByYardResponse { Success = true, DrawerList = DrawerToListInformation(context, query.ToList()) };
            });
        }

        public GetCashDrawerByDrawerResponse GetCashDrawerByDrawer(GetCashDrawerByDrawerRequest request)
        {
            return Run(request, context =>
            {
                // A MinValue end date means no upper bound. Otherwise the bound is midnight after
                // the end date, so all of that day is included: an EndDate at 10:30 gives the
                // following day at 00:00 as an exclusive bound.
                var end = request.EndDate == DateTime.MinValue ? DateTime.MaxValue : request.EndDate.Date.AddDays(1);
                var start = request.StartDate.Date;
                var rows = context.CashDrawers.Where(c => c.DrawerId == request.DrawerId && c.DateOpen >= start && c.DateOpen < end)
                    .OrderByDescending(c => c.DateOpen).ToList();
                return new GetCashDrawerByDrawerResponse { Success = true, CashDrawerList = rows.Select(c => DrawerToCashInformation(context, c)).ToList() };
            });
        }

        public GetDenominationCountResponse GetDenominationCount(GetDenominationCountRequest request)
        {
            return Run(request, context =>
            {
                var counts = context.CashDrawerCounts.Where(c => c.CashDrawerId == request.CashDrawerId).ToList();
                var response = new GetDenominationCountResponse { Success = true };
                // One line is returned for each requested denomination, with the stored
                // EndingCount or 0 when the session has no count for it.
                foreach (var denomination in request.DenominationList)
                {
                    var denominationId = DrawerDenominationId(denomination);
                    var count = counts.FirstOrDefault(c => c.DenominationId == denominationId);
                    response.DenominationList.Add(new DenominationInformation
                    {
                        Id = denomination.Id,
                        DenominationId = denominationId,
                        CurrencyId = denomination.CurrencyId,
                        Description = denomination.Description,
                        Factor = denomination.Factor,
                        Count = count == null ? 0 : count.EndingCount
                    });
                }
                return response;
            });
        }

        public CheckCashDrawerStatusResponse CheckCashDrawerStatus(CheckCashDrawerStatusRequest request)
        {
            return Run(request, context =>
            {
                var cashDrawer = context.CashDrawers.FirstOrDefault(c => c.Id == request.CashDrawerId);
                if (cashDrawer == null) return new CheckCashDrawerStatusResponse { FailureInformation = "Cash drawer not found" };
                // A session counts as open only if its drawer is enabled, the drawer's status is
                // Open, and the session has no DateClosed.
                var drawerOpen = context.Drawers.Any(d => d.Id == cashDrawer.DrawerId && !d.IsDisabled && d.CurrentDrawerStatus == (int)DrawerStatusType.Open);
                return new CheckCashDrawerStatusResponse { Success = true, IsOpen = drawerOpen && !cashDrawer.DateClosed.HasValue };
            });
        }

        public GetDrawerListByIdsResponse GetDrawerListByIds(GetDrawerListByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.DrawerIds.ToList();
                return new GetDrawerListByIdsResponse { Success = true, DrawersInformation = DrawerToListInformation(context, context.Drawers.Where(d => ids.Contains(d.Id)).ToList()) };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer.GetIsDrawerCurrencyValidResponse GetIsDrawerCurrencyValid(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer.GetIsDrawerCurrencyValidRequest request)
        {
            return Run(request, context =>
            {
                var drawer = context.Drawers.FirstOrDefault(d => d.Id == request.DrawerId);
                if (drawer == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer.GetIsDrawerCurrencyValidResponse { FailureInformation = "Drawer not found" };
                // A drawer with no currency accepts any currency.
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer.GetIsDrawerCurrencyValidResponse
                {
                    Success = true,
                    IsValid = !drawer.CurrencyId.HasValue || drawer.CurrencyId.Value == request.CurrencyId
                };
            });
        }

        public GetCashDrawerBalanceResponse GetCashDrawerBalance(GetCashDrawerBalanceRequest request)
        {
            return Run(request, context =>
            {
                var cashDrawer = context.CashDrawers.FirstOrDefault(c => c.Id == request.CashDrawerId);
                if (cashDrawer == null) return new GetCashDrawerBalanceResponse { FailureInformation = "Cash drawer not found" };
                return new GetCashDrawerBalanceResponse { Success = true, Balance = DrawerBalance(cashDrawer) };
            });
        }
        #endregion

        #region Drawer helpers
        /// <summary>The cash a drawer holds: its beginning balance, plus cash added, less cash removed and cash paid out.</summary>
        private static decimal DrawerBalance(CashDrawer cashDrawer)
        {
            // Example: 100 + 20 − 10 − 30 = 80.
            return cashDrawer.BeginingBalance + cashDrawer.CashAdded - cashDrawer.CashRemoved - cashDrawer.CashPayements;
        }

        /// <summary>The denomination a counted line stands for: its DenominationId, else its own Id (as GetDenominations fills both).</summary>
        private static Guid DrawerDenominationId(DenominationInformation denomination)
        {
            return denomination.DenominationId != Guid.Empty ? denomination.DenominationId : denomination.Id;
        }

        /// <summary>
        /// A negative amount reverses an earlier entry. CashinDrawer is refreshed after each
        /// change, so it always follows the totals.
        /// </summary>
        private static void DrawerApplyAddRemove(CashDrawer cashDrawer, bool isAdded, decimal amount)
        {
            if (isAdded) cashDrawer.CashAdded += amount;
            else cashDrawer.CashRemoved += amount;
            cashDrawer.CashinDrawer = DrawerBalance(cashDrawer);
        }

        private static CashDrawer DrawerOpenCashDrawer(FenlaRaEntities context, Guid drawerId)
        {
            // If several sessions are unclosed, the one opened last is taken.
            return context.CashDrawers.Where(c => c.DrawerId == drawerId && c.DateClosed == null).OrderByDescending(c => c.DateOpen).FirstOrDefault();
        }

        private static IQueryable<Drawer> DrawerQuery(FenlaRaEntities context, List<Guid> yards, bool includeInactive)
        {
            var query = context.Drawers.AsQueryable();
            // An empty yard list leaves the yard filter off. The query is ordered by drawer name
            // and is not run here.
            if (yards.Count > 0) query = query.Where(d => yards.Contains(d.YardId));
            if (!includeInactive) query = query.Where(d => !d.IsDisabled);
            return query.OrderBy(d => d.DrawerName);
        }

        private static List<DrawerListInformation> DrawerToListInformation(FenlaRaEntities context, List<Drawer> drawers)
        {
            var list = new List<DrawerListInformation>();
            foreach (var drawer in drawers)
            {
                // Each drawer costs several extra queries: for the open session, the type name,
                // the yard name, the last close and the user.
                var cashDrawer = DrawerOpenCashDrawer(context, drawer.Id);
                var info = new DrawerListInformation
                {
                    Id = drawer.Id,
                    DrawerName = drawer.DrawerName,
                    DrawerDescription = drawer.DrawerDescription,
                    Logable = drawer.Logable,
                    CurrentDrawerStatus = (DrawerStatusType)drawer.CurrentDrawerStatus,
                    CurrencyId = drawer.CurrencyId,
                    IsMultiUser = drawer.IsMultiUser,
                    YardId = drawer.YardId,
                    DrawerType = context.DrawerTypes.Where(t => t.Id == drawer.DrawerTypeId).Select(t => t.DrawerType1).FirstOrDefault() ?? string.Empty,
                    YardName = context.Yards.Where(y => y.Id == drawer.YardId).Select(y => y.YardName).FirstOrDefault() ?? string.Empty,
                    LastClosingTime = context.CashDrawers.Where(c => c.DrawerId == drawer.Id && c.DateClosed != null).Select(c => c.DateClosed).Max()
                };
                if (cashDrawer != null)
                {
                    info.CashDrawerId = cashDrawer.Id;
                    info.BeginingBalance = cashDrawer.BeginingBalance;
                    // Without an assigned user, the Id is empty and the name blank.
                    info.CurrentUserId = cashDrawer.UserId ?? Guid.Empty;
                    info.CurrentUser = context.Users.Where(u => u.Id == cashDrawer.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                }
                list.Add(info);
            }
            return list;
        }

        private static DrawerInformation DrawerToInformation(FenlaRaEntities context, Drawer drawer)
        {
            var info = new DrawerInformation();
            // The stored int status is cast back to the enum after the mapping.
            Mapper.Map(drawer, info);
            info.CurrentDrawerStatus = (DrawerStatusType)drawer.CurrentDrawerStatus;
            var cashDrawer = DrawerOpenCashDrawer(context, drawer.Id);
            if (cashDrawer != null)
            {
                info.BeginingBalance = cashDrawer.BeginingBalance;
                info.CurrentUser = context.Users.Where(u => u.Id == cashDrawer.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
            }
            var lastClosed = context.CashDrawers.Where(c => c.DrawerId == drawer.Id && c.DateClosed != null).Select(c => c.DateClosed).Max();
            if (lastClosed.HasValue)
            {
                info.LastClosingTime = lastClosed.Value;
                info.LastClosingDate = lastClosed.Value.Date;
            }
            // The last transaction is the receipt of the newest payment by PaidDate across all of
            // the drawer's sessions, or empty when there is none.
            var lastReceipt = context.AccountsPayableCashiers.Where(c => c.CashDrawer.DrawerId == drawer.Id).OrderByDescending(c => c.PaidDate).Select(c => c.ReceiptNumber).FirstOrDefault();
            info.LastTransaction = lastReceipt ?? string.Empty;
            return info;
        }

        private static CashDrawerInformation DrawerToCashInformation(FenlaRaEntities context, CashDrawer cashDrawer)
        {
            return new CashDrawerInformation
            {
                Id = cashDrawer.Id,
                UserId = cashDrawer.UserId,
                UserName = context.Users.Where(u => u.Id == cashDrawer.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty,
                BeginingBalance = cashDrawer.BeginingBalance,
                EndingBalance = cashDrawer.EndingBalance,
                CashAdded = cashDrawer.CashAdded,
                CashRemoved = cashDrawer.CashRemoved,
                CashPayments = cashDrawer.CashPayements,
                CashinDrawer = cashDrawer.DateClosed.HasValue ? cashDrawer.CashinDrawer : DrawerBalance(cashDrawer),
                CashOverorShort = cashDrawer.CashOverorShort,
                DateOpened = cashDrawer.DateOpen ?? DateTime.MinValue,
                DateClosed = cashDrawer.DateClosed
            };
        }

        private static AddRemoveCashInformation DrawerToAddRemoveInformation(FenlaRaEntities context, AddRemoveCash row)
        {
            // The drawer is reached through the row's session; when that session is missing, the
            // drawer fields are left empty.
            var drawer = context.CashDrawers.Where(c => c.Id == row.CashDrawerId).Select(c => c.Drawer).FirstOrDefault();
            return new AddRemoveCashInformation
            {
                Id = row.Id,
                TransactionId = row.TransactionId,
                CashDrawerId = row.CashDrawerId,
                DrawerId = drawer == null ? Guid.Empty : drawer.Id,
                DrawerName = drawer == null ? string.Empty : drawer.DrawerName,
                ReceiptNumber = row.ReceiptNumber,
                Amount = row.Amount,
                Date = row.Date,
                TransactionType = (AddRemoveCashReason)row.TransactionType,
                Payee = row.Payee,
                IsAdded = row.IsAdded,
                UserId = row.UserId,
                CurrentUser = context.Users.Where(u => u.Id == row.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty,
                AddRemoveReasonUdlvId = row.AddRemoveReasonUdlvId,
                AddRemoveReason = context.UserDefinedListValues.Where(v => v.Id == row.AddRemoveReasonUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty
            };
        }
        #endregion
    }
}
