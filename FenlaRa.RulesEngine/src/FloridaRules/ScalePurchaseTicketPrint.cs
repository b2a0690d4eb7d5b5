using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using System.Linq;
using System.Linq.Expressions;


namespace FenlaRa.RulesEngine.FloridaRules
{
    /// <summary>
    /// Same static member shape as the other rules, but EvaluateRule takes no ruleConfigurationId.
    /// </summary>
    [DoesNotContainRules]
    public class ScalePurchaseTicketPrint
    {
        /// <summary>
        /// Cached on the first read of AllowedEventsValues.
        /// </summary>
        private static List<int> _allowedEventsValues;

        /// <summary>
        /// Setup basic information for Rule
        /// </summary>
        static ScalePurchaseTicketPrint()
        {
            // Automation rule Id
            Id = new Guid("6902C0DB-B7CB-4422-88EE-6C7D6C254049");

            // Automation rule Name
            Name = "Scale Purchase Print Ticket";

            // Description of what the rule does
            Description = "Print purchase receipt when ticket is closed";

            // Category of the rule
            Category = RuleCategory.PrintDocument;

            // Events that the rule applies to
            AllowedEvents = new List<RuleEventType>
                {
                    RuleEventType.CashReceived, 
                    RuleEventType.SaveTransaction
                };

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
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response)
        {
            try
            {
                // The default result has no ReportId or message, and it is still added when
                // printing is disabled or no settings row exists.
                var purchaseTicketResult = new RulePrintDocumentInformation { RuleStatus = RuleEvaluationStatus.Success };
                using (var context = new FenlaRaEntities())
                {
                    var firstResult =
                        context.LocalComputerSettings
                            .Where(setting => setting.SettingsId == request.LocalComputerSettingId)
                            .Select(setting => new { isEnabledForProfile = setting.ScalePurchaseTicketIsPrint, reportId = setting.ScalePurchaseTicketReportId })
                            .FirstOrDefault();

                    if (firstResult != null)
                    {
                        if (firstResult.isEnabledForProfile)
                        {
                            // A null report id becomes Guid.Empty while the rule still reports
                            // that it is printing, so the consumer has to handle an empty report
                            // id.
                            purchaseTicketResult.ReportId = firstResult.reportId != null ? firstResult.reportId.Value : Guid.Empty;
                            purchaseTicketResult.RuleMessage = Name + " printing";
                        }
                    }
                }
                response.PrintDocumentRules.Add(purchaseTicketResult);
            }
            catch (Exception ex)
            {
                // On failure nothing is added to PrintDocumentRules, so no print request comes
                // from this rule.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
    }
}
