using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.RulesEngine.GeorgiaRules
{
    /// <summary>
    /// Same static member shape as the other rules; only the Id, events and evaluation differ.
    /// </summary>
    [DoesNotContainRules]
    public class WarnIfNoTareWeight
    {
        /// <summary>
        /// Filled lazily by AllowedEventsValues and then never recomputed.
        /// </summary>
        private static List<int> _allowedEventsValues;

        /// <summary>
        /// Setup basic information for Rule
        /// </summary>
        static WarnIfNoTareWeight()
        {
            // Automation rule Id
            Id = new Guid("B9F6D699-4351-4CE5-9204-6FDECC89898F");

            // Automation rule Name
            Name = "Warn If No Tare Weight";

            // Description of what the rule does
            Description = "Warn when closing a ticket if there are any Commodities with Zero tare weight";

            // Category of the rule
            Category = RuleCategory.Warning;

            // Events that the rule applies to
            AllowedEvents = new List<RuleEventType> { RuleEventType.CloseTransaction };

            DisallowedEvents = new List<RuleEventType>
                {
                };
        }

        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }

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
                // Starts as Success with no message, so when the setting is off or all tare
                // weights are nonzero the response still carries a Success entry.
                var ruleResult = new RuleDisplayMessageInformation { RuleStatus = RuleEvaluationStatus.Success };
                var warnNoTareWeight = false;
                using (var context = new FenlaRaEntities())
                {
                    // A missing settings row yields false, which skips the check entirely.
                    warnNoTareWeight = context.LocalComputerSettings
                                                .Where(setting => setting.SettingsId == request.LocalComputerSettingId)
                                                .Select(setting => setting.WarnNoTareWeight)
                                                .FirstOrDefault();
                }
                if (warnNoTareWeight)
                {
                    // only validate if local computer has selected the setting
                    var emptyTareWeightItems = request.TicketInfo.LineItems.Where(l => l.TareWeight == 0).ToList();
                    // One line per zero-tare item, each ending in CRLF; two such items give a
                    // two-line message, and the text keeps a trailing line break.
                    foreach (var item in emptyTareWeightItems)
                    {
                        // RuleMessage begins as null, and concatenating onto null gives just the
                        // appended text, so the first line has no leading blank.
                        ruleResult.RuleMessage += "Zero tare weight on commodity " + item.PrintDescription + "\r\n";
                    }
                    // If any items were found
                    if (emptyTareWeightItems.Any()) ruleResult.RuleStatus = RuleEvaluationStatus.Failed;
                }
                // Any exception, such as a null LineItems, is only logged, and nothing is added
                // for this rule.
                response.DisplayMessageRules.Add(ruleResult);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
    }
}
