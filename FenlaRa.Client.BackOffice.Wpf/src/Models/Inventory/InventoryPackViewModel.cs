/*
 * Drives a touch screen for creating, editing, holding, closing and voiding an inventory pack,
 * from picking the inventory item through to saving it and printing its tag. Each constructor
 * picks a starting path: a new blank pack, a pack pre-filled from a ticket line, a new pack
 * limited to given inventory items, or an existing pack loaded by id. Menu buttons, pack types,
 * inventory details and saved packs arrive through AsyncWorker callbacks that write into the
 * shared PackInfo, CurrentSession and display properties. Hold, close and void set
 * PackInfo.PackStatus and then go through UpdatePack, which checks weights and quantity, fills the
 * internal number and saves. After a successful save the view closes, and closing unlocks the pack
 * and clears the server session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.ViewModels.AdjustmentReason_AdjustmentReason;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Screen model for one pack; PackInfo holds the pack being edited, and the display string
    /// properties mirror the parts of it the view shows as text.
    /// </summary>
    public class InventoryPackViewModel : TouchActionViewModel, IViewModelExtended
    {
        /// <summary>
        /// Yard fixed by the filtered constructor; while null, every lookup falls back to
        /// YardOptions.YardId at the time of the call.
        /// </summary>
        private Guid? _loadedYardId;
        /// <summary>
        /// Inventory ids that menu buttons are limited to; null means no limit. When not null, a
        /// save does not raise the pack-closed notice.
        /// </summary>
        private List<Guid> _filteredInventoryIds;
        /// <summary>
        /// When true, the inventory filter is ignored and every menu button is shown.
        /// </summary>
        private bool _allowAdditionalItems;
        /// <summary>
        /// Ticket line the pack belongs to; sent with each save and reported as LineItemId when the
        /// pack is closed (Guid.Empty when null).
        /// </summary>
        private Guid? _ticketItemId;
        /// <summary>
        /// Adjustment reason code picked when an already closed pack is closed again with a
        /// different net weight; sent with every later save.
        /// </summary>
        private string _adjustmentreason;
        /// <summary>
        /// Net weight of a pack that was loaded while Closed; null for new packs and for packs
        /// loaded in any other status.
        /// </summary>
        private decimal? _loadedNetWeight;

        private Visibility _viewPictureVisibility = Visibility.Hidden;
        private Visibility _deleteBoughtFromVisibility;
        private Visibility _packInfoVisibility;
        private Visibility _packDisclaimerVisibility = Visibility.Collapsed;
        private string _disclaimer1Display;
        private string _selectedPackTypeDisplay;
        private string _customerDisplay;
        private string _locationDisplay;
        /// <summary>
        /// Default grid size of the touch menu until a loaded menu supplies its own rows and
        /// columns.
        /// </summary>
        private int _columns = 3;
        private int _rows = 7;
        private PackDataViewModel _packInfo;
        private ObservableCollection<UserDefinedComboListViewModel> _packTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Raised after a successful save, only when no inventory filter is set, with the ticket
        /// line, pack id and internal pack number.
        /// </summary>
        public EventHandler<BuyScreenPackClosedArgs> PackClosedEventHandler; 

        #region Constructor

        /// <summary>
        /// Starts a fresh pack. ResetMain clears prior state, the pack type list is loaded
        /// asynchronously, and ApplyNewPackLayout loads the menu and requests a new tag number.
        /// </summary>
        public InventoryPackViewModel()
        {
            ResetMain();

            LoadComboList();
            InitializeButtons();

            ApplyNewPackLayout();
            Closed += (sender, args) => OnClose();
        }

        /// <summary>
        /// Builds a pack from a ticket line's pack data. When remoteClose is true, the pack is
        /// closed and saved as soon as its inventory item has loaded.
        /// </summary>
        public InventoryPackViewModel(PackDataViewModel pack, Guid ticketItemId, bool remoteClose = false)
        {
            _ticketItemId = ticketItemId;
            LoadComboList();
            InitializeButtons();
            LoadPreMadePack(pack, remoteClose);
            Closed += (sender, args) => OnClose();
        }

        /// <summary>
        /// Starts a new pack with menu buttons limited to the given inventory ids. The current yard
        /// is captured here, so later menu, number and location lookups keep using it.
        /// </summary>
        public InventoryPackViewModel(List<Guid> filteredInventoryIds, bool allowAdditionalItems = false)
        {
            _filteredInventoryIds = filteredInventoryIds;
            _loadedYardId = YardOptions.YardId;
            _allowAdditionalItems = allowAdditionalItems;

            LoadComboList();
            InitializeButtons();
            ApplyNewPackLayout();
            Closed += (sender, args) => OnClose();
        }

        /// <summary>
        /// Opens an existing pack: a new session and the menu are set up first, then the pack is
        /// fetched and mapped into PackInfo.
        /// </summary>
        public InventoryPackViewModel(Guid packId)
        {
            ResetMain();
            LoadComboList();
            InitializeButtons();
            Closed += (sender, args) => OnClose();

            // Load Pack Into Pack Area
            ResetPackMenu();
            LoadPack(packId);
        }

        /// <summary>
        /// Loads an existing pack into a fresh PackInfo without building the command actions or
        /// pack type list, so LoadPackImplementation finds no pack type and shows an empty pack
        /// type name.
        /// </summary>
        public InventoryPackViewModel(PackDataViewModel pack, Guid packId)
        {
            PackInfo = new PackDataViewModel();
            LoadPack(packId, pack);

            Closed += (sender, args) => OnClose();
        }
       

        #endregion

        #region Properties

        private bool _disableWeights;

        /// <summary>
        /// Only EnableWeights is announced on change, so views bind to the inverse property.
        /// </summary>
        public bool DisableWeights
        {
            get { return _disableWeights; }
            set
            {
                _disableWeights = value;
                NotifyChanged("EnableWeights");
            }
        }

        public bool EnableWeights
        {
            get { return !DisableWeights; }
        }

        public Guid PackId { get; set; }

        /// <summary>
        /// Prefers the internal pack number and falls back to the tag number; for example, an empty
        /// internal number with tag 1050 gives "Pack 1050".
        /// </summary>
        public string ViewTitle
        {
            get { return string.Format("Pack {0}", string.IsNullOrEmpty(PackInfo.InternalPackNumber) ? PackInfo.TagNumber.ToString() : PackInfo.InternalPackNumber); }
        }

        public Visibility ViewPictureVisibility
        {
            get { return _viewPictureVisibility; }
            set
            {
                _viewPictureVisibility = value;
                NotifyChanged("ViewPictureVisibility");
            }
        }

        public Visibility DeleteBoughtFromVisibility
        {
            get { return _deleteBoughtFromVisibility; }
            set
            {
                _deleteBoughtFromVisibility = value;
                NotifyChanged("DeleteBoughtFromVisibility");
            }
        }

        /// <summary>
        /// The disclaimer shows only while pack info is Collapsed; Visible or Hidden both collapse
        /// the disclaimer.
        /// </summary>
        public Visibility PackInfoVisibility
        {
            get { return _packInfoVisibility; }
            set
            {
                _packInfoVisibility = value;
                if (_packInfoVisibility == Visibility.Collapsed)
                {
                    PackDisclaimerVisibility = Visibility.Visible;
                }
                else
                {
                    PackDisclaimerVisibility = Visibility.Collapsed;
                }
                NotifyChanged("PackInfoVisibility");
            }
        }

        public Visibility PackDisclaimerVisibility
        {
            get { return _packDisclaimerVisibility; }
            set
            {
                _packDisclaimerVisibility = value;
                NotifyChanged("PackDisclaimerVisibility");
            }
        }

        public string GrossWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GrossWgtDisplay); }
        }

        public string TareWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TareWgtDisplay); }
        }

        public string BoughtFromDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BoughtFromDisplay); }
        }

        public string LocationLabelDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LocationDisplay); }
        }

        public string TagNumberDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TagNumberDisplay); }
        }

        public string PackStatusDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackStatusDisplay); }
        }

        public string PackTypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackTypeDisplay); }
        }

        public string NetWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NetWeightDisplay); }
        }

        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DescriptionDisplay); }
        }

        public string InternalNumberDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InternalPackNumberDisplay) + "#"; }
        }

        /// <summary>
        /// The getter always reads the text option, so a value assigned here is not shown.
        /// </summary>
        public string Disclaimer1Display
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ContactDisplay); }
            set { _disclaimer1Display = value; }
        }

        public string OperatorLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.OperatorDisplay); }
        }

        public string ItemLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ItemDisplay); }
        }

        public string SelectedPackTypeDisplay
        {
            get { return _selectedPackTypeDisplay; }
            set
            {
                _selectedPackTypeDisplay = value;
                NotifyChanged("SelectedPackTypeDisplay");
            }
        }

        /// <summary>
        /// Reads PackInfo directly, so PackInfo must be set before the view binds.
        /// </summary>
        public string SelectedPackStatusDisplay
        {
            get { return PackInfo.PackStatus.ToString(); }
        }

        public string CurrentUser
        {
            get { return FenlaRaPrincipal.CurrentUserName; }
        }

        public string InventoryItemDisplay { get; set; }

        /// <summary>
        /// The delete button hides only for exactly string.Empty; a null customer name leaves it
        /// visible.
        /// </summary>
        public string CustomerDisplay
        {
            get { return _customerDisplay; }
            set
            {
                _customerDisplay = value;
                DeleteBoughtFromVisibility = _customerDisplay == string.Empty ? Visibility.Collapsed : Visibility.Visible;
                NotifyChanged("CustomerDisplay");
            }
        }

        public string LocationDisplay
        {
            get { return _locationDisplay; }
            set
            {
                _locationDisplay = value;
                NotifyChanged("LocationDisplay");
            }
        }

        public ViewAction EditLocationCmd { get; set; }

        public ViewAction SelectPackTypeCmd { get; set; }

        public ViewAction ViewPixCmd { get; set; }

        public ViewAction AddCustomerCmd { get; set; }

        public ViewAction GrossWeightCmd { get; set; }

        public ViewAction TareWeightCmd { get; set; }

        public ViewAction QuantityCmd { get; set; }

        public ViewAction HomeCmd { get; set; }

        public ViewAction DeleteBoughtFromCmd { get; set; }

        public ViewAction HoldPackCmd { get; set; }

        public ViewAction ClosePackCmd { get; set; }

        public ViewAction VoidPackCmd { get; set; }

        public ViewAction GetInventoryCmd { get; set; }

        public JpeggerCaptureDataModel JpeggerCaptureData { get; set; }

        /// <summary>
        /// Replacing PackInfo also refreshes the title and status text, which are derived from it;
        /// changes made inside the existing object are not announced here.
        /// </summary>
        public PackDataViewModel PackInfo
        {
            get { return _packInfo; }
            set
            {
                _packInfo = value;
                NotifyChanged("PackInfo");
                NotifyChanged("ViewTitle");
                NotifyChanged("SelectedPackStatusDisplay");
            }
        }

        /// <summary>
        /// Values below 1 are raised to 1, so a menu reporting 0 columns still gives a one-column
        /// grid for AddButtonsToEmptySpaces.
        /// </summary>
        public int Columns
        {
            get { return _columns; }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _columns = value;
                NotifyChanged("Columns");
            }
        }
        
        public int Rows
        {
            get { return _rows; }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _rows = value;
                NotifyChanged("Rows");
            }
        }

        public Guid SelectedInventoryId { get; set; }

        public TouchViewAction SelectedTouchActionButton { get; set; }


        //Persist the Menu
        public Guid MenuId { get; set; }
        /// <summary>
        /// Menu the Home button returns to; set from the computer's inventory menu, and
        /// LoadHomeMenu does nothing while it is Guid.Empty.
        /// </summary>
        public Guid HomeMenuId { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> PackTypeList
        {
            get { return _packTypeList; }
            set { _packTypeList = value; }
        }

        #endregion

        #region Pack Methods

        /// <summary>
        /// ApplyNewPackLayout runs first because it replaces PackInfo; the inventory id must be
        /// written to the new object before the item is loaded.
        /// </summary>
        private void LoadPreMadePack(PackDataViewModel pack, bool remoteClose = false)
        {
            ApplyNewPackLayout();
            SelectedInventoryId = pack.InventoryId;
            PackInfo.InventoryId = pack.InventoryId;
            LoadInventoryIntoPack(pack, remoteClose);
        }

        /// <summary>
        /// Every command's caption comes from the text options, so labels follow the configured
        /// wording; each action only forwards to a private method.
        /// </summary>
        private void InitializeButtons()
        {
            SelectPackTypeCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PackTypeFollowLabel), executed: a => GetPackType());
            EditLocationCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LocationDisplay), executed: a => EditLocation());
            GrossWeightCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GrossWgtDisplay), executed: a => GetScaleInput(ScaleStyle.Gross_Weight));
            TareWeightCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TareWgtDisplay), executed: a => GetScaleInput(ScaleStyle.Tare_Weight));
            QuantityCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.QuantityDisplay), executed: a => GetScaleInput(ScaleStyle.Quantity));
            AddCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BoughtFromDisplay), executed: a => AddCustomer());
            ViewPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewPictureDisplay), executed: a => ViewPicture());
            HoldPackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryHoldDisplay), executed: a => HoldPack());
            ClosePackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryCloseDisplay), executed: a => ClosePack());
            VoidPackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryVoidDisplay), executed: a => VoidPack());
            HomeCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.HomeControlButtonDisplay), executed: a => LoadHomeMenu(true));
            DeleteBoughtFromCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DeleteBoughtFromDisplay), executed: a => DeleteBoughtFrom());
            GetInventoryCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryLookupDisplay), executed: a => LookupInventory());
        }

        /// <summary>
        /// The lookup opens for the current yard even when the pack uses a captured yard.
        /// </summary>
        private void LookupInventory()
        {
            var result = new ViewResultEventSinks {ViewClosed = LookupInventoryClosed};
            Controller.Action("Shared", "InventoryLookupAll", new { yardId = YardOptions.YardId }, result);
        }

        /// <summary>
        /// A cancelled lookup or one with no item leaves the pack unchanged. The item's print
        /// description is passed as the caption so it overrides the item's default description.
        /// </summary>
        private void LookupInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryLookupViewModel;

            if (model == null || model.SelectedInventoryItem == null)
            {
                return;
            }

            SelectedTouchActionButton = null;
            SelectedInventoryId = model.SelectedInventoryItem.Id;
            PackInfo.InventoryId = SelectedInventoryId;
            LoadInventoryIntoPack(null, false, model.SelectedInventoryItem.PrintDescription);
        }

        /// <summary>
        /// OnClose runs first so the previous pack is unlocked and its session cleared before
        /// PackInfo and PackId are replaced. When SkipMenu is set, the view closes instead of
        /// staying on an empty pack.
        /// </summary>
        private void ResetMain()
        {
            OnClose();

            TouchActions.Clear();
            PackInfo = new PackDataViewModel();
            PackId = new Guid();
            _loadedNetWeight = null;
            SelectedInventoryId = Guid.Empty;
            ViewPictureVisibility = Visibility.Collapsed;
            if (SkipMenu)
            {
                Controller.CloseViewForModel(this);
            }
        }

        public bool SkipMenu { get; set; }

        /// <summary>
        /// A new ModelId starts a separate session for the next pack; the menu reload is
        /// asynchronous, so buttons can appear after this method returns.
        /// </summary>
        private void ResetPackMenu()
        {
            CurrentSession = new CurrentSession{ModelId = Guid.NewGuid()};

            _loadedNetWeight = null;
            
            LoadMenuData();
            PackInfo = new PackDataViewModel();
            PackId = PackInfo.Id;
            SelectedInventoryId = Guid.Empty;
        }

        /// <summary>
        /// ComputerSettings.AllowTagPictureAccess gates viewing; "&lt;br&gt;" in the message text
        /// becomes a line break. Pictures are looked up by tag number and yard.
        /// </summary>
        private void ViewPicture()
        {
            // Check for permissions.
            if (!ComputerSettings.AllowTagPictureAccess)
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.PreventViewingPixMessage).Replace("<br>", Environment.NewLine));
                return;
            }

            Jpegger.ViewPictureByTagNumber(PackInfo.TagNumber, PackInfo.YardId);
        }

        private void AddCustomer()
        {
            var result = new ViewResultEventSinks { ViewClosed = AddCustomerClosed };
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.BuyCompanies }, result);
        }

        /// <summary>
        /// Clears the selling customer from the pack; CustomerDisplay set to string.Empty also
        /// hides the delete button.
        /// </summary>
        private void DeleteBoughtFrom()
        {
            PackInfo.CustomerId = null;
            CustomerDisplay = string.Empty;
            NotifyChanged("CustomerDisplay");
        }

        /// <summary>
        /// Nothing changes if the lookup was cancelled or returned no customer.
        /// </summary>
        private void AddCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerLookupViewModel;
            if (model == null || model.SelectedCustomer == null)
            {
                return;
            }

            CustomerListDataViewModel selectedCustomer = model.SelectedCustomer;

            PackInfo.CustomerId = selectedCustomer.Id;
            // A company name wins; only an exactly empty company falls back to "First Last".
            CustomerDisplay = selectedCustomer.Company == string.Empty
                                  ? selectedCustomer.FirstName + " " + selectedCustomer.LastName
                                  : selectedCustomer.Company;
            NotifyChanged("CustomerDisplay");
        }

        #endregion

        #region Load and Set New Pack Methods

        /// <summary>
        /// Wraps the service call so callers receive a populated response object instead of null
        /// and can check Success directly.
        /// </summary>
        private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();
        }

        /// <summary>
        /// Requests only the pack type list. Entries are appended without clearing, and lookups
        /// that depend on them will find nothing until this callback has run.
        /// </summary>
        private void LoadComboList()
        {
            AsyncWorker.Execute(() => GetInventoryComboLists(new GetInventoryComboListsRequest { RequestList = new List<UserDefinedType> { UserDefinedType.PackType } }),
              response =>
              {
                  if (response.Success)
                  {
                      foreach (UserDefinedListValueQuickInformation value in response.PackTypes)
                      {
                          PackTypeList.Add(new UserDefinedComboListViewModel { Id = value.Id, CodeValue = value.CodeValue });
                      }
                  }
                  else
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, this);
        }

        /// <summary>
        /// Returns to the home menu; the buttons are reloaded only when the Home button asked for
        /// it, otherwise only MenuId changes.
        /// </summary>
        private void LoadHomeMenu(bool fromHomeButton = false)
        {
            if (HomeMenuId == Guid.Empty)
            {
                return;
            }
            MenuId = HomeMenuId;
            if (fromHomeButton)
            {
                LoadTouchActionButtons();
            }
        }

        /// <summary>
        /// With no inventory menu configured for this computer, the pack view closes and the local
        /// computer settings editor opens instead.
        /// </summary>
        private void LoadMenuData()
        {
            // Uses Home Menu
            if (ComputerSettings.InventoryMenuId != null)
            {
                HomeMenuId = ComputerSettings.InventoryMenuId.Value;
                MenuId = ComputerSettings.InventoryMenuId.Value;
                LoadTouchActionButtons();
                return;
            }
            // No inventory menu is set for this computer, so open the computer settings
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoScreensAvailableMessage), "");
            Controller.CloseViewForModel(this);
            Controller.Action("LocalComputerSettings", "Edit", new { computerSettingKey = ComputerSettings.Id });
        }

        /// <summary>
        /// Does nothing while MenuId is Guid.Empty. The menu comes through CacheMenuRepository for
        /// the pack's yard.
        /// </summary>
        private void LoadTouchActionButtons()
        {
            if (MenuId == Guid.Empty)
            {
                return;
            }
            // Clear the Touch Actions List
            TouchActions.Clear();
            // Load Options for the Screen
            // Load the Menu and then the buttons on each tab
            AsyncWorker.Execute(() => CacheMenuRepository.Instance.Get(new GetButtonMenuByYardRequest { MenuId = MenuId, YardId = _loadedYardId == null ? YardOptions.YardId : _loadedYardId.Value }),
                menu =>
                {
                    // Rows and Columns are set before the buttons so the spacer fill in
                    // SetTouchActionsButtons uses the new grid size.
                    if (menu != null)
                    {
                        Rows = menu.Rows;
                        Columns = menu.Columns;
                        SetTouchActionsButtons(menu.Buttons);
                    }
                    else
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoButtonMenuFoundMessage));
                    }

                }, this);
        }

        /// <summary>
        /// Copies each menu button into a TouchViewAction wired to TouchActionButtonClicked, then
        /// fills the unused grid cells.
        /// </summary>
        private void SetTouchActionsButtons(IEnumerable<MenuButtonInformation> touchViewActionCollection)
        {
            // Without _allowAdditionalItems, a button is kept when no filter exists, when it opens
            // another menu, or when its inventory id is in the filter; a button without an
            // inventory counts as Guid.Empty and passes only if the filter contains Guid.Empty.
            foreach (var button in (_allowAdditionalItems ? touchViewActionCollection : touchViewActionCollection.Where(button => _filteredInventoryIds == null || button.GoToMenuId.HasValue || _filteredInventoryIds.Contains(button.InventoryId.HasValue ? button.InventoryId.Value : Guid.Empty))))
            {
                var visualButton = new TouchViewAction(button.Caption, TouchActionButtonClicked);
                Mapper.Map(button, visualButton);
                TouchActions.Add(visualButton);
            }
            AddButtonsToEmptySpaces();
        }

        /// <summary>
        /// Menu buttons switch MenuId and reload the grid; a menu button with no target reloads the
        /// current menu. Inventory buttons load their item with the button caption as the print
        /// description. Any other behaviour type is ignored.
        /// </summary>
        private void TouchActionButtonClicked(TouchViewAction action)
        {
            SelectedTouchActionButton = action;

            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GoToMenu)
            {
                // Button is a Sub Menu Button
                if (SelectedTouchActionButton.GoToMenuId != null)
                {
                    MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                }
                // Load Buttons
                TouchActions.Clear();
                LoadTouchActionButtons();
            }
            else if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.InventoryLookup)
            {
                if (SelectedTouchActionButton.InventoryId == null || SelectedTouchActionButton.InventoryId == Guid.Empty)
                {
                    // Button doesn't have an inventory.  Can't select.
                    return;
                }

                SelectedInventoryId = SelectedTouchActionButton.InventoryId.Value;
                PackInfo.InventoryId = SelectedInventoryId;
                LoadInventoryIntoPack(null, false, action.Caption);

            }
        }

        private static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();
        }

        /// <summary>
        /// Fetches the selected item and fills PackInfo from it. Given packInfo, weights, quantity,
        /// unit, customer, location and row are copied from it; otherwise location and row come
        /// from the item's defaults, and its unit is used only when the pack has none. Nothing
        /// happens while SelectedInventoryId is Guid.Empty.
        /// </summary>
        private void LoadInventoryIntoPack(PackDataViewModel packInfo = null, bool remoteClose = false, string buttonCaption = "")
        {
            if (SelectedInventoryId == Guid.Empty)
            {
                return;
            }

            AsyncWorker.Execute(() =>
                             GetInventoryItem(new GetInventoryItemRequest { Id = SelectedInventoryId, SkipSessionValidation = true }),
                                   response =>
                                   {
                                       if (response.Success)
                                       {
                                           InventoryInformation invItem = response.InventoryItem;

                                           if (packInfo != null)
                                           {
                                               PackInfo.GrossWeight = packInfo.GrossWeight;
                                               PackInfo.TareWeight = packInfo.TareWeight;
                                               PackInfo.Quantity = packInfo.Quantity;
                                               PackInfo.UnitOfMeasure = packInfo.UnitOfMeasure;
                                               PackInfo.UnitOfMeasureId = packInfo.UnitOfMeasureId;
                                               PackInfo.CustomerId = packInfo.CustomerId;
                                               CustomerDisplay = packInfo.CustomerDisplay;
                                               PackInfo.Location = packInfo.Location;
                                               PackInfo.LocationId = packInfo.LocationId;
                                               PackInfo.Row = packInfo.Row;
                                               PackInfo.RowId = packInfo.RowId;
                                           }
                                           else
                                           {
                                               // The item's default location replaces whatever
                                               // location the pack had when no source pack is
                                               // given.
                                               PackInfo.Location = invItem.DefaultLocation;
                                               PackInfo.LocationId = invItem.DefaultLocationId;
                                               PackInfo.Row = invItem.DefaultRow;
                                               PackInfo.RowId = invItem.DefaultLocationRowId;

                                               LocationDisplay = PackInfo.Location + " " + PackInfo.Row;

                                               if (string.IsNullOrEmpty(PackInfo.UnitOfMeasure))
                                               {
                                                   PackInfo.UnitOfMeasure = invItem.DefaultUom;
                                                   PackInfo.UnitOfMeasureId = invItem.DefaultUomId.HasValue ? invItem.DefaultUomId.Value : Guid.Empty;
                                               }
                                           }
                                           // A non-empty caption wins, so an item picked from a
                                           // button labelled "Copper" gets "Copper" as its print
                                           // description even if the item's own description
                                           // differs.
                                           PackInfo.PrintDescription = (!string.IsNullOrEmpty(buttonCaption)) ? buttonCaption : invItem.PrintDescription;
                                           PackInfo.QuantityRequired = invItem.QuantityRequired;

                                           // The item's own pack type wins; without one, the first
                                           // loaded pack type is used, and if the list is still
                                           // empty the pack type stays as it was.
                                           if (invItem.PackTypeUdlvId != null)
                                           {
                                               PackInfo.PackTypeUdlvId = invItem.PackTypeUdlvId.Value;
                                               var selectedPackType = PackTypeList.FirstOrDefault(p => p.Id == PackInfo.PackTypeUdlvId);

                                               SelectedPackTypeDisplay = (selectedPackType == null) ? "" : selectedPackType.CodeValue;
                                           }
                                           else
                                           {
                                               var selectedPackType = PackTypeList.FirstOrDefault();

                                               if (selectedPackType != null)
                                               {
                                                   PackInfo.PackTypeUdlvId = selectedPackType.Id;
                                                   SelectedPackTypeDisplay = selectedPackType.CodeValue;
                                               }
                                           }
                                           // PackInfo was changed in place, so its dependants are
                                           // announced by hand here.
                                           InventoryItemDisplay = invItem.Code;
                                           NotifyChanged("PackInfo");
                                           NotifyChanged("ViewTitle");
                                           NotifyChanged("SelectedPackStatusDisplay");
                                           NotifyChanged("InventoryItemDisplay");

                                           // Closing runs only after all values are filled in, so
                                           // the save that follows carries the loaded item data.
                                           if (remoteClose)
                                           {
                                               RemoteClosePack();
                                           }
                                       }
                                       else
                                       {
                                           MessageBoxHelper.ShowError(response.FailureInformation);
                                       }
                                   }, this);
        }

        /// <summary>
        /// Adds a blank spacer at each grid cell no button occupies; for the default 7 by 3 grid
        /// with 18 placed buttons, 3 spacers are added. Spacers are wired to the same click
        /// handler.
        /// </summary>
        private void AddButtonsToEmptySpaces()
        {
            int rows = Rows;
            int columns = Columns;

            for (int rowCount = 0; rowCount < rows; rowCount++)
            {
                for (int columnCount = 0; columnCount < columns; columnCount++)
                {
                    // Buttons whose Row or Column lies outside the grid neither fill a cell nor
                    // get removed.
                    if (TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount)) 
                        continue;
                    // Active Button wasn't found in the collection so add a spacer item here
                    TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
                    {
                        Row = rowCount, 
                        Column = columnCount, 
                        BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString()
                    });
                }
            }
            NotifyChanged("TouchActions");
        }

        #endregion

        #region Add a New Pack Methods

        /// <summary>
        /// Resets the menu and session, creates the new pack, then acts as if the first button were
        /// clicked; that click only happens if buttons are already in TouchActions when this runs.
        /// </summary>
        private void ApplyNewPackLayout()
        {
            // Set the Defaults for the Pack Menu
            ResetPackMenu();

            // Create a New Pack
            CreateNewPack();

            // Select the first Inventory Button
            if (TouchActions.Any())
            {
                TouchActionButtonClicked(TouchActions[0]);
            }
        }

        /// <summary>
        /// The tag number is fetched synchronously here, so it is set before the title is
        /// refreshed.
        /// </summary>
        private void CreateNewPack()
        {
            CurrentSession.ItemIds = new List<Guid>();
            // The pack's yard is the captured yard when one exists, otherwise the current yard.
            PackInfo = new PackDataViewModel
            {
                CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                YardId = _loadedYardId == null ? YardOptions.YardId : _loadedYardId.Value
            };
            PackId = PackInfo.Id;
            CustomerDisplay = string.Empty;
            GetNextNumber();
            NotifyChanged("ViewTitle");
            NotifyChanged("SelectedPackStatusDisplay");
        }

        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse ?? ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
        }

        /// <summary>
        /// Asks the service for the next tag number for the pack's yard. On success it also sets
        /// the trimmed number prefix (null becomes empty) and defaults the pack type to the first
        /// loaded entry, if any.
        /// </summary>
        private void GetNextNumber()
        {
            GetNextNumberResponse response = GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.Tag, YardId = _loadedYardId == null ? YardOptions.YardId : _loadedYardId.Value });

            if (response.Success)
            {
                PackInfo.TagNumber = response.NextNumber;
                PackInfo.NumberPrefix = (response.CustomerNumberPrefix == null ? string.Empty : response.CustomerNumberPrefix.Trim());
                var selectedPackType = PackTypeList.FirstOrDefault();

                if (selectedPackType != null)
                {
                    PackInfo.PackTypeUdlvId = selectedPackType.Id;
                    SelectedPackTypeDisplay = selectedPackType.CodeValue;
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        #endregion

        #region Helper Methods
            
        private void EditLocation()
        {
            var result = new ViewResultEventSinks { ViewClosed = EditLocationClosed };
            Controller.Action("Location", "LocationSelect", new { yardId = _loadedYardId == null ? YardOptions.YardId : _loadedYardId.Value }, result);
        }

        /// <summary>
        /// The row id is cleared before the row check so a location picked without a row does not
        /// keep the previous row.
        /// </summary>
        private void EditLocationClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as LocationRowSelectViewModel;
            // Choosing a location without a row clears the RowId on the pack, and the display
            // shows only the location.
            if (model == null || model.IsCancel || model.SelectedLocation == null)
            {
                return;
            }

            // Location Was Selected
            PackInfo.LocationId = model.SelectedLocation.Id;
            PackInfo.RowId = null;
            LocationDisplay = model.SelectedLocation.Name;
            //Row Was Selected
            if (model.SelectedLocationRow != null)
            {
                PackInfo.RowId = model.SelectedLocationRow.Id;
                LocationDisplay = LocationDisplay + " " + model.SelectedLocationRow.Name;
            }
            NotifyChanged("LocationDisplay");
        }

        private void GetPackType()
        {
            var result = new ViewResultEventSinks { ViewClosed = GetPackTypeClosed };
            Controller.Action("Shared", "PackTypeLookup", null, result);
        }

        /// <summary>
        /// A cancelled lookup leaves the pack type unchanged; otherwise both the id and display
        /// text are replaced.
        /// </summary>
        private void GetPackTypeClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as PackTypeLookupViewModel;
            if (model == null || model.IsCancel)
            {
                return;
            }
            // Pack Type Was Selected
            PackInfo.PackTypeUdlvId = model.SelectedPackType.Id;
            SelectedPackTypeDisplay = model.SelectedPackType.CodeValue;
        }

        /// <summary>
        /// Does nothing without a pack; with no scales configured it shows a notice instead of
        /// opening the scale.
        /// </summary>
        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            if (PackInfo == null)
            {
                return;
            }

            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.NoScaleDefinedMessage).Replace("<br>", Environment.NewLine));
                return;
            }

            // The capture data carries the tag number, description and customer, with "Invtags" as
            // the table; the weight log reference ties the reading to this pack's id. The starting
            // value comes from GetScaleInputValue.
            var scaleParams = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                {
                    TicketNumber = PackInfo.TagNumber,
                    CommodityName = PackInfo.PrintDescription,
                    CompanyName = CustomerDisplay ?? "",
                    Table = "Invtags"
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel { ReferenceType = WeightLogReferenceType.Pack, ReferenceId = PackInfo.Id }
            };

            ScaleHelperViewModel.CallScale(scaleParams, ScaleCallback);
        }

        /// <summary>
        /// Results from views other than ScaleViewModel are ignored.
        /// </summary>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null)
            {
                return;
            }
            SetScaleInput(scaleViewModel);
        }

        /// <summary>
        /// Gross and tare each keep their unit, total and raw scale weight; the branches are
        /// independent checks on the returned style.
        /// </summary>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            //Set Scale Gross or Tare Inputs
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                PackInfo.GrossUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                PackInfo.GrossWeight = scaleViewModel.TotalWeight;
                PackInfo.ScaleGrossWeight = scaleViewModel.ScaleWeight;
            }
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                PackInfo.TareUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                PackInfo.TareWeight = scaleViewModel.TotalWeight;
                PackInfo.ScaleTareWeight = scaleViewModel.ScaleWeight;
            }
            if (scaleViewModel.ScaleStyle == ScaleStyle.Quantity)
            {
                // For quantity, the scale's total value is stored as the quantity.
                PackInfo.Quantity = scaleViewModel.TotalWeight;
            }
            // Any completed scale reading makes the picture button available.
            ViewPictureVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Gross and tare return the current pack value; quantity and any other style return 0, so
        /// the scale never starts from the current quantity.
        /// </summary>
        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            decimal input = 0.0M;

            if (PackInfo == null)
            {
                return input;
            }
            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    input = PackInfo.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    input = PackInfo.TareWeight;
                    break;
            }
            return input;
        }

        /// <summary>
        /// The branch follows the list's PackType, not the selected pack's own status: a Void list
        /// returns home, any other list loads the chosen pack.
        /// </summary>
        private void ViewPackClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as PackListViewModel;
            if (model != null && model.SelectedPack != null)
            {
                if (model.PackType == PackStatus.Void)
                {
                    // Return Home
                    ResetMain();
                }
                else
                {
                    ResetPackMenu();
                    LoadPack(model.SelectedPack.Id);
                }
            }
        }

        #endregion

        #region Load Pack

        private static GetPackResponse GetPack(GetPackRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.GetPack(request)) as GetPackResponse ?? ServiceHelper.PopulateNullResponse<GetPackResponse>();
        }

        /// <summary>
        /// Fetches the pack with the current session. For a remote close, a pack not in Closed
        /// status is refused with a message and not loaded; otherwise the pack is mapped in and,
        /// given source pack data, its inventory is reloaded and the pack closed again.
        /// </summary>
        private void LoadPack(Guid packId, PackDataViewModel pack = null, bool remoteClose = false)
        {
            AsyncWorker.Execute(() => GetPack(new GetPackRequest { PackId = packId, CurrentSession = SessionHelper.ProcessSession(CurrentSession, packId, this, SessionAmountType.None) }),
                response =>
                {
                    if (response.Success)
                    {
                        if (remoteClose && response.Pack.PackStatus != (int)PackStatus.Closed)
                        {
                            // Let the user know that the pack can't be updated because it is not closed.
                            MessageBoxHelper.Show("Pack is not in a Closed Status and can't be updated");
                            return;
                        }
                        LoadPackImplementation(response);

                        if (remoteClose && pack != null)
                        {
                            SelectedInventoryId = pack.InventoryId;
                            PackInfo.InventoryId = pack.InventoryId;
                            LoadInventoryIntoPack(pack, remoteClose);
                        }
       
                    }
                    else if (!response.SuppressMessage)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Maps the server pack into the existing PackInfo and sets the display strings from it.
        /// Remembering the net weight only for Closed packs lets NeedsAdjustmentReason detect a
        /// changed net weight on re-close; for example, a loaded net 500 edited to 480 asks for a
        /// reason.
        /// </summary>
        private void LoadPackImplementation(GetPackResponse pack)
        {
            if (pack.Pack.PackStatus == (int)PackStatus.Closed)
            {
                _loadedNetWeight = pack.Pack.NetWeight;
            }
            Mapper.Map(pack.Pack, PackInfo);
            PackId = PackInfo.Id;
            CustomerDisplay = pack.Pack.Customer;
            SelectedInventoryId = pack.Pack.InventoryId;
            InventoryItemDisplay = pack.Pack.InventoryCode;
            LocationDisplay = pack.Pack.Location + " " + pack.Pack.Row;
            
            // Needs PackTypeList to be loaded; if the pack type isn't in it yet, the pack type
            // name shows as empty.
            var selectedPackType = PackTypeList.FirstOrDefault(p => p.Id == pack.Pack.PackTypeUdlvId);

            SelectedPackTypeDisplay = (selectedPackType == null) ? "" : selectedPackType.CodeValue;
            // PackInfo was filled in place, so an empty property name is passed, which WPF
            // bindings read as a change to every property.
            NotifyChanged("");
            ViewPictureVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Expects the pending GetPackResponse as the parameter. With permission the pack is locked
        /// and shown; without it the user is told, the home menu is restored and the screen is
        /// reset.
        /// </summary>
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            // Returned From Admin Override Unlock
            var packResponse = parameter as GetPackResponse;
            if (packResponse == null)
            {
                return;
            }

            var model = args.ViewResult.Model as OverrideViewModel;
            if (model == null)
            {
                return;
            }

            if (model.Permission)
            {
                // Admin Override 
                LockPack(PackId);
                LoadPackImplementation(packResponse);
            }
            else
            {
                // Pack Didn't Unlock 
                Controller.Notification("Pack could not be unlocked.");
                LoadHomeMenu();
                ResetMain();
            }
        }

        #endregion

        #region Update Pack

        /// <summary>
        /// Validates only when the pack is being closed; held or void saves always pass. Checks run
        /// in order: a required zero quantity, a negative net weight, or zero net weight with zero
        /// quantity stop the close; zero net weight with some quantity only warns. For example, net
        /// 0 and quantity 5 with quantity not required gives Warn.
        /// </summary>
        private GoWarnStop CheckWeightAndQuantity()
        {
            // If we are not closing the pack, don't validate.
            if (PackInfo.PackStatus != PackStatus.Closed)
            {
                return GoWarnStop.Go;
            }
            if (PackInfo.QuantityRequired && PackInfo.Quantity == 0.0M)
            {
                return GoWarnStop.Stop;
            }
            if (PackInfo.NetWeight < 0.0M)
            {
                return GoWarnStop.Stop;
            }
            if (PackInfo.NetWeight == 0.0M && PackInfo.Quantity == 0.0M)
            {
                return GoWarnStop.Stop;
            }
            if (PackInfo.NetWeight == 0.0M && PackInfo.Quantity != 0.0M)
            {
                return GoWarnStop.Warn;
            }
            return GoWarnStop.Go;
        }

        /// <summary>
        /// Every status change goes through here: Stop shows a message and the save is abandoned,
        /// Warn asks first, and Go saves at once.
        /// </summary>
        private void UpdatePack()
        {
            GoWarnStop result = CheckWeightAndQuantity();
            switch (result)
            {
                case GoWarnStop.Stop:
                    // Return a using dialog saying that
                    //weight is required and cannot be zero 
                    //We have not closed the pack because both gross and net weights are zero
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.cDialog_Close_SpRodSag));
                    return;

                case GoWarnStop.Warn:
                    // Return a dialog asking if they wish to proceed with a net weight of 0
                    PromptForNetWeight();
                    return;

                case GoWarnStop.Go:
                    PreSave();
                    return;
            }
        }

        /// <summary>
        /// Only a Yes answer saves; No leaves the pack unsaved with its new status still set in
        /// PackInfo.
        /// </summary>
        private void PromptForNetWeight()
        {
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.cDialog_Close_ZeroWei), "", MessageBoxButtons.YesNo, MessageBoxImages.Warning, result =>
            {
                if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    PreSave();
                }
            });
        }

        /// <summary>
        /// Builds the internal pack number from the yard's prefix and the tag number unless the
        /// user edited it; for example, prefix "P" and tag 1050 give "P1050".
        /// </summary>
        private void PreSave()
        {
            // Do we have an internal Pack Number?
            var customerNumberPrefix = YardOptions.CustomerNumberPrefix.Trim();

            // This matches an empty number or one not marked edited, so a generated number is
            // rebuilt on each save, while an edited one is kept.
            if (string.IsNullOrEmpty(PackInfo.InternalPackNumber)
                || (!string.IsNullOrEmpty(PackInfo.InternalPackNumber) && !PackInfo.InternalNumberEdited))
            {
                PackInfo.InternalPackNumber = customerNumberPrefix + PackInfo.TagNumber;
                PackInfo.InternalNumberEdited = false;
            }
            else
            {
                //Set the Edited to true so it doesn't override the Original number each time we Save.
                PackInfo.InternalNumberEdited = true;
            }
            UpdatePackImplementation();
        }

        private static SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.SaveAdjustmentFromPack(request)) as SaveAdjustmentFromPackResponse ?? ServiceHelper.PopulateNullResponse<SaveAdjustmentFromPackResponse>();
        }

        private static SavePackResponse SavePack(SavePackRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.SavePack(request)) as SavePackResponse ?? ServiceHelper.PopulateNullResponse<SavePackResponse>();
        }

        /// <summary>
        /// Maps PackInfo into the save request and adds the status, adjustment reason and ticket
        /// line. On success it records an inventory adjustment, reports the save, prints the tag
        /// when closing if configured, raises the closed notice when unfiltered, and closes the
        /// view; on failure the view stays open.
        /// </summary>
        private void UpdatePackImplementation()
        {
            var request = new SavePackRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, PackInfo.Id, this, SessionAmountType.None) };
            Mapper.Map(PackInfo, request.Pack);
            request.Pack.PackStatus = (int) PackInfo.PackStatus;
            request.Pack.AdjustmentReason = _adjustmentreason;
            request.TicketItemId = _ticketItemId;

            // A void reason is sent only when the pack is being voided.
            if (PackInfo.VoidReason != null && request.Pack.PackStatus == (int)PackStatus.Void)
            {
                request.Pack.VoidReason = PackInfo.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }

            AsyncWorker.Execute(() => SavePack(request),
              response =>
              {
                  if (response.Success)
                  {

                      // Runs after every successful save, whatever the status, and does not wait
                      // for the adjustment result.
                      SaveInventoryAdjustment(request.Pack.Id);
                      // "<#>" in the text is replaced by the tag number, and the new status name
                      // is appended.
                      StatusMessageHelper.Show(
                          Helper.GetTextOptionsText(TextBindingName.cIventoryPackSaved).Replace("<#>", PackInfo.TagNumber.ToString()) + " " + PackInfo.PackStatus);

                      if (PackInfo.PackStatus == PackStatus.Closed && ComputerSettings.InventoryTagIsPrint)
                      {
                          PrintTag(PackInfo.Id);
                      }

                      if (_filteredInventoryIds == null)
                      {
                          OnPackClosed(PackInfo.Id, PackInfo.InternalPackNumber);
                      }

                      //  Close this window after save is complete
                      Controller.CloseViewForModel(this);
                  }
                  else
                  {
                      if (!response.SuppressMessage)
                      {
                          MessageBoxHelper.ShowError(response.FailureInformation);
                      }
                  }
              }, this);
        }

        /// <summary>
        /// Raises PackClosedEventHandler, then clears the server session for the items in
        /// CurrentSession.ItemIds.
        /// </summary>
        private void OnPackClosed(Guid packId, string packNumber)
        {
            if (PackClosedEventHandler != null)
            {
                PackClosedEventHandler(this, new BuyScreenPackClosedArgs {LineItemId = _ticketItemId ?? Guid.Empty, PackId = packId, PackNumber = packNumber});
            }

            var request = new SavePackRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, SessionAmountType.None) };
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
        }


        /// <summary>
        /// Failures are only shown as a status message; the pack save has already succeeded by
        /// then.
        /// </summary>
        private void SaveInventoryAdjustment(Guid packId)
        {
            var request = new SaveAdjustmentFromPackRequest { PackId = packId };

            AsyncWorker.Execute(() => SaveAdjustmentFromPack(request),
                response =>
                {
                    if (!response.Success)
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failed);
                    }
                }, null);
        }

        /// <summary>
        /// Needs an inventory item first. When held packs for the same item already exist, the user
        /// can open them or continue; otherwise the pack is held straight away.
        /// </summary>
        private void HoldPack()
        {
            if (SelectedInventoryId == Guid.Empty || PackInfo.InventoryId == Guid.Empty)
            {
                MessageBoxHelper.Show("The pack inventory has not been set.");
                return;
            }
            // Does this inventory item have a Pack Status of Hold already exist?
            int count = CheckExistingHeld();
            // Continuing sets Held and saves; opening the list hands the result to ViewPackClosed,
            // which may load a different pack in place of this one.
            if (count > 0)
            {
                var buttons = new List<IViewAction>
                {
                    new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.cPackLookupoolButton), executed:
                           a =>
                           {
                               // Lookup the held Packs for this inventory
                               var result = new ViewResultEventSinks { ViewClosed = ViewPackClosed };
                               Controller.Action("Inventory", "PackListFiltered", new { packType = PackStatus.Held, inventoryId = SelectedInventoryId }, result);
                           }),
                    new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Continue), executed:
                           a =>
                           {
                               // Continue to Update the Pack
                               PackInfo.PackStatus = PackStatus.Held;
                               UpdatePack();
                           })
                };

                // "<count>" is replaced by the number of held packs and "<br>" by line breaks.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.cPackHoldJeepCentral).Replace("<count>", count.ToString()).Replace("<br>", Environment.NewLine), "", actions: buttons);
                return;
            }

            PackInfo.PackStatus = PackStatus.Held;
            UpdatePack();
        }

        private static GetPacksByInventoryIdResponse GetPacksByInventoryId(GetPacksByInventoryIdRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.GetPacksByInventoryId(request)) as GetPacksByInventoryIdResponse ?? ServiceHelper.PopulateNullResponse<GetPacksByInventoryIdResponse>();
        }

        /// <summary>
        /// Called synchronously. A failed lookup shows the error and returns 0, so HoldPack then
        /// holds without asking.
        /// </summary>
        private int CheckExistingHeld()
        {
            int count = 0;
            GetPacksByInventoryIdResponse response = GetPacksByInventoryId(new GetPacksByInventoryIdRequest
            {
                InventoryId = PackInfo.InventoryId,
                PackStatusFilter = (int)PackStatus.Held
            });
            if (response.Success)
            {
                // Count the Pack Status in the response
                count = response.Packs.Count;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return count;
        }

        /// <summary>
        /// Requires an inventory item and a pack type. When an adjustment reason is needed, the
        /// close is deferred to GetAdjustmentReasonClosed.
        /// </summary>
        private void ClosePack()
        {
            // Check for selected inventory
            if (SelectedInventoryId == Guid.Empty || PackInfo.InventoryId == Guid.Empty)
            {
                MessageBoxHelper.Show("The pack inventory has not been set.");
                return;
            }

            if (PackInfo.PackTypeUdlvId == Guid.Empty)
            {
                MessageBoxHelper.Show("The pack type has not been set.");
                return;
            }

            // If we are closing and reopening/reclosing, we need an adjustment reason.
            if (!NeedsAdjustmentReason())
            {
                PackInfo.PackStatus = PackStatus.Closed;
                UpdatePack();
            }
        }

        /// <summary>
        /// Skips the inventory, pack type and adjustment reason checks; only the weight and
        /// quantity checks in UpdatePack still apply.
        /// </summary>
        private void RemoteClosePack()
        {
            PackInfo.PackStatus = PackStatus.Closed;
            UpdatePack();
        }

        /// <summary>
        /// Opens the adjustment reason lookup when a pack loaded as Closed now has a different net
        /// weight. New packs and packs loaded in other statuses have no loaded weight and never
        /// need one.
        /// </summary>
        private bool NeedsAdjustmentReason()
        {
            if (_loadedNetWeight != null && _loadedNetWeight != PackInfo.NetWeight)
            {
                var result = new ViewResultEventSinks { ViewClosed = GetAdjustmentReasonClosed };
                Controller.Action("Shared", "AdjustmentReasonLookup", null, result);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cancelling leaves the pack unsaved. Otherwise the reason code is kept for this and later
        /// saves, and the close goes ahead.
        /// </summary>
        private void GetAdjustmentReasonClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as AdjustmentReasonLookupViewModel;
            if (model == null || model.IsCancel)
            {
                return;
            }
            _adjustmentreason = model.SelectedAdjustmentReason.CodeValue;
            PackInfo.PackStatus = PackStatus.Closed;
            UpdatePack();
        }

        /// <summary>
        /// The void helper handles the Void_Pack role check and the reason; VoidPackImplementation
        /// runs only when it calls back.
        /// </summary>
        private void VoidPack()
        {
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = PackInfo.Id,
                ReferenceNumber = PackInfo.TagNumber.ToString(),
                ReferenceType = VoidType.Pack,
                RoleIdentifier = RoleType.Void_Pack
            }, VoidPackImplementation, this);
        }

        /// <summary>
        /// A Void status always passes CheckWeightAndQuantity, so this saves without weight
        /// prompts.
        /// </summary>
        private void VoidPackImplementation()
        {
            PackInfo.PackStatus = PackStatus.Void;
            UpdatePack();
        }

        #endregion

        /// <summary>
        /// Service wrapper returning a populated response instead of null.
        /// </summary>
        private static UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.UnlockPack(request)) as UnlockPackResponse ?? ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
        }

        /// <summary>
        /// Skipped while PackId is Guid.Empty. OnClose passes supressError so closing never shows
        /// an unlock error.
        /// </summary>
        private void UnlockPack(bool supressError = false)
        {
            if (PackId == Guid.Empty)
            {
                return;
            }

            AsyncWorker.Execute(() => UnlockPack(new UnlockPackRequest { PackId = PackId }),
              response =>
              {
                  if (!response.Success && !supressError)
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, null);
        }

        private static LockPackResponse LockPack(LockPackRequest request)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.LockPack(request)) as LockPackResponse ?? ServiceHelper.PopulateNullResponse<LockPackResponse>();
        }

        /// <summary>
        /// Errors are shown, but the caller does not wait for the lock result before continuing.
        /// </summary>
        private void LockPack(Guid packId)
        {
            AsyncWorker.Execute(() => LockPack(new LockPackRequest { PackId = packId }),
              response =>
              {
                  if (!response.Success)
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, null);
        }

        /// <summary>
        /// Holds the copies text box between showing the dialog and reading it in the OK callback.
        /// </summary>
        private TextBox _printCopyBox { get; set; }
        
        /// <summary>
        /// Printing needs a configured report and printer; either missing shows a message and
        /// nothing prints.
        /// </summary>
        private void PrintTag(Guid packId)
        {
            // Get the Report
            var reportId = ComputerSettings.InventoryTagReportId;

            if (reportId == null)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.cReportNoSetupMessage));
                return;
            }

            var printer = ComputerSettings.InventoryTagPrinter;
            if (printer == null || string.IsNullOrEmpty(printer))
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.cReportNoPrinterMessage));
                return;
            }

            // With the dialog, the copies count comes from the user; otherwise from
            // ComputerSettings.InventoryTagPrintCopies.
            if (ComputerSettings.InventoryTagPrintWithDialog)
            {
                _printCopyBox  = new TextBox { Width = 100, Text = "1" };
                MessageBoxHelper.Show("Please enter the # of copies you would like to print", "Select Print Copies",
                 MessageBoxButtons.OKCancel, MessageBoxImages.None, result =>
                    {
                        if (result.ModelMessageBox.Result == MessageBoxResults.OK)
                        {
                            try
                            {
                                // Empty text prints one copy; "3" prints three; text such as "abc"
                                // makes Convert.ToInt32 throw, and the catch shows the print
                                // failure in the status bar.
                                var printCopies = string.IsNullOrEmpty(_printCopyBox.Text) ? 1 : Convert.ToInt32(_printCopyBox.Text);
                                PrintTagImplmentation(packId, (Guid)reportId, printCopies.ToString());
                            }
                            catch (Exception ex)
                            {
                                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.cReportPrintFailedMessage) + ":" + ex.Message);
                            }
                        }
                    }, contentControl: _printCopyBox);
            }
            else
            {
                PrintTagImplmentation(packId, (Guid)reportId, ComputerSettings.InventoryTagPrintCopies.ToString());
            }
        }

        /// <summary>
        /// Passes the pack id as a hidden filter plus the configured printer and the copies count
        /// as text.
        /// </summary>
        private void PrintTagImplmentation(Guid packId, Guid reportId, string printCopies)
        {

            var parameters = new List<ReportParameterViewModel>
            {
                            new ReportParameterViewModel
                                {
                                    ParameterName = "PackId",
                                    GuidValue = packId,
                                    IsFilter = true,
                                    ParameterType = ReportParameterControlTypes.Hidden
                                },
                                new ReportParameterViewModel
                                {
                                    ParameterName = "Printer",
                                    TextValue = ComputerSettings.InventoryTagPrinter,
                                    Text1 = "pack",
                                    ParameterType = ReportParameterControlTypes.Printer
                                },
                                new ReportParameterViewModel
                                {
                                    ParameterName = "NumberPrintCopies",
                                    TextValue = printCopies,
                                    ParameterType = ReportParameterControlTypes.Printer
                                },
                        };

          
     
            Helper.PrintReportById(reportId, parameters, true);


        }
        #region Private Methods

        /// <summary>
        /// Unlocks the pack without error messages, then clears the server session for the
        /// session's item ids. Runs on every view close and at the start of each ResetMain.
        /// </summary>
        private void OnClose()
        {
            UnlockPack(supressError: true);

            var savePackRequest = new SavePackRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, SessionAmountType.None) };
            SessionHelper.PostServiceClearSession(savePackRequest, CurrentSession.ModelId, CurrentSession.SessionId, false);
        }

        #endregion

        /// <summary>
        /// Read by callers after the view closes; not set anywhere in this class.
        /// </summary>
        public bool IsCancel { get; set; }
    }
}
