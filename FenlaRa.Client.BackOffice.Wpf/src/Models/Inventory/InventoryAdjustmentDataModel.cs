/*
 * Holds one inventory adjustment or movement row in the back-office client: an item picked from an
 * inventory list, a loose weight, a unit of measure and a date, with cost figures derived from an
 * average cost. Picking an item copies its figures into the row, sets the unit and refreshes the
 * item from the back-office service. Changing the date or time sets DateOfAdjustment, which
 * fetches the average cost and cumulative totals as of that moment. Setting AverageCost or
 * LooseWeight recomputes Cost and SuggestedCost; a row with a multiple-movement parent takes its
 * cost rate from the parent's From adjustment and shares the parent's inventory and unit lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.Security;

// ReSharper disable InconsistentNaming
#pragma warning disable 1591

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
	/// <summary>
	/// Main data Model for inventory adjustment editing
	/// </summary>
	public class InventoryAdjustmentDataModel : ViewModel, IViewModelExtended
	{
		#region Member Variables

	   /// <summary>
	   /// Set true by the constructor whenever a parent is supplied or the isMovement argument is
	   /// true.
	   /// </summary>
	   public Boolean _isMovement;

		/// <summary>
		/// Unit list entry for the yard's default scale weight (LB or Ton), used when the selected
		/// item's own default unit is not in UnitList.
		/// </summary>
		private UserDefinedComboListViewModel _yardUnit;
	    /// <summary>
	    /// Unit list entry matching the selected item's DefaultUnitOfMeasure; null when no entry
	    /// matches.
	    /// </summary>
	    private UserDefinedComboListViewModel _defUnit;
        /// <summary>
        /// Gates the copying of the adjustment date to the movement view model's inventory items in
        /// SelectedDate and SelectedTime.
        /// </summary>
        public bool IsMovement;
	    private decimal _cumulativeLoose;
		private string _weightUnitDisplay;
		/// <summary>
		/// When FromMovement or ToMovement is true, the UnitOfMeasure setter stores the value but
		/// skips cost conversion, display text and change notification.
		/// </summary>
		public bool FromMovement;
		public bool ToMovement;
        private string _unitOfMeasure;
	    private decimal _suggestedCost;
	    /// <summary>
	    /// Average cost in the yard's default scale unit; the UnitOfMeasure setter converts it into
	    /// the row's unit to produce AverageCost.
	    /// </summary>
	    public decimal AdjustmentAverageCost;
		private decimal _inventoryPrice;
	    private DateTime _selectedDate;
	    private DateTime _selectedTime;
		private DateTime _dateOfAdjustment;
		private string _totalCost;
		private string _inventoryTotalOnHand;
		private string _inventoryTotalAvailable;
	    private decimal _cost;
		private decimal _averageCost;
	    private Int32 _adjustmentType;
		private string _adjustmentDescription;
	    private string _adjustmentDescriptionDisplay;
		private decimal _cumulativeCost;
	    private string _cumulativeCostDisplay;
	    private decimal _looseWeight;
		private InventoryQuickListDataModel _selectedInventory;
		private InventoryMultipleMovementViewModel _parent;
		/// <summary>
		/// Both lists start empty so the unit lookup in the constructor works without a parent; a
		/// parent replaces them with its own collections.
		/// </summary>
		private ObservableCollection<UserDefinedComboListViewModel> _unitList = new ObservableCollection<UserDefinedComboListViewModel>();
		private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();

			#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public InventoryAdjustmentDataModel(InventoryMultipleMovementViewModel parent = null, Boolean isMovement = false)
		{
		    // The parent is stored first because later setters (AverageCost through
		    // RecalculateCost) read it.
		    _parent = parent;
            _isMovement = parent != null || isMovement;

			if (_parent != null)
			{
				// The same collection objects as the parent's are assigned, so items added to or
				// changed in the parent's lists are seen by this row.
				InventoryList = _parent.InventoryList;
				UnitList = _parent.UnitList;
			}

			// Stays null if UnitList has no LB or Ton entry; UpdateMovementAdjustments repeats the
			// lookup later.
			_yardUnit = UnitList.FirstOrDefault(unit => unit.CodeValue == (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB.ToString() : ConversionWeight.Ton.ToString()));

			Id = Guid.NewGuid();
			// InventoryId must be empty before DateOfAdjustment is set below, so that setter
			// returns without calling the service.
			InventoryId = Guid.Empty;
			InventoryTransactionId = Guid.Empty;
			// Going through the setter also fills AdjustmentTypeDisplay from the AdjustmentType
			// enum.
			AdjustmentType = 0;
			AdjustmentStatus = 0;
			AdjustmentDescription = string.Empty;
			// Setting LooseWeight runs RecalculateCost; with a zero weight Cost and SuggestedCost
			// both become 0.
			LooseWeight = 0M;
			PackWeight = 0M;
			NetWeight = 0M;
			// An empty unit makes the UnitOfMeasure setter return early, so no enum parsing
			// happens here.
			UnitOfMeasure = string.Empty;
			WeightUnitDisplay = "Weight In";
            Cost = 0M;
            CostUnitOfMeasure = string.Empty;
            AverageCost = 0M;
			AmountShipped = null;
			IsFullyShipped = null;
			UserId = Guid.Empty;
			DateOfAdjustment = DateTime.Now;
			EntryDate = DateTime.Now;
			VoidDate = null;
			IsManualCostOverride = false;
			Code = string.Empty;
			PrintDescription = string.Empty;
			TransactionNumber = 0;
			SalesShrinkage = 0M;

			// The button captions come from TextOptions; First throws if no text entry exists for
			// the binding code.
			WeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Scale_Button_AdjustmentItem_AdjustToWeight_Btn).Text, false, (a, o) => GetScaleInput());
			RemoveMaterialRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Button_InventoryMovement_RemoveMaterial).Text, false, (a, o) => RemoveMaterialRow());
			InventoryLookupCommand = new ViewAction("Lookup", false, (a, o) => InventoryMenuLookup());
		}

		#endregion

		#region Public Methods

	    public Guid? ToInventoryAdjustmentId { get; set; }

	    public decimal CumulativeLoose
	    {
	        get { return _cumulativeLoose; }
	        set
	        {
	            _cumulativeLoose = value;
                NotifyChanged("CumulativeLoose");
	        }
	    }
        /// <summary>
        /// Change notification is raised only for the display string, rounded to four places; for
        /// example 12.34567 shows as "12.3457".
        /// </summary>
        public decimal CumulativeCost
        {
            get { return _cumulativeCost; }
            set
            {
                _cumulativeCost = value;
                CumulativeCostDisplay = String.Format("{0:0.0000}", Math.Round(_cumulativeCost, 4));
            }
        }
        public string CumulativeCostDisplay
        {
            get { return _cumulativeCostDisplay; }
            set { _cumulativeCostDisplay = value; NotifyChanged("CumulativeCostDisplay"); }
        }
        public decimal ResultingCumulativeLoose { get; set; }
        public decimal ResultingCumulativeCost { get; set; }

		public String AdjustmentTypeDisplay { get; set; }
        public DateTime CurrentInventoryDateTime { get; set; }

		public String WeightUnitDisplay
		{
			get { return _weightUnitDisplay; }
			set
			{
				_weightUnitDisplay = value;
				NotifyChanged("WeightUnitDisplay");
			}
		}

		public String Code
		{
			get { return _code; }
			set 
			{
				_code = value;
				NotifyChanged("Code");
			}
		}
		
		public String PrintDescription
		{
			get { return _printDescription; }
			set
			{
				_printDescription = value; 
				NotifyChanged("PrintDescription");
			}
		}

		public Guid? AssociateId { get; set; }
		public string AssociateInventory { get; set; }

		public Guid Id { get; set; }
		public Guid InventoryId { get; set; }
		public int AdjustmentType
		{
			get { return _adjustmentType; }
			set
			{
				_adjustmentType = value;
				// Casting the int to the enum and calling ToString gives the member name, or the
				// digits themselves when no member has that value.
				AdjustmentTypeDisplay = ((AdjustmentType) _adjustmentType).ToString();
				NotifyChanged("AdjustmentTypeDisplay");
			}
		}
		public int AdjustmentStatus { get; set; }
		/// <summary>
		/// A null or empty description is shown as "none"; only the display property raises a
		/// change notification.
		/// </summary>
		public String AdjustmentDescription
		{
			get { return _adjustmentDescription; }
			set 
			{
				_adjustmentDescription = value;
				if (String.IsNullOrEmpty(_adjustmentDescription))
					AdjustmentDescriptionDisplay = "none";
			    else
                    AdjustmentDescriptionDisplay = _adjustmentDescription;
			}
		}
        public string AdjustmentDescriptionDisplay
        {
            get { return _adjustmentDescriptionDisplay; }
            set
            {
                _adjustmentDescriptionDisplay = value;
                NotifyChanged("AdjustmentDescriptionDisplay");
            }
        }
		public Decimal PackWeight { get; set; }
		public Decimal NetWeight { get; set; }
		/// <summary>
		/// Converts AdjustmentAverageCost from the yard's default unit into this unit and assigns
		/// it to AverageCost, which recalculates Cost; the display then reads e.g. "Weight in
		/// Tons".
		/// </summary>
		public String UnitOfMeasure
		{
            get { return _unitOfMeasure; }
		    set
		    {
		        _unitOfMeasure = value;
		        if(String.IsNullOrEmpty(_unitOfMeasure))
		            return;
		        if (FromMovement || ToMovement)
		            return;
                // Enum.Parse is case-sensitive and throws ArgumentException for a unit code that
                // is not a ConversionWeight member name.
                var tu = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _unitOfMeasure);
                var yu = YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB : ConversionWeight.Ton;
                AverageCost = UnitConverter.ConvertToUnit(AdjustmentAverageCost, yu, tu);
		        WeightUnitDisplay = String.IsNullOrEmpty(_unitOfMeasure) ? "Weight In" : "Weight in " + _unitOfMeasure + "s";
		        NotifyChanged("UnitOfMeasure");
		    }
		}

	    /// <summary>
	    /// A standalone row uses its own AverageCost; a row with a parent uses the From
	    /// adjustment's item average cost rounded to four places, or 0 when the movement,
	    /// adjustment or item is missing. Example: 0.0525 per unit times 1000 loose gives Cost and
	    /// SuggestedCost of 52.5000.
	    /// </summary>
	    private void RecalculateCost()
	    {
            var avgCost = _parent == null
                ? AverageCost
                : (_parent.Movement == null || _parent.Movement.FromAdjustment == null || _parent.Movement.FromAdjustment.SelectedInventory == null ? 0M : Math.Round(_parent.Movement.FromAdjustment.SelectedInventory.AverageCost, 4));
            Cost = Math.Round(avgCost * LooseWeight, 4);
	        SuggestedCost = Math.Round(avgCost * LooseWeight, 4);
	    }
		
		public decimal SalesShrinkage { get; set; }
        /// <summary>
        /// Also notifies SuggestedCostDisplay, whose text is built from this value on each read.
        /// </summary>
        public decimal SuggestedCost
		{
			get { return _suggestedCost; }
			set
			{
				_suggestedCost = value;
				NotifyChanged("SuggestedCost");
				NotifyChanged("SuggestedCostDisplay");
			}
		}

		public string SuggestedCostDisplay
		{
			get { return string.Format("Suggested Cost: {0:0.0000}", SuggestedCost); }
		}

		public decimal InventoryPrice
		{
			get { return _inventoryPrice; }
			set 
			{
				_inventoryPrice = value;
				NotifyChanged("Cost");
			}
		}

		public String PriceUnitOfMeasure { get; set; }
		public Guid UserId { get; set; }
		/// <summary>
		/// The time-of-day of SelectedTime is added to the whole SelectedDate value, so any time
		/// part already in SelectedDate is kept.
		/// </summary>
		public DateTime SelectedDate
		{
			get { return _selectedDate; }
			set
			{
				_selectedDate = value;
				var selectedDate = _selectedDate;
				var selectedTime = SelectedTime;
				// Each DateOfAdjustment assignment queries the service when an item is selected,
				// so this setter can trigger that call twice.
				DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;

				if (IsMovement)
				{
				    if (_parent != null)
				    {
				        // Only the first view model in the shared collection is updated; if there
				        // is none the setter returns before raising SelectedDate's change
				        // notification.
				        var inventoryMovementViewModel = InventoryMovementObject.MultipleViewModelCollection.FirstOrDefault();
				        if(inventoryMovementViewModel == null)
				            return;

                        foreach (var inventory in inventoryMovementViewModel.InventoryList)
                            inventory.DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
				    }
				    else
                    {
                        var inventoryMovementViewModel = InventoryMovementObject.ViewModelCollection.FirstOrDefault();
                        if (inventoryMovementViewModel == null)
                            return;

                        foreach (var inventory in inventoryMovementViewModel.InventoryList)
                            inventory.DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
				    }

					DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
				    // The change notification is raised only on the movement path.
				    NotifyChanged("SelectedDate");
				}
			}
		}
        /// <summary>
        /// Mirrors SelectedDate: combines the stored date with this time and, for movements, copies
        /// the result to the first movement view model's items.
        /// </summary>
        public DateTime SelectedTime
        {
            get { return _selectedTime; }
            set
            {
                _selectedTime = value;
                var selectedTime = _selectedTime;
                var selectedDate = SelectedDate;
                DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
                if (IsMovement)
                {
                    if (_parent != null)
                    {
                        var inventoryMovementViewModel = InventoryMovementObject.MultipleViewModelCollection.FirstOrDefault();
                        if (inventoryMovementViewModel == null)
                            return;
                        foreach (var inventory in inventoryMovementViewModel.InventoryList)
                            inventory.DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
                    }
                    else
                    {
                        var inventoryMovementViewModel = InventoryMovementObject.ViewModelCollection.FirstOrDefault();
                        if (inventoryMovementViewModel == null)
                            return;
                        foreach (InventoryQuickListDataModel inventory in inventoryMovementViewModel.InventoryList)
                            inventory.DateOfAdjustment = selectedDate + selectedTime.TimeOfDay;
                    }

                    DateOfAdjustment = selectedDate +  selectedTime.TimeOfDay;
                    NotifyChanged("SelectedTime");
                }
            }
        }
        /// <summary>
        /// The "as" cast yields null for a missing or differently typed result; that case is
        /// replaced by ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static GetInventoryItemAdjustedDateInfoResponse GetInventoryItemAdjustedDateInfo(GetInventoryItemAdjustedDateInfoRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryItemAdjustedDateInfo(request)) as GetInventoryItemAdjustedDateInfoResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryItemAdjustedDateInfoResponse>();
            return response;
        }

	    /// <summary>
	    /// Always stores the value; with no item selected nothing else happens, otherwise a
	    /// synchronous service call fetches the item's average cost and totals as of this date and
	    /// time. Example: converted average cost 0.05 and cumulative net 2000 give TotalCost
	    /// "100.0000".
	    /// </summary>
	    public DateTime DateOfAdjustment
	    {
	        get { return _dateOfAdjustment; }
	        set
	        {
	            _dateOfAdjustment = value;
                if (InventoryId == Guid.Empty)
                    return;

                var response = GetInventoryItemAdjustedDateInfo( new GetInventoryItemAdjustedDateInfoRequest{ InventoryId = InventoryId, DateOfAdjustment = value });

                if(response.Success)
                {
                        AverageCost = response.AverageCost;
                        AdjustmentAverageCost = response.AverageCost;
                        // AdjustmentAverageCost must be set before this reassignment, because the
                        // UnitOfMeasure setter converts from it and overwrites AverageCost with
                        // the converted rate.
                        UnitOfMeasure = UnitOfMeasure; // This forces the change in weight and unit of measure as well as unit display change

                    InventoryTotalOnHand = response.CumulativeNet.ToString();
                    CumulativeLoose = response.CumulativeLoose;
                    TotalCost = String.Format("{0:0.0000}", Math.Round(AverageCost * response.CumulativeNet, 4));
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
	        }
	    }

		public String TotalCost
		{
			get { return _totalCost; }
			set
			{
				_totalCost = value;
				NotifyChanged("TotalCost");
			}
		}

		public String InventoryTotalOnHand
		{
			get { return _inventoryTotalOnHand; }
			set 
			{
				_inventoryTotalOnHand = value;
				NotifyChanged("InventoryTotalOnHand");
			}
		}
		public String InventoryTotalAvailable
		{
			get { return _inventoryTotalAvailable; }
			set 
			{
				_inventoryTotalAvailable = value;
				NotifyChanged("InventoryTotalAvailable");
			}
		}
		public decimal? AmountShipped { get; set; }
		public bool? IsFullyShipped { get; set; }
		public DateTime? VoidDate { get; set; }
		/// <summary>
		/// Also notifies the unit cost and cost display properties, which derive from this value.
		/// </summary>
		public decimal Cost
		{
			get { return _cost; }
			set
			{
				_cost = value;
				NotifyChanged("Cost");
				NotifyChanged("UnitCostDisplay");
				NotifyChanged("CostDisplay");
			}
		}
	    public String CostUnitOfMeasure
	    {
	        get { return _costUnitOfMeasure; }
	        set 
			{
				_costUnitOfMeasure = value;
				NotifyChanged("CostUnitOfMeasure");
			}
	    }
		/// <summary>
		/// The stored value is unrounded; reads are rounded to four places. The setter recalculates
		/// Cost before raising notifications.
		/// </summary>
		public decimal AverageCost
		{
			get { return Math.Round(_averageCost, 4); }
			set
			{
				_averageCost = value;
			    RecalculateCost();
				NotifyChanged("AverageCost");
				NotifyChanged("AverageCostDisplay");
			}
		}
		public String AverageCostDisplay
		{
            
			get { return String.Format("{0:0.0000}", Math.Round(AverageCost, 4)); }
		}
		public Boolean IsManualCostOverride { get; set; }
		public Guid InventoryTransactionId { get; set; }
		/// <summary>
		/// A zero loose weight shows "0.0000" instead of dividing; otherwise e.g. Cost 52.5 over
		/// 1000 gives "0.0525".
		/// </summary>
		public String UnitCostDisplay
		{
			get { return LooseWeight == 0 ? "0.0000" : String.Format("{0:0.0000}", Math.Round(Cost/LooseWeight, 4)); }
		}
		public DateTime EntryDate { get; set; }
		public string YardName { get; set; }

		/// <summary>
		/// Notifies first, then recalculates Cost and SuggestedCost from the new weight.
		/// </summary>
		public decimal LooseWeight
		{
			get { return _looseWeight; }
			set
			{
				_looseWeight = value;
				NotifyChanged("LooseWeight");
				RecalculateCost();
			}
		}

	    private decimal _weightPercentage;
	    /// <summary>
	    /// Values above 100 are refused with a notification and the previous value kept; exactly
	    /// 100 is accepted.
	    /// </summary>
	    public decimal WeightPercentage
	    {
	        get
	        {
	            return _weightPercentage;
	        }
	        set
	        {
	            if (value > 100)
	            {
	                Controller.Notification("Percentage must be\r\nless than hundred");
	                return;
	            }
	            _weightPercentage = value;
                NotifyChanged("WeightPercentage");
	        }
	    }

	    private string _code;
		private string _printDescription;
		/// <summary>
		/// Replacing the list raises no change notification.
		/// </summary>
		public ObservableCollection<UserDefinedComboListViewModel> UnitList
		{
			get { return _unitList; }
			set
			{
				_unitList = value;
			}
		}

	    private string _costUnitOfMeasure;

		/// <summary>
		/// Assigning null stores it but skips everything else, so InventoryId and the copied
		/// figures keep the previous item's values. _defUnit is looked up before
		/// UpdateMovementAdjustments because that method picks the unit from it.
		/// </summary>
		public InventoryQuickListDataModel SelectedInventory
		{
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                if (_selectedInventory == null) return;
                InventoryId = _selectedInventory.Id;
                NotifyChanged("SelectedInventory");
                _defUnit = UnitList.FirstOrDefault(unit => unit.CodeValue == _selectedInventory.DefaultUnitOfMeasure);
                UpdateMovementAdjustments();

                // Refreshes the shared list item from the service; of the refreshed figures only
                // the on-hand total is copied back into this row.
                LoadInventoryListItem(_selectedInventory);
            }
		}

	    /// <summary>
	    /// Writes the fetched values onto the list item object itself, so every row sharing that
	    /// list sees them; the name becomes "Code: PrintDescription". Failures are shown in an
	    /// error box.
	    /// </summary>
	    public void LoadInventoryListItem(InventoryQuickListDataModel selectedInventory)
	    {
	        if (selectedInventory == null) return;
	        var response = GetInventoryListItem(new GetInventoryListItemRequest{Id = selectedInventory.Id});

            if (response.Success)
            {
                selectedInventory.InventoryName = string.Format("{0}: {1}", response.InventoryItem.Code, response.InventoryItem.PrintDescription);
                selectedInventory.YardId = response.InventoryItem.YardId;
                selectedInventory.Code = response.InventoryItem.Code;
                selectedInventory.CumulativeLoose = response.InventoryItem.CumulativeLoose;
                selectedInventory.Price = response.InventoryItem.Price;
                selectedInventory.PriceUnitOfMeasure = response.InventoryItem.DefaultUnitOfMeasure;
                selectedInventory.DefaultUnitOfMeasure = response.InventoryItem.DefaultUnitOfMeasure;
                selectedInventory.AverageCost = response.InventoryItem.AverageCost;
                selectedInventory.TotalAvailable = response.InventoryItem.TotalAvailable;
                selectedInventory.TotalOnHand = response.InventoryItem.TotalOnHand;
                InventoryTotalOnHand = selectedInventory.TotalOnHand.ToString();
            }
            else
                MessageBoxHelper.ShowError(response.FailureInformation);   
	    }

	    private static GetInventoryListItemResponse GetInventoryListItem(GetInventoryListItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryListItem(request)) as GetInventoryListItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryListItemResponse>();
            return response;
        }

		public ObservableCollection<InventoryQuickListDataModel> InventoryList
		{
			get { return _inventoryList; }
			set
			{
				_inventoryList = value;
				NotifyChanged("InventoryList");
			}
		}

		public ViewAction WeightCmd { get; set; }
		public ViewAction RemoveMaterialRowCommand { get; set; }
		public ViewAction InventoryLookupCommand { get; set; }
		/// <summary>
		/// Works only for a row with a parent; opens the lookup for the parent's selected yard and
		/// handles the result when that view closes.
		/// </summary>
		private void InventoryMenuLookup()
		{
			if (_parent == null) return;
			var resultEvents = new ViewResultEventSinks();
			resultEvents.ViewClosed += GetInventoryClosed;

			Controller.Action("Inventory", "InventoryMenuLookup",
				new Parameter<Guid>(_parent.SelectedYard.Id),
				resultEvents);
		}
		/// <summary>
		/// Cancelled or empty selections are ignored. An id not found in InventoryList assigns
		/// null, which clears the selection field but leaves the row's figures unchanged.
		/// </summary>
		private void GetInventoryClosed(object sender, ViewResultEventArgs args)
		{
			var viewModel = args.ViewResult.Model as InventoryTouchMenuViewModel;
			if (viewModel == null || viewModel.IsCancel || viewModel.SelectedInventoryId == Guid.Empty)
				return;

		    SelectedInventory = InventoryList.FirstOrDefault(inv => inv.Id == viewModel.SelectedInventoryId);
		}

        public bool IsCancel { get; set; }

		/// <summary>
		/// Removes this row from the parent's ToAdjustments and then tells the parent; rows without
		/// a parent do nothing.
		/// </summary>
		private void RemoveMaterialRow()
		{
			if (_parent == null)
				return;
			_parent.Movement.ToAdjustments.Remove(this);
			_parent.RemoveMaterialCalled();
		}

		/// <summary>
		/// Uses the item's default unit when UnitList has it, otherwise the yard unit; one of the
		/// two lookups must find an entry, since its CodeValue is read.
		/// </summary>
		private void UpdateMovementAdjustments()
        {
		    if (_yardUnit == null)
		        _yardUnit = UnitList.FirstOrDefault(unit => unit.CodeValue == (YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? ConversionWeight.LB.ToString() : ConversionWeight.Ton.ToString()));
		    var tu = _defUnit ?? _yardUnit;

            InventoryId = SelectedInventory.Id;
			Code = SelectedInventory.Code;
            // AdjustmentAverageCost is set before UnitOfMeasure so that the unit assignment leaves
            // AverageCost converted into the chosen unit.
            AverageCost = SelectedInventory.AverageCost;
            AdjustmentAverageCost = SelectedInventory.AverageCost;
            PrintDescription = SelectedInventory.InventoryName;
            InventoryTotalAvailable = SelectedInventory.TotalAvailable.ToString();
            InventoryTotalOnHand = SelectedInventory.TotalOnHand.ToString();
            UnitOfMeasure = tu.CodeValue;
            CostUnitOfMeasure = tu.CodeValue;
		}

		/// <summary>
		/// Requires at least one configured scale. The current loose weight is passed as the
		/// starting gross value, and the reading is tied to this row's Id in the weight log.
		/// </summary>
		private void GetScaleInput()
		{
			if (ComputerSettings.ScaleDataList.Count == 0)
			{
				Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NoScale_Message_YouMustSetupTheScaleUnderPrintSetupFirstForPrintingToWork).Text.Replace("<br>", Environment.NewLine));
				return;
			}

			var scaleParameters = new ScaleParameters
			{
				ScaleStyle = ScaleStyle.Gross_Weight,
				TicketData = null,
				GrossOrQuantityValue = LooseWeight,
				ReferenceData = new WeightReferenceDataModel
				{
					ReferenceType = WeightLogReferenceType.YardMovementMaterial,
					ReferenceId = Id
				}
			};

			ScaleHelperViewModel.CallScale(scaleParameters, ScaleCallback);
		}
		/// <summary>
		/// Results from any other view model type are ignored.
		/// </summary>
		private void ScaleCallback(IViewModelExtended viewModel)
		{
			var scaleViewModel = viewModel as ScaleViewModel;

			if (scaleViewModel == null)
				return;
			SetScaleInput(scaleViewModel);
		}
		private void SetScaleInput(ScaleViewModel scaleViewModel)
		{
            // The unit is set before the weight so that the converted AverageCost is already in
            // place when LooseWeight recalculates Cost.
            UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
            CostUnitOfMeasure = scaleViewModel.UnitsOfMeasure;
			LooseWeight = scaleViewModel.TotalWeight;
		}

	    public long TransactionNumber { get; set; }
        #endregion
    }
}
#pragma warning restore 1591
