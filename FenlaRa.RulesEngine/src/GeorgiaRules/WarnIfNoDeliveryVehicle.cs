using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.RulesEngine.GeorgiaRules
{
    /// <summary>
    /// Each rule class exposes the same static members (Id, Name, Description, Category,
    /// AllowedEvents, DisallowedEvents, AllowedEventsValues, EvaluateRule), so keep that shape when
    /// adding or renaming members.
    /// </summary>
    [DoesNotContainRules]
    public class WarnIfNoDeliveryVehicle
    {
        private static List<int> _allowedEventsValues;

        /// <summary>
        /// Setup basic information for Rule
        /// </summary>
        static WarnIfNoDeliveryVehicle()
        {
            // Automation rule Id
            Id = new Guid("8F2DE85C-B212-446D-BFBD-1E61EE2206C4");

            // Automation rule Name
            Name = "Warn If No Delivery Vehicle";

            // Description of what the rule does
            Description = "Warn the user if no delivery vehicle is listed for ticket";

            // Category of the rule
            Category = RuleCategory.Warning;

            // Events that the rule applies to
            AllowedEvents = new List<RuleEventType>
                {
                    RuleEventType.SaveTransaction, 
                    RuleEventType.HoldTransaction,
                    RuleEventType.CheckReceived,
                };

            // An empty list means no event is explicitly excluded for this rule.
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
                // The values are computed once from AllowedEvents on first read and cached;
                // changing AllowedEvents after that first read has no effect on this list.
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
                // The result starts as Success, so if the setting is off or the ticket has a
                // vehicle, a Success entry with no message is still added to the response.
                var commodity = new RuleDisplayMessageInformation { RuleStatus = RuleEvaluationStatus.Success };
                using (var context = new FenlaRaEntities())
                {
                    // FirstOrDefault on a bool returns false when no settings row matches, so an
                    // unknown LocalComputerSettingId turns the warning off.
                    var procedureId = context.LocalComputerSettings
                                                .Where(setting => setting.SettingsId == request.LocalComputerSettingId)
                                                .Select(setting => setting.WarnNoDeliveryVehicle)
                                                .FirstOrDefault();

                    if (procedureId)
                    {
                        // Only VehicleMakeId is checked; a Guid.Empty make is what counts as "no
                        // delivery vehicle".
                        if (request.TicketInfo.VehicleMakeId == Guid.Empty)
                        {
                            commodity.RuleMessage = "No Delivery Vehicle is currently selected";
                            commodity.RuleStatus = RuleEvaluationStatus.Failed;
                        }
                    }
                }
                // Adding happens outside the using block, so the context is already disposed;
                // nothing after the query may touch it.
                response.DisplayMessageRules.Add(commodity);
            }
            catch (Exception ex)
            {
                // On any exception, including a null TicketInfo, nothing is added to
                // DisplayMessageRules, so the caller sees no result from this rule at all.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
    }
}
