/*
 * Runs the contract wizard's items page, where a grid of touch buttons adds inventory items to the
 * contract and, for Direct shipments, to the shipment as well. The constructor copies the contract
 * and shipment from the wizard info, sets the visibility defaults, starts the unit-of-measure
 * load, loads the configured inventory menu and then builds the commands. A menu button press
 * fetches the inventory item from the back-office service, and its callback builds the contract
 * item and, for Direct shipments, the matching shipment item. Scale readings and price overrides
 * arrive through view callbacks that rewrite the selected shipment item and recompute amounts by
 * converting net weight from the scale unit to the invoice unit and multiplying by price. The
 * wizard base calls Refresh when the page is shown, IsValid to allow moving on and Update to save
 * the contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    /// <summary>
    /// Wizard page of type Items that can never be skipped; Contract, Shipment and the loaded unit
    /// list are the shared state that every handler below reads and changes.
    /// </summary>
    public class ContractWizardInventoryItemsMenuViewModel : ContractWizardPageViewModelBase, IViewModelExtended
    {
        private string _grossDisplay;
        public string GrossDisplay
        {
            get
            {
                // The caption is looked up in TextOptions on every read, and First throws if no
                // entry has the Gross binding; the setter's value is not used by this getter.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text;
            }
            set { _grossDisplay = value; }
        }

        private string _tareDisplay;
        public string TareDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text;
            }
            set { _tareDisplay = value; }
        }

        public string ShipmentNumberDisplay
        {
            get
            {
                // The binding code is compared as an Int32, and First throws
                // InvalidOperationException if no text entry carries that code.
                return TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 340).Text;
            }
        }

        private string _disclaimerText;
        public string DisclaimerText
        {
            get
            {
                // The text is read fresh on each get, so whatever the setter stores is not what
                // bindings receive.
                return TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 464).Text; }
            set { _disclaimerText = value; }
        }

        private string _currentUser;
        public string CurrentUser
        {
            // Always returns the signed-in principal's name, whatever was last assigned.
            get { return User.FenlaRaPrincipal.CurrentUserName; }
            set { _currentUser = value; }
        }

        /// <summary>
        /// The order matters: SetTypeDefaults reads Shipment.ShipmentType and the menu load reads
        /// Contract.YardId, so both must be assigned first; LoadUnits only starts a fetch, and its
        /// list is filled later in the completion callback.
        /// </summary>
        public ContractWizardInventoryItemsMenuViewModel(ContractWizardInfoDataModel info)
            : base(info)
        {
            Contract = info.Contract;
            Shipment = info.Shipment;

            SetTypeDefaults();
            LoadUnits();
            LoadMenuData();
            InitializeButtons();
        }

        #region Properties

        /// <summary>
        /// Set only when an inventory item is added, so DataRelatedShipmentType keeps the enum
        /// default until the first item goes in.
        /// </summary>
        private ContractShipmentType _shipmentType;

        public ContractWizardHeadDataModel Contract { get; set; }

        private ContractWizardShipmentHeadDataModel _shipment;
        public ContractWizardShipmentHeadDataModel Shipment
        {
            get { return _shipment; }
            set
            {
                _shipment = value;
                // Raises the change notice so bindings on shipment totals and numbers re-read the
                // new head.
                NotifyChanged("Shipment");
            }
        }

        private System.Windows.Visibility _disclaimerVisibility;
        public System.Windows.Visibility DisclaimerVisibility
        {
            get { return _disclaimerVisibility; }
            set
            {
                _disclaimerVisibility = value;
                // Visible only while the contract has no items; RefreshItemView is the only place
                // here that changes it after construction.
                NotifyChanged("DisclaimerVisibility");
            }
        }

        public string ViewTitle
        {
            // Uses the same text code as DisplayName, so the title and the wizard page name always
            // match.
            get { return TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 463).Text; }
        }

        public string TotalShipmentCount
        {
            // Counts contract items, not shipment items, and formats with the invariant culture so
            // the digits don't depend on the machine's locale.
            get { return Contract.ContractItems.Count.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public string TotalNetWeightDisplay
        {
            get
            {
                // Sums every shipment item's net weight, rounds to two places and formats with two
                // decimals; for example 12.341 and 0.005 give 12.346, shown as "12.35", and an
                // empty list gives "0.00".
                return string.Format("{0:0.00}", Math.Round(Shipment.ShipmentItems.Sum(itm => itm.TotalNetWeight), 2));
            }
        }

        public string TotalExtendedAmountDisplay
        {
            get
            {
                // Totals the shipment items' extended amounts the same way; UpdateItemWeights and
                // RefreshShipmentView raise the change notice that makes bindings re-read it.
                return string.Format("{0:0.00}", Math.Round(Shipment.ShipmentItems.Sum(itm => itm.ExtendedAmount), 2));
            }
        }

        public ViewAction HomeCmd { get; set; }

        private ContractItemDataModel _itemInfo;
        public ContractItemDataModel ItemInfo
        {
            get { return _itemInfo; }
            set
            {
                _itemInfo = value;
                NotifyChanged("ItemInfo");
            }
        }

        public ShipmentItemDataModel SelectedShipmentItem { get; set; }
        private ContractItemQuickDataModel _selectedContractItem;
        /// <summary>
        /// This setter raises no change notice itself, so callers that need the view updated raise
        /// SelectedContractItem explicitly.
        /// </summary>
        public ContractItemQuickDataModel SelectedContractItem
        {
            get { return _selectedContractItem; }
            set
            {
                _selectedContractItem = value;
                // Only a non-null selection reprices the matching shipment item; assigning null
                // just clears the field.
                if (value != null)
                    UpdateShipmentPrice();
            }
        }

        //UOMs: a list of Units of Measure pulled from the DB used in the old fashioned combo box:
        private List<UserDefinedComboListViewModel> _unitList = new List<UserDefinedComboListViewModel>();

        // number of buttons in the control
        private int _columns = 3;
        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public int Columns
        {
            get { return _columns; }
            set
            {
                // Values below one are clamped, so 0 or -3 becomes 1 and the grid never has zero
                // columns.
                if (value < 1) value = 1;
                _columns = value;

                NotifyChanged("Columns");
            }
        }

        private int _rows = 7;
        /// <summary>
        /// Gets or sets the rows.
        /// </summary>
        /// <value>The rows.</value>
        public int Rows
        {
            get { return _rows; }
            set
            {
                // The same clamp applies here, so a menu that reports 0 rows still yields a
                // one-row grid.
                if (value < 1) value = 1;
                _rows = value;

                NotifyChanged("Rows");
            }
        }

        /// <summary>
        /// Holds the last pressed menu button; TouchActionButtonClicked reads its behaviour and
        /// target ids from here.
        /// </summary>
        public TouchViewAction SelectedTouchActionButton { get; set; }
        /// <summary>
        /// Holds the menu currently shown; LoadTouchActionButtons fetches whatever this holds and
        /// does nothing when it is Guid.Empty.
        /// </summary>
        public Guid MenuId { get; set; }
        /// <summary>
        /// Set once from the computer settings, and the Home command returns to it.
        /// </summary>
        public Guid HomeMenuId { get; set; }
        /// <summary>
        /// Inventory id taken from the pressed AddInventory button and sent to LoadInventory.
        /// </summary>
        public Guid SelectedInventoryId { get; set; }

        public ViewAction GrossWeightCmd { get; set; }
        public ViewAction TareWeightCmd { get; set; }
        public ViewAction EditPriceCmd { get; set; }
        public ViewAction ViewPixCmd { get; set; }
        public ViewAction RemoveCmd { get; set; }

        private bool _canRemove;
        /// <summary>
        /// True exactly when the contract holds at least one item, as set by RefreshItemView.
        /// </summary>
        public bool CanRemove
        {
            get { return _canRemove; }
            set
            {
                _canRemove = value;
                NotifyChanged("CanRemove");
            }
        }

        private bool _menuEnabled;
        /// <summary>
        /// A button press turns this off at once, and RefreshItemView turns it back on except for a
        /// Direct shipment that already has items, so a Direct contract takes a single item from
        /// the menu.
        /// </summary>
        public bool MenuEnabled
        {
            get { return _menuEnabled; }
            set
            {
                _menuEnabled = value;
                NotifyChanged("MenuEnabled");
            }
        }
        private System.Windows.Visibility _takeWeightVisibility;
        public System.Windows.Visibility TakeWeightVisibility
        {
            get { return _takeWeightVisibility; }
            set
            {
                _takeWeightVisibility = value;
                NotifyChanged("TakeWeightVisibility");
            }
        }

        #endregion

        private void SetTypeDefaults()
        {
            // Hidden rather than collapsed, so the weight controls keep their layout space when
            // the shipment is not Direct.
            TakeWeightVisibility = Shipment.ShipmentType == ContractShipmentType.Direct
                                       ? System.Windows.Visibility.Visible
                                       : System.Windows.Visibility.Hidden;
            MenuEnabled = true;
        }

        private void InitializeButtons()
        {
            // Every caption must exist in TextOptions or First throws while the commands are being
            // built, before any command is assigned.
            EditPriceCmd = new ViewAction(TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 239).Text,
                false, (a, o) => GetPriceOverride());
            GrossWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text,
                false, (a, o) => GetScaleInput(ScaleStyle.Gross_Weight));
            TareWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text,
                false, (a, o) => GetScaleInput(ScaleStyle.Tare_Weight));
            HomeCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Home).Text,
                false, (a, o) => LoadHomeMenu(true));
            RemoveCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text,
                false, (a, o) => RemoveSelected());
        }

        private void RemoveSelected()
        {
            // With nothing selected the Remove command does nothing.
            if (SelectedContractItem == null)
                return;
            Contract.ContractItems.Remove(SelectedContractItem);

            // The shipment item is matched through its ContractItemId, so the contract item and
            // its shipment item leave together.
            var delItem = Shipment.ShipmentItems.FirstOrDefault(itm => itm.ContractItemId == SelectedContractItem.Id);
            Shipment.ShipmentItems.Remove(delItem);

            RefreshItemView();
            RefreshShipmentView();
        }

        private bool EnsureAnItemIsSelected()
        {
            // Falls back to the most recently added contract item and returns false only when
            // nothing is selected and the contract is empty.
            if (SelectedContractItem == null)
            {
                if (Contract.ContractItems.Count > 0)
                {
                    // Assigning through the setter also reprices the matching shipment item
                    // through UpdateShipmentPrice.
                    SelectedContractItem = Contract.ContractItems[Contract.ContractItems.Count - 1];
                    NotifyChanged("SelectedShipmentItem");
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        private static GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            var svcHelper = new ServiceHelper();
            // The as-cast turns a wrong response type into null, and a null result is replaced
            // with a populated failure response, so callers read Success instead of checking for
            // null.
            var result = svcHelper.Call<IBackOfficeService>(service => service.GetUnitsOfMeasureList(request)) as GetUnitsOfMeasureListResponse;
            if (result == null) result = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureListResponse>();
            return result;
        }

        private void LoadUnits()
        {
            // The list is appended to and never cleared, so it holds one entry per unit from this
            // single load; it is called only from the constructor.
            AsyncWorker.Execute(() => GetUnitsOfMeasureList(new GetUnitsOfMeasureListRequest()), (response) =>
            {
                if (response.Success)
                {
                    foreach (var uom in response.UnitsofMeasure)
                    {
                        _unitList.Add(new UserDefinedComboListViewModel() { Id = uom.Id, CodeValue = uom.Code });
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void LoadHomeMenu(bool fromHomeButton = false)
        {
            // With no home menu configured the Home command is ignored.
            if (HomeMenuId == Guid.Empty)
                return;
            MenuId = HomeMenuId;
            // Only the Home button path reloads; without the flag just MenuId moves.
            if (fromHomeButton)
                LoadTouchActionButtons();
        }

        private void LoadMenuData()
        {
            // When the setting is present, the home menu and the current menu both start from the
            // same id.
            if (ComputerSettings.InventoryMenuId != null)
            {
                HomeMenuId = ComputerSettings.InventoryMenuId.Value;
                MenuId = ComputerSettings.InventoryMenuId.Value;
                LoadTouchActionButtons();
            }
            else
            {
                // With no inventory menu configured, the page shows a message, closes itself and
                // opens the local computer settings editor for this computer's id.
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.No_Inventory_Menu_specified).Text);
                Controller.CloseViewForModel(this);
                Controller.Action("LocalComputerSettings", "Edit", new { id = ComputerSettings.Id }, null);
            }
        }

        private void LoadTouchActionButtons()
        {
            if (MenuId == Guid.Empty)
                return;

            // Cleared before the async fetch, so old buttons disappear at once instead of mixing
            // with the new menu.
            TouchActions.Clear();

            // The cache repository call is keyed by the current MenuId and the contract's yard; a
            // null menu reports failure through the status message below.
            AsyncWorker.Execute(() => Repositories.CacheMenuRepository.Instance.Get(new GetButtonMenuByYardRequest { MenuId = MenuId, YardId = Contract.YardId }), (menu) =>
            {
                if (menu != null)
                {
                    // Grid size is set before the blank filler runs, because
                    // AddButtonsToEmptySpaces walks Rows by Columns.
                    Rows = menu.Rows;
                    Columns = menu.Columns;

                    foreach (var mnuBtn in menu.Buttons)
                    {
                        var button = new TouchViewAction(mnuBtn.Caption, TouchActionButtonClicked);
                        // Mapper copies the same-named properties of the menu button onto the new
                        // touch action after it is built with its caption and click handler.
                        CODE.Framework.Core.Utilities.Mapper.Map(mnuBtn, button);
                        TouchActions.Add(button);
                    }

                    //Add the buttons to the empty spaces
                    AddButtonsToEmptySpaces();

                    //now update the view properties
                    RefreshItemView();
                }
                else
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Failure_to_load_touch_menu));
                }
            }, this);
        }

        private void TouchActionButtonClicked(TouchViewAction action)
        {
            // Disabled first so a second press can't start while a menu load or inventory fetch is
            // running; each branch below ends in a RefreshItemView that re-enables it.
            MenuEnabled = false;
            SelectedTouchActionButton = action;

            //check for a menu change
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GoToMenu)
            {
                //"jump" into the new menu... this will shift the view model data and reset the buttons.
                //The "BackCommand" after shifting the view moel to the new menu will pull up the old menu.
                if (SelectedTouchActionButton.GoToMenuId != null)
                {
                    MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                }

                // For GoToMenu the else-if below is skipped, so the menu is re-enabled by the load
                // callback's RefreshItemView instead.
                TouchActions.Clear();

                //set the buttons up
                LoadTouchActionButtons();
            }

            //since we are adding to the contract, first see if the item can be added first
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.AddInventory)
            {
                // A button with no usable inventory id adds nothing, and the menu is refreshed.
                if (SelectedTouchActionButton.InventoryId == null || SelectedTouchActionButton.InventoryId == Guid.Empty)
                {
                    RefreshItemView();
                    return;
                }
                //get the item
                SelectedInventoryId = SelectedTouchActionButton.InventoryId.Value;
                // LoadInventory continues asynchronously, and the item is added in its callback,
                // not here.
                LoadInventory();
            }
            else if (SelectedTouchActionButton.BehaviorType != TouchViewActionBehavior.GoToMenu)
            {
                // Buttons of any other behaviour, including blank filler buttons if they carry no
                // behaviour, just re-enable the menu.
                RefreshItemView();
            }
        }

        private static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var svcHelper = new ServiceHelper();
            // Follows the same pattern as the units call: a missing or mistyped result becomes a
            // populated failure response.
            var result = svcHelper.Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse;
            if (result == null) result = ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();

            return result;
        }

        private void LoadInventory()
        {
            // An empty inventory id makes no request, and the menu stays disabled until something
            // else refreshes it.
            if (SelectedInventoryId == Guid.Empty)
                return;

            AsyncWorker.Execute(() => GetInventoryItem(new GetInventoryItemRequest { Id = SelectedInventoryId, SkipSessionValidation = true }), (response) =>
            {
                if (response.Success)
                {
                    LoadInventoryToContractItem(response);
                }
                else
                {
                    // On failure the error is shown, and RefreshItemView re-enables the menu that
                    // the button press disabled.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    RefreshItemView();
                    return;
                }
            }, this);
        }

        /// <summary>
        /// Builds the Direct shipment line for a newly added contract item, linked through itemId.
        /// </summary>
        private void LoadInventorytoShipmentItem(GetInventoryItemResponse response, Guid itemId)
        {
            //Find the Unit of Measure that matches the inventory item.
            //or - if it does not exist then it will be set to the Default Unit of Measure wherever the item is used.
            var uomToSelectOnCombo = _unitList.FirstOrDefault(un => un.Id == (response.InventoryItem.PriceUomId ?? response.InventoryItem.DefaultUomId));

            var inventory = response.InventoryItem;
            UnitsofMeasureInformation uom = null;
            if (inventory.PriceUomId != null)
            {
                // The price unit code is looked up separately and only when the item has a price
                // unit, otherwise the shipment unit is used.
                uom = Helper.GetUnitOfMeasure(inventory.PriceUomId.Value);
            }

            // UnitOfMeasure and InvoiceUnitOfMeasure are later passed to Enum.Parse as
            // ConversionWeight names, so both must match an enum member or repricing throws
            // ArgumentException.
            var shipItem = new ShipmentItemDataModel
            {
                ShipmentHeadId = Shipment.Id,
                ContractItemId = itemId,
                UnitOfMeasureId = uomToSelectOnCombo?.Id ?? Shipment.UnitOfMeasureId,
                ShipmentItemStatus = ShipmentItemStatus.Pending,
                Description = inventory.PrintDescription,
                Price = inventory.Price,
                PriceUnitOfMeasure = uom?.Code ?? Shipment.UnitOfMeasure,
                InvoiceUnitOfMeasure = uomToSelectOnCombo?.CodeValue ?? Shipment.UnitOfMeasure,
                UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString()
            };

            Shipment.ShipmentItems.Add(shipItem);

            // Picks the first shipment item, which is the new one when the list was empty before
            // this add.
            SelectedShipmentItem = Shipment.ShipmentItems.FirstOrDefault();

            RefreshShipmentView();
        }

        private void LoadInventoryToContractItem(GetInventoryItemResponse response)
        {
            //Find the Unit of Measure that matches the inventory item.
            //or - if it does not exist then it will be set to the Default Unit of Measure wherever the item is used.
            var uomToSelectOnCombo = _unitList.FirstOrDefault(un => un.Id == (response.InventoryItem.PriceUomId ?? response.InventoryItem.DefaultUomId));

            var conItem = new ContractItemQuickDataModel
            {
                ContractHeadId = Contract.Id,
                InventoryId = response.InventoryItem.Id,
                InventoryCode = response.InventoryItem.Code,
                Description = response.InventoryItem.PrintDescription,
                Price = response.InventoryItem.Price,
                UnitOfMeasure = uomToSelectOnCombo?.CodeValue ?? Contract.UnitOfMeasure,
                UnitOfMeasureId = uomToSelectOnCombo?.Id ?? Contract.UnitOfMeasureId
            };
            // The contract item is added before the shipment line so that the shipment line can
            // point at conItem.Id.
            Contract.ContractItems.Add(conItem);

            // The setter's UpdateShipmentPrice runs before the shipment line exists, so its lookup
            // finds no match for this id and returns.
            SelectedContractItem = conItem;
            // Raised by hand because the SelectedContractItem setter does not notify.
            NotifyChanged("SelectedContractItem");

            if (Shipment.ShipmentType == ContractShipmentType.Direct)
            {
                LoadInventorytoShipmentItem(response, conItem.Id);
            }
            // Records the shipment type that these items were built for, which the wizard reads
            // through DataRelatedShipmentType.
            _shipmentType = Shipment.ShipmentType;

            RefreshItemView();
        }

        private void ResetView()
        {
            // For Direct shipments, only a contract with two or more items is emptied; a contract
            // with exactly one item is kept as it is.
            if (Shipment.ShipmentType == ContractShipmentType.Direct)
            {
                if (Contract.ContractItems.Count > 1)
                {
                    SelectedContractItem = null;
                    SelectedShipmentItem = null;

                    Contract.ContractItems.Clear();
                    Shipment.ShipmentItems.Clear();
                }
            }
            // For Container shipments each shipment line is reset to its defaults, and its
            // contract item's display values are recomputed from the reset weights.
            if (Shipment.ShipmentType == ContractShipmentType.Container && Shipment.ShipmentItems.Any())
            {
                foreach (var itm in Shipment.ShipmentItems)
                {
                    itm.DefaultItemValues();
                    UpdateItemWeights(itm);
                }
            }
            RefreshItemView();
            RefreshShipmentView();
        }

        private void RefreshItemView()
        {
            // A non-empty contract allows removal and hides the disclaimer; an empty one
            // re-enables the menu and shows the disclaimer.
            if (Contract.ContractItems.Count > 0)
            {
                CanRemove = true;
                MenuEnabled = Shipment.ShipmentType != ContractShipmentType.Direct;
                DisclaimerVisibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                CanRemove = false;
                MenuEnabled = true;
                DisclaimerVisibility = System.Windows.Visibility.Visible;
            }

            // TotalShipmentCount is raised because it counts contract items, which may have
            // changed.
            NotifyChanged("ItemInfoCollection");
            NotifyChanged("TotalShipmentCount");
        }

        private void RefreshShipmentView()
        {
            // Tells bindings to re-read the computed totals, which are summed fresh on every read.
            NotifyChanged("TotalNetWeightDisplay");
            NotifyChanged("TotalExtendedAmountDisplay");
            NotifyChanged("ItemInfoCollection");
        }

        /// <summary>
        /// Adds the buttons to empty spaces.
        /// </summary>
        private void AddButtonsToEmptySpaces()
        {
            // Despite the local names, the outer loop runs once per row (Rows) and the inner loop
            // once per column (Columns).
            int numberOfColumns = Rows;
            int numberOfRows = Columns;

            // Loop through each row
            for (int rowCount = 0; rowCount < numberOfColumns; rowCount++)
            {
                // Loop through each column
                for (int columnCount = 0; columnCount < numberOfRows; columnCount++)
                {
                    // Check for an existing button at the current location
                    if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
                    {
                        // Create and add a button
                        TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked) { Row = rowCount, Column = columnCount, BackgroundColor = System.Windows.Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString() });
                    }
                }
            }
            // Raised once after all the blanks are added, rather than per button.
            NotifyChanged("TouchActions");
        }

        /// <summary>
        /// Gets the price override.
        /// </summary>
        private void GetPriceOverride()
        {
            //make sure there is something that is selected.
            if (!EnsureAnItemIsSelected())
                return;

            // The edited price comes back in GetPriceOverrideClosed through the ViewClosed sink,
            // not as a return value.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetPriceOverrideClosed;

            // The customer fields come from the wizard Info contract, and the commodity, price and
            // unit come from the selected contract item.
            var model = new PriceLookupDataViewModel
            {
                CustomerId = Info.Contract.BillToId,//for the special overrides
                CustomerName = Info.Contract.BillToCustomerNumber,//for the alert
                CommodityId = SelectedContractItem.InventoryId,
                CommodityName = SelectedContractItem.Description,
                CurrentPrice = SelectedContractItem.Price,
                UnitOfMeasure = SelectedContractItem.UnitOfMeasure,
                TicketCurrencyHandler = null //for CalculationsForMiscellaneousInventory, MiscCharges, & UOMs
            };

            Controller.Action("VirtualKeyboard", "PriceOverrideInventory", new { model }, sinks);
        }

        /// <summary>
        /// Callback function for the price override window.
        /// After retrieving the value of the price override window,
        ///     it is set to the contract and shipment item values.
        /// </summary>
        /// <param name="sender">Passed in View Action object from the CODE Framework</param>
        /// <param name="args">View Result Object that contains the call back</param>
        private void GetPriceOverrideClosed(object sender, ViewResultEventArgs args)
        {
            // Any other result type, or a cancelled dialog, leaves the item as it was.
            var priceOverrideViewModel = args.ViewResult.Model as PriceOverrideViewModel;
            if (priceOverrideViewModel == null || priceOverrideViewModel.IsCancel)
                return;

            //set the item to reflect the new information

            if (priceOverrideViewModel.Price == SelectedContractItem.Price &&
                priceOverrideViewModel.SelectedCommodityUnit.CodeValue == SelectedContractItem.UnitOfMeasure)
                return; //that didn't change

            SelectedContractItem.UnitOfMeasure = priceOverrideViewModel.SelectedCommodityUnit.CodeValue;
            SelectedContractItem.UnitOfMeasureId = priceOverrideViewModel.SelectedCommodityUnit.Id;
            SelectedContractItem.Price = priceOverrideViewModel.Price;

            //If the shipment is Direct, set the Shipment info to match the Contract info
            if (Shipment.ShipmentType == ContractShipmentType.Direct)
            {
                // The shipment line is found through its contract item id; when there is none the
                // method returns before the weights are recomputed.
                SelectedShipmentItem = Shipment.ShipmentItems.FirstOrDefault(itm => itm.ContractItemId == SelectedContractItem.Id);

                if (SelectedShipmentItem == null)
                    return;
                // Marks the line as manually priced and copies the contract's unit and price onto
                // the invoice side.
                SelectedShipmentItem.IsManualCostOverride = true;
                SelectedShipmentItem.InvoiceUnitOfMeasure = SelectedContractItem.UnitOfMeasure;
                SelectedShipmentItem.Price = SelectedContractItem.Price;

                var scaleUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), SelectedShipmentItem.UnitOfMeasure);
                var invoiceUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), SelectedShipmentItem.InvoiceUnitOfMeasure);
                // The net weight is converted from the line's scale unit to its invoice unit and
                // multiplied by the new price.
                SelectedShipmentItem.ExtendedAmount = UnitConverter.ConvertToUnit(SelectedShipmentItem.TotalNetWeight, scaleUom, invoiceUom, false) * SelectedContractItem.Price;
            }

            //recalculate the weights
            UpdateItemWeights(SelectedShipmentItem);
        }

        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            // Scale capture applies only to Direct shipments and needs a contract item to be
            // selected.
            if (Shipment.ShipmentType != ContractShipmentType.Direct || SelectedContractItem == null)
                return;

            if (SelectedShipmentItem == null)
                SelectedShipmentItem = Shipment.ShipmentItems.FirstOrDefault();
            if (SelectedShipmentItem == null)
                return;

            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                // With no scales configured, a notification is shown with "<br>" markers turned
                // into real line breaks.
                Controller.Notification(TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 192).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // The weight log reference points at the shipment line's id, and the reading comes
            // back to ScaleCallback.
            ScaleHelperViewModel.CallScale(new ScaleParameters()
            {
                ScaleStyle = scaleStyle,
                TicketData = new Buy.JpeggerCaptureDataModel
                {
                    TicketNumber = Shipment.ShipmentNumber,
                    CommodityName = SelectedContractItem.Description,
                    CompanyName = Contract.BillToCompany ?? "",
                    Table = "Shipments",
                    ContainerNumber = Shipment.ContainerNumber,
                    BookingNumber = Shipment.BookingNumber
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.ContractShipmentItems,
                    ReferenceId = SelectedShipmentItem.Id
                }
            }, ScaleCallback);
        }

        private void ScaleCallback(IViewModelExtended viewModel)
        {
            // Only a ScaleViewModel result is applied; any other model is ignored.
            var scaleView = viewModel as ScaleViewModel;
            if (scaleView == null)
                return;

            SetScaleInput(scaleView);
        }

        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            // Returns 0 when there is no shipment or for any scale style other than gross or tare.
            var weight = 0m;
            if (Shipment == null)
                return weight;
            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    weight = Shipment.ShipmentItemsGrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    weight = Shipment.ShipmentItemsTareWeight;
                    break;
            }
            return weight;
        }

        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            if (SelectedShipmentItem == null)
                return;

            // A gross reading updates the shipment-level item totals; for example, gross 5000 with
            // tare 1200 gives net 3800.
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                Shipment.ShipmentItemsGrossWeight = scaleViewModel.TotalWeight;
                Shipment.ShipmentItemsNetWeight = Shipment.ShipmentItemsGrossWeight - Shipment.ShipmentItemsTareWeight;
                Shipment.ShipmentItemsUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                SelectedShipmentItem.TotalGrossWeight = scaleViewModel.TotalWeight;

                // Only Direct shipments mirror the reading, and its unit, onto the shipment
                // header.
                if (Shipment.ShipmentType == ContractShipmentType.Direct)
                {
                    Shipment.GrossWeight = scaleViewModel.TotalWeight;
                    Shipment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                    Shipment.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                }
            }
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                // A tare reading whose unit is not in the loaded unit list is ignored completely,
                // before any value is changed; gross readings have no such check.
                var foundConversionWeight = _unitList.FirstOrDefault(un => un.CodeValue == scaleViewModel.UnitsOfMeasure);
                if (foundConversionWeight == null)
                    return;
                Shipment.ShipmentItemsTareWeight = scaleViewModel.TotalWeight;
                Shipment.ShipmentItemsNetWeight = Shipment.ShipmentItemsGrossWeight - Shipment.ShipmentItemsTareWeight;
                Shipment.ShipmentItemsUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                SelectedShipmentItem.TotalTareWeight = scaleViewModel.TotalWeight;

                if (Shipment.ShipmentType == ContractShipmentType.Direct)
                {
                    Shipment.TareWeight = scaleViewModel.TotalWeight;
                    Shipment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                    Shipment.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                }
            }
            // The scale unit is taken from this reading and stored on the item, so
            // UpdateItemWeights later reprices with this unit.
            var scaleUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleViewModel.UnitsOfMeasure);
            SelectedShipmentItem.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
            // The invoice unit is kept from the line itself, and only the scale unit comes from
            // this reading.
            var invoiceUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), SelectedShipmentItem.InvoiceUnitOfMeasure);

            // Line net equals line gross minus line tare, for example 5000 − 1200 = 3800.
            SelectedShipmentItem.TotalNetWeight = SelectedShipmentItem.TotalGrossWeight - SelectedShipmentItem.TotalTareWeight;
            // Header net is recomputed from the header gross and tare, which only the Direct
            // branches above change.
            Shipment.NetWeight = Shipment.GrossWeight - Shipment.TareWeight;

            // The net weight is converted from the scale unit to the invoice unit and multiplied
            // by the shipment line's price.
            SelectedShipmentItem.ExtendedAmount = UnitConverter.ConvertToUnit(SelectedShipmentItem.TotalNetWeight, scaleUom, invoiceUom, false) * SelectedShipmentItem.Price;

            // The contract item display is updated after the line is changed, so it shows the new
            // weights.
            UpdateItemWeights(SelectedShipmentItem);
            RefreshShipmentView();
        }

        /// <summary>
        /// Does nothing for a null line or one with no matching contract item.
        /// </summary>
        private void UpdateItemWeights(ShipmentItemDataModel shipItem)
        {
            if (shipItem == null)
                return;

            //update the contract display
            var conItem = Contract.ContractItems.FirstOrDefault(itm => itm.Id == shipItem.ContractItemId);
            if (conItem == null)
                return;

            // Formats each weight rounded to two places with two decimals, for example 3800 as
            // "3800.00".
            conItem.GrossWeightDisplay = string.Format("{0:0.00}", Math.Round(shipItem.TotalGrossWeight, 2));
            conItem.TareWeightDisplay = string.Format("{0:0.00}", Math.Round(shipItem.TotalTareWeight, 2));
            conItem.NetWeightDisplay = string.Format("{0:0.00}", Math.Round(shipItem.TotalNetWeight, 2));

            var scaleUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), shipItem.UnitOfMeasure);
            var invoiceUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), shipItem.InvoiceUnitOfMeasure);
            // This extended amount uses the contract item's price, while the shipment line's
            // amount uses the line's own price.
            conItem.ExtendedAmount = UnitConverter.ConvertToUnit(shipItem.TotalNetWeight, scaleUom, invoiceUom, false) * conItem.Price;


            // Only the amount total is raised here; callers raise the weight totals through
            // RefreshShipmentView.
            NotifyChanged("TotalExtendedAmountDisplay");
        }

        private void UpdateShipmentPrice()
        {
            // Only Direct shipments keep a linked shipment line to reprice.
            if (SelectedContractItem == null || Shipment.ShipmentType != ContractShipmentType.Direct)
                return;

            var shipItem = Shipment.ShipmentItems.FirstOrDefault(itm => itm.ContractItemId == SelectedContractItem.Id);
            if (shipItem == null)
                return;

            if (shipItem.Price.Equals(decimal.Zero))
            {
                if (!SelectedContractItem.Price.Equals(decimal.Zero))
                    shipItem.Price = SelectedContractItem.Price;
            }

            // The amount is recomputed only when the line's scale unit differs from the contract
            // unit, using the contract unit as the target without storing it on the line.
            if (shipItem.UnitOfMeasure != SelectedContractItem.UnitOfMeasure)
            {
                var scaleUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), shipItem.UnitOfMeasure);
                var invoiceUom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), SelectedContractItem.UnitOfMeasure);
                shipItem.ExtendedAmount = UnitConverter.ConvertToUnit(shipItem.TotalNetWeight, scaleUom, invoiceUom, false) * shipItem.Price;
            }
            RefreshShipmentView();
        }

        private bool SaveData()
        {
            var contract = new ContractHeadInformation();
            // Mapper copies the same-named header fields, and each contract item is then mapped
            // into its own information object.
            CODE.Framework.Core.Utilities.Mapper.Map(Contract, contract);

            foreach (var conItem in Contract.ContractItems)
            {
                var infoItem = new ContractItemInformation();
                CODE.Framework.Core.Utilities.Mapper.Map(conItem, infoItem);
                contract.ContractItems.Add(infoItem);
            }

            var shipment = new ShipmentHeadInformation();
            shipment = null;

            // The save call runs synchronously, and the request's Shipment is null, so only the
            // contract and its items are sent.
            var response = SaveSpotContract(new SaveSpotContractRequest { Contract = contract, Shipment = shipment, YardId = YardOptions.YardId });
            if (response.Success)
            {
                // On success each item is flagged as saved; on failure the error is shown and
                // false tells the wizard that Update failed.
                foreach (var itm in Contract.ContractItems)
                {
                    itm.IsSaved = true;
                }
                return true;
            }
            MessageBoxHelper.ShowError(response.FailureInformation);

            return false;
        }

        private static SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            var svcHelper = new ServiceHelper();
            // A missing or mistyped result becomes a populated failure response, which SaveData
            // reads through Success.
            var results = svcHelper.Call<IBackOfficeService>(service => service.SaveSpotContract(request)) as SaveSpotContractResponse;
            if (results == null) results = ServiceHelper.PopulateNullResponse<SaveSpotContractResponse>();

            return results;
        }

        public override WizardPageType PageType
        {
            get { return WizardPageType.Items; }
        }

        internal override ContractShipmentType DataRelatedShipmentType
        {
            // Reports the shipment type that was recorded when the last item was added.
            get { return _shipmentType; }
        }

        internal override bool IsValid()
        {
            //You must add inventory item, unless AllowAddMaterials is enabled
            if (Contract.AllowAddMaterials)
                return true;
            return Contract.ContractItems.Any();
        }

        internal override bool CanSkip()
        {
            // The items page must always be completed and cannot be skipped.
            return false;
        }

        public override string DisplayName
        {
            // Uses the same text code as ViewTitle.
            get { return TextOptions.TextList.First(t => (Int32)t.BindingCodeEnum == 463).Text; }
        }

        internal override bool Update()
        {
            // Moving past the page saves the contract, and a failed save returns false.
            return SaveData();
        }

        internal override void Refresh()
        {
            // SetTypeDefaults runs first, but ResetView ends in RefreshItemView, which sets
            // MenuEnabled again from the current item count.
            SetTypeDefaults();
            ResetView();
        }

        public override long ContractNumber
        {
            // Passes the contract's number through to the wizard.
            get { return Contract.ContractNumber; }
        }

        public override long ShipmentNumber
        {
            // Passes the shipment's number through to the wizard.
            get { return Shipment.ShipmentNumber; }
        }

        public bool IsCancel { get; set; }
    }
}
