/*
 * Drives the flat-file invoice export screen. On construction it fills the file-type choices and
 * asynchronously loads the invoice templates with their fields. It selects the first template and
 * only then restores the saved settings, which are keyed by that template's id. Transfer fetches
 * invoices off the UI thread. With no invoices it recreates an empty output file; otherwise it
 * maps the selected template's fields to cells, saves the current settings under the template id
 * and passes the args to the base transfer. A template-save alert, or closing the template editor,
 * reloads the selected template's fields so later transfers use them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.Helpers.Extensions;
using System.Windows.Forms;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.InvoiceModels
{
    public class FlatFileInvoiceViewModel : InvoiceBaseViewModel<FlatFileInvoiceParameters>
    {
        private const string FLATFILEINVOICEIDENTIFIER = "D8B52DB6-AFB1-40B0-A1AE-7CBFB9715EA8";

        /// <summary>
        /// The loads run on the async worker; the saved settings are read once the template list
        /// has arrived, since they are keyed by the template id.
        /// </summary>
        public FlatFileInvoiceViewModel()
        {
            // The file-type list is filled before any load, so the saved FileType restored later
            // can be matched against it.
            Parameters.FileTypeCollection.AddRange(EnumSupport.GetEnumForBinding<FileType>());
            // Raises the change notification by name so bindings on the file-type list refresh
            // after the bulk add.
            Parameters.NotifyChanged("FileTypeCollection");
            // Template-save alerts raised on the parameters reach the Alert handler, which
            // refreshes fields and settings.
            Parameters.Alert += Alert;
            GetFilePathCommand = new ViewAction("", false, (a, o) => GetFilePath());
            EditFlatFileTemplateCommand = new ViewAction("Edit Flat File Template", false, (a, o) => EditFlatFileTemplate());
            // Must come after the setup above; its completion callback chains into LoadParameters
            // once a template id exists.
            LoadFlatFileTemplateCollection();
        }

        public ICommand EditFlatFileTemplateCommand { get; set; }

        /// <summary>
        /// Reads the settings stored for the current FlatFileTemplateId. A failed call shows an
        /// error, and missing or empty XML keeps the current values. Values are copied property by
        /// property onto the existing Parameters rather than replacing the object, so the template
        /// and file-type collections and the Alert subscription survive.
        /// </summary>
        private void LoadParameters()
        {
            AsyncWorker.Execute(() =>
            {
                return GetGenericProperties(new GetGenericPropertiesRequest
            {
                YardId = YardOptions.YardId,
                ReferenceId = Parameters.FlatFileTemplateId
            });
            }, response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                    return;
                }

                if (response.GenericPropertiesInformation != null && !string.IsNullOrEmpty(response.GenericPropertiesInformation.XmlString))
                {
                    var tempParameters = SerializationHelper.XmlDeserialize<FlatFileInvoiceParameters>(response.GenericPropertiesInformation.XmlString);
                    Parameters.CurrencyId = tempParameters.CurrencyId;
                    Parameters.FileName = tempParameters.FileName;
                    Parameters.FilePath = tempParameters.FilePath;
                    Parameters.IsDoubleEntry = tempParameters.IsDoubleEntry;
                    Parameters.FileType = tempParameters.FileType;
                    // Takes the stored template id, which is normally the same id the settings
                    // were requested with.
                    Parameters.FlatFileTemplateId = tempParameters.FlatFileTemplateId;
                    Parameters.Delimiter = tempParameters.Delimiter;
                    Parameters.IncludeHeaders = tempParameters.IncludeHeaders;
                        
                    var fileType = Parameters.FileTypeCollection.FirstOrDefault(p => p.ItemType == tempParameters.FileType);
                    if (fileType != null)
                    {
                        Parameters.FileType = fileType.ItemType;
                    }
                }
            });
        }

        /// <summary>
        /// Opens a WinForms folder picker; cancelling leaves FilePath unchanged.
        /// </summary>
        private void GetFilePath()
        {
            var select = new FolderBrowserDialog();
            var result = select.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }

            Parameters.FilePath = select.SelectedPath;
        }

        public ViewAction GetFilePathCommand { get; set; }

        /// <summary>
        /// Writes an empty output file when no invoices are found. The path is FilePath\FileName.
        /// The extension is appended only when the whole lower-cased path contains neither ".csv"
        /// nor ".txt". For example, FilePath "C:\Out", FileName "inv" and FileType 0 give
        /// "C:\Out\inv.csv", while FileName "inv.TXT" is kept as is.
        /// </summary>
        public override void NoDataFoundCompletetion()
        {
            try
            {
                var extension = Parameters.FileType == 0 ? ".csv" : ".txt";
                var flatFile = string.Format(@"{0}\{1}", Parameters.FilePath, Parameters.FileName);

                if (!(flatFile.ToLower().Contains(".csv") || flatFile.ToLower().Contains(".txt")))
                {
                    flatFile = string.Format("{0}{1}", flatFile, extension);
                }
                
                // Delete-then-create leaves an empty file; File.Delete does not throw when the
                // file is absent, and disposing the stream releases the handle at once.
                File.Delete(flatFile);
                File.Create(flatFile).Dispose();
            }
            catch(Exception ex)
            {
                StatusMessageHelper.Show("Could not create flat file.", ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                LoggingMediator.Log(ex.Message, LogEventType.Error);
            }
        }

        /// <summary>
        /// IsLoading is set inside the worker delegate, and the callback clears it itself on both
        /// early exits. An empty or null invoice list writes the empty file and warns.
        /// </summary>
        public override void Transfer()
        {
            AsyncWorker.Execute(() =>
                {
                    IsLoading = true;
                    return GetInvoices(false);

                }, items =>
                {
                    if (items == null || !items.Any())
                    {
                        IsLoading = false;
                        NoDataFoundCompletetion();
                        StatusMessageHelper.Show("No invoices found for this time period.", ApplicationStatus.Warning,
                            DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    FlatFileInvoiceArgs args;
                    // A missing template or null parameters throws in GetFlatFileArgs; the error
                    // is shown as a warning and nothing is saved or transferred.
                    try
                    {
                        args = GetFlatFileArgs(Parameters);
                    }
                    catch (Exception ex)
                    {
                        IsLoading = false;
                        StatusMessageHelper.Show(ex.Message, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                        return;
                    }
                    args.TransferGroupObjects = items;

                    // Settings are saved under the selected template id before the transfer runs,
                    // so the next LoadParameters for that template restores them; the save
                    // response is not checked.
                    SaveGenericProperties(new SaveGenericPropertiesRequest
                    {
                        YardId = YardOptions.YardId,
                        ReferenceId = Parameters.FlatFileTemplateId,
                        XmlString = SerializationHelper.XmlSerialize(Parameters)
                    });

                    Transfer(args);

                }, this);
        }

        /// <summary>
        /// Takes file settings from the argument, but looks the template up through the Parameters
        /// property. Each template field becomes one CellInformation, with FlatFileType fixed to
        /// Quickbooks and the field's DefaultValueType cast to the FieldType enum. Thrown
        /// exceptions are caught by Transfer.
        /// </summary>
        private FlatFileInvoiceArgs GetFlatFileArgs(FlatFileInvoiceParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentException("Invalid parameters provided.");
            }

            var template = Parameters.FlatFileTemplateCollection.FirstOrDefault(t => t.Id == Parameters.FlatFileTemplateId);
            if (template == null)
            {
                throw new Exception("Template must be selected.");
            }

            // Fields come from the template's field collection, which the initial template load
            // fills (IncludeFields is true); it is filled again by the field reload after a
            // template save or after the edit view closes.
            var fields = new List<CellInformation>();
            foreach (var field in template.FlatFileTemplateFieldCollection)
            {
                var cell = new CellInformation
                {
                    DefaultFieldType = (FenlaRa.GeneralLedger.Objects.Enumerations.FieldType)field.DefaultValueType,
                    DefaultValue = field.DefaultValue,
                    Expression = field.Expression,
                    FlatFileType = FlatFileType.Quickbooks,
                    Format = field.Format,
                    Header = field.Header,
                    IsAmount = field.IsAmount,
                    IsDoubleEntryAccountPlaceHolder = field.IsDoubleEntryAccountPlaceHolder,
                    IsExpressionUsed = field.IsExpressionUsed,
                    IsFlatFileArgsValue = field.IsFlatFileArgsValue,
                    IsFormatUsed = field.IsFormatUsed,
                    IsStaticValueUsed = field.IsStaticValueUsed,
                    PropertyName = field.PropertyName,
                    Sequence = field.Sequence,
                    StaticValue = field.StaticValue,
                    IsFromInvoiceHead = field.IsFromInvoiceHead
                };

                fields.Add(cell);
            }

            // The log starts as a new XML element named "Log", and the general-ledger file name
            // comes from GetDllLocation.
            var createRequest = new FlatFileInvoiceArgs
            {
                FileItemCollection = fields,
                FileName = parameters.FileName,
                FilePath = parameters.FilePath,
                FileType = parameters.FileType,
                Delimiter = parameters.Delimiter,
                IncludeHeaders = parameters.IncludeHeaders,
                IsDoubleEntry = parameters.IsDoubleEntry,
                GeneralLedgerFileName = GetDllLocation(),
                CommandName = "InvoiceTransferCommand",
                Log = FenlaRa.GeneralLedger.Objects.Helpers.XmlHelper.CreateXml("Log")
            };

            return createRequest;
        }

        /// <summary>
        /// Currency changes have no effect on this export.
        /// </summary>
        public override void HandleCurrencyChange(CurrencyModel currency)
        {
        }

        /// <summary>
        /// An `as` cast yields null for a null or differently typed result, which is replaced by a
        /// populated null response so callbacks can read Success without a null check.
        /// </summary>
        private static SaveGenericPropertiesResponse SaveGenericProperties(SaveGenericPropertiesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveGenericProperties(request), false) as SaveGenericPropertiesResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveGenericPropertiesResponse>();
            return response;
        }

        private static GetGenericPropertiesResponse GetGenericProperties(GetGenericPropertiesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGenericProperties(request), false) as GetGenericPropertiesResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetGenericPropertiesResponse>();
            return response;
        }

        /// <summary>
        /// Requests only Invoice-type templates, with their fields included, so GetFlatFileArgs can
        /// use them without a further call. LoadParameters is chained in the callback because the
        /// settings are keyed by the template id chosen there.
        /// </summary>
        private void LoadFlatFileTemplateCollection()
        {
            AsyncWorker.Execute(() => GetFlatFileTemplateCollection(new GetFlatFileTemplateCollectionRequest
            {
                IncludeFields = true,
                FlatFileType = FlatFileType.Invoice
            }), response =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                    return;
                }

                // Templates are sorted by Name, so the default selection is the alphabetically
                // first one.
                SetFlatFileTemplateCollection(response.InformationCollection.OrderBy(o => o.Name));
                LoadParameters();
            });
        }

        /// <summary>
        /// Appends to the collection without clearing it. It then selects the first template, which
        /// LoadParameters may override with the stored id. An empty result leaves the id unchanged.
        /// </summary>
        private void SetFlatFileTemplateCollection(IEnumerable<FlatFileTemplateInformation> collection)
        {
            foreach (var item in collection)
            {
                var model = item.ConvertToType<FlatFileTemplateInformation, FlatFileTemplateModel>();
                Parameters.FlatFileTemplateCollection.Add(model);
            }

            if (Parameters.FlatFileTemplateCollection.Any())
            {
                Parameters.FlatFileTemplateId = Parameters.FlatFileTemplateCollection.First().Id;
            }
        }

        private static GetFlatFileTemplateCollectionResponse GetFlatFileTemplateCollection(GetFlatFileTemplateCollectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFlatFileTemplateCollection(request), false) as GetFlatFileTemplateCollectionResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetFlatFileTemplateCollectionResponse>();
            return response;
        }

        /// <summary>
        /// Only FlatFileTemplateSave is handled. The field reload and the settings reload run as
        /// separate async calls and may complete in either order.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            switch (alertEventArgs.AlertType)
            {
                case AlertType.FlatFileTemplateSave:
                    LoadFlatFileTemplateFieldCollection(Parameters.FlatFileTemplateId);
                    LoadParameters();
                    break;
            }
        }

        /// <summary>
        /// Refreshes one template's fields in place; a failed call shows an error and leaves the
        /// old fields.
        /// </summary>
        private void LoadFlatFileTemplateFieldCollection(Guid flatFileTemplateId)
        {
            AsyncWorker.Execute(() => GetFlatFileTemplateFieldCollection(
                new GetFlatFileTemplateFieldCollectionRequest { FlatFileTemplateId = flatFileTemplateId }), response =>
                {
                    if (!response.Success)
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                        return;
                    }

                    SetFlatFileTemplateCollection(flatFileTemplateId, response.InformationCollection);
                });
        }

        /// <summary>
        /// Replaces the fields of the matching template only. An id no longer in the list is
        /// ignored. An empty result leaves the template with no fields, so GetFlatFileArgs then
        /// builds no cells.
        /// </summary>
        private void SetFlatFileTemplateCollection(Guid flatFileTemplateId, IEnumerable<FlatFileTemplateFieldInformation> collection)
        {
            var template = Parameters.FlatFileTemplateCollection.FirstOrDefault(t => t.Id == flatFileTemplateId);
            if (template == null)
            {
                return;
            }

            template.FlatFileTemplateFieldCollection.Clear();
            foreach (var item in collection)
            {
                var model = item.ConvertToType<FlatFileTemplateFieldInformation, FlatFileTemplateFieldModel>();
                template.FlatFileTemplateFieldCollection.Add(model);
            }
        }

        private static GetFlatFileTemplateFieldCollectionResponse GetFlatFileTemplateFieldCollection(GetFlatFileTemplateFieldCollectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFlatFileTemplateFieldCollection(request), false) as GetFlatFileTemplateFieldCollectionResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetFlatFileTemplateFieldCollectionResponse>();
            return response;
        }

        /// <summary>
        /// Needs a valid selected template id before opening the editor.
        /// </summary>
        private void EditFlatFileTemplate()
        {
            if (!GuidExtensions.IsValid(Parameters.FlatFileTemplateId))
            {
                StatusMessageHelper.Show("No Flat File Template selected.", ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                return;
            }

            var eventSinks = new ViewResultEventSinks();
            // The lambda reads FlatFileTemplateId when the view closes, so it reloads whichever
            // template is selected at that moment.
            eventSinks.ViewClosed += (sender, args) => LoadFlatFileTemplateFieldCollection(Parameters.FlatFileTemplateId);
            
            Controller.Action("GeneralLedger", "EditFlatFileTemplate", new { id = Parameters.FlatFileTemplateId }, eventSinks);
        }
    }
}
