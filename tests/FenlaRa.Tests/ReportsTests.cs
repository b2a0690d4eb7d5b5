/*
 * Tests for the back-office report services. Each test opens a `TestDatabase` scope and seeds rows
 * with `BackOffice.Add`. It then calls service operations through `BackOffice.Call` and asserts on
 * the rows, totals, paging, saved definitions and templates that come back. `AddTickets` and
 * `AddTicket` build the same yard, operator, customers, commodity and tickets for several tests.
 * `Dates` builds the start and end date filters that most report requests need first in their
 * parameter list. The static ids and days are shared by every test, so each test can seed the same
 * ids again inside its own database scope.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CODE.Framework.Services.Client;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.SqLite;
using FenlaRa.SqLite.Helpers;
using Xunit;
using Security = FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Tests
{
    /// <summary>Reports, their definitions, parameters, tags and templates, and government report templates.</summary>
    public class ReportsTests
    {
        /// <summary>
        /// These ids are fixed for the whole run and link rows across helper calls, for example
        /// ticket heads to the yard, user, seller and commodity added by `AddTickets`.
        /// </summary>
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid UserId = Guid.NewGuid();
        private static readonly Guid SellerId = Guid.NewGuid();
        private static readonly Guid PayToId = Guid.NewGuid();
        private static readonly Guid CopperId = Guid.NewGuid();
        /// <summary>
        /// `Day1` and `Day2` are consecutive midnights. Tickets are placed at hour offsets from
        /// them, so a one-day range picks up only that day's tickets.
        /// </summary>
        private static readonly DateTime Day1 = new DateTime(2024, 3, 4);
        private static readonly DateTime Day2 = new DateTime(2024, 3, 5);

        // A yard, its operator, a seller paid through another customer and a commodity, then one ticket of one line
        // closed on each of two days (the second paid in part), and a voided ticket on the first day.
        private static void AddTickets()
        {
            // The seller's `PayToId` points to the second customer, whose `PayToId` points to
            // itself. Pay-to filters and pay-to names depend on that link. Only the seller has
            // State OH and County Lake, which the government and state reports read.
            BackOffice.Add(
                new Yard { Id = YardId, YardName = "North Yard", Name = "North Metals" },
                new User { Id = UserId, UserName = "sam", FirstName = "Sam", LastName = "Scale" },
                new Customer { Id = SellerId, PayToId = PayToId, Company = "Ace Salvage", CustomerNumber = "C1", State = "OH", County = "Lake" },
                new Customer { Id = PayToId, PayToId = PayToId, Company = "Ace Holdings", CustomerNumber = "C2" },
                new Commodity { Id = CopperId, YardId = YardId, Code = "CU1", PrintDescription = "Copper #1", ScalePrice = 3m });
            // 1001 closes on Day1 for 100 lb at 3, so 300 is due and unpaid. 1002 closes on Day2
            // for 150 with 100 paid, leaving a balance of 50. 1003 is void on Day1 with 30.
            // Balances sum to 300 + 50 + 30 = 380, or 350 without the void ticket.
            AddTicket(1001, Day1.AddHours(10), TicketHeaderStatus.Closed, 100m, 300m, 0m);
            AddTicket(1002, Day2.AddHours(9), TicketHeaderStatus.Paid, 50m, 150m, 100m);
            AddTicket(1003, Day1.AddHours(11), TicketHeaderStatus.Void, 10m, 30m, 0m);
        }

        /// <summary>
        /// Adds one ticket head, one copper line and one payable, and returns the head id so
        /// callers can link logs or receipts to it. The payable's `PaymentStatus` is set to Open
        /// whatever `paid` is. Gross weight is the net plus a fixed 20 lb tare.
        /// </summary>
        private static Guid AddTicket(long number, DateTime closed, TicketHeaderStatus status, decimal net, decimal amount, decimal paid, DateTime? paidDate = null, PaymentMethod method = PaymentMethod.Cash)
        {
            // The head is created one hour before it closes. `VoidedDate` is set only for void
            // tickets, on the closing time.
            var head = new TicketHead { Id = Guid.NewGuid(), TicketNumber = number, YardId = YardId, UserId = UserId, CustomerId = SellerId, PayToId = PayToId, TicketStatus = (int)status, DateCreated = closed.AddHours(-1), DateClosed = closed, VoidedDate = status == TicketHeaderStatus.Void ? closed : null };
            var item = new TicketItem { Id = Guid.NewGuid(), TicketHeadId = head.Id, CommodityId = CopperId, Sequence = 1, PrintDescription = "Copper #1", Price = 3m, GrossWeight = net + 20m, TareWeight = 20m, NetWeight = net, ExtendedAmount = amount, ScaleUnit = "LB", UnitOfMeasure = "LB", DateCreated = closed };
            // `PaidDate` stays null when nothing is paid. Otherwise it is the given date, or one
            // hour after closing: 1002 closes at Day2 09:00, so it is paid at 10:00.
            var payable = new AccountPayableLineItem { Id = Guid.NewGuid(), TicketHeadId = head.Id, PayToId = PayToId, AmountDue = amount, PaidAmount = paid, PaidDate = paid > 0 ? paidDate ?? closed.AddHours(1) : null, PaymentMethod = (int)method, PaymentStatus = (int)PaymentStatus.Open, CreatedDate = closed };
            BackOffice.Add(head, item, payable);
            return head.Id;
        }

        /// <summary>
        /// Returns the date pair with both entries marked `IsFilter`, followed by any extra
        /// parameters in the order given.
        /// </summary>
        private static List<ReportParameterInformation> Dates(DateTime start, DateTime end, params ReportParameterInformation[] more)
        {
            // The end is pushed to the last tick of the end day. `Dates(Day1, Day1)` spans Day1
            // 00:00 through 23:59:59.9999999, so a ticket at any hour of Day1 falls inside.
            var parameters = new List<ReportParameterInformation>
            {
                new ReportParameterInformation { ParameterType = ReportParameterControlTypes.DateFieldControl, DateValue = start, IsFilter = true },
                new ReportParameterInformation { ParameterType = ReportParameterControlTypes.EndDateFieldControl, DateValue = end.AddDays(1).AddTicks(-1), IsFilter = true }
            };
            parameters.AddRange(more);
            return parameters;
        }

        [Fact]
        public void TicketReportsReadTheLinesOfTheirDates()
        {
            using (new TestDatabase())
            {
                AddTickets();

                // The Day1 range holds 1001 and void 1003, yet `Assert.Single` expects only 1001,
                // so this report leaves void tickets out.
                var closed = BackOffice.Call(s => s.TicketsByClosedDate(new GetTicketsByClosedDateReportRequest { Parameters = Dates(Day1, Day1) }));
                var row = Assert.Single(closed.TicketsByClosedDate.Collection);
                Assert.Equal(1001L, row.TicketNumber);
                Assert.Equal("Ace Salvage", row.Company);
                // The pay-to company comes from the seller's `PayToId` customer, not from the
                // seller itself.
                Assert.Equal("Ace Holdings", row.PayToCompanyName);
                Assert.Equal("North Yard", row.YardName);
                // The operator shows as first and last name joined by a space.
                Assert.Equal("Sam Scale", row.Oper);
                Assert.Equal("CU1", row.Code);
                Assert.Equal(300m, row.AmountDue);
                Assert.Equal(100m, row.NetWeight);

                // The scale ticket printed for a ticket number has that ticket's line.
                var scaleTicket = new GetScaleTicketReportRequest { Parameters = { new ReportParameterInformation { ParameterName = "TicketNumber", TextValue = "1002" } } };
                Assert.Equal(1002L, Assert.Single(BackOffice.Call(s => s.GetScaleTicketReport(scaleTicket)).ReportItems).TicketNumber);

                // The Day2-only range holds just 1002, whose single line carries 150.
                var byCommodity = BackOffice.Call(s => s.PurchasesbyCommodityReport(new GetPurchasesbyCommodityExtendedRequest { Parameters = Dates(Day2, Day2) }));
                var purchase = Assert.Single(byCommodity.ReportData.Collection);
                Assert.Equal(1002L, purchase.TicketNumber);
                Assert.Equal("Copper #1", purchase.CommodityPrintDescription);
                Assert.Equal(150m, purchase.ExtendedAmount);
            }
        }

        [Fact]
        public void ExtendedReportsCountFirstThenPage()
        {
            using (new TestDatabase())
            {
                AddTickets();
                // Wraps the extended call so each request can vary the page, the page size and
                // whether only the count is asked for.
                Func<int, int, bool, GetTicketsByClosedDateExtendedResponse> call = (page, take, count) => BackOffice.Call(s => s.TicketsByClosedDateExtended(
                    new GetTicketsByClosedDateExtendedRequest { Parameters = Dates(Day1, Day2), CurrentPage = page, Take = take, GetRecordCount = count }));

                // Asking for the count returns `RecordCount` 2 (1001 and 1002, the void ticket
                // excluded) and an empty collection. Callers count first, then fetch pages.
                var counted = call(1, 1, true);
                Assert.Equal(2, counted.RecordCount);
                Assert.Empty(counted.TicketsByClosedDate.Collection);
                // Page 2 with a size of 1 yields the second ticket, 1002, so 1001 comes first in
                // the report's order.
                var second = Assert.Single(call(2, 1, false).TicketsByClosedDate.Collection);
                Assert.Equal(1002L, second.TicketNumber);
                // The totals are of the whole report, not of the page; each day's only of its own tickets.
                Assert.Equal(100m, second.ReportPaidTotal);
                Assert.Equal(350m, second.ReportBalanceTotal);
                Assert.Equal(50m, second.DateBalanceTotal);
            }
        }

        [Fact]
        public void FiltersPickYardsPayToCustomersAndPaidDates()
        {
            using (new TestDatabase())
            {
                AddTickets();
                // Runs the closed-date report with the given parameters and returns just the
                // ticket numbers, in report order.
                Func<List<ReportParameterInformation>, List<long>> numbers = parameters =>
                    BackOffice.Call(s => s.TicketsByClosedDate(new GetTicketsByClosedDateReportRequest { Parameters = parameters })).TicketsByClosedDate.Collection.Select(r => r.TicketNumber).ToList();
                // A yard picker whose one option holds a fresh id matches no yard, so every ticket
                // is filtered out.
                var otherYard = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.PickYard, ReportParameterOptions = { new ReportParameterOptionInformation { GuidValue = Guid.NewGuid() } } };
                // On its own, a customer pick of the pay-to id finds nothing, because the match is
                // made on the ticket's customer (the seller). Adding the `Pay_To_Customer` filter
                // makes it match the pay-to side, and both live tickets return.
                var payTo = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.PickCustomer, GuidValue = PayToId };
                var byPayTo = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.CustomerFilter, EnumValue = (int)ParameterCustomerFilter.Pay_To_Customer };
                // With the `Paid_Date` filter the range applies to payment dates. Only 1002 has a
                // `PaidDate` (Day2 10:00), so 1001 drops out.
                var byPaidDate = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.DateFilter, EnumValue = (int)ParameterDateFilter.Paid_Date };

                Assert.Empty(numbers(Dates(Day1, Day2, otherYard)));
                Assert.Empty(numbers(Dates(Day1, Day2, payTo)));
                Assert.Equal(new List<long> { 1001, 1002 }, numbers(Dates(Day1, Day2, payTo, byPayTo)));
                Assert.Equal(new List<long> { 1002 }, numbers(Dates(Day1, Day2, byPaidDate)));

                // The voided-ticket report returns only 1003 from the same range.
                var voided = BackOffice.Call(s => s.VoidedTicket(new GetVoidedTicketReportRequest { Parameters = Dates(Day1, Day2) }));
                Assert.Equal(1003L, Assert.Single(voided.VoidedTicket).TicketNumber);
            }
        }

        [Fact]
        public void ListsNameThePayToAndSoldAsThatTheirFilterLeavesOut()
        {
            using (new TestDatabase())
            {
                // Customer numbers are stored as text here. The relationship report below hands
                // back the pay-to number as the integer 12.
                var payer = new Customer { Id = PayToId, PayToId = PayToId, Company = "Ace Holdings", CustomerNumber = "12" };
                var seller = new Customer { Id = SellerId, PayToId = PayToId, Company = "Ace Salvage", CustomerNumber = "11" };
                var bulk = new Commodity { Id = Guid.NewGuid(), YardId = YardId, Code = "CU", PrintDescription = "Copper" };
                // Only the wire commodity is taxable, and it is a child of bulk copper. The
                // taxable and price-list reports both show the parent's description, "Copper".
                var wire = new Commodity { Id = CopperId, YardId = YardId, Code = "CUW", PrintDescription = "Copper wire", ParentId = bulk.Id, Taxable = true };
                BackOffice.Add(payer, seller, bulk, wire);
                var pick = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.PickCustomer, GuidValue = SellerId };
                var relationship = BackOffice.Call(s => s.GetCustomerBusinessRelationshipReport(new GetCustomerBusinessRelationshipReportRequest { Parameters = new List<ReportParameterInformation> { pick } }));
                Assert.Equal(12, Assert.Single(relationship.GetCustomerBusinessRelationshipReport.Collection).PayToCustomerNumber);
                Assert.Equal("Copper", Assert.Single(BackOffice.Call(s => s.GetCommodityTaxableReportData(new GetCommodityReportRequest())).CommodityLineItems.Collection).SoldAs);
                var pickWire = new ReportParameterInformation { ParameterType = ReportParameterControlTypes.PickCommodity, GuidValue = CopperId };
                Assert.Equal("Copper", Assert.Single(BackOffice.Call(s => s.CommodityPriceListReport(new GetCommodityPriceListReportRequest { Parameters = new List<ReportParameterInformation> { pickWire } })).CommodityPriceListReport.Collection).ParentPrintDescription);
                // The expected order is "12" before "11", which follows company names ("Ace
                // Holdings" before "Ace Salvage") rather than customer numbers.
                Assert.Equal(new[] { "12", "11" }, BackOffice.Call(s => s.GetAlphaCustomer(new GetAlphaCustomerReportRequest())).AlphaCustomer.Collection.Select(r => r.CustomerNumber));
            }
        }

        [Fact]
        public void ThirdPartyTicketStatusTotalsEachYard()
        {
            using (new TestDatabase())
            {
                AddTickets();

                // Unlike the closed-date report, the third-party ticket status report counts the
                // void ticket: `RecordCount` is 3.
                var response = BackOffice.Call(s => s.TicketStatusReport(new TicketStatusExtendedRequest { Parameters = Dates(Day1, Day2) }));

                Assert.True(response.Success, response.FailureInformation);
                Assert.Equal(3, response.RecordCount);
                var paid = response.TicketStatus.Collection.Single(r => r.TicketNumber == 1002);
                // The status is turned into its display text, "Paid" for 1002.
                Assert.Equal("Paid", paid.StatusDisplay);
                Assert.Equal(100m, paid.PaidAmount);
                // Every row carries the same yard totals. Paid is 100 from 1002. The balance is
                // 300 + 50 + 30 = 380, including the void ticket.
                Assert.All(response.TicketStatus.Collection, r => Assert.Equal(100m, r.YardPaidTotal));
                Assert.All(response.TicketStatus.Collection, r => Assert.Equal(380m, r.YardBalanceTotal));
            }
        }

        [Fact]
        public void ReportDataBecomesItsSqLiteDataSource()
        {
            using (new TestDatabase())
            {
                AddTickets();
                // A page size of 10 fetches both live tickets on page 1, so the data source should
                // hold 2 rows.
                var response = BackOffice.Call(s => s.TicketsByClosedDateExtended(new GetTicketsByClosedDateExtendedRequest { Parameters = Dates(Day1, Day2), CurrentPage = 1, Take = 10 }));
                // A fresh folder per run keeps repeated or parallel runs from sharing one database
                // file.
                var folder = Path.Combine(Path.GetTempPath(), "FenlaRaReports_" + Guid.NewGuid().ToString("N"));
                var path = Path.Combine(folder, "TicketsClosedorPaidExtended.db");
                try
                {
                    // The two steps of the client's SqLiteHelper.GenerateDatabase<GetTicketsByClosedDateExtendedResponse>.
                    SchemaGenerator<GetTicketsByClosedDateExtendedResponse>.RunGeneric(TypeHelper.GetType(typeof(GetTicketsByClosedDateExtendedResponse)), path, "FenlaRa", false, "");
                    DataGenerator<GetTicketsByClosedDateExtendedResponse>.RunGeneric(response, path, "FenlaRa", "");

                    Assert.True(SqLiteHelper.TableExists("Collection", path));
                    Assert.Equal(2, SqLiteHelper.GetRowCount("Collection", path));
                }
                finally
                {
                    // Releases pooled SQLite connections so the database file is not held open
                    // when the folder is deleted.
                    SQLiteConnection.ClearAllPools();
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void ReportTemplateIsSavedAndListed()
        {
            using (new TestDatabase())
            {
                var reportId = Guid.NewGuid();
                // The report row that the saved templates point to through `ReferenceId`.
                BackOffice.Add(new Report { Id = reportId, Name = "Tickets Closed", TypeName = "TicketsClosed", LastUpdate = Day1 });

                var saved = BackOffice.Call(s => s.SaveReportTemplate(new SaveReportTemplateRequest { Name = "Monday", ReferenceId = reportId, YardId = YardId, Xml = "<p/>", UserId = UserId }));
                // Saving without a name is refused (`Success` false), so only "Monday" is listed
                // afterwards.
                var unnamed = BackOffice.Call(s => s.SaveReportTemplate(new SaveReportTemplateRequest { ReferenceId = reportId }));
                // Templates are listed by report and yard. Each carries its saved XML and the
                // referenced report as `ReferenceObject`.
                var listed = BackOffice.Call(s => s.GetGenericReportTemplateList(new GetGenericReportTemplateListRequest { ReportId = reportId, YardId = YardId }));
                // Listing by user returns the same template, since it was saved with `UserId`.
                var mine = BackOffice.Call(s => s.GetReportTemplateList(new GetReportTemplateListRequest { UserId = UserId }));

                Assert.True(saved.Success, saved.FailureInformation);
                Assert.False(unnamed.Success);
                var template = Assert.Single(listed.ReportTemplateItems);
                Assert.Equal("Monday", template.Name);
                Assert.Equal("<p/>", template.Xml);
                Assert.Equal("Tickets Closed", template.ReferenceObject.Name);
                Assert.Equal(template.Id, Assert.Single(mine.ReportTemplateInformationList).Id);
            }
        }

        [Fact]
        public void ReportDefinitionParametersAndTagsAreKeptAndRemovedTogether()
        {
            using (new TestDatabase())
            {
                var tagId = Guid.NewGuid();
                BackOffice.Add(new UserDefinedListValue { Id = tagId, ListId = Guid.NewGuid(), CodeValue = "Daily" });
                // `SaveReportDefinition` returns the new report's `Id`. The second report,
                // "Drawers", exists only so the rename below has a name to collide with.
                var reportId = BackOffice.Call(s => s.SaveReportDefinition(new SaveReportDefinitionRequest { Name = "Tickets Closed", Definition = "<Report/>", TypeName = "TicketsClosed" })).Id;
                BackOffice.Call(s => s.SaveReportDefinition(new SaveReportDefinitionRequest { Name = "Drawers" }));
                var parameter = new ReportParameterInformation { ReportId = reportId, ParameterName = "Yard", Caption = "Yard", ParameterType = ReportParameterControlTypes.PickYard, IsFilter = true };
                parameter.ReportParameterOptions.Add(new ReportParameterOptionInformation { Value = "North", Sequence = 0 });
                Assert.True(BackOffice.Call(s => s.SaveReportParameterAndParameterOptions(new SaveReportParameterRequest { ReportParameterToSave = parameter })).Success);
                // A parameter with just a report id and a name is enough to save.
                Assert.True(BackOffice.Call(s => s.SaveReportParameterAndParameterOptions(new SaveReportParameterRequest { ReportParameterToSave = new ReportParameterInformation { ReportId = reportId, ParameterName = "Start" } })).Success);
                Assert.True(BackOffice.Call(s => s.SaveReportTags(new SaveReportTagsRequest { ReportId = reportId, UdlvId = { new UserDefinedListValueQuickInformation { Id = tagId } } })).Success);

                // With `IncludeReportTag`, the tag comes back as the linked list value's
                // `CodeValue`, "Daily". The parameters load in the order saved, with the Yard
                // option attached.
                var loaded = BackOffice.Call(s => s.GetReportParameters(new GetReportParameterRequest { ReportId = reportId, IncludeReportTag = true }));
                Assert.Equal(new[] { "Yard", "Start" }, loaded.ReportParameters.Select(p => p.ParameterName));
                Assert.Equal(ReportParameterControlTypes.PickYard, loaded.ReportParameters[0].ParameterType);
                Assert.Equal("North", Assert.Single(loaded.ReportParameters[0].ReportParameterOptions).Value);
                Assert.Equal("Daily", loaded.ReportTag);

                // Reordered, the parameters load in the new order; a rename onto another report's name is refused.
                loaded.ReportParameters[0].Sequence = 5;
                Assert.True(BackOffice.Call(s => s.SaveReportParameterSequence(new SaveReportParameterRequest { ReportParameterSequence = loaded.ReportParameters })).Success);
                Assert.Equal("Start", BackOffice.Call(s => s.GetReportParameters(new GetReportParameterRequest { ReportId = reportId })).ReportParameters[0].ParameterName);
                // Renaming onto the name another report already uses fails. A parameter for a
                // report id that does not exist also fails to save.
                Assert.False(BackOffice.Call(s => s.RenameReport(new RenameReportRequest { ReportId = reportId, Name = "Drawers" })).Success);
                Assert.False(BackOffice.Call(s => s.SaveReportParameterAndParameterOptions(new SaveReportParameterRequest { ReportParameterToSave = new ReportParameterInformation { ReportId = Guid.NewGuid(), ParameterName = "X" } })).Success);

                // Deleting the report removes its parameters, their options and its tag links (all
                // counts zero), and leaves only "Drawers" of the two reports.
                Assert.True(BackOffice.Call(s => s.DeleteReport(new DeleteReportRequest { ReportId = reportId })).Success);
                using (var context = new FenlaRaEntities())
                {
                    Assert.Equal(0, context.ReportParameters.Count(p => p.ReportId == reportId) + context.ReportParameterOptions.Count() + context.ReportAndReportTagUdlvXLinks.Count());
                    Assert.Equal("Drawers", context.Reports.Single(r => r.Name == "Tickets Closed" || r.Name == "Drawers").Name);
                }
            }
        }

        [Fact]
        public void GovernmentReportTemplateOutputsItsFieldsForTheTickets()
        {
            using (new TestDatabase())
            {
                AddTickets();
                // The county field reaches the customer's `County` through the ticket's
                // `CustomerId` foreign key, which yields "Lake" for the seller.
                var numberField = new GovernmentReportField { Id = Guid.NewGuid(), FieldTable = "TicketHead", FieldName = "TicketNumber", Description = "Ticket" };
                var countyField = new GovernmentReportField { Id = Guid.NewGuid(), FieldTable = "TicketHeads", FieldName = "CustomerId", FKTableName = "Customers", FKFieldName = "County", Description = "County" };
                BackOffice.Add(numberField, countyField);
                var templateId = Guid.NewGuid();
                // The template is saved with one yard, which `GetReportTemplate` returns below.
                Assert.True(BackOffice.Call(s => s.SaveTemplateSettings(new SaveTemplateSettingsRequest { TemplateToSave = { Id = templateId, TemplateName = "State", Yards = { new TemplateYardInformation { Id = YardId } } } })).Success);
                // The ticket number is left-filled with zeros to length 6, so 1001 becomes
                // "001001". The third field is the literal "OH" rather than a column.
                Assert.True(BackOffice.Call(s => s.SaveFieldsForTemplate(new SaveFieldForTemplateRequest
                {
                    TemplateId = templateId,
                    FieldsToSave =
                    {
                        new ReportFieldsByTemplateInformation { ReportFieldId = numberField.Id, Header = "Ticket", FieldOrder = 0, Length = 6, IsLeftFill = true, IsZero = true },
                        new ReportFieldsByTemplateInformation { ReportFieldId = countyField.Id, Header = "County", FieldOrder = 1 },
                        new ReportFieldsByTemplateInformation { IsLiteral = true, StaticName = "OH", Header = "State", FieldOrder = 2 }
                    }
                })).Success);

                // The range Day1 to the start of Day2 + 1 covers 1001, 1002 and void 1003. The
                // output has a header row plus 1001 and 1002 only, with each value quoted and
                // comma separated.
                var output = BackOffice.Call(s => s.GovernmentReportOutput(new GovernmentReportOutputRequest
                {
                    SelectedTemplateId = templateId, StartDate = Day1, EndDate = Day2.AddDays(1), YardIds = { YardId }, OutputType = SelectionOutputType.TextWithFixedFields
                }));
                var template = BackOffice.Call(s => s.GetReportTemplate(new GetReportTemplateRequest { TemplateId = templateId }));
                // Asking for output from an unknown template fails.
                var missing = BackOffice.Call(s => s.GovernmentReportOutput(new GovernmentReportOutputRequest { SelectedTemplateId = Guid.NewGuid() }));

                Assert.True(output.Success, output.FailureInformation);
                Assert.Equal(new[] { "\"Ticket\",\"County\",\"State\"", "\"001001\",\"Lake\",\"OH\"", "\"001002\",\"Lake\",\"OH\"" }, output.ReportRows);
                Assert.Equal(3, template.TemplateSelected.ReportFields.Count);
                Assert.Equal(YardId, Assert.Single(template.TemplateSelected.Yards).Id);
                Assert.False(missing.Success);

                // Two of the returned fields carry a `ReportFieldDetail`, matching the two fields
                // saved with a `ReportFieldId`.
                var fields = BackOffice.Call(s => s.GetReportFields(new GetReportFieldsRequest { Id = templateId, TemplateType = GovernmentReportTemplateType.GovernmentReport }));
                Assert.Equal(2, fields.ReportFields.Count(f => f.ReportFieldDetail != null));
                // Deleting the template makes it unloadable and removes its field and yard links.
                Assert.True(BackOffice.Call(s => s.DeleteTemplate(new DeleteTemplateRequest { TemplateId = templateId })).Success);
                Assert.False(BackOffice.Call(s => s.GetReportTemplate(new GetReportTemplateRequest { TemplateId = templateId })).Success);
                using (var context = new FenlaRaEntities())
                    Assert.Equal(0, context.GovernmentReportFieldItemReportTemplateXLinks.Count() + context.GovernmentReportTemplateYardXLinks.Count());
            }
        }
        [Fact]
        public void ReportListsFollowRolesAndTagsAndLeaveFormsOut()
        {
            using (new TestDatabase())
            {
                // The user reaches `byRole` through a chain of links: user to position, position
                // to role, role to report. `byTag` is reachable only through its tag, and the
                // cashier receipt is a form.
                Guid positionId = Guid.NewGuid(), roleId = Guid.NewGuid(), tagId = Guid.NewGuid(), byRole = Guid.NewGuid(), byTag = Guid.NewGuid();
                BackOffice.Add(
                    new Report { Id = byRole, Name = "Aged Payables", LastUpdate = Day1 },
                    new Report { Id = byTag, Name = "Daily Buys", LastUpdate = Day1 },
                    new Report { Id = Guid.NewGuid(), Name = "Cashier Receipt", FormType = (int)FormType.Cashier_Receipt, LastUpdate = Day1 },
                    new UserAndPositionXLink { Id = Guid.NewGuid(), UserId = UserId, PositionId = positionId },
                    new RoleAndPositionXLink { Id = Guid.NewGuid(), PositionId = positionId, RoleId = roleId },
                    new ReportToRoleXLink { Id = Guid.NewGuid(), ReportId = byRole, RoleId = roleId },
                    new ReportAndReportTagUdlvXLink { Id = Guid.NewGuid(), ReportId = byTag, UserDefinedListValueId = tagId });
                // Lists the names of the reports that `LoadReports` offers this user.
                Func<List<string>> mine = () => BackOffice.Call(s => s.LoadReports(new GetReportByCategoryRequest { UserId = UserId })).ReportItems.Select(r => r.Name).ToList();

                // Only the role-linked report is offered; the tagged report and the form are not.
                Assert.Equal(new[] { "Aged Payables" }, mine());
                Assert.Equal(new[] { "Daily Buys" }, BackOffice.Call(s => s.LoadReportByCategory(new GetReportByCategoryRequest { UserDefinedValueId = tagId })).ReportItems.Select(r => r.Name));
                // Even the select-all category list leaves out reports that have a `FormType`.
                Assert.DoesNotContain(BackOffice.Call(s => s.LoadReportByCategory(new GetReportByCategoryRequest { SelectAll = true })).ReportItems, r => r.Name == "Cashier Receipt");
                Assert.Equal(tagId, Assert.Single(BackOffice.Call(s => s.GetReportInfo(new GetReportInfoRequest { ReportName = "Daily Buys" })).ReportInfo.TagIds));

                // Adding the same report-role link twice succeeds both times. The list then shows
                // "Daily Buys" once, beside "Aged Payables".
                Assert.True(BackOffice.Call(s => s.AddReportToRoleXLink(new AddReportToRoleXLinkRequest { ReportId = byTag, RoleId = roleId })).Success);
                Assert.True(BackOffice.Call(s => s.AddReportToRoleXLink(new AddReportToRoleXLinkRequest { ReportId = byTag, RoleId = roleId })).Success);
                Assert.Equal(new[] { "Aged Payables", "Daily Buys" }, mine());
            }
        }

        [Fact]
        public void ANewDatabaseOffersTheAdministratorReportsThatRunFromTheirSeededParameters()
        {
            using (new TestDatabase())
            {
                AddTickets();
                Security.IsUserValidResponse admin = null;
                // A new database can be logged into as admin/admin. The returned `UserId` is the
                // one whose seeded reports are listed.
                ServiceClient.Call<Security.ISecurityService>(s => admin = s.IsUserValid(new Security.IsUserValidRequest { UserName = "admin", Password = "admin" }));

                // A report for each of the client's 85 report commands; the layout reads as the renderer reads it.
                var reports = BackOffice.Call(s => s.LoadReports(new GetReportByCategoryRequest { UserId = admin.UserId })).ReportItems;
                // Counts distinct type names, so each of the 85 report kinds must be seeded at
                // least once.
                Assert.Equal(85, reports.Select(r => r.TypeName).Distinct().Count());
                var buying = Assert.Single(reports, r => r.TypeName == "BuyingActivityExtended");
                // The stored definition must parse as XML whose root element is named `Report`.
                Assert.Equal("Report", XElement.Parse(BackOffice.Call(s => s.GetReportInfo(new GetReportInfoRequest { ReportId = buying.ReportId })).ReportInfo.Definition).Name.LocalName);

                // The parameter screen's date pickers fill the date filters, and the report is given its filters.
                Func<Guid, List<ReportParameterInformation>> onDay2 = reportId =>
                {
                    // Loads a report's seeded parameters and sets both date pickers to cover all
                    // of Day2. It keeps only the filters, as the parameter screen sends them.
                    // `Single` fails unless the report has exactly one of each date picker.
                    var seeded = BackOffice.Call(s => s.GetReportParameters(new GetReportParameterRequest { ReportId = reportId })).ReportParameters;
                    seeded.Single(p => p.ParameterType == ReportParameterControlTypes.DateFieldControl).DateValue = Day2;
                    seeded.Single(p => p.ParameterType == ReportParameterControlTypes.EndDateFieldControl).DateValue = Day2.AddDays(1).AddTicks(-1);
                    return seeded.Where(p => p.IsFilter).ToList();
                };
                var parameters = onDay2(buying.ReportId);
                // Day2 holds only 1002 at this point, so Buying Activity counts one ticket.
                var row = Assert.Single(BackOffice.Call(s => s.BuyingActivityReport(new BuyingActivityReportRequest { Parameters = parameters })).BuyingActivityReport.Collection);
                Assert.Equal(1, row.TotalTickets);

                // The government report's missing fields, logged on each day, are read for the dates its seeded pickers fill.
                var other = AddTicket(1004, Day2.AddHours(12), TicketHeaderStatus.Closed, 10m, 30m, 0m);
                BackOffice.Add(new GovernmentReportInvalidRequiredFieldLog { Id = Guid.NewGuid(), TicketHeadId = AddTicket(1005, Day1.AddHours(12), TicketHeaderStatus.Closed, 1m, 3m, 0m), DateCreated = Day1.AddHours(12) },
                    new GovernmentReportInvalidRequiredFieldLog { Id = Guid.NewGuid(), TicketHeadId = other, DateCreated = Day2.AddHours(12) });
                var government = Assert.Single(reports, r => r.TypeName == "GovernmentReportInvalidRequiredFieldLogReport");
                Assert.Equal(1004, Assert.Single(BackOffice.Call(s => s.GetGovernmentReportInvalidRequiredFieldLogReport(new GetGovernmentReportInvalidRequiredFieldLogReportRequest { Parameters = onDay2(government.ReportId) })).TicketHeadCollection).TicketNumber);

                // Buying Activity's customer picker, holding the customer picked in its options as the picker's command leaves it, lets
                // through only that customer's tickets (the ticket of another customer closed the same day is left out).
                using (var context = new FenlaRaEntities()) { context.TicketHeads.Find(other).CustomerId = PayToId; context.SaveChanges(); }
                // `parameters` still holds the filters built for Day2 above. The picked seller
                // goes into the picker's options, not its `GuidValue`.
                parameters.Single(p => p.ParameterType == ReportParameterControlTypes.PickCustomer).ReportParameterOptions.Add(new ReportParameterOptionInformation { GuidValue = SellerId });
                Assert.Equal(1, Assert.Single(BackOffice.Call(s => s.BuyingActivityReport(new BuyingActivityReportRequest { Parameters = parameters })).BuyingActivityReport.Collection).TotalTickets);

                // State by County or Zip, with a state chosen as the parameter screen stores it, answers only that state's sellers.
                var byState = onDay2(Assert.Single(reports, r => r.TypeName == "StateByCountyOrZip").ReportId);
                // The state is stored as the enum value in `EnumValue`. After the reassignment
                // only 1002's seller, in OH, is on Day2, so `RecordCount` is 1.
                byState.Single(p => p.ParameterType == ReportParameterControlTypes.SearchCustomerbyState).EnumValue = (int)AbbreviatedUSTerritoriesandStates.OH;
                Assert.Equal(1, BackOffice.Call(s => s.StateByCountyOrZipReport(new StateByCountyOrZipExtendedRequest { Parameters = byState })).RecordCount);
            }
        }

        [Fact]
        public void CashierReceiptIsFoundAndReprinted()
        {
            using (new TestDatabase())
            {
                AddTickets();
                var cashierId = Guid.NewGuid();
                // 1004's own payable shows nothing paid. The payment of 60 is recorded on the
                // separate line linked to the cashier receipt below.
                var ticketId = AddTicket(1004, Day2.AddHours(8), TicketHeaderStatus.Paid, 20m, 60m, 0m);
                BackOffice.Add(
                    new AccountsPayableCashier { Id = cashierId, PayToId = PayToId, PayToCompany = "Ace Holdings", ReceiptNumber = "77", PaidDate = Day2.AddHours(12), AmountPaid = 60m, YardId = YardId, UserId = UserId },
                    new AccountPayableLineItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, CashierId = cashierId, PayToId = PayToId, AmountDue = 60m, PaidAmount = 60m, PaidDate = Day2.AddHours(12), CreatedDate = Day2 });

                // The search text differs in case from "Ace Holdings" and still finds the receipt.
                // A start date of Day1 includes the Day2 12:00 payment.
                var found = BackOffice.Call(s => s.GetCustomersReceipts(new GetCustomersReceiptsRequest { SearchText = "ace holdings", StartDate = Day1 }));
                // A start date after the payment day finds nothing, even though "77" matches the
                // receipt number.
                var later = BackOffice.Call(s => s.GetCustomersReceipts(new GetCustomersReceiptsRequest { SearchText = "77", StartDate = Day2.AddDays(1) }));
                var receipt = BackOffice.Call(s => s.GetCustomerReceipt(new GetCustomerReceiptRequest { Id = cashierId }));

                var listed = Assert.Single(found.Receipts);
                // The receipt lists the ticket numbers of the lines linked to it: just 1004.
                Assert.Equal(new List<long> { 1004 }, listed.TicketNumbers);
                Assert.Equal("North Yard", listed.YardName);
                Assert.Empty(later.Receipts);
                // The receipt number stored as "77" is read back as the number 77. The customer
                // number "C2" is the pay-to customer's.
                Assert.Equal(77, receipt.Receipt.ReceiptNumber);
                Assert.Equal("C2", receipt.Receipt.CustomerNumber);
                // Only the line linked to the cashier receipt appears, not 1004's own payable.
                Assert.Equal(60m, Assert.Single(receipt.Receipt.LineItems).PaidAmount);
                // An unknown receipt id fails.
                Assert.False(BackOffice.Call(s => s.GetCustomerReceipt(new GetCustomerReceiptRequest { Id = Guid.NewGuid() })).Success);
            }
        }

        [Fact]
        public void DrawerCloseOutCountsPaymentsAndDenominations()
        {
            using (new TestDatabase())
            {
                Guid drawerId = Guid.NewGuid(), sessionId = Guid.NewGuid(), ones = Guid.NewGuid(), twenties = Guid.NewGuid();
                // Only the first drawer session falls on Day1. The Day2 session is outside
                // `Dates(Day1, Day1)`, so one row comes back.
                BackOffice.Add(
                    new User { Id = UserId, FirstName = "Sam", LastName = "Scale" },
                    new Drawer { Id = drawerId, YardId = YardId, DrawerName = "Front" },
                    new CashDrawer { Id = sessionId, DrawerId = drawerId, UserId = UserId, DateOpen = Day1.AddHours(7), DateClosed = Day1.AddHours(17), CashPayements = 40m },
                    new CashDrawer { Id = Guid.NewGuid(), DrawerId = drawerId, DateOpen = Day2.AddHours(7), DateClosed = Day2.AddHours(17) },
                    new Denomination { Id = ones, Description = "Ones", Factor = 1m },
                    new Denomination { Id = twenties, Description = "Twenties", Factor = 20m },
                    new CashDrawerCount { Id = Guid.NewGuid(), CashDrawerId = sessionId, DenominationId = ones, EndingCount = 7 },
                    new CashDrawerCount { Id = Guid.NewGuid(), CashDrawerId = sessionId, DenominationId = twenties, EndingCount = 3 },
                    new AccountsPayableCashier { Id = Guid.NewGuid(), CashDrawerId = sessionId, PaymentMethod = (int)PaymentMethod.Check, AmountPaid = 125m, PaidDate = Day1.AddHours(9), UserId = UserId },
                    new AccountsPayableCashier { Id = Guid.NewGuid(), CashDrawerId = sessionId, PaymentMethod = (int)PaymentMethod.Cash, AmountPaid = 40m, PaidDate = Day1.AddHours(10), UserId = UserId });

                var response = BackOffice.Call(s => s.CloseOutDrawerReport(new GetDrawerCloseOutReportRequest { Parameters = Dates(Day1, Day1) }));

                var row = Assert.Single(response.CloseOutDrawerReport.Collection);
                Assert.Equal("Front", row.DrawerName);
                Assert.Equal("Sam Scale", row.Operator);
                // Payments are split by method: 125 by check and 40 in cash from the session's two
                // cashier records.
                Assert.Equal(125m, row.CheckPayments);
                Assert.Equal(40m, row.CashPayments);
                // The denomination slots hold the larger factor first here. Slot 1 is Twenties at
                // 3 × 20 = 60, and slot 2 is Ones at 7 × 1 = 7.
                Assert.Equal("Twenties", row.DenominationDescription1);
                Assert.Equal(60m, row.EndingDollar1);
                Assert.Equal(7m, row.EndingDollar2);
            }
        }

        [Fact]
        public void DispatchDriverTripsListTheirTasksInOrder()
        {
            using (new TestDatabase())
            {
                Guid driverId = Guid.NewGuid(), truckId = Guid.NewGuid(), typeId = Guid.NewGuid(), tripId = Guid.NewGuid(), functionId = Guid.NewGuid(), taskTypeId = Guid.NewGuid();
                // Creates a work order on trip 31 for the given number and returns its id.
                Func<long, Guid> workOrder = number =>
                {
                    var id = Guid.NewGuid();
                    BackOffice.Add(new DispatchWorkOrder { Id = id, CustomerId = SellerId, SourceYardId = YardId, OriginatingYardId = YardId, TaskTypeFunctionId = functionId, WorkOrderNumber = number, WorkOrderDate = Day1, TripId = tripId });
                    return id;
                };
                BackOffice.Add(
                    new Yard { Id = YardId, YardName = "North Yard" },
                    new Driver { Id = driverId, YardId = YardId, FirstName = "Dee", LastName = "Driver" },
                    new TruckType { Id = typeId, Type = "Roll-off" },
                    new Truck { Id = truckId, TruckTypeId = typeId, OriginatingYardId = YardId, TruckNumber = "T7" },
                    new DispatchTaskTypeFunction { Id = functionId, Name = "Swap" },
                    new DispatchTaskType { Id = taskTypeId, DispatchTaskTypeFunctionId = functionId },
                    new DispatchTrip { Id = tripId, DriverId = driverId, TruckId = truckId, YardId = YardId, TripNumber = 31, BeginDate = Day1.AddHours(8) },
                    new DispatchTrip { Id = Guid.NewGuid(), DriverId = driverId, YardId = YardId, TripNumber = 32, BeginDate = Day2.AddHours(8) });
                // Work order 502 and its sequence-2 task are added before 501 and its sequence-1
                // task. The 501, 502 order in the report therefore comes from `Sequence`, not from
                // insertion order.
                var second = workOrder(502);
                var first = workOrder(501);
                BackOffice.Add(
                    new DispatchTask { Id = Guid.NewGuid(), DispatchTripId = tripId, WorkOrderId = second, TaskTypeId = taskTypeId, Sequence = 2, FromLocationId = YardId, ToLocationId = YardId },
                    new DispatchTask { Id = Guid.NewGuid(), DispatchTripId = tripId, WorkOrderId = first, TaskTypeId = taskTypeId, Sequence = 1, FromLocationId = YardId, ToLocationId = YardId });

                // Trip 32 begins on Day2, so only trip 31 is in the Day1 range.
                var response = BackOffice.Call(s => s.DriverTripsReport(new DriverTripsReportRequest { Parameters = Dates(Day1, Day1) }));

                var trip = Assert.Single(response.Report.Collection);
                Assert.Equal(31L, trip.TripNumber);
                Assert.Equal("Dee Driver", trip.Driver);
                // The truck type is reached through the trip's truck.
                Assert.Equal("Roll-off", trip.TruckType);
                Assert.Equal(new long?[] { 501, 502 }, trip.TripTasks.Select(t => t.WorkOrderNumber));
                // Each task's description is the name of the function linked to its task type,
                // "Swap".
                Assert.All(trip.TripTasks, t => Assert.Equal("Swap", t.TaskDescription));
                // The from-location id is the yard id, shown as the yard's name.
                Assert.Equal("North Yard", trip.TripTasks[0].FromLocation);
            }
        }
        [Fact]
        public void BuyingActivitySplitsPaymentsByMethodAndDay()
        {
            using (new TestDatabase())
            {
                AddTickets();
                // 1005 closes at Day1 14:00 for 40 and is paid in full by check at Day2 08:00, the
                // day after it closed.
                AddTicket(1005, Day1.AddHours(14), TicketHeaderStatus.Paid, 10m, 40m, 40m, Day2.AddHours(8), PaymentMethod.Check);

                var row = Assert.Single(BackOffice.Call(s => s.BuyingActivityReport(new BuyingActivityReportRequest { Parameters = Dates(Day1, Day2) })).BuyingActivityReport.Collection);

                // The void ticket is left out, giving 3 tickets and 300 + 150 + 40 = 490. Cash
                // paid the same day is 100 (1002, paid Day2 10:00, closed Day2). Check paid on
                // another day is 40, and the cashier total is 100 + 40 = 140. 1002 is partly paid,
                // 1005 fully paid, and 1001 unpaid.
                Assert.Equal(3, row.TotalTickets);
                Assert.Equal(490m, row.TotalPurchaseAmount);
                Assert.Equal(100m, row.CashSameDay);
                Assert.Equal(0m, row.CashDifferentDay);
                Assert.Equal(40m, row.CheckPaidDifferentDay);
                Assert.Equal(140m, row.CashierTotalPaid);
                Assert.Equal(1, row.PartialPaid);
                Assert.Equal(1, row.FullyPaid);
                Assert.Equal("North Yard", row.YardName);
            }
        }
    }
}
