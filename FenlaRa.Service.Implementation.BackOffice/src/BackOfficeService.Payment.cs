/*
 * Totals and pays batches of accounts payable lines, and handles prepaid card registration,
 * prepaid load checks and PosiPay marking of a check as it is written. Every method runs its work
 * through Run with a data context. Where a method writes, it commits with SaveChanges unless the
 * request sets BypassSave. SavePaymentBatch carries the main path: it loads the requested lines
 * and refuses the batch unless all of them are open. It then applies ticket head edits, builds one
 * cashier record for the batch and marks each line paid against it. Last come check or credit card
 * records, a cash drawer entry and ticket status updates, then the save.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Payment
        /// <summary>
        /// Sums the assigned-currency amount due of the requested lines, whatever their payment
        /// status.
        /// </summary>
        public GetPaymentBatchAmountTotalResponse GetPaymentBatchAmountTotal(GetPaymentBatchAmountTotalRequest request)
        {
            return Run(request, context =>
            {
                // Ids are materialized into a list so Contains can act as a set membership test
                // inside the query; ids with no matching line add nothing to the sum.
                var ids = request.ApLineItemsToPay.ToList();
                // Each amount is cast to decimal? so a request that matches no lines sums to null,
                // which ?? turns into 0.
                return new GetPaymentBatchAmountTotalResponse
                {
                    Success = true,
                    ApLineItemsSum = context.AccountPayableLineItems.Where(l => ids.Contains(l.Id)).Select(l => (decimal?)l.AmountDueInAssignedCurrency).Sum() ?? 0m
                };
            });
        }

        public GetDefaultPayMethodResponse GetDefaultPayMethod(GetDefaultPayMethodRequest request)
        {
            // The request names nothing and the response carries nothing beyond success.
            return Run(request, context => new GetDefaultPayMethodResponse { Success = true });
        }

        public SavePaymentBatchResponse SavePaymentBatch(SavePaymentBatchRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.ApLineItemsToPay.ToList();
                var lines = context.AccountPayableLineItems.Where(l => ids.Contains(l.Id)).ToList();
                // An empty match ends here, which also keeps lines.First() below from running on
                // an empty list.
                if (!lines.Any()) return new SavePaymentBatchResponse { FailureInformation = "No lines to pay" };
                var open = ApOpenStatuses();
                // A single line outside the open statuses rejects the whole batch before any line
                // is changed.
                if (lines.Any(l => !open.Contains(l.PaymentStatus))) return new SavePaymentBatchResponse { FailureInformation = "A line of this batch has already been paid or voided" };

                // Ticket head edits are optional; an entry whose ticket is not found is skipped
                // rather than failing the batch.
                if (request.TicketHeadInfoList != null)
                {
                    foreach (var info in request.TicketHeadInfoList)
                    {
                        var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == info.TicketHeadId);
                        if (ticket == null) continue;
                        Mapper.Map(info, ticket);
                        // The entry's PayToId is also copied onto the batch lines of that ticket,
                        // so lines of tickets not listed keep their own.
                        foreach (var line in lines.Where(l => l.TicketHeadId == ticket.Id)) line.PayToId = info.PayToId;
                    }
                }

                var method = request.PaymentMethod;
                var total = lines.Sum(l => l.AmountDueInAssignedCurrency);
                var cashierInfo = request.ApCashier;
                // An empty cashier user id falls back to the caller's CurrentUserId; the chosen id
                // goes to the cashier and to PaidByUserId on every line.
                var userId = cashierInfo.UserId != Guid.Empty ? cashierInfo.UserId : request.CurrentUserId;
                // Only cash and EZCash take the tendered amount, and only when one was entered;
                // other methods pay the batch total. Example: lines totalling 100 with cash
                // AmountPaid 120 give paid 120, while the same lines paid by check give 100.
                var paid = (method == PaymentMethod.Cash || method == PaymentMethod.EZCash) && cashierInfo.AmountPaid != 0 ? cashierInfo.AmountPaid : total;
                // The factor is the ratio of AmountDue to the assigned-currency amount across the
                // batch, e.g. AmountDue 150 against 100 gives 1.5; a zero assigned total falls
                // back to 1 so nothing divides by zero.
                var factor = total != 0 ? lines.Sum(l => l.AmountDue) / total : 1m;
                // A nonzero receipt number on the request wins, as text; otherwise the cashier
                // info's receipt string is used.
                var receipt = request.ReceiptNumber != 0 ? request.ReceiptNumber.ToString() : cashierInfo.ReceiptNumber;
                // The cashier record is made before the lines are updated because every line takes
                // its Id and PaidDate.
                var cashier = ApNewCashier(context, lines.First(), method, paid, receipt, userId, factor);
                // Yard, pay-to and customer name override the cashier only when given; the drawer,
                // rounding, remainder and deduction fields below are copied as they come, empty or
                // not.
                if (request.YardId != Guid.Empty) cashier.YardId = request.YardId;
                if (cashierInfo.PayToId != Guid.Empty) cashier.PayToId = cashierInfo.PayToId;
                if (!string.IsNullOrEmpty(cashierInfo.PayToCustomerName)) cashier.PayToCustomerName = cashierInfo.PayToCustomerName;
                cashier.CashDrawerId = cashierInfo.CashDrawerId;
                cashier.RoundAmount = cashierInfo.RoundAmount;
                cashier.RoundAction = cashierInfo.RoundAction;
                cashier.CashRemainderPaid = cashierInfo.CashRemainderPaid;
                cashier.PaymentMethodDeduction = cashierInfo.PaymentMethodDeduction;
                // The currency is replaced only by a non-empty id.
                if (cashierInfo.CurrencyId.HasValue && cashierInfo.CurrencyId.Value != Guid.Empty) cashier.CurrencyId = cashierInfo.CurrencyId;

                foreach (var line in lines)
                {
                    line.PaymentMethod = (int)method;
                    line.CashierId = cashier.Id;
                    line.PaidDate = cashier.PaidDate;
                    line.PaidByUserId = userId;
                    // Each line is paid in full in both currencies, whatever amount was tendered.
                    line.PaidAmount = line.AmountDue;
                    line.PaidAmountInAssignedCurrency = line.AmountDueInAssignedCurrency;
                    line.PaymentStatus = (int)PaymentStatus.Paid;
                    if (request.YardId != Guid.Empty) line.YardId = request.YardId;
                }

                var response = new SavePaymentBatchResponse { Success = true };
                // A check is created for the paid amount; if none comes back the method returns a
                // failure before SaveChanges, so the lines are marked paid only in the context.
                if (method == PaymentMethod.Check)
                {
                    var check = ApNewCheck(context, cashier, request.ApCheckInfo, paid, lines.First());
                    if (check == null) return new SavePaymentBatchResponse { FailureInformation = "Checking account not found" };
                    response.CheckId = check.Id;
                }
                // Credit card details are recorded only for credit card payments, but the drawer
                // entry below is made for every method, its amount worked out by ApCashOut from
                // the method, paid amount and remainder.
                if (method == PaymentMethod.CreditCard) ApNewCreditCard(context, cashier, request.ApCreditCardInfo);
                ApDrawerPayment(context, cashier.CashDrawerId, ApCashOut(method, paid, cashier.CashRemainderPaid));
                // Ticket status is updated once per line, so a ticket with several lines in the
                // batch is updated several times.
                foreach (var line in lines) ApUpdateTicketStatus(context, line.TicketHeadId, line);
                // BypassSave leaves every change in the context for the caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        /// <summary>
        /// Registers a prepaid card bar code on a customer; the uniqueness test skips the customer
        /// itself, so re-registering the same code to the same customer succeeds.
        /// </summary>
        public PrepaidPreregistrationResponse PrepaidPreregistration(PrepaidPreregistrationRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new PrepaidPreregistrationResponse { FailureInformation = "Customer not found" };
                if (string.IsNullOrWhiteSpace(request.BarCode)) return new PrepaidPreregistrationResponse { FailureInformation = "No prepaid card number given" };
                if (context.Customers.Any(c => c.Id != customer.Id && c.BarCode == request.BarCode))
                    return new PrepaidPreregistrationResponse { FailureInformation = "This prepaid card is registered to another customer" };
                customer.BarCode = request.BarCode;
                customer.LastModifiedDate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new PrepaidPreregistrationResponse { Success = true };
            });
        }

        /// <summary>
        /// Only validates a prepaid load and returns success; nothing is written.
        /// </summary>
        public PrepaidPayResponse PrepaidPay(PrepaidPayRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new PrepaidPayResponse { FailureInformation = "Customer not found" };
                if (string.IsNullOrWhiteSpace(customer.BarCode)) return new PrepaidPayResponse { FailureInformation = "The customer has no prepaid card registered" };
                // A void needs no amount, so a void with zero or negative AmountPaid still passes.
                if (request.AmountPaid <= 0 && !request.IsVoid) return new PrepaidPayResponse { FailureInformation = "No amount to load on the prepaid card" };
                return new PrepaidPayResponse { Success = true };
            });
        }

        public PrepaidPosiCheckResponse PrepaidPosiCheck(PrepaidPosiCheckRequest request)
        {
            return Run(request, context =>
            {
                int number;
                // The check number arrives as text and must parse as an int to match the stored
                // number; anything else fails with the text echoed back.
                if (!int.TryParse(request.CheckNumber, out number)) return new PrepaidPosiCheckResponse { FailureInformation = "Not a check number: " + request.CheckNumber };
                var account = context.CheckAccounts.FirstOrDefault(a => a.Id == request.CheckAccountId);
                if (account == null) return new PrepaidPosiCheckResponse { FailureInformation = "Checking account not found" };
                // Accounts without PosiPay succeed without any change.
                if (!account.PosiPay) return new PrepaidPosiCheckResponse { Success = true };
                // The client reports the check as it is written, before the payment saves it; a check already saved is marked.
                var check = context.AccountsPayableChecks.FirstOrDefault(c => c.CheckAccountId == account.Id && c.CheckNumber == number);
                if (check == null) return new PrepaidPosiCheckResponse { Success = true };
                // A void clears the transfer flag and date; otherwise the check is marked
                // transferred now.
                check.PosiPayTransferred = !request.IsVoid;
                check.PosiPayTransferredDate = request.IsVoid ? null : DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new PrepaidPosiCheckResponse { Success = true };
            });
        }
        #endregion
    }
}
