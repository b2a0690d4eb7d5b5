/*
 * Backs the inventory adjustment screen in three modes fixed by the constructors: editing the
 * correction adjustments of one item, adding new correction rows (IsAddView), and moving weight
 * from one inventory item to another (IsMovementView, optionally editing a stored movement).
 * Loading runs as a chain: LoadInventoryList fetches the items for the yards, then LoadComboList
 * fills units and reasons, and only then loads a movement, a single adjustment or the preselected
 * item, so those steps can resolve units and list entries. Saving is also a chain:
 * ValidateMovement or ValidateEntries check the entries, GetNextNumber fetches a transaction
 * number, and SaveAdjustment or SaveMovement send the rows through SaveInventoryAdjustments.
 * InventoryAdjustmentList is the working set in every mode; in movement mode it holds one from row
 * and one to row, while MovementAdjustment holds the weight, cost and date being entered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// The mode flags are set only in the constructors and then steer which actions exist and which
    /// branch each load and save step takes; action availability is re-read through
    /// InvalidateAllActions.
    /// </summary>
    public class InventoryAdjustmentsEditViewModel : InventoryModel, IViewModelExtended
    {
        /// <summary>
        /// Cleared by the id constructor when one adjustment is opened for correction. While false,
        /// assigning SelectedInventory does not reload that item's adjustments, so LoadAdjustment
        /// can set SelectedInventory for each loaded row without LoadAdjustments replacing the
        /// list.
        /// </summary>
        private bool _inventorySelectEnabled = true;
        public bool InventorySelectEnabled
        {
            get { return _inventorySelectEnabled; }
            set { _inventorySelectEnabled = value; }
        }
        /// <summary>
        /// Records which lookup button opened the inventory popup; GetInventoryClosed reads it to
        /// decide whether the chosen item becomes the from side or the to side.
        /// </summary>
        private bool _updateFrom;

        /// <summary>
        /// Copied from the service response in LoadAdjustments; together with a selected item it
        /// enables the Edit Movements action of the edit view.
        /// </summary>
        private bool _movementsExist;

        /// <summary>
        /// True only when the movement constructor receives an adjustment id. Then LoadComboList
        /// hands over to LoadMovement, GetNextNumber reuses the stored transaction number, and a
        /// Void action replaces Edit Movements and Cancel.
        /// </summary>
        public bool IsEditMovement { get; set; }
        /// <summary>
        /// Set to the opposite of IsEditMovement in the movement branch, so inventory selection is
        /// on only while a new movement is being entered.
        /// </summary>
        public bool InventorySelectionOn { get; set; }

        /// <summary>
        /// Item to preselect once the lists are loaded; LoadComboList looks it up in InventoryList
        /// after the units have arrived.
        /// </summary>
        private Guid? _loadedInventoryId;
        /// <summary>
        /// Set only in the add view; when present, Add stamps new rows with this date and time of
        /// day instead of the current moment.
        /// </summary>
        private DateTime? _loadedInventoryTime;
        /// <summary>
        /// Adjustment to open in the edit view; when set, LoadComboList loads it with
        /// LoadAdjustment and ignores _loadedInventoryId.
        /// </summary>
        private Guid? _idForCorrected;
        /// <summary>
        /// Id of the stored movement that LoadMovement fetches when a movement is being edited.
        /// </summary>
        private Guid _adjustmentId;

        /// <summary>
        /// Becomes true once AddMovement has created MovementAdjustment; Reset clears it so the
        /// next inventory reload creates a fresh entry.
        /// </summary>
        private bool _enableMovement;
        public bool IsAddView;

        /// <summary>
        /// Set only by the second constructor; InitializeCloseElements and ClosedEvent use it to
        /// register and unregister this model in InventoryMovementObject.ViewModelCollection
        /// instead of adding a Close action.
        /// </summary>
        public bool IsMovementView;

        /// <summary>
        /// Created only in movement mode; both lookup commands open the same popup and differ only
        /// in the side they mark in _updateFrom.
        /// </summary>
        public ViewAction FromInventoryLookupCommand { get; set; }

        public ViewAction ToInventoryLookupCommand { get; set; }

        /// <summary>
        /// Enabled after the adjustments of one item or one adjustment are loaded, and disabled
        /// when a group is loaded, so View Group Entries and View Material Entries take turns.
        /// </summary>
        private bool _canViewGroupAction;

        /// <summary>
        /// The reverse of _canViewGroupAction: enabled after a transaction group is loaded, and
        /// disabled when the adjustments of one item are loaded.
        /// </summary>
        private bool _canViewMaterialAction;

        /// <summary>
        /// Enables Move. Each side's setter sets it from whether the other side is already chosen,
        /// so it turns true once both the from and the to item have been set, in either order.
        /// </summary>
        private bool _isValidMovement;

        /// <summary>
        /// The refresh here matters because the can-execute checks of Cancel, Take Weight and the
        /// movement Edit Movements action read this flag.
        /// </summary>
        public bool EnableMovement
        {
            get { return _enableMovement; }
            set
            {
                _enableMovement = value;
                NotifyChanged("EnableMovement");
                InvalidateAllActions();
            }
        }

        public string DisclaimerText { get; set; }

        /// <summary>
        /// Assigned from isAdd in the second constructor; the first constructor never assigns it,
        /// so it stays false there.
        /// </summary>
        public bool EnableUnits
        {
            get { return _enableUnits; }
            set { _enableUnits = value; NotifyChanged("EnableUnits"); }
        }

        public string ViewTitle { get; set; }

        /// <summary>
        /// Both entry strings and the operator name are captured once when the model is created and
        /// are not refreshed later.
        /// </summary>
        private string _entryDateShort = DateTime.Now.ToShortDateString();
        public string EntryDateShort
        {
            get { return _entryDateShort; }
            set { _entryDateShort = value; }
        }

        private string _entryDateTime = DateTime.Now.ToShortTimeString();
        public string EntryDateTime
        {
            get { return _entryDateTime; }
            set { _entryDateTime = value; }
        }

        private string _operatorDisplay = FenlaRaPrincipal.CurrentUserName;
        public string OperatorDisplay
        {
            get { return _operatorDisplay; }
            set { _operatorDisplay = value; }
        }


        /// <summary>
        /// Filtered, sorted view over InventoryList. Its Source is set in LoadInventoryList outside
        /// movement mode, and the movement branch of the constructor never creates it, which is why
        /// LoadInventoryList guards that assignment.
        /// </summary>
        public CollectionViewSource InventoryView { get; set; }

        /// <summary>
        /// Unit codes filled by LoadComboList. Add, UpdateMovementAdjustments and the load methods
        /// match units by CodeValue against this list, so it must be filled before those run.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _unitList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> UnitList
        {
            get { return _unitList; }
            set { _unitList = value; }
        }

        /// <summary>
        /// Rebuilt on every LoadInventoryList call. Items are added in Code order, while
        /// InventoryView applies its own sort by InventoryName.
        /// </summary>
        private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
        public ObservableCollection<InventoryQuickListDataModel> InventoryList
        {
            get { return _inventoryList; }
            set { _inventoryList = value; NotifyChanged("InventoryList"); }
        }

        private InventoryQuickListDataModel _selectedInventory;
        /// <summary>
        /// A null value is stored but raises no notification and no action refresh. In the edit
        /// view with selection enabled, choosing an item reloads its adjustments before the change
        /// is announced.
        /// </summary>
        public InventoryQuickListDataModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                if (_selectedInventory == null) return;
                if (!IsAddView && InventorySelectEnabled)
                {
                    LoadAdjustments();
                }
                NotifyChanged("SelectedInventory");
                InvalidateAllActions();
            }
        }

        public ObservableCollection<YardListDataViewModel> SelectedYardCollection { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _adjustmentReasonList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> AdjustmentReasonList
        {
            get { return _adjustmentReasonList; }
            set { _adjustmentReasonList = value; }
        }

        /// <summary>
        /// Holds correction rows in the add and edit views and the FromMovement/ToMovement pair in
        /// movement mode; SaveMovement refuses to run unless it holds exactly two rows.
        /// </summary>
        private ObservableCollection<InventoryAdjustmentDataModel> _inventoryAdjustmentList = new ObservableCollection<InventoryAdjustmentDataModel>();
        public ObservableCollection<InventoryAdjustmentDataModel> InventoryAdjustmentList
        {
            get { return _inventoryAdjustmentList; }
            set { _inventoryAdjustmentList = value; NotifyChanged("InventoryAdjustmentList"); InvalidateAllActions(); }
        }

        private InventoryAdjustmentDataModel _selectedAdjustment;
        /// <summary>
        /// Void and Remove act on this row; the setter refreshes their can-execute checks.
        /// </summary>
        public InventoryAdjustmentDataModel SelectedAdjustment
        {
            get { return _selectedAdjustment; }
            set { _selectedAdjustment = value; NotifyChanged("SelectedAdjustment"); InvalidateAllActions(); }
        }

        private bool _enableUnits;
        private InventoryQuickListDataModel _selectedFromInventory;

        /// <summary>
        /// Setting an item first refreshes its details through LoadInventoryListItem, a call that
        /// returns only after the service answers, so AverageCost and TotalOnHand are current when
        /// UpdateMovementAdjustments builds the from row and ValidateMovement compares weights.
        /// Null is stored without rebuilding rows or notifying.
        /// </summary>
        public InventoryQuickListDataModel SelectedFromInventory
        {
            get { return _selectedFromInventory; }
            set
            {
                _selectedFromInventory = value;
                if (_selectedFromInventory == null) return;
                _isValidMovement = SelectedToInventory != null;
                LoadInventoryListItem(_selectedFromInventory);
                UpdateMovementAdjustments(_selectedFromInventory, true);
                NotifyChanged("SelectedFromInventory");
                InvalidateAllActions();
            }

        }

        private InventoryQuickListDataModel _selectedToInventory;
        /// <summary>
        /// Mirrors SelectedFromInventory for the destination: it refreshes the item and rebuilds
        /// only the to row, leaving MovementAdjustment's cost and unit unchanged.
        /// </summary>
        public InventoryQuickListDataModel SelectedToInventory
        {
            get { return _selectedToInventory; }
            set
            {
                _selectedToInventory = value; if (_selectedToInventory == null) return;
                _isValidMovement = SelectedFromInventory != null;
                LoadInventoryListItem(_selectedToInventory);
                UpdateMovementAdjustments(_selectedToInventory, false);
                NotifyChanged("SelectedToInventory");
                InvalidateAllActions();
            }
        }

        private InventoryAdjustmentDataModel _movementAdjustment;
        /// <summary>
        /// The user's movement entry: weight, cost, date and unit. SaveMovement copies it into both
        /// rows, negated on the from row. Reset sets it to null, after which GetScaleInput and
        /// UpdateMovementAdjustments return early until AddMovement runs again.
        /// </summary>
        public InventoryAdjustmentDataModel MovementAdjustment
        {
            get { return _movementAdjustment; }
            set
            {
                _movementAdjustment = value;
                NotifyChanged("MovementAdjustment");
            }
        }

        /// <summary>
        /// All the static service wrappers here follow one pattern: the result is cast with as, so
        /// a null or differently typed result is replaced by what PopulateNullResponse builds, and
        /// the callers then read Success without their own null check.
        /// </summary>
        private static GetInventoryListWithoutAdjustmentsResponse GetInventoryListWithoutAdjustments(GetInventoryListWithoutAdjustmentsRequest request)
        {
            GetInventoryListWithoutAdjustmentsResponse result = new ServiceHelper().Call(service => service.GetInventoryListWithoutAdjustments(request)) as GetInventoryListWithoutAdjustmentsResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryListWithoutAdjustmentsResponse>();
            return result;
        }

        /// <summary>
        /// Unlike the other wrappers, this one is called directly rather than through AsyncWorker,
        /// from LoadInventoryListItem, so the side setters that use it wait for the reply.
        /// </summary>
        private static GetInventoryListItemResponse GetInventoryListItem(GetInventoryListItemRequest request)
        {
            GetInventoryListItemResponse result = new ServiceHelper().Call(service => service.GetInventoryListItem(request)) as GetInventoryListItemResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryListItemResponse>();
            return result;
        }

        /// <summary>
        /// Rebuilds InventoryList for every yard in YardCollection. On success it continues the
        /// load chain with LoadComboList and AddMovement; Recalculate and the save paths call back
        /// here to refresh after changes.
        /// </summary>
        public void LoadInventoryList()
        {
            // Cleared before the background call, so bound lists stay empty while the reply is
            // pending.
            InventoryList.Clear();

            List<Guid> yardList = new List<Guid>();

            foreach (YardListDataViewModel item in YardCollection)
            {
                YardListInformation result = new YardListInformation();
                // Each yard view model is mapped to YardListInformation only to read its Id.
                Mapper.Map(item, result);
                yardList.Add(result.Id);
            }

            // Example: an empty YardCollection sends a one-element list holding
            // YardOptions.YardId.
            if (!yardList.Any())
                yardList.Add(YardOptions.YardId);

            AsyncWorker.Execute(() => GetInventoryListWithoutAdjustments(new GetInventoryListWithoutAdjustmentsRequest
                {
                    ActiveOnly = true, Yards = yardList,
                    ProcessingOn = true
                }),
                (GetInventoryListWithoutAdjustmentsResponse response) =>
                {
                    if (response.Success)
                    {

                        // Items are added in Code order and InventoryName joins Code and
                        // PrintDescription with a colon; code A12 with description Steel gives
                        // "A12: Steel".
                        foreach (InventoryListInformation item in response.InventoryItems.OrderBy(o => o.Code))
                        {

                            InventoryQuickListDataModel invItem = new InventoryQuickListDataModel
                                                         {
                                                             Id = item.Id,
                                                             Code = item.Code,
                                                             YardId = item.YardId,
                                                             InventoryName = item.Code + ": " + item.PrintDescription,
                                                             PrintDescription = item.PrintDescription,
                                                             SalesShrinkage = item.SalesShrinkage
                                                         };

                            InventoryList.Add(invItem);

                        }
                        // Movement mode never creates InventoryView, so its source is bound only
                        // in the other modes.
                        if (!IsMovementView)
                        {
                            InventoryView.Source = InventoryList;
                        }
                        // LoadComboList works in the background, so AddMovement runs before units
                        // arrive. AddMovement returns at once while EnableMovement is still true,
                        // so only the first load, or a load after Reset, creates a new
                        // MovementAdjustment.
                        LoadComboList();
                        AddMovement();

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Refreshes the passed item in place with the service's current figures, including
        /// TotalOnHand, CumulativeLoose and AverageCost that LoadInventoryList does not fill. Both
        /// PriceUnitOfMeasure and DefaultUnitOfMeasure receive the item's default unit.
        /// </summary>
        public void LoadInventoryListItem(InventoryQuickListDataModel selectedInventory)
        {
            // A null item makes this a no-op, with no service call.
            if (selectedInventory == null) return;
            GetInventoryListItemResponse response = GetInventoryListItem(new GetInventoryListItemRequest { Id = selectedInventory.Id});
            if (response.Success)
            {
                selectedInventory.InventoryName = $"{response.InventoryItem.Code}: {response.InventoryItem.PrintDescription}";
                selectedInventory.YardId = response.InventoryItem.YardId;
                selectedInventory.Code = response.InventoryItem.Code;
                selectedInventory.CumulativeLoose = response.InventoryItem.CumulativeLoose;
                selectedInventory.Price = response.InventoryItem.Price;
                selectedInventory.PriceUnitOfMeasure = response.InventoryItem.DefaultUnitOfMeasure;
                selectedInventory.DefaultUnitOfMeasure = response.InventoryItem.DefaultUnitOfMeasure;
                selectedInventory.AverageCost = response.InventoryItem.AverageCost;
                selectedInventory.TotalAvailable = response.InventoryItem.TotalAvailable;
                selectedInventory.TotalOnHand = response.InventoryItem.TotalOnHand;
            }
            else
            {
                // On failure the item keeps its earlier values and only an error is shown; callers
                // continue with those values.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Builds the edit view. An id opens that one adjustment for correction and turns off
        /// reload-on-select; selectedInventoryId preselects an item instead. IsAddView and
        /// IsMovementView keep their false defaults, and ClosedEvent is not subscribed here.
        /// Neither constructor starts loading; that begins when the public LoadInventoryList is
        /// called.
        /// </summary>
        public InventoryAdjustmentsEditViewModel(Guid? id = null, Guid? selectedInventoryId = null)
        {
            _loadedInventoryId = selectedInventoryId;

            ViewTitle = "Edit Adjustments";
            DisclaimerText =
@"Adjustments are applied in chronological order. The date of the adjustment can effect the available quantity and value of inventory and thereby the average cost per unit.
Negative weights will decrease the loose inventory, Positive weights increase loose inventory.
Negative $ amounts decrease inventory value, Positive $ amounts increase inventory value.";
            // The filter runs per item whenever the view refreshes; the sort is by display name
            // rather than by the Code order used when filling.
            InventoryView = new CollectionViewSource();
            InventoryView.Filter += InventoryFilter;
            InventoryView.SortDescriptions.Add(new SortDescription("InventoryName", ListSortDirection.Ascending));

            if (id.HasValue)
            {
                InventorySelectEnabled = false;
                _idForCorrected = id;
            }

            // Enabled only with a selected item and the MovementsExist flag from the last
            // LoadAdjustments reply.
            Actions.Add(new ViewAction("Edit Movements ", false, (action, o) => EditMovements(), (action, o) => _movementsExist && SelectedInventory != null, imagename: "CODE.Framework-Icon-Edit"));
            // View Group Entries and View Material Entries swap the list between the selected
            // row's transaction group and the selected item's own adjustments, each enabled by its
            // flag.
            Actions.Add(new ViewAction("View Group Entries", false, (action, o) => LoadRelatedAdjustments(), (action, o) => _canViewGroupAction, imagename: "CODE.Framework-Icon-ImportAll"));
            Actions.Add(new ViewAction("View Material Entries", false, (action, o) => LoadAdjustments(), (action, o) => _canViewMaterialAction, imagename: "CODE.Framework-Icon-Import"));
            // Void marks the selected row void and sends only that row.
            Actions.Add(new ViewAction("Void", false, (action, o) => Delete(), (action, o) => SelectedAdjustment != null, imagename: "CODE.Framework-Icon-Remove"));
            // Save has no can-execute check; ValidateEntries rejects the save itself when dates
            // fall outside the current month.
            Actions.Add(new ViewAction("Save", false, (action, o) => ValidateEntries(), imagename: "CODE.Framework-Icon-Save"));

            InitializeCloseElements();
        }

        /// <summary>
        /// isAdd builds the add view; otherwise isMove builds the movement view, and adjId turns
        /// that into editing a stored movement. With both false neither branch runs and only the
        /// Close action is added. This constructor also subscribes ClosedEvent.
        /// </summary>
        public InventoryAdjustmentsEditViewModel(bool isAdd, bool isMove = false, Guid? adjId = null, Guid? inventoryId = null, DateTime? inventoryDt = null)
        {
            EnableUnits = isAdd;
            IsAddView = isAdd;
            IsMovementView = isMove;
            if (IsAddView)
            {
                // inventoryId and inventoryDt are kept only in the add view; the movement branch
                // ignores them.
                _loadedInventoryId = inventoryId;
                _loadedInventoryTime = inventoryDt;
                InventoryView = new CollectionViewSource();
                InventoryView.Filter += InventoryFilter;
                InventoryView.SortDescriptions.Add(new SortDescription("InventoryName", ListSortDirection.Ascending));
                ViewTitle = "Make Adjustments";
                DisclaimerText =
@"Adjustments are applied in chronological order. The date of the adjustment can effect the available quantity and value of inventory and thereby the average cost per unit.
Negative weights will decrease the loose inventory
Positive weights increase loose inventory.";

                // Cancel is gated by EnableMovement, which AddMovement sets at the end of each
                // successful inventory load.
                Actions.Add(new ViewAction("Cancel", false, (action, o) => Cancel(), (action, o) => EnableMovement, imagename: "CODE.Framework-Icon-Undo"));
                // Add needs a selected item, because it builds the new correction row from it.
                Actions.Add(new ViewAction("Add", false, (action, o) => Add(), (action, o) => SelectedInventory != null, imagename: "CODE.Framework-Icon-Add"));
                Actions.Add(new ViewAction("Remove", false, (action, o) => RemoveAdjustment(), (action, o) => SelectedAdjustment != null, imagename: "CODE.Framework-Icon-Remove"));
                // Enabled while at least one row exists, re-read whenever actions are invalidated.
                Actions.Add(new ViewAction("Make Adjustment", false, (action, o) => ValidateEntries() , (action, o) => InventoryAdjustmentList.Any(), imagename: "CODE.Framework-Icon-Save"));

            }
            else if (IsMovementView)
            {
                if (adjId.HasValue)
                {
                    IsEditMovement = true;
                    _adjustmentId = adjId.Value;
                }
                InventorySelectionOn = !IsEditMovement;
                ViewTitle = IsEditMovement
                    ? "Edit Movement"
                    : "Move Inventory";
                    
                DisclaimerText = "Adjustments are applied in chronological order. The date of the adjustment can effect the available quantity and value of inventory and thereby the average cost per unit";

                InitializeMovementViewComponents();

                // GetInventoryClosed reads _updateFrom when the lookup view closes, which is how
                // one popup serves both sides.
                FromInventoryLookupCommand = new ViewAction("Lookup", false,
                    (action, o) =>
                    {
                        InventoryMenuLookup();
                        _updateFrom = true;
                    });

                ToInventoryLookupCommand = new ViewAction("Lookup", false,
                    (action, o) =>
                    {
                        InventoryMenuLookup();
                        _updateFrom = false;
                    });

            }
            
            // Movement views register in the shared collection; the other views get a Close
            // action.
            InitializeCloseElements();
            Closed += ClosedEvent;
        }

        /// <summary>
        /// A new movement gets Edit Movements, enabled once a from item exists and no movement
        /// entry is active, plus Cancel; editing a stored movement gets Void instead, with no
        /// can-execute check. Take Weight and Move are added in both cases.
        /// </summary>
        private void InitializeMovementViewComponents()
        {
            if (!IsEditMovement)
            {
                Actions.Add(new ViewAction("Edit Movements ", false, (action, o) => EditMovements(), (action, o) => !EnableMovement && SelectedFromInventory != null, imagename: "CODE.Framework-Icon-Edit"));
                Actions.Add(new ViewAction("Cancel", false, (action, o) => Cancel(), (action, o) => EnableMovement, imagename: "CODE.Framework-Icon-Undo"));
            }
            else
            {
                Actions.Add(new ViewAction("Void", false, (action, o) => VoidMovement(), imagename: "CODE.Framework-Icon-Undo"));
            }

            // Take Weight needs an active movement entry; Move waits until both sides have been
            // chosen.
            Actions.Add(new ViewAction("Take Weight", false, (action, o) => GetScaleInput(), (action, o) => EnableMovement, imagename: "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction("Move", false, (action, o) => ValidateMovement(), (action, o) => _isValidMovement, imagename: "CODE.Framework-Icon-Sort"));
        }

        private void InitializeCloseElements()
        {
            if (!IsMovementView)
                Actions.Add(new CloseCurrentViewAction(this, "Close"));
            if (IsMovementView)
                InventoryMovementObject.ViewModelCollection.Add(this);
        }

        /// <summary>
        /// Asks the scale for a gross weight, seeded with the current loose weight. The reading
        /// comes back through ScaleCallback; with no scale configured a setup notice is shown
        /// instead.
        /// </summary>
        private void GetScaleInput()
        {
            if (MovementAdjustment == null) return;
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                // The setup text comes from the shared text list with each <br> turned into a line
                // break; First throws if no entry carries the ScaleSetup binding.
                Controller.Notification(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleSetup).Text.Replace("<br>", Environment.NewLine));
                return;
            }
            ScaleHelperViewModel.CallScale(new ScaleParameters()
            {
                ScaleStyle = ScaleStyle.Gross_Weight,
                GrossOrQuantityValue = MovementAdjustment.LooseWeight
            }, ScaleCallback);
        }

        /// <summary>
        /// A callback model that is not a ScaleViewModel is ignored.
        /// </summary>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleCallViewModel = viewModel as ScaleViewModel;

            if (scaleCallViewModel == null) return;
            SetScaleInput(scaleCallViewModel);
        }

        /// <summary>
        /// Both unit fields take the scale's unit so weight and cost are expressed in the same
        /// unit; MovementAdjustment is announced again because only its inner values changed.
        /// </summary>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            MovementAdjustment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
            MovementAdjustment.CostUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
            MovementAdjustment.LooseWeight = scaleViewModel.TotalWeight;
            NotifyChanged("MovementAdjustment");
        }

        private static RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request)
        {
            RecalculateStaticInventoryResponse result = new ServiceHelper().Call(service => service.RecalculateStaticInventory(request)) as RecalculateStaticInventoryResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<RecalculateStaticInventoryResponse>();
            return result;
        }

        /// <summary>
        /// Recalculates the from item starting at the current inventory period with ReturnLock set.
        /// Success reloads the inventory list; a lock reply names the item, when it was locked and
        /// by whom, and any other failure shows the failure text.
        /// </summary>
        private void Recalculate()
        {
            if (SelectedFromInventory == null) return;
            AsyncWorker.Execute(() => RecalculateStaticInventory(new RecalculateStaticInventoryRequest
            {
                InventoryId = SelectedFromInventory.Id,
                BeginningDate = CurrentInventoryDateTime,
                ReturnLock = true
            }),
                (RecalculateStaticInventoryResponse response) =>
                {
                    if (response.Success)
                    {
                        LoadInventoryList();
                    }
                    else
                    {
                        if (response.InventoryLockInformation != null)
                        {
                            MessageBoxHelper.Show("Inventory item " + response.InventoryLockInformation.InventoryName + " was locked on " + response.InventoryLockInformation.DateLocked + " by " + response.InventoryLockInformation.LockedByUser);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Replaces the from row or the to row of the movement pair with a fresh zero-weight
        /// movement row for the given item, so the list never holds two rows for one side. The unit
        /// is the item's default unit when UnitList has it, otherwise LB or TN according to
        /// YardOptions.DefaultScaleWeight.
        /// </summary>
        private void UpdateMovementAdjustments(InventoryQuickListDataModel inventory, bool from)
        {
            // A local constant compared with the from argument; it is not the _updateFrom field.
            const bool updateFrom = true;
            // Does nothing before AddMovement has created MovementAdjustment, so a side chosen
            // then builds no row.
            if (MovementAdjustment == null) return;
            var defaultUnit = UnitList.FirstOrDefault(u => u.CodeValue == (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB.ToString() : ConversionWeight.TN.ToString()));
            // UnitList must already hold either the item's unit or the LB/TN default, because
            // unit.CodeValue is read below.
            var unit = UnitList.FirstOrDefault(u => u.CodeValue == inventory.DefaultUnitOfMeasure) ?? defaultUnit;
            if (from == updateFrom)
            {
                // The new row is appended at the end, so the pair's order in the list follows the
                // order the sides were last chosen.
                var fromAdjustment = InventoryAdjustmentList.FirstOrDefault(adj => adj.FromMovement);
                if (fromAdjustment != null)
                {
                    InventoryAdjustmentList.Remove(fromAdjustment);
                }
                InventoryAdjustmentList.Add(new InventoryAdjustmentDataModel(null, false)
                {
                    FromMovement = true,
                    InventoryId = inventory.Id,
                    Code = inventory.Code,
                    AverageCost = inventory.AverageCost,
                    AdjustmentAverageCost = inventory.AverageCost,
                    PrintDescription = inventory.InventoryName,
                    UnitOfMeasure = unit.CodeValue,
                    CostUnitOfMeasure = unit.CodeValue,
                    LooseWeight = Decimal.Zero,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    AdjustmentType = (int)AdjustmentType.Movement,
                    SelectedDate = DateTime.Now.Date,
                    SelectedTime = DateTime.Now,
                });
                // Only the from side writes cost, unit and InventoryId into MovementAdjustment;
                // choosing the to item leaves them as they were.
                MovementAdjustment.AverageCost = inventory.AverageCost;
                MovementAdjustment.AdjustmentAverageCost = inventory.AverageCost;
                MovementAdjustment.UnitOfMeasure = unit.CodeValue;;
                MovementAdjustment.CostUnitOfMeasure = unit.CodeValue;
                MovementAdjustment.InventoryId = inventory.Id;
            }
            else
            {
                var toAdjustment = InventoryAdjustmentList.FirstOrDefault(adj => adj.ToMovement);
                if (toAdjustment != null)
                {
                    InventoryAdjustmentList.Remove(toAdjustment);
                }
                InventoryAdjustmentList.Add(new InventoryAdjustmentDataModel(null, false)
                {
                    ToMovement = true,
                    InventoryId = inventory.Id,
                    Code = inventory.Code,
                    AverageCost = inventory.AverageCost,
                    AdjustmentAverageCost = inventory.AverageCost,
                    PrintDescription = inventory.InventoryName,
                    UnitOfMeasure = unit.CodeValue,
                    CostUnitOfMeasure = unit.CodeValue,
                    LooseWeight = Decimal.Zero,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    AdjustmentType = (int)AdjustmentType.Movement,
                    SelectedDate = DateTime.Now.Date,
                    SelectedTime = DateTime.Now,
                });
            }
            NotifyChanged("MovementAdjustment");
        }

        /// <summary>
        /// Accepts only items whose YardId equals SelectedYard.Id; with no yard selected every item
        /// is hidden. A null item returns before Accepted is touched, so it keeps the default of
        /// accepted.
        /// </summary>
        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
                return;
            var inventory = (InventoryQuickListDataModel)e.Item;

            if (SelectedYard == null)
            {
                e.Accepted = false;
                return;
            }
            else
            {
                e.Accepted = (inventory.YardId == SelectedYard.Id);
            }
            // The change notice is raised once for every non-null item that is filtered.
            NotifyChanged("InventoryView");
        }

        /// <summary>
        /// Appends a zero-weight correction row for SelectedInventory and selects it. Its dates
        /// come from _loadedInventoryTime when set, otherwise from now, and
        /// CurrentInventoryDateTime is the first day of the current inventory month.
        /// </summary>
        private void Add()
        {
            var defaultUnit = UnitList.FirstOrDefault(u => u.CodeValue == (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB.ToString() : ConversionWeight.TN.ToString()));
            // The same unit rule as in UpdateMovementAdjustments: the item's default unit if
            // listed, otherwise LB or TN per yard setting.
            var unit = UnitList.FirstOrDefault(u => u.CodeValue == SelectedInventory.DefaultUnitOfMeasure) ?? defaultUnit;
            YardListDataViewModel yard = YardCollection.FirstOrDefault(y => y.Id == SelectedInventory.YardId);
            // The yard name is blank when the item's yard is not in YardCollection.
            InventoryAdjustmentDataModel adjustment = new InventoryAdjustmentDataModel(null, false)
            {
                InventoryId = SelectedInventory.Id,
                Code = SelectedInventory.Code,
                AverageCost = SelectedInventory.AverageCost,
                AdjustmentAverageCost = SelectedInventory.AverageCost,
                PrintDescription = SelectedInventory.InventoryName,
                UnitOfMeasure = unit.CodeValue,
                CostUnitOfMeasure = unit.CodeValue,
                LooseWeight = Decimal.Zero,
                UserId = FenlaRaPrincipal.CurrentUserId,
                AdjustmentType = (int)AdjustmentType.Correction,
                SelectedDate = _loadedInventoryTime == null ? DateTime.Now.Date : _loadedInventoryTime.Value.Date,
                SelectedTime = _loadedInventoryTime == null ? DateTime.Now : Convert.ToDateTime(_loadedInventoryTime.Value.ToLongTimeString()),
                YardName = (yard == null ? "" : yard.Name),
                CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
                SalesShrinkage = SelectedInventory.SalesShrinkage
            };
            InventoryAdjustmentList.Add(adjustment);
            SelectedAdjustment = adjustment;
        }

        /// <summary>
        /// Creates the blank movement entry only when none is active; setting EnableMovement then
        /// turns on Take Weight and Cancel.
        /// </summary>
        private void AddMovement()
        {
            if (EnableMovement) return;
            MovementAdjustment = new InventoryAdjustmentDataModel(null, true)
            {
                UserId = FenlaRaPrincipal.CurrentUserId,
                SelectedDate = DateTime.Now.Date,
                SelectedTime = DateTime.Now,
                AdjustmentType = (int)AdjustmentType.Movement,
                CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
                IsMovement = true
            };
            EnableMovement = true;
        }

        /// <summary>
        /// Opens the movement adjustment list for SelectedInventory, or for the from item when no
        /// SelectedInventory is set, always filtered to the configured YardOptions.YardId rather
        /// than YardCollection.
        /// </summary>
        private void EditMovements()
        {
            if (SelectedInventory == null && SelectedFromInventory == null) return;
            Guid id = SelectedInventory == null ? SelectedFromInventory.Id : SelectedInventory.Id;
            Controller.Action("Inventory", "AdjustmentList", new { AdjustmentType = AdjustmentType.Movement, Yards = new List<Guid> { YardOptions.YardId }, InventoryId = id });
        }

        /// <summary>
        /// Runs up to three checks in order, each able to stop or defer the save: dates inside the
        /// current inventory month and not in the future, costs differing from the average, and,
        /// except when editing a movement, weights that would take an item below zero. Checks that
        /// ask the user continue inside the dialog callback, so answering the cost dialog goes
        /// straight to GetNextNumber without the negative-weight check.
        /// </summary>
        private void ValidateEntries()
        {
            // Example: a row dated the last day of the previous month, or any moment after now,
            // blocks the whole save with a notice.
            if (InventoryAdjustmentList.Any(adjustment => adjustment.DateOfAdjustment > DateTime.Now || adjustment.DateOfAdjustment < CurrentInventoryDateTime))
            {
                Controller.Notification("Adjustments must occur\r\nwithin current inventory \r\nmonth");
                return;
            }
            // Flags rows whose cost per unit differs from the average cost. Both the per-unit cost
            // and the average are rounded to 4 places. Example: Cost 150, LooseWeight 1000 gives
            // 0.15; an average of 0.1500 passes, but 0.1523 is flagged. Zero-weight rows are
            // skipped so there is no division by zero, and rows already overridden are skipped
            // too.
            List<InventoryAdjustmentDataModel> overridelist = InventoryAdjustmentList.Where(adjust => (!adjust.IsManualCostOverride && (adjust.LooseWeight != Decimal.Zero && (Math.Round((adjust.Cost/adjust.LooseWeight), 4) != Math.Round(adjust.AverageCost, 4))))).ToList();
            if (overridelist.Any())
            {
                // Aggregate needs a non-empty list, which Any above guarantees. Yes locks the
                // flagged costs before numbering, No numbers without locking, and any other answer
                // saves nothing.
                MessageBoxHelper.Show("The following adjustments have costs that are not based on existing inventory:\r\n" + overridelist.Select(item => item.PrintDescription).Aggregate((current, next) => current + "\r\n" + next + "\r\n") + " Would you like to lock these costs?", "Lock Adjustment Cost",
                                      MessageBoxButtons.YesNo, MessageBoxImages.Information, result =>
                                                                                          {

                            if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                foreach (InventoryAdjustmentDataModel adj in overridelist)
                                {
                                    adj.IsManualCostOverride = true;
                                }
                                GetNextNumber();
                            }
                            if (result.ModelMessageBox.Result == MessageBoxResults.No)
                            {
                                GetNextNumber();
                            }

                    });
                return;
            }
            if (!IsEditMovement)
            {
                // Rows are grouped by item so several rows of one item are summed, and the first
                // row's on-hand total stands for the item. Example: on hand 500 with rows of -300
                // and -250 sums to -550, and 500 minus 550 is -50, so the item is listed.
                var negativeList = InventoryAdjustmentList.GroupBy(adj => adj.InventoryId).Select(adj => new
                {
                    inventoryId = adj.Key,
                    looseWeightTotal = adj.Sum(a => a.LooseWeight),
                    printDescription = adj.Select(a => a.PrintDescription).First(),
                    inventoryTotalOnHand = adj.Select(a => a.InventoryTotalOnHand).First()
                })
                    .ToList()
                    .Where(adjust => ((Convert.ToDecimal(adjust.inventoryTotalOnHand) + adjust.looseWeightTotal) < Decimal.Zero)).ToList();
                if (negativeList.Any())
                {
                    // Only Yes continues to numbering; No and Cancel both leave the rows unsaved.
                    MessageBoxHelper.Show("The following adjustments have weight adjustments that exceed amount available " +
                                          negativeList.Select(item => item.printDescription).Aggregate((current, next) => current + "\r\n" + next + "\r\n") + " Continue with adjustment?", "Negative Adjustment",
                                          MessageBoxButtons.YesNoCancel, MessageBoxImages.Question, result =>
                                                                                              {
                                                if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                {
                                                    GetNextNumber();
                                                } });
                    return;
                }
                  // No item would go negative, so numbering starts at once.
                  GetNextNumber();
                return;
            }
            // Editing a stored movement skips the negative-weight check.
            GetNextNumber();
        }

        /// <summary>
        /// Rejects moving an item to itself and negative weights, asks for confirmation when the
        /// weight exceeds the from item's TotalOnHand, then hands over to ValidateEntries. Both
        /// sides must be set, which the Move action's gate provides. At this point the pair rows
        /// still hold zero weight, since SaveMovement copies the weight into them later.
        /// </summary>
        private void ValidateMovement()
        {
            if (SelectedToInventory.Id == SelectedFromInventory.Id)
            {
                Controller.Notification("Cannot move inventory\r\nto itself");
                return;
            }
            if (MovementAdjustment.LooseWeight < Decimal.Zero)
            {
                Controller.Notification("Negative movements\r\nare not allowed");
                return;
            }
            // Example: TotalOnHand 400 and a weight of 450 asks first; a weight of exactly 400
            // passes without asking.
            if (MovementAdjustment.LooseWeight > SelectedFromInventory.TotalOnHand)
            {
                MessageBoxHelper.Show("This movement will cause " + SelectedFromInventory.InventoryName + " to go negative. Move Anyway?", "Negative Inventory", MessageBoxButtons.OKCancel, MessageBoxImages.Information, result =>
                                                                                                                  {
                                    // Only OK continues; Cancel drops the save and keeps the entry
                                    // on screen.
                                    if (result.ModelMessageBox.Result == MessageBoxResults.OK)
                                    {
                                        ValidateEntries();
                                    }
                });
                return;
            }
            ValidateEntries();
        }

        
        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            GetNextNumberResponse result = new ServiceHelper().Call(service => service.GetNextNumber(request)) as GetNextNumberResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();

            return result;
        }

        /// <summary>
        /// Routes the save. Editing a movement keeps the transaction number read by LoadMovement
        /// and skips the service; otherwise a new adjustment number is fetched for the configured
        /// yard and passed to SaveMovement in movement mode or to SaveAdjustment in the other
        /// views.
        /// </summary>
        private void GetNextNumber()
        {
            if (IsEditMovement && IsMovementView)
            {
                SaveMovement(MovementAdjustment.TransactionNumber);
                return;
            }
            
            AsyncWorker.Execute(() => GetNextNumber(new GetNextNumberRequest{ NumberType = NextNumberType.InventoryAdjustment, YardId = YardOptions.YardId }),
            (GetNextNumberResponse response) =>
            {
                if (response.Success)
                {
                    if (IsMovementView)
                    {
                        SaveMovement(response.NextNumber);
                        return;
                    }
                    SaveAdjustment(response.NextNumber);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Voids with transaction number 0; SaveMovement's void branch sends only the ids of the
        /// two linked rows with a void status.
        /// </summary>
        private void VoidMovement()
        {
            SaveMovement(0, true);
        }
        
        private static SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request)
        {
            SaveInventoryAdjustmentsResponse result = new ServiceHelper().Call(service => service.SaveInventoryAdjustments(request)) as SaveInventoryAdjustmentsResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentsResponse>();

            return result;
        }

        /// <summary>
        /// Sends every row, or only selectedAdjustmentOnly, each mapped to the service shape,
        /// forced to the Correction type and given an empty description instead of null. The list
        /// is cleared as soon as the request is built, before the service replies, whatever the
        /// outcome.
        /// </summary>
        private void SaveAdjustment(long transactionNumber = 0, InventoryAdjustmentDataModel selectedAdjustmentOnly = null)
        {
            // The empty-list check is skipped for a single row, so Delete still works after rows
            // are cleared.
            if (selectedAdjustmentOnly == null && !InventoryAdjustmentList.Any())
            {
                Controller.Notification("No adjustments\r\nto make!");
                return;
            }
            var request = new SaveInventoryAdjustmentsRequest();
            if (selectedAdjustmentOnly == null)
            {
                foreach (var item in InventoryAdjustmentList)
                {
                    var result = new InventoryAdjustmentInformation();
                    Mapper.Map(item, result);
                    if (result.AdjustmentDescription == null)
                        result.AdjustmentDescription = string.Empty;
                    result.AdjustmentType = (int)AdjustmentType.Correction;
                    request.InventoryAdjustments.Add(result);
                }
            }
            else
            {
                var result = new InventoryAdjustmentInformation();
                Mapper.Map(selectedAdjustmentOnly, result);
                if (result.AdjustmentDescription == null)
                    result.AdjustmentDescription = string.Empty;
                result.AdjustmentType = (int)AdjustmentType.Correction;
                request.InventoryAdjustments.Add(result);
            }

            // Delete passes 0 here; the other path passes the number from GetNextNumber.
            request.TransactionNumber = transactionNumber;
            ResetAdjustments();
            AsyncWorker.Execute(() => SaveInventoryAdjustments(request),
                (SaveInventoryAdjustmentsResponse response) =>
                {
                    if (response.Success)
                    {
                        MessageBoxHelper.Show("View Inventory Adjustment Report?", "Adjustment Report", MessageBoxButtons.YesNoCancel, MessageBoxImages.Warning, result=>
                                                    {
                                                        if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                        {
                                                            // The report is filtered by the same transaction
                                                            // number that was sent in the request.
                                                            PreviewAdjustmentReport(request.TransactionNumber.ToString());
                                                        }
                            
                                                    });
                        // On success the view is closed in every case; only the report preview
                        // depends on the answer.
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        if (response.InventoryAdjustmentLockInfo != null)
                        {
                            MessageBoxHelper.Show("Inventory item: + " +
                                                  response.InventoryAdjustmentLockInfo.InventoryName +
                                                  " is locked for inventory calculations. Please wait a few minutes and try again.");
                        }
                        else
                        {
                            // Each # in the failure text becomes a line break.
                            MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"));
                        }
                    }
                });
        }

        /// <summary>
        /// Needs exactly two rows, the from and to pair. A save copies MovementAdjustment into both
        /// rows, negated on the from row, and links the rows by id; a void sends only the two ids
        /// with Void status. Reset runs before the service call, so the form clears and the
        /// inventory reloads whether or not the save succeeds.
        /// </summary>
        private void SaveMovement(long transactionNumber = 0, bool voidItems = false)
        {
            if (InventoryAdjustmentList.Count != 2)
            {
                Controller.Notification("Invalid movement\r\nrequest!");
                return;
            }
            var request = new SaveInventoryAdjustmentsRequest();
            var mainItem = InventoryAdjustmentList.FirstOrDefault(adjustment => adjustment.FromMovement);
            var secondaryItem = InventoryAdjustmentList.FirstOrDefault(adjustment => adjustment.ToMovement);
            var result1Id = Guid.Empty;
            // The from row's description is captured now because Reset clears the list before the
            // reply's status message is built.
            string fromItem = mainItem == null ? "" : mainItem.PrintDescription;
            var result2Id = Guid.Empty;
            if (voidItems)
            {
                // AssociateId comes from LoadMovement and names the linked row; without it only
                // half the pair could be voided.
                if (MovementAdjustment.AssociateId == null)
                {
                    MessageBoxHelper.Show("Loaded movement is invalid.");
                    return;
                }
                Guid userId = FenlaRaPrincipal.CurrentUserId;
                var request1 = new InventoryAdjustmentInformation
                {
                    Id = MovementAdjustment.Id,
                    AdjustmentStatus = (int)AdjustmentStatus.Void,
                    UserId = userId
                };
                var request2 = new InventoryAdjustmentInformation
                {
                    Id = MovementAdjustment.AssociateId.Value,
                    AdjustmentStatus = (int)AdjustmentStatus.Void,
                    UserId = userId
                };
                request.InventoryAdjustments.Add(request1);
                request.InventoryAdjustments.Add(request2);
                    
            }
            else
            {
                if (mainItem != null)
                {
                    // Example: a movement of 200 with cost 30 gives the from row -200 and -30, and
                    // the to row 200 and 30.
                    mainItem.LooseWeight = Decimal.MinusOne*MovementAdjustment.LooseWeight;
                    mainItem.Cost = Decimal.MinusOne*MovementAdjustment.Cost;
                    mainItem.UnitOfMeasure = MovementAdjustment.UnitOfMeasure;
                    mainItem.CostUnitOfMeasure = MovementAdjustment.UnitOfMeasure;
                    mainItem.AdjustmentDescription = MovementAdjustment.AdjustmentDescription;
                    mainItem.DateOfAdjustment = MovementAdjustment.DateOfAdjustment;
                    // The from row keeps the entered override flag, while the to row below is
                    // always marked as a manual cost override.
                    mainItem.IsManualCostOverride = MovementAdjustment.IsManualCostOverride;
                    if (mainItem.AdjustmentDescription == null)
                        mainItem.AdjustmentDescription = string.Empty;
                    var result = new InventoryAdjustmentInformation();
                    Mapper.Map(mainItem, result);
                    result1Id = result.Id;
                    result.Cost = Decimal.MinusOne*MovementAdjustment.Cost;
                    request.InventoryAdjustments.Add(result);
                }
                if (secondaryItem != null)
                {
                    secondaryItem.UnitOfMeasure = MovementAdjustment.UnitOfMeasure;
                    secondaryItem.CostUnitOfMeasure = MovementAdjustment.UnitOfMeasure;
                    secondaryItem.AdjustmentDescription = MovementAdjustment.AdjustmentDescription;
                    secondaryItem.DateOfAdjustment = MovementAdjustment.DateOfAdjustment;
                    secondaryItem.IsManualCostOverride = true;
                    secondaryItem.LooseWeight = MovementAdjustment.LooseWeight;
                    secondaryItem.Cost = MovementAdjustment.Cost;
                    if (secondaryItem.AdjustmentDescription == null)
                        secondaryItem.AdjustmentDescription = string.Empty;
                    var result2 = new InventoryAdjustmentInformation();
                    Mapper.Map(secondaryItem, result2);
                    // The to row points back at the from row's id; result1Id stays Guid.Empty when
                    // there is no from row.
                    result2.FromInventoryAdjustmentId = result1Id;
                    result2.Cost = MovementAdjustment.Cost;
                    result2Id = result2.Id;
                    request.InventoryAdjustments.Add(result2);
                }

                // The first request row with neither link set, the from row when its links are
                // still null, gets the to row's id, so the two rows point at each other.
                var addon = request.InventoryAdjustments.FirstOrDefault(adjustment => adjustment.ToInventoryAdjustmentId == null && adjustment.FromInventoryAdjustmentId == null);
                if (addon != null)
                {
                    addon.ToInventoryAdjustmentId = result2Id;
                }

                request.TransactionNumber = transactionNumber;
            }
            // Reset clears the entry and reloads inventory; because EnableMovement is false by
            // then, that reload creates a fresh MovementAdjustment.
            Reset();
            AsyncWorker.Execute(() => SaveInventoryAdjustments(request),
                (SaveInventoryAdjustmentsResponse response) =>
                {
                    if (response.Success)
                    {
                        // A void closes the view on success; a completed edit closes it below as
                        // well, and ResetInventoryList then reloads the inventory once more.
                        if (voidItems)
                        {

                            StatusMessageHelper.Show("Inventory movement has been voided.");
                            Controller.CloseViewForModel(this);
                        }
                        else
                        {
                            StatusMessageHelper.Show("Inventory " + fromItem + " has been moved.");
                        }
                        if (IsEditMovement)
                        {
                            Controller.CloseViewForModel(this);
                        }
                        ResetInventoryList();

                    }
                    else
                    {
                        MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"));
                    }
                });
        }

        /// <summary>
        /// Looks up the internal report by name and previews it filtered by a single
        /// TransactionNumber text parameter.
        /// </summary>
        private void PreviewAdjustmentReport(string transactionNo)
        {
            Guid reportId = Helper.LoadInternalReport("InventoryAdjustmentsExtended").ReportId;
            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                     {
                                         ParameterName = "TransactionNumber",
                                         TextValue = transactionNo,
                                         IsFilter = true,
                                         ParameterType = ReportParameterControlTypes.TextBox
                                     }
                             };
            Helper.PreviewReportById(reportId, parameters);
        }

        private void ResetAdjustments()
        {
            InventoryAdjustmentList.Clear();
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Asks for confirmation; only Yes closes the view, and the entered rows are not saved.
        /// </summary>
        public void Cancel()
        {

            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.CancelInventoryConfirmation), Helper.GetTextOptionsText(TextBindingName.Attention),
                                  MessageBoxButtons.YesNoCancel, MessageBoxImages.Information, (MessageBoxResult x) =>
                                  {
                                      if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                                      {
                                          Controller.CloseViewForModel(this);
                                      }

                                  });
        }

        /// <summary>
        /// EnableMovement is cleared synchronously while the inventory reload is still pending, so
        /// when that reload finishes AddMovement creates a fresh movement entry.
        /// </summary>
        private void Reset()
        {
            ResetInventoryList();
            MovementAdjustment = null;
            InventoryAdjustmentList.Clear();
            EnableMovement = false;
        }

        private void ResetInventoryList()
        {
            LoadInventoryList();
        }

        /// <summary>
        /// Marks the selected row Void and sends just that row with number 0; SaveAdjustment then
        /// clears the list and closes the view on success.
        /// </summary>
        private void Delete()
        {
            if (SelectedAdjustment == null) return;
            SelectedAdjustment.AdjustmentStatus = (int)AdjustmentStatus.Void;
            SaveAdjustment(0, SelectedAdjustment);
        }

        /// <summary>
        /// Removes the row locally only; nothing is sent to the service.
        /// </summary>
        private void RemoveAdjustment()
        {
            if (SelectedAdjustment == null) return;
            InventoryAdjustmentList.Remove(SelectedAdjustment);
        }

        private void ClearComboLists()
        {
            UnitList.Clear();
            AdjustmentReasonList.Clear();
        }

        // Service Call - Gets unit and reason lists for binding combo lists with no async
        private static GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            GetInventoryComboListsResponse result = new ServiceHelper().Call(service => service.GetInventoryComboLists(request)) as GetInventoryComboListsResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryComboListsResponse>();
            return result;
        }

        // Populates combo boxes
        private void LoadComboList()
        {
            // Clearing first keeps repeated loads after each save from duplicating entries. After
            // filling, at most one follow-up runs, in this priority: the movement being edited,
            // the single adjustment to correct, then selection of the preloaded item.
            ClearComboLists();
            AsyncWorker.Execute(() =>
                GetInventoryComboLists(
                    new GetInventoryComboListsRequest { IncludeYards = false, IncludeUnits = true, RequestList = new List<UserDefinedType> { UserDefinedType.AdjustmentReason } })
                , (response) =>
                {
                    if (response.Success)
                    {
                        foreach (CommodityUnitListInformation commodityUnit in response.CommodityUnits)
                        {
                            UnitList.Add(new UserDefinedComboListViewModel { Id = commodityUnit.Id, CodeValue = commodityUnit.Code });
                        }

                        foreach (UserDefinedListValueQuickInformation reason in response.AdjustmentReasons)
                        {
                            AdjustmentReasonList.Add(new UserDefinedComboListViewModel { Id = reason.Id, CodeValue = reason.CodeValue });
                        }

                        if (IsEditMovement)
                        {
                            LoadMovement();
                            return;
                        }

                        if (_idForCorrected.HasValue)
                        {
                            LoadAdjustment(_idForCorrected.Value);
                            return;
                        }
                        if (_loadedInventoryId.HasValue)
                        {
                            // In the edit view the SelectedInventory setter also reloads that
                            // item's adjustments; an id not in the list gives null, which the
                            // setter stores without loading.
                            SelectedInventory = _inventoryList.FirstOrDefault(inventory => inventory.Id == _loadedInventoryId);
                            
                            if (IsMovementView)
                                Add();
                            NotifyChanged();
                            return;
                        }
                        NotifyChanged();
                            
                        

                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);

                    }

                }, this, ModelStatus.Loading);
        }
        
        // Service Call - Gets adjustments for binding with no async
        private static GetInventoryAdjustmentsResponse GetInventoryAdjustments(GetInventoryAdjustmentsRequest request)
        {
            GetInventoryAdjustmentsResponse result = new ServiceHelper().Call(service => service.GetInventoryAdjustments(request)) as GetInventoryAdjustmentsResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentsResponse>();

            return result;
        }

        // Loads adjustments of the selected inventory item
        private void LoadAdjustments()
        {
            if (SelectedInventory == null)
            {
                return;
            }

            // Clears first, then asks only for Correction adjustments of the item from the start
            // of the current inventory period.
            InventoryAdjustmentList.Clear();
            AsyncWorker.Execute(() => GetInventoryAdjustments(new GetInventoryAdjustmentsRequest
                {
                    InventoryId = SelectedInventory.Id,
                    AdjustmentType = (int)AdjustmentType.Correction,
                    BeginningDate = CurrentInventoryDateTime
                }),
                (GetInventoryAdjustmentsResponse response) =>
                {
                    if (response.Success)
                    {
                        foreach (InventoryAdjustmentInformation adjustment in response.InventoryAdjustments)
                        {
                            var adjustmentList = new InventoryAdjustmentDataModel(null, false);
                            Mapper.Map(adjustment, adjustmentList);
                            // Unit choice per row: the row's own unit if UnitList has it, else the
                            // item's price unit, else its default unit, and LB when none match.
                            var unit = UnitList.FirstOrDefault(u => u.CodeValue == SelectedInventory.PriceUnitOfMeasure);
                            var defaultUnit = UnitList.FirstOrDefault(u => u.CodeValue == SelectedInventory.DefaultUnitOfMeasure);
                            var adjUnit = UnitList.FirstOrDefault(u => u.CodeValue == adjustment.UnitOfMeasure);
                            YardListDataViewModel yardListItem = YardCollection.FirstOrDefault(yard => yard.Id == SelectedInventory.YardId);
                            if (adjUnit == null)
                                adjUnit = unit ?? defaultUnit;
                            UserDefinedComboListViewModel uom = adjUnit;
                            adjustmentList.CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture);
                            // Average cost, code, price and description come from the selected
                            // item rather than from the stored row.
                            adjustmentList.AverageCost = SelectedInventory.AverageCost;
                            adjustmentList.AdjustmentAverageCost = SelectedInventory.AverageCost;
                            adjustmentList.Code = SelectedInventory.Code;
                            adjustmentList.InventoryPrice = SelectedInventory.Price;
                            adjustmentList.PrintDescription = SelectedInventory.InventoryName;
                            adjustmentList.UnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                            adjustmentList.CostUnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                            adjustmentList.YardName = (yardListItem == null ? "" : yardListItem.Name);
                            adjustmentList.SelectedDate = adjustment.DateOfAdjustment.Date;
                            // The stored date is split in two: SelectedDate keeps the day, and
                            // converting the long time text yields that time of day on today's
                            // date.
                            adjustmentList.SelectedTime = Convert.ToDateTime(adjustment.DateOfAdjustment.ToLongTimeString());
                            adjustmentList.Cost = adjustment.Cost;
                            InventoryAdjustmentList.Add(adjustmentList);

                        }
                        // Selecting the first row decides the toggle: any row enables the group
                        // view and disables the material view.
                        SelectedAdjustment = InventoryAdjustmentList.FirstOrDefault();
                        _canViewGroupAction = SelectedAdjustment != null;
                        if (_canViewGroupAction)
                            _canViewMaterialAction = false;
                        _movementsExist = response.MovementsExist;
                        InvalidateAllActions();
                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);

                    }

                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Serves both single corrections and movements; the caller chooses with AdjustmentType.
        /// </summary>
        private static GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request)
        {
            GetInventoryAdjustmentResponse result = new ServiceHelper().Call(service => service.GetInventoryAdjustment(request)) as GetInventoryAdjustmentResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentResponse>();

            return result;
        }

        /// <summary>
        /// Loads the rows returned for one adjustment id. For each it selects the row's item and
        /// that item's yard, then fills display fields from the item. Since this view has
        /// InventorySelectEnabled false, setting SelectedInventory here does not start
        /// LoadAdjustments.
        /// </summary>
        private void LoadAdjustment(Guid adjustmentId)
        {
            InventoryAdjustmentList.Clear();
            AsyncWorker.Execute(() => GetInventoryAdjustment(new GetInventoryAdjustmentRequest
            {
                AdjustmentId = adjustmentId,
                AdjustmentType = (int)AdjustmentType.Correction
            }),
                (GetInventoryAdjustmentResponse response) =>
                {
                    if (response.Success)
                    {
                        foreach (InventoryAdjustmentInformation adjustment in response.InventoryAdjustments)
                        {
                            InventoryQuickListDataModel inventoryItem = _inventoryList.FirstOrDefault(inv => inv.Id == adjustment.InventoryId);
                            // An item missing from the loaded list is fetched from the service
                            // before SelectedInventory.YardId is read.
                            if (inventoryItem == null)
                            {
                                inventoryItem = new InventoryQuickListDataModel { Id = adjustment.InventoryId };
                                LoadInventoryListItem(inventoryItem);
                            }
                            SelectedInventory = inventoryItem;
                            // SelectedYard follows the item so the filtered InventoryView shows
                            // it.
                            SelectedYard =  YardCollection.FirstOrDefault(yard => yard.Id == SelectedInventory.YardId);
                            var adjustmentList = new InventoryAdjustmentDataModel(null, false);
                            Mapper.Map(adjustment, adjustmentList);
                            var unit = UnitList.FirstOrDefault(u => u.CodeValue == SelectedInventory.PriceUnitOfMeasure);
                            var defaultUnit = UnitList.FirstOrDefault(u => u.CodeValue == SelectedInventory.DefaultUnitOfMeasure);
                            // Unlike LoadAdjustments, the row's own unit is not consulted: price
                            // unit, then default unit, then LB.
                            var adjUnit = unit ?? defaultUnit;
                            UserDefinedComboListViewModel uom = adjUnit;
                            adjustmentList.CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture);
                            adjustmentList.AverageCost = SelectedInventory.AverageCost;
                            adjustmentList.AdjustmentAverageCost = SelectedInventory.AverageCost;
                            adjustmentList.Code = SelectedInventory.Code;
                            adjustmentList.InventoryPrice = SelectedInventory.Price;
                            adjustmentList.PrintDescription = SelectedInventory.InventoryName;
                            adjustmentList.UnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                            adjustmentList.CostUnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                            adjustmentList.YardName = (SelectedYard == null ? "" : SelectedYard.Name);
                            adjustmentList.SelectedDate = adjustment.DateOfAdjustment.Date;
                            adjustmentList.SelectedTime = Convert.ToDateTime(adjustment.DateOfAdjustment.ToLongTimeString());
                            adjustmentList.Cost = adjustment.Cost;
                            InventoryAdjustmentList.Add(adjustmentList);

                        }
                        SelectedAdjustment = InventoryAdjustmentList.FirstOrDefault();
                        _canViewGroupAction = SelectedAdjustment != null;
                        if (_canViewGroupAction)
                            _canViewMaterialAction = false;
                        InvalidateAllActions();
                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);

                    }

                }, this, ModelStatus.Loading);
        }


        /// <summary>
        /// Fetches the stored movement and rebuilds the edit form: selects both sides, ensures
        /// MovementAdjustment exists, rebuilds the row pair, then copies the stored values in with
        /// weight and costs made positive. An empty reply is treated as a failure and shows the
        /// failure text.
        /// </summary>
        private void LoadMovement()
        {
            AsyncWorker.Execute(() => GetInventoryAdjustment(new GetInventoryAdjustmentRequest
            {
                AdjustmentId = _adjustmentId,
                AdjustmentType = (int)AdjustmentType.Movement
            }),
                (GetInventoryAdjustmentResponse response) =>
                {
                    if (response.Success && response.InventoryAdjustments.Any())
                    {
                        var adjustment = response.InventoryAdjustments.First();
                        Guid adjustmentInvId = adjustment.InventoryId;

                        // When FromInventoryId is set the stored row is the destination, so its
                        // own InventoryId names the to side; otherwise it is the source.
                        SelectedFromInventory = adjustment.FromInventoryId.HasValue
                            ? InventoryList.FirstOrDefault(inv => inv.Id == adjustment.FromInventoryId)
                            : InventoryList.FirstOrDefault(inv => inv.Id == adjustmentInvId);

                        SelectedToInventory = adjustment.ToInventoryId.HasValue
                            ? InventoryList.FirstOrDefault(inv => inv.Id == adjustment.ToInventoryId)
                            : InventoryList.FirstOrDefault(inv => inv.Id == adjustmentInvId);
                        
                        // AddMovement returns at once if the inventory load already created the
                        // entry. The two calls below replace any rows the side setters built,
                        // leaving one from row and one to row; both sides must be found in
                        // InventoryList for them to run.
                        AddMovement();

                        UpdateMovementAdjustments(SelectedFromInventory, true);
                        UpdateMovementAdjustments(SelectedToInventory, false);
                        // The source item's id is written into the reply before mapping, so
                        // MovementAdjustment.InventoryId names the source.
                        if (adjustment.FromInventoryId != null)
                            adjustment.InventoryId = adjustment.FromInventoryId.Value;
                        Mapper.Map(adjustment, MovementAdjustment);
                        // Stored source rows carry negative weight and cost; the absolute values
                        // are what the form edits. Example: a stored -200 shows as 200.
                        MovementAdjustment.LooseWeight = Math.Abs(MovementAdjustment.LooseWeight);
                        // Whichever link is set names the other row of the pair, which
                        // VoidMovement voids together with this row.
                        MovementAdjustment.AssociateId = adjustment.FromInventoryAdjustmentId ?? adjustment.ToInventoryAdjustmentId;
                        MovementAdjustment.AdjustmentAverageCost = Math.Abs(adjustment.AverageCost);
                        MovementAdjustment.SelectedDate = adjustment.DateOfAdjustment.Date;
                        MovementAdjustment.SelectedTime = Convert.ToDateTime(adjustment.DateOfAdjustment.ToLongTimeString());
                        MovementAdjustment.Cost = Math.Abs(adjustment.Cost);
                        // Kept so GetNextNumber saves the edit under the same number.
                        MovementAdjustment.TransactionNumber = adjustment.TransactionNumber;
                        var fromMovement = InventoryAdjustmentList.FirstOrDefault(i => i.FromMovement);
                        if (fromMovement != null)
                        {
                            // Each side row takes the linked id when the stored row points at it,
                            // else the stored row's own id, so the saved pair carries the existing
                            // ids instead of those of freshly built rows.
                            fromMovement.Id = adjustment.FromInventoryAdjustmentId ?? adjustment.Id;
                        }
                        var toMovement = InventoryAdjustmentList.FirstOrDefault(i => i.ToMovement);
                        if (toMovement != null)
                        {
                            toMovement.Id = adjustment.ToInventoryAdjustmentId ?? adjustment.Id;
                        }
                        NotifyChanged();
                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                }, this, ModelStatus.Loading);
        }

        private static GetGroupInventoryAdjustmentsResponse GetGroupInventoryAdjustments(GetGroupInventoryAdjustmentsRequest request)
        {
            GetGroupInventoryAdjustmentsResponse result = new ServiceHelper().Call(service => service.GetGroupInventoryAdjustments(request)) as GetGroupInventoryAdjustmentsResponse;

            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetGroupInventoryAdjustmentsResponse>();

            return result;
        }

        // Loads adjustments of the same transaction group
        private void LoadRelatedAdjustments()
        {
            if (SelectedAdjustment == null)
            {
                return;
            }

            // Copied into a local so the background call uses this row's transaction id even if
            // the selection changes.
            Guid transId = SelectedAdjustment.InventoryTransactionId;
            InventoryAdjustmentList.Clear();
            AsyncWorker.Execute(() => GetGroupInventoryAdjustments(new GetGroupInventoryAdjustmentsRequest
            {
                InventoryTransactionId = transId
            }),
                (GetGroupInventoryAdjustmentsResponse response) =>
                {
                    if (response.Success)
                    {
                        foreach (InventoryAdjustmentInformation adjustment in response.InventoryAdjustments)
                        {
                            var adjustmentList = new InventoryAdjustmentDataModel(null, false);
                            Mapper.Map(adjustment, adjustmentList);
                            // Rows whose item is not in InventoryList keep only the mapped values
                            // plus date, time and cost; display fields and units are filled only
                            // for known items.
                            InventoryQuickListDataModel inventoryItem = InventoryList.FirstOrDefault(inv => inv.Id == adjustment.InventoryId);
                            adjustmentList.SelectedDate = adjustment.DateOfAdjustment.Date;
                            adjustmentList.SelectedTime = Convert.ToDateTime(adjustment.DateOfAdjustment.ToLongTimeString());
                            if (inventoryItem != null)
                            {
                                adjustmentList.AverageCost = inventoryItem.AverageCost;
                                adjustmentList.AdjustmentAverageCost = inventoryItem.AverageCost;
                                var unit = UnitList.FirstOrDefault(u => u.CodeValue == inventoryItem.PriceUnitOfMeasure);
                                var defaultUnit = UnitList.FirstOrDefault(u => u.CodeValue == inventoryItem.DefaultUnitOfMeasure);
                                if (unit == null)
                                    unit = defaultUnit;
                                UserDefinedComboListViewModel uom = unit;
                                YardListDataViewModel yardItem =
                                    YardCollection.FirstOrDefault(yd => yd.Id == inventoryItem.YardId);

                                adjustmentList.CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture);
                                adjustmentList.Code = inventoryItem.Code;
                                adjustmentList.InventoryPrice = inventoryItem.Price;
                                adjustmentList.PrintDescription = inventoryItem.InventoryName;
                                adjustmentList.UnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                                adjustmentList.CostUnitOfMeasure = uom == null ? "LB" : uom.CodeValue;
                                adjustmentList.YardName = (yardItem == null ? "" : yardItem.Name);
                            }
                            adjustmentList.Cost = adjustment.Cost;
                            InventoryAdjustmentList.Add(adjustmentList);

                        }
                        // Any loaded row enables the material view and disables the group view,
                        // reversing LoadAdjustments.
                        SelectedAdjustment = InventoryAdjustmentList.FirstOrDefault();
                        _canViewMaterialAction = SelectedAdjustment != null;
                        if (_canViewMaterialAction)
                            _canViewGroupAction = false;
                        InvalidateAllActions();
                    }
                    else
                    {

                        MessageBoxHelper.ShowError(response.FailureInformation);

                    }

                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Does nothing unless a movement entry is active; the popup is limited to SelectedYard,
        /// which must be set when this runs.
        /// </summary>
        private void InventoryMenuLookup()
        {
            if (!EnableMovement) return;
            var eventSink = new ViewResultEventSinks { ViewClosed = GetInventoryClosed };
            Controller.Action("Inventory", "InventoryLookupPopup", new {DisplayAsPopup = false, YardId = SelectedYard.Id}, eventSink);
        }

        /// <summary>
        /// Closing the lookup without a choice changes nothing. A chosen item missing from
        /// InventoryList makes the side null, which the setter stores without rebuilding rows.
        /// </summary>
        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryLookupViewModel;
            if (viewModel == null || viewModel.SelectedInventoryItem == null) return;
            if (_updateFrom)
            {
                SelectedFromInventory = InventoryList.FirstOrDefault(inv => inv.Id == viewModel.SelectedInventoryItem.Id);
                return;
            }
            SelectedToInventory = InventoryList.FirstOrDefault(inv => inv.Id == viewModel.SelectedInventoryItem.Id);
        }

        /// <summary>
        /// Only movement views were added to InventoryMovementObject.ViewModelCollection, so only
        /// they are removed; the sender is expected to be this model.
        /// </summary>
        private void ClosedEvent(object o, EventArgs e)
        {
            if (!IsMovementView) return;
            var movement = o as InventoryAdjustmentsEditViewModel;
            InventoryMovementObject.ViewModelCollection.Remove(movement);
        }

    }
}
