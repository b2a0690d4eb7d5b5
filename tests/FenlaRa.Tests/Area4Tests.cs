using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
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

        // Two records of one seller (same licence) are found by name, flagged as duplicates and merged: the ticket and
        // vehicle of the merged one move to the kept one, and the merged one is no longer found.
        [Fact]
        public void CustomerFoundByNameIsMergedWithItsDuplicate()
        {
            using (new TestDatabase())
            {
                var keepId = Guid.NewGuid();
                var dupId = Guid.NewGuid();
                var ticketId = Guid.NewGuid();
                BackOffice.Add(Customer(keepId, "Ann", "Walker", "D100"), Customer(dupId, "Anne", "Walker", "D100"), Customer(Guid.NewGuid(), "Bob", "Stone", "X9"),
                    new TicketHead { Id = ticketId, CustomerId = dupId, PayToId = dupId, DateCreated = DateTime.Now },
                    new Vehicle { Id = Guid.NewGuid(), CustomerId = dupId, Plate = "ABC1", LastUpdate = DateTime.Now });

                var found = BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "walk", SearchFilter = CustomerSearchFilter.Last_Name }));
                Assert.Equal(new[] { keepId, dupId }.OrderBy(i => i), found.Collection.Select(c => c.Id).OrderBy(i => i));
                var duplicates = BackOffice.Call(s => s.CheckForDuplicateCustomer(new CheckForDuplicateCustomerRequest { IdNumber = "D100", IdState = "OH" }));
                Assert.True(duplicates.IsDuplicate);
                Assert.Equal(2, duplicates.CustomerIdList.Count);

                Assert.True(BackOffice.Call(s => s.MergeCustomer(new MergeCustomerRequest { CustomerId = keepId, MergeCustomerId = dupId })).Success);

                Assert.Equal(keepId, Assert.Single(BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "walk", SearchFilter = CustomerSearchFilter.Last_Name })).Collection).Id);
                var kept = BackOffice.Call(s => s.GetCustomer(new GetCustomerRequest { Id = keepId }));
                Assert.Equal("ABC1", Assert.Single(kept.Vehicles).Plate);
                using (var context = new FenlaRaEntities())
                    Assert.Equal(keepId, context.TicketHeads.Single(t => t.Id == ticketId).CustomerId);
                Assert.False(BackOffice.Call(s => s.MergeCustomer(new MergeCustomerRequest { CustomerId = keepId, MergeCustomerId = keepId })).Success);
            }
        }

        // A new customer gets the next number of its yard's prefix and is its own pay-to; a second save replaces its addresses;
        // a customer with tickets is not deleted but can be marked deleted.
        [Fact]
        public void CustomerSaveNumbersReplacesAddressesAndDeleteKeepsCustomersWithTickets()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                BackOffice.Add(new Yard { Id = yardId, Name = "North", CustomerNumberPrefix = "N", CreationDate = DateTime.Now }, Customer(Guid.NewGuid(), "Old", "One", "Z1", "N41"));
                var request = new SaveCustomerRequest();
                request.Customer.FirstName = "Cy";
                request.Customer.LastName = "Ruiz";
                request.Customer.CreatedInYardId = yardId;
                request.Addresses.Add(new CustomerAddressInformation { Address1 = "1 Main St" });
                request.Addresses.Add(new CustomerAddressInformation { Address1 = "2 Side St" });
                Assert.True(BackOffice.Call(s => s.SaveCustomer(request)).Success);
                var id = request.Customer.Id;
                var saved = BackOffice.Call(s => s.GetCustomer(new GetCustomerRequest { Id = id }));
                Assert.Equal("N42", saved.Customer.CustomerNumber);
                Assert.Equal(id, saved.Customer.PayToId);
                Assert.Equal(2, saved.Addresses.Count);

                request.Customer.CustomerNumber = "N42";
                request.Addresses.RemoveAt(1);
                request.Addresses[0].Id = saved.Addresses.Single(a => a.Address1 == "1 Main St").Id;
                Assert.True(BackOffice.Call(s => s.SaveCustomer(request)).Success);
                Assert.Equal("1 Main St", Assert.Single(BackOffice.Call(s => s.GetCustomerAddresses(new GetCustomerAddressesRequest { CustomerId = id })).Addresses).Address1);

                BackOffice.Add(new TicketHead { Id = Guid.NewGuid(), CustomerId = id, DateCreated = DateTime.Now });
                Assert.False(BackOffice.Call(s => s.DeleteCustomer(new DeleteCustomerRequest { Id = id })).Success);
                Assert.True(BackOffice.Call(s => s.DeleteCustomer(new DeleteCustomerRequest { Id = id, PseudoDelete = true })).Success);
                Assert.Empty(BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "Ruiz" })).Collection);
            }
        }

        private static Customer Customer(Guid id, string first, string last, string idNumber, string number = null)
        {
            return new Customer { Id = id, PayToId = id, BillToId = id, FirstName = first, LastName = last, IdNumber = idNumber, IdState = "OH", CustomerNumber = number ?? id.ToString("N").Substring(0, 8), CreatedDate = DateTime.Now, LastModifiedDate = DateTime.Now };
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
