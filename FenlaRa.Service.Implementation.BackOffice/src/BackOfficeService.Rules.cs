/*
 * Administers and runs business rules. Rule classes are found by reflection in a fixed set of
 * assemblies and turned into catalog entries. RuleConfigurations rows in the entity context bind a
 * rule to an event, with a sequence, a category, a disabled flag and XML parameters. Every public
 * operation except the two ticket calls runs its work through Run, which supplies the context and
 * turns exceptions into failed responses. Reads join configurations to catalog entries by rule Id,
 * and saves commit only when BypassSave is false, so a caller sharing its context can commit
 * later. EvaluateRules invokes each matching rule's static EvaluateRule method in Sequence order.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using FenlaRa.RulesEngine.CommonRules;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Rules
        public GetRuleEventsResponse GetRuleEvents(GetRuleEventsRequest request)
        {
            return Run(request, context =>
            {
                // Starts from every RuleEventType except All, which serves as a wildcard in stored
                // configurations rather than as a listed event; with a RuleId the list is narrowed
                // to the events the rule accepts.
                var events = EnumSupport.GetEnumForBinding<RuleEventType>().Select(e => e.ItemType).Where(e => e != RuleEventType.All).ToList();
                if (request.RuleId != null)
                {
                    // RuleFileName restricts the catalog search, so a rule that lives in another
                    // file is answered as not found.
                    var rule = RulesCatalog(request.RuleFileName).FirstOrDefault(r => r.Id == request.RuleId.Value);
                    if (rule == null) return new GetRuleEventsResponse { FailureInformation = "Rule not found" };
                    events = events.Where(e => RulesAllowsEvent(rule, e)).ToList();
                }
                var response = new GetRuleEventsResponse { Success = true };
                response.RuleEvents.AddRange(events.Select(e => new RuleEventQuickInformation { RuleEventType = e, Description = e.GetDescription() }));
                return response;
            });
        }

        public GetRuleEventResponse GetRuleEvent(GetRuleEventRequest request)
        {
            return Run(request, context =>
            {
                var rules = RulesCatalog(request.RuleFileName);
                var eventValue = (int)request.RuleEventType;
                var response = new GetRuleEventResponse { Success = true };
                response.RuleEvent.RuleEventType = request.RuleEventType;
                response.RuleEvent.Description = request.RuleEventType.GetDescription();
                // Only rows stored under exactly this event are listed, not rows stored under All.
                // ToList runs the query first, so the catalog lookup below happens in memory.
                foreach (var configuration in context.RuleConfigurations.Where(c => c.RuleEventType == eventValue).OrderBy(c => c.Sequence).ToList())
                {
                    var rule = rules.FirstOrDefault(r => r.Id == configuration.RuleId);
                    // A configuration whose rule is missing from the catalog, which may be
                    // filtered by file, is left out instead of failing the request.
                    if (rule == null) continue;
                    response.RuleEvent.AssociatedRules.Add(new RuleEventAssociatedRuleInformation
                    {
                        Id = configuration.Id, RuleId = rule.Id, RuleName = rule.Name, RuleDescription = rule.Description, ParameterValue = configuration.ParameterValue,
                        Sequence = configuration.Sequence, IsDisabled = configuration.IsDisabled, Category = (RuleCategory)configuration.RuleCategory
                    });
                }
                return response;
            });
        }

        public SaveRuleEventResponse SaveRuleEvent(SaveRuleEventRequest request)
        {
            return Run(request, context =>
            {
                var eventValue = (int)request.RuleEventType;
                // Reconciles one event: rows whose rule is absent from RulesToSave are removed,
                // and each requested rule updates its row or gets a new one. A rule listed twice
                // updates the same existing row twice, so the last values win; if it had no row,
                // each listing adds a new row.
                var existing = context.RuleConfigurations.Where(c => c.RuleEventType == eventValue).ToList();
                foreach (var configuration in existing.Where(c => request.RulesToSave.All(r => r.RuleId != c.RuleId)))
                    context.RuleConfigurations.Remove(configuration);
                // The whole catalog is used, so a new row takes its category and default
                // parameters from the rule whichever file holds it.
                var rules = RulesCatalog(null);
                foreach (var rule in request.RulesToSave)
                {
                    var configuration = existing.FirstOrDefault(c => c.RuleId == rule.RuleId);
                    RulesConfigure(context, rules, configuration, rule.RuleId, eventValue, rule.ParameterValue, rule.Sequence, rule.IsDisabled);
                }
                // With BypassSave the changes stay pending in the context, which matters when Run
                // used a context handed in through the request.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveRuleEventResponse { Success = true };
            });
        }

        public GetRulesResponse GetRules(GetRulesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetRulesResponse { Success = true };
                foreach (var rule in RulesCatalog(request.RuleFileName))
                {
                    // All in the request means no event filter. Id and RuleId both carry the
                    // rule's own Id here, whereas GetConfiguredRulesByCategory puts the
                    // configuration's Id in Id.
                    if (request.RuleEventType != RuleEventType.All && !RulesAllowsEvent(rule, request.RuleEventType)) continue;
                    response.Rules.Add(new RuleQuickInformation { Id = rule.Id, RuleId = rule.Id, Name = rule.Name, Description = rule.Description, Category = rule.Category });
                }
                return response;
            });
        }

        public GetRuleResponse GetRule(GetRuleRequest request)
        {
            return Run(request, context =>
            {
                var rule = RulesCatalog(request.RuleFileName).FirstOrDefault(r => r.Id == request.RuleId);
                if (rule == null) return new GetRuleResponse { FailureInformation = "Rule not found" };
                var response = new GetRuleResponse { Success = true };
                response.Rule = new RuleInformation
                {
                    Id = rule.Id, Name = rule.Name, Description = rule.Description, Category = rule.Category, ParameterList = rule.ParameterList,
                    AllowedEvents = rule.AllowedEvents.ToList(), DisallowedEvents = rule.DisallowedEvents.ToList()
                };
                // Lists every configuration of the rule across events, including rows stored under
                // All and disabled rows, ordered by Sequence; the stored int is cast back to
                // RuleEventType for its description.
                foreach (var configuration in context.RuleConfigurations.Where(c => c.RuleId == rule.Id).OrderBy(c => c.Sequence).ToList())
                    response.Rule.AssociatedEvents.Add(new RuleAssociatedEventInformation
                    {
                        Id = configuration.Id, RuleEventType = (RuleEventType)configuration.RuleEventType, Description = ((RuleEventType)configuration.RuleEventType).GetDescription(),
                        ParameterValue = configuration.ParameterValue, Sequence = configuration.Sequence, IsDisabled = configuration.IsDisabled
                    });
                return response;
            });
        }

        public SaveRuleResponse SaveRule(SaveRuleRequest request)
        {
            return Run(request, context =>
            {
                var existing = context.RuleConfigurations.Where(c => c.RuleId == request.RuleId).ToList();
                // Same reconciliation as SaveRuleEvent, keyed by event instead of by rule: rows
                // for events missing from EventsToSave are deleted. The event is compared as an
                // int because the entity stores it that way.
                foreach (var configuration in existing.Where(c => request.EventsToSave.All(e => (int)e.RuleEventType != c.RuleEventType)))
                    context.RuleConfigurations.Remove(configuration);
                var rules = RulesCatalog(null);
                foreach (var ruleEvent in request.EventsToSave)
                {
                    var configuration = existing.FirstOrDefault(c => c.RuleEventType == (int)ruleEvent.RuleEventType);
                    RulesConfigure(context, rules, configuration, request.RuleId, (int)ruleEvent.RuleEventType, ruleEvent.ParameterValue, ruleEvent.Sequence, ruleEvent.IsDisabled);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveRuleResponse { Success = true };
            });
        }

        public EvaluateRulesResponse EvaluateRules(EvaluateRulesRequest request)
        {
            return Run(request, context =>
            {
                // Success is set before the rules run, so a rule that fails the response keeps it failed.
                var response = new EvaluateRulesResponse { Success = true };
                // A configuration whose rule is outside the requested file has no catalog entry
                // and is skipped by the null check below.
                var rules = RulesCatalog(request.RuleFileName);
                var eventValue = (int)request.EventType;
                var allEvents = (int)RuleEventType.All;
                // A rule configured for the event, or for all events (then only on the events the rule allows).
                var configurations = context.RuleConfigurations.Where(c => (c.RuleEventType == eventValue || c.RuleEventType == allEvents) && !c.IsDisabled).OrderBy(c => c.Sequence).ToList();
                foreach (var configuration in configurations)
                {
                    var rule = rules.FirstOrDefault(r => r.Id == configuration.RuleId);
                    if (rule == null) continue;
                    // Example: a rule configured under All and evaluated for event X runs only if
                    // its AllowedEvents holds All or X and its DisallowedEvents lacks X. When the
                    // request itself is for All, every All row runs without this check.
                    if (configuration.RuleEventType == allEvents && request.EventType != RuleEventType.All && !RulesAllowsEvent(rule, request.EventType)) continue;
                    // RulesFound counts only the rules actually invoked, after both skips.
                    response.RulesFound++;
                    // The static EvaluateRule is called with a null target and writes its results
                    // into the shared response. An exception it throws arrives wrapped in
                    // TargetInvocationException, and Run then replaces the whole response,
                    // discarding the results of earlier rules.
                    rule.Evaluate.Invoke(null, new object[] { request, response, configuration.Id });
                }
                // Derived after the loop from the four result lists the rules fill; for example,
                // one failed payment rule and two failed message rules give 3.
                response.RulesFailed = response.PaymentRules.Count(r => r.RuleStatus == RuleEvaluationStatus.Failed) +
                                       response.PrintDocumentRules.Count(r => r.RuleStatus == RuleEvaluationStatus.Failed) +
                                       response.DisplayMessageRules.Count(r => r.RuleStatus == RuleEvaluationStatus.Failed) +
                                       response.PurchaseItemRules.Count(r => r.RuleStatus == RuleEvaluationStatus.Failed);
                return response;
            });
        }

        public GetConfiguredRulesByCategoryResponse GetConfiguredRulesByCategory(GetConfiguredRulesByCategoryRequest request)
        {
            return Run(request, context =>
            {
                var rules = RulesCatalog(null);
                var category = (int)request.Category;
                var response = new GetConfiguredRulesByCategoryResponse { Success = true };
                // Unlike the event-based reads, rows whose rule is missing from the catalog still
                // appear, with an empty name and description. Here Id is the configuration's Id
                // and RuleId is the rule's.
                foreach (var configuration in context.RuleConfigurations.Where(c => c.RuleCategory == category).OrderBy(c => c.Sequence).ToList())
                {
                    var rule = rules.FirstOrDefault(r => r.Id == configuration.RuleId);
                    response.Rules.Add(new RuleQuickInformation
                    {
                        Id = configuration.Id, RuleId = configuration.RuleId, Name = rule == null ? string.Empty : rule.Name, Description = rule == null ? string.Empty : rule.Description,
                        Category = request.Category, Sequence = configuration.Sequence
                    });
                }
                return response;
            });
        }

        public GetConfiguredRuleResponse GetConfiguredRule(GetConfiguredRuleRequest request)
        {
            return Run(request, context =>
            {
                var configuration = context.RuleConfigurations.FirstOrDefault(c => c.Id == request.RuleConfigurationId);
                if (configuration == null) return new GetConfiguredRuleResponse { FailureInformation = "Configured rule not found" };
                var response = new GetConfiguredRuleResponse
                {
                    Success = true, RuleId = configuration.RuleId, RuleConfigurationId = configuration.Id, Sequence = configuration.Sequence, IsDisabled = configuration.IsDisabled,
                    RuleCategory = (RuleCategory)configuration.RuleCategory, RuleEventType = (RuleEventType)configuration.RuleEventType,
                    ParameterList = RulesParameterList(configuration.ParameterValue)
                };
                // Option values of three control types are read as Guids to load what they refer
                // to: MultiDropDownList gives commodities, DropDownButtonList gives yards and
                // MultiCertificateType gives certificate types.
                var commodityIds = RulesOptionIds(response.ParameterList, ReportParameterControlTypes.MultiDropDownList);
                foreach (var commodity in context.Commodities.Where(c => commodityIds.Contains(c.Id)).ToList())
                {
                    var item = new CommodityListInformation();
                    Mapper.Map(commodity, item);
                    // Colors left empty by the mapping fall back to white foreground on black
                    // background.
                    if (string.IsNullOrEmpty(item.ForegroundColor)) item.ForegroundColor = "#FFFFFF";
                    if (string.IsNullOrEmpty(item.BackgroundColor)) item.BackgroundColor = "#000000";
                    // One query per commodity; the name is empty when no yard matches.
                    item.YardName = context.Yards.Where(y => y.Id == commodity.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                    response.CommodityList.Add(item);
                }
                var yardIds = RulesOptionIds(response.ParameterList, ReportParameterControlTypes.DropDownButtonList);
                foreach (var yard in context.Yards.Where(y => yardIds.Contains(y.Id)).ToList())
                {
                    var item = new YardListInformation();
                    Mapper.Map(yard, item);
                    response.YardList.Add(item);
                }
                var typeIds = RulesOptionIds(response.ParameterList, ReportParameterControlTypes.MultiCertificateType);
                foreach (var type in context.CertificateTypes.Where(t => typeIds.Contains(t.Id)).ToList())
                {
                    var item = new CertificateTypeListInformation();
                    Mapper.Map(type, item);
                    response.CertificateTypeList.Add(item);
                }
                return response;
            });
        }

        public GetRuleDefaultParametersResponse GetRuleDefaultParameters(GetRuleDefaultParametersRequest request)
        {
            return Run(request, context =>
            {
                // These are the rule class's own defaults, the same list RulesConfigure serializes
                // for a new row when no parameters are given.
                var rule = RulesCatalog(request.RuleFileName).FirstOrDefault(r => r.Id == request.RuleId);
                if (rule == null) return new GetRuleDefaultParametersResponse { FailureInformation = "Rule not found" };
                return new GetRuleDefaultParametersResponse { Success = true, ParameterList = rule.ParameterList };
            });
        }

        public SaveConfiguredRuleResponse SaveConfiguredRule(SaveConfiguredRuleRequest request)
        {
            return Run(request, context =>
            {
                var configuration = context.RuleConfigurations.FirstOrDefault(c => c.Id == request.RuleConfigurationId);
                if (configuration == null)
                {
                    // An unknown Id creates the row, keeping the requested Id, or making a new one
                    // when it is Guid.Empty. Unlike RulesConfigure, the category comes from the
                    // request, and the parameters are always replaced; a null list is stored as an
                    // empty one.
                    configuration = new RuleConfiguration { Id = request.RuleConfigurationId == Guid.Empty ? Guid.NewGuid() : request.RuleConfigurationId };
                    context.RuleConfigurations.Add(configuration);
                }
                configuration.RuleId = request.RuleId;
                configuration.RuleEventType = (int)request.RuleEventType;
                configuration.RuleCategory = (int)request.RuleCategory;
                configuration.Sequence = request.Sequence;
                configuration.IsDisabled = request.IsDisabled;
                configuration.ParameterValue = RulesParameterXml(request.ParameterList);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveConfiguredRuleResponse { Success = true };
            });
        }

        public SaveCongfiguredRuleSequenceResponse SaveCongfiguredRuleSequence(SaveCongfiguredRuleSequenceRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Rules.Select(r => r.Id).ToList();
                // Only Sequence changes. Ids that match no configuration are ignored, and for a
                // repeated Id the last listing wins.
                var configurations = context.RuleConfigurations.Where(c => ids.Contains(c.Id)).ToList();
                foreach (var rule in request.Rules)
                {
                    var configuration = configurations.FirstOrDefault(c => c.Id == rule.Id);
                    if (configuration != null) configuration.Sequence = rule.Sequence;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCongfiguredRuleSequenceResponse { Success = true };
            });
        }

        public DeleteRuleResponse DeleteRule(DeleteRuleRequest request)
        {
            return Run(request, context =>
            {
                // Removes one configuration row by its own Id; the rule class and the rule's other
                // configurations are untouched.
                var configuration = context.RuleConfigurations.FirstOrDefault(c => c.Id == request.RuleConfigurationId);
                if (configuration == null) return new DeleteRuleResponse { FailureInformation = "Configured rule not found" };
                context.RuleConfigurations.Remove(configuration);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteRuleResponse { Success = true };
            });
        }

        public GetRulesFilesResponse GetRulesFiles(GetRulesFilesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetRulesFilesResponse { Success = true };
                // Names come from catalog entries, so only files that hold at least one rule
                // appear, once each and sorted. A FileInfo is built under the base directory
                // whether or not the file exists there.
                foreach (var fileName in RulesCatalog(null).Select(r => r.FileName).Distinct().OrderBy(f => f))
                    response.Files.Add(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName)));
                return response;
            });
        }

        public GetRuleResultByTicketResponse GetRuleResultByTicket(GetRuleResultByTicketRequest reqeust)
        {
            // Bypasses Run: RuleEngineHelper builds the response, and an exception here is not
            // caught by this method. Success is set only when no FailureInformation was reported.
            var response = RuleEngineHelper.GetRuleResultByTicket(reqeust);
            if (string.IsNullOrEmpty(response.FailureInformation)) response.Success = true;
            return response;
        }

        public SaveRuleResultByTicketResponse SaveRuleResultByTicket(SaveRuleResultByTicketRequest request)
        {
            // Same pattern as GetRuleResultByTicket: success is inferred from an empty
            // FailureInformation.
            var response = RuleEngineHelper.SaveRuleResultByTicket(request);
            if (string.IsNullOrEmpty(response.FailureInformation)) response.Success = true;
            return response;
        }

        /// <summary>
        /// A rule class of the rule assemblies (009-013): a public class, not marked DoesNotContainRules, with the
        /// static members every rule has. Its file is the one its own guard names: the first three parts of its namespace.
        /// </summary>
        private sealed class RulesCatalogEntry
        {
            /// <summary>
            /// Built from the namespace of the rule class, not read from the assembly that holds
            /// it.
            /// </summary>
            public string FileName;
            public Guid Id;
            public string Name;
            public string Description;
            public RuleCategory Category;
            /// <summary>
            /// Never null, because RulesCatalog substitutes an empty list; an empty AllowedEvents
            /// makes RulesAllowsEvent reject every event.
            /// </summary>
            public List<RuleEventType> AllowedEvents;
            public List<RuleEventType> DisallowedEvents;
            public ParameterList ParameterList;
            /// <summary>
            /// The public static EvaluateRule(EvaluateRulesRequest, EvaluateRulesResponse, Guid),
            /// invoked with a null target.
            /// </summary>
            public MethodInfo Evaluate;
        }

        /// <summary>
        /// Each assembly is reached through one type it contains. A rule class in any other
        /// assembly is never found, and this order sets the catalog order that GetRules keeps.
        /// </summary>
        private static readonly Assembly[] RulesAssemblies =
        {
            typeof(RuleEngineHelper).Assembly,
            typeof(FenlaRa.RulesEngine.DefaultCheckRules.RuleEngineHelper).Assembly,
            typeof(FenlaRa.RulesEngine.CertificateRules.ItemAllowed).Assembly,
            typeof(FenlaRa.RulesEngine.FloridaRules.Disclosure).Assembly,
            typeof(FenlaRa.RulesEngine.MichiganRules.RequrePaymentTypeForCommodityOverAmount).Assembly
        };

        /// <summary>The rules of the named rule file (all files when null).</summary>
        private static List<RulesCatalogEntry> RulesCatalog(string ruleFileName)
        {
            // Rebuilt by reflection on every call with nothing cached, so each rule operation
            // repeats this scan.
            var rules = new List<RulesCatalogEntry>();
            foreach (var type in RulesAssemblies.SelectMany(a => a.GetExportedTypes()))
            {
                // Types without a namespace are skipped because the file name is derived from it;
                // the attribute check does not look at base classes.
                if (!type.IsClass || type.Namespace == null || type.IsDefined(typeof(DoesNotContainRulesAttribute), false)) continue;
                // Only this exact signature qualifies a class as a rule; a class without it is not
                // a rule.
                var evaluate = type.GetMethod("EvaluateRule", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(EvaluateRulesRequest), typeof(EvaluateRulesResponse), typeof(Guid) }, null);
                if (evaluate == null) continue;
                // For example, namespace A.B.C.D gives A.B.C.dll, and the file filter compares it
                // ignoring case.
                var fileName = string.Join(".", type.Namespace.Split('.').Take(3)) + ".dll";
                if (ruleFileName != null && !string.Equals(fileName, ruleFileName, StringComparison.OrdinalIgnoreCase)) continue;
                // Every rule must expose public static Id, Name, Description and Category of
                // matching types. A missing property or a wrong type throws, which fails the whole
                // operation through Run; only the list and ParameterList properties may return
                // null.
                Func<string, object> read = name => type.GetProperty(name, BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
                rules.Add(new RulesCatalogEntry
                {
                    FileName = fileName, Id = (Guid)read("Id"), Name = (string)read("Name"), Description = (string)read("Description"), Category = (RuleCategory)read("Category"),
                    AllowedEvents = (List<RuleEventType>)read("AllowedEvents") ?? new List<RuleEventType>(),
                    DisallowedEvents = (List<RuleEventType>)read("DisallowedEvents") ?? new List<RuleEventType>(),
                    ParameterList = (ParameterList)read("ParameterList") ?? new ParameterList(), Evaluate = evaluate
                });
            }
            return rules;
        }

        /// <summary>Whether the rule may run on the event: one it allows (or it allows all) and does not disallow.</summary>
        private static bool RulesAllowsEvent(RulesCatalogEntry rule, RuleEventType eventType)
        {
            // Example: with AllowedEvents {All} and DisallowedEvents {X}, X is rejected and every
            // other event is accepted. Asked about All itself, the rule needs All allowed and not
            // disallowed.
            return (rule.AllowedEvents.Contains(RuleEventType.All) || rule.AllowedEvents.Contains(eventType)) && !rule.DisallowedEvents.Contains(eventType);
        }

        /// <summary>Updates or adds the configuration of a rule on an event; a new one takes the rule's category and default parameters.</summary>
        private static void RulesConfigure(FenlaRaEntities context, List<RulesCatalogEntry> rules, RuleConfiguration configuration, Guid ruleId, int eventValue, string parameterValue, int sequence, bool isDisabled)
        {
            // The rule may be missing from the catalog; a new row then gets category System and an
            // empty parameter set.
            var rule = rules.FirstOrDefault(r => r.Id == ruleId);
            if (configuration == null)
            {
                configuration = new RuleConfiguration { Id = Guid.NewGuid(), RuleId = ruleId, RuleEventType = eventValue, RuleCategory = rule == null ? (int)RuleCategory.System : (int)rule.Category };
                context.RuleConfigurations.Add(configuration);
            }
            // A non-empty supplied value overwrites. An empty one keeps the stored value, and only
            // a row with nothing stored receives the serialized defaults.
            if (!string.IsNullOrEmpty(parameterValue)) configuration.ParameterValue = parameterValue;
            else if (string.IsNullOrEmpty(configuration.ParameterValue)) configuration.ParameterValue = RulesParameterXml(rule == null ? new ParameterList() : rule.ParameterList);
            configuration.Sequence = sequence;
            configuration.IsDisabled = isDisabled;
        }

        private static string RulesParameterXml(ParameterList parameters)
        {
            var writer = new StringWriter();
            // Null becomes an empty ParameterList, so the stored XML is never null.
            new XmlSerializer(typeof(ParameterList)).Serialize(writer, parameters ?? new ParameterList());
            return writer.ToString();
        }

        private static ParameterList RulesParameterList(string xml)
        {
            // Blank or null XML gives an empty list. Malformed XML throws from Deserialize, which
            // Run reports as a failed call.
            if (string.IsNullOrWhiteSpace(xml)) return new ParameterList();
            using (var reader = new StringReader(xml))
                return (ParameterList)new XmlSerializer(typeof(ParameterList)).Deserialize(reader);
        }

        private static List<Guid> RulesOptionIds(ParameterList parameters, ReportParameterControlTypes controlType)
        {
            var ids = new List<Guid>();
            // Options of parameters with other control types are ignored, and option values that
            // are not Guids are skipped.
            foreach (var option in parameters.Parameters.Where(p => p.ParameterControlType == controlType).SelectMany(p => p.AvailableOptions))
            {
                Guid id;
                if (Guid.TryParse(option.Value, out id)) ids.Add(id);
            }
            return ids;
        }
        #endregion
    }
}
