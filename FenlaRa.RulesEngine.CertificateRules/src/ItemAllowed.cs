/*
 * Decides whether a ticket's pay-to customer holds the certificate types that a configured rule
 * requires for the ticket's commodities, and reports the result as one purchase-item rule entry.
 * The static constructor sets the rule's descriptive properties, and BuildParameters supplies the
 * two parameters an administrator configures. EvaluateRule later reads the configured
 * certificate-type list back by its multi-select control type. EvaluateRule keeps the configured,
 * enabled types that match the ticket's commodities (for purchases, only those that
 * IsRequiredForPurchase flags). It compares them with the customer's active, unexpired,
 * non-application certificates and adds a Pass or ManagerApproval entry with details for each
 * needed type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using System.IO;

namespace FenlaRa.RulesEngine.CertificateRules
{
    public class ItemAllowed
    {
        /// <summary>
        /// Cache for AllowedEventsValues; it stays null until the first read.
        /// </summary>
        private static List<int> _allowedEventsValues;

        public static Guid Id { get; set; }
        public static string Name { get; set; }
        public static string Description { get; set; }
        public static RuleCategory Category { get; set; }
        public static List<RuleEventType> AllowedEvents { get; set; }
        public static List<RuleEventType> DisallowedEvents { get; set; }
        public static ParameterList ParameterList { get; set; }

        public static List<int> AllowedEventsValues
        {
            get
            {
                // Computed from AllowedEvents on first access and then reused, so replacing
                // AllowedEvents afterwards does not change the returned values.
                return _allowedEventsValues ?? (_allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents));
            }
        }

        static ItemAllowed()
        {
            Id = Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3"); //hard coded to ensure it doesn't change during upgrades
            // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
            RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.CertificateRules.dll";
            Name = "Certificate Purchase Required";
            Description = "Limit Commodity Purchases Without Certificate";
            Category = RuleCategory.PurchaseItem;
            AllowedEvents = new List<RuleEventType> { RuleEventType.EvaluatePurchaseItemRules, RuleEventType.EvaluateSaleItemRules };
            DisallowedEvents = new List<RuleEventType>();
            ParameterList = BuildParameters();
        }

        /// <summary>
        /// Adds at most one entry to response.PurchaseItemRules, and every Add is followed by the
        /// end of the method. Any exception, such as a missing customer or a non-Guid option value,
        /// is logged and leaves no entry from this rule.
        /// </summary>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response, Guid ruleConfigurationId)
        {
            try
            {
                //Since this rule file is called multiple times into hpx we need to make sure that we're not returning rule information for a different rule file.
                if (request.RuleFileName != "FenlaRa.RulesEngine.CertificateRules.dll")
                    return;


                var ruleRequest = new RulePurchaseItemInformation();

                // The pay-to customer is the one whose certificates are checked; Guid.Empty means
                // no customer was given.
                var customerId = request.TicketInfo.PayToId;

                //if customer id isn't passed then don't run rule
                if (customerId == Guid.Empty)
                {
                    ruleRequest = new RulePurchaseItemInformation
                    {
                        RuleStatus = RuleEvaluationStatus.Pass
                    };
                    response.PurchaseItemRules.Add(ruleRequest);
                    return;
                }

                using (var context = new FenlaRaEntities())
                {
                    // First throws when no customer has this id, and the catch below logs it.
                    // Customers marked ExemptPayLimit pass without any certificate check.
                    if (context.Customers.First(x => x.Id == request.TicketInfo.PayToId).ExemptPayLimit == true)
                    {
                        ruleRequest = new RulePurchaseItemInformation() { RuleStatus = RuleEvaluationStatus.Pass };
                        response.PurchaseItemRules.Add(ruleRequest);
                        return;
                    }

                    var locationParameterList = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);
                    var typeIds = new List<Guid>();
                    // Picks the configured parameter by control type rather than by name;
                    // BuildParameters defines one MultiSelectDropdown, the CertificateTypes list.
                    // If none is configured, typeIds stays empty, nothing matches below, and the
                    // rule passes.
                    var parameterInformation = locationParameterList.Parameters.FirstOrDefault(p => p.ParameterControlType == ReportParameterControlTypes.MultiSelectDropdown);
                    if (parameterInformation != null)
                    {
                        // Each selected option's Value must be a Guid string, or Guid.Parse
                        // throws.
                        typeIds.AddRange(parameterInformation.AvailableOptions.Select(item => Guid.Parse(item.Value)));
                    }

                    var ticketCommodities = request.TicketInfo.LineItems.Select(itm => itm.Commodity.Id).ToList();

                    var certificatesNeeded = new List<Guid>();

                    // The query is deferred and runs again at each enumeration, in the foreach and
                    // in the join below. It keeps configured, enabled types that either cover
                    // every commodity or link to at least one commodity on the ticket.
                    var certificatesNeededFull = context.CertificateTypes.Where(itm =>
                        typeIds.Contains(itm.Id) && !itm.IsDisabled &&
                        (
                            itm.ApplyAllCommodities ||
                            itm.CertificateTypeCommodityXLinks.Any(it => ticketCommodities.Contains(it.CommodityId))
                        ));
                    var certificatesRequired = new List<Guid>();

                    foreach (var cert in certificatesNeededFull)
                    {
                        var isRequiredAtPurchase = IsRequiredForPurchase(cert);

                        if (isRequiredAtPurchase)
                            certificatesRequired.Add(cert.Id);

                        // Sale events need every matching type, while purchase events need only
                        // the types whose parameters flag them for purchase. Example: if matching
                        // type A is purchase-flagged and B is not, a sale needs {A, B} and a
                        // purchase needs {A}.
                        if (request.EventType == RuleEventType.EvaluateSaleItemRules)
                            certificatesNeeded.Add(cert.Id);
                        else if (request.EventType == RuleEventType.EvaluatePurchaseItemRules && isRequiredAtPurchase)
                            certificatesNeeded.Add(cert.Id);

                    }

                    var applyToAll = context.CertificateTypes.Any(c => certificatesNeeded.Contains(c.Id) && c.ApplyAllCommodities);

                    // If any needed type covers all commodities, every ticket commodity counts,
                    // duplicates included. Otherwise the list holds the distinct ticket
                    // commodities linked to any matching type in certificatesNeededFull, not only
                    // the needed ones.
                    var commodityIds = applyToAll ? ticketCommodities : (from ty in certificatesNeededFull
                                                                         join typ in context.CertificateTypeCommodityXLinks on ty.Id equals typ.CertificateTypeId
                                                                         where ticketCommodities.Contains(typ.CommodityId)
                                                                         select typ.CommodityId).Distinct().ToList();

                    // When no commodity matches there is nothing to certify, so the rule passes
                    // without details.
                    if (commodityIds.Any() == false)
                    {
                        //don't run rule if no commodity matches
                        ruleRequest = new RulePurchaseItemInformation
                        {
                            RuleStatus = RuleEvaluationStatus.Pass
                        };
                        response.PurchaseItemRules.Add(ruleRequest);
                        return;
                    }

                    // Duplicates are removed so that the count comparison in allMet compares
                    // distinct type ids.
                    certificatesNeeded = certificatesNeeded.Distinct().ToList();

                    //remove all expired or currently application status
                    var now = DateHelper.Now();

                    // Only certificates that are active, not applications, and without an
                    // expiration date or expiring after now count as owned, reduced to distinct
                    // type ids.
                    var certsOwned = (from c in context.CustomerCertificates
                                      where c.CustomerId == customerId && c.Status == (int)CertificateStatus.Active && c.IsApplication == false
                                      && (c.ExpirationDate == null || c.ExpirationDate > now)
                                      select c.CertificateTypeId).Distinct().ToList();

                    // True when every needed type is owned; with nothing needed it is 0 == 0 and
                    // therefore true. Example: needed {A, B} and owned {A} give 1 != 2, so false.
                    var allMet = certificatesNeeded.Intersect(certsOwned).Count() == certificatesNeeded.Count();

                    // The response-level status is set to Failed for every ticket that reaches
                    // this point, whatever status the rule entry gets below.
                    response.StatusLevel = RuleEvaluationStatus.Failed;


                    var types = new List<CertificateNeededInformation>();
                    // Builds one CertificateNeededInformation per needed type and skips any type
                    // id that is no longer found.
                    certificatesNeeded.ForEach(itm =>
                    {
                        var type = context.CertificateTypes.FirstOrDefault(t => t.Id == itm);


                        if (type != null)
                        {
                            var info = new CertificateTypeInformation();
                            Mapper.Map(type, info);
                            // Null when the type covers all commodities or has no link collection;
                            // otherwise the type's linked commodities that are in commodityIds,
                            // with their print descriptions.
                            var commodities = type.ApplyAllCommodities ? null : type.CertificateTypeCommodityXLinks == null ? null :
                                type.CertificateTypeCommodityXLinks.Where(i => commodityIds.Contains(i.CommodityId)).Select(i => new { id = i.CommodityId, comm = i.Commodity.PrintDescription }).ToList();



                            // Loads this customer's non-application certificates of this type in
                            // any status, so pending and active ones can be separated in memory
                            // below.
                            var certsAvailable = context.CustomerCertificates.Where(c => c.CustomerId == customerId && c.IsApplication == false && c.CertificateTypeId == itm).ToList();

                            // pending certificates do not have an expiration date, or the expiration date is greater than today, and have a pending status
                            var pendingCertificates = certsAvailable.Where(c => (c.ExpirationDate == null
                                || c.ExpirationDate > now) && c.Status == (int)CertificateStatus.Pending);

                            // Owned certificates are ones that are for sure owned (not expired, not pending)
                            var ownedCertificates = certsAvailable.Where(c => (c.ExpirationDate == null || c.ExpirationDate > now) && c.Status == (int)CertificateStatus.Active);

                            var isPending = pendingCertificates.Any();
                            var isOwned = ownedCertificates.Any();


                            var relatedCertificates = new CertificateInformation();
                            // A pending certificate takes precedence over an active one, and
                            // within each group the most recently modified is used. With neither,
                            // RelatedCertificate below is null.
                            if (isPending)
                                Mapper.Map(pendingCertificates.OrderByDescending(c => c.LastModifiedDate).First(), relatedCertificates);
                            else if (isOwned)
                                Mapper.Map(ownedCertificates.OrderByDescending(c => c.LastModifiedDate).First(), relatedCertificates);

                            // CommodityDescription joins the descriptions with ", ", so two
                            // commodities X and Y give "X, Y". Without specific commodities it is
                            // "All Commodities", and CommodityId falls back to the whole
                            // commodityIds list.
                            types.Add(new CertificateNeededInformation
                            {
                                Id = itm,
                                CodeValue = type.Code,
                                Description = type.Description,
                                IsCustomerProvided = type.IsProvidedByCustomer,
                                SaveToTicketsOnClose = type.SaveToImagesOnTktClose,
                                CommodityDescription = commodities != null && commodities.Any() ? commodities.Select(i => i.comm).Aggregate((a, z) => a + ", " + z) : "All Commodities",
                                CommodityId = (commodities != null && commodities.Any()) ? commodities.Select(i => i.id).ToList() : commodityIds,
                                IsPending = isPending,
                                RelatedCertificate = (isPending || isOwned) ? relatedCertificates : null,
                                CertificateType = info,
                                RestrictsAllCommodities = type.ApplyAllCommodities,
                                NeededForPurchase = IsRequiredForPurchase(type)
                            });
                        }
                    });

                    ruleRequest.NeededCertificateTypes = types;
                    if (request.EventType == RuleEventType.EvaluatePurchaseItemRules)
                    {

                        // A purchase with every needed type owned passes with a copy prompt;
                        // otherwise it goes to manager approval with a scan prompt.
                        if (allMet)
                        {
                            ruleRequest.RuleStatus = RuleEvaluationStatus.Pass;
                            ruleRequest.RuleMessage = "Copy Required Certificates";
                            response.PurchaseItemRules.Add(ruleRequest);
                        }
                        else
                        {
                            ruleRequest.RuleStatus = RuleEvaluationStatus.ManagerApproval;
                            ruleRequest.RuleMessage = "Scan Required Certificates";
                            response.PurchaseItemRules.Add(ruleRequest);
                        }

                    }
                    else
                    {
                        //if sell transaction then must have all cert types needed
                        if (certificatesNeeded.All(certsOwned.Contains))
                        {
                            ruleRequest.RuleStatus = RuleEvaluationStatus.Pass;
                            ruleRequest.RuleMessage = "Copy Required Certificates";
                            response.PurchaseItemRules.Add(ruleRequest);
                        }
                        else
                        {
                            ruleRequest.RuleStatus = RuleEvaluationStatus.ManagerApproval;
                            ruleRequest.RuleMessage = "Scan Required Certificates";
                            response.PurchaseItemRules.Add(ruleRequest);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception running Rule: " + Name + ", Id: " + Id,
                                    LogEventType.Debug);
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }

        /// <summary>
        /// Deserializes the type's RequiredParameters XML into a ParameterList and returns its
        /// first parameter, or null when the list is empty. DTDs are prohibited and no XML resolver
        /// is set, so no external content is fetched; malformed XML throws.
        /// </summary>
        public static ParameterInformation GetParameterList(CertificateType type)
        {
            ParameterList paramList = null;
            var xs = new XmlSerializer(typeof(ParameterList));

            using (StringReader reader = new StringReader(type.RequiredParameters))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                paramList = (ParameterList)xs.Deserialize(xmlReader);
            }

            return paramList.Parameters.FirstOrDefault();
        }

        public static bool IsRequiredForPurchase(CertificateType type)
        {
            var param = GetParameterList(type);
            // Matches the option value "purchase" case-insensitively and requires BoolValue to be
            // set. A type without parameters is not required at purchase.
            return param != null && param.AvailableOptions.Any(op => op.Value.ToLowerInvariant() == "purchase" && op.BoolValue);
        }

        /// <summary>
        /// Defines what an administrator fills in: a Name text box and the CertificateTypes
        /// multi-select that EvaluateRule reads back, ordered by Sequence.
        /// </summary>
        private static ParameterList BuildParameters()
        {
            var parameterList = new ParameterList();

            var name = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "Needed Certificate Types",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.TextBox,
                Sequence = 1
            };
            parameterList.Parameters.Add(name);

            var types = new ParameterInformation
            {
                Caption = "Certificate Types",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "CertificateTypes",
                ParameterControlType = ReportParameterControlTypes.MultiSelectDropdown,
                Sequence = 2
            };
            parameterList.Parameters.Add(types);


            return parameterList;
        }
    }
}
