using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenlaRa.GeneralLedger.Commands;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Area 7, paying: tickets paid, voided and written off, drawers, checks and the general-ledger transfer, through the
    /// service as the client calls it.
    /// </summary>
    public class Area7Tests
    {
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid UserId = Guid.NewGuid();
        private static readonly Guid CurrencyId = Guid.NewGuid();

        // A yard with its options and currency, a cashier, a seller, and a drawer opened with 500.
        private static Guid Setup(out Guid cashDrawerId)
        {
            var customerId = Guid.NewGuid();
            var drawerId = Guid.NewGuid();
            cashDrawerId = Guid.NewGuid();
            BackOffice.Add(
                new Yard { Id = YardId, YardName = "Main" },
                new GeneralOption { Id = Guid.NewGuid(), YardId = YardId, CurrencyId = CurrencyId, AccountingSystemType = (int)AccountingSystemType.FlatFile },
                new Currency { Id = CurrencyId, Code = "USD" },
                new User { Id = UserId, UserName = "cashier" },
                new Customer { Id = customerId, PayToId = customerId, FirstName = "Joe", LastName = "Seller", Company = "Joe's Scrap" },
                new Drawer { Id = drawerId, YardId = YardId, DrawerName = "Till 1", CurrentDrawerStatus = (int)DrawerStatusType.Open },
                new CashDrawer { Id = cashDrawerId, DrawerId = drawerId, BeginingBalance = 500m, CashinDrawer = 500m, DateOpen = DateTime.Now });
            return customerId;
        }

        // A closed ticket with one open payable line of the amount.
        private static AccountPayableLineItem Payable(Guid customerId, long number, decimal amount)
        {
            var ticketId = Guid.NewGuid();
            var line = new AccountPayableLineItem
            {
                Id = Guid.NewGuid(), TicketHeadId = ticketId, PayToId = customerId, PayToName = "Joe Seller", YardId = YardId, CurrencyId = CurrencyId,
                AmountDue = amount, AmountDueInAssignedCurrency = amount, PaymentStatus = (int)PaymentStatus.Open, CreatedDate = DateTime.Now, UserId = UserId
            };
            BackOffice.Add(
                new TicketHead { Id = ticketId, TicketNumber = number, CustomerId = customerId, YardId = YardId, UserId = UserId, CurrencyId = CurrencyId, TicketStatus = (int)TicketHeaderStatus.Closed, DateCreated = DateTime.Now },
                new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, ExtendedAmount = amount, ExtendedAmountInAssignedCurrency = amount, DateCreated = DateTime.Now },
                line);
            return line;
        }

        private static SaveAccountPayableCashierFromApLineResponse Pay(AccountPayableLineItem line, PaymentMethod method, long receipt, Guid? cashDrawerId = null, Guid? checkAccountId = null)
        {
            var request = new SaveAccountPayableCashierFromApLineRequest { ReceiptNumber = receipt, CashDrawerId = cashDrawerId, CurrentUserId = UserId };
            request.ApLineItemInfo.Id = line.Id;
            request.ApLineItemInfo.PaymentMethod = method;
            request.ApLineItemInfo.PaidAmount = line.AmountDue;
            if (checkAccountId.HasValue) request.ApCheckInfo.CheckAccountId = checkAccountId.Value;
            return BackOffice.Call(s => s.SaveAccountPayableCashierFromApLine(request));
        }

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

                var paid = Pay(line, PaymentMethod.Cash, 7001, cashDrawerId);

                Assert.True(paid.Success, paid.FailureInformation);
                Assert.Equal(PaymentStatus.Paid, paid.ApLineItem.PaymentStatus);
                Assert.Equal("7001", paid.ApLineItem.ReceiptNumber);
                Assert.Equal(380m, Balance(cashDrawerId));
                var head = BackOffice.Call(s => s.GetAccountPayable(new GetAccountPayableRequest { TicketNumber = 1001, YardId = YardId }));
                Assert.Equal(TicketHeaderStatus.Paid, head.ApTicketHead.TicketHeaderStatus);
                Assert.Equal(120m, head.ApTicketHead.AmountPaid);
                Assert.Equal(120m, head.ApTicketHead.CashPaidToday);
                Assert.Equal("This line has already been paid or voided", Pay(line, PaymentMethod.Cash, 7002, cashDrawerId).FailureInformation);
            }
        }

        [Fact]
        public void CashPaymentVoidedReturnsTheCashToTheDrawer()
        {
            using (new TestDatabase())
            {
                Guid cashDrawerId;
                var line = Payable(Setup(out cashDrawerId), 1002, 80m);
                var cashierId = Pay(line, PaymentMethod.Cash, 7003, cashDrawerId).ApLineItem.CashierId;

                var voided = BackOffice.Call(s => s.VoidAccountPayableAndCashier(new VoidAccountPayableAndCashierRequest
                {
                    CashierId = cashierId, ReceiptNumber = 7004, CashDrawerId = cashDrawerId, YardId = YardId, CurrentUserId = UserId
                }));

                Assert.True(voided.Success, voided.FailureInformation);
                Assert.Equal(500m, Balance(cashDrawerId));
                var lines = BackOffice.Call(s => s.GetApLineItemsByCashierLine(new GetApLineItemsByCashierLineRequest { CashierId = cashierId }));
                Assert.Equal(PaymentStatus.Void, lines.AccountsPayableLines.Single().PaymentStatus);
                Assert.Equal(TicketHeaderStatus.Closed, BackOffice.Call(s => s.GetAccountPayable(new GetAccountPayableRequest { TicketHeadId = line.TicketHeadId })).ApTicketHead.TicketHeaderStatus);
                Assert.Equal(PaymentMethod.Cash, BackOffice.Call(s => s.GetPaymentMethodFromReceiptNumber(new GetPaymentMethodFromReceiptNumberRequest { ReceiptNumber = "7004" })).PaymentMethod);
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
                BackOffice.Add(new CheckAccount { Id = accountId, YardId = YardId, Name = "Operating", NextNo = 5001, CurrencyId = CurrencyId, LastUpdate = DateTime.Now });
                var kept = Payable(customerId, 1003, 250m);
                var voided = Payable(customerId, 1004, 90m);

                var first = Pay(kept, PaymentMethod.Check, 7005, cashDrawerId, accountId);
                var second = Pay(voided, PaymentMethod.Check, 7006, cashDrawerId, accountId);
                var voidResponse = BackOffice.Call(s => s.VoidAccountPayableCheckFromApLine(new VoidAccountPayableCheckFromApLineRequest
                {
                    ApLineId = voided.Id, ApLineItemsToVoid = new List<AccountPayableLineItemInformation>(), ReceiptNumber = "7007", CurrentUserId = UserId
                }));

                Assert.True(first.Success && second.Success && voidResponse.Success);
                Assert.Equal(500m, Balance(cashDrawerId));
                var number = BackOffice.Call(s => s.GetCheckNumber(new GetCheckNumberRequest { CheckingAccountId = accountId, CheckNumber = 5002 }));
                Assert.True(number.InUse && number.IsVoidedCheckNumber);
                Assert.Equal(5003, number.NextAvailableNumber);
                var posted = BackOffice.Call(s => s.GetCheckPayments(new GetCheckPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                Assert.Equal(new[] { 5001 }, posted.Select(r => r.CheckNumber));
                Assert.Equal(250m, posted.Single().TotalDollarOfChecksPosted);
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
                var lines = new[] { Payable(customerId, 1005, 15m), Payable(customerId, 1006, 25m) };
                var batch = BackOffice.Call(s => s.SavePaymentBatch(new SavePaymentBatchRequest
                {
                    ApLineItemsToPay = lines.Select(l => l.Id).ToList(), PaymentMethod = PaymentMethod.WriteOff, ReceiptNumber = 7008, YardId = YardId, CurrentUserId = UserId
                }));
                Assert.True(batch.Success, batch.FailureInformation);

                var rows = BackOffice.Call(s => s.GetWriteOffPayments(new GetWriteOffPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                var group = new GeneralLedgerGroupObject
                {
                    Type = GeneralledgerObjectType.WriteOff,
                    Items = new List<GeneralLedgerObjectBase> { new WriteOffPayment { Vendor = "Joe's Scrap", Amount = rows.Sum(r => r.WriteOffAmountPaid) } }
                };
                var folder = Path.Combine(Path.GetTempPath(), "a7-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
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
                new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();
                var log = BackOffice.Call(s => s.SaveGeneralLedgerTransferLog(new SaveGeneralLedgerTransferLogRequest { YardId = YardId, ReferenceNumber = "R1", TransferSummary = args.Log.ToString() }));
                BackOffice.Call(s => s.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GeneralLedgerTransferId = log.Id, GlTransferType = GlTransferItemType.WriteOff, GlPurchasesAndPaymentsReportInformation = rows }));

                Assert.Equal(new[] { "6100,0.00,40.00", "2000,40.00,0.00" }, File.ReadAllLines(Path.Combine(folder, "buy.csv")));
                Directory.Delete(folder, true);
                Assert.Empty(BackOffice.Call(s => s.GetWriteOffPayments(new GetWriteOffPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList);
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
                Pay(Payable(Setup(out cashDrawerId), 1007, 60m), PaymentMethod.Cash, 7009, cashDrawerId);
                var rows = BackOffice.Call(s => s.GetCashPayments(new GetCashPaymentsRequest { Parameters = TransferRange(), DefaultCurrencyId = CurrencyId })).ReportInformationList;
                Assert.Equal(60m, rows.Single().CashAmountPaid);
                Assert.Equal(1007, rows.Single().AccountPayableLineItemInformationList.Single().TicketNumber);

                var args = new QuickbookArgs
                {
                    CommandName = "PurchaseTransferCommand", GeneralLedgerFileName = "FenlaRa.GeneralLedger.Quickbooks.dll", Log = XmlHelper.CreateXml("Log"),
                    AccountsPayableAccountCode = "2000", CashAccountCode = "1000", ClassCode = "", ReferenceNumber = "R2", EndDate = DateTime.Today,
                    TransferGroupObjects = new List<GeneralLedgerGroupObject>
                    {
                        new GeneralLedgerGroupObject { Type = GeneralledgerObjectType.Cash, Items = new List<GeneralLedgerObjectBase> { new CashPayment { Vendor = "Joe's Scrap", Amount = rows.Single().CashAmountPaid, ConversionFactorAtPayment = 1 } } }
                    }
                };
                new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();

                // The stand-in's company file has no accounts: the cash item is sent and fails there.
                var cash = args.Log.Root.Elements("GLObject").Single(e => (string)e.Attribute("Name") == "Cash Payments").Element("GLItem");
                Assert.Equal("False", (string)cash.Attribute("Success"));
                Assert.Equal("60", (string)cash.Element("Details").Attribute("Amount"));
            }
        }
    }
}
