/*
 * Exercises the general-ledger flat-file export end to end. Each test builds transfer args that
 * hold groups of ledger objects and a column layout of CellInformation entries, runs them through
 * Transfer, and compares the written file line by line. Transfer fills in the plug-in file and a
 * fresh XML log before the parser picks the command named in CommandName, so the rest of the args
 * must already be set. The output name is FileName plus an extension chosen by FileType: buy.csv
 * for Csv and invoices.txt for Tab.
 */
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
using Xunit;

namespace FenlaRa.Tests
{
    public class GeneralLedgerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so the GUID gives each test its own folder
        /// and no test reads another's output.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "gl-" + Guid.NewGuid().ToString("N"));

        public GeneralLedgerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The delete is recursive because the transfer leaves its output file in the folder,
            // and a non-recursive delete throws on a folder that is not empty.
            Directory.Delete(_folder, true);
        }

        // Runs the transfer the way the client does: the command named in the args, from the
        // plug-in file named in the args.
        private static void Transfer(ArgsBase args)
        {
            // Both tests export through the flat-file plug-in, so the name is set here and callers
            // never set it themselves.
            args.GeneralLedgerFileName = "FenlaRa.GeneralLedger.FlatFile.dll";
            // Each run starts with a new Log root; the invoice test reads its per-invoice result
            // back from it.
            args.Log = XmlHelper.CreateXml("Log");
            // ParseCommand picks, by args.CommandName, one of all available commands; Execute then
            // runs that command against the same args.
            new CommandParser(GetCommands.AllAvailable()).ParseCommand(args).Execute();
        }

        /// <summary>
        /// A plain text column that takes the named property of each ledger object, with an empty
        /// default when there is no value.
        /// </summary>
        private static CellInformation Cell(int sequence, string header, string property)
        {
            return new CellInformation { Sequence = sequence, Header = header, PropertyName = property, DefaultValue = "", DefaultFieldType = FieldType.String };
        }

        /// <summary>
        /// This cell has no header, yet the buy output shows it as Debit and Credit, so one amount
        /// cell becomes two columns. The format gives two decimals: 100.5m is written as 100.50 and
        /// the unused side as 0.00.
        /// </summary>
        private static CellInformation AmountCell(int sequence)
        {
            return new CellInformation { Sequence = sequence, IsAmount = true, IsFormatUsed = true, Format = "{0:0.00}", DefaultValue = "0", DefaultFieldType = FieldType.Decimal };
        }

        [Fact]
        public void BuyTransferWritesPurchaseCashAndTaxTotalRows()
        {
            // Two purchases of opposite sign, each with a tax; the sign decides which side the
            // item account lands on.
            var purchases = new GeneralLedgerGroupObject
            {
                Type = GeneralledgerObjectType.Purchase,
                Items = new List<GeneralLedgerObjectBase>
                {
                    new PurchaseObject
                    {
                        Item = "5000", Vendor = "Acme", Amount = 100.50m, Weight = 1000, Cost = 0.1005m, ExchangeRate = 1,
                        TaxCollection = new List<Tax>
                        {
                            new Tax { Code = "ST", Account = "2300", Amount = 5m, TransactionDate = new DateTime(2024, 5, 31) }
                        }
                    },
                    new PurchaseObject
                    {
                        Item = "5100", Vendor = "Acme", Amount = -20m, Weight = -200, Cost = 0.1m, ExchangeRate = 1,
                        TaxCollection = new List<Tax>
                        {
                            new Tax { Code = "ST", Account = "2300", Amount = 2.5m, TransactionDate = new DateTime(2024, 5, 31) }
                        }
                    }
                }
            };
            var cash = new GeneralLedgerGroupObject
            {
                Type = GeneralledgerObjectType.Cash,
                Items = new List<GeneralLedgerObjectBase> { new CashPayment { Vendor = "Acme", Amount = 30m } }
            };
            // Double entry. The Ref column is read from the args' own RefNumber rather than from
            // the ledger object, and the Side column is computed by a script expression from
            // isDebit.
            var args = new FlatFileBuyArgs
            {
                CommandName = "PurchaseTransferCommand",
                FilePath = _folder,
                FileName = "buy",
                FileType = FileType.Csv,
                Delimiter = ",",
                IncludeHeaders = true,
                IsDoubleEntry = true,
                RefNumber = "R7",
                AccountsPayableAccountCode = "2000",
                CashAccountCode = "1000",
                TransferGroupObjects = new List<GeneralLedgerGroupObject> { purchases, cash },
                FileItemCollection = new List<CellInformation>
                {
                    new CellInformation { Sequence = 1, Header = "Account", IsDoubleEntryAccountPlaceHolder = true },
                    Cell(2, "Vendor", "Vendor"),
                    AmountCell(3),
                    new CellInformation { Sequence = 4, Header = "Ref", PropertyName = "RefNumber", IsFlatFileArgsValue = true },
                    new CellInformation { Sequence = 5, Header = "Side", IsExpressionUsed = true, Expression = "return isDebit ? \"DR\" : \"CR\";", DefaultValue = "" }
                }
            };

            Transfer(args);

            // The first purchase, 100.50, debits item account 5000 and credits payables 2000. The
            // second, -20, is written as 20.00 on the credit side of 5100, with payables debited.
            // The cash payment of 30 credits cash 1000 and debits payables. The taxes, 5 and 2.5,
            // are summed into one 7.50 row on 2300 against payables, with no vendor, after all
            // item rows.
            Assert.Equal(new[]
            {
                "Account,Vendor,Debit,Credit,Ref,Side",
                "5000,Acme,100.50,0.00,R7,DR",
                "2000,Acme,0.00,100.50,R7,CR",
                "5100,Acme,0.00,20.00,R7,CR",
                "2000,Acme,20.00,0.00,R7,DR",
                "1000,Acme,0.00,30.00,R7,CR",
                "2000,Acme,30.00,0.00,R7,DR",
                "2300,,7.50,0.00,R7,DR",
                "2000,,0.00,7.50,R7,CR"
            }, File.ReadAllLines(Path.Combine(_folder, "buy.csv")));
            // Success is set per group and per item once the write has gone through.
            Assert.True(purchases.TransferedSuccessfully && cash.TransferedSuccessfully);
            Assert.True(purchases.Items.Concat(cash.Items).All(i => i.Success));
        }

        [Fact]
        public void InvoiceTransferWritesReceivableAndCostRowsPerItem()
        {
            // The invoice number, read through IsFromInvoiceHead, repeats on every line, and the
            // receivable account comes from the head too.
            var invoice = new Invoice
            {
                Id = Guid.NewGuid(),
                InvoiceNumber = "1001",
                InvoiceTo = "Steel Mill",
                Date = new DateTime(2024, 6, 3),
                AccountsReceivableAccount = "1200",
                CurrencyFactor = 1,
                InvoiceType = InvoiceType.Regular
            };
            invoice.Items.Add(new InvoiceItem
            {
                Id = Guid.NewGuid(), Item = "HMS1", Amount = 2500m, Weight = 20000,
                AccountList = new List<Account>
                {
                    new Account { AccountType = TransferAccountType.Sales, Name = "4000" },
                    new Account { AccountType = TransferAccountType.Cogs, Name = "5500" }
                }
            });
            // A negative item with no account list: the receivable side flips to credit and the
            // opposite row has an empty account.
            invoice.Items.Add(new InvoiceItem { Id = Guid.NewGuid(), Item = "ADJ", Amount = -100m });
            // Tab writes a .txt file. The delimiter is given as a backslash followed by t, yet the
            // written lines hold real tab characters. IncludeHeaders stays off, so no header row
            // is written.
            var args = new FlatFileInvoiceArgs
            {
                CommandName = "InvoiceTransferCommand",
                FilePath = _folder,
                FileName = "invoices",
                FileType = FileType.Tab,
                Delimiter = @"\t",
                IsDoubleEntry = true,
                TransferGroupObjects = new List<GeneralLedgerGroupObject> { invoice },
                FileItemCollection = new List<CellInformation>
                {
                    new CellInformation { Sequence = 1, PropertyName = "InvoiceNumber", IsFromInvoiceHead = true },
                    Cell(2, "Item", "Item"),
                    new CellInformation { Sequence = 3, IsDoubleEntryAccountPlaceHolder = true },
                    AmountCell(4)
                }
            };

            Transfer(args);

            // The 2500 item debits receivable 1200 and credits 5500 from its account list. The
            // -100 adjustment credits 1200 with 100.00 and debits an empty account.
            Assert.Equal(new[]
            {
                "1001\tHMS1\t1200\t2500.00\t0.00",
                "1001\tHMS1\t5500\t0.00\t2500.00",
                "1001\tADJ\t1200\t0.00\t100.00",
                "1001\tADJ\t\t100.00\t0.00"
            }, File.ReadAllLines(Path.Combine(_folder, "invoices.txt")));
            // The log gains an Invoice element whose Success attribute holds the text True.
            Assert.Equal("True", args.Log.Root.Element("Invoice").GetAttribute("Success"));
        }
    }
}
