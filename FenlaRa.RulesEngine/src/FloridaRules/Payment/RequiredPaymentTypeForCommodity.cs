/*
 * Applies a save-ticket payment rule that routes the money for configured commodities to a mailed
 * check on the ticket's payables. The static constructor fills the rule's metadata and parameter
 * list, which the engine reads through the static properties. EvaluateRule loads the saved
 * parameter values by name and exits early for tickets from other yards or for exempt customers.
 * It then works in one of two modes. With a max quantity of 0 it splits the ticket into a check
 * line for the commodity total and a remainder line in the pay-to's method. Otherwise, once the
 * customer's same-day quantity of those commodities exceeds the limit, it moves the current
 * ticket's commodity amount from the cash line to a check line. CreateRuleResults then stores the
 * resulting check and cash amounts, and any exception is caught, logged and reported as a failed
 * response.
 */
#region Uses

using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.RulesEngine.CommonRules;

#endregion

namespace FenlaRa.RulesEngine.FloridaRules.Payment
{
	/// <summary>
	/// Every member is static, so the engine uses the rule through the type itself, and the static
	/// constructor has filled the metadata before any member is first read.
	/// </summary>
	public class RequiredPaymentTypeForCommodity
	{
	    /// <summary>
	    /// Holds the AllowedEventsValues result after the first read, so the helper conversion of
	    /// AllowedEvents runs only while this is still null.
	    /// </summary>
	    private static List<int> _allowedEventsValues;

        // these properties are used to expose information about the rule to an external entity
		public static Guid Id { get; set; }
		public static string Name { get; set; }
		public static string Description { get; set; }
		public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }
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

        // static constructor
        static RequiredPaymentTypeForCommodity()
		{
			Id = Guid.Parse("461A5963-A64C-4585-B6B5-4D688D7DA8AE");
		    // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
		    RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.FloridaRules.dll";
			Name = "Payment Rule";
            Description = "Require a specific payment type based on Commodity";
            Category = RuleCategory.None;
            // The rule only takes part in SaveTicket events, and its disallowed list is empty.
            AllowedEvents = new List<RuleEventType>() { RuleEventType.SaveTicket };
		    DisallowedEvents = new List<RuleEventType>();
            // EvaluateRule looks the saved values up by ParameterName, so the names built here
            // ("PaymentType", "Amount", "MaxQantity", "Commodities") must match those lookups
            // exactly.
            ParameterList = BuildParameters();
		}

		/// <summary>
		/// Executes the rule
		/// </summary>
		public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
		{
		    try
		    {
                // confirm that correct rule is being executed !!
                if (request.RuleFileName != "FenlaRa.RulesEngine.FloridaRules.dll") return;

                // default setting for response to RuleEngine caller
                var ruleRet = new RulePaymentInformation
                {
                    RuleStatus = RuleEvaluationStatus.Ok,
                    PaymentMethod = PaymentMethod.Check
                };

		        //******************************************************************
		        // Get the Rule Ticket Configuration
		        //******************************************************************
		        var parameters = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);

                // Are there Yards in the parameter list and should the rule execute on this ticket?
		        var yards = parameters.Parameters.FirstOrDefault(p => p.ParameterControlType == ReportParameterControlTypes.Yard);

                // if there is a Yard parameter then if the ticket is not from the specified yard EXIT
		        if ((yards != null) && (request.TicketInfo != null))
		        {
		            // Yard option values are parsed as Guids, and a value that is not a Guid
		            // throws and ends in the catch block. For example, if yards A and B are
		            // configured and the ticket is from yard C, the rule returns with the response
		            // untouched.
		            var ids = yards.AvailableOptions.Select(itm => Guid.Parse(itm.Value)).ToList();
                    if (!ids.Contains(request.TicketInfo.YardId)) return;
		        }

                // Without ticket information there is nothing to evaluate.
                if (request.TicketInfo == null) return;

                // initialize Payables Line Items
                var ApLineItems = (request.ApLineItems).ToList();
                // The request lines are copied before the response list is cleared. In the
                // max-quantity-0 mode the response is then rebuilt from new lines only, while the
                // other mode hands back the adjusted copy. The early returns above happen before
                // this, so they leave the response lines as they were.
                response.ApLineItems.Clear();

                // Rules engine should set this to proper value.
                var paymentType = PaymentMethod.Check;

                // check for Cash or Check
                var payType = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "PaymentType");
                if (payType != null)
                {
                    var paymentText = payType.TextValue;
                    var item = payType.AvailableOptions.FirstOrDefault(p => p.Value == paymentText);

                    if (item != null)
                    {
                        var enums = EnumSupport.GetEnumForBinding<PaymentMethod>();
                        var paymentMethod = enums.Select(item1 => item1.ItemType).ToList();

                        var paymentTypeString = item.Value;
                        paymentType = paymentMethod.FirstOrDefault(p => p.ToString() == paymentTypeString);
                    }
                }


