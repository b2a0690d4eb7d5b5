/*
 * Handles the general-ledger transfer for the back office. It lists purchases (ticket item logs),
 * payments (cashier rows, one payment method at a time) and invoices that have not yet been
 * transferred. It then stamps those rows as transferred, optionally under a transfer log, and can
 * clear that stamp again. Each public method passes its work to Run as a lambda over an entity
 * context; methods that write call SaveChanges only when the request's BypassSave is false, so a
 * caller can stage several calls before saving once. The report builders share
 * GeneralLedgerTransferRange for dates, yards and currency, and every payment stamp goes through
 * GeneralLedgerMarkPayment so the three transfer fields change together.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GeneralLedger
        /// <summary>
        /// Marks every row of a transfer report as transferred at the current time. Purchase and
        /// purchase-adjustment rows stamp their ticket item logs. Any other transfer type stamps
        /// the payment row that GeneralLedgerCashierId picks for that type. An empty transfer id is
        /// stored as null, so the rows count as transferred but belong to no log.
        /// </summary>
        public SetGeneralLedgerTransferDateResponse SetGeneralLedgerTransferDate(SetGeneralLedgerTransferDateRequest request)
        {
            return Run(request, context =>
            {
                // One timestamp is taken for the whole call, so every row stamped here gets the
                // same transfer date.
                var now = DateTime.Now;
                var logId = request.GeneralLedgerTransferId == Guid.Empty ? (Guid?)null : request.GeneralLedgerTransferId;
                var rows = request.GlPurchasesAndPaymentsReportInformation;
                if (request.GlTransferType == GlTransferItemType.Purchase || request.GlTransferType == GlTransferItemType.PurchaseAdjustment)
                {
                    // Rows without a log id are dropped and repeated ids collapse, so a log listed
                    // on two rows is loaded and stamped once. Ids that match no log are skipped
                    // without error.
                    var logIds = rows.Select(r => r.TicketItemLogId).Where(id => id != Guid.Empty).Distinct().ToList();
                    // ToList loads the matching logs before any of them is changed, so the query
                    // is not enumerated while entities are being modified.
                    foreach (var log in context.TicketItemLogs.Where(l => logIds.Contains(l.Id)).ToList())
                    {
                        log.TransferDate = now;
                        log.GeneralLedgerTransferLogId = logId;
                    }
                }
                else
                {
                    // Each row gives its payment id according to the transfer type. For example, a
                    // write-off row whose WriteOffId is empty falls back to its CashId. Empty ids
                    // are dropped before the lookup.
                    var cashierIds = rows.Select(r => GeneralLedgerCashierId(r, request.GlTransferType)).Where(id => id != Guid.Empty).Distinct().ToList();
                    foreach (var cashier in context.AccountsPayableCashiers.Where(c => cashierIds.Contains(c.Id)).ToList())
                        GeneralLedgerMarkPayment(cashier, now, logId);
                }
                // With BypassSave set, the stamps stay pending in the context and nothing is
                // written by this call.
                if (!request.BypassSave) context.SaveChanges();
                return new SetGeneralLedgerTransferDateResponse { Success = true };
            });
        }

        /// <summary>
        /// Stamps a single item, using the date and log id from the request rather than the current
        /// time. A Bill matches ticket item logs by their own id or by their ticket head id, so
        /// passing a ticket head id marks every log of that ticket. An Invoice sets its invoice
        /// head. Every other category, Void included, is handled as a payment.
        /// </summary>
        public SetGeneralLedgerItemTransferDateResponse SetGeneralLedgerItemTransferDate(SetGeneralLedgerItemTransferDateRequest request)
        {
            return Run(request, context =>
            {
                var item = request.GlTransferItemInformation;
                switch (item.GlTransferItemType)
                {
                    case GlTransferCategory.Bill:
                        var logs = context.TicketItemLogs.Where(l => l.Id == item.Id || l.TicketHeadId == item.Id).ToList();
                        // When nothing matches, a failure is returned before any save and Success
                        // is left unset.
                        if (!logs.Any()) return new SetGeneralLedgerItemTransferDateResponse { FailureInformation = "Item not found" };
                        foreach (var log in logs)
                        {
                            log.TransferDate = item.Date;
                            log.GeneralLedgerTransferLogId = item.GeneralLedgerTransferId;
                        }
                        break;
                    case GlTransferCategory.Invoice:
                        var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == item.Id);
                        // Only the transferred flag and date are set on an invoice; unlike
                        // payments and logs, invoices carry no transfer log id here.
                        if (invoice == null) return new SetGeneralLedgerItemTransferDateResponse { FailureInformation = "Invoice not found" };
                        invoice.IsTransferred = true;
                        invoice.TransferDate = item.Date;
                        break;
                    default:
                        // A payment, or a voided check's payment that was transferred before its void.
                        var cashier = context.AccountsPayableCashiers.FirstOrDefault(c => c.Id == item.Id);
                        if (cashier == null) return new SetGeneralLedgerItemTransferDateResponse { FailureInformation = "Payment not found" };
                        // First, each void payment named on this payment's lines is found, so a
                        // reversal is stamped together with the payment it reverses. Distinct
                        // prevents stamping a void twice when several lines share it. Void ids
                        // that match no cashier row are skipped.
                        foreach (var voided in context.AccountPayableLineItems.Where(l => l.CashierId == cashier.Id && l.VoidCashierId != null).Select(l => l.VoidCashierId).Distinct().ToList())
                        {
                            var voidCashier = context.AccountsPayableCashiers.FirstOrDefault(c => c.Id == voided);
                            if (voidCashier == null) continue;
                            GeneralLedgerMarkPayment(voidCashier, item.Date, item.GeneralLedgerTransferId);
                        }
                        // For a Void item, only the void payments found above are stamped; the
                        // cashier row with the item's own id keeps its transfer state.
                        if (item.GlTransferItemType != GlTransferCategory.Void) GeneralLedgerMarkPayment(cashier, item.Date, item.GeneralLedgerTransferId);
                        break;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SetGeneralLedgerItemTransferDateResponse { Success = true };
            });
        }

        /// <summary>
        /// Creates a transfer log with a new id and the current time, and returns that id so it can
        /// be passed as the transfer id to the stamping methods. The id is set before saving, so it
        /// is valid even when BypassSave defers the write.
        /// </summary>
        public SaveGeneralLedgerTransferLogResponse SaveGeneralLedgerTransferLog(SaveGeneralLedgerTransferLogRequest request)
        {
            return Run(request, context =>
            {
                var log = new GeneralLedgerTransferLog
                {
                    Id = Guid.NewGuid(),
                    Date = DateTime.Now,
                    ReferenceNumber = request.ReferenceNumber,
                    TransferSummary = request.TransferSummary,
                    YardId = request.YardId
                };
                context.GeneralLedgerTransferLogs.Add(log);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveGeneralLedgerTransferLogResponse { Success = true, Id = log.Id };
            });
        }

        public UpdateGenericPropertiesResponse UpdateGenericProperties(UpdateGenericPropertiesRequest request)
        {
            return Run(request, context =>
            {
                // The XML is stored under the yard with Guid.Empty as its reference id.
                // GetGenericProperties reads the same slot when it is asked for reference
                // Guid.Empty.
                GeneralLedgerSaveGenericProperty(context, request.YardId, Guid.Empty, request.CurrentUserId, request.Xml);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateGenericPropertiesResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists transfer logs, newest first, between two calendar days with both days included.
        /// The end bound is midnight after EndDate, so a range whose start and end fall on the same
        /// day covers that whole day, whatever time of day either value holds.
        /// </summary>
        public GetGeneralLedgerLogsResponse GetGeneralLedgerLogs(GetGeneralLedgerLogsRequest request)
        {
            return Run(request, context =>
            {
                var start = request.StartDate.Date;
                var end = request.EndDate.Date.AddDays(1);
                var yards = request.YardIds.ToList();
                // The yards.Count == 0 test is part of the query, so an empty yard list applies no
                // yard filter.
                var logs = context.GeneralLedgerTransferLogs.Where(l => l.Date >= start && l.Date < end && (yards.Count == 0 || yards.Contains(l.YardId)))
                    .OrderByDescending(l => l.Date).ToList();
                return new GetGeneralLedgerLogsResponse
                {
                    Success = true,
                    GeneralLedgerTransferLogs = logs.Select(l => new GeneralLedgerTransferLogInformation { Id = l.Id, Date = l.Date, ReferenceNumber = l.ReferenceNumber, TransferSummary = l.TransferSummary }).ToList()
                };
            });
        }

        public GetLastGeneralLedgerTransferLogResponse GetLastGeneralLedgerTransferLog(GetLastGeneralLedgerTransferLogRequest request)
        {
            return Run(request, context =>
            {
                // Newest log of the yard by date. When the yard has none, the response still
                // succeeds and its log information stays null.
                var log = context.GeneralLedgerTransferLogs.Where(l => l.YardId == request.YardId).OrderByDescending(l => l.Date).FirstOrDefault();
                var response = new GetLastGeneralLedgerTransferLogResponse { Success = true };
                if (log != null)
                    response.GeneralLedgerTransferLogInformation = new GeneralLedgerTransferLogInformation { Id = log.Id, Date = log.Date, ReferenceNumber = log.ReferenceNumber, TransferSummary = log.TransferSummary };
                return response;
            });
        }

        public GetGlAccountNumbersByYardResponse GetGlAccountNumbersByYard(GetGlAccountNumbersByYardRequest request)
        {
            return Run(request, context =>
            {
                // Rows are ordered by the stored account-type number. Each row's list value is
                // then looked up with a separate query.
                var rows = context.GeneralLedgerAccountNumbers.Where(g => g.YardId == request.YardId).OrderBy(g => g.AccountType).ToList();
                var response = new GetGlAccountNumbersByYardResponse { Success = true };
                foreach (var row in rows)
                {
                    var value = context.UserDefinedListValues.Where(v => v.Id == row.GlAccountUdlvId).Select(v => new { v.CodeValue, v.ReportDescription }).FirstOrDefault();
                    // A missing list value, or a null code or description, yields empty strings
                    // rather than nulls.
                    response.GlAccountNumberInformation.Add(new GlAccountNumberInformation
                    {
                        Id = row.Id,
                        YardId = row.YardId,
                        AccountType = (GlAccountType)row.AccountType,
                        GlAccountUdlvId = row.GlAccountUdlvId,
                        CodeValue = value == null ? string.Empty : value.CodeValue ?? string.Empty,
                        Description = value == null ? string.Empty : value.ReportDescription ?? string.Empty,
                        CurrencyId = row.CurrencyId
                    });
                }
                return response;
            });
        }

        /// <summary>
        /// Undoes a transfer by clearing the transfer fields of the payments and/or ticket item
        /// logs that point to the log, as chosen by the ByCashier and ByBill flags. The log row
        /// itself is kept. Changes counts the rows reset; with both flags off it is 0, nothing
        /// changes, and Success is still true.
        /// </summary>
        public RemoveGeneralLedgerTransferStatusResponse RemoveGeneralLedgerTransferStatus(RemoveGeneralLedgerTransferStatusRequest request)
        {
            return Run(request, context =>
            {
                var logId = request.GeneralLedgerTransferLogId;
                // An unknown log id fails before any row is touched.
                if (!context.GeneralLedgerTransferLogs.Any(l => l.Id == logId))
                    return new RemoveGeneralLedgerTransferStatusResponse { FailureInformation = "Transfer log not found" };
                var changes = 0;
                if (request.ByCashier)
                {
                    foreach (var cashier in context.AccountsPayableCashiers.Where(c => c.GeneralLedgerTransferLogId == logId).ToList())
                    {
                        // These three fields are the same ones GeneralLedgerMarkPayment sets, so
                        // after this the payment is untransferred again and
                        // GetGeneralLedgerPurchases-style queries on !TransferredToAccounting pick
                        // it up.
                        cashier.TransferredToAccounting = false;
                        cashier.DateTransferredToAccounting = null;
                        cashier.GeneralLedgerTransferLogId = null;
                        changes++;
                    }
                }
                if (request.ByBill)
                {
                    foreach (var log in context.TicketItemLogs.Where(l => l.GeneralLedgerTransferLogId == logId).ToList())
                    {
                        // A null TransferDate is what the purchase and untransferred-log queries
                        // test, so these logs become eligible for transfer again.
                        log.TransferDate = null;
                        log.GeneralLedgerTransferLogId = null;
                        changes++;
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveGeneralLedgerTransferStatusResponse { Success = true, Changes = changes };
            });
        }

        /// <summary>
        /// Finds checks that were transferred and then voided, where the void payment still awaits
        /// transfer. A void payment is recognised as a check-method cashier row with a negative
        /// amount, not transferred, paid within the day range (end day included), and, when YardId
        /// is set, at that yard.
        /// </summary>
        public GetVoidedChecksAfterTransferResponse GetVoidedChecksAfterTransfer(GetVoidedChecksAfterTransferRequest request)
        {
            return Run(request, context =>
            {
                var start = request.StartDate.Date;
                var end = request.EndDate.Date.AddDays(1);
                // The enum values are cast to int before the queries because the columns compare
                // with stored int values.
                var voidStatus = (int)CheckStatus.Void;
                var checkMethod = (int)PaymentMethod.Check;
                // Checks paid by a transferred payment whose void payment, made in the range, has not been transferred.
                var voidCashierIds = context.AccountsPayableCashiers
                    .Where(c => c.PaymentMethod == checkMethod && c.AmountPaid < 0 && !c.TransferredToAccounting && c.PaidDate >= start && c.PaidDate < end
                                && (request.YardId == Guid.Empty || c.YardId == request.YardId))
                    .Select(c => (Guid?)c.Id).ToList();
                // The lines that name one of those void payments as VoidCashierId give the ids of
                // the original payments. Lines with no cashier id are skipped.
                var paidCashierIds = context.AccountPayableLineItems.Where(l => voidCashierIds.Contains(l.VoidCashierId) && l.CashierId != null)
                    .Select(l => l.CashierId.Value).Distinct().ToList();
                // Keeps only void checks whose own payment was already transferred. A check voided
                // before any transfer is left out, which matches how GeneralLedgerPaymentRows
                // skips void checks. The check account name is read in the same query.
                var checks = context.AccountsPayableChecks
                    .Where(c => paidCashierIds.Contains(c.AccountsPayableCashierId) && c.CheckStatus == voidStatus && c.AccountsPayableCashier.TransferredToAccounting)
                    .Select(c => new { Check = c, AccountName = c.CheckAccount.Name }).ToList();
                var response = new GetVoidedChecksAfterTransferResponse { Success = true };
                foreach (var row in checks)
                {
                    var info = new AccountPayableCheckInformation();
                    Mapper.Map(row.Check, info);
                    info.CheckAccountName = row.AccountName;
                    response.AccountPayableCheckInformations.Add(info);
                }
                return response;
            });
        }

        /// <summary>
        /// Lists one yard's invoices that are not transferred and not void within a day range,
        /// filtered by invoice date or by creation date, ordered by invoice number. Each invoice
        /// carries its customer, taxes, shipments, contract data and per-item account codes. A
        /// single receivables account code, resolved once for the request currency, is placed on
        /// every invoice.
        /// </summary>
        public GetGeneralLedgerInvoiceResponse GetGeneralLedgerInvoice(GetGeneralLedgerInvoiceRequest request)
        {
            return Run(request, context =>
            {
                var start = request.StartDate.Date;
                var end = request.EndDate.Date.AddDays(1);
                var voidStatus = (int)InvoiceStatus.Void;
                var query = context.InvoiceHeads.Where(i => !i.IsTransferred && i.InvoiceStatus != voidStatus && i.YardId == request.YardId);
                query = request.IsByInvoiceDate
                    ? query.Where(i => i.InvoiceDate >= start && i.InvoiceDate < end)
                    : query.Where(i => i.DateCreated >= start && i.DateCreated < end);
                // An empty CurrencyId applies no currency filter. The receivables lookup then
                // falls back as GeneralLedgerAccountCode describes.
                if (request.CurrencyId != Guid.Empty) query = query.Where(i => i.CurrencyId == request.CurrencyId);
                // Without IncludeModifiedInvoices, any invoice that has an adjustment date is left
                // out.
                if (!request.IncludeModifiedInvoices) query = query.Where(i => i.AdjustmentDate == null);
                // The cast to Guid? makes a yard with no options row give null. The currency
                // lookup then finds nothing and the default code becomes an empty string.
                var defaultCurrencyId = context.GeneralOptions.Where(o => o.YardId == request.YardId).Select(o => (Guid?)o.CurrencyId).FirstOrDefault();
                var defaultCode = context.Currencies.Where(c => c.Id == defaultCurrencyId).Select(c => c.Code).FirstOrDefault() ?? string.Empty;
                var arAccount = GeneralLedgerAccountCode(context, request.YardId, GlAccountType.AccountsReceivable, request.CurrencyId);
                var response = new GetGeneralLedgerInvoiceResponse { Success = true };
                foreach (var invoice in query.OrderBy(i => i.InvoiceNumber).ToList())
                {
                    // A stored currency factor of 0 is reported as 1, and a null adjustment amount
                    // as 0. Each invoice's own currency code is looked up with a separate query.
                    var info = new FenlaRa.Service.Contracts.BackOffice.Information.GeneralLedgerInvoiceInformation
                    {
                        Id = invoice.Id,
                        InvoiceNumber = invoice.InvoiceNumber,
                        InvoiceDate = invoice.InvoiceDate,
                        CurrencyId = invoice.CurrencyId,
                        CurrencyCode = context.Currencies.Where(c => c.Id == invoice.CurrencyId).Select(c => c.Code).FirstOrDefault() ?? string.Empty,
                        DefaultCurrencyCode = defaultCode,
                        CurrencyFactor = invoice.CurrencyFactor == 0 ? 1m : invoice.CurrencyFactor,
                        TaxCode = invoice.TaxCode ?? string.Empty,
                        AdjustmentAmount = invoice.AdjustmentAmount ?? 0m,
                        AccountsReceivableAccount = arAccount,
                        InvoiceType = InvoiceType.Regular
                    };
                    var customer = context.Customers.FirstOrDefault(c => c.Id == invoice.CustomerId);
                    // Without a matching customer, CustomerInformation keeps whatever the new
                    // response object holds.
                    if (customer != null) Mapper.Map(customer, info.CustomerInformation);
                    // The tax rows' amounts are kept both as a list and as their sum; with no tax
                    // rows the sum is 0.
                    var taxes = context.InvoiceHeadSalesTaxXLinks.Where(t => t.InvoiceHeadId == invoice.Id).Select(t => t.TaxAmount).ToList();
                    info.TaxAmountList = taxes;
                    info.InvoiceTaxAmount = taxes.Sum();
                    var shipments = context.ShipmentHeads.Where(s => s.InvoiceHeadId == invoice.Id).ToList();
                    info.ShipmentHeadIds = shipments.Select(s => s.Id).ToList();
                    // A contract linked directly to the invoice takes priority. Otherwise, the
                    // first shipment whose contract head exists supplies it; with neither, the
                    // contract and PO fields are not set.
                    var contract = context.ContractHeads.FirstOrDefault(c => c.InvoiceHeadId == invoice.Id)
                                   ?? shipments.Select(s => context.ContractHeads.FirstOrDefault(c => c.Id == s.ContractHeadId)).FirstOrDefault(c => c != null);
                    if (contract != null)
                    {
                        info.ContractNumber = contract.ContractNumber.ToString();
                        info.PONumber = contract.BillToOrderNumber ?? string.Empty;
                    }
                    // Items from every shipment go into one list, in shipment order, and each is
                    // built by GeneralLedgerInvoiceItem.
                    foreach (var shipment in shipments)
                        foreach (var item in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList())
                            info.ShipmentItemInformationList.Add(GeneralLedgerInvoiceItem(context, item, shipment));
                    response.GeneralLedgerInvoiceInformationList.Add(info);
                }
                return response;
            });
        }

        /// <summary>
        /// Sets or clears an invoice's transferred flag. Clearing also nulls the transfer date, and
        /// because GetGeneralLedgerInvoice filters on !IsTransferred, a cleared invoice is listed
        /// there again.
        /// </summary>
        public SetGeneralLedgerInvoiceTransferResponse SetGeneralLedgerInvoiceTransfer(SetGeneralLedgerInvoiceTransferRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.InvoiceId);
                if (invoice == null) return new SetGeneralLedgerInvoiceTransferResponse { FailureInformation = "Invoice not found" };
                invoice.IsTransferred = request.IsTransfered;
                invoice.TransferDate = request.IsTransfered ? request.TransferedDate : null;
                if (!request.BypassSave) context.SaveChanges();
                return new SetGeneralLedgerInvoiceTransferResponse { Success = true };
            });
        }

        public AddInvoiceTransferLogResponse AddInvoiceTransferLog(AddInvoiceTransferLogRequest request)
        {
            return Run(request, context =>
            {
                // A DateCreated left at DateTime.MinValue, the value of an unset DateTime, is
                // replaced by the current time. The response does not return the new log's id.
                context.InvoiceTransferLogs.Add(new InvoiceTransferLog
                {
                    Id = Guid.NewGuid(),
                    YardId = request.YardId,
                    UserId = request.CurrentUserId,
                    DateCreated = request.DateCreated == DateTime.MinValue ? DateTime.Now : request.DateCreated,
                    TransferSummary = request.TransferSummary
                });
                if (!request.BypassSave) context.SaveChanges();
                return new AddInvoiceTransferLogResponse { Success = true };
            });
        }

        public GetYardAccountingSystemResponse GetYardAccountingSystem(GetYardAccountingSystemRequest request)
        {
            return Run(request, context =>
            {
                // Only the first options row found for the yard is read. Its stored int is cast to
                // AccountingSystemType, and a missing row is a failure.
                var option = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                if (option == null) return new GetYardAccountingSystemResponse { FailureInformation = "No options for this yard" };
                return new GetYardAccountingSystemResponse { Success = true, AccountingSystemType = (AccountingSystemType)option.AccountingSystemType };
            });
        }

        /// <summary>
        /// Stores exchange rates from the yard's base currency to each listed currency, creating
        /// the conversion row when it is missing. Entries with a rate of 0 or less are ignored, as
        /// are codes that match no currency after trimming and the base currency itself. The rate
        /// is cast to decimal, so a rate of 1.25 is stored as factor 1.25 for that pair.
        /// </summary>
        public UpdateCurrencyFactorsResponse UpdateCurrencyFactors(UpdateCurrencyFactorsRequest request)
        {
            return Run(request, context =>
            {
                // The Guid? cast lets a yard without an options row be told apart from one that
                // has a currency, so that case fails before any rates are written.
                var baseCurrencyId = context.GeneralOptions.Where(o => o.YardId == request.YardId).Select(o => (Guid?)o.CurrencyId).FirstOrDefault();
                if (!baseCurrencyId.HasValue) return new UpdateCurrencyFactorsResponse { FailureInformation = "No options for this yard" };
                foreach (var info in request.CurrencyInformationList.Where(c => c.ExchangeRate > 0))
                {
                    var code = (info.CurrencyCode ?? string.Empty).Trim();
                    var currency = context.Currencies.FirstOrDefault(c => c.Code == code);
                    if (currency == null || currency.Id == baseCurrencyId.Value) continue;
                    var conversion = context.CurrencyConversions.FirstOrDefault(c => c.BaseCurrencyId == baseCurrencyId.Value && c.ConvertedCurrencyId == currency.Id);
                    if (conversion == null)
                    {
                        conversion = new CurrencyConversion { Id = Guid.NewGuid(), BaseCurrencyId = baseCurrencyId.Value, ConvertedCurrencyId = currency.Id };
                        context.CurrencyConversions.Add(conversion);
                    }
                    // An existing conversion is overwritten, so the last listed entry for a
                    // currency sets its factor.
                    conversion.ConversionFactor = (decimal)info.ExchangeRate;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCurrencyFactorsResponse { Success = true };
            });
        }

        public IsBuyTransferValidResponse IsBuyTransferValid(IsBuyTransferValidRequest request)
        {
            return Run(request, context =>
            {
                // A buy transfer is valid only when no payment or purchase before the start day is
                // still untransferred. The days that block it are returned in ascending order
                // without repeats.
                var dates = GeneralLedgerUntransferredDates(context, request.YardId, request.CurrencyId, request.StartDate.Date);
                return new IsBuyTransferValidResponse { Success = true, IsValid = !dates.Any(), DateCollection = dates };
            });
        }

        /// <summary>
        /// Stamps every untransferred payment and ticket item log dated before the start day with
        /// the current time, which clears the backlog that IsBuyTransferValid reports. Payments are
        /// compared by PaidDate and logs by ActionDateTime, with the same yard and currency rules
        /// as that check. An empty GeneralLedgerId is stored as null.
        /// </summary>
        public SetBuyTransferStatusByDateRangeResponse SetBuyTransferStatusByDateRange(SetBuyTransferStatusByDateRangeRequest request)
        {
            return Run(request, context =>
            {
                var start = request.StartDate.Date;
                var now = DateTime.Now;
                var logId = request.GeneralLedgerId == Guid.Empty ? (Guid?)null : request.GeneralLedgerId;
                // ToList runs the query before any row is changed, so stamping does not alter the
                // set being enumerated.
                foreach (var cashier in GeneralLedgerUntransferredPayments(context, request.YardId, request.CurrencyId).Where(c => c.PaidDate < start).ToList())
                    GeneralLedgerMarkPayment(cashier, now, logId);
                foreach (var log in GeneralLedgerUntransferredLogs(context, request.YardId, request.CurrencyId).Where(l => l.ActionDateTime < start).ToList())
                {
                    log.TransferDate = now;
                    log.GeneralLedgerTransferLogId = logId;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SetBuyTransferStatusByDateRangeResponse { Success = true };
            });
        }

        public GetGeneralLedgerVendorsResponse GetGeneralLedgerVendors(GetGeneralLedgerVendorsRequest request)
        {
            // Vendors of one yard ordered by name; null yard or currency ids are returned as
            // Guid.Empty.
            return Run(request, context => new GetGeneralLedgerVendorsResponse
            {
                Success = true,
                GeneralLedgerVendors = context.GeneralLedgerVendors.Where(v => v.YardId == request.YardId).OrderBy(v => v.Name).ToList()
                    .Select(v => new GeneralLedgerVendorInformation { Id = v.Id, YardId = v.YardId ?? Guid.Empty, CurrencyId = v.CurrencyId ?? Guid.Empty, Name = v.Name }).ToList()
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorResponse UpdateGeneralLedgerVendor(FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorRequest request)
        {
            return Run(request, context =>
            {
                var info = request.GeneralLedgerVendor;
                var vendor = context.GeneralLedgerVendors.FirstOrDefault(v => v.Id == info.Id);
                if (vendor == null) return new FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorResponse { FailureInformation = "Vendor not found" };
                vendor.Name = info.Name;
                // Guid.Empty is stored as null, the reverse of the mapping in
                // GetGeneralLedgerVendors.
                vendor.YardId = info.YardId == Guid.Empty ? null : info.YardId;
                vendor.CurrencyId = info.CurrencyId == Guid.Empty ? null : info.CurrencyId;
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorResponse { Success = true };
            });
        }

        public AddGeneralLedgerVendorResponse AddGeneralLedgerVendor(AddGeneralLedgerVendorRequest request)
        {
            return Run(request, context =>
            {
                var info = request.GeneralLedgerVendor;
                // A name that is null, empty or only whitespace fails before any lookup.
                if (string.IsNullOrWhiteSpace(info.Name)) return new AddGeneralLedgerVendorResponse { FailureInformation = "A vendor needs a name" };
                // A second vendor for the same yard and currency values, as given in the request,
                // fails here.
                if (context.GeneralLedgerVendors.Any(v => v.YardId == info.YardId && v.CurrencyId == info.CurrencyId))
                    return new AddGeneralLedgerVendorResponse { FailureInformation = "The yard already has a vendor for this currency" };
                context.GeneralLedgerVendors.Add(new GeneralLedgerVendor
                {
                    Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id,
                    Name = info.Name,
                    YardId = info.YardId == Guid.Empty ? null : info.YardId,
                    CurrencyId = info.CurrencyId == Guid.Empty ? null : info.CurrencyId
                });
                if (!request.BypassSave) context.SaveChanges();
                return new AddGeneralLedgerVendorResponse { Success = true };
            });
        }

        public GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchases(GetGeneralLedgerPurchasesRequest request)
        {
            // Both purchase reports share GeneralLedgerPurchaseRows. The flag chooses a ticket
            // item's first logs (purchases) or its later logs (adjustments).
            return Run(request, context => GeneralLedgerPurchaseRows(context, request, false));
        }

        public GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchaseAdjustments(GetGeneralLedgerPurchasesRequest request)
        {
            return Run(request, context => GeneralLedgerPurchaseRows(context, request, true));
        }

        public GetCashPaymentsResponse GetCashPayments(GetCashPaymentsRequest request)
        {
            // The four payment reports differ only in payment method and response type; the shared
            // builder fills the response instance passed in and returns it.
            return Run(request, context => GeneralLedgerPaymentRows(context, request, PaymentMethod.Cash, new GetCashPaymentsResponse()));
        }

        public GetWriteOffPaymentsResponse GetWriteOffPayments(GetWriteOffPaymentsRequest request)
        {
            return Run(request, context => GeneralLedgerPaymentRows(context, request, PaymentMethod.WriteOff, new GetWriteOffPaymentsResponse()));
        }

        public GetCreditCardPaymentsResponse GetCreditCardPayments(GetCreditCardPaymentsRequest request)
        {
            return Run(request, context => GeneralLedgerPaymentRows(context, request, PaymentMethod.CreditCard, new GetCreditCardPaymentsResponse()));
        }

        public GetCheckPaymentsResponse GetCheckPayments(GetCheckPaymentsRequest request)
        {
            return Run(request, context => GeneralLedgerPaymentRows(context, request, PaymentMethod.Check, new GetCheckPaymentsResponse()));
        }

        /// <summary>
        /// Returns a file name for the yard's transfer. A configured GeneralLedgerPath takes
        /// priority over the fixed names chosen by accounting system type, and any other system
        /// type fails.
        /// </summary>
        public GetGeneralLedgerFileNameResponse GetGeneralLedgerFileName(GetGeneralLedgerFileNameRequest request)
        {
            return Run(request, context =>
            {
                var option = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                if (option == null) return new GetGeneralLedgerFileNameResponse { FailureInformation = "No options for this yard" };
                if (!string.IsNullOrWhiteSpace(option.GeneralLedgerPath)) return new GetGeneralLedgerFileNameResponse { Success = true, FileName = option.GeneralLedgerPath };
                switch ((AccountingSystemType)option.AccountingSystemType)
                {
                    case AccountingSystemType.FlatFile:
                        return new GetGeneralLedgerFileNameResponse { Success = true, FileName = "FenlaRa.GeneralLedger.FlatFile.dll" };
                    case AccountingSystemType.Quickbooks:
                        return new GetGeneralLedgerFileNameResponse { Success = true, FileName = "FenlaRa.GeneralLedger.Quickbooks.dll" };
                    default:
                        return new GetGeneralLedgerFileNameResponse { FailureInformation = "The yard's accounting system has no transfer plug-in" };
                }
            });
        }

        /// <summary>
        /// Inserts rows into an entity type named at run time. The name is resolved as a type in
        /// the entity assembly's MiddleTier namespace, and each row is created by reflection. Each
        /// key/value string is converted to the property's type with its TypeDescriptor converter
        /// in the invariant culture. Nullable properties convert to their underlying type.
        /// </summary>
        public InsertGenericTableItemResponse InsertGenericTableItem(InsertGenericTableItemRequest request)
        {
            return Run(request, context =>
            {
                var type = typeof(FenlaRaEntities).Assembly.GetType("FenlaRa.MiddleTier." + request.EFName);
                if (type == null) return new InsertGenericTableItemResponse { FailureInformation = "Unknown table " + request.EFName };
                var set = context.Set(type);
                foreach (var values in request.RowValues)
                {
                    var row = Activator.CreateInstance(type);
                    foreach (var pair in values)
                    {
                        var property = type.GetProperty(pair.Key);
                        // An unknown or read-only column fails at once. SaveChanges is not
                        // reached, so rows added earlier in the loop are not saved by this call.
                        if (property == null || !property.CanWrite) return new InsertGenericTableItemResponse { FailureInformation = "Unknown column " + pair.Key };
                        var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        object value = null;
                        // Conversion runs only when the text is non-empty or the target is string.
                        // So "12.5" for a decimal? property becomes 12.5, an empty value for it
                        // leaves null, and an empty value for a string property becomes an empty
                        // string.
                        if (!string.IsNullOrEmpty(pair.Value) || target == typeof(string))
                            value = System.ComponentModel.TypeDescriptor.GetConverter(target).ConvertFromInvariantString(pair.Value ?? string.Empty);
                        property.SetValue(row, value, null);
                    }
                    var id = type.GetProperty("Id");
                    // A Guid Id that is still empty after the values are applied gets a new Guid,
                    // so callers may omit the key.
                    if (id != null && id.PropertyType == typeof(Guid) && (Guid)id.GetValue(row, null) == Guid.Empty) id.SetValue(row, Guid.NewGuid(), null);
                    set.Add(row);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new InsertGenericTableItemResponse { Success = true };
            });
        }

        public GetGenericPropertiesResponse GetGenericProperties(GetGenericPropertiesRequest request)
        {
            return Run(request, context =>
            {
                // Reads the XML stored for one yard and reference id, the same pair
                // GeneralLedgerSaveGenericProperty writes.
                var property = context.GenericProperties.FirstOrDefault(p => p.YardId == request.YardId && p.ReferenceId == request.ReferenceId);
                // Nothing saved yet is no failure: the screens then keep their own defaults.
                if (property == null) return new GetGenericPropertiesResponse { Success = true };
                return new GetGenericPropertiesResponse
                {
                    Success = true,
                    GenericPropertiesInformation = new GenericPropertiesInformation { Id = property.Id, YardId = property.YardId, UserId = property.UserId, ReferenceId = property.ReferenceId, XmlString = property.Xml }
                };
            });
        }

        public SaveGenericPropertiesResponse SaveGenericProperties(SaveGenericPropertiesRequest request)
        {
            return Run(request, context =>
            {
                // Goes through the shared upsert, so the saving user's id replaces the one stored
                // before.
                GeneralLedgerSaveGenericProperty(context, request.YardId, request.ReferenceId, request.CurrentUserId, request.XmlString);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveGenericPropertiesResponse { Success = true };
            });
        }

        /// <summary>
        /// Decides whether a row can be deleted by counting references to it in the conceptual
        /// model. For every association whose principal end is the named entity type (compared
        /// case-insensitively), each dependent foreign-key property is counted with an Entity SQL
        /// COUNT over the dependent set, where the row id is a parameter. The first count above
        /// zero answers IsValid false.
        /// </summary>
        public IsForeignKeyAbleToBeDeletedResponse IsForeignKeyAbleToBeDeleted(IsForeignKeyAbleToBeDeletedRequest request)
        {
            return Run(request, context =>
            {
                var objectContext = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)context).ObjectContext;
                var workspace = objectContext.MetadataWorkspace;
                var container = workspace.GetEntityContainer(objectContext.DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace);
                var known = false;
                foreach (var association in workspace.GetItems<System.Data.Entity.Core.Metadata.Edm.AssociationType>(System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace))
                {
                    foreach (var constraint in association.ReferentialConstraints)
                    {
                        // In a referential constraint, FromRole is the principal end and ToRole
                        // the dependent end. Their types are reference types, so ElementType gives
                        // the entity type behind each one.
                        var principal = ((System.Data.Entity.Core.Metadata.Edm.RefType)constraint.FromRole.TypeUsage.EdmType).ElementType;
                        if (!string.Equals(principal.Name, request.TableName, StringComparison.OrdinalIgnoreCase)) continue;
                        known = true;
                        var dependent = ((System.Data.Entity.Core.Metadata.Edm.RefType)constraint.ToRole.TypeUsage.EdmType).ElementType;
                        // The dependent's entity set is found by matching its element type name.
                        var set = container.BaseEntitySets.First(s => s.ElementType.Name == dependent.Name);
                        foreach (var property in constraint.ToProperties)
                        {
                            // The container, set and column names come from model metadata; only
                            // the row id is passed as a parameter.
                            var count = objectContext.CreateQuery<int>(
                                string.Format("SELECT VALUE COUNT(1) FROM [{0}].[{1}] AS e WHERE e.[{2}] = @id", container.Name, set.Name, property.Name),
                                new System.Data.Entity.Core.Objects.ObjectParameter("id", request.Id)).AsEnumerable().FirstOrDefault();
                            if (count > 0) return new IsForeignKeyAbleToBeDeletedResponse { Success = true, IsValid = false };
                        }
                    }
                }
                // A type that is never a principal but exists in the container answers IsValid
                // true. A name that matches no entity type fails.
                if (!known && !container.BaseEntitySets.Any(s => string.Equals(s.ElementType.Name, request.TableName, StringComparison.OrdinalIgnoreCase)))
                    return new IsForeignKeyAbleToBeDeletedResponse { FailureInformation = "Unknown table " + request.TableName };
                return new IsForeignKeyAbleToBeDeletedResponse { Success = true, IsValid = true };
            });
        }
        #endregion

        #region GeneralLedger helpers
        /// <summary>The payment (cashier) row a report row of the transfer type stands for.</summary>
        private static Guid GeneralLedgerCashierId(GlPurchasesAndPaymentsReportInformation row, GlTransferItemType type)
        {
            switch (type)
            {
                case GlTransferItemType.WriteOff:
                    // A write-off row without a WriteOffId falls back to its CashId.
                    return row.WriteOffId != Guid.Empty ? row.WriteOffId : row.CashId;
                case GlTransferItemType.CheckPayment:
                    return row.CheckAccountsPayableCashierId;
                default:
                    // Cash, EZCash and credit-card rows, and any other type, use CashId, which
                    // GeneralLedgerPaymentRows fills for all three.
                    return row.CashId;
            }
        }

        /// <summary>Marks a payment (cashier row) as transferred to the general ledger on the date, under the transfer log.</summary>
        private static void GeneralLedgerMarkPayment(AccountsPayableCashier cashier, DateTime date, Guid? logId)
        {
            // These are the same three fields RemoveGeneralLedgerTransferStatus resets, so marking
            // and unmarking stay in step.
            cashier.TransferredToAccounting = true;
            cashier.DateTransferredToAccounting = date;
            cashier.GeneralLedgerTransferLogId = logId;
        }

        /// <summary>
        /// Upserts the single row for a yard and reference id. It creates the row with a new id
        /// when missing, then always overwrites the user and the XML. A new row is only added to
        /// the context; saving is left to the caller.
        /// </summary>
        private static void GeneralLedgerSaveGenericProperty(FenlaRaEntities context, Guid yardId, Guid referenceId, Guid userId, string xml)
        {
            var property = context.GenericProperties.FirstOrDefault(p => p.YardId == yardId && p.ReferenceId == referenceId);
            if (property == null)
            {
                property = new GenericProperty { Id = Guid.NewGuid(), YardId = yardId, ReferenceId = referenceId };
                context.GenericProperties.Add(property);
            }
            property.UserId = userId;
            property.Xml = xml;
        }

        /// <summary>
        /// Finds the yard's account code of one type. It prefers a row for the exact currency, then
        /// a row with no currency, then any row. For example, with rows for currency X and for no
        /// currency, asking for currency Y picks the no-currency row. No row at all gives an empty
        /// string.
        /// </summary>
        private static string GeneralLedgerAccountCode(FenlaRaEntities context, Guid yardId, GlAccountType type, Guid currencyId)
        {
            var accountType = (int)type;
            var rows = context.GeneralLedgerAccountNumbers.Where(g => g.YardId == yardId && g.AccountType == accountType).ToList();
            var row = rows.FirstOrDefault(g => g.CurrencyId == currencyId) ?? rows.FirstOrDefault(g => g.CurrencyId == null) ?? rows.FirstOrDefault();
            return row == null ? string.Empty : GeneralLedgerCode(context, row.GlAccountUdlvId);
        }

        /// <summary>The transfer's date range, yards and currency, as the client's report parameters name them.</summary>
        private class GeneralLedgerTransferRange
        {
            /// <summary>
            /// Start is a midnight and End is the midnight after the end day, so queries use Start
            /// &lt;= date &lt; End.
            /// </summary>
            public DateTime Start;
            public DateTime End;
            /// <summary>
            /// An empty list means no yard filter in the report builders.
            /// </summary>
            public List<Guid> Yards = new List<Guid>();
            public Guid CurrencyId;
            /// <summary>
            /// CurrencyId falls back to this when no currency is chosen, and rows with a null
            /// currency are treated as being in it.
            /// </summary>
            public Guid DefaultCurrencyId;

            /// <summary>
            /// Reads the named parameters; a missing date defaults to today, so with neither date
            /// given the range is today only.
            /// </summary>
            public GeneralLedgerTransferRange(List<ReportParameterInformation> parameters, Guid defaultCurrencyId)
            {
                var start = parameters.FirstOrDefault(p => p.ParameterName == "StartDate");
                var end = parameters.FirstOrDefault(p => p.ParameterName == "EndDate");
                var currency = parameters.FirstOrDefault(p => p.ParameterName == "Currency");
                var yard = parameters.FirstOrDefault(p => p.ParameterName == "Yard");
                Start = start != null ? start.DateValue.Date : DateTime.Today;
                End = (end != null ? end.DateValue.Date : DateTime.Today).AddDays(1);
                if (yard != null)
                {
                    // Yards are all non-empty option values plus the selected value when set.
                    // Repeats are not removed, but the list only feeds Contains checks.
                    Yards = yard.ReportParameterOptions.Select(o => o.GuidValue).Where(g => g != Guid.Empty).ToList();
                    if (yard.GuidValue != Guid.Empty) Yards.Add(yard.GuidValue);
                }
                DefaultCurrencyId = defaultCurrencyId;
                // A missing or empty currency parameter means the default currency, so CurrencyId
                // is empty only when the default is empty too.
                CurrencyId = currency != null && currency.GuidValue != Guid.Empty ? currency.GuidValue : defaultCurrencyId;
            }
        }

        /// <summary>
        /// Base query for untransferred payments; an empty yard or currency id applies no filter on
        /// that field. The query is returned unexecuted so callers can add date filters.
        /// </summary>
        private static IQueryable<AccountsPayableCashier> GeneralLedgerUntransferredPayments(FenlaRaEntities context, Guid yardId, Guid currencyId)
        {
            var query = context.AccountsPayableCashiers.Where(c => !c.TransferredToAccounting && (yardId == Guid.Empty || c.YardId == yardId));
            if (currencyId != Guid.Empty) query = query.Where(c => c.CurrencyId == currencyId);
            return query;
        }

        private static IQueryable<TicketItemLog> GeneralLedgerUntransferredLogs(FenlaRaEntities context, Guid yardId, Guid currencyId)
        {
            // Same pattern for untransferred ticket item logs, with the yard taken from the log's
            // ticket head.
            var query = context.TicketItemLogs.Where(l => l.TransferDate == null && (yardId == Guid.Empty || l.TicketHead.YardId == yardId));
            if (currencyId != Guid.Empty) query = query.Where(l => l.CurrencyId == currencyId);
            return query;
        }

        /// <summary>The days before the start date that still hold payments or purchases not transferred.</summary>
        private static List<DateTime> GeneralLedgerUntransferredDates(FenlaRaEntities context, Guid yardId, Guid currencyId, DateTime start)
        {
            // Payments and logs dated before the start day are gathered and reduced to distinct
            // calendar days in ascending order. For example, two payments at 09:00 and 15:00 and a
            // log on the same day yield that day once.
            var dates = GeneralLedgerUntransferredPayments(context, yardId, currencyId).Where(c => c.PaidDate < start).Select(c => c.PaidDate).ToList();
            dates.AddRange(GeneralLedgerUntransferredLogs(context, yardId, currencyId).Where(l => l.ActionDateTime < start).Select(l => l.ActionDateTime).ToList());
            return dates.Select(d => d.Date).Distinct().OrderBy(d => d).ToList();
        }

        private static string GeneralLedgerVendorName(FenlaRaEntities context, List<Guid> yards, Guid currencyId)
        {
            // First vendor name for the currency at any of the yards, or at any yard when the list
            // is empty; no match gives an empty string. The currency match is exact, so a vendor
            // with a null currency never matches.
            return context.GeneralLedgerVendors.Where(v => (yards.Count == 0 || (v.YardId.HasValue && yards.Contains(v.YardId.Value))) && v.CurrencyId == currencyId)
                       .Select(v => v.Name).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The payments of one method that the transfer posts: each payment (and each void of one) not yet transferred, paid in the
        /// range, at the yards and in the currency named, with its lines; a check payment with its check.
        /// </summary>
        private static T GeneralLedgerPaymentRows<T>(FenlaRaEntities context, GetGeneralLedgerPaymentsRequest request, PaymentMethod method, T response)
            where T : GetGeneralLedgerPaymentsResponse
        {
            var range = new GeneralLedgerTransferRange(request.Parameters, request.DefaultCurrencyId);
            var methodValue = (int)method;
            // Only untransferred payments of the requested method that were paid within the range
            // are considered.
            var query = context.AccountsPayableCashiers.Where(c => c.PaymentMethod == methodValue && !c.TransferredToAccounting && c.PaidDate >= range.Start && c.PaidDate < range.End);
            if (range.Yards.Count > 0) query = query.Where(c => c.YardId.HasValue && range.Yards.Contains(c.YardId.Value));
            var currencyId = range.CurrencyId;
            // Payments with no currency count as the default currency, so they appear only when
            // the chosen currency is the default.
            if (currencyId != Guid.Empty) query = query.Where(c => c.CurrencyId == currencyId || (c.CurrencyId == null && currencyId == range.DefaultCurrencyId));
            var vendor = GeneralLedgerVendorName(context, range.Yards, currencyId);
            var defaultVendor = GeneralLedgerVendorName(context, range.Yards, range.DefaultCurrencyId);
            var currencyCode = context.Currencies.Where(c => c.Id == currencyId).Select(c => c.Code).FirstOrDefault() ?? string.Empty;
            // Each payment method maps to a transfer item type. Any method not listed here, credit
            // card included, becomes CreditCard.
            var type = method == PaymentMethod.Cash ? GlTransferItemType.CashPayment
                : method == PaymentMethod.WriteOff ? GlTransferItemType.WriteOff
                : method == PaymentMethod.Check ? GlTransferItemType.CheckPayment
                : method == PaymentMethod.EZCash ? GlTransferItemType.EZCash
                : GlTransferItemType.CreditCard;
            // The category text is derived from that type, so one report holds only one category.
            var category = "FenlaRa " + (type == GlTransferItemType.CashPayment ? "Cash" : type == GlTransferItemType.CheckPayment ? "Check" : type == GlTransferItemType.EZCash ? "EZCash" : type == GlTransferItemType.WriteOff ? "WriteOff" : "Credit Card") + " Payments";

            foreach (var cashier in query.OrderBy(c => c.PaidDate).ToList())
            {
                // The lines paid by this payment and the lines it voids are both included, and
                // each line's ticket number is looked up separately.
                var lines = context.AccountPayableLineItems.Where(l => l.CashierId == cashier.Id || l.VoidCashierId == cashier.Id).ToList()
                    .Select(l => ApLineToInformation(context, l, context.TicketHeads.Where(t => t.Id == l.TicketHeadId).Select(t => t.TicketNumber).FirstOrDefault())).ToList();
                // A stored conversion factor of 0 is reported as 1.
                var factor = cashier.CurrencyConversionFactor == 0 ? 1m : cashier.CurrencyConversionFactor;
                var row = new GlPurchasesAndPaymentsReportInformation
                {
                    Category = category,
                    GlType = (int)type,
                    RoundAmount = cashier.RoundAmount,
                    CurrencyId = cashier.CurrencyId ?? range.DefaultCurrencyId,
                    CurrencyCode = currencyCode,
                    IsPaidInDefaultCurrency = (cashier.CurrencyId ?? range.DefaultCurrencyId) == range.DefaultCurrencyId,
                    ConversionFactorAtPayment = factor,
                    VendorName = vendor,
                    DefaultVendorName = defaultVendor,
                    CompanyName = cashier.PayToCompany ?? string.Empty,
                    PayToId = cashier.PayToId,
                    PostingDate = cashier.PaidDate,
                    CashRemainderPaid = cashier.CashRemainderPaid,
                    PaymentMethodDeduction = cashier.PaymentMethodDeduction,
                    AccountPayableLineItemInformationList = lines
                };
                if (type == GlTransferItemType.WriteOff)
                {
                    row.WriteOffId = cashier.Id;
                    row.WriteOffPayToCompany = cashier.PayToCompany ?? cashier.PayToCustomerName ?? string.Empty;
                    row.WriteOffPaidDate = cashier.PaidDate;
                    row.WriteOffAmountPaid = cashier.AmountPaid;
                }
                else if (type == GlTransferItemType.CheckPayment)
                {
                    var check = context.AccountsPayableChecks.Where(c => c.AccountsPayableCashierId == cashier.Id).Select(c => new { Check = c, c.CheckAccount }).FirstOrDefault();
                    // A check payment with no check row is skipped and does not appear in the
                    // report.
                    if (check == null) continue;
                    // A check voided before any transfer nets to nothing: neither it nor its void is posted.
                    if (check.Check.CheckStatus == (int)CheckStatus.Void) continue;
                    row.CheckId = check.Check.Id;
                    row.CheckAccountsPayableCashierId = cashier.Id;
                    row.CheckNumber = check.Check.CheckNumber;
                    row.CheckAmount = check.Check.Amount;
                    row.CheckPayToTheOrderOf = check.Check.PayToTheOrderOf ?? string.Empty;
                    row.CheckDate = check.Check.CheckDate;
                    row.CheckStatus = check.Check.CheckStatus;
                    row.CheckAccountName = check.CheckAccount.Name ?? string.Empty;
                    row.CheckAccountDescription = check.CheckAccount.Description ?? string.Empty;
                    var gl = context.UserDefinedListValues.Where(v => v.Id == check.CheckAccount.GlAccountUdlvId).Select(v => new { v.CodeValue, v.ReportDescription }).FirstOrDefault();
                    row.CheckAccountGlAccountCodeValue = gl == null ? string.Empty : gl.CodeValue ?? string.Empty;
                    row.CheckAccountGlAccountCodeReportDescription = gl == null ? string.Empty : gl.ReportDescription ?? string.Empty;
                }
                else
                {
                    row.CashId = cashier.Id;
                    row.CashPayToCompany = cashier.PayToCompany ?? cashier.PayToCustomerName ?? string.Empty;
                    row.CashPaidDate = cashier.PaidDate;
                    // For EZCash the cash remainder is subtracted, so AmountPaid 100 with
                    // CashRemainderPaid 0.40 gives 99.60; other methods report AmountPaid as is.
                    row.CashAmountPaid = type == GlTransferItemType.EZCash ? cashier.AmountPaid - cashier.CashRemainderPaid : cashier.AmountPaid;
                }
                response.ReportInformationList.Add(row);
            }
            if (type == GlTransferItemType.CheckPayment)
            {
                // Every check row carries the total of all reported check amounts; checks of 120
                // and 80 each show 200.
                var total = response.ReportInformationList.Sum(r => r.CheckAmount);
                foreach (var row in response.ReportInformationList) row.TotalDollarOfChecksPosted = total;
            }
            response.Success = true;
            return response;
        }

        /// <summary>
        /// The purchases the transfer posts: each ticket item log not yet transferred, of a ticket that is not open or void, logged in
        /// the range, at the yards and in the currency named. A ticket item's first log is its purchase; a later log is an
        /// adjustment by the difference from the log before it.
        /// </summary>
        private static GetGeneralLedgerPurchasesResponse GeneralLedgerPurchaseRows(FenlaRaEntities context, GetGeneralLedgerPurchasesRequest request, bool adjustments)
        {
            var range = new GeneralLedgerTransferRange(request.Parameters, request.DefaultCurrencyId);
            var open = (int)TicketHeaderStatus.Open;
            var hold = (int)TicketHeaderStatus.Hold;
            var voided = (int)TicketHeaderStatus.Void;
            // Logs of open, held or void tickets are left out, as are logs already transferred or
            // outside the range.
            var query = context.TicketItemLogs.Where(l => l.TransferDate == null && l.ActionDateTime >= range.Start && l.ActionDateTime < range.End
                                                          && l.TicketHead.TicketStatus != open && l.TicketHead.TicketStatus != hold && l.TicketHead.TicketStatus != voided);
            if (range.Yards.Count > 0) query = query.Where(l => range.Yards.Contains(l.TicketHead.YardId));
            if (request.CustomerId.HasValue) query = query.Where(l => l.TicketHead.CustomerId == request.CustomerId.Value);
            var currencyId = range.CurrencyId;
            // Logs with no currency count as the default currency, the same rule the payment rows
            // use.
            if (currencyId != Guid.Empty) query = query.Where(l => l.CurrencyId == currencyId || (l.CurrencyId == null && currencyId == range.DefaultCurrencyId));
            var logs = query.OrderBy(l => l.ActionDateTime).ToList();
            var itemIds = logs.Select(l => l.TicketItemId).Distinct().ToList();
            // Every log of the selected items is loaded, whether transferred or in range or not,
            // so the log before any selected log can be found even when it lies outside the range.
            var earlier = context.TicketItemLogs.Where(l => itemIds.Contains(l.TicketItemId)).OrderBy(l => l.ActionDateTime).ToList();
            var vendor = GeneralLedgerVendorName(context, range.Yards, currencyId);
            var defaultVendor = GeneralLedgerVendorName(context, range.Yards, range.DefaultCurrencyId);
            var currencyCode = context.Currencies.Where(c => c.Id == currencyId).Select(c => c.Code).FirstOrDefault() ?? string.Empty;

            var rows = new List<GlPurchasesAndPaymentsReportInformation>();
            foreach (var log in logs)
            {
                // The previous log is the latest earlier log of the same item; LastOrDefault finds
                // it because the list is ordered by time. A log with exactly the same time is not
                // counted as earlier.
                var previous = earlier.Where(l => l.TicketItemId == log.TicketItemId && l.ActionDateTime < log.ActionDateTime).LastOrDefault();
                // A log with a previous log is an adjustment, and one without is a purchase. The
                // flag keeps only the requested kind.
                if ((previous != null) != adjustments) continue;
                var ticket = context.TicketHeads.First(t => t.Id == log.TicketHeadId);
                // The first inventory link of the commodity supplies the inventory and
                // percentages; without one, the inventory code fields are set to empty below.
                var link = context.InventoryCommodityXLinks.Where(x => x.CommodityId == log.CommodityId)
                    .Select(x => new { x.CommodityPercentage, x.CostPercentage, x.Inventory }).FirstOrDefault();
                var taxes = context.TicketItemTaxes.Where(t => t.TicketItemId == log.TicketItemId).ToList();
                // Weight, quantity and amount are deltas from the previous log, so a net weight of
                // 500 after a log of 450 reports 50, while a first log reports its full values.
                // The closing factor is ExtendedAmount divided by the amount in the assigned
                // currency, or 1 when that amount is 0.
                var row = new GlPurchasesAndPaymentsReportInformation
                {
                    Category = adjustments ? "FenlaRa Purchase Adjustments" : "FenlaRa Purchases",
                    GlType = (int)(adjustments ? GlTransferItemType.PurchaseAdjustment : GlTransferItemType.Purchase),
                    TicketItemId = log.TicketItemId,
                    TicketHeadId = log.TicketHeadId,
                    TicketHeadTicketNumber = ticket.TicketNumber,
                    TicketNumber = ticket.TicketNumber,
                    TicketHeadTicketStatus = ticket.TicketStatus,
                    TicketHeadYardId = ticket.YardId,
                    TicketItemLogId = log.Id,
                    TicketItemLogActionDateTime = log.ActionDateTime,
                    TicketItemLogPrice = log.Price,
                    TicketItemLogUnitOfMeasure = log.UnitOfMeasure ?? string.Empty,
                    TicketItemLogNetWeight = log.NetWeight - (previous == null ? 0 : previous.NetWeight),
                    TicketItemLogQuantity = log.Quantity - (previous == null ? 0 : previous.Quantity),
                    TicketItemLogExtendedAmount = log.ExtendedAmount - (previous == null ? 0 : previous.ExtendedAmount),
                    TicketItemLogTransferDate = log.TransferDate,
                    IsItemTaxed = taxes.Any(),
                    TicketItemTax = taxes.Sum(t => t.TaxAmount),
                    TaxCode = taxes.Select(t => t.TaxCode).FirstOrDefault() ?? string.Empty,
                    CommodityId = log.CommodityId,
                    CurrencyId = log.CurrencyId ?? range.DefaultCurrencyId,
                    CurrencyCode = currencyCode,
                    IsPaidInDefaultCurrency = (log.CurrencyId ?? range.DefaultCurrencyId) == range.DefaultCurrencyId,
                    ConversionFactorAtClose = log.ExtendedAmountInAssignedCurrency != 0 ? log.ExtendedAmount / log.ExtendedAmountInAssignedCurrency : 1m,
                    VendorName = vendor,
                    DefaultVendorName = defaultVendor,
                    PayToId = log.PayToCustomerId ?? ticket.PayToId ?? ticket.CustomerId,
                    PostingDate = log.ActionDateTime,
                    ClassCodeId = string.Empty,
                    AccountPayableLineItemInformationList = new List<AccountPayableLineItemInformation>()
                };
                // Purchases have no separate payment, so the closing factor is also used as the
                // payment factor.
                row.ConversionFactorAtPayment = row.ConversionFactorAtClose;
                if (link != null && link.Inventory != null)
                {
                    var inventory = link.Inventory;
                    row.CommodityPercentage = link.CommodityPercentage;
                    row.CostPercentage = link.CostPercentage;
                    row.InventoryCode = inventory.Code ?? string.Empty;
                    row.InventoryPrintDesctiption = inventory.PrintDescription ?? string.Empty;
                    row.InventoryGeneralLedgerIdCode = inventory.GeneralLedgerIdCode ?? string.Empty;
                    row.ClassCodeId = inventory.AccountClass ?? string.Empty;
                    row.InventoryGlPurchasesThirdPartyId = inventory.GlPurchasesThirdPartyUdlvId;
                    row.InventoryGlCogsThirdPartyId = inventory.GlCogsThirdPartyUdlvId;
                    row.InventoryGlPurchasesThirdPartyCodeValue = GeneralLedgerCode(context, inventory.GlPurchasesThirdPartyUdlvId);
                    row.InventoryGlCogsThirdPartyCodeValue = GeneralLedgerCode(context, inventory.GlCogsThirdPartyUdlvId);
                    row.InventoryGlSalesThirdPartyCodeValue = GeneralLedgerCode(context, inventory.GlSalesThirdPartyUdlvId);
                    row.InventoryGlPurchasesRelatedCompanyCodeValue = GeneralLedgerCode(context, inventory.GlPurchasesRelatedCompanyUdlvId);
                    row.InventoryGlCogsRelatedCompanyCodeValue = GeneralLedgerCode(context, inventory.GlCogsRelatedCompanyUdlvId);
                    row.InventoryGlSalesRelatedCompanyCodeValue = GeneralLedgerCode(context, inventory.GlSalesRelatedCompanyUdlvId);
                }
                else
                {
                    // Only these code fields are set to empty strings; the remaining inventory
                    // fields keep their defaults.
                    row.InventoryCode = row.InventoryPrintDesctiption = row.InventoryGeneralLedgerIdCode = string.Empty;
                    row.InventoryGlPurchasesThirdPartyCodeValue = row.InventoryGlCogsThirdPartyCodeValue = row.InventoryGlSalesThirdPartyCodeValue = string.Empty;
                }
                rows.Add(row);
            }

            // A Take of 0 or less means a single page holding every row, and Math.Max keeps take
            // at least 1 when there are no rows. For example, 45 rows with Take 20 and Page 3
            // return rows 41 to 45 with TotalPages 3. A Page below 1 counts as 1, and zero rows
            // give TotalPages 0.
            var take = request.Take > 0 ? request.Take : Math.Max(rows.Count, 1);
            var page = Math.Max((int)request.Page, 1);
            var response = new GetGeneralLedgerPurchasesResponse { Success = true };
            response.ReportInformationList = rows.Skip((page - 1) * take).Take(take).ToList();
            response.Page = page;
            response.TotalPages = (rows.Count + take - 1) / take;
            return response;
        }

        private static string GeneralLedgerCode(FenlaRaEntities context, Guid? udlvId)
        {
            // A null id, a missing row or a null code all give an empty string.
            if (!udlvId.HasValue) return string.Empty;
            return context.UserDefinedListValues.Where(v => v.Id == udlvId.Value).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Builds an invoice line from a shipment item. It uses the mapped item fields, a
        /// description prefixed with the shipment number, and codes from the inventory of the
        /// item's contract item. A null item description leaves just the shipment number after
        /// Trim. Without an inventory, Material is the item description, and the cost and account
        /// fields keep their defaults.
        /// </summary>
        private static InvoiceShipmentItemInformation GeneralLedgerInvoiceItem(FenlaRaEntities context, ShipmentItem item, ShipmentHead shipment)
        {
            var info = new InvoiceShipmentItemInformation();
            Mapper.Map(item, info);
            info.Description = string.Format("{0} {1}", shipment.ShipmentNumber, item.Description).Trim();
            var inventory = context.ContractItems.Where(c => c.Id == item.ContractItemId).Select(c => c.Inventory).FirstOrDefault();
            info.Material = inventory == null ? item.Description ?? string.Empty : inventory.Code ?? string.Empty;
            // A null mill ticket number left by the mapping becomes an empty string.
            info.MillTicketNumber = info.MillTicketNumber ?? string.Empty;
            if (inventory != null)
            {
                info.InventoryCost = inventory.AverageCost;
                info.ClassCodeId = inventory.AccountClass ?? string.Empty;
                info.ThirdPartyPurchasesUdlvId = inventory.GlPurchasesThirdPartyUdlvId;
                info.ThirdPartySalesUdlvId = inventory.GlSalesThirdPartyUdlvId;
                info.ThirdPartyCogsUdlvId = inventory.GlCogsThirdPartyUdlvId;
                info.ThirdPartyPurchases = GeneralLedgerCode(context, inventory.GlPurchasesThirdPartyUdlvId);
                info.ThirdPartySales = GeneralLedgerCode(context, inventory.GlSalesThirdPartyUdlvId);
                info.ThirdPartyCogs = GeneralLedgerCode(context, inventory.GlCogsThirdPartyUdlvId);
                info.CommodityType = GeneralLedgerCode(context, inventory.CommodityTypeUdlvId);
                info.CommodityTypeUdlvId = inventory.CommodityTypeUdlvId;
            }
            return info;
        }
        #endregion
    }
}
