/*
 * A single purchase-order line item that the WPF back office binds to through change
 * notifications. Setting Price or OrderWeight recomputes ExtendedAmount as their product rounded
 * to two places. The display strings add the unit-of-measure code. Choosing a commodity, through
 * the lookup view or by direct assignment, fills in the commodity id, the print description and
 * the unit from the parent's unit list, and fills in the price unless the parent is loading. The
 * parent edit view model owns the item collection, and the remove command takes this item out of
 * it.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class PurchaseOrderItemDataModel : ViewModel
    {
        private CommodityListDataViewModel _selectedCommodity;
        private string _unitOfMeasure;
        private string _printDescription;

        public PurchaseOrderEditViewModel Parent;

        /// <summary>
        /// Links the item to its parent, copying the parent's Id as the head id, and builds both
        /// commands. Lookup and removal rely on Parent, so only items made this way can use them.
        /// </summary>
        public PurchaseOrderItemDataModel(PurchaseOrderEditViewModel parent)
        {
            Id = Guid.NewGuid();
            PurchaseOrderHeadId = parent.Id;
            CommodityId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            PrintDescription = string.Empty;
            ButtonDescription = string.Empty;
            Price = 0.0m;
            ExtendedAmount = 0.0m;
            OrderWeight = 0.0m;
            DateCreated = DateTime.Now;
            Sequence = 0;
            Parent = parent;

            RemoveMaterialCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, (a, o) =>
            {
                RemoveMaterial();
            });

            CommodityLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Material), false, (a, o) =>
            {
                CommodityLookup();
            });
        }

        public ViewAction CommodityLookupCommand { get; set; }

        /// <summary>
        /// Same defaults as the other constructor, but PurchaseOrderHeadId stays empty, and Parent
        /// and both commands stay null.
        /// </summary>
        public PurchaseOrderItemDataModel()
        {
            Id = Guid.NewGuid();
            PurchaseOrderHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            PrintDescription = string.Empty;
            ButtonDescription = string.Empty;
            Price = 0.0m;
            ExtendedAmount = 0.0m;
            OrderWeight = 0.0m;
            DateCreated = DateTime.Now;
            Sequence = 0;
        }

        public ViewAction RemoveMaterialCommand { get; set; }

        public Guid Id { get; set; }
        public Guid PurchaseOrderHeadId { get; set; }
        public Guid CommodityId { get; set; }
        public Guid UnitOfMeasureId { get; set; }

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }

        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
            }
        }

        public string ButtonDescription { get; set; }

        private decimal _orderWeight;
        private decimal _price;
        private decimal _extendedAmount;

        /// <summary>
        /// ExtendedAmount is recomputed before Price is announced, and its own setter raises the
        /// ExtendedAmount notifications.
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                CalculateExtendedAmount();
                NotifyChanged("Price");
                NotifyChanged("PriceDisplay");
            }
        }

        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                NotifyChanged("ExtendedAmount");
                NotifyChanged("ExtendedAmountDisplay");
            }
        }

        public decimal OrderWeight
        {
            get { return _orderWeight; }
            set
            {
                // Change notifications are raised for OrderWeight, OrderWeightDisplay and
                // WeightRemaining; the extended amount refreshes as well.
                _orderWeight = value;
                CalculateExtendedAmount();
                NotifyChanged("OrderWeight");
                NotifyChanged("OrderWeightDisplay");
                NotifyChanged("WeightRemaining");
                NotifyChanged("WeightRemainingDisplay");
            }
        }

        public int Sequence { get; set; }

        public DateTime DateCreated { get; set; }

        public string PriceDisplay
        {
            get
            {
                // Uses the current culture's currency format. For example, a price of 1.5 with
                // unit "LB" shows as "$1.50/LB" under US settings.
                return Price.ToString("C2") + "/" + UnitOfMeasure;
            }
        }

        public string OrderWeightDisplay
        {
            get
            {
                // The weight is rounded to four places and then formatted to two. For example,
                // 12.3456 shows as "12.35 LB".
                return string.Format("{0:0.00}", Math.Round(OrderWeight, 4)) + " " + UnitOfMeasure;
            }
        }

        public string ExtendedAmountDisplay
        {
            get
            {
                return string.Format("{0:0.00}", Math.Round(ExtendedAmount, 2));
            }
        }

        /// <summary>
        /// Setting this raises no notification. WeightRemaining is announced only when OrderWeight
        /// changes.
        /// </summary>
        public decimal WeightUsed { get; set; }

        public decimal WeightRemaining
        {
            get
            {
                // Can go negative when more is used than ordered. For example, 100 ordered and 30
                // used gives 70.
                return OrderWeight - WeightUsed;
            }
        }

        public string WeightRemainingDisplay
        {
            get
            {
                return string.Format("{0:0.00}", Math.Round(WeightRemaining,4)) + " " + UnitOfMeasure;
            }
        }
        private UserDefinedComboListViewModel _selectedUnit;

        /// <summary>
        /// A null unit is stored and announced but leaves UnitOfMeasure and UnitOfMeasureId as they
        /// were. A non-null unit copies its Id and CodeValue into them.
        /// </summary>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {
                _selectedUnit = value;
                NotifyChanged("SelectedUnit");                
                if (value == null)
                    return;

                UnitOfMeasureId = value.Id;
                UnitOfMeasure = value.CodeValue;
            }
        }
        
        private void CalculateExtendedAmount()
        {
            // For example, a price of 2.25 and a weight of 10.333 give 23.24925, which rounds to
            // 23.25.
            ExtendedAmount = Math.Round(Price * OrderWeight,2);
        }

        private void CommodityLookup()
        {
            // Opens the commodity lookup limited to the parent's yard. The chosen commodity is
            // applied when that view closes.
            var resultHandler = new ViewResultEventSinks();
            resultHandler.ViewClosed += GetCommodityClosed;
            Controller.Action("Commodity", "CommodityLookupLimitYard", new { AllYards = false, Parent.YardId }, resultHandler);
        }

        private void GetCommodityClosed(object sender, ViewResultEventArgs args)
        {
            // A cancelled lookup, or one with nothing selected, leaves the item unchanged.
            var info = args.ViewResult.Model as CommodityLookupViewModel;

            if (info == null || info.SelectedCommodity == null)
                return;

            SelectedCommodity = info.SelectedCommodity;
        }

        public CommodityListDataViewModel SelectedCommodity
        {
            get
            {
                return _selectedCommodity;
            }
            set
            {
                _selectedCommodity = value;

                // Clearing resets every commodity-derived field. Setting Price to zero also sets
                // ExtendedAmount to zero.
                if (_selectedCommodity == null)
                {
                    CommodityId = Guid.Empty;
                    PrintDescription = string.Empty;
                    UnitOfMeasure = string.Empty;
                    UnitOfMeasureId = Guid.Empty;
                    SelectedUnit = null;
                    Price = 0.0m;
                    NotifyChanged("SelectedCommodity");
                    return;
                }

                CommodityId = SelectedCommodity.Id;
                PrintDescription = SelectedCommodity.PrintDescription;
                // Takes the parent's unit whose Id matches the commodity's unit. If none matches,
                // SelectedUnit becomes null and the previous unit text stays.
                SelectedUnit =
                    Parent.CommodityUnitList.FirstOrDefault(unit => unit.Id == SelectedCommodity.UnitOfMeasureId);
                // While the parent is loading, the price already stored on the item is kept
                // instead of the commodity's scale price.
                if(!Parent.Loading)
                    Price = SelectedCommodity.ScalePrice;
                NotifyChanged("SelectedCommodity");
                // Loading is cleared on the shared parent after any non-null assignment. From then
                // on, every item of that parent takes the scale price when its commodity changes.
                Parent.Loading = false;
            }
        }

        private void RemoveMaterial()
        {
            // Only the parent's Items collection is changed. The item keeps its own field values.
            Parent.Items.Remove(this);
        }
    }
}
