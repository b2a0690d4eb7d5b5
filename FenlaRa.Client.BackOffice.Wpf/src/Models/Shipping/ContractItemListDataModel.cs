/*
 * Represents one contract line in a selectable list. It holds the line's ids, its inventory and
 * unit-of-measure data, its price and its order and shipped weights, and it supplies the formatted
 * text lines the list shows. Choosing inventory runs LookupInventory, which opens the shared
 * inventory lookup; when that view closes, the chosen item is copied into the line through
 * SelectedInventory. PreSave checks the required ids and assigns an Id if needed, then Save sends
 * a ContractItemInformation to the back-office service and reports the outcome to the user.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContractItemListDataModel : StandardViewModel
    {
        #region -- [Constructor] -------------------------------------------------

        public ContractItemListDataModel()
        {
            // Every field starts empty or zero so a new line is blank; IsNew stays false unless
            // the owning list sets it.
            Id = Guid.Empty;
            ContractHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            Price = 0;
            ExtendedAmount = 0;
            Sequence = 0;
            OrderWeight = 0;
            ShippedWeight = 0;
            IsNew = false;
            // The action is labelled with the localized Search text and, when invoked, opens the
            // inventory lookup through GetInventory.
            LookupInventory = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false,
                (a, o) => GetInventory());
        }

        #endregion

        #region -- [Action Commands] ---------------------------------------------

        public ViewAction LookupInventory { get; set; }

        #endregion

        #region -- [Public View Properties] --------------------------------------

        /// <summary>
        /// Computed on every read and rounded to four decimals, e.g. order 12.34567 minus shipped 2
        /// gives 10.3457; it has no setter, so bindings learn of changes only through the
        /// notifications raised by the two weight setters.
        /// </summary>
        public decimal BalanceWeight
        {
            get { return Math.Round(OrderWeight - ShippedWeight, 4); }
        }

        public Guid Id { get; set; }

        public Guid ContractHeadId { get; set; }

        public Guid InventoryId { get; set; }

        public string InventoryCode { get; set; }

        public Guid UnitOfMeasureId { get; set; }

        public int ContractItemStatus { get; set; }

        public string UnitOfMeasure { get; set; }

        public string Description { get; set; }

        public Decimal Price { get; set; }

        public Decimal ExtendedAmount { get; set; }

        public int Sequence { get; set; }

        private decimal _orderWeight;

        public Decimal OrderWeight
        {
            get { return _orderWeight; }
            set
            {
                // BalanceWeight depends on this value, so it is announced as changed too;
                // otherwise a bound balance column would go stale.
                _orderWeight = value;
                NotifyChanged("OrderWeight");
                NotifyChanged("BalanceWeight");
            }
        }

        private decimal _shippedWeight;
        public Decimal ShippedWeight
        {
            get { return _shippedWeight; }
            set
            {
                _shippedWeight = value;
                NotifyChanged("ShippedWeight");
                NotifyChanged("BalanceWeight");
            }
        }

        #endregion

        #region -- [Inventory Lookup] --------------------------------------------

        /// <summary>
        /// The ViewClosed handler is attached before the lookup is opened, so it is in place when
        /// the lookup closes; the current yard id is passed so the lookup can use it.
        /// </summary>
        private void GetInventory()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += GetInventoryClosed;
            Controller.Action("Shared", "InventoryLookupAll", new { yardId = YardOptions.YardId }, events);
        }

        /// <summary>
        /// Nothing changes if the closed view's model is not an InventoryLookupViewModel; otherwise
        /// the lookup's selection is applied, and a null selection clears the inventory fields.
        /// </summary>
        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as InventoryLookupViewModel;
            if (vm == null)
                return;
            SelectedInventory = vm.SelectedInventoryItem;
        }

        private InventoryListDataViewModel _selectedInventory;

        public InventoryListDataViewModel SelectedInventory
        {
            get { return _selectedInventory; }
            // A null item resets the inventory, unit, description and price fields to empty
            // values, and any other item copies its values in; these are plain auto-properties
            // that raise no events themselves, so the final NotifyChanged("") refreshes every
            // binding at once.
            set
            {
                _selectedInventory = value;
                if (_selectedInventory == null)
                {
                    InventoryId = Guid.Empty;
                    InventoryCode = "";
                    UnitOfMeasureId = Guid.Empty;
                    UnitOfMeasure = "";
                    Description = "";
                    Price = 0;
                }
                else
                {
                    InventoryId = _selectedInventory.Id;
                    InventoryCode = _selectedInventory.Code;
                    // The item's own default unit id is used when it has one, otherwise the yard's
                    // default; the unit name is still taken from the item.
                    UnitOfMeasureId = _selectedInventory.DefaultUomId ?? YardOptions.DefaultUomId;
                    UnitOfMeasure = _selectedInventory.DefaultUnitOfMeasure;
                    Description = _selectedInventory.PrintDescription;
                    Price = _selectedInventory.Price;
                }
                NotifyChanged("");
            }
        }

        #endregion

        #region -- [Data Handling Methods] ---------------------------------------

        /// <summary>
        /// A null result, or a result of another type, is replaced by a populated null response, so
        /// callers can read Success without a null check.
        /// </summary>
        private static SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveContractItem(request)) as SaveContractItemResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveContractItemResponse>();
            }
            return response;
        }

        #endregion

        #region -- [Data Saving Methods] -----------------------------------------

        /// <summary>
        /// Returns false after a notification if the contract, inventory or unit id is empty;
        /// otherwise it gives the line an Id if it has none and returns the result of Save.
        /// </summary>
        public bool PreSave()
        {
            if (ContractHeadId == Guid.Empty)
            {
                Controller.Notification("No contract!");
                return false;
            }
            if (InventoryId == Guid.Empty)
            {
                Controller.Notification("No contract!");
                return false;
            }
            if (UnitOfMeasureId == Guid.Empty)
            {
                Controller.Notification("No contract!");
                return false;
            }

            if (Id == Guid.Empty)
            {
                Id = Guid.NewGuid();
            }

            return Save();
        }

        private bool Save()
        {

            // Status, extended amount and sequence are sent as 0 and the recovery percentage as
            // 100, whatever this line holds; the creation date comes from DateHelper and the yard
            // from YardOptions.
            var save = new ContractItemInformation
            {
                ContractHeadId = ContractHeadId,
                InventoryId = InventoryId,
                InventoryCode = InventoryCode,
                UnitOfMeasureId = UnitOfMeasureId,
                ContractItemStatus = 0,
                UnitOfMeasure = UnitOfMeasure,
                Description = Description,
                Price = Price,
                ExtendedAmount = 0,
                DateCreated = DateHelper.Now(),
                Sequence = 0,
                OrderWeight = OrderWeight,
                YardId = YardOptions.YardId,
                ExpectedShipments = null,
                RecoveryPercentage = 100
            };

            var saveResponse = SaveContractItem(new SaveContractItemRequest { ContractItem = save });
            // Success shows a ready status message and failure shows the service's failure text;
            // the flag is returned so the caller knows the outcome.
            if (saveResponse.Success)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SuccessSave), ApplicationStatus.Ready);
            }
            else
            {
                MessageBoxHelper.ShowError(saveResponse.FailureInformation, Helper.GetTextOptionsText(TextBindingName.ErrorSave));
            }
            return saveResponse.Success;
        }

        #endregion

        #region -- [Overridden Text Lines in Load Selection List] ----------------

        /// <summary>
        /// Text1 to Text5 and Number1 supply the lines shown for this item in the selection list.
        /// </summary>
        public override string Text1
        {
            get { return Description; }
        }

        public override string Text2
        {
            get { return InventoryCode; }
        }

        public override string Text3
        {
            // The price is rounded away from zero to two places before currency formatting, e.g.
            // 12.345 becomes 12.35 and, under en-US, shows as "$12.35 /lb" for unit lb.
            get { return Math.Round(Price, 2, MidpointRounding.AwayFromZero).ToString("c", CultureInfo.CurrentCulture) + " /" + UnitOfMeasure; }
        }

        public override string Text4
        {
            // The weight is rounded to a whole number, e.g. 1500.6 shows as "<Order label>: 1501
            // <unit>"; the default rounding sends exact halves to the even neighbour, so 2.5 shows
            // 2.
            get { return string.Format("{0}: {1} {2}", Helper.GetTextOptionsText(TextBindingName.Order), Math.Round(OrderWeight, 0), UnitOfMeasure); }
        }

        public override string Text5
        {
            get { return string.Format("{0}: {1} {2}", Helper.GetTextOptionsText(TextBindingName.Shipped), Math.Round(ShippedWeight, 0), UnitOfMeasure); }
        }

        public override string Number1
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Sequence) + ": " + Sequence; }
        }
        /// <summary>
        /// Set by the list view model on lines added in the UI; only such lines can be removed
        /// there, and they are the ones saved when the list closes.
        /// </summary>
        public bool IsNew { get; set; }

        #endregion
    }
}
