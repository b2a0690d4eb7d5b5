/*
 * Rule that warns when a ticket has no vehicle make recorded, declared for the delivery-vehicle
 * change, ticket close and weigh-out events. The static constructor sets its fixed identity and
 * events, and AllowedEventsValues turns those three events into integer codes via RuleEngineHelper
 * and caches them. EvaluateRule checks the requesting computer's WarnNoDeliveryVehicle setting;
 * when it is on and no make is set, it adds a Warning display message, otherwise a Success entry
 * with no message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.RulesEngine.CommonRules
{
    [DoesNotContainRules]
    public class WarnIfNoDeliveryVehicle
    {
        #region Rule Configuration

        /// <summary>
        /// Rule ID
        /// </summary>
        public static Guid Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public static string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public static string Description { get; set; }

        /// <summary>
        /// Category
        /// </summary>
        public static RuleCategory Category { get; set; }

        /// <summary>
        /// Allowed Events
        /// </summary>
        public static List<RuleEventType> AllowedEvents { get; set; }

        /// <summary>
        /// Disallowed Events
        /// </summary>
        public static List<RuleEventType> DisallowedEvents { get; set; }

        /// <summary>
        /// The allowed events values.
        /// </summary>
        private static List<int> _allowedEventsValues;
        /// <summary>
        /// Gets the allowed events values.
        /// </summary>
        public static List<int> AllowedEventsValues
        {
            get
            {
                // Cached on first read; it holds only the three listed event codes, since All is
                // not among them.
                if (_allowedEventsValues == null)
                {
                    _allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents);
                }
                return _allowedEventsValues;
            }
        }

        /// <summary>
        /// Rule Constructor
        /// </summary>
        static WarnIfNoDeliveryVehicle()
        {
            Id = Guid.Parse("8F2DE85C-B212-446D-BFBD-1E61EE2206C4");
            Name = "Warn If No Delivery Vehicle";
            Description = "Warn the user if no delivery vehicle is listed for ticket";
            Category = RuleCategory.Information;
            AllowedEvents = new List<RuleEventType> { RuleEventType.ChangeDeliveryVehicle,
                                                      RuleEventType.CloseTicket,
                                                      RuleEventType.WeighTicketOut
            };
            DisallowedEvents = new List<RuleEventType>();
        }

        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                var ruleResponse = new RuleDisplayMessageInformation()
                {
                    RuleStatus = RuleEvaluationStatus.Success
                };
                // Pull Rule Configurations
                using (FenlaRaEntities context = new FenlaRaEntities())
                {
                    // Reads the WarnNoDeliveryVehicle flag of the settings row for the requesting
                    // computer.
                    var deliveryVehicleWarning = context.LocalComputerSettings.Where(setting => setting.SettingsId == request.LocalComputerSettingId).Select(setting => setting.WarnNoDeliveryVehicle).FirstOrDefault();
                    
                    // A missing settings row or a false flag counts as off, leaving the Success
                    // entry with no message.
                    if (deliveryVehicleWarning == true) 
                    {
                      
                        // A null or empty VehicleMakeId counts as no delivery vehicle; any other
                        // make Id passes, whether or not it names an existing make.
                        if (request.TicketInfo.VehicleMakeId == null || request.TicketInfo.VehicleMakeId == Guid.Empty)
                        {
                            ruleResponse.RuleMessage = "No Delivery Vehicle is currently selected"; 
                            // Only this path moves the status from Success to Warning.
                            ruleResponse.RuleStatus = RuleEvaluationStatus.Warning;
                        }
                    }
                }
                // One entry, Warning or Success, is added per run that does not throw.
                response.DisplayMessageRules.Add(ruleResponse);
            }

            catch (Exception ex)
            {
                // A failure, for example a null TicketInfo while the setting is on, is logged with
                // the rule's name and Id and adds no entry.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
       
        #endregion
    }
}
