/*
 * Drives a purchase general-ledger transfer for one yard and currency. It loads the yard's account
 * numbers, vendors and last transfer log, then validates the parameters, fetches report rows,
 * groups them, executes a transfer command and records which rows were transferred. The shared
 * state is the Parameters object of type T, plus the account, vendor, report and group collections
 * that the asynchronous loads and the response handlers fill in. A yard change arrives through the
 * Parameters Alert event and a currency change through HandleCurrencyChange, and both reload data
 * keyed on yard and currency. Transfer steps come in pairs: a Get or Is method produces a service
 * response, and the matching Handle method checks it, throws on failure and invokes a callback to
 * move on. After a successful Transfer, HandleTransferComplete saves a log, and FinalizeTransfer
 * uses that log's id to mark the report rows group by group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Windows.Threading;
using System.Xml.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard.Models;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Commands;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    /// <summary>
    /// Base view model for calculating and transfering purchase information.
    /// </summary>
    /// <typeparam name="T">Parameter object.</typeparam>
    public abstract class BuyBaseViewModel<T> : CurrencyBaseViewModel, IBuyViewModel<T> where T : BuyParametersBase
    {
        /// <summary>
        /// Backing field for IsLoading; only the property setter raises the change notification, so
        /// writes should go through IsLoading.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Occurs on complete.
        /// </summary>
        public EventHandler OnComplete;

        /// <summary>
        /// Backing field for GeneralLedgerVendorModels; SetGeneralLedgerVendors replaces it
        /// wholesale after each vendor load for the selected yard.
        /// </summary>
        private List<GeneralLedgerVendorModel> _generalLedgerVendorModels;

        /// <summary>
        /// Gets or sets the parameter object.
        /// </summary>
        /// <value>
        /// The parameter object.
        /// </value>
        public T Parameters { get; set; }

        /// <summary>
        /// Gets or sets the account number collection.
        /// </summary>
        /// <value>
        /// The account number collection.
        /// </value>
        public List<GlAccountNumberInformation> GlAccountNumberCollection { get; set; }

        /// <summary>
        /// Gets or sets the vendor collection.
        /// </summary>
        /// <value>
        /// The vendor collection.
        /// </value>
        public List<GeneralLedgerVendorModel> GeneralLedgerVendorModels
        {
            get { return _generalLedgerVendorModels; }
            set
            {
                _generalLedgerVendorModels = value;
                // There is no equality check, so the notification fires on every assignment, even
                // of the same list, and bindings always re-read it.
                NotifyChanged("GeneralLedgerVendorModels");
            }
        }

        /// <summary>
        /// Gets or sets the general ledger group object collection.
        /// </summary>
        /// <value>
        /// The general ledger group object collection.
        /// </value>
        public List<GeneralLedgerGroupObject> GeneralLedgerGroupObjects { get; set; }

        /// <summary>
        /// Gets or sets the report data.
        /// </summary>
        /// <value>
        /// The report data.
        /// </value>
        public List<GlPurchasesAndPaymentsReportInformation> ReportData { get; set; }

        /// <summary>
        /// Gets or sets the post purchases by collection.
        /// </summary>
        /// <value>
        /// The post purchases by collection.
        /// </value>
        public ObservableCollection<EnumsForBinding<GlPostPurchasesBy>> PostPurchasesByCollection { get; set; }

        /// <summary>
        /// Gets or sets the post purchases to collection.
        /// </summary>
        /// <value>
        /// The post purchases to collection.
        /// </value>
        public ObservableCollection<EnumsForBinding<GlPostPurchasesTo>> PostPurchasesToCollection { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuyBaseViewModel{T}"/> class.
        /// </summary>
        protected BuyBaseViewModel()
        {
            // Activator.CreateInstance<T> needs T to have a public parameterless constructor; the
            // type constraint does not demand one, so a missing constructor only fails at runtime.
            // Nothing in this class assigns Parameters again.
            Parameters = Activator.CreateInstance<T>();
            // Routes every alert the parameters raise, such as a yard change, into Alert for the
            // lifetime of this object.
            Parameters.Alert += Alert;
            // Runs after Parameters exists, although InitializeBuyBase only builds the collections
            // and does not touch Parameters.
            InitializeBuyBase();
        }

        /// <summary>
        /// Loads the parameters.
        /// </summary>
        public abstract void LoadParameters();

        /// <summary>
        /// Noes the data found completetion.
        /// </summary>
        public abstract void NoDataFoundCompletetion();

        /// <summary>
        /// Gets or sets a value indicating whether [are parameters loaded].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [are parameters loaded]; otherwise, <c>false</c>.
        /// </value>
        public bool AreParametersLoaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Does the transfer.
        /// </summary>
        public abstract void Transfer();

        /// <summary>
        /// Initializes the buy base.
        /// </summary>
        private void InitializeBuyBase()
        {
            // Starts empty, so GetAccountNumber and GetDefaultAccountNumber return null rather
            // than throw before the first yard load completes.
            GlAccountNumberCollection = new List<GlAccountNumberInformation>();
            GeneralLedgerGroupObjects = new List<GeneralLedgerGroupObject>();
            // Both enum-binding collections are built once from the enum values and never rebuilt
            // here.
            PostPurchasesByCollection = new ObservableCollection<EnumsForBinding<GlPostPurchasesBy>>(EnumSupport.GetEnumForBinding<GlPostPurchasesBy>());
            PostPurchasesToCollection = new ObservableCollection<EnumsForBinding<GlPostPurchasesTo>>(EnumSupport.GetEnumForBinding<GlPostPurchasesTo>());
        }

        /// <summary>
        /// Alerts the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Alert(object sender, AlertEventArgs e)
        {
            // Alert types without a case here are ignored.
            switch (e.AlertType)
            {
                case AlertType.SelectedYardChanged:
                    {
                        // A yard change starts three independent asynchronous loads. They can
                        // complete in any order, and each writes only its own state: account
                        // numbers, vendors, or last log data.
                        GetAccountNumbers(Parameters.YardId);
                        LoadVendors(Parameters.YardId);
                        // Reads Parameters.YardId and the selected currency at call time, and does
                        // nothing while no currency is selected.
                        LoadLastestLogInformation();
                    }
                    break;
                case AlertType.InvalidateActionsRequired:
                    InvalidateAllActions();
                    break;
            }
        }

        /// <summary>
        /// Handles the currency change.
        /// </summary>
        /// <param name="currency">The currency.</param>
        public override void HandleCurrencyChange(CurrencyModel currency)
        {
            // A null currency leaves the currency id, vendor and log data unchanged.
            if (currency == null)
                return;

            // Set before LoadParameters runs below, so a subclass reading Parameters.CurrencyId
            // there gets this value.
            Parameters.CurrencyId = currency.Id;

            // Re-picks the vendor name for the selected currency; with no vendors loaded yet it
            // only clears Parameters.Vendor.
            SetGeneralLedgerVendor();

            // Guid.Empty means no yard has been chosen yet, so there is nothing to look up; the
            // yard-change alert loads the log later.
            if (Parameters.YardId != Guid.Empty)
                LoadLastestLogInformation();

            // LoadParameters runs only on the first non-null currency change; the flag stops later
            // currency switches from reloading the subclass's parameters.
            if (!AreParametersLoaded)
            {
                LoadParameters();
                AreParametersLoaded = true;
            }
        }

        /// <summary>
        /// Gets the general ledger report.
        /// </summary>
        /// <returns></returns>
        public GetGeneralLedgerReportResponse GetGeneralLedgerReport()
        {
            // Runs synchronously: the busy status is pushed through the dispatcher first, then the
            // generator's response is returned directly to the caller.
            StatusHandler(this, new StatusArgs { Status = "Collecting data.", ApplicationStatus = ApplicationStatus.Busy});
            // The report filters come from GetRequestParameters, so they reflect Parameters at the
            // moment of this call.
            var generator = new GeneralLedgerBuyGenerator(new ReportArgs { ReportParameterInformationList = GetRequestParameters() });
            return generator.GetReportInformation();
        }

        /// <summary>
        /// Handles the general ledger report response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="callBack">The call back.</param>
        /// <exception cref="System.Exception">
        /// Retrieving the general ledger report returned an invalid response
        /// or
        /// </exception>
        public void HandleGeneralLedgerReportResponse(BaseResponse response, Action callBack)
        {
            // A null response or one of another type becomes the generic invalid-response
            // exception.
            var typedResponse = response as GetGeneralLedgerReportResponse;

            if (typedResponse == null)
                throw new Exception("Retrieving the general ledger report returned an invalid response");

            // A service failure surfaces as an exception carrying the service's
            // FailureInformation, and ReportData keeps its previous value.
            if (!typedResponse.Success)
                throw new Exception(typedResponse.FailureInformation);

            // Kept on the instance because HandleTransferComplete later passes these same rows to
            // FinalizeTransfer, and MarkInvalidPurchaseTransferData filters them by GlType.
            ReportData = typedResponse.ReportData;

            var generator = new BuyGroupGenerator<T>(Parameters);

            // Eight groups are built from the same rows. GetPurchases runs twice, once with false
            // and once with true, and each of the last six calls takes one payment kind. The whole
            // list is replaced, never appended to.
            GeneralLedgerGroupObjects = new List<GeneralLedgerGroupObject>
                                            {
                                                generator.GetPurchases(ReportData, false, Parameters.PostPurchasesBy),
                                                generator.GetPurchases(ReportData, true, Parameters.PostPurchasesBy),
                                                generator.GetCash(ReportData),
                                                generator.GetEzCash(ReportData),
                                                generator.GetWriteOffs(ReportData),
                                                generator.GetChecks(ReportData),
                                                generator.GetCreditCard(ReportData),
                                                generator.GetPaymentMethodDeductions(ReportData)
                                            };

            // Flattening every group's items gives one collection across all groups, which both
            // emptiness checks below use.
            var objectCollection = GeneralLedgerGroupObjects.SelectMany(o => o.Items).ToList();

            // Rows came back but no group produced any item. The purchase and adjustment rows are
            // then marked in the background, and execution still falls through to the no-data
            // exception below.
            if (ReportData.Any() && !objectCollection.Any())
            {
                MarkInvalidPurchaseTransferData();
            }

            // NoDataFoundCompletetion lets the subclass react before the exception is thrown; the
            // callback is then never invoked.
            if (!objectCollection.Any())
            {
                NoDataFoundCompletetion();
                throw new Exception("No data found for the given time period.");
            }

            // The callback is optional here, unlike in HandleIsBuyTransferValid.
            if (callBack != null)
                callBack.Invoke();
        }

        /// <summary>
        /// Marks the invalid purchase transfer data.
        /// </summary>
        private void MarkInvalidPurchaseTransferData()
        {
            // GlType is stored as an int, so each filter compares it against the enum value cast
            // to int.
            var purchaseCollection = ReportData.Where(d => d.GlType == (int)GlTransferItemType.Purchase).ToList();
            var purchaseAdjustmentCollection = ReportData.Where(d => d.GlType == (int)GlTransferItemType.PurchaseAdjustment).ToList();

            // With neither purchase nor adjustment rows there is nothing to mark, so no log is
            // saved.
            if (!purchaseCollection.Any() && !purchaseAdjustmentCollection.Any()) return;

            // A log entry is saved first, with an empty Log element as its summary, and its
            // returned Id links the marked rows to that log. The two marking calls start only
            // after the save succeeds, and they run independently of each other.
            AsyncWorker.Execute(() => BuyBaseViewModel<T>.SaveGeneralLedgerTransferLog(new SaveGeneralLedgerTransferLogRequest {YardId = Parameters.YardId, ReferenceNumber = Parameters.ReferenceNumber, TransferSummary = "<Log/>"  }), response =>
                                                           {
                                                               // If saving the log fails, no rows are marked and
                                                               // nothing is logged or shown.
                                                               if (!response.Success) return;

                                                               LoggingMediator.Log("New General Ledger log entry made for invalid items.", LogEventType.Message);

                                                               if (purchaseCollection.Any())
                                                               {
                                                                   AsyncWorker.Execute(() => BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = purchaseCollection, GlTransferType = GlTransferItemType.Purchase, GeneralLedgerTransferId = response.Id }), r2 => LoggingMediator.Log("Purchase items marked as transferred.", LogEventType.Message));
                                                               }

                                                               if (purchaseAdjustmentCollection.Any())
                                                               {
                                                                   AsyncWorker.Execute(() => BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = purchaseAdjustmentCollection, GlTransferType = GlTransferItemType.PurchaseAdjustment, GeneralLedgerTransferId = response.Id }), r2 => LoggingMediator.Log("Purchase Adjustment items marked as transferred.", LogEventType.Message));
                                                               }
                                                           });
        }

        /// <summary>
        /// Determines whether [is buy transfer valid].
        /// </summary>
        public IsBuyTransferValidResponse IsBuyTransferValid()
        {
            // The busy status appears before validation, even when validation then fails.
            StatusHandler(this, new StatusArgs { Status = "Validating transfer.", ApplicationStatus = ApplicationStatus.Busy });
            // Validate checks the parameters object itself; its first failing result supplies the
            // returned FailureInformation.
            var validation = Parameters.Validate();

            if (!validation.IsValid)
            {
                var invalid = validation.Results.FirstOrDefault();

                // If validation fails but reports no results, execution falls through to the check
                // below.
                if (invalid != null)
                    return new IsBuyTransferValidResponse { Success = false, IsValid = false, FailureInformation = invalid.ErrorMessage };
            }

            // ChecksOnly skips the service check and reports valid at once. Otherwise only
            // StartDate, yard and currency go into the request, and EndDate is not sent.
            return Parameters.ChecksOnly
                       ? new IsBuyTransferValidResponse { IsValid = true, Success = true }
                       : BuyBaseViewModel<T>.IsBuyTransferValid(new IsBuyTransferValidRequest { StartDate = Parameters.StartDate, YardId = Parameters.YardId, CurrencyId = Parameters.CurrencyId });
        }

        /// <summary>
        /// Handles the is buy transfer valid.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="callBack">The call back.</param>
        /// <exception cref="System.Exception">
        /// Is buy transfer valid response is null.
        /// or
        /// or
        /// </exception>
        public void HandleIsBuyTransferValid(BaseResponse response, Action callBack)
        {
            // A null or mistyped response throws instead of proceeding.
            var isValidResponse = response as IsBuyTransferValidResponse;

            if (isValidResponse == null)
                throw new Exception("Is buy transfer valid response is null.");

            if (!isValidResponse.Success)
                throw new Exception(isValidResponse.FailureInformation);

            if (isValidResponse.Success)
            {
                // callBack is invoked without a null check, so callers must pass one. When IsValid
                // is false, the service's DateCollection is shown to the user, and the callback
                // runs only if they confirm and the status update succeeds.
                if (isValidResponse.IsValid)
                    callBack.Invoke();
                else
                    RequestTransferStatusUpdate(isValidResponse.DateCollection, callBack);
            }
        }

        /// <summary>
        /// Requests the transfer status update.
        /// </summary>
        /// <param name="dateCollection">The date collection.</param>
        /// <param name="callBack">The call back.</param>
        private void RequestTransferStatusUpdate(IEnumerable<DateTime> dateCollection, Action callBack)
        {
            var dateBuilder = new StringBuilder();

            // Writes one line per date in the current culture's long date pattern; an empty
            // collection leaves the list blank, but the prompt is still shown.
            foreach (var date in dateCollection)
            {
                dateBuilder.AppendFormat("{0:D}{1}", date, Environment.NewLine);
            }

            // Only Yes continues. Any other result shows a cancelled status and drops the
            // callback, so the transfer stops there.
            MessageBoxHelper.ShowWarning(String.Format("Non-transferred items exist on these days:{0}{0}{1}{0}Would you like to mark these items as transferred?", Environment.NewLine, dateBuilder), "Non-transfered Items", MessageBoxButtons.YesNoCancel, m =>
            {
                if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    // GeneralLedgerId is a fresh Guid on each request and is not tied to any saved
                    // transfer log, unlike the ids used in FinalizeTransfer. The update runs on a
                    // worker, and its result is handled in the continuation.
                    AsyncWorker.Execute(() => BuyBaseViewModel<T>.SetBuyTransferStatusByDateRange(new SetBuyTransferStatusByDateRangeRequest { StartDate = Parameters.StartDate, YardId = Parameters.YardId, GeneralLedgerId = Guid.NewGuid(), CurrencyId = Parameters.CurrencyId }), response =>
                                                                                                                                                                        {
                                                                                                                                                                            // Only a successful status update resumes the
                                                                                                                                                                            // transfer through callBack; a failure shows the
                                                                                                                                                                            // service's message instead.
                                                                                                                                                                            if (response.Success)
                                                                                                                                                                                callBack.Invoke();
                                                                                                                                                                            else
                                                                                                                                                                                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Alert, DispatcherPriority.ApplicationIdle);
                                                                                                                                                                        });
                }
                else
                    StatusMessageHelper.Show("Transfer cancelled.", ApplicationStatus.Complete, DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Transfers the specified GL accounts.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public virtual GeneralLedgerResponseObject Transfer(ArgsBase args)
        {
            // If no command matches the arguments, this fresh object is returned with nothing set
            // on it by this method.
            var result = new GeneralLedgerResponseObject();

            // The parser chooses, from every available command, the one that matches args; the
            // selection logic lives in CommandParser.
            ICommand command = new CommandParser(GetCommands.AllAvailable()).ParseCommand(args);

            if (command != null)
            {
                try
                {
                    // args.Log and args.TransferGroupObjects are read only after Execute returns.
                    // HandleTransferComplete later saves the log, and FinalizeTransfer walks the
                    // groups.
                    command.Execute();
                    result.Success = true;
                    result.TransferLog = args.Log;
                    // ToList builds a new list, so later additions to or removals from args'
                    // sequence do not change this result's list.
                    result.TransferGroupObjects = args.TransferGroupObjects.ToList();
                }
                catch (Exception exception)
                {
                    // Exceptions from Execute are folded into the result rather than thrown;
                    // HandleTransferComplete then turns Success false back into an exception.
                    result.FailureInformation = exception.Message;
                    result.Success = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Handles the transfer complete.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="callBack">The call back.</param>
        /// <exception cref="System.Exception">
        /// Transferring data resulted in an invalid response.
        /// or
        /// </exception>
        public void HandleTransferComplete(BaseResponse response, Action callBack)
        {
            // Only GeneralLedgerResponseObject results, as produced by Transfer, are accepted.
            var transferResponse = response as GeneralLedgerResponseObject;

            if (transferResponse == null)
                throw new Exception("Transferring data resulted in an invalid response.");

            if (!transferResponse.Success)
                throw new Exception(transferResponse.FailureInformation);

            // The log must be saved before rows are marked, because its returned Id is the
            // transfer id stamped on every marked row, and TransferLog's string form becomes the
            // stored summary. If saving fails, finalizing, the callback and OnComplete are all
            // skipped.
            AsyncWorker.Execute(() => BuyBaseViewModel<T>.SaveGeneralLedgerTransferLog(new SaveGeneralLedgerTransferLogRequest { YardId = Parameters.YardId, ReferenceNumber = Parameters.ReferenceNumber, TransferSummary = transferResponse.TransferLog.ToString() }), r =>
                                                           {
                                                               if (r.Success)
                                                               {
                                                                   // Finalizing runs off the UI thread. Only a true
                                                                   // result shows "Transfer Complete." and fires the
                                                                   // callbacks.
                                                                   AsyncWorker.Execute(() => FinalizeTransfer(r.Id, ReportData, transferResponse), r4 =>
                                                                                                                                                          {
                                                                                                                                                              if (!r4)
                                                                                                                                                              {
                                                                                                                                                                  StatusMessageHelper.Show("Transfer failed while marking items as transferred.", ApplicationStatus.Alert, DispatcherPriority.ApplicationIdle);
                                                                                                                                                                  return;
                                                                                                                                                              }
                                                                                                                                                              StatusMessageHelper.Show("Transfer Complete.",
                                                                                                                                                                   ApplicationStatus.Busy,
                                                                                                                                                                   DispatcherPriority.ApplicationIdle);
                                                                                                                                                              if (callBack != null)
                                                                                                                                                              {
                                                                                                                                                                  callBack.Invoke();
                                                                                                                                                              }
                                                                                                                                                              
                                                                                                                                                              if (OnComplete != null) 
                                                                                                                                                                  OnComplete(this, new EventArgs());
                                                                                                                                                          }, this);
                                                               }
                                                           });
        }

        /// <summary>
        /// Completes the specified document.
        /// </summary>
        /// <param name="doc">The document.</param>
        public virtual void Complete(XDocument doc)
        {
        }

        /// <summary>
        /// Finalizes the transfer.
        /// </summary>
        /// <param name="glId">The gl id.</param>
        /// <param name="data">The data.</param>
        /// <param name="response">The transfer response.</param>
        /// <returns></returns>
        private bool FinalizeTransfer(Guid glId, List<GlPurchasesAndPaymentsReportInformation> data, GeneralLedgerResponseObject response)
        {
            try
            {
                // The groups come from the executed command's result, not from
                // GeneralLedgerGroupObjects, and rows are matched to them by GlType.
                foreach (var item in response.TransferGroupObjects)
                {
                    switch (item.Type)
                    {
                        // Each case filters rows into a new list, so removals made by the Complete
                        // methods never change ReportData itself. Group types without a case here
                        // mark nothing.
                        case GeneralledgerObjectType.Purchase:
                            var purchases = data.Where(d => d.GlType == (int)GlTransferItemType.Purchase).ToList();
                            // The false and true flags choose the Purchase or PurchaseAdjustment
                            // transfer type used when the rows are marked.
                            CompletePurchaseTransfer(glId, purchases, item, false);
                            break;
                        case GeneralledgerObjectType.Adjustment:
                            var adjustments = data.Where(d => d.GlType == (int)GlTransferItemType.PurchaseAdjustment).ToList();
                            CompletePurchaseTransfer(glId, adjustments, item, true);
                            break;
                        case GeneralledgerObjectType.Cash:
                            var cash = data.Where(d => d.GlType == (int)GlTransferItemType.CashPayment).ToList();
                            // Cash, write-off, EZ cash and credit card groups share
                            // CompleteObjectTransfer, typed by the payment class each item must
                            // convert to.
                            CompleteObjectTransfer<CashPayment>(glId, cash, item, GlTransferItemType.CashPayment);
                            break;
                        case GeneralledgerObjectType.WriteOff:
                            var writeOff = data.Where(d => d.GlType == (int)GlTransferItemType.WriteOff).ToList();
                            CompleteObjectTransfer<WriteOffPayment>(glId, writeOff, item, GlTransferItemType.WriteOff);
                            break;
                        case GeneralledgerObjectType.Check:
                            var checks = data.Where(d => d.GlType == (int)GlTransferItemType.CheckPayment).ToList();
                            // Checks are matched row by row on check number rather than marked as
                            // a whole group.
                            CompleteCheckTransfer(glId, checks, item);
                            break;
                        case GeneralledgerObjectType.EzCash:
                            var ezCash = data.Where(d => d.GlType == (int)GlTransferItemType.EZCash).ToList();
                            CompleteObjectTransfer<EzCashPayment>(glId, ezCash, item, GlTransferItemType.EZCash);
                            break;
                        case GeneralledgerObjectType.CreditCard:
                            var creditCard = data.Where(d => d.GlType == (int)GlTransferItemType.CreditCard).ToList();
                            CompleteObjectTransfer<CreditCardPayment>(glId, creditCard, item, GlTransferItemType.CreditCard);
                            break;
                    }
                }

                // True only when every group was processed without an exception.
                return true;
            }
            catch (Exception exception)
            {
                // Any exception, including an item cast failure, stops the remaining groups, is
                // logged as a plain message and yields false; groups handled before it keep their
                // marks.
                LoggingMediator.Log(exception.Message, LogEventType.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds the log.
        /// </summary>
        /// <param name="doc">The document.</param>
        public void AddLog(XDocument doc)
        {
        }

        /// <summary>
        /// Gets the dll location.
        /// </summary>
        /// <returns></returns>
        public string GetDllLocation()
        {
            // A synchronous service call on the caller's thread.
            var response = BuyBaseViewModel<T>.GetGeneralLedgerFileName(new GetGeneralLedgerFileNameRequest { YardId = Parameters.YardId });

            if (!response.Success)
            {
                // A failure is shown as an idle status rather than thrown, and the empty string
                // tells the caller no file name is available.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Idle, DispatcherPriority.ApplicationIdle);
                return String.Empty;
            }

            return response.FileName;
        }

        /// <summary>
        /// Gets the general ledger setting.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static GetGeneralLedgerFileNameResponse GetGeneralLedgerFileName(GetGeneralLedgerFileNameRequest request)
        {
            // Because of the as cast and ??, a null or mistyped result is replaced by
            // PopulateNullResponse's response, so callers check Success rather than null. Each
            // static service wrapper below follows the same pattern.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGeneralLedgerFileName(request)) as GetGeneralLedgerFileNameResponse ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerFileNameResponse>();
            return response;
        }

        /// <summary>
        /// Gets the account number.
        /// </summary>
        /// <param name="type">The type.</param>
        public GlAccountNumberInformation GetAccountNumber(GlAccountType type)
        {
            // Matches on both account type and the selected currency, and returns null when
            // nothing matches. For example, with Cash accounts for currencies A and B and A
            // selected, the A account is returned. SelectedCurrency must be non-null once the list
            // has entries.
            return GlAccountNumberCollection.FirstOrDefault(gl => gl.AccountType == type && gl.CurrencyId == SelectedCurrency.Id);
        }

        /// <summary>
        /// Gets the account numbers.
        /// </summary>
        /// <param name="yardId">The yard id.</param>
        private void GetAccountNumbers(Guid yardId)
        {
            // Runs on a worker, so until it completes, lookups use the previous yard's accounts or
            // the empty initial list. On failure the old collection is kept.
            AsyncWorker.Execute(() => BuyBaseViewModel<T>.GetGlAccountNumbersByYard(new GetGlAccountNumbersByYardRequest { YardId = yardId }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        GlAccountNumberCollection = response.GlAccountNumberInformation;
                                    }
                                }, this);
        }

        /// <summary>
        /// Sets the account numbers.
        /// </summary>
        protected void SetAccountNumbers()
        {
            // Each lookup can yield null when the yard has no account of that type for the
            // selected currency. The values are assigned once, so a later account reload does not
            // change Parameters until this method runs again.
            Parameters.AccountsPayableAccountNumber = GetAccountNumber(GlAccountType.AccountsPayable);
            Parameters.CashAccountNumber = GetAccountNumber(GlAccountType.Cash);
            Parameters.WriteOffAccountNumber = GetAccountNumber(GlAccountType.WriteOff);
            Parameters.ExchangeRateGainLossAccountNumber = GetAccountNumber(GlAccountType.ExchangeGainLoss);
            Parameters.EzCashAccountNumber = GetAccountNumber(GlAccountType.EZCash);
            Parameters.SalesTaxAccountNumber = GetAccountNumber(GlAccountType.SalesTax);
            Parameters.PaymentMethodDeductionAccountNumber = GetAccountNumber(GlAccountType.PaymentMethodDeduction);
            Parameters.CreditCardAccountNumber = GetAccountNumber(GlAccountType.CreditCard);
        }

        /// <summary>
        /// Gets the request parameters.
        /// </summary>
        /// <returns></returns>
        private List<ReportParameterInformation> GetRequestParameters()
        {
            // Both dates carry Sequence 0 and differ only by control type; currency, yard and
            // checks-only follow with sequences 3, 2 and 4.
            var list = new List<ReportParameterInformation>()
                           {
                               new ReportParameterInformation {ParameterName = "StartDate", Caption = "Begin Date", ParameterType = ReportParameterControlTypes.DateTimePicker, DefaultValue = "", IsOptional = false, Sequence = 0, IsFilter = true, DateValue = Parameters.StartDate},
                               new ReportParameterInformation {ParameterName = "EndDate", Caption = "End Date", ParameterType = ReportParameterControlTypes.DateTimePicker2, DefaultValue = "", IsOptional = false, Sequence = 0, IsFilter = true, DateValue = Parameters.EndDate},
                               new ReportParameterInformation {ParameterName = "Currency", Caption = "Currency", ParameterType = ReportParameterControlTypes.Currency, DefaultValue = "", IsOptional = false, Sequence = 3, IsFilter = true, GuidValue = Parameters.CurrencyId }
                           };

            // The yard goes in as an option holding Parameters.YardId rather than through
            // GuidValue, as the currency does.
            var yardInformation = new ReportParameterInformation { ParameterName = "Yard", Caption = "Pick Yard", ParameterType = ReportParameterControlTypes.YardPicker, DefaultValue = "", IsOptional = false, Sequence = 2, IsFilter = true };
            yardInformation.ReportParameterOptions.Add(new ReportParameterOptionInformation { GuidValue = Parameters.YardId });

            list.Add(yardInformation);

            // ChecksOnly is sent as a checkbox filter carrying its current boolean value.
            list.Add(new ReportParameterInformation { ParameterName = "ChecksOnly", Caption = "ChecksOnly", ParameterType = ReportParameterControlTypes.CheckBox, DefaultValue = "", IsOptional = false, Sequence = 4, IsFilter = true, BoolValue = Parameters.ChecksOnly });

            return list;
        }

        /// <summary>
        /// Gets the voided checks after transfer.
        /// </summary>
        protected GetVoidedChecksAfterTransferResponse GetVoidedChecksAfterTransfer()
        {
            // Synchronous, like GetGeneralLedgerReport; the start date, end date and yard bound
            // which voided checks come back.
            StatusHandler(this, new StatusArgs { Status = "Checking for voided checks.", ApplicationStatus = ApplicationStatus.Busy });
            return BuyBaseViewModel<T>.GetVoidedChecksAfterTransfer(new GetVoidedChecksAfterTransferRequest { StartDate = Parameters.StartDate, EndDate = Parameters.EndDate, YardId = Parameters.YardId });
        }

        /// <summary>
        /// Handles the voided checks after transfer.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.Exception">
        /// Get voided checks after transfer response is null.
        /// or
        /// or
        /// </exception>
        protected void HandleVoidedChecksAfterTransfer(BaseResponse response, Action callback)
        {
            // A null or mistyped response throws instead of proceeding.
            var voidResponse = response as GetVoidedChecksAfterTransferResponse;

            if (voidResponse == null)
                throw new Exception("Get voided checks after transfer response is null.");

            if (!voidResponse.Success)
                throw new Exception(voidResponse.FailureInformation);

            // Each voided check is listed and, in the same loop, marked as transferred through a
            // separate synchronous call whose response is ignored.
            if (voidResponse.AccountPayableCheckInformations.Any())
            {
                const string message = "The following voided checks have already been transferred:\r\n{0}\r\n\r\nIf using Quickbooks you must manually remove these entries.";
                var checkCollection = new StringBuilder();

                foreach (var check in voidResponse.AccountPayableCheckInformations)
                {
                    checkCollection.AppendFormat("{0}, ", check.CheckNumber);
                    SetVoidedCheckTransferStatus(check);
                }

                if (checkCollection.Length > 0)
                {
                    // Trims the trailing separator: checks 101 and 102 give "101, 102, ", and
                    // removing two characters leaves "101, 102".
                    checkCollection.Length -= 2;
                }

                // The callback travels as the message's OnComplete, so the flow continues only
                // after the user closes the warning. Without a running WPF application,
                // MessageHandler shows nothing and the callback never runs.
                MessageHandler(this, new MessageArgs { Caption = "Voided Checks", Message = String.Format(message, checkCollection), OnComplete = callback });
            }
            else
            {
                // With no voided checks the callback runs straight away, and a null callback is
                // allowed.
                if (callback != null)
                    callback.Invoke();
            }
        }

        /// <summary>
        /// Sets the voided check transfer status.
        /// </summary>
        /// <param name="check">The check.</param>
        private void SetVoidedCheckTransferStatus(AccountPayableCheckInformation check)
        {
            // set voided check as transferred
            BuyBaseViewModel<T>.SetGeneralLedgerItemTransferDate(new SetGeneralLedgerItemTransferDateRequest
                                                  {
                                                      GlTransferItemInformation = new GlTransferItemInformation
                                                      {
                                                          Date = DateTime.Now,
                                                          Id = check.AccountsPayableCashierId,
                                                          GlTransferItemType = GlTransferCategory.Void,
                                                          GeneralLedgerTransferId = null
                                                      }
                                                  });
        }

        /// <summary>
        /// Sets the general ledger vendors.
        /// </summary>
        /// <param name="vendors">The vendors.</param>
        private void SetGeneralLedgerVendors(IEnumerable<GeneralLedgerVendorInformation> vendors)
        {
            // An empty vendor list only shows a status text looked up through
            // Helper.GetTextOptionsText, and execution continues into the conversion below.
            if (vendors == null || !vendors.Any())
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.GeneralLegderNoVendorsConfigured), ApplicationStatus.Complete, DispatcherPriority.ApplicationIdle);
            }

            // ConvertListType turns the service information objects into models. The setter
            // notifies the view, and then the vendor for the selected currency is re-picked.
            GeneralLedgerVendorModels = vendors.ConvertListType<GeneralLedgerVendorInformation, GeneralLedgerVendorModel>();
            SetGeneralLedgerVendor();
        }

        /// <summary>
        /// Loads the vendors.
        /// </summary>
        /// <param name="yardId">The yard id.</param>
        private void LoadVendors(Guid yardId)
        {
            // A failed load is ignored, and the previous vendor list stays in place.
            AsyncWorker.Execute(() => BuyBaseViewModel<T>.GetGeneralLedgerVendors(new GetGeneralLedgerVendorsRequest { YardId = yardId }), response =>
                                                           {
                                                               if (response.Success)
                                                               {
                                                                   SetGeneralLedgerVendors(response.GeneralLedgerVendors);
                                                               }
                                                           });
        }

        /// <summary>
        /// Sets the general ledger vendor.
        /// </summary>
        private void SetGeneralLedgerVendor()
        {
            // Cleared first, so a currency without a matching vendor never keeps the previous
            // currency's vendor name.
            Parameters.Vendor = String.Empty;

            if(GeneralLedgerVendorModels == null || SelectedCurrency == null)
                return;

            // The first vendor whose currency matches wins; any other vendors for that currency
            // are ignored.
            var selectedVendor = GeneralLedgerVendorModels.FirstOrDefault(v => v.CurrencyId == SelectedCurrency.Id);

            if(selectedVendor != null)
                Parameters.Vendor = selectedVendor.Name;
        }

        /// <summary>
        /// Sets the default account numbers.
        /// </summary>
        protected void SetDefaultAccountNumbers()
        {
            // Unlike SetAccountNumbers, this looks up by the yard's currency from YardOptions
            // rather than the selected currency.
            Parameters.DefaultExchangeRateGainLossAccountNumber = GetDefaultAccountNumber(GlAccountType.ExchangeGainLoss);
        }

        /// <summary>
        /// Gets the default account number.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private GlAccountNumberInformation GetDefaultAccountNumber(GlAccountType type)
        {
            // Returns null when the yard currency has no account of this type.
            return GlAccountNumberCollection.FirstOrDefault(gl => gl.AccountType == type && gl.CurrencyId == YardOptions.CurrencyId);
        }

        /// <summary>
        /// Gets the gl account numbers by yard.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetGlAccountNumbersByYardResponse GetGlAccountNumbersByYard(GetGlAccountNumbersByYardRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGlAccountNumbersByYard(request)) as GetGlAccountNumbersByYardResponse ?? ServiceHelper.PopulateNullResponse<GetGlAccountNumbersByYardResponse>();
            return response;
        }

        /// <summary>
        /// Gets the voided checks after transfer.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetVoidedChecksAfterTransferResponse GetVoidedChecksAfterTransfer(GetVoidedChecksAfterTransferRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVoidedChecksAfterTransfer(request)) as GetVoidedChecksAfterTransferResponse ?? ServiceHelper.PopulateNullResponse<GetVoidedChecksAfterTransferResponse>();
            return response;
        }

        /// <summary>
        /// Determines whether [is buy transfer valid] [the specified request].
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        /// 	<c>true</c> if [is buy transfer valid] [the specified request]; otherwise, <c>false</c>.
        /// </returns>
        private static IsBuyTransferValidResponse IsBuyTransferValid(IsBuyTransferValidRequest request)
        {
            // Reached only when ChecksOnly is false.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.IsBuyTransferValid(request)) as IsBuyTransferValidResponse ?? ServiceHelper.PopulateNullResponse<IsBuyTransferValidResponse>();
            return response;
        }

        /// <summary>
        /// Saves the general ledger transfer log.
        /// </summary>
        /// <param name="request">The request.</param>
        private static SaveGeneralLedgerTransferLogResponse SaveGeneralLedgerTransferLog(SaveGeneralLedgerTransferLogRequest request)
        {
            // Used both after a real transfer and when marking rows that produced no items; the
            // response Id becomes the transfer id of the rows marked afterwards.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveGeneralLedgerTransferLog(request)) as SaveGeneralLedgerTransferLogResponse ?? ServiceHelper.PopulateNullResponse<SaveGeneralLedgerTransferLogResponse>();
            return response;
        }

        /// <summary>
        /// Sets the buy transfer status by date range.
        /// </summary>
        /// <param name="request">The request.</param>
        private static SetBuyTransferStatusByDateRangeResponse SetBuyTransferStatusByDateRange(SetBuyTransferStatusByDateRangeRequest request)
        {
            // Called only after the user answers Yes at the untransferred-items prompt.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetBuyTransferStatusByDateRange(request)) as SetBuyTransferStatusByDateRangeResponse ?? ServiceHelper.PopulateNullResponse<SetBuyTransferStatusByDateRangeResponse>();
            return response;
        }

        /// <summary>
        /// Sets the general ledger item transfer date.
        /// </summary>
        /// <param name="request">The request.</param>
        private static SetGeneralLedgerItemTransferDateResponse SetGeneralLedgerItemTransferDate(SetGeneralLedgerItemTransferDateRequest request)
        {
            // Used only for voided checks, with one call per check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetGeneralLedgerItemTransferDate(request)) as SetGeneralLedgerItemTransferDateResponse ?? ServiceHelper.PopulateNullResponse<SetGeneralLedgerItemTransferDateResponse>();
            return response;
        }

        /// <summary>
        /// Sets the general ledger transfer date.
        /// </summary>
        /// <param name="request">The request.</param>
        private static SetGeneralLedgerTransferDateResponse SetGeneralLedgerTransferDate(SetGeneralLedgerTransferDateRequest request)
        {
            // Shared by every marking path; each call carries a row list, a transfer type and the
            // log id.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetGeneralLedgerTransferDate(request)) as SetGeneralLedgerTransferDateResponse ?? ServiceHelper.PopulateNullResponse<SetGeneralLedgerTransferDateResponse>();
            return response;
        }

        /// <summary>
        /// Gets the general ledger vendor.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetGeneralLedgerVendorsResponse GetGeneralLedgerVendors(GetGeneralLedgerVendorsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGeneralLedgerVendors(request)) as GetGeneralLedgerVendorsResponse ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerVendorsResponse>();
            return response;
        }

        /// <summary>
        /// Gets the last general ledger transfer log.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetLastGeneralLedgerTransferLogResponse GetLastGeneralLedgerTransferLog(GetLastGeneralLedgerTransferLogRequest request)
        {
            // Keyed by both yard and currency, so a change of either triggers a reload here.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLastGeneralLedgerTransferLog(request)) as GetLastGeneralLedgerTransferLogResponse ?? ServiceHelper.PopulateNullResponse<GetLastGeneralLedgerTransferLogResponse>();
            return response;
        }

        /// <summary>
        /// Loads the lastest information.
        /// </summary>
        private void LoadLastestLogInformation()
        {
            // The yard id and currency id are captured before the asynchronous call. Without a
            // selected currency nothing is loaded; a later currency change loads it.
            var yardId = Parameters.YardId;

            if (SelectedCurrency == null)
                return;

            var currencyId = SelectedCurrency.Id;

            AsyncWorker.Execute(() => BuyBaseViewModel<T>.GetLastGeneralLedgerTransferLog(new GetLastGeneralLedgerTransferLogRequest { YardId = yardId, CurrencyId = currencyId}), response =>
                                                           {
                                                               // A failed call leaves the previously shown last
                                                               // date and reference number in place.
                                                               if (response.Success)
                                                               {
                                                                   if (response.GeneralLedgerTransferLogInformation != null)
                                                                   {
                                                                       Parameters.LastTransferDate = response.GeneralLedgerTransferLogInformation.Date;
                                                                       Parameters.LastReferenceNumber = response.GeneralLedgerTransferLogInformation.ReferenceNumber;
                                                                   }
                                                                   else
                                                                   {
                                                                       // When no log exists yet for this yard and currency,
                                                                       // both values are cleared, so values from an earlier
                                                                       // selection are not kept.
                                                                       Parameters.LastTransferDate = null;
                                                                       Parameters.LastReferenceNumber = String.Empty;
                                                                   }
                                                               }
                                                           });
        }

        /// <summary>
        /// Completes the check transfer.
        /// </summary>
        /// <param name="glId">The gl id.</param>
        /// <param name="checkData">The check data.</param>
        /// <param name="glTransferObject">The gl transfer object.</param>
        private void CompleteCheckTransfer(Guid glId, List<GlPurchasesAndPaymentsReportInformation> checkData, GeneralLedgerGroupObject glTransferObject)
        {
            foreach (var item in glTransferObject.Items)
            {
                // Each item is cast to CheckPayment. Any other type throws InvalidCastException,
                // which FinalizeTransfer catches and turns into false.
                var checkItem = (CheckPayment)item;

                if (checkItem.Success)
                {
                    var filteredItems = new List<GlPurchasesAndPaymentsReportInformation>();
                    // All rows sharing this check number are marked together in one synchronous
                    // call.
                    filteredItems.AddRange(checkData.Where(items => items.CheckNumber == checkItem.CheckNumber).ToList());

                    BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = filteredItems, GlTransferType = GlTransferItemType.CheckPayment, GeneralLedgerTransferId = glId });
                }
                else
                {
                    // A failed check is reported, its rows are left unmarked, and the loop moves
                    // on to the next check.
                    var argument = new MessageArgs {Message = string.Format("Failed to transfer check number '{0}'.\r\nAmount: '{1}'\r\nAccount: '{2}'\r\nError: '{3}'\r\n\r\nPlease check configuration and run again.", checkItem.CheckNumber, checkItem.Amount, checkItem.GlAccountCode, checkItem.FailureInformation), Caption = "Error" };
                    MessageHandler(this, argument);
                }
            }
        }

        /// <summary>
        /// Completes the purchase transfer.
        /// </summary>
        /// <param name="glId">The gl id.</param>
        /// <param name="purchaseCollection">The purchase collection.</param>
        /// <param name="glTransferObject">The gl transfer object.</param>
        /// <param name="isAdjustment">if set to <c>true</c> [is adjustment].</param>
        private void CompletePurchaseTransfer(Guid glId, List<GlPurchasesAndPaymentsReportInformation> purchaseCollection, GeneralLedgerGroupObject glTransferObject, Boolean isAdjustment)
        {
            foreach (var item in glTransferObject.Items)
            {
                // The cast to PurchaseObject throws for any other item type, which ends
                // FinalizeTransfer with false.
                var purchaseItem = (PurchaseObject)item;
                var filteredItems = new List<GlPurchasesAndPaymentsReportInformation>();

                // The grouping decides which row field must equal purchaseItem.Item: FullItem uses
                // InventoryGeneralLedgerIdCode, PriceItem uses InventoryGlCogsThirdPartyCodeValue,
                // and WeightItem uses InventoryGlPurchasesThirdPartyCodeValue. Any other grouping
                // matches no rows.
                switch (purchaseItem.TransferObjectGrouping)
                {
                    case GeneralLedgerObjectGrouping.FullItem:
                        filteredItems.AddRange(purchaseCollection.Where(items => items.InventoryGeneralLedgerIdCode == purchaseItem.Item).ToList());
                        break;
                    case GeneralLedgerObjectGrouping.PriceItem:
                        filteredItems.AddRange(purchaseCollection.Where(items => items.InventoryGlCogsThirdPartyCodeValue == purchaseItem.Item).ToList());
                        break;
                    case GeneralLedgerObjectGrouping.WeightItem:
                        filteredItems.AddRange(purchaseCollection.Where(items => items.InventoryGlPurchasesThirdPartyCodeValue == purchaseItem.Item).ToList());
                        break;
                }

                // Matched rows are removed whether the item succeeded or failed, so each row is
                // claimed only by the first item that matches it and is left out of the leftovers
                // marked after the loop.
                foreach (var itemToDelete in filteredItems)
                {
                    purchaseCollection.Remove(itemToDelete);
                }

                if (purchaseItem.Success)
                {
                    // Only a successful item's rows are marked, with the transfer type chosen by
                    // isAdjustment.
                    BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = filteredItems, GlTransferType = isAdjustment ? GlTransferItemType.PurchaseAdjustment : GlTransferItemType.Purchase, GeneralLedgerTransferId = glId });
                }
                else
                {
                    // A failed item's rows stay unmarked. The message goes through MessageHandler,
                    // which waits on the dispatcher before the loop continues.
                    MessageHandler(this, new MessageArgs { Message = string.Format("Failed to transfer purchase item '{0}'.\r\nAmount: '{1}'\r\nError: '{2}'\r\n\r\nIf item is part of a split commodity either a manual entry must be made into Quickbooks or\r\nthe bill must be removed from FenlaRa and Quickbooks then transfer must be run again.\r\nPlease check configuration.", purchaseItem.Item, purchaseItem.Amount, purchaseItem.FailureInformation), Caption = "Error" });
                }
            }

            // Rows that no item claimed are marked in one more call, with the same type and log
            // id. Example: for rows A, B and C, item X succeeds matching A and item Y fails
            // matching B; A is marked in the loop, B stays unmarked, and C is marked here.
            BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = purchaseCollection, GlTransferType = isAdjustment ? GlTransferItemType.PurchaseAdjustment : GlTransferItemType.Purchase, GeneralLedgerTransferId = glId });
        }

        /// <summary>
        /// Completes the object transfer.
        /// </summary>
        /// <param name="glId">The gl id.</param>
        /// <param name="data">The data.</param>
        /// <param name="glTransferObject">The gl transfer object.</param>
        /// <param name="type">The type.</param>
        private void CompleteObjectTransfer<TK>(Guid glId, List<GlPurchasesAndPaymentsReportInformation> data, GeneralLedgerGroupObject glTransferObject, GlTransferItemType type) where TK : GeneralLedgerObjectBase
        {
            foreach (var item in glTransferObject.Items)
            {
                // Convert.ChangeType throws InvalidCastException when the item cannot be converted
                // to TK, which ends FinalizeTransfer with false.
                var result = Convert.ChangeType(item, typeof (TK));

                // Success, Amount and FailureInformation are read through dynamic, so they are
                // bound at runtime against the item's actual type.
                if (((dynamic) result).Success)
                {
                    var filteredItems = new List<GlPurchasesAndPaymentsReportInformation>();
                    // A successful item marks every row of this type, not a subset: with two
                    // successful items, the full row list is sent twice, each time as a new copy.
                    filteredItems.AddRange(data);

                    BuyBaseViewModel<T>.SetGeneralLedgerTransferDate(new SetGeneralLedgerTransferDateRequest { GlPurchasesAndPaymentsReportInformation = filteredItems, GlTransferType = type, GeneralLedgerTransferId = glId });
                }
                else
                {
                    var argument = new MessageArgs();
                    // The Type shown in the message is the runtime class name of the failing item.
                    argument.Message = string.Format("Failed to set transfer dates.{0}Amount: '{1}'{0}Error: '{2}'{0}Type: '{3}'{0}{0}Please check configuration and run again.", Environment.NewLine, ((dynamic) result).Amount, ((dynamic) result).FailureInformation, ((dynamic) result).GetType().Name);
                    argument.Caption = "Error";
                    MessageHandler(this, argument);
                }
            }
        }

        /// <summary>
        /// Shows the specified message on the UI thread.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="messageArgs">The message arguments.</param>
        protected void MessageHandler(object sender, MessageArgs messageArgs)
        {
            // Without a running WPF application nothing is shown and OnComplete never runs, so any
            // callback attached to the message is dropped.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                // Exceptions while dispatching or showing the message are swallowed, so they never
                // reach the transfer flow.
                try
                {
                    // The message box's result callback invokes OnComplete after the user
                    // dismisses the warning.
                    Action showMessage = () => MessageBoxHelper.ShowWarning(messageArgs.Message, messageArgs.Caption, MessageBoxButtons.OK, m =>
                    {
                        if (messageArgs.OnComplete != null)
                            messageArgs.OnComplete.Invoke();
                    });

                    // Dispatcher.Invoke is synchronous, so the calling thread waits until the UI
                    // thread has run the delegate at ApplicationIdle priority.
                    System.Windows.Application.Current.Dispatcher.Invoke(showMessage, DispatcherPriority.ApplicationIdle);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows the specified status on the UI thread.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="statusArgs">The status arguments.</param>
        protected void StatusHandler(object sender, StatusArgs statusArgs)
        {
            // Uses the same application check and exception swallowing as MessageHandler; without
            // an application the status is simply not shown.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher != null)
            {
                try
                {
                    Action showStatus = () => StatusMessageHelper.Show(statusArgs.Status, statusArgs.ApplicationStatus, DispatcherPriority.ApplicationIdle);

                    // Blocks the caller until the status is set on the UI thread, so a busy status
                    // is already visible when a following synchronous call starts.
                    System.Windows.Application.Current.Dispatcher.Invoke(showStatus, DispatcherPriority.ApplicationIdle);
                }
                catch
                {
                }
            }
        }
    }
}