                // Load the Payment Amount
                var paymentAmount = new decimal();
                var paymentValueAmt = new decimal();
                var paymentAmt = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Amount");
                if (paymentAmt != null && request.TicketInfo != null)
                {
                    if (decimal.TryParse(paymentAmt.TextValue, out paymentAmount))
                    {
                        paymentValueAmt = paymentAmount * RuleEngineHelper.GetTicketHeadCurrencyConversionFactorAtClose(request.TicketInfo.Id, request.TicketInfo.CurrencyId);
                    }
                }

                // A value of 0 selects the split mode further down, and any other value selects
                // the daily-quantity mode.
                var maxquantity = 0;
                var maxqty = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "MaxQantity");
                if (maxqty != null)
                {
                    // An empty saved value is written back as "0" on the parameter object itself,
                    // so it selects the split mode.
                    if (String.IsNullOrEmpty(maxqty.TextValue))
                        maxqty.TextValue = "0";
                    // Convert.ToInt16 throws on non-numeric text or on values above 32767, and
                    // that failure is handled by the catch block.
                    maxquantity = Convert.ToInt16(maxqty.TextValue);
                }

                var totalCommodityAmount = new decimal();
                var totalCommodityAmountInAssignedCurrency = new decimal();

                // get the currently configured commodities
                var commodityIds = new List<Guid>();
                var commodities = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Commodities");
                if (commodities != null)
                {
                    // Each commodity option value is parsed as a Guid. Without a Commodities
                    // parameter the list stays empty, so no ticket line matches and the commodity
                    // totals stay zero.
                    commodityIds.AddRange(commodities.AvailableOptions.Select(item => Guid.Parse(item.Value)));
                }

                // how much of the configured commodity are in the ticket
                totalCommodityAmount = request.TicketInfo.LineItems.Where(line => commodityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmount);
                totalCommodityAmountInAssignedCurrency = request.TicketInfo.LineItems.Where(line => commodityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmountInAssignedCurrency);
                totalCommodityAmount =
                    request.TicketInfo.LineItems.Where(x => commodityIds.Contains(x.Commodity.Id)).Aggregate(totalCommodityAmount,
                        (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmount))
                    ;
                totalCommodityAmountInAssignedCurrency =
                    request.TicketInfo.LineItems.Where(x => commodityIds.Contains(x.Commodity.Id)).Aggregate(totalCommodityAmountInAssignedCurrency,
                    (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmountInAssignedCurrency))
                    ;

                // All database reads happen inside this context, which is disposed when the block
                // ends.
                using (var context = new FenlaRaEntities())
                {
                    var customer = context.Customers.FirstOrDefault(x => x.Id == request.TicketInfo.CustomerId);
                    // For a missing or exempt customer the request lines are returned unchanged.
                    // The payment rule is added without calling CreateRuleResults, so no rule
                    // result is saved for this ticket.
                    if (customer == null || customer.ExemptPayLimit)
                    {
                        response.ApLineItems = ApLineItems.ToList();
                        response.PaymentRules.Add(ruleRet);
                        return;
                    }

                    // The first request line only supplies DueDate for the lines built below;
                    // without one, DueDate falls back to local now.
                    var ap = request.ApLineItems.FirstOrDefault();

                    var requiredPaymentMethod = (int)PaymentMethod.Cash;
                    if (ap != null)
                        requiredPaymentMethod = (int)ap.PaymentMethod;

                    var totalOfTicket = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmount);
                    var totalOfTicketInAssignedCurrency = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmountInAssignedCurrency);
                    // The ticket total sums the extended amounts of all lines but adds tax only
                    // from lines with status 0 (not void).
                    totalOfTicket =
                        request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(totalOfTicket,
                            (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmount))
                        ;
                    totalOfTicketInAssignedCurrency =
                        request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(totalOfTicketInAssignedCurrency,
                            (current1, item) => current1 + item.LineItemTax.Aggregate(decimal.Zero, (current, taxItem) => current + taxItem.TaxAmountInAssignedCurrency))
                        ;

                    // Only the pay-to fields that are copied onto new payable lines are projected.
                    // The name is joined as first name, a space, and last name.
                    var payTos = context.Customers.Where(customer1 => customer1.Id == request.TicketInfo.PayToId).Select(c => new
                    {
                        FirstName = c.FirstName,
                        LastName = c.LastName,
                        Company = c.Company,
                        Address1 = c.Address1,
                        Address2 = c.Address2,
                        City = c.City,
                        State = c.State,
                        Zip = c.Zip,
                        PaymentMethodId = c.PaymentMethodId

                    }).FirstOrDefault();

                    if (payTos == null)
                    {
                        // This path adds the payment rule but saves no rule result. The response
                        // list stays empty, because it was cleared above.
                        response.Success = false;
                        response.FailureInformation = "Unable to identify the Pay To information";

                        LoggingMediator.Log("Rule: " + Name + " (" + Id + ")", LogEventType.Error);
                        LoggingMediator.Log("The request to create AP Line Items failed because the supplied PayToId was not found in the Customer table.", LogEventType.Error);
                        response.PaymentRules.Add(ruleRet);
                        return;
                    }

                    // The pay-to row is already known to exist from the check above. Its
                    // PaymentMethodId replaces the method taken from the first request line and
                    // becomes both the method and the RequirePayMethod of the remainder line.
                    requiredPaymentMethod = context.Customers.Find(request.TicketInfo.PayToId).PaymentMethodId;

                    // Split mode: the configured commodities are always paid by check, and the
                    // rest of the ticket goes to the pay-to's method.
                    if (maxquantity == 0)
                    {
                        var tktComms = request.TicketInfo.LineItems.Select(line => line.Commodity.Id).ToList();
                        // The check line is added only when at least one ticket line carries a
                        // configured commodity.
                        if (tktComms.Any(commodityIds.Contains))
                        {
                            DateTime? dt;
                            dt = null;
                            dt = DateTime.UtcNow;

                            // The line carries the commodity total in both currencies. It is
                            // marked MailRequired with RequirePayMethod 1 and may be paid from now
                            // on.
                            var apLineItem = new AccountPayableLineItemInformation
                            {
                                TicketHeadId = request.TicketInfo.Id,
                                PaymentStatus = PaymentStatus.NoStatus,
                                PayToId = request.TicketInfo.PayToId,
                                PaymentMethod = PaymentMethod.Check,
                                CreatedDate = DateTime.UtcNow,
                                AmountDue = totalCommodityAmount,
                                AmountDueInAssignedCurrency = totalCommodityAmountInAssignedCurrency,
                                PaidDate = null,
                                PaidAmount = decimal.Zero,
                                PaidByUserId = null,
                                DueDate = ap == null ? DateTime.Now : ap.DueDate,
                                PayAfterDate = dt,
                                VoidDate = null,
                                VoidedByUserId = null,
                                PayToName = payTos.FirstName + " " + payTos.LastName,
                                PayToCompany = payTos.Company,
                                PayToAddr1 = payTos.Address1,
                                PayToAddr2 = payTos.Address2,
                                PayToCity = payTos.City,
                                PayToState = payTos.State,
                                PayToZip = payTos.Zip,
                                YardId = request.TicketInfo.YardId,
                                CashierId = null,
                                RequirePayMethod = 1,
                                UserId = request.TicketInfo.UserId,
                                CurrencyId = request.TicketInfo.CurrencyId,
                                MailRequired = true
                            };

                            response.ApLineItems.Add(apLineItem);
                        }

                        // At this point the response holds at most the commodity check line, so
                        // these sums are its amounts, or zero.
                        var totalAmount = response.ApLineItems.Sum(l => l.AmountDue);
                        var totalAmountAssignedCurrency = response.ApLineItems.Sum(l => l.AmountDueInAssignedCurrency);

                        // The remainder is the ticket total minus the check amount. For example, a
                        // ticket total of 500 with a commodity total of 105 leaves 395 in the
                        // pay-to's method.
                        var apOtherPaymentLineItem = new AccountPayableLineItemInformation
                        {
                            TicketHeadId = request.TicketInfo.Id,
                            PaymentStatus = PaymentStatus.NoStatus,
                            PayToId = request.TicketInfo.PayToId,
                            PaymentMethod = (PaymentMethod)requiredPaymentMethod,
                            CreatedDate = DateTime.UtcNow,
                            AmountDue = totalOfTicket - totalAmount,
                            AmountDueInAssignedCurrency = totalOfTicketInAssignedCurrency - totalAmountAssignedCurrency,
                            PaidDate = null,
                            PaidAmount = decimal.Zero,
                            PaidByUserId = null,
                            DueDate = ap == null ? DateTime.Now : ap.DueDate,
                            PayAfterDate = null,
                            VoidDate = null,
                            VoidedByUserId = null,
                            PayToName = payTos.FirstName + " " + payTos.LastName,
                            PayToCompany = payTos.Company,
                            PayToAddr1 = payTos.Address1,
                            PayToAddr2 = payTos.Address2,
                            PayToCity = payTos.City,
                            PayToState = payTos.State,
                            PayToZip = payTos.Zip,
                            YardId = request.TicketInfo.YardId,
                            CashierId = null,
                            RequirePayMethod = requiredPaymentMethod,
                            UserId = request.TicketInfo.UserId,
                            CurrencyId = request.TicketInfo.CurrencyId

                        };

                        // The remainder line is added only when both currency amounts are
                        // positive. A ticket made up only of configured commodities therefore ends
                        // up with just the check line.
                        if (apOtherPaymentLineItem.AmountDueInAssignedCurrency > 0 && apOtherPaymentLineItem.AmountDue > 0)
                            response.ApLineItems.Add(apOtherPaymentLineItem);

                    }
                    else
                    {

                        var tzOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
                        // The window covers the local calendar day, shifted by the current UTC
                        // offset. With an offset of -05:00, it runs from 05:00 today to 05:00
                        // tomorrow on the same clock, and both bounds are inclusive.
                        var dayStart = DateTime.Now.Date.Subtract(tzOffset);

                        var endDate = DateTime.Now.Date.AddDays(1).Subtract(tzOffset);

                        // The query collects the customer's non-void items of the configured
                        // commodities on tickets closed in the window. It also includes every item
                        // of the current ticket, whatever its close date. ToList runs the query
                        // against the database at this point.
                        var tktItems =
                            context.TicketItems.Where(
                                x =>
                                    x.TicketHead.CustomerId == request.TicketInfo.CustomerId &&
                                    x.TicketItemStatus != (int)TicketItemStatus.Void && ((x.TicketHead.DateClosed >= dayStart && x.TicketHead.DateClosed <= endDate) ||  x.TicketHeadId == request.TicketInfo.Id) && 
                                    commodityIds.Contains(x.CommodityId)).ToList();

                        if (tktItems.Any())
                        {
                            var qty = tktItems.Sum(s => s.Quantity);
                            // Only a strictly greater total triggers the move. For example, with a
                            // limit of 10, earlier tickets holding 6 and this ticket holding 5
                            // give 11, so the current ticket's amount moves to check.
                            if (qty > maxquantity)
                            {
                                var cTktItems = tktItems.Where(i => i.TicketHeadId == request.TicketInfo.Id).ToList();
                                // currentTktItemAmt sums ExtendedAmountInAssignedCurrency and, in
                                // the loop below, TaxAmountInAssignedCurrency.
                                // currenTktItemAmtInAssignedCurrency sums ExtendedAmount and
                                // TaxAmount. The comparisons and updates below pair them with
                                // AmountDueInAssignedCurrency and AmountDue in that same way.
                                var currentTktItemAmt = cTktItems.Sum(s => s.ExtendedAmountInAssignedCurrency);
                                var currenTktItemAmtInAssignedCurrency = cTktItems.Sum(s => s.ExtendedAmount);
                                foreach (var item in cTktItems)
                                {
                                    var tktTaxes = item.TicketItemTaxes.ToList();
                                    if (tktTaxes.Any())
                                    {
                                        currentTktItemAmt = currentTktItemAmt + tktTaxes.Sum(s => s.TaxAmountInAssignedCurrency);
                                        currenTktItemAmtInAssignedCurrency = currenTktItemAmtInAssignedCurrency + tktTaxes.Sum(s => s.TaxAmount);
                                    }
                                }
                                // Cash and CCDebit are handled alike, and only the first such line
                                // in the request copy is used.
                                var cashLine = ApLineItems.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Cash || x.PaymentMethod == PaymentMethod.CCDebit);

                                // The amount moves only when this line covers it in both
                                // currencies. Otherwise the copy is left unchanged and the ticket
                                // keeps its cash split.
                                if (cashLine != null && cashLine.AmountDue >= currenTktItemAmtInAssignedCurrency && cashLine.AmountDueInAssignedCurrency >= currentTktItemAmt)
                                {
                                    cashLine.AmountDueInAssignedCurrency = cashLine.AmountDueInAssignedCurrency - currentTktItemAmt;
                                    cashLine.AmountDue = cashLine.AmountDue - currenTktItemAmtInAssignedCurrency;

                                    // The cash line is dropped as soon as either of its amounts
                                    // reaches zero.
                                    if (cashLine.AmountDue == decimal.Zero || cashLine.AmountDueInAssignedCurrency == decimal.Zero)
                                        ApLineItems.Remove(cashLine);

                                    // An existing check line absorbs the moved amount. Without
                                    // one, a new mailed check line is created with no due date and
                                    // a pay-after date of now.
                                    var checkLine = ApLineItems.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Check);

                                    if (checkLine != null)
                                    {
                                        checkLine.AmountDueInAssignedCurrency = checkLine.AmountDueInAssignedCurrency + currentTktItemAmt;
                                        checkLine.AmountDue = checkLine.AmountDue + currenTktItemAmtInAssignedCurrency;
                                    }
                                    else
                                    {
                                        var apCheckPaymentLineItem = new AccountPayableLineItemInformation
                                        {
                                            TicketHeadId = request.TicketInfo.Id,
                                            PaymentStatus = PaymentStatus.NoStatus,
                                            PayToId = request.TicketInfo.PayToId,
                                            PaymentMethod = PaymentMethod.Check,
                                            CreatedDate = DateTime.UtcNow,
                                            AmountDue = currenTktItemAmtInAssignedCurrency,
                                            AmountDueInAssignedCurrency = currentTktItemAmt,
                                            PaidDate = null,
                                            PaidAmount = decimal.Zero,
                                            PaidByUserId = null,
                                            DueDate = null,
                                            PayAfterDate = DateTime.UtcNow,
                                            VoidDate = null,
                                            VoidedByUserId = null,
                                            PayToName = payTos.FirstName + " " + payTos.LastName,
                                            PayToCompany = payTos.Company,
                                            PayToAddr1 = payTos.Address1,
                                            PayToAddr2 = payTos.Address2,
                                            PayToCity = payTos.City,
                                            PayToState = payTos.State,
                                            PayToZip = payTos.Zip,
                                            YardId = request.TicketInfo.YardId,
                                            CashierId = null,
                                            RequirePayMethod = 1,
                                            UserId = request.TicketInfo.UserId,
                                            CurrencyId = request.TicketInfo.CurrencyId,
                                            MailRequired = true
                                        };
                                        ApLineItems.Add(apCheckPaymentLineItem);
                                    }
                                }
                            }
                        }

                        // When the limit is not exceeded, or no cash line can cover the amount,
                        // this returns the request lines unchanged.
                        response.ApLineItems = ApLineItems.ToList();
                    }
                }            		


                // send the payment rule to the Rule Engine for post rule processing
                CreateRuleResults(response.ApLineItems, ruleRet);
                response.PaymentRules.Add(ruleRet);

		    }
		    catch (Exception ex)
		    {
                // Any failure is logged and swallowed, so the caller gets no exception and no
                // payment rule from this run. The response is marked as failed.
                response.Success = false;
                // The response is marked failed here, but an exception thrown after some lines
                // were already added can leave those lines in the response.
                response.FailureInformation = "Exception running Rule: " + Name;
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Error);
                LoggingMediator.Log(ex, LogEventType.Information);
		    }
		}

        // Save the check and cash amounts of the ticket as a rule result.
        private static void CreateRuleResults(List<AccountPayableLineItemInformation> accountLines, RulePaymentInformation ruleResult)
        {
            // create a rule result by ticket object this will be stored in the rule results table
            var ruleResultTicketInfo = new RuleResultByTicketInformation();

            // Only the first check line counts, and its assigned-currency amount is stored; with
            // no check line the field keeps its default.
            var checkLine = accountLines.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Check);
            if (checkLine != null)
            {
                ruleResultTicketInfo.ImmediateCheckByMail = checkLine.AmountDueInAssignedCurrency;
            }

            // Cash and CCDebit both count as immediate cash, and only the first such line is used.
            var cashLine = accountLines.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Cash || x.PaymentMethod == PaymentMethod.CCDebit);
            if (cashLine != null)
            {
                ruleResultTicketInfo.ImmediateCash = cashLine.AmountDueInAssignedCurrency;
            }

            // we should be adding element to accountLine so the count > 0 means we have a valid ticket related to the result
            if (accountLines.Any())
                ruleResultTicketInfo.TicketHeadId = accountLines.First().TicketHeadId;

            // now send the rule result structure to the rule engine where it is saved in the rule results table
            var saveRuleResultByTicketResponse = RuleEngineHelper.SaveRuleResultByTicket(new SaveRuleResultByTicketRequest()
            {
                RuleResultByTicketInfo = ruleResultTicketInfo
            });

            // if there is a problem set a failure on the response so the caller will know to handle the exception
            if (!saveRuleResultByTicketResponse.Success)
            {
                ruleResult.RuleMessage = "Error saving Rule Results Table";
                ruleResult.RuleStatus = RuleEvaluationStatus.Failed;
            }
        }

        #region Build Parameters
        /// <summary>
        /// create the parameters for this rule
        /// </summary>
        private static ParameterList BuildParameters()
        {
            // The Sequence values set the order in which the parameters are listed.
            var parms = new ParameterList();

            var nameParm = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "<<Name of rule>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.String,
                Sequence = 1
            };
            parms.Parameters.Add(nameParm);

            // add for description

            var descriptionParm = new ParameterInformation
            {
                Caption = "Description",
                DefaultValue = "<<Description>>",
                IsOptional = false,
            
                ParameterName = "Description",
                ParameterControlType = ReportParameterControlTypes.Text,
                Sequence = 2
            };
            parms.Parameters.Add(descriptionParm);

            // The default is "1", and the control is disabled. Its options are filled from the
            // PaymentMethod enum below.
            var paymentType = new ParameterInformation
            {
                Caption = "Required Payment",
                DefaultValue = "1",
                IsOptional = false,
                
                ParameterControlType = ReportParameterControlTypes.Enumeration,
                ParameterName = "PaymentType",
                Sequence = 3,
                IsDisabled = true
            };

            // Any enum member whose name contains "None" is skipped, and the options are numbered
            // from 0 with no gaps. For example, members None, Cash, Check in that order become
            // Cash at 0 and Check at 1.
            var enums = EnumSupport.GetEnumForBinding<PaymentMethod>();
            var seqValue = 0;
            foreach (var item in enums)
            {
                if (item.ItemType.ToString().Contains("None"))
                {
                    continue;
                }
                paymentType.AvailableOptions.Add(new ParameterValueInformation
                {
                    Sequence = seqValue,
                    Value = item.ItemType.ToString()
                });
                seqValue++;
            }
            parms.Parameters.Add(paymentType);

            var paymentAmount = new ParameterInformation
            {
                Caption = "Amount",
                DefaultValue = "0",
                IsOptional = false,
                ParameterName = "Amount",
                ParameterControlType = ReportParameterControlTypes.String,
                Sequence = 4
            };
            parms.Parameters.Add(paymentAmount);

            // This is the only optional parameter. Its default of "0" selects the split mode in
            // EvaluateRule.
            var maxquantity = new ParameterInformation
            {
                Caption = "Max Quantity Pruchased",
                DefaultValue = "0",
                IsOptional = true,
                ParameterName = "MaxQantity",
                ParameterControlType = ReportParameterControlTypes.String,
                Sequence = 5
            };
            parms.Parameters.Add(maxquantity);


            // monitored commodities
            var commodities = new ParameterInformation
            {
                Caption = "Commodity",
                DefaultValue = "",
                IsOptional = false,
              
                ParameterName = "Commodities",
                ParameterControlType = ReportParameterControlTypes.Commodities,
                Sequence = 7
            };
            parms.Parameters.Add(commodities);

            return parms;
        }
        #endregion
    }
}
