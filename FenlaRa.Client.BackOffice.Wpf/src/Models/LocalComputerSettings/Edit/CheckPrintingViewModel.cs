/*
 * Edits the check-printing part of a setting: whether check printing is on, and for each checking
 * account the printer name and the flag that saves the PDF to Jpegger. Construction starts a
 * three-step async load that fetches the permitted yards, the checking accounts of those yards and
 * the stored check-printing setting for the given id. When the load ends, OnLoadComplete picks the
 * current yard and takes a snapshot. Selecting a yard or a workstation fills
 * YardSettingCheckingAccountCollection with clones for display. The Alert handler copies edits on
 * those clones back into Model, and GetSaveProcess compares Model with the snapshot to decide
 * whether an update call is needed.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    #region Namespaces

    using Classes;
    using Classes.Abstract;
    using LocalComputerSettings.Models;
    using Classes.Helpers;
    using Helper = Classes.Helper;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.RequestAndResponse.Other;
    using Service.Contracts.BackOffice.RequestAndResponse.Setting;
    using Service.Contracts.BackOffice.Information;
    using Service.Contracts.BackOffice.Information.LocalComputerSettings;
    using Service.Contracts.BackOffice.Information.Settings;
    using Service.Contracts.BackOffice.Information.Yard;
    using Service.Contracts.Security;
    using Service.Contracts.BackOffice.Information.Shared;
    using Service.Contracts.BackOffice.RequestAndResponse;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// The check printing model.
    /// </summary>
    public class CheckPrintingViewModel : ViewModelLite, ILoad
    {
        #region Fields

        /// <summary>
        /// The setting id.
        /// </summary>
        private readonly Guid _settingId;

        /// <summary>
        /// The _checking account collection.
        /// </summary>
        private ICollection<CheckingAccountModel> _checkingAccountCollection;

        /// <summary>
        /// The _printer collection.
        /// </summary>
        private ICollection<PrinterInformation> _printerCollection;

        /// <summary>
        /// The _selected check account.
        /// </summary>
        private CheckingAccountModel _selectedCheckAccount;

        /// <summary>
        /// The _selected yard.
        /// </summary>
        private BasicYardInformation _selectedYard;

        /// <summary>
        /// The _workstation.
        /// </summary>
        private string _workstation;

        /// <summary>
        /// The _yard collection.
        /// </summary>
        private ICollection<BasicYardInformation> _yardCollection;

        /// <summary>
        /// The _yard setting checking account collection.
        /// </summary>
        private ICollection<SettingCheckingAccountModel> _yardSettingCheckingAccountCollection;

        /// <summary>
        /// The _model snapshot.
        /// </summary>
        private CheckPrintingModel _modelSnapshot;

        /// <summary>
        /// The _setting checking account collection.
        /// </summary>
        private List<SettingCheckingAccountModel> _settingCheckingAccountCollection;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPrintingViewModel"/> class.
        /// </summary>
        public CheckPrintingViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPrintingViewModel"/> class.
        /// </summary>
        /// <param name="settingId">
        /// The setting id.
        /// </param>
        public CheckPrintingViewModel(Guid settingId)
        {
            // The id is stored before Load because GetSettingCheckPrinting and new default entries
            // both read _settingId.
            _settingId = settingId;
            Labels = new CheckingAccountLabels();

            // Initialize must run before Load: the load callbacks add into Model and
            // YardCollection, which it creates.
            Initialize();
            // Load only starts the async work, so the collections may still be empty when the
            // constructor returns.
            Load();
            // The command is created after Load is started, so a yard-selection change before this
            // point has no command to run.
            LoadActions();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the checking account collection.
        /// </summary>
        public ICollection<CheckingAccountModel> CheckingAccountCollection
        {
            get
            {
                return _checkingAccountCollection;
            }

            set
            {
                _checkingAccountCollection = value;

                NotifyChanged("CheckingAccountCollection");
            }
        }

        /// <summary>
        /// Gets or sets the labels.
        /// </summary>
        public CheckingAccountLabels Labels { get; set; }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public CheckPrintingModel Model { get; set; }

        /// <summary>
        /// Gets or sets the _printer collection.
        /// </summary>
        public ICollection<PrinterInformation> PrinterCollection
        {
            get
            {
                return _printerCollection;
            }

            set
            {
                _printerCollection = value;

                NotifyChanged("PrinterCollection");
            }
        }

        /// <summary>
        /// Gets or sets the selected check account.
        /// </summary>
        public CheckingAccountModel SelectedCheckAccount
        {
            get
            {
                return _selectedCheckAccount;
            }

            set
            {
                _selectedCheckAccount = value;

                NotifyChanged("SelectedCheckAccount");
            }
        }

        /// <summary>
        /// Gets or sets the _selected yard.
        /// </summary>
        public BasicYardInformation SelectedYard
        {
            get
            {
                return _selectedYard;
            }

            set
            {
                _selectedYard = value;

                NotifyChanged("SelectedYard");
            }
        }

        /// <summary>
        /// Gets or sets the _workstation.
        /// </summary>
        public string Workstation
        {
            get
            {
                return _workstation;
            }

            set
            {
                _workstation = value;

                // After the change is announced, the setter also rebuilds the account rows for the
                // selected yard and reloads printers for the new workstation.
                NotifyChanged(() => Workstation);

                LoadCheckingAccountDetails();

                // Passing null or an empty string lists the printers of the local machine.
                LoadPrinters(_workstation);
            }
        }

        /// <summary>
        /// Gets or sets the yard collection.
        /// </summary>
        public ICollection<BasicYardInformation> YardCollection
        {
            get
            {
                return _yardCollection;
            }

            set
            {
                _yardCollection = value;

                NotifyChanged("YardCollection");
            }
        }

        /// <summary>
        /// Gets or sets the yard selection changed command.
        /// </summary>
        public ICommand YardSelectionChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the yard setting checking account collection.
        /// </summary>
        public ICollection<SettingCheckingAccountModel> YardSettingCheckingAccountCollection
        {
            get
            {
                return _yardSettingCheckingAccountCollection;
            }

            set
            {
                _yardSettingCheckingAccountCollection = value;

                NotifyChanged("YardSettingCheckingAccountCollection");
            }
        }

        /// <summary>
        /// The get save process.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<AsyncProcessInformation> GetSaveProcess()
        {
            // Runs before the comparison, so a printer name cleared here counts as a change to the
            // model.
            AssignCurrentWorkstationPrinters();

            var modified = false;

            // Compares the whole model with the copy cloned in TakeSnapshot; any reported
            // difference means a save is needed.
            if (Compare.Detailed(_modelSnapshot, Model).Any())
            {
                modified = true;
            }

            // Each current entry is matched with its saved clone by setting, account and yard ids;
            // the loop stops at the first entry found to differ.
            foreach (var checkingAccount in Model.SettingCheckingAccountCollection)
            {
                var queryResult =
                    _settingCheckingAccountCollection.FirstOrDefault(
                        c =>
                        c.SettingsId == checkingAccount.SettingsId && c.CheckingAccountId == checkingAccount.CheckingAccountId
                        && c.YardId == checkingAccount.YardId);

                // No saved clone means the entry was added after the snapshot. For example, a yard
                // selected later whose accounts had no stored setting gets default entries, and
                // those alone force a save.
                if (queryResult == null)
                {
                    modified = true;

                    break;
                }

                // Finds field differences on an entry that exists in both, such as a changed
                // printer name.
                if (Compare.Detailed(checkingAccount, queryResult).Any())
                {
                    modified = true;

                    break;
                }
            }

            // An empty list tells the caller there is nothing to save for this page.
            if (!modified)
            {
                return new List<AsyncProcessInformation>();
            }

            // The update process has no response handler, so its result is not applied back to
            // this view model.
            var processList = new List<AsyncProcessInformation>
                              {
                                  new AsyncProcessInformation(
                                      UpdateSettingCheckPrinting)
                              };

            return processList;
        }

        /// <summary>
        /// The _assign current workstation printers.
        /// </summary>
        private void AssignCurrentWorkstationPrinters()
        {
            // Walks every entry in Model, including those of yards that are not selected.
            foreach (var item in
                Model.SettingCheckingAccountCollection)
            {
                // Blanks any printer name not found in PrinterCollection. For example, an entry
                // set to "A" while the collection holds only "B" and "C" is cleared. If
                // PrinterCollection is empty, All is true for every entry, so every printer name
                // is cleared.
                if (PrinterCollection.All(p => p.Name != item.PrinterName))
                {
                    item.PrinterName = string.Empty;
                }
            }
        }

        /// <summary>
        /// The load.
        /// </summary>
        public void Load()
        {
            // The processes are listed with yards first. GetCheckingAccountList reads
            // YardCollection when it runs, so it needs SetYardPermission to have filled it.
            var processList = new List<AsyncProcessInformation>
                              {
                                  new AsyncProcessInformation(
                                      GetYardsPermission, SetYardPermission),
                                  new AsyncProcessInformation(
                                      GetCheckingAccountList, SetCheckingAccountList),
                                  new AsyncProcessInformation(
                                      GetSettingCheckPrinting, HandleGetSettingCheckPrintingResponse)
                              };

            // OnLoadComplete is attached before Process is called, so the completion event cannot
            // fire unobserved.
            var asyncProcessor = new AsyncProcessor(null, processList);
            asyncProcessor.OnProcessComplete += OnLoadComplete;

            asyncProcessor.Process();
        }

        /// <summary>
        /// The on load complete.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void OnLoadComplete(object sender, EventArgs e)
        {
            // Picks the yard that matches YardOptions.YardId. If the user has no permission for
            // that yard, SelectedYard is null and no account rows are built.
            SelectedYard =
                YardCollection.FirstOrDefault(y => y.Id == YardOptions.YardId);

            // The snapshot is taken only after all three load callbacks have filled the model.
            TakeSnapshot();
        }

        /// <summary>
        /// The take snapshot.
        /// </summary>
        public void TakeSnapshot()
        {
            // Runs first so the default entries created for the selected yard are already in
            // Model. That way they are in the snapshot and do not count as a change on save.
            LoadCheckingAccountDetails();

            // The cloned model is the baseline for the top-level comparison in GetSaveProcess.
            _modelSnapshot = Model.Clone() as CheckPrintingModel;

            // Cleared before refilling, so a second call replaces the per-entry baseline instead
            // of adding duplicates.
            _settingCheckingAccountCollection.Clear();

            // Each entry is cloned so later edits through Alert do not change the baseline copies.
            foreach (var checkingAccount in Model.SettingCheckingAccountCollection)
            {
                _settingCheckingAccountCollection.Add(checkingAccount.Clone() as SettingCheckingAccountModel);
            }
        }

        #endregion

        /// <summary>
        /// The load printers.
        /// </summary>
        /// <param name="workstation">
        /// The workstation.
        /// </param>
        internal void LoadPrinters(string workstation)
        {
            // Clears and refills the same collection instance, so bindings to PrinterCollection
            // stay attached.
            PrinterCollection.Clear();

            // Helper.LoadPrinters gets the workstation name, or Environment.MachineName when it is
            // null or empty.
            foreach (var item in Helper.LoadPrinters(string.IsNullOrEmpty(workstation) ? Environment.MachineName : workstation))
            {
                PrinterCollection.Add(item);
            }
        }

        /// <summary>
        /// The get checking account list.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="GetCheckingAccountListResponse"/>.
        /// </returns>
        private static GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
        {
            // The as cast gives null when the call returns nothing or a different response type.
            // Either case is replaced by PopulateNullResponse, so callers always receive an
            // object.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCheckingAccountList(request)) as GetCheckingAccountListResponse;

            // SetCheckingAccountList still checks Success, so a substituted response is ignored
            // rather than applied.
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCheckingAccountListResponse>();
            }

            return response;
        }

        /// <summary>
        /// The _get checking account list.
        /// </summary>
        /// <returns>
        /// The <see cref="GetCheckingAccountListResponse"/>.
        /// </returns>
        private GetCheckingAccountListResponse GetCheckingAccountList()
        {
            // Requests accounts for every permitted yard at once, so later yard changes only
            // filter CheckingAccountCollection locally. If YardCollection is empty, the request
            // has no yard ids.
            var yardIds = YardCollection.Select(y => y.Id).ToList();

            return GetCheckingAccountList(new GetCheckingAccountListRequest { YardIds = yardIds });
        }

        /// <summary>
        /// The get setting check printing.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="GetSettingCheckPrintingResponse"/>.
        /// </returns>
        private static GetSettingCheckPrintingResponse GetSettingCheckPrinting(GetSettingCheckPrintingRequest request)
        {
            // Same null-substitution pattern as the other service wrappers, here against
            // IBackOfficeService.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingCheckPrinting(request)) as GetSettingCheckPrintingResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSettingCheckPrintingResponse>();
            }

            return response;
        }

        /// <summary>
        /// The get setting check printing.
        /// </summary>
        /// <returns>
        /// The <see cref="BaseResponse"/>.
        /// </returns>
        private BaseResponse GetSettingCheckPrinting()
        {
            // Returned as BaseResponse so it fits the AsyncProcessInformation signature;
            // HandleGetSettingCheckPrintingResponse casts it back.
            var request = new GetSettingCheckPrintingRequest { SettingId = _settingId };
            return GetSettingCheckPrinting(request);
        }

        /// <summary>
        /// The _get yards permission.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="GetYardsPermissionResponse"/>.
        /// </returns>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Yard permissions come from ISecurityService, not from the back-office service used
            // by the other calls.
            var response =
                new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as
                GetYardsPermissionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            }

            return response;
        }

        /// <summary>
        /// The get yards permission.
        /// </summary>
        /// <returns>
        /// The <see cref="GetYardsPermissionResponse"/>.
        /// </returns>
        private GetYardsPermissionResponse GetYardsPermission()
        {
            // The request carries no fields set here; whatever scope the service applies comes
            // from its own side.
            var request = new GetYardsPermissionRequest();
            return GetYardsPermission(request);
        }

        /// <summary>
        /// The handle get setting check printing response.
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        private void HandleGetSettingCheckPrintingResponse(BaseResponse response)
        {
            // A response of another type is ignored, and the model keeps its empty defaults.
            var concreteResponse = response as GetSettingCheckPrintingResponse;
            if (concreteResponse == null)
            {
                return;
            }

            // Success is not checked here, unlike the other two load callbacks.
            Model.IsCheckPrinting = concreteResponse.Information.IsCheckPrinting;

            // Entries are appended to Model's collection, not swapped in, so calling this twice
            // would duplicate them.
            foreach (SettingCheckingAccountInformation item in concreteResponse.Information.SettingCheckingAccountCollection)
            {
                var model = item.ConvertToType<SettingCheckingAccountInformation, SettingCheckingAccountModel>();

                Model.SettingCheckingAccountCollection.Add(model);
            }
        }

        /// <summary>
        /// The update setting check printing.
        /// </summary>
        /// <returns>
        /// The <see cref="BaseResponse"/>.
        /// </returns>
        private BaseResponse UpdateSettingCheckPrinting()
        {
            // Builds the update from Model, not from the displayed clones. Model holds every
            // yard's entries, and the displayed rows feed edits back into it through Alert.
            var settingCheckPrintingInformation = new SettingCheckPrintingInformation
                                                  {
                                                      IsCheckPrinting =
                                                          Model.IsCheckPrinting
                                                  };

            foreach (var item in Model.SettingCheckingAccountCollection)
            {
                settingCheckPrintingInformation.SettingCheckingAccountCollection.Add(item.ConvertToType<SettingCheckingAccountModel, SettingCheckingAccountInformation>());
            }

            // The request is keyed by the same setting id used for loading.
            var request = new UpdateSettingCheckPrintingRequest
                          {
                              SettingId
                                  =
                                  _settingId,
                              Information
                                  =
                                  settingCheckPrintingInformation
                          };

            return UpdateSettingCheckPrinting(request);
        }

        /// <summary>
        /// The _update setting check printing.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="UpdateSettingCheckPrintingResponse"/>.
        /// </returns>
        private static UpdateSettingCheckPrintingResponse UpdateSettingCheckPrinting(UpdateSettingCheckPrintingRequest request)
        {
            // A null or mistyped result becomes a populated null response, so the async processor
            // always receives an object.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingCheckPrinting(request)) as UpdateSettingCheckPrintingResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateSettingCheckPrintingResponse>();
            }

            return response;
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        private void Initialize()
        {
            // Creates every collection before any callback can add into it. The three display
            // collections are observable, so the view sees their adds and clears.
            _settingCheckingAccountCollection = new List<SettingCheckingAccountModel>();
            Model = new CheckPrintingModel();
            PrinterCollection = new ObservableCollection<PrinterInformation>();
            YardCollection = new ObservableCollection<BasicYardInformation>();
            CheckingAccountCollection = new ObservableCollection<CheckingAccountModel>();
            YardSettingCheckingAccountCollection = new ObservableCollection<SettingCheckingAccountModel>();
        }

        /// <summary>
        /// The load actions.
        /// </summary>
        private void LoadActions()
        {
            // The command ignores its argument and rebuilds the rows for whatever SelectedYard
            // holds at that moment.
            YardSelectionChangedCommand = new ViewActionLite(
                a => LoadCheckingAccountDetails());
        }

        /// <summary>
        /// The load checking account details.
        /// </summary>
        private void LoadCheckingAccountDetails()
        {
            // Nothing is built until a yard is selected. This also makes the Workstation setter
            // safe to run before loading completes.
            if (SelectedYard == null)
            {
                return;
            }

            // The old rows are dropped; their Alert subscriptions stay on the discarded clones.
            YardSettingCheckingAccountCollection.Clear();

            // Only accounts whose YardId matches the selected yard are shown.
            foreach (var account in CheckingAccountCollection.Where(c => c.YardId == SelectedYard.Id))
            {
                // An existing setting is matched by account id alone, not by yard or setting id.
                var queryResult =
                    Model.SettingCheckingAccountCollection.FirstOrDefault(c => c.CheckingAccountId == account.Id);

                // The row shown is a clone, so edits reach Model only through the Alert handler
                // and only for the fields it copies.
                if (queryResult != null)
                {
                    var clone = queryResult.Clone() as SettingCheckingAccountModel;
                    clone.Alert += Alert;
                    YardSettingCheckingAccountCollection.Add(clone);
                }
                else
                {
                    // An account with no stored setting gets a default entry: no printer, PDF
                    // saving off, and the current setting id.
                    var model = new SettingCheckingAccountModel
                                {
                                    CheckingAccountId = account.Id,
                                    YardId = account.YardId,
                                    Name = account.Name,
                                    PrinterName = string.Empty,
                                    SettingsId = _settingId,
                                    SavePdfToJpegger = false
                                };

                    // The clone is what the user edits, and the original goes into Model, keeping
                    // display and saved state separate, as for existing entries.
                    var clone = model.Clone() as SettingCheckingAccountModel;
                    clone.Alert += Alert;

                    // Adding to Model here grows the list that UpdateSettingCheckPrinting sends.
                    // Entries added after the snapshot also make GetSaveProcess report a change.
                    Model.SettingCheckingAccountCollection.Add(model);
                    YardSettingCheckingAccountCollection.Add(clone);
                }
            }
        }

        /// <summary>
        /// The alert.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="alertEventArgs">
        /// The alert event args.
        /// </param>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            // RefObj is expected to be the edited display clone; any other object is ignored.
            var model = alertEventArgs.RefObj as SettingCheckingAccountModel;

            if (model == null)
            {
                return;
            }

            // The Model entry is found by account, yard and setting ids. A clone with no matching
            // entry is ignored.
            var queryResult =
                Model.SettingCheckingAccountCollection.FirstOrDefault(
                    i =>
                    i.CheckingAccountId == model.CheckingAccountId &&
                    i.YardId == model.YardId && i.SettingsId == model.SettingsId);

            if (queryResult == null)
            {
                return;
            }

            // Only two alert types are copied back. Any other type, or any other field changed on
            // the clone, does not reach Model.
            switch (alertEventArgs.AlertType)
            {
                case AlertType.SavePdfToJpegger:

                    queryResult.SavePdfToJpegger = model.SavePdfToJpegger;

                    break;

                case AlertType.PrinterName:

                    queryResult.PrinterName = model.PrinterName;

                    break;
            }
        }

        /// <summary>
        /// The set checking account list.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        private void SetCheckingAccountList(BaseResponse obj)
        {
            // A failed or mistyped response leaves the empty collection from Initialize in place.
            var response = obj as GetCheckingAccountListResponse;

            // With no accounts loaded, LoadCheckingAccountDetails builds no rows and adds no
            // default entries.
            if (response == null || !response.Success)
            {
                return;
            }

            // Replaces the collection instance rather than filling it, so the setter raises the
            // change notice for bindings.
            CheckingAccountCollection =
                response.CheckingAccounts.ConvertToObservableType<CheckingAccountListInformation, CheckingAccountModel>(null);
        }

        /// <summary>
        /// The set yard permission.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        private void SetYardPermission(BaseResponse obj)
        {
            // Without a successful response YardCollection stays empty, so the account request
            // sends no yard ids and OnLoadComplete selects no yard.
            var response = obj as GetYardsPermissionResponse;

            if (response == null || !response.Success)
            {
                return;
            }

            // Only the id and name of each permitted yard are copied into the lightweight yard
            // list.
            foreach (var item in response.Yards)
            {
                YardCollection.Add(new BasicYardInformation { Id = item.Id, Name = item.Name });
            }
        }
    }
}
