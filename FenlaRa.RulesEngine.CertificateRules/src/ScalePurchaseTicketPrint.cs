/*
 * Tells the rule engine whether to print a scale purchase receipt, based on the
 * LocalComputerSettings row whose SettingsId matches the request. When no exception occurs,
 * EvaluateRule adds exactly one RulePrintDocumentInformation with status Pass. Only when that row
 * exists and has printing enabled does the entry also carry the configured report id and a
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.RulesEngine.CertificateRules
{
    [DoesNotContainRules]
    public class ScalePurchaseTicketPrint
    {
        private static List<int> _allowedEventsValues;

        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }

        public static List<int> AllowedEventsValues
        {
            get
            {
                // Computed from AllowedEvents on first access and cached, so replacing
                // AllowedEvents afterwards has no effect.
                return _allowedEventsValues ?? (_allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents));
            }
        }

        static ScalePurchaseTicketPrint()
        {
            Id = Guid.Parse("6902C0DB-B7CB-4422-88EE-6C7D6C254049"); //hard coded to ensure it doesn't change during upgrades
            Name = "Scale Purchase Print Ticket";
            Description = "Print purchase receipt when ticket is closed";
            Category = RuleCategory.PrintDocument;
            AllowedEvents = new List<RuleEventType> { RuleEventType.EvaluatePurchaseTicketPrintRules, RuleEventType.EvaluateSaleTicketPrintingRules };
            DisallowedEvents = new List<RuleEventType>();
        }

        /// <summary>
        /// Takes no rule configuration id and does not check request.RuleFileName, unlike
        /// ItemAllowed.
        /// </summary>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response)
        {
            try
            {
                var ruleRequest = new RulePrintDocumentInformation
                {
                    RuleStatus = RuleEvaluationStatus.Pass
                };


                using (var ctx = new FenlaRaEntities())
                {
                    // Projects only the print flag and the report id. FirstOrDefault yields null
                    // when no settings row matches, which leaves the entry without a ReportId or
                    // message.
                    var settingForProfile = ctx.LocalComputerSettings
                                                    .Where(setting => setting.SettingsId == request.LocalComputerSettingId)
                                                    .Select(setting => new
                                                    {
                                                        isEnabledForProfile = setting.ScalePurchaseTicketIsPrint,
                                                        reportId = setting.ScalePurchaseTicketReportId
                                                    })
                                                    .FirstOrDefault();

                    if (settingForProfile != null)
                    {
                        if(settingForProfile.isEnabledForProfile)
                        {
                            // A missing report id becomes Guid.Empty, so printing can be enabled
                            // while no specific report is named.
                            ruleRequest.ReportId = settingForProfile.reportId == null ? Guid.Empty : settingForProfile.reportId.Value;
                            ruleRequest.RuleMessage = Name + " printing";
                        }
                    }
                }

                // Added whether or not printing is enabled; an exception before this line is
                // logged and nothing is added.
                response.PrintDocumentRules.Add(ruleRequest);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id,
                                    LogEventType.Debug);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
    }
}
