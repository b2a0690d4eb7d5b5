/*
 * Tests of the back-office service run in process: each test opens a TestDatabase scope, seeds
 * rows straight through BackOffice.Add, calls operations through BackOffice.Call and asserts on
 * the responses, sometimes reading entities back through FenlaRaEntities. They cover rule
 * evaluation and rule configuration, customer search, merge, save and delete, rewards,
 * certificates, VIN decoding, quotes, purchase orders, LeadsOnline and BelmeVex reporting, and
 * government report validation. Because ServiceClient hands the service the very request objects
 * the tests build, ids the service assigns on save can be read back from those objects. Customer
 * builds linked customer rows, and Xml turns parameter lists into the XML strings that rule and
 * certificate rows store.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using Xunit;

namespace FenlaRa.Tests
{
    public class CustomersCertificatesAndRulesTests
    {
        /// <summary>
        /// File name of the certificate rules assembly. Tests use it both as the name GetRulesFiles
        /// must list and as EvaluateRulesRequest.RuleFileName, so configurations are counted only
        /// for rules of this file.
        /// </summary>
        private const string CertificateRules = "FenlaRa.RulesEngine.CertificateRules.dll";
        /// <summary>
        /// Id of the rule whose configurations the rule tests add; GetConfiguredRulesByCategory
        /// reports this rule under the name "Certificate Purchase Required".
        /// </summary>
        private static readonly Guid CertificateItemAllowed = Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3");

        // A converter bought by a seller without the configured certificate goes to manager approval; with it, it passes.
        // The rule files are listed first, so every rule assembly has set the shared RuleEngineHelper.RuleFileName.
        [Theory]
        [InlineData(false, RuleEvaluationStatus.ManagerApproval)]
        [InlineData(true, RuleEvaluationStatus.Pass)]
        public void EvaluateRulesRunsTheConfiguredCertificateRule(bool holdsCertificate, RuleEvaluationStatus expected)
        {
            // Each test body runs inside a TestDatabase scope that the using block disposes at the
            // end; the seeded rows and every expectation below belong to that scope.
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var commodityId = Guid.NewGuid();
                var typeId = Guid.NewGuid();
                // The "Requirement" parameter, with a "Purchase" option set true, is stored as XML
                // in the certificate type's RequiredParameters.
                var purchase = new ParameterInformation { ParameterName = "Requirement" };
                purchase.AvailableOptions.Add(new ParameterValueInformation { Value = "Purchase", BoolValue = true });
                // The "CertificateTypes" multi-select parameter has this test's certificate type
                // id as its one option and is stored as the rule configuration's ParameterValue,
                // which ties the configured rule to that type.
                var types = new ParameterInformation { ParameterName = "CertificateTypes", ParameterControlType = ReportParameterControlTypes.MultiSelectDropdown };
                types.AvailableOptions.Add(new ParameterValueInformation { Value = typeId.ToString() });
                // Seeds the customer, the commodity, the certificate type, a cross link placing
                // the commodity under that type, and one enabled configuration of the rule for the
                // purchase-item event.
                BackOffice.Add(new Customer { Id = customerId },
                     new Commodity { Id = commodityId, PrintDescription = "Catalytic converter" },
                     new CertificateType { Id = typeId, Code = "CAT", Description = "Converter seller", RequiredParameters = Xml(purchase) },
                     new CertificateTypeCommodityXLink { Id = Guid.NewGuid(), CertificateTypeId = typeId, CommodityId = commodityId },
                     new RuleConfiguration { Id = Guid.NewGuid(), RuleId = CertificateItemAllowed, RuleEventType = (int)RuleEventType.EvaluatePurchaseItemRules, ParameterValue = Xml(types) });
                // Only the Pass case gives the customer a certificate of that type; apart from
                // this row, both cases see identical data.
                if (holdsCertificate)
                    BackOffice.Add(new CustomerCertificate { Id = Guid.NewGuid(), CustomerId = customerId, CertificateTypeId = typeId, Status = 1, DateCreated = DateTime.Now, LastModifiedDate = DateTime.Now });
                // Contains fails here if the rules file is not listed, so a missing rules assembly
                // shows up at this step rather than as a wrong evaluation result.
                Assert.Contains(BackOffice.Call(s => s.GetRulesFiles(new GetRulesFilesRequest())).Files, f => f.Name == CertificateRules);
                var request = new EvaluateRulesRequest { EventType = RuleEventType.EvaluatePurchaseItemRules, RuleFileName = CertificateRules };
                // The ticket's pay-to is the seeded customer, the one whose certificate decides
                // the outcome.
                request.TicketInfo.PayToId = customerId;
                // One line of quantity 1 and extended amount 40 whose commodity is the one linked
                // to the certificate type.
                var line = new LineItemInformation { Quantity = 1, ExtendedAmount = 40 };
                line.Commodity.Id = commodityId;
                request.TicketInfo.LineItems.Add(line);

                var response = BackOffice.Call(s => s.EvaluateRules(request));

                // Success is true in both cases; only the status of the single purchase-item rule
                // result differs between them.
                Assert.True(response.Success);
                // RulesFound counts the one configuration seeded above.
                Assert.Equal(1, response.RulesFound);
                Assert.Equal(expected, response.PurchaseItemRules.Single().RuleStatus);
            }
        }

        // Only enabled configurations of the event (or of all events the rule allows) run, and only rules of the requested file.
        [Fact]
        public void EvaluateRulesRunsOnlyEnabledConfigurationsOfTheEventAndFile()
        {
            using (new TestDatabase())
            {
                // One enabled configuration for all events and one disabled configuration for the
                // purchase-item event; both carry an empty parameter list, and no customer or
                // certificate type is seeded.
                BackOffice.Add(new RuleConfiguration { Id = Guid.NewGuid(), RuleId = CertificateItemAllowed, RuleEventType = (int)RuleEventType.All, ParameterValue = Xml() },
                    new RuleConfiguration { Id = Guid.NewGuid(), RuleId = CertificateItemAllowed, RuleEventType = (int)RuleEventType.EvaluatePurchaseItemRules, IsDisabled = true, ParameterValue = Xml() });
                // Counts the rules an evaluation finds for an event and a file name, with no
                // ticket data in the request.
                Func<RuleEventType, string, int> found = (eventType, file) => BackOffice.Call(s => s.EvaluateRules(new EvaluateRulesRequest { EventType = eventType, RuleFileName = file })).RulesFound;

                // The 1 is the all-events configuration; the disabled one adds nothing.
                Assert.Equal(1, found(RuleEventType.EvaluatePurchaseItemRules, CertificateRules));
                // The close-ticket event finds 0 even though one configuration is for all events.
                Assert.Equal(0, found(RuleEventType.CloseTicket, CertificateRules));
                // Same event under another rules file name finds 0.
                Assert.Equal(0, found(RuleEventType.EvaluatePurchaseItemRules, "FenlaRa.RulesEngine.MichiganRules.dll"));
            }
        }

        // A rule that fails while it runs, here for a pay-to customer that is not on file, fails the whole evaluation.
        [Fact]
        public void EvaluateRulesFailsWhenARuleFails()
        {
            using (new TestDatabase())
            {
                // A configuration of a rule other than CertificateItemAllowed, for the
                // certificate-payment-type event, with an empty parameter list.
                BackOffice.Add(new RuleConfiguration { Id = Guid.NewGuid(), RuleId = Guid.Parse("91dde917-9179-41c0-876f-080696192442"), RuleEventType = (int)RuleEventType.EvaluateCertificatePaymentType, ParameterValue = Xml() });
                Assert.Contains(BackOffice.Call(s => s.GetRulesFiles(new GetRulesFilesRequest())).Files, f => f.Name == CertificateRules);
                var request = new EvaluateRulesRequest { EventType = RuleEventType.EvaluateCertificatePaymentType, RuleFileName = CertificateRules };
                // A fresh id that matches no Customer row is the pay-to.
                request.TicketInfo.PayToId = Guid.NewGuid();

                var response = BackOffice.Call(s => s.EvaluateRules(request));

                // The rule is still found, yet the response reports failure and returns no AP line
                // items.
                Assert.Equal(1, response.RulesFound);
                Assert.False(response.Success);
                Assert.Empty(response.ApLineItems);
            }
        }

        // A pay-to customer exempt from the pay limit keeps the AP items it came with and gets the Allow payment rule.
        [Fact]
        public void EvaluateRulesKeepsTheApItemsOfAnExemptPayee()
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                // Same rule and event as the failing test, but this pay-to customer exists and has
                // ExemptPayLimit set.
                BackOffice.Add(new Customer { Id = customerId, ExemptPayLimit = true },
                    new RuleConfiguration { Id = Guid.NewGuid(), RuleId = Guid.Parse("91dde917-9179-41c0-876f-080696192442"), RuleEventType = (int)RuleEventType.EvaluateCertificatePaymentType, ParameterValue = Xml() });
                Assert.Contains(BackOffice.Call(s => s.GetRulesFiles(new GetRulesFilesRequest())).Files, f => f.Name == CertificateRules);
                var request = new EvaluateRulesRequest { EventType = RuleEventType.EvaluateCertificatePaymentType, RuleFileName = CertificateRules };
                request.TicketInfo.PayToId = customerId;
                // One AP item of 40 paid by check goes in; the asserts expect that single item to
                // come back with its amount of 40.
                request.ApLineItems.Add(new AccountPayableLineItemInformation { AmountDue = 40, PaymentMethod = PaymentMethod.Check });

                var response = BackOffice.Call(s => s.EvaluateRules(request));

                Assert.True(response.Success);
                Assert.Equal(40, response.ApLineItems.Single().AmountDue);
                Assert.Equal(RuleEvaluationStatus.Allow, response.PaymentRules.Single().RuleStatus);
            }
        }

        // A rule configured for a category is listed with its rule's name, reordered, and deleted.
        [Fact]
        public void ConfiguredRulesByCategoryAreSavedReorderedAndDeleted()
        {
            using (new TestDatabase())
            {
                // Two configurations of the same rule, category and event, with sequences 0 and 1;
                // each save must report success.
                foreach (var sequence in new[] { 0, 1 })
                    Assert.True(BackOffice.Call(s => s.SaveConfiguredRule(new SaveConfiguredRuleRequest { RuleId = CertificateItemAllowed, RuleCategory = RuleCategory.TicketItem, RuleEventType = RuleEventType.SaleCommodity, Sequence = sequence })).Success);
                // Re-reads the ticket-item category on every call, so later asserts see the effect
                // of the reorder and the delete.
                Func<System.Collections.Generic.List<RuleQuickInformation>> list = () => BackOffice.Call(s => s.GetConfiguredRulesByCategory(new GetConfiguredRulesByCategoryRequest { Category = RuleCategory.TicketItem })).Rules;
                var rules = list();
                Assert.Equal(2, rules.Count);
                Assert.All(rules, r => Assert.Equal("Certificate Purchase Required", r.Name));

                // Swaps the two: the one listed second gets sequence 0 and the first gets 1.
                var reorder = new SaveCongfiguredRuleSequenceRequest();
                reorder.Rules.Add(new RuleQuickInformation { Id = rules[1].Id, Sequence = 0 });
                reorder.Rules.Add(new RuleQuickInformation { Id = rules[0].Id, Sequence = 1 });
                Assert.True(BackOffice.Call(s => s.SaveCongfiguredRuleSequence(reorder)).Success);
                // The former second configuration is now listed first, so the list follows
                // Sequence.
                Assert.Equal(rules[1].Id, list()[0].Id);
                // Deleting the first configuration leaves only the former second one.
                Assert.True(BackOffice.Call(s => s.DeleteRule(new DeleteRuleRequest { RuleConfigurationId = rules[0].Id })).Success);
                Assert.Equal(rules[1].Id, Assert.Single(list()).Id);
                // Deleting an id that is no longer on file reports failure.
                Assert.False(BackOffice.Call(s => s.DeleteRule(new DeleteRuleRequest { RuleConfigurationId = rules[0].Id })).Success);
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
                // Ann and Anne Walker share licence D100 and, through Customer, state OH; Bob
                // Stone has another licence and name. The ticket and the vehicle belong to the
                // duplicate.
                BackOffice.Add(Customer(keepId, "Ann", "Walker", "D100"), Customer(dupId, "Anne", "Walker", "D100"), Customer(Guid.NewGuid(), "Bob", "Stone", "X9"),
                    new TicketHead { Id = ticketId, CustomerId = dupId, PayToId = dupId, DateCreated = DateTime.Now },
                    new Vehicle { Id = Guid.NewGuid(), CustomerId = dupId, Plate = "ABC1", LastUpdate = DateTime.Now });

                // A lower-case fragment of the last name matches both Walkers and not Stone; both
                // id lists are sorted because the result order is not asserted.
                var found = BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "walk", SearchFilter = CustomerSearchFilter.Last_Name }));
                Assert.Equal(new[] { keepId, dupId }.OrderBy(i => i), found.Collection.Select(c => c.Id).OrderBy(i => i));
                // PayToLastName equals the customer's own last name here because Customer makes
                // every seeded customer its own pay-to.
                Assert.All(found.Collection, c => Assert.Equal("Walker", c.PayToLastName));
                // Licence number and state together find both Walker records.
                var duplicates = BackOffice.Call(s => s.CheckForDuplicateCustomer(new CheckForDuplicateCustomerRequest { IdNumber = "D100", IdState = "OH" }));
                Assert.True(duplicates.IsDuplicate);
                Assert.Equal(2, duplicates.CustomerIdList.Count);

                // Merges the duplicate into the kept record.
                Assert.True(BackOffice.Call(s => s.MergeCustomer(new MergeCustomerRequest { CustomerId = keepId, MergeCustomerId = dupId })).Success);

                // After the merge, the search finds only the kept record.
                Assert.Equal(keepId, Assert.Single(BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "walk", SearchFilter = CustomerSearchFilter.Last_Name })).Collection).Id);
                var kept = BackOffice.Call(s => s.GetCustomer(new GetCustomerRequest { Id = keepId }));
                // The duplicate's vehicle is now listed under the kept customer.
                Assert.Equal("ABC1", Assert.Single(kept.Vehicles).Plate);
                // The ticket is checked straight in the database: its CustomerId now points to the
                // kept customer.
                using (var context = new FenlaRaEntities())
                    Assert.Equal(keepId, context.TicketHeads.Single(t => t.Id == ticketId).CustomerId);
                // Merging a customer into itself is refused.
                Assert.False(BackOffice.Call(s => s.MergeCustomer(new MergeCustomerRequest { CustomerId = keepId, MergeCustomerId = keepId })).Success);
            }
        }

        // A new customer gets the next number of its yard's prefix (of all numbers without a prefix) and is its own pay-to; a second save replaces its addresses;
        // a customer with tickets is not deleted but can be marked deleted.
        [Fact]
        public void CustomerSaveNumbersReplacesAddressesAndDeleteKeepsCustomersWithTickets()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                // Yard North numbers with prefix N, and an N41 customer exists; the customer
                // numbered 7 holds the highest number without a prefix.
                BackOffice.Add(new Yard { Id = yardId, Name = "North", CustomerNumberPrefix = "N", CreationDate = DateTime.Now }, Customer(Guid.NewGuid(), "Old", "One", "Z1", "N41"),
                    Customer(Guid.NewGuid(), "Al", "Two", "Z2", "7"));
                // A new customer of that yard, with two addresses and neither a number nor an id.
                var request = new SaveCustomerRequest();
                request.Customer.FirstName = "Cy";
                request.Customer.LastName = "Ruiz";
                request.Customer.CreatedInYardId = yardId;
                request.Addresses.Add(new CustomerAddressInformation { Address1 = "1 Main St" });
                request.Addresses.Add(new CustomerAddressInformation { Address1 = "2 Side St" });
                Assert.True(BackOffice.Call(s => s.SaveCustomer(request)).Success);
                // The id is read from the request after the save; this works because the
                // in-process service receives the same request object.
                var id = request.Customer.Id;
                var saved = BackOffice.Call(s => s.GetCustomer(new GetCustomerRequest { Id = id }));
                // N41 is the highest N number, so the next one is N42.
                Assert.Equal("N42", saved.Customer.CustomerNumber);
                Assert.Equal(id, saved.Customer.PayToId);
                Assert.Equal(2, saved.Addresses.Count);
                // With no yard given, the number follows the highest unprefixed number: 7 gives 8.
                var unprefixed = new SaveCustomerRequest();
                unprefixed.Customer.LastName = "Lee";
                Assert.True(BackOffice.Call(s => s.SaveCustomer(unprefixed)).Success);
                Assert.Equal("8", BackOffice.Call(s => s.GetCustomer(new GetCustomerRequest { Id = unprefixed.Customer.Id })).Customer.CustomerNumber);

                // The second save keeps N42 and sends one address carrying the id of the saved "1
                // Main St" row; afterwards that address alone is on file.
                request.Customer.CustomerNumber = "N42";
                request.Addresses.RemoveAt(1);
                request.Addresses[0].Id = saved.Addresses.Single(a => a.Address1 == "1 Main St").Id;
                Assert.True(BackOffice.Call(s => s.SaveCustomer(request)).Success);
                Assert.Equal("1 Main St", Assert.Single(BackOffice.Call(s => s.GetCustomerAddresses(new GetCustomerAddressesRequest { CustomerId = id })).Addresses).Address1);

                // Once a ticket references the customer, a plain delete fails while a
                // pseudo-delete succeeds, after which a search for "Ruiz" finds nothing.
                BackOffice.Add(new TicketHead { Id = Guid.NewGuid(), CustomerId = id, DateCreated = DateTime.Now });
                Assert.False(BackOffice.Call(s => s.DeleteCustomer(new DeleteCustomerRequest { Id = id })).Success);
                Assert.True(BackOffice.Call(s => s.DeleteCustomer(new DeleteCustomerRequest { Id = id, PseudoDelete = true })).Success);
                Assert.Empty(BackOffice.Call(s => s.SearchCustomers(new SearchCustomersRequest { SearchText = "Ruiz" })).Collection);
            }
        }

        // Rewards start over from a given balance plus the points of the customer's tickets (a voided one doesn't count); a reset zeroes all.
        [Fact]
        public void RewardsOverrideRecountsTicketPointsAndResetClearsBalances()
        {
            using (new TestDatabase())
            {
                var id = Guid.NewGuid();
                var closedId = Guid.NewGuid();
                var voidId = Guid.NewGuid();
                // A closed ticket with an item worth 30 points and a void ticket with an item
                // worth 500.
                BackOffice.Add(Customer(id, "Dee", "Park", "R1"),
                    new TicketHead { Id = closedId, CustomerId = id, TicketStatus = (int)TicketHeaderStatus.Closed, DateCreated = DateTime.Now },
                    new TicketHead { Id = voidId, CustomerId = id, TicketStatus = (int)TicketHeaderStatus.Void, DateCreated = DateTime.Now },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = closedId, PointsAwarded = 30, DateCreated = DateTime.Now },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = voidId, PointsAwarded = 500, DateCreated = DateTime.Now });

                // Starting balance 10 plus the closed ticket's 30 gives 40; counting the void
                // ticket's 500 would have given 540.
                Assert.Equal(40, BackOffice.Call(s => s.OverrideRewards(new OverrideRewardsRequest { CustomerId = id, StartingAwardBalance = 10, OverrideAllTickets = true })).AwardBalance);
                // The balance query also returns 40, so the override was stored.
                Assert.Equal(40, BackOffice.Call(s => s.GetCustomerRewardPointsBalance(new GetCustomerRewardPointsBalanceRequest { CustomerId = id })).PointsBalance);
                // ResetRewards takes an empty request and zeroes this customer's balance along
                // with all others.
                Assert.True(BackOffice.Call(s => s.ResetRewards(new ResetRewardsRequest())).Success);
                Assert.Equal(0, BackOffice.Call(s => s.GetCustomerRewardPointsBalance(new GetCustomerRewardPointsBalanceRequest { CustomerId = id })).PointsBalance);
            }
        }

        // Certificates issued without a number are numbered in turn for the type; an expired one is not active and not valid for a ticket.
        [Fact]
        public void CertificateIssuedToCustomerIsNumberedAndCountsOnlyWhileUnexpired()
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var typeId = Guid.NewGuid();
                var ticketId = Guid.NewGuid();
                BackOffice.Add(Customer(customerId, "Eve", "Moss", "C1"), new TicketHead { Id = ticketId, CustomerId = customerId, DateCreated = DateTime.Now });
                // Type CAT whose default number type is Auto_Generate, so certificates saved
                // without a number get one.
                var type = new SaveCertificateTypeRequest();
                type.CertificateType.Id = typeId;
                type.CertificateType.Code = "CAT";
                type.CertificateType.DefaultNumberType = (int)CertificateNumberType.Auto_Generate;
                Assert.True(BackOffice.Call(s => s.SaveCertificateType(type)).Success);
                // Builds an active certificate of that type for the customer; the certificates
                // built here differ only in their expiry.
                Func<DateTime, SaveCertificateRequest> issue = expires => new SaveCertificateRequest
                {
                    Certificate = new CertificateInformation { CustomerId = customerId, CertificateTypeId = typeId, Status = (int)CertificateStatus.Active, ExpirationDate = expires }
                };
                // Saved first, the expired certificate takes number 1, and on its own it does not
                // make the customer's type valid for the ticket.
                var expired = issue(DateTime.Today.AddDays(-1));
                Assert.True(BackOffice.Call(s => s.SaveCertificate(expired)).Success);
                Assert.False(BackOffice.Call(s => s.GetCertificateTypesForTicket(new GetCertificateTypesForTicketRequest { Ids = { typeId }, TicketId = ticketId })).CertificateTypes.Single().CustomerHasValidType);
                // The unexpired certificate takes number 2.
                Assert.True(BackOffice.Call(s => s.SaveCertificate(issue(DateTime.Today.AddYears(1)))).Success);

                var all = BackOffice.Call(s => s.GetCertificatesByCustomer(new GetCertificatesByCustomerRequest { CustomerId = customerId }));
                // Numbers are sorted before comparing because the list order is not asserted.
                Assert.Equal(new[] { "1", "2" }, all.Certificates.Select(c => c.CertificateNumber).OrderBy(n => n));
                // Customer and CertificateType together read "Eve Moss CAT": the customer's full
                // name followed by the type code.
                Assert.All(all.Certificates, c => Assert.Equal("Eve Moss CAT", c.Customer + " " + c.CertificateType));
                // ActiveOnly leaves out the expired certificate number 1.
                Assert.Equal("2", Assert.Single(BackOffice.Call(s => s.GetCertificatesByCustomer(new GetCertificatesByCustomerRequest { CustomerId = customerId, ActiveOnly = true })).Certificates).CertificateNumber);
                // Now the type is valid for the ticket, and the related certificate is the
                // unexpired number 2.
                var forTicket = BackOffice.Call(s => s.GetCertificateTypesForTicket(new GetCertificateTypesForTicketRequest { Ids = { typeId }, TicketId = ticketId })).CertificateTypes.Single();
                Assert.True(forTicket.CustomerHasValidType);
                Assert.Equal("2", forTicket.CustomerRelatedCertificate.CertificateNumber);
                // Resends the expired request with an empty id and a certificate type id that has
                // no row; that save reports failure.
                expired.Certificate.Id = Guid.Empty;
                expired.Certificate.CertificateTypeId = Guid.NewGuid();
                Assert.False(BackOffice.Call(s => s.SaveCertificate(expired)).Success);
            }
        }

        // A VIN with a good check digit is decoded from the stored pattern and its make and model are added once; a bad check digit is not decoded.
        [Fact]
        public void VinIsDecodedAndItsMakeAddedOnce()
        {
            using (new TestDatabase())
            {
                // The stored decode row holds a ten-character pattern, the first eight characters
                // of the test VIN followed by its tenth and eleventh, and its YEAR gives the 1989
                // asserted below.
                BackOffice.Add(new VehicleIdentificationNumberDecode { Id = Guid.NewGuid(), VIN = "1M8GDM9AKP", YEAR = "1989", MAKE = "Motor Coach", MODEL = "MC-9" });
                Func<string, VehicleIdentificationNumberDecodeInformation> decode = vin => BackOffice.Call(s => s.GetVehicleIdentificationDecode(
                    new Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeRequest { VehicleIdentificationNumber = vin })).DecodedVehicleIdentificationNumber;

                // The first decode of a matching VIN adds both the make and the model.
                var first = decode("1M8GDM9AXKP042788");
                Assert.True(first.IsValid && first.AddedMake && first.AddedModel);
                Assert.Equal(1989, first.Year1);
                // Decoding the same VIN again adds nothing and returns the same model id.
                var second = decode("1M8GDM9AXKP042788");
                Assert.False(second.AddedMake || second.AddedModel);
                Assert.Equal(first.VehicleModelId, second.VehicleModelId);
                // This VIN differs from the first only in its ninth character, 1 instead of X, and
                // is reported invalid.
                Assert.False(decode("1M8GDM9A1KP042788").IsValid);
                // The make added by the first decode is found by a lower-case name.
                Assert.True(BackOffice.Call(s => s.GetDoesVehicleMakeExist(new Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistRequest { Make = "motor coach" })).Exists);
            }
        }

        // A saved quote is numbered and listed for its customer with its commodities; once expired it is listed only when asked for.
        [Fact]
        public void QuoteIsListedForItsCustomerUntilItExpires()
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                BackOffice.Add(Customer(customerId, "Flo", "Hart", "Q1"));
                // A quote that expired yesterday, with two commodities.
                var quote = new QuoteInformation { CustomerId = customerId, Description = "Copper", Expiration = DateTime.Today.AddDays(-1) };
                quote.Commodities.Add(new QuoteCommodityInformation { CommodityId = Guid.NewGuid(), Price = 2.5m, Weight = 100 });
                quote.Commodities.Add(new QuoteCommodityInformation { CommodityId = Guid.NewGuid(), Price = 1m, Weight = 50 });
                Assert.True(BackOffice.Call(s => s.SaveQuote(new SaveQuoteRequest { Quote = quote })).Success);

                // The default list leaves the expired quote out.
                Assert.Empty(BackOffice.Call(s => s.GetQuoteListByCustomer(new GetQuoteListByCustomerRequest { CustomerId = customerId })).QuoteList);
                // With IncludeExpiredQuotes set, the quote is listed as number 1 with its 2
                // commodities counted.
                var listed = Assert.Single(BackOffice.Call(s => s.GetQuoteListByCustomer(new GetQuoteListByCustomerRequest { CustomerId = customerId, IncludeExpiredQuotes = true })).QuoteList);
                Assert.Equal(1, listed.QuoteNumber);
                Assert.Equal(2, listed.CommoditiesAssigned);
            }
        }

        // A purchase order is numbered with its line amounts; opened for edit it is locked to that user, so another user finds it locked.
        [Fact]
        public void PurchaseOrderIsSavedAndLockedToItsEditor()
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var first = Guid.NewGuid();
                // User "gil" is seeded so the lock can report a user name.
                BackOffice.Add(Customer(customerId, "Gil", "Ames", "P1"), new User { Id = first, UserName = "gil" });
                var order = new PurchaseOrderHeadInformation { CustomerId = customerId, Description = "Steel" };
                // One item: price 0.25 times order weight 1000 gives the extended amount of 250
                // asserted below.
                order.Items.Add(new PurchaseOrderItemInformation { CommodityId = Guid.NewGuid(), Price = 0.25m, OrderWeight = 1000, PrintDescription = "Steel" });
                Assert.True(BackOffice.Call(s => s.SavePurchaseOrder(new SavePurchaseOrderRequest { PurchaseOrder = order })).Success);

                // order.Id is set on the same object by the in-process save; gil opening the order
                // for edit at workstation A finds no lock.
                var opened = BackOffice.Call(s => s.GetPurchaseOrder(new GetPurchaseOrderRequest { Id = order.Id, ForEdit = true, CurrentUserId = first, Workstation = "A" }));
                Assert.Equal(ItemLockEnum.ItemIsNotLocked, opened.ItemLockEnum);
                Assert.Equal(1, opened.PurchaseOrder.OrderNumber);
                Assert.Equal(250m, opened.PurchaseOrder.Items.Single().ExtendedAmount);
                // Another user at workstation B then finds the order locked, and the lock names
                // gil.
                var other = BackOffice.Call(s => s.GetPurchaseOrder(new GetPurchaseOrderRequest { Id = order.Id, ForEdit = true, CurrentUserId = Guid.NewGuid(), Workstation = "B" }));
                Assert.Equal(ItemLockEnum.ItemIsLocked, other.ItemLockEnum);
                Assert.Equal("gil", other.ItemLockedBy);
                // In the customer's order list, the order's Commodities entry reads "Steel", the
                // description of its only item.
                Assert.Equal("Steel", Assert.Single(BackOffice.Call(s => s.GetPurchaseOrderList(new GetPurchaseOrderListRequest { CustomerId = customerId })).PurchaseOrders).Commodities);
            }
        }

        // The yard's LeadsOnline settings are saved and read back; the report lists the yard's closed tickets in the range, prices left out when exempt.
        [Fact]
        public void LeadsOnlineSettingsAndReportOfTheYardsTickets()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                var customerId = Guid.NewGuid();
                var ticketId = Guid.NewGuid();
                // Ticket 77 is closed in this yard and has one Brass item priced 1.75; ticket 78
                // belongs to another yard and is not closed.
                BackOffice.Add(Customer(customerId, "Hal", "Ito", "L1"),
                    new TicketHead { Id = ticketId, CustomerId = customerId, YardId = yardId, TicketNumber = 77, TicketStatus = (int)TicketHeaderStatus.Closed, DateCreated = DateTime.Now, DateClosed = DateTime.Now },
                    new TicketHead { Id = Guid.NewGuid(), CustomerId = customerId, YardId = Guid.NewGuid(), TicketNumber = 78, DateCreated = DateTime.Now, DateClosed = DateTime.Now },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, PrintDescription = "Brass", Price = 1.75m, ExtendedAmount = 35m, DateCreated = DateTime.Now });
                // Only YardId and StoreId are set; reading the settings back by yard returns the
                // store id.
                var settings = new SaveLeadsOnlineSettingsRequest();
                settings.LeadsOnlineSettings.YardId = yardId;
                settings.LeadsOnlineSettings.StoreId = "S9";
                Assert.True(BackOffice.Call(s => s.SaveLeadsOnlineSettings(settings)).Success);
                Assert.Equal("S9", BackOffice.Call(s => s.GetLeadsOnlineData(new GetLeadsOnlineDataRequest { YardId = yardId })).LeadsOnlineSettings.StoreId);

                // A range from today to tomorrow with IsPriceExempt set.
                var report = new GetLeadsOnlineReportRequest();
                report.LeadsOnlineReportInfo.YardId = yardId;
                report.LeadsOnlineReportInfo.NewBeginDate = DateTime.Today;
                report.LeadsOnlineReportInfo.NewEndDate = DateTime.Today.AddDays(1);
                report.LeadsOnlineReportInfo.IsPriceExempt = true;
                var lines = BackOffice.Call(s => s.GetLeadsOnlineReport(report)).CsvStringLineList;
                // Two lines come back; the test does not inspect the first, and the second is
                // ticket 77 with its fields in quotes. Because of the price exemption, 1.75 does
                // not appear in it.
                Assert.Equal(2, lines.Count);
                Assert.StartsWith("\"77\"", lines[1]);
                Assert.Contains("\"Brass\"", lines[1]);
                Assert.DoesNotContain("1.75", lines[1]);
            }
        }

        // Paid tickets are picked by receipt number range; a log saved for them counts its items and those that passed.
        [Fact]
        public void BelmeVexTransactionsByReceiptRangeAndTheirLog()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                var customerId = Guid.NewGuid();
                var serviceId = Guid.NewGuid();
                // The BelmeVex service row ties the yard to the log saved later.
                BackOffice.Add(Customer(customerId, "Ida", "Lund", "B1"), new MiddleTier.BelmeVexService { Id = serviceId, YardId = yardId });
                // Receipts 5, 6 and 9 each make a ticket numbered 100 plus the receipt (105, 106
                // and 109), a cashier row with the receipt number as text, and an AP line item
                // joining them to the customer.
                foreach (var receipt in new[] { 5, 6, 9 })
                {
                    var ticketId = Guid.NewGuid();
                    var cashierId = Guid.NewGuid();
                    BackOffice.Add(new TicketHead { Id = ticketId, CustomerId = customerId, YardId = yardId, TicketNumber = 100 + receipt, DateCreated = DateTime.Now },
                        new AccountsPayableCashier { Id = cashierId, PayToId = customerId, ReceiptNumber = receipt.ToString(), PaidDate = DateTime.Now },
                        new AccountPayableLineItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, CashierId = cashierId, PayToId = customerId, CreatedDate = DateTime.Now });
                }
                // The range 5 to 8 takes receipts 5 and 6 and skips 9.
                var request = new GetBelmeVexServiceTransactionsRequest { YardId = yardId, FilterType = BelmeVexServiceFilter.Receipt_Number, StartReceiptNumber = 5, EndReceiptNumber = 8 };
                var transactions = BackOffice.Call(s => s.GetBelmeVexServiceTransactions(request)).Transactions;
                // Tickets 105 and 106 come back in that order.
                Assert.Equal(new long[] { 105, 106 }, transactions.Select(t => t.TicketNumber));
                Assert.Equal("Lund", transactions[0].CustomerInfo.LastName);

                // A log of two items, the second with errors: the saved log must count 2 items and
                // 1 passed, and report errors.
                var log = new SaveBelmeVexServiceLogRequest { Log = new BelmeVexServiceLogInformation { BelmeVexServiceId = serviceId } };
                log.LogItems.Add(new BelmeVexServiceLogItemInformation { TicketNumber = 105, ReceiptNumber = "5" });
                log.LogItems.Add(new BelmeVexServiceLogItemInformation { TicketNumber = 106, ReceiptNumber = "6", HasErrors = true, Errors = "Rejected" });
                Assert.True(BackOffice.Call(s => s.SaveBelmeVexServiceLog(log)).Success);
                var saved = Assert.Single(BackOffice.Call(s => s.GetBelmeVexServiceLogs(new GetBelmeVexServiceLogsRequest { YardId = yardId })).Logs);
                Assert.Equal(2, saved.ItemCount);
                Assert.Equal(1, saved.PassedCount);
                Assert.True(saved.HasErrors);
            }
        }

        // A template used for validation requires the customer's zip: an empty zip is invalid until the value is written; without the
        // required field (removed) nothing is checked. The template with its yard is copied.
        [Fact]
        public void GovernmentReportTemplateRequiredFieldValidatesTheCustomer()
        {
            using (new TestDatabase())
            {
                var customerId = Guid.NewGuid();
                var templateId = Guid.NewGuid();
                var linkId = Guid.NewGuid();
                var yardId = Guid.NewGuid();
                // A template used for validation, a field link with header Zip, and a yard linked
                // to the template; the customer built by Customer has no Zip.
                BackOffice.Add(Customer(customerId, "Jo", "Kent", "G1"), new GovernmentReportTemplate { Id = templateId, TemplateName = "State", IsUsedForValidation = true },
                    new GovernmentReportFieldItemReportTemplateXLink { Id = linkId, ReportTemplateId = templateId, Header = "Zip" }, new Yard { Id = yardId, Name = "North", CreationDate = DateTime.Now },
                    new GovernmentReportTemplateYardXLink { Id = Guid.NewGuid(), GovernmentReportTemplateId = templateId, YardId = yardId });
                // Requires the Zip column of Customers for customer validation under that field
                // link.
                var required = new AddGovernmentReportTemplateFieldItemRequiredFieldRequest();
                required.GovernmentReportTemplateFieldItemRequiredField.GovernmentReportFieldItemReportTemplateXLinkId = linkId;
                required.GovernmentReportTemplateFieldItemRequiredField.GovernmentReportValidationType = (int)GovernmentReportValidationType.Customer;
                required.GovernmentReportTemplateFieldItemRequiredField.FieldTable = "Customers";
                required.GovernmentReportTemplateFieldItemRequiredField.FieldColumn = "Zip";
                required.GovernmentReportTemplateFieldItemRequiredField.IsRequired = true;
                Assert.True(BackOffice.Call(s => s.AddGovernmentReportTemplateFieldItemRequiredField(required)).Success);
                // Once a required field exists on a template used for validation, the service
                // reports validation as in use.
                Assert.True(BackOffice.Call(s => s.GetIsGovernmentReportValidationUsed(new GetIsGovernmentReportValidationUsedRequest())).IsGovernmentReportValidationUsed);
                var validate = new GetGovernmentReportValidationResultsRequest { RefId = customerId, Type = GovernmentReportValidationType.Customer };

                // Exactly one result comes back, Invalid because the Zip is empty.
                var result = Assert.Single(BackOffice.Call(s => s.GetGovernmentReportValidationResults(validate)).ResultCollection);
                Assert.Equal(GovernmentReportValidationResultType.Invalid, result.ResultType);
                // Writing 43004 through the returned result object makes the next check Valid.
                result.Value = "43004";
                Assert.True(BackOffice.Call(s => s.UpdateGovernmentReportValidationValue(new UpdateGovernmentReportValidationValueRequest { Information = result })).Success);
                Assert.Equal(GovernmentReportValidationResultType.Valid, BackOffice.Call(s => s.GetGovernmentReportValidationResults(validate)).ResultCollection.Single().ResultType);

                // Reads the link's one required field to get its id.
                var get = new GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest { GovernmentReportFieldItemRportTemplateXLinkId = linkId };
                var fieldId = BackOffice.Call(s => s.GetGovernmentReportTemplateFieldItemRequiredFieldCollection(get)).GovernmentReportTemplateFieldItemRequiredFieldCollection.Single().Id;

                // Replacing the link's required fields with the first one alone keeps it and removes a second one not sent.
                Assert.True(BackOffice.Call(s => s.AddGovernmentReportTemplateFieldItemRequiredField(required)).Success);
                var replace = new UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest { GovernmentReportFieldItemReportTemplateXLinkId = linkId };
                replace.GovernmentReportTemplateFieldItemRequiredFieldCollection.Add(new GovernmentReportTemplateFieldItemRequiredFieldInformation { Id = fieldId, FieldTable = "Customers", FieldColumn = "Zip", IsRequired = true,
                    GovernmentReportValidationType = (int)GovernmentReportValidationType.Customer });
                Assert.True(BackOffice.Call(s => s.UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollection(replace)).Success);
                Assert.Equal(fieldId, BackOffice.Call(s => s.GetGovernmentReportTemplateFieldItemRequiredFieldCollection(get)).GovernmentReportTemplateFieldItemRequiredFieldCollection.Single().Id);
                // With the only required field removed, nothing is validated and the results are
                // empty.
                Assert.True(BackOffice.Call(s => s.RemoveGovernmentReportTemplateFieldItemRequiredField(new RemoveGovernmentReportTemplateFieldItemRequiredFieldRequest { GovernmentReportTemplateFieldItemRequiredFieldId = fieldId })).Success);
                Assert.Empty(BackOffice.Call(s => s.GetGovernmentReportValidationResults(validate)).ResultCollection);
                // Copying the template under a new name succeeds.
                Assert.True(BackOffice.Call(s => s.CopyGovernmentReportTemplate(new CopyGovernmentReportTemplateRequest { TemplateId = templateId, TemplateName = "State 2" })).Success);
            }
        }

        /// <summary>
        /// Builds a customer that is its own pay-to and bill-to and always has IdState OH, with
        /// created and modified dates of now.
        /// </summary>
        private static Customer Customer(Guid id, string first, string last, string idNumber, string number = null)
        {
            // Without a number, the customer takes the first eight characters of its id in "N"
            // format, hex digits without hyphens; tests that check numbering pass the number
            // themselves.
            return new Customer { Id = id, PayToId = id, BillToId = id, FirstName = first, LastName = last, IdNumber = idNumber, IdState = "OH", CustomerNumber = number ?? id.ToString("N").Substring(0, 8), CreatedDate = DateTime.Now, LastModifiedDate = DateTime.Now };
        }

        /// <summary>
        /// Wraps the given parameters in a ParameterList and serializes it with XmlSerializer.
        /// Called with no parameters, it gives the XML of an empty list, which the rule tests store
        /// as ParameterValue.
        /// </summary>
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
