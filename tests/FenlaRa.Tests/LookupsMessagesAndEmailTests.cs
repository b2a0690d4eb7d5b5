/*
 * Runs back-office lookups, messages and email against a fresh database per test. TestDatabase
 * wraps each test in a using block, BackOffice.Add puts rows in place directly, and
 * BackOffice.Call sends one request and returns its response. The tests cover currencies,
 * locations with rows, units of measure, table-link chains, user-defined lists, customer messages
 * and email lists. Most follow one pattern: save, read back, then try a change that a row in use
 * must block. The save calls leave new ids in the objects sent, and later steps reuse those ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using netDumbster.smtp;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Lookups, messages and email, through IBackOfficeService as the client calls it.
    /// </summary>
    public class LookupsMessagesAndEmailTests
    {
        [Fact]
        public void CurrencySavedWithDenominationsAndConversionsConvertsBothWays()
        {
            using (new TestDatabase())
            {
                var usd = Guid.NewGuid();
                var yard = Guid.NewGuid();
                // The yard's currency is found through its GeneralOption, so USD is the yard's own
                // currency and is in use from the start.
                BackOffice.Add(new Currency { Id = usd, Code = "USD", Description = "Dollar" },
                               new GeneralOption { Id = Guid.NewGuid(), YardId = yard, CurrencyId = usd });
                var cad = new CurrencyInformation { Code = "CAD", Description = "Canadian dollar" };
                cad.Denominations.Add(new DenominationInformation { Description = "Loonie", Factor = 1 });
                // The conversion is stored with USD as its base: one USD is 1.25 CAD.
                cad.Conversions.Add(new CurrencyConversionInformation { BaseCurrencyId = usd, ConversionFactor = 1.25m });
                // cad has no Id before this call; the steps below use cad.Id, which the save fills
                // in.
                Assert.True(BackOffice.Call(s => s.SaveCurrency(new SaveCurrencyRequest { Currency = cad })).Success);

                // The saved currency is picked out by Code, and its denomination and conversion
                // come back with it.
                var listed = BackOffice.Call(s => s.GetCurrencyList(new GetCurrencyListRequest())).CurrencyList.Single(c => c.Code == "CAD");
                Assert.Equal("Loonie", listed.Denominations.Single().Description);
                Assert.Equal(usd, listed.Conversions.Single().BaseCurrencyId);

                // Yard currency (from the yard's options) to CAD, and back through the same conversion.
                Assert.Equal(1.25m, BackOffice.Call(s => s.GetCurrencyConversionFactor(new GetCurrencyConversionFactorRequest { YardId = yard, ToCurrencyId = cad.Id })).ConversionFactor);
                // The reverse direction divides by the same row: 1 / 1.25 = 0.8.
                Assert.Equal(0.8m, BackOffice.Call(s => s.GetCurrencyConversionFactor(new GetCurrencyConversionFactorRequest { FromCurrencyId = cad.Id, ToCurrencyId = usd })).ConversionFactor);

                // A code twice is refused; the yard's currency is in use and stays; CAD can go until a ticket uses it.
                Assert.False(BackOffice.Call(s => s.SaveCurrency(new SaveCurrencyRequest { Currency = new CurrencyInformation { Code = "cad" } })).Success);
                // CanDelete reports in advance what DeleteCurrency then enforces on the next line.
                Assert.False(BackOffice.Call(s => s.GetCurrency(new GetCurrencyRequest { CurrencyId = usd })).CanDelete);
                Assert.False(BackOffice.Call(s => s.DeleteCurrency(new DeleteCurrencyRequest { CurrencyId = usd })).Success);
                // At this point only CAD's own denomination and conversion point at it, and those
                // do not block deletion.
                Assert.True(BackOffice.Call(s => s.GetCurrency(new GetCurrencyRequest { CurrencyId = cad.Id })).CanDelete);
                // A CAD denomination counted in a drawer holds it as well.
                BackOffice.Add(new CashDrawerCount { Id = Guid.NewGuid(), DenominationId = listed.Denominations.Single().Id });
                // The drawer count reaches CAD only through its denomination, so the in-use check
                // follows the denomination back to its currency.
                Assert.False(BackOffice.Call(s => s.GetCurrency(new GetCurrencyRequest { CurrencyId = cad.Id })).CanDelete);

                // Closing a CAD ticket logs the factor of the day; a ticket in the yard's currency logs nothing.
                var ticket = Guid.NewGuid();
                // Two tickets in the same yard, one in CAD and one in the yard's USD.
                BackOffice.Add(new TicketHead { Id = ticket, YardId = yard, CurrencyId = cad.Id }, new TicketHead { Id = Guid.NewGuid(), YardId = yard, CurrencyId = usd });
                // Every ticket head gets a log call, and the call succeeds for both, whatever it
                // records.
                using (var context = new FenlaRaEntities())
                    foreach (var id in context.TicketHeads.Select(t => t.Id).ToList())
                        Assert.True(BackOffice.Call(s => s.AddTicketHeadCurrencyConversionLogEntry(new AddTicketHeadCurrencyConversionLogEntryRequest { TicketHeadid = id })).Success);
                // A new context reads what the service committed; the CAD ticket's entry holds
                // 1.25, the factor from the yard's currency to CAD.
                using (var context = new FenlaRaEntities())
                    Assert.Equal(1.25m, context.TicketHeadCurrencyConversionLogs.Single(l => l.TicketHeadId == ticket).ConversionFactor);
                // CAD is now held by the drawer count and the ticket, so deletion fails.
                Assert.False(BackOffice.Call(s => s.DeleteCurrency(new DeleteCurrencyRequest { CurrencyId = cad.Id })).Success);
            }
        }

        [Fact]
        public void LocationSavedWithRowsKeepsRowsInUse()
        {
            using (new TestDatabase())
            {
                var yard = Guid.NewGuid();
                // The yard's name is what GetLocationListWithRow reports as YardName below.
                BackOffice.Add(new Yard { Id = yard, YardName = "North" });
                var location = new LocationInformation { YardId = yard, Name = "Bay 1" };
                location.Rows.Add(new LocationRowInformation { Name = "A" });
                location.Rows.Add(new LocationRowInformation { Name = "B" });
                // Both rows are new. The save gives them ids, and rowA is read from this same
                // object afterwards.
                Assert.True(BackOffice.Call(s => s.SaveLocation(new SaveLocationRequest { Location = location })).Success);
                var rowA = location.Rows[0].Id;
                // Inventory that uses row A as its default location is what marks A as in use.
                BackOffice.Add(new Inventory { Id = Guid.NewGuid(), DefaultLocationRowId = rowA });

                var listed = BackOffice.Call(s => s.GetLocationListWithRow(new GetLocationListWithRowRequest { YardId = yard })).LocationList.Single();
                Assert.Equal("North", listed.YardName);
                // RowInUse follows the order of the rows: A is held by the inventory and B is
                // free.
                Assert.Equal(new[] { true, false }, listed.Rows.Select(r => r.RowInUse));

                // Row A holds inventory: dropping it is refused; row B can go.
                location.Rows.RemoveAt(0);
                // The sent rows replace the stored ones, so leaving A out means deleting it; A is
                // in use, so the save is refused.
                Assert.False(BackOffice.Call(s => s.SaveLocation(new SaveLocationRequest { Location = location })).Success);
                location.Rows.Clear();
                // A is sent again with its stored id, so it is kept rather than duplicated, and B,
                // left out, is deleted.
                location.Rows.Add(new LocationRowInformation { Id = rowA, Name = "A" });
                Assert.True(BackOffice.Call(s => s.SaveLocation(new SaveLocationRequest { Location = location })).Success);
                Assert.Equal("A", BackOffice.Call(s => s.GetLocation(new GetLocationRequest { Id = location.Id })).Location.Rows.Single().Name);
                // The suggestion search ignores case: bay finds Bay 1.
                Assert.Equal("Bay 1", BackOffice.Call(s => s.GetLocationAutoCompleteSuggestions(new AutoCompleteSuggestionsRequest { SearchText = "bay" })).AutoCompleteSuggestionsList.Single().Suggestion);
            }
        }

        [Fact]
        public void UnitConversionAppliedToQuantitiesAndPrices()
        {
            using (new TestDatabase())
            {
                // A single stored conversion row: 1 TON = 2000 LB.
                BackOffice.Add(new UnitConversion { Id = Guid.NewGuid(), SourceUnit = "TON", TargetUnit = "LB", ConversionRatio = 2000 });
                // Units of measure carry their own pound factor, LB 1 and GT 2240; TON is never
                // saved as a unit.
                Assert.True(BackOffice.Call(s => s.SaveUnitsOfMeasure(new SaveUnitsOfMeasureRequest { UnitsofMeasure = new UnitsofMeasureInformation { Code = "LB", UserLbConv = 1, IsActive = true } })).Success);
                Assert.True(BackOffice.Call(s => s.SaveUnitsOfMeasure(new SaveUnitsOfMeasureRequest { UnitsofMeasure = new UnitsofMeasureInformation { Code = "GT", UserLbConv = 2240, IsActive = true } })).Success);

                Func<string, string, bool, decimal, GetConversionFactorResponse> convert = (from, to, price, value) =>
                    BackOffice.Call(s => s.GetConversionFactor(new GetConversionFactorRequest { FromUnit = from, ToUnit = to, IsPriceConversion = price, PreConversionValue = value }));
                // 1.5 TON × 2000 = 3000 LB.
                Assert.Equal(3000m, convert("TON", "LB", false, 1.5m).ConvertedValue);
                // A price converts the other way: 100 per TON / 2000 = 0.05 per LB.
                Assert.Equal(0.05m, convert("TON", "LB", true, 100m).ConvertedValue);
                // Lower-case codes still find the TON/LB row: 6000 / 2000 = 3.
                Assert.Equal(3m, convert("lb", "ton", false, 6000m).ConvertedValue);   // the inverse of the row
                // No row links GT and LB, so the pound factors are used: 2 × 2240 / 1 = 4480.
                Assert.Equal(4480m, convert("GT", "LB", false, 2m).ConvertedValue);    // through the units' pounds
                // EACH has neither a conversion row nor a unit of measure, so the call reports
                // failure instead of returning a value.
                Assert.False(convert("TON", "EACH", false, 1m).Success);

                // A price per TON times a weight in LB times this factor is the amount.
                Assert.Equal(0.0005m, BackOffice.Call(s => s.GetUnitConversion(new GetUnitConversionRequest { FromUnit = "TON", ToUnit = "LB" })).Conversion);
                // Both saved units come back, GT before LB, although LB was saved first.
                Assert.Equal(new[] { "GT", "LB" }, BackOffice.Call(s => s.GetUnitsOfMeasureListForScale(new GetUnitsOfMeasureListForScaleRequest())).UnitsofMeasureForScale.Select(u => u.Code));
            }
        }

        [Fact]
        public void TableLinkChainReplacedAsSent()
        {
            using (new TestDatabase())
            {
                // Only Sequence and JoinTable vary; every link joins on the same column names.
                Func<int, string, TableLinkInformation> link = (sequence, join) => new TableLinkInformation { Sequence = sequence, JoinTable = join, OnColumn = "Id", EqualsColumn = "Id" };
                // The chain is keyed by base table, base column and target table, and each save
                // sends the whole chain for that key.
                Func<ICollection<TableLinkInformation>, UpdateAndRemoveTableLinkCollectionResponse> save = links =>
                    BackOffice.Call(s => s.UpdateAndRemoveTableLinkCollection(new UpdateAndRemoveTableLinkCollectionRequest { BaseTable = "TicketHeads", BaseColumn = "CustomerId", ToTable = "Customers", TableLinkCollection = links }));
                var first = link(1, "Customers");
                // Two links are saved, in sequence 1 and 2.
                Assert.True(save(new List<TableLinkInformation> { first, link(2, "Yards") }).Success);
                first.JoinTable = "CustomerAddresses";
                // The same first object, now joining CustomerAddresses, is sent alone: link 2 is
                // removed and link 1 is updated, not added a second time.
                Assert.True(save(new List<TableLinkInformation> { first }).Success);

                var chain = BackOffice.Call(s => s.GetTableLinkCollection(new GetTableLinkCollectionRequest { BaseTable = "TicketHeads", BaseColumn = "CustomerId", ToTable = "Customers" })).TableLinkCollection;
                Assert.Equal("CustomerAddresses", chain.Single().JoinTable);
            }
        }

        [Fact]
        public void UserDefinedListSavedWithValuesKeepsUsedValues()
        {
            using (new TestDatabase())
            {
                // A new database holds one list for each type.
                var list = BackOffice.Call(s => s.GetUserDefinedLists(new GetUserDefinedListsRequest())).UserDefinedLists.Single(l => l.CodeMast == UserDefinedType.TicketVoidReason.ToString());
                // The id is kept because the list's values change below, and it is used to read
                // them back.
                var listId = list.Id;
                list.UserDefinedListValues.Add(new UserDefinedListValueInformation { CodeValue = "DUP", ReportDescription = "Duplicate" });
                list.UserDefinedListValues.Add(new UserDefinedListValueInformation { CodeValue = "ERR", ReportDescription = "Error" });
                // OLD is disabled: it is saved but left out of the void reason list below.
                list.UserDefinedListValues.Add(new UserDefinedListValueInformation { CodeValue = "OLD", IsDisabled = true });
                var save = new SaveUserDefinedListsRequest();
                // The request holds this same list object, so later edits to list are seen each
                // time save is sent again.
                save.UserDefinedLists.Add(list);
                Assert.True(BackOffice.Call(s => s.SaveUserDefinedLists(save)).Success);
                // Only enabled values come back, in save order: DUP and ERR.
                Assert.Equal(new[] { "DUP", "ERR" }, BackOffice.Call(s => s.GetVoidReasonList(new GetVoidReasonListRequest { RequestType = UserDefinedType.TicketVoidReason })).VoidReasonList.Select(v => v.CodeValue));

                // A message uses DUP: dropping both values deletes ERR only and answers DUP as used.
                var dup = list.UserDefinedListValues[0];
                // A message whose category is DUP puts that value in use; dup.Id was filled in by
                // the save above.
                BackOffice.Add(new Message { Id = Guid.NewGuid(), CategoryUdlvId = dup.Id, Title = "t", LastUpdate = DateTime.Now });
                // Removes DUP and ERR, which leaves OLD as the only value sent.
                list.UserDefinedListValues.RemoveRange(0, 2);
                var response = BackOffice.Call(s => s.SaveUserDefinedLists(save));
                // ERR is deleted, while DUP is kept and returned in UsedValues.
                Assert.Equal("DUP", response.UsedValues.Single().CodeValue);
                // The stored values are therefore DUP and OLD; OLD stays even though it is
                // disabled.
                Assert.Equal(new[] { "DUP", "OLD" }, BackOffice.Call(s => s.GetUserDefinedListValueCollection(new GetUserDefinedListValueCollectionRequest { UserDefinedListId = listId })).UserDefinedListValueCollection.Select(v => v.CodeValue));

                // A code twice in one list is refused, also when added alone.
                list.UserDefinedListValues.Add(new UserDefinedListValueInformation { CodeValue = "old" });
                // The check ignores case, so old clashes with the stored OLD.
                Assert.False(BackOffice.Call(s => s.SaveUserDefinedLists(save)).Success);
                // Creating a single value applies the same check: dup clashes with DUP.
                Assert.False(BackOffice.Call(s => s.CreateUserDefinedListValues(new CreateUserDefinedListValuesRequest { UserListDefinedType = UserDefinedType.TicketVoidReason, CodeValue = "dup" })).Success);
            }
        }

        [Fact]
        public void MessageShownToItsCustomerWhenDue()
        {
            using (new TestDatabase())
            {
                var customer = Guid.NewGuid();
                // A second customer that gets no assignments.
                BackOffice.Add(new Customer { Id = customer, Company = "Acme" }, new Customer { Id = Guid.NewGuid(), Company = "Other" });
                // Saves a cashier message, permanent when there is no end date, then assigns it to
                // the customer twice. The first call creates one assignment and the repeat creates
                // none, so assignments never duplicate.
                Func<string, bool, DateTime?, MessageInformation> message = (title, everyTime, end) =>
                {
                    var information = new MessageInformation { Title = title, Content = title + "!", DisplayCashier = true, IsEveryTime = everyTime, IsPermanent = end == null, EndDate = end };
                    var saved = BackOffice.Call(s => s.SaveMessage(new SaveMessageRequest { MessageItem = information }));
                    Assert.True(saved.Success, saved.FailureInformation);
                    var assign = new AddMessageAssignmentsRequest { MessageId = information.Id };
                    assign.MessageAssignments.Add(new MessageAssignmentInformation { CustomerId = customer });
                    Assert.Single(BackOffice.Call(s => s.AddMessageAssignments(assign)).NewMessageAssignments);
                    Assert.Empty(BackOffice.Call(s => s.AddMessageAssignments(assign)).NewMessageAssignments);
                    return information;
                };
                message("Once", false, null);
                message("Always", true, null);
                message("Expired", true, DateTime.Today.AddDays(-1));
                // Messages are numbered in save order, 1 to 3; each number is read through
                // GetMessage for its entry in the list.
                Assert.Equal(new[] { 1, 2, 3 }, BackOffice.Call(s => s.GetMessageList(new GetMessageListRequest())).Messages
                    .Select(m => BackOffice.Call(s => s.GetMessage(new GetMessageRequest { Id = m.Id })).MessageItem.Number));

                Func<GetMessagesByCustomerResponse> shown = () => BackOffice.Call(s => s.GetMessagesByCustomer(new GetMessagesByCustomerRequest { CustomerId = customer, OnCashier = true }));
                // Expired ended yesterday and is left out, while Once and Always are both due on
                // the first showing.
                var first = shown().Messages;
                Assert.Equal(new[] { "Once", "Always" }, first.Select(m => m.Title));
                // Each shown message carries the company of its customer.
                Assert.Equal("Acme", first[0].Company);
                // Once is not shown again after its first showing; Always, flagged as every time,
                // is.
                Assert.Equal(new[] { "Always" }, shown().Messages.Select(m => m.Title));
                // No message is flagged for the scale, so the scale query returns nothing.
                Assert.Empty(BackOffice.Call(s => s.GetMessagesByCustomer(new GetMessagesByCustomerRequest { CustomerId = customer, OnScale = true })).Messages);

                // Deleting the assignments only keeps the message.
                var always = first[1].MessageId;
                // DeleteAssignmentOnly drops the message's assignments and leaves the message
                // itself.
                Assert.True(BackOffice.Call(s => s.DeleteMessage(new DeleteMessageRequest { Id = always, DeleteAssignmentOnly = true })).Success);
                Assert.Empty(shown().Messages);
                // With no assignments left there are zero pages, even with IsShowAll set.
                Assert.Equal(0, BackOffice.Call(s => s.GetMessageAssignments(new GetMessageAssignmentsRequest { Id = always, Page = 1, Take = 30, IsShowAll = true })).TotalPages);
                // Every content ends in !, so all three messages are found, Always included, which
                // shows the message outlived its assignments.
                Assert.Equal(3, BackOffice.Call(s => s.SearchMessages(new SearchMessagesRequest { SearchText = "!" })).Messages.Count);
            }
        }

        [Fact]
        public void EmailSentToTheListsOfItsReference()
        {
            // An in-process SMTP server from netDumbster keeps what it receives; its port goes
            // into the system variables below.
            using (new TestDatabase())
            using (var server = SimpleSmtpServer.Start())
            {
                var contract = Guid.NewGuid();
                // The mail server, port and user name are read from system variables, which points
                // the service at the local server. The contract is flagged to email at close.
                BackOffice.Add(new SystemVariable { Id = Guid.NewGuid(), VariableType = (int)SystemVariableType.EmailServer, Value = "127.0.0.1", LastModified = DateTime.Now },
                               new SystemVariable { Id = Guid.NewGuid(), VariableType = (int)SystemVariableType.EmailPort, Value = server.Configuration.Port.ToString(), LastModified = DateTime.Now },
                               new SystemVariable { Id = Guid.NewGuid(), VariableType = (int)SystemVariableType.EmailUsername, Value = "yard@example.com", LastModified = DateTime.Now },
                               new ContractHead { Id = contract, EmailAtClose = true });
                // The list's id is set here so it can be linked to the contract below.
                var list = new EmailListInformation { Id = Guid.NewGuid(), Name = "Buyers", IsActive = true };
                list.EmailInformationList.Add(new EmailInformation { Name = "Buyer", Email = "buyer@example.com", IsActive = true, SendType = EmailSendType.TO });
                list.EmailInformationList.Add(new EmailInformation { Name = "Office", Email = "office@example.com", IsActive = true, SendType = EmailSendType.CC });
                // One address is sent as To and the other as Cc.
                var added = BackOffice.Call(s => s.AddEmailListInformation(new AddEmailListInformationRequest { EmailListInformation = list }));
                Assert.True(added.Success, added.FailureInformation);
                // The contract has no linked email list yet, so email counts as not set up.
                Assert.False(BackOffice.Call(s => s.GetShipmentEmailInformation(new GetShipmentEmailInformationRequest { ContractHeadId = contract })).IsEmailSetup);
                // The link ties the list to the contract through RefId and the link type.
                var link = new AddEmailListsXLinkRequest { RefId = contract, Type = EmailListXLinkType.Contract };
                link.EmailListIdList.Add(list.Id);
                Assert.True(BackOffice.Call(s => s.AddEmailListsXLink(link)).Success);
                var setup = BackOffice.Call(s => s.GetShipmentEmailInformation(new GetShipmentEmailInformationRequest { ContractHeadId = contract }));
                // Once a list is linked, email is set up; AutoSend is also true for this contract
                // flagged to email at close.
                Assert.True(setup.IsEmailSetup && setup.AutoSend);

                // The email names no recipient itself; with HasReferenceId, its addresses come
                // from the lists linked to that reference.
                var sent = BackOffice.Call(s => s.SendEmail(new SendEmailRequest { Email = new EmailSendInformation { HasReferenceId = true, ReferenceId = contract, Subject = "Shipment Documents", Body = "Attached." } }));
                Assert.True(sent.Success, sent.FailureInformation);
                var received = server.ReceivedEmail.Single();
                Assert.Equal("Shipment Documents", received.Headers["Subject"]);
                // The TO entry becomes the only To address, and the CC entry goes into the Cc
                // header.
                Assert.Equal("buyer@example.com", received.ToAddresses.Single().Address);
                Assert.Contains("office@example.com", received.Headers["Cc"]);

                // No recipient: nothing is sent.
                Assert.False(BackOffice.Call(s => s.SendEmail(new SendEmailRequest { Email = new EmailSendInformation { Subject = "x" } })).Success);
                // The refused send never reached the server, which still holds one message.
                Assert.Single(server.ReceivedEmail);
            }
        }

        [Fact]
        public void EmailListsAndBatchReportEmailsKeepTheirAddressesAndLinks()
        {
            using (new TestDatabase())
            {
                // The single address is sent as BCC, and the read-back below checks that the send
                // type survives.
                var list = new EmailListInformation { Id = Guid.NewGuid(), Name = "Managers", IsActive = true };
                list.EmailInformationList.Add(new EmailInformation { Name = "Boss", Email = "boss@example.com", IsActive = true, SendType = EmailSendType.BCC });
                var added = BackOffice.Call(s => s.AddEmailListInformation(new AddEmailListInformationRequest { EmailListInformation = list }));
                Assert.True(added.Success, added.FailureInformation);
                // List names clash regardless of case: managers against Managers.
                Assert.False(BackOffice.Call(s => s.AddEmailListInformation(new AddEmailListInformationRequest { EmailListInformation = new EmailListInformation { Name = "managers" } })).Success);
                var bad = new EmailListInformation { Name = "Bad" };
                // An address that fails the format check makes the whole add fail.
                bad.EmailInformationList.Add(new EmailInformation { Email = "not an address" });
                Assert.False(BackOffice.Call(s => s.AddEmailListInformation(new AddEmailListInformationRequest { EmailListInformation = bad })).Success);

                var loaded = BackOffice.Call(s => s.GetEmailListInformation(new GetEmailListInformationRequest { Id = list.Id })).EmailListInformation;
                Assert.Equal(EmailSendType.BCC, loaded.EmailInformationList.Single().SendType);
                // EmailCount is computed from the list's addresses: one here.
                Assert.Equal(1, loaded.EmailCount);

                // The batch keeps its QuickDateType; its email lists travel in the request beside
                // it.
                var batch = new BatchReportEmailInformation { Id = Guid.NewGuid(), Name = "Daily", Subject = "Reports", QuickDateType = QuickDateType.Yesterday };
                var save = new SaveBatchReportEmailRequest { BatchReportEmailInformation = batch };
                // The loaded list, carrying its stored id, is what links it to the batch.
                save.EmailListInformationList.Add(loaded);
                Assert.True(BackOffice.Call(s => s.SaveBatchReportEmail(save)).Success);
                var got = BackOffice.Call(s => s.GetBatchReportEmail(new GetBatchReportEmailRequest { BatchReportEmailId = batch.Id })).BatchReportEmailInformation;
                Assert.Equal(QuickDateType.Yesterday, got.QuickDateType);
                Assert.Equal("Managers", got.EmailListInformationList.Single().Name);

                // Deleting the list takes it off the batch; the address stays on file.
                Assert.True(BackOffice.Call(s => s.DeleteEmailListInformation(new DeleteEmailListInformationRequest { Id = list.Id })).Success);
                // Deleting the list removes its link from the batch but keeps its address entries.
                Assert.Empty(BackOffice.Call(s => s.GetBatchReportEmail(new GetBatchReportEmailRequest { BatchReportEmailId = batch.Id })).BatchReportEmailInformation.EmailListInformationList);
                // The address search matches Boss by name regardless of case, after its list is
                // gone.
                Assert.Single(BackOffice.Call(s => s.GetEmailInformationList(new GetEmailInformationListRequest { Name = "boss", Type = -1 })).EmailInformationList);
            }
        }
    }
}
