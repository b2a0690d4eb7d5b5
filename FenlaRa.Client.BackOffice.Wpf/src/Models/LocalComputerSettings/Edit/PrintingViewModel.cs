/*
 * Lets a user edit, for one local computer settings record, the printer, report, copy count and
 * parameters used by each form type, and the printing setup for each bill of lading name.
 * Construction fetches reports, category form types, parameter templates, stored form settings,
 * bill of lading names and stored bill of lading settings through six service calls run by an
 * AsyncProcessor. When those finish, OnLoadComplete snapshots the loaded state, builds one
 * editable entry per form type grouped by category, and restores the earlier selections.
 * GetSaveProcess later compares the live model with that snapshot and returns only the update
 * calls whose data differ. Changing Workstation refills the printer list, and the save step uses
 * that list to blank printer names it does not contain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Form;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FormParameterInformation = FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// View model for the printing page. Editable state lives in Model, while the private fields
    /// hold the load-time snapshot and the selections carried across a reload.
    /// </summary>
    public class PrintingViewModel : ViewModelLite, ILoad
    {
        #region Class Variables and Properties

        /// <summary>
        /// Copies of the form settings, each with its own copied parameter list, taken by
        /// TakeSnapshot when loading finishes. GetSaveProcess compares Model.FormSettingCollection
        /// against these to decide whether an update is needed.
        /// </summary>
        private List<FormSettingModel> _formSettingCollectionSnapshot;
        private string _workstation;
        /// <summary>
        /// Key of the local computer settings record. It is sent as SettingId with the form setting
        /// and bill of lading requests and is stamped on new settings and entries.
        /// </summary>
        private readonly Guid _settingId;
        /// <summary>
        /// Clones of the bill of lading entries, taken at the same moment as the form setting
        /// snapshot. They are the baseline for the bill of lading change test in GetSaveProcess.
        /// </summary>
        private List<EditBolFormModel> _editBolFormCollection;
        /// <summary>
        /// These five form types and the bill of lading Id record what was selected when Load
        /// started. SetSelectedItems uses them to reselect the matching entries after the
        /// collections are rebuilt.
        /// </summary>
        private EnumsForBinding<FormType> _selectedScaleEditFormType;
        private EnumsForBinding<FormType> _selectedCashierEditFormType;
        private EnumsForBinding<FormType> _selectedMailingEditFormType;
        private EnumsForBinding<FormType> _selectedOtherEditFormType;
        private EnumsForBinding<FormType> _selectedSalesEditFormType;
        private Guid _selectedBillOfLadingEditFormId;

        /// <summary>
        /// Set to true only in OnLoadComplete, after the queued load calls have been processed.
        /// </summary>
        public bool IsLoadComplete { get; set; }

        public PrintingLabels Labels { get; set; }

        public PrintingModel Model { get; set; }

        public string Workstation
        {
            get { return _workstation; }
            // Every assignment reloads the printer list, even when the value is unchanged;
            // LoadPrinters falls back to this machine when the name is empty.
            set
            {
                _workstation = value;
                NotifyChanged(() => Workstation);
                LoadPrinters(_workstation);
            }
        }

        #endregion Class Variables and Properties

        #region Class Constructor(s)

        /// <summary>
        /// Initialize must run before Load, because Load reads the selected entries on Model and
        /// the response handlers fill its collections.
        /// </summary>
        public PrintingViewModel(Guid settingId)
        {
            _settingId = settingId;
            Initialize();
            Load();
        }

        #endregion Class Constructor(s)

        #region Class Methods

        /// <summary>
        /// Builds the list of save calls. It is empty when nothing changed, holds the form setting
        /// update when any setting or parameter differs from the snapshot, and holds the bill of
        /// lading update when any entry differs. Each update sends its whole collection, not only
        /// the changed items.
        /// </summary>
        public List<AsyncProcessInformation> GetSaveProcess()
        {
            var createItems = new List<AsyncProcessInformation>();

            // Runs before the comparison, so a printer missing on the current workstation is
            // cleared first and that blanking counts as a change.
            AssignCurrentWorkstationPrinters();


            //Detect if any current values have changed
            var hasChanges = (_formSettingCollectionSnapshot.Count() != Model.FormSettingCollection.Count());
            // A different count already means a change, for example a setting added, or a
            // duplicate removed, by SplitIntoCategories after the snapshot. Otherwise every live
            // setting must find a snapshot entry with the same Id and compare equal.
            if (!hasChanges)
            {
                foreach (var formSetting in Model.FormSettingCollection)
                {
                    var setting = _formSettingCollectionSnapshot.FirstOrDefault(c => c.Id == formSetting.Id);
                    if (setting == null)
                    {
                        hasChanges = true;
                        break;
                    }
                    // A non-empty result from Compare.Detailed marks a change.
                    if ( Compare.Detailed(formSetting,setting).Any())
                    {
                        hasChanges = true;
                        break;
                    }

                    // Parameters are matched by Id inside the matching snapshot setting. A
                    // parameter added after the snapshot, such as one supplied by
                    // SetFormTypeParameterCollection, has no match and marks a change.
                    foreach (var parameter in formSetting.FormParameterCollection)
                    {
                        var settingParameter = setting.FormParameterCollection.FirstOrDefault(p => p.Id == parameter.Id);
                        if (settingParameter == null)
                        {
                            hasChanges = true;
                            break;
                        }
                        if ( Compare.Detailed(parameter, settingParameter).Any())
                        {
                            hasChanges = true;
                            break;
                        }
                    }
                    // The inner break leaves only the parameter loop, so this check is what stops
                    // the outer loop.
                    if (hasChanges)
                        break;
                }
            }
            if (hasChanges)
                createItems.Add(new AsyncProcessInformation(UpdateSettingFormSettingCollection));

            //Test if any of the local bol settings have changed

            foreach (var editBolFormModel in Model.BillOfLadingEditFormCollection)
                {
                // Entries are paired with their snapshot clone by bill of lading name Id and
                // SettingsId. The first difference found adds the update once and stops the scan.
                var compare = Compare.Detailed(_editBolFormCollection.FirstOrDefault(i => i.BolNameUdlv.Id == editBolFormModel.BolNameUdlv.Id && i.SettingsId == editBolFormModel.SettingsId),editBolFormModel);
                if (compare.Any())
                {
                    createItems.Add(new AsyncProcessInformation(UpdateSettingLocalBillOfLadingSettingCollection));
                    break;
                }
            }
            return createItems;
        }


        /// <summary>
        /// Captures the current selections, then queues the six load calls. Some handlers read
        /// collections that other entries fill: stored form settings and bill of lading settings
        /// look up Model.ReportCollection, and bill of lading settings also need the name entries.
        /// Their output therefore depends on those calls running first.
        /// </summary>
        public void Load()
        {
            _selectedScaleEditFormType = Model.SelectedScaleEditForm !=null ?Model.SelectedScaleEditForm.FormType: null;
            _selectedCashierEditFormType = Model.SelectedCashierEditForm != null ? Model.SelectedCashierEditForm.FormType : null;
            _selectedMailingEditFormType = Model.SelectedMailingEditForm != null ? Model.SelectedMailingEditForm.FormType : null;
            _selectedOtherEditFormType = Model.SelectedOtherEditForm != null ? Model.SelectedOtherEditForm.FormType : null;
            _selectedSalesEditFormType = Model.SelectedSalesEditForm != null ? Model.SelectedSalesEditForm.FormType : null;
            _selectedBillOfLadingEditFormId = Model.SelectedBillOfLadingEditForm != null ? Model.SelectedBillOfLadingEditForm.Id : Guid.Empty;

            // Each entry pairs a service call with the handler that copies its response into
            // Model.
            var defaults = new List<AsyncProcessInformation>
                              {
                                new AsyncProcessInformation(GetBasicReportFormCollection, HandleGetBasicReportFormCollectionResponse),
                                new AsyncProcessInformation(GetCategoryFormTypeCollection, HandleGetCategoryFormTypeCollectionResponse),
                                new AsyncProcessInformation(GetSettingFormParameterCollection, HandleGetSettingFormParameterCollectionResponse),
                                new AsyncProcessInformation(GetSettingFormSettingCollection, HandleGetSettingFormSettingCollectionResponse),
                                new AsyncProcessInformation(GetBillOfLadingUdlvCollection, HandleGetBillOfLadingUdlvCollectionResponse),
                                new AsyncProcessInformation(GetSettingLocalBillOfLadingSettingCollection, HandleGetSettingLocalBillOfLadingSettingCollectionResponse)
                              };


            var processor = new AsyncProcessor(null, defaults);
            // The handler is attached before Process, so completion triggers the snapshot, the
            // category split and the selection restore.
            processor.OnProcessComplete += OnLoadComplete;
            processor.Process();
        }


        /// <summary>
        /// Fills the printing fields of the bill of lading entries built from the name list, and
        /// gives each entry every Bill_Of_Lading report as a choice. A name with no stored setting
        /// keeps its generated Id and gets defaults: one copy, one line, no printer and printing
        /// off.
        /// </summary>
        private void HandleGetSettingLocalBillOfLadingSettingCollectionResponse(BaseResponse response)
        {
            var localBillOfLadingSettingResponse = response as GetSettingLocalBillOfLadingSettingCollectionResponse;
            if (localBillOfLadingSettingResponse == null)
                return;
                    foreach (var bol in Model.BillOfLadingEditFormCollection)
                    {
                        var form = localBillOfLadingSettingResponse.InformationCollection.FirstOrDefault(f => f.NameUdlvId == bol.BolNameUdlv.Id);

                        
                        // Reports are appended to each entry's list, not replaced.
                        foreach (var report in Model.ReportCollection.Where(r => r.FormType == FormType.Bill_Of_Lading)) bol.ReportCollection.Add(report);

                        if (form == null)
                        {
                            bol.Printer = string.Empty;
                            bol.PrintCopies = 1;
                            bol.Description = string.Empty;
                            bol.PrintLines = 1;
                            bol.IsPrint = false;
                            continue;
                        }
                        bol.Id = form.Id;
                        bol.Description = form.Description;
                        bol.PrintReportId = form.PrintReportId;
                        bol.Printer = form.Printer;
                        bol.PrintCopies = form.PrintCopies;
                        bol.PrintLines = form.PrintLines;
                        bol.PdfToJpegger = form.PdfToJpegger;
                        // Printing counts as on whenever a print report is stored; for example, a
                        // stored setting with no PrintReportId loads with IsPrint false. IsPrint
                        // is not part of the save request, so after a reload it comes from this
                        // rule.
                        bol.IsPrint = form.PrintReportId.HasValue;




                    }

        }


        private BaseResponse GetSettingLocalBillOfLadingSettingCollection()
        {
            return GetSettingLocalBillOfLadingSettingCollection(new GetSettingLocalBillOfLadingSettingCollectionRequest() { SettingId = _settingId });
        }

        /// <summary>
        /// Calls the service through ServiceHelper. When the reply is missing or of another type,
        /// ServiceHelper.PopulateNullResponse supplies a value of the expected type instead. The
        /// other static service wrappers below follow the same pattern.
        /// </summary>
        private static GetSettingLocalBillOfLadingSettingCollectionResponse GetSettingLocalBillOfLadingSettingCollection(GetSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingLocalBillOfLadingSettingCollection(request)) as GetSettingLocalBillOfLadingSettingCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetSettingLocalBillOfLadingSettingCollectionResponse>();
        }
        /// <summary>
        /// The snapshot must come before SplitIntoCategories, which can add settings, remove
        /// duplicate ones and add parameters; those edits then show up as changes on the first
        /// save. SetSelectedItems runs last because it searches the category lists that the split
        /// builds.
        /// </summary>
        public void OnLoadComplete(object sender, EventArgs e)
        {
            IsLoadComplete = true;
            TakeSnapshot();
            SplitIntoCategories();
            SetSelectedItems();
        }



        /// <summary>
        /// Clears and refills Model.PrinterCollection with the printers of the named workstation,
        /// or of Environment.MachineName when the name is null or empty.
        /// </summary>
        internal void LoadPrinters(string workstation)
        {
            Model.PrinterCollection.Clear();
            foreach (var printer in Helper.LoadPrinters((string.IsNullOrEmpty(workstation)) ? Environment.MachineName : workstation))
                Model.PrinterCollection.Add(printer);
        }

        private static GetBasicReportFormCollectionResponse GetBasicReportFormCollection(GetBasicReportFormCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicReportFormCollection(request)) as GetBasicReportFormCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetBasicReportFormCollectionResponse>();
        }

        private static GetCategoryFormTypeCollectionResponse GetCategoryFormTypeCollection(GetCategoryFormTypeCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetCategoryFormTypeCollection(request)) as GetCategoryFormTypeCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetCategoryFormTypeCollectionResponse>();
        }

        private static GetSettingFormParameterCollectionResponse GetSettingFormParameterCollection(GetSettingFormParameterCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingFormParameterCollection(request)) as GetSettingFormParameterCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetSettingFormParameterCollectionResponse>();
        }

        private static GetSettingFormSettingCollectionResponse GetSettingFormSettingCollection(GetSettingFormSettingCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingFormSettingCollection(request)) as GetSettingFormSettingCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetSettingFormSettingCollectionResponse>();
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse)
                   ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private static UpdateSettingFormSettingCollectionResponse UpdateSettingFormSettingCollection(UpdateSettingFormSettingCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingFormSettingCollection(request)) as UpdateSettingFormSettingCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<UpdateSettingFormSettingCollectionResponse>();
        }

        /// <summary>
        /// Blanks the printer of any form setting whose printer name is not in
        /// Model.PrinterCollection, for example a printer chosen on another workstation. Bill of
        /// lading entries are not checked here.
        /// </summary>
        private void AssignCurrentWorkstationPrinters()
        {
            foreach (var item in Model.FormSettingCollection)
            {
                if (Model.PrinterCollection.All(p => p.Name != item.Printer))
                    item.Printer = string.Empty;
            }
        }


        /// <summary>
        /// Takes a snapshot of the current form setting collection.
        /// </summary>
        public void TakeSnapshot()
        {
            // Fresh lists are created on each call, so a later snapshot replaces the baseline
            // instead of adding to it.
            _formSettingCollectionSnapshot = new List<FormSettingModel>();
            _editBolFormCollection = new List<EditBolFormModel>();
            foreach (var item in Model.FormSettingCollection) {
                // GetFormSettingClone gives each copy a new parameter list filled with parameter
                // clones.
                var clone = GetFormSettingClone(item);
                _formSettingCollectionSnapshot.Add(clone);
            }
            foreach (var item in Model.BillOfLadingEditFormCollection)
            {
                var clone = item.Clone() as EditBolFormModel;
                _editBolFormCollection.Add(clone);
            }
        }

        /// <summary>
        /// The request is sent without any criteria set.
        /// </summary>
        private BaseResponse GetBasicReportFormCollection()
        {
            return GetBasicReportFormCollection(new GetBasicReportFormCollectionRequest());
        }

        private BaseResponse GetBillOfLadingUdlvCollection()
        {
            // Fetches the user-defined list values of type BillOfLadingName; each one becomes a
            // bill of lading entry.
            return GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest() { UserDefined = UserDefinedType.BillOfLadingName });
        }



        private BaseResponse GetCategoryFormTypeCollection()
        {
            return GetCategoryFormTypeCollection(new GetCategoryFormTypeCollectionRequest());
        }

        /// <summary>
        /// Looks up the binding wrapper for a parameter type, returning null when EnumSupport lists
        /// none for it.
        /// </summary>
        private EnumsForBinding<FormParameterType> GetFormParameterForBinding(FormParameterType formParameterType)
        {
            return EnumSupport.GetEnumForBinding<FormParameterType>().FirstOrDefault(e => e.ItemType == formParameterType);
        }

        /// <summary>
        /// Clones a setting and its parameters into a new list and points each parameter's
        /// FormSettingId at the clone. With addAlert, the clone and its parameters report edits
        /// through OnAlert and OnParameterAlert, which copy the changed values to the live setting
        /// with the same Id. Returns null if any Clone result is not of the expected type.
        /// </summary>
        private FormSettingModel GetFormSettingClone(FormSettingModel model, bool addAlert = false)
        {
            var clone = model.Clone() as FormSettingModel;
            if (clone == null) return null;

            clone.FormParameterCollection = new List<FormParameterModel>();
            if (addAlert)
                clone.Alert +=OnAlert;

            foreach (var parameter in model.FormParameterCollection)
            {
                var parm = parameter.Clone() as FormParameterModel;
                if (parm == null) return null;
                parm.FormSettingId = clone.Id;
                if (addAlert)
                    parm.Alert += OnParameterAlert;
                clone.FormParameterCollection.Add(parm);
            }
            return clone;
        }

        /// <summary>
        /// Looks up the binding wrapper for a form type, returning null when none matches.
        /// </summary>
        private EnumsForBinding<FormType> GetFormTypeForBinding(FormType formType)
        {
            return EnumSupport.GetEnumForBinding<FormType>().FirstOrDefault(e => e.ItemType == formType);
        }



        /// <summary>
        /// Adds to the setting a clone of every parameter template that belongs to the category
        /// entry for this form type. Templates whose Id the setting already holds are skipped, so
        /// stored values survive. Nothing happens when no category entry has this form type.
        /// </summary>
        private void SetFormTypeParameterCollection(FormSettingModel formSetting, FormType formType)
        {
            var categoryFormType = Model.CategoryFormTypeCollection.FirstOrDefault(c => c.FormType == formType);
            if (categoryFormType != null)
            {
                foreach (var parameter in Model.FormParameterCollection.Where(p => p.CategoryFormTypeId == categoryFormType.Id))
                {
                    var currentParameter = formSetting.FormParameterCollection.FirstOrDefault(x => x.Id == parameter.Id);
                    if (currentParameter == null)
                    {
                        var newParameter = parameter.Clone() as FormParameterModel;
                        if (newParameter != null)
                        {
                            // The copy is tied to this setting, so the update request nests it
                            // under the right FormSettingId.
                            newParameter.FormSettingId = formSetting.Id;
                            formSetting.FormParameterCollection.Add(newParameter);
                        }
                    }
                }
            }
        }

        private BaseResponse GetSettingFormParameterCollection()
        {
            return GetSettingFormParameterCollection(new GetSettingFormParameterCollectionRequest());
        }

        private BaseResponse GetSettingFormSettingCollection()
        {
            // Only the stored form settings of this settings record are requested.
            return GetSettingFormSettingCollection(new GetSettingFormSettingCollectionRequest() { SettingId = _settingId });
        }

        private void HandleGetBasicReportFormCollectionResponse(BaseResponse response)
        {
            var reportsResponse = response as GetBasicReportFormCollectionResponse;
            if (reportsResponse == null)
                return;

            // Replaces the report list. Other handlers and SplitIntoCategories use it to derive
            // form types and report choices.
            Model.ReportCollection.Clear();
            foreach (var item in reportsResponse.InformationCollection)
            {
                var report = item.ConvertToType<BasicReportInformation, BasicReportModel>();
                Model.ReportCollection.Add(report);
            }
        }

        private void HandleGetBillOfLadingUdlvCollectionResponse(BaseResponse response)
        {
            var udlvResponse = response as GetUserDefinedListValuesQuickInformationResponse;
            if (udlvResponse == null)
                return;

            // Each name, sorted by CodeValue, gets one entry with a generated Id, which a stored
            // bill of lading setting later overwrites. This order also decides which entry
            // SetSelectedItems picks by default.
            Model.BillOfLadingEditFormCollection.Clear();
            foreach (var item in udlvResponse.UserDefinedListValues.OrderBy(u=>u.CodeValue))
            {
                var bol = new EditBolFormModel()
                {
                    Id =Guid.NewGuid(),
                    BolNameUdlv = item.ConvertToType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>(),
                    SettingsId = _settingId
                };
                Model.BillOfLadingEditFormCollection.Add(bol);
            }



        }

        private void HandleGetCategoryFormTypeCollectionResponse(BaseResponse response)
        {
            var categoryResponse = response as GetCategoryFormTypeCollectionResponse;
            if (categoryResponse == null)
                return;

            Model.CategoryFormTypeCollection.Clear();
            foreach (var item in categoryResponse.InformationCollection)
            {
                var category = item.ConvertToType<CategoryFormTypeInformation, CategoryFormTypeModel>();
                // The category is set by an explicit cast from the contract value;
                // SplitIntoCategories uses it to choose the target list.
                category.FormCategoryType = (FormCategoryType)item.FormCategoryType;
                Model.CategoryFormTypeCollection.Add(category);
            }
        }

        private void HandleGetSettingFormParameterCollectionResponse(BaseResponse response)
        {
            var parameterResponse = response as GetSettingFormParameterCollectionResponse;
            if (parameterResponse == null)
                return;

            // These are the parameter templates that SetFormTypeParameterCollection clones into
            // settings that lack them.
            Model.FormParameterCollection.Clear();
            foreach (var item in parameterResponse.InformationCollection)
            {
                var parameter = item.ConvertToType<FormParameterInformation, FormParameterModel>();
                // ParameterType holds the binding wrapper; UpdateSettingFormSettingCollection
                // reads its ItemType back when saving.
                parameter.ParameterType = GetFormParameterForBinding(item.FormParameterType);
                Model.FormParameterCollection.Add(parameter);
            }
        }

        private void HandleGetSettingFormSettingCollectionResponse(BaseResponse response)
        {
            var settingResponse = response as GetSettingFormSettingCollectionResponse;
            if (settingResponse == null)
                return;

            Model.FormSettingCollection.Clear();
            foreach (var formSetting in settingResponse.InformationCollection)
            {
                var setting = formSetting.ConvertToType<FormSettingInformation, FormSettingModel>();
                // FormType comes from the report the setting points to. A setting whose report is
                // not in Model.ReportCollection keeps whatever ConvertToType produced.
                var report = Model.ReportCollection.FirstOrDefault(r => r.Id == formSetting.ReportId);
                if (report != null)
                    setting.FormType = report.FormType;
                // Parameters are added in FormParameterType order.
                foreach (var item in formSetting.FormParameterCollection.OrderBy(x => x.FormParameterType))
                {
                    var parameterModel = item.ConvertToType<FormParameterInformation, FormParameterModel>();
                    parameterModel.ParameterType = GetFormParameterForBinding(item.FormParameterType);
                    setting.FormParameterCollection.Add(parameterModel);
                }
                
                Model.FormSettingCollection.Add(setting);
            }
        }

        /// <summary>
        /// Creates the model and labels that every other member reads.
        /// </summary>
        private void Initialize()
        {
            Model = new PrintingModel();
            
            Labels = new PrintingLabels();
        }

        /// <summary>
        /// Copies the one field named by the alert from the edited copy to the live setting with
        /// the same Id. Other alert types and unmatched Ids are ignored.
        /// </summary>
        private void OnAlert(object sender, AlertEventArgs e)
        {
            var item = e.RefObj as FormSettingModel;
            if (item == null)
                return;
            var formSetting = Model.FormSettingCollection.FirstOrDefault(f => f.Id == item.Id);
            if (formSetting == null)
                return;
            switch (e.AlertType)
            {
                case AlertType.CopiesChanged:
                    formSetting.Copies = item.Copies;
                    break;
                case AlertType.PrinterChanged:
                    formSetting.Printer = item.Printer;
                    break;
                case AlertType.IsPrintChanged:
                    formSetting.IsPrint = item.IsPrint;
                    break;
                case AlertType.ReportChanged:
                    formSetting.ReportId = item.ReportId;
                    break;

            }
        }

        /// <summary>
        /// Handles only value changes. The live setting is found through the parameter's
        /// FormSettingId and the parameter by its Id, then Value is copied across.
        /// </summary>
        private void OnParameterAlert(object sender, AlertEventArgs e)
        {
            var item = e.RefObj as FormParameterModel;
            if (item == null)
                return;
            switch (e.AlertType)
            {
                case AlertType.ValueChanged:
                    var formSetting = Model.FormSettingCollection.FirstOrDefault(f => f.Id == item.FormSettingId);
                    if (formSetting == null)
                        return;
                    var parameter = formSetting.FormParameterCollection.FirstOrDefault(p => p.Id == item.Id);
                    if (parameter == null)
                        return;
                    parameter.Value = item.Value;
                    break;
            }
        }

        /// <summary>
        /// Reselects using the values captured in Load: the bill of lading entry by Id and the
        /// others by form type value. With nothing captured, the first entry is taken; a captured
        /// value with no match leaves the selection null. No selection is set here for the general
        /// ledger list.
        /// </summary>
        private void SetSelectedItems()
        {
            Model.SelectedBillOfLadingEditForm = (_selectedBillOfLadingEditFormId != Guid.Empty) ? Model.BillOfLadingEditFormCollection.FirstOrDefault(x => x.Id == _selectedBillOfLadingEditFormId) : Model.BillOfLadingEditFormCollection.FirstOrDefault();
            Model.SelectedCashierEditForm = _selectedCashierEditFormType != null ? Model.CashierEditFormCollection.FirstOrDefault(x => x.FormType.Value == _selectedCashierEditFormType.Value) : Model.CashierEditFormCollection.FirstOrDefault();
            Model.SelectedMailingEditForm = _selectedMailingEditFormType != null ? Model.MailingEditFormCollection.FirstOrDefault(x => x.FormType.Value == _selectedMailingEditFormType.Value) : Model.MailingEditFormCollection.FirstOrDefault();
            Model.SelectedOtherEditForm = _selectedOtherEditFormType != null ? Model.OtherEditFormCollection.FirstOrDefault(x => x.FormType.Value == _selectedOtherEditFormType.Value) : Model.OtherEditFormCollection.FirstOrDefault();
            Model.SelectedSalesEditForm = _selectedSalesEditFormType != null ? Model.SalesEditFormCollection.FirstOrDefault(x => x.FormType.Value == _selectedSalesEditFormType.Value) : Model.SalesEditFormCollection.FirstOrDefault();
            Model.SelectedScaleEditForm = _selectedScaleEditFormType != null ? Model.ScaleEditFormCollection.FirstOrDefault(x => x.FormType.Value == _selectedScaleEditFormType.Value) : Model.ScaleEditFormCollection.FirstOrDefault();
        }


        /// <summary>
        /// Rebuilds the category lists from Model.CategoryFormTypeCollection, ordered by the text
        /// of the form type, so the order is alphabetical rather than by enum value. Bill_Of_Lading
        /// is skipped because it has its own per-name entries.
        /// </summary>
        private void SplitIntoCategories()
        {
            Model.ScaleEditFormCollection.Clear();
            Model.CashierEditFormCollection.Clear();
            Model.SalesEditFormCollection.Clear();
            Model.OtherEditFormCollection.Clear();
            Model.MailingEditFormCollection.Clear();
            Model.GeneralLedgerEditFormCollection.Clear();
            foreach (var categoryFormType in Model.CategoryFormTypeCollection.OrderBy(f => f.FormType.ToString()))
            {
                if ((categoryFormType.FormType != FormType.Bill_Of_Lading))
                {
                    var formSettingCollection = Model.FormSettingCollection.Where(f => f.FormType == categoryFormType.FormType).ToList();
                    // Only the first stored setting of each form type is kept and the others are
                    // removed from Model.FormSettingCollection. For example, three stored settings
                    // of one form type leave one, so the count no longer matches the snapshot.
                    FormSettingModel formSetting = formSettingCollection.Any() ? formSettingCollection.First() : null;
                    foreach (var setting in formSettingCollection)
                    {
                        if (setting != formSetting)
                            Model.FormSettingCollection.Remove(setting);
                    }

                    var reportCollection = Model.ReportCollection.Where(r => r.FormType == categoryFormType.FormType).ToList();
                    // A form type with no report gets no editable entry. Its existing setting, if
                    // any, stays in Model.FormSettingCollection and is still saved.
                    if (reportCollection.Any())
                    {
                        if (formSetting == null)
                        {
                            // A missing setting is created with printing off, one copy, no printer
                            // and the first report of this form type.
                            formSetting = new FormSettingModel
                            {
                                Id = Guid.NewGuid(),
                                LocalComputerSettingsId = _settingId,
                                IsPrint = false,
                                Copies = 1,
                                FormType = categoryFormType.FormType,
                                Printer = "",
                                ReportId = reportCollection.FirstOrDefault().Id
                            };
                            SetFormTypeParameterCollection(formSetting, categoryFormType.FormType);
                            Model.FormSettingCollection.Add(formSetting);
                        }
                        else
                        {
                            SetFormTypeParameterCollection(formSetting, categoryFormType.FormType);
                        }
                        // The entry is handed the same setting object that sits in
                        // Model.FormSettingCollection, together with the reports of this form
                        // type.
                        var formType = new EditFormModel()
                        {
                            FormType = GetFormTypeForBinding(categoryFormType.FormType),
                            FormSettingModel = formSetting,
                            ReportCollection = reportCollection
                        };

                        // Category types not listed here are not added to any list.
                        switch (categoryFormType.FormCategoryType)
                        {
                            case FormCategoryType.Scale:

                                Model.ScaleEditFormCollection.Add(formType);
                                break;
                            case FormCategoryType.Payment:
                                Model.CashierEditFormCollection.Add(formType);
                                break;
                            case FormCategoryType.Sales:
                                Model.SalesEditFormCollection.Add(formType);
                                break;

                            case FormCategoryType.Other:
                                Model.OtherEditFormCollection.Add(formType);
                                break;
                            case FormCategoryType.General_Ledger:

                                Model.GeneralLedgerEditFormCollection.Add(formType);
                                break;
                            case FormCategoryType.Mailing:
                                Model.MailingEditFormCollection.Add(formType);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends every live form setting with its parameters, each stamped with this settings
        /// record and its owning setting Id. FormType is not sent, because loading derives it from
        /// the report.
        /// </summary>
        private BaseResponse UpdateSettingFormSettingCollection()
        {
            var list = new List<FormSettingInformation>();
            foreach (var formSetting in Model.FormSettingCollection)
            {
                var info =
                    new FormSettingInformation
                    {
                        Id = formSetting.Id,
                        LocalComputerSettingsId = _settingId,
                        IsPrint = formSetting.IsPrint,
                        Copies = formSetting.Copies,
                        Printer = formSetting.Printer,
                        ReportId = formSetting.ReportId,
                        FormParameterCollection = new List<FormParameterInformation>()
                    };
                foreach (var parameter in formSetting.FormParameterCollection)
                {
                    info.FormParameterCollection.Add(new FormParameterInformation()
                    {
                        Id = parameter.Id,
                        CategoryFormTypeId = parameter.CategoryFormTypeId,
                        FormParameterType = parameter.ParameterType.ItemType,
                        FormSettingId = formSetting.Id,
                        Value = parameter.Value
                    });
                }
                list.Add(info);
            }

            return UpdateSettingFormSettingCollection(new UpdateSettingFormSettingCollectionRequest() { SettingId = _settingId, InformationCollection = list });
        }

        /// <summary>
        /// Sends every bill of lading entry, including ones with no stored setting that still carry
        /// their generated Id and defaults; IsPrint is not part of the request.
        /// </summary>
        private BaseResponse UpdateSettingLocalBillOfLadingSettingCollection()
        {
            var col = new List<SettingLocalBillOfLadingSettingInformation>();
            foreach (var editBolForm in Model.BillOfLadingEditFormCollection)
            {
                var info =
                    new SettingLocalBillOfLadingSettingInformation
                    {
                        Id = editBolForm.Id,
                        Description = editBolForm.Description,
                        NameUdlvId = editBolForm.BolNameUdlv.Id,
                        PdfToJpegger = editBolForm.PdfToJpegger,
                        PrintCopies = editBolForm.PrintCopies,
                        Printer = editBolForm.Printer,
                        PrintLines = editBolForm.PrintLines,
                        PrintReportId = editBolForm.PrintReportId,
                        SettingsId = editBolForm.SettingsId
                    };

                col.Add(info);
            }

            return UpdateSettingLocalBillOfLadingSettingCollection(new UpdateSettingLocalBillOfLadingSettingCollectionRequest()
                                                                    {
                                                                        SettingId = _settingId,
                                                                        SettingLocalBillOfLadingSettingCollection = col
                                                                    });
        }

        private static UpdateSettingLocalBillOfLadingSettingCollectionResponse UpdateSettingLocalBillOfLadingSettingCollection(UpdateSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingLocalBillOfLadingSettingCollection(request)) as UpdateSettingLocalBillOfLadingSettingCollectionResponse)
                   ?? ServiceHelper.PopulateNullResponse<UpdateSettingLocalBillOfLadingSettingCollectionResponse>();
        }

        #endregion Class Methods
    }
}
