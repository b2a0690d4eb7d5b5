/*
 * Edits one local computer settings profile, identified by a Guid, through eight child view models
 * (General, Search, Buy, Sell, Peripherals, Imaging, Check Printing, Printing), each shown as a
 * tab in one shared view. A new profile is first created on the service, and only after that call
 * completes are the child view models and tabs built; an existing profile builds them at once.
 * Save, Delete and Close actions are rebuilt on each tab change. Saving and closing gather each
 * child's save steps into one AsyncProcessor run. The profile can also be assigned to this
 * workstation, after which the registry entry, stored settings id and local device settings are
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Properties;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
    /// <summary>
    /// Coordinates the child settings view models, the tab and view switching, and the save,
    /// delete, close and assign-to-workstation flows for a single profile.
    /// </summary>
    public class EditLocalComputerSettingsViewModel : ViewModel
    {
        /// <summary>
        /// Add mode: a fresh Guid becomes the profile id and AddSettings registers it on the
        /// service; the child view models and tabs are built only in OnAddProcessComplete, so they
        /// stay null until that call completes.
        /// </summary>
        public EditLocalComputerSettingsViewModel()
        {
            _isAdd = true;
            Initialize();
            _settingsId = Guid.NewGuid();
            AddSettings();
        }

        /// <summary>
        /// Edit mode: _settingsId must be set before InitializeViewModels, because every child view
        /// model is constructed with it; LoadCustomerTabItems then needs those children to fill the
        /// tabs.
        /// </summary>
        public EditLocalComputerSettingsViewModel(Guid settingsId)
        {
            Initialize();
            _settingsId = settingsId;
            InitializeViewModels();
            LoadCustomerTabItems();
        }

        public BuyViewModel Buy
        {
            get { return _buy; }
            set
            {
                _buy = value;
                NotifyChanged("Module");
            }
        }

        public CheckPrintingViewModel CheckPrinting
        {
            get { return _checkPrinting; }
            set
            {
                _checkPrinting = value;
                NotifyChanged("CheckingAccount");
            }
        }

        public GeneralViewModel General
        {
            get { return _general; }
            set
            {
                _general = value;
                NotifyChanged("General");
            }
        }

        public ImagingViewModel Imaging
        {
            get { return _imaging; }
            set
            {
                _imaging = value;
                NotifyChanged("Imaging");
            }
        }

        public bool IsNotWorkstationSetting
        {
            get { return !IsWorkstationSetting; }
        }

        /// <summary>
        /// Setting this raises change notifications for both properties, because
        /// IsNotWorkstationSetting has no field of its own and is computed from this one.
        /// </summary>
        public bool IsWorkstationSetting
        {
            get { return _isWorkstationSetting; }
            set
            {
                _isWorkstationSetting = value;
                NotifyChanged("IsWorkstationSetting");
                NotifyChanged("IsNotWorkstationSetting");
            }
        }

        public EditLocalComputerSettingsLabels Labels { get; set; }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        public ViewActionLite MakeUserSettingsCommand
        {
            get { return _makeUserSettingsCommand; }
            set
            {
                _makeUserSettingsCommand = value;
                NotifyChanged("MakeUserSettingsCommand");
            }
        }

        public PeripheralsViewModel Peripherals
        {
            get { return _peripherals; }
            set
            {
                _peripherals = value;
                NotifyChanged("Peripherals");
            }
        }

        public PrintingViewModel Printing
        {
            get { return _printing; }
            set
            {
                _printing = value;
                NotifyChanged("Printing");
            }
        }

        public Edit.SearchViewModel Search
        {
            get { return _search; }
            set
            {
                _search = value;
                NotifyChanged("Search");
            }
        }

        /// <summary>
        /// Assigning a tab switches the view and rebuilds the actions; LoadActions reads Type
        /// without a null check, so the value assigned here is expected to be non-null.
        /// </summary>
        public LocalComputerSettingsTabItem SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                NotifyChanged("SelectedTab");
                SetView();
                LoadActions();
            }
        }

        public SellViewModel Sell
        {
            get { return _sell; }
            set
            {
                _sell = value;
                NotifyChanged("Sell");
            }
        }

        public ICollection<LocalComputerSettingsTabItem> TabCollection
        {
            get { return _tabCollection; }
            set
            {
                _tabCollection = value;
                NotifyChanged("TabCollection");
            }
        }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                _viewTitle = value;
                NotifyChanged("ViewTitle");
            }
        }

        /// <summary>
        /// With a prompt, the profile is removed only when the user answers Yes; without one it is
        /// removed straight away. Either way RemoveSettingAsync closes the view once the service
        /// call returns.
        /// </summary>
        public void Delete(bool isUserPromptRequired)
        {
            if (isUserPromptRequired)
            {
                MessageBoxHelper.ShowInformation("Are you sure you want to Delete this Profile?", "", MessageBoxButtons.YesNo, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        RemoveSettingAsync();
                });

                return;
            }

            RemoveSettingAsync();
        }

        /// <summary>
        /// Each of these static wrappers calls the back office service through ServiceHelper; when
        /// the result is null or not the expected response type, the as cast yields null and
        /// PopulateNullResponse's result is returned in its place.
        /// </summary>
        private static AddSettingResponse AddSetting(AddSettingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddSetting(request)) as AddSettingResponse ??
                           ServiceHelper.PopulateNullResponse<AddSettingResponse>();
            return response;
        }

        private static GetClientRegistryResponse GetClientRegistry(GetClientRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientRegistry(request)) as GetClientRegistryResponse ??
                           ServiceHelper.PopulateNullResponse<GetClientRegistryResponse>();
            return response;
        }

        private static SaveLocalComputerSettingAssignmentResponse SaveLocalComputerSettingAssignment(SaveLocalComputerSettingAssignmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveLocalComputerSettingAssignmentByWorkstation(request)) as SaveLocalComputerSettingAssignmentResponse ??
                           ServiceHelper.PopulateNullResponse<SaveLocalComputerSettingAssignmentResponse>();
            return response;
        }

        private static UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateClientRegistrySettingsId(request)) as UpdateClientRegistrySettingsIdResponse ??
                           ServiceHelper.PopulateNullResponse<UpdateClientRegistrySettingsIdResponse>();
            return response;
        }

        /// <summary>
        /// Registers the new profile under _settingsId; it has the BaseResponse-returning shape so
        /// it can run as an AsyncProcessInformation step.
        /// </summary>
        private BaseResponse AddSetting()
        {
            return AddSetting(new AddSettingRequest
            {
                SettingId = _settingsId
            });
        }

        /// <summary>
        /// Runs the single add step asynchronously; OnAddProcessComplete then builds the child view
        /// models and tabs for the new id.
        /// </summary>
        private void AddSettings()
        {
            List<AsyncProcessInformation> processInformationCollection = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(AddSetting)
            };

            var asyncHelper = new AsyncProcessor(this, processInformationCollection);
            asyncHelper.OnProcessComplete += OnAddProcessComplete;
            asyncHelper.Process();
        }

        /// <summary>
        /// Save steps from all eight children are gathered in the same order Save uses; in edit
        /// mode an empty combined list is taken to mean there are no pending changes. In add mode
        /// the prompt does not depend on that list.
        /// </summary>
        private void Close()
        {
            List<AsyncProcessInformation> processInformationCollection = new List<AsyncProcessInformation>();
            processInformationCollection.AddRange(General.GetSaveProcess());
            processInformationCollection.AddRange(Search.GetSaveProcess());
            processInformationCollection.AddRange(Buy.GetSaveProcess());
            processInformationCollection.AddRange(Sell.GetSaveProcess());
            processInformationCollection.AddRange(Peripherals.GetSaveProcess());
            processInformationCollection.AddRange(Imaging.GetSaveProcess());
            processInformationCollection.AddRange(CheckPrinting.GetSaveProcess());
            processInformationCollection.AddRange(Printing.GetSaveProcess());

            // A newly added profile already exists on the service, so Discard removes it (and
            // closes the view), Save saves and closes, and Cancel leaves the view open.
            if (_isAdd)
            {
                MessageBoxHelper.ShowQuestion("Would you like to keep the settings created?", "Save Changes", MessageBoxButtons.SaveDiscardCancel, result =>
                {
                    var messageBoxViewModel = result.Model as MessageBoxViewModel;
                    if (messageBoxViewModel == null)
                        return;

                    switch (messageBoxViewModel.Result)
                    {
                        case MessageBoxResults.Cancel:
                            break;
                        case MessageBoxResults.Save:
                            Save(true);
                            break;
                        case MessageBoxResults.Discard:
                            RemoveSettingAsync();
                            break;
                    }
                });

                return;
            }

            // Discard skips the pending save steps, but if an earlier non-closing save ran,
            // ReloadSettings is called first so local settings match what was saved.
            if (processInformationCollection.Any())
            {
                MessageBoxHelper.ShowQuestion("Changes have been made. Would you like to save?", "Save Changes", MessageBoxButtons.SaveDiscardCancel, result =>
                {
                    var messageBoxViewModel = result.Model as MessageBoxViewModel;
                    if (messageBoxViewModel == null)
                        return;

                    switch (messageBoxViewModel.Result)
                    {
                        case MessageBoxResults.Cancel:
                            break;
                        case MessageBoxResults.Save:
                            Save(true);
                            break;
                        case MessageBoxResults.Discard:
                            if (DidSaveOccur)
                                ReloadSettings();

                            Controller.CloseViewForModel(this);
                            break;
                    }
                }, priority: DispatcherPriority.ApplicationIdle);

                return;
            }

            // No pending changes: the view closes directly, reloading local settings first only if
            // a save was started earlier in this session.
            if (DidSaveOccur)
                ReloadSettings();

            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// The response is ignored by the completion callback, so the view closes whatever the
        /// removal result is.
        /// </summary>
        private void RemoveSettingAsync()
        {
            AsyncWorker.Execute(() => RemoveSetting(new RemoveSettingRequest { SettingId = _settingsId }), response => { Controller.CloseViewForModel(this); });
        }

        private static RemoveSettingResponse RemoveSetting(RemoveSettingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.RemoveSetting(request)) as RemoveSettingResponse ??
                           ServiceHelper.PopulateNullResponse<RemoveSettingResponse>();
            return response;
        }

        /// <summary>
        /// Forwards changes raised by the General tab to the other children: the selected
        /// workstation name to both printing tabs, scrap buying to Buy, shipping and inventory to
        /// Sell, and requests to open the ticket or shipment lists.
        /// </summary>
        private void GeneralAlert(object sender, AlertEventArgs args)
        {
            switch (args.AlertType)
            {
                case AlertType.ClientRegistryChanged:
                    // The workstation name is pushed only when a client registry is selected; a
                    // null selection leaves the printing tabs' previous Workstation value
                    // unchanged.
                    if (General.Model.SelectedClientRegistry != null)
                    {
                        CheckPrinting.Workstation = General.Model.SelectedClientRegistry.Name;
                        Printing.Workstation = General.Model.SelectedClientRegistry.Name;
                    }

                    break;
                case AlertType.IsScrapBuyingEnabledChanged:

                    Buy.IsScrapBuyingEnabled = General.Model.IsScrapBuyingEnabled;
                    break;
                
                case AlertType.IsShippingEnabledChanged:

                    Sell.IsShippingEnabled = General.Model.IsShippingEnabled;
                    break;

                case AlertType.IsInventoryEnabledChanged:

                    Sell.IsInventoryEnabled = General.Model.IsInventoryEnabled;
                    break;

                case AlertType.OpenTicketViewList:
                    OpenTicketViewList();
                    break;

                case AlertType.OpenShippingViewList:
                    OpenShipmentViewList();
                    break;

                // This alert is handled without any action.
                case AlertType.IsDispatchEnabledChanged:
                    break;
            }
        }

        /// <summary>
        /// Looks up this machine's client registry entry by the MAC address information gathered by
        /// RegistryHelper.
        /// </summary>
        private BaseResponse GetClientRegistry()
        {
            return GetClientRegistry(new GetClientRegistryRequest
            {
                MacAddressInformationList = RegistryHelper.GetMacAddressInformation()
            });
        }

        /// <summary>
        /// Stores the registry id that UpdateClientRegistrySettingsId sends next; a response of
        /// another type leaves the previous id in place.
        /// </summary>
        private void HandleGetClientRegistryResponse(BaseResponse response)
        {
            var clientRegistryResponse = response as GetClientRegistryResponse;
            if (clientRegistryResponse == null)
                return;

            _currentWorkstationClientRegistryId = clientRegistryResponse.ClientRegistryInformation.Id;
        }

        /// <summary>
        /// After the service links the registry to this profile, the id is written to the
        /// application's user settings and saved; only the response type is checked here, not its
        /// Success flag.
        /// </summary>
        private void HandleUpdateClientRegistrySettingsIdResponse(BaseResponse response)
        {
            var clientRegistrySettingsIdResponse = response as UpdateClientRegistrySettingsIdResponse;
            if (clientRegistrySettingsIdResponse == null)
                return;

            Settings.Default.SettingsId = _settingsId;
            Settings.Default.Save();
        }

        /// <summary>
        /// Holds only what both constructors share; it does not use _settingsId, so it can run
        /// before the id is assigned.
        /// </summary>
        private void Initialize()
        {
            Labels = new EditLocalComputerSettingsLabels();

            ViewTitle = "Edit Local Computer Settings";
        }

        /// <summary>
        /// Every child gets the same profile id. Only General and Peripherals raise alerts handled
        /// here, and General's load handler sets IsWorkstationSetting.
        /// </summary>
        private void InitializeViewModels()
        {
            General = new GeneralViewModel(_settingsId);
            General.Alert += GeneralAlert;
            General.LoadHandler += OnGeneralLoad;
            Search = new Edit.SearchViewModel(_settingsId);
            Buy = new BuyViewModel(_settingsId);
            Sell = new SellViewModel(_settingsId);
            Peripherals = new PeripheralsViewModel(_settingsId);
            Peripherals.Alert += PeripheralsAlert;
            Imaging = new ImagingViewModel(_settingsId);
            CheckPrinting = new CheckPrintingViewModel(_settingsId);
            Printing = new PrintingViewModel(_settingsId);
        }

        /// <summary>
        /// The Peripherals tab asks for its own scale list to be reloaded through this alert.
        /// </summary>
        private void PeripheralsAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.ReloadScale:
                    Peripherals.ReloadScales();
                    break;
            }
        }

        /// <summary>
        /// Actions are cleared and re-added on every tab change, so the toolbar always holds
        /// exactly Save, Delete (with prompt) and Close, and MakeUserSettingsCommand is recreated
        /// each time.
        /// </summary>
        private void LoadActions()
        {
            Actions.Clear();

            switch(SelectedTab.Type)
            {
                case LocalComputerSettingsTabType.ProfileSettings:
                    break;
                case LocalComputerSettingsTabType.Module:
                    break;
                case LocalComputerSettingsTabType.Buy:
                    break;
                case LocalComputerSettingsTabType.Sell:
                    break;
                case LocalComputerSettingsTabType.Peripherals:
                    break;
                case LocalComputerSettingsTabType.Imaging:
                    break;
                case LocalComputerSettingsTabType.Printing:
                    break;
                case LocalComputerSettingsTabType.CheckPrinting:
                    break;
                case LocalComputerSettingsTabType.Search:
                    break;
            }

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), null,
                    iconKey: "CODE.Framework-Icon-Save", buttonSize: 10000, accessKey: ' ', key: Key.None,
                    modifiers: ModifierKeys.None, mnemonic: ' ', preventTooltipOverride: false, processing: false, statusText: ""));


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Delete), false, (a, o) => Delete(true), null,
                iconKey: "CODE.Framework-Icon-Discard", buttonSize: 10000, accessKey: ' ', key: Key.None,
                modifiers: ModifierKeys.None, mnemonic: ' ', preventTooltipOverride: false, processing: false, statusText: ""));


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Close(), null,
                iconKey: "CODE.Framework-Icon-ClosePane", buttonSize: 10000, accessKey: ' ', key: Key.None,
                modifiers: ModifierKeys.None, mnemonic: ' ', preventTooltipOverride: false, processing: false, statusText: ""));
            MakeUserSettingsCommand = new ViewActionLite(a => MakeProfile());

            // Makes the framework re-query the state of the newly added actions.
            InvalidateAllActions();
        }

        /// <summary>
        /// Both navigation helpers pass the profile id to the named controller action wrapped in
        /// fe&lt;Guid&gt;.
        /// </summary>
        private void OpenTicketViewList()
        {
            Controller.Action("LocalComputerSettings", "ScrapBuyEdit", new fe<Guid>(_settingsId));
        }
        
        private void OpenShipmentViewList()
        {
            Controller.Action("LocalComputerSettings", "ShippingEdit", new fe<Guid>(_settingsId));
        }

        /// <summary>
        /// Builds seven tabs that share the already created child view models, so these must exist
        /// before this runs; selecting the ProfileSettings tab triggers SetView and LoadActions
        /// through the SelectedTab setter.
        /// </summary>
        private void LoadCustomerTabItems()
        {
            TabCollection = new ObservableCollection<LocalComputerSettingsTabItem>
            {
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.ProfileSettings,
                    Text1 = "General",
                    ViewModel = General
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.Buy,
                    Text1 = "Buy",
                    ViewModel = Buy
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.Peripherals,
                    Text1 = "Peripherals",
                    ViewModel = Peripherals
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.Imaging,
                    Text1 = "Imaging",
                    ViewModel = Imaging
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.Printing,
                    Text1 = "Printing",
                    ViewModel = Printing
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.CheckPrinting,
                    Text1 = "Check Printing",
                    ViewModel = CheckPrinting
                },
                new LocalComputerSettingsTabItem
                {
                    Type = LocalComputerSettingsTabType.Search,
                    Text1 = "Search",
                    ViewModel = Search
                }
            };

            SelectedTab = TabCollection.First(t => t.Type == LocalComputerSettingsTabType.ProfileSettings);
        }

        /// <summary>
        /// Records an assignment of this profile to the current machine name, stamped with the
        /// current user and local time and given a new id.
        /// </summary>
        private void MakeProfile()
        {
            AsyncWorker.Execute(() => SaveLocalComputerSettingAssignment(new SaveLocalComputerSettingAssignmentRequest
            {
                Assignment = new LocalComputerSettingAssignmentInformation
                {
                    Id = Guid.NewGuid(),
                    LocalComputerSettingNameId = _settingsId,
                    CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                    WorkstationName = Environment.MachineName,
                    CreatedDate = DateTime.Now
                }
            }), response =>
            {
                // On success, the workstation update runs only when the settings id held by
                // RegistryHelper differs from this profile; for example, if it already equals
                // _settingsId nothing further happens. A failed call shows its failure information
                // instead.
                if (response.Success)
                {
                    if (RegistryHelper.GetClientRegistrySettingsId() != _settingsId)
                    {
                        StatusMessageHelper.Show("Setting New Workstation Profile");
                        UpdateSettings();
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Runs after the new profile exists on the service, so children created with _settingsId
        /// refer to a stored profile.
        /// </summary>
        private void OnAddProcessComplete(object sender, EventArgs eventArgs)
        {
            InitializeViewModels();
            LoadCustomerTabItems();
        }

        /// <summary>
        /// IsWorkstationSetting becomes true when any registry entry's Name equals
        /// Environment.MachineName by ordinal, case-sensitive comparison; for example, entries
        /// "POS1" and "POS2" on machine "POS2" give true, while "pos2" would not match.
        /// </summary>
        private void OnGeneralLoad(object sender, EventArgs args)
        {
            if (General.Model == null || General.Model.ClientRegistryCollection == null)
                return;

            IsWorkstationSetting = General.Model.ClientRegistryCollection.Any(c => c.Name == Environment.MachineName);
        }

        /// <summary>
        /// Completes UpdateSettings by reloading the General tab so it reflects the new workstation
        /// assignment.
        /// </summary>
        private void OnProcessComplete(object sender, EventArgs eventArgs)
        {
            General.Load();
        }

        /// <summary>
        /// After a plain save, each child takes a new snapshot, which becomes the baseline for the
        /// next save.
        /// </summary>
        private void OnSaveComplete(object sender, EventArgs e)
        {
            General.TakeSnapshot();
            Search.TakeSnapshot();
            Buy.TakeSnapshot();
            Sell.TakeSnapshot();
            Peripherals.TakeSnapshot();
            Imaging.TakeSnapshot();
            CheckPrinting.TakeSnapshot();
            Printing.TakeSnapshot();
        }

        /// <summary>
        /// On any save error only the Printing tab is reloaded.
        /// </summary>
        private void OnSaveError(object sender, EventArgs e)
        {
            Printing.Load();
        }

        /// <summary>
        /// Reloads computer settings and derives the device flags from them. USB signature needs it
        /// enabled, an empty application path and at least one of signature at close, at pay or
        /// manual; the fingerprint flag needs interface value 1 and at least one of capture at
        /// close, at pay or manual.
        /// </summary>
        private BaseResponse ReloadSettings()
        {
            ComputerSettings.LoadSettings(true);

            var usbSignatureEnabled = ComputerSettings.UsbSignatureEnabled && string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath) &&
                                      (ComputerSettings.SignatureAtClose || ComputerSettings.SignatureAtPay || ComputerSettings.AllowManualSignature);
            
            var usbFingerPrintEnabled = ComputerSettings.FingerprintScannerInterface == 1 && (ComputerSettings.FingerprintCaptureAtClose ||
                                        ComputerSettings.FingerprintCaptureAtPay || ComputerSettings.AllowManualFingerprint);

            FenlaRa.Devices.DeviceManager.Instance.UsbSignatureEnabled = usbSignatureEnabled;
            FenlaRa.Devices.DeviceManager.Instance.UsbFingerPrintEnabled = usbFingerPrintEnabled;

            // When the logo option is off, the signature pad image is not touched and keeps its
            // previous value.
            if(YardOptions.UseLogoOnReports)
                FenlaRa.Devices.DeviceManager.Instance.SignaturePadImage = YardOptions.LogoImageForSignaturePad;

            // Always reports success so it can run as a step in an AsyncProcessor list.
            return new BaseResponse
            {
                Success = true
            };
        }

        /// <summary>
        /// Combines the save steps from all eight children into one AsyncProcessor run; when
        /// closing, the local settings reload is appended after them and the view closes when the
        /// whole run completes.
        /// </summary>
        private void Save(bool isClosing = false)
        {
            List<AsyncProcessInformation> processInformationCollection = new List<AsyncProcessInformation>();
            processInformationCollection.AddRange(General.GetSaveProcess());
            processInformationCollection.AddRange(Search.GetSaveProcess());
            processInformationCollection.AddRange(Buy.GetSaveProcess());
            processInformationCollection.AddRange(Sell.GetSaveProcess());
            processInformationCollection.AddRange(Peripherals.GetSaveProcess());
            processInformationCollection.AddRange(Imaging.GetSaveProcess());
            processInformationCollection.AddRange(CheckPrinting.GetSaveProcess());
            processInformationCollection.AddRange(Printing.GetSaveProcess());

            var asyncHelper = new AsyncProcessor(this, processInformationCollection);

            if (isClosing)
            {
                asyncHelper.Add(new AsyncProcessInformation(ReloadSettings));

                asyncHelper.OnProcessComplete += (sender, args) =>
                {
                    Controller.CloseViewForModel(this);
                };
            }
            else
            {
                asyncHelper.OnProcessComplete += OnSaveComplete;
                // The flag is set as soon as a non-closing save is started, not when it completes;
                // Close reads it to decide whether to reload local settings.
                DidSaveOccur = true;
            }

            asyncHelper.OnProcessError += OnSaveError;

            asyncHelper.Process();
        }

        /// <summary>
        /// Starts false and is set only by non-closing saves; Close uses it to reload local
        /// settings before closing.
        /// </summary>
        public bool DidSaveOccur { get; set; }

        /// <summary>
        /// Maps the selected tab type to the view name shown in MainView; a type not listed leaves
        /// MainView unchanged.
        /// </summary>
        private void SetView()
        {
            if (SelectedTab == null)
                return;

            switch (SelectedTab.Type)
            {
                case LocalComputerSettingsTabType.ProfileSettings:
                    MainView = "Edit/General";
                    break;
                case LocalComputerSettingsTabType.Search:
                    MainView = "Edit/Search";
                    break;
                case LocalComputerSettingsTabType.Buy:
                    MainView = "Edit/Buy";
                    break;
                case LocalComputerSettingsTabType.Sell:
                    MainView = "Edit/Sell";
                    break;
                case LocalComputerSettingsTabType.Peripherals:
                    MainView = "Edit/Peripherals";
                    break;
                case LocalComputerSettingsTabType.Imaging:
                    MainView = "Edit/Imaging";
                    break;
                case LocalComputerSettingsTabType.Printing:
                    MainView = "Edit/Printing";
                    break;
                case LocalComputerSettingsTabType.CheckPrinting:
                    MainView = "Edit/CheckPrinting";
                    break;
            }

            // Raises ViewModel on the tab so bindings pick up its view model for the newly chosen
            // view.
            SelectedTab.NotifyChanged("ViewModel");
        }

        /// <summary>
        /// Depends on _currentWorkstationClientRegistryId having been set by
        /// HandleGetClientRegistryResponse earlier in the same UpdateSettings run.
        /// </summary>
        private BaseResponse UpdateClientRegistrySettingsId()
        {
            return UpdateClientRegistrySettingsId(new UpdateClientRegistrySettingsIdRequest
            {
                ClientRegistryId = _currentWorkstationClientRegistryId,
                SettingsId = _settingsId
            });
        }

        /// <summary>
        /// The three steps depend on list order: the registry lookup supplies the id that the
        /// second request sends, and the settings reload follows the registry update;
        /// OnProcessComplete then reloads General.
        /// </summary>
        private void UpdateSettings()
        {
            List<AsyncProcessInformation> processInformationCollection = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(GetClientRegistry, HandleGetClientRegistryResponse),
                new AsyncProcessInformation(UpdateClientRegistrySettingsId, HandleUpdateClientRegistrySettingsIdResponse),
                new AsyncProcessInformation(ReloadSettings)
            };

            var asyncHelper = new AsyncProcessor(this, processInformationCollection);
            asyncHelper.OnProcessComplete += OnProcessComplete;
            asyncHelper.Process();
        }

        /// <summary>
        /// True only when created through the parameterless constructor; Close then offers to
        /// discard the just created profile.
        /// </summary>
        private readonly bool _isAdd;
        private readonly Guid _settingsId;
        private BuyViewModel _buy;
        private CheckPrintingViewModel _checkPrinting;
        /// <summary>
        /// Filled only by HandleGetClientRegistryResponse and read only by
        /// UpdateClientRegistrySettingsId.
        /// </summary>
        private Guid _currentWorkstationClientRegistryId;
        private GeneralViewModel _general;
        private ImagingViewModel _imaging;
        private bool _isWorkstationSetting;
        private string _mainView;
        private ViewActionLite _makeUserSettingsCommand;
        private PeripheralsViewModel _peripherals;
        private PrintingViewModel _printing;
        private Edit.SearchViewModel _search;
        private LocalComputerSettingsTabItem _selectedTab;
        private SellViewModel _sell;
        private ICollection<LocalComputerSettingsTabItem> _tabCollection;
        private string _viewTitle;
    }
}
