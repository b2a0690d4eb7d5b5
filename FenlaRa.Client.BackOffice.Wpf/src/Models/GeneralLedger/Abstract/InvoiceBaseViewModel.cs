/*
 * Base for general-ledger invoice transfer screens: GetInvoices pulls invoices for the range and
 * yard in Parameters from the back-office service and maps them to ledger Invoice objects,
 * Transfer(ArgsBase) runs a parsed ledger command in the background, and Complete reads that
 * command's XML log to mark each successful invoice as transferred before AddLog stores the whole
 * log. Parameters is typed by the subclass and created in the constructor, and its Alert event
 * reloads GL account numbers when the selected yard changes. Each service call goes through a
 * private static wrapper that substitutes ServiceHelper.PopulateNullResponse when the cast result
 * is null.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    #region using...

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Classes;
    using Classes.Helpers;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.GeneralLedger.Commands;
    using FenlaRa.GeneralLedger.Objects;
    using FenlaRa.GeneralLedger.Objects.BaseClasses;
    using FenlaRa.GeneralLedger.Objects.Enumerations;
    using FenlaRa.GeneralLedger.Objects.Helpers;
    using FenlaRa.GeneralLedger.Objects.Interfaces;
    
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using TicketPay;

    #endregion

    /// <summary>
    /// T is the subclass's parameter type; it needs a public parameterless constructor, because the
    /// constructor creates it through Activator.CreateInstance&lt;T&gt;, and without one creation
    /// fails at run time rather than at compile time.
    /// </summary>
    public abstract class InvoiceBaseViewModel<T> : CurrencyBaseViewModel, IInvoiceViewModel<T> where T : InvoiceParametersBase
    {
        #region Diferent Methods for Transfering Depending on View and Report

        /// <summary>
        /// Subclasses supply the parameterless Transfer and NoDataFoundCompletetion; this class
        /// only declares them and calls neither.
        /// </summary>
        public abstract void Transfer();

        public abstract void NoDataFoundCompletetion();

        #endregion
        #region General Ledger Methods Shared by All

        #region Get Invoice and Get GL Dll Location

        /// <summary>
        /// Created in the constructor with its Alert event already wired, and holds the dates and
        /// yard that GetInvoices and GetDllLocation read.
        /// </summary>
        public T Parameters { get; set; }

        #region IsLoading

        private bool _isLoading;

        /// <summary>
        /// Within this class it is only set back to false, at the end of the Transfer(ArgsBase)
        /// completion callback.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyChanged("IsLoading");
            }
        }

        #endregion
        /// <summary>
        /// Starts as an empty list and is replaced as a whole by GetAccountNumbers after a
        /// successful lookup; a failed lookup keeps the previous list.
        /// </summary>
        public List<FenlaRa.Service.Contracts.BackOffice.Information.GlAccountNumberInformation> GlAccountNumberCollection { get; set; }

        protected InvoiceBaseViewModel()
            : base(true)
        {
             // Parameters must exist before Alert is subscribed, and that subscription is what
             // lets a yard change trigger GetAccountNumbers.
             Parameters = Activator.CreateInstance<T>();  
             Parameters.Alert += Alert;
             GlAccountNumberCollection = new List<FenlaRa.Service.Contracts.BackOffice.Information.GlAccountNumberInformation>();
        }

        /// <summary>
        /// Fetches invoices synchronously on the calling thread, always by invoice date, for the
        /// start date, end date and yard in Parameters, and maps each one with its shipment items
        /// into a ledger Invoice; includeModifiedInvoices goes into the request unchanged.
        /// </summary>
        public virtual List<GeneralLedgerGroupObject> GetInvoices(bool includeModifiedInvoices)
        {
            var response = GetGeneralLedgerInvoice(new GetGeneralLedgerInvoiceRequest
                               {
                                   StartDate = Parameters.StartDate,
                                   EndDate = Parameters.EndDate,
                                   YardId = Parameters.YardId,
                                   IsByInvoiceDate = true,
                                   IncludeModifiedInvoices = includeModifiedInvoices
                               });

            // On failure the error is shown and an empty list is returned, so callers get a list
            // either way and cannot tell a failed call from no data by the result alone.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return new List<GeneralLedgerGroupObject>();
            }

            var invoices = new List<GeneralLedgerGroupObject>();

            foreach (FenlaRa.Service.Contracts.BackOffice.Information.GeneralLedgerInvoiceInformation inv in response.GeneralLedgerInvoiceInformationList)
            {
                // Currency codes are trimmed, and the invoice number is written with the invariant
                // culture so the text does not depend on the user's culture; Memo starts empty and
                // is filled from the shipment items below. InvoiceType maps Regular to Regular and
                // Purchase to Purchase, and any other value becomes Adjustment.
                var invoice = new Invoice
                    {
                        Id = inv.Id,
                        ReceivableCurrencyCode = inv.CurrencyCode.Trim(),
                        DefaultCurrencyCode = inv.DefaultCurrencyCode.Trim(),
                        CurrencyFactor = inv.CurrencyFactor,
                        InvoiceNumber = inv.InvoiceNumber.ToString(CultureInfo.InvariantCulture),
                        ContractNumber = inv.ContractNumber,
                        PONumber = inv.PONumber,
                        CustomerInformation = new FenlaRa.GeneralLedger.Objects.CustomerInformation
                            {
                                CustomerNumber = inv.CustomerInformation.CustomerNumber,
                                FirstName = inv.CustomerInformation.FirstName,
                                LastName = inv.CustomerInformation.LastName,
                                Address1 = inv.CustomerInformation.Address1,
                                Address2 = inv.CustomerInformation.Address2,
                                City = inv.CustomerInformation.City,
                                State = inv.CustomerInformation.State,
                                Zip = inv.CustomerInformation.Zip,
                                Phone = inv.CustomerInformation.Phone,
                                AcctCustomerNumber = inv.CustomerInformation.AcctCustomerNumber,
                                IsRelated = inv.CustomerInformation.IsRelated
                            },
                        InvoiceTo = Classes.Helper.GetCustomerName(new BasicCustomerInformation
                            {
                                Company = inv.CustomerInformation.Company,
                                FirstName = inv.CustomerInformation.FirstName,
                                LastName = inv.CustomerInformation.LastName
                            }, false, false),
                        Date = inv.InvoiceDate,
                        TaxCode = inv.TaxCode,
                        Memo = string.Empty,
                        InvoiceType = inv.InvoiceType == FenlaRa.Service.Contracts.BackOffice.InvoiceType.Regular
                                          ? FenlaRa.GeneralLedger.Objects.Enumerations.InvoiceType.Regular
                                          : inv.InvoiceType == FenlaRa.Service.Contracts.BackOffice.InvoiceType.Purchase
                                                ? FenlaRa.GeneralLedger.Objects.Enumerations.InvoiceType.Purchase
                                                : FenlaRa.GeneralLedger.Objects.Enumerations.InvoiceType.Adjustment,
                        AccountsReceivableAccount = inv.AccountsReceivableAccount,
                        AdjustmentAmount = inv.AdjustmentAmount
                    };

                // Map over Account Numbers
                CODE.Framework.Core.Utilities.Mapper.Map(inv.CustomerInformation, invoice.CustomerInformation);

                // Each shipment item becomes one InvoiceItem; an invoice with no shipment items
                // keeps an empty Memo and gets no items added.
                foreach (
                    FenlaRa.Service.Contracts.BackOffice.Information.InvoiceShipmentItemInformation item in
                        inv.ShipmentItemInformationList)
                {
                    // Overwritten on every pass, so Memo ends as the mill ticket number of the
                    // last item: with items A then B it holds B's number.
                    invoice.Memo = item.MillTicketNumber;

                    // Quantity is always zero and Weight carries the net weight; the description
                    // is the trimmed item description behind a fixed "Shipment Number :: " prefix,
                    // so " 123 " becomes "Shipment Number :: 123".
                    invoice.Items.Add(new InvoiceItem
                        {
                            Id = item.Id,
                            Amount = item.ExtendedAmount,
                            Description = string.Format("Shipment Number :: {0}", item.Description.Trim()),
                            Item = item.Material,
                            Quantity = Decimal.Zero,
                            Weight = item.TotalNetWeight,
                            UnitOfMeasure = item.UnitOfMeasure,
                            MillTicketNumber = item.MillTicketNumber,
                            InventoryCost = item.InventoryCost,
                            CommodityType = item.CommodityType,
                            AccountList = new List<Account>
                                {
                                    new Account()
                                        {
                                            // Every item carries the same three accounts, Cogs,
                                            // Sales and Purchase, named from the item's
                                            // third-party account fields.
                                            AccountType = TransferAccountType.Cogs,
                                            Name = item.ThirdPartyCogs,
                                        }, 
                                    new Account()
                                        {
                                            AccountType = TransferAccountType.Sales,
                                            Name = item.ThirdPartySales,
                                        },
                                    new Account()
                                        {
                                            AccountType = TransferAccountType.Purchase,
                                            Name = item.ThirdPartyPurchases,
                                        },
                                }
                        });
                }

                invoices.Add(invoice);
            }

            return invoices;
        }

        /// <summary>
        /// Runs the work through AsyncWorker: the args are parsed against all available commands,
        /// and when a command matches it is executed and args.Success becomes the result; when none
        /// matches, the result is false and nothing runs.
        /// </summary>
        public virtual void Transfer(ArgsBase args)
        {
            AsyncWorker.Execute(() =>
                {
                    ICommand commandToExecute = new CommandParser(GetCommands.AllAvailable()).ParseCommand(args);

                    if (commandToExecute != null)
                    {
                        commandToExecute.Execute();

                        return args.Success;
                    }

                    return false;
                },
                                successful =>
                                    {
                                        // A false result, from either no matching command or an
                                        // unsuccessful run, shows a warning; otherwise the text
                                        // looked up for the invoices-transferred binding is shown.
                                        if (!successful)
                                            StatusMessageHelper.Show("There was an issue transferring the invoices.",
                                                type: ApplicationStatus.Warning);
                                        else
                                            StatusMessageHelper.Show(
                                                Classes.Helper.GetTextOptionsText(
                                                    TextBindingName.General_Ledger_Invoices_Have_Been_Transfered));

                                        // Called on both outcomes, so any per-invoice entries in
                                        // args.Log are still processed and saved before the
                                        // loading flag is cleared.
                                        Complete(args.Log);

                                        IsLoading = false;
                                    }, this, ModelStatus.Loading);
        }
        
        /// <summary>
        /// Walks each Invoice element of the transfer log, marks every invoice whose Success
        /// attribute is true and whose Id is a Guid as transferred through a synchronous service
        /// call, and shows an error box for each invoice reported as failed; the whole log is then
        /// saved through AddLog.
        /// </summary>
        public virtual void Complete(System.Xml.Linq.XDocument doc)
        {
            try
            {
                var invoices =  XmlHelper.GetElementsByName(doc, "Invoice");

                // Taken once before the loop, so every invoice marked in this run gets the same
                // transfer time.
                var transDate = DateTime.Now;
                
                foreach (var invoice in invoices)
                {
                    var invNum = XmlHelper.GetAttribute(invoice, "InvoiceNumber");
                    var msg = XmlHelper.GetAttribute(invoice, "Message");
                    var code = XmlHelper.GetAttribute(invoice, "Code");

                    bool success;
                    // A missing Success attribute counts as "false" and is reported as a failure,
                    // while a value that is neither true nor false, such as "yes", fails TryParse
                    // and the invoice is skipped with no message.
                    if (bool.TryParse(XmlHelper.GetAttribute(invoice, "Success") ?? "false", out success))
                    {
                        if (success)
                        {
                            Guid id;
                            // A successful invoice without a parseable Id is skipped with no
                            // message and stays unmarked.
                            if (Guid.TryParse(XmlHelper.GetAttribute(invoice, "Id"),out id))
                            {
                                var markResponse = SetGeneralLedgerInvoiceTransfer(new SetGeneralLedgerInvoiceTransferRequest
                                                                    {
                                                                        InvoiceId = id,
                                                                        IsTransfered = true,
                                                                        TransferedDate = transDate
                                                                    });

                                // A failed mark only shows an error naming the invoice, or N/A
                                // when there is no number, and the loop goes on with the next
                                // invoice.
                                if (!markResponse.Success)
                                    MessageBoxHelper.ShowError(String.Format(
                                        "Failed to mark invoice as transferred :: {0}\r\nError Message :: {1}",
                                        invNum ?? "N/A",
                                        markResponse.FailureInformation), "Error");
                            }
                        }
                        else
                        {
                            // Missing Message or Code attributes print as empty text rather than
                            // breaking the format.
                            MessageBoxHelper.ShowError(String.Format(
                                "Failed to transfer invoice :: {0}\r\nError Message :: {1}\r\nError Code :: {2}",
                                invNum ?? "N/A",
                                msg ?? "",
                                code ?? ""), "Error");
                        }
                    }
                }

                // Reached only if the loop finished; an exception anywhere above jumps to the
                // catch, which shows a status message and skips saving the log.
                AddLog(doc);
            }
            catch (Exception)
            {
                StatusMessageHelper.Show("An error occurred while marking transferred invoices.");
            }
        }

        /// <summary>
        /// Saves the whole XML log as text in the background, tagged with the yard from YardOptions
        /// rather than Parameters.YardId; a failed save only shows a message and is not retried.
        /// </summary>
        public virtual void AddLog(System.Xml.Linq.XDocument doc)
        {
            AsyncWorker.Execute(() => AddInvoiceTransferLog(new AddInvoiceTransferLogRequest
                                        {
                                            YardId = YardOptions.YardId,
                                            TransferSummary = doc.ToString(),
                                            DateCreated = DateTime.Now,
                                        }),
                                response =>
                                {
                                    if (!response.Success)
                                        MessageBoxHelper.Show("Failed to save invoice transfer summary.");
                                });
        }

        /// <summary>
        /// Only AlertType.SelectedYardChanged is acted on; every other alert type is ignored.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            var alertType = alertEventArgs.AlertType;
            
            if (alertType == AlertType.SelectedYardChanged)
            {
                GetAccountNumbers(Parameters.YardId);
            }
        }

        /// <summary>
        /// Like the other service wrappers below, it calls the back-office service through a new
        /// ServiceHelper, casts the result with as, and falls back to
        /// ServiceHelper.PopulateNullResponse when the cast gives null, which the callers rely on
        /// when they read Success without a null check.
        /// </summary>
        private static SetGeneralLedgerInvoiceTransferResponse SetGeneralLedgerInvoiceTransfer(SetGeneralLedgerInvoiceTransferRequest request)
        {
            var response =
                new ServiceHelper().
                Call<IBackOfficeService>(service => service.SetGeneralLedgerInvoiceTransfer(request))
                as SetGeneralLedgerInvoiceTransferResponse;

            return response
                   ?? ServiceHelper.PopulateNullResponse<SetGeneralLedgerInvoiceTransferResponse>();
        }

        /// <summary>
        /// Looks up account numbers for the given yard in the background and replaces
        /// GlAccountNumberCollection only on success; a failed lookup is dropped without a message.
        /// </summary>
        private void GetAccountNumbers(Guid yardId)
        {
            AsyncWorker.Execute(() => GetGlAccountNumbersByYard(new GetGlAccountNumbersByYardRequest
                                                                    {
                                                                        YardId = yardId
                                                                    }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        GlAccountNumberCollection = response.GlAccountNumberInformation;
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Looks up, synchronously, the ledger file name set for the yard in Parameters; on failure
        /// it shows the reason as a status message and returns an empty string, which callers must
        /// treat as no location.
        /// </summary>
        public string GetDllLocation()
        {
            var response = GetGeneralLedgerFileName(new GetGeneralLedgerFileNameRequest
                               {
                                   YardId = Parameters.YardId
                               });

            if (!response.Success)
            {
                StatusMessageHelper.Show(response.FailureInformation);
                return String.Empty;
            }

            return response.FileName;
        }

        private static GetGeneralLedgerFileNameResponse GetGeneralLedgerFileName(GetGeneralLedgerFileNameRequest request)
        {
            var response =
                new ServiceHelper().
                Call<IBackOfficeService>(service => service.GetGeneralLedgerFileName(request))
                as GetGeneralLedgerFileNameResponse;

            return response
                   ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerFileNameResponse>();
        }

        private static AddInvoiceTransferLogResponse AddInvoiceTransferLog(AddInvoiceTransferLogRequest request)
        {
            var response =
                new ServiceHelper().
                Call<IBackOfficeService>(service => service.AddInvoiceTransferLog(request))
                as AddInvoiceTransferLogResponse;

            return response
                   ?? ServiceHelper.PopulateNullResponse<AddInvoiceTransferLogResponse>();
        }

        private static GetGeneralLedgerInvoiceResponse GetGeneralLedgerInvoice(GetGeneralLedgerInvoiceRequest request)
        {
            var response =
                new ServiceHelper().
                    Call<IBackOfficeService>(service => service.GetGeneralLedgerInvoice(request))
                as GetGeneralLedgerInvoiceResponse;

            return response
                   ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerInvoiceResponse>();
        }

        private static GetGlAccountNumbersByYardResponse GetGlAccountNumbersByYard(GetGlAccountNumbersByYardRequest request)
        {
            var response =
                new ServiceHelper().
                    Call<IBackOfficeService>(service => service.GetGlAccountNumbersByYard(request))
                as GetGlAccountNumbersByYardResponse;

            return response
                   ?? ServiceHelper.PopulateNullResponse<GetGlAccountNumbersByYardResponse>();
        }
        #endregion

        #endregion
    }
}
