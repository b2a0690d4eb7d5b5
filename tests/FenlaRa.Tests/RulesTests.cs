/*
 * Runs single rules-engine rules directly against rows saved to a test database and checks the
 * status each rule puts on an EvaluateRulesResponse. Each test saves its settings, customers and
 * tickets through Save, then builds an EvaluateRulesRequest with Request and Line. Some rules read
 * configured parameters: for those, the parameters are serialized by Xml into a RuleConfiguration,
 * and Configure hands its id to EvaluateRule as the third argument. The other tests pass
 * Guid.Empty there. All rows a test needs are saved before EvaluateRule is called, inside the same
 * TestDatabase scope.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.RulesEngine.CommonRules;
using FenlaRa.Service.Contracts.BackOffice;
using Xunit;

namespace FenlaRa.Tests
{
    // A request names the rule file (FenlaRa.RulesEngine.<State>Rules.dll) whose rules it runs.
    public class RulesTests
    {
        /// <summary>
        /// One id for the whole test class, shared by every test. The LocalComputerSetting rows the
        /// tests save carry it as SettingsId, and every request built by Request carries it as
        /// LocalComputerSettingId, which ties the two together.
        /// </summary>
        private static readonly Guid SettingsId = Guid.NewGuid();

        /// <summary>
        /// With WarnNoDeliveryVehicle switched on in the saved setting, a ticket with no vehicle
        /// make gets Warning and one with any make gets Success.
        /// </summary>
        [Theory]
        [InlineData(false, RuleEvaluationStatus.Warning)]
        [InlineData(true, RuleEvaluationStatus.Success)]
        public void CommonRuleWarnsWhenNoDeliveryVehicle(bool hasVehicle, RuleEvaluationStatus expected)
        {
            using (new TestDatabase())
            {
                Save(new LocalComputerSetting { Id = Guid.NewGuid(), SettingsId = SettingsId, WarnNoDeliveryVehicle = true });
                var request = Request(typeof(WarnIfNoDeliveryVehicle));
                // VehicleMakeId is nullable, so null stands for no vehicle and any new Guid counts
                // as having one.
                request.TicketInfo.VehicleMakeId = hasVehicle ? Guid.NewGuid() : null;
                var response = new EvaluateRulesResponse();

                // No RuleConfiguration is saved for this rule, so the configuration id passed is
                // Guid.Empty.
                WarnIfNoDeliveryVehicle.EvaluateRule(request, response, Guid.Empty);

                // Single also asserts that the rule added exactly one display-message result.
                Assert.Equal(expected, response.DisplayMessageRules.Single().RuleStatus);
            }
        }

        /// <summary>
        /// With WarnNoTareWeight on, a line whose TareWeight is 0 fails and one with 250 succeeds.
        /// </summary>
        [Theory]
        [InlineData(0, RuleEvaluationStatus.Failed)]
        [InlineData(250, RuleEvaluationStatus.Success)]
        public void GeorgiaRuleFailsLineWithoutTareWeight(int tare, RuleEvaluationStatus expected)
        {
            using (new TestDatabase())
            {
                Save(new LocalComputerSetting { Id = Guid.NewGuid(), SettingsId = SettingsId, WarnNoTareWeight = true });
                // The line is built with zero quantity and amount; only TareWeight, set next,
                // differs between the cases.
                var request = Request(typeof(RulesEngine.GeorgiaRules.WarnIfNoTareWeight), Line(Guid.NewGuid(), 0, 0));
                request.TicketInfo.LineItems[0].TareWeight = tare;
                var response = new EvaluateRulesResponse();

                RulesEngine.GeorgiaRules.WarnIfNoTareWeight.EvaluateRule(request, response, Guid.Empty);

                Assert.Equal(expected, response.DisplayMessageRules.Single().RuleStatus);
            }
        }

        /// <summary>
        /// Without a certificate of the type linked to the commodity, a purchase needs
        /// ManagerApproval; with one it passes.
        /// </summary>
        [Theory]
        [InlineData(false, RuleEvaluationStatus.ManagerApproval)]
        [InlineData(true, RuleEvaluationStatus.Pass)]
        public void CertificateRuleNeedsActiveCertificateForPurchase(bool holdsCertificate, RuleEvaluationStatus expected)
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var commodityId = Guid.NewGuid();
                var typeId = Guid.NewGuid();
                // The certificate type's RequiredParameters is itself a serialized ParameterList,
                // with a Requirement option flagging Purchase.
                var purchase = new ParameterInformation { ParameterName = "Requirement" };
                purchase.AvailableOptions.Add(new ParameterValueInformation { Value = "Purchase", BoolValue = true });
                // The CertificateTypeCommodityXLink links the converter commodity to the CAT
                // certificate type; customer, commodity, type and link all go in one Save.
                Save(new Customer { Id = customerId },
                     new Commodity { Id = commodityId, PrintDescription = "Catalytic converter" },
                     new CertificateType { Id = typeId, Code = "CAT", Description = "Converter seller", RequiredParameters = Xml(purchase) },
                     new CertificateTypeCommodityXLink { Id = Guid.NewGuid(), CertificateTypeId = typeId, CommodityId = commodityId });
                // Only the passing case saves a customer certificate of that type, with
                // DateCreated and LastModifiedDate set to now.
                if (holdsCertificate)
                    Save(new CustomerCertificate { Id = Guid.NewGuid(), CustomerId = customerId, CertificateTypeId = typeId, Status = 1, DateCreated = DateTime.Now, LastModifiedDate = DateTime.Now });
                // The rule configuration lists certificate types as a multi-select dropdown whose
                // option values are type ids written as strings.
                var types = new ParameterInformation { ParameterName = "CertificateTypes", ParameterControlType = ReportParameterControlTypes.MultiSelectDropdown };
                types.AvailableOptions.Add(new ParameterValueInformation { Value = typeId.ToString() });
                var request = Request(typeof(RulesEngine.CertificateRules.ItemAllowed), Line(commodityId, 1, 40));
                // The request is marked as purchase-item evaluation, and the asserts read
                // PurchaseItemRules.
                request.EventType = RuleEventType.EvaluatePurchaseItemRules;
                request.TicketInfo.PayToId = customerId;
                var response = new EvaluateRulesResponse();

                RulesEngine.CertificateRules.ItemAllowed.EvaluateRule(request, response, Configure(types));

                var result = response.PurchaseItemRules.Single();
                Assert.Equal(expected, result.RuleStatus);
                // Both cases name CAT as the needed certificate type, so the type is reported even
                // when the customer holds it.
                Assert.Equal("CAT", result.NeededCertificateTypes.Single().CodeValue);
            }
        }

        // 50 on the ticket plus 60 bought today on an earlier ticket exceeds 100; a voided earlier ticket doesn't count,
        // nor, over one day, one closed yesterday.
        [Theory]
        [InlineData(TicketHeaderStatus.Closed, 0, RuleEvaluationStatus.Failed)]
        [InlineData(TicketHeaderStatus.Void, 0, RuleEvaluationStatus.Pass)]
        [InlineData(TicketHeaderStatus.Closed, 1, RuleEvaluationStatus.Pass)]
        public void FloridaRuleLimitsQuantityBoughtOverDays(TicketHeaderStatus earlierTicket, int daysAgo, RuleEvaluationStatus expected)
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var commodityId = Guid.NewGuid();
                var earlierId = Guid.NewGuid();
                // A daysAgo of 0 closes the earlier ticket now, and 1 closes it a day back,
                // outside the window set by Days = 1. Its status comes from the case, cast to the
                // int column.
                Save(new Customer { Id = customerId },
                     new Commodity { Id = commodityId, PrintDescription = "Copper" },
                     new TicketHead { Id = earlierId, CustomerId = customerId, TicketStatus = (int)earlierTicket, DateClosed = DateTime.Now.AddDays(-daysAgo) },
                     new TicketItem { Id = Guid.NewGuid(), TicketHeadId = earlierId, CommodityId = commodityId, Quantity = 60 });
                var commodities = new ParameterInformation { ParameterName = "Commodities" };
                commodities.AvailableOptions.Add(new ParameterValueInformation { Value = commodityId.ToString() });
                var request = Request(typeof(RulesEngine.FloridaRules.MaximumItemsAllowed), Line(commodityId, 50, 0));
                // CustomerId and PayToId are both the saved customer, the same one the earlier
                // ticket belongs to.
                request.TicketInfo.CustomerId = request.TicketInfo.PayToId = customerId;
                var response = new EvaluateRulesResponse();

                // Amount and Days are passed as text parameters, and Commodities lists the
                // commodity the limit applies to.
                RulesEngine.FloridaRules.MaximumItemsAllowed.EvaluateRule(request, response,
                    Configure(commodities, new ParameterInformation { ParameterName = "Amount", TextValue = "100" }, new ParameterInformation { ParameterName = "Days", TextValue = "1" }));

                Assert.Equal(expected, response.PurchaseItemRules.Single().RuleStatus);
                // Besides the line result, the response's overall StatusLevel is Failed exactly
                // when the line failed, and not when it passed.
                Assert.Equal(expected == RuleEvaluationStatus.Failed, response.StatusLevel == RuleEvaluationStatus.Failed);
            }
        }

        // Over the 1000 threshold the configured commodity is paid by a Check line; under it all goes to the payee's Cash.
        [Theory]
        [InlineData(1500, true)]
        [InlineData(800, false)]
        public void MichiganRuleRequiresCheckForAmountOverThreshold(int copperAmount, bool checkRequired)
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var copperId = Guid.NewGuid();
                // The saved payee pays by Cash, the method the amount not moved to a check keeps.
                Save(new Customer { Id = customerId, FirstName = "Ann", LastName = "Lee", PaymentMethodId = (int)PaymentMethod.Cash });
                var paymentType = new ParameterInformation { ParameterName = "PaymentType" };
                // PaymentType's Check option, flagged true, is the method required over the
                // threshold.
                paymentType.AvailableOptions.Add(new ParameterValueInformation { Value = "Check", BoolValue = true });
                var commodities = new ParameterInformation { ParameterName = "Commodities" };
                commodities.AvailableOptions.Add(new ParameterValueInformation { Value = copperId.ToString() });
                // Two lines: the configured copper at copperAmount, and another commodity at 100
                // that is outside the Commodities parameter.
                var request = Request(typeof(RulesEngine.MichiganRules.RequrePaymentTypeForCommodityOverAmount), Line(copperId, 1, copperAmount), Line(Guid.NewGuid(), 1, 100));
                request.TicketInfo.CustomerId = request.TicketInfo.PayToId = customerId;
                // The threshold is converted at the factor the ticket's yard closed it at, so the ticket and its yard are saved.
                var yardId = Guid.NewGuid();
                // The TicketHead reuses request.TicketInfo.Id; a fresh id would leave the
                // request's own ticket without a saved row or yard.
                Save(new Yard { Id = yardId, Name = "Main" }, new GeneralOption { Id = Guid.NewGuid(), YardId = yardId }, new TicketHead { Id = request.TicketInfo.Id, YardId = yardId });
                var response = new EvaluateRulesResponse();

                RulesEngine.MichiganRules.RequrePaymentTypeForCommodityOverAmount.EvaluateRule(request, response,
                    Configure(paymentType, commodities, new ParameterInformation { ParameterName = "Amount", TextValue = "1000" }));

                // For 1500 there is a Check line; for 800 there is none.
                Assert.Equal(checkRequired, response.ApLineItems.Any(l => l.PaymentMethod == PaymentMethod.Check));
                // With nothing paid earlier that day, only the part over the threshold goes to the check.
                Assert.Equal(Math.Max(copperAmount - 1000, 0), response.ApLineItems.Where(l => l.PaymentMethod == PaymentMethod.Check).Sum(l => l.AmountDue));
                // The split keeps the total. For 1500, the lines add up to 1500 + 100 = 1600, of
                // which 500 is on the check. For 800 they add up to 900, with nothing on a check.
                Assert.Equal(copperAmount + 100, response.ApLineItems.Sum(l => l.AmountDue));
                // Either way the payment rule reports Success, so needing a check is not a
                // failure.
                Assert.Equal(RuleEvaluationStatus.Success, response.PaymentRules.Single().RuleStatus);
            }
        }

        /// <summary>
        /// RunClassConstructor runs the rule type's static constructor first, if it hasn't run yet.
        /// RuleFileName is the first three parts of the rule's namespace plus .dll, so
        /// FenlaRa.RulesEngine.GeorgiaRules gives FenlaRa.RulesEngine.GeorgiaRules.dll. Each call
        /// gets a new ticket id, and lines are appended in the order given.
        /// </summary>
        private static EvaluateRulesRequest Request(Type rule, params LineItemInformation[] lines)
        {
            RuntimeHelpers.RunClassConstructor(rule.TypeHandle);
            var request = new EvaluateRulesRequest { LocalComputerSettingId = SettingsId, RuleFileName = string.Join(".", rule.Namespace.Split('.').Take(3)) + ".dll" };
            request.TicketInfo.Id = Guid.NewGuid();
            request.TicketInfo.LineItems.AddRange(lines);
            return request;
        }

        /// <summary>
        /// The same amount goes into ExtendedAmount and ExtendedAmountInAssignedCurrency, so the
        /// two always agree. Only the Id of the line's Commodity is set.
        /// </summary>
        private static LineItemInformation Line(Guid commodityId, decimal quantity, decimal amount)
        {
            var line = new LineItemInformation { Quantity = quantity, ExtendedAmount = amount, ExtendedAmountInAssignedCurrency = amount, PrintDescription = "Line" };
            line.Commodity.Id = commodityId;
            return line;
        }

        /// <summary>
        /// Serializes the parameters into one ParameterList, saves it as a new RuleConfiguration
        /// and returns that id for EvaluateRule; each call adds a new row.
        /// </summary>
        private static Guid Configure(params ParameterInformation[] parameters)
        {
            var configuration = new RuleConfiguration { Id = Guid.NewGuid(), ParameterValue = Xml(parameters) };
            Save(configuration);
            return configuration.Id;
        }

        /// <summary>
        /// Returns the XmlSerializer output of a ParameterList holding the parameters in order. It
        /// is used both for rule configurations and for a certificate type's RequiredParameters.
        /// </summary>
        private static string Xml(params ParameterInformation[] parameters)
        {
            var list = new ParameterList();
            list.Parameters.AddRange(parameters);
            var writer = new StringWriter();
            new XmlSerializer(typeof(ParameterList)).Serialize(writer, list);
            return writer.ToString();
        }

        /// <summary>
        /// Adds each row to the DbSet of its runtime type and saves them all in one SaveChanges, so
        /// rows of several entity types go in together. Each call opens and disposes its own
        /// context.
        /// </summary>
        private static void Save(params object[] rows)
        {
            using (var context = new FenlaRaEntities())
            {
                foreach (var row in rows)
                    context.Set(row.GetType()).Add(row);
                context.SaveChanges();
            }
        }
    }
}
