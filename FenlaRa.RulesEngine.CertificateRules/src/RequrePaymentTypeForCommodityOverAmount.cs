/*
 * Defines a payment rule for a rules engine. The static constructor sets the rule's metadata and
 * builds its parameter definitions through BuildParameters. When a ticket is about to close,
 * EvaluateRule reads the configured payment type, threshold amount, hold days and commodity list.
 * It totals the ticket's lines for those commodities, tax included. It then rebuilds the
 * response's accounts-payable list: a line for the part above the threshold, paid with the
 * required method, and the ticket's kept existing AP lines. A final line takes the rest of the
 * ticket total and uses the pay-to customer's own payment method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.RulesEngine.CommonRules;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.RulesEngine.CertificateRules
{
    /// <summary>
    /// Payment Rule.
    /// </summary>
    public class RequrePaymentTypeForCommodityOverAmount
    {
        /// <summary>
        /// Unique identifier of the rule.
        /// </summary>
        public static System.Guid Id { get; set; }

        /// <summary>
        /// Name of the rule.
        /// </summary>
        public static string Name { get; set; }

        /// <summary>
        /// Description of the rule.
        /// </summary>
        public static string Description { get; set; }

        /// <summary>
        /// Category of the Rule.
        /// </summary>
        public static FenlaRa.Service.Contracts.BackOffice.RuleCategory Category { get; set; }
        
        /// <summary>
        /// List of event types that the rule will allow.
        /// </summary>
        public static System.Collections.Generic.List< FenlaRa.Service.Contracts.BackOffice.RuleEventType > AllowedEvents { get; set; }

        /// <summary>
        /// List of event types that the rule will not allow.
        /// </summary>
        public static System.Collections.Generic.List<FenlaRa.Service.Contracts.BackOffice.RuleEventType> DisallowedEvents { get; set; }

        /// <summary>
        /// List of parameters that this rule contains.
        /// </summary>
        public static FenlaRa.Service.Contracts.BackOffice.ParameterList ParameterList { get; set; }

        /// <summary>
        /// Integer values of the allowed event types.
        /// </summary>
        public static System.Collections.Generic.List<int> AllowedEventsValues
        {
            // The list is computed on the first read from AllowedEvents and then cached, so any
            // later change to AllowedEvents is not reflected here.
            get 
            {                
                if (_allowedEventsValues == null)
                {
                    _allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents);
                }
                return _allowedEventsValues;                
            }
        }
                
        /// <summary>
        /// Backing cache for AllowedEventsValues; null means it has not been computed yet.
        /// </summary>
        private static List<int> _allowedEventsValues = null;
        
        /// <summary>
        /// static initializer
        /// </summary>
        static RequrePaymentTypeForCommodityOverAmount()
        {
            //public values on init
            Id = Guid.Parse("461A5963-A64C-4585-B6B5-4D688D7DA8AE");
            // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
            RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.CertificateRules.dll";
            Name = "Payment Rule";
            Description = "Require a specific payment type for amounts over threshold with optional hold days (based on Commodity)";
            Category = RuleCategory.User;
            // The rule is offered only for the before-close-ticket event.
            AllowedEvents = new System.Collections.Generic.List< RuleEventType >(){ RuleEventType.BeforeCloseTicket };         
            DisallowedEvents = new List<RuleEventType>();
            // Parameter definitions are built once, when the type is first used.
            ParameterList = BuildParameters();
        }
        
        /// <summary>
        /// Evaluates the rule
        /// </summary>
        /// <param name="request">The request with all the parameters in it, already set.</param>
        /// <param name="response">The response that the RuleEngine Handler will pass back to the middle tier.</param>
        /// <param name="ruleConfigurationId">The rule configuration id.</param>                  
        public static void EvaluateRule(FenlaRa.Service.Contracts.BackOffice.EvaluateRulesRequest request, FenlaRa.Service.Contracts.BackOffice.EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            // Any exception in the evaluation goes to the catch block below, which marks the
            // response as failed.
            try
            {
                // Only runs when the request targets this rule's file.
                if (request.RuleFileName != "FenlaRa.RulesEngine.CertificateRules.dll") return;

                // This rule entry always reports Pass with Cash. It is added to PaymentRules at
                // the end, or early when the pay-to customer is missing, but not when an exception
                // occurs.
                var thisRule = new RulePaymentInformation() { RuleStatus = RuleEvaluationStatus.Pass, PaymentMethod = PaymentMethod.Cash };
                // The incoming AP items are copied before the response list is cleared, so the
                // kept items can be added back later.
                var existingListItems = request.ApLineItems.ToList();
                // The response's AP list is rebuilt from scratch. Only this rule's lines and the
                // kept existing items end up in it.
                response.ApLineItems.Clear();

                // These are the values saved for this particular configuration, not the default
                // definitions from BuildParameters.
                ParameterList parameters = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);
                // The cast of -1 is kept as the method when no PaymentType parameter is configured
                // or no option is selected.
                PaymentMethod validPaymentMethod = (PaymentMethod)(-1);

                //if required payment method is bad or missing then set valid payment method
                var reqPayMethodParam = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "PaymentType");
                if (reqPayMethodParam != null)
                {
                    // The selected payment type is the first option whose BoolValue is true.
                    var paymentTypeParam = reqPayMethodParam.AvailableOptions.FirstOrDefault(p => p.BoolValue); //selected payment type                    

                    if (paymentTypeParam != null)
                    {
                        var validList = EnumSupport.GetEnumForBinding<PaymentMethod>().Select(item => item.ItemType).ToList();
                        string paymentTypeString = paymentTypeParam.Value;
                        // The option text is matched against enum names. If nothing matches,
                        // FirstOrDefault on this value-type list returns the enum's zero value,
                        // not -1.
                        validPaymentMethod = validList.FirstOrDefault(p => p.ToString() == paymentTypeString);
                    }
                }

                // details stays 0 when the Amount parameter is missing or its text does not parse,
                // so any positive commodity total is then over the threshold.
                decimal details = 0;
                decimal detailsAssigned = 0;

                ParameterInformation detailsAmountParam = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Amount");
                if (detailsAmountParam != null)
                {
                    if (request.TicketInfo != null)
                    {
                        // TryParse uses the current culture, so the decimal separator in the
                        // stored text must match it.
                        if (decimal.TryParse(detailsAmountParam.TextValue, out details))
                        {
                            // The threshold is converted into the ticket's assigned currency. For
                            // example, an Amount of 1000 with a factor of 1.25 gives
                            // detailsAssigned = 1250.
                            detailsAssigned = details * RuleEngineHelper.GetTicketHeadCurrencyConversionFactorAtClose(request.TicketInfo.Id, request.TicketInfo.CurrencyId);
                        }
                    }
                }

                int holdDays = 0;
                ParameterInformation holdParam = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "HoldDays");
                if (holdParam != null)
                {
                    // Empty text is written back as "0" on the parameter object itself, so Convert
                    // sees a number.
                    if (String.IsNullOrEmpty(holdParam.TextValue)) holdParam.TextValue = "0";
                    // Text that is not numeric, or outside the Int16 range, throws here and ends
                    // in the catch block.
                    holdDays = Convert.ToInt16(holdParam.TextValue);
                }

                decimal lineTotal = 0;
                decimal lineAssigned = 0;

                //For each commodity check each line item in the ticket for totals
                List<Guid> commodidityIds = new List<Guid>();
                // The commodity set selects which ticket lines count toward the threshold.
                ParameterInformation comoodityIdParam = parameters.Parameters.FirstOrDefault(p => p.ParameterName == "Commodities");
                if (comoodityIdParam != null)
                {
                    // Every available option is parsed as a Guid, whether or not it is selected. A
                    // malformed value throws; no options give an empty set and totals of 0.
                    commodidityIds.AddRange(comoodityIdParam.AvailableOptions.Select(item => Guid.Parse(item.Value)));
                }

                // These are the extended amounts of the lines whose commodity is in the configured
                // set, in the base currency and in the assigned currency.
                lineTotal = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmount);
                lineAssigned = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Sum(l => l.ExtendedAmountInAssignedCurrency);

                // The Aggregate is seeded with the extended total and adds each matching line's
                // tax. For example, extended amounts of 1500 and tax of 50 give lineTotal = 1550.
                lineTotal = request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Aggregate(lineTotal, (current, item) => current + (item.LineItemTax.Aggregate(decimal.Zero, (current1, taxItem) => current1 + taxItem.TaxAmount)));
                lineAssigned = request.TicketInfo.LineItems.Where(x => commodidityIds.Contains(x.Commodity.Id)).Aggregate(lineAssigned, (current, item) => current + (item.LineItemTax.Aggregate(decimal.Zero, (current1, taxItem) => current1 + taxItem.TaxAmountInAssignedCurrency)));

                // The database context is disposed when this block ends, including on the early
                // return.
                using (FenlaRaEntities db = new FenlaRaEntities())
                {
                    //all other line items of the ticket
                    decimal all = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmount);
                    decimal allAssigned = request.TicketInfo.LineItems.Select(line => line).Sum(l => l.ExtendedAmountInAssignedCurrency);

                    //add tax (not all lineitems are taxed because we need exclude AP lines, coince, etc.
                    all = request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(all, (current, item) => current + (item.LineItemTax.Aggregate(decimal.Zero, (current1, taxItem) => current1 + taxItem.TaxAmount)));
                    // Tax is added only for lines in Closed status. For the commodity totals
                    // above, tax is added for every matching line.
                    allAssigned = request.TicketInfo.LineItems.Where(x => x.TicketItemStatus == (int)TicketItemStatus.Closed).Aggregate(allAssigned, (current, item) => current + (item.LineItemTax.Aggregate(decimal.Zero, (current1, taxItem) => current1 + taxItem.TaxAmountInAssignedCurrency)));

                    //make sure pay to is in the database
                    var query = from customer in db.Customers where customer.Id == request.TicketInfo.PayToId select new { customer.FirstName, customer.LastName, customer.Company, customer.Address1, customer.Address2, customer.City, customer.State, customer.Zip, customer.PaymentMethodId };

                    // FirstOrDefault runs the query. Only the projected columns are loaded.
                    var result = query.FirstOrDefault();
                    if (result == null)
                    {
                        // On a missing pay-to customer, the response fails with an empty AP list,
                        // since it was cleared above, and the rule entry is still added.
                        response.Success = false;
                        response.FailureInformation = "Unable to identify the Pay To information";
                        LoggingMediator.Log("Rule: " + Name + " (" + Id.ToString() + ")", LogEventType.Information);
                        LoggingMediator.Log("The request to create AP Line Items failed because the supplied PayToId was not found in the Customer table.", LogEventType.Information);
                        response.PaymentRules.Add(thisRule);
                        return;
                    }

                    // This Where is deferred. ToList on the next line takes a snapshot so items
                    // can be removed from existingListItems without enumerating it while it
                    // changes.
                    var lineExisting = existingListItems.Where(l => l.PaymentMethod == PaymentMethod.None);
                    //remove NONE AP's ..rule evaluator will replace them
                    foreach (var l in lineExisting.ToList()) existingListItems.Remove(l);

                    //we don't need an AP if we are exceeding the commodity limit and have an exempt paylimit.
                    if (lineTotal > details && !db.Customers.First(c => c.Id == request.TicketInfo.CustomerId).ExemptPayLimit)
                    {
                        DateTime? payAfter = null;
                        // A hold day count other than zero sets a pay-after date that many days
                        // from now; a negative count gives a past date.
                        if (holdDays != 0)
                            payAfter = DateTime.Now.AddDays(holdDays);

                        //setup the master (transaction) AP                  
                        AccountPayableLineItemInformation masterLine = new AccountPayableLineItemInformation()
                        {
                            TicketHeadId = request.TicketInfo.Id,
                            PaymentStatus = PaymentStatus.Created,
                            PayToId = request.TicketInfo.PayToId,
                            PaymentMethod = validPaymentMethod,
                            CreatedDate = DateTime.Now,
                            AmountDue = lineTotal - details,
                            AmountDueInAssignedCurrency = lineAssigned-detailsAssigned,
                            PaidDate = null,
                            PaidAmount = 0.0m,
                            PaidByUserId = null,
                            DueDate = null,
                            PayAfterDate = payAfter,
                            VoidDate = null,
                            VoidedByUserId = null,
                            PayToName = result.FirstName + " " + result.LastName,
                            PayToCompany = result.Company,
                            PayToAddr1 = result.Address1,
                            PayToAddr2 = result.Address2,
                            PayToCity = result.City,
                            PayToState = result.State,
                            PayToZip = result.Zip,
                            YardId = request.TicketInfo.YardId,                            
                            CashierId = null,
                            RequirePayMethod = 0,
                            UserId = request.TicketInfo.UserId,
                            CurrencyId = request.TicketInfo.CurrencyId
                        };
                        // The master line is added before the kept existing items. Its AmountDue
                        // is the excess over the threshold, for example 1550 - 1000 = 550.
                        response.ApLineItems.Add(masterLine);
                    }

                    //Add in the other existing line items
                    foreach (var l in existingListItems)
                    {
                        // Existing items with a payment method other than None are carried over
                        // unchanged.
                        response.ApLineItems.Add(l);
                    }


                    // result1 is what the AP lines added so far already cover: the master line, if
                    // any, plus the kept existing items.
                    var result1 = response.ApLineItems.Sum(l => l.AmountDue);
                    var result1Curr = response.ApLineItems.Sum(l => l.AmountDueInAssignedCurrency);

                    // The remainder line gets the rest of the ticket total. For example, with all
                    // = 2050, a master line of 550 and no kept items, AmountDue is 1500. It is
                    // always added, even when the amount is zero or negative.
                    AccountPayableLineItemInformation otherLine = new AccountPayableLineItemInformation()
                    {
                        TicketHeadId = request.TicketInfo.Id,
                        PaymentStatus = PaymentStatus.Created,
                        PayToId = request.TicketInfo.PayToId,
                        PaymentMethod = (PaymentMethod)result.PaymentMethodId,
                        CreatedDate = DateTime.Now,
                        AmountDue = all - result1,
                        AmountDueInAssignedCurrency = allAssigned - result1Curr,
                        PaidDate = null,
                        PaidAmount = 0.0m,
                        PaidByUserId = null,
                        DueDate = null,
                        PayAfterDate = null,
                        VoidDate = null,
                        VoidedByUserId = null,
                        PayToName = result.FirstName + " " + result.LastName,
                        PayToCompany = result.Company,
                        PayToAddr1 = result.Address1,
                        PayToAddr2 = result.Address2,
                        PayToCity = result.City,
                        PayToState = result.State,
                        PayToZip = result.Zip,
                        YardId = request.TicketInfo.YardId,
                        CashierId = null,
                        RequirePayMethod = 0,
                        UserId = request.TicketInfo.UserId,
                        CurrencyId = request.TicketInfo.CurrencyId
                    };

                    response.ApLineItems.Add(otherLine);

                }

                // This is reached only on the normal path. The early return and the catch block
                // handle the rule entry themselves.
                response.PaymentRules.Add(thisRule);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the response is marked as failed. The response may then
                // hold a cleared or partly rebuilt AP list and no rule entry.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Exception);
                // The response may already hold a cleared or partly rebuilt AP list at this point.
                response.Success = false;
                response.FailureInformation = "Unable to evaluate rule: " + Name;
            }
        }

        /// <summary>
        /// Defines the configurable parameters that EvaluateRule later looks up by ParameterName.
        /// The names used here must match the strings used there, or the lookups return null and
        /// the defaults in EvaluateRule apply. Sequences run 1 to 5, then 7.
        /// </summary>
        protected static ParameterList BuildParameters()
        {
            ParameterList list = new ParameterList();

            // Rule Values
            //
            var nameParam = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "<<Name of rule>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.DescriptionTextBox,
                Sequence = 1
            };
            // Name and Description are descriptive only; EvaluateRule never reads them.
            list.Parameters.Add(nameParam);

            var descriptionParam = new ParameterInformation
            {
                Caption = "Description",
                DefaultValue = "<<Description>>",
                IsOptional = false,
                ParameterName = "Description",
                ParameterControlType = ReportParameterControlTypes.DescriptionTextBoxMulti,
                Sequence = 2
            };
            // The payment type parameter is a radio button list, with one option per payment
            // method.
            list.Parameters.Add(descriptionParam);

            //Required Payment Type (PAY TYPE)
            var payTypeParam = new ParameterInformation
            {
                Caption = "Required Payment",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "PaymentType",
                ParameterControlType = ReportParameterControlTypes.RadioButton,
                Sequence = 3
            };

            //Fill parameter options with Payment Type Enums ignoring none
            var payTypes = EnumSupport.GetEnumForBinding<FenlaRa.Service.Contracts.BackOffice.PaymentMethod>();
            // i counts only the options actually added, so option sequences stay contiguous from
            // 0.
            int i = 0;
            foreach (var item in payTypes)
            {
                // Any payment method whose name contains "None" is skipped, so it can never be
                // chosen as the required type.
                if (item.ItemType.ToString().Contains("None")) continue;
                payTypeParam.AvailableOptions.Add(new ParameterValueInformation { Sequence = i, Value = item.ItemType.ToString() });
                i++;
            }
            list.Parameters.Add(payTypeParam);

            //Amount (AMT)
            var amountParam = new ParameterInformation
            {
                Caption = "Amount",
                DefaultValue = "0",
                IsOptional = false,
                ParameterName = "Amount",
                ParameterControlType = ReportParameterControlTypes.DescriptionTextBox,
                Sequence = 4
            };
            // The amount is entered as free text and parsed with decimal.TryParse during
            // evaluation.
            list.Parameters.Add(amountParam);

            //Days To Hold (HOLD) 
            var holdParam = new ParameterInformation
            {
                Caption = "Days to Hold",
                DefaultValue = "0",
                IsOptional = true,
                ParameterName = "HoldDays",
                ParameterControlType = ReportParameterControlTypes.DescriptionTextBox,
                Sequence = 5
            };
            // The optional hold days are read with Convert.ToInt16 during evaluation.
            list.Parameters.Add(holdParam);            
            
            //Select a commodity
            var addCommodity = new ParameterInformation
            {
                Caption = "Commodity",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "Commodities",
                ParameterControlType = ReportParameterControlTypes.Commodity,
                Sequence = 7
            };
            // The Commodity control type supplies the options whose values EvaluateRule parses as
            // commodity Guids.
            list.Parameters.Add(addCommodity);
            
            return list;
        }
    }
}
