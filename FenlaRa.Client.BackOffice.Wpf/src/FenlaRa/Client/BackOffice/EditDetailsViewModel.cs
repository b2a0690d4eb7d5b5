#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

#endregion

namespace FenlaRa.Client.BackOffice
{
    public class EditDetailsViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// The _can add to inventory
        /// </summary>
        private bool _canAddToInventory;

		/// <summary>
		/// The _can cancel
		/// </summary>
		private bool _canCancel = true;

        /// <summary>
        /// The _can change prices
        /// </summary>
        private bool _canChangePrices;

        /// <summary>
        /// The _can create new pack
        /// </summary>
        private bool _canCreateNewPack;

        /// <summary>
        /// The _allocated percentage
        /// </summary>
        private decimal _allocatedPercentage;

        /// <summary>
        /// The _allocated weight
        /// </summary>
        private WeightInformation _allocatedWeight;

		private bool _isControlEnabled = true;

        /// <summary>
        /// The _deduct dollar amount
        /// </summary>
        private decimal _deductDollarAmount;

        /// <summary>
        /// The _deduct weight
        /// </summary>
        private decimal _deductWeight;

        /// <summary>
        /// The _gross weight
        /// </summary>
        private decimal _grossWeight;

        /// <summary>
        /// The _last scale selected
        /// </summary>
        private ScaleOptionDataViewModel _lastScaleSelected = new ScaleOptionDataViewModel();

        /// <summary>
        /// The _percentage balance
        /// </summary>
        private decimal _percentageBalance;

        /// <summary>
        /// The _percentage mode visibility
        /// </summary>
        private Visibility _percentageModeVisibility;

        /// <summary>
        /// The _percent value
        /// </summary>
        private decimal _percentValue;

        /// <summary>
        /// The _quantity
        /// </summary>
        private decimal _quantity;

        /// <summary>
        /// The _quantity visibility
        /// </summary>
        private Visibility _quantityVisibility = Visibility.Collapsed;

        /// <summary>
        /// The _selected line item
        /// </summary>
        private LineItemDataViewModel _selectedLineItem;

		/// <summary>
		/// The _tare gross weigth visibility
		/// </summary>
		private Visibility _tareGrossWeigthVisibility;

        /// <summary>
        /// The _tare weight
        /// </summary>
        private decimal _tareWeight;

        /// <summary>
        /// The _ticket data
        /// </summary>
        private JpeggerCaptureDataModel _ticketData;

        /// <summary>
        /// The _unallocated percentage
        /// </summary>
        private decimal _unallocatedPercentage;

        /// <summary>
        /// The _unallocated weight
        /// </summary>
        private WeightInformation _unallocatedWeight;

		/// <summary>
		/// The _void items
		/// </summary>
		private List<LineItemDataViewModel> _voidItems = new List<LineItemDataViewModel>();

        /// <summary>
        /// The _weight mode visibility
        /// </summary>
        private Visibility _weightModeVisibility;

		#region Properties

        /// <summary>
        /// Gets or sets the allocated percentage.
        /// </summary>
        /// <value>The allocated percentage.</value>
        public decimal AllocatedPercentage
        {
            get { return _allocatedPercentage; }
            set
            {
                _allocatedPercentage = value;
                NotifyChanged("AllocatedPercentage");
            }
        }

        /// <summary>
        /// Gets or sets the allocated weight.
        /// </summary>
        /// <value>The allocated weight.</value>
        public WeightInformation AllocatedWeight
        {
            get { return _allocatedWeight; }
            set
            {
                _allocatedWeight = value;
                NotifyChanged("AllocatedWeight");
            }
        }

        /// <summary>
        /// Gets or sets the apply balance command cmd.
        /// </summary>
        /// <value>The apply balance command cmd.</value>
        public ViewAction ApplyBalanceCommand { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the customer id.
        /// </summary>
        /// <value>The customer id.</value>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the deduct dollar amount.
        /// </summary>
        /// <value>The deduct dollar amount.</value>
        public decimal DeductDollarAmount
        {
            get
            {
                // The deduct getters show the selected line's value only while it is not voided.
                // Otherwise the local field is shown.
                if (SelectedLineItem == null)
                {
                    return decimal.Zero;
                }

                if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Closed)
                {
                    return SelectedLineItem.DeductDollarAmount;
                }


                return _deductDollarAmount;
            }
            set
            {
                _deductDollarAmount = value;
                if (SelectedLineItem == null)
                {
                    return;
                }

                // With no line selected, the value is stored but no totals are refreshed.
                NotifyChanged("TotalExtented");
                NotifyChanged("TotalNet");
            }
        }

        /// <summary>
        /// Gets or sets the deduct dollar cmd.
        /// </summary>
        /// <value>The deduct dollar cmd.</value>
        public ViewAction DeductDollarCmd { get; set; }

        /// <summary>
        /// Gets or sets the deduction cmd.
        /// </summary>
        /// <value>The deduction cmd.</value>
        public ViewAction DeductionCmd { get; set; }

        /// <summary>
        /// Gets or sets the deduct weight.
        /// </summary>
        /// <value>The deduct weight.</value>
        public decimal DeductWeight
        {
            get
            {
                if (SelectedLineItem == null)
                {
                    return decimal.Zero;
                }

                if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Closed)
                {
                    return SelectedLineItem.DeductWeight;
                }


                return _deductWeight;
            }

