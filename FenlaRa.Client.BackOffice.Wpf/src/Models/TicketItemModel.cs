/*
 * Holds one ticket line item for data binding, and every setter stores its value and raises a
 * change notification by property name. Total, TotalDeduction and TotalTax have no backing fields.
 * They are recomputed on each read from ExtendedAmountInAssignedCurrency, ItemDeductions and
 * TicketItemTaxList, and each is rounded to two places with midpoints away from zero. The amount
 * setters and the two list setters also raise the total names, so bound views re-read them. The
 * constructor creates the lists, so the totals can be read at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class TicketItemModel : ViewModelLite
    {
        #region Private Variables

        private CommodityListDataViewModel _commodity;
        private Guid? _currencyId;
        private decimal _extendedAmount;
        private decimal _extendedAmountInAssignedCurrency;
        private decimal _grossWeight;
        private Guid _id;
        private List<Guid> _inventoryIds;
        private List<LineItemDeductionDataViewModel> _itemDeductions;
        private decimal _netWeight;
        private Guid? _packId;
        private int _pointsAwarded;
        private decimal _price;
        private decimal _priceInAssignedCurrency;
        private string _priceList;
        private string _printDescription;
        private decimal _quantity;
        private int _rewardPerUnit;
        private decimal _scaleGrossWeight;
        private decimal _scaleTareWeight;
        private string _scaleUnit;
        private string _scaleUsed;
        private int _sequence;
        private decimal _tareWeight;
        private Guid _ticketHeadId;
        private int _ticketItemStatus;
        private List<TicketItemTaxModel> _ticketItemTaxList;
        private decimal _unadjustedPriceInAssignedCurrency;
        private string _unitOfMeasure;
        private string _unadjustedUnitOfMeasre;
        private string _adjustedUnitOfMeasure;

        private ICollection<GovernmentReportValidationResultModel> _validationResultCollection;

        #endregion

        #region Constructor

        /// <summary>
        /// CurrencyId, TicketItemStatus, UnadjustedPriceInAssignedCurrency, UnadjustedUnitOfMeasure
        /// and AdjustedUnitOfMeasure are not set here, so they start as null or zero rather than
        /// empty strings.
        /// </summary>
        public TicketItemModel()
        {
            Commodity = new CommodityListDataViewModel();
            ExtendedAmount = 0;
            ExtendedAmountInAssignedCurrency = 0;
            GrossWeight = 0;
            Id = Guid.Empty;
            // TotalDeduction and TotalTax call Sum on these lists, so both must stay non-null. If
            // either is set to null, those getters and Total throw.
            ItemDeductions = new List<LineItemDeductionDataViewModel>();
            NetWeight = 0;
            PackId = null;
            PointsAwarded = 0;
            Price = 0;
            PriceInAssignedCurrency = 0;
            PrintDescription = string.Empty;
            PriceList = string.Empty;
            Quantity = 0;
            RewardPerUnit = 0;
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            ScaleUnit = string.Empty;
            ScaleUsed = string.Empty;
            Sequence = 0;
            TareWeight = 0;
            TicketHeadId = Guid.Empty;
            TicketItemTaxList = new List<TicketItemTaxModel>();
            UnitOfMeasure = string.Empty;

            InventoryIds = new List<Guid>();

            // The property is typed as ICollection, but the value is an ObservableCollection, so
            // items added to it raise collection notifications to bound views.
            ValidationResultCollection = new System.Collections.ObjectModel.ObservableCollection<GovernmentReportValidationResultModel>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Every setter in this class raises its notification even when the new value equals the
        /// old one.
        /// </summary>
        public CommodityListDataViewModel Commodity
        {
            get { return _commodity; }

            set
            {
                _commodity = value;
                NotifyChanged("Commodity");
            }
        }

        public Guid? CurrencyId
        {
            get { return _currencyId; }

            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// Raising the total names makes bound totals re-read. Total itself is computed from
        /// ExtendedAmountInAssignedCurrency, not from this value.
        /// </summary>
        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }

            set
            {
                _extendedAmount = value;
                NotifyChanged("ExtendedAmount");
                NotifyChanged("Total");
                NotifyChanged("TotalDeduction");
                NotifyChanged("TotalTax");
            }
        }

        /// <summary>
        /// This is the base that Total starts from. Its setter also raises TotalDeduction and
        /// TotalTax, so setting it refreshes all three totals.
        /// </summary>
        public decimal ExtendedAmountInAssignedCurrency
        {
            get { return _extendedAmountInAssignedCurrency; }

            set
            {
                _extendedAmountInAssignedCurrency = value;
                NotifyChanged("ExtendedAmountInAssignedCurrency");
                NotifyChanged("Total");
                NotifyChanged("TotalDeduction");
                NotifyChanged("TotalTax");
            }
        }

        /// <summary>
        /// GrossWeight, TareWeight and NetWeight are stored independently; setting one does not
        /// update another.
        /// </summary>
        public decimal GrossWeight
        {
            get { return _grossWeight; }

            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
            }
        }

        public Guid Id
        {
            get { return _id; }

            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        /// <summary>
        /// Replacing the list raises InventoryIds; adding ids to the existing list raises nothing.
        /// </summary>
        public List<Guid> InventoryIds
        {
            get { return _inventoryIds; }

            set
            {
                _inventoryIds = value;
                NotifyChanged("InventoryIds");
            }
        }

        public List<LineItemDeductionDataViewModel> ItemDeductions
        {
            get { return _itemDeductions; }

            // Only replacing the list raises TotalDeduction and Total. Adding to or
            // editing the existing list raises nothing, so the derived totals are not refreshed
            // until some other notification fires.
            set
            {
                _itemDeductions = value;
                NotifyChanged("ItemDeductions");
                NotifyChanged("TotalDeduction");
                NotifyChanged("Total");
            }
        }

        public decimal NetWeight
        {
            get { return _netWeight; }

            set
            {
                _netWeight = value;
                NotifyChanged("NetWeight");
            }
        }

        public Guid? PackId
        {
            get { return _packId; }

            set
            {
                _packId = value;
                NotifyChanged("PackId");
            }
        }

        public int PointsAwarded
        {
            get { return _pointsAwarded; }

            set
            {
                _pointsAwarded = value;
                NotifyChanged("PointsAwarded");
            }
        }

        public decimal Price
        {
            get { return _price; }

            set
            {
                _price = value;
                NotifyChanged("Price");
            }
        }

        public decimal PriceInAssignedCurrency
        {
            get { return _priceInAssignedCurrency; }

            set
            {
                _priceInAssignedCurrency = value;
                NotifyChanged("PriceInAssignedCurrency");
            }
        }

        public string PriceList
        {
            get { return _priceList; }

            set
            {
                _priceList = value;
                NotifyChanged("PriceList");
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

        public decimal Quantity
        {
            get { return _quantity; }

            set
            {
                _quantity = value;
                NotifyChanged("Quantity");
            }
        }

        public int RewardPerUnit
        {
            get { return _rewardPerUnit; }

            set
            {
                _rewardPerUnit = value;
                NotifyChanged("RewardPerUnit");
            }
        }

        /// <summary>
        /// The scale readings are kept apart from GrossWeight and TareWeight; nothing here copies
        /// values between them.
        /// </summary>
        public decimal ScaleGrossWeight
        {
            get { return _scaleGrossWeight; }

            set
            {
                _scaleGrossWeight = value;
                NotifyChanged("ScaleGrossWeight");
            }
        }

        public decimal ScaleTareWeight
        {
            get { return _scaleTareWeight; }

            set
            {
                _scaleTareWeight = value;
                NotifyChanged("ScaleTareWeight");
            }
        }

        public string ScaleUnit
        {
            get { return _scaleUnit; }

            set
            {
                _scaleUnit = value;
                NotifyChanged("ScaleUnit");
            }
        }

        public string ScaleUsed
        {
            get { return _scaleUsed; }

            set
            {
                _scaleUsed = value;
                NotifyChanged("ScaleUsed");
            }
        }

        public int Sequence
        {
            get { return _sequence; }

            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
            }
        }

        public decimal TareWeight
        {
            get { return _tareWeight; }

            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
            }
        }

        public Guid TicketHeadId
        {
            get { return _ticketHeadId; }

            set
            {
                _ticketHeadId = value;
                NotifyChanged("TicketHeadId");
            }
        }

        public int TicketItemStatus
        {
            get { return _ticketItemStatus; }

            set
            {
                _ticketItemStatus = value;
                NotifyChanged("TicketItemStatus");
            }
        }

        public List<TicketItemTaxModel> TicketItemTaxList
        {
            get { return _ticketItemTaxList; }

            // Only replacing the list raises TotalTax and Total. Changing a tax row
            // in place does not refresh the totals by itself.
            set
            {
                _ticketItemTaxList = value;
                NotifyChanged("TicketItemTaxList");
                NotifyChanged("TotalTax");
                NotifyChanged("Total");
            }
        }

        /// <summary>
        /// The parts are rounded first, and the result is rounded again. With
        /// ExtendedAmountInAssignedCurrency 100.005, TotalTax 7.50 and TotalDeduction 2.25, the
        /// result 105.255 becomes 105.26. With both lists empty it is just the extended amount
        /// rounded, so 19.995 becomes 20.00.
        /// </summary>
        public decimal Total
        {
            get { return decimal.Round(ExtendedAmountInAssignedCurrency + TotalTax - TotalDeduction, 2, MidpointRounding.AwayFromZero); }
        }

        /// <summary>
        /// Sums DeductDollarAmountInAssignedCurrency over every deduction and rounds the sum; an
        /// empty list gives 0.
        /// </summary>
        public decimal TotalDeduction
        {
            get { return decimal.Round(ItemDeductions.Sum(d => d.DeductDollarAmountInAssignedCurrency), 2, MidpointRounding.AwayFromZero); }
        }

        /// <summary>
        /// Adds each row's TaxAmountInAssignedCurrency, which that row already rounds on read. Two
        /// rows stored as 0.125 each therefore read as 0.13 apiece and total 0.26, not the 0.25
        /// their raw sum would give.
        /// </summary>
        public decimal TotalTax
        {
            get { return decimal.Round(TicketItemTaxList.Sum(t => t.TaxAmountInAssignedCurrency), 2, MidpointRounding.AwayFromZero); }
        }

        public decimal UnadjustedPriceInAssignedCurrency
        {
            get { return _unadjustedPriceInAssignedCurrency; }

            set
            {
                _unadjustedPriceInAssignedCurrency = value;
                NotifyChanged("UnadjustedPriceInAssignedCurrency");
            }
        }

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }

            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }

        /// <summary>
        /// The notification must carry the property name, as here, for bindings to refresh.
        /// </summary>
        public string UnadjustedUnitOfMeasure
        {
            get { return _unadjustedUnitOfMeasre; }

            set
            {
                _unadjustedUnitOfMeasre = value;
                NotifyChanged("UnadjustedUnitOfMeasure");
            }
        }

        public string AdjustedUnitOfMeasure
        {
            get { return _adjustedUnitOfMeasure; }

            set
            {
                _adjustedUnitOfMeasure = value;
                NotifyChanged("AdjustedUnitOfMeasure");
            }
        }

        /// <summary>
        /// Any ICollection can be assigned here, but only one that reports collection changes, like
        /// the ObservableCollection from the constructor, will update views when items are added.
        /// </summary>
        public ICollection<GovernmentReportValidationResultModel> ValidationResultCollection
        {
            get { return _validationResultCollection; }

            set
            {
                _validationResultCollection = value;
                NotifyChanged("ValidationResultCollection");
            }
        }

        #endregion
    }
}
