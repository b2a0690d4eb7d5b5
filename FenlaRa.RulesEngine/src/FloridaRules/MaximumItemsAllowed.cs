/*
 * Checks a ticket before it is saved and fails it when a known customer's total quantity or net
 * weight of selected commodities, on this ticket plus earlier tickets in a look-back window, is
 * more than a configured amount. The static constructor fills the rule's metadata and builds its
 * parameter definitions through BuildParameters. EvaluateRule reads the saved values of those same
 * parameter names through RuleEngineHelper, queries FenlaRaEntities for the customer, commodity
 * descriptions and past ticket items, and appends one pass or fail entry to the response. It stops
 * early with a pass for an empty customer id, an exempt pay-to customer, or a ticket holding none
 * of the listed commodities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CODE.Framework.Core.Utilities;

using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.RulesEngine.FloridaRules
{
    /// <summary>
    /// All members are static, so callers use the class itself as the rule's descriptor and
    /// evaluator and never create an instance.
    /// </summary>
    public class MaximumItemsAllowed
    {
        /// <summary>
        /// Runs once, the first time any static member is touched, so the metadata and
        /// ParameterList are set before EvaluateRule or AllowedEventsValues can read them.
        /// </summary>
        static MaximumItemsAllowed()
        {
            //these settings should match the database exactly
            Id = Guid.Parse("200b006c-2102-4eb4-80a1-f21cc44ff9d7");
            // Side effect: touching this class writes a static value on the helper that every rule
            // class reaching RuleEngineHelper shares.
            FenlaRa.RulesEngine.CommonRules.RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.FloridaRules.dll";
            Name = "Maximum Purcahse Amount";
            Description = "Limit Pruchases Over Specified Amount";
            Category = RuleCategory.TransactionChecking;
            AllowedEvents = new List<RuleEventType>
            {
                RuleEventType.BeforeSavingTicket,
            };
            DisallowedEvents = new List<RuleEventType>
            {
            };
            ParameterList = BuildParameters(); //builds list of parameters required for the rule
        }

        #region Static Properties

        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }

        private static List<int> _allowedEventsValues;
        /// <summary>
        /// Computed from AllowedEvents on first read and cached, so later changes to AllowedEvents
        /// are not reflected here.
        /// </summary>
        public static List<int> AllowedEventsValues
        {
            get
            {
                return _allowedEventsValues ?? (_allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents));
            }
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Reports its outcome only by appending to response.PurchaseItemRules and, on failure, by
        /// setting response.StatusLevel. If an exception is caught, nothing is appended.
        /// </summary>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {

            //make sure the rule has been called from the correct rule file
            try
            {
                // The rule only runs when called for this assembly's file.
                if (request.RuleFileName != "FenlaRa.RulesEngine.FloridaRules.dll")
                    return;

                #region Step 1 - Ignore Rule If Not Known Customer
                // A ticket with no customer cannot be matched against history, so it passes
                // outright.
                if (request.TicketInfo.CustomerId == Guid.Empty)
                {
                    var rule = new RulePurchaseItemInformation
                    {
                        RuleStatus = RuleEvaluationStatus.Pass
                    };
                    response.PurchaseItemRules.Add(rule);
                    return;
                }

                #endregion

                //get the ruleconfiguration record with the parameters that were saved from the user interface
                using (var ctx = new FenlaRaEntities())
                {
                    #region Step 2 - Check for Exempt
                    // First throws when no customer has the pay-to id; the catch below logs it and
                    // no entry is added for this rule.
                    var customer = ctx.Customers.First(x => x.Id == request.TicketInfo.PayToId);
                    if (customer.ExemptPayLimit)
                    {
                        var rule = new RulePurchaseItemInformation
                        {
                            RuleStatus = RuleEvaluationStatus.Pass
                        };
                        response.PurchaseItemRules.Add(rule);
                        return;
                    }

                    #endregion

                    // The configured values are looked up by ruleConfigurationId, not taken from
                    // the static ParameterList, which only holds the definitions and defaults.
                    var parameterList = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId); //get the correct rule parameter settings
                    var commodityIds = new List<Guid>();
                    var commParam = parameterList.Parameters.FirstOrDefault(p => p.ParameterName == "Commodities");
                    //get list of commodities to check for
                    if (commParam != null)
                    {
                        // Each option value must parse as a Guid, or Guid.Parse throws into the
                        // catch. Without a Commodities parameter the list stays empty, and Step 4
                        // then passes the ticket.
                        commodityIds.AddRange((commParam.AvailableOptions.Select(item => Guid.Parse(item.Value))));
                    }

                    #region Step 3 - Get Parameters

                    var AmountAllowed = 0m;
                    var amtParam = parameterList.Parameters.FirstOrDefault(p => p.ParameterName == "Amount");
                    if (amtParam != null)
                    {
                        // A value that does not parse leaves AmountAllowed at 0, so any quantity
                        // above zero fails.
                        decimal.TryParse(amtParam.TextValue.Trim(), out AmountAllowed);
                    }
                    //find settings for amount of days and amount allowed to be purchased in that many days
                    //query history for purchases since the start date
                    var Days = 1;
                    var daysParam = parameterList.Parameters.FirstOrDefault(p => p.ParameterName == "Days");
                    if (daysParam != null)
                    {
                        // A failed parse sets Days to 0, not the default of 1, which gives a
                        // window starting tomorrow at midnight, so no history is counted.
                        int.TryParse(daysParam.TextValue.Trim(), out Days);
                    }

                    var multiYard = false;
                    // When MultiYard is true, history is limited to the ticket's own yard. When it
                    // is false or missing, tickets from every yard count.
                    var multiyardParam = parameterList.Parameters.FirstOrDefault(p => p.ParameterName == "MultiYard");
                    if (multiyardParam != null)
                        multiYard = multiyardParam.BoolValue;


                    var useWeight = false;
                    // Chooses which field is summed in both Step 4 and Step 5, so ticket and
                    // history totals always use the same unit.
                    var useWeightParam = parameterList.Parameters.FirstOrDefault(p => p.ParameterName == "UseWeight");
                    if (useWeightParam != null)
                        useWeight = useWeightParam.BoolValue;

                    var TotalQuantity = 0m;

                    var responseStringBuilder = new StringBuilder();
                    // The message is built before the totals are known. Example: Amount 500 and
                    // Days 3 give "Maximum Quantity Exceeded of", a line break, then "500 per 3
                    // Days For:", followed by one line per commodity added in Step 4.
                    responseStringBuilder.Append("Maximum Quantity Exceeded of \r\n" + AmountAllowed.ToString(System.Globalization.CultureInfo.InvariantCulture) + " per " + Days.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    responseStringBuilder.Append(Days > 1 ? " Days For: \r\n" : " Day For: \r\n");
                    #endregion


                    #region Step 4 - Sum Quantity of Commodities on Ticket

                    // Only line items whose commodity is in the configured list count toward the
                    // total. Line.Commodity must be set for every line item.
                    var ticketItems = request.TicketInfo.LineItems.Where(l => commodityIds.Contains(l.Commodity.Id)).ToList();

                    if (ticketItems.Any())
                    {

                        // Example: with useWeight false and matching lines of quantity 2 and 3,
                        // TotalQuantity becomes 5.
                        TotalQuantity = useWeight ? TotalQuantity + ticketItems.Sum(s => s.NetWeight) : TotalQuantity + ticketItems.Sum(s => s.Quantity);
                        // Distinct keeps each commodity's description to one line of the message,
                        // even when it appears on several line items.
                        var commList = ticketItems.Select(c => c.Commodity.Id).Distinct().ToList();
                        foreach (var id in commList)
                        {
                            responseStringBuilder.Append(
                                ctx.Commodities.First(c => c.Id == id).PrintDescription + " \r\n");
                        }

                    }
                    else
                    {
                        // Returning here skips the history query: history alone never fails the
                        // rule when the current ticket holds none of the listed commodities.
                        response.PurchaseItemRules.Add(new RulePurchaseItemInformation { RuleStatus = RuleEvaluationStatus.Pass });
                        return;
                    }
                    #endregion

                    #region Step 5 - Get Purchases for Commodity in Last x days

                    // The window starts Days - 1 days before today's midnight, and DateClosed
                    // must be strictly later. Example: on the 10th with Days = 3 the start is the
                    // 8th at 00:00, so tickets closed from just after that moment onward count.
                    var startDate = DateTime.Now.Date.AddDays(((Days - 1) * -1));

                    // Excludes void and expired tickets and the ticket being saved, so a resave is
                    // not counted twice. The history is matched on CustomerId.
                    var ticketItemList = ctx.TicketItems.Where(item => request.TicketInfo.CustomerId == item.TicketHead.CustomerId &&
                                                                            item.TicketHead.TicketStatus != (int)TicketHeaderStatus.Void &&
                                                                            item.TicketHead.TicketStatus != (int)TicketHeaderStatus.Expired &&
                                                                            item.TicketHeadId != request.TicketInfo.Id &&
                                                                            item.TicketHead.DateClosed > startDate &&
                                                                            commodityIds.Contains(item.CommodityId) &&
                                                                            (!multiYard || item.TicketHead.YardId == request.TicketInfo.YardId))
                                                                            .ToList();

                    if (ticketItemList.Any())
                    {
                        // Example: the ticket holds 5, and history items of 3 and 4 lie inside the
                        // window, so TotalQuantity becomes 12.
                        TotalQuantity = useWeight ? TotalQuantity + ticketItemList.Sum(s => s.NetWeight) : TotalQuantity + ticketItemList.Sum(s => s.Quantity);
                    }
                    #endregion



                    #region Step 6 - Create Rule Response

                    // Strictly greater: a total equal to the amount passes. Example: with
                    // AmountAllowed 12 the total of 12 passes, while 13 fails.
                    if (TotalQuantity > AmountAllowed)
                    {
                        var rule = new RulePurchaseItemInformation
                        {
                            RuleStatus = RuleEvaluationStatus.Failed,
                            RuleMessage = responseStringBuilder.ToString()
                        };

                        // One failing rule marks the whole response as failed. A pass never resets
                        // StatusLevel.
                        response.StatusLevel = RuleEvaluationStatus.Failed; //fail the entire ticket because of this rule
                        response.PurchaseItemRules.Add(rule);
                    }
                    else
                    {
                        response.PurchaseItemRules.Add(new RulePurchaseItemInformation { RuleStatus = RuleEvaluationStatus.Pass });
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller sees no entry from this
                // rule rather than an error.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex);
            }
        }

        /// <summary>
        /// Builds the definitions shown in the configuration screen. The ParameterName values
        /// Amount, Days, MultiYard, UseWeight and Commodities must match the names EvaluateRule
        /// looks up. Name and Description are not read there.
        /// </summary>
        private static ParameterList BuildParameters()
        {
            var parameterList = new ParameterList();

            var nameParameter = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "Maximum Purchase",//default value is the same as caption for this parameter
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.TextBoxItem,
                Sequence = 1
            };
            parameterList.Parameters.Add(nameParameter);

            var descriptionParameter = new ParameterInformation
            {
                Caption = "Description",
                DefaultValue = "Maximum Amount Purchased", //default value is the sameas caption for this parameter
                IsOptional = false,
                ParameterName = "Description",
                ParameterControlType = ReportParameterControlTypes.TextBoxItemMultiLine,
                Sequence = 2
            };
            parameterList.Parameters.Add(descriptionParameter);


            // EvaluateRule parses this text as a decimal, so the saved value must be numeric text.
            var amountParameter = new ParameterInformation
            {
                Caption = "Amount",
                DefaultValue = "0", //default values must be specified a string, it will be converted to the correct data type by the user interface after the correct parameter value list is loaded
                IsOptional = false,
                ParameterName = "Amount",
                ParameterControlType = ReportParameterControlTypes.TextBoxItem,
                Sequence = 4
            };
            parameterList.Parameters.Add(amountParameter);

            // EvaluateRule parses this text as an int, and its window starts Days - 1 days before
            // today's midnight.
            var daysParameter = new ParameterInformation
            {
                Caption = "Days to Look Back",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "Days",
                ParameterControlType = ReportParameterControlTypes.TextBoxItem,
                Sequence = 5
            };
            parameterList.Parameters.Add(daysParameter);

            // EvaluateRule reads only BoolValue for the check boxes. The DefaultValue text is not
            // parsed.
            var multiYardParameter = new ParameterInformation
            {
                Caption = "Enforce Accross All Yards",
                BoolValue = false,
                IsOptional = false,
                ParameterName = "MultiYard",
                DefaultValue = "EnforceAllYards",
                ParameterControlType = ReportParameterControlTypes.CheckBoxItem,
                Sequence = 6
            };
            parameterList.Parameters.Add(multiYardParameter);

            var useWeightParameter = new ParameterInformation
            {
                Caption = "Use Weight Instead of Quantity",
                BoolValue = false,
                IsOptional = false,
                ParameterName = "UseWeight",
                DefaultValue = "UseWeight",
                ParameterControlType = ReportParameterControlTypes.CheckBoxItem,
                Sequence = 7
            };
            parameterList.Parameters.Add(useWeightParameter);

            // The selected options' Value strings are what EvaluateRule parses as commodity Guids.
            var commoditiesParameter = new ParameterInformation
            {
                Caption = "Commodity",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "Commodities",
                ParameterControlType = ReportParameterControlTypes.MultiSelectGridItem,
                Sequence = 8
            };

            parameterList.Parameters.Add(commoditiesParameter);

            return parameterList;
        }
        #endregion
    }
}