            set
            {
                _deductWeight = value;
                if (SelectedLineItem == null)
                {
                    return;
                }

                // Writes through only to a line that is not voided.
                if (SelectedLineItem.TicketItemStatus == (int)TicketItemStatus.Closed)
                {
                    SelectedLineItem.DeductWeight = _deductWeight;
                }

                NotifyChanged("TotalExtented");
                NotifyChanged("TotalNet");
                NotifyChanged("DeductWeight");
            }
        }

        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>The gross weight.</value>
        public decimal GrossWeight
        {
            get
            {
                if (SelectedLineItem == null)
                {
                    return _grossWeight;
                }

                return SelectedLineItem.GrossWeight;
            }
            set
            {
                _grossWeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the initialize actions.
        /// </summary>
        /// <value>The initialize actions.</value>
        public ConcurrentQueue<Action<object>> InitializeActions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is balance applied.
        /// </summary>
        /// <value><c>true</c> if this instance is balance applied; otherwise, <c>false</c>.</value>
        public bool IsBalanceApplied { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value><c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the controls are enabled.
		/// </summary>
		/// <value><c>true</c> if the controls are enabled; otherwise, <c>false</c>.</value>
		public bool IsControlEnabled
		{
			get { return _isControlEnabled; }
			set
			{
				_isControlEnabled = value;

				NotifyChanged("IsControlEnabled");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is percent.
		/// </summary>
		/// <value><c>true</c> if this instance is percent; otherwise, <c>false</c>.</value>
		public bool IsPercent { get; set; }

        /// <summary>
        /// Gets or sets the last scale selected.
        /// </summary>
        /// <value>The last scale selected.</value>
        public ScaleOptionDataViewModel LastScaleSelected
        {
            get { return _lastScaleSelected; }
            set { _lastScaleSelected = value; }
        }

        /// <summary>
        /// Gets or sets the list of line items.
        /// </summary>
        /// <value>The list of line items.</value>
        public ObservableCollection<LineItemDataViewModel> LineItems { get; set; }

        /// <summary>
        /// Gets or sets the look up commodity cmd.
        /// </summary>
        /// <value>The look up commodity cmd.</value>
        public ViewAction LookupCommodityCmd { get; set; }

		/// <summary>
		/// Gets or sets the open price list cmd.
		/// </summary>
		/// <value>The open price list cmd.</value>
		public ViewAction OpenPriceListCmd { get; set; }

		/// <summary>
		/// Gets the percentage allocated.
		/// </summary>
		/// <value>The percentage allocated.</value>
		public decimal PercentageAllocated
		{
			get { return LineItems.Sum(x => x.TruckPercentage); }
		}

		/// <summary>
		/// Gets or sets the percentage balance.
		/// </summary>
		/// <value>The percentage balance.</value>
		public decimal PercentageBalance
        {
            get { return _percentageBalance; }
            set
            {
                _percentageBalance = value;
                NotifyChanged("PercentageBalance");
                NotifyChanged("PercentageAllocated");
            }
        }

		/// <summary>
		/// Gets or sets the percentage mode visibility.
		/// </summary>
		/// <value>The percentage mode visibility.</value>
		public Visibility PercentageModeVisibility
        {
            get { return _percentageModeVisibility; }
            set
            {
                _percentageModeVisibility = value;
                NotifyChanged("PercentageModeVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the price command cmd.
        /// </summary>
        /// <value>The price command cmd.</value>
        public ViewAction PriceAsCmd { get; set; }

        /// <summary>
        /// Gets or sets the show price cmd.
        /// </summary>
        /// <value>The show price cmd.</value>
        public ViewAction PriceCmd { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public decimal Quantity
        {
            get
            {
                if (SelectedLineItem != null)
                {
                    return SelectedLineItem.Quantity;
                }

                // With no selection, the stored quantity is shown rounded to two decimals.
                return Math.Round(_quantity, 2);
            }
            set
            {
                _quantity = value;
                if (SelectedLineItem != null)
                {
                    SelectedLineItem.Quantity = _quantity;
                }

                NotifyChanged("TotalExtented");
                NotifyChanged("TotalNet");
                NotifyChanged("Quantity");
            }
        }

        /// <summary>
        /// Gets or sets the quantity visibility.
        /// </summary>
        /// <value>The quantity visibility.</value>
        public Visibility QuantityVisibility
        {
            get { return _quantityVisibility; }
            set
            {
                _quantityVisibility = value;
                NotifyChanged("QuantityVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the reward level.
        /// </summary>
        /// <value>The reward level.</value>
        public int RewardLevel { get; set; }

        /// <summary>
        /// Gets or sets the name of the selected control.
        /// </summary>
        /// <value>The name of the selected control.</value>
        public string SelectedControlName { get; set; }

        /// <summary>
        /// Gets or sets the selected line item.
        /// </summary>
        /// <value>The selected line item.</value>
        public LineItemDataViewModel SelectedLineItem
        {
            get { return _selectedLineItem; }
            set
            {
                _selectedLineItem = value;
				// Lines counted by "EA" use quantity instead of tare and gross weight fields.
				if (_selectedLineItem != null && _selectedLineItem.ScaleUnit != null && _selectedLineItem.ScaleUnit == "EA")
				{
					TareGrossWeigthVisibility = Visibility.Collapsed;
					QuantityVisibility = Visibility.Visible;
				}
				else
				{
					TareGrossWeigthVisibility = Visibility.Visible;
					QuantityVisibility = Visibility.Collapsed;
				}
                // Re-checks the pack eligibility for the new line on a worker.
                CanInventory();
                InvalidateAllActions();
                NotifyChanged("SelectedLineItem");
                NotifyChanged("GrossWeight");
                NotifyChanged("TareWeight");
                NotifyChanged("DeductDollarAmount");
            }
        }

        /// <summary>
        /// Gets or sets the show key pad cmd.
        /// </summary>
        /// <value>The show key pad cmd.</value>
        public ViewAction ShowKeyPadCmd { get; set; }

        /// <summary>
        /// Gets or sets the show scale cmd.
        /// </summary>
        /// <value>The show scale cmd.</value>
        public ViewAction ShowScaleCmd { get; set; }

		/// <summary>
		/// Gets or sets the tare gross weigth visibility.
		/// </summary>
		/// <value>The tare gross weigth visibility.</value>
		public Visibility TareGrossWeigthVisibility
		{
			get { return _tareGrossWeigthVisibility; }
			set
			{
				_tareGrossWeigthVisibility = value;
				NotifyChanged("TareGrossWeigthVisibility");
			}
		}

		/// <summary>
		/// Gets or sets the tare weight.
		/// </summary>
		/// <value>The tare weight.</value>
		public decimal TareWeight
        {
            get
            {
                if (SelectedLineItem != null)
                {
                    return SelectedLineItem.TareWeight;
                }

                return _tareWeight;
            }
            set { _tareWeight = value; }
        }

        /// <summary>
        /// Gets or sets the ticket id.
        /// </summary>
        /// <value>The ticket id.</value>
        public Guid TicketId { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the ticket reward total.
        /// </summary>
        /// <value>The ticket reward total.</value>
        public decimal TicketRewardTotal { get; set; }

        /// <summary>
        /// Gets or sets the total extented.
        /// </summary>
        /// <value>The total extented.</value>
        public string TotalExtented
        {
            // Formatting with "#,#" shows zero as an empty string.
            get { return LineItems != null ? LineItems.Sum(x => x.ExtendedAmount).ToString("#,#", CultureInfo.InvariantCulture) : string.Empty; }
        }

        /// <summary>
        /// Gets the total net.
        /// </summary>
        /// <value>The total net.</value>
        public decimal TotalNet
        {
            get { return LineItems != null ? LineItems.Sum(x => x.NetWeight) : decimal.Zero; }
        }

        /// <summary>
        /// Gets the total net display.
        /// </summary>
        /// <value>The total net display.</value>
        public string TotalNetDisplay
        {
            get { return TotalNet.ToString("#,#", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets or sets the unallocated percentage.
        /// </summary>
        /// <value>The unallocated percentage.</value>
        public decimal UnallocatedPercentage
        {
            get { return _unallocatedPercentage; }
            set
            {
                _unallocatedPercentage = value;
                NotifyChanged("UnallocatedPercentage");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Gets or sets the unallocated weight.
        /// </summary>
        /// <value>The unallocated weight.</value>
        public WeightInformation UnallocatedWeight
        {
            get { return _unallocatedWeight; }
            set
            {
                _unallocatedWeight = value;
                NotifyChanged("UnallocatedWeight");
            }
        }

        /// <summary>
        /// Gets or sets the void items.
        /// </summary>
        /// <value>The void items.</value>
        public List<LineItemDataViewModel> VoidItems
        {
            get { return _voidItems; }
            set { _voidItems = value; }
        }

        /// <summary>
        /// Gets or sets the weight mode visibility.
        /// </summary>
        /// <value>The weight mode visibility.</value>
        public Visibility WeightModeVisibility
        {
            get { return _weightModeVisibility; }
            set
            {
                _weightModeVisibility = value;
                NotifyChanged("WeightModeVisibility");
            }
        }


        /// <summary>
        /// Gets or sets the truck weight.
        /// </summary>
        /// <value>The truck weight.</value>
        public WeightInformation TruckWeight
        {
            get { return _truckWeight; }
            set
            {
                _truckWeight = value;
                NotifyChanged("TruckWeight");
            }
        }

        private WeightInformation _truckWeight;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="EditDetailsViewModel"/> class.
		/// </summary>
		/// <param name="editDetails">The edit details.</param>
		public EditDetailsViewModel(EditDetailsDataViewModel editDetails)
        {
            // Setup is a queue of steps. Next runs one step, and each step calls Next when it
            // finishes, so LoadActions runs only after Initialize. LoadRolePermissions can be
            // queued the same way and continues from its async callback.
            InitializeActions = new ConcurrentQueue<Action<object>>();
            InitializeActions.Enqueue(Initialize);
            InitializeActions.Enqueue(LoadActions);
            Next(editDetails);
        }

		#region Security

		/// <summary>
		/// Loads the role permissions.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public void LoadRolePermissions(object obj)
        {
            AsyncWorker.Execute(
                () => Helper.LoadRolesPermissions(
                    new List<int>
                        {
                            (int)RoleType.AllowDeductPercentage,
                            (int)RoleType.DeductionWeight,
                            (int)RoleType.AllowDeductDollarAmount,
                            (int)RoleType.Can_Change_Prices
                        }),
                (List<RolePermissionInformation> response) =>
                    {
                        foreach (RolePermissionInformation item in response)
                        {
                            // Only the edit-price permission is used. The other requested roles
                            // are ignored by this switch.
                            var r = (RoleType)item.RoleIdentifier;
                            switch (r)
                            {
                                case RoleType.Can_Change_Prices:
                                    _canChangePrices = item.RolePermission;
                                    break;
                            }
                        }

                        InvalidateAllActions();
                        // Continues the setup chain only after permissions arrive.
                        Next(obj);
                    }, this);
        }



		#endregion

		/// <summary>
		/// Voids the line item.
		/// </summary>
		public void VoidLineItem()
        {
            MessageBoxHelper.ShowQuestion("Void this Line ", "Void", MessageBoxButtons.YesNo,
                                           x =>
                                           {
                                               if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                                               {
                                                   if (SelectedLineItem != null)
                                                   {
                                                       VoidTicketItem();
                                                   }

                                                   // An empty name refreshes every binding.
                                                   NotifyChanged(string.Empty);
                                               }
                                           });
        }

        /// <summary>
        /// Voids the ticket item.
        /// </summary>
        public void VoidTicketItem()
        {
            // The line is marked voided and kept in VoidItems, but it leaves LineItems, and the
            // allocated and unallocated weight or percentage are worked out again without it.
            SelectedLineItem.TicketItemStatus = (int)TicketItemStatus.Void;
            VoidItems.Add(SelectedLineItem);
            LineItems.Remove(SelectedLineItem);
            if (!IsPercent)
            {
                HandleItemWeightChange();
            }
            else if (LineItems.Any())
            {
                HandleItemPercentageChange(LineItems.First().Id);
            }
            else
            {
                UnallocatedPercentage = 100M;
                AllocatedPercentage = 0M;
            }
            NotifyChanged(string.Empty);
        }

        #region Private methods

        /// <summary>
        /// Gets the inventory quick from commodity.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetInventoryQuickFromCommodityResponse.</returns>
        private static GetInventoryQuickFromCommodityResponse GetInventoryQuickFromCommodity(GetInventoryQuickFromCommodityRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetInventoryQuickFromCommodity(request), false) as GetInventoryQuickFromCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryQuickFromCommodityResponse>();
            return response;
        }

        /// <summary>
        /// Automatics the add to inventory.
        /// </summary>
        private void AutoAddToInventory()
        {
            // The flag is cleared before the pack dialog opens so a second press cannot start a
            // second pack for the same line.
            if (!_canAddToInventory)
            {
                return;
            }

            _canAddToInventory = false;
            InvalidateAllActions();

            if (SelectedLineItem == null)
            {
                return;
            }

            var addInventoryPackHelper = new AddInventoryPackHelper();
            addInventoryPackHelper.AddToInventory(SelectedLineItem, CustomerId, Company);

            // The handler is attached after AddToInventory is called. It only sees the close if
            // that event is raised after this point.
            addInventoryPackHelper.PackClosedEventHandler += OnPackClosed;
        }

        /// <summary>
        /// Updates the inventory pack.
        /// </summary>
        private void UpdateInventoryPack()
        { 
            // Only lines that already have a pack get it updated. Otherwise the commodity or scale
            // change stays on the line alone.
            if (SelectedLineItem == null ||  !SelectedLineItem.PackId.HasValue)
            {
                return;
            }

            var addInventoryPackHelper = new AddInventoryPackHelper();
            addInventoryPackHelper.UpdatePack(SelectedLineItem, CustomerId, Company);
            addInventoryPackHelper.PackClosedEventHandler += OnPackClosed;
        }

        /// <summary>
        /// Called when [pack closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="BuyScreenPackClosedArgs"/> eventArgs instance containing the event data.</param>
        private void OnPackClosed(object sender, BuyScreenPackClosedArgs eventArgs)
        {
            // The pack's line is found by id, because the selection may have changed while the
            // pack view was open.
            LineItemDataViewModel lineItem = LineItems.FirstOrDefault(x => x.Id == eventArgs.LineItemId);

            if (lineItem != null)
            {
                lineItem.PackId = eventArgs.PackId;
                lineItem.PackNumber = eventArgs.PackNumber;

                // Blocks adding another pack only when the packed line is still the selected one.
                if (SelectedLineItem.Id == lineItem.Id)
                {
                    _canAddToInventory = false;
                }
            }

            // Once a pack exists, cancel is disabled, because the pack would remain while the line
            // edits were dropped.
            _canCancel = false;

            InvalidateAllActions();
        }

        /// <summary>
        /// Adds to inventory.
        /// </summary>
        private void AddToInventory()
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            List<InventoryValueQuickInformation> quickList = GetInventoryFromCommodity();

            // No matching inventory shows a status message. Exactly one opens the pack menu
            // directly. Several let the user pick first.
            switch (quickList.Count)
            {
                case 0:
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.InventoryCommodityAssigned));
                    break;

                case 1:
                    InventoryValueQuickInformation invItem = quickList.First();
                    Controller.Action(
                        NavigationManager.InventoryModuleName,
                        "PackMenu",
                        new SourceDetailDataModel<PackDataViewModel, Guid>(new PackDataViewModel
                        {
                            InventoryId = invItem.Id,
                            YardId = YardOptions.YardId,
                            GrossWeight = this.SelectedLineItem.GrossWeight,
                            TareWeight = this.SelectedLineItem.TareWeight,
                            NetWeight = this.SelectedLineItem.NetWeight,
                            UnitOfMeasure = this.SelectedLineItem.ScaleUnit,
                            CustomerId = this.CustomerId,
                            CustomerDisplay = this.Company
                        }, this.SelectedLineItem.Id));
                    break;

                default:
                    if (quickList.Count > 1)
                    {
                        var quickListModels = quickList.Select(
                                item =>
                                new InventoryQuickSelectDataModel
                                {
                                    Id = item.Id,
                                    YardId = item.YardId,
                                    PrintDescription = item.InventoryName
                                }).ToList();

                        var resultSinks = new ViewResultEventSinks();
                        resultSinks.ViewClosed += SelectInventoryClosed;
                        Controller.Action(
                            NavigationManager.SharedModuleName,
                            "SelectInventory",
                            new CastingViewModelArgs<List<InventoryQuickSelectDataModel>>(quickListModels), resultSinks);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the balance.
        /// </summary>
        private void ApplyBalance()
        {
            if (!IsPercent)
            {
                ApplyWeightBalance();
            }
            else
            {
                ApplyPercentageBalance();
            }
        }

        /// <summary>
        /// Applies the percentage balance.
        /// </summary>
        private void ApplyPercentageBalance()
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            // Starts from the whole unallocated share. A positive balance is added to the selected
            // line as it is.
            decimal allocatedPercentage = UnallocatedPercentage;
            // Buckets should not be filled at less than zero percent.
            if (allocatedPercentage < decimal.Zero)
            {
                // Make sure the value remains above zero.
                decimal remainingPercentage = SelectedLineItem.TruckPercentage + allocatedPercentage;
                if (remainingPercentage < decimal.Zero)
                {
                    allocatedPercentage -= remainingPercentage;
                }
            }

            SelectedLineItem.TruckPercentage += allocatedPercentage;
        }

        /// <summary>
        /// Applies the weight balance.
        /// </summary>
        private void ApplyWeightBalance()
        {
            // Only a positive net balance is moved onto the selected line. An over-allocated truck
            // (net at or below zero) is left unchanged.
            if (SelectedLineItem == null || UnallocatedWeight.Net <= decimal.Zero)
            {
                return;
            }

            // Adds gross and tare separately so the line's net grows by exactly the unallocated
            // net. The totals are then recomputed from every line.
            SelectedLineItem.GrossWeight += UnallocatedWeight.Gross;
            SelectedLineItem.TareWeight += UnallocatedWeight.Tare;
            HandleItemWeightChange();
        }

        /// <summary>
        /// Checks if a new pack for the selected line item can be added to inventory.
        /// </summary>
        private void CanInventory()
        {
            AsyncWorker.Execute(
                () =>
                    {
                        // Needs both roles, an Inventory license, a selected line and no existing
                        // pack. This runs on a worker, and the selected line is read once so the
                        // checks use the same line.
                        bool hasRole = Helper.LoadRolePermission((int)RoleType.RestrictAddingInventoryPacks) && Helper.LoadRolePermission((int)RoleType.BuyerCanAddPacks);
                        var inventory = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Inventory);
                        bool hasInventory = inventory != null && inventory.HasLicense;
                        var lineItem = SelectedLineItem;
                        return hasRole && hasInventory && lineItem != null && !lineItem.PackId.HasValue;
                    },
                response =>
                {
                    // Stored on callback and actions re-evaluated, so the Add To Inventory button
                    // updates once the check completes.
                    this._canAddToInventory = response;
                    this.InvalidateAllActions();
                });
        }

        /// <summary>
        /// Copies the list of line items.
        /// </summary>
        /// <param name="items">The items.</param>
        private void CopyListOfLineItems(IEnumerable<LineItemDataViewModel> items)
        {
            // Voided lines are skipped, so they are never shown or counted in allocation. Copies
            // are made so edits stay on these copies until save.
            foreach (LineItemDataViewModel item in items.Where(item => item.TicketItemStatus == (int)TicketItemStatus.Closed))
            {
                var lineItem = new LineItemDataViewModel
                                                  {
                                                      Id = item.Id,
                                                      PrintDescription = item.PrintDescription,
                                                      GrossWeight = item.GrossWeight,
                                                      TareWeight = item.TareWeight,
                                                      CommodityDescription = item.CommodityDescription,
                                                      DateCreated = item.DateCreated,
                                                      TruckPercentage = item.TruckPercentage,
                                                      Price = item.Price,
                                                      PriceInAssignedCurrency = item.PriceInAssignedCurrency,
                                                      Sequence = item.Sequence,
                                                      Color = item.Color,
                                                      ExtendedAmount = item.ExtendedAmount,
                                                      ExtendedAmountInAssignedCurrency = item.ExtendedAmountInAssignedCurrency,
                                                      Quantity = item.Quantity,
                                                      ScaleGrossWeight = item.ScaleGrossWeight,
                                                      ScaleTareWeight = item.ScaleTareWeight,
                                                      TicketItemStatus = item.TicketItemStatus,
                                                      ScaleUsed = item.ScaleUsed,
                                                      ScaleUnit = item.ScaleUnit,
                                                      PackId = item.PackId,
                                                      PackNumber = item.PackNumber,
                                                      SerialNumber = item.SerialNumber,
                                                      Notes = item.Notes,
                                                      
                                                  };
                // Each copy's Alert event routes that line's commands (percentage, commodity,
                // balance, scale, serial, notes) to OnAlert.
                lineItem.Alert += OnAlert;

                // Commodity is mapped onto the copy's existing Commodity object rather than set to
                // the source's object.
                Mapper.Map(item.Commodity, lineItem.Commodity);

                LineItems.Add(lineItem);
            }

            // Runs after all lines are copied. In weight mode it subtracts each line from the
            // truck totals that Initialize put into UnallocatedWeight. In percent mode it derives
            // each line's weights from its percentage.
            foreach (LineItemDataViewModel lineItem in LineItems)
            {
                if (!IsPercent)
                {
                    UnallocatedWeight.Gross -= lineItem.GrossWeight;
                    UnallocatedWeight.Tare -= lineItem.TareWeight;

                    AllocatedWeight.Gross += lineItem.GrossWeight;
                    AllocatedWeight.Tare += lineItem.TareWeight;
                }
                else
                {
                    HandleItemPercentageChange(lineItem.Id);
                }
            }
        }

        /// <summary>
        /// Called when [alert].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="AlertEventArgs"/> instance containing the event data.</param>
        public void OnAlert(object sender, AlertEventArgs args)
        {
            switch (args.AlertType)
            {
                case AlertType.PercentageChanged:
                    HandleItemPercentageChange(args.RefId);
                    break;

                case AlertType.ChangeCommodity:
                    OpenCommodityView();
                    break;

                case AlertType.ApplyBalance:
                    ApplyBalance();
                    break;

                case AlertType.EditGrossWeight:
                    GetScaleInputImplementation(ScaleStyle.Gross_Weight);
                    break;

                case AlertType.EditTareWeight:
                    GetScaleInputImplementation(ScaleStyle.Tare_Weight);
                    break;

                case AlertType.SerialNumberRequest:
                    GetSerialNumber();
                    break;

                case AlertType.NotesRequest:
                    GetNotes();
                    break;
            }
        }

        /// <summary>
        /// Gets the serial number.
        /// for line item
        /// </summary>
        private void GetSerialNumber()
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += GetSerialNumberViewClosed;

            Controller.Action(
                    NavigationManager.SharedModuleName,
                    "StringChange",
                    new CastingViewModelArgs<string, string>(SelectedLineItem.SerialNumber, Helper.GetTextOptionsText(TextBindingName.ItemSerialNumber)), resultSinks);
        }

        /// <summary>
        /// Gets the serial number view closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetSerialNumberViewClosed(object sender, ViewResultEventArgs e)
        {
            var stringChangeViewModel = e.ViewResult.Model as StringChangeViewModel;
            // Ignores a cancelled edit and a cleared selection.
            if (stringChangeViewModel == null || stringChangeViewModel.IsCancel || SelectedLineItem == null)
            {
                return;
            }

            SelectedLineItem.SerialNumber = stringChangeViewModel.Value;
        }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        private void GetNotes()
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += GetNotesViewClosed;

            Controller.Action(
                    NavigationManager.SharedModuleName,
                    "MultiLineStringChange",
                    new CastingViewModelArgs<string, string>(SelectedLineItem.Notes, Helper.GetTextOptionsText(TextBindingName.ItemNotes)), resultSinks);
        }

        /// <summary>
        /// Gets the notes view closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetNotesViewClosed(object sender, ViewResultEventArgs e)
        {
            var stringChangeViewModel = e.ViewResult.Model as StringChangeViewModel;
            if (stringChangeViewModel == null || stringChangeViewModel.IsCancel || SelectedLineItem == null)
            {
                return;
            }

            SelectedLineItem.Notes = stringChangeViewModel.Value;
        }

        /// <summary>
        /// Handles the item weight change.
        /// </summary>
        private void HandleItemWeightChange()
        {
            // Recomputes from every current line rather than adjusting by a difference, so voided
            // or removed lines drop out of the totals.
            decimal totalAllocatedGross = LineItems.Sum(i => i.GrossWeight);
            decimal totalAllocatedTare = LineItems.Sum(i => i.TareWeight);

            UnallocatedWeight.Gross = TruckWeight.Gross - totalAllocatedGross;
            UnallocatedWeight.Tare = TruckWeight.Tare - totalAllocatedTare;

            AllocatedWeight.Gross = totalAllocatedGross;
            AllocatedWeight.Tare = totalAllocatedTare;
        }

        /// <summary>
        /// Handles the item percentage change.
        /// </summary>
        private void HandleItemPercentageChange(Guid id)
        {
            LineItemDataViewModel lineItem = LineItems.FirstOrDefault(i => i.Id == id);
            if (lineItem == null)
            {
                return;
            }

            ApplyPercentageToLineItem(TruckWeight.Gross, TruckWeight.Tare, lineItem);
            // Percent mode: the unallocated share is the truck net minus the summed line nets, as
            // a percentage of the truck net. Example: truck net 1,000, lines netting 600 gives 40
            // unallocated and 60 allocated. A truck net of zero has no weight to divide by, so the
            // lines' own percentages are summed instead.
            UnallocatedPercentage = TruckWeight.Net == 0 ? 100m - PercentageAllocated : ((TruckWeight.Net - LineItems.Sum(i => i.NetWeight)) / TruckWeight.Net) * 100m;
            AllocatedPercentage = TruckWeight.Net == 0 ? PercentageAllocated : (LineItems.Sum(i => i.NetWeight) / TruckWeight.Net) * 100m;
        }


        /// <summary>
        /// Applies the percentage to line item.
        /// </summary>
        /// <param name="truckGross">The truck gross.</param>
        /// <param name="truckTare">The truck tare.</param>
        /// <param name="lineItem">The line item.</param>
        public void ApplyPercentageToLineItem(decimal truckGross, decimal truckTare, LineItemDataViewModel lineItem)
        {
            // Gross and tare are each scaled by the line's share of the truck. Example: truck
            // gross 12,000 and tare 4,000 at 25 percent give 3,000 gross and 1,000 tare, so 2,000
            // net.
            var grossAmt = truckGross * (lineItem.TruckPercentage / 100);
            var tareAmt = truckTare * (lineItem.TruckPercentage / 100);

            // Rounds to four decimals, with midpoints away from zero, so repeated percentage edits
            // do not carry long decimal tails into the line weights.
            lineItem.GrossWeight = Math.Round(grossAmt, 4, MidpointRounding.AwayFromZero);
            lineItem.TareWeight = Math.Round(tareAmt, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gets the inventory from commodity.
        /// </summary>
        /// <returns>List&lt;InventoryValueQuickInformation&gt;.</returns>
        private List<InventoryValueQuickInformation> GetInventoryFromCommodity()
        {
            GetInventoryQuickFromCommodityResponse response = GetInventoryQuickFromCommodity(
                new GetInventoryQuickFromCommodityRequest
                    {
                        CommodityId = SelectedLineItem.Commodity.Id
                    });

            // On failure an empty list is returned after the error is shown, so AddToInventory
            // treats it as having no inventory.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return new List<InventoryValueQuickInformation>();
            }

            List<InventoryValueQuickInformation> quickList = response.InventoryQuickInfo;
            return quickList;
        }

        /// <summary>
        /// Gets the price as.
        /// </summary>
        private void GetPriceAs()
        {
            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += GetPriceAsViewClosed;
            Controller.Action(NavigationManager.BuyModuleName, "CommodityPicker", null, resultSinks);
        }

        /// <summary>
        /// Gets the price as view closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetPriceAsViewClosed(object sender, ViewResultEventArgs args)
        {
            var commodityPickList = args.ViewResult.Model as CommodityPickerViewModel;
            if (commodityPickList == null || commodityPickList.IsCancel || SelectedLineItem == null)
            {
                return;
            }

            // Price As changes only the line's price and keeps its commodity.
            if (commodityPickList.CommodityDetails != null)
            {
                SelectedLineItem.Price = commodityPickList.CommodityDetails.ScalePrice;
                SelectedLineItem.RefreshDisplay();
                NotifyChanged(string.Empty);

            }
        }

        /// <summary>
        /// Gets the price override.
        /// </summary>
        private void GetPriceOverride()
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += GetPriceOverrideClosed;

            var priceLookupDataViewModel = new PriceLookupDataViewModel
            {
                CustomerId = Guid.Empty,
                CustomerName = Company,
                CommodityId = SelectedLineItem.Commodity.Id,
                CommodityName = SelectedLineItem.Commodity.PrintDescription
            };

            Controller.Action(
                 NavigationManager.VirtualKeyboardModuleName,
                 "PriceOverride",
                 new CastingViewModelArgs<PriceLookupDataViewModel>(priceLookupDataViewModel), resultSinks);
        }

        /// <summary>
        /// Gets the price override closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void GetPriceOverrideClosed(object sender, ViewResultEventArgs args)
        {
            var priceOverrideViewModel = args.ViewResult.Model as PriceOverrideViewModel;
            if (priceOverrideViewModel == null || priceOverrideViewModel.IsCancel)
            {
                return;
            }

            // A zero or negative override is ignored. Only a this-item-only override is applied
            // here.
            if (priceOverrideViewModel.Price <= decimal.Zero)
            {
                return;
            }

            if (priceOverrideViewModel.ThisItemOnly)
            {
                SelectedLineItem.Price = priceOverrideViewModel.Price;
                NotifyChanged("TotalExtented");
            }
        }

		/// <summary>
		/// Gets the scale style value.
		/// </summary>
		/// <param name="scaleStyle">The scale style.</param>
		/// <returns>System.Decimal.</returns>
		private decimal GetScaleStyleValue(ScaleStyle scaleStyle)
        {
            decimal returnVal = default(decimal);

            if (SelectedLineItem == null)
            {
                return returnVal;
            }


            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    returnVal = SelectedLineItem.GrossWeight;
                    break;

                case ScaleStyle.Tare_Weight:
                    returnVal = SelectedLineItem.TareWeight;
                    break;

                case ScaleStyle.Bucket:
                    returnVal = SelectedLineItem.Quantity;
                    break;
            }

            return returnVal;
        }

        /// <summary>
        /// Gets the scale input implementation.
        /// </summary>
        /// <param name="scaleStyle">The scale style.</param>
        private void GetScaleInputImplementation(ScaleStyle scaleStyle)
        {
            if (SelectedLineItem == null)
            {
                return;
            }

            // Stops with a status message when no scale is configured.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ScaleNotSetup), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }

            // The capture data is rebuilt for the selected line on each scale call.
            SetTicketData();
            ScaleOptionDataViewModel lastScaleSelected = LastScaleSelected;
            ScaleHelperViewModel.CallScale(new ScaleParameters
                                               {
                                                   ScaleStyle = scaleStyle,
                                                   LastScaleSelected = lastScaleSelected,
                                                   TicketData = _ticketData,
                                                   GrossOrQuantityValue = GetScaleStyleValue(scaleStyle),
                                                   ReferenceData = new WeightReferenceDataModel
                                                                       {
                                                                           ReferenceType = WeightLogReferenceType.TicketItem,
                                                                           ReferenceId = SelectedLineItem.Id
                                                                       }
                                               }, ScaleCallback);
        }

        /// <summary>
        /// Sets the ticket data.
        /// </summary>
        private void SetTicketData()
        {
            _ticketData = new JpeggerCaptureDataModel
                              {
                                  TicketNumber = TicketNumber,
                                  TareSequenceNumber = SelectedLineItem.Sequence,
                                  CommodityName = SelectedLineItem.PrintDescription
                              };
        }

        /// <summary>
        /// Gets the scale input value.
        /// </summary>
        /// <param name="scaleStyle">The scale style.</param>
        /// <returns>System.Decimal.</returns>
        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            decimal returnVal = default(decimal);

            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    returnVal = GrossWeight;
                    break;

                case ScaleStyle.Tare_Weight:
                    returnVal = TareWeight;
                    break;

                case ScaleStyle.Bucket:
                    returnVal = Quantity;
                    break;
            }

            return returnVal;
        }

        /// <summary>
        /// Initializes the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void Initialize(object obj)
        {
            // A null argument or one of another type stops the chain here, so LoadActions never
            // runs either.
            var editDetails = obj as EditDetailsDataViewModel;
            if (editDetails == null)
            {
                return;
            }

            LineItems = new ObservableCollection<LineItemDataViewModel>();
            TruckWeight = editDetails.TruckWeight;
            // The unallocated weight starts as a fresh copy of the truck weight. The lines are
            // subtracted from it later without changing TruckWeight.
            UnallocatedWeight = new WeightInformation { Gross = editDetails.TruckWeight.Gross, Tare = editDetails.TruckWeight.Tare };
            AllocatedWeight = new WeightInformation();
            PercentageModeVisibility = Visibility.Collapsed;
            // Percent mode starts with the whole truck unallocated and disables the controls.
            if (editDetails.IsPercent)
            {
                WeightModeVisibility = Visibility.Collapsed;
                PercentageModeVisibility = Visibility.Visible;
                UnallocatedPercentage = 100M;
                IsControlEnabled = false;
            }

            TicketId = editDetails.TicketId;
            TicketNumber = editDetails.TicketNumber;
            Company = editDetails.Company;
            // IsPercent must be set before CopyListOfLineItems, which uses it to choose between
            // weight and percentage allocation.
            IsPercent = editDetails.IsPercent;
            CustomerId = editDetails.CustomerId;
            RewardLevel = editDetails.RewardLevel;
            TicketRewardTotal = editDetails.TicketRewardTotal;
            CopyListOfLineItems(editDetails.LineItems.ToList());

            // Falls back to the first line when no valid selected id was given. If the id matches
            // no line, nothing is selected.
            if (editDetails.SelectedItemId.IsValid())
            {
                SelectedLineItem = LineItems.FirstOrDefault(l => l.Id == editDetails.SelectedItemId);
            } else
            {
                SelectedLineItem = LineItems.FirstOrDefault();
            }
               
            
            NotifyChanged(string.Empty);
            Next(obj);
        }


        /// <summary>
        /// Loads the actions.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void LoadActions(object obj)
        {
            var model = obj as EditDetailsDataViewModel;
            if (model == null)
            {
                return;
            }
            CanInventory();

			// Enabled only after CanInventory's async check sets _canAddToInventory.
			Actions.Add(new ViewAction(
							Helper.GetTextOptionsText(TextBindingName.AddToInventory),
							false,
							(a, o) => AutoAddToInventory(),
							(a, o) => _canAddToInventory));
        
            if (model.IsPercent)
            {
                Actions.Add(new ViewAction(
                                "Make Equal",
                                false,
                                (a, o) => BalancePercentages()));
            }
            
            
            Actions.Add(new ViewAction(
                            Helper.GetTextOptionsText(TextBindingName.Save),
                            false,
                            (a, o) => Close(),
                            (a, o) => !IsPercent || AllocatedPercentage <= 100));

            Actions.Add(new ViewAction(
                            Helper.GetTextOptionsText(TextBindingName.Cancel),
                            false,
                            (a, o) => this.Cancel(),
                            (a, o) => _canCancel));
        }

        private void Close()
        {
            Controller.CloseViewForModel(this);
        }

        private void BalancePercentages()
        {
            int itemCount = LineItems.Count();
            if (itemCount == 0)
            {
                return;
            }

            // Integer split that always totals exactly 100. Example: 3 lines give remainder 1, so
            // the lines get 33, 33 and 34.
            int remainder = 100 % itemCount;
            var evenlyDividedPercentage = (100 - remainder) / itemCount;


            for (int i = 0; i < LineItems.Count(); i++)
            {
                LineItems[i].TruckPercentage = evenlyDividedPercentage;
                // Only the last line takes the remainder, so the earlier lines stay equal.
                if (i == LineItems.Count() - 1)
                {
                    LineItems[i].TruckPercentage += remainder;
                }
            }
        }

        /// <summary>
        /// Nexts the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void Next(object obj)
        {
            // An empty queue ends the chain, so a step may call Next safely as its last step.
            if (InitializeActions.IsEmpty)
            {
                return;
            }

            Action<object> method;
            if (InitializeActions.TryDequeue(out method))
            {
                method(obj);
            }
        }

        /// <summary>
        /// Opens the commodity view.
        /// </summary>
        private void OpenCommodityView()
        {
            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += OpenCommodityViewClosed;
            Controller.Action(NavigationManager.BuyModuleName, "CommodityPicker", null, resultSinks);
        }

        /// <summary>
        /// Opens the commodity view closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void OpenCommodityViewClosed(object sender, ViewResultEventArgs args)
        {
            var commodityPickList = args.ViewResult.Model as CommodityPickerViewModel;
            if (commodityPickList == null || commodityPickList.IsCancel || SelectedLineItem == null)
            {
                return;
            }

            if (commodityPickList.CommodityDetails != null)
            {
                SelectedLineItem.PrintDescription = commodityPickList.CommodityDetails.PrintDescription;

                // The commodity details are mapped onto the line's existing commodity, and then
                // the price and unit of measure are set from the pick. An existing pack follows
                // the new commodity.
                Mapper.Map(commodityPickList.CommodityDetails, SelectedLineItem.Commodity);
                SelectedLineItem.Price = commodityPickList.CommodityDetails.ScalePrice;
                SelectedLineItem.Commodity.UnitOfMeasure = commodityPickList.CommodityDetails.UnitOfMeasure;
                UpdateInventoryPack();
                NotifyChanged(string.Empty);
                
            }
        }

        /// <summary>
        /// Scales the callback.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null)
            {
                return;
            }

            SetScaleValue(scaleViewModel);
        }

        /// <summary>
        /// Selects the inventory closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void SelectInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var selectInventoryViewModel = args.ViewResult.Model as SelectInventoryViewModel;
            if (selectInventoryViewModel == null)
            {
                return;
            }

            if (!selectInventoryViewModel.IsCancel)
            {
                if (selectInventoryViewModel.SelectedInventory != null)
                {
                    Controller.Action(
                        NavigationManager.InventoryModuleName,
                        "PackMenu",
                        new SourceDetailDataModel<PackDataViewModel, Guid>(new PackDataViewModel
                        {
                            InventoryId = selectInventoryViewModel.SelectedInventory.Id,
                            CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                            YardId = YardOptions.YardId,
                            GrossWeight = this.SelectedLineItem.GrossWeight,
                            TareWeight = this.SelectedLineItem.TareWeight,
                            NetWeight = this.SelectedLineItem.NetWeight,
                            UnitOfMeasure = this.SelectedLineItem.ScaleUnit,
                            CustomerId = this.CustomerId,
                            CustomerDisplay = this.Company
                        }, this.SelectedLineItem.Id));
                }
            }
        }

        /// <summary>
        /// Sets the scale value.
        /// </summary>
        /// <param name="scaleViewModel">The scale view model.</param>
        private void SetScaleValue(ScaleViewModel scaleViewModel)
        {
            switch (scaleViewModel.ScaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    // A scale reading replaces the line's weight and records the scale and unit.
                    // The pack update and the allocation refresh then follow.
                    SelectedLineItem.GrossWeight = scaleViewModel.TotalWeight;
                    LastScaleSelected = scaleViewModel.SelectedOption;
                    SelectedLineItem.ScaleUsed = LastScaleSelected.Name;
                    SelectedLineItem.ScaleUnit = scaleViewModel.UnitsOfMeasure;
                    SelectedLineItem.ScaleGrossWeight = scaleViewModel.ScaleWeight;
                    UpdateInventoryPack();

                    break;

                case ScaleStyle.Tare_Weight:
                    SelectedLineItem.TareWeight = scaleViewModel.TotalWeight;
                    LastScaleSelected = scaleViewModel.SelectedOption;
                    SelectedLineItem.ScaleUsed = LastScaleSelected.Name;
                    SelectedLineItem.ScaleUnit = scaleViewModel.UnitsOfMeasure;
                    SelectedLineItem.ScaleTareWeight = scaleViewModel.ScaleWeight;
                    UpdateInventoryPack();

                    break;
            }

            // Totals are recomputed even for a reading that changed nothing.
            HandleItemWeightChange();
        }
        #endregion
    }
}
