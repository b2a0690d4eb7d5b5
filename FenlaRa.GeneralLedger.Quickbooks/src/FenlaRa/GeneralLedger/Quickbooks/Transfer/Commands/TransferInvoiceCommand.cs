/*
 * Moves invoice objects from a transfer group into QuickBooks through the QBFC SDK, and records
 * each attempt as an Invoice element in the args' Log XML document. Execute casts the args, then
 * walks the group and sends each invoice to an add, an update or a void according to its
 * InvoiceType. A void finds the existing QuickBooks invoice by its reference number, then sends
 * one batch that posts a credit memo copying that invoice's stored lines and renames the invoice
 * with a " - Void" suffix. An update is a void followed by an add that reuses the void's log
 * element. Each SDK call opens its own connection from ConnectionManager, and errors inside the
 * add and void are caught and written as Success, Message and Code attributes on the log element
 * instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    /// <summary>
    /// Acts as both the command and its own factory: MakeCommand builds a new instance that carries
    /// the args, and Execute does nothing unless those args are QuickbookArgs.
    /// </summary>
    public class TransferInvoiceCommand : ICommand, ICommandFactory<ArgsBase>
    {
        #region Constants

        private const string NAME = "TransferInvoiceCommand";
        private const string DESCRIPTION = "Transfers invoices into quickbooks.";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Set only through MakeCommand's object initializer, because the setter is private.
        /// </summary>
        public ArgsBase Args { get; private set; }
        /// <summary>
        /// Assigned by Execute. VoidInvoice, UpdateInvoice and AddInvoice read its Log, so this
        /// must be set before they are called directly from outside.
        /// </summary>
        public QuickbookArgs QuickbookArgs { get; set; }

        #endregion Properties

        #region Implementation of ICommand

        public void Execute()
        {
            // The as cast yields null for any other ArgsBase type, so the command then returns
            // silently.
            QuickbookArgs = Args as QuickbookArgs;
            if (QuickbookArgs != null)
            {
                TransferInvoice();
            }
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }
        #endregion Implementation of ICommand

        #region Implementation of ICommandFactory

        /// <summary>
        /// Each call returns a fresh instance, so runs with different args never share
        /// QuickbookArgs.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferInvoiceCommand { Args = args };
        }

        #endregion Implementation of ICommandFactory

        #region Methods

        /// <summary>
        /// Only Invoice objects in the group are handled; other group types are skipped without a
        /// log entry.
        /// </summary>
        private void TransferInvoice()
        {
            foreach (GeneralLedgerGroupObject item in QuickbookArgs.TransferGroupObjects)
            {
                if (item is Invoice)
                {
                    var invoice = (Invoice)item;
                    // An InvoiceType value that matches none of these cases is skipped with no
                    // action and no log entry.
                    switch (invoice.InvoiceType)
                    {
                        // The back office sends the kind of invoice (Regular, Purchase, Adjustment): each is added.
                        case InvoiceType.AddNew:
                        case InvoiceType.Regular:
                        case InvoiceType.Purchase:
                        case InvoiceType.Adjustment:
                            AddInvoice(invoice);
                            break;
                        case InvoiceType.Update:
                            UpdateInvoice(invoice);
                            break;
                        case InvoiceType.Void:
                            VoidInvoice(invoice);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Voids by reversal rather than deletion: the credit memo's lines come from the invoice as
        /// stored in QuickBooks, not from the incoming invoice's items. It returns (success,
        /// element) when the batch runs. After any caught exception it returns (false, null), and
        /// the failure attributes have already been written to the element in the log.
        /// </summary>
        public Tuple<bool, XElement> VoidInvoice(Invoice invoice)
        {
            // Created before the try block and marked IsVoid, so the log has an entry even when
            // the lookups below fail.
            var element = CreateInvoiceElement(QuickbookArgs.Log, invoice, true);

            try
            {
                // Looks the invoice up by reference number on a separate connection. That
                // connection is closed before the batch connection below is opened.
                IInvoiceRet qbInvoice = GetQbInvoice(invoice.InvoiceNumber);

                if (qbInvoice == null) throw new Exception(string.Format("Invoice '{0}' not found.", invoice.InvoiceNumber));

                // A missing account throws a plain Exception, so the log gets only Success and
                // Message, with no Code.
                var arListId = ListIdHelper.GetAccountListId(invoice.AccountsReceivableAccount);
                if (string.IsNullOrEmpty(arListId)) throw new Exception(string.Format("Accounts Receivable account '{0}' not found.", invoice.AccountsReceivableAccount));

                var custListId = GetCustomerListId(invoice.InvoiceTo, element);

                if (string.IsNullOrEmpty(custListId))
                    throw new Exception(string.Format("Customer '{0}' not found.", invoice.InvoiceTo));

                using (var connection = ConnectionManager.GetConnection())
                {

                    var batch = connection.NewBatch();

                    var creditmemoadd = batch.MsgSet.AppendCreditMemoAddRq();
                    creditmemoadd.CustomerRef.ListID.SetValue(custListId);
                    creditmemoadd.ARAccountRef.ListID.SetValue(arListId);
                    creditmemoadd.TxnDate.SetValue(invoice.Date);

                    // QuickBooks takes the inverse of CurrencyFactor. For example, a factor of 0.8
                    // becomes an exchange rate of 1.25, stored as a float. A factor of exactly 1
                    // sends no rate. A factor of 0 throws DivideByZeroException, which the general
                    // handler records.
                    if (invoice.CurrencyFactor != decimal.One)
                    {
                        var exchangeRate = decimal.One / invoice.CurrencyFactor;
                        creditmemoadd.ExchangeRate.SetValue((float)exchangeRate);
                    }

                    // The tax code is optional. A code that ListIdHelper cannot resolve is left
                    // off without any error.
                    if (!string.IsNullOrEmpty(invoice.TaxCode))
                    {
                        var taxListId = ListIdHelper.GetTaxCodeListId(invoice.TaxCode);

                        if (!string.IsNullOrEmpty(taxListId))
                            creditmemoadd.CustomerSalesTaxCodeRef.ListID.SetValue(taxListId);
                    }

                    for (int i = 0; i < qbInvoice.ORInvoiceLineRetList.Count; i++)
                    {
                        var invItem = qbInvoice.ORInvoiceLineRetList.GetAt(i);
                        // Lines the SDK returns as null, and group lines, are skipped, so the
                        // credit memo may have fewer lines than the invoice.
                        if (invItem == null || invItem.InvoiceLineRet == null) continue;

                        var itemAdd = creditmemoadd.ORCreditMemoLineAddList.Append().CreditMemoLineAdd;

                        // Example Description: a line described "Pallets" on invoice 1001 becomes
                        // "Pallets - Invoice :: 1001". A line with no Desc becomes " - Invoice ::
                        // 1001".
                        VoidInvoiceItem item = new VoidInvoiceItem
                        {
                            Name = invItem.InvoiceLineRet.ItemRef.FullName.GetValue(),
                            Item = invItem.InvoiceLineRet.ItemRef.ListID.GetValue(),
                            TaxCode = invItem.InvoiceLineRet.SalesTaxCodeRef != null ? invItem.InvoiceLineRet.SalesTaxCodeRef.ListID.GetValue() : null,
                            ClassCodeId = invItem.InvoiceLineRet.ClassRef != null ? invItem.InvoiceLineRet.ClassRef.ListID.GetValue() : null,
                            Quantity = invItem.InvoiceLineRet.Quantity != null ? (decimal)invItem.InvoiceLineRet.Quantity.GetValue() : decimal.Zero,
                            Amount = (decimal)invItem.InvoiceLineRet.Amount.GetValue(),
                            Description = string.Format("{0} - Invoice :: {1}",
                                invItem.InvoiceLineRet.Desc != null ? invItem.InvoiceLineRet.Desc.GetValue() : string.Empty,
                                qbInvoice.RefNumber.GetValue()
                                )
                        };

                        AddVoidInvoiceItemElement(element, item);

                        // Each credit memo line copies the item, amount and description. The tax
                        // code and class are set only when the source line had them.
                        itemAdd.ItemRef.ListID.SetValue(item.Item);
                        if (!string.IsNullOrEmpty(item.TaxCode)) itemAdd.SalesTaxCodeRef.ListID.SetValue(item.TaxCode);
                        itemAdd.Amount.SetValue((double)item.Amount);
                        itemAdd.Desc.SetValue(item.Description);
                        // A quantity of zero, including a source line with no quantity, is not
                        // sent at all.
                        if (item.Quantity != decimal.Zero) itemAdd.Quantity.SetValue((double)item.Quantity);
                        if (!string.IsNullOrEmpty(item.ClassCodeId)) itemAdd.ClassRef.ListID.SetValue(item.ClassCodeId);
                    }

                    // Appended after the credit memo in the same batch. TxnID and EditSequence
                    // come from the invoice just queried, which identifies the exact revision to
                    // modify.
                    var mod = batch.MsgSet.AppendInvoiceModRq();
                    mod.TxnID.SetValue(qbInvoice.TxnID.GetValue());
                    mod.EditSequence.SetValue(qbInvoice.EditSequence.GetValue());
                    // For example, reference number 1001 becomes "1001 - Void".
                    mod.RefNumber.SetValue(string.Format("{0} - Void", qbInvoice.RefNumber.GetValue()));

                    // Stays false unless the credit memo's success closure runs. The method
                    // returns this value even when it is false.
                    var success = false;

                    // Only the credit memo response sets success; the result of the invoice rename
                    // has no closure here. The error closure throws, which lands in the
                    // FenlaRaQuickbooksException handler below.
                    batch.SetClosures(creditmemoadd,
                        (s) =>
                        {
                            XmlHelper.AddAttributeToElement(element, "Success", "True");
                            success = true;
                        },
                        (m, c) => { throw new FenlaRaQuickbooksException(m, c.ToString(CultureInfo.InvariantCulture)); },
                        false
                    );

                    batch.Run();

                    return new Tuple<bool, XElement>(success, element);
                }
            }
            catch (FenlaRaQuickbooksException exception)
            {
                if (element != null)
                {
                    // Errors raised from the SDK error closure carry a Code, so the log records it
                    // as well.
                    XmlHelper.AddAttributesToElement(element, new Dictionary<string, string>
				                                          {
					                                          {"Success", "False"},
					                                          {"Message", exception.Message},
					                                          {"Code", exception.Code}
				                                          });
                }
            }
            catch (Exception exception)
            {
                if (element != null)
                {
                    XmlHelper.AddAttributesToElement(element, new Dictionary<string, string>
				                                          {
					                                          {"Success", "False"},
					                                          {"Message", exception.Message}
				                                          });
                }
            }

            // Reached only after an exception was caught; element is not returned in this case.
            return new Tuple<bool, XElement>(false, null);
        }

        /// <summary>
        /// Queries invoices by reference number, with line items included so VoidInvoice can copy
        /// them. Only the first result is kept, and null is returned when nothing matches. No error
        /// closure is supplied.
        /// </summary>
        public IInvoiceRet GetQbInvoice(string invoiceNumber)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                IInvoiceRet invoice = null;
                SDKBatch batch = connection.NewBatch();
                IInvoiceQuery item = batch.MsgSet.AppendInvoiceQueryRq();
                item.IncludeLineItems.SetValue(true);
                item.ORInvoiceQuery.RefNumberList.Add(invoiceNumber);

                batch.SetClosures(item,
                    q =>
                    {
                        var iterator = new QBIterator<IInvoiceRetList, IInvoiceRet>(q);
                        foreach (var Ret in iterator)
                        {
                            invoice = Ret;
                            break;
                        }
                    }, null)
                    ;
                batch.Run();

                return invoice;
            }
        }

        /// <summary>
        /// Done as a void followed by a re-add. The add runs only if the credit memo succeeded.
        /// Passing the void's element appends the new item entries to the same log element, which
        /// already has IsVoid set to True.
        /// </summary>
        public void UpdateInvoice(Invoice invoice)
        {
            var voided = VoidInvoice(invoice);

            if (voided.Item1) AddInvoice(invoice, voided.Item2);
        }

        /// <summary>
        /// Uses the caller's log element when one is given, and otherwise adds a new Invoice
        /// element to the log. When no customer matches, no request is sent and the element gets no
        /// Success attribute.
        /// </summary>
        private void AddInvoice(Invoice invoice, XElement xElement = null)
        {
            XElement element = xElement ?? CreateInvoiceElement(QuickbookArgs.Log, invoice);

            try
            {
                var custListId = GetCustomerListId(invoice.InvoiceTo, element);

                if (!string.IsNullOrEmpty(custListId))
                {
                    using (var connection = ConnectionManager.GetConnection())
                    {
                        SDKBatch batch = connection.NewBatch();

                        IInvoiceAdd invAdd = batch.MsgSet.AppendInvoiceAddRq();

                        // Resolved after the add request is appended. If this throws, the batch is
                        // dropped without being run and the connection is disposed.
                        var arListId = ListIdHelper.GetAccountListId(invoice.AccountsReceivableAccount);
                        if (string.IsNullOrEmpty(arListId)) throw new Exception(string.Format("Accounts Receivable account '{0}' not found.", invoice.AccountsReceivableAccount));

                        invAdd.CustomerRef.ListID.SetValue(custListId);
                        invAdd.TxnDate.SetValue(invoice.Date);
                        invAdd.RefNumber.SetValue(invoice.InvoiceNumber);
                        invAdd.Memo.SetValue(invoice.Memo);
                        invAdd.PONumber.SetValue(invoice.PONumber);
                        invAdd.ARAccountRef.ListID.SetValue(arListId);

                        if (invoice.CurrencyFactor != decimal.One)
                        {
                            var exchangeRate = decimal.One / invoice.CurrencyFactor;
                            invAdd.ExchangeRate.SetValue((float)exchangeRate);
                        }

                        if (!string.IsNullOrEmpty(invoice.TaxCode))
                        {
                            var taxListId = ListIdHelper.GetTaxCodeListId(invoice.TaxCode);

                            if (!string.IsNullOrEmpty(taxListId))
                                invAdd.CustomerSalesTaxCodeRef.ListID.SetValue(taxListId);
                        }

                        // Only InvoiceItem entries become invoice lines. The ItemCount written to
                        // the log still counts every item.
                        foreach (GeneralLedgerObjectBase item in invoice.Items)
                        {
                            if (item is InvoiceItem)
                            {
                                var ii = (InvoiceItem)item;

                                // The item is logged before the batch runs, so it appears in the
                                // log even if QuickBooks rejects the invoice.
                                CreateInvoiceItemElement(element, ii);

                                IInvoiceLineAdd invItem = invAdd.ORInvoiceLineAddList.Append().InvoiceLineAdd;
                                // Rounded to cents with midpoint away from zero: 12.345 becomes
                                // 12.35, and -12.345 becomes -12.35.
                                invItem.Amount.SetValue((double)Math.Round(item.Amount, 2, MidpointRounding.AwayFromZero));
                                invItem.Desc.SetValue(ii.Description);
                                invItem.ItemRef.ListID.SetValue(ListIdHelper.GetItemListId(ii.Item));
                                // Falls back to Weight when Quantity is zero or negative. For
                                // example, Quantity 0 and Weight 1500 sends 1500.
                                invItem.Quantity.SetValue(ii.Quantity > decimal.Zero ? (double)ii.Quantity : (double)ii.Weight);
                                invItem.Other1.SetValue(ii.MillTicketNumber);

                                if (!string.IsNullOrEmpty(ii.ClassCodeId))
                                {
                                    invItem.ClassRef.ListID.SetValue(ListIdHelper.GetClassCodeListId(ii.ClassCodeId));
                                }
                            }
                        }

                        // The success closure marks the element. The error closure throws, and
                        // that exception reaches the FenlaRaQuickbooksException handler below.
                        batch.SetClosures(invAdd,
                                          s => XmlHelper.AddAttributeToElement(element, "Success", "True"),
                                          (m, c) => { throw new FenlaRaQuickbooksException(m, c.ToString(CultureInfo.InvariantCulture)); },
                                          false);

                        batch.Run();
                    }
                }
            }
            catch (FenlaRaQuickbooksException exception)
            {
                if (element != null)
                {
                    XmlHelper.AddAttributesToElement(element, new Dictionary<string, string>
				                                          {
					                                          {"Success", "False"},
					                                          {"Message", exception.Message},
					                                          {"Code", exception.Code}
				                                          });
                }
            }
            catch (Exception exception)
            {
                if (element != null)
                {
                    XmlHelper.AddAttributesToElement(element, new Dictionary<string, string>
				                                          {
					                                          {"Success", "False"},
					                                          {"Message", exception.Message}
				                                          });
                }

            }
        }

        /// <summary>
        /// Requests every customer with only Name and ListID returned, then filters in memory. It
        /// returns the ListID of the first customer whose name matches, ignoring case and the
        /// input's surrounding spaces, or string.Empty when none matches. A null name throws on
        /// Trim, and both callers catch that.
        /// </summary>
        private string GetCustomerListId(string custName, XElement element)
        {
            string tempCustName = custName.Trim();
            string customerListId = string.Empty;

            using (var connection = ConnectionManager.GetConnection())
            {
                SDKBatch batch = connection.NewBatch();

                ICustomerQuery cq = batch.MsgSet.AppendCustomerQueryRq();
                cq.IncludeRetElementList.Add("Name");
                cq.IncludeRetElementList.Add("ListID");

                batch.SetClosures(cq,
                                  c =>
                                      {
                                          var iterator = new QBIterator<ICustomerRetList, ICustomerRet>(c);

                                          // Comparison goes through ToUpper on both sides. For
                                          // example, "  north mill " matches a customer named
                                          // "North Mill".
                                          foreach (var r in iterator.Where(x => x.Name.GetValue().ToUpper() == tempCustName.ToUpper()))
                                          {
                                              customerListId = r.ListID.GetValue();
                                              break;
                                          }
                                      }, null);
                batch.Run(new List<Type> { typeof(ICustomerQuery), typeof(Invoice) });

                return customerListId;
            }
        }

        /// <summary>
        /// Adds an Invoice child carrying the header fields to the log document, then fetches it
        /// back by its Id attribute, so later item entries nest under it.
        /// </summary>
        private XElement CreateInvoiceElement(XDocument xDoc, Invoice invoice, bool isVoid = false)
        {
            XmlHelper.AddChildToElement(xDoc, "Invoice", new Dictionary<string, string>
						{
							{"Id", invoice.Id.ToString()},
							{"Date", invoice.Date.ToString("yyyy-MM-dd hh:mm:ss")},
							{"InvoiceNumber", invoice.InvoiceNumber},
							{"InvoiceTo", invoice.InvoiceTo},
                            {"Memo", invoice.Memo},
							{"ItemCount", invoice.Items.Count.ToString(CultureInfo.InvariantCulture)},
							{"CurrencyFactor", invoice.CurrencyFactor.ToString(CultureInfo.InvariantCulture)},
							{"DefaultCurrencyCode", invoice.DefaultCurrencyCode},
							{"ReceivableCurrencyCode", invoice.ReceivableCurrencyCode},
							{"Type", invoice.InvoiceType.ToString()},
							{"IsVoid", isVoid.ToString()}
						});

            return xDoc.GetElementByAttribute("Id", invoice.Id.ToString());
        }

        /// <summary>
        /// Appends an Item child under the invoice's log element. Weight and Amount are written
        /// with the invariant culture.
        /// </summary>
        private void CreateInvoiceItemElement(XElement element, InvoiceItem item)
        {
            XmlHelper.AddChildToElement(element, "Item", new Dictionary<string, string>
						{
							{"Id", item.Id.ToString()},
							{"ItemCode", item.Item},
							{"Description", item.Description},
							{"TaxCode", item.TaxCode},
							{"UnitOfMeasure", item.UnitOfMeasure},
						    {"Weight", item.Weight.ToString(CultureInfo.InvariantCulture)},
							{"Amount", item.Amount.ToString(CultureInfo.InvariantCulture)},
						});
        }

        /// <summary>
        /// Logs a line copied from QuickBooks. It records the QuickBooks item name, and the
        /// ItemCode attribute holds the item's ListID.
        /// </summary>
        private void AddVoidInvoiceItemElement(XElement element, VoidInvoiceItem item)
        {
            XmlHelper.AddChildToElement(element, "Item", new Dictionary<string, string>
						{
							{"Id", item.Id.ToString()},
							{"Name", item.Name},
							{"ItemCode", item.Item},
							{"Description", item.Description},
							{"TaxCode", item.TaxCode},
							{"Amount", item.Amount.ToString(CultureInfo.InvariantCulture)},
						});
        }

        #endregion Methods
    }

    /// <summary>
    /// Holds one line copied from an existing QuickBooks invoice while VoidInvoice builds the
    /// matching credit memo line. VoidInvoice fills Name, Item, TaxCode, ClassCodeId, Quantity,
    /// Amount and Description. Id, UnitOfMeasure and Weight are not set by the code in this class.
    /// </summary>
    public class VoidInvoiceItem : GeneralLedgerObjectBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Item { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Weight { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        public string ClassCodeId { get; set; }
    }
}
