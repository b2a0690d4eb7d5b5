/*
 * Enforces a configurable cap on cash and check-cash payouts for a ticket's accounts-payable line
 * items, as a rule the engine reaches through static members. The static constructor sets the
 * rule's identity, allowed events and parameter definitions before any of them is read.
 * EvaluateRule reads the configured Amount, YardList and DailyMax values, can subtract cash
 * already paid today to the same payee, and compares what is left with the in-process cash lines.
 * When the cap holds, the payee is exempt or the yard is not listed, the lines pass through
 * unchanged. Otherwise an OnPay event gets an Issue message, while other events get the cash lines
 * replaced by a check line for the excess, plus a remainder line in the payee's own payment method
 * if the ticket total is still not covered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.RulesEngine.FloridaRules.Payment
{
    /// <summary>
    /// Stateless apart from its static metadata; the engine uses Id, Name, Category and the event
    /// lists to describe the rule and calls EvaluateRule with a configuration id for each
    /// evaluation.
    /// </summary>
    public class MaximumCashPayment
    {
        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        /// <summary>
        /// Only ApLineItemsCreation and OnPay are listed here; EvaluateRule branches on OnPay and
        /// treats any other event as line-item creation.
        /// </summary>
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }

        private static List<int> _allowedEventsValues;
        /// <summary>
        /// Computed from AllowedEvents on first read and cached, so replacing AllowedEvents after
        /// that first read does not change the returned values.
        /// </summary>
        public static List<int> AllowedEventsValues
        {
            get { return _allowedEventsValues ?? (_allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents)); }
        }

        /// <summary>
        /// Runs before the first use of any static member, so Id and Name are already set when
        /// EvaluateRule builds log and failure messages.
        /// </summary>
        static MaximumCashPayment()
        {
            Id = Guid.Parse("65441D96-15EA-463C-99F0-56FDF2201AF3");
            // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
            RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.FloridaRules.dll";
            Name = "Maximum Cash Rule";
            Description = "Limit Cash payments to under a specified amount";

            Category = RuleCategory.Payment;
            AllowedEvents = new List<RuleEventType>
                            {
                                RuleEventType.ApLineItemsCreation,
                                RuleEventType.OnPay
                            };
            DisallowedEvents = new List<RuleEventType>();
            // The list built here defines the parameter names that EvaluateRule later looks up in
            // the configured values: Amount, YardList and DailyMax.
            ParameterList = BuildParameters();
        }


        /// <summary>
        /// Evaluate the Rule - this method is called by the Rule Engine when it calls all configured selection rules
        /// </summary>
        /// <param name="request">Evaluate Rules Request</param>
        /// <param name="response">Evaluate Rules Response - how this rule informs the Rule Engine that the ticket is valid for the "visible" scrappers, modifies ticket items, fires or emits events etc.</param>
        /// <param name="ruleConfigurationId">Rule Configuration Information Id - use this to retrieve the parameters set for this rule (in this company)</param>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                //Don't attempt to run and rules that are not in this Rules dll - just return
                if (request.RuleFileName != "FenlaRa.RulesEngine.FloridaRules.dll") return;

                // Default result for every path that lets the lines through; its status tells the
                // engine to accept and keep evaluating further rules.
                var rule = new RulePaymentInformation()
                                 {
                                     RuleStatus = RuleEvaluationStatus.AcceptAndContinue,
                                     PaymentMethod = PaymentMethod.Check
                                 };

                // Copies the incoming lines into a working list, so later removals do not touch
                // request.ApLineItems; a null list becomes an empty one.
                var apInfo = new List<AccountPayableLineItemInformation>();
                if (request.ApLineItems != null)
                    apInfo.AddRange(request.ApLineItems.ToList());

                //Start with an empty list of AP line items
                response.ApLineItems.Clear();


                //Get rule parameters
                var parameters = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);
                // Both stay zero when the Amount parameter is missing, unparseable or there is no
                // TicketInfo, which makes the cap zero.
                var amount = 0m;
                var amountInCurrency = 0m;

                var parameter = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Amount");

                // TryParse uses the current culture and writes zero into amount on failure, so a
                // bad text value behaves like a zero limit rather than throwing.
                if (parameter != null && request.TicketInfo != null)
                {
                    //Convert from USD to Ticket Currency
                    if (decimal.TryParse(parameter.TextValue.Trim(), out amount))
                    {
                        // Scales the configured limit into the ticket's currency with the factor
                        // recorded at close; for example 500 with a factor of 1.2 gives 600.
                        amountInCurrency = amount *
                                             RuleEngineHelper.GetTicketHeadCurrencyConversionFactorAtClose(
                                                 request.TicketInfo.Id, request.TicketInfo.CurrencyId);
                    }
                }

                // An empty list here means no yard matches, so the check at the pass-through
                // branch lets every yard's lines through unchanged.
                var applicableYards = new List<Guid>();
                var yardParameters = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "YardList");
                if (yardParameters != null)
                {
                    // Takes every entry in AvailableOptions as a yard id; a value that is not a
                    // valid GUID throws and is handled by the catch block.
                    applicableYards.AddRange(yardParameters.AvailableOptions.Select(item => Guid.Parse(item.Value)));
                }
                var dailyMax = false;
                // When DailyMax is absent or false the limit applies per evaluation; when true it
                // is reduced by cash already paid today.
                var dailyMaxParameter = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "DailyMax");
                if (dailyMaxParameter != null)
                {
                    dailyMax = dailyMaxParameter.BoolValue;
                }

                // Total still owed in cash or check-cash on in-process lines; for lines of 300 and
                // 200 cash plus 150 check, this is 500.
                var totAmtLeftForCashe = apInfo.Where(l => (l.PaymentMethod == PaymentMethod.CheckCash || l.PaymentMethod == PaymentMethod.Cash) && l.PaymentStatus == PaymentStatus.InProcess).Sum(l => l.AmountDue);
                // Same total in each line's assigned currency; it is used only to size the
                // replacement check line.
                var totAmtLeftForCasheInCurrency = apInfo.Where(l => (l.PaymentMethod == PaymentMethod.CheckCash || l.PaymentMethod == PaymentMethod.Cash) && l.PaymentStatus == PaymentStatus.InProcess).Sum(l => l.AmountDueInAssignedCurrency);
                // Without TicketInfo the identifying values come from the first line item; if
                // there are no line items, First throws and the catch block handles it.
                var payToId = request.TicketInfo == null ? apInfo.First().PayToId : request.TicketInfo.PayToId;
                var yardId = request.TicketInfo == null ? apInfo.First().YardId ?? Guid.Empty : request.TicketInfo.YardId;
                var tickHeadId = request.TicketInfo == null ? apInfo.First().TicketHeadId : request.TicketInfo.Id;
                var userId = request.TicketInfo == null ? apInfo.First().UserId : request.TicketInfo.UserId;
                var currencyId = request.TicketInfo == null ? apInfo.First().CurrencyId : request.TicketInfo.CurrencyId;
                // The context is disposed at the end of the block, so every query below must
                // finish inside it; the ToList and Sum calls force that.
                using (var dbContext = new FenlaRaEntities())
                {
                    // Working limits that the daily deduction and the exemption below may change;
                    // amount and amountInCurrency keep the configured values for the message.
                    var maxPaidAmount = amount;
                    var maxPaidAmountInCurrency = amountInCurrency;


                    if (dailyMax)
                    {
                        // Midnight of the server's local date, so "today" covers payments with
                        // PaidDate from that moment on.
                        var today = DateTime.Now.Date;
                        // The join yields one row per paid line item linked to a cashier record,
                        // so a cashier row repeats; Distinct after ToList runs in memory to
                        // collapse those repeats.
                        var cashierMatch = dbContext.AccountsPayableCashiers.Join(dbContext.AccountPayableLineItems,
                                                                                  cash => cash.Id,
                                                                                  ap => ap.CashierId,
                                                                                  (cash, ap) => new {cash, ap})
                            .Where(
                                joined => joined.cash.PayToId == payToId &&
                                                             (joined.cash.PaymentMethod ==
                                                              (int) PaymentMethod.CheckCash ||
                                                              joined.cash.PaymentMethod ==
                                                              (int) PaymentMethod.Cash) &&
                                                             joined.cash.PaidDate >= today &&
                                                             joined.ap.PaymentStatus ==
                                                             (int) PaymentStatus.Paid)
                            .Select(joined => joined.cash).ToList().Distinct().ToList();
                        // Each cashier amount is converted and rounded to two places away from
                        // zero before summing, so 100.005 counts as 100.01.
                        var totalCashe = cashierMatch.Any()
                                             ? cashierMatch.Sum(s => Math.Round(s.AmountPaid*s.CurrencyConversionFactor, 2, MidpointRounding.AwayFromZero))
                                             : decimal.Zero;
                        // Unconverted sum of the same payments, kept in step with the in-currency
                        // limit.
                        var totalInCurrency = cashierMatch.Any()
                                             ? cashierMatch.Sum(s => s.AmountPaid)
                                             : decimal.Zero;



                        // With a limit of 1000 and 700 already paid today, 300 remains for this
                        // evaluation.
                        maxPaidAmount -= totalCashe;
                        maxPaidAmountInCurrency -= totalInCurrency;

                        // Only the converted figure is tested, and both are zeroed together so the
                        // two limits never disagree in sign.
                        if (maxPaidAmount < decimal.Zero)
                        {
                            maxPaidAmount = 0;
                            maxPaidAmountInCurrency = 0;
                        }
                    }

                    // First throws when the payee id has no customer row, which ends evaluation in
                    // the catch block.
                    var payee =
                        dbContext.Customers.First(c => c.Id == payToId);

                    // Setting the limit equal to the cash owed makes the comparison below true, so
                    // exempt payees always pass through.
                    if (payee.ExemptPayLimit)
                    {
                        maxPaidAmount = totAmtLeftForCashe;
                        maxPaidAmountInCurrency = totAmtLeftForCasheInCurrency;

                    }

                    // Pass-through case: every original line is returned and the accept result is
                    // added; with a limit of 300 and 500 owed in a listed yard, this is skipped.
                    if (totAmtLeftForCashe <= maxPaidAmount || !applicableYards.Contains(yardId))
                    {
                        response.ApLineItems.AddRange(apInfo);
                        response.PaymentRules.Add(rule);
                        return;
                    }

                    // On OnPay the lines are not rewritten; the response list stays empty and only
                    // the Issue status and message are returned.
                    if (request.EventType == RuleEventType.OnPay)
                    {
                        //Set Level
                        response.StatusLevel = RuleEvaluationStatus.Issue;
                        // The message shows the configured limit in ticket currency, not the
                        // amount left after today's deduction.
                        var returnMessage = dailyMax
                                                 ? "You can only pay out $" +
                                                   amountInCurrency.ToString(CultureInfo.InvariantCulture) +
                                                   " per day"
                                                 : "You can only pay out $" +
                                                   amountInCurrency.ToString(CultureInfo.InvariantCulture) +
                                                   " per ticket";

                        response.PaymentRules.Add(new RulePaymentInformation() { RuleMessage = returnMessage });
                        return;
                    }


                    //Load tax information for current Ticket Head Id
                    var ticketAmount =
                        dbContext.TicketItems.Where(
                            line => line.TicketHeadId == tickHeadId && line.TicketItemStatus == (int)TicketItemStatus.Closed).Sum(l => l.ExtendedAmount);
                    // Ticket total from closed items only; with the tax added below it is the
                    // amount the rewritten lines must cover.
                    var ticketAmountInCurrency =
                        dbContext.TicketItems.Where(
                            line => line.TicketHeadId == tickHeadId && line.TicketItemStatus == (int)TicketItemStatus.Closed).Sum(l => l.ExtendedAmountInAssignedCurrency);
                    // Taxes are tied to the ticket through their item, and only taxes on closed
                    // items count, matching the totals above.
                    var taxItems = dbContext.TicketItemTaxes.Where(
                        taxItem => taxItem.TicketItem.TicketHeadId == tickHeadId && taxItem.TicketItem.TicketItemStatus == (int)TicketItemStatus.Closed).ToList();
                    if (taxItems.Any())
                    {
                        ticketAmount += taxItems.Sum(s => s.TaxAmount);
                        ticketAmountInCurrency += taxItems.Sum(s => s.TaxAmountInAssignedCurrency);
                    }


                    //Get Pay To information
                    var payToInfo = dbContext.Customers.Where(customer => customer.Id == payToId)
                        .Select(
                            customer =>
                            new
                            {
                                customer.FirstName,
                                customer.LastName,
                                customer.Company,
                                Address1 = customer.Address1,
                                Address2 = customer.Address2,
                                customer.City,
                                customer.State,
                                customer.Zip,
                                customer.PaymentMethodId
                            }).FirstOrDefault();

                    // Reports failure without rewriting lines; the response list was cleared
                    // earlier and stays empty here.
                    if (payToInfo == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "Unable to identify the Pay To information";

                        LoggingMediator.Log("Rule: " + Name + " (" + Id + ")", LogEventType.Information);
                        LoggingMediator.Log(
                            "The request to create AP Line Items failed because the supplied PayToId was not found in the Customer table.",
                            LogEventType.Information);
                        response.PaymentRules.Add(rule);

                        return;
                    }

                    // Selects the same in-process cash and check-cash lines that were summed into
                    // totAmtLeftForCashe.
                    var cashLines =
                        apInfo.Where(l => (l.PaymentMethod == PaymentMethod.Cash || l.PaymentMethod == PaymentMethod.CheckCash) && l.PaymentStatus == PaymentStatus.InProcess);
                    // ToList takes a snapshot first, because removing from apInfo while
                    // enumerating the deferred query would throw.
                    foreach (AccountPayableLineItemInformation l in cashLines.ToList())
                    {
                        apInfo.Remove(l);
                    }

                    //Create a single AP Line Item for the amount above the maximum allowed
                    AccountPayableLineItemInformation cashLine =
                        new AccountPayableLineItemInformation()
                        {
                            TicketHeadId = tickHeadId,
                            PaymentStatus = PaymentStatus.InProcess,
                            PayToId = payToId,
                            PaymentMethod = PaymentMethod.Check,
                            CreatedDate = DateTime.Now,
                            AmountDue = totAmtLeftForCashe - maxPaidAmount,
                            AmountDueInAssignedCurrency = totAmtLeftForCasheInCurrency - maxPaidAmountInCurrency,
                            PaidDate = null,
                            PaidAmount = 0,
                            PaidByUserId = null,
                            DueDate = null,
                            PayAfterDate = null,
                            VoidDate = null,
                            VoidedByUserId = null,
                            PayToName = payToInfo.FirstName + " " + payToInfo.LastName,
                            PayToCompany = payToInfo.Company,
                            PayToAddr1 = payToInfo.Address1,
                            PayToAddr2 = payToInfo.Address2,
                            PayToCity = payToInfo.City,
                            PayToState = payToInfo.State,
                            PayToZip = payToInfo.Zip,
                            YardId = yardId,
                            CashierId = null,
                            RequirePayMethod = (int)PaymentMethod.Check,
                            UserId = userId,
                            CurrencyId = currencyId
                        };
                    // The replacement check line goes first, followed by the remaining non-cash
                    // lines; for 500 owed and a limit of 300 it carries 200.
                    response.ApLineItems.Add(cashLine);
                    foreach (AccountPayableLineItemInformation l in apInfo)
                    {
                        response.ApLineItems.Add(l);

                    }
                    //Reset Ticket Totals
                    decimal ticketAmountTotal =
                        response.ApLineItems.Sum(l => l.AmountDue);
                    // If the closed ticket total with tax exceeds the sum of these lines, a
                    // further line covers the gap in the payee's payment method; for a 500 ticket
                    // with only the 200 check line, that remainder is 300.
                    decimal ticketAmountTotalInCurrency =
                       response.ApLineItems.Sum(l => l.AmountDueInAssignedCurrency);

                    //If an amount is still due -- create another line for the remainder
                    if (ticketAmount > ticketAmountTotal)
                    {
                        //Use the Pay To's own payment method for the remainder
                        response.ApLineItems.Add(
                            new AccountPayableLineItemInformation()
                            {
                                TicketHeadId = tickHeadId,
                                PaymentStatus = PaymentStatus.InProcess,
                                PayToId = payToId,
                                PaymentMethod =
                                    (PaymentMethod)payToInfo.PaymentMethodId,
                                CreatedDate = DateTime.Now,
                                AmountDue = ticketAmount - ticketAmountTotal,
                                AmountDueInAssignedCurrency = ticketAmountInCurrency - ticketAmountTotalInCurrency,
                                PaidDate = null,
                                PaidAmount = 0,
                                PaidByUserId = null,
                                DueDate = null,
                                PayAfterDate = null,
                                VoidDate = null,
                                VoidedByUserId = null,
                                PayToName = payToInfo.FirstName + " " + payToInfo.LastName,
                                PayToCompany = payToInfo.Company,
                                PayToAddr1 = payToInfo.Address1,
                                PayToAddr2 = payToInfo.Address2,
                                PayToCity = payToInfo.City,
                                PayToState = payToInfo.State,
                                PayToZip = payToInfo.Zip,
                                YardId = yardId,
                                CashierId = null,
                                RequirePayMethod = payToInfo.PaymentMethodId,
                                UserId = userId,
                                CurrencyId = currencyId
                            });
                    }


                }
                // Reached after the rewrite path, marking the rule as accepted with the rewritten
                // lines in the response.
                response.PaymentRules.Add(rule);


            }
            catch (Exception ex)
            {
                // Exceptions are logged and the request is marked failed. The response keeps
                // whatever state it reached, including the cleared line list.
                response.Success = false;
                // Name is available here because the static constructor has already run by the
                // time EvaluateRule executes.
                response.FailureInformation = "Rule " + Name + " failed: " + ex.Message;
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id,
                                    LogEventType.Information);
                // A second log entry carries the exception itself at exception level, after the
                // informational one naming the rule.
                LoggingMediator.Log(ex, LogEventType.Exception);
            }
        }

        /// <summary>
        /// Defines the configurable fields in display order through Sequence; EvaluateRule matches
        /// them by ParameterName, not by caption or position.
        /// </summary>
        private static ParameterList BuildParameters()
        {
            var parameters = new ParameterList();

            var name = new ParameterInformation()
                             {
                                 Caption = "Name",
                                 DefaultValue = "Maximum Cash",
                                 IsOptional = false,
                                 ParameterName = "Name",
                                 ParameterControlType = ReportParameterControlTypes.Label,
                                 Sequence = 1
                             };
            parameters.Parameters.Add(name);

            var description = new ParameterInformation()
                                  {
                                      Caption = "Description",
                                      DefaultValue = "Maximum Cash payment",
                                      IsOptional = false,
                                      ParameterName = "Description",
                                      ParameterControlType = ReportParameterControlTypes.Description,
                                      Sequence = 2,
                                  };
            parameters.Parameters.Add(description);
            // The limit as text; EvaluateRule parses it as a decimal, and the default of zero
            // blocks all cash unless it is changed.
            var paid = new ParameterInformation
                           {
                               Caption = "Amount",
                               DefaultValue = "0",
                               IsOptional = false,
                               ParameterName = "Amount",
                               ParameterControlType = ReportParameterControlTypes.Label,
                               Sequence = 4
                           };
            parameters.Parameters.Add(paid);
            // Shown as a yard selector; EvaluateRule reads its options as GUIDs, so each option
            // value must parse as one.
            var yardList = new ParameterInformation()
                               {
                                   Caption = "Yards",
                                   DefaultValue = "0",
                                   IsOptional = false,
                                   ParameterName = "YardList",
                                   ParameterControlType = ReportParameterControlTypes.Yard,
                                   Sequence = 5,
                               };
            parameters.Parameters.Add(yardList);
            // Read through BoolValue in EvaluateRule, so its string DefaultValue plays no part in
            // the limit logic.
            var dailyMaxParameter = new ParameterInformation
                           {
                               Caption = "Daily Max",
                               BoolValue = false,
                               IsOptional = false,
                               ParameterName = "DailyMax",
                               DefaultValue = "DailyMax",
                               ParameterControlType =
                                   ReportParameterControlTypes.CheckBox,
                               Sequence = 6
                           };
            parameters.Parameters.Add(dailyMaxParameter);

            return parameters;
        }
    }
}
