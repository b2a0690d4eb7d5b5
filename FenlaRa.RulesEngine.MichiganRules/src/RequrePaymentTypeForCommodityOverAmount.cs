/*
 * Decides how a ticket's payable total is split into accounts-payable lines when the ticket
 * closes. A configured payment method is forced onto the part of the configured commodities that
 * goes over a configured amount. The static constructor fills the shared rule metadata and builds
 * the parameter list, and EvaluateRule later reads those parameters back by name from the stored
 * configuration. EvaluateRule totals the matching ticket lines with their tax and checks them,
 * together with same-day paid tickets for the same payee, against the amount. It then writes a
 * restricted line plus a remainder line in the payee's own payment method. Failures are reported
 * through the response instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.RulesEngine.MichiganRules
{
    /// <summary>
    /// This rule requires a specific payment for amounts over a specified amount for commodities [Configured from Rule Configuration]
    /// </summary>
    public class RequrePaymentTypeForCommodityOverAmount
    {
        #region Common Rule Properties

        /// <summary>
        /// Set once in the static constructor; used with Name to tag the log entries written by
        /// EvaluateRule.
        /// </summary>
        public static Guid Id { get; set; }
        public static String Name { get; set; }
        public static String Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }
        /// <summary>
        /// Backing cache for AllowedEventsValues: filled on the first read from AllowedEvents and
        /// never rebuilt, so later changes to AllowedEvents are not reflected in it.
        /// </summary>
        private static List<int> _allowedEventsValues;
        public static List<int> AllowedEventsValues
        {
            get
            {
                if (_allowedEventsValues == null)
                {
                    _allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents);
                }
                return _allowedEventsValues;
            }
        }

        #endregion Common Rule Properties

        /// <summary>
        /// Runs once before any static member is first used, so Id, Name, AllowedEvents and
        /// ParameterList are already set when EvaluateRule or a caller reads them.
        /// </summary>
        static RequrePaymentTypeForCommodityOverAmount()
        {
            Id = Guid.Parse("461A5963-A64C-4585-B6B5-4D688D7DA8AE");
            // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
            RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.MichiganRules.dll";
            Name = "Payment Rule";
            Description = "Require a specific payment type for amounts over threshold with optional hold days (based on Commodity)";
            Category = RuleCategory.Close;
            // The single allowed event; AllowedEventsValues is derived from this list on its first
            // read.
            AllowedEvents = new List<RuleEventType>
                                {
                                    RuleEventType.EvaluateClose
                                };
            DisallowedEvents = new List<RuleEventType>();
            // Built once; the ParameterName strings in it are the same keys EvaluateRule uses to
            // look up configured values.
            ParameterList = BuildParameters();
        }

        /// <summary>
        /// Evaluate the Rule
        /// </summary>
        /// <param name="request">EvaluateRulesRequest</param>
        /// <param name="response">EvaluateRulesResponse</param>
        /// <param name="ruleConfigurationId">Rule ID</param>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                // Returns without touching the response when the request names a different rule
                // assembly, so no AP lines are cleared and no payment rule is added.
                if (request.RuleFileName != "FenlaRa.RulesEngine.MichiganRules.dll")
                    return;

                // Success-with-cash result that is appended to response.PaymentRules on the normal
                // path and on the missing-payee path, but not when an exception is caught.
                var newRule = new RulePaymentInformation
                {
                    RuleStatus = RuleEvaluationStatus.Success,
                    PaymentMethod = PaymentMethod.Cash
                };

                var parameters = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);
                // The yard restriction is found by control type, not by name; when present, a
                // ticket from an unlisted yard returns before the response is changed. A malformed
                // option value makes Guid.Parse throw, which the catch block handles.
                var yard = parameters.Parameters.FirstOrDefault(p => p.ParameterControlType == ReportParameterControlTypes.RuleMultiYardSelect);
                if (yard != null && request.TicketInfo != null && !yard.AvailableOptions.Select(itm => Guid.Parse(itm.Value)).ToList().Contains(request.TicketInfo.YardId))
                    return;

                // Snapshot of the incoming AP lines taken before the response list is emptied;
                // from here on the response's AP lines are the ones this rule builds.
                var itemApItems = request.ApLineItems.ToList();
                response.ApLineItems.Clear();
                // Stays None when there is no PaymentType parameter or no option is ticked.
                PaymentMethod paymentType = PaymentMethod.None;

                using (var dbContext = new FenlaRaEntities())
                {
                    var paymentMethodSlectedType = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "PaymentType");
                    if(paymentMethodSlectedType != null)
                    {
                        // Only the first ticked option counts; the parameter is a single-choice
                        // radio list.
                        var paymentTypeSelected = paymentMethodSlectedType.AvailableOptions.FirstOrDefault(p => p.BoolValue == true);
                        if (paymentTypeSelected != null)
                        {
                            // Get the bank list value
                            var bankListOfPaymentMethods = EnumSupport.GetEnumForBinding<PaymentMethod>();
                            var typeOfPaymentMethods = bankListOfPaymentMethods.Select(item => item.ItemType).ToList();

                            // Map the selected method to Enum type using bank list in rule
                            var paymentTypeString = paymentTypeSelected.Value;
                            // Matches by enum name, the same text BuildParameters stored with
                            // ItemType.ToString(), so renaming enum members breaks stored
                            // configurations. If no name matches, FirstOrDefault gives the enum's
                            // default value.
                            paymentType = typeOfPaymentMethods.FirstOrDefault(p => p.ToString() == paymentTypeString);
                        }
                    }

                    // amount stays 0 when the parameter is missing, ticket info is null or the
                    // text does not parse (TryParse writes 0), so any positive matching total then
                    // exceeds it.
                    decimal amount = 0;
                    decimal convertedAmount = 0;
                    var yardAmount = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Amount");
                    if (yardAmount != null && request.TicketInfo != null)
                    {
                        if (decimal.TryParse(yardAmount.TextValue, out amount))
                        {
                            // The amount expressed in the ticket's assigned currency, e.g. 500
                            // with a factor of 1.25 gives 625; it is used only when reducing
                            // AmountDueInAssignedCurrency in the split case.
                            convertedAmount = amount*RuleEngineHelper.GetTicketHeadCurrencyConversionFactorAtClose(request.TicketInfo.Id, request.TicketInfo.CurrencyId);
                        }
                    }
                    
                    var days = 0;
                    var hold = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "HoldDays");
                    if (hold != null)
                    {
                        // An empty hold value is written back onto the parameter object as "0"
                        // before conversion.
                        if (string.IsNullOrEmpty(hold.TextValue))
                            hold.TextValue = "0";
                        // Convert.ToInt16 throws on non-numeric text or on values outside the
                        // Int16 range; the catch block then marks the rule as failed.
                        days = Convert.ToInt16(hold.TextValue);
                    }

                    decimal totalAmount = 0;
                    decimal convertedTotalAmount = 0;
                    // With no Commodities parameter this list stays empty, so the totals below are
                    // zero and both same-day queries find nothing.
                    var commodidityIds = new List<Guid>();
                    var commodities = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Commodities");
                    if (commodities != null)
                    {
                        commodidityIds.AddRange(commodities.AvailableOptions.Select(item => Guid.Parse(item.Value)));
                    }
                    // Only lines of configured commodities count, e.g. matching lines of 300 and
                    // 250 plus a 100 line of another commodity give 550. The base amounts and the
                    // tax are summed in separate passes, and the assigned-currency pair repeats
                    // this with the currency fields.
                    totalAmount = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmount);
                    convertedTotalAmount = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmountInAssignedCurrency);
                    // Seeds the fold with the base total and adds every tax entry of each matching
                    // line, e.g. taxes of 10 and 5 turn 550 into 565; no line-status filter is
                    // applied here.
                    totalAmount = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Aggregate(totalAmount, (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmount));
                    convertedTotalAmount = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Aggregate(convertedTotalAmount, (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmountInAssignedCurrency));

                    var amountCheckFailed = false;

                    // Today's date; paid dates are compared by their year, month and day parts
                    // inside the query, not as whole date values.
                    var date = DateHelper.Now().Date;
                    // Same-day history for this payee: items in configured commodities on closed
                    // or voided tickets that have an AP line paid today. The query runs in the
                    // database and is materialized by ToList.
                    var items = dbContext.TicketItems.Where(itm => itm.TicketHead.PayToId == request.TicketInfo.PayToId && commodidityIds.Contains(itm.CommodityId) && (itm.TicketHead.TicketStatus == (int)TicketHeaderStatus.Closed || itm.TicketHead.TicketStatus == (int)TicketHeaderStatus.Void) && itm.TicketHead.AccountPayableLineItems.Any(ap => ap.PaidDate != null && ap.PaidDate.Value.Year == date.Year && ap.PaidDate.Value.Month == date.Month && ap.PaidDate.Value.Day == date.Day)).ToList();
                    var litems = request.TicketInfo.LineItems.Select(line => line.Commodity.Id).ToList();
                    // Same query narrowed further to commodities that also appear on the current
                    // ticket; its total is later added to this ticket's matching total.
                    var itemsMatchingLineItems = dbContext.TicketItems.Where(itm => itm.TicketHead.PayToId == request.TicketInfo.PayToId && commodidityIds.Contains(itm.CommodityId) && litems.Contains(itm.CommodityId) && (itm.TicketHead.TicketStatus == (int)TicketHeaderStatus.Closed || itm.TicketHead.TicketStatus == (int)TicketHeaderStatus.Void) && itm.TicketHead.AccountPayableLineItems.Any(ap => ap.PaidDate != null && ap.PaidDate.Value.Year == date.Year && ap.PaidDate.Value.Month == date.Month && ap.PaidDate.Value.Day == date.Day)).ToList();
                    decimal itemsTotalForDay = 0;
                    // Earlier same-day items alone over the amount mark the check as failed,
                    // however small this ticket's matching total is.
                    if (items.Count > 0)
                    {
                        if (items.Sum(itm => itm.ExtendedAmount) > amount)
                            amountCheckFailed = true;
                    }
                    if (itemsMatchingLineItems.Count > 0)
                    {
                        itemsTotalForDay = itemsMatchingLineItems.Sum(itm => itm.ExtendedAmount);
                    }

                    var mailRequired = false;
                    // Matched by lowering the name, which lines up with the lowercase
                    // "mailrequired" defined in BuildParameters.
                    var mailOnlyToPayee = parameters.Parameters.FirstOrDefault(p => p.ParameterName.ToLowerInvariant() == "mailrequired");
                    // True only when the box is ticked and either this ticket's matching total
                    // exceeds the amount or the same-day check already failed; it is computed
                    // again below once the combined daily check can change amountCheckFailed.
                    if (mailOnlyToPayee != null)
                        mailRequired = (mailOnlyToPayee.BoolValue && totalAmount > amount) || (amountCheckFailed && mailOnlyToPayee.BoolValue);

                    // Base amounts of all lines, whatever their commodity or status; Select(line
                    // => line) passes every line through.
                    var originalTotalAmount = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmount);
                    var originalConvertedTotalAmount = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmountInAssignedCurrency);
                    // Tax is added only for lines whose status is 0 (not void).
                    originalTotalAmount = request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(originalTotalAmount, (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmount));
                    // Assigned-currency counterpart; these two totals are the full payable that
                    // the remainder line fills up to.
                    originalConvertedTotalAmount = request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(originalConvertedTotalAmount, (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmountInAssignedCurrency));


                    // Now get the payee information
                    var customers = dbContext.Customers.Where(customer => customer.Id == request.TicketInfo.PayToId);
                    // The projection fetches only the columns used for the pay-to address and the
                    // default method; FirstOrDefault yields null when no customer has the PayToId.
                    var payeeInformation = customers.Select(p => new { 
                        FirstName = p.FirstName, 
                        LastName = p.LastName, 
                        Company = p.Company, 
                        Address1 = p.Address1, 
                        Address2 = p.Address2, 
                        City = p.City, 
                        State = p.State,
                        Zip = p.Zip,
                        PaymentMethodId = p.PaymentMethodId
                    }).FirstOrDefault();

                    // Without a payee the response is marked failed but still receives the payment
                    // rule; its AP line list was already emptied and stays empty.
                    if (payeeInformation == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "Unable to identify the Pay To information";
                        LoggingMediator.Log("Rule: " + Name + " (" + Id + ")", LogEventType.Information);
                        LoggingMediator.Log("The request to create AP Line Items failed because the supplied PayToId was not found in the Customer table.", LogEventType.Information);
                        response.PaymentRules.Add(newRule);
                        return;
                    }

                    itemApItems.Clear();

                    // check if exempt from ap ... then don't create AP line items all all
                    var exemptPayLimit =
                        dbContext.Customers.First(c => c.Id == request.TicketInfo.CustomerId).ExemptPayLimit;
                    
                    // The exemption flag comes from the ticket's CustomerId, not from PayToId, and
                    // First throws when that customer is missing. An exempt customer gets no
                    // restricted line, so the whole payable falls to the remainder line below.
                    if (!exemptPayLimit)
                    {
                        // Combines this ticket with earlier same-day items of commodities on it:
                        // with an amount of 500, an earlier 400 and a ticket total of 200 give
                        // 600, so the check fails although neither part exceeds 500 alone.
                        decimal totalAmountForDay = totalAmount + itemsTotalForDay;
                        if (itemsTotalForDay > 0 && totalAmountForDay > amount)
                            amountCheckFailed = true;

                        // A restricted line is written only when the matching total or the daily
                        // check goes over the amount; otherwise everything goes to the remainder
                        // line.
                        if ((totalAmount > amount) || amountCheckFailed)
                        {
                            if (mailOnlyToPayee != null)
                                mailRequired = (mailOnlyToPayee.BoolValue && totalAmount > amount) || (amountCheckFailed && mailOnlyToPayee.BoolValue);
    
                            // Hold days move PayAfterDate forward from the current local time;
                            // zero leaves it null, and a negative value gives a past date.
                            DateTime? voidDate = null;
                            if (days != 0)
                                voidDate = DateTime.Now.AddDays(days);

                            AccountPayableLineItemInformation itemAp=null;

                            // A ticket with exactly one line, of a configured commodity, puts its
                            // whole matching total including tax on the required payment method.
                            if (request.TicketInfo.LineItems.Count == 1 && commodidityIds.Contains(request.TicketInfo.LineItems.First().Commodity.Id))
                            {
                                itemAp = new AccountPayableLineItemInformation
                                                  {
                                                      TicketHeadId = request.TicketInfo.Id,
                                                      PaymentStatus = PaymentStatus.Open,
                                                      PayToId = request.TicketInfo.PayToId,
                                                      PaymentMethod = paymentType,
                                                      MailRequired = mailRequired,
                                                      CreatedDate = DateTime.Now,
                                                      AmountDue = totalAmount,
                                                      AmountDueInAssignedCurrency = convertedTotalAmount,
                                                      PaidDate = null,
                                                      PaidAmount = 0,
                                                      PaidByUserId = null,
                                                      DueDate = null,
                                                      PayAfterDate = voidDate,
                                                      VoidDate = null,
                                                      VoidedByUserId = null,
                                                      PayToName = payeeInformation.FirstName + " " + payeeInformation.LastName,
                                                      PayToCompany = payeeInformation.Company,
                                                      PayToAddr1 = payeeInformation.Address1,
                                                      PayToAddr2 = payeeInformation.Address2,
                                                      PayToCity = payeeInformation.City,
                                                      PayToState = payeeInformation.State,
                                                      PayToZip = payeeInformation.Zip,
                                                      YardId = request.TicketInfo.YardId,
                                                      CashierId = null,                                      
                                                      RequirePayMethod = 0,
                                                      UserId = request.TicketInfo.UserId,
                                                      CurrencyId = request.TicketInfo.CurrencyId
                                                  };
                            }
                            else
                            {
                                // Otherwise only the part over the amount is restricted, e.g. a
                                // total of 800 with an amount of 500 gives 300. When the daily
                                // check failed, the whole matching total is restricted instead.
                                itemAp = new AccountPayableLineItemInformation
                                                  {
                                                      TicketHeadId = request.TicketInfo.Id,
                                                      PaymentStatus = PaymentStatus.Open,
                                                      PayToId = request.TicketInfo.PayToId,
                                                      PaymentMethod = paymentType,
                                                      MailRequired = mailRequired,
                                                      CreatedDate = DateTime.Now,
                                                      AmountDue = (amountCheckFailed) ? totalAmount : totalAmount - amount,
                                                      AmountDueInAssignedCurrency = (amountCheckFailed) ? convertedTotalAmount : convertedTotalAmount - convertedAmount,
                                                      PaidDate = null,
                                                      PaidAmount = 0,
                                                      PaidByUserId = null,
                                                      DueDate = null,
                                                      PayAfterDate = voidDate,
                                                      VoidDate = null,
                                                      VoidedByUserId = null,
                                                      PayToName = payeeInformation.FirstName + " " + payeeInformation.LastName,
                                                      PayToCompany = payeeInformation.Company,
                                                      PayToAddr1 = payeeInformation.Address1,
                                                      PayToAddr2 = payeeInformation.Address2,
                                                      PayToCity = payeeInformation.City,
                                                      PayToState = payeeInformation.State,
                                                      PayToZip = payeeInformation.Zip,
                                                      YardId = request.TicketInfo.YardId,
                                                      CashierId = null,
                                                      RequirePayMethod = 0,
                                                      UserId = request.TicketInfo.UserId,
                                                      CurrencyId = request.TicketInfo.CurrencyId
                                                  };
                            }
                            response.ApLineItems.Add(itemAp);
                        }
                    }
                    
                    foreach (var item in itemApItems)
                    {
                        response.ApLineItems.Add(item);
                    }


                    // Sum of what has been assigned so far; the remainder line covers the gap
                    // between this and the original ticket total.
                    var totalAmountTicket = response.ApLineItems.Sum(l => l.AmountDue);
                    var totalAmountTicketInAssignedCurrency = response.ApLineItems.Sum(l => l.AmountDueInAssignedCurrency);
                    // The remainder line is added only when the gap is positive: a 1000 ticket
                    // with 300 restricted leaves 700. When a single-line ticket is fully
                    // restricted, the gap is 0 and no second line is added.
                    if (originalTotalAmount - totalAmountTicket > 0)
                    {
                        // The remainder uses the payee's stored PaymentMethodId cast straight to
                        // the enum, with no hold date and no mail requirement.
                        var checkItem = new AccountPayableLineItemInformation
                        {
                                                        TicketHeadId = request.TicketInfo.Id,
                                                        PaymentStatus = PaymentStatus.Open,
                                                        PayToId = request.TicketInfo.PayToId,
                                                        PaymentMethod = (PaymentMethod)payeeInformation.PaymentMethodId,
                                                        CreatedDate = DateTime.Now,
                                                        MailRequired = false,
                                                        AmountDue = originalTotalAmount - totalAmountTicket,
                                                        AmountDueInAssignedCurrency = originalConvertedTotalAmount - totalAmountTicketInAssignedCurrency,
                                                        PaidDate = null,
                                                        PaidAmount = 0,
                                                        PaidByUserId = null,
                                                        DueDate = null,
                                                        PayAfterDate = null,
                                                        VoidDate = null,
                                                        VoidedByUserId = null,
                                                        PayToName = payeeInformation.FirstName + " " + payeeInformation.LastName,
                                                        PayToCompany = payeeInformation.Company,
                                                        PayToAddr1 = payeeInformation.Address1,
                                                        PayToAddr2 = payeeInformation.Address2,
                                                        PayToCity = payeeInformation.City,
                                                        PayToState = payeeInformation.State,
                                                        PayToZip = payeeInformation.Zip,
                                                        YardId = request.TicketInfo.YardId,
                                                        CashierId = null,
                                                        RequirePayMethod = 0,
                                                        UserId = request.TicketInfo.UserId,
                                                        CurrencyId = request.TicketInfo.CurrencyId
                                                    };
                        response.ApLineItems.Add(checkItem);
                    }
                }

                // Reached only when no early return and no exception occurred.
                response.PaymentRules.Add(newRule);
            }
            catch (Exception ex)
            {
                    // Covers parsing, conversion and database failures; the rule adds no payment
                    // rule, and the response AP list may already have been cleared or partly
                    // filled.
                    response.Success = false;
                    response.FailureInformation = "Exception running Rule: " + Name;
                    LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                    LoggingMediator.Log(ex, LogEventType.Exception);
            }
        }

        /// <summary>
        /// This method will create a ParameterList and specify all parameters required to edit the rule configuration in the UI.
        /// If no parameters are needed configuration will custom support in the UI.
        /// </summary>
        /// <returns></returns>
        private static ParameterList BuildParameters()
        {
            // The ParameterName values set here are the lookup keys EvaluateRule uses, so renaming
            // one silently disables that setting.
            var retVal = new ParameterList();

            // parameter 1
            var name = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "<<Name of rule>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.LabelReadOnly,
                Sequence = 1
            };
            retVal.Parameters.Add(name);

            // parameter 2
            var description = new ParameterInformation
            {
                Caption = "Description",
                DefaultValue = "<<Description>>",
                IsOptional = false,
                ParameterName = "Description",
                ParameterControlType = ReportParameterControlTypes.LabelDetailMultiLinedReadOnly,
                Sequence = 2
            };
            retVal.Parameters.Add(description);

            // parameter 3
            var typeOfPayment = new ParameterInformation
            {
                Caption = "Required Payment",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "PaymentType",
                ParameterControlType = ReportParameterControlTypes.RadioButtonSelectSingleValueList,
                Sequence = 3
            };
            // One option per enum member except those whose name contains "None", numbered from 0
            // in enum order without gaps.
            var allPaymentMethods = EnumSupport.GetEnumForBinding<PaymentMethod>();
            int counter = 0;
            foreach (var methods in allPaymentMethods)
            {
                if (methods.ItemType.ToString().Contains("None"))
                    continue;
                typeOfPayment.AvailableOptions.Add(new ParameterValueInformation
                                                   {
                                                       Sequence = counter,
                                                       Value = methods.ItemType.ToString()
                                                   });
                counter++;
            }
            retVal.Parameters.Add(typeOfPayment);

            // parameter 4
            var amount = new ParameterInformation
            {
                Caption = "Amount",
                DefaultValue = "0",
                IsOptional = false,
                ParameterName = "Amount",
                ParameterControlType = ReportParameterControlTypes.LabelReadOnly,
                Sequence = 4
            };
            // Kept as text; EvaluateRule reads it with decimal.TryParse, so non-numeric text
            // counts as 0.
            retVal.Parameters.Add(amount);

            // parameter 5
            var holdDays = new ParameterInformation
            {
                Caption = "Days to Hold",
                DefaultValue = "0",
                IsOptional = true,
                ParameterName = "HoldDays",
                ParameterControlType = ReportParameterControlTypes.LabelReadOnly,
                Sequence = 5
            };
            // Optional; EvaluateRule treats empty text as 0 days and converts the rest with
            // Convert.ToInt16.
            retVal.Parameters.Add(holdDays);

            // EvaluateRule reads this value through BoolValue and finds the parameter by comparing
            // lowercased names.
            var mailOnlyToPayee = new ParameterInformation
            {
                Caption = "Mail Only",
                DefaultValue = "0",
                IsOptional = false,
                ParameterName = "mailrequired",
                ParameterControlType = ReportParameterControlTypes.CheckBoxBool,
                Sequence = 4
            };
            retVal.Parameters.Add(mailOnlyToPayee);

            // parameter 7
            var commodities = new ParameterInformation
            {
                Caption = "Commodity",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "Commodities",
                ParameterControlType = ReportParameterControlTypes.CheckboxSelectMultipleRuleCommodity,
                Sequence = 7
            };
            // Each option Value must parse as a Guid in EvaluateRule, where the list decides which
            // ticket lines are counted.
            retVal.Parameters.Add(commodities);

            return retVal;
        }
    }
}
