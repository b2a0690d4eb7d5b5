/*
 * Rule class whose static constructor fills shared static metadata (identity, category, events)
 * and builds its parameter list once per application domain, when the class is first used.
 * AllowedEventsValues turns AllowedEvents into integer codes through RuleEngineHelper on first
 * read and caches them. EvaluateRule reads a tare-weight warning setting for the requesting
 * computer and adds a Success display-message entry to the response; errors are logged and leave
 * the response without an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts;

namespace FenlaRa.RulesEngine.CommonRules
{
    [DoesNotContainRules]
    public class RuleTemplate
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
        /// Parameter List
        /// </summary>
        public static ParameterList ParameterList { get; set; }
        /// <summary>
        /// The allowed events values.
        /// </summary>
        private static List<int> _allowedEventsValues;
        /// <summary>
        /// Computed on first read and cached, so changing AllowedEvents afterwards does not change
        /// the codes; with All in AllowedEvents the cache holds every RuleEventType code.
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
        /// Rule Constructor
        /// </summary>
        static RuleTemplate()
        {
            Id = Guid.Parse("00000000-0000-0000-0000-000000000000");
            Name = "<<Rule Name>>";
            Description = "<<Rule Description>>";
            Category = RuleCategory.Information;
            // All makes the rule apply to every event type, as GetAllowedEventsValues
            // expands it.
            AllowedEvents = new List<RuleEventType> { RuleEventType.All };
            DisallowedEvents = new List<RuleEventType>();
            // The parameter list is built here once and shared by every use of the class.
            ParameterList = BuildParameters();
        }

        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                // Starts as Success with no message.
                var ruleResponse = new RuleDisplayMessageInformation()
                {
                    RuleStatus = RuleEvaluationStatus.Success
                };
                // Pull Rule Configurations
                using (FenlaRaEntities context = new FenlaRaEntities())
                {
                    // Reads the WarnNoTareWeight flag of the settings row for the requesting
                    // computer; with no such row FirstOrDefault gives the default, which the ==
                    // true test treats as off.
                    var generalWarnTareWeight = context.LocalComputerSettings.Where(setting => setting.SettingsId == request.LocalComputerSettingId).Select(setting => setting.WarnNoTareWeight).FirstOrDefault();

                    if (generalWarnTareWeight == true)
                    {
                        
                    }
                }
                // The entry is added after the context is disposed, so it is added only when the
                // query did not throw.
                response.DisplayMessageRules.Add(ruleResponse);
            }

            catch (Exception ex)
            {
                // On error the rule's name and Id are logged before the exception itself, and no
                // entry is added to the response.
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }
        /// <summary>
        /// Build Paramters form Rule
        /// </summary>
        private static ParameterList BuildParameters()
        {
            // Builds two required parameters, a Name text box and a Display On drop-down, ordered
            // by Sequence 1 and 2.
            ParameterList returnValue = new ParameterList();
            // Ask Normally: Name
            var nameRequest = new ParameterInformation()
            {
                Caption = "Name",
                DefaultValue = "<<Name of Disclosure>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.TextBox,
                Sequence = 1
            };
            returnValue.Parameters.Add(nameRequest);

            // Ask Normally: Display On
            var displayOnParameter = new ParameterInformation()
            {
                Caption = "Display On",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "DisplayOn",
                ParameterControlType = ReportParameterControlTypes.DropDown,
                Sequence = 2
            };
            // Adds one drop-down option per RuleDisplayOn value, numbered from 0 in binding order,
            // each holding the enum value's name as text.
            var options = EnumSupport.GetEnumForBinding<RuleDisplayOn>();
            var sequence = 0;
            foreach (var option in options)
            {
                displayOnParameter.AvailableOptions.Add(new ParameterValueInformation() { Sequence = sequence, Value = option.ItemType.ToString() });
                sequence++;
            }
            returnValue.Parameters.Add(displayOnParameter);

            return returnValue;
        }
        #endregion

        #region Rule Execution Logic


        #endregion
    }

}
