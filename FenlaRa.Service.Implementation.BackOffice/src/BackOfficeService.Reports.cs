/*
 * Builds the back office's reports and printouts from the entity context and returns them as
 * response contracts. Most public methods follow one path: the request's parameters become a
 * ReportFilter, a helper loads the matching rows (ReportTicketLinesOf for ticket lines,
 * ReportInventoryAdjustmentsOf, ReportPacksOf, ReportShipmentsOf, ReportCashierOf,
 * ReportYardTransfersOf), and each row is shaped by ReportRow, ReportSet or ReportTicketRow. The
 * rows are then wrapped with the filter's parameters by ReportInformationOf, and are optionally
 * paged by ReportPage. ReportRow copies like-named plain members first and ReportSet then overlays
 * a computed values dictionary, so that order decides which value a member ends with. The static
 * ReportRowOptions cache is the only state shared between calls.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Reports  (Some of these are not in the Reports menu but they are reports)
        /// <summary>
        /// Builds a single summary row from ticket lines grouped into tickets, with payment totals
        /// per method split by same-day and later payment. It also reads one extra query for held
        /// tickets and one for the receipts' payment method deductions.
        /// </summary>
        public BuyingActivityReportResponse BuyingActivityReport(BuyingActivityReportRequest request)
        {
            return Run(request, context =>
            {
                // One row: the counts and totals of the tickets closed in the dates, split by how their payments were made,
                // on the day the ticket closed (same day) or later (different day).
                var filter = new ReportFilter(request.Parameters);
                // The lines still come one per ticket line, and voided tickets are removed here.
                // The date field is closed date unless a DateFilter parameter chooses another.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
                // Collapses lines into tickets. Amount sums every line's ExtendedAmount; for
                // example, lines of 40 and 60 give 100. Payments come from the first line only,
                // because ReportTicketLinesOf gives every line of a ticket the same payment list,
                // so summing across lines would count each payment once per line. Void payments
                // are dropped here.
                var tickets = lines.GroupBy(l => l.Head.Id).Select(g => new { Head = g.First().Head, Amount = g.Sum(l => l.Item.ExtendedAmount), Payments = g.First().Payments.Where(p => p.PaymentStatus != (int)PaymentStatus.Void).ToList() }).ToList();
                // YardName joins the distinct yard names of all lines with a comma and a space.
                // The names come from each line's Values, where a line without a yard holds an
                // empty string.
                var row = new BuyingActivityReportInformation { StartDate = filter.Start, EndDate = filter.End, YardName = string.Join(", ", lines.Select(l => (string)l.Values["YardName"]).Distinct()) };
                // Flattens every dated payment of every ticket, so payments with no PaidDate count
                // in none of the method totals below. SameDay compares calendar dates only and is
                // false when the ticket has no closed date.
                var all = tickets.SelectMany(t => t.Payments.Where(p => p.PaidDate.HasValue).Select(p => new { Payment = p, SameDay = t.Head.DateClosed.HasValue && p.PaidDate.Value.Date == t.Head.DateClosed.Value.Date })).ToList();
                // Sums PaidAmount for one payment method. A null flag takes all payments, true
                // only same-day ones, and false only the rest. For example, cash of 50 paid on the
                // closing day and 30 paid later gives 80, 50 and 30.
                Func<PaymentMethod, bool?, decimal> paid = (method, same) => all.Where(p => p.Payment.PaymentMethod == (int)method && (!same.HasValue || p.SameDay == same.Value)).Sum(p => p.Payment.PaidAmount);
                // A ticket is fully paid only when it has at least one payment and every payment
                // is dated and has PaidAmount at least AmountDue. A ticket with no payments is
                // neither fully nor partly paid.
                var fully = tickets.Where(t => t.Payments.Count > 0 && t.Payments.All(p => p.PaidDate.HasValue && p.PaidAmount >= p.AmountDue)).ToList();
                // Partial means some payment above zero but not fully paid. Contains finds the
                // same objects because fully was filtered from this tickets list.
                var partial = tickets.Where(t => t.Payments.Any(p => p.PaidAmount > 0) && !fully.Contains(t)).ToList();
                row.TotalTickets = tickets.Count;
                // TotalTickets counts every grouped ticket, while ClosedTickets counts only those
                // with a closed date.
                row.ClosedTickets = tickets.Count(t => t.Head.DateClosed.HasValue);
                // Held tickets come from a separate query on TicketHeads by creation date, so the
                // customer, commodity and user filters of the line query do not apply to this
                // count.
                int held = (int)TicketHeaderStatus.Hold;
                DateTime start = filter.Start, end = filter.End;
                // Only the yard ids are read from the database. The yard filter then runs in
                // memory on them, and an empty yard list counts every held ticket.
                row.HeldTickets = context.TicketHeads.Where(t => t.TicketStatus == held && t.DateCreated >= start && t.DateCreated <= end).Select(t => t.YardId).ToList().Count(y => ReportFilter.In(filter.Yards, y));
                row.FullyPaid = fully.Count;
                row.PartialPaid = partial.Count;
                row.FullyPaidTicketAmount = fully.Sum(t => t.Payments.Sum(p => p.PaidAmount));
                row.PartialPaidTicketAmount = partial.Sum(t => t.Payments.Sum(p => p.PaidAmount));
                // The paid total is the sum of the fully and partly paid amounts, so payments of
                // tickets in neither group are not included.
                row.TotalPaidAmount = row.FullyPaidTicketAmount + row.PartialPaidTicketAmount;
                row.PurchaseAmountClosedTicket = tickets.Sum(t => t.Amount);
                row.PurchaseAmountFullTicket = fully.Sum(t => t.Amount);
                row.PurchaseAmountPartialTicket = partial.Sum(t => t.Amount);
                // TotalPurchaseAmount is the same figure as the purchase amount of all grouped
                // tickets.
                row.TotalPurchaseAmount = row.PurchaseAmountClosedTicket;
                // Each payment method fills a total, a same-day and a different-day column. The
                // different-day figure always equals the total minus the same-day figure, because
                // each payment is either same day or not.
                row.CashTotal = paid(PaymentMethod.Cash, null); row.CashSameDay = paid(PaymentMethod.Cash, true); row.CashDifferentDay = paid(PaymentMethod.Cash, false);
                row.CheckPaymentTotal = paid(PaymentMethod.Check, null); row.CheckPaidSameDay = paid(PaymentMethod.Check, true); row.CheckPaidDifferentDay = paid(PaymentMethod.Check, false);
                row.EzCashTotal = paid(PaymentMethod.EZCash, null); row.EzCashSameDay = paid(PaymentMethod.EZCash, true); row.EzCashDifferentDay = paid(PaymentMethod.EZCash, false);
                row.CreditCardTotal = paid(PaymentMethod.CreditCard, null); row.CreditCardSameDay = paid(PaymentMethod.CreditCard, true); row.CreditCardDifferentDay = paid(PaymentMethod.CreditCard, false);
                row.InvoiceTotal = paid(PaymentMethod.Invoice, null); row.InvoiceSameDay = paid(PaymentMethod.Invoice, true); row.InvoiceDifferentDay = paid(PaymentMethod.Invoice, false);
                row.WriteOffTotalPaid = paid(PaymentMethod.WriteOff, null); row.WriteOffSameDay = paid(PaymentMethod.WriteOff, true); row.WriteOffDifferentDay = paid(PaymentMethod.WriteOff, false);
                row.TransferredToAccountingTotal = paid(PaymentMethod.TransferredToAccounting, null); row.TransferredToAccountingSameDay = paid(PaymentMethod.TransferredToAccounting, true); row.TransferredToAccountingDifferentDay = paid(PaymentMethod.TransferredToAccounting, false);
                // The prepaid columns come from the IxnorelPrepayCreditCard method.
                row.PrepaidPaymentsTotal = paid(PaymentMethod.IxnorelPrepayCreditCard, null); row.PrepaidPaymentsSameDay = paid(PaymentMethod.IxnorelPrepayCreditCard, true); row.PrepaidPaymentsDifferentday = paid(PaymentMethod.IxnorelPrepayCreditCard, false);
                // The cashier totals cover every dated payment of any method. The different-day
                // figure is taken as a difference, which gives the same result as summing the
                // payments that are not same day.
                row.CashierTotalPaid = all.Sum(p => p.Payment.PaidAmount); row.CashierTotalSameDay = all.Where(p => p.SameDay).Sum(p => p.Payment.PaidAmount); row.CashierTotalDifferentDay = row.CashierTotalPaid - row.CashierTotalSameDay;
                // Distinct cashier ids mean that a receipt paying several tickets has its
                // PaymentMethodDeduction counted once.
                var cashierIds = all.Where(p => p.Payment.CashierId.HasValue).Select(p => p.Payment.CashierId.Value).Distinct().ToList();
                // Reads the cashier rows for those ids and sums their deductions in memory.
                row.PayMethodDeductionTotal = context.AccountsPayableCashiers.Where(c => cashierIds.Contains(c.Id)).ToList().Sum(c => c.PaymentMethodDeduction);
                // The report holds exactly one row, carrying the filter's parameters.
                return new BuyingActivityReportResponse { BuyingActivityReport = ReportInformationOf(new[] { row }, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists receipts newest first, each with its line items, ticket numbers and yard name. All
        /// line items, heads and yards are read in three queries before the loop, so the loop
        /// itself runs no queries.
        /// </summary>
        public GetCustomersReceiptsResponse GetCustomersReceipts(GetCustomersReceiptsRequest request)
        {
            return Run(request, context =>
            {
                // The cashier receipts paid since the start date in the given yards whose receipt number or pay-to name holds the search text.
                var yardIds = (request.YardList ?? new List<YardListInformation>()).Select(y => y.Id).ToList();
                // Clamps the start to MinDate. An unset request date, which is earlier than 1753,
                // becomes MinDate, so the query never compares against a smaller date.
                var start = request.StartDate > ReportFilter.MinDate ? request.StartDate : ReportFilter.MinDate;
                // The query is only composed here. The yard and text conditions are added to it
                // below before it runs.
                var cashiers = context.AccountsPayableCashiers.Where(c => c.PaidDate >= start);
                // An empty yard list adds no yard condition. When yards are given, receipts with
                // no YardId are excluded.
                if (yardIds.Count > 0) cashiers = cashiers.Where(c => c.YardId.HasValue && yardIds.Contains(c.YardId.Value));
                // The search text is matched as a substring on the receipt number, company, first
                // name and last name, with any one match enough.
                if (!string.IsNullOrEmpty(request.SearchText))
                    cashiers = cashiers.Where(c => c.ReceiptNumber.Contains(request.SearchText) || c.PayToCompany.Contains(request.SearchText) || c.PayToFirstName.Contains(request.SearchText) || c.PayToLastName.Contains(request.SearchText));
                // Newest first. The response keeps this order.
                var list = cashiers.OrderByDescending(c => c.PaidDate).ToList();
                var ids = list.Select(c => c.Id).ToList();
                // All line items of the found receipts are read in one query. They are split per
                // receipt in the loop.
                var lineItems = context.AccountPayableLineItems.Where(a => a.CashierId.HasValue && ids.Contains(a.CashierId.Value)).ToList();
                var headIds = lineItems.Select(a => a.TicketHeadId).Distinct().ToList();
                // Heads keyed by id, so each ticket number lookup below is a dictionary hit.
                var heads = context.TicketHeads.Where(t => headIds.Contains(t.Id)).ToDictionary(t => t.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var response = new GetCustomersReceiptsResponse { Success = true };
                foreach (var cashier in list)
                {
                    // This filters the already loaded list, so no query runs per receipt.
                    var items = lineItems.Where(a => a.CashierId == cashier.Id).ToList();
                    // TicketHeadId is the first item's head, or Guid.Empty for a receipt with no
                    // items. TicketNumbers skips items whose head was not loaded. YardName is
                    // empty when the receipt has no yard or an unknown one.
                    var receipt = new ReprintTicketListInformation
                    {
                        Id = cashier.Id, ReceiptNumber = cashier.ReceiptNumber, CustomerId = cashier.PayToId, PaidDate = cashier.PaidDate, Company = cashier.PayToCompany,
                        FirstName = cashier.PayToFirstName, LastName = cashier.PayToLastName, AmountPaid = cashier.AmountPaid, PaymentMethod = cashier.PaymentMethod, CashRemainderPaid = cashier.CashRemainderPaid,
                        YardId = cashier.YardId ?? Guid.Empty, YardName = cashier.YardId.HasValue && yards.ContainsKey(cashier.YardId.Value) ? yards[cashier.YardId.Value].YardName : string.Empty,
                        TicketHeadId = items.Select(a => a.TicketHeadId).FirstOrDefault(),
                        TicketNumbers = items.Where(a => heads.ContainsKey(a.TicketHeadId)).Select(a => heads[a.TicketHeadId].TicketNumber).Distinct().ToList(),
                        AccountPayableLineItems = items.Select(a => ReportRow<AccountPayableLineItemInformation>(a)).ToList()
                    };
                    response.Receipts.Add(receipt);
                }
                return response;
            });
        }

        /// <summary>
        /// Shapes one receipt for reprinting, with its customer, first check and paid ticket lines.
        /// </summary>
        public GetCustomerReceiptResponse GetCustomerReceipt(GetCustomerReceiptRequest request)
        {
            return Run(request, context =>
            {
                var cashier = context.AccountsPayableCashiers.FirstOrDefault(c => c.Id == request.Id);
                // An unknown id returns only FailureInformation, so Success keeps its default.
                if (cashier == null) return new GetCustomerReceiptResponse { FailureInformation = "Receipt not found" };
                // The customer may be missing. The fields below then fall back to the pay-to
                // values stored on the receipt or to empty strings.
                var customer = context.Customers.FirstOrDefault(c => c.Id == cashier.PayToId);
                var items = context.AccountPayableLineItems.Where(a => a.CashierId == cashier.Id).ToList();
                var headIds = items.Select(a => a.TicketHeadId).ToList();
                var heads = context.TicketHeads.Where(t => headIds.Contains(t.Id)).ToDictionary(t => t.Id);
                // Takes the first check written for this receipt. CheckNumber stays 0 when there
                // is none.
                var check = context.AccountsPayableChecks.FirstOrDefault(c => c.AccountsPayableCashierId == cashier.Id);
                int receiptNumber;
                // The stored receipt number is text. TryParse leaves receiptNumber at 0 when the
                // text is not a whole number that fits an int.
                int.TryParse(cashier.ReceiptNumber, out receiptNumber);
                // Company prefers the customer's current company, while PayToCompany keeps the
                // name stored on the receipt. The line items skip any item whose ticket head was
                // not loaded.
                var receipt = new QuickReceiptReprintInformation
                {
                    Id = cashier.Id, CustomerId = cashier.PayToId, CustomerNumber = customer != null ? customer.CustomerNumber : string.Empty, PaidDate = cashier.PaidDate,
                    PayToCompany = cashier.PayToCompany, Company = customer != null ? customer.Company : cashier.PayToCompany, FirstName = cashier.PayToFirstName, LastName = cashier.PayToLastName,
                    ReceiptNumber = receiptNumber, CheckNumber = check != null ? check.CheckNumber : 0,
                    LineItems = items.Where(a => heads.ContainsKey(a.TicketHeadId)).Select(a => new QuickReceiptLineItemInformation { TicketNumber = heads[a.TicketHeadId].TicketNumber, TicketDate = heads[a.TicketHeadId].DateCreated, PaidAmount = a.PaidAmount }).ToList()
                };
                return new GetCustomerReceiptResponse { Receipt = receipt, Success = true };
            });
        }

        /// <summary>
        /// Fills one printed check row plus numbered keys for up to 30 of the tickets it pays. The
        /// row's members are matched to those keys by name in ReportSet.
        /// </summary>
        public PrintCheckReportResponse PrintCheckReport(PrintCheckReportRequest request)
        {
            return Run(request, context =>
            {
                // The check chosen by its id (a GuidValue parameter), with up to 30 of the tickets it pays.
                var filter = new ReportFilter(request.Parameters);
                // Every parameter's GuidValue is a candidate, whatever its parameter type.
                var ids = filter.Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                // The id is first tried as a check id, then as a receipt (cashier) id, so passing
                // a receipt's id also finds its check.
                var check = context.AccountsPayableChecks.FirstOrDefault(c => ids.Contains(c.Id)) ?? context.AccountsPayableChecks.FirstOrDefault(c => ids.Contains(c.AccountsPayableCashierId));
                if (check == null) return new PrintCheckReportResponse { FailureInformation = "Check not found" };
                // First, unlike the other lookups here, throws InvalidOperationException when the
                // check's cashier row does not exist.
                var cashier = context.AccountsPayableCashiers.First(c => c.Id == check.AccountsPayableCashierId);
                var account = context.CheckAccounts.FirstOrDefault(a => a.Id == check.CheckAccountId);
                var customer = context.Customers.FirstOrDefault(c => c.Id == cashier.PayToId);
                // Copies the check's plain columns by name. The explicit assignments below then
                // replace any that share a name.
                var row = ReportRow<ReportPrintedCheckInformation>(check);
                row.ApCheckId = check.Id;
                row.CheckAmount = check.Amount;
                row.PaidAmount = cashier.AmountPaid;
                row.PaidDate = cashier.PaidDate;
                row.PayToCompany = cashier.PayToCompany;
                // The account, routing and account number fields are empty strings when the check
                // account is not found.
                row.CheckingAccount = account != null ? account.Name : string.Empty;
                row.RoutingNumber = account != null ? account.RouteNo : string.Empty;
                row.CheckingAccountNumber = account != null ? account.AcctNo : string.Empty;
                row.CustomerNumber = customer != null ? customer.CustomerNumber : string.Empty;
                row.CustomerAccountNumber = customer != null ? customer.AcctCustomerNumber : string.Empty;
                row.CurrencyConversionFactor = check.CurrencyConversionFactor;
                // Two decimals and the invariant culture with no group separator, so 1234.5
                // becomes "1234.50" whatever the server's culture.
                row.CheckAmountText = check.Amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                // Items are ordered by ticket number, and that order decides which ticket gets
                // which numbered key.
                var lines = context.AccountPayableLineItems.Where(a => a.CashierId == cashier.Id).Select(a => new { Item = a, Head = a.TicketHead }).OrderBy(a => a.Head.TicketNumber).ToList();
                var values = new Dictionary<string, object>();
                // The keys run from 1 to 30, for example TicketNumber1 to TicketNumber30. A 31st
                // line onward gets no numbered keys.
                for (var i = 0; i < lines.Count && i < 30; i++)
                {
                    values["TicketNumber" + (i + 1)] = lines[i].Head.TicketNumber;
                    values["PaidDate" + (i + 1)] = lines[i].Item.PaidDate;
                    values["ClosedDate" + (i + 1)] = lines[i].Head.DateClosed;
                    values["PaidAmount" + (i + 1)] = lines[i].Item.PaidAmount;
                    values["PurchaseOrderNumber" + (i + 1)] = lines[i].Head.PurchaseOrderNumber;
                    values["BolNumber" + (i + 1)] = lines[i].Head.BolNumber;
                }
                // The unnumbered keys repeat the first ticket for forms that show a single ticket.
                if (lines.Count > 0)
                {
                    values["TicketNumber"] = lines[0].Head.TicketNumber;
                    values["TicketItemAmountPaid"] = lines[0].Item.PaidAmount;
                    values["PurchaseOrderNumber"] = lines[0].Head.PurchaseOrderNumber;
                    values["BolNumber"] = lines[0].Head.BolNumber;
                }
                values["TotalRow1"] = lines.Take(10).Sum(l => l.Item.PaidAmount);
                values["TotalRow2"] = lines.Skip(10).Take(10).Sum(l => l.Item.PaidAmount);
                values["TotalRow3"] = lines.Skip(20).Take(10).Sum(l => l.Item.PaidAmount);
                // ReportSet sets only the row members whose names match keys, and keys with no
                // matching member are ignored.
                return new PrintCheckReportResponse { ReportItems = ReportSet(row, values), Success = true };
            });
        }

        /// <summary>
        /// Finds one report by id, or by name when no id is given.
        /// </summary>
        public GetReportInfoResponse GetReportInfo(GetReportInfoRequest request)
        {
            return Run(request, context =>
            {
                // A non-empty ReportId wins. Otherwise ReportName is compared with both the
                // report's Name and its TypeName.
                var reports = request.ReportId != Guid.Empty ? context.Reports.Where(r => r.Id == request.ReportId) : context.Reports.Where(r => r.Name == request.ReportName || r.TypeName == request.ReportName);
                var report = ReportQuickOf(context, reports).FirstOrDefault();
                // No match returns only a failure message.
                if (report == null) return new GetReportInfoResponse { FailureInformation = "Report not found" };
                return new GetReportInfoResponse { ReportInfo = report, Success = true };
            });
        }

        /// <summary>
        /// Returns one row per line of the chosen tickets. Each row is enriched with the receipt
        /// that paid it and with ticket-wide totals.
        /// </summary>
        public GetReceiptReportResponse GetReceiptReport(GetReceiptReportRequest request)
        {
            return Run(request, context =>
            {
                // The lines of the tickets a receipt (cashier) pays, or of the given tickets; the receipt is chosen by its id or its number.
                var filter = new ReportFilter(request.Parameters);
                // Ids and texts come from any parameter. Each text is taken as a receipt number.
                var ids = filter.Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var numbers = filter.Parameters.Select(p => p.TextValue).Where(t => !string.IsNullOrEmpty(t)).ToList();
                // Receipts are matched by id or by receipt number.
                var cashiers = context.AccountsPayableCashiers.Where(c => ids.Contains(c.Id) || numbers.Contains(c.ReceiptNumber)).ToList();
                // Only when numbers were given, receipts are narrowed to the request's yard.
                // Receipts found by id are kept whatever their yard, because receipt numbers can
                // repeat across yards.
                if (request.YardId != Guid.Empty && numbers.Count > 0) cashiers = cashiers.Where(c => ids.Contains(c.Id) || c.YardId == request.YardId).ToList();
                var cashierIds = cashiers.Select(c => c.Id).ToList();
                // Ticket heads paid by the found receipts, plus any id parameter that is itself a
                // ticket head id, read as one distinct list.
                var headIds = context.AccountPayableLineItems.Where(a => a.CashierId.HasValue && cashierIds.Contains(a.CashierId.Value)).Select(a => a.TicketHeadId).Concat(context.TicketHeads.Where(t => ids.Contains(t.Id)).Select(t => t.Id)).Distinct().ToList();
                // An empty filter means no date, yard, customer, commodity or user condition
                // applies to these chosen tickets.
                var lines = ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => headIds.Contains(i.TicketHeadId)));
                var response = new GetReceiptReportResponse { Success = true };
                foreach (var line in lines)
                {
                    var row = ReportTicketRow<ReportPrintedReceiptInformation>(line);
                    // Takes the first loaded receipt that made any of the ticket's payments. A
                    // ticket paid by two receipts shows the one listed first.
                    var cashier = cashiers.FirstOrDefault(c => line.Payments.Any(p => p.CashierId == c.Id));
                    if (cashier != null)
                    {
                        row.ReceiptNumber = cashier.ReceiptNumber;
                        row.AmountPaid = cashier.AmountPaid;
                        row.PaidDate = cashier.PaidDate;
                        row.PaymentMethod = cashier.PaymentMethod;
                        // The stored int is cast to the enum and named. A value with no enum
                        // member prints as its number.
                        row.PaymentMethodName = ((PaymentMethod)cashier.PaymentMethod).ToString();
                        row.RoundAmount = cashier.RoundAmount;
                        row.RoundAction = cashier.RoundAction;
                        row.CashRemainderPaid = cashier.CashRemainderPaid;
                        row.PaymentMethodDeduction = cashier.PaymentMethodDeduction;
                        row.AccountsPaybaleCashierId = cashier.Id;
                        row.CurrencyConversionFactor = cashier.CurrencyConversionFactor;
                    }
                    // Sums every loaded line of the same ticket, so each row repeats the ticket
                    // total. Lines of 40 and 60 both show 100.
                    row.TicketTotal = lines.Where(l => l.Head.Id == line.Head.Id).Sum(l => l.Item.ExtendedAmount);
                    // Ticket tax total is the sum of each line's tax amounts across the ticket.
                    row.TicketTaxTotal = lines.Where(l => l.Head.Id == line.Head.Id).Sum(l => l.Taxes.Sum(t => t.TaxAmount));
                    // AmountDue is summed over all of the ticket's payments, void ones included.
                    row.TicketAmountDueTotal = line.Payments.Sum(p => p.AmountDue);
                    response.ReportItems.Add(row);
                }
                // Optional reorder by ticket number, then line sequence.
                if (request.AllowSort) response.ReportItems = response.ReportItems.OrderBy(r => r.TicketNumber).ThenBy(r => r.Sequence).ToList();
                return response;
            });
        }

        /// <summary>
        /// Finds a receipt by exact number, optionally within one yard, and returns its basic print
        /// fields.
        /// </summary>
        public GetBasicReceiptReportResponse GetBasicReceiptReport(GetBasicReceiptReportRequest request)
        {
            return Run(request, context =>
            {
                var cashiers = context.AccountsPayableCashiers.Where(c => c.ReceiptNumber == request.ReceiptNumber);
                if (request.YardId != Guid.Empty) cashiers = cashiers.Where(c => c.YardId == request.YardId);
                var cashier = cashiers.FirstOrDefault();
                // The failure message includes the searched number.
                if (cashier == null) return new GetBasicReceiptReportResponse { FailureInformation = "Receipt " + request.ReceiptNumber + " not found" };
                var customer = context.Customers.FirstOrDefault(c => c.Id == cashier.PayToId);
                // The names come from the customer record when found, else from the receipt's
                // stored pay-to names. MiddleName is then empty.
                return new GetBasicReceiptReportResponse
                {
                    BasicReceiptInformation = new BasicReceiptInformation
                    {
                        ReceiptNumber = cashier.ReceiptNumber, PaidDate = cashier.PaidDate, PaidAmount = cashier.AmountPaid,
                        CustomerFirstName = customer != null ? customer.FirstName : cashier.PayToFirstName, CustomerMiddleName = customer != null ? customer.MiddleName : string.Empty,
                        CustomerLastName = customer != null ? customer.LastName : cashier.PayToLastName
                    },
                    Success = true
                };
            });
        }

        /// <summary>
        /// Returns one row per line of the tickets chosen by id or by number, each with its ticket
        /// total and pay-to customer.
        /// </summary>
        public GetScaleTicketReportResponse GetScaleTicketReport(GetScaleTicketReportRequest request)
        {
            return Run(request, context =>
            {
                // The lines of the tickets chosen by id (GuidValue parameters) or by number (TicketNumber parameters).
                var filter = new ReportFilter(request.Parameters);
                var ids = filter.Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                // Convert.ToInt64 turns a null TextValue into 0 and throws FormatException on text
                // that is not a number.
                var numbers = filter.Parameters.Where(p => p.ParameterName == "TicketNumber").Select(p => Convert.ToInt64(p.TextValue)).ToList();
                // Heads found by number are appended to the ids. Ids that are not ticket heads
                // simply match no items.
                ids.AddRange(context.TicketHeads.Where(t => numbers.Contains(t.TicketNumber)).Select(t => t.Id));
                // No date or pick filter applies to chosen tickets.
                var lines = ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => ids.Contains(i.TicketHeadId)));
                var response = new GetScaleTicketReportResponse { Success = true };
                foreach (var line in lines)
                {
                    var row = ReportTicketRow<ReportScaleTicketInformation>(line);
                    // Every row of a ticket carries the same ticket total.
                    row.TicketTotal = lines.Where(l => l.Head.Id == line.Head.Id).Sum(l => l.Item.ExtendedAmount);
                    // PayTo is null only when neither pay-to nor buy-from customer was found,
                    // because ReportTicketLinesOf falls back to the customer.
                    row.PayToId = line.PayTo != null ? line.PayTo.Id : Guid.Empty;
                    row.PayToNumber = line.PayTo != null ? line.PayTo.CustomerNumber : string.Empty;
                    response.ReportItems.Add(row);
                }
                if (request.AllowSort) response.ReportItems = response.ReportItems.OrderBy(r => r.TicketNumber).ThenBy(r => r.Sequence).ToList();
                return response;
            });
        }

        /// <summary>
        /// Lists lines of held tickets by ticket date, one page at a time.
        /// </summary>
        public GetHeldTicketByDateExtendedResponse GetHeldTicketByDate(GetHeldTicketByDateExtendedRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Ticket date is the default date field here. Only tickets whose status is Hold
                // remain.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Ticket_Date).Where(l => l.Head.TicketStatus == (int)TicketHeaderStatus.Hold).ToList();
                var rows = lines.Select(l =>
                {
                    var row = ReportTicketRow<HeldTicketReportByDateInformation>(l);
                    row.ItemDescription = l.Item.PrintDescription;
                    row.HoldDescription = l.Head.Description;
                    // Short date strings follow the server's current culture.
                    row.TicketDate = l.Head.DateCreated.ToShortDateString();
                    row.StartDate = filter.Start.ToShortDateString();
                    row.EndDate = filter.End.ToShortDateString();
                    return row;
                }).ToList();
                // RecordCount counts every row before paging, so a record-count call still learns
                // the total.
                var response = new GetHeldTicketByDateExtendedResponse { RecordCount = rows.Count, Success = true };
                response.HeldTicketsInfo = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters);
                return response;
            });
        }

        /// <summary>
        /// Runs the shared summary builder with a plain response.
        /// </summary>
        public SummaryScalePurchaseResponse SummaryScalePurchase(SummaryScalePurchaseRequest request)
        {
            return Run(request, context => ReportSummaryScalePurchaseOf(context, request, new SummaryScalePurchaseResponse()));
        }

        /// <summary>
        /// Runs the same builder, then pages the rows and adds the yard and account type lists.
        /// </summary>
        public SummaryScalePurchaseExtendedResponse SummaryScalePurchaseExtended(SummaryScalePurchaseExtendedRequest request)
        {
            return Run(request, context =>
            {
                var response = ReportSummaryScalePurchaseOf(context, request, new SummaryScalePurchaseExtendedResponse());
                // This keeps a reference to the full row list before the collection is replaced by
                // one page.
                var rows = response.SummaryScaleInfo.Collection;
                response.RecordCount = rows.Count;
                response.SummaryScaleInfo.Collection = ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount);
                // The yard and account type lists come from all rows, not just the page. Each
                // distinct yard id takes the name of its first row.
                response.YardList = rows.GroupBy(r => r.YardId).Select(g => new ReportExtendedGenericIdInformation { Id = g.Key, Description = g.First().YardName }).ToList();
                // Rows with no account type, Guid.Empty, are left out of the list.
                response.AccountTypeList = rows.Where(r => r.CustomerAccountTypeId != Guid.Empty).GroupBy(r => r.CustomerAccountTypeId).Select(g => new ReportExtendedGenericIdInformation { Id = g.Key, Description = g.First().CustomerAccountType }).ToList();
                return response;
            });
        }

        /// <summary>
        /// Lists live commodities by code, each with its yard, unit and parent commodity.
        /// </summary>
        public GetCommodityPriceListReportResponse CommodityPriceListReport(GetCommodityPriceListReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // All commodities are loaded, disabled ones included, so a parent can be found
                // even when it is disabled or filtered out.
                var all = context.Commodities.ToList();
                var commodities = all.Where(c => !c.IsDisabled && ReportFilter.In(filter.Yards, c.YardId) && ReportFilter.In(filter.Commodities, c.Id)).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                var parents = all.ToDictionary(c => c.Id);
                // SortOrder is the position in code order, counted from 0.
                var rows = commodities.OrderBy(c => c.Code).Select((c, i) =>
                {
                    var row = ReportRow<CommodityPriceListReportInformation>(c);
                    Commodity parent;
                    // TryGetValue leaves parent null when ParentId names no loaded commodity. The
                    // parent fields below then fall back to the commodity's own description and
                    // code.
                    parents.TryGetValue(c.ParentId, out parent);
                    row.CommodityId = c.Id;
                    row.YardName = yards.ContainsKey(c.YardId) ? yards[c.YardId].YardName : string.Empty;
                    row.UnitofMeasure = c.UnitsOfMeasure != null ? c.UnitsOfMeasure.Code : string.Empty;
                    row.IsParent = c.IsParentItem;
                    row.ParentPrintDescription = parent != null ? parent.PrintDescription : c.PrintDescription;
                    row.ParentCode = parent != null ? parent.Code : c.Code;
                    row.SortOrder = i;
                    return row;
                });
                return new GetCommodityPriceListReportResponse { CommodityPriceListReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public GetInnerClosedDrawerReportResponse InnerReportClosedDrawer(GetInnerClosedDrawerReportRequest request)
        {
            // Passing true keeps only drawer sessions that have been closed.
            return Run(request, context => new GetInnerClosedDrawerReportResponse { InnerReportClosedDrawer = ReportCashierOf(context, new ReportFilter(request.Parameters), true), Success = true });
        }

        /// <summary>
        /// Lists unpaid payable amounts aged into weekly and monthly buckets at the end date.
        /// </summary>
        public GetAgedPayablesReportResponse AgedPayables(GetAgedPayablesReportRequest request)
        {
            return Run(request, context =>
            {
                // The payables with an amount left to pay (AgedPayablesFilter): for all dates, due in the dates, or as of the end
                // date (payments after it not counted), aged by days past due (or created) at the end date, by week or by month.
                var filter = new ReportFilter(request.Parameters);
                // An open end date, MaxDate, is replaced by the current time, so ageing is
                // measured up to now.
                var end = filter.End == ReportFilter.MaxDate ? DateTime.Now : filter.End;
                var start = filter.Start;
                var byWeekParameter = filter.Parameters.FirstOrDefault(p => string.Equals(p.ParameterName, "IsPayableByWeek", StringComparison.OrdinalIgnoreCase));
                // With no IsPayableByWeek parameter the report is weekly.
                var byWeek = byWeekParameter == null || byWeekParameter.BoolValue;
                // The three modes are: every unpaid payable whatever its date; payables whose due
                // date, or created date when there is none, lies in the dates; and payables
                // created on or before the end date.
                var agedBy = (AgedPayablesFilter)filter.Enum(ReportParameterControlTypes.AgedPayablesFilter, (int)AgedPayablesFilter.Current_Payables_For_All_Dates);
                // Left is AmountDue minus PaidAmount, except that the as-of mode ignores payments
                // dated after the end. Due 100 with 40 paid after the end leaves 100 as of the end
                // and 60 otherwise. Rows with nothing left are dropped before the mode filter.
                var items = context.AccountPayableLineItems.Where(a => a.PaymentStatus != (int)PaymentStatus.Void)
                    .Select(a => new { Item = a, Head = a.TicketHead }).ToList()
                    .Where(a => ReportFilter.In(filter.Yards, a.Head.YardId) && ReportFilter.In(filter.Customers, a.Item.PayToId))
                    .Select(a => new { a.Item, a.Head, Left = a.Item.AmountDue - (agedBy == AgedPayablesFilter.Actual_Payables_As_Of_Specified_End_Date && a.Item.PaidDate > end ? 0 : a.Item.PaidAmount) })
                    .Where(a => a.Left > 0)
                    .Where(a => agedBy == AgedPayablesFilter.Current_Payables_For_All_Dates
                                || (agedBy == AgedPayablesFilter.Current_Payables_From_Specified_Date_Range && (a.Item.DueDate ?? a.Item.CreatedDate) >= start && (a.Item.DueDate ?? a.Item.CreatedDate) <= end)
                                || (agedBy == AgedPayablesFilter.Actual_Payables_As_Of_Specified_End_Date && a.Item.CreatedDate <= end)).ToList();
                // Only the customers the remaining items pay are read.
                var customerIds = items.Select(a => a.Item.PayToId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = items.Select(a =>
                {
                    var row = ReportRow<AgedPayableReportInformation>(a.Item);
                    var due = a.Left;
                    // Days run from the due date, or the created date, to the end, using dates
                    // only. Due on the 1st with the end on the 20th gives 19. Not yet due items
                    // give negative days.
                    var days = (end.Date - (a.Item.DueDate ?? a.Item.CreatedDate).Date).TotalDays;
                    row.AccountsPayableLineItemId = a.Item.Id;
                    row.TicketNumber = a.Head.TicketNumber;
                    row.YardId = a.Head.YardId;
                    row.YardName = yards.ContainsKey(a.Head.YardId) ? yards[a.Head.YardId].YardName : string.Empty;
                    row.CustomerNumber = customers.ContainsKey(a.Item.PayToId) ? customers[a.Item.PayToId].CustomerNumber : string.Empty;
                    // The customer's company or person name when the customer is found, else the
                    // pay-to company stored on the item.
                    row.PayToCompany = customers.ContainsKey(a.Item.PayToId) ? ReportPersonNameOf(customers[a.Item.PayToId]) : a.Item.PayToCompany;
                    row.AmountDue = due;
                    row.IsPayableByWeek = byWeek;
                    row.IsPayableByMonth = !byWeek;
                    row.WeekMonthHeader = byWeek;
                    // MultiYard is true when no yard or several yards are chosen.
                    row.MultiYard = filter.Yards.Count != 1;
                    // The weekly buckets are up to 7 days, 8 to 14, 15 to 21 and over 21. Negative
                    // days fall in the first. Each amount lands in exactly one bucket.
                    row.Max7DaysOver = days <= 7 ? due : 0;
                    row.Max14DaysOver = days > 7 && days <= 14 ? due : 0;
                    row.Max21DaysOver = days > 14 && days <= 21 ? due : 0;
                    row.Max22DaysOver = days > 21 ? due : 0;
                    // The monthly buckets are always filled too. The IsPayableByWeek and
                    // IsPayableByMonth flags tell the form which set to show.
                    row.Max0to30DaysOver = days <= 30 ? due : 0;
                    row.Max31to60DaysOver = days > 30 && days <= 60 ? due : 0;
                    row.Max61to90DaysOver = days > 60 && days <= 90 ? due : 0;
                    row.Max91plusDaysOver = days > 90 ? due : 0;
                    return row;
                }).OrderBy(r => r.PayToCompany).ThenBy(r => r.TicketNumber);
                return new GetAgedPayablesReportResponse { AgedPayables = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Builds one row per drawer session, with payments by method and up to 14 denomination
        /// counts passed by numbered keys.
        /// </summary>
        public GetDrawerCloseOutReportResponse CloseOutDrawerReport(GetDrawerCloseOutReportRequest request)
        {
            return Run(request, context =>
            {
                // The closed drawer sessions in the dates (or the chosen ones), with their payments by method and their ending counts by denomination.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var drawerIds = filter.Drawers;
                var chosen = filter.Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                // Sessions are chosen by id or by closed date in the dates. The drawer filter runs
                // in memory and applies to both.
                var sessions = context.CashDrawers.Where(c => chosen.Contains(c.Id) || (c.DateClosed >= start && c.DateClosed <= end)).ToList().Where(c => ReportFilter.In(drawerIds, c.DrawerId)).ToList();
                var drawers = context.Drawers.ToDictionary(d => d.Id);
                var users = context.Users.ToDictionary(u => u.Id);
                var rows = new List<ClosedDrawerReportInformation>();
                foreach (var session in sessions)
                {
                    var row = ReportRow<ClosedDrawerReportInformation>(session);
                    // This reads the receipts (cashier rows) of this session, one query per
                    // session.
                    var payments = context.AccountsPayableCashiers.Where(c => c.CashDrawerId == session.Id).ToList();
                    Drawer drawer;
                    User user;
                    drawers.TryGetValue(session.DrawerId, out drawer);
                    row.DrawerName = drawer != null ? drawer.DrawerName : string.Empty;
                    // Operator is empty when the session has no user or the user is not found.
                    row.Operator = session.UserId.HasValue && users.TryGetValue(session.UserId.Value, out user) ? ReportPersonNameOf(user) : string.Empty;
                    // Cash comes from the session's CashPayements column, while the other methods
                    // are summed from the session's receipts.
                    row.CashPayments = session.CashPayements;
                    row.CheckPayments = payments.Where(p => p.PaymentMethod == (int)PaymentMethod.Check).Sum(p => p.AmountPaid);
                    row.EZCashPayments = payments.Where(p => p.PaymentMethod == (int)PaymentMethod.EZCash).Sum(p => p.AmountPaid);
                    row.InvoicePayments = payments.Where(p => p.PaymentMethod == (int)PaymentMethod.Invoice).Sum(p => p.AmountPaid);
                    row.WriteOffPayments = payments.Where(p => p.PaymentMethod == (int)PaymentMethod.WriteOff).Sum(p => p.AmountPaid);
                    // WriteOffs repeats WriteOffPayments.
                    row.WriteOffs = row.WriteOffPayments;
                    // Counts are ordered by denomination factor, largest first, so key 1 is the
                    // largest denomination.
                    var counts = context.CashDrawerCounts.Where(c => c.CashDrawerId == session.Id).Select(c => new { Count = c, Denomination = c.Denomination }).ToList().OrderByDescending(c => c.Denomination.Factor).ToList();
                    var values = new Dictionary<string, object>();
                    for (var i = 0; i < counts.Count && i < 14; i++)
                    {
                        values["DenominationDescription" + (i + 1)] = counts[i].Denomination.Description;
                        // The cast makes the count a decimal before ReportSet assigns it.
                        values["EndingCount" + (i + 1)] = (decimal)counts[i].Count.EndingCount;
                        // The dollar value is count times factor, so 12 of a factor-5 denomination
                        // gives 60.
                        values["EndingDollar" + (i + 1)] = counts[i].Count.EndingCount * counts[i].Denomination.Factor;
                    }
                    rows.Add(ReportSet(row, values));
                }
                return new GetDrawerCloseOutReportResponse { CloseOutDrawerReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists the vehicles bought on closed-date ticket lines with their VIN records, one page
        /// at a time.
        /// </summary>
        public PurchaseVehicleExtendedResponse PurchaseVehicleReport(PurchaseVehicleExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The ticket lines that bought a vehicle (a VIN on the line), with its make, model and title.
                var filter = new ReportFilter(request.Parameters);
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date);
                var itemIds = lines.Select(l => l.Item.Id).ToList();
                // The VIN rows attached to any of the report's lines.
                var vins = context.VehicleIdentificationNumbers.Where(v => itemIds.Contains(v.TicketItemsId)).ToList();
                var makes = context.VehicleMakes.ToList();
                var models = context.VehicleModels.ToList();
                var rows = new List<PurchaseVehicleReportInformation>();
                // One row per VIN, so a line with two VINs gives two rows.
                foreach (var vin in vins)
                {
                    // Each VIN was selected by a line id from this list, so First finds its line.
                    var line = lines.First(l => l.Item.Id == vin.TicketItemsId);
                    var row = ReportTicketRow<PurchaseVehicleReportInformation>(line);
                    var make = makes.FirstOrDefault(m => m.Id == vin.VehicleMakeId);
                    var model = models.FirstOrDefault(m => m.Id == vin.VehicleModelId);
                    row.Vin = vin.VehicleIdNumber;
                    row.VehicleMakeId = vin.VehicleMakeId;
                    row.VehicleModelId = vin.VehicleModelId;
                    // Make and model prefer the lookup tables. When the VIN's ids match none, they
                    // fall back to the text stored on the ticket head.
                    row.VehicleMake = make != null ? make.Make : line.Head.VehicleMake;
                    row.VehicleModel = model != null ? model.Model : line.Head.VehicleModel;
                    row.Year = vin.Year;
                    row.TitleNumber = vin.TitleNumber;
                    row.VinDisposition = vin.Disposition;
                    row.Color = line.Head.VehicleColor;
                    row.Body = line.Head.VehicleBody;
                    row.CustomerId = line.Head.CustomerId;
                    rows.Add(row);
                }
                var response = new PurchaseVehicleExtendedResponse { RecordCount = rows.Count, Success = true };
                response.ReportItems = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters);
                // The make and model lists hold all of them, not only those on the report.
                response.MakeList = makes.Select(m => new VehicleMakeListInformation { Id = m.Id, Make = m.Make }).ToList();
                response.ModelList = models.Select(m => ReportRow<VehicleModelInformation>(m)).ToList();
                return response;
            });
        }

        /// <summary>
        /// Rows come from the shared closed-ticket builders with their paid and balance totals.
        /// </summary>
        public GetTicketsByClosedDateReportResponse TicketsByClosedDate(GetTicketsByClosedDateReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                return new GetTicketsByClosedDateReportResponse { TicketsByClosedDate = ReportInformationOf(ReportClosedTicketRowsOf(ReportClosedTicketLinesOf(context, filter, request.IsByTicketIdList)), filter.Parameters), Success = true };
            });
        }

        public GetTicketsByClosedDateExtendedResponse TicketsByClosedDateExtended(GetTicketsByClosedDateExtendedRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // The totals are computed over all rows before paging.
                var rows = ReportClosedTicketRowsOf(ReportClosedTicketLinesOf(context, filter, request.IsByTicketIdList));
                return new GetTicketsByClosedDateExtendedResponse
                {
                    RecordCount = rows.Count,
                    TicketsByClosedDate = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Lists lines of voided tickets voided in the dates.
        /// </summary>
        public GetVoidedTicketReportResponse VoidedTicket(GetVoidedTicketReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Void date is the default date field. Only tickets whose status is Void remain.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Void_Date).Where(l => l.Head.TicketStatus == (int)TicketHeaderStatus.Void).ToList();
                var response = new GetVoidedTicketReportResponse { Success = true };
                response.VoidedTicket = lines.Select(l =>
                {
                    var row = ReportTicketRow<VoidedTicketsReportInformation>(l);
                    row.YardID = l.Head.YardId;
                    row.GrossDefUnit = l.Item.GrossWeight;
                    row.PriceDefUnit = l.Item.Price;
                    row.DefaultUnit = l.Item.ScaleUnit;
                    return row;
                }).ToList();
                // Adds the report's date range once to the response.
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        /// <summary>
        /// Lists purchases by commodity code and ticket, one page at a time.
        /// </summary>
        public GetPurchasesbyCommodityExtendedResponse PurchasesbyCommodityReport(GetPurchasesbyCommodityExtendedRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Both voided tickets and voided lines are dropped. The sort is by commodity code,
                // with unknown commodities first as an empty code, then by ticket number. OrderBy
                // is stable, so lines keep their sequence within a ticket.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void && l.Item.TicketItemStatus != (int)TicketItemStatus.Void)
                    .OrderBy(l => l.Commodity != null ? l.Commodity.Code : string.Empty).ThenBy(l => l.Head.TicketNumber).ToList();
                var rows = lines.Select(l =>
                {
                    var row = ReportTicketRow<PurchasesbyCommodityReportInformation>(l);
                    // CommodityGroupId is Guid.Empty when there is no commodity or it has no
                    // group.
                    row.CommodityGroupId = l.Commodity != null ? l.Commodity.CommodityGroupUdlvId ?? Guid.Empty : Guid.Empty;
                    row.CommodityGovernmentValue = l.Commodity != null ? l.Commodity.GovValue : 0;
                    row.CommodityGovernmentDescription = l.Commodity != null ? l.Commodity.GovDescription : string.Empty;
                    row.CustomerAccount = l.Customer != null ? l.Customer.AcctCustomerNumber : string.Empty;
                    row.FreigtCost = l.Head.FreightCost;
                    return row;
                }).ToList();
                return new GetPurchasesbyCommodityExtendedResponse { RecordCount = rows.Count, ReportData = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Builds one row per price value of every price list linked to a customer.
        /// </summary>
        public GetCustomerSpecialPricingReportResponse CustomerSpecialPriceReport(GetCustomerSpecialPricingReportRequest request)
        {
            return Run(request, context =>
            {
                // The customers' price lists: a row for each price on a list a customer is given, with the commodity's scale price.
                var filter = new ReportFilter(request.Parameters);
                // Links are loaded with their price list and customer. The customer and yard
                // filters then run in memory, and the yard is the price list's yard.
                var links = context.CustomerPriceLists.Select(x => new { Link = x, List = x.PriceList, Customer = x.Customer }).ToList()
                    .Where(x => ReportFilter.In(filter.Customers, x.Link.CustomerId) && ReportFilter.In(filter.Yards, x.List.YardId)).ToList();
                var listIds = links.Select(x => x.List.Id).Distinct().ToList();
                // Reads the values of those lists, then applies the commodity filter in memory.
                var values = context.PriceListValues.Where(v => listIds.Contains(v.PriceListId)).Select(v => new { Value = v, Commodity = v.Commodity, Unit = v.UnitsOfMeasure }).ToList().Where(v => ReportFilter.In(filter.Commodities, v.Value.CommodityId)).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = new List<CustomerSpecialPricingReportInformation>();
                // A list linked to 3 customers with 4 values gives 12 rows.
                foreach (var link in links)
                    foreach (var value in values.Where(v => v.Value.PriceListId == link.List.Id))
                    {
                        // The commodity, customer and price value are mapped into the row in that
                        // order, then the explicit assignments below set the ids and prices.
                        var row = ReportRow<CustomerSpecialPricingReportInformation>(value.Commodity, link.Customer, value.Value);
                        row.CustomerId = link.Customer.Id;
                        row.CommodityId = value.Commodity.Id;
                        row.PriceListId = link.List.Id;
                        row.PriceListValueId = value.Value.Id;
                        row.PriceList = link.List.Name;
                        row.Ranking = link.Link.Ranking;
                        row.SpecialPricing = value.Value.Amount;
                        row.PriceListUnit = value.Unit != null ? value.Unit.Code : string.Empty;
                        row.ScaleUnit = value.Commodity.UnitsOfMeasure != null ? value.Commodity.UnitsOfMeasure.Code : string.Empty;
                        row.YardId = link.List.YardId;
                        row.YardName = yards.ContainsKey(link.List.YardId) ? yards[link.List.YardId].YardName : string.Empty;
                        row.CustomerAddress1 = link.Customer.Address1; row.CustomerAddress2 = link.Customer.Address2; row.CustomerCity = link.Customer.City; row.CustomerState = link.Customer.State; row.CustomerZip = link.Customer.Zip;
                        rows.Add(row);
                    }
                // Rows are sorted by company, then commodity code, both filled by the mapping.
                return new GetCustomerSpecialPricingReportResponse { CustomerSpecialPriceReport = ReportInformationOf(rows.OrderBy(r => r.Company).ThenBy(r => r.Code), filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists customer names and addresses, with optional date and customer-kind filters.
        /// </summary>
        public GetCustomerNameAddressListReportResponse CustomerNameAddressList(GetCustomerNameAddressListReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // The live customers, dated by the CustomerListDateFilter (created, last active or birth date; none by default),
                // of the kind asked (BuyCustomerType: buy from, pay to, carrier).
                var dateFilter = (CustomerListDateFilter)filter.Enum(ReportParameterControlTypes.CustomerListDateFilter, (int)CustomerListDateFilter.No_Date_Filter);
                // kind is null when no BuyCustomerType parameter exists. When the parameter exists
                // but has no set value, it means Buy_From.
                var kind = filter.Has(ReportParameterControlTypes.BuyCustomerType) ? (BuyCustomerType?)filter.Enum(ReportParameterControlTypes.BuyCustomerType, (int)BuyCustomerType.Buy_From) : null;
                // Deleted customers are dropped in the query. The yard test uses the home yard,
                // else the yard the customer was created in. The chosen date must be in range, so
                // customers lacking that date are dropped. Pay_To tests PayTo, Buy_From tests
                // BuyFrom, and any other kind tests FreightCarrier.
                var customers = context.Customers.Where(c => !c.IsDeleted).OrderBy(c => c.Company).ThenBy(c => c.LastName).ToList()
                    .Where(c => ReportFilter.In(filter.Customers, c.Id) && ReportFilter.In(filter.Yards, c.HomeYardId ?? c.CreatedInYardId))
                    .Where(c => dateFilter == CustomerListDateFilter.No_Date_Filter || filter.InRange(dateFilter == CustomerListDateFilter.Date_Created ? c.CreatedDate : dateFilter == CustomerListDateFilter.Last_Active_Date ? c.LastActive : c.BirthDate))
                    .Where(c => kind == null || (kind == BuyCustomerType.Buy_From ? c.BuyFrom : kind == BuyCustomerType.Pay_To ? c.PayTo : c.FreightCarrier)).ToList();
                // The account type code comes from the user-defined list values, keyed by id.
                var accountTypes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var rows = customers.Select(c =>
                {
                    var row = ReportRow<CustomerNameAddressListInformation>(c);
                    UserDefinedListValue type;
                    row.CustomerId = c.Id;
                    row.Name = ReportPersonNameOf(c);
                    // CustomerName is always the person's name, while Name prefers the company.
                    row.CustomerName = ((c.FirstName ?? string.Empty) + " " + (c.LastName ?? string.Empty)).Trim();
                    // Only the non-empty address parts are joined, with single spaces.
                    row.Address = string.Join(" ", new[] { c.Address1, c.Address2, c.City, c.State, c.Zip }.Where(s => !string.IsNullOrEmpty(s)));
                    row.CustPhone = c.Phone;
                    row.AccountType = c.AccountUdlvId.HasValue && accountTypes.TryGetValue(c.AccountUdlvId.Value, out type) ? type.CodeValue : string.Empty;
                    // The stored payment method id is shown by its enum name.
                    row.PayMentMethod = ((PaymentMethod)c.PaymentMethodId).ToString();
                    return row;
                });
                return new GetCustomerNameAddressListReportResponse { CustomerNameAddressList = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists the lines of tickets paid in the dates.
        /// </summary>
        public GetCustomerSettlementReportResponse CustomerSettlementReportbyDate(GetCustomerSettlementReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Paid date keeps every line of a ticket that has any payment in the dates, void
                // payments included.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Paid_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
                var rows = lines.Select(l =>
                {
                    var row = ReportTicketRow<CustomerSettlementReportInformation>(l);
                    row.Commodity = l.Item.PrintDescription;
                    // DateRange holds only the start date.
                    row.DateRange = filter.Start;
                    return row;
                });
                return new GetCustomerSettlementReportResponse { CustomerSettlementsReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public CashierReport01SelectionResponse CashierReport01Selection(CashierReport01SelectionRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Passing false keeps sessions whether or not they have been closed.
                var report = ReportCashierOf(context, filter, false);
                return new CashierReport01SelectionResponse { ReportItems = report, Success = true };
            });
        }

        /// <summary>
        /// Lists checks by number, one row per ticket line each check pays.
        /// </summary>
        public CheckRegisterReportResponse CheckRegisterReport(CheckRegisterReportRequest request)
        {
            return Run(request, context =>
            {
                // The checks written in the dates on the chosen check accounts, a row for each ticket a check pays.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var accounts = filter.CheckAccounts;
                // Checks are read by check date in the query. The account, yard and pay-to filters
                // then run in memory on the check's receipt.
                var checks = context.AccountsPayableChecks.Where(c => c.CheckDate >= start && c.CheckDate <= end).Select(c => new { Check = c, Cashier = c.AccountsPayableCashier, Account = c.CheckAccount }).ToList()
                    .Where(c => ReportFilter.In(accounts, c.Check.CheckAccountId) && ReportFilter.In(filter.Yards, c.Cashier.YardId) && ReportFilter.In(filter.Customers, c.Cashier.PayToId)).ToList();
                var cashierIds = checks.Select(c => c.Cashier.Id).ToList();
                // The line items paid by those receipts, with their ticket heads, read once.
                var lineItems = context.AccountPayableLineItems.Where(a => a.CashierId.HasValue && cashierIds.Contains(a.CashierId.Value)).Select(a => new { Item = a, Head = a.TicketHead }).ToList();
                var customerIds = checks.Select(c => c.Cashier.PayToId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var rows = new List<CheckRegisterReportInformation>();
                foreach (var check in checks.OrderBy(c => c.Check.CheckNumber))
                {
                    var paid = lineItems.Where(a => a.Item.CashierId == check.Cashier.Id).ToList();
                    // DefaultIfEmpty yields a single null for a check that paid no line items, so
                    // the check still gets one row with its ticket fields left at their defaults.
                    foreach (var line in paid.DefaultIfEmpty())
                    {
                        var row = ReportRow<CheckRegisterReportInformation>(check.Check);
                        row.AccountPayableCheckId = check.Check.Id;
                        row.PayToId = check.Cashier.PayToId;
                        row.PaidDate = check.Cashier.PaidDate;
                        row.ReceiptNumber = check.Cashier.ReceiptNumber;
                        // The status is shown by its enum name.
                        row.CheckStatus = ((CheckStatus)check.Check.CheckStatus).ToString();
                        row.CheckAccountName = check.Account.Name;
                        row.CustomerNumber = customers.ContainsKey(check.Cashier.PayToId) ? customers[check.Cashier.PayToId].CustomerNumber : string.Empty;
                        // A void check shows its receipt's PaidDate as the void date. Other checks
                        // show null.
                        row.VoidDate = check.Check.CheckStatus == (int)CheckStatus.Void ? check.Cashier.PaidDate : null;
                        if (line != null)
                        {
                            row.TicketNumber = line.Head.TicketNumber;
                            row.TicketHeadId = line.Head.Id;
                            // TicketAmount is the amount paid on the line and ExtendedAmount is
                            // its amount due.
                            row.TicketAmount = line.Item.PaidAmount;
                            row.ExtendedAmount = line.Item.AmountDue;
                        }
                        rows.Add(row);
                    }
                }
                return new CheckRegisterReportResponse { ReportItems = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists lines priced by hand, each with the commodity's scale price for comparison.
        /// </summary>
        public GetPurchasePriceOverridesReportResponse OverridesPurchasePriceReport(GetPurchasePriceOverridesReportRequest request)
        {
            return Run(request, context =>
            {
                // The lines priced by hand (the scale price overridden).
                var filter = new ReportFilter(request.Parameters);
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Ticket_Date).Where(l => l.Item.WasPricedManually).Select(l =>
                {
                    var row = ReportTicketRow<PurchasePriceOverridesReportInformation>(l);
                    row.ScaleName = l.Item.ScaleUsed;
                    row.UnitofMeasure = l.Item.UnitOfMeasure;
                    row.PricingType = "Manual";
                    // ScalePrice is 0 when the line's commodity is not found.
                    row.ScalePrice = l.Commodity != null ? l.Commodity.ScalePrice : 0;
                    return row;
                });
                return new GetPurchasePriceOverridesReportResponse { OverridesPurchasePriceReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists lines whose weights were changed from the scale reading.
        /// </summary>
        public GetPurchaseScaleWeightOverridesReportResponse OverridesPurchaseScaleWeight(GetPurchaseScaleWeightOverridesReportRequest request)
        {
            return Run(request, context =>
            {
                // The lines whose weights differ from what the scale read (entered by hand).
                var filter = new ReportFilter(request.Parameters);
                // A line qualifies when its gross or tare differs from the scale's, or when the
                // ticket head has a manual gross or tare weight set.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Ticket_Date)
                    .Where(l => l.Item.GrossWeight != l.Item.ScaleGrossWeight || l.Item.TareWeight != l.Item.ScaleTareWeight || l.Head.GrossWeightManual.HasValue || l.Head.TareWeightManual.HasValue)
                    .Select(l =>
                    {
                        var row = ReportTicketRow<PurchaseScaleWeightOverridesReportInformation>(l);
                        // IsTruckScale is true when the ticket names a truck scale.
                        row.IsTruckScale = l.Head.TruckScaleUsedId.HasValue;
                        return row;
                    });
                return new GetPurchaseScaleWeightOverridesReportResponse { OverridesPurchaseScaleWeightReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists checks in the dates for clearing, one page at a time, each with the lowest ticket
        /// number it paid.
        /// </summary>
        public GetClearedUnClearedPaymentExtendedResponse ClearedUnClearedPayments(GetClearedUnClearedPaymentExtendedRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var accounts = filter.CheckAccounts;
                // Unlike the check register, no customer filter applies here.
                var checks = context.AccountsPayableChecks.Where(c => c.CheckDate >= start && c.CheckDate <= end).Select(c => new { Check = c, Cashier = c.AccountsPayableCashier, Account = c.CheckAccount }).ToList()
                    .Where(c => ReportFilter.In(accounts, c.Check.CheckAccountId) && ReportFilter.In(filter.Yards, c.Cashier.YardId)).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                var customerIds = checks.Select(c => c.Cashier.PayToId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var cashierIds = checks.Select(c => c.Cashier.Id).ToList();
                // For each receipt, the smallest ticket number among the lines it paid.
                var tickets = context.AccountPayableLineItems.Where(a => a.CashierId.HasValue && cashierIds.Contains(a.CashierId.Value)).Select(a => new { CashierId = a.CashierId.Value, a.TicketHead.TicketNumber }).ToList()
                    .GroupBy(a => a.CashierId).ToDictionary(g => g.Key, g => g.Min(a => a.TicketNumber));
                var rows = checks.OrderBy(c => c.Check.CheckNumber).Select(c =>
                {
                    var row = ReportRow<ClearedUnClearedPaymentsInformation>(c.Check);
                    long ticket;
                    // A check whose receipt paid no lines keeps ticket 0.
                    tickets.TryGetValue(c.Cashier.Id, out ticket);
                    row.PaidDate = c.Cashier.PaidDate;
                    row.CheckAccountName = c.Account.Name;
                    row.YardId = c.Cashier.YardId;
                    row.YardName = c.Cashier.YardId.HasValue && yards.ContainsKey(c.Cashier.YardId.Value) ? yards[c.Cashier.YardId.Value].YardName : string.Empty;
                    row.CustomerNumber = customers.ContainsKey(c.Cashier.PayToId) ? customers[c.Cashier.PayToId].CustomerNumber : string.Empty;
                    row.PayToCustomerName = c.Cashier.PayToCustomerName;
                    row.ReceiptNumber = c.Cashier.ReceiptNumber;
                    row.TicketNumber = ticket;
                    return row;
                }).ToList();
                return new GetClearedUnClearedPaymentExtendedResponse { RecordCount = rows.Count, ClearedUnClearedPayments = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per adjustment in the dates, with transaction and cumulative averages.
        /// </summary>
        public GetMTDInvTranswithBalanceReportResponse MTDInvTranswBalance(GetMTDInvTranswithBalanceReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var response = new GetMTDInvTranswithBalanceReportResponse { Success = true };
                foreach (var a in ReportInventoryAdjustmentsOf(context, filter))
                {
                    var row = ReportRow<MTDInvTranswithBalancesReportInformation>(a.Adjustment);
                    row.Amount = a.Adjustment.Cost;
                    row.Weight = a.Adjustment.NetWeight;
                    row.Loose = a.Adjustment.LooseWeight;
                    row.Packed = a.Adjustment.PackWeight;
                    row.TWeight = a.Adjustment.CumulativeNet;
                    row.TAmount = a.Adjustment.CumulativeCost;
                    // The cumulative average is cumulative cost over cumulative net, so 500 over
                    // 250 gives 2, and 0 when the net is 0.
                    row.TAverage = a.Adjustment.CumulativeNet != 0 ? a.Adjustment.CumulativeCost / a.Adjustment.CumulativeNet : 0;
                    row.CAverage = a.Adjustment.AverageCost;
                    row.TransactionCost = a.Adjustment.Cost;
                    // Transaction average is the adjustment's cost over its own net weight, again
                    // 0 for zero weight.
                    row.TransactionCostAverage = a.Adjustment.NetWeight != 0 ? a.Adjustment.Cost / a.Adjustment.NetWeight : 0;
                    row.CumulativeCostAverage = row.TAverage;
                    // The adjustment type is shown by its enum name.
                    row.Movements = ((AdjustmentType)a.Adjustment.AdjustmentType).ToString();
                    row.Operator = a.Operator;
                    row.Yardname = a.YardName;
                    row.currentinventoryviewed = a.Inventory.PrintDescription;
                    // The date part only, with the time dropped.
                    row.DateOfAdjustmentDay = a.Adjustment.DateOfAdjustment.Date;
                    row.StartDateValue = filter.Start.ToShortDateString();
                    row.EndDateValue = filter.End.ToShortDateString();
                    response.MTDInvTranswBalance.Add(row);
                }
                return response;
            });
        }

        /// <summary>
        /// Sums closed, non-void purchases per customer and yard, largest amount first.
        /// </summary>
        public CustomerActivityReportResponse CustomerActivity(CustomerActivityReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Each group takes its yard name and customer name from its first line. A missing
                // customer gives an empty name.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void)
                    .GroupBy(l => new { l.Head.CustomerId, l.Head.YardId })
                    .Select(g => new CustomerActivityReportInformation { CustomerId = g.Key.CustomerId, YardId = g.Key.YardId, YardName = (string)g.First().Values["YardName"], Company = ReportPersonNameOf(g.First().Customer), ExtendedAmount = g.Sum(l => l.Item.ExtendedAmount), NetWeight = g.Sum(l => l.Item.NetWeight) })
                    .OrderByDescending(r => r.ExtendedAmount);
                return new CustomerActivityReportResponse { CustomerActivity = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Groups lines per customer with a ranking total and one detail row per line.
        /// </summary>
        public GetCustomerRankingReportResponse CustomerRanking(GetCustomerRankingReportRequest request)
        {
            return Run(request, context =>
            {
                // The customers ranked by what they sold in the dates, in dollars or in weight (CustomerRankingValue).
                var filter = new ReportFilter(request.Parameters);
                // Weight is used only when the CustomerRankingValue parameter says so. Otherwise
                // the ranking is in dollars.
                var byWeight = filter.Enum(ReportParameterControlTypes.CustomerRankingValue, (int)ParameterCustomerRankingValue.Dollars) == (int)ParameterCustomerRankingValue.Weight;
                // DateFilter reports the DateFilter parameter, else closed date, and the same
                // parameter also chose which dates the lines were read by. Customers come out
                // largest total first.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void)
                    .GroupBy(l => l.Head.CustomerId)
                    .Select(g => new FenlaRa.Service.Contracts.BackOffice.Information.Customer.CustomerRankingReportInformation
                    {
                        CustomerId = g.Key,
                        DateFilter = filter.Enum(ReportParameterControlTypes.DateFilter, (int)ParameterDateFilter.Closed_Date),
                        RankValueTotal = byWeight ? g.Sum(l => l.Item.NetWeight) : g.Sum(l => l.Item.ExtendedAmount),
                        DetailInformation = g.Select(l => ReportTicketRow<FenlaRa.Service.Contracts.BackOffice.Information.Customer.CustomerRankingDetailInformation>(l)).ToList()
                    })
                    .OrderByDescending(r => r.RankValueTotal);
                return new GetCustomerRankingReportResponse { CustomerRanking = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists dispatch tasks with each customer's task count.
        /// </summary>
        public DispatchServiceHistoryReportResponse DispatchServiceHistory(DispatchServiceHistoryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var rows = DispatchReportTasksOf<DispatchServiceHistoryReportInformation>(context, filter).Select(r => r.Row).ToList();
                // Every row of a customer gets the number of that customer's rows.
                foreach (var group in rows.GroupBy(r => r.CustomerId)) foreach (var row in group) row.TaskCount = group.Count();
                return new DispatchServiceHistoryReportResponse { DispatchServiceHistory = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Compares each customer, commodity and yard across two date ranges, one page at a time.
        /// </summary>
        public GetComparativePeriodicTotalsExtendedResponse PeriodicTotals(GetComparativePeriodicTotalsExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The weight, amount and loads of each customer and commodity in the dates (left) and in the comparative dates (right).
                var filter = new ReportFilter(request.Parameters);
                var left = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
                // The comparison filter is built from clones, so the original parameters stay
                // unchanged. Start-type date parameters get ComparativeStartDate and end-type ones
                // get ComparativeEndDate, while every other parameter is copied as is.
                var compare = new ReportFilter(filter.Parameters.Select(p =>
                {
                    var clone = (ReportParameterInformation)p.Clone();
                    // A missing comparative start becomes MaxDate, and a missing comparative end
                    // becomes MaxDate, which leaves the right range open-ended.
                    if (p.ParameterType == ReportParameterControlTypes.StartDate || p.ParameterType == ReportParameterControlTypes.DateFieldControl) clone.DateValue = filter.Date(ReportParameterControlTypes.ComparativeStartDate) ?? ReportFilter.MaxDate;
                    if (p.ParameterType == ReportParameterControlTypes.EndDate || p.ParameterType == ReportParameterControlTypes.EndDateFieldControl || p.ParameterType == ReportParameterControlTypes.FilteredDateFieldControl) clone.DateValue = filter.Date(ReportParameterControlTypes.ComparativeEndDate) ?? ReportFilter.MaxDate;
                    return clone;
                }));
                // With no ComparativeStartDate parameter the right column is empty and every right
                // total is 0.
                var right = filter.Has(ReportParameterControlTypes.ComparativeStartDate) ? ReportTicketLinesOf(context, compare, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList() : new List<ReportTicketLine>();
                // Each line is tagged left or right, then grouped by customer, commodity and yard.
                // A combination found in only one range still gets a row, with zeros on the other
                // side.
                var rows = left.Select(l => new { Line = l, Left = true }).Concat(right.Select(l => new { Line = l, Left = false }))
                    .GroupBy(x => new { x.Line.Head.CustomerId, x.Line.Item.CommodityId, x.Line.Head.YardId })
                    .Select(g =>
                    {
                        // The descriptive columns come from the group's first line, which may be a
                        // right-range line.
                        var row = ReportTicketRow<ComparativePeriodicTotalsReportInformation>(g.First().Line);
                        row.LeftColumnWeight = g.Where(x => x.Left).Sum(x => x.Line.Item.NetWeight);
                        row.LeftColumnAmount = g.Where(x => x.Left).Sum(x => x.Line.Item.ExtendedAmount);
                        // Loads count distinct tickets, so a ticket with two lines of the
                        // commodity counts once.
                        row.LeftColumnLoads = g.Where(x => x.Left).Select(x => x.Line.Head.Id).Distinct().Count();
                        row.RightColumnWeight = g.Where(x => !x.Left).Sum(x => x.Line.Item.NetWeight);
                        row.RightColumnAmount = g.Where(x => !x.Left).Sum(x => x.Line.Item.ExtendedAmount);
                        row.RightColumnLoads = g.Where(x => !x.Left).Select(x => x.Line.Head.Id).Distinct().Count();
                        row.LeftColumnStartDate = filter.Start; row.LeftColumnEndDate = filter.End;
                        row.RightColumnStartDate = compare.Start; row.RightColumnEndDate = compare.End;
                        row.DisplayUom = g.First().Line.Item.ScaleUnit;
                        return row;
                    }).ToList();
                return new GetComparativePeriodicTotalsExtendedResponse { RecordCount = rows.Count, PeriodicTotals = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per adjustment with its inventory, operator and cost per unit.
        /// </summary>
        public GetInventoryAdjustmentsReportResponse InventoryAdjustmentsReport(GetInventoryAdjustmentsReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var rows = ReportInventoryAdjustmentsOf(context, filter).Select(a =>
                {
                    // The inventory and the adjustment are mapped in that order.
                    var row = ReportRow<InventoryAdjustmentsReportInformation>(a.Inventory, a.Adjustment);
                    row.InventoryName = a.Inventory.PrintDescription;
                    row.PrintDescription = a.Inventory.PrintDescription;
                    row.Operator = a.Operator;
                    row.YardId = a.Inventory.YardId;
                    row.YardName = a.YardName;
                    row.CumulativeNet = a.Adjustment.CumulativeNet;
                    row.CumulativeCost = a.Adjustment.CumulativeCost;
                    // Cost per unit is the adjustment's cost over its net weight, 0 for zero
                    // weight.
                    row.CostPerUnit = a.Adjustment.NetWeight != 0 ? a.Adjustment.Cost / a.Adjustment.NetWeight : 0;
                    row.DefaultUM = a.Inventory.DefaultUom;
                    row.GroupId = a.Inventory.ReportGroupTypeUdlvId;
                    return row;
                });
                return new GetInventoryAdjustmentsReportResponse { InventoryAdjustmentsReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Replaces a report's definition and stamps its update time.
        /// </summary>
        public EditReportDefinitionResponse EditReportDefinition(EditReportDefinitionRequest request)
        {
            return Run(request, context =>
            {
                var report = context.Reports.FirstOrDefault(r => r.Id == request.ReportId);
                if (report == null) return new EditReportDefinitionResponse { FailureInformation = "Report not found" };
                report.Definition = request.Definition;
                // Uses the server's local time.
                report.LastUpdate = DateTime.Now;
                // With BypassSave the change stays pending in the context until something else
                // saves it.
                if (!request.BypassSave) context.SaveChanges();
                return new EditReportDefinitionResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns one row per closed, non-void line, with its weight before and after shrink.
        /// </summary>
        public ShrunkUnshrunkReportResponse ShrunkUnshrunkReport(ShrunkUnshrunkReportRequest request)
        {
            return Run(request, context =>
            {
                // The lines bought in the dates by commodity: their weight before and after the commodity's shrink.
                var filter = new ReportFilter(request.Parameters);
                // Lines without a commodity are dropped, because the shrink comes from the
                // commodity.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void && l.Commodity != null).Select(l =>
                {
                    var row = ReportTicketRow<ShrunkUnshrunkReportInformation>(l);
                    var shrink = l.Commodity.Shrink;
                    row.Cost = l.Item.ExtendedAmount;
                    row.UnshrunkNetWeightDefaultUnits = l.Item.NetWeight;
                    // The tonnage figure divides by 2000, so 4000 becomes 2.
                    row.UnshrunkNetWeightTonnageUnits = l.Item.NetWeight / 2000m;
                    // Cost per tonnage is a double, 0 when the tonnage is 0. A cost of 300 over 2
                    // gives 150.
                    row.UnshrunkAverageCostPerTonnage = row.UnshrunkNetWeightTonnageUnits != 0 ? (double)(row.Cost / row.UnshrunkNetWeightTonnageUnits) : 0;
                    row.CurrentShrinkPercentage = shrink;
                    // The actual shrink is reported as the commodity's current shrink.
                    row.ActualShrinkPercentage = shrink;
                    // Shrink is a percentage: 4000 with shrink 5 gives 3800, which is 1.9 in
                    // tonnage units, so a cost of 300 gives about 157.89 per tonnage.
                    row.ShrunkNetWeightDefaultUnits = l.Item.NetWeight * (1 - shrink / 100m);
                    row.ShrunkNetWeightTonnageUnits = row.ShrunkNetWeightDefaultUnits / 2000m;
                    row.ShrunkAverageCostPerTonnage = row.ShrunkNetWeightTonnageUnits != 0 ? row.Cost / row.ShrunkNetWeightTonnageUnits : 0;
                    // Count is 1 per row, so summing it counts lines.
                    row.Count = 1;
                    row.ParentId = l.Commodity.ParentId;
                    row.GroupByYard = filter.Yards.Count != 1;
                    return row;
                });
                return new ShrunkUnshrunkReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists packs created in the dates with their inventory, customer, yard and status.
        /// </summary>
        public InventoryStatusReportResponse InventoryStatusReport(InventoryStatusReportRequest request)
        {
            return Run(request, context =>
            {
                // The packs of the chosen inventories made in the dates, with their status.
                var filter = new ReportFilter(request.Parameters);
                var rows = ReportPacksOf(context, filter).Select(p =>
                {
                    var row = ReportRow<InventoryStatusReportInformation>(p.Inventory, p.Pack);
                    row.PackId = p.Pack.Id;
                    row.InventoryId = p.Inventory.Id;
                    row.PrintDescription = p.Inventory.PrintDescription;
                    row.PackDescription = p.Pack.PrintDescription;
                    // The tag number is given both as text and as its number.
                    row.TagNumber = p.Pack.TagNumber.ToString();
                    row.BaseTagNumber = p.Pack.TagNumber;
                    // The stored status is shown by its enum name.
                    row.PackStatus = ((PackStatus)p.Pack.PackStatus).ToString();
                    row.Customer = ReportPersonNameOf(p.Customer);
                    row.YardName = p.YardName;
                    return row;
                });
                return new InventoryStatusReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per inventory with movement totals by kind and its closing balance,
        /// passed to the row by named keys.
        /// </summary>
        public MtdInventoryActivityReportResponse MtdInventoryActivityReport(MtdInventoryActivityReportRequest request)
        {
            return Run(request, context =>
            {
                // Each inventory's movements in the dates by kind (purchased, processed, shipped, adjusted, transferred) and its balance.
                var filter = new ReportFilter(request.Parameters);
                var adjustments = ReportInventoryAdjustmentsOf(context, filter);
                // Only inventories with adjustments in the dates get a row.
                var rows = adjustments.GroupBy(a => a.Inventory.Id).Select(g =>
                {
                    var first = g.First();
                    var row = ReportRow<MtdInventoryActivityReportInformation>(first.Inventory);
                    var values = new Dictionary<string, object>();
                    // For one kind, sums loose, pack and net weight and cost of the matching
                    // adjustments under keys prefixed by the name. The average is cost over net,
                    // so Purchased with net 1000 and cost 250 gives 0.25, and 0 when the net is 0.
                    Action<string, Func<AdjustmentType, bool>> add = (name, kind) =>
                    {
                        var some = g.Where(a => kind((AdjustmentType)a.Adjustment.AdjustmentType)).Select(a => a.Adjustment).ToList();
                        values[name + "LooseWeight"] = some.Sum(a => a.LooseWeight);
                        values[name + "PackWeight"] = some.Sum(a => a.PackWeight);
                        values[name + "NetWeight"] = some.Sum(a => a.NetWeight);
                        values[name + "Cost"] = some.Sum(a => a.Cost);
                        values[name + "AverageCost"] = some.Sum(a => a.NetWeight) != 0 ? some.Sum(a => a.Cost) / some.Sum(a => a.NetWeight) : 0m;
                    };
                    // Beginning covers both BeginningMonth and PreviousMonth. Adjustment types not
                    // named in any of these calls fall in no bucket.
                    add("Beginning", k => k == AdjustmentType.BeginningMonth || k == AdjustmentType.PreviousMonth);
                    add("Purchased", k => k == AdjustmentType.TicketTransaction);
                    add("Processed", k => k == AdjustmentType.Pack || k == AdjustmentType.Movement);
                    add("Shipped", k => k == AdjustmentType.Shipment);
                    add("Adjustments", k => k == AdjustmentType.Adjustment || k == AdjustmentType.Correction);
                    add("Transfers", k => k == AdjustmentType.Transfer);
                    // The balance comes from the adjustment entered last in the dates.
                    var last = g.OrderBy(a => a.Adjustment.EntryDate).Last().Adjustment;
                    values["CumulativeLoose"] = last.CumulativeLoose;
                    values["CumulativePack"] = last.CumulativePack;
                    values["CumulativeNet"] = last.CumulativeNet;
                    values["CumulativeCost"] = last.CumulativeCost;
                    // The cumulative average is the last cumulative cost over cumulative net, 0
                    // when the net is 0.
                    values["CumulativeAverageCost"] = last.CumulativeNet != 0 ? last.CumulativeCost / last.CumulativeNet : 0m;
                    values["InventoryId"] = first.Inventory.Id;
                    values["YardName"] = first.YardName;
                    values["StartDate"] = filter.Start;
                    values["EndDate"] = filter.End;
                    values["UnitOfMeasure"] = first.Inventory.DefaultUom;
                    // The keys fill the row members of the same names.
                    return ReportSet(row, values);
                });
                return new MtdInventoryActivityReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Values each live inventory from its last adjustment up to the end date.
        /// </summary>
        public InventoryValuationReportResponse InventoryValuationReport(InventoryValuationReportRequest request)
        {
            return Run(request, context =>
            {
                // Each inventory's balance at the end date (its last adjustment) valued at its average cost and at its sell price.
                var filter = new ReportFilter(request.Parameters);
                var end = filter.End;
                // Disabled inventories are dropped in the query. The yard and inventory filters
                // run in memory.
                var inventories = context.Inventories.Where(i => !i.IsDisabled).ToList().Where(i => ReportFilter.In(filter.Yards, i.YardId) && ReportFilter.In(filter.Inventories, i.Id)).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = new List<InventoryValuationReportInformation>();
                foreach (var inventory in inventories.OrderBy(i => i.Code))
                {
                    var inventoryId = inventory.Id;
                    // One query per inventory: the latest non-void adjustment, by entry time,
                    // dated on or before the end. With none, every balance below is 0.
                    var last = context.InventoryAdjustments.Where(a => a.InventoryId == inventoryId && a.DateOfAdjustment <= end && a.VoidDate == null).OrderByDescending(a => a.EntryDate).FirstOrDefault();
                    var row = ReportRow<InventoryValuationReportInformation>(inventory);
                    row.InventoryId = inventory.Id;
                    row.YardName = yards.ContainsKey(inventory.YardId) ? yards[inventory.YardId].YardName : string.Empty;
                    row.WeightTotal = last != null ? last.CumulativeNet : 0;
                    row.WeightTotalDefaultUnit = row.WeightTotal;
                    row.LooseWeight = last != null ? last.CumulativeLoose : 0;
                    row.PackedWeight = last != null ? last.CumulativePack : 0;
                    row.TotalCost = last != null ? last.CumulativeCost : 0;
                    // Average cost is total cost over weight, so 900 over 300 gives 3. At zero
                    // weight it falls back to the inventory's stored AverageCost.
                    row.AverageCost = row.WeightTotal != 0 ? row.TotalCost / row.WeightTotal : inventory.AverageCost;
                    // TotalValue equals TotalCost.
                    row.TotalValue = row.TotalCost;
                    row.SellPrice = inventory.Price;
                    // The sell value is price times weight.
                    row.SellValue = inventory.Price * row.WeightTotal;
                    row.UnitOfMeasure = inventory.DefaultUom;
                    row.DefaultUnitOfMeasure = inventory.DefaultUom;
                    row.IsParent = inventory.IsParentItem;
                    // The adjustment dates are set only when there is one, so otherwise they keep
                    // the row's defaults.
                    if (last != null) { row.DateOfAdjustment = last.DateOfAdjustment; row.EntryDate = last.EntryDate; }
                    rows.Add(row);
                }
                return new InventoryValuationReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Lists lines bought into packs, with pack details and per-inventory totals.
        /// </summary>
        public TicketsByInventoryPackReportResponse TicketsByInventoryPackReport(TicketsByInventoryPackReportRequest request)
        {
            return Run(request, context =>
            {
                // The ticket lines bought into a pack, by inventory and pack.
                var filter = new ReportFilter(request.Parameters);
                // Only lines that name a pack are kept.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Item.PackId.HasValue).ToList();
                var packIds = lines.Select(l => l.Item.PackId.Value).Distinct().ToList();
                // Packs are read with their inventory, then filtered by the inventory filter and
                // keyed by pack id.
                var packs = context.Packs.Where(p => packIds.Contains(p.Id)).Select(p => new { Pack = p, Inventory = p.Inventory }).ToList().Where(p => ReportFilter.In(filter.Inventories, p.Inventory.Id)).ToDictionary(p => p.Pack.Id);
                // Counts, per inventory, the packs that received lines in the dates and passed the
                // filter.
                var packCounts = packs.Values.GroupBy(p => p.Inventory.Id).ToDictionary(g => g.Key, g => g.Count());
                // Lines whose pack was filtered out are dropped, so the dictionary lookups below
                // always find their key.
                var rows = lines.Where(l => packs.ContainsKey(l.Item.PackId.Value)).Select(l =>
                {
                    var pack = packs[l.Item.PackId.Value];
                    var row = ReportTicketRow<TicketsByInventoryPackReportInformation>(l);
                    row.InventoryId = pack.Inventory.Id;
                    row.PrintDescription = pack.Inventory.PrintDescription;
                    row.Code = pack.Inventory.Code;
                    row.Description = l.Item.PrintDescription;
                    row.PackId = pack.Pack.Id;
                    row.TagNumber = pack.Pack.TagNumber.ToString();
                    row.Amount = l.Item.ExtendedAmount;
                    // The line's cost per unit is amount over net weight, 0 for zero weight.
                    row.AverageCost = l.Item.NetWeight != 0 ? l.Item.ExtendedAmount / l.Item.NetWeight : 0;
                    // The closed date, else the created date.
                    row.DateClosed = l.Head.DateClosed ?? l.Head.DateCreated;
                    row.PackUnitOfMeasure = pack.Pack.UnitOfMeasure;
                    row.InventoryPackCount = packCounts[pack.Inventory.Id];
                    return row;
                }).ToList();
                // Each row of an inventory gets the group's net and its average cost, where
                // NetWeight was filled by ReportTicketRow. Net 1000 and amount 200 give 0.2.
                foreach (var group in rows.GroupBy(r => r.InventoryId))
                {
                    decimal net = group.Sum(r => r.NetWeight), amount = group.Sum(r => r.Amount);
                    foreach (var row in group)
                    {
                        row.InventoryGroupNetWeight = net;
                        row.InventoryGroupAverageCost = net != 0 ? amount / net : 0;
                    }
                }
                return new TicketsByInventoryPackReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Builds invoice print rows, one per shipment item, with invoice fields when the shipment
        /// is invoiced.
        /// </summary>
        public GetSalesInvoiceReportResponse GetSalesInvoiceReport(GetSalesInvoiceReportRequest request)
        {
            return Run(request, context =>
            {
                // The shipment lines of the chosen invoices (or the invoice of the chosen shipments).
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                // A shipment is taken when its own id or its invoice's id is among the parameters.
                var shipments = context.ShipmentHeads.Where(s => ids.Contains(s.Id) || (s.InvoiceHeadId.HasValue && ids.Contains(s.InvoiceHeadId.Value))).ToList();
                var response = new GetSalesInvoiceReportResponse { Success = true };
                foreach (var shipment in shipments)
                {
                    var shipmentId = shipment.Id;
                    var invoice = shipment.InvoiceHeadId.HasValue ? context.InvoiceHeads.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId.Value) : null;
                    // The yard, bill-to, ship-to, carrier and contract values are read once per
                    // shipment.
                    var values = ReportShipmentValuesOf(context, shipment);
                    // The items are read with their contract line and inventory.
                    foreach (var item in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipmentId).Select(i => new { Item = i, Contract = i.ContractItem, Inventory = i.ContractItem.Inventory }).ToList())
                    {
                        // The shipment and the item are mapped in that order, then the shipment
                        // values are laid over them.
                        var row = ReportSet(ReportRow<InvoicePrintReportInformation>(shipment, item.Item), values);
                        // An uninvoiced shipment uses its own id, an empty invoice number and its
                        // creation date.
                        row.Id = invoice != null ? invoice.Id : shipment.Id;
                        row.InvoiceNumber = invoice != null ? invoice.InvoiceNumber.ToString() : string.Empty;
                        row.InvoiceDate = invoice != null ? invoice.InvoiceDate : shipment.DateCreated;
                        row.ShipmentItemId = item.Item.Id;
                        row.ContractItemId = item.Contract.Id;
                        row.InventoryName = item.Inventory.PrintDescription;
                        row.GrossWeight = item.Item.TotalGrossWeight;
                        row.TareWeight = item.Item.TotalTareWeight;
                        row.NetWeight = item.Item.TotalNetWeight;
                        response.InvoiceItems.Add(row);
                    }
                }
                return response;
            });
        }

        /// <summary>
        /// Builds delivery ticket rows, one per item of each chosen shipment.
        /// </summary>
        public GetDeliveryTicketReportResponse GetDeliveryTicketReport(GetDeliveryTicketReportRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var response = new GetDeliveryTicketReportResponse { Success = true };
                // Only ids of shipments count here, not invoice ids.
                foreach (var shipment in context.ShipmentHeads.Where(s => ids.Contains(s.Id)).ToList())
                {
                    var shipmentId = shipment.Id;
                    var values = ReportShipmentValuesOf(context, shipment);
                    foreach (var item in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipmentId).Select(i => new { Item = i, Inventory = i.ContractItem.Inventory }).ToList())
                    {
                        var row = ReportSet(ReportRow<DeliveryTicketPrintReportInformation>(shipment, item.Item), values);
                        row.Material = item.Inventory.PrintDescription;
                        row.Driver = shipment.DriverName;
                        row.VehicleIdNumber = shipment.DeliveryVehicleIdNumber;
                        response.ReportItems.Add(row);
                    }
                }
                return response;
            });
        }

        public GetPackListReportResponse GetPackListReport(GetPackListReportRequest request)
        {
            return Run(request, context =>
            {
                // The request and response carry no members: nothing to read.
                return new GetPackListReportResponse { Success = true };
            });
        }

        /// <summary>
        /// Builds a single bill of lading row for the first chosen shipment.
        /// </summary>
        public GetBillOfLadingReportResponse GetBillOfLadingReport(GetBillOfLadingReportRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var shipment = context.ShipmentHeads.FirstOrDefault(s => ids.Contains(s.Id));
                if (shipment == null) return new GetBillOfLadingReportResponse { FailureInformation = "Shipment not found" };
                var values = ReportShipmentValuesOf(context, shipment);
                var row = ReportSet(ReportRow<BillOfLadingPrintInformation>(shipment), values);
                // The bill of lading number is the shipment number as text.
                row.BillOfLadingNumber = shipment.ShipmentNumber.ToString();
                // The shipped date, else the created date.
                row.DateShipped = shipment.DateShipped ?? shipment.DateCreated;
                return new GetBillOfLadingReportResponse { ReportItem = row, Success = true };
            });
        }

        /// <summary>
        /// Builds sales order rows, one per line of each chosen contract, with yard, bill-to and
        /// ship-to values.
        /// </summary>
        public GetSalesOrderReportResponse GetSalesOrderReport(GetSalesOrderReportRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var response = new GetSalesOrderReportResponse { Success = true };
                foreach (var contract in context.ContractHeads.Where(c => ids.Contains(c.Id)).ToList())
                {
                    var contractId = contract.Id;
                    var values = new Dictionary<string, object>();
                    var yard = context.Yards.FirstOrDefault(y => y.Id == contract.YardId);
                    // The yard's columns go under the Yard prefix, the bill-to customer under
                    // SellTo and the ship-to customer under ShipTo.
                    ReportValuesOf(values, "Yard", yard);
                    ReportValuesOf(values, "SellTo", context.Customers.FirstOrDefault(c => c.Id == contract.BillToId));
                    ReportValuesOf(values, "ShipTo", context.Customers.FirstOrDefault(c => c.Id == contract.ShipToId));
                    // The key holds null when the customer was not found. ReportSet skips nulls,
                    // so the row member keeps its default.
                    values["SellToName"] = values.ContainsKey("SellToCompany") ? values["SellToCompany"] : null;
                    values["ShipToName"] = values.ContainsKey("ShipToCompany") ? values["ShipToCompany"] : null;
                    values["YardName"] = yard != null ? yard.YardName : string.Empty;
                    values["ContractName"] = contract.ContractDescription;
                    values["MillOrderNumber"] = contract.ShipToOrderNumber;
                    values["PurchaseOrderNumber"] = contract.BillToOrderNumber;
                    // Contract lines are taken in sequence order.
                    foreach (var item in context.ContractItems.Where(i => i.ContractHeadId == contractId).OrderBy(i => i.Sequence).ToList())
                    {
                        var row = ReportSet(ReportRow<SalesOrderPrintReportInformation>(contract, item), values);
                        row.ContractItemId = item.Id;
                        row.ContractItemDescription = item.Description;
                        row.StartDate = contract.BeginDate;
                        response.ReportItems.Add(row);
                    }
                }
                return response;
            });
        }

        /// <summary>
        /// Builds one tag row per chosen pack.
        /// </summary>
        public GetInventoryTagPrintResponse GetInventoryTagPrint(GetInventoryTagPrintRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var packs = context.Packs.Where(p => ids.Contains(p.Id)).Select(p => new { Pack = p, Inventory = p.Inventory, Customer = p.Customer, Location = p.Location, Yard = p.Yard }).ToList();
                var response = new GetInventoryTagPrintResponse { Success = true };
                foreach (var p in packs)
                {
                    var row = ReportRow<InventoryTagPrintInformation>(p.Inventory, p.Pack);
                    row.InventoryId = p.Inventory.Id;
                    row.PackId = p.Pack.Id;
                    row.TagNumber = p.Pack.TagNumber.ToString();
                    row.Customer = ReportPersonNameOf(p.Customer);
                    // The Has flags let the tag show or hide the customer and location fields.
                    row.HasCustomer = p.Customer != null;
                    row.Location = p.Location != null ? p.Location.Name : string.Empty;
                    row.HasLocation = p.Location != null;
                    row.YardName = p.Yard != null ? p.Yard.YardName : string.Empty;
                    row.DefaultUnitOfMeasure = p.Inventory.DefaultUom;
                    row.DefaultGrossWeight = p.Pack.GrossWeight;
                    row.DefaultTareWeight = p.Pack.TareWeight;
                    row.DefaultNetWeight = p.Pack.NetWeight;
                    // Every row carries the number of packs in this print.
                    row.PackCount = packs.Count;
                    response.ReportItems.Add(row);
                }
                return response;
            });
        }

        /// <summary>
        /// Returns one row per shipment with its sales, material cost and profit.
        /// </summary>
        public ShipmentProfitReportResponse ShipmentProfitReport(ShipmentProfitReportRequest request)
        {
            return Run(request, context =>
            {
                // Each shipment shipped in the dates: what it was sold for against what its material cost.
                var filter = new ReportFilter(request.Parameters);
                var rows = new List<ShipmentProfitReportInformation>();
                foreach (var s in ReportShipmentsOf(context, filter))
                {
                    var row = ReportSet(ReportRow<ShipmentProfitReportInformation>(s.Shipment), s.Values);
                    row.ShipmentId = s.Shipment.Id;
                    row.TotalExtendedAmount = s.Items.Sum(i => i.Item.ExtendedAmount);
                    // InvoiceAmount is 0 for uninvoiced shipments.
                    row.InvoiceAmount = s.Invoice != null ? s.Invoice.AmountDue : 0;
                    row.InvoiceHeadId = s.Shipment.InvoiceHeadId;
                    row.InvoiceNumber = s.Invoice != null ? s.Invoice.InvoiceNumber : null;
                    row.IsInvoiced = s.Invoice != null;
                    // The invoice's adjustment counts when present, and 0 otherwise.
                    row.AdjustmentAmount = s.Invoice != null ? s.Invoice.AdjustmentAmount ?? 0 : 0;
                    row.ShipmentCost = s.Cost;
                    // Profit is sales plus adjustment, minus material cost and freight. 1000 + 50
                    // − 600 − 100 gives 350.
                    row.ShipmentProfit = row.TotalExtendedAmount + row.AdjustmentAmount - row.ShipmentCost - s.Shipment.FreightCost;
                    var first = s.Items.FirstOrDefault();
                    // The inventory fields come from the first item only.
                    if (first != null) { row.InventoryId = first.Inventory.Id; row.InventoryCode = first.Inventory.Code; row.PrintDescription = first.Inventory.PrintDescription; }
                    // The conversion factor is fixed at 1.
                    row.CurrencyConversionFactor = 1;
                    rows.Add(row);
                }
                return new ShipmentProfitReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Builds one ledger row per closed, non-void line, with its payments attached.
        /// </summary>
        public GetGeneralLedgerReportResponse GetGeneralLedgerReport(GetGeneralLedgerReportRequest request)
        {
            return Run(request, context =>
            {
                // The purchases (ticket lines) closed in the dates and the payments made on them, for posting to the ledger.
                var filter = new ReportFilter(request.Parameters);
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
                var response = new GetGeneralLedgerReportResponse { Success = true };
                foreach (var line in lines)
                {
                    // A row with no sources starts at its constructor defaults.
                    var row = ReportRow<GlPurchasesAndPaymentsReportInformation>();
                    // Adds ticket, tax and status keys to the line's Values. Grouping by key and
                    // taking the last value lets an added key replace a same-named Values entry.
                    // Category repeats the commodity's description.
                    ReportSet(row, line.Values.Concat(new[]
                    {
                        new KeyValuePair<string, object>("TicketHeadTicketStatus", line.Head.TicketStatus), new KeyValuePair<string, object>("TicketHeadYardId", line.Head.YardId),
                        new KeyValuePair<string, object>("TicketHeadTicketNumber", line.Head.TicketNumber), new KeyValuePair<string, object>("TicketItemTax", line.Taxes.Sum(t => t.TaxAmount)),
                        new KeyValuePair<string, object>("IsItemTaxed", line.Taxes.Count > 0), new KeyValuePair<string, object>("TaxCode", line.Taxes.Select(t => t.TaxCode).FirstOrDefault()),
                        new KeyValuePair<string, object>("PurchaseStatus", ((TicketHeaderStatus)line.Head.TicketStatus).ToString()), new KeyValuePair<string, object>("Category", line.Values["Commodity"])
                    }).GroupBy(v => v.Key).ToDictionary(g => g.Key, g => g.Last().Value));
                    // A second pass copies every Commodity and Customer key under a TicketItem
                    // prefix, so CommodityCode also fills TicketItemCommodityCode.
                    ReportSet(row, line.Values.Where(v => v.Key.StartsWith("Commodity") || v.Key.StartsWith("Customer")).ToDictionary(v => "TicketItem" + v.Key, v => v.Value));
                    // All of the ticket's payments are attached, void ones included.
                    row.AccountPayableLineItemInformationList = line.Payments.Select(p => ReportRow<AccountPayableLineItemInformation>(p)).ToList();
                    response.ReportData.Add(row);
                }
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                // The parameters are returned by name with their values.
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        /// <summary>
        /// Builds one row per shipped item whose inventory passes the inventory filter.
        /// </summary>
        public ShipmentsMtdByInventoryReportResponse ShipmentsMtdByInventoryReport(ShipmentsMtdByInventoryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var response = new ShipmentsMtdByInventoryReportResponse { Success = true };
                foreach (var s in ReportShipmentsOf(context, filter))
                    foreach (var item in s.Items.Where(i => ReportFilter.In(filter.Inventories, i.Inventory.Id)))
                    {
                        var row = ReportSet(ReportRow<ShipmentsMtdReportInformation>(s.Shipment), s.Values);
                        row.InventoryId = item.Inventory.Id;
                        row.InventoryName = item.Inventory.PrintDescription;
                        row.InventoryCode = item.Inventory.Code;
                        row.UnitOfMeasure = item.Inventory.DefaultUom;
                        row.ItemUnitOfMeasure = item.Item.UnitOfMeasure;
                        row.ShipmentItemId = item.Item.Id;
                        row.ShipmentNumber = s.Shipment.ShipmentNumber.ToString();
                        // The units shipped and the loose weight are both the item's total net
                        // weight.
                        row.UnitsShipped = item.Item.TotalNetWeight;
                        row.LooseWeight = item.Item.TotalNetWeight;
                        row.SalesValue = item.Item.ExtendedAmount;
                        row.SalesPrice = item.Item.Price;
                        row.SalesPriceUnitOfMeasure = item.Item.InvoiceUnitOfMeasure;
                        row.ShipmentStatus = s.Shipment.ShipmentStatus.ToString();
                        response.ReportData.Add(row);
                    }
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        /// <summary>
        /// Builds one slip row per chosen pack.
        /// </summary>
        public GetInventoryTagSlipPrintResponse GetInventoryTagSlipPrint(GetInventoryTagSlipPrintRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var response = new GetInventoryTagSlipPrintResponse { Success = true };
                foreach (var p in context.Packs.Where(p => ids.Contains(p.Id)).Select(p => new { Pack = p, Inventory = p.Inventory, Yard = p.Yard, User = p.User, Type = p.UserDefinedListValue }).ToList())
                {
                    // ReportRow skips a null yard, so a pack without a yard still maps its own
                    // columns.
                    var row = ReportRow<InventoryTagSlipPrintInformation>(p.Yard, p.Pack);
                    row.TagNumber = p.Pack.TagNumber.ToString();
                    row.Operator = ReportPersonNameOf(p.User);
                    row.InventoryName = p.Inventory.PrintDescription;
                    row.InventoryCode = p.Inventory.Code;
                    row.PackType = p.Type != null ? p.Type.CodeValue : string.Empty;
                    row.YardName = p.Yard != null ? p.Yard.YardName : string.Empty;
                    row.Address = p.Yard != null ? p.Yard.Address1 : string.Empty;
                    response.ReportItems.Add(row);
                }
                return response;
            });
        }

        /// <summary>
        /// Returns one row per tax on closed, non-void lines, one page at a time.
        /// </summary>
        public PurchaseTaxExtendedResponse PurchaseTaxReport(PurchaseTaxExtendedRequest request)
        {
            return Run(request, context =>
            {
                // A row for each tax on a ticket line closed in the dates.
                var filter = new ReportFilter(request.Parameters);
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
                // Ticket totals are summed across all lines of each ticket.
                var ticketAmounts = lines.GroupBy(l => l.Head.Id).ToDictionary(g => g.Key, g => g.Sum(x => x.Item.ExtendedAmount));
                // A line with no taxes gives no row, and a line with two taxes gives two.
                var rows = lines.SelectMany(l => l.Taxes.Select(t =>
                {
                    var row = ReportTicketRow<TaxReportInformation>(l);
                    row.CompanyName = ReportPersonNameOf(l.Customer);
                    row.ItemAmount = l.Item.ExtendedAmount;
                    row.TaxName = t.TaxName;
                    row.TaxAmount = t.TaxAmount;
                    row.TaxId = t.SalesTaxId;
                    row.TaxIdTotal = t.SalesTaxId;
                    row.TicketAmount = ticketAmounts[l.Head.Id];
                    // Paid and balance cover all of the ticket's payments, void ones included. Due
                    // 100 with 60 paid leaves 40.
                    row.PaidAmount = l.Payments.Sum(p => p.PaidAmount);
                    row.BalanceDue = l.Payments.Sum(p => p.AmountDue - p.PaidAmount);
                    row.ClosedDate = l.Head.DateClosed ?? l.Head.DateCreated;
                    return row;
                })).ToList();
                return new PurchaseTaxExtendedResponse { RecordCount = rows.Count, ReportItems = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per contract line, with ordered, loaded, shipped and balance weights.
        /// </summary>
        public ContractStatusReportResponse ContractStatusReport(ContractStatusReportRequest request)
        {
            return Run(request, context =>
            {
                // Each contract line made in the dates: ordered, loaded and shipped weight, and what is left.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Contract lines are chosen by their contract's creation date. The yard and
                // ship-to filters run in memory.
                var items = context.ContractItems.Where(i => i.ContractHead.DateCreated >= start && i.ContractHead.DateCreated <= end).Select(i => new { Item = i, Head = i.ContractHead, Inventory = i.Inventory }).ToList()
                    .Where(i => ReportFilter.In(filter.Yards, i.Head.YardId) && ReportFilter.In(filter.Customers, i.Head.ShipToId)).ToList();
                var itemIds = items.Select(i => i.Item.Id).ToList();
                // Shipment items of those lines are read with their shipment's shipped date.
                var shipped = context.ShipmentItems.Where(s => itemIds.Contains(s.ContractItemId)).Select(s => new { s.ContractItemId, s.TotalNetWeight, s.ExtendedAmount, s.ShipmentHead.DateShipped }).ToList();
                // All customers are loaded for name and place lookups.
                var customers = context.Customers.ToList().ToDictionary(c => c.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = items.Select(i =>
                {
                    var row = ReportRow<ContractStatusReportInformation>(i.Head);
                    var mine = shipped.Where(s => s.ContractItemId == i.Item.Id).ToList();
                    row.ContractId = i.Head.Id;
                    row.ContractItemId = i.Item.Id;
                    row.YardName = yards.ContainsKey(i.Head.YardId) ? yards[i.Head.YardId].YardName : string.Empty;
                    row.ShipToCompany = customers.ContainsKey(i.Head.ShipToId) ? customers[i.Head.ShipToId].Company : string.Empty;
                    row.ShipToCity = customers.ContainsKey(i.Head.ShipToId) ? customers[i.Head.ShipToId].City : string.Empty;
                    row.ShipToState = customers.ContainsKey(i.Head.ShipToId) ? customers[i.Head.ShipToId].State : string.Empty;
                    row.BillToCompany = customers.ContainsKey(i.Head.BillToId) ? customers[i.Head.BillToId].Company : string.Empty;
                    row.MillOrder = i.Head.ShipToOrderNumber;
                    row.PurchaseOrderNumber = i.Head.BillToOrderNumber;
                    row.InventoryCode = i.Inventory.Code;
                    row.InventoryName = i.Inventory.PrintDescription;
                    row.ItemPrice = i.Item.Price;
                    row.ItemUnitOfMeasure = i.Item.UnitOfMeasure;
                    row.ContractUnitOfMeasure = i.Head.UnitOfMeasure;
                    row.OrderWeight = i.Item.OrderWeight;
                    // Loaded counts every shipment item, while shipped counts only those whose
                    // shipment has a shipped date. Order 50000 with 30000 loaded and 20000 shipped
                    // leaves a balance of 30000.
                    row.WeightLoaded = mine.Sum(s => s.TotalNetWeight);
                    row.ShippedWeight = mine.Where(s => s.DateShipped.HasValue).Sum(s => s.TotalNetWeight);
                    row.BalanceWeight = row.OrderWeight - row.ShippedWeight;
                    row.ContractRevenue = i.Item.ExtendedAmount;
                    row.ShippedRevenue = mine.Where(s => s.DateShipped.HasValue).Sum(s => s.ExtendedAmount);
                    return row;
                }).ToList();
                var types = context.UserDefinedListValues.ToList();
                // The contract type list holds each distinct type id on the rows with its code
                // value. The description is null when the id is unknown.
                return new ContractStatusReportResponse
                {
                    ReportData = ReportInformationOf(rows, filter.Parameters),
                    ContractTypeList = items.Where(i => i.Head.ContractTypeBasedOnCommodityUdlvId.HasValue).Select(i => i.Head.ContractTypeBasedOnCommodityUdlvId.Value).Distinct()
                        .Select(id => new ReportExtendedGenericIdInformation { Id = id, Description = types.Where(t => t.Id == id).Select(t => t.CodeValue).FirstOrDefault() }).ToList(),
                    Success = true
                };
            });
        }

        public YardTransferReportResponse YardTransferReport(YardTransferReportRequest request)
        {
            // Passing false lists every transfer.
            return Run(request, context => new YardTransferReportResponse { ReportData = ReportYardTransfersOf(context, new ReportFilter(request.Parameters), false), Success = true });
        }

        public YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request)
        {
            // Passing true lists only transfers not yet received.
            return Run(request, context => new YardTransferInProgressReportResponse { ReportData = ReportYardTransfersOf(context, new ReportFilter(request.Parameters), true), Success = true });
        }

        /// <summary>
        /// Returns one row per item of each shipment on invoices dated in the dates.
        /// </summary>
        public InvoiceSummaryReportResponse InvoiceSummaryReport(InvoiceSummaryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Invoices are chosen by invoice date. The yard and customer filters run in
                // memory.
                var invoices = context.InvoiceHeads.Where(i => i.InvoiceDate >= start && i.InvoiceDate <= end).ToList().Where(i => ReportFilter.In(filter.Yards, i.YardId) && ReportFilter.In(filter.Customers, i.CustomerId)).ToList();
                var invoiceIds = invoices.Select(i => i.Id).ToList();
                var shipments = context.ShipmentHeads.Where(s => s.InvoiceHeadId.HasValue && invoiceIds.Contains(s.InvoiceHeadId.Value)).ToList();
                var shipmentIds = shipments.Select(s => s.Id).ToList();
                // Looking up a missing key in a lookup gives an empty sequence, so a shipment with
                // no items gives no rows.
                var items = context.ShipmentItems.Where(i => shipmentIds.Contains(i.ShipmentHeadId)).ToList().ToLookup(i => i.ShipmentHeadId);
                var rows = new List<InvoiceSummaryReportInformation>();
                // An invoice with no shipments gives no rows either.
                foreach (var invoice in invoices)
                {
                    foreach (var shipment in shipments.Where(s => s.InvoiceHeadId == invoice.Id))
                    {
                        // The shipment's values are read once for all of its items.
                        var values = ReportShipmentValuesOf(context, shipment);
                        foreach (var item in items[shipment.Id])
                        {
                            var row = ReportSet(ReportRow<InvoiceSummaryReportInformation>(shipment), values);
                            row.InvoiceId = invoice.Id;
                            row.ShipmentId = shipment.Id;
                            row.InvoiceNumber = invoice.InvoiceNumber.ToString();
                            row.InvoiceDate = invoice.InvoiceDate;
                            row.InvoiceAmount = invoice.AmountDue;
                            row.ContractId = shipment.ContractHeadId;
                            row.ShipmentNumber = shipment.ShipmentNumber.ToString();
                            row.ShipmentNetWeight = shipment.NetWeight;
                            row.ShipmentUnitOfMeasure = shipment.UnitOfMeasure;
                            row.ShipmentItemId = item.Id;
                            row.ShipmentItemDescription = item.Description;
                            row.ShipmentItemGrossWeight = item.TotalGrossWeight;
                            row.ShipmentItemTareWeight = item.TotalTareWeight;
                            row.ShipmentItemNetWeight = item.TotalNetWeight;
                            row.ShipmentItemInvoiceUom = item.InvoiceUnitOfMeasure;
                            row.ShipmentItemPrice = item.Price;
                            row.ShipmentItemExtendedAmount = item.ExtendedAmount;
                            row.CurrencyId = invoice.CurrencyId;
                            rows.Add(row);
                        }
                    }
                }
                return new InvoiceSummaryReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per shipped item whose inventory passes the filter.
        /// </summary>
        public ShipmentSummaryByMaterialReportResponse ShipmentSummaryByMaterialReport(ShipmentSummaryByMaterialReportRequest reqeust)
        {
            return Run(reqeust, context =>
            {
                var filter = new ReportFilter(reqeust.Parameters);
                var rows = new List<ShipmentSummaryByMaterialReportInformation>();
                foreach (var s in ReportShipmentsOf(context, filter))
                    foreach (var item in s.Items.Where(i => ReportFilter.In(filter.Inventories, i.Inventory.Id)))
                    {
                        var row = ReportSet(ReportRow<ShipmentSummaryByMaterialReportInformation>(s.Shipment), s.Values);
                        row.ContractId = s.Shipment.ContractHeadId;
                        row.ShipToCustomerId = s.Shipment.ShipToId;
                        row.ShipmentId = s.Shipment.Id;
                        row.ShipmentNumber = s.Shipment.ShipmentNumber.ToString();
                        row.InventoryCode = item.Inventory.Code;
                        row.InventoryDescription = item.Inventory.PrintDescription;
                        row.ContractPrice = item.Item.Price;
                        row.GrossWeight = item.Item.TotalGrossWeight;
                        row.TareWeight = item.Item.TotalTareWeight;
                        row.NetWeight = item.Item.TotalNetWeight;
                        // The shipped weight is the item's total net weight.
                        row.ShippedWeight = item.Item.TotalNetWeight;
                        row.Status = s.Shipment.ShipmentStatus;
                        rows.Add(row);
                    }
                return new ShipmentSummaryByMaterialReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Returns one row per shipment shipped in the dates.
        /// </summary>
        public ShipmentSummaryReportResponse ShipmentSummaryReport(ShipmentSummaryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var response = new ShipmentSummaryReportResponse { Success = true };
                foreach (var s in ReportShipmentsOf(context, filter))
                {
                    var row = ReportSet(ReportRow<ShipmentSummaryReportInformation>(s.Shipment), s.Values);
                    row.ContractId = s.Shipment.ContractHeadId;
                    row.ShipToCustomerId = s.Shipment.ShipToId;
                    row.ShipmentNumber = s.Shipment.ShipmentNumber.ToString();
                    row.ShipmentStatusDesc = s.Shipment.ShipmentStatus.ToString();
                    // The shipped weight is the shipment's net weight.
                    row.ShippedWeight = s.Shipment.NetWeight;
                    response.ReportData.Add(row);
                }
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        /// <summary>
        /// Returns one row per adjustment, with each inventory's latest cumulative net.
        /// </summary>
        public InventoryTrendsReportResponse InventoryTrendsReport(InventoryTrendsReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var response = new InventoryTrendsReportResponse { Success = true };
                foreach (var a in ReportInventoryAdjustmentsOf(context, filter))
                {
                    var row = ReportRow<InventoryTrendsReportInformation>(a.Adjustment);
                    row.InventoryName = a.Inventory.PrintDescription;
                    row.UnitOfMeasure = a.Inventory.DefaultUom;
                    row.CumulativePacked = a.Adjustment.CumulativePack;
                    // ToOADate gives the date as an OLE Automation number of days, which suits
                    // charting.
                    row.Date = a.Adjustment.DateOfAdjustment.ToOADate();
                    response.ReportData.Add(row);
                }
                // Each row of an inventory gets the CumulativeNet of its latest row by entry date.
                // Both members were mapped from the adjustment by ReportRow.
                foreach (var group in response.ReportData.GroupBy(r => r.InventoryId))
                {
                    var current = group.OrderBy(r => r.EntryDate).Last().CumulativeNet;
                    foreach (var row in group) row.CurrentCumulativeNet = current;
                }
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        /// <summary>
        /// Lists reward point log entries in time order with their customer and commodity.
        /// </summary>
        public CustomerRewardsReportResponse CustomerRewardsReport(CustomerRewardsReportRequest request)
        {
            return Run(request, context =>
            {
                // The reward points logged in the dates for each customer, with a running balance.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Logs are read in time order. The customer filter runs in memory.
                var logs = context.RewardPointsLogs.Where(r => r.ActionDateTime >= start && r.ActionDateTime <= end).OrderBy(r => r.ActionDateTime).ToList().Where(r => ReportFilter.In(filter.Customers, r.CustomerId)).ToList();
                var customerIds = logs.Select(l => l.CustomerId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var commodities = context.Commodities.ToDictionary(c => c.Id);
                var rows = new List<CustomerRewardsReportInformation>();
                foreach (var log in logs)
                {
                    Customer customer;
                    Commodity commodity = null;
                    customers.TryGetValue(log.CustomerId, out customer);
                    // A commodity is looked up only when the log names one.
                    if (log.CommodityId.HasValue) commodities.TryGetValue(log.CommodityId.Value, out commodity);
                    // ReportRow skips a null customer.
                    var row = ReportRow<CustomerRewardsReportInformation>(customer, log);
                    row.CustomerName = ReportPersonNameOf(customer);
                    row.RewardAction = log.Action;
                    row.ActionDate = log.ActionDateTime;
                    row.RewardUnit = log.PointsUnitOfMeasure;
                    row.RewardPerUnit = log.PointsPerUnit;
                    // The running balance is the PointsBalance stored on each log, not a sum
                    // computed here.
                    row.RunningBalance = log.PointsBalance;
                    row.InventoryCode = commodity != null ? commodity.Code : string.Empty;
                    row.InventoryDescription = commodity != null ? commodity.PrintDescription : string.Empty;
                    rows.Add(row);
                }
                return new CustomerRewardsReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Saves a report template, creating it when the id is empty or unknown.
        /// </summary>
        public SaveReportTemplateResponse SaveReportTemplate(SaveReportTemplateRequest request)
        {
            return Run(request, context =>
            {
                // A user's saved parameter values of a report (ReferenceId), new or replaced by its id.
                if (string.IsNullOrEmpty(request.Name)) return new SaveReportTemplateResponse { FailureInformation = "The template needs a name" };
                // An empty id skips the lookup and always creates a new template.
                var template = request.Id != Guid.Empty ? context.ReportTemplates.FirstOrDefault(t => t.Id == request.Id) : null;
                if (template == null)
                {
                    // A given but unknown id is kept for the new template.
                    template = new ReportTemplate { Id = request.Id != Guid.Empty ? request.Id : Guid.NewGuid() };
                    context.ReportTemplates.Add(template);
                }
                template.Name = request.Name;
                template.Xml = request.Xml;
                template.ReferenceId = request.ReferenceId;
                template.YardId = request.YardId;
                // UserId falls back to the calling user.
                template.UserId = request.UserId != Guid.Empty ? request.UserId : request.CurrentUserId;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveReportTemplateResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists the templates of a report, optionally within one yard.
        /// </summary>
        public GetGenericReportTemplateListResponse GetGenericReportTemplateList(GetGenericReportTemplateListRequest request)
        {
            return Run(request, context =>
            {
                // Templates are matched by ReferenceId against the report id.
                var templates = context.ReportTemplates.Where(t => t.ReferenceId == request.ReportId);
                if (request.YardId != Guid.Empty) templates = templates.Where(t => t.YardId == request.YardId);
                return new GetGenericReportTemplateListResponse { ReportTemplateItems = ReportTemplatesOf(context, templates), Success = true };
            });
        }

        /// <summary>
        /// Lists pack log entries in time order, each with its weight change.
        /// </summary>
        public InventoryPackHistoryReportResponse InventoryPackHistoryReport(InventoryPackHistoryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Logs are read with their pack, inventory and user. The inventory and yard
                // filters run in memory, and the yard is the pack's.
                var logs = context.PackLogs.Where(l => l.ActionDateTime >= start && l.ActionDateTime <= end).Select(l => new { Log = l, Pack = l.Pack, Inventory = l.Inventory, User = l.User }).ToList()
                    .Where(l => ReportFilter.In(filter.Inventories, l.Inventory.Id) && ReportFilter.In(filter.Yards, l.Pack.YardId)).OrderBy(l => l.Log.ActionDateTime).ToList();
                var customerIds = logs.Where(l => l.Pack.CustomerId.HasValue).Select(l => l.Pack.CustomerId.Value).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var rows = new List<InventoryPackHistoryReportInformation>();
                foreach (var l in logs)
                {
                    Customer customer = null;
                    // The bought-from name is empty when the pack has no customer or the customer
                    // is not found.
                    if (l.Pack.CustomerId.HasValue) customers.TryGetValue(l.Pack.CustomerId.Value, out customer);
                    var row = ReportRow<InventoryPackHistoryReportInformation>(l.Log);
                    row.InventoryId = l.Inventory.Id;
                    row.InventoryCode = l.Inventory.Code;
                    row.InventoryDescription = l.Inventory.PrintDescription;
                    row.PackInventoryCode = l.Inventory.Code;
                    row.PackNumber = l.Pack.TagNumber.ToString();
                    row.PackDescription = l.Pack.PrintDescription;
                    row.ActionDate = l.Log.ActionDateTime;
                    row.ActionCode = l.Log.Action;
                    row.StatusCode = l.Log.Status;
                    row.Status = ((PackStatus)l.Log.Status).ToString();
                    row.Operator = ReportPersonNameOf(l.User);
                    row.GrossWeightDefault = l.Log.GrossWeight;
                    row.TareWeightDefault = l.Log.TareWeight;
                    row.NetWeightDefault = l.Log.NetWeight;
                    row.DefaultUnitOfMeasure = l.Log.UnitOfMeasure;
                    row.BoughtFrom = ReportPersonNameOf(customer);
                    // The change is from the pack's previous log in this report: 500 then 450
                    // gives −50. A pack's first log in the dates shows its whole net weight.
                    row.LogChange = rows.Any(r => r.PackId == l.Pack.Id) ? l.Log.NetWeight - rows.Last(r => r.PackId == l.Pack.Id).NetWeightDefault : l.Log.NetWeight;
                    rows.Add(row);
                }
                return new InventoryPackHistoryReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        /// <summary>
        /// Builds a single container tag with the shipment numbers that used the container.
        /// </summary>
        public GetContainerTagPrintResponse GetContainerTagPrint(GetContainerTagPrintRequest request)
        {
            return Run(request, context =>
            {
                var ids = new ReportFilter(request.Parameters).Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var container = context.Containers.FirstOrDefault(c => ids.Contains(c.Id));
                if (container == null) return new GetContainerTagPrintResponse { FailureInformation = "Container not found" };
                var row = ReportRow<ContainerTagPrintInformation>(container);
                var containerId = container.Id;
                var shipments = context.ShipmentHeads.Where(s => s.ContainerId == containerId).Select(s => s.ShipmentNumber).ToList();
                row.ShipmentsExist = shipments.Count > 0;
                // The shipment numbers are joined with a comma and a space, and the result is
                // empty when there are none.
                row.Shipments = string.Join(", ", shipments);
                return new GetContainerTagPrintResponse { ReportItem = row, Success = true };
            });
        }

        public GetUserReportsResponse GetUserReports(GetUserReportsRequest request)
        {
            return Run(request, context =>
            {
                // The request and response carry no members: nothing to read or answer but success.
                return new GetUserReportsResponse { Success = true };
            });
        }

        /// <summary>
        /// Links a report to a role unless the link already exists.
        /// </summary>
        public AddReportToRoleXLinkResponse AddReportToRoleXLink(AddReportToRoleXLinkRequest request)
        {
            return Run(request, context =>
            {
                // The report must exist. The role is not checked.
                if (!context.Reports.Any(r => r.Id == request.ReportId)) return new AddReportToRoleXLinkResponse { FailureInformation = "Report not found" };
                // A repeated call adds nothing and still reports success.
                if (!context.ReportToRoleXLinks.Any(x => x.ReportId == request.ReportId && x.RoleId == request.RoleId))
                {
                    context.ReportToRoleXLinks.Add(new ReportToRoleXLink { Id = Guid.NewGuid(), ReportId = request.ReportId, RoleId = request.RoleId });
                    // Saves only when a link was added.
                    if (!request.BypassSave) context.SaveChanges();
                }
                return new AddReportToRoleXLinkResponse { Success = true };
            });
        }
        #endregion
            /// <summary>
        /// The filters of a report's parameter screen (its IsFilter parameters), read by their ParameterType: the dates
        /// from the date controls, the chosen ids of a pick parameter from its GuidValue and its options' GuidValue.
        /// </summary>
        private sealed class ReportFilter
        {
            /// <summary>
            /// The start used when no start date parameter is set, and the floor the receipts list
            /// clamps to.
            /// </summary>
            public static readonly DateTime MinDate = new DateTime(1753, 1, 1);
            /// <summary>
            /// The end used when no end date parameter is set. AgedPayables treats this exact value
            /// as an open end.
            /// </summary>
            public static readonly DateTime MaxDate = new DateTime(9999, 12, 31);
            /// <summary>
            /// Null entries are removed once here, so no member needs a null check per parameter.
            /// </summary>
            private readonly List<ReportParameterInformation> _parameters;

            public ReportFilter(IEnumerable<ReportParameterInformation> parameters)
            {
                // A null parameter list becomes an empty filter, and callers use new
                // ReportFilter(null) to mean no filtering.
                _parameters = (parameters ?? Enumerable.Empty<ReportParameterInformation>()).Where(p => p != null).ToList();
            }

            /// <summary>
            /// Returns the filter's own list, not a copy.
            /// </summary>
            public List<ReportParameterInformation> Parameters { get { return _parameters; } }

            /// <summary>
            /// Keeps the parameters of any of the given types, in list order.
            /// </summary>
            private IEnumerable<ReportParameterInformation> Of(params ReportParameterControlTypes[] types)
            {
                return _parameters.Where(p => types.Contains(p.ParameterType));
            }

            public bool Has(ReportParameterControlTypes type) { return Of(type).Any(); }

            /// <summary>
            /// Takes the first matching parameter whose DateValue is set, because DateTime.MinValue
            /// marks an unset date. It returns null when none is set.
            /// </summary>
            public DateTime? Date(params ReportParameterControlTypes[] types)
            {
                var parameter = Of(types).FirstOrDefault(p => p.DateValue != DateTime.MinValue);
                return parameter != null ? parameter.DateValue : null;
            }

            /// <summary>
            /// Recomputed on each read from the start-date control types. The methods copy it into
            /// a local before using it in queries.
            /// </summary>
            public DateTime Start { get { return Date(ReportParameterControlTypes.StartDate, ReportParameterControlTypes.DateFieldControl, ReportParameterControlTypes.StandardDatePicker) ?? MinDate; } }

            /// <summary>
            /// Recomputed on each read from the end-date control types, falling back to MaxDate.
            /// </summary>
            public DateTime End { get { return Date(ReportParameterControlTypes.EndDate, ReportParameterControlTypes.EndDateFieldControl, ReportParameterControlTypes.FilteredDateFieldControl, ReportParameterControlTypes.EndDatePicker) ?? MaxDate; } }

            public List<Guid> Ids(params ReportParameterControlTypes[] types)
            {
                // Gathers the ids chosen in parameters of the given types.
                return IdsOf(Of(types));
            }

            /// <summary>The ids chosen in any parameter, for the reports printed for the rows the caller picked.</summary>
            public List<Guid> ChosenIds { get { return IdsOf(_parameters); } }

            /// <summary>
            /// Each parameter gives its own GuidValue and every option's GuidValue. Empties are
            /// dropped and repeats removed, so a parameter with no value and options A and B gives
            /// A and B.
            /// </summary>
            private static List<Guid> IdsOf(IEnumerable<ReportParameterInformation> parameters)
            {
                return parameters.SelectMany(p => new[] { p.GuidValue }.Concat((p.ReportParameterOptions ?? new List<ReportParameterOptionInformation>()).Select(o => o.GuidValue)))
                    .Where(g => g != Guid.Empty).Distinct().ToList();
            }

            /// <summary>The parameters by name with their values, as the printed forms are given them.</summary>
            public List<KeyValuePair<string, object>> NamedValues
            {
                // Uses GenericValue, else TextValue. Parameters that share a name give several
                // entries.
                get { return _parameters.Select(p => new KeyValuePair<string, object>(p.ParameterName, p.GenericValue ?? p.TextValue)).ToList(); }
            }

            /// <summary>
            /// Every yard control type counts, so ids picked by any of them are combined.
            /// </summary>
            public List<Guid> Yards { get { return Ids(ReportParameterControlTypes.PickYard, ReportParameterControlTypes.PickSingleYard, ReportParameterControlTypes.CurrentYard, ReportParameterControlTypes.Yard, ReportParameterControlTypes.YardId, ReportParameterControlTypes.YardList, ReportParameterControlTypes.YardSelector, ReportParameterControlTypes.YardCheckbox); } }
            public List<Guid> Customers { get { return Ids(ReportParameterControlTypes.PickCustomer, ReportParameterControlTypes.CustomerList, ReportParameterControlTypes.CustomerSelector); } }
            public List<Guid> Commodities { get { return Ids(ReportParameterControlTypes.PickCommodity, ReportParameterControlTypes.MultiCommodityPicker, ReportParameterControlTypes.ddlMultipleCommodity, ReportParameterControlTypes.Commodity, ReportParameterControlTypes.CheckCommodities); } }
            public List<Guid> Users { get { return Ids(ReportParameterControlTypes.PickUser, ReportParameterControlTypes.User, ReportParameterControlTypes.UserSelector); } }
            public List<Guid> Inventories { get { return Ids(ReportParameterControlTypes.PickSingleInventory, ReportParameterControlTypes.MultiInventoryPicker, ReportParameterControlTypes.ddlMultipleInventory, ReportParameterControlTypes.InventoryList, ReportParameterControlTypes.InventorySelector); } }
            public List<Guid> Drawers { get { return Ids(ReportParameterControlTypes.PickDrawer, ReportParameterControlTypes.DrawerId, ReportParameterControlTypes.Drawers, ReportParameterControlTypes.Drawer, ReportParameterControlTypes.DrawerSelector, ReportParameterControlTypes.CashDrawerControl); } }
            public List<Guid> CheckAccounts { get { return Ids(ReportParameterControlTypes.PickCheckAccount, ReportParameterControlTypes.CheckingAccountId, ReportParameterControlTypes.CheckingAccountSelector); } }
            public List<Guid> Trucks { get { return Ids(ReportParameterControlTypes.PickTruck, ReportParameterControlTypes.ddlTruck, ReportParameterControlTypes.TruckSelector); } }
            public List<Guid> TruckTypes { get { return Ids(ReportParameterControlTypes.PickTruckType, ReportParameterControlTypes.ddlTruckType, ReportParameterControlTypes.TruckTypeSelector); } }
            public List<Guid> TruckStatuses { get { return Ids(ReportParameterControlTypes.PickTruckStatus, ReportParameterControlTypes.ddlTruckStatus, ReportParameterControlTypes.TruckStatusSelector); } }
            public List<Guid> Containers { get { return Ids(ReportParameterControlTypes.PickContainer, ReportParameterControlTypes.PickSingleContainer, ReportParameterControlTypes.Container, ReportParameterControlTypes.ContainerSelector, ReportParameterControlTypes.DispatchContainerId); } }
            public List<Guid> ContainerTypes { get { return Ids(ReportParameterControlTypes.PickContainerType, ReportParameterControlTypes.ddlMultipleContainerTypes, ReportParameterControlTypes.ContainerTypeSelector); } }
            public List<Guid> Drivers { get { return Ids(ReportParameterControlTypes.PickDriver, ReportParameterControlTypes.Driver, ReportParameterControlTypes.DriverSelector); } }
            public List<Guid> AccountTypes { get { return Ids(ReportParameterControlTypes.PickAccountType, ReportParameterControlTypes.AccountType, ReportParameterControlTypes.AccountingAccountType); } }
            public List<Guid> AccountManagers { get { return Ids(ReportParameterControlTypes.PickAccountManager, ReportParameterControlTypes.AccountManager, ReportParameterControlTypes.AccountingManagerSelector); } }

            /// <summary>
            /// A negative EnumValue marks an unset choice, so the first parameter of the type
            /// holding zero or more wins, else the fallback.
            /// </summary>
            public int Enum(ReportParameterControlTypes type, int fallback)
            {
                var parameter = Of(type).FirstOrDefault(p => p.EnumValue >= 0);
                return parameter != null ? parameter.EnumValue : fallback;
            }

            /// <summary>
            /// True when any parameter of the type is true.
            /// </summary>
            public bool Bool(ReportParameterControlTypes type) { return Of(type).Any(p => p.BoolValue); }

            public string Text(ReportParameterControlTypes type)
            {
                // The first non-empty text, or null.
                var parameter = Of(type).FirstOrDefault(p => !string.IsNullOrEmpty(p.TextValue));
                return parameter != null ? parameter.TextValue : null;
            }

            public List<int> PaymentMethods
            {
                get
                {
                    // Combines the PayMethod of every option with the parameter's own EnumValue
                    // when it is set, without repeats.
                    return Of(ReportParameterControlTypes.PickPaymentMethod, ReportParameterControlTypes.ddlMultiplePaymentType, ReportParameterControlTypes.PaymentTypeSelector)
                        .SelectMany(p => (p.ReportParameterOptions ?? new List<ReportParameterOptionInformation>()).Select(o => (int)o.PayMethod).Concat(p.EnumValue >= 0 ? new[] { p.EnumValue } : new int[0]))
                        .Distinct().ToList();
                }
            }

            /// <summary>
            /// An empty list means no filter, so any id passes, null included. With ids given, a
            /// null id fails: In of an empty list and null is true, of A and null false.
            /// </summary>
            public static bool In(List<Guid> ids, Guid? id) { return ids.Count == 0 || (id.HasValue && ids.Contains(id.Value)); }

            /// <summary>
            /// Both ends are inclusive, and a null date is out of range.
            /// </summary>
            public bool InRange(DateTime? date) { return date.HasValue && date.Value >= Start && date.Value <= End; }
        }

        /// <summary>One ticket line of a report with the rows it rests on and its computed columns (Values).</summary>
        private sealed class ReportTicketLine
        {
            public TicketHead Head { get; set; }
            public TicketItem Item { get; set; }
            public Customer Customer { get; set; }
            /// <summary>
            /// Falls back to Customer when the ticket has no pay-to or it is not found.
            /// </summary>
            public Customer PayTo { get; set; }
            public Commodity Commodity { get; set; }
            public Yard Yard { get; set; }
            public User User { get; set; }
            /// <summary>
            /// All of the ticket's payment lines, void ones included. Every line of a ticket holds
            /// the same payments.
            /// </summary>
            public List<AccountPayableLineItem> Payments { get; set; }
            public List<TicketItemDeduction> Deductions { get; set; }
            /// <summary>
            /// The taxes of this line only.
            /// </summary>
            public List<TicketItemTax> Taxes { get; set; }
            /// <summary>
            /// Filled by ReportTicketValues when the line is built.
            /// </summary>
            public Dictionary<string, object> Values { get; set; }
        }

        /// <summary>
        /// Caches, per source type, the names of members ReportRow must not copy. It is static and
        /// shared by every call. GetOrAdd may run its factory twice for one type under concurrency,
        /// with equal results.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, MappingOptions> ReportRowOptions = new System.Collections.Concurrent.ConcurrentDictionary<Type, MappingOptions>();

        /// <summary>
        /// A nullable type counts by its underlying type. Entities, collections and other classes
        /// are not scalar.
        /// </summary>
        private static bool ReportIsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(byte[]) || type == typeof(TimeSpan);
        }

        /// <summary>A report row filled from its sources by like-named members (only their plain columns, so no navigation loads).</summary>
        private static T ReportRow<T>(params object[] sources) where T : new()
        {
            // The row's constructor defaults stay wherever no source supplies a value.
            var row = new T();
            // Null sources are skipped, so callers may pass lookups that found nothing.
            foreach (var source in sources.Where(s => s != null))
            {
                // Excluding every non-scalar member keeps the mapping to plain columns, so no
                // navigation property is read.
                var options = ReportRowOptions.GetOrAdd(source.GetType(), type => new MappingOptions
                {
                    ExcludedFields = type.GetProperties().Where(p => !ReportIsScalar(p.PropertyType)).Select(p => p.Name).ToList()
                });
                // Sources are mapped one after another into the same row, in the order given.
                Mapper.Map(source, row, options);
            }
            return row;
        }

        /// <summary>Sets the row's members named in values (numbers converted), where the row has them.</summary>
        private static T ReportSet<T>(T row, IDictionary<string, object> values)
        {
            // Walks every public property of the row's runtime type.
            foreach (var property in row.GetType().GetProperties())
            {
                object value;
                // Read-only members, missing keys and null values are skipped, so a null never
                // overwrites a member.
                if (!property.CanWrite || !values.TryGetValue(property.Name, out value) || value == null) continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // A value already of the member's type, or its underlying type for a nullable, is
                // assigned as is, such as a Guid into a Guid?.
                if (type.IsInstanceOfType(value)) property.SetValue(row, value, null);
                else if (type != typeof(string) && !type.IsEnum && !(value is string) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    // Numbers are converted only into non-string, non-enum members, for example an
                    // int status into a decimal. Convert rounds a decimal 2.5 to 2 for an int
                    // member. A failed conversion leaves the member unchanged.
                    try { property.SetValue(row, Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture), null); }
                    catch (Exception) { }
                }
            }
            return row;
        }

        /// <summary>The plain columns of an entity under a name prefix (e.g. Customer + City).</summary>
        private static void ReportValuesOf(IDictionary<string, object> values, string prefix, object entity)
        {
            // A missing entity adds no keys, so the matching row members keep their defaults.
            if (entity == null) return;
            // Each scalar property is stored as prefix plus name, overwriting an existing key and
            // storing nulls as they are.
            foreach (var property in entity.GetType().GetProperties().Where(p => ReportIsScalar(p.PropertyType)))
                values[prefix + property.Name] = property.GetValue(entity, null);
        }

        private static string ReportPersonNameOf(Customer customer)
        {
            if (customer == null) return string.Empty;
            // First and last names are joined and trimmed, so a lone last name has no leading
            // space.
            var name = ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim();
            // The company when non-empty, else the person's name.
            return !string.IsNullOrEmpty(customer.Company) ? customer.Company : name;
        }

        private static string ReportPersonNameOf(User user)
        {
            // The user's first and last names, trimmed, or empty for no user.
            return user == null ? string.Empty : ((user.FirstName ?? string.Empty) + " " + (user.LastName ?? string.Empty)).Trim();
        }

        private static string ReportPersonNameOf(Driver driver)
        {
            // The driver's first and last names, trimmed, or empty for no driver.
            return driver == null ? string.Empty : ((driver.FirstName ?? string.Empty) + " " + (driver.LastName ?? string.Empty)).Trim();
        }

        private static ReportInformation<T> ReportInformationOf<T>(IEnumerable<T> rows, List<ReportParameterInformation> parameters)
        {
            // A null parameter list becomes an empty one.
            var information = new ReportInformation<T> { ReportParameterCollection = parameters ?? new List<ReportParameterInformation>() };
            // AddRange enumerates the rows now, so any deferred Select in the caller runs here.
            information.Collection.AddRange(rows);
            return information;
        }

        /// <summary>
        /// One page of a report's rows, as the client's report commands ask for them: a first call for the record count
        /// only (GetRecordCount), then the pages (CurrentPage from 1, Take rows each).
        /// </summary>
        private static List<T> ReportPage<T>(List<T> rows, int currentPage, int take, bool getRecordCount)
        {
            // A record-count call gets no rows. Callers set RecordCount from the full list
            // themselves.
            if (getRecordCount) return new List<T>();
            // A zero or negative Take returns every row, as the same list.
            if (take <= 0) return rows;
            // Pages count from 1, and page 0 is treated as 1. Take 50 on page 3 skips 100 and
            // returns rows 101 to 150.
            return rows.Skip(Math.Max(currentPage - 1, 0) * take).Take(take).ToList();
        }

        /// <summary>The ticket lines whose ticket date, closed date, paid date or void date (the DateFilter parameter, else the given one) lies in the report's dates.</summary>
        private static List<ReportTicketLine> ReportTicketLinesOf(FenlaRaEntities context, ReportFilter filter, ParameterDateFilter dateFilter)
        {
            var start = filter.Start;
            var end = filter.End;
            var items = context.TicketItems.AsQueryable();
            // A DateFilter parameter overrides the default passed by the caller. Any other value
            // adds no date condition.
            switch ((ParameterDateFilter)filter.Enum(ReportParameterControlTypes.DateFilter, (int)dateFilter))
            {
                case ParameterDateFilter.Ticket_Date:
                    items = items.Where(i => i.TicketHead.DateCreated >= start && i.TicketHead.DateCreated <= end);
                    break;
                case ParameterDateFilter.Closed_Date:
                    // Tickets with no closed date never match, so open tickets are excluded.
                    items = items.Where(i => i.TicketHead.DateClosed >= start && i.TicketHead.DateClosed <= end);
                    break;
                case ParameterDateFilter.Paid_Date:
                    // A ticket matches when any of its payments, void ones included, is dated in
                    // the range.
                    items = items.Where(i => i.TicketHead.AccountPayableLineItems.Any(a => a.PaidDate >= start && a.PaidDate <= end));
                    break;
                case ParameterDateFilter.Void_Date:
                    items = items.Where(i => i.TicketHead.VoidedDate >= start && i.TicketHead.VoidedDate <= end);
                    break;
            }
            return ReportTicketLinesOf(context, filter, items);
        }

        /// <summary>The ticket lines of the given items that the report's yard, customer (buy-from or pay-to), commodity and user filters let through.</summary>
        private static List<ReportTicketLine> ReportTicketLinesOf(FenlaRaEntities context, ReportFilter filter, IQueryable<TicketItem> items)
        {
            var yards = filter.Yards;
            var customers = filter.Customers;
            var commodities = filter.Commodities;
            var users = filter.Users;
            // Each pick filter applies only when something was chosen.
            if (yards.Count > 0) items = items.Where(i => yards.Contains(i.TicketHead.YardId));
            if (commodities.Count > 0) items = items.Where(i => commodities.Contains(i.CommodityId));
            if (users.Count > 0) items = items.Where(i => users.Contains(i.TicketHead.UserId));
            // Customers are matched against the pay-to customer when CustomerFilter says
            // Pay_To_Customer, else against the buy-from customer.
            if (customers.Count > 0)
                items = filter.Enum(ReportParameterControlTypes.CustomerFilter, (int)ParameterCustomerFilter.Buy_From_Customer) == (int)ParameterCustomerFilter.Pay_To_Customer
                    ? items.Where(i => i.TicketHead.PayToId.HasValue && customers.Contains(i.TicketHead.PayToId.Value))
                    : items.Where(i => customers.Contains(i.TicketHead.CustomerId));
            // The matching lines are read once with their heads.
            var pairs = items.Select(i => new { Item = i, Head = i.TicketHead }).ToList();
            // The rows around the lines are read through the same query (no long id lists in the SQL).
            var headIds = items.Select(i => i.TicketHeadId);
            var itemIds = items.Select(i => i.Id);
            // Reads every customer that buys or is paid on any matching line.
            var customerRows = context.Customers.Where(c => items.Any(i => i.TicketHead.CustomerId == c.Id || i.TicketHead.PayToId == c.Id)).ToDictionary(c => c.Id);
            var commodityRows = context.Commodities.Where(c => items.Any(i => i.CommodityId == c.Id)).ToDictionary(c => c.Id);
            var yardRows = context.Yards.Where(y => items.Any(i => i.TicketHead.YardId == y.Id)).ToDictionary(y => y.Id);
            var userRows = context.Users.Where(u => items.Any(i => i.TicketHead.UserId == u.Id)).ToDictionary(u => u.Id);
            // Payments are grouped by ticket. A lookup gives an empty group for a missing key, so
            // every line gets a list, never null.
            var payments = context.AccountPayableLineItems.Where(a => headIds.Contains(a.TicketHeadId)).ToList().ToLookup(a => a.TicketHeadId);
            var deductions = context.TicketItemDeductions.Where(d => itemIds.Contains(d.TicketItemId)).ToList().ToLookup(d => d.TicketItemId);
            var taxes = context.TicketItemTaxes.Where(t => itemIds.Contains(t.TicketItemId)).ToList().ToLookup(t => t.TicketItemId);
            var lines = new List<ReportTicketLine>();
            // Every caller receives the lines in ticket number order, then line sequence.
            foreach (var pair in pairs.OrderBy(p => p.Head.TicketNumber).ThenBy(p => p.Item.Sequence))
            {
                // payTo starts null because TryGetValue runs only when the ticket names a pay-to
                // customer.
                Customer customer, payTo = null;
                Commodity commodity;
                Yard yard;
                User user;
                customerRows.TryGetValue(pair.Head.CustomerId, out customer);
                if (pair.Head.PayToId.HasValue) customerRows.TryGetValue(pair.Head.PayToId.Value, out payTo);
                commodityRows.TryGetValue(pair.Item.CommodityId, out commodity);
                yardRows.TryGetValue(pair.Head.YardId, out yard);
                userRows.TryGetValue(pair.Head.UserId, out user);
                var line = new ReportTicketLine
                {
                    Head = pair.Head, Item = pair.Item, Customer = customer, PayTo = payTo ?? customer, Commodity = commodity, Yard = yard, User = user,
                    Payments = payments[pair.Head.Id].ToList(), Deductions = deductions[pair.Item.Id].ToList(), Taxes = taxes[pair.Item.Id].ToList(),
                    Values = new Dictionary<string, object>()
                };
                // Fills the computed columns before the line is returned.
                ReportTicketValues(line);
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>The computed columns of a ticket line, under the names the report rows use for them.</summary>
        private static void ReportTicketValues(ReportTicketLine line)
        {
            var values = line.Values;
            // Prefixed columns go in first, so the explicit keys below replace any with the same
            // name. Yard plus Name makes YardName, which the next keys overwrite.
            ReportValuesOf(values, "Yard", line.Yard);
            ReportValuesOf(values, "Customer", line.Customer);
            ReportValuesOf(values, "PayTo", line.PayTo);
            ReportValuesOf(values, "Commodity", line.Commodity);
            // Void payments are excluded from the paid, due, date and method keys below.
            var paid = line.Payments.Where(p => p.PaymentStatus != (int)PaymentStatus.Void).ToList();
            var status = (TicketHeaderStatus)line.Head.TicketStatus;
            var customerName = ReportPersonNameOf(line.Customer);
            var operatorName = ReportPersonNameOf(line.User);
            // The single-deduction keys use the first deduction, while the weight and dollar sums
            // cover all.
            var deduction = line.Deductions.FirstOrDefault();
            // The yard's YardName, else its Name, else an empty string when there is no yard.
            values["YardName"] = line.Yard != null ? line.Yard.YardName ?? line.Yard.Name : string.Empty;
            values["Company"] = line.Customer != null ? line.Customer.Company : string.Empty;
            values["CustomerName"] = customerName;
            values["Customer"] = customerName;
            values["Name"] = customerName;
            values["CustomerCompanyName"] = values["Company"];
            // Replaces the prefixed PayTo company column with the pay-to's company or person name.
            values["PayToCompany"] = ReportPersonNameOf(line.PayTo);
            values["PayToCompanyName"] = values["PayToCompany"];
            values["PayToCustomerName"] = values["PayToCompany"];
            values["PayToName"] = values["PayToCompany"];
            values["Oper"] = operatorName;
            values["Operator"] = operatorName;
            values["OperatorName"] = operatorName;
            values["OperatorId"] = line.Head.UserId;
            values["OperatorFirstName"] = line.User != null ? line.User.FirstName : string.Empty;
            values["OperatorLastName"] = line.User != null ? line.User.LastName : string.Empty;
            // The commodity's description, else the line's own description.
            values["Commodity"] = line.Commodity != null ? line.Commodity.PrintDescription : line.Item.PrintDescription;
            values["CommodityDescription"] = values["Commodity"];
            values["CommodityPrintDescription"] = values["Commodity"];
            values["Code"] = line.Commodity != null ? line.Commodity.Code : string.Empty;
            values["CommodityCode"] = values["Code"];
            values["ParentCommodityId"] = line.Commodity != null ? line.Commodity.ParentId : Guid.Empty;
            values["TicketHeadId"] = line.Head.Id;
            values["TicketItemId"] = line.Item.Id;
            values["TicketLineItemId"] = line.Item.Id;
            values["TicketDate"] = line.Head.DateCreated;
            values["DateCreated"] = line.Head.DateCreated;
            values["CreatedDate"] = line.Head.DateCreated;
            values["DateClosed"] = line.Head.DateClosed;
            values["ClosedDate"] = line.Head.DateClosed;
            values["TicketCloseDate"] = line.Head.DateClosed;
            values["VoidedDate"] = line.Head.VoidedDate;
            values["VoidDate"] = line.Head.VoidedDate;
            values["Status"] = line.Head.TicketStatus;
            values["TicketStatus"] = line.Head.TicketStatus;
            // The status enum name with each underscore shown as a space.
            values["StatusDisplay"] = status.ToString().Replace('_', ' ');
            // Paid and due sum the ticket's non-void payments, so every line of a ticket shows the
            // same figures.
            values["PaidAmount"] = paid.Sum(p => p.PaidAmount);
            values["AmountDue"] = paid.Sum(p => p.AmountDue);
            values["AmountPaid"] = values["PaidAmount"];
            // The latest paid date, or null when there is no non-void payment.
            values["PaidDate"] = paid.Max(p => p.PaidDate);
            // The first non-void payment's method, or 0 when there is none.
            values["PaymentMethod"] = paid.Select(p => p.PaymentMethod).FirstOrDefault();
            values["PaymentMethodDisplay"] = paid.Count > 0 ? ((PaymentMethod)paid[0].PaymentMethod).ToString() : string.Empty;
            values["TotalTaxAmount"] = line.Taxes.Sum(t => t.TaxAmount);
            values["DeductWeight"] = line.Deductions.Sum(d => d.DeductWeight);
            values["DeductDollarAmount"] = line.Deductions.Sum(d => d.DeductDollarAmount);
            values["DeductWeightDescription"] = deduction != null ? deduction.DeductWeightDescription : string.Empty;
            values["DeductDollarAmountDescription"] = deduction != null ? deduction.DeductDollarAmountDescription : string.Empty;
            // These keys are null when the line has no deduction, and ReportSet then leaves the
            // members at their defaults.
            values["DeductionId"] = deduction != null ? deduction.Id : (Guid?)null;
            values["DeductionWeight"] = deduction != null ? deduction.DeductWeight : (decimal?)null;
            values["DeductionDollar"] = deduction != null ? deduction.DeductDollarAmount : (decimal?)null;
            // DedcutionDollar gets 0 rather than null when there is no deduction.
            values["DedcutionDollar"] = deduction != null ? deduction.DeductDollarAmount : 0m;
            // The weight description, else the dollar description.
            values["DeductionDescription"] = deduction != null ? deduction.DeductWeightDescription ?? deduction.DeductDollarAmountDescription : string.Empty;
            values["DeductionPercent"] = deduction != null ? deduction.PercentageAmount : (int?)null;
            values["DeductionType"] = deduction != null ? deduction.DeductionType : (int?)null;
            // Only the first two taxes get their own keys. TotalTaxAmount includes every tax, and
            // missing tax amounts give 0.
            values["Tax1Name"] = line.Taxes.Select(t => t.TaxName).FirstOrDefault();
            values["Tax1Amount"] = line.Taxes.Select(t => t.TaxAmount).FirstOrDefault();
            values["Tax2Name"] = line.Taxes.Skip(1).Select(t => t.TaxName).FirstOrDefault();
            values["Tax2Amount"] = line.Taxes.Skip(1).Select(t => t.TaxAmount).FirstOrDefault();
        }

        private static T ReportTicketRow<T>(ReportTicketLine line) where T : new()
        {
            // Maps the yard, commodity, customer, head and item in that order, then overlays
            // Values. A Values key therefore replaces a mapped member of the same name.
            return ReportSet(ReportRow<T>(line.Yard, line.Commodity, line.Customer, line.Head, line.Item), line.Values);
        }

        /// <summary>The lines of the closed (or paid) tickets in the dates, or of the tickets chosen by id (IsByTicketIdList).</summary>
        private static List<ReportTicketLine> ReportClosedTicketLinesOf(FenlaRaEntities context, ReportFilter filter, bool byTicketIdList)
        {
            if (byTicketIdList)
            {
                // Chosen ids come from any parameter. No date, status or pick filter applies to
                // tickets chosen by id.
                var ids = filter.ChosenIds;
                return ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => ids.Contains(i.TicketHeadId)));
            }
            // Keeps only closed, non-void tickets.
            return ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.DateClosed.HasValue && l.Head.TicketStatus != (int)TicketHeaderStatus.Void).ToList();
        }

        /// <summary>
        /// The closed-ticket rows with their paid and balance totals by closed date, by yard and for the whole report
        /// (each ticket's payments counted once, however many lines it has).
        /// </summary>
        private static List<ClosedTicketsByDateReportInformation> ReportClosedTicketRowsOf(List<ReportTicketLine> lines)
        {
            var rows = lines.Select(l =>
            {
                var row = ReportTicketRow<ClosedTicketsByDateReportInformation>(l);
                row.ShowDetails = true;
                row.LineItemSequenceNumber = l.Item.Sequence;
                // The short date string in the server's current culture, which also keys the
                // per-day totals.
                row.DisplayDate = (l.Head.DateClosed ?? l.Head.DateCreated).ToShortDateString();
                // The foreign currency rate is fixed at 1.
                row.ForeignCurrencyRate = 1m;
                row.IsFreight = l.Commodity != null && l.Commodity.IsFreight;
                return row;
            }).ToList();
            // Takes each ticket's paid amount once from its first row, so a ticket of 3 lines paid
            // 90 counts 90, not 270.
            Func<IEnumerable<ClosedTicketsByDateReportInformation>, decimal> paid = group => group.GroupBy(r => r.TicketHeadId).Sum(g => g.First().PaidAmount);
            // The balance per ticket is AmountDue minus PaidAmount, also taken once per ticket.
            Func<IEnumerable<ClosedTicketsByDateReportInformation>, decimal> balance = group => group.GroupBy(r => r.TicketHeadId).Sum(g => g.First().AmountDue - g.First().PaidAmount);
            // Rows of the same display date share its totals.
            foreach (var day in rows.GroupBy(r => r.DisplayDate))
            {
                decimal dayPaid = paid(day), dayBalance = balance(day);
                foreach (var row in day) { row.DatePaidTotal = dayPaid; row.DateBalanceTotal = dayBalance; }
            }
            // Rows of the same yard share its totals.
            foreach (var yard in rows.GroupBy(r => r.YardId))
            {
                decimal yardPaid = paid(yard), yardBalance = balance(yard);
                foreach (var row in yard) { row.YardPaidTotal = yardPaid; row.YardBalanceTotal = yardBalance; }
            }
            // The report totals are shared by every row.
            var reportPaid = paid(rows);
            var reportBalance = balance(rows);
            foreach (var row in rows) { row.ReportPaidTotal = reportPaid; row.ReportBalanceTotal = reportBalance; }
            return rows;
        }

        /// <summary>
        /// Builds the summary scale rows into the given response's collection, so both response
        /// types share it.
        /// </summary>
        private static TResponse ReportSummaryScalePurchaseOf<TResponse>(FenlaRaEntities context, SummaryScalePurchaseRequest request, TResponse response) where TResponse : SummaryScalePurchaseResponse
        {
            // The purchases of the dates by commodity (type or group), with the weight in pounds, gross tons, net tons and units.
            var filter = new ReportFilter(request.Parameters);
            // Ids from the request and from the parameters are combined. Any of them lets a line
            // through.
            var accountTypes = (request.AccountTypeIds ?? new List<Guid>()).Concat(filter.AccountTypes).ToList();
            var managers = (request.AccountManagerIds ?? new List<Guid>()).Concat(filter.AccountManagers).ToList();
            var methods = (request.PaymentMethods ?? new List<PaymentMethod>()).Select(m => (int)m).Concat(filter.PaymentMethods).ToList();
            // Drops voided tickets and lines. A line without a customer fails a non-empty account
            // type or manager filter. The payment method filter passes a line when any of its
            // payments, void included, uses a listed method.
            var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date)
                .Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void && l.Item.TicketItemStatus != (int)TicketItemStatus.Void)
                .Where(l => ReportFilter.In(accountTypes, l.Customer != null ? l.Customer.AccountUdlvId : null) && ReportFilter.In(managers, l.Customer != null ? l.Customer.AccountManagerUdlvId : null))
                .Where(l => methods.Count == 0 || l.Payments.Any(p => methods.Contains(p.PaymentMethod))).ToList();
            var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
            var units = context.UnitsOfMeasures.ToList();
            var byGroup = filter.Enum(ReportParameterControlTypes.ScalePurchaseOption, (int)ParameterScalePurchaseFilter.Commodity_Type) == (int)ParameterScalePurchaseFilter.Commodity_Group;
            // Takes the conversion of the first unit whose code matches, or 0 when none matches.
            Func<string, decimal> pounds = code => units.Where(u => u.Code == code).Select(u => u.NtepLbConv).FirstOrDefault();
            foreach (var line in lines)
            {
                var row = ReportTicketRow<SummaryScalePurchaseInformation>(line);
                UserDefinedListValue value;
                var factor = pounds(line.Item.ScaleUnit);
                // A zero conversion becomes 1, so weights pass through unchanged.
                if (factor == 0) factor = 1;
                // The type and group are the code values of the commodity's user-defined list
                // entries, or empty strings.
                var type = line.Commodity != null && codes.TryGetValue(line.Commodity.CommodityTypeUdlvId, out value) ? value.CodeValue : string.Empty;
                var group = line.Commodity != null && line.Commodity.CommodityGroupUdlvId.HasValue && codes.TryGetValue(line.Commodity.CommodityGroupUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                row.CommodityType = type;
                row.CommodityGroup = group;
                // TypeGroup follows the ScalePurchaseOption parameter.
                row.TypeGroup = byGroup ? group : type;
                row.LbPriceConversionFactor = factor;
                row.LbWeightConversionFactor = factor;
                // Net 3 with a factor of 2000 gives 6000 pounds, which is 6000 / 2240 ≈ 2.679
                // gross tons and 6000 / 2000 = 3 net tons.
                row.LbGrossWeight = line.Item.GrossWeight * factor;
                row.LbTareWeight = line.Item.TareWeight * factor;
                row.LbNetWeight = line.Item.NetWeight * factor;
                row.GtGrossWeight = row.LbGrossWeight / 2240m; row.GtTareWeight = row.LbTareWeight / 2240m; row.GtNetWeight = row.LbNetWeight / 2240m;
                row.NtGrossWeight = row.LbGrossWeight / 2000m; row.NtTareWeight = row.LbTareWeight / 2000m; row.NtNetWeight = row.LbNetWeight / 2000m;
                // The cost is the same figure in every unit column.
                row.LbCost = line.Item.ExtendedAmount; row.GtCost = line.Item.ExtendedAmount; row.NtCost = line.Item.ExtendedAmount;
                // A line counts as sold in units when it has a quantity and no net weight. Its
                // units and cost then fill the each columns, which otherwise stay 0.
                row.SoldInUnits = line.Item.Quantity > 0 && line.Item.NetWeight == 0;
                row.EaGrossWeight = row.SoldInUnits ? line.Item.Quantity : 0; row.EaNetWeight = row.EaGrossWeight; row.EaCost = row.SoldInUnits ? line.Item.ExtendedAmount : 0;
                row.TicketGrossWeight = line.Item.GrossWeight; row.TicketTareWeight = line.Item.TareWeight; row.TicketNetWeight = line.Item.NetWeight; row.TicketCost = line.Item.ExtendedAmount;
                // LoadCount is 1 per line, so summing it counts loads.
                row.LoadCount = 1;
                row.StartDateValue = filter.Start.ToShortDateString();
                row.EndDateValue = filter.End.ToShortDateString();
                row.IsParentItem = line.Commodity != null && line.Commodity.IsParentItem;
                row.ParentId = line.Commodity != null ? line.Commodity.ParentId : Guid.Empty;
                row.CustomerAccountTypeId = line.Customer != null ? line.Customer.AccountUdlvId ?? Guid.Empty : Guid.Empty;
                row.CustomerAccountType = line.Customer != null && line.Customer.AccountUdlvId.HasValue && codes.TryGetValue(line.Customer.AccountUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                response.SummaryScaleInfo.Collection.Add(row);
            }
            var rows = response.SummaryScaleInfo.Collection;
            // Totals per commodity are shared by its rows. A cost of 600 over 6000 pounds gives
            // 0.1 per pound, and each rate is 0 when its divisor is 0.
            foreach (var group in rows.GroupBy(r => r.CommodityId))
            {
                decimal cost = group.Sum(r => r.TicketCost), lb = group.Sum(r => r.LbNetWeight), gt = group.Sum(r => r.GtNetWeight), nt = group.Sum(r => r.NtNetWeight), eaUnits = group.Sum(r => r.EaNetWeight);
                foreach (var row in group)
                {
                    row.TotalCost = cost;
                    row.TotalNetWeightLb = lb;
                    row.TotalNetWeightGt = gt;
                    row.TotalNetWeightNt = nt;
                    row.TotalUnits = eaUnits;
                    row.TotalCostPerLb = row.TotalNetWeightLb != 0 ? cost / row.TotalNetWeightLb : 0;
                    row.TotalCostPerGt = row.TotalNetWeightGt != 0 ? cost / row.TotalNetWeightGt : 0;
                    row.TotalCostPerNt = row.TotalNetWeightNt != 0 ? cost / row.TotalNetWeightNt : 0;
                    row.TotalCostPerUnit = row.TotalUnits != 0 ? cost / row.TotalUnits : 0;
                }
            }
            // Attaches the filter's parameters to the collection.
            response.SummaryScaleInfo.ReportParameterCollection = filter.Parameters;
            response.Success = true;
            return response;
        }

        /// <summary>
        /// The cashier transactions of the drawer sessions in the dates (or the chosen drawers): ticket payments, voided
        /// payments and cash added or removed, each with the session's balances.
        /// </summary>
        private static ReportInformation<CashierReport01SelectionInformation> ReportCashierOf(FenlaRaEntities context, ReportFilter filter, bool closedOnly)
        {
            var start = filter.Start;
            var end = filter.End;
            var drawerIds = filter.Drawers;
            var users = filter.Users;
            // A session counts when it opened or closed in the dates. Then the drawer and user
            // filters apply, and with closedOnly it must also have been closed.
            var sessions = context.CashDrawers.Where(c => (c.DateOpen >= start && c.DateOpen <= end) || (c.DateClosed >= start && c.DateClosed <= end)).ToList()
                .Where(c => ReportFilter.In(drawerIds, c.DrawerId) && ReportFilter.In(users, c.UserId) && (!closedOnly || c.DateClosed.HasValue)).ToList();
            var drawers = context.Drawers.ToDictionary(d => d.Id);
            var yards = context.Yards.ToDictionary(y => y.Id);
            var userRows = context.Users.ToDictionary(u => u.Id);
            var rows = new List<CashierReport01SelectionInformation>();
            foreach (var session in sessions)
            {
                var sessionId = session.Id;
                Drawer drawer;
                drawers.TryGetValue(session.DrawerId, out drawer);
                // Makes a fresh row carrying the session's drawer, yard, user and balances. It is
                // called once per transaction row.
                Func<CashierReport01SelectionInformation> newRow = () =>
                {
                    var row = ReportRow<CashierReport01SelectionInformation>(session);
                    User user;
                    row.CashPayments = session.CashPayements;
                    row.CashInDrawer = session.CashinDrawer;
                    row.CashOverShort = session.CashOverorShort;
                    row.BeginningBalance = session.BeginingBalance;
                    row.DrawerId = session.DrawerId;
                    row.DrawerName = drawer != null ? drawer.DrawerName : string.Empty;
                    row.YardId = drawer != null ? drawer.YardId : Guid.Empty;
                    row.YardName = drawer != null && yards.ContainsKey(drawer.YardId) ? yards[drawer.YardId].YardName : string.Empty;
                    row.User = session.UserId.HasValue && userRows.TryGetValue(session.UserId.Value, out user) ? ReportPersonNameOf(user) : string.Empty;
                    row.CloseOutUser = session.CloseOutUserId.HasValue && userRows.TryGetValue(session.CloseOutUserId.Value, out user) ? ReportPersonNameOf(user) : string.Empty;
                    return row;
                };
                // One row per receipt taken in the session.
                foreach (var cashier in context.AccountsPayableCashiers.Where(c => c.CashDrawerId == sessionId).ToList())
                {
                    var row = newRow();
                    // Reads the line items the receipt paid or voided, with their ticket numbers.
                    var items = context.AccountPayableLineItems.Where(a => a.CashierId == cashier.Id || a.VoidCashierId == cashier.Id).Select(a => new { Item = a, a.TicketHead.TicketNumber }).ToList();
                    User user;
                    row.CashierId = cashier.Id;
                    row.TicketPayment = true;
                    // True when the receipt voided any of them.
                    row.VoidedPayment = items.Any(a => a.Item.VoidCashierId == cashier.Id);
                    row.TicketNumber = items.Select(a => a.TicketNumber).FirstOrDefault();
                    row.ReceiptNumber = cashier.ReceiptNumber;
                    long receipt;
                    // The receipt number as a long, or 0 when it is not numeric.
                    row.ReceiptNumberInt = long.TryParse(cashier.ReceiptNumber, out receipt) ? receipt : 0;
                    row.PaidDate = cashier.PaidDate;
                    row.PaidDateString = cashier.PaidDate.ToShortDateString();
                    row.TimeCreated = cashier.PaidDate;
                    row.TransactionDate = cashier.PaidDate;
                    row.PaymentMethod = cashier.PaymentMethod;
                    row.PaymentTotal = cashier.AmountPaid;
                    // The amount goes in its method's column only, so a 200 check gives TotalCheck
                    // 200 and 0 elsewhere.
                    row.TotalCash = cashier.PaymentMethod == (int)PaymentMethod.Cash ? cashier.AmountPaid : 0;
                    row.TotalCheck = cashier.PaymentMethod == (int)PaymentMethod.Check ? cashier.AmountPaid : 0;
                    row.TotalEzCash = cashier.PaymentMethod == (int)PaymentMethod.EZCash ? cashier.AmountPaid : 0;
                    row.TotalWriteOff = cashier.PaymentMethod == (int)PaymentMethod.WriteOff ? cashier.AmountPaid : 0;
                    row.TotalInvoice = cashier.PaymentMethod == (int)PaymentMethod.Invoice ? cashier.AmountPaid : 0;
                    row.TotalTransferToAccounting = cashier.PaymentMethod == (int)PaymentMethod.TransferredToAccounting ? cashier.AmountPaid : 0;
                    row.TotalCreditCard = cashier.PaymentMethod == (int)PaymentMethod.CreditCard ? cashier.AmountPaid : 0;
                    row.TotalPayMethodDeduction = cashier.PaymentMethodDeduction;
                    row.CashRemainderPaid = cashier.CashRemainderPaid;
                    // The stored company, else the stored customer name.
                    row.CustomerName = !string.IsNullOrEmpty(cashier.PayToCompany) ? cashier.PayToCompany : cashier.PayToCustomerName;
                    row.Operator = userRows.TryGetValue(cashier.UserId, out user) ? ReportPersonNameOf(user) : string.Empty;
                    row.CurrencyId = cashier.CurrencyId ?? Guid.Empty;
                    // The first void date found, or null.
                    row.VoidDate = items.Select(a => a.Item.VoidDate).FirstOrDefault(d => d.HasValue);
                    rows.Add(row);
                }
                // One row per cash added to or removed from the drawer.
                foreach (var cash in context.AddRemoveCashes.Where(a => a.CashDrawerId == sessionId).ToList())
                {
                    var row = newRow();
                    User user;
                    row.AddRemoveCash = true;
                    row.AddRemoveDate = cash.Date;
                    row.TransactionDate = cash.Date;
                    row.TransactionType = cash.TransactionType;
                    // Removals are negative, so taking out 40 gives −40.
                    row.AddRemoveCashValue = cash.IsAdded ? cash.Amount : -cash.Amount;
                    row.ReceiptNumberInt = cash.ReceiptNumber;
                    row.ReceiptNumber = cash.ReceiptNumber.ToString();
                    row.CustomerName = cash.Payee;
                    row.Operator = userRows.TryGetValue(cash.UserId, out user) ? ReportPersonNameOf(user) : string.Empty;
                    rows.Add(row);
                }
                // An over-or-short row is added only when the session is not even, dated at its
                // close.
                if (session.CashOverorShort != 0)
                {
                    var row = newRow();
                    row.DrawerOverShort = true;
                    row.TransactionDate = session.DateClosed;
                    rows.Add(row);
                }
            }
            // All rows are sorted by drawer name, then transaction time.
            return ReportInformationOf(rows.OrderBy(r => r.DrawerName).ThenBy(r => r.TransactionDate), filter.Parameters);
        }

        /// <summary>An inventory adjustment of a report with its inventory, yard name and operator.</summary>
        private sealed class ReportInventoryAdjustment
        {
            public InventoryAdjustment Adjustment { get; set; }
            public Inventory Inventory { get; set; }
            public string YardName { get; set; }
            public string Operator { get; set; }
        }

        /// <summary>The live (not voided) adjustments of the chosen inventories and yards dated in the report's dates, in entry order.</summary>
        private static List<ReportInventoryAdjustment> ReportInventoryAdjustmentsOf(FenlaRaEntities context, ReportFilter filter)
        {
            var start = filter.Start;
            var end = filter.End;
            // Voided adjustments are dropped in the query. The inventory and yard filters run in
            // memory, and the yard is the inventory's.
            var adjustments = context.InventoryAdjustments.Where(a => a.VoidDate == null && a.DateOfAdjustment >= start && a.DateOfAdjustment <= end)
                .Select(a => new { Adjustment = a, Inventory = a.Inventory, User = a.User }).ToList()
                .Where(a => ReportFilter.In(filter.Inventories, a.Inventory.Id) && ReportFilter.In(filter.Yards, a.Inventory.YardId)).ToList();
            var yards = context.Yards.ToDictionary(y => y.Id);
            // Ordered by inventory code, then entry time, which the cumulative columns follow.
            return adjustments.OrderBy(a => a.Inventory.Code).ThenBy(a => a.Adjustment.EntryDate).Select(a => new ReportInventoryAdjustment
            {
                Adjustment = a.Adjustment, Inventory = a.Inventory, Operator = ReportPersonNameOf(a.User),
                YardName = yards.ContainsKey(a.Inventory.YardId) ? yards[a.Inventory.YardId].YardName : string.Empty
            }).ToList();
        }

        /// <summary>A pack of a report with its inventory, customer and yard name.</summary>
        private sealed class ReportPack
        {
            public Pack Pack { get; set; }
            public Inventory Inventory { get; set; }
            public Customer Customer { get; set; }
            public string YardName { get; set; }
        }

        private static List<ReportPack> ReportPacksOf(FenlaRaEntities context, ReportFilter filter)
        {
            var start = filter.Start;
            var end = filter.End;
            var yards = context.Yards.ToDictionary(y => y.Id);
            // Packs are chosen by creation date, filtered in memory by inventory and the pack's
            // yard, then ordered by inventory code and tag number.
            return context.Packs.Where(p => p.DateCreated >= start && p.DateCreated <= end).Select(p => new { Pack = p, Inventory = p.Inventory, Customer = p.Customer }).ToList()
                .Where(p => ReportFilter.In(filter.Inventories, p.Inventory.Id) && ReportFilter.In(filter.Yards, p.Pack.YardId))
                .OrderBy(p => p.Inventory.Code).ThenBy(p => p.Pack.TagNumber)
                .Select(p => new ReportPack { Pack = p.Pack, Inventory = p.Inventory, Customer = p.Customer, YardName = yards.ContainsKey(p.Pack.YardId) ? yards[p.Pack.YardId].YardName : string.Empty }).ToList();
        }

        /// <summary>The names and addresses around a shipment: its yard, bill-to, ship-to, carrier and contract, under the names the print rows use.</summary>
        private static Dictionary<string, object> ReportShipmentValuesOf(FenlaRaEntities context, ShipmentHead shipment)
        {
            // Each call runs up to five lookups.
            var values = new Dictionary<string, object>();
            var yard = context.Yards.FirstOrDefault(y => y.Id == shipment.YardId);
            var billTo = context.Customers.FirstOrDefault(c => c.Id == shipment.BillToId);
            var shipTo = context.Customers.FirstOrDefault(c => c.Id == shipment.ShipToId);
            var carrier = shipment.CarrierId.HasValue ? context.Customers.FirstOrDefault(c => c.Id == shipment.CarrierId.Value) : null;
            var contract = context.ContractHeads.FirstOrDefault(c => c.Id == shipment.ContractHeadId);
            // The yard is stored under both Yard and ShipFrom prefixes, and the bill-to customer
            // under both BillTo and SellTo.
            ReportValuesOf(values, "Yard", yard);
            ReportValuesOf(values, "ShipFrom", yard);
            ReportValuesOf(values, "BillTo", billTo);
            ReportValuesOf(values, "SellTo", billTo);
            ReportValuesOf(values, "ShipTo", shipTo);
            ReportValuesOf(values, "Carrier", carrier);
            // The explicit keys below replace any prefixed key of the same name.
            values["YardName"] = yard != null ? yard.YardName : string.Empty;
            values["ShipFromCompany"] = values["YardName"];
            values["SellToName"] = billTo != null ? billTo.Company : string.Empty;
            values["ShipToName"] = shipTo != null ? shipTo.Company : string.Empty;
            values["Carrier"] = carrier != null ? carrier.Company : string.Empty;
            values["CarrierNumber"] = carrier != null ? carrier.CustomerNumber : string.Empty;
            values["ShipmentNumber"] = shipment.ShipmentNumber.ToString();
            values["BillOfLadingNumber"] = shipment.ShipmentNumber.ToString();
            values["MillOrderNumber"] = shipment.ShipToOrderNumber;
            values["ShipToOrderNumber"] = shipment.ShipToOrderNumber;
            values["PurchaseOrderNumber"] = shipment.OrderNumber;
            // The contract keys exist only when the contract is found, otherwise the row members
            // keep their defaults.
            if (contract != null)
            {
                values["ContractNumber"] = contract.ContractNumber;
                values["ContractDescription"] = contract.ContractDescription;
                values["ContractName"] = contract.ContractDescription;
                values["InvoiceOnMillOn"] = contract.InvoiceOnMillOn;
                values["OrderedWeight"] = contract.TotalOrderWeight;
                values["ContractStatus"] = contract.ContractStatus.ToString();
                values["ContractUnitOfMeasure"] = contract.UnitOfMeasure;
            }
            return values;
        }

        /// <summary>A shipment of a report with its lines, their inventories, its invoice, material cost and print values.</summary>
        private sealed class ReportShipment
        {
            public ShipmentHead Shipment { get; set; }
            public List<ReportShipmentItem> Items { get; set; }
            public InvoiceHead Invoice { get; set; }
            public decimal Cost { get; set; }
            public Dictionary<string, object> Values { get; set; }
        }

        private sealed class ReportShipmentItem
        {
            public ShipmentItem Item { get; set; }
            public Inventory Inventory { get; set; }
        }

        /// <summary>The shipments shipped in the dates (not voided) of the chosen yards and ship-to customers.</summary>
        private static List<ReportShipment> ReportShipmentsOf(FenlaRaEntities context, ReportFilter filter)
        {
            var start = filter.Start;
            var end = filter.End;
            // Only shipments with a shipped date in the dates and no void date count, in shipment
            // number order. The yard and ship-to filters run in memory.
            var shipments = context.ShipmentHeads.Where(s => s.VoidDate == null && s.DateShipped >= start && s.DateShipped <= end).OrderBy(s => s.ShipmentNumber).ToList()
                .Where(s => ReportFilter.In(filter.Yards, s.YardId) && ReportFilter.In(filter.Customers, s.ShipToId)).ToList();
            var ids = shipments.Select(s => s.Id).ToList();
            var items = context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).Select(i => new { Item = i, Inventory = i.ContractItem.Inventory }).ToList();
            var itemIds = items.Select(i => i.Item.Id).ToList();
            // Cost comes from the non-void adjustments linked to the shipments' items.
            var costs = context.InventoryAdjustments.Where(a => a.ShipmentItemId.HasValue && itemIds.Contains(a.ShipmentItemId.Value) && a.VoidDate == null).Select(a => new { ShipmentItemId = a.ShipmentItemId.Value, a.Cost }).ToList();
            var invoiceIds = shipments.Where(s => s.InvoiceHeadId.HasValue).Select(s => s.InvoiceHeadId.Value).ToList();
            var invoices = context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).ToDictionary(i => i.Id);
            return shipments.Select(s =>
            {
                var mine = items.Where(i => i.Item.ShipmentHeadId == s.Id).Select(i => new ReportShipmentItem { Item = i.Item, Inventory = i.Inventory }).ToList();
                var mineIds = mine.Select(i => i.Item.Id).ToList();
                // The print values are read per shipment, so each shipment adds its own lookups.
                return new ReportShipment
                {
                    Shipment = s, Items = mine, Values = ReportShipmentValuesOf(context, s),
                    Invoice = s.InvoiceHeadId.HasValue && invoices.ContainsKey(s.InvoiceHeadId.Value) ? invoices[s.InvoiceHeadId.Value] : null,
                    Cost = Math.Abs(costs.Where(c => mineIds.Contains(c.ShipmentItemId)).Sum(c => c.Cost))
                };
            }).ToList();
        }

        /// <summary>The yard transfers sent in the dates: all of them, or only those not yet received (in progress).</summary>
        private static ReportInformation<YardTransferReportInformation> ReportYardTransfersOf(FenlaRaEntities context, ReportFilter filter, bool inProgress)
        {
            var start = filter.Start;
            var end = filter.End;
            // Only transfers not voided count, by creation date. The yard filter passes a transfer
            // when either its origin or its destination is chosen.
            var sent = context.TransferSentHeads.Where(t => t.VoidDate == null && t.DateCreated >= start && t.DateCreated <= end).OrderBy(t => t.TransferNumber).ToList()
                .Where(t => ReportFilter.In(filter.Yards, t.YardId) || ReportFilter.In(filter.Yards, t.ToYardId)).ToList();
            var sentIds = sent.Select(t => t.Id).ToList();
            // Reads the receipts of those transfers.
            var received = context.TransferReceivedHeads.Where(r => sentIds.Contains(r.TransferSentHeadId)).ToList();
            var yards = context.Yards.ToDictionary(y => y.Id);
            var rows = new List<YardTransferReportInformation>();
            foreach (var transfer in sent)
            {
                var receipt = received.FirstOrDefault(r => r.TransferSentHeadId == transfer.Id);
                // In-progress mode skips any transfer that has a receipt.
                if (inProgress && receipt != null) continue;
                var values = new Dictionary<string, object>();
                Yard from, to;
                yards.TryGetValue(transfer.YardId, out from);
                yards.TryGetValue(transfer.ToYardId, out to);
                ReportValuesOf(values, "ShipFrom", from);
                ReportValuesOf(values, "ShipTo", to);
                var row = ReportSet(ReportRow<YardTransferReportInformation>(transfer), values);
                row.SentTransferId = transfer.Id;
                row.FromYardId = transfer.YardId;
                row.OriginationYard = from != null ? from.YardName : string.Empty;
                row.DestinationYard = to != null ? to.YardName : string.Empty;
                // The shipped date, else the created date.
                row.DateShipped = transfer.DateShipped ?? transfer.DateCreated;
                row.OutGrossWeight = transfer.GrossWeight;
                row.OutTareWeight = transfer.TareWeight;
                row.OutNetWeight = transfer.NetWeight;
                // The received weights stay 0 until the transfer is received.
                row.InGrossWeight = receipt != null ? receipt.GrossWeight : 0;
                row.InTareWeight = receipt != null ? receipt.TareWeight : 0;
                row.InNetWeight = receipt != null ? receipt.NetWeight : 0;
                row.DefaultUnitOfMeasure = transfer.UnitOfMeasure;
                row.SentTransferNumber = transfer.TransferNumber.ToString();
                row.ReceivedTransferNumber = receipt != null ? receipt.TransferNumber.ToString() : string.Empty;
                row.SentTransferDescription = transfer.Description;
                rows.Add(row);
            }
            return ReportInformationOf(rows, filter.Parameters);
        }
}
}
