using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using Xunit;

namespace FenlaRa.Tests
{
    public class Area4Tests
    {
        private const string CertificateRules = "FenlaRa.RulesEngine.CertificateRules.dll";
        private static readonly Guid CertificateItemAllowed = Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3");

        // A converter bought by a seller without the configured certificate goes to manager approval; with it, it passes.
        // The rule files are listed first, so every rule assembly has set the shared RuleEngineHelper.RuleFileName.
        [Theory]
        [InlineData(false, RuleEvaluationStatus.ManagerApproval)]
        [InlineData(true, RuleEvaluationStatus.Pass)]
        public void EvaluateRulesRunsTheConfiguredCertificateRule(bool holdsCertificate, RuleEvaluationStatus expected)
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var commodityId = Guid.NewGuid();
                var typeId = Guid.NewGuid();
                var purchase = new ParameterInformation { ParameterName = "Requirement" };
                purchase.AvailableOptions.Add(new ParameterValueInformation { Value = "Purchase", BoolValue = true });
                var types = new ParameterInformation { ParameterName = "CertificateTypes", ParameterControlType = ReportParameterControlTypes.MultiSelectDropdown };
                types.AvailableOptions.Add(new ParameterValueInformation { Value = typeId.ToString() });
                BackOffice.Add(new Customer { Id = customerId },
                     new Commodity { Id = commodityId, PrintDescription = "Catalytic converter" },
                     new CertificateType { Id = typeId, Code = "CAT", Description = "Converter seller", RequiredParameters = Xml(purchase) },
                     new CertificateTypeCommodityXLink { Id = Guid.NewGuid(), CertificateTypeId = typeId, CommodityId = commodityId },
                     new RuleConfiguration { Id = Guid.NewGuid(), RuleId = CertificateItemAllowed, RuleEventType = (int)RuleEventType.EvaluatePurchaseItemRules, ParameterValue = Xml(types) });
                if (holdsCertificate)
                    BackOffice.Add(new CustomerCertificate { Id = Guid.NewGuid(), CustomerId = customerId, CertificateTypeId = typeId, Status = 1, DateCreated = DateTime.Now, LastModifiedDate = DateTime.Now });
                Assert.Contains(BackOffice.Call(s => s.GetRulesFiles(new GetRulesFilesRequest())).Files, f => f.Name == CertificateRules);
                var request = new EvaluateRulesRequest { EventType = RuleEventType.EvaluatePurchaseItemRules, RuleFileName = CertificateRules };
                request.TicketInfo.PayToId = customerId;
                var line = new LineItemInformation { Quantity = 1, ExtendedAmount = 40 };
                line.Commodity.Id = commodityId;
                request.TicketInfo.LineItems.Add(line);

                var response = BackOffice.Call(s => s.EvaluateRules(request));

                Assert.True(response.Success);
                Assert.Equal(1, response.RulesFound);
                Assert.Equal(expected, response.PurchaseItemRules.Single().RuleStatus);
            }
        }

        private static string Xml(params ParameterInformation[] parameters)
        {
            var list = new ParameterList();
            list.Parameters.AddRange(parameters);
            var writer = new StringWriter();
            new XmlSerializer(typeof(ParameterList)).Serialize(writer, list);
            return writer.ToString();
        }
    }
}
