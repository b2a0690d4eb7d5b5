/*
 * Configures and runs a purchase transfer of general ledger data into a delimited flat file (CSV
 * or text) whose columns come from a selectable template. The constructor asynchronously loads
 * fiscal periods and the Buy templates, sets up commands for picking an output folder and editing
 * a template, and reloads saved settings whenever OnComplete fires or the parameters raise a
 * template-changed alert. Transfer fills a queue of four async steps that RunNext runs strictly
 * one after another, because each step's handler gets RunNext as its continuation. The final step
 * turns the template fields and Parameters into FlatFileBuyArgs for the base Transfer. Parameters
 * are also serialized and stored per yard and template, and LoadParameters reads them back.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using Classes.Args;
    using Classes.Helpers;
    using Currency;
    using GeneralLedger;
    using GeneralLedger.Abstract;
    using FenlaRa.Client.Helpers;
    using FenlaRa.Client.Helpers.Extensions;
    using FenlaRa.GeneralLedger.Objects.Helpers;
    using FenlaRa.GeneralLedger.Objects;
    using FenlaRa.GeneralLedger.Objects.Args;
    using FenlaRa.GeneralLedger.Objects.Enumerations;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.Information;
    using Service.Contracts.BackOffice.Information.FlatFile;
    using Service.Contracts.BackOffice.Information.Shared;
    using Service.Contracts.BackOffice.RequestAndResponse;
    using Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
    using Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

    /// <summary>
    /// View model for the flat-file buy transfer screen; all settings live in the inherited
    /// Parameters object, which the commands, loaders and transfer steps read and write.
    /// </summary>
    public class FlatFileBuyViewModel : BuyBaseViewModel<FlatFileBuyParameters>
    {
        #region Private Constants

        private const string GENERAL_LEDGER_PARAMETERS_ID = "a26b0d61-1c9a-43c9-9726-e5cd9fd61a21";

        #endregion Private Constants

        #region Properties

        public FlatFileBuyLabels Labels { get; set; }

        /// <summary>
        /// Holds the pending steps of one transfer; it is rebuilt on every Transfer and drained by
        /// RunNext.
        /// </summary>
        public Queue<AsyncProcessInformation> LoadActionQueue { get; set; }

        public ViewAction GetFilePathCommand { get; set; }

        public ViewAction EditFlatFileTemplateCommand { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The two loaders only start service calls, so both collections may still be empty when
        /// the constructor returns; their results arrive later through the response handlers.
        /// </summary>
        public FlatFileBuyViewModel()
        {
            Labels = new FlatFileBuyLabels();
            LoadFiscalPeriodCollection();
            LoadFlatFileTemplateCollection();
            GetFilePathCommand = new ViewAction("", false,
                (a, o) =>
                {
                    GetFilePath();
                });

            EditFlatFileTemplateCommand = new ViewAction("Edit Flat File Template", false,
                (a, o) =>
                {
                    EditFlatFileTemplate();
                });

            // Reloads the stored settings for the currently selected template each time the base
            // signals completion.
            OnComplete += (sender, args) =>
            {
                LoadParameters();
            };

            // The file type choices are built from every value of the FileType enum.
            Parameters.FileTypeCollection = new ObservableCollection<EnumsForBinding<FileType>>(EnumSupport.GetEnumForBinding<FileType>());
            Parameters.Alert += Alert;
        }

        /// <summary>
        /// Only FlatFileTemplateChanged is handled; all other alert types are ignored.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            switch (alertEventArgs.AlertType)
            {
                case AlertType.FlatFileTemplateChanged:
                    {
                        // Both calls use the template id already in Parameters, so fields and
                        // saved settings are fetched for the newly chosen template.
                        LoadFlatFileTemplateFieldCollection(Parameters.FlatFileTemplateId);
                        LoadParameters();
                        break;
                    }
            }
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Fetches the field definitions of one template and stores them on the matching template
        /// model, or shows the service failure as an error status.
        /// </summary>
        private void LoadFlatFileTemplateFieldCollection(Guid flatFileTemplateId)
        {
            AsyncWorker.Execute(
                () => GetFlatFileTemplateFieldCollection(new GetFlatFileTemplateFieldCollectionRequest() { FlatFileTemplateId = flatFileTemplateId }),
                response =>
                {
                    if (response.Success)
                    {
                        SetFlatFileTemplateCollection(flatFileTemplateId, response.InformationCollection);
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// Replaces, rather than appends to, the field list of the template with the given id.
        /// </summary>
        private void SetFlatFileTemplateCollection(Guid flatFileTemplateId, IEnumerable<FlatFileTemplateFieldInformation> collection)
        {
            //  remove all existing objects
            var flatFileTemplate = Parameters.FlatFileTemplateCollection.FirstOrDefault(t => t.Id == flatFileTemplateId);
            // A template that is no longer in the collection is skipped, and the returned fields
            // are dropped.
            if (flatFileTemplate == null)
            {
                return;
            }

            flatFileTemplate.FlatFileTemplateFieldCollection.Clear();

            //  add returned items
            foreach (var info in collection)
            {
                var model = info.ConvertToType<FlatFileTemplateFieldInformation, FlatFileTemplateFieldModel>();
                flatFileTemplate.FlatFileTemplateFieldCollection.Add(model);
            }
        }

        /// <summary>
        /// A null service result is replaced by a populated null response, so callers can always
        /// read Success without checking for null.
        /// </summary>
        private static GetFlatFileTemplateFieldCollectionResponse GetFlatFileTemplateFieldCollection(GetFlatFileTemplateFieldCollectionRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService, GetFlatFileTemplateFieldCollectionResponse>(service => service.GetFlatFileTemplateFieldCollection(request))
                ?? ServiceHelper.PopulateNullResponse<GetFlatFileTemplateFieldCollectionResponse>();

            return response;
        }

        /// <summary>
        /// Opens the template editor for the selected template and reloads its fields once that
        /// view closes, so a transfer uses the edited definitions.
        /// </summary>
        private void EditFlatFileTemplate()
        {
            // Without a valid template id, a status message is shown and no view is opened.
            if (!Parameters.FlatFileTemplateId.IsValid())
            {
                StatusMessageHelper.Show("No Flat File Template selected.", ApplicationStatus.Stopping, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                return;
            }

            var eventSinks = new ViewResultEventSinks
            {
                ViewClosed = (sender, args) =>
                {
                    LoadFlatFileTemplateFieldCollection(Parameters.FlatFileTemplateId);
                }
            };

            // The anonymous object passes the template id as the route value id.
            Controller.Action("GeneralLedger", "EditFlatFileTemplate", new { id = Parameters.FlatFileTemplateId }, eventSinks);
        }

        /// <summary>
        /// Fixes the step order: voided checks, then transfer validity, then the general ledger
        /// report, and last the flat file write. Each step pairs a function that returns a response
        /// with a handler for that response.
        /// </summary>
        public void BuildLoadActionQueue()
        {
            LoadActionQueue = new Queue<AsyncProcessInformation>();
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetVoidedChecksAfterTransfer, HandleVoidedChecksAfterTransfer));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(IsBuyTransferValid, HandleIsBuyTransferValid));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetGeneralLedgerReport, HandleGeneralLedgerReportResponse));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(FlatFileTransfer, HandleTransferComplete));
        }

        /// <summary>
        /// Runs the next queued step. The chain continues only if a handler calls the RunNext
        /// callback it is given, so a failed response or a handler exception ends the run and
        /// leaves the remaining steps in the queue.
        /// </summary>
        public void RunNext()
        {
            // An empty queue is the normal end of the chain.
            if (!LoadActionQueue.Any())
            {
                return;
            }

            var queuedItem = LoadActionQueue.Dequeue();
            AsyncWorker.Execute(() =>
            {
                // IsLoading is set inside the work delegate and cleared after handling, whether
                // the step succeeded or failed.
                IsLoading = true;
                return queuedItem.AsyncAction();
            },
            response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    try
                    {
                        // The handler receives RunNext so it can decide whether to start the
                        // following step.
                        queuedItem.OnCompleteActionWithCallback(response, RunNext);
                    }
                    catch (Exception ex)
                    {
                        StatusMessageHelper.Show(ex.Message, ApplicationStatus.Error,
                           System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                }
                IsLoading = false;
            }, this, ModelStatus.Busy);
        }

        /// <summary>
        /// Leaves an empty output file when there is nothing to transfer. For example, FilePath
        /// "C:\Out", FileName "gl" and FileType Csv give "C:\Out\gl.csv". A FileName of "gl.txt"
        /// stays as it is even with Csv, because any ".csv" or ".txt" anywhere in the path stops
        /// the extension from being added.
        /// </summary>
        public override void NoDataFoundCompletetion()
        {
            try
            {
                var fileExtension = Parameters.FileType == FileType.Csv ? ".csv" : ".txt";
                var path = $"{Parameters.FilePath}\\{Parameters.FileName}";
                if (!path.ToLower().Contains(".csv") && !path.ToLower().Contains(".txt"))
                {
                    path = $"{path}{fileExtension}";
                }

                // Delete removes any earlier contents, and Create followed by Dispose leaves a
                // zero-length file with no open handle.
                File.Delete(path);
                File.Create(path).Dispose();
            }
            catch (Exception ex)
            {
                // Any failure, including a missing folder, is reported as a status error and
                // logged instead of being thrown.
                StatusHandler(this, new StatusArgs() { Status = "Could Not Delete file.", ApplicationStatus = ApplicationStatus.Error });
                LoggingMediator.Log(ex.Message, LogEventType.Error);
            }
        }

        /// <summary>
        /// The queue must exist before RunNext, and the group objects are cleared so that no data
        /// from an earlier run reaches the file.
        /// </summary>
        public override void Transfer()
        {
            BuildLoadActionQueue();
            GeneralLedgerGroupObjects.Clear();
            SetAccountNumbers();
            SetDefaultAccountNumbers();
            RunNext();

            // The settings are saved under the yard and the template id as soon as the first step
            // has been started, whatever the outcome of the chain.
            UpdateAccountingParameter(new UpdateAccountingParameterRequest()
            {
                YardId = YardOptions.YardId,
                ReferenceId = Parameters.FlatFileTemplateId,
                Value = Parameters.XmlSerialize()
            });
        }

        /// <summary>
        /// Sets FilePath only when the user confirms the folder dialog; cancelling keeps the
        /// previous path.
        /// </summary>
        private void GetFilePath()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Parameters.FilePath = dialog.SelectedPath;
        }

        /// <summary>
        /// Last queued step; it writes the file from whatever GeneralLedgerGroupObjects holds once
        /// the earlier steps have run.
        /// </summary>
        public GeneralLedgerResponseObject FlatFileTransfer()
        {
            try
            {
                StatusHandler(this, new StatusArgs() { Status = "Transferring data.", ApplicationStatus = ApplicationStatus.Busy });
                var args = GetFlatFileArgs(GeneralLedgerGroupObjects);
                var response = Transfer(args);
                return response;
            }
            catch (Exception ex)
            {
                // Exceptions, such as a missing template, become a failed response, so RunNext
                // shows the message rather than crashing.
                return new GeneralLedgerResponseObject() { Success = false, FailureInformation = ex.Message };
            }
        }

        /// <summary>
        /// Builds the transfer arguments from the selected template and Parameters. A template with
        /// no loaded fields produces an empty column list, because the template list is fetched
        /// without fields and fields are filled only by LoadFlatFileTemplateFieldCollection.
        /// </summary>
        private FlatFileBuyArgs GetFlatFileArgs(IEnumerable<GeneralLedgerGroupObject> items)
        {
            var template = Parameters.FlatFileTemplateCollection.FirstOrDefault(t => t.Id == Parameters.FlatFileTemplateId);
            if (template == null)
            {
                throw new Exception("Template must be selected.");
            }

            var fileItems = new List<CellInformation>();
            // One CellInformation per template field, in the field collection's current order and
            // marked as a Buy file.
            foreach (var item in template.FlatFileTemplateFieldCollection)
            {
                var cellInfo = new CellInformation()
                {
                    DefaultFieldType = (FenlaRa.GeneralLedger.Objects.Enumerations.FieldType)item.DefaultValueType,
                    DefaultValue = item.DefaultValue,
                    Expression = item.Expression,
                    FlatFileType = FlatFileType.Buy,
                    Format = item.Format,
                    Header = item.Header,
                    IsAmount = item.IsAmount,
                    IsDoubleEntryAccountPlaceHolder = item.IsDoubleEntryAccountPlaceHolder,
                    IsExpressionUsed = item.IsExpressionUsed,
                    IsFlatFileArgsValue = item.IsFlatFileArgsValue,
                    IsFormatUsed = item.IsFormatUsed,
                    IsStaticValueUsed = item.IsStaticValueUsed,
                    PropertyName = item.PropertyName,
                    Sequence = item.Sequence,
                    StaticValue = item.StaticValue
                };

                fileItems.Add(cellInfo);
            }

            // An unmatched fiscal period becomes an empty string in the arguments.
            var fiscalPeriod = GetFiscalPeriod();
            // Account codes are trimmed, and accounts that are not set become empty strings; the
            // run date is the local time when the arguments are built.
            var args = new FlatFileBuyArgs
            {
                RunDate = DateTime.Now,
                StartDate = Parameters.StartDate,
                EndDate = Parameters.EndDate,
                RefNumber = Parameters.ReferenceNumber,
                FiscalYear = Parameters.FiscalYear,
                FiscalPeriod = fiscalPeriod,
                ExchangeGainLossCode = GetAccountCodeValue(Parameters.DefaultExchangeRateGainLossAccountNumber),
                AccountsPayableAccountCode = GetAccountCodeValue(Parameters.AccountsPayableAccountNumber),
                CashAccountCode = GetAccountCodeValue(Parameters.CashAccountNumber),
                WriteOffAccountCode = GetAccountCodeValue(Parameters.WriteOffAccountNumber),
                EzCashAccountCode = GetAccountCodeValue(Parameters.EzCashAccountNumber),
                TransferGroupObjects = items.ToList(),
                FilePath = Parameters.FilePath,
                FileName = Parameters.FileName,
                FileType = Parameters.FileType,
                IncludeHeaders = Parameters.IncludeHeaders,
                IsDoubleEntry = Parameters.IsDoubleEntry,
                Delimiter = Parameters.Delimiter,
                GeneralLedgerFileName = GetDllLocation(),
                CommandName = "PurchaseTransferCommand",
                Log = XmlHelper.CreateXml("Log"),
                FileItemCollection = fileItems
            };

            return args;
        }

        /// <summary>
        /// Looks up the selected fiscal period by FiscalPeriodUdlvId and returns its report
        /// description, or an empty string if none matches or the list has not loaded.
        /// </summary>
        private string GetFiscalPeriod()
        {
            var fiscalPeriod = Parameters.FiscalPeriodCollection
                .FirstOrDefault(p => p.Id == Parameters.FiscalPeriodUdlvId);

            return fiscalPeriod == null ? string.Empty : fiscalPeriod.ReportDescription;
        }

        /// <summary>
        /// A null account returns an empty string; otherwise surrounding whitespace is removed from
        /// the code value.
        /// </summary>
        private static string GetAccountCodeValue(GlAccountNumberInformation info)
        {
            if (info == null)
            {
                return string.Empty;
            }

            return info.CodeValue.Trim();
        }

        /// <summary>
        /// Reads the settings stored for this yard and the current template and copies them field
        /// by field onto Parameters. The template and fiscal period collections are left in place,
        /// since only scalar settings are copied.
        /// </summary>
        public override void LoadParameters()
        {
            AsyncWorker.Execute(() => GetAccountingParameter(new GetAccountingParameterRequest()
            {
                YardId = YardOptions.YardId,
                ReferenceId = Parameters.FlatFileTemplateId
            }),
            response =>
            {
                // On a failed call the error is shown and the current Parameters stay as they are.
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    return;
                }

                // No stored value or an empty one means nothing has been saved yet, so the
                // defaults stay in effect.
                if (response.HasValue && !string.IsNullOrEmpty(response.Value))
                {
                    var tempParameters = response.Value.XmlDeserialize<FlatFileBuyParameters>();
                    Parameters.ReferenceNumber = tempParameters.ReferenceNumber;
                    Parameters.YardId = tempParameters.YardId;
                    Parameters.FilePath = tempParameters.FilePath;
                    Parameters.FileName = tempParameters.FileName;
                    Parameters.FileType = tempParameters.FileType;
                    Parameters.IsDoubleEntry = tempParameters.IsDoubleEntry;
                    Parameters.Delimiter = tempParameters.Delimiter;
                    Parameters.PostPurchasesBy = tempParameters.PostPurchasesBy;
                    Parameters.PostPurchasesTo = tempParameters.PostPurchasesTo;
                    Parameters.FiscalPeriodUdlvId = tempParameters.FiscalPeriodUdlvId;
                    Parameters.FiscalYear = tempParameters.FiscalYear;
                    Parameters.FiscalYear = tempParameters.FiscalYear;
                    Parameters.IncludeHeaders = tempParameters.IncludeHeaders;
                    Parameters.FlatFileTemplateId = tempParameters.FlatFileTemplateId;
                    Parameters.ChecksOnly = tempParameters.ChecksOnly;

                    // The saved currency is applied only if it exists in the current currency
                    // list; otherwise the selection does not change.
                    var selected = CurrencyCollection.FirstOrDefault(c => c.Id == tempParameters.CurrencyId);
                    if (selected != null)
                    {
                        SelectedCurrency = selected;
                    }
                }
            });
        }

        /// <summary>
        /// Stores the serialized settings; a null service result becomes a populated null response.
        /// </summary>
        private static UpdateAccountingParameterResponse UpdateAccountingParameter(UpdateAccountingParameterRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService, UpdateAccountingParameterResponse>(service => service.UpdateAccountingParameter(request))
                ?? ServiceHelper.PopulateNullResponse<UpdateAccountingParameterResponse>();

            return response;
        }

        /// <summary>
        /// Fetches the stored settings; a null service result becomes a populated null response.
        /// </summary>
        private static GetAccountingParameterResponse GetAccountingParameter(GetAccountingParameterRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService, GetAccountingParameterResponse>(service => service.GetAccountingParameter(request))
                ?? ServiceHelper.PopulateNullResponse<GetAccountingParameterResponse>();

            return response;
        }

        /// <summary>
        /// Fiscal periods are sorted by report description and replace the whole collection on
        /// Parameters.
        /// </summary>
        private void LoadFiscalPeriodCollection()
        {
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest()
            {
                UserDefined = UserDefinedType.FiscalPeriod
            }),
            response =>
            {
                if (response.Success)
                {
                    Parameters.FiscalPeriodCollection =
                       response.UserDefinedListValues.
                           OrderBy(v => v.ReportDescription).ConvertToObservableType<UserDefinedListValueQuickInformation,
                               UserDefinedComboListViewModel>();
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            });
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService, GetUserDefinedListValuesQuickInformationResponse>(service => service.GetUserDefinedListValuesQuickInformation(request))
                ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();

            return response;
        }

        /// <summary>
        /// Requests only Buy templates, without their fields, to keep the list small; fields are
        /// loaded later for the selected template.
        /// </summary>
        private void LoadFlatFileTemplateCollection()
        {
            AsyncWorker.Execute(
                () => GetFlatFileTemplateCollection(new GetFlatFileTemplateCollectionRequest() { IncludeFields = false, FlatFileType = FlatFileType.Buy }),
                response =>
                {
                    if (response.Success)
                    {
                        SetFlatFileTemplateCollection(response.InformationCollection);
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// Appends templates in name order and selects the first. For example, templates "Beta" and
        /// "Alpha" are added as Alpha, then Beta, and Alpha's id becomes FlatFileTemplateId.
        /// </summary>
        private void SetFlatFileTemplateCollection(IEnumerable<FlatFileTemplateInformation> collection)
        {
            foreach (var info in collection.OrderBy(o => o.Name))
            {
                var model = info.ConvertToType<FlatFileTemplateInformation, FlatFileTemplateModel>();
                Parameters.FlatFileTemplateCollection.Add(model);
            }

            // With no templates returned, FlatFileTemplateId keeps its previous value.
            if (Parameters.FlatFileTemplateCollection.Any())
            {
                Parameters.FlatFileTemplateId = Parameters.FlatFileTemplateCollection.First().Id;
            }
        }

        /// <summary>
        /// Fetches the template list; a null service result becomes a populated null response.
        /// </summary>
        private static GetFlatFileTemplateCollectionResponse GetFlatFileTemplateCollection(GetFlatFileTemplateCollectionRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService, GetFlatFileTemplateCollectionResponse>(service => service.GetFlatFileTemplateCollection(request))
                ?? ServiceHelper.PopulateNullResponse<GetFlatFileTemplateCollectionResponse>();

            return response;
        }

        #endregion Private Methods
    }
}
