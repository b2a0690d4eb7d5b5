/*
 * Handles the back office's accounts payable work. It reads a ticket's payable lines and payee,
 * lists open lines for the pay screens by customer, ticket, range or date, pays a single line and
 * voids payments. A payment adds a cashier row with a receipt number, plus a check or credit card
 * row depending on the pay method. It then marks the line Paid, books any cash leaving the drawer
 * and updates the ticket status. ApVoid reverses this with a negative cashier row. Open lines are
 * those whose status is in ApOpenStatuses, and every write is saved only when BypassSave is false.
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
        #region Account Payable Methods
        public GetAccountPayableResponse GetAccountPayable(GetAccountPayableRequest request)
        {
            return Run(request, context =>
            {
                // A ticket id takes precedence. Otherwise the ticket number is matched within the
                // given yard, or in any yard when YardId is empty, and the first match is taken.
                var ticket = request.TicketHeadId != Guid.Empty
                    ? context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId)
                    : context.TicketHeads.FirstOrDefault(t => t.TicketNumber == request.TicketNumber && (request.YardId == Guid.Empty || t.YardId == request.YardId));
                if (ticket == null) return new GetAccountPayableResponse { FailureInformation = "Ticket not found" };

                var response = new GetAccountPayableResponse { Success = true };
                var lines = context.AccountPayableLineItems.Where(l => l.TicketHeadId == ticket.Id).ToList();
                // Every line of the ticket is returned whatever its status, unlike the pay-list
                // methods, which take open lines only.
                response.ApLineItems = lines.Select(l => ApLineToInformation(context, l, ticket.TicketNumber)).ToList();

                var head = response.ApTicketHead;
                var customer = context.Customers.FirstOrDefault(c => c.Id == ticket.CustomerId);
                // The payee is the ticket's own PayToId, else the customer's PayToId, else the
                // customer itself. The balance, today's cash and the unpaid tickets below are all
                // computed for this payee.
                var payToId = ticket.PayToId ?? (customer != null ? customer.PayToId : ticket.CustomerId);
                var payTo = context.Customers.FirstOrDefault(c => c.Id == payToId);
                head.TicketHeadId = ticket.Id;
                head.TicketNumber = ticket.TicketNumber;
                head.TicketHeaderStatus = (TicketHeaderStatus)ticket.TicketStatus;
                head.OperatorId = ticket.UserId;
                head.DateCreated = ticket.DateCreated;
                head.CustomerId = ticket.CustomerId;
                head.PayToId = payToId;
                if (customer != null)
                {
                    head.CustomerCompany = customer.Company ?? string.Empty;
                    head.CustomerFirstName = customer.FirstName ?? string.Empty;
                    head.CustomerLastName = customer.LastName ?? string.Empty;
                    head.DefaultPayMethod = (PaymentMethod)customer.PaymentMethodId;
                }
                if (payTo != null)
                {
                    head.PayToCompany = payTo.Company ?? string.Empty;
                    head.PayToFirstName = payTo.FirstName ?? string.Empty;
                    head.PayToLastName = payTo.LastName ?? string.Empty;
                    head.PayToAddr1 = payTo.Address1 ?? string.Empty;
                    head.PayToAddr2 = payTo.Address2 ?? string.Empty;
                    head.PayToCity = payTo.City ?? string.Empty;
                    head.PayToState = payTo.State ?? string.Empty;
                    head.PayToZip = payTo.Zip ?? string.Empty;
                }
                // The totals come from the ticket items rather than the AP lines: ApTicketTotal
                // sums the non-void items and their taxes in both currencies.
                var total = ApTicketTotal(context, ticket.Id);
                head.TotalAmount = total.Item1;
                head.TotalAmountInAssignedCurrency = total.Item2;
                // Only lines currently Paid count toward the amount paid, so a voided payment no
                // longer adds to it.
                var paid = lines.Where(l => l.PaymentStatus == (int)PaymentStatus.Paid).ToList();
                head.AmountPaid = paid.Sum(l => l.PaidAmount);
                head.AmountPaidInAssignedCurrency = paid.Sum(l => l.PaidAmountInAssignedCurrency);
                // Receipt numbers come from the lines' cashier rows; empty ones are dropped and
                // each number is listed once.
                head.ReceiptNumbers = response.ApLineItems.Select(l => l.ReceiptNumber).Where(r => !string.IsNullOrEmpty(r)).Distinct().ToList();
                head.CurrencyId = ticket.CurrencyId;
                var currency = ticket.CurrencyId.HasValue ? context.Currencies.FirstOrDefault(c => c.Id == ticket.CurrencyId.Value) : null;
                head.CurrencyCode = currency != null ? currency.Code ?? string.Empty : string.Empty;

                var openStatuses = ApOpenStatuses();
                // The balance is the AmountDue of every open line of the payee, across all of its
                // tickets and yards. Summing as decimal? turns an empty set into null, and "?? 0m"
                // then makes it 0.
                head.ApBalance = context.AccountPayableLineItems.Where(l => l.PayToId == payToId && openStatuses.Contains(l.PaymentStatus))
                    .Select(l => (decimal?)l.AmountDue).Sum() ?? 0m;
                var today = DateTime.Today;
                var tomorrow = today.AddDays(1);
                var cash = (int)PaymentMethod.Cash;
                // Counts the payee's cash payments from midnight today up to midnight tonight. A
                // void row that ApVoid booked as cash has a negative AmountPaid and so lowers this
                // total.
                head.CashPaidToday = context.AccountsPayableCashiers.Where(c => c.PayToId == payToId && c.PaymentMethod == cash && c.PaidDate >= today && c.PaidDate < tomorrow)
                    .Select(c => (decimal?)c.AmountPaid).Sum() ?? 0m;

                // Lists the ticket numbers of the payee's open lines, each number once, in
                // ascending order.
                response.UnpaidTickets = context.AccountPayableLineItems.Where(l => l.PayToId == payToId && openStatuses.Contains(l.PaymentStatus))
                    .Select(l => l.TicketHead.TicketNumber).Distinct().OrderBy(n => n).ToList();
                if (request.CheckForCashCard) response.ShowCashCard = ApHasCashCard(context, payToId);
                return response;
            });
        }

        public GetApLineItemsByCustomerResponse GetApLineItemsByCustomer(GetApLineItemsByCustomerRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByCustomerResponse { Success = true, CurrentSession = request.CurrentSession };
                var yards = request.YardList.Select(y => y.Id).ToList();
                // Takes the open lines of the chosen yards and currency for one payee.
                // ApFillPayList puts the lines of tickets locked by another user into LockedList
                // instead of ApPayList.
                ApFillPayList(context, request, ApOpenLines(context, yards, request.CurrencyId).Where(l => l.PayToId == request.CustomerId),
                    response.ApPayList, response.LockedList, response);
                response.RelatedTicketHeadIds = response.ApPayList.Select(l => l.TicketHeadId).Distinct().ToList();
                if (request.CheckForCashCard) response.ShowCashCard = ApHasCashCard(context, request.CustomerId);
                return response;
            });
        }

        public GetApLineItemsByCustomersResponse GetApLineItemsByCustomers(GetApLineItemsByCustomersRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByCustomersResponse { Success = true, CurrentSession = request.CurrentSession };
                var yards = request.YardList.Select(y => y.Id).ToList();
                // The customer ids are copied to a list so the query can test membership with
                // Contains.
                var customers = request.Customers.ToList();
                ApFillPayList(context, request, ApOpenLines(context, yards, request.CurrencyId).Where(l => customers.Contains(l.PayToId)),
                    response.ApPayList, response.LockedList, response);
                response.RelatedTicketHeadIds = response.ApPayList.Select(l => l.TicketHeadId).Distinct().ToList();
                return response;
            });
        }

        public GetApLineItemsByTicketNumberResponse GetApLineItemsByTicketNumber(GetApLineItemsByTicketNumberRequest request)
        {
            return Run(request, context =>
            {
                var yards = request.Yards.ToList();
                // An empty yard list matches the ticket number in any yard.
                var ticket = context.TicketHeads.FirstOrDefault(t => t.TicketNumber == request.TicketNumber && (yards.Count == 0 || yards.Contains(t.YardId)));
                if (ticket == null) return new GetApLineItemsByTicketNumberResponse { FailureInformation = "Ticket not found" };
                // A ticket locked by another user does not fail the call: ApByTicket returns its
                // lines as not approved and names the lock holder.
                return ApByTicket(context, request, ticket, request.CheckForCashCard, new GetApLineItemsByTicketNumberResponse());
            });
        }

        public GetApLineItemsByTicketNumbersResponse GetApLineItemsByTicketNumbers(GetApLineItemsByTicketNumbersRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByTicketNumbersResponse { Success = true, CurrentSession = request.CurrentSession };
                var numbers = request.TicketNumbers.ToList();
                var locked = new List<string>();
                // The lock messages are collected here only to set SomeItemsAreLocked; their text
                // is not returned.
                ApFillPayList(context, request, ApOpenLines(context, request.Yards.ToList(), request.CurrencyId).Where(l => numbers.Contains(l.TicketHead.TicketNumber)),
                    response.ApPayList, locked, response);
                response.SomeItemsAreLocked = locked.Any();
                return response;
            });
        }

        public GetApLineItemsByCashierLineResponse GetApLineItemsByCashierLine(GetApLineItemsByCashierLineRequest request)
        {
            return Run(request, context =>
            {
                // A line not yet paid has no payment: the pay screen then voids it as unpaid.
                if (!request.CashierId.HasValue || request.CashierId.Value == Guid.Empty)
                    return new GetApLineItemsByCashierLineResponse { Success = true, CurrentSession = request.CurrentSession, CashierPaymentMethod = (int)PaymentMethod.None };
                var cashier = context.AccountsPayableCashiers.FirstOrDefault(c => c.Id == request.CashierId);
                // A cashier id that matches no row fails the call. This differs from a missing id,
                // which succeeds with PaymentMethod.None.
                if (cashier == null) return new GetApLineItemsByCashierLineResponse { FailureInformation = "Payment not found" };
                var response = new GetApLineItemsByCashierLineResponse
                {
                    Success = true,
                    CurrentSession = request.CurrentSession,
                    ReceiptNumber = cashier.ReceiptNumber ?? string.Empty,
                    TotalAmountPaid = cashier.AmountPaid,
                    CashRemainderPaid = cashier.CashRemainderPaid,
                    PaidDate = cashier.PaidDate,
                    CashierPaymentMethod = cashier.PaymentMethod
                };
                // Lists every line paid by this cashier row with its ticket number. TicketNumbers
                // holds each number once, as text.
                foreach (var line in context.AccountPayableLineItems.Where(l => l.CashierId == cashier.Id).ToList())
                {
                    // A line whose ticket is not found gets ticket number 0, the default of
                    // FirstOrDefault.
                    var number = context.TicketHeads.Where(t => t.Id == line.TicketHeadId).Select(t => t.TicketNumber).FirstOrDefault();
                    response.AccountsPayableLines.Add(ApLineToInformation(context, line, number));
                    if (!response.TicketNumbers.Contains(number.ToString())) response.TicketNumbers.Add(number.ToString());
                }
                response.GetApproved(response.AccountsPayableLines);
                return response;
            });
        }

        public SaveAccountPayableResponse SaveAccountPayable(SaveAccountPayableRequest request)
        {
            return Run(request, context =>
            {
                foreach (var info in request.ApLineItems)
                {
                    var line = context.AccountPayableLineItems.FirstOrDefault(l => l.Id == info.Id);
                    if (line == null)
                    {
                        // A new line keeps the id the caller sent.
                        line = new AccountPayableLineItem { Id = info.Id };
                        context.AccountPayableLineItems.Add(line);
                    }
                    // A paid or voided line is changed only by paying and voiding, which keep its payment records.
                    else if (line.PaymentStatus == (int)PaymentStatus.Paid || line.PaymentStatus == (int)PaymentStatus.Void) continue;
                    // ApInformationToLine copies every field, including status and pay method. It
                    // takes the ticket's currency when the line has none.
                    ApInformationToLine(context, info, line);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAccountPayableResponse { Success = true };
            });
        }

        public SaveAccountPayableCashierFromApLineResponse SaveAccountPayableCashierFromApLine(SaveAccountPayableCashierFromApLineRequest request)
        {
            return Run(request, context =>
            {
                var info = request.ApLineItemInfo;
                var line = context.AccountPayableLineItems.FirstOrDefault(l => l.Id == info.Id);
                if (line == null)
                {
                    line = new AccountPayableLineItem { Id = info.Id };
                    context.AccountPayableLineItems.Add(line);
                    // An unknown line is created from the request first, so a line can be saved
                    // and paid in the same call.
                    ApInformationToLine(context, info, line);
                }
                // A line already Paid or Void is refused before any payment row is written, so a
                // line cannot receive a second payment.
                if (line.PaymentStatus == (int)PaymentStatus.Paid || line.PaymentStatus == (int)PaymentStatus.Void)
                    return new SaveAccountPayableCashierFromApLineResponse { FailureInformation = "This line has already been paid or voided" };

                // PaymentMethod.None in the request means the method stored on the line is used.
                var method = info.PaymentMethod == PaymentMethod.None ? (PaymentMethod)line.PaymentMethod : info.PaymentMethod;
                var isCash = method == PaymentMethod.Cash || method == PaymentMethod.EZCash;
                // Cash and EZ cash pay the nonzero PaidAmount the caller sends. Every other
                // method, and cash with a PaidAmount of 0, pays the full
                // AmountDueInAssignedCurrency.
                var paid = isCash && info.PaidAmount != 0 ? info.PaidAmount : line.AmountDueInAssignedCurrency;
                var factor = ApConversionFactor(line);
                // The payer is the current user; failing that, the line's PaidByUserId; failing
                // that, the line's own user.
                var userId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : info.PaidByUserId ?? line.UserId;
                var cashier = ApNewCashier(context, line, method, paid, request.ReceiptNumber.ToString(), userId, factor);
                cashier.CashDrawerId = request.CashDrawerId;
                cashier.RoundAmount = request.RoundAmount;
                cashier.RoundAction = request.RoundAction;
                cashier.CashRemainderPaid = request.CashRemainderPaid;
                cashier.PaymentMethodDeduction = request.PaymentDeductionAmount;

                line.PaymentMethod = (int)method;
                line.CashierId = cashier.Id;
                line.PaidDate = cashier.PaidDate;
                line.PaidByUserId = userId;
                line.PaidAmountInAssignedCurrency = paid;
                // The paid amount is kept in the assigned currency and is converted to base with
                // the line's own ratio, rounded to cents. With AmountDue 150 and
                // AmountDueInAssignedCurrency 100 the factor is 1.5, so paying 100 stores a
                // PaidAmount of 150.00.
                line.PaidAmount = Math.Round(paid * factor, 2);
                line.PaymentStatus = (int)PaymentStatus.Paid;
                if (info.YardId.HasValue) line.YardId = info.YardId;

                var response = new SaveAccountPayableCashierFromApLineResponse { Success = true };
                if (method == PaymentMethod.Check)
                {
                    // A check payment writes a check row on the chosen account. When that account
                    // is not found, the call returns a failure before reaching SaveChanges.
                    var checkResult = ApNewCheck(context, cashier, request.ApCheckInfo, paid, line);
                    if (checkResult == null) return new SaveAccountPayableCashierFromApLineResponse { FailureInformation = "Checking account not found" };
                    response.CheckId = checkResult.Id;
                }
                if (method == PaymentMethod.CreditCard) ApNewCreditCard(context, cashier, request.ApCreditCardInfo);
                // Books only the cash that leaves the drawer: all of a cash payment, the cash
                // remainder of an EZ cash payment, and nothing for other methods. Nothing is
                // booked when no drawer is given.
                ApDrawerPayment(context, request.CashDrawerId, ApCashOut(method, paid, request.CashRemainderPaid));
                // The ticket status is worked out using this line's new Paid status, which may not
                // be saved yet.
                ApUpdateTicketStatus(context, line.TicketHeadId, line);

                if (!request.BypassSave) context.SaveChanges();
                // The line is read back for the response. ApLineToInformation looks up the receipt
                // in the database, which holds the new cashier row only after it is saved, so the
                // receipt number is set directly below to cover BypassSave as well.
                var number = context.TicketHeads.Where(t => t.Id == line.TicketHeadId).Select(t => t.TicketNumber).FirstOrDefault();
                response.ApLineItem = ApLineToInformation(context, line, number);
                response.ApLineItem.ReceiptNumber = cashier.ReceiptNumber;
                return response;
            });
        }

        public VoidAccountPayableCheckFromApLineResponse VoidAccountPayableCheckFromApLine(VoidAccountPayableCheckFromApLineRequest request)
        {
            return Run(request, context =>
            {
                // ApVoid does the shared voiding work. This callback then marks every check of
                // each original cashier row as Void.
                var result = ApVoid(context, request, request.ApLineItemsToVoid, request.ApLineId, request.ReceiptNumber, request.CashDrawerId, false,
                    (cashier, voidCashier) =>
                    {
                        foreach (var check in context.AccountsPayableChecks.Where(c => c.AccountsPayableCashierId == cashier.Id).ToList())
                            check.CheckStatus = (int)CheckStatus.Void;
                        // A check voided before its transfer nets to nothing: neither the check nor its void is posted.
                        if (!cashier.TransferredToAccounting)
                        {
                            cashier.TransferredToAccounting = voidCashier.TransferredToAccounting = true;
                            cashier.DateTransferredToAccounting = voidCashier.DateTransferredToAccounting = voidCashier.PaidDate;
                        }
                    });
                if (result != null) return new VoidAccountPayableCheckFromApLineResponse { FailureInformation = result };
                return new VoidAccountPayableCheckFromApLineResponse { Success = true, CurrentSession = request.CurrentSession };
            });
        }

        public VoidAccountPayableAndCashierResponse VoidAccountPayableAndCashier(VoidAccountPayableAndCashierRequest reqeust)
        {
            return Run(reqeust, context =>
            {
                var lines = reqeust.ApLineItems.ToList();
                // When no lines are given but a cashier id is, every line paid by that cashier row
                // is voided.
                if (!lines.Any() && reqeust.CashierId.HasValue)
                    lines = context.AccountPayableLineItems.Where(l => l.CashierId == reqeust.CashierId).ToList()
                        .Select(l => new AccountPayableLineItemInformation { Id = l.Id }).ToList();
                // No single line id is passed here. With OverridePaymethodWithCash set, the void
                // is booked as cash, so the whole amount is returned to the drawer.
                var result = ApVoid(context, reqeust, lines, Guid.Empty, reqeust.ReceiptNumber.ToString(), reqeust.CashDrawerId, reqeust.OverridePaymethodWithCash, null);
                if (result != null) return new VoidAccountPayableAndCashierResponse { FailureInformation = result };
                // A voucher partly dispensed before its void: the cashier collects the dispensed part into the drawer.
                if (reqeust.EzCashPartialPaid && reqeust.InitialAmount > reqeust.AvailableAmount)
                {
                    // For example, an InitialAmount of 100 and an AvailableAmount of 40 book -60
                    // to the drawer.
                    ApDrawerPayment(context, reqeust.CashDrawerId, -(reqeust.InitialAmount - reqeust.AvailableAmount));
                    // SaveChanges is called again here because ApVoid has already saved its own
                    // changes, unless BypassSave is set.
                    if (!reqeust.BypassSave) context.SaveChanges();
                }
                return new VoidAccountPayableAndCashierResponse { Success = true, CurrentSession = reqeust.CurrentSession };
            });
        }

        public GetApCashierLinesResponse GetApCashierLines(GetApCashierLinesRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.CashierIds.ToList();
                var response = new GetApCashierLinesResponse { Success = true };
                foreach (var cashier in context.AccountsPayableCashiers.Where(c => ids.Contains(c.Id)).ToList())
                {
                    var info = new AccountPayableCashierInformation();
                    Mapper.Map(cashier, info);
                    // A cashier row with a negative amount is a void row, as ApVoid writes them.
                    info.IsVoid = cashier.AmountPaid < 0;
                    info.Operator = context.Users.Where(u => u.Id == cashier.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                    // A missing user or drawer gives an empty name rather than null.
                    info.Drawer = context.CashDrawers.Where(d => d.Id == cashier.CashDrawerId).Select(d => d.Drawer.DrawerName).FirstOrDefault() ?? string.Empty;
                    response.AccountPayableCashierRecords.Add(info);
                }
                // Lists the checks of all the given cashier rows, each with the name of its
                // checking account.
                foreach (var check in context.AccountsPayableChecks.Where(c => ids.Contains(c.AccountsPayableCashierId)).ToList())
                {
                    var info = new AccountPayableCheckInformation();
                    Mapper.Map(check, info);
                    info.CheckAccountName = context.CheckAccounts.Where(a => a.Id == check.CheckAccountId).Select(a => a.Name).FirstOrDefault() ?? string.Empty;
                    response.AccountPayableCheckRecords.Add(info);
                }
                return response;
            });
        }

        public GetPaymentMethodFromReceiptNumberResponse GetPaymentMethodFromReceiptNumber(GetPaymentMethodFromReceiptNumberRequest request)
        {
            return Run(request, context =>
            {
                // Finds payments with this receipt number in the given yard, or in any yard when
                // YardId is empty. When several rows share the number, the one with the latest
                // PaidDate is used.
                var cashier = context.AccountsPayableCashiers
                    .Where(c => c.ReceiptNumber == request.ReceiptNumber && (request.YardId == Guid.Empty || c.YardId == request.YardId))
                    .OrderByDescending(c => c.PaidDate).FirstOrDefault();
                if (cashier == null) return new GetPaymentMethodFromReceiptNumberResponse { FailureInformation = "Receipt not found" };
                return new GetPaymentMethodFromReceiptNumberResponse
                {
                    Success = true,
                    PaymentMethod = (PaymentMethod)cashier.PaymentMethod,
                    AmountPaid = cashier.AmountPaid,
                    DatePaid = cashier.PaidDate
                };
            });
        }

        public GetBatchCheckLineItemsResponse GetBatchCheckLineItems(GetBatchCheckLineItemsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetBatchCheckLineItemsResponse { Success = true, CurrentSession = request.CurrentSession };
                // The cutoff is the start of the day after request.Date, so lines created or due
                // at any time on that day are included.
                var date = request.Date.Date.AddDays(1);
                var query = ApOpenLines(context, request.YardIds.ToList(), request.CurrencyId);
                if (request.IsByChecksOnly) query = query.Where(l => l.PaymentMethod == (int)PaymentMethod.Check);
                // When filtering by due date, a line with no due date counts as already due.
                // Otherwise the creation date decides.
                query = request.IsByDueDate
                    ? query.Where(l => l.DueDate == null || l.DueDate < date)
                    : query.Where(l => l.CreatedDate < date);
                if (request.AccountTypeId != Guid.Empty)
                {
                    var accountTypeId = request.AccountTypeId;
                    query = query.Where(l => l.Customer.ApUdlvId == accountTypeId);
                }
                foreach (var line in query.ToList())
                {
                    // PayAfterDate is checked after loading, against request.Date including its
                    // time, so a line held until after that moment is skipped.
                    if (line.PayAfterDate.HasValue && line.PayAfterDate.Value > request.Date) continue;
                    var info = new AccountPayableLineItemWithCustomerInformation();
                    var number = context.TicketHeads.Where(t => t.Id == line.TicketHeadId).Select(t => t.TicketNumber).FirstOrDefault();
                    // The line information is built as usual and then copied into the wider type
                    // that also carries the payee's number, name and company.
                    Mapper.Map(ApLineToInformation(context, line, number), info);
                    var customer = context.Customers.FirstOrDefault(c => c.Id == line.PayToId);
                    if (customer != null)
                    {
                        info.CustomerNumber = customer.CustomerNumber ?? string.Empty;
                        // The name is trimmed, so a first name with no last name has no trailing
                        // space.
                        info.CustomerName = ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim();
                        info.Company = customer.Company ?? string.Empty;
                    }
                    response.AccountPayableLineItemInformationList.Add(info);
                }
                response.GetApproved(response.AccountPayableLineItemInformationList);
                return response;
            });
        }

        public GetApLineItemsByTicketIdResponse GetApLineItemsByTicketId(GetApLineItemsByTicketIdRequest request)
        {
            return Run(request, context =>
            {
                var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                if (ticket == null) return new GetApLineItemsByTicketIdResponse { FailureInformation = "Ticket not found" };
                // A lookup by ticket id never checks for a cash card.
                return ApByTicket(context, request, ticket, false, new GetApLineItemsByTicketIdResponse());
            });
        }

        public GetApLineItemsByTicketIdsResponse GetApLineItemsByTicketIds(GetApLineItemsByTicketIdsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByTicketIdsResponse { Success = true, CurrentSession = request.CurrentSession };
                var ids = request.TicketIds.ToList();
                var locked = new List<string>();
                // Takes the open lines of the given tickets. The lines of tickets locked by
                // another user only set SomeItemsAreLocked.
                ApFillPayList(context, request, ApOpenLines(context, request.Yards.ToList(), request.CurrencyId).Where(l => ids.Contains(l.TicketHeadId)),
                    response.ApPayList, locked, response);
                response.SomeItemsAreLocked = locked.Any();
                return response;
            });
        }

        public ShowCustomerCertificateResponse ShowCustomerCertificate(ShowCustomerCertificateRequest request)
        {
            // Reports whether the customer holds a usable cash card certificate, using the rule in
            // ApHasCashCard.
            return Run(request, context => new ShowCustomerCertificateResponse { Success = true, ShowCard = ApHasCashCard(context, request.CustomerId) });
        }

        public GetApLineItemsByTicketRangeResponse GetApLineItemsByTicketRange(GetApLineItemsByTicketRangeRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByTicketRangeResponse { Success = true, CurrentSession = request.CurrentSession };
                var query = ApOpenLines(context, request.YardList.Select(y => y.Id).ToList(), request.CurrencyId);
                // A negative start or end number leaves that side of the range open. A start of -1
                // with an end of 500 takes every ticket up to 500.
                if (request.StartTicketNumber >= 0) query = query.Where(l => l.TicketHead.TicketNumber >= request.StartTicketNumber);
                if (request.EndTicketNumber >= 0) query = query.Where(l => l.TicketHead.TicketNumber <= request.EndTicketNumber);
                // The group filter compares the account group of the line's customer with GroupId.
                if (request.GroupId != Guid.Empty) query = query.Where(l => l.Customer.AccountUdlvId == request.GroupId);
                ApFillPayList(context, request, query, response.ApPayList, response.LockedList, response);
                response.RelatedTicketHeadIds = response.ApPayList.Select(l => l.TicketHeadId).Distinct().ToList();
                // Sets the cash card flag when any payee in the list has one. Each payee is
                // checked once, and the check stops at the first one found.
                if (request.CheckForCashCard) response.ShowCashCard = response.ApPayList.Select(l => l.PayToId).Distinct().Any(id => ApHasCashCard(context, id));
                return response;
            });
        }

        public GetApLineItemsByDateRangeResponse GetApLineItemsByDateRange(GetApLineItemsByDateRangeRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetApLineItemsByDateRangeResponse { Success = true, CurrentSession = request.CurrentSession };
                var start = request.StartDate.Date;
                // The end date is exclusive at the start of the following day, so every line
                // created on the last day is included.
                var end = request.EndDate.Date.AddDays(1);
                var query = ApOpenLines(context, request.YardList.Select(y => y.Id).ToList(), request.CurrencyId)
                    .Where(l => l.CreatedDate >= start && l.CreatedDate < end);
                if (request.GroupId != Guid.Empty) query = query.Where(l => l.Customer.AccountUdlvId == request.GroupId);
                ApFillPayList(context, request, query, response.ApPayList, response.LockedList, response);
                response.RelatedTicketHeadIds = response.ApPayList.Select(l => l.TicketHeadId).Distinct().ToList();
                if (request.CheckForCashCard) response.ShowCashCard = response.ApPayList.Select(l => l.PayToId).Distinct().Any(id => ApHasCashCard(context, id));
                return response;
            });
        }

        public VoidAccountPayableCreditCardFromApLineResponse VoidAccountPayableCreditCardFromApLine(VoidAccountPayableCreditCardFromApLineRequest request)
        {
            return Run(request, context =>
            {
                var result = ApVoid(context, request, request.ApLineItemsToVoid, request.ApLineId, request.ReceiptNumber, request.CashDrawerId, false,
                    (cashier, voidCashier) =>
                    {
                        // Only the credit card rows of each original cashier row are marked Void.
                        // The accounting transfer flags are left unchanged.
                        foreach (var card in context.AccountsPayableCreditCards.Where(c => c.AccountsPayableCashierId == cashier.Id).ToList())
                            card.Status = (int)CreditCardStatus.Void;
                    });
                if (result != null) return new VoidAccountPayableCreditCardFromApLineResponse { FailureInformation = result };
                return new VoidAccountPayableCreditCardFromApLineResponse { Success = true, CurrentSession = request.CurrentSession };
            });
        }
        #endregion

        #region Account Payable helpers
        /// <summary>The statuses of a line that is still to be paid.</summary>
        private static List<int> ApOpenStatuses()
        {
            // ApOpenLines, ApByTicket, GetAccountPayable and ApUpdateTicketStatus all use these
            // statuses to decide whether a line is open.
            return new List<int> { (int)PaymentStatus.Open, (int)PaymentStatus.NotIntiated, (int)PaymentStatus.Created, (int)PaymentStatus.Pending, (int)PaymentStatus.Ak };
        }

        /// <summary>
        /// Builds the query without running it, so callers can add filters. A null or empty yard
        /// list or currency leaves that filter off. When yards are given, a line with no yard is
        /// left out.
        /// </summary>
        private static IQueryable<AccountPayableLineItem> ApOpenLines(FenlaRaEntities context, List<Guid> yards, Guid? currencyId)
        {
            var statuses = ApOpenStatuses();
            var query = context.AccountPayableLineItems.Where(l => statuses.Contains(l.PaymentStatus));
            if (yards != null && yards.Count > 0) query = query.Where(l => l.YardId.HasValue && yards.Contains(l.YardId.Value));
            if (currencyId.HasValue && currencyId.Value != Guid.Empty) query = query.Where(l => l.CurrencyId == currencyId.Value);
            return query;
        }

        /// <summary>Ticket total (base and assigned currency): its items that are not void, with their taxes.</summary>
        private static Tuple<decimal, decimal> ApTicketTotal(FenlaRaEntities context, Guid ticketHeadId)
        {
            var voidStatus = (int)TicketItemStatus.Void;
            var items = context.TicketItems.Where(i => i.TicketHeadId == ticketHeadId && i.TicketItemStatus != voidStatus);
            var itemIds = items.Select(i => i.Id).ToList();
            var taxes = context.TicketItemTaxes.Where(t => itemIds.Contains(t.TicketItemId));
            // The sums run in the database, and casting to decimal? makes an empty set sum to 0.
            // Taxes are counted only for items that are not void. For example, items of 100 and 50
            // with a tax of 7.5 on the first give 157.5.
            var total = (items.Select(i => (decimal?)i.ExtendedAmount).Sum() ?? 0m) + (taxes.Select(t => (decimal?)t.TaxAmount).Sum() ?? 0m);
            var assigned = (items.Select(i => (decimal?)i.ExtendedAmountInAssignedCurrency).Sum() ?? 0m) + (taxes.Select(t => (decimal?)t.TaxAmountInAssignedCurrency).Sum() ?? 0m);
            return Tuple.Create(total, assigned);
        }

        private static bool ApHasCashCard(FenlaRaEntities context, Guid customerId)
        {
            var now = DateTime.Now;
            // A customer has a cash card when any of their certificates is not an application, is
            // not inactive, and either has no expiry or expires after the current time.
            return context.CustomerCertificates.Any(c => c.CustomerId == customerId && !c.IsApplication && c.Status != (int)CertificateStatus.Inactive && (c.ExpirationDate == null || c.ExpirationDate > now));
        }

        private static decimal ApConversionFactor(AccountPayableLineItem line)
        {
            // Returns the line's ratio of base amount to assigned-currency amount. AmountDue 120
            // with 100 in the assigned currency gives 1.2. When either amount is 0 the ratio is 1.
            return line.AmountDueInAssignedCurrency != 0 && line.AmountDue != 0 ? line.AmountDue / line.AmountDueInAssignedCurrency : 1m;
        }

        private static AccountPayableLineItemInformation ApLineToInformation(FenlaRaEntities context, AccountPayableLineItem line, long ticketNumber)
        {
            var info = new AccountPayableLineItemInformation();
            Mapper.Map(line, info);
            // After Mapper.Map, the enum fields, the pay-method flag under its other name and the
            // ticket number are set explicitly.
            info.PaymentStatus = (PaymentStatus)line.PaymentStatus;
            info.PaymentMethod = (PaymentMethod)line.PaymentMethod;
            info.RequirePayMethod = line.RequiredPayMethod;
            info.TicketNumber = ticketNumber;
            info.PayToName = line.PayToName ?? string.Empty;
            // The payee's first and last names come from the customer row. They stay unset when
            // the payee is not a known customer.
            var customer = context.Customers.Where(c => c.Id == line.PayToId).Select(c => new { c.FirstName, c.LastName }).FirstOrDefault();
            if (customer != null)
            {
                info.PayToFirstName = customer.FirstName ?? string.Empty;
                info.PayToLastName = customer.LastName ?? string.Empty;
            }
            info.CurrencyCode = context.Currencies.Where(c => c.Id == line.CurrencyId).Select(c => c.Code).FirstOrDefault() ?? string.Empty;
            if (line.CashierId.HasValue)
            {
                // For a paid line, the receipt number comes from its cashier row. CheckNumber
                // stays null unless that cashier row has a check.
                info.ReceiptNumber = context.AccountsPayableCashiers.Where(c => c.Id == line.CashierId).Select(c => c.ReceiptNumber).FirstOrDefault();
                info.CheckNumber = context.AccountsPayableChecks.Where(c => c.AccountsPayableCashierId == line.CashierId.Value).Select(c => (int?)c.CheckNumber).FirstOrDefault();
            }
            return info;
        }

        private static void ApInformationToLine(FenlaRaEntities context, AccountPayableLineItemInformation info, AccountPayableLineItem line)
        {
            Mapper.Map(info, line);
            line.PaymentStatus = (int)info.PaymentStatus;
            line.PaymentMethod = (int)info.PaymentMethod;
            line.RequiredPayMethod = info.RequirePayMethod;
            // A line still without a currency takes its ticket's currency. If the ticket has none,
            // the line keeps Guid.Empty.
            if (line.CurrencyId == Guid.Empty)
                line.CurrencyId = context.TicketHeads.Where(t => t.Id == info.TicketHeadId).Select(t => t.CurrencyId).FirstOrDefault() ?? Guid.Empty;
        }

        /// <summary>
        /// The payable lines of one query as the pay screens list them; a line whose ticket another user holds locked
        /// is named in the locked list and not accepted.
        /// </summary>
        private static void ApFillPayList<T>(FenlaRaEntities context, BaseRequest request, IQueryable<AccountPayableLineItem> query,
            List<ApLineItemPayInformation> list, List<string> locked, SessionUpdateResponse<T> response) where T : class
        {
            var notAccepted = new List<ApLineItemPayInformation>();
            // Lines and their tickets are loaded in one query before any further lookups run.
            foreach (var row in query.Select(l => new { Line = l, Ticket = l.TicketHead }).ToList())
            {
                var info = ApLineToPayInformation(context, row.Line, row.Ticket);
                // A ticket locked by someone other than the current user keeps all its lines out
                // of the list. Its message is added once, however many lines the ticket has.
                if (row.Ticket != null && row.Ticket.TicketLockedBy.HasValue && row.Ticket.TicketLockedBy != request.CurrentUserId)
                {
                    var user = context.Users.Where(u => u.Id == row.Ticket.TicketLockedBy).Select(u => u.UserName).FirstOrDefault();
                    var text = string.Format("Ticket {0} is locked by {1}", row.Ticket.TicketNumber, user);
                    if (!locked.Contains(text)) locked.Add(text);
                    notAccepted.Add(info);
                    continue;
                }
                list.Add(info);
            }
            // Only responses whose item type is ApLineItemPayInformation get the approved and
            // not-approved sets. For any other type the cast gives null and this step is skipped.
            var accepted = response as SessionUpdateResponse<ApLineItemPayInformation>;
            if (accepted != null)
            {
                accepted.GetApproved(list);
                accepted.GetNotApproved(notAccepted);
            }
        }

        private static ApLineItemPayInformation ApLineToPayInformation(FenlaRaEntities context, AccountPayableLineItem line, TicketHead ticket)
        {
            var info = new ApLineItemPayInformation
            {
                Id = line.Id,
                TicketHeadId = line.TicketHeadId,
                TicketNumber = ticket != null ? ticket.TicketNumber : 0,
                PayToId = line.PayToId,
                PayToName = line.PayToName ?? string.Empty,
                PayToCompany = line.PayToCompany ?? string.Empty,
                AmountDue = line.AmountDue,
                AmountDueInAssignedCurrency = line.AmountDueInAssignedCurrency,
                DueDate = line.DueDate,
                PayAfterDate = line.PayAfterDate,
                PaymentMethod = (PaymentMethod)line.PaymentMethod,
                MailRequired = line.MailRequired
            };
            var customer = context.Customers.Where(c => c.Id == line.PayToId).Select(c => new { c.FirstName, c.LastName, c.Company }).FirstOrDefault();
            if (customer != null)
            {
                info.PayToCustomer = ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim();
                // The customer's company is used only when the line carries no company of its own.
                if (string.IsNullOrEmpty(info.PayToCompany)) info.PayToCompany = customer.Company ?? string.Empty;
            }
            info.YardName = context.Yards.Where(y => y.Id == line.YardId).Select(y => y.YardName).FirstOrDefault() ?? string.Empty;
            return info;
        }

        private static T ApByTicket<T>(FenlaRaEntities context, SessionUpdateRequest request, TicketHead ticket, bool checkForCashCard, T response)
            where T : GetApLineItemsByTicketNumberResponse
        {
            response.Success = true;
            response.CurrentSession = request.CurrentSession;
            // The ticket counts as locked only when another user holds it. The current user's own
            // lock is ignored.
            if (ticket.TicketLockedBy.HasValue && ticket.TicketLockedBy != request.CurrentUserId)
            {
                response.TicketLockedBy = context.Users.Where(u => u.Id == ticket.TicketLockedBy).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                response.TicketLockedWorkstation = ticket.TicketLockedWorkstation ?? string.Empty;
                response.ItemLockEnum = ItemLockEnum.ItemIsLocked;
            }
            else response.ItemLockEnum = ItemLockEnum.ItemIsNotLocked;
            var statuses = ApOpenStatuses();
            var lines = context.AccountPayableLineItems.Where(l => l.TicketHeadId == ticket.Id && statuses.Contains(l.PaymentStatus)).ToList();
            var payList = lines.Select(l => ApLineToPayInformation(context, l, ticket)).ToList();
            // The lines of a locked ticket go only to the not-approved set, and ApPayList is left
            // as it was.
            if (response.ItemLockEnum == ItemLockEnum.ItemIsLocked) response.GetNotApproved(payList);
            else
            {
                response.ApPayList = payList;
                response.GetApproved(payList);
            }
            // The cash card is checked only for the payee of the first open line.
            if (checkForCashCard && lines.Any()) response.ShowCashCard = ApHasCashCard(context, lines.First().PayToId);
            return response;
        }

        private static AccountsPayableCashier ApNewCashier(FenlaRaEntities context, AccountPayableLineItem line, PaymentMethod method, decimal amount,
            string receiptNumber, Guid userId, decimal factor)
        {
            // The payee's names come from the customer row when it exists. Otherwise the company
            // comes from the line and the first and last names stay null.
            var payTo = context.Customers.Where(c => c.Id == line.PayToId).Select(c => new { c.Company, c.FirstName, c.LastName }).FirstOrDefault();
            var cashier = new AccountsPayableCashier
            {
                Id = Guid.NewGuid(),
                PayToId = line.PayToId,
                PayToCompany = payTo != null ? payTo.Company : line.PayToCompany,
                PayToFirstName = payTo != null ? payTo.FirstName : null,
                PayToLastName = payTo != null ? payTo.LastName : null,
                PayToCustomerName = line.PayToName,
                PaidDate = DateTime.Now,
                AmountPaid = amount,
                PaymentMethod = (int)method,
                UserId = userId,
                YardId = line.YardId,
                ReceiptNumber = receiptNumber,
                CurrencyId = line.CurrencyId,
                CurrencyConversionFactor = factor
            };
            context.AccountsPayableCashiers.Add(cashier);
            return cashier;
        }

        private static AccountsPayableCheck ApNewCheck(FenlaRaEntities context, AccountsPayableCashier cashier, AccountPayableCheckInformation info, decimal amount, AccountPayableLineItem line)
        {
            var account = context.CheckAccounts.FirstOrDefault(a => a.Id == info.CheckAccountId);
            if (account == null) return null;
            // Without a given number, the account's next number is used. NextNo always moves past
            // a number at or above it: using 1005 when NextNo is 1001 sets NextNo to 1006, while a
            // number below NextNo leaves it unchanged.
            var number = info.CheckNumber > 0 ? info.CheckNumber : account.NextNo;
            if (number >= account.NextNo) account.NextNo = number + 1;
            account.LastUpdate = DateTime.Now;
            var check = new AccountsPayableCheck
            {
                Id = Guid.NewGuid(),
                AccountsPayableCashierId = cashier.Id,
                CheckAccountId = account.Id,
                CheckNumber = number,
                Amount = amount,
                PayToTheOrderOf = string.IsNullOrEmpty(info.PayToTheOrderOf) ? line.PayToName : info.PayToTheOrderOf,
                Memo = info.Memo,
                Company = info.Company,
                Address1 = line.PayToAddr1,
                Address2 = line.PayToAddr2,
                City = string.IsNullOrEmpty(info.City) ? line.PayToCity : info.City,
                State = string.IsNullOrEmpty(info.State) ? line.PayToState : info.State,
                Zip = string.IsNullOrEmpty(info.Zip) ? line.PayToZip : info.Zip,
                CheckDate = cashier.PaidDate,
                CheckStatus = (int)CheckStatus.Paid,
                CurrencyId = info.CurrencyId != Guid.Empty ? info.CurrencyId : line.CurrencyId,
                CurrencyConversionFactor = info.CurrencyConversionFactor != 0 ? info.CurrencyConversionFactor : cashier.CurrencyConversionFactor
            };
            context.AccountsPayableChecks.Add(check);
            return check;
        }

        private static void ApNewCreditCard(FenlaRaEntities context, AccountsPayableCashier cashier, AccountPayableCreditCardInformation info)
        {
            context.AccountsPayableCreditCards.Add(new AccountsPayableCreditCard
            {
                Id = Guid.NewGuid(),
                AccountsPayableCashierId = cashier.Id,
                AuthorizationNumber = info.AuthorizationNumber,
                Memo = info.Memo,
                Status = (int)CreditCardStatus.Paid
            });
        }

        /// <summary>The cash that leaves the drawer: a cash payment whole, an EZ cash payment its cash remainder.</summary>
        private static decimal ApCashOut(PaymentMethod method, decimal amount, decimal cashRemainder)
        {
            // Credit card, check and every other method move no cash, so they return 0.
            if (method == PaymentMethod.Cash) return amount;
            if (method == PaymentMethod.EZCash) return cashRemainder;
            return 0m;
        }

        /// <summary>Books a cash payment (negative: a voided one) to the open cash drawer.</summary>
        private static void ApDrawerPayment(FenlaRaEntities context, Guid? cashDrawerId, decimal amount)
        {
            // Nothing is booked when there is no drawer id, the amount is zero, or the drawer is
            // not found.
            if (!cashDrawerId.HasValue || cashDrawerId.Value == Guid.Empty || amount == 0) return;
            var drawer = context.CashDrawers.FirstOrDefault(d => d.Id == cashDrawerId.Value);
            if (drawer == null) return;
            drawer.CashPayements += amount;
            // DrawerBalance recomputes CashinDrawer after every change to CashPayements.
            drawer.CashinDrawer = DrawerBalance(drawer);
        }

        /// <summary>A ticket whose lines are all paid (or void) is Paid; with some paid, Partial_Paid; else Closed.</summary>
        private static void ApUpdateTicketStatus(FenlaRaEntities context, Guid ticketHeadId, AccountPayableLineItem changed)
        {
            var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == ticketHeadId);
            if (ticket == null) return;
            // The other lines are read from the database, and the changed line is added with its
            // in-memory status, so the result does not depend on that line having been saved.
            var statuses = context.AccountPayableLineItems.Where(l => l.TicketHeadId == ticketHeadId && l.Id != changed.Id).Select(l => l.PaymentStatus).ToList();
            statuses.Add(changed.PaymentStatus);
            var live = statuses.Where(s => s != (int)PaymentStatus.Void).ToList();
            var paid = live.Count(s => s == (int)PaymentStatus.Paid || s == (int)PaymentStatus.Closed);
            var unpaid = ApOpenStatuses();
            // Void lines are ignored, and Paid and Closed lines both count as paid. For example,
            // Paid, Open and Void give Partial_Paid, while Paid and Void give Paid. With nothing
            // paid, a ticket marked Paid or Partial_Paid becomes Closed and any other status is
            // left unchanged.
            if (paid > 0 && live.All(s => !unpaid.Contains(s))) ticket.TicketStatus = (int)TicketHeaderStatus.Paid;
            else if (paid > 0) ticket.TicketStatus = (int)TicketHeaderStatus.Partial_Paid;
            else if (ticket.TicketStatus == (int)TicketHeaderStatus.Paid || ticket.TicketStatus == (int)TicketHeaderStatus.Partial_Paid)
                ticket.TicketStatus = (int)TicketHeaderStatus.Closed;
        }

        /// <summary>
        /// Voids the paid lines named (or the one line id): each line becomes Void with its void date, user and a void
        /// cashier record that takes back the amount under a new receipt number; a cash amount goes back into the drawer.
        /// Answers the failure text, or null.
        /// </summary>
        private static string ApVoid(FenlaRaEntities context, BaseRequest request, List<AccountPayableLineItemInformation> infos, Guid lineId,
            string receiptNumber, Guid cashDrawerId, bool overrideWithCash, Action<AccountsPayableCashier, AccountsPayableCashier> voidPayment)
        {
            var ids = infos.Select(i => i.Id).ToList();
            // The ids of the given lines are used. The single line id is used only when that list
            // is empty.
            if (!ids.Any() && lineId != Guid.Empty) ids.Add(lineId);
            var lines = context.AccountPayableLineItems.Where(l => ids.Contains(l.Id)).ToList();
            if (!lines.Any()) return "No payment to void";
            // Every line must be Paid and have a cashier row; otherwise no line is voided.
            if (lines.Any(l => !l.CashierId.HasValue || l.PaymentStatus != (int)PaymentStatus.Paid)) return "Only a paid line can be voided";
            var userId = request.VoidedByUserId != Guid.Empty ? request.VoidedByUserId : request.CurrentUserId;
            // Lines are grouped by the cashier row that paid them, so each payment gets a single
            // void row.
            foreach (var group in lines.GroupBy(l => l.CashierId.Value))
            {
                var paid = context.AccountsPayableCashiers.First(c => c.Id == group.Key);
                // For example, two lines of one payment paid 40 and 60 give a void row of -100.
                var amount = group.Sum(l => l.PaidAmountInAssignedCurrency);
                var method = overrideWithCash ? PaymentMethod.Cash : (PaymentMethod)paid.PaymentMethod;
                // The void row takes its payee from the first line of the group and the currency
                // factor of the original payment.
                var voidCashier = ApNewCashier(context, group.First(), method, -amount, receiptNumber, userId, paid.CurrencyConversionFactor);
                voidCashier.CashDrawerId = cashDrawerId == Guid.Empty ? null : cashDrawerId;
                voidCashier.RoundAction = paid.RoundAction;
                // The payment counts as whole when every one of its lines is being voided. Only
                // then are its rounding, cash remainder and deduction reversed.
                var whole = group.Count() == context.AccountPayableLineItems.Count(l => l.CashierId == paid.Id);
                if (whole)
                {
                    voidCashier.RoundAmount = -paid.RoundAmount;
                    voidCashier.CashRemainderPaid = -paid.CashRemainderPaid;
                    voidCashier.PaymentMethodDeduction = -paid.PaymentMethodDeduction;
                }
                foreach (var line in group)
                {
                    line.PaymentStatus = (int)PaymentStatus.Void;
                    line.VoidDate = voidCashier.PaidDate;
                    line.VoidedByUserId = userId;
                    line.VoidCashierId = voidCashier.Id;
                }
                if (voidPayment != null) voidPayment(paid, voidCashier);
                // Returns the cash that left the drawer: all of a cash payment, or the remainder
                // of an EZ cash payment when it is voided whole. The amount is booked as a
                // negative to the void row's drawer.
                ApDrawerPayment(context, voidCashier.CashDrawerId, -ApCashOut(method, amount, whole ? paid.CashRemainderPaid : 0m));
            }
            // Each voided line's ticket is re-rated, which can move a Paid ticket back to
            // Partial_Paid or Closed.
            foreach (var line in lines) ApUpdateTicketStatus(context, line.TicketHeadId, line);
            if (!request.BypassSave) context.SaveChanges();
            return null;
        }
        #endregion
    }
}
