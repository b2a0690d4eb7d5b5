/*
 * Sets up the options, label text and workflow for sending purchase data to a QuickBooks general
 * ledger. QuickBooksBuyParameters adds QuickBooks options to the inherited buy settings and raises
 * change notifications so bound views refresh. QuickBooksBuyViewModel.Transfer fills a queue of
 * four async steps and starts them through RunNext. Each step's completion handler gets RunNext as
 * its callback, so the handler decides whether the chain goes on. The settings are stored as XML
 * under a fixed identifier, and LoadParameters copies them back onto the current Parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.Client.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels
{
    /// <summary>
    /// The whole object is XML-serialized when settings are saved and deserialized when they are
    /// loaded.
    /// </summary>
    public class QuickBooksBuyParameters : BuyParametersBase
    {
        private string _classCode;
        private bool _areTaxesPostedToSeparateAccount;
        public QuickBooksBuyParameters()
        {
            // Starts empty rather than null, so a class code that was never set still reaches
            // QuickbookArgs as a string.
            ClassCode = String.Empty;
        }

        public string ClassCode
        {
            get { return _classCode; }
            set
            {
                _classCode = value;
                // The name passed must match the property name exactly, or bound controls will not
                // refresh.
                NotifyChanged("ClassCode");
            }
        }

        public bool AreTaxesPostedToSeparateAccount
        {
            get { return _areTaxesPostedToSeparateAccount; }
            set
            {
                _areTaxesPostedToSeparateAccount = value;
                NotifyChanged("AreTaxesPostedToSeparateAccount");
            }
        }
    }

    /// <summary>
    /// Each label is looked up again on every get, not cached.
    /// </summary>
    public class QuickBooksBuyLabels : ViewModel
    {
        public string ReferenceNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.QuickbooksReferenceNumber); }
        }

        public string ClassCodeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.QuickbooksClassCode); }
        }

        public string AreTaxesPostedToSeparateAccountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.QuickbooksTaxAccountPostings); }
        }

        public string LastReferenceNumberLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.QuickbooksLastReferenceNumber);
            }
        }
    }

    public class QuickBooksBuyViewModel : BuyBaseViewModel<QuickBooksBuyParameters>
    {
        /// <summary>
        /// Used as ReferenceId both when saving and when loading, so the two calls address the same
        /// stored settings for a yard.
        /// </summary>
        const string QUICKBOOKSBUYIDENTIFIER = "898f5e2c-aa49-43ad-b89f-da46874e6c6f";
        public QuickBooksBuyLabels Labels { get; set; }
        /// <summary>
        /// Rebuilt from scratch by BuildLoadActionQueue on every Transfer, so steps left over from
        /// an earlier run are discarded.
        /// </summary>
        public Queue<AsyncProcessInformation> LoadActionQueue { get; set; }

        public override void NoDataFoundCompletetion() { }

        public QuickBooksBuyViewModel()
        {
            Labels = new QuickBooksBuyLabels();
        }

        /// <summary>
        /// RunNext dequeues the steps in this order: voided checks, validation, report, then the
        /// QuickBooks transfer itself.
        /// </summary>
        public void BuildLoadActionQueue()
        {
            LoadActionQueue = new Queue<AsyncProcessInformation>();
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetVoidedChecksAfterTransfer, HandleVoidedChecksAfterTransfer));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(IsBuyTransferValid, HandleIsBuyTransferValid));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetGeneralLedgerReport, HandleGeneralLedgerReportResponse));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(QuickbooksTransfer, HandleTransferComplete));
        }

        public void RunNext()
        {
            // An empty queue ends the chain quietly, which is what happens when the last handler
            // calls back.
            if (!LoadActionQueue.Any()) { return; }
            var queuedItem = LoadActionQueue.Dequeue();

            // The first lambda does the step's work and returns its response; the second handles
            // that response on completion.
            AsyncWorker.Execute(() =>
            {
                IsLoading = true;
                return queuedItem.AsyncAction();
            },
            (BaseResponse response) =>
            {
                // On failure the step's handler is never called, so it never receives RunNext and
                // the remaining queued steps do not run.
                if (!response.Success) { StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure); }
                else
                {
                    try
                    {
                        // The handler gets RunNext as its callback and chooses whether to advance;
                        // a step with no handler ends the chain here.
                        if (queuedItem.OnCompleteActionWithCallback != null) { queuedItem.OnCompleteActionWithCallback(response, RunNext); }
                    }
                    catch (Exception ex) { StatusMessageHelper.Show(ex.Message, ApplicationStatus.Failure); }
                }
                // Reached after success, failure or a caught handler exception alike.
                IsLoading = false;
            },
            this);
        }

        /// <summary>
        /// The queue is rebuilt and the group list cleared before the first step runs, so the steps
        /// start from an empty GeneralLedgerGroupObjects.
        /// </summary>
        public override void Transfer()
        {
            BuildLoadActionQueue();
            GeneralLedgerGroupObjects.Clear();
            SetAccountNumbers();
            SetDefaultAccountNumbers();
            RunNext();

            // The settings are saved here whether or not the queued steps succeed. The save's
            // response is not checked.
            UpdateAccountingParameter(new UpdateAccountingParameterRequest { YardId = YardOptions.YardId, ReferenceId = Guid.Parse(QUICKBOOKSBUYIDENTIFIER), Value = SerializationHelper.XmlSerialize(Parameters) });
        }

        public GeneralLedgerResponseObject QuickbooksTransfer()
        {
            StatusHandler(this, new StatusArgs { Status = "Transferring data.", ApplicationStatus = ApplicationStatus.Busy });
            // Uses whatever GeneralLedgerGroupObjects holds once the earlier queued steps have
            // run.
            var args = GetQuickBooksArgs(GeneralLedgerGroupObjects);
            return Transfer(args);
        }

        /// <summary>
        /// Turns account-number selections into trimmed code strings and enum choices into flags.
        /// For example, PostPurchasesTo set to Inventory gives IsPostPurchasesToInventory true and
        /// IsPostPurchasesToCogs false. Any other value leaves both flags false.
        /// IsTransferIndividualChecks is always true, and each call creates a new "Log" XML
        /// document.
        /// </summary>
        private QuickbookArgs GetQuickBooksArgs(List<GeneralLedgerGroupObject> items)
        {
            var args = new QuickbookArgs
            {
                TransferGroupObjects = items,
                GeneralLedgerFileName = GetDllLocation(),
                DefaultExchangeGainOrLossCode = GetAccountCodeValue(Parameters.DefaultExchangeRateGainLossAccountNumber),
                AccountsPayableAccountCode = GetAccountCodeValue(Parameters.AccountsPayableAccountNumber),
                SalesTaxAccountCode = GetAccountCodeValue(Parameters.SalesTaxAccountNumber),
                CashAccountCode = GetAccountCodeValue(Parameters.CashAccountNumber),
                PaymentMethodDeductionCode = GetAccountCodeValue(Parameters.PaymentMethodDeductionAccountNumber),
                WriteOffAccountCode = GetAccountCodeValue(Parameters.WriteOffAccountNumber),
                EzCashAccountCode = GetAccountCodeValue(Parameters.EzCashAccountNumber),
                CreditCardAccountCode = GetAccountCodeValue(Parameters.CreditCardAccountNumber),
                ClassCode = Parameters.ClassCode,
                ReferenceNumber = Parameters.ReferenceNumber,
                CommandName = "PurchaseTransferCommand",
                StartDate = Parameters.StartDate,
                EndDate = Parameters.EndDate,
                IsByItem = Parameters.PostPurchasesBy == GlPostPurchasesBy.Inventory_Item,
                IsPostPurchasesToCogs = Parameters.PostPurchasesTo == GlPostPurchasesTo.Cost_of_Goods_Sold,
                IsPostPurchasesToInventory = Parameters.PostPurchasesTo == GlPostPurchasesTo.Inventory,
                IsTransferIndividualChecks = true,
                Log = XmlHelper.CreateXml("Log"),
                IsMultiCurrency = IsMultiCurrency,
                AreTaxesPostedToSeparateAccount = Parameters.AreTaxesPostedToSeparateAccount
            };

            return args;
        }

        /// <summary>
        /// An unselected account gives an empty code; otherwise surrounding spaces are removed, so
        /// " 4000 " becomes "4000".
        /// </summary>
        static string GetAccountCodeValue(GlAccountNumberInformation info)
        {
            if (info == null) { return string.Empty; }
            return info.CodeValue.Trim();
        }

        /// <summary>
        /// Only six fields and the currency are copied onto the existing Parameters object; other
        /// stored values such as the start and end dates are not taken from the saved XML.
        /// </summary>
        public override void LoadParameters()
        {
            AsyncWorker.Execute(() =>
            {
                return GetAccountingParameter(new GetAccountingParameterRequest { YardId = YardOptions.YardId, ReferenceId = Guid.Parse(QUICKBOOKSBUYIDENTIFIER)});
            },
            (GetAccountingParameterResponse response) =>
            {
                if (!response.Success) { StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure); return; }
                // A missing or empty stored value leaves the current parameters as they are.
                if (response.HasValue && !String.IsNullOrEmpty(response.Value))
                {
                    var tempParameters = SerializationHelper.XmlDeserialize<QuickBooksBuyParameters>(response.Value);
                    Parameters.ClassCode = tempParameters.ClassCode;
                    Parameters.ReferenceNumber = tempParameters.ReferenceNumber;
                    Parameters.YardId = tempParameters.YardId;
                    Parameters.PostPurchasesBy = tempParameters.PostPurchasesBy;
                    Parameters.PostPurchasesTo = tempParameters.PostPurchasesTo;
                    Parameters.AreTaxesPostedToSeparateAccount = tempParameters.AreTaxesPostedToSeparateAccount;

                    // Currency is matched by Id in CurrencyCollection; if no match is found,
                    // SelectedCurrency is left unchanged.
                    var selectedCurrency = CurrencyCollection.FirstOrDefault(c => c.Id == tempParameters.CurrencyId);
                    if(selectedCurrency != null) { SelectedCurrency = selectedCurrency; }
                }
            },
            null);
        }

        private static UpdateAccountingParameterResponse UpdateAccountingParameter(UpdateAccountingParameterRequest request)
        {
            // A null or differently typed result is replaced by
            // ServiceHelper.PopulateNullResponse, so the method does not return null.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateAccountingParameter(request)) as UpdateAccountingParameterResponse ??
                   ServiceHelper.PopulateNullResponse<UpdateAccountingParameterResponse>();
        }

        static GetAccountingParameterResponse GetAccountingParameter(GetAccountingParameterRequest request)
        {
            // Same fallback as the update call; LoadParameters checks Success on the result it
            // returns.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetAccountingParameter(request)) as GetAccountingParameterResponse ??
                   ServiceHelper.PopulateNullResponse<GetAccountingParameterResponse>();
        }
    }
}
