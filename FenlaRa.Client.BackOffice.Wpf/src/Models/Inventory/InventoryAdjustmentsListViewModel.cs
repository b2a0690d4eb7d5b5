/*
 * Loads and shows the inventory adjustments of one adjustment type, optionally narrowed to a yard
 * list and one inventory, starting from the first day of the configured inventory month. The outer
 * view model builds a request and sends it to the back-office service through AsyncWorker. It maps
 * each returned record into an InventoryAdjustmentListViewModel row in InventoryAdjustmentList.
 * Only movement adjustments can be edited, and the list reloads when the editing view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryAdjustmentsListViewModel : ViewModel
    {
        #region constructors

        /// <summary>
        /// A null yard list is replaced by an empty one on the first load.
        /// </summary>
        public InventoryAdjustmentsListViewModel(AdjustmentType adjustmentType, List<Guid> yards = null, Guid? inventoryId = null)
        {
            _adjustmentType = adjustmentType;
            _yards = yards;
            _inventoryId = inventoryId;
            // The enum's name forms the title, so Movement gives "Movement List".
            ListTitle = _adjustmentType + " List";
            // CurrentInventoryDateTime is already set by its field initializer, so the first
            // request carries the right beginning date.
            LoadAdjustments();

            Actions.Add(new CloseCurrentViewAction(this, "Close"));


            EditAdjustmentCommand = new ViewAction(
               "Edit Adjustment",
               execute: (a, o) =>
               {
                   // Uses the captured constructor argument, which always equals _adjustmentType.
                   EditAdjustment(adjustmentType);
               });
        }

        #endregion

        #region Properties
        /// <summary>
        /// Field initializers run before the constructor body, so this date is fixed when the
        /// object is created. For example, month 3 and year 2024 give March 1, 2024, whatever the
        /// current culture's date order.
        /// </summary>
        public DateTime CurrentInventoryDateTime = new DateTime(DateYear, DateMonth, 1);
        /// <summary>
        /// Captured once when the object is created and not refreshed afterwards.
        /// </summary>
        public DateTime CurrentDateTime = DateTime.Now;
        /// <summary>
        /// Static fields are set once for the type, before any instance exists, so later changes to
        /// YardOptions do not move the date. If either string does not parse with the current
        /// culture, ParseExact throws and the type fails to initialize.
        /// </summary>
        private static readonly int DateMonth = DateTime.ParseExact(YardOptions.CurrentInventoryMonth, "MMMM", System.Globalization.CultureInfo.CurrentCulture).Month;
        private static readonly int DateYear = DateTime.ParseExact(YardOptions.CurrentInventoryYear, "yyyy", System.Globalization.CultureInfo.CurrentCulture).Year;
        AdjustmentType _adjustmentType;
        List<Guid> _yards;
        Guid? _inventoryId;
        public string ListTitle { get; set; }
        public ViewAction EditAdjustmentCommand { get; set; }
        public InventoryAdjustmentListViewModel SelectedAdjustment { get; set; }
        private ObservableCollection<InventoryAdjustmentListViewModel> _inventoryAdjustmentList = new ObservableCollection<InventoryAdjustmentListViewModel>();
        public ObservableCollection<InventoryAdjustmentListViewModel> InventoryAdjustmentList
        {
            get { return _inventoryAdjustmentList; }
            // LoadAdjustments clears and fills the existing collection instead of assigning here,
            // so this notification and action refresh run only when a caller replaces the whole
            // collection.
            set
            {
                _inventoryAdjustmentList = value;
                NotifyChanged("InventoryAdjustmentList");
                InvalidateAllActions();
            }
        }
        #endregion

        #region Private Methods

        private void EditAdjustment(AdjustmentType adjustmentType)
        {
            if (SelectedAdjustment == null) return;

            RequestContext rc = null;
            // Only Movement adjustments open an editor; for any other type rc stays null and
            // nothing happens.
            if (adjustmentType == AdjustmentType.Movement)
                rc = Controller.Action("Inventory", "EditMovement", new Parameter<Guid>(SelectedAdjustment.Id));
            if (rc != null)
                if (rc.Result as ViewResult != null)
                    (rc.Result as ViewResult).ViewClosed += (s, e) =>
                    {
                        LoadAdjustments();
                    };
        }

        private static GetInventoryAdjustmentListResponse GetInventoryAdjustmentList(GetInventoryAdjustmentListRequest request)
        {
            // If the call yields nothing or another type, the as-cast gives null and the response
            // from PopulateNullResponse is returned instead.
            return (new ServiceHelper()).Call<IBackOfficeService>(service => service.GetInventoryAdjustmentList(request)) as GetInventoryAdjustmentListResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentListResponse>();
        }

        private void LoadAdjustments()
        {
            // Clearing first keeps rows from a previous load from mixing with the new ones.
            InventoryAdjustmentList.Clear();
            // The empty list is stored back in _yards, so later reloads send it instead of null.
            if (_yards == null)
                _yards = new List<Guid>();

            // The first delegate builds the request and calls the service; the second receives its
            // response, adding one row per adjustment on success or showing the failure
            // information otherwise.
            AsyncWorker.Execute(() => GetInventoryAdjustmentList(new GetInventoryAdjustmentListRequest
            {
                YardList = _yards,
                AdjustmentType = ((int)_adjustmentType),
                InventoryId = _inventoryId,
                BeginningDate = CurrentInventoryDateTime
            }),
          (response) =>
          {
              if (response.Success)
              {
                  foreach (InventoryAdjustmentListInformation adjustment in response.InventoryAdjustments)
                  {
                      var viewModel = new InventoryAdjustmentListViewModel();
                      // Fills the new, defaulted row from the returned record.
                      Mapper.Map(adjustment, viewModel);
                      InventoryAdjustmentList.Add(viewModel);
                  }
                  NotifyChanged();
              }
              else
                  MessageBoxHelper.ShowError(response.FailureInformation);
          }, this);
        }

        #endregion
    }

    /// <summary>
    /// One adjustment row; the constructor gives every property a defined starting value, and two
    /// read-only properties derive display text from the stored values.
    /// </summary>
    public class InventoryAdjustmentListViewModel : ViewModel
    {
        #region constructors
        public InventoryAdjustmentListViewModel()
        {
            Id = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryName = string.Empty;
            InventoryTransactionId = Guid.Empty;
            TransactionNumber = 0;
            TicketItemId = null;
            AdjustmentType = AdjustmentType.Invalid;
            AdjustmentStatus = AdjustmentStatus.Invalid;
            AdjustmentDescription = string.Empty;
            LooseWeight = 0;
            PackWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            Cost = 0;
            CostUnitOfMeasure = string.Empty;
            AmountShipped = null;
            IsFullyShipped = null;
            UserId = Guid.Empty;
            UserName = string.Empty;
            // Both dates default to the moment the row is created.
            DateOfAdjustment = DateTime.Now;
            EntryDate = DateTime.Now;
            VoidDate = null;
            IsManualCostOverride = false;
            FromInventoryAdjustmentId = null;
            ToInventoryAdjustmentId = null;
            AssociatedFromInventory = null;
            AssociatedToInventory = null;
        }
        #endregion


        #region properties
        public Guid Id { get; set; }
        public Guid? TicketItemId { get; set; }
        public Guid InventoryId { get; set; }
        public string InventoryName { get; set; }
        public Guid InventoryTransactionId { get; set; }
        public long TransactionNumber { get; set; }
        public AdjustmentType AdjustmentType { get; set; }
        public AdjustmentStatus AdjustmentStatus { get; set; }
        public string AdjustmentDescription { get; set; }
        public decimal LooseWeight { get; set; }
        public decimal PackWeight { get; set; }
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Cost { get; set; }
        public string CostUnitOfMeasure { get; set; }
        public long? AmountShipped { get; set; }
        public bool? IsFullyShipped { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public DateTime DateOfAdjustment { get; set; }
        public DateTime EntryDate { get; set; }
        public DateTime? VoidDate { get; set; }
        public bool IsManualCostOverride { get; set; }
        public Guid? FromInventoryAdjustmentId { get; set; }
        public Guid? ToInventoryAdjustmentId { get; set; }
        public string AssociatedFromInventory { get; set; }
        public string AssociatedToInventory { get; set; }

        public string AdjustedAmountDisplay
        {
            get
            {
                // A nonzero loose weight wins; otherwise pack weight is shown even when zero, so
                // LooseWeight 0 and PackWeight 12.5 give "12.5", and both zero give "0".
                // Formatting follows the current culture.
                return LooseWeight != 0 ? LooseWeight.ToString() : PackWeight.ToString();
            }
        }
        public string AssociatedInventoryDisplay
        {
            get
            {
                // Both null gives "none"; when both are set, the from-inventory name is preferred.
                // An empty string counts as set and shows as empty.
                return AssociatedFromInventory == null && AssociatedToInventory == null ? "none" :
                    AssociatedFromInventory != null ? AssociatedFromInventory : AssociatedToInventory;
            }
        }
        #endregion
    }

}
