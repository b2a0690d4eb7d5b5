/*
 * Evaluates a payment rule for a ticket. It rebuilds the ticket's accounts-payable line items,
 * moving the amounts of some commodities onto one check line based on the certificate types
 * configured for the rule and the certificates the pay-to customer holds. The static constructor
 * sets the rule metadata once: identity, name, allowed events and parameter definitions.
 * EvaluateRule reads the configured certificate type ids and queries customers, yard payment
 * options and certificates through FenlaRaEntities. It calls GetPayMethodForCertificate, which
 * reads each certificate type's XML parameters through GetParameterList. Results go into the
 * response's AP line items and payment rules, and any exception sets Success to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.RulesEngine.CommonRules;
using System.IO;

namespace FenlaRa.RulesEngine.CertificateRules
{
    /// <summary>
    /// Holds only static members, the rule metadata and its evaluation logic, with no per-instance
    /// state.
    /// </summary>
    public class CertificatePaymentType
    {
        /// <summary>
        /// Cache behind AllowedEventsValues, null until that property is first read.
        /// </summary>
        private static List<int> _allowedEventsValues;

        /// <summary>
        /// Runs once before any static member is first used, so the metadata and ParameterList
        /// exist before EvaluateRule or AllowedEventsValues is reached.
        /// </summary>
        static CertificatePaymentType()
        {
            // Fixed identity of this rule, which EvaluateRule also writes into its log messages.
            Id = Guid.Parse("91dde917-9179-41c0-876f-080696192442");
            // Shared by every rule assembly (the last one set wins), so the guard in EvaluateRule names this file itself.
            RuleEngineHelper.RuleFileName = "FenlaRa.RulesEngine.CertificateRules.dll";
            Name = "Payment Rule";
            Description = "Generate payments based on certificates and related commodity (based on Commodity)";
            Category = RuleCategory.Extended;
            // Only the EvaluateCertificatePaymentType event is listed, and AllowedEventsValues
            // converts this list.
            AllowedEvents = new List<RuleEventType>() { RuleEventType.EvaluateCertificatePaymentType };
            DisallowedEvents = new List<RuleEventType>();
            // Gives a configuration of this rule its two parameters, a name and a multi-select of
            // certificate types.
            ParameterList = BuildParameters();
        }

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
                // Filled from AllowedEvents on the first read and then reused. If AllowedEvents is
                // replaced later, the cached values are not rebuilt.
                if (_allowedEventsValues == null)
                {
                    _allowedEventsValues = RuleEngineHelper.GetAllowedEventsValues(AllowedEvents);
                }

                return _allowedEventsValues;
            }
        }

        /// <summary>
        /// Replaces the response's AP line items with a new set for the ticket and adds one payment
        /// rule on each normal exit. It takes the exempt shortcut, fails on a missing customer,
        /// denies when a required certificate is missing, or splits amounts between a certificate
        /// check line and a remainder line.
        /// </summary>
        public static void EvaluateRule(EvaluateRulesRequest request, EvaluateRulesResponse response,
            Guid ruleConfigurationId)
        {
            try
            {
                // A request aimed at another rule assembly leaves the response completely
                // untouched.
                if ((request.RuleFileName != "FenlaRa.RulesEngine.CertificateRules.dll")) return;
                
                // Starts as Allow with Check. Only the missing-certificate exits switch it to Deny
                // and None before adding it.
                var ruleInformation = new RulePaymentInformation
                {
                    RuleStatus = RuleEvaluationStatus.Allow,
                    PaymentMethod = PaymentMethod.Check,
                };
                // Copy taken before the response list is cleared, so the incoming items can still
                // be filtered and added back further down.
                var currentItems = request.ApLineItems.ToList();
                response.ApLineItems.Clear();

                // Distinct commodity ids on the ticket. They feed both the certificate-type query
                // and the per-commodity loop below.
                var ticketCommodities = request.TicketInfo.LineItems.Select(itm => itm.Commodity.Id).Distinct().ToList();
                var parameters = RuleEngineHelper.GetConfiguredRuleParameters(ruleConfigurationId);
                var typeIds = new List<Guid>();
                // Only the first Multi parameter is read. Each option value must parse as a Guid,
                // and a bad value throws and fails the response. With no such parameter, typeIds stays
                // empty and no certificate types are needed.
                var parameterType = parameters.Parameters.FirstOrDefault(p => p.ParameterControlType == ReportParameterControlTypes.Multi);
                if (parameterType != null)
                {
                    typeIds.AddRange(parameterType.AvailableOptions.Select(item => Guid.Parse(item.Value)).ToList());
                }

                // The context is disposed at the end of this block, so the deferred queries built
                // inside it must be enumerated before the block ends.
                using (var context = new FenlaRaEntities())
                {
                    // An exempt payee gets an Allow purchase-item rule, its incoming AP items back
                    // unchanged and the Allow payment rule.
                    // First throws when PayToId is not found, and the catch below fails the response.
                    if (context.Customers.First(x => x.Id == request.TicketInfo.PayToId).ExemptPayLimit)
                    {
                        var purchaseRuleExempt = new RulePurchaseItemInformation
                        {
                            RuleStatus = RuleEvaluationStatus.Allow
                        };
                        response.PurchaseItemRules.Add(purchaseRuleExempt);
                        response.ApLineItems.AddRange(currentItems);
                        response.PaymentRules.Add(ruleInformation);
                        return;
                    }

                    // The customer's stored PaymentMethodId, cast to PaymentMethod. Every
                    // certificate method found below is compared against it.
                    var customerPayMethod = (PaymentMethod)context.Customers.First(c => c.Id == request.TicketInfo.PayToId)
                        .PaymentMethodId;
                    // First throws when the ticket's yard has no PaymentOptions row, and the catch
                    // then fails the response.
                    var yardPayMethod = (PaymentMethod)context.PaymentOptions
                        .First(c => c.YardId == request.TicketInfo.YardId).DefaultPayMethodType;
                    // Deferred query of types selected in the rule parameters that are not
                    // disabled and either apply to all commodities or link to at least one ticket
                    // commodity. It is re-run each time it is enumerated.
                    var certificatesNeeded = context.CertificateTypes.Where(itm => typeIds.Contains(itm.Id) && (!itm.IsDisabled) && (
                    (itm.ApplyAllCommodities)
                        || itm.CertificateTypeCommodityXLinks.Any(it => ticketCommodities.Contains(it.CommodityId))))
                .AsQueryable();
                    // Those needed types that apply to all commodities. When this has any rows, it
                    // replaces the per-commodity link lookup for every commodity.
                    var allCertificates = context.CertificateTypes
                        .Where(c => certificatesNeeded.Select(itm => itm.Id).Contains(c.Id) && (c.ApplyAllCommodities)).AsQueryable();
                    var now = DateHelper.Now();
                    // Loaded list of the types the customer currently holds: active status, not an
                    // application, and either no expiration date or one later than now.
                    var customerActiveCertificates = context.CustomerCertificates
                        .Where(c => c.CustomerId == request.TicketInfo.PayToId
                            && (c.Status == (int)CertificateStatus.Active) && (!c.IsApplication)
                            && ((c.ExpirationDate == null) || (c.ExpirationDate > now)))
                        .Select(c => c.CertificateType).Distinct().ToList();
                    decimal purchaseAmount =
                        request.TicketInfo.LineItems.Sum(l => l.ExtendedAmount);
                    decimal purchaseAmountAssigned =
                        request.TicketInfo.LineItems.Sum(l => l.ExtendedAmountInAssignedCurrency);
                    // The seed already holds every line's ExtendedAmount. Only tax from live (status 0)
                    // lines is added on top, so void lines count without their tax. For
                    // example, lines of 100 (live, tax 8) and 50 (void, tax 4) give 158.
                    purchaseAmount = request.TicketInfo.LineItems
                        .Where(line => line.TicketItemStatus == (int)TicketItemStatus.Closed)
                        .Aggregate(purchaseAmount,
                            (current1, item) =>
                                current1 +
                                item.LineItemTax.Aggregate(decimal.Zero,
                                    (current, taxItem) => current + taxItem.TaxAmount));
                    // The same total in the assigned currency. This pair is what later decides
                    // whether a remainder line is needed.
                    purchaseAmountAssigned = request.TicketInfo.LineItems
                        .Where(line => line.TicketItemStatus == (int)TicketItemStatus.Closed)
                        .Aggregate(purchaseAmountAssigned,
                            (current1, item) =>
                                current1 + item.LineItemTax.Aggregate(decimal.Zero,
                                    (current, taxItem) => current + taxItem.TaxAmountInAssignedCurrency));
                    //Get the name of the customer
                    var customer = context.Customers.Where(cust => cust.Id == request.TicketInfo.PayToId)
                        .Select(cust => new
                        {
                            cust.FirstName,
                            cust.LastName,
                            cust.Company,
                            cust.Address1,
                            cust.Address2,
                            cust.City,
                            cust.State,
                            cust.Zip,
                            cust.PaymentMethodId
                        }).FirstOrDefault();
                    // Fails with a message but still adds the Allow payment rule. The response
                    // item list stays empty because nothing has been added to it yet.
                    if (customer == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "Unable to identify the Pay To information";
                        LoggingMediator.Log("Rule: " + Name + " (" + Id + ")", LogEventType.Information);
                        LoggingMediator.Log(
                            "The request to create AP Line Items failed because the supplied PayToId was not found in the Customer table.",
                            LogEventType.Information);
                        response.PaymentRules.Add(ruleInformation);
                        return;
                    }

                    //Remove all the cash line items.
                    var removeItems = currentItems.Where(l => l.PaymentMethod == PaymentMethod.Cash).ToList();
                    // Cash items are dropped from the working copy and never added back. Their
                    // share of the ticket ends up in the remainder line computed from the purchase
                    // total.
                    foreach (var item in removeItems)
                        currentItems.Remove(item);
                    // Running totals of the amounts moved to the certificate check line, in the
                    // base and assigned currencies.
                    decimal paymentAmount = decimal.Zero;
                    decimal paymentAmountAssigned = decimal.Zero;
                    // Never reassigned, so the certificate line is always a check.
                    var counter = PaymentMethod.Check;
                    //check to see if there is a payment method that needs to override
                    if (customerPayMethod != PaymentMethod.Check) //not a check, seek out based on commodity
                    {
                        // For each commodity at most one certificate type is chosen. Its amount
                        // moves to the check line only when that type's method equals the
                        // customer's and the customer does not hold that type.
                        foreach (var comm in ticketCommodities)
                        {
                            var cmId = comm;
                            CertificateType certificate = null;

                            // When some needed type applies to all commodities, the same scan
                            // repeats for every commodity and commodity links are not consulted.
                            if (allCertificates.Any())
                            {
                                // Types are tried in query order. A -1 result for a type the
                                // customer lacks denies the whole ticket at once, even if a later
                                // type would have matched.
                                foreach (var type in allCertificates)
                                {
                                    PaymentMethod method = GetPayMethodForCertificate(type, customerPayMethod,
                                        yardPayMethod);
                                    // GetPayMethodForCertificate returns -1 when a type allows
                                    // cash, check and ezcash together, or allows purchase.
                                    if (((int)method == -1) && !customerActiveCertificates.Contains(type))
                                    {
                                        response.ApLineItems.Clear();
                                        response.Success = false;
                                        response.FailureInformation = "Purchase Certificate missing!";
                                        ruleInformation.RuleStatus = RuleEvaluationStatus.Deny;
                                        ruleInformation.PaymentMethod = PaymentMethod.None;
                                        ruleInformation.RuleMessage = "Scan Certificate Now";
                                        response.PaymentRules.Add(ruleInformation);
                                        return;
                                        //Must return now because no payment options can be allowed
                                    }

                                    // The first type whose method equals the customer's wins, and
                                    // the commodity is tested against it below.
                                    if (method == customerPayMethod) //found a match for purchase type
                                    {
                                        certificate = type;
                                        break; //get out of For loop
                                    }
                                }
                            }
                            else
                            {
                                // Link rows tying a needed type to this particular commodity.
                                var certificatesMatch = context.CertificateTypeCommodityXLinks
                                    .Where(ty => certificatesNeeded.Contains(ty.CertificateType) &&
                                                 (cmId == ty.CommodityId));
                                if (certificatesMatch.Any())
                                {
                                    // When the customer holds every matching type, none is chosen
                                    // and the commodity stays with the remainder line.
                                    bool allowMatch = certificatesMatch.All(itm =>
                                        customerActiveCertificates.Contains(itm.CertificateType));
                                    if (!allowMatch)
                                    {
                                        // Only the first type whose method equals the customer's
                                        // method is chosen.
                                        foreach (var typ in certificatesMatch.ToList()
                                                     .Select(itm => itm.CertificateType))
                                        {
                                            PaymentMethod method = GetPayMethodForCertificate(typ, customerPayMethod,
                                                yardPayMethod);
                                            if (method == customerPayMethod)
                                            {
                                                certificate = typ;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // With no chosen certificate, the commodity's amount is left for the
                            // remainder line.
                            if (certificate == null)
                                continue;
                            // A type is chosen only when its method equals customerPayMethod, and
                            // the call gives the same answer for the same type, so retVal equals
                            // customerPayMethod here.
                            PaymentMethod retVal = GetPayMethodForCertificate(certificate, customerPayMethod,
                                yardPayMethod);
                            // Same exit as in the scan above: the item list is emptied, the
                            // response is failed and the Deny rule is added.
                            if ((int)retVal == -1 && !customerActiveCertificates.Contains(certificate))
                            {
                                response.ApLineItems.Clear();
                                response.Success = false;
                                response.FailureInformation = "Purchase Certificate missing!";
                                ruleInformation.RuleStatus = RuleEvaluationStatus.Deny;
                                ruleInformation.PaymentMethod = PaymentMethod.None;
                                ruleInformation.RuleMessage = "Scan Certificate Now";
                                response.PaymentRules.Add(ruleInformation);
                                return;
                            }

                            // Example: the customer pays by cash, the chosen type allows only
                            // cash, and the customer does not hold it. The commodity's amount then
                            // joins the check line.
                            if ((customerPayMethod == retVal) && !customerActiveCertificates.Contains(certificate))
                            {
                                var commodityAmount =
                                    request.TicketInfo.LineItems.Where(l => l.Commodity.Id == comm)
                                        .Sum(l => l.ExtendedAmount);
                                var commodityAmountAssigned =
                                    request.TicketInfo.LineItems.Where(l => l.Commodity.Id == comm)
                                        .Sum(l => l.ExtendedAmountInAssignedCurrency);
                                // Tax from every line of this commodity is added, whatever the
                                // line's status, unlike the ticket total above. For example, one
                                // line of 60 with tax 5 adds 65.
                                commodityAmount = request.TicketInfo.LineItems.Where(line => line.Commodity.Id == comm)
                                    .Aggregate(commodityAmount,
                                        (current1, item) =>
                                            current1 +
                                            item.LineItemTax.Aggregate(decimal.Zero,
                                                (current, taxItem) => current + taxItem.TaxAmount));
                                commodityAmountAssigned =
                                    request.TicketInfo.LineItems.Where(line => line.Commodity.Id == comm)
                                        .Aggregate(commodityAmountAssigned,
                                            (current1, item) =>
                                                current1 + item.LineItemTax.Aggregate(decimal.Zero,
                                                    (current, taxItem) =>
                                                        current + taxItem.TaxAmountInAssignedCurrency));
                                // Totals for all moved commodities build up here and become a
                                // single check line after the loop.
                                paymentAmount += commodityAmount;
                                paymentAmountAssigned += commodityAmountAssigned;
                            }
                        }

                        //create a check line item for the commodities that are paid by certificate
                        if (!paymentAmount.Equals(decimal.Zero))
                        {
                            // One combined check line is made, and only when the base total is not
                            // zero. CreatedDate here uses DateTime.Now, while certificate expiry
                            // above was checked against DateHelper.Now.
                            var apItemP = new AccountPayableLineItemInformation
                            {
                                TicketHeadId = request.TicketInfo.Id,
                                PaymentStatus = PaymentStatus.Open,
                                PayToId = request.TicketInfo.PayToId,
                                PaymentMethod = counter,
                                CreatedDate = DateTime.Now,
                                AmountDue = paymentAmount,
                                AmountDueInAssignedCurrency = paymentAmountAssigned,
                                PaidDate = null,
                                PaidAmount = decimal.Zero,
                                PaidByUserId = null,
                                DueDate = null,
                                PayAfterDate = null,
                                VoidDate = null,
                                VoidedByUserId = null,
                                PayToName = customer.FirstName + " " + customer.LastName,
                                PayToCompany = customer.Company,
                                PayToAddr1 = customer.Address1,
                                PayToAddr2 = customer.Address2,
                                PayToCity = customer.City,
                                PayToState = customer.State,
                                PayToZip = customer.Zip,
                                YardId = request.TicketInfo.YardId,
                                CashierId = null,
                                RequirePayMethod = 0,
                                UserId = request.TicketInfo.UserId,
                                CurrencyId = request.TicketInfo.CurrencyId
                            };
                            // Added before the kept incoming items, so it counts in the totals
                            // used for the remainder.
                            response.ApLineItems.Add(apItemP);
                        }
                    }

                    //bring back the non-cash items we didn't delete.
                    currentItems.Where(l => !l.AmountDue.Equals(decimal.Zero))
                        .ToList().ForEach(l => response.ApLineItems.Add(l));

                    //Determine whether or not to generate an AP Line Item for the remaining amount
                    var totalAmountDue =
                        response.ApLineItems.Sum(l => l.AmountDue);
                    // Both totals cover the certificate check line and the re-added non-cash
                    // items. Incoming items with a zero AmountDue were skipped when they were
                    // added back.
                    var totalAmountDueAssigned = response.ApLineItems.Sum(l => l.AmountDueInAssignedCurrency);
                    // Only the assigned-currency totals are compared. If they match, no remainder
                    // line is made even when the base totals differ. Example: an assigned total of
                    // 158, a check line of 65 and a kept item of 40 leave a remainder of 53.
                    if (!purchaseAmountAssigned.Equals(totalAmountDueAssigned))
                    {
                        //create a line item for the remaining amount with the customer's payment method
                        var apItem = new AccountPayableLineItemInformation
                        {
                            TicketHeadId = request.TicketInfo.Id,
                            PaymentStatus = PaymentStatus.Open,
                            PayToId = request.TicketInfo.PayToId,
                            PaymentMethod = (PaymentMethod)customer.PaymentMethodId,
                            CreatedDate = DateTime.Now,
                            AmountDue = purchaseAmount - totalAmountDue,
                            AmountDueInAssignedCurrency = purchaseAmountAssigned - totalAmountDueAssigned,
                            PaidDate = null,
                            PaidAmount = decimal.Zero,
                            PaidByUserId = null,
                            DueDate = null,
                            PayAfterDate = null,
                            VoidDate = null,
                            VoidedByUserId = null,
                            PayToName = customer.FirstName + " " + customer.LastName,
                            PayToCompany = customer.Company,
                            PayToAddr1 = customer.Address1,
                            PayToAddr2 = customer.Address2,
                            PayToCity = customer.City,
                            PayToState = customer.State,
                            PayToZip = customer.Zip,
                            YardId = request.TicketInfo.YardId,
                            CashierId = null,
                            RequirePayMethod = 0,
                            UserId = request.TicketInfo.UserId,
                            CurrencyId = request.TicketInfo.CurrencyId
                        };
                        // The remainder uses the customer's own stored method, not the yard
                        // fallback used for certificates.
                        response.ApLineItems.Add(apItem);
                    }
                }
                //remove the 0 amount items - don't save them.
                response.ApLineItems.RemoveAll(l => l.AmountDue.Equals(decimal.Zero));
                // Reached only on the normal path. The exempt, missing-customer and deny exits
                // return earlier, so the zero-amount cleanup above does not run for them.
                response.PaymentRules.Add(ruleInformation);
            }
            catch (Exception ex)
            {
                // Any throw lands here, including the First lookups and Guid.Parse. No payment
                // rule is added, and ApLineItems keeps whatever it held at that moment, which is
                // empty if nothing had been added yet.
                LoggingMediator.Log(
                    "Exception running Rule: " + Name + ", Id: " + Id, LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Exception);
                response.Success = false;
                response.FailureInformation = "Unable to evaluate rule: " + Name;
            }
        }

        /// <summary>
        /// Reads a certificate type's settings by deserializing its stored XML as a ParameterList
        /// and keeping only the first parameter.
        /// </summary>
        public static ParameterInformation GetParameterList(CertificateType type)
        {
            ParameterList list = null;
            var reader = new XmlSerializer(typeof(ParameterList));
            // RequiredParameters must hold a serialized ParameterList. A null string makes
            // StringReader throw and malformed XML makes Deserialize throw, and both reach the
            // caller.
            using (var file = new StringReader(type.RequiredParameters))
            {
                list = (ParameterList)reader.Deserialize(file);
            }

            // Null when the list has no parameters, which GetPayMethodForCertificate treats as no
            // options set.
            return list.Parameters.FirstOrDefault();
        }

        /// <summary>
        /// Maps a certificate type's allowed options to one method, or to -1 when the type allows
        /// cash, check and ezcash together or allows purchase. When no option is set, it falls back
        /// to the customer's or yard's method.
        /// </summary>
        public static PaymentMethod GetPayMethodForCertificate(CertificateType type, PaymentMethod custPayMethod,
            PaymentMethod yardPayMethod)
        {
            var list = GetParameterList(type);
            bool cash = false;
            bool check = false;
            bool credit = false;
            bool purchase = false;
            // Example: a Cash customer at a yard whose default is Check gets Check. A Check
            // customer keeps Check whatever the yard default is.
            var paymethod = (custPayMethod != yardPayMethod
                && custPayMethod == PaymentMethod.Cash)
                ? yardPayMethod
                : custPayMethod; //account for customers who are {PaymentMethod.Cash} for a store that defaults a different PaymentMethod

            //Notice if these options are set, then they are allowed for that certificate type
            if (list != null && list.AvailableOptions.Any(op => op.Value.ToLowerInvariant() == "cash" && op.BoolValue))
                cash = true;
            // Option values match in any letter case and count only when BoolValue is true. A null
            // Value would throw inside the lambda.
            if (list != null && list.AvailableOptions.Any(op => op.Value.ToLowerInvariant() == "check" && op.BoolValue))
                check = true;
            // The ezcash option sets the credit flag, which yields EZCash below.
            if (list != null && list.AvailableOptions.Any(op => op.Value.ToLowerInvariant() == "ezcash" && op.BoolValue))
                credit = true;
            if (list != null && list.AvailableOptions.Any(op => op.Value.ToLowerInvariant() == "purchase" && op.BoolValue))
                purchase = true;


            //Notice if all of them are allowed, or if it is purchase only - return code to signify no-no paymentMethod per customer
            if ((cash & check & credit) | purchase)
            {
                // Example: cash, check and ezcash all set gives -1, and purchase set gives -1
                // whatever else is set. Callers test for this value with (int)method == -1.
                return (PaymentMethod)(-1);
            }
            else if (cash)
            {
                // Cash has priority over check and check over ezcash. Cash and check both set,
                // without ezcash, returns Cash.
                return PaymentMethod.Cash;
            }
            else if (check)
            {
                return PaymentMethod.Check;
            }
            else if (credit)
            {
                return PaymentMethod.EZCash;
            }

            //If none of them are allowed, default to the customer or yard payment method
            return paymethod;
        }

        /// <summary>
        /// Builds the parameter definitions that the static constructor stores in ParameterList.
        /// </summary>
        protected static ParameterList BuildParameters()
        {
            var list = new ParameterList();

            // Plain string parameter holding a display name. EvaluateRule does not read it.
            var defaultName = new ParameterInformation
            {
                Caption = "Name",
                DefaultValue = "Needed Certificate Types",
                IsOptional = false,
                ParameterName = "Name",
                ParameterControlType = ReportParameterControlTypes.String,
                Sequence = 1
            };
            list.Parameters.Add(defaultName);

            // Multi parameter. EvaluateRule looks for the first configured Multi parameter and
            // parses each option value as a certificate type Guid.
            var defaultPayment = new ParameterInformation
            {
                Caption = "Certificate Types",
                DefaultValue = "",
                IsOptional = false,
                ParameterName = "CertificateTypes",
                ParameterControlType = ReportParameterControlTypes.Multi,
                Sequence = 2
            };
            list.Parameters.Add(defaultPayment);

            return list;
        }
    }
}
