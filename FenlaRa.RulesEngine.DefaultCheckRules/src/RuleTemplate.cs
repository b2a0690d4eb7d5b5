/*
 * A rule whose metadata (identity, name, description, category, allowed and disallowed events,
 * parameter definitions) lives in static properties set once by the static constructor when the
 * type is first used. AllowedEventsValues converts AllowedEvents into int codes through
 * RuleEngineHelper and caches them. EvaluateRule queries a local computer setting and adds a
 * Success display message to the response. BuildParameters defines a Name text parameter and a
 * DisplayOn selector.
 */
namespace FenlaRa.RulesEngine.DefaultCheckRules
{
    using System;
    using System.Collections.Generic;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.MiddleTier;
    using CODE.Framework.Core.Utilities;
    using System.Linq;

    [DoesNotContainRulesAttribute]
    public class RuleTemplate
    {
        /// <summary>
        /// Backing cache for AllowedEventsValues, null until its first read.
        /// </summary>
        private static List<int> _allowedEventsValues;

        static RuleTemplate()
        {
            Id = Guid.Parse("00000000-0000-0000-0000-000000000000");
            Name = "<<Rule Name>>";
            Description = "<<Rule Description>>";
            Category = RuleCategory.MiscellaneousRuleRequirements;
            AllowedEvents = new List<RuleEventType> { RuleEventType.All };
            DisallowedEvents = new List<RuleEventType>();
            // Runs after the other metadata is set. Because AllowedEvents holds only All,
            // AllowedEventsValues later expands to every RuleEventType item.
            ParameterList = BuildParameters();
        }

        public static Guid Id
        {
            get;
            set;
        }

        public static string Name
        {
            get;
            set;
        }

        public static string Description
        {
            get;
            set;
        }

        public static RuleCategory Category
        {
            get;
            set;
        }

        public static List<RuleEventType> AllowedEvents
        {
            get;
            set;
        }

        public static List<RuleEventType> DisallowedEvents
        {
            get;
            set;
        }

        public static ParameterList ParameterList
        {
            get;
            set;
        }

        public static List<int> AllowedEventsValues
        {
            get
            {
                // Filled on first read only, so assigning AllowedEvents afterwards does not change
                // the returned list.
                if (_allowedEventsValues == null)
                {
                    _allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents);
                }
                return _allowedEventsValues;
            }
        }

        /// <summary>
        /// Adds one Success entry to response.DisplayMessageRules once the settings query
        /// completes. If anything throws, the error is logged with this rule's Name and Id, and no
        /// entry is added for the rule.
        /// </summary>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                var results = new RuleDisplayMessageInformation { RuleStatus = RuleEvaluationStatus.Success };
                using (var sde = new FenlaRaEntities())
                {
                    var enablePayment = (from setting
                                     in sde.LocalComputerSettings
                                         where setting.SettingsId == request.LocalComputerSettingId
                                         select setting.WarnNoTareWeight).FirstOrDefault();

                }

                response.DisplayMessageRules.Add(results);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Error);
                LoggingMediator.Log(ex, LogEventType.Critical);
            }

        }

        /// <summary>
        /// Builds the rule's two parameter definitions, with Sequence 1 for Name and 2 for
        /// DisplayOn. Both are required.
        /// </summary>
        private static ParameterList BuildParameters()
        {
            var result = new ParameterList();

            var nameParam = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "<<Name of Disclosure>>",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.TextValue,
                Sequence = 1
            };
            result.Parameters.Add(nameParam);

            var printOnParam = new ParameterInformation
            {
                Caption = "Display On",
                DefaultValue = "1",
                IsOptional = false,
                ParameterName = "DisplayOn",
                ParameterControlType = ReportParameterControlTypes.Selector,
                Sequence = 2
            };
            // Adds one selector option per RuleDisplayOn item, numbered from 0 in the order
            // EnumSupport returns them. Each option's value is the item's name string, unlike the
            // numeric default of "1".
            var displayOnEnumList = EnumSupport.GetEnumForBinding<RuleDisplayOn>();
            int n = 0;
            foreach (var displayOnEnum in displayOnEnumList)
            {
                printOnParam.AvailableOptions.Add(new ParameterValueInformation
                {
                    Sequence = n,
                    Value = displayOnEnum.ItemType.ToString()
                });
                n++;
            }
            result.Parameters.Add(printOnParam);

            return result;

        }
    }
}
