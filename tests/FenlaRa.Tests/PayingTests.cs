/*
 * Drives the back-office service end to end: each test opens a TestDatabase scope, seeds entities
 * with BackOffice.Add, then calls service methods through BackOffice.Call as the client does.
 * Setup and Payable build the common starting state: a yard whose options pick flat-file
 * accounting, a currency, a cashier, a seller, an open drawer holding 500, and closed tickets that
 * each carry one open payable line. Pay, TransferRange and Balance wrap the calls the tests
 * repeat. Tests follow a payment from pay or void through drawer balance, check numbers and
 * transfer queries, and into general-ledger commands run by CommandParser, then check the written
 * file or the XML log. The ACH file test alone runs without a database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.GeneralLedger.Commands;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Paying: tickets paid, voided and written off, drawers, checks and the general-ledger transfer, through the
    /// service as the client calls it.
    /// </summary>
    public class PayingTests
    {
        /// <summary>
        /// Generated once for the class, so every test seeds and queries under the same yard, user
        /// and currency ids; each test adds its own rows for them inside its own TestDatabase
        /// scope.
        /// </summary>
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid UserId = Guid.NewGuid();
        private static readonly Guid CurrencyId = Guid.NewGuid();

        // A yard with its options and currency, a cashier, a seller, and a drawer opened with 500.
        private static Guid Setup(out Guid cashDrawerId)
        {
            // The customer is its own pay-to party (PayToId equals Id), so payable lines built by
            // Payable for this customer name the same id as both customer and payee.
            var customerId = Guid.NewGuid();
            var drawerId = Guid.NewGuid();
            cashDrawerId = Guid.NewGuid();
            // The GeneralOption links the yard to CurrencyId and sets FlatFile accounting; the
            // CashDrawer starts with 500 as both beginning balance and cash in drawer, the figure
            // every balance assertion below starts from.
            BackOffice.Add(
                new Yard { Id = YardId, YardName = "Main" },
                new GeneralOption { Id = Guid.NewGuid(), YardId = YardId, CurrencyId = CurrencyId, AccountingSystemType = (int)AccountingSystemType.FlatFile },
                new Currency { Id = CurrencyId, Code = "USD" },
                new User { Id = UserId, UserName = "cashier" },
                new Customer { Id = customerId, PayToId = customerId, FirstName = "Joe", LastName = "Seller", Company = "Joe's Scrap" },
                new Drawer { Id = drawerId, YardId = YardId, DrawerName = "Till 1", CurrentDrawerStatus = (int)DrawerStatusType.Open },
                new CashDrawer { Id = cashDrawerId, DrawerId = drawerId, BeginingBalance = 500m, CashinDrawer = 500m, DateOpen = DateTime.Now });
            // The customer id is returned and the cash drawer id comes back through the out
            // parameter; the Drawer's own id is not returned, so tests that need it read it back
            // with GetDrawerList.
            return customerId;
        }

        // A closed ticket with one open payable line of the amount.
        private static AccountPayableLineItem Payable(Guid customerId, long number, decimal amount)
        {
            // Builds a closed ticket with one item and one open payable line, all for the same
            // amount, so that paying the line in full can move the ticket to Paid.
            var ticketId = Guid.NewGuid();
            // AmountDue and AmountDueInAssignedCurrency are equal because all amounts here are in
            // the single seeded currency.
            var line = new AccountPayableLineItem
            {
                Id = Guid.NewGuid(), TicketHeadId = ticketId, PayToId = customerId, PayToName = "Joe Seller", YardId = YardId, CurrencyId = CurrencyId,
                AmountDue = amount, AmountDueInAssignedCurrency = amount, PaymentStatus = (int)PaymentStatus.Open, CreatedDate = DateTime.Now, UserId = UserId
            };
            BackOffice.Add(
                new TicketHead { Id = ticketId, TicketNumber = number, CustomerId = customerId, YardId = YardId, UserId = UserId, CurrencyId = CurrencyId, TicketStatus = (int)TicketHeaderStatus.Closed, DateCreated = DateTime.Now },
                new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, ExtendedAmount = amount, ExtendedAmountInAssignedCurrency = amount, DateCreated = DateTime.Now },
                line);
            // The returned entity is what Pay reads: its Id picks the line and its AmountDue
            // becomes the paid amount.
            return line;
        }

        /// <summary>
        /// Pays one line in full. The cash drawer and check account are optional: cash tests pass
        /// the drawer, and check tests pass the account, with or without a drawer.
        /// </summary>
        private static SaveAccountPayableCashierFromApLineResponse Pay(AccountPayableLineItem line, PaymentMethod method, long receipt, Guid? cashDrawerId = null, Guid? checkAccountId = null)
        {
            var request = new SaveAccountPayableCashierFromApLineRequest { ReceiptNumber = receipt, CashDrawerId = cashDrawerId, CurrentUserId = UserId };
            request.ApLineItemInfo.Id = line.Id;
            request.ApLineItemInfo.PaymentMethod = method;
            // The paid amount always equals the whole amount due, so the tests here never make a
            // partial payment.
            request.ApLineItemInfo.PaidAmount = line.AmountDue;
            // The check account is set only when one is given, so cash payments leave ApCheckInfo
            // at its default.
            if (checkAccountId.HasValue) request.ApCheckInfo.CheckAccountId = checkAccountId.Value;
            return BackOffice.Call(s => s.SaveAccountPayableCashierFromApLine(request));
        }

        /// <summary>
        /// Builds the report parameters the transfer queries read: a start and end date both set to
        /// today, the currency, and a Yard parameter whose single option holds the yard id, so only
        /// today's rows for this yard and currency come back.
        /// </summary>
        private static List<ReportParameterInformation> TransferRange()
        {
            var yard = new ReportParameterInformation { ParameterName = "Yard" };
            yard.ReportParameterOptions.Add(new ReportParameterOptionInformation { GuidValue = YardId });
            return new List<ReportParameterInformation>
            {
                new ReportParameterInformation { ParameterName = "StartDate", DateValue = DateTime.Today },
                new ReportParameterInformation { ParameterName = "EndDate", DateValue = DateTime.Today },
                new ReportParameterInformation { ParameterName = "Currency", GuidValue = CurrencyId },
                yard
            };
        }

        /// <summary>
        /// Reads the drawer's balance through the service, not from the seeded entity, so each
        /// check includes every payment, void and cash movement the service has recorded.
        /// </summary>
        private static decimal Balance(Guid cashDrawerId) =>
            BackOffice.Call(s => s.GetCashDrawerBalance(new GetCashDrawerBalanceRequest { CashDrawerId = cashDrawerId })).Balance;

        [Fact]
        public void TicketPaidInCashFromTheDrawer()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var line = Payable(customerId, 1001, 120m);
                // The pay screen draws the receipt number naming no customer.
                Assert.Equal(1, BackOffice.Call(s => s.GetReceiptNumberAndCustomerName(new GetReceiptNumberAndCustomerNameRequest { NextNumberRequest = new GetNextNumberRequest { YardId = YardId, NumberType = NextNumberType.Receipt } })).NextNumberResponse.NextNumber);

                // Pays the 120 line in cash from the drawer under receipt 7001.
                var paid = Pay(line, PaymentMethod.Cash, 7001, cashDrawerId);

                Assert.True(paid.Success, paid.FailureInformation);
                Assert.Equal(PaymentStatus.Paid, paid.ApLineItem.PaymentStatus);
                // The receipt number goes in as a long and comes back on the line as the string
                // "7001".
                Assert.Equal("7001", paid.ApLineItem.ReceiptNumber);
                // Cash leaves the drawer: 500 opening less the 120 paid gives 380.
                Assert.Equal(380m, Balance(cashDrawerId));
                var head = BackOffice.Call(s => s.GetAccountPayable(new GetAccountPayableRequest { TicketNumber = 1001, YardId = YardId }));
                // With its only line paid in full, the ticket head moves from Closed to Paid and
                // shows 120 both as the amount paid and as cash paid today.
                Assert.Equal(TicketHeaderStatus.Paid, head.ApTicketHead.TicketHeaderStatus);
                Assert.Equal(120m, head.ApTicketHead.AmountPaid);
                Assert.Equal(120m, head.ApTicketHead.CashPaidToday);
                // A second payment of the same line is refused with this message, so a line cannot
                // be paid twice.
                Assert.Equal("This line has already been paid or voided", Pay(line, PaymentMethod.Cash, 7002, cashDrawerId).FailureInformation);
            }
        }

        [Fact]
        public void CashPaymentVoidedReturnsTheCashToTheDrawer()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                // Setup's customer goes straight into Payable; the test needs only the cash drawer
                // id.
                var line = Payable(Setup(out cashDrawerId), 1002, 80m);
                // The cashier id on the paid line is what the void request below names to undo
                // this payment.
                var cashierId = Pay(line, PaymentMethod.Cash, 7003, cashDrawerId).ApLineItem.CashierId;

                // Voids the cash payment under a new receipt, 7004, against the same drawer.
                var voided = BackOffice.Call(s => s.VoidAccountPayableAndCashier(new VoidAccountPayableAndCashierRequest
                {
                    CashierId = cashierId, ReceiptNumber = 7004, CashDrawerId = cashDrawerId, YardId = YardId, CurrentUserId = UserId
                }));

                Assert.True(voided.Success, voided.FailureInformation);
                // The 80 comes back into the drawer: 500 less 80 at payment, plus 80 at the void,
                // gives 500.
                Assert.Equal(500m, Balance(cashDrawerId));
                var lines = BackOffice.Call(s => s.GetApLineItemsByCashierLine(new GetApLineItemsByCashierLineRequest { CashierId = cashierId }));
                Assert.Equal(PaymentStatus.Void, lines.AccountsPayableLines.Single().PaymentStatus);
                // After the void the line is Void and the ticket goes back from Paid to Closed.
                Assert.Equal(TicketHeaderStatus.Closed, BackOffice.Call(s => s.GetAccountPayable(new GetAccountPayableRequest { TicketHeadId = line.TicketHeadId })).ApTicketHead.TicketHeaderStatus);
                // The void's receipt number, 7004, resolves to the payment method of the payment
                // it reversed.
                Assert.Equal(PaymentMethod.Cash, BackOffice.Call(s => s.GetPaymentMethodFromReceiptNumber(new GetPaymentMethodFromReceiptNumberRequest { ReceiptNumber = "7004" })).PaymentMethod);
                // Passing the now-void lines to the void call again is refused, since only paid
                // lines can be voided.
                Assert.Equal("Only a paid line can be voided", BackOffice.Call(s => s.VoidAccountPayableAndCashier(new VoidAccountPayableAndCashierRequest { ApLineItems = lines.AccountsPayableLines })).FailureInformation);
            }
        }

        [Fact]
        public void CheckPaymentVoidedBeforeTransferIsNotPosted()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var accountId = Guid.NewGuid();
                // The check account's next number is 5001, so the first check drawn below is 5001
                // and the second 5002.
                BackOffice.Add(new CheckAccount { Id = accountId, YardId = YardId, Name = "Operating", NextNo = 5001, CurrencyId = CurrencyId, LastUpdate = DateTime.Now });
                var kept = Payable(customerId, 1003, 250m);
                // Two payables: 250 stays paid and 90 is paid and then voided.
                var voided = Payable(customerId, 1004, 90m);

                // Both payments pass the cash drawer as well as the check account, yet the balance
                // assertion below shows checks leave the drawer untouched.
                var first = Pay(kept, PaymentMethod.Check, 7005, cashDrawerId, accountId);
                var second = Pay(voided, PaymentMethod.Check, 7006, cashDrawerId, accountId);
                // Voids the 90 check by its payable line id; the list of extra lines to void is
                // left empty.
                var voidResponse = BackOffice.Call(s => s.VoidAccountPayableCheckFromApLine(new VoidAccountPayableCheckFromApLineRequest
                {
                    ApLineId = voided.Id, ApLineItemsToVoid = new List<AccountPayableLineItemInformation>(), ReceiptNumber = "7007", CurrentUserId = UserId
                }));

                Assert.True(first.Success && second.Success && voidResponse.Success);
                // Neither check issued nor check voided changed the drawer, which still holds the
                // opening 500.
                Assert.Equal(500m, Balance(cashDrawerId));
                var number = BackOffice.Call(s => s.GetCheckNumber(new GetCheckNumberRequest { CheckingAccountId = accountId, CheckNumber = 5002 }));
                // Check 5002 is reported free but marked as a voided number, and the next number
                // offered is 5003, so a voided number is not handed out again.
                Assert.True(!number.InUse && number.IsVoidedCheckNumber);
                Assert.Equal(5003, number.NextAvailableNumber);
                // Only check payments still standing in today's range are listed for transfer.
                var posted = BackOffice.Call(s => s.GetCheckPayments(new GetCheckPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                // Only check 5001 remains, carrying 250; the voided 5002 for 90 is not posted.
                Assert.Equal(new[] { 5001 }, posted.Select(r => r.CheckNumber));
                Assert.Equal(250m, posted.Single().TotalDollarOfChecksPosted);
                // A run of three numbers from 4999 reaches 4999, 5000 and 5001, which takes in the
                // issued 5001, and the call reports the range not valid.
                Assert.False(BackOffice.Call(s => s.ValidateCheckNumberRange(new ValidateCheckNumberRangeRequest { CheckingAccountId = accountId, CheckNumber = 4999, Count = 3 })).IsValid);
            }
        }

        [Fact]
        public void MassWriteOffIsTransferredToAFlatFileOnce()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                // Two open lines, 15 and 25, are written off in one batch below, 40 in all.
                var lines = new[] { Payable(customerId, 1005, 15m), Payable(customerId, 1006, 25m) };
                // A batch payment names lines by id and one payment method for all of them, here
                // WriteOff, under a single receipt.
                var batch = BackOffice.Call(s => s.SavePaymentBatch(new SavePaymentBatchRequest
                {
                    ApLineItemsToPay = lines.Select(l => l.Id).ToList(), PaymentMethod = PaymentMethod.WriteOff, ReceiptNumber = 7008, YardId = YardId, CurrentUserId = UserId
                }));
                Assert.True(batch.Success, batch.FailureInformation);

                // Today's write-off rows are fetched before the transfer; the same rows are later
                // marked as transferred.
                var rows = BackOffice.Call(s => s.GetWriteOffPayments(new GetWriteOffPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                // Collects the rows into one write-off group item whose amount is the sum of the
                // rows, 15 + 25 = 40.
                var group = new GeneralLedgerGroupObject
                {
                    Type = GeneralledgerObjectType.WriteOff,
                    Items = new List<GeneralLedgerObjectBase> { new WriteOffPayment { Vendor = "Joe's Scrap", Amount = rows.Sum(r => r.WriteOffAmountPaid) } }
                };
                // A new folder under the temp path gives the command a place to write buy.csv,
                // read back below and then deleted.
                var folder = Path.Combine(Path.GetTempPath(), "a7-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // The template has two cells: a placeholder that becomes the account code on each
                // side of the double entry, and an amount cell formatted as 0.00 with 0 as the
                // default.
                var args = new FlatFileBuyArgs
                {
                    CommandName = "PurchaseTransferCommand", GeneralLedgerFileName = "FenlaRa.GeneralLedger.FlatFile.dll", Log = XmlHelper.CreateXml("Log"),
                    FilePath = folder, FileName = "buy", FileType = FileType.Csv, Delimiter = ",", IsDoubleEntry = true,
                    AccountsPayableAccountCode = "2000", WriteOffAccountCode = "6100",
                    TransferGroupObjects = new List<GeneralLedgerGroupObject> { group },
                    FileItemCollection = new List<CellInformation>
                    {
                        new CellInformation { Sequence = 1, IsDoubleEntryAccountPlaceHolder = true },
                        new CellInformation { Sequence = 2, IsAmount = true, IsFormatUsed = true, Format = "{0:0.00}", DefaultValue = "0", DefaultFieldType = FenlaRa.GeneralLedger.Objects.Enumerations.FieldType.Decimal }
                    }
                };
                // The command named in the args is taken from the available commands and run; it
                // writes buy.csv into the folder and writes its progress into args.Log.
                new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();
                // Stores the command's XML log as a transfer log under reference R1; its id ties
                // the rows marked next to this transfer.
                var log = BackOffice.Call(s => s.SaveGeneralLedgerTransferLog(new SaveGeneralLedgerTransferLogRequest { YardId = YardId, ReferenceNumber = "R1", TransferSummary = args.Log.ToString() }));
                // Marks the fetched write-off rows as transferred under this log, which is what
                // keeps the query at 213 from returning them again.
                BackOffice.Call(s => s.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GeneralLedgerTransferId = log.Id, GlTransferType = GlTransferItemType.WriteOff, GlPurchasesAndPaymentsReportInformation = rows }));

                // One row per side of the double entry: the write-off account 6100 with 0.00 and
                // 40.00, and the payables account 2000 with 40.00 and 0.00.
                Assert.Equal(new[] { "6100,0.00,40.00", "2000,40.00,0.00" }, File.ReadAllLines(Path.Combine(folder, "buy.csv")));
                Directory.Delete(folder, true);
                // Once marked as transferred, the same rows no longer come back for today's range,
                // so a second transfer would not post them again.
                Assert.Empty(BackOffice.Call(s => s.GetWriteOffPayments(new GetWriteOffPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList);
                // Clearing the transfer status by cashier reports one change, yet the log itself
                // stays, as the next assertion shows.
                var removed = BackOffice.Call(s => s.RemoveGeneralLedgerTransferStatus(new RemoveGeneralLedgerTransferStatusRequest { GeneralLedgerTransferLogId = log.Id, ByCashier = true }));
                Assert.Equal(1, removed.Changes);
                Assert.Equal("R1", BackOffice.Call(s => s.GetLastGeneralLedgerTransferLog(new GetLastGeneralLedgerTransferLogRequest { YardId = YardId })).GeneralLedgerTransferLogInformation.ReferenceNumber);
            }
        }

        [Fact]
        public void CashPaymentsReachTheQuickBooksStandIn()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                // One cash payment of 60 on ticket 1007, paid from the drawer.
                Pay(Payable(Setup(out cashDrawerId), 1007, 60m), PaymentMethod.Cash, 7009, cashDrawerId);
                // Today's cash payments come back as a single row that lists the paid payable line
                // with its ticket number.
                var rows = BackOffice.Call(s => s.GetCashPayments(new GetCashPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                Assert.Equal(60m, rows.Single().CashAmountPaid);
                Assert.Equal(1007, rows.Single().AccountPayableLineItemInformationList.Single().TicketNumber);

                // The args send two cash items: the 60 taken from the query row and a second item
                // of 25 added by hand.
                var args = new QuickbookArgs
                {
                    CommandName = "PurchaseTransferCommand", GeneralLedgerFileName = "FenlaRa.GeneralLedger.Quickbooks.dll", Log = XmlHelper.CreateXml("Log"),
                    AccountsPayableAccountCode = "2000", CashAccountCode = "1000", ClassCode = "", ReferenceNumber = "R2", EndDate = DateTime.Today,
                    TransferGroupObjects = new List<GeneralLedgerGroupObject>
                    {
                        new GeneralLedgerGroupObject { Type = GeneralledgerObjectType.Cash, Items = new List<GeneralLedgerObjectBase>
                        {
                            new CashPayment { Vendor = "Joe's Scrap", Amount = rows.Single().CashAmountPaid, ConversionFactorAtPayment = 1 },
                            new CashPayment { Vendor = "Joe's Scrap", Amount = 25m, ConversionFactorAtPayment = 1 }
                        } }
                    }
                };
                // The command is chosen by name from the available commands and run against the
                // general-ledger library named in the args, writing its results into args.Log.
                new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();

                // The stand-in's company file has no accounts: each cash item is sent and fails there, logged under its own item.
                var cash = args.Log.Root.Elements("GLObject").Single(e => (string)e.Attribute("Name") == "Cash Payments").Elements("GLItem").ToList();
                Assert.All(cash, item => Assert.Equal("False", (string)item.Attribute("Success")));
                // The logged amounts keep the items' order and are written without decimals: 60
                // and 25.
                Assert.Equal(new[] { "60", "25" }, cash.Select(item => (string)item.Element("Details").Attribute("Amount")));
            }
        }

        [Fact]
        public void DrawerCashAddedRemovedAndClosedOut()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                Setup(out cashDrawerId);
                // With only the seeded drawer open, the open-drawer list holds one entry, the
                // drawer behind the seeded cash drawer.
                var drawerId = BackOffice.Call(s => s.GetDrawerList(new GetDrawerListRequest { OpenDrawerOnly = true })).DrawerList.Single().Id;
                var transaction = Guid.NewGuid();
                // Adds 100 under one transaction id and removes 30 under another; the first id is
                // kept to look the transaction up at 286.
                var moved = BackOffice.Call(s => s.SaveAddRemoveCash(new SaveAddRemoveCashRequest
                {
                    AddRemoveCash = new List<AddRemoveCashInformation>
                    {
                        new AddRemoveCashInformation { Id = Guid.NewGuid(), CashDrawerId = cashDrawerId, Amount = 100m, IsAdded = true, TransactionId = transaction, UserId = UserId, Date = DateTime.Now },
                        new AddRemoveCashInformation { Id = Guid.NewGuid(), CashDrawerId = cashDrawerId, Amount = 30m, IsAdded = false, TransactionId = Guid.NewGuid(), UserId = UserId, Date = DateTime.Now }
                    }
                }));
                Assert.True(moved.Success, moved.FailureInformation);
                // 500 opening plus 100 added less 30 removed gives 570.
                Assert.Equal(570m, Balance(cashDrawerId));

                // The count at close is 28 twenties, 28 × 20 = 560.
                var denomination = new DenominationInformation { Id = Guid.NewGuid(), CurrencyId = CurrencyId, Description = "Twenty", Factor = 20m, Count = 28 };
                var closed = BackOffice.Call(s => s.CloseOutDrawer(new CloseOutDrawerRequest
                {
                    CashDrawer = new CashDrawerInformation { Id = cashDrawerId }, Denominations = new List<DenominationInformation> { denomination }, CurrentUserId = UserId
                }));

                Assert.True(closed.Success, closed.FailureInformation);
                Assert.False(BackOffice.Call(s => s.CheckCashDrawerStatus(new CheckCashDrawerStatusRequest { CashDrawerId = cashDrawerId })).IsOpen);
                var history = BackOffice.Call(s => s.GetCashDrawerByDrawer(new GetCashDrawerByDrawerRequest { DrawerId = drawerId, StartDate = DateTime.Today, EndDate = DateTime.Today })).CashDrawerList;
                var old = history.Single(c => c.Id == cashDrawerId);
                // Counted 560 against the 570 expected gives a shortage of 10, stored as -10.
                Assert.Equal(-10m, old.CashOverorShort);
                // Closing starts another cash drawer for the same drawer, opening with the 560
                // counted, not the 570 expected.
                Assert.Equal(560m, history.Single(c => c.Id != cashDrawerId).BeginingBalance);
                // A closed cash drawer cannot be closed a second time.
                Assert.Equal("The drawer has already been closed", BackOffice.Call(s => s.CloseOutDrawer(new CloseOutDrawerRequest { CashDrawer = new CashDrawerInformation { Id = cashDrawerId } })).FailureInformation);
                // The add-cash transaction took receipt number 1, the first receipt number drawn
                // in this test.
                Assert.Equal(1, BackOffice.Call(s => s.GetAddRemoveCashTransaction(new GetAddRemoveCashTransactionRequest { TrancasctionId = transaction })).AddRemoveCash.Single().ReceiptNumber);
            }
        }

        [Fact]
        public void SingleUserDrawerIsHeldByOneCashier()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                Setup(out cashDrawerId);
                // The drawer list also carries the id of the drawer's current cash drawer, which
                // ChangeDrawer needs.
                var drawer = BackOffice.Call(s => s.GetDrawerList(new GetDrawerListRequest())).DrawerList.Single();

                // The seeded cashier takes the drawer first.
                Assert.True(BackOffice.Call(s => s.ChangeDrawer(new ChangeDrawerRequest { DrawerId = drawer.Id, CashDrawerId = drawer.CashDrawerId, UserId = UserId })).Success);
                // Another user is refused the drawer while the first holds it, and the drawer's
                // current user stays the seeded cashier.
                Assert.Equal("The drawer is in use by another user",
                    BackOffice.Call(s => s.ChangeDrawer(new ChangeDrawerRequest { DrawerId = drawer.Id, CashDrawerId = drawer.CashDrawerId, UserId = Guid.NewGuid() })).FailureInformation);
                Assert.Equal(UserId, BackOffice.Call(s => s.GetDrawerList(new GetDrawerListRequest())).DrawerList.Single().CurrentUserId);
                // The drawer's currency, taken from the yard's general option, matches the seeded
                // currency.
                Assert.True(BackOffice.Call(s => s.GetIsDrawerCurrencyValid(new GetIsDrawerCurrencyValidRequest { DrawerId = drawer.Id, CurrencyId = CurrencyId })).IsValid);
            }
        }

        [Fact]
        public void DrawerSavedOpenFromTheDrawerScreenIsAnOpenDrawer()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                Setup(out cashDrawerId);
                // The drawer screen maps its model, whose status is an int as the entity's is, onto the contract that it saves.
                var request = new SaveDrawerRequest();
                // Maps the entity onto the request's drawer contract; the entity's int status must
                // come through as the contract's open status for the drawer to count as open.
                Mapper.Map(new Drawer { DrawerName = "Till 2", YardId = YardId, CurrentDrawerStatus = (int)DrawerStatusType.Open }, request.Drawer);
                Assert.True(BackOffice.Call(s => s.SaveDrawer(request)).Success);
                // The new drawer shows up among open drawers, so the mapped status was saved as
                // Open.
                Assert.Contains("Till 2", BackOffice.Call(s => s.GetDrawerList(new GetDrawerListRequest { OpenDrawerOnly = true })).DrawerList.Select(d => d.DrawerName));
            }
        }

        [Fact]
        public void AchTransferTakesEachCheckOnce()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var accountId = Guid.NewGuid();
                // The account allows ACH transfer and starts numbering at 100, so the two check
                // payments below get 100 and 101.
                BackOffice.Add(new CheckAccount { Id = accountId, YardId = YardId, Name = "Operating", NextNo = 100, AllowAchTransfer = true, LastUpdate = DateTime.Now });
                // No cash drawer is passed: these payments draw checks only.
                Pay(Payable(customerId, 1008, 10m), PaymentMethod.Check, 7010, null, accountId);
                Pay(Payable(customerId, 1009, 20m), PaymentMethod.Check, 7011, null, accountId);
                // Selects by check number, 100 through 100, which takes in only the first check.
                var byNumber = new GetChecksForAchTransferRequest { CheckAccountId = accountId, StartCheckNumber = 100, EndCheckNumber = 100 };

                var checks = BackOffice.Call(s => s.GetChecksForAchTransfer(byNumber)).Checks;
                // The one check returned belongs to the seeded customer.
                Assert.Equal(customerId, checks.Single().CustomerId);
                var log = new FenlaRa.Service.Contracts.BackOffice.Information.Ach.AchTransferLogInformation { CheckAccountId = accountId, FileName = "ach.txt", TransferDate = DateTime.Now, StartCheckNumber = 100, EndCheckNumber = 100, UserId = UserId };
                // Saving the transfer records the checks together with a log naming the file and
                // the range covered.
                Assert.True(BackOffice.Call(s => s.SaveAchTransfer(new SaveAchTransferRequest { Checks = checks, Log = log })).Success);

                // Check 100 is not offered again once it has been transferred.
                Assert.Empty(BackOffice.Call(s => s.GetChecksForAchTransfer(byNumber)).Checks);
                // Filtering by today's date offers only check 101, so the check transferred above
                // is left out under the date filter as well.
                Assert.Equal(new[] { 101 }, BackOffice.Call(s => s.GetChecksForAchTransfer(new GetChecksForAchTransferRequest
                {
                    CheckAccountId = accountId, AchTransferFilter = AchTransferFilter.Date, StartDate = DateTime.Today, EndDate = DateTime.Today
                })).Checks.Select(c => c.CheckNumber));
                Assert.Equal("ach.txt", BackOffice.Call(s => s.GetAchTransferLastLog(new GetAchTransferLastLogsRequest { CheckAccountId = accountId })).Logs.Single().FileName);
            }
        }

        [Fact]
        public void AchFileKeepsEveryRecordAt94CharactersInBlocksOfTen()
        {
            // The ACH screen builds the file from the yard, its bank and each check's payee this way.
            var file = new Client.BackOffice.Wpf.Classes.Nacha.NachaFile();
            file.FileHeaderRecord = new Client.BackOffice.Wpf.Classes.Nacha.FileHeaderRecord
            {
                ImmediateOriginName = "Main Yard Metal Recycling Company", ImmediateOrigin = "123456789",
                ImmediateDestinationName = "First National Bank Of Ohio", ImmediateDestination = "041000124", FileCount = 1
            };
            var batch = new Client.BackOffice.Wpf.Classes.Nacha.Batch
            {
                BatchHeaderRecord =
                {
                    CompanyName = "Main Yard Metal Recycling Company", CompanyDiscretionaryData = "MAIN", CompanyIdentification = "123456789",
                    CompanyEntryDescription = "VENDOR PMT", CompanyDescriptiveDate = DateTime.Now, EffectiveEntryDate = DateTime.Now.AddDays(1),
                    OriginatingDfiIdentification = "04100012", BatchNumber = 1
                },
                BatchControlRecord = { CompanyIdentification = "123456789", OriginatingDfiIdentification = "04100012", BatchNumber = 1 }
            };
            // The entry is built with its batch; its amount is given as the whole number 1000.
            batch.EntryDetailRecords.Add(new Client.BackOffice.Wpf.Classes.Nacha.EntryDetailRecord(batch)
            {
                ReceivingDfi = "041000124", DfiAccountNumber = "987654321", Amount = 1000,
                IndividualName = "Northern Ohio Scrap Haulers Incorporated", TraceNumber = 1, CheckNumber = "100"
            });
            // Batch control fields are generated after the entries are added and before the batch
            // joins the file, and the file control fields only after that, so each total sees
            // everything beneath it.
            batch.GenerateBatchControlFields();
            file.Batches.Add(batch);
            file.GenerateFileControlFields();

            // Blank lines are dropped, so only records are counted.
            var lines = file.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // File header, batch header, one entry, batch control and file control make five
            // records; the file is filled out to ten, a whole block of ten.
            Assert.Equal(10, lines.Length);
            // Every record, padding included, is exactly 94 characters wide.
            Assert.All(lines, line => Assert.Equal(94, line.Length));
        }

        [Fact]
        public void FlatFileTemplateKeepsTheFieldsItIsSavedWith()
        {
            using (new TestDatabase())
            {
                // A Buy template with two fields: an account placeholder and an amount whose
                // default value type is Number.
                var template = new FlatFileTemplateInformation { Id = Guid.NewGuid(), Name = "Buy", FlatFileType = FlatFileType.Buy };
                template.FlatFileTemplateFieldCollection.Add(new FlatFileTemplateFieldInformation { Id = Guid.NewGuid(), Sequence = 1, Header = "Account", IsDoubleEntryAccountPlaceHolder = true });
                template.FlatFileTemplateFieldCollection.Add(new FlatFileTemplateFieldInformation { Id = Guid.NewGuid(), Sequence = 2, Header = "Amount", IsAmount = true, DefaultValueType = FenlaRa.Service.Contracts.BackOffice.FieldType.Number });
                Assert.True(BackOffice.Call(s => s.AddFlatFileTemplate(new AddFlatFileTemplateRequest { Information = template })).Success);
                // Adding a template again under the same name is refused.
                Assert.Equal("A template with this name already exists", BackOffice.Call(s => s.AddFlatFileTemplate(new AddFlatFileTemplateRequest { Information = template })).FailureInformation);

                // Drops the account field and adds a description, so the update must both remove a
                // field and change the header.
                template.FlatFileTemplateFieldCollection.Remove(template.FlatFileTemplateFieldCollection.First());
                template.Description = "Purchases";
                Assert.True(BackOffice.Call(s => s.UpdateFlatFileTemplate(new UpdateFlatFileTemplateRequest { Information = template })).Success);

                var saved = BackOffice.Call(s => s.GetFlatFileTemplateCollection(new GetFlatFileTemplateCollectionRequest { FlatFileType = FlatFileType.Buy })).InformationCollection.Single();
                Assert.Equal("Purchases", saved.Description);
                // The saved template kept only the amount field, with its Number type intact.
                Assert.Equal(FenlaRa.Service.Contracts.BackOffice.FieldType.Number, saved.FlatFileTemplateFieldCollection.Single().DefaultValueType);
                // Templates are listed by type, so a Buy template does not appear among Invoice
                // templates.
                Assert.Empty(BackOffice.Call(s => s.GetFlatFileTemplateCollection(new GetFlatFileTemplateCollectionRequest { FlatFileType = FlatFileType.Invoice })).InformationCollection);
            }
        }

        [Fact]
        public void PaymentTermsGiveDueDatesByTheirRule()
        {
            using (new TestDatabase())
            {
                // Three rules from the same start: Number_of_Days uses Value plus Grace,
                // Day_of_Month uses Value as the day, and End_of_Month uses neither.
                var terms = new[]
                {
                    new PaymentTerm { Id = Guid.NewGuid(), Name = "Net 10", Value = 10, Grace = 2, PaymentRule = (int)PaymentRule.Number_of_Days },
                    new PaymentTerm { Id = Guid.NewGuid(), Name = "5th", Value = 5, PaymentRule = (int)PaymentRule.Day_of_Month },
                    new PaymentTerm { Id = Guid.NewGuid(), Name = "EOM", PaymentRule = (int)PaymentRule.End_of_Month }
                };
                BackOffice.Add(terms);
                // A customer on the end-of-month term makes that term in use, so it cannot be
                // deleted at 423.
                BackOffice.Add(new Customer { Id = Guid.NewGuid(), PayTermsId = terms[2].Id });
                // Every due date is computed from the same start, the 20th of January.
                Func<PaymentTerm, DateTime> due = t => BackOffice.Call(s => s.GetPaymentTermDueDate(new GetPaymentTermDueDateRequest { PaymentTermId = t.Id, StartDate = new DateTime(2024, 1, 20) })).DueDate;

                // 10 days plus 2 of grace is 12 days past the 20th, which lands on the 1st of the
                // following month.
                Assert.Equal(new DateTime(2024, 2, 1), due(terms[0]));
                // The next 5th after the 20th is the 5th of the following month.
                Assert.Equal(new DateTime(2024, 2, 5), due(terms[1]));
                // End of month from the 20th gives the 31st of the same month.
                Assert.Equal(new DateTime(2024, 1, 31), due(terms[2]));
                Assert.Equal("The payment term is in use by a customer", BackOffice.Call(s => s.DeletePaymentTerm(new DeletePaymentTermRequest { Id = terms[2].Id })).FailureInformation);
                // The 5th-of-month term has no customer and is deleted.
                Assert.True(BackOffice.Call(s => s.DeletePaymentTerm(new DeletePaymentTermRequest { Id = terms[1].Id })).Success);
            }
        }

        [Fact]
        public void PurchasesAndAdjustmentsComeFromTicketItemLogs()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var line = Payable(customerId, 1010, 100m);
                var itemId = Guid.NewGuid();
                // Builds a log for one item of the ticket at a given time and amount, in the
                // seeded currency.
                Func<DateTime, decimal, TicketItemLog> log = (when, amount) => new TicketItemLog
                {
                    Id = Guid.NewGuid(), TicketHeadId = line.TicketHeadId, TicketItemId = itemId, ActionDateTime = when, ExtendedAmount = amount, ExtendedAmountInAssignedCurrency = amount, CurrencyId = CurrencyId
                };
                // One log three days ago at 100 and one later today at 120.
                BackOffice.Add(log(DateTime.Today.AddDays(-3), 100m), log(DateTime.Today.AddHours(1), 120m));
                var request = new GetGeneralLedgerPurchasesRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId };

                // Today's buy transfer is refused while the earlier day still has untransferred
                // logs; that day is listed in DateCollection.
                var valid = BackOffice.Call(s => s.IsBuyTransferValid(new IsBuyTransferValidRequest { StartDate = DateTime.Today, YardId = YardId, CurrencyId = CurrencyId }));
                Assert.False(valid.IsValid);
                Assert.Equal(new[] { DateTime.Today.AddDays(-3) }, valid.DateCollection);
                // No purchase rows come back for today's range, while one adjustment does.
                Assert.Empty(BackOffice.Call(s => s.GetGeneralLedgerPurchases(request)).ReportInformationList);
                // The adjustment is the change logged today: 120 now less the 100 logged three
                // days earlier, 20.
                Assert.Equal(20m, BackOffice.Call(s => s.GetGeneralLedgerPurchaseAdjustments(request)).ReportInformationList.Single().TicketItemLogExtendedAmount);

                // Marking buys as transferred from today's start makes the same validity check
                // pass.
                Assert.True(BackOffice.Call(s => s.SetBuyTransferStatusByDateRange(new SetBuyTransferStatusByDateRangeRequest { StartDate = DateTime.Today, YardId = YardId, CurrencyId = CurrencyId, GeneralLedgerId = Guid.NewGuid() })).Success);
                Assert.True(BackOffice.Call(s => s.IsBuyTransferValid(new IsBuyTransferValidRequest { StartDate = DateTime.Today, YardId = YardId, CurrencyId = CurrencyId })).IsValid);
            }
        }

        [Fact]
        public void PayablesOfACustomerLeaveOutTicketsLockedByOthers()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var free = Payable(customerId, 1011, 5m);
                var locked = Payable(customerId, 1012, 6m);
                // The third ticket is paid in cash, so its line is no longer open.
                Pay(Payable(customerId, 1013, 7m), PaymentMethod.Cash, 7012, cashDrawerId);
                // Locks ticket 1012 directly through the entity context, to an id that is not the
                // calling user.
                using (var context = new FenlaRaEntities())
                {
                    var ticket = context.TicketHeads.Single(t => t.Id == locked.TicketHeadId);
                    ticket.TicketLockedBy = Guid.NewGuid();
                    context.SaveChanges();
                }

                var response = BackOffice.Call(s => s.GetApLineItemsByCustomer(new GetApLineItemsByCustomerRequest { CustomerId = customerId, CurrentUserId = UserId }));

                // Only 1011 is offered to pay: 1012 is locked by someone else and 1013 is already
                // paid.
                Assert.Equal(new[] { 1011L }, response.ApPayList.Select(l => l.TicketNumber));
                // The locked ticket's line is returned apart as not accepted, and the locked list
                // holds one entry.
                Assert.Equal(new[] { locked.Id }, response.NotAcceptedList.Select(l => l.Id));
                Assert.Single(response.LockedList);
                // The batch total for the one free line is its amount due, 5.
                Assert.Equal(5m, BackOffice.Call(s => s.GetPaymentBatchAmountTotal(new GetPaymentBatchAmountTotalRequest { ApLineItemsToPay = new List<Guid> { free.Id } })).ApLineItemsSum);
            }
        }

        [Fact]
        public void InvoiceReachesTheQuickBooksStandInAsANewInvoice()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var customerId = Setup(out cashDrawerId);
                var invoiceId = Guid.NewGuid();
                var shipmentId = Guid.NewGuid();
                // An invoice with one shipment carrying one 2500 item.
                BackOffice.Add(
                    new InvoiceHead { Id = invoiceId, InvoiceNumber = 3001, CustomerId = customerId, YardId = YardId, CurrencyId = CurrencyId, InvoiceDate = DateTime.Now, DateCreated = DateTime.Now, CurrencyFactor = 1 },
                    new ShipmentHead { Id = shipmentId, InvoiceHeadId = invoiceId, YardId = YardId, DateCreated = DateTime.Now },
                    new ShipmentItem { Id = Guid.NewGuid(), ShipmentHeadId = shipmentId, Description = "HMS", ExtendedAmount = 2500m, TotalNetWeight = 20000m, DateCreated = DateTime.Now });
                var request = new GetGeneralLedgerInvoiceRequest { StartDate = DateTime.Today, EndDate = DateTime.Today, YardId = YardId, CurrencyId = CurrencyId };

                // The untransferred invoice for today is found as Regular, with its single
                // shipment item of 2500.
                var found = BackOffice.Call(s => s.GetGeneralLedgerInvoice(request)).GeneralLedgerInvoiceInformationList.Single();
                Assert.Equal(FenlaRa.Service.Contracts.BackOffice.InvoiceType.Regular, found.InvoiceType);
                Assert.Equal(2500m, found.ShipmentItemInformationList.Single().ExtendedAmount);

                // As the client's invoice screen maps it: a Regular invoice stays Regular.
                var invoice = new Invoice { Id = found.Id, InvoiceNumber = "3001", InvoiceTo = "Joe's Scrap", Date = found.InvoiceDate, CurrencyFactor = 1, InvoiceType = FenlaRa.GeneralLedger.Objects.Enumerations.InvoiceType.Regular, AccountsReceivableAccount = "1200" };
                invoice.Items.Add(new InvoiceItem { Id = Guid.NewGuid(), Item = "HMS", Amount = 2500m });
                var args = new QuickbookArgs
                {
                    CommandName = "InvoiceTransferCommand", GeneralLedgerFileName = "FenlaRa.GeneralLedger.Quickbooks.dll", Log = XmlHelper.CreateXml("Log"),
                    ClassCode = "", ReferenceNumber = "R3", TransferGroupObjects = new List<GeneralLedgerGroupObject> { invoice }
                };
                // The invoice command is run by name against the general-ledger library named in
                // the args, writing to args.Log.
                new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();

                // The log records the invoice under the type it was sent with, Regular.
                Assert.Equal("Regular", (string)args.Log.Root.Element("Invoice").Attribute("Type"));
                // Once the invoice is flagged as transferred, the same query returns nothing.
                Assert.True(BackOffice.Call(s => s.SetGeneralLedgerInvoiceTransfer(new SetGeneralLedgerInvoiceTransferRequest { InvoiceId = invoiceId, IsTransfered = true, TransferedDate = DateTime.Now })).Success);
                Assert.Empty(BackOffice.Call(s => s.GetGeneralLedgerInvoice(request)).GeneralLedgerInvoiceInformationList);
            }
        }

        [Fact]
        public void ARowStillReferencedCannotBeDeleted()
        {
            using (new TestDatabase())
            {
                var used = Guid.NewGuid();
                var free = Guid.NewGuid();
                // Value "used" is referenced by a check account's GL account field; value "free"
                // is referenced by nothing.
                BackOffice.Add(new UserDefinedListValue { Id = used, CodeValue = "1010" }, new UserDefinedListValue { Id = free, CodeValue = "1020" },
                    new CheckAccount { Id = Guid.NewGuid(), Name = "Operating", GlAccountUdlvId = used, LastUpdate = DateTime.Now });
                Func<Guid, bool> deletable = id => BackOffice.Call(s => s.IsForeignKeyAbleToBeDeleted(new IsForeignKeyAbleToBeDeletedRequest { Id = id, TableName = "UserDefinedListValue" })).IsValid;

                // A referenced row is reported as not deletable, and an unreferenced one as
                // deletable.
                Assert.False(deletable(used));
                Assert.True(deletable(free));
                // A table name the service does not know yields this failure message, naming the
                // table.
                Assert.Equal("Unknown table Nothing", BackOffice.Call(s => s.IsForeignKeyAbleToBeDeleted(new IsForeignKeyAbleToBeDeletedRequest { Id = free, TableName = "Nothing" })).FailureInformation);
            }
        }
    }
}
