/*
 * Shared static helpers that rule classes call to read rule configuration and ticket data through
 * FenlaRaEntities. Each method opens and disposes its own context, so no database state carries
 * between calls. Rule classes turn their allowed event types into integer codes with
 * GetAllowedEventsValues, and GetRuleParametersAsXDoc takes those codes to filter enabled
 * configurations. Other methods decode a display-on number into flags, deserialize a stored
 * parameter list, read the conversion factor logged on a ticket against its yard's currency, and
 * load or upsert a per-ticket rule result. Failures are handled differently: the currency lookup
 * logs and rethrows, the rule-result methods log and return a failed response, and the rest let
 * exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Xml.Serialization;

namespace FenlaRa.RulesEngine.CommonRules
{
    [DoesNotContainRules]
    public static class RuleEngineHelper
    {
        public static string RuleFileName { get; set; }
       
        /// <summary>
        /// Calculates the conversion factor of the given currency and the commodity base currency at time of close.
        /// </summary>
        public static decimal GetTicketHeadCurrencyConversionFactorAtClose(Guid ticketHeadId, Guid currencyId)
        {
            // A missing ticket, yard option or log raises an error, which the catch below logs
            // and passes on to the caller.
            decimal conversionFactor = 1;

            try
            {
                using (FenlaRaEntities context = new FenlaRaEntities())
                {
                    var ticketHead = context.TicketHeads.Where(th => th.Id == ticketHeadId).FirstOrDefault();
                    
                    if (ticketHead == null)
                        throw new Exception("Unable to find Ticket Head for the given Id");

                    // Joins yards to their general options and keeps the options of the ticket's
                    // own yard; that yard's CurrencyId is the base every factor is measured
                    // against.
                    var generalOption = (from yard in context.Yards
                                     join go in context.GeneralOptions on yard.Id equals go.YardId
                                     select new
                                     {
                                         yard,
                                         go
                                     }).Where(y => y.yard.Id == ticketHead.YardId).Select(y => y.go).FirstOrDefault();

                    if (generalOption == null)
                        throw new Exception("Unable to find General Options for the given tickets yard.");
                    
                    // A currency equal to the yard's base needs no log, so the factor stays 1
                    // without reading the ticket's conversion logs.
                    if (currencyId == generalOption.CurrencyId)
                        conversionFactor = 1;
                    else
                    {
                        // In this branch currencyId differs from the base, so a log matches only
                        // when it converts from the yard's base currency to the requested one; a
                        // log in the reverse direction is not used, and with several matches the
                        // first in the collection wins.
                        var currencyLog = ticketHead.TicketHeadCurrencyConversionLogs.Where(currencyConiversionLog => currencyId == generalOption.CurrencyId ||
                                                                                        (currencyConiversionLog.BaseCurrencyId == generalOption.CurrencyId && currencyConiversionLog.ConvertedCurrencyId == currencyId)).FirstOrDefault();
                        
                        if (currencyLog == null)
                            throw new Exception("Unable to find currency conversion log for the given ticket.");
                        
                        // The stored factor is returned as recorded, with no inversion or
                        // rounding.
                        conversionFactor = currencyLog.ConversionFactor;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and passed on, so callers can tell a real factor of 1 from a
                // failed lookup.
                LoggingMediator.Log(ex, LogEventType.Error);
                throw;
            }

            return conversionFactor;
        }

        /// <summary>
        /// Pull Rule Configurations
        /// </summary>
        public static XDocument GetRuleParametersAsXDoc(Guid ruleId, string ruleName, List<int> allowedEventsValues, EvaluateRulesResponse response)
        {
            string ruleConfiguration = null;

            using (FenlaRaEntities context = new FenlaRaEntities())
            {
                // Matches enabled configurations of this rule whose event type is among
                // allowedEventsValues, so an empty list finds nothing; with several matches
                // FirstOrDefault takes one with no order applied, and only the ParameterValue text
                // is fetched.
                ruleConfiguration = context.RuleConfigurations.Where(rule => rule.RuleId == ruleId &&
                                                                              allowedEventsValues.Contains(rule.RuleEventType) &&
                                                                              rule.IsDisabled == false).Select(rule => rule.ParameterValue).FirstOrDefault();
                // Handle null return
                if (ruleConfiguration == null)
                {
                    LoggingMediator.Log("Error running Rule: " + ruleName + ", Id: " + ruleId, LogEventType.Information);
                    LoggingMediator.Log("Require Check Payment For Commodity expects to have parameters, but none were found", LogEventType.Information);
                    // Besides logging, the missing configuration is reported to the caller as a
                    // SpecialCase entry in response.PaymentRules, so response must not be null.
                    response.PaymentRules.Add(new RulePaymentInformation()
                    {
                        RuleStatus = RuleEvaluationStatus.SpecialCase,
                        RuleMessage = "Require Check Payment For Commodity expects to have parameters, but none were found"
                    });
                    // Callers must check for null before reading the settings.
                    return null;
                }
            }
            // Parsing happens after the context is disposed; malformed XML makes XDocument.Parse
            // throw, and nothing here catches it.
            var settings = XDocument.Parse(ruleConfiguration);
            
            return settings;
        }

        /// <summary>
        /// Get Allowed Events Values
        /// </summary>
        public static List<int> GetAllowedEventsValues(List<RuleEventType> allowedEvents)
        {
            // All means every event, so it expands to every RuleEventType value, itself
            // included, whatever else the list holds.
            if (allowedEvents.Contains(RuleEventType.All))
            {
                var eventTypes = new List<int>();
                // Each binding item's ItemType holds one RuleEventType value, cast to its integer
                // code below.
                var ruleEvents = EnumSupport.GetEnumForBinding<RuleEventType>();
                foreach (var ruleEvent in ruleEvents)
                {
                    eventTypes.Add((int) ruleEvent.ItemType);
                }
                return eventTypes;
            }
            
            else 
                return allowedEvents.Select(item => (int) item).ToList();
        }
     
        /// <summary>
        /// Returns the Rule Options value based on the print numeric
        /// </summary>
        public static List<RuleDisplayOn> GetPrintOnList(int printOn)
        {
            // Decodes printOn as flags worth 4 (Documents), 2 (Screen) and 1 (Weigh), largest
            // first, subtracting each one taken. For 6: 6 >= 4 adds Documents leaving 2, 2 >= 2
            // adds Screen leaving 0, so Weigh is skipped. Zero or negative gives an empty list,
            // and each value appears at most once, so 9 still gives all three.
            var result = new List<RuleDisplayOn>();
            
            if (printOn >= 4)
            {
                result.Add(RuleDisplayOn.Documents);
                printOn -= 4;
            }

            if (printOn >= 2)
            {
                result.Add(RuleDisplayOn.Screen);
                printOn -= 2;
            }

            if (printOn >= 1)
            {
                result.Add(RuleDisplayOn.Weigh);
            }

            return result;
        }
        /// <summary>
        /// Get Configured Rule Parameters
        /// </summary>
        public static ParameterList GetConfiguredRuleParameters(Guid ruleId)
        {
          // This empty list is what the caller gets when no configuration matches.
          ParameterList options = new ParameterList();
             
            using (FenlaRaEntities context = new FenlaRaEntities())
            {
                // Matches the configuration row's own Id column, whereas GetRuleParametersAsXDoc
                // matches RuleId, so the Guid passed here must be a configuration Id.
                var ruleConfiguration = context.RuleConfigurations.Where(ruleConfigurationId => ruleConfigurationId.Id == ruleId).FirstOrDefault();

                if (ruleConfiguration != null)
                {
                    XmlSerializer parameterSerializer = new XmlSerializer(typeof(ParameterList));
                    // A null ParameterValue makes StringReader throw; the XmlReader refuses DTDs,
                    // throwing on any input that has one, and resolves no external resources. None
                    // of these errors are caught here.
                    using (StringReader parameteReader = new StringReader(ruleConfiguration.ParameterValue))
                    using (XmlReader parameterXmlReader = XmlReader.Create(parameteReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        // The stored text must be XML whose root and elements XmlSerializer maps
                        // onto ParameterList, or Deserialize throws.
                        options = (ParameterList)parameterSerializer.Deserialize(parameterXmlReader);
                    }
                }
            }
            return options;

            
        }
        /// <summary>
        /// Get Rule Result By Ticket
        /// </summary>
        public static GetRuleResultByTicketResponse GetRuleResultByTicket(GetRuleResultByTicketRequest request)
        {
            try
            {
                var response = new GetRuleResultByTicketResponse();

                using (FenlaRaEntities context = new FenlaRaEntities())
                {
                    // Reads at most one result row for the ticket head; FirstOrDefault picks one
                    // if several exist.
                    var ruleResultByTicket = context.RuleResultByTickets.FirstOrDefault(x => x.TicketHeadId == request.TicketHeadId);

                    if (ruleResultByTicket != null)
                    {
                        // Copies the row's values into the response's RuleResultByTicketInfo; with
                        // no row the response goes back as constructed, so a missing result is not
                        // treated as a failure.
                        Mapper.Map(ruleResultByTicket, response.RuleResultByTicketInfo);
                    }
                }

                return response;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
                // Any error is logged and turned into Success = false with a fixed message, and
                // the exception is not rethrown.
                return new GetRuleResultByTicketResponse()
                {
                    Success = false,
                    FailureInformation = "Error Getting Rule Result"
                };
            }
        }
        /// <summary>
        /// Save Rule Result By Ticket
        /// </summary>
        public static SaveRuleResultByTicketResponse SaveRuleResultByTicket(SaveRuleResultByTicketRequest request)
        {
            try
            {
                var response = new SaveRuleResultByTicketResponse();

                using (FenlaRaEntities context = new FenlaRaEntities())
                {
                    // Looks up by the incoming TicketHeadId, so each ticket head keeps one result
                    // row: an existing row is updated, otherwise a new one is added.
                    var ruleResultByTicket = context.RuleResultByTickets.FirstOrDefault(x => x.TicketHeadId == request.RuleResultByTicketInfo.TicketHeadId);

                    if (ruleResultByTicket != null)
                    {
                        // Writes the existing row's Id into the caller's request first, so mapping
                        // the request onto the tracked row keeps the row's own key instead of the
                        // incoming Id; the caller's request object is changed as a side effect.
                        request.RuleResultByTicketInfo.Id = ruleResultByTicket.Id; 
                        Mapper.Map(request.RuleResultByTicketInfo, ruleResultByTicket);
                    }

                    else
                    {
                        var newRuleResultByTicket = new RuleResultByTicket();
                        // The new row takes whatever Id the request carries.
                        Mapper.Map(request.RuleResultByTicketInfo, newRuleResultByTicket);
                        context.RuleResultByTickets.Add(newRuleResultByTicket);
                    }
                    // One SaveChanges commits either the update or the insert.
                    context.SaveChanges();
                }

                return response;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
                // Errors are logged and returned as Success = false; by then the caller's request
                // may already hold the existing row's Id.
                return new SaveRuleResultByTicketResponse()
                {
                    Success = false,
                    FailureInformation = "Error Saving Rule Result"
                };
            }
        }
    }
}
