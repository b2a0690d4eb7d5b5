using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.RulesEngine.CommonRules;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.RulesEngine.FloridaRules
{
    /// <summary>
    /// Simple rule that puts a disclosure on the printed output
    /// </summary>
    public class Disclosure
    {
        /// <summary>
        /// Computed once on first read of AllowedEventsValues.
        /// </summary>
        private static List<int> _allowedEventsValues;

        static Disclosure()
        {
            // Automation rule Id
            Id = new Guid("41F06786-908C-4FCB-9105-0EA1E066286D");

            // Automation rule Name
            Name = "Disclosure";

            // Description of what the rule does
            Description = "Disclosure message to be included on the printed receipt, signature pad, screen (or combination of)";

            // Category of the rule
            Category = RuleCategory.Disclosure;

            // Events that the rule applies to
            AllowedEvents = new List<RuleEventType>
                {
                    RuleEventType.CashReceived, 
                    RuleEventType.SaveTransaction
                };

            DisallowedEvents = new List<RuleEventType>
                {
                };

            // The parameter definitions are built once per process when the type is first used.
            ParameterList = BuildParameters();
        }

        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }

        /// <summary>
        /// Property for safe getter for allowable events values
        /// </summary>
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

        /// <summary>
        /// The rules evaluation method for the rule
        /// </summary>
        /// <param name="request">Request with all the details needed to evaluate the rule</param>
        /// <param name="response">Response for the rule, should be filled with the information needed by the front end</param>
        /// <param name="ruleConfigurationId">Id of the rule that is being evaluated</param>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                var result = new RulePrintDocumentInformation { RuleStatus = RuleEvaluationStatus.Success };
                var config = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);

                #region Apply Commodities/Any Commodity rule

                // When no AllowedCommodities parameter is configured, the rule applies to every
                // ticket.
                var applyRuleToAllCommodities = true;
                var allCommodities = config.Parameters.FirstOrDefault(p => p.ParameterName == "AllCommodities");
                if (allCommodities != null)
                {
                    applyRuleToAllCommodities = allCommodities.BoolValue;
                }
                if (!applyRuleToAllCommodities)
                {
                    // check to see that a configured commodity is on the ticket
                    List<System.Guid> commodidityIds = new List<Guid>();
                    var commodities = config.Parameters.FirstOrDefault(p => p.ParameterName == "Commodities");
                    if (commodities != null)
                    {
                        // Only checked options count as selected commodities; a checked Value that
                        // is not a Guid throws and lands in the catch, so
                        // no result is added.
                        commodidityIds.AddRange(commodities.AvailableOptions.Where(o => o.BoolValue == true).Select(item => Guid.Parse(item.Value)));
                    }

                    // A null ticket gives a count of zero, so with a commodity filter and no
                    // ticket the rule returns early with an empty Success result.
                    var count = request.TicketInfo == null ? 0 : request.TicketInfo.LineItems.Where(line => commodidityIds.Contains(line.Commodity.Id)).Count();
                    if (count < 1)
                    {
                        // just continue, rule is not applicable to this ticket
                        response.PrintDocumentRules.Add(result);
                        // Returns before the message and display targets are set, so PrintOn stays
                        // empty for tickets without a configured commodity.
                        return;
                    }
                }
                #endregion

                // RuleMessage holds the content to display on the printed ticket and signature pad
                // Replace generic items
                var message = config.Parameters.FirstOrDefault(p => p.ParameterName == "Description");
                // Without a Description parameter, RuleMessage stays unset, but the display
                // targets are still applied.
                if (message != null)
                {
                    result.RuleMessage = message.TextValue;

                    // Placeholders are replaced only when a ticket is present; otherwise the text
                    // keeps the literal <<ImmediateCash>> and <<ImmediateCheckByMail>> markers.
                    if (request.TicketInfo != null)
                    {
                        var ruleResult = RuleEngineHelper.GetRuleResultByTicket(new GetRuleResultByTicketRequest
                            {
                                TicketHeadId = request.TicketInfo.Id
                            });
                        // The invariant culture keeps the amount format the same on every machine,
                        // for example 12.5 rather than 12,5.
                        result.RuleMessage = result.RuleMessage.Replace("<<ImmediateCash>>", ruleResult.RuleResultByTicketInfo.ImmediateCash.ToString(CultureInfo.InvariantCulture));
                        result.RuleMessage = result.RuleMessage.Replace("<<ImmediateCheckByMail>>", ruleResult.RuleResultByTicketInfo.ImmediateCheckByMail.ToString(CultureInfo.InvariantCulture));
                    }
                }

                // Set where text should be applied
                var displayOn = config.Parameters.FirstOrDefault(p => p.ParameterName == "DisplayOn");
                if (displayOn != null)
                {
                    var displayTypes = EnumSupport.GetEnumForBinding<RuleDisplayOn>();
                    // An option is matched to an enum entry by comparing its Value with the
                    // entry's Display text, and only checked options count.
                    foreach (var item in displayTypes)
                    {
                        foreach (var option in displayOn.AvailableOptions.Where(o => o.BoolValue == true))
                        {
                            if (item.Display == option.Value) result.PrintOn.Add(item.ItemType);
                        }
                    }
                }

                response.PrintDocumentRules.Add(result);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }

        /// <summary>
        /// Stores the values that appear in the rule configuration window
        /// </summary>
        /// <returns>List of parameters to display on rule setup window</returns>
        private static ParameterList BuildParameters()
        {
            // Sequence sets the order of fields in the rule setup window.
            var result = new ParameterList();
            var name = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "<<Name of Disclosure>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.TextBox,
                Sequence = 1
            };
            result.Parameters.Add(name);

            var description = new ParameterInformation
            {

                Caption = "Disclosure \r\nAvailable Substitutes: \r\n<<ImmediateCash>>\r\n<<ImmediateCheckByMail>>",
                DefaultValue = "<<Body of Disclosure>>",
                IsOptional = false,
                ParameterName = "Description",
                ParameterControlType = ReportParameterControlTypes.MultiLineText,
                Sequence = 2
            };
            result.Parameters.Add(description);

            // Its empty default leaves AllowedCommodities without a true value until someone
            // checks it; evaluation treats a missing parameter as true.
            var anyCommodity = new ParameterInformation
            {
                Caption = "All Commodities",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "AllCommodities",
                ParameterControlType = ReportParameterControlTypes.CheckBox,
                Sequence = 3
            };
            result.Parameters.Add(anyCommodity);

            // Shares Sequence 3 with AllCommodities, so their relative order in the window depends
            // on how equal sequences are sorted.
            var commodities = new ParameterInformation
            {
                Caption = "Commodity",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "Commodities",
                ParameterControlType = ReportParameterControlTypes.GridList,
                Sequence = 3
            };
            result.Parameters.Add(commodities);

            var displayOn = new ParameterInformation
            {
                Caption = "Display On",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "DisplayOn",
                ParameterControlType = ReportParameterControlTypes.CheckBoxList,
                Sequence = 4,
            };

            // Options are stored with ItemType.ToString() as their Value, while evaluation matches
            // Value against Display, so the two must produce the same text for a checked box to
            // take effect.
            var displayTypes = EnumSupport.GetEnumForBinding<RuleDisplayOn>();
            var iOption = 0;
            foreach (var item in displayTypes)
            {
                displayOn.AvailableOptions.Add(new ParameterValueInformation { Sequence = iOption, Value = item.ItemType.ToString() });
                ++iOption;
            }
            result.Parameters.Add(displayOn);

            return result;
        }
    }
}
