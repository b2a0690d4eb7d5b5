/*
 * Drives IBackOfficeService through BackOffice.Call, in process, to check the buying screens'
 * service calls end to end. Each test opens a TestDatabase scope, seeds one yard, one customer,
 * two users and two commodities through AddYardCustomerUsers, and then builds tickets with Line
 * and Ticket. Those tickets are stored through Save as a chosen user on workstation WS1. Each test
 * then reads the data back through other service calls, or straight through FenlaRaEntities, and
 * asserts on ticket numbers, totals, statuses, locks, approvals and report rows. The only state
 * the tests share is the static ids; every row a test relies on is added inside its own scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>Buying tickets, ticket numbers, ticket record locks, ticket approvals and cash transaction cards.</summary>
    public class BuyingTests
    {
        /// <summary>
        /// Generated once, when the class is first used, and reused by every test; each test seeds
        /// rows under these ids inside its own TestDatabase scope.
        /// </summary>
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid CustomerId = Guid.NewGuid();
        private static readonly Guid UserA = Guid.NewGuid();
        private static readonly Guid UserB = Guid.NewGuid();
        private static readonly Guid Copper = Guid.NewGuid();
        private static readonly Guid Brass = Guid.NewGuid();

        /// <summary>
        /// The literal values asserted later come from these rows: prefix N, company Acme, contact
        /// Ann Lee, customer number 100, user names ann and bob, commodity codes CU and BR, and
        /// yard name North. The customer is its own pay-to.
        /// </summary>
        private static void AddYardCustomerUsers()
        {
            BackOffice.Add(new Yard { Id = YardId, Name = "North", CustomerNumberPrefix = "N" },
                new Customer { Id = CustomerId, Company = "Acme", FirstName = "Ann", LastName = "Lee", CustomerNumber = "100", PayToId = CustomerId },
                new User { Id = UserA, UserName = "ann" }, new User { Id = UserB, UserName = "bob" },
                new Commodity { Id = Copper, YardId = YardId, Code = "CU", PrintDescription = "Copper", ScalePrice = 3.5m },
                new Commodity { Id = Brass, YardId = YardId, Code = "BR", PrintDescription = "Brass", ScalePrice = 2m });
        }

        /// <summary>
        /// Each line gets a fresh id and refers to its commodity by id only. ExtendedAmount is
        /// taken as the caller passes it and is not computed from the weights here, and the net
        /// weight is left for the service to fill in.
        /// </summary>
        private static LineItemInformation Line(Guid commodity, decimal gross, decimal tare, decimal price, decimal amount) =>
            new LineItemInformation { Id = Guid.NewGuid(), Commodity = new CommodityListInformation { Id = commodity }, GrossWeight = gross, TareWeight = tare, Price = price, ExtendedAmount = amount };

        /// <summary>
        /// Every ticket belongs to the seeded customer and yard. Its Id is not set here, and Save
        /// passes ticket.Id on as TicketHeadId.
        /// </summary>
        private static TicketInformation Ticket(TicketHeaderStatus status, params LineItemInformation[] lines) =>
            new TicketInformation { CustomerId = CustomerId, YardId = YardId, TicketStatus = status, LineItems = lines.ToList() };

        /// <summary>
        /// The workstation is fixed at WS1, so the lock test's holder is ann at WS1 and its refused
        /// save comes from UserB on that same workstation.
        /// </summary>
        private static SaveTicketResponse Save(TicketInformation ticket, Guid user) =>
            BackOffice.Call(s => s.SaveTicket(new SaveTicketRequest { Ticket = ticket, TicketHeadId = ticket.Id, UserId = user, Workstation = "WS1" }));

        [Fact]
        public void SavesTicketWithTwoCommoditiesItsNumberAndTotals()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                // Net weight traced: 1000 gross - 200 tare - 8 deducted = 792, which is the value
                // asserted below.
                var copper = Line(Copper, 1000, 200, 3.5m, 2772.5m);
                copper.LineItemDeduction.Add(new LineItemDeductionInformation { DeductWeight = 8, DeductWeightDescription = "dirt" });
                var ticket = Ticket(TicketHeaderStatus.Closed, copper, Line(Brass, 300, 100, 2m, 400m));
                Assert.True(Save(ticket, UserA).Success);

                var read = BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id }));
                Assert.True(read.Success);
                // No UniqueNumber row is seeded for ticket numbers, so the yard's first ticket is
                // numbered 1.
                Assert.Equal(1, read.Ticket.TicketNumber);
                Assert.Equal(TicketHeaderStatus.Closed, read.Ticket.TicketStatus);
                Assert.NotNull(read.Ticket.DateClosed);
                // Lines are ordered by gross weight (copper 1000 before brass 300), so the check
                // does not depend on the order the lines are stored in.
                Assert.Equal(new[] { "CU", "BR" }, read.Ticket.LineItems.OrderByDescending(l => l.GrossWeight).Select(l => l.Commodity.Code));
                Assert.Equal(792m, read.Ticket.LineItems.Single(l => l.Commodity.Id == Copper).NetWeight);
                Assert.Equal("Acme", read.Ticket.Company);
                Assert.Equal("ann", read.Ticket.Operator);

                var list = BackOffice.Call(s => s.GetTicketListByCustomer(new GetTicketListByCustomerRequest { CustomerId = CustomerId, StartDate = DateTime.Today, EndDate = DateTime.Today }));
                // The list total is the sum of the extended amounts as given: 2772.5 + 400 =
                // 3172.5.
                Assert.Equal(3172.5m, list.Tickets.Single().TicketTotal);
                // Before any payable is made, the ticket owes its lines with their taxes, as its payables will.
                BackOffice.Add(new TicketItemTax { Id = Guid.NewGuid(), TicketItemId = read.Ticket.LineItems.Single(l => l.Commodity.Id == Copper).Id, TaxAmount = 27.5m, DateApplied = DateTime.Today });
                // Adding the 27.5 tax on the copper line gives 3172.5 + 27.5 = 3200.
                Assert.Equal(3200m, BackOffice.Call(s => s.GetTicketPayListByCustomer(new GetTicketPayListByCustomerRequest { CustomerId = CustomerId })).TicketIdList.Single().Amount);
                // The next ticket of the yard takes the next number.
                Assert.Equal(2, BackOffice.Call(s => s.GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.Ticket, YardId = YardId })).NextNumber);
            }
        }

        [Fact]
        public void NumbersCountPerYardAndTypeFromTheStoredNextNumber()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var other = Guid.NewGuid();
                // This row makes the yard's Receipt counter start at 500 rather than at 1.
                BackOffice.Add(new UniqueNumber { Id = Guid.NewGuid(), YardId = YardId, NumberType = (int)NextNumberType.Receipt, Type = "Receipt", NextNumber = 500 });
                // By default one number is taken per call; IncrementNumberBy reserves a block.
                GetNextNumberResponse Next(Guid yard, NextNumberType type, int by = 1) =>
                    BackOffice.Call(s => s.GetNextNumber(new GetNextNumberRequest { YardId = yard, NumberType = type, IncrementNumberBy = by }));

                // Reserving 5 numbers returns the stored 500 and moves the counter to 505. The
                // next single call returns 505 and moves it to 506, which is what GetCurrentNumber
                // then reports: the next free number, not the last one issued.
                var receipt = Next(YardId, NextNumberType.Receipt, 5);
                Assert.Equal(500, receipt.NextNumber);
                Assert.Equal("N", receipt.CustomerNumberPrefix);
                Assert.Equal(505, Next(YardId, NextNumberType.Receipt).NextNumber);
                // The other yard has no counter row, so its count starts at 1; counters are kept
                // per yard.
                Assert.Equal(1, Next(other, NextNumberType.Receipt).NextNumber);
                // The same yard's Ticket counter is separate from its Receipt counter, so it also
                // starts at 1.
                Assert.Equal(1, Next(YardId, NextNumberType.Ticket).NextNumber);
                Assert.Equal(506, BackOffice.Call(s => s.GetCurrentNumber(new GetCurrentNumberRequest { YardId = YardId, NumberType = NextNumberType.Receipt })).CurrentNumber);
                // NumberType None names no counter, so the request fails.
                Assert.False(Next(YardId, NextNumberType.None).Success);
            }
        }

        [Fact]
        public void HeldTicketIsListedForItsCustomerUntilClosed()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var ticket = Ticket(TicketHeaderStatus.Hold, Line(Copper, 100, 0, 3.5m, 350m));
                // The search term "truck" used below matches this description.
                ticket.Description = "waiting for truck";
                Save(ticket, UserA);

                var count = BackOffice.Call(s => s.CheckCustomerHeldTickets(new CheckCustomerHeldTicketsRequest { CustomerId = CustomerId, YardId = YardId }));
                Assert.Equal(1, count.TicketCount);
                var paging = Guid.NewGuid();
                // The paging id is sent in and must come back unchanged in the response.
                var held = BackOffice.Call(s => s.GetHeldTicketsByCustomer(new GetHeldTicketsByCustomerRequest { CustomerId = CustomerId, SearchTerm = "truck", PaginatedId = paging }));
                Assert.Equal(ticket.Id, held.Tickets.Single().Id);
                Assert.Equal(paging, held.PaginatedId);
                Assert.Equal(350m, held.Tickets.Single().TicketAmount);
                // A held ticket has no DateClosed, unlike the closed ticket in the first test.
                Assert.Null(BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id })).Ticket.DateClosed);

                // The same ticket object is saved again as Closed. After that the held count drops
                // to 0, even with no yard given, and exactly one closed-log row exists for it.
                ticket.TicketStatus = TicketHeaderStatus.Closed;
                Save(ticket, UserA);
                Assert.Equal(0, BackOffice.Call(s => s.CheckCustomerHeldTickets(new CheckCustomerHeldTicketsRequest { CustomerId = CustomerId })).TicketCount);
                using (var context = new FenlaRaEntities()) Assert.Equal(1, context.TicketHeadClosedLogs.Count(l => l.TicketHeadId == ticket.Id));
            }
        }

        [Fact]
        public void VoidedTicketIsUnvoidedWithTheLinesItVoided()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                // This brass line is voided before the ticket is, so unvoiding the ticket must not
                // bring it back.
                var early = Line(Brass, 50, 0, 2m, 100m);
                early.TicketItemStatus = (int)TicketItemStatus.Void;
                var ticket = Ticket(TicketHeaderStatus.Closed, Line(Copper, 100, 0, 3.5m, 350m), early);
                Save(ticket, UserA);
                // The ticket is still Closed and the request gives no user, so unvoid is refused.
                var unvoidOpen = BackOffice.Call(s => s.UnvoidTicket(new UnvoidTicketRequest { TicketIds = new List<Guid> { ticket.Id } }));
                Assert.False(unvoidOpen.Success);

                ticket.TicketStatus = TicketHeaderStatus.Void;
                ticket.VoidReason = new VoidReasonInformation { Description = "wrong customer" };
                Save(ticket, UserA);
                // Without GetVoidedLineItems the void lines would not be returned, and the All
                // check below needs them. Voiding the ticket has voided the copper line too.
                var voided = BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id, GetVoidedLineItems = true })).Ticket;
                Assert.Equal(TicketHeaderStatus.Void, voided.TicketStatus);
                Assert.All(voided.LineItems, l => Assert.Equal((int)TicketItemStatus.Void, l.TicketItemStatus));
                Assert.Equal("wrong customer", voided.VoidReason.Description);

                // Unvoid succeeds once the ticket is void and a user is given.
                Assert.True(BackOffice.Call(s => s.UnvoidTicket(new UnvoidTicketRequest { TicketIds = new List<Guid> { ticket.Id }, UserId = UserA })).Success);
                // This read does not ask for voided lines, so only the restored copper line comes
                // back, which is what the Single below relies on.
                var back = BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id })).Ticket;
                Assert.Equal(TicketHeaderStatus.Closed, back.TicketStatus);
                Assert.Null(back.VoidedDate);
                // The line voided before the ticket stays void.
                Assert.Equal(Copper, back.LineItems.Single().Commodity.Id);
            }
        }

        [Fact]
        public void TicketLockedByOneWorkstationIsRefusedToAnother()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var ticket = Ticket(TicketHeaderStatus.Open, Line(Copper, 100, 0, 3.5m, 350m));
                Save(ticket, UserA);
                // The lock call goes through the service for this ticket, with the user and
                // workstation given to it.
                LockTicketResponse Lock(Guid user, string ws) => BackOffice.Call(s => s.LockTicket(new LockTicketRequest { TicketId = ticket.Id, UserId = user, Workstation = ws }));

                // The first lock reports the state found before locking: the ticket was not
                // locked.
                Assert.Equal(ItemLockEnum.ItemIsNotLocked, Lock(UserA, "WS1").ItemLockEnum);
                // Another user on another workstation is refused and told the ticket is locked.
                var refused = Lock(UserB, "WS2");
                Assert.False(refused.Success);
                Assert.Equal(ItemLockEnum.ItemIsLocked, refused.ItemLockEnum);
                // The same user on a different workstation gets a result of its own, distinct from
                // ItemIsLocked.
                Assert.Equal(ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation, Lock(UserA, "WS9").ItemLockEnum);
                // The check names the lock's holder by user name and workstation: ann at WS1.
                var check = BackOffice.Call(s => s.CheckTicketLock(new CheckTicketLockRequest { TicketId = ticket.Id, UserId = UserB, Workstation = "WS2" }));
                Assert.Equal("ann", check.TicketLockedBy);
                Assert.Equal("WS1", check.TicketLockedWorkstation);
                // Save uses WS1, so UserB is refused even on the lock holder's workstation.
                Assert.False(Save(ticket, UserB).Success);
                // Only the holder can release the lock, so bob's unlock fails.
                Assert.False(BackOffice.Call(s => s.UnlockTicket(new UnlockTicketRequest { TicketId = ticket.Id, UserId = UserB, Workstation = "WS2" })).Success);
                Assert.Single(BackOffice.Call(s => s.GetAllLockedTicets(new GetAllLockedTicketsRequest())).TicketList);

                // After ann releases her lock, bob can take one. UnlockTicketsByUser then clears
                // every lock bob holds on WS2, which leaves none listed.
                Assert.True(BackOffice.Call(s => s.UnlockTicket(new UnlockTicketRequest { TicketId = ticket.Id, UserId = UserA, Workstation = "WS1" })).Success);
                Assert.True(Lock(UserB, "WS2").Success);
                BackOffice.Call(s => s.UnlockTicketsByUser(new UnlockItemsByUserRequest { UserId = UserB, WorkstationName = "WS2" }));
                Assert.Empty(BackOffice.Call(s => s.GetAllLockedTicets(new GetAllLockedTicketsRequest())).TicketList);
                // An empty request carries an empty ticket id, which matches no ticket.
                Assert.Equal(ItemLockEnum.ItemDoesNotExist, BackOffice.Call(s => s.LockTicket(new LockTicketRequest())).ItemLockEnum);
            }
        }

        [Fact]
        public void TicketSentForApprovalIsApprovedByItsApprover()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                // The approval list makes bob the approver for Acme's tickets.
                var list = new ApprovalListInformation { Info = new ApprovalListBasicInformation { Id = Guid.NewGuid(), Name = "Large buys" } };
                list.Users.Add(new ApprovalListUserInformation { UserId = UserB });
                list.Customers.Add(new ApprovalListCustomerInformation { CustomerId = CustomerId });
                Assert.True(BackOffice.Call(s => s.SaveTicketApprovalList(new SaveTicketApprovalListRequest { ApprovalList = list })).Success);

                // Weighed amount: 10000 × 3.5 = 35000, saved as Awaiting_Approval.
                var ticket = Ticket(TicketHeaderStatus.Awaiting_Approval, Line(Copper, 10000, 0, 3.5m, 35000m));
                Save(ticket, UserA);
                var forCustomer = BackOffice.Call(s => s.GetTicketApprovalListsForCustomer(new GetTicketApprovalListsForCustomerRequest { CustomerId = CustomerId }));
                // The approver is listed by user name in CodeValue.
                Assert.Equal("bob", forCustomer.ApprovalLists.Single().Info.Users.Single().CodeValue);
                // Attaching the list to the ticket creates one approval row, in Pending status.
                var added = BackOffice.Call(s => s.AddApprovalToTicket(new AddApprovalToTicketRequest { TicketHeadId = ticket.Id, ListId = list.Info.Id }));
                Assert.Equal((int)TicketApprovalStatus.Pending, added.TicketApprovals.Single().Status);

                var waiting = BackOffice.Call(s => s.GetTicketsByApprovalUser(new GetTicketsByApprovalUserRequest { UserId = UserB, StartDate = DateTime.Today, EndDate = DateTime.Today }));
                Assert.Equal(ticket.Id, waiting.Tickets.Single().Id);
                // ann is not on the list, so her approval is refused; bob's approval then
                // succeeds.
                Assert.False(BackOffice.Call(s => s.SaveTicketApprovalByTicketHeadId(new SaveTicketApprovalByTicketHeadIdRequest { TicketHeadIds = new List<Guid> { ticket.Id }, UserId = UserA })).Success);
                Assert.True(BackOffice.Call(s => s.SaveTicketApprovalByTicketHeadId(new SaveTicketApprovalByTicketHeadIdRequest { TicketHeadIds = new List<Guid> { ticket.Id }, UserId = UserB })).Success);

                var approved = BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id })).Ticket;
                // Once approved, the ticket's status becomes Approved, its approval row is dated,
                // and bob's queue is empty.
                Assert.Equal(TicketHeaderStatus.Approved, approved.TicketStatus);
                Assert.NotNull(approved.Approvals.Single().DateApproved);
                Assert.Empty(BackOffice.Call(s => s.GetTicketsByApprovalUser(new GetTicketsByApprovalUserRequest { UserId = UserB, StartDate = DateTime.Today, EndDate = DateTime.Today })).Tickets);

                // On the Buy screen the approver's row comes back dated with the saved ticket.
                var onBuy = Ticket(TicketHeaderStatus.Awaiting_Approval, Line(Brass, 10, 0, 2m, 20m));
                Save(onBuy, UserA);
                // This path skips SaveTicketApprovalByTicketHeadId. The pending row is dated on
                // the client and saved with the ticket by bob, and that alone makes the ticket
                // Approved.
                var row = BackOffice.Call(s => s.AddApprovalToTicket(new AddApprovalToTicketRequest { TicketHeadId = onBuy.Id, ListId = list.Info.Id })).TicketApprovals.Single();
                row.DateApproved = DateTime.Now;
                onBuy.Approvals = new List<ApprovalListTicketInformation> { row };
                Save(onBuy, UserB);
                Assert.Equal(TicketHeaderStatus.Approved, BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = onBuy.Id })).Ticket.TicketStatus);
            }
        }

        [Fact]
        public void EditedPaidLineIsLoggedAndTicketListsFilterByStatus()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                // The paid ticket is saved first and takes number 1; the open ticket saved next
                // takes number 2.
                var line = Line(Copper, 100, 0, 3.5m, 350m);
                var paid = Ticket(TicketHeaderStatus.Paid, line);
                Save(paid, UserA);
                Save(Ticket(TicketHeaderStatus.Open, Line(Brass, 10, 0, 2m, 20m)), UserA);
                // The same line id is re-sent with price 4: 100 × 4 = 400.
                line.Price = 4m;
                line.ExtendedAmount = 400m;
                Assert.True(BackOffice.Call(s => s.SaveTicketItem(new SaveTicketItemRequest { TicketHeadId = paid.Id, TicketItem = line, TicketItemLogStatus = TicketItemLogStatus.Edited, UserId = UserA })).Success);

                var read = BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = paid.Id, IncludeItemLogs = true })).Ticket.LineItems.Single();
                // The original save logged Add, and the edit logs Edited after it.
                Assert.Equal(new[] { "Add", "Edited" }, read.Logs.Select(l => l.Action));
                Assert.Equal(400m, read.ExtendedAmount);
                var paging = Guid.NewGuid();
                // Filtering by Paid leaves out the open ticket, and the one row fits on one page.
                var paidList = BackOffice.Call(s => s.GetTicketExtendedList(new GetTicketExtendedListRequest { TicketStatus = TicketHeaderStatus.Paid, YardId = YardId, PaginatedId = paging }));
                Assert.Equal(paid.Id, paidList.Tickets.Single().Id);
                Assert.Equal(paging, paidList.PaginatedId);
                Assert.Equal(1, paidList.TotalPages);
                Assert.Equal(paid.Id, BackOffice.Call(s => s.GetTicketHeaderByTicketNumber(new GetTicketHeaderByTicketNumberRequest { TicketNumber = "1", YardId = YardId })).TicketHead.Id);
                // "x1" is not a ticket number, so the lookup fails.
                Assert.False(BackOffice.Call(s => s.GetTicketHeaderByTicketNumber(new GetTicketHeaderByTicketNumberRequest { TicketNumber = "x1" })).Success);
            }
        }

        [Fact]
        public void CommodityPickerPricesWithTheCustomersReward()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var pound = Guid.NewGuid();
                var id = Guid.NewGuid();
                // Aluminum is priced 0.6 per LB and earns 9 reward points at level 0. The seeded
                // customer sets no reward level.
                BackOffice.Add(new UnitsOfMeasure { Id = pound, Code = "LB" },
                    new Commodity { Id = id, YardId = YardId, Code = "AL", PrintDescription = "Aluminum", ScalePrice = 0.6m, ScaleUomId = pound, IsReward = true, NeedsVehicleIdentificationNumber = true },
                    new CommodityReward { Id = Guid.NewGuid(), CommodityId = id, UomId = pound, Points = 9, RewardLevel = 0 });

                var pricing = BackOffice.Call(s => s.GetCommodityPricing(new GetCommodityPricingRequest { Id = id, CustomerId = CustomerId }));
                Assert.Equal(0.6m, pricing.CommodityTicketPricing.ScalePrice);
                Assert.Equal("LB", pricing.CommodityTicketPricing.ScaleUnit);
                Assert.Equal(9, pricing.CommodityTicketPricing.CustomerRewardPerUnit);
                Assert.True(pricing.NeedsVehicleIdentificationNumber);
                // An id naming no commodity fails.
                Assert.False(BackOffice.Call(s => s.GetCommodityPricing(new GetCommodityPricingRequest { Id = Guid.NewGuid() })).Success);
            }
        }

        [Fact]
        public void CashTransactionCardShowsTheCertificatesCustomerAndYard()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var certificate = Guid.NewGuid();
                BackOffice.Add(new CustomerCertificate { Id = certificate, CustomerId = CustomerId, IssuingYardId = YardId, CertificateNumber = "TX-7", ExpirationDate = new DateTime(2027, 1, 1) });
                var parameters = new List<ReportParameterInformation> { new ReportParameterInformation { ParameterName = "CertificateId", GuidValue = certificate } };

                var card = BackOffice.Call(s => s.CashTransactionCardReport(new CashTransactionCardReportRequest { Parameters = parameters }));
                Assert.Equal("TX-7", card.Report.CertificateNumber);
                // The name is built from the seeded company, first name and last name: "Acme - Ann
                // Lee".
                Assert.Equal("Acme - Ann Lee", card.Report.CustomerName);
                Assert.Equal("North", card.Report.YardName);
                // No image is seeded, so the card is built without one.
                Assert.False(card.UseImage);
                // Customers are picked through the parameter's option list, and the one label row
                // carries the seeded customer number 100.
                var labels = BackOffice.Call(s => s.BatchPrintMailingLabelsReport(new BatchPrintMailingLabelsReportRequest
                {
                    Parameters = new List<ReportParameterInformation> { new ReportParameterInformation { ParameterName = "Customers", ReportParameterOptions = new List<ReportParameterOptionInformation> { new ReportParameterOptionInformation { GuidValue = CustomerId } } } }
                }));
                Assert.Equal("100", labels.Report.Single().CustomerNumber);
                // Without a CertificateId parameter there is no certificate to print, so the call
                // fails.
                Assert.False(BackOffice.Call(s => s.CashTransactionCardReport(new CashTransactionCardReportRequest { Parameters = new List<ReportParameterInformation>() })).Success);
            }
        }

        [Fact]
        public void ReprintDataListsEachReceiptThatPaidTheTicket()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var ticket = Ticket(TicketHeaderStatus.Paid, Line(Copper, 100, 0, 3.5m, 350m));
                Save(ticket, UserA);
                var cashier = Guid.NewGuid();
                // One cashier row with receipt 77 pays 350, and the payable line ties that payment
                // to the ticket.
                BackOffice.Add(new AccountsPayableCashier { Id = cashier, PayToId = CustomerId, PayToCompany = "Acme", ReceiptNumber = "77", PaidDate = DateTime.Today, AmountPaid = 350m },
                    new AccountPayableLineItem { Id = Guid.NewGuid(), TicketHeadId = ticket.Id, CashierId = cashier, PayToId = CustomerId, AmountDue = 350m, PaidAmount = 350m, PaidDate = DateTime.Today });

                var receipt = BackOffice.Call(s => s.GetReceiptData(new GetReceiptDataRequest { TicketId = ticket.Id })).ReceiptReprintDataList.Single();
                // The receipt number is stored as the text "77" and comes back as the number 77,
                // while GetTicketWithReceipts below returns it as text.
                Assert.Equal(77, receipt.ReceiptNumber);
                Assert.Equal("Acme", receipt.PayToCompany);
                Assert.Equal(1, receipt.LineItems.Single().TicketNumber);
                Assert.Equal(350m, receipt.LineItems.Single().PaidAmount);
                var withReceipts = BackOffice.Call(s => s.GetTicketWithReceipts(new GetTicketWithReceiptsRequest { Id = ticket.Id, UserId = UserA, Workstation = "WS1" }));
                Assert.Equal(new[] { "77" }, withReceipts.ReceiptNumbers);
                // The ticket is paid in full: 350 due - 350 paid = 0 balance due.
                Assert.Equal(0m, BackOffice.Call(s => s.GetTicketExtendedList(new GetTicketExtendedListRequest { TicketStatus = TicketHeaderStatus.Paid })).Tickets.Single().BalanceDue);
            }
        }

        [Fact]
        public void DeliveryVehicleIsChangedAndFoundByMakeAndPlate()
        {
            using (new TestDatabase())
            {
                AddYardCustomerUsers();
                var line = Line(Copper, 100, 0, 3.5m, 350m);
                var ticket = Ticket(TicketHeaderStatus.Closed, line);
                Save(ticket, UserA);
                var ford = Guid.NewGuid();
                BackOffice.Add(new VehicleMake { Id = ford, Make = "Ford" }, new VehicleMake { Id = Guid.NewGuid(), Make = "Dodge" });
                // The vehicle gives a make, plate and year but no model.
                var vehicle = new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.DeliveryVehicleInformation { VehicleMakeId = ford, VehicleMake = "Ford", VehiclePlate = "ABC123", VehicleYear = "2001" };
                Assert.True(BackOffice.Call(s => s.UpdateTicketHeadVehicle(new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleRequest { TicketHeadId = ticket.Id, Information = vehicle })).Success);

                GetTicketsByDeliveryVehicleResponse Find(Guid make, string plate) => BackOffice.Call(s => s.GetTicketsByDeliveryVehicle(new GetTicketsByDeliveryVehicleRequest
                {
                    StartDate = DateTime.Today, EndDate = DateTime.Today, LicenseSearchText = plate, Yards = new List<Guid> { YardId }, VehicleMake = new UserDefinedListInformation { Id = make }
                }));
                // The partial plate "ABC" finds the ticket whose plate is ABC123.
                var found = Find(ford, "ABC").Tickets.Single();
                Assert.Equal("Ford", found.VehicleMake);
                // No model was given, so VehicleModelId stays null.
                Assert.Null(BackOffice.Call(s => s.GetTicket(new GetTicketRequest { Id = ticket.Id })).Ticket.VehicleModelId);
                // A make id that names no make still finds the ticket, while the id of Dodge, a
                // real make not on the ticket, finds nothing.
                Assert.Single(Find(Guid.NewGuid(), "ABC").Tickets);
                using (var context = new FenlaRaEntities()) Assert.Empty(Find(context.VehicleMakes.Single(m => m.Make == "Dodge").Id, "ABC").Tickets);
                // A plate text that does not occur in ABC123 finds nothing.
                Assert.Empty(Find(ford, "XYZ").Tickets);

                // The VIN is tied to the ticket line's id. The partial VIN "1FT" finds the ticket,
                // and the make comes back with it.
                BackOffice.Add(new VehicleIdentificationNumber { Id = Guid.NewGuid(), TicketItemsId = line.Id, VehicleMakeId = ford, VehicleIdNumber = "1FTVIN" });
                var byVin = BackOffice.Call(s => s.GetTicketsByVehicleIdentificationNumberSearch(new GetTicketsByVehicleIdentificationNumberSearchRequest { StartDate = DateTime.Today, EndDate = DateTime.Today, VinSearchText = "1FT" }));
                Assert.Equal("Ford", byVin.Tickets.Single().VehicleMake);
            }
        }
    }
}
