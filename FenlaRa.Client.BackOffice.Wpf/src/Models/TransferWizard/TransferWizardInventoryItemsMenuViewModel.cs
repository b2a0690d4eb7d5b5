/*
 * Lets the user build the line items of a transfer by choosing inventory buttons from a touch
 * menu, then enter scale weights, cost and margin cost for the selected line before the page saves
 * the transfer. The constructor starts background loads of the units of measure and the configured
 * menu. Menu clicks either move to another menu or fetch an inventory item and append it as a new
 * line. Every edit then funnels into RefreshItemView or RefreshTotalView, which recompute the UI
 * flags and raise change notifications for the totals. Update sends the whole transfer header and
 * its lines to the back-office service in one synchronous call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    /// View Model for the items page of the transfer wizard where the user selects inventory items from a touch menu and enters their weights and costs.
    /// </summary>
    public class TransferWizardInventoryItemsMenuViewModel : TransferWizardPageViewModelBase, IViewModelExtended
    {
        // Fields
        string _averageCostDisplay;
        string _disclaimerText;
        string _grossDisplay;
        string _marginDisplay;
        string _sendToDisplay;
        string _tareDisplay;
        /// <summary>
        /// Captured once in the constructor and returned by DataRelatedShipmentType, so later
        /// changes to Transfer.ShipmentType do not alter what the wizard base sees.
        /// </summary>
        readonly ContractShipmentType _shipmentType;
        bool _canRemove;
        string _currentUser;
        Visibility _disclaimerVisibility;
        TransferSentItemDataModel _itemInfo;
        bool _menuEnabled;
        TransferSentItemDataModel _selectedTransferItem;
        Visibility _takeWeightVisibility;

        /// <summary>
        /// Filled by the asynchronous LoadUnits callback; until that finishes, or if it fails,
        /// lookups against it find nothing and new lines take the transfer's unit instead.
        /// </summary>
        readonly List<UserDefinedComboListViewModel> _unitList = new List<UserDefinedComboListViewModel>();
        /// <summary>
        /// Grid size used before a menu arrives; LoadTouchActionButtons overwrites both values with
        /// the menu's own rows and columns.
        /// </summary>
        int _columns = 3;
        int _rows = 7;

        /// <summary>
        /// Constructs the view model
        /// </summary>
        public TransferWizardInventoryItemsMenuViewModel(TransferWizardInfoDataModel info)
            : base(info)
        {
            // Must be assigned first because SetTypeDefaults and every later step read Transfer;
            // LoadUnits and LoadMenuData only start background work and return before it
            // completes.
            Transfer = info.Transfer;
            SetTypeDefaults();
            _shipmentType = Transfer.ShipmentType;
            LoadUnits();
            LoadMenuData();
            InitializeButtons();
        }

        public string AverageCostDisplay
        {
            // Each display getter looks up localized text by binding code with First, which throws
            // InvalidOperationException when no entry carries that code.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cost).Text; }
            set { _averageCostDisplay = value; }
        }

        public string MarginDisplay
        {
            // The margin caption gets " $" appended to the looked-up text.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MarginCost).Text + " $"; }
            set { _marginDisplay = value; }
        }

        public string SendToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Destination).Text; }
            set { _sendToDisplay = value; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text; }
        }

        public string GrossDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; }
            set { _grossDisplay = value; }
        }

        public string TareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; }
            set { _tareDisplay = value; }
        }

        public string ShipmentNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferSummaryNumber).Text; }
        }

        public string DisclaimerText
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectUserShipmentType).Text; }
            set { _disclaimerText = value; }
        }

        public ViewAction AddMarginCostCmd { get; set; }

        public string CurrentUser
        {
            // Read from the principal on every get rather than from a stored value.
            get { return FenlaRaPrincipal.CurrentUserName; }
            set { _currentUser = value; }
        }

        public TransferSentHeadDataModel Transfer { get; set; }

        public Visibility DisclaimerVisibility
        {
            get { return _disclaimerVisibility; }
            set
            {
                _disclaimerVisibility = value;
                NotifyChanged("DisclaimerVisibility");
            }
        }

        public string TotalItemCount
        {
            // Formatted with the invariant culture; the view learns of changes only through the
            // notification raised in RefreshItemView.
            get { return Transfer.Items.Count.ToString(CultureInfo.InvariantCulture); }
        }

        public string TotalNetWeightDisplay
        {
            // Sums NetWeight over all lines, rounds to two decimals and formats with the current
            // culture; for example 12.3 + 4.456 = 16.756 shows as "16.76".
            get { return String.Format("{0:0.00}", Math.Round(Transfer.Items.Sum(itm => itm.NetWeight), 2)); }
        }

        public string TotalCostDisplay
        {
            // Same rounding and formatting as the weight total, applied to the sum of each line's
            // Cost.
            get { return String.Format("{0:0.00}", Math.Round(Transfer.Items.Sum(itm => itm.Cost), 2)); }
        }

        public ViewAction HomeCmd { get; set; }

        public TransferSentItemDataModel ItemInfo
        {
            get { return _itemInfo; }

            set
            {
                _itemInfo = value;
                NotifyChanged("ItemInfo");
            }
        }

        /// <summary>
        /// The setter raises no notification, so code that needs the view to follow a new selection
        /// calls NotifyChanged("SelectedTransferItem") itself, as EnsureAnItemIsSelected and
        /// RefreshItemView do.
        /// </summary>
        public TransferSentItemDataModel SelectedTransferItem
        {
            get { return _selectedTransferItem; }
            set { _selectedTransferItem = value; }
        }

        public int Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                // Values below one are clamped, so a menu reporting 0 columns yields 1 and
                // AddButtonsToEmptySpaces still lays out at least one cell per row.
                if (value < 1) { value = 1; }

                _columns = value;
                NotifyChanged("Columns");
            }
        }

        public int Rows
        {
            get
            {
                return _rows;
            }
            set
            {
                if (value < 1) { value = 1; }

                _rows = value;
                NotifyChanged("Rows");
            }
        }

        public TouchViewAction SelectedTouchActionButton { get; set; }

        /// <summary>
        /// Menu whose buttons are currently shown; GoToMenu buttons change it, and the Home button
        /// resets it to HomeMenuId.
        /// </summary>
        public Guid MenuId { get; set; }

        public Guid HomeMenuId { get; set; }

        public Guid SelectedInventoryId { get; set; }

        public ViewAction GrossWeightCmd { get; set; }
        public ViewAction TareWeightCmd { get; set; }
        public ViewAction EditPriceCmd { get; set; }
        public ViewAction ViewPixCmd { get; set; }
        public ViewAction RemoveCmd { get; set; }

        public bool CanRemove
        {
            get { return _canRemove; }
            set
            {
                _canRemove = value;
                NotifyChanged("CanRemove");
            }
        }

        public bool MenuEnabled
        {
            get { return _menuEnabled; }
            set
            {
                _menuEnabled = value;
                NotifyChanged("MenuEnabled");
            }
        }

        public Visibility TakeWeightVisibility
        {
            get { return _takeWeightVisibility; }
            set
            {
                _takeWeightVisibility = value;
                NotifyChanged("TakeWeightVisibility");
            }
        }

        public bool IsCancel { get; set; }

        void SetTypeDefaults()
        {
            // Gross and tare buttons are shown only for inbound transfers, which matches the early
            // return at the top of GetScaleInput.
            TakeWeightVisibility = Transfer.ShipmentType == ContractShipmentType.Inbound ? Visibility.Visible : Visibility.Hidden;
            MenuEnabled = true;
        }

        void InitializeButtons()
        {
            // Initialize the cost override button
            EditPriceCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cost).Text,
                                        a => GetCostOverride());

            AddMarginCostCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddMarginCost).Text,
                                        a => GetMarginCostOverride());

            // Initialize the gross weight button
            GrossWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text,
                                        a => GetScaleInput(ScaleStyle.Gross_Weight));

            // Initialize the tare weight button
            TareWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text,
                                        a => GetScaleInput(ScaleStyle.Tare_Weight));

            // Initialize the Home button
            HomeCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Home).Text,
                                        a => LoadHomeMenu(true));

            // Initialize the Remove button
            RemoveCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text,
                                        a => RemoveSelected());
        }

        /// <summary>
        /// This method removes an item
        /// </summary>
        void RemoveSelected()
        {
            if (SelectedTransferItem == null) return;

            // RefreshItemView afterwards moves the selection to the new last line, or to null when
            // the list is now empty.
            Transfer.Items.Remove(SelectedTransferItem);

            RefreshItemView();
        }

        /// <summary>
        /// This method gets the selected transfer item or last one in the entered items
        /// </summary>
        bool EnsureAnItemIsSelected()
        {
            // Returns false only when nothing is selected and the list is empty; otherwise it
            // falls back to the last line and notifies the view of the new selection.
            if (SelectedTransferItem == null)
            {
                if (Transfer.Items.Count > 0)
                {
                    SelectedTransferItem = Transfer.Items[Transfer.Items.Count - 1];
                    NotifyChanged("SelectedTransferItem");
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #region Inventory Units of Measure

        /// <summary>
        /// The "as" cast gives null when the call yields nothing of this type; the substituted null
        /// response lets callers test Success without a null check.
        /// </summary>
        static GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetUnitsOfMeasureList(request)) as GetUnitsOfMeasureListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureListResponse>();
            }
            return response;
        }

        void LoadUnits()
        {
            // The request runs off the UI thread and the callback fills _unitList; on failure the
            // error is shown and the list stays empty.
            AsyncWorker.Execute(() => GetUnitsOfMeasureList(new GetUnitsOfMeasureListRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var item in response.UnitsofMeasure)
                                        {
                                            _unitList.Add(new UserDefinedComboListViewModel { Id = item.Id, CodeValue = item.Code });
                                        }
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);

        }
        #endregion        
                
        #region Touch Menu

        void LoadHomeMenu(bool fromHomeButton = false)
        {
            // Does nothing when no home menu was recorded; without fromHomeButton it only resets
            // MenuId and leaves the current buttons in place.
            if (HomeMenuId == Guid.Empty) return;

            MenuId = HomeMenuId;

            if (fromHomeButton) LoadTouchActionButtons();
        }

        void LoadMenuData()
        {
            // Without a configured inventory menu the user is told, this view is closed and the
            // local computer settings editor opens; the early return leaves both menu ids at
            // Guid.Empty, so later menu loads do nothing.
            if (ComputerSettings.InventoryMenuId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MenuNotSelected).Text);

                Controller.CloseViewForModel(this);
                Controller.Action("LocalComputerSettings", "Edit",
                                  new { id = ComputerSettings.Id });

                return;
            }

            HomeMenuId = ComputerSettings.InventoryMenuId.Value;
            MenuId = ComputerSettings.InventoryMenuId.Value;

            LoadTouchActionButtons();
        }

        void LoadTouchActionButtons()
        {
            // Clears immediately, then fetches the menu for the current MenuId and the transfer's
            // yard in the background.
            if (MenuId == Guid.Empty) return;
            TouchActions.Clear();
            AsyncWorker.Execute(() => CacheMenuRepository.Instance.Get(new GetButtonMenuByYardRequest{ MenuId = MenuId, YardId = Transfer.YardId }),
                                menu =>
                                {
                                    if (menu != null)
                                    {
                                        // Rows and columns are set before the buttons are built so
                                        // AddButtonsToEmptySpaces fills the grid of the newly
                                        // loaded menu.
                                        Rows = menu.Rows;
                                        Columns = menu.Columns;
                                        foreach (var button in menu.Buttons)
                                        {
                                            var action = new TouchViewAction(button.Caption, TouchActionButtonClicked);
                                            Mapper.Map(button, action);
                                            TouchActions.Add(action);
                                        }

                                        AddButtonsToEmptySpaces();
                                    }
                                    else
                                    {
                                        // With no menu returned, only a status message appears and
                                        // the button list stays empty.
                                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MenuNotFound));
                                    }
                                }, this);
        }

        void TouchActionButtonClicked(TouchViewAction action)
        {
            // The menu is disabled only while a new inventory line is being added; RefreshItemView
            // turns it back on.
            SelectedTouchActionButton = action;
            // A GoToMenu button without a target leaves MenuId unchanged, so the current menu is
            // simply reloaded.
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GoToMenu)
            {
                if (SelectedTouchActionButton.GoToMenuId != null) MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                TouchActions.Clear();
                LoadTouchActionButtons();
                return;
            }

            // A commodity is added only when the button carries a non-empty inventory id that no
            // summary item already uses; a repeat press on an item already present does nothing.
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.AddCommodity &&
                SelectedTouchActionButton.InventoryId != null &&
                SelectedTouchActionButton.InventoryId != Guid.Empty &&  !Transfer.SummaryItems.Any(itm => itm.InventoryId == SelectedTouchActionButton.InventoryId))
            {
                // The menu is disabled before the fetch starts so further presses cannot queue
                // more lines while the item loads.
                MenuEnabled = false;
                SelectedInventoryId = SelectedTouchActionButton.InventoryId.Value;
                LoadInventory();
            }

        }

        #region Load Inventory

        static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();
            }
            return response;
        }

        void LoadInventory()
        {
            if (SelectedInventoryId == Guid.Empty) return;

            // The item lookup runs with session validation skipped, and only a successful response
            // reaches LoadInventoryToTransferItem.
            AsyncWorker.Execute(() => GetInventoryItem(new GetInventoryItemRequest
                                                           {
                                                               Id = SelectedInventoryId,
                                                               SkipSessionValidation = true
                                                           }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        LoadInventoryToTransferItem(response);
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);
        }
        void LoadInventoryToTransferItem(GetInventoryItemResponse response)
        {
            // chack the unit and make sure they are valid
            var unit = _unitList.FirstOrDefault(un => un.CodeValue == response.InventoryItem.AverageCostUnitOfMeasure);

            // New lines start with default weights and are appended at the end, which is where
            // RefreshItemView looks for the selection.
            var item = new TransferSentItemDataModel(null)
            {
                TransferSentHeadId = Transfer.Id,
                InventoryId = response.InventoryItem.Id,
                InventoryCode = response.InventoryItem.Code,
                Description = response.InventoryItem.PrintDescription,
                AverageCost = response.InventoryItem.AverageCost,
                UnitOfMeasure = unit == null ? Transfer.UnitOfMeasure : unit.CodeValue,
                UnitOfMeasureId = unit == null ? Transfer.UnitOfMeasureId : unit.Id
            };

            Transfer.Items.Add(item);
            RefreshItemView();
        }
        /// <summary>
        /// Reset the view
        /// </summary>
        void ResetView()
        {
            // Get rid of items if only one allowed
            if (Transfer.ShipmentType == ContractShipmentType.Inbound && Transfer.Items.Count > 1)
            {
                // An inbound transfer with more than one line is emptied entirely rather than
                // trimmed; three lines become zero, so the disclaimer shows and the menu is
                // re-enabled.
                Transfer.Items.Clear();
            }
            RefreshItemView();
        }
        /// <summary>
        /// Refresh the view
        /// </summary>
        void RefreshItemView()
        {
            TakeWeightVisibility = Transfer.ShipmentType == ContractShipmentType.Inbound ? Visibility.Visible : Visibility.Hidden;
            // Selection moves to the last line, which is the one just added.
            SelectedTransferItem = Transfer.Items.LastOrDefault();
            NotifyChanged("SelectedTransferItem");

            // With lines present, Remove is enabled, the disclaimer is hidden and the menu stays
            // usable only for non-inbound transfers; an inbound transfer therefore takes a single
            // line from the menu until it is removed.
            if (Transfer.Items.Count > 0)
            {
                CanRemove = true;
                MenuEnabled = Transfer.ShipmentType != ContractShipmentType.Inbound; // so they can get more outbound on it
                DisclaimerVisibility = Visibility.Hidden;
            }
            else
            {
                CanRemove = false;
                MenuEnabled = true;
                DisclaimerVisibility = Visibility.Visible;
            }

            // TotalItemCount and the totals are refreshed from here.
            NotifyChanged("TotalItemCount");
            RefreshTotalView();
        }

        /// <summary>
        /// Refresh the total view
        /// </summary>
        void RefreshTotalView()
        {
            // Only the two totals are refreshed here; the item count is notified separately by
            // RefreshItemView.
            NotifyChanged("TotalNetWeightDisplay");
            NotifyChanged("TotalCostDisplay");
        }

        /// <summary>
        /// This method is used to display the buttons like a grid row count times column count
        /// Since the width of the buttons are Auto Width. This method helps diplay them in grid format if approriate empty spaces are transfer no Visual Area through the grid.
        /// Next when the screen becomes visible, the buttons width auto rellocates the size and fits the grid view approriately.
        /// </summary>
        void AddButtonsToEmptySpaces()
        {
            // Walks every cell of the Rows by Columns grid and adds a blank placeholder wherever
            // no button occupies that position; a 3-column, 7-row menu with 18 buttons on distinct
            // cells gets 3 placeholders.
            int _Rows = Rows,
                _Columns = Columns;

            for (int rowCount = 0; rowCount < _Rows; rowCount++)
            {
                for (int columnCount = 0; columnCount < _Columns; columnCount++)
                {
                    // Scans the whole button list once per cell, so the work grows with cells
                    // times buttons.
                    if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
                    {
                        TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked) { Row = rowCount, Column = columnCount, BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString() });
                    }
                }
            }
            NotifyChanged("TouchActions");
        }
        #endregion

        /// <summary>
        /// This method gathers the cost override screen
        /// </summary>
        void GetCostOverride()
        {
            // Get the keypad value
            if (!EnsureAnItemIsSelected()) return;

            // The override dialog reports back through the ViewClosed sink, so the price update
            // happens in GetCostOverrideClosed after the dialog closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCostOverrideClosed;

            var data = new PriceLookupDataViewModel
            {
                CommodityId = SelectedTransferItem.InventoryId,
                CommodityName = SelectedTransferItem.Description,
                CurrentPrice = SelectedTransferItem.AverageCost,
                UnitOfMeasure = SelectedTransferItem.UnitOfMeasure,
                TicketCurrencyHandler = null
            };

            Controller.Action("VirtualKeyboard", "PriceOverrideInventory", new { priceLookupDataViewModel = data }, sinks);
        }

        /// <summary>
        /// This method updates the cost 
        /// </summary>
        void GetCostOverrideClosed(object sender, ViewResultEventArgs args)
        {
            // get the view model
            var vm = args.ViewResult.Model as PriceOverrideViewModel;

            // check cancel state
            if (vm == null || vm.IsCancel) return;

            // no change to prices do nothing
            if (vm.Price == SelectedTransferItem.Cost && vm.SelectedCommodityUnit.CodeValue == SelectedTransferItem.UnitOfMeasure) return;

            // convert weights to the new uom
            var currentUOM = SelectedTransferItem.UnitOfMeasure;

            // update sold price and pickup unit of measure
            SelectedTransferItem.UnitOfMeasure = vm.SelectedCommodityUnit.CodeValue;
            SelectedTransferItem.UnitOfMeasureId = vm.SelectedCommodityUnit.Id;
            SelectedTransferItem.AverageCost = vm.Price;

            // convert the scale weight to new unit of measure
            var convFrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), currentUOM);
            var convTo = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), SelectedTransferItem.UnitOfMeasure);
            SelectedTransferItem.GrossWeight = UnitConverter.ConvertToUnit(SelectedTransferItem.GrossWeight, convFrom, convTo, false);
            SelectedTransferItem.TareWeight = UnitConverter.ConvertToUnit(SelectedTransferItem.TareWeight, convFrom, convTo, false);

            // Net is recomputed only after both gross and tare have been converted, so all three
            // values stay in the same unit.
            SelectedTransferItem.NetWeight = SelectedTransferItem.GrossWeight - SelectedTransferItem.TareWeight;

            RefreshTotalView();

        }
        /// <summary>
        /// This method gathers the margin cost override screen
        /// </summary>
        void GetMarginCostOverride()
        {
            // Get the keypad value
            if (!EnsureAnItemIsSelected()) return;

            // Follows the same dialog pattern as the cost override, but seeds the dialog with the
            // line's MarginCost and routes the result to GetMarginCostOverrideClosed.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetMarginCostOverrideClosed;

            var data = new PriceLookupInventoryDataViewModel
            {
                InventoryId = SelectedTransferItem.InventoryId,
                InventoryName = SelectedTransferItem.Description,
                CurrentPrice = SelectedTransferItem.MarginCost,
                UnitOfMeasure = SelectedTransferItem.UnitOfMeasure
            };

            Controller.Action("VirtualKeyboard", "PriceOverrideInventory", new { priceLookupDataViewModel = data }, sinks);
        }

        /// <summary>
        /// This method updates the margin cost 
        /// </summary>
        void GetMarginCostOverrideClosed(object sender, ViewResultEventArgs args)
        {
            // get the view model
            var vm = args.ViewResult.Model as PriceOverrideViewModel;

            // check cancel state
            if (vm == null || vm.IsCancel) return;

            // no change to prices do nothing
            if (vm.Price == SelectedTransferItem.MarginCost && vm.SelectedCommodityUnit.CodeValue == SelectedTransferItem.UnitOfMeasure) return;

            // Only MarginCost is written; the unit chosen in the dialog takes part in the
            // no-change check but is not stored on the line.
            SelectedTransferItem.MarginCost = vm.Price;

            RefreshTotalView();

        }
        /// <summary>
        /// This method gathers the input from the scale form or async call back
        /// </summary>
        void GetScaleInput(ScaleStyle scaleStyle)
        {
            // Weights are taken only for inbound transfers, consistent with TakeWeightVisibility.
            if (Transfer.ShipmentType != ContractShipmentType.Inbound) return;

            // The scale is not opened when the list is empty and nothing can be selected.
            if (SelectedTransferItem == null) SelectedTransferItem = Transfer.Items.FirstOrDefault();
            if (SelectedTransferItem == null) return;

            // With no scales configured, a notification is shown with its "<br>" markers turned
            // into line breaks, and no scale is opened.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NoScaleDefined).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // Seeds the scale with the line's current gross or tare value and ties the weight log
            // to this line's Id; ScaleCallback receives the result.
            ScaleHelperViewModel.CallScale(new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                {
                    TicketNumber = Transfer.TransferNumber,
                    NumberPrefix = "T",
                    CommodityName = SelectedTransferItem.Description,
                    CompanyName = Transfer.DestinationYardName ?? "",
                    Table = "Shipments",
                    BookingNumber = Transfer.BookingNumber
                },
                GrossOrQuantityValue = GetScaleStyleValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.TransferSentItem,
                    ReferenceId = SelectedTransferItem.Id
                }
            }, ScaleCallback);

        }

        /// <summary>
        /// This method gathers the input from the scale form or async call back
        /// </summary>
        void ScaleCallback(IViewModelExtended viewModel)
        {
            var scale = viewModel as ScaleViewModel;
            // Any result other than a ScaleViewModel is ignored.
            if (scale == null) return;

            SetScaleInput(scale);
        }

        decimal GetScaleStyleValue(ScaleStyle scaleStyle)
        {
            // Starts at zero, so zero is returned when nothing is selected or when the style is
            // neither gross nor tare.
            var result = new decimal();

            if (SelectedTransferItem == null) return result;

            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    result = SelectedTransferItem.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    result = SelectedTransferItem.TareWeight;
                    break;
            }

            return result;
        }

        /// <summary>
        /// This method sets the data entered by the user based on the form type selected
        /// </summary>
        void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            // Looks up the selected line again inside Transfer.Items by Id, so if that line is no
            // longer in the list nothing is written.
            var item = Transfer.Items.FirstOrDefault(itm => itm.Id == SelectedTransferItem.Id);
            if (item == null) return;

            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                // see if item has a tare then re-align the tare to the unit of measure the item is using
                if (item.TareWeight != 0 && item.UnitOfMeasure != scaleViewModel.UnitsOfMeasure)
                {
                    var convFrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure);
                    var convTo = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleViewModel.UnitsOfMeasure);
                    item.TareWeight = UnitConverter.ConvertToUnit(item.TareWeight, convFrom, convTo, false);
                }

                item.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                item.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                item.GrossWeight = scaleViewModel.TotalWeight;
                item.NetWeight = item.GrossWeight - item.TareWeight;
            }
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                // Mirrors the gross branch: an existing non-zero gross is converted into the
                // scale's unit before the new tare is stored and net is recomputed.
                if (item.GrossWeight != 0 && item.UnitOfMeasure != scaleViewModel.UnitsOfMeasure)
                {
                    var convFrom = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure);
                    var convTo = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleViewModel.UnitsOfMeasure);
                    item.GrossWeight = UnitConverter.ConvertToUnit(item.GrossWeight, convFrom, convTo, false);
                }

                item.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                item.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                item.TareWeight = scaleViewModel.TotalWeight;
                item.NetWeight = item.GrossWeight - item.TareWeight;
            }

            RefreshTotalView();
        }

        void UpdateTransferWeight()
        {
            // All line weights are assumed to share the first line's unit, with LB used when there
            // are no lines, where both sums are zero; for example, gross 500 and 300 sum to 800,
            // which is converted into the transfer's unit.
            var convTo = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Transfer.UnitOfMeasure);

            var itemUOM = ConversionWeight.LB;
            var firstItem = Transfer.Items.FirstOrDefault();
            if (firstItem != null) itemUOM = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), firstItem.UnitOfMeasure);

            Transfer.ItemGrossWeight = UnitConverter.ConvertToUnit(Transfer.Items.Sum(itm => itm.GrossWeight), itemUOM, convTo, false);
            Transfer.ItemTareWeight = UnitConverter.ConvertToUnit(Transfer.Items.Sum(itm => itm.TareWeight), itemUOM, convTo, false);
            // ItemTareWeight has already been converted to the transfer unit on the line above; any
            // change to this line must keep both operands in the same unit.
            Transfer.ItemNetWeight = Transfer.ItemGrossWeight - Transfer.ItemTareWeight;
        }
        #region Save Transfer

        static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveTransferSent(request)) as SaveTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
            }
            return response;
        }

        bool SaveData()
        {
            // Header weights are computed before mapping so the mapped entity carries them; only
            // inbound transfers get this step.
            if (Transfer.ShipmentType == ContractShipmentType.Inbound) UpdateTransferWeight();

            var transferEntity = new TransferSentHeadInformation();
            Mapper.Map(Transfer, transferEntity);

            foreach (var item in Transfer.Items)
            {
                var itemEntity = new TransferSentItemInformation();

                Mapper.Map(item, itemEntity);

                transferEntity.Items.Add(itemEntity);
            }
            // Prefix and number are concatenated as text; for example, prefix " AB " and number
            // 1234 give "AB1234".
            transferEntity.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + transferEntity.TransferNumber;

            var request = new SaveTransferSentRequest
            {
                Transfer = transferEntity,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, transferEntity.Id, this)
            };

            // The service call is synchronous and runs on the caller's thread.
            var response = SaveTransferSent(request);
            // On success every line is flagged as saved and true is returned; on failure the error
            // is shown unless the response suppresses it, and false is returned.
            if (response.Success)
            {
                foreach (var item in Transfer.Items)
                {
                    item.IsSaved = true;
                }

                return true;

            }

            if (!response.SuppressMessage) MessageBoxHelper.ShowError(response.FailureInformation);

            return false;
        }

        #endregion

        #endregion


        #region Parent Overrides

        public override WizardPageType PageType
        {
            get { return WizardPageType.Items; }
        }

        /// <summary>
        /// Returns the shipment type captured at construction, not the transfer's current value.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return _shipmentType; }
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossAndTare).Text; }
        }

        public override long TransferNumber
        {
            get { return Transfer.TransferNumber; }
        }

        internal override bool IsValid()
        {
            // The page counts as valid once the transfer has at least one line.
            return Transfer.Items.Any();
        }

        internal override bool CanSkip()
        {
            return false;
        }

        internal override bool Update()
        {
            // Saving happens here, and its true or false result is passed straight back to the
            // caller.
            return SaveData();
        }

        internal override void Refresh()
        {
            // Starts an asynchronous button reload, then reapplies the defaults; ResetView runs
            // last so its item-based MenuEnabled value replaces the unconditional true set by
            // SetTypeDefaults.
            LoadTouchActionButtons();
            SetTypeDefaults();
            ResetView();
        }
        #endregion
    }
}
