/*
 * Writes each invoice's items to a delimited flat file and records invoices and their items in the
 * XML log document. Execute casts the arguments to FlatFileInvoiceArgs and runs Build, which
 * passes every invoice among the transfer groups to GenerateInvoice. GenerateInvoice logs the
 * invoice and collects rows for all its items from GenerateInvoiceItem. It then writes them in one
 * CsvWriter pass and marks the invoice's log element with Success. With double entry, each item
 * gets a receivable row plus a second row on the first debit account that GetCogsAccount finds for
 * it.
 */
using FenlaRa.GeneralLedger.FlatFile.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    public class TransferInvoiceCommand : ICommand, ICommandFactory<ArgsBase>
    {
        private const string NAME = "TransferInvoiceCommand";

        private const string DESCRIPTION = "Transfers invoices into quickbooks.";

        public ArgsBase Args { get; private set; }

        public FlatFileInvoiceArgs FlatFileInvoiceArgs { get; set; }

        public string CommandName
        {
            get
            {
                return NAME;
            }
        }

        public string CommandDescription
        {
            get
            {
                return DESCRIPTION;
            }
        }

        public void Execute()
        {
            // Other argument types leave this property null, and then nothing runs.
            this.FlatFileInvoiceArgs = (this.Args as FlatFileInvoiceArgs);
            if (this.FlatFileInvoiceArgs != null)
            {
                this.Build();
            }
        }

        /// <summary>
        /// Returns a new command that carries the args, and Execute runs on that returned instance.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferInvoiceCommand
            {
                Args = args
            };
        }

        /// <summary>
        /// Although public, this method reads FlatFileInvoiceArgs, which only Execute sets from
        /// Args, so the property has to be set first.
        /// </summary>
        public void Build()
        {
            // False for the first invoice and true for every later one.
            bool append = false;
            foreach (GeneralLedgerGroupObject current in this.FlatFileInvoiceArgs.TransferGroupObjects)
            {
                if (current is Invoice)
                {
                    Invoice invoice = (Invoice)current;
                    this.GenerateInvoice(invoice, append);
                    append = true;
                }
            }
        }

        private void GenerateInvoice(Invoice invoice, bool append = false)
        {
            // Created outside the try, so a failure while logging the invoice itself escapes to
            // the caller instead of producing a Success attribute.
            XElement element = this.CreateInvoiceElement(this.FlatFileInvoiceArgs.Log, invoice, invoice.InvoiceType == InvoiceType.Void);
            List<RowInformation> list = new List<RowInformation>();
            try
            {
                // Rows for all items are gathered before anything is written. An exception on any
                // item therefore leaves the whole invoice unwritten and marked False, although
                // item log elements added before it remain.
                foreach (GeneralLedgerObjectBase current in invoice.Items)
                {
                    InvoiceItem invoiceItem = current as InvoiceItem;
                    if (invoiceItem != null)
                    {
                        this.CreateInvoiceItemElement(element, invoiceItem);
                        list.AddRange(this.GenerateInvoiceItem(invoice, invoiceItem));
                    }
                }
                string fullFilePath = FileHelper.GetFullFilePath(this.FlatFileInvoiceArgs);
                // HasFileBeenCleared is false only for the first write through these args and is
                // set to true after it. HasHeaderBeenCreated turns true only when this invoice
                // produced rows.
                using (CsvWriter csvWriter = new CsvWriter(fullFilePath, this.FlatFileInvoiceArgs.HasFileBeenCleared))
                {
                    csvWriter.Generate(list, this.FlatFileInvoiceArgs.Delimiter, this.FlatFileInvoiceArgs.IncludeHeaders, this.FlatFileInvoiceArgs.HasHeaderBeenCreated);
                    if (list.Count > 0)
                    {
                        this.FlatFileInvoiceArgs.HasHeaderBeenCreated = true;
                    }
                    this.FlatFileInvoiceArgs.HasFileBeenCleared = true;
                }
                XmlHelper.AddAttributeToElement(element, "Success", true.ToString());
            }
            catch
            {
                XmlHelper.AddAttributeToElement(element, "Success", false.ToString());
            }
        }

        private IEnumerable<RowInformation> GenerateInvoiceItem(Invoice invoice, InvoiceItem invoiceItem)
        {
            List<RowInformation> list = new List<RowInformation>();
            Row row = new Row(this.FlatFileInvoiceArgs, GeneralledgerObjectType.InvoiceItem);
            // The receivable row is flagged when Amount > 0 and the second row when Amount < 0. So
            // 40 gives true then false, -40 gives false then true, and zero gives false for both.
            list.Add(row.Get(invoice, invoiceItem, invoiceItem.Amount > 0m, invoice.AccountsReceivableAccount, null));
            if (this.FlatFileInvoiceArgs.IsDoubleEntry)
            {
                string cogsAccount = this.GetCogsAccount(invoiceItem);
                list.Add(row.Get(invoice, invoiceItem, invoiceItem.Amount < 0m, cogsAccount, null));
            }
            return list;
        }

        /// <summary>
        /// Returns the name of the first Debit account in the item's list. It returns an empty
        /// string when the list is null or has no Debit entry.
        /// </summary>
        private string GetCogsAccount(InvoiceItem invoiceItem)
        {
            if (invoiceItem.AccountList == null) return string.Empty;
            var account = invoiceItem.AccountList.FirstOrDefault(a => a.AccountType == TransferAccountType.Debit);
            if (account == null) return string.Empty;
            return account.Name;
        }

        /// <summary>
        /// Adds an Invoice child holding the invoice's header values to the log document. It then
        /// returns that element by looking it up on the same Id string.
        /// </summary>
        private XElement CreateInvoiceElement(XDocument xDoc, Invoice invoice, bool isVoid = false)
        {
            XmlHelper.AddChildToElement(xDoc, "Invoice", new Dictionary<string, string>
			{
				{
					"Id", invoice.Id.ToString()
				},
				{
					"Date", invoice.Date.ToString("yyyy-MM-dd HH:mm:ss")
				},
				{
					"InvoiceNumber", invoice.InvoiceNumber
				},
				{
					"InvoiceTo", invoice.InvoiceTo
				},
				{
					"Memo", invoice.Memo
				},
				{
					"ItemCount", invoice.Items.Count.ToString(CultureInfo.InvariantCulture)
				},
				{
					"CurrencyFactor", invoice.CurrencyFactor.ToString(CultureInfo.InvariantCulture)
				},
				{
					"DefaultCurrencyCode", invoice.DefaultCurrencyCode
				},
				{
					"ReceivableCurrencyCode", invoice.ReceivableCurrencyCode
				},
				{
					"Type", invoice.InvoiceType.ToString()
				},
				{
					"IsVoid", isVoid.ToString()
				}
			});
            return XmlHelper.GetElementByAttribute(xDoc, "Id", invoice.Id.ToString());
        }

        private void CreateInvoiceItemElement(XElement element, InvoiceItem item)
        {
            // Logs the signed item amount, unlike the check and EZCash logs, which store absolute
            // values.
            XmlHelper.AddChildToElement(element, "Item", new Dictionary<string, string>
			{
				{
					"Id", item.Id.ToString()
				},
				{
					"ItemCode", item.Item
				},
				{
					"Description",item.Description
				},
				{
					"TaxCode", item.TaxCode
				},
				{
					"UnitOfMeasure", item.UnitOfMeasure
				},
				{
					"Weight", item.Weight.ToString(CultureInfo.InvariantCulture)
				},
				{
					"Amount", item.Amount.ToString(CultureInfo.InvariantCulture)
				}
			});
        }
    }
}
