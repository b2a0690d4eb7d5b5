/*
 * Static helpers that rules call to read stored configuration, each opening its own
 * FenlaRaEntities context. One method finds a ticket's currency conversion factor through the
 * general options of the ticket's yard. Two methods load a rule configuration's parameter XML, one
 * as an XDocument and one as a ParameterList. Two more convert stored values: event-type lists
 * into int codes, and a display bit mask into RuleDisplayOn values.
 */
namespace FenlaRa.RulesEngine.DefaultCheckRules
{
    using FenlaRa.MiddleTier;
    using FenlaRa.Service.Contracts.BackOffice;
    using CODE.Framework.Core.Utilities;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using System.Xml.Serialization;

    [DoesNotContainRulesAttribute]
    public static class RuleEngineHelper
    {
        /// <summary>
        /// Returns the ConversionFactor of the ticket's log from its yard's base currency to
        /// currencyId. A missing ticket, general options or log, or a database error, is logged as
        /// Critical and 1 is returned. Callers therefore cannot tell a real factor of 1 from a
        /// failed lookup.
        /// </summary>
        public static decimal GetTicketHeadCurrencyConversionFactorAtClose( Guid ticketHeadId, Guid currencyId)
        {
            decimal factor = 1;

            try
            {

                using (var sde = new FenlaRaEntities())
                {
                    var ticketHead = sde.TicketHeads.Where(th => th.Id == ticketHeadId).FirstOrDefault();

                    if (ticketHead == null)
                        throw new Exception("Unable to find Ticket Head for the given Id");

                    // The join is limited to the ticket's yard, so this takes the general
                    // options of that yard.
                    var generalOptions = sde.Yards
                        .Where(yard => yard.Id == ticketHead.YardId)
                        .Join(sde.GeneralOptions,
                        yard => yard.Id,
                        go => go.YardId,
                        (yard, go) => go).FirstOrDefault();

                    if (generalOptions == null)
                        throw new Exception("Unable to find General Options for the given tickets yard.");

                    // Only logs in the direction base currency to currencyId match. If several
                    // match, the first in the collection's order wins.
                    var currencyLog = ticketHead.TicketHeadCurrencyConversionLogs.Where(log => log.BaseCurrencyId == generalOptions.CurrencyId && log.ConvertedCurrencyId == currencyId).FirstOrDefault();

                    if (currencyLog == null)
                        throw new Exception("Unable to find currency conversion log for the given ticket.");

                    factor = currencyLog.ConversionFactor;
                }
            }
            catch (Exception ex)
            {
                // Log and return 1.0
                LoggingMediator.Log(ex, CODE.Framework.Core.Utilities.LogEventType.Critical);
            }

            return factor;
        }

        /// <summary>
        /// Loads the parameter XML of the first enabled configuration of ruleId whose event type is
        /// in allowedEventsValues, then parses it. When none exists, it logs two errors, adds an
        /// EvaluationFailed entry to response.PaymentRules and returns null, so callers must check
        /// for null.
        /// </summary>
        public static XDocument GetRuleParametersAsXDoc(Guid ruleId, string ruleName, List<int> allowedEventsValues, EvaluateRulesResponse response)
        {
            string xmlString;

            using (var sde = new FenlaRaEntities())
            {
                 xmlString = (from rule in sde.RuleConfigurations
                             where rule.RuleId == ruleId
                                 && allowedEventsValues.Contains(rule.RuleEventType)
                                 && rule.IsDisabled == false
                             select rule.ParameterValue).FirstOrDefault();

                if(xmlString == null)
                {
                    LoggingMediator.Log("Error running Rule: " + ruleName + ", Id: " + ruleId, LogEventType.Error);
                    LoggingMediator.Log("Require Check Payment For Commodity expects to have parameters, but none were found", LogEventType.Error);
                    response.PaymentRules.Add(

                        new RulePaymentInformation
                        {
                            RuleStatus = RuleEvaluationStatus.EvaluationFailed,
                            RuleMessage = "Require Check Payment For Commodity expects to have parameters, but none were found"
                        });
                    return null;
                }
            }

            // Runs after the context is disposed. Malformed XML throws XmlException out to the
            // caller, since nothing here catches it.
            return XDocument.Parse(xmlString);
        }

        /// <summary>
        /// GetAllowedEventsValues will take list of allowedEvents and convert it to a List of int.
        /// If the item ("All") exists then will return a List of int of all possible values.
        /// </summary>
        /// <param name="allowedEvents"></param>
        /// <returns></returns>
        public static List<int> GetAllowedEventsValues(List<RuleEventType> allowedEvents)
        {
            // 0 is <All> in enum RuleEventType.
            if (allowedEvents.Contains(0))
            {
                // When All is present, the other entries add nothing and the result is every item
                // EnumSupport returns for RuleEventType. Otherwise each entry is cast to its int
                // code, keeping order and duplicates.
                var allEvents = new List<int>();
                var AllEventTypes = EnumSupport.GetEnumForBinding<RuleEventType>();
                foreach (var item in AllEventTypes)
                {
                    allEvents.Add((int)item.ItemType);
                }
                return allEvents;
            }
            else
                return allowedEvents.Select(item => (int)item).ToList();

        }

        /// <summary>
        /// Decodes printOn as a bit mask, adding Ticket (4), TareWeight (2) and GradeWeight (1) in
        /// that order. For example, 5 gives Ticket then GradeWeight, and 6 gives Ticket then
        /// TareWeight. Zero or negative gives an empty list.
        /// </summary>
        public static List<RuleDisplayOn> GetPrintOnList(int printOn)
        {
            var displayOn = new List<RuleDisplayOn>();

            if (printOn >= 4)
            {
                displayOn.Add(RuleDisplayOn.Ticket);
                printOn -= 4;
            }
            if (printOn >= 2)
            {
                displayOn.Add(RuleDisplayOn.TareWeight);
                printOn -= 2;
            }
            // Higher bits are never cleared, so any value of 7 or more yields all three entries.
            // For example, 8 becomes 4 and then 2, passing every test.
            if (printOn >= 1)
            {
                displayOn.Add(RuleDisplayOn.GradeWeight);
            }

            return displayOn;
        }

        /// <summary>
        /// Get the configured rule configuration based on the rule Id
        /// </summary>
        public static ParameterList GetConfiguredRuleParameters(Guid ruleId)
        {
            // Stays empty when no configuration has this Id. Unlike GetRuleParametersAsXDoc, this
            // matches the configuration's own Id, not RuleId, and ignores the disabled flag and
            // event type.
            ParameterList colParams = new ParameterList();
            using (FenlaRaEntities se = new FenlaRaEntities())
            {
                //get serialized objects
                RuleConfiguration ruleConfig = se.RuleConfigurations.FirstOrDefault(ruleConfiguration => ruleConfiguration.Id == ruleId);
                if (ruleConfig != null)
                {
                    //deserialize the string back into the parameter list
                    XmlSerializer x = new XmlSerializer(typeof(ParameterList));
                    // A null ParameterValue makes StringReader throw, and XML that is not a
                    // ParameterList makes Deserialize throw InvalidOperationException. Neither
                    // exception is caught here.
                    using (StringReader r = new StringReader(ruleConfig.ParameterValue))
                    {
                        colParams = (ParameterList)x.Deserialize(r);
                    }
                }
            }
            return colParams;
        }


    }
}
