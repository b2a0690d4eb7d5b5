/*
 * Holds one purchase ticket line for binding: its weights, prices, taxes, deductions, quote and
 * purchase order links, and the results of government report validation. Derived values such as
 * NetWeight, DeductDollarAmount and the converted quote and purchase order weights are computed on
 * every read. Setters report changes through NotifyChanged, and some also send alerts: Id and
 * Commodity send ValidationRequired, TruckPercentage sends PercentageChanged and
 * IsValidationVisible sends ValidationVisibilityChanged. A visitor can run validation on the line
 * through Accept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice
{
    /// <summary>
    /// One line of a purchase ticket, the client side of LineItemInformation. A change of Id or
    /// commodity raises a ValidationRequired alert carrying this line.
    /// </summary>
    public class LineItemDataViewModel : ViewModelLite, IVisitable<IGovernmentReportValidationVisitor>
    {
        #region Private Fields
        private Guid _id;
        private CommodityListDataViewModel _commodity;
        private decimal _grossWeight;
        private decimal _tareWeight;
        private decimal _deductWeight;
        private decimal _truckPercentage;
        private Brush _color;
        private ICollection<GovernmentReportValidationResultModel> _governmentReportValidationResultCollection;
        private GovernmentReportValidationResultType _governmentReportValidationResultType;
        private bool _isValidationVisible;
        private bool _isValidating;
        #endregion

        #region Constructors
        public LineItemDataViewModel()
        {
            // Because _id starts as Guid.Empty and _commodity as null, these two assignments count
            // as changes, and each sends a ValidationRequired alert.
            Id = Guid.NewGuid();
            // The commodity must be set before UnitOfMeasure, whose setter writes into Commodity.
            // Replacing Commodity later also replaces the unit.
            Commodity = new CommodityListDataViewModel();
            // The text fields start as empty strings rather than null.
            PrintDescription = string.Empty;
            CommodityDescription = string.Empty;
            DeductionDescription = string.Empty;
            // Units default to pounds, as LineItemInformation does.
            UnitOfMeasure = "LB";
            ScaleUnit = "LB";
            ScaleUsed = string.Empty;
            PriceList = string.Empty;
            PackNumber = string.Empty;
            SerialNumber = string.Empty;
            Notes = string.Empty;
            DateCreated = DateTime.Now;
            ItemDeductions = new List<LineItemDeductionDataViewModel>();
            TicketItemTaxList = new List<TicketItemTaxViewModel>();
            GovernmentReportValidationResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
        }
        #endregion

        #region Public Properties
        public Guid Id
        {
            get { return _id; }
            set
            {
                // Setting the same id again only re-announces it and sends no validation alert.
                var notifyValidation = _id != value;
                _id = value;
                NotifyChanged("Id");
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired, this);
            }
        }
        public CommodityListDataViewModel Commodity
        {
            get { return _commodity; }
            set
            {
                // Only a value that differs under != sends the validation alert.
                var notifyValidation = _commodity != value;
                _commodity = value;
                NotifyChanged("Commodity");
                if (notifyValidation)
                    SendAlert(AlertType.ValidationRequired, this);
            }
        }
        public string CommodityDescription { get; set; }
        public string PrintDescription { get; set; }
        public DateTime DateCreated { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// Status as stored on the ticket item (TicketItemStatus values).
        /// </summary>
        public int TicketItemStatus { get; set; }
        public bool IsTicketItemVoided
        {
            // The stored integer status is compared with the Void member of the TicketItemStatus
            // contract enum.
            get { return TicketItemStatus == (int)Service.Contracts.BackOffice.TicketItemStatus.Void; }
        }
        public Brush Color
        {
            get { return _color; }
            set
            {
                _color = value;
                NotifyChanged("Color");
            }
        }
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
                // NetWeight is derived from this value, so its binding is refreshed as well; the
                // same holds in the tare and deduct setters.
                NotifyChanged("NetWeight");
            }
        }
        public decimal TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
                NotifyChanged("NetWeight");
            }
        }
        public decimal DeductWeight
        {
            get { return _deductWeight; }
            set
            {
                _deductWeight = value;
                NotifyChanged("DeductWeight");
                NotifyChanged("NetWeight");
            }
        }
        /// <summary>
        /// Gross less tare, before any weight deduction.
        /// </summary>
        public decimal PreDeductionNetWeight
        {
            get { return GrossWeight - TareWeight; }
        }
        public decimal NetWeight
        {
            // For example, gross 1000, tare 200 and deduct 50 give a pre-deduction net of 800 and
            // a net of 750.
            get { return PreDeductionNetWeight - DeductWeight; }
        }
        /// <summary>
        /// Money taken off the line by its deductions that are not voided.
        /// </summary>
        public decimal DeductDollarAmount
        {
            // Only deductions whose status equals TicketItemDeductionStatus.Closed are summed.
            // ItemDeductions must not be null.
            get { return ItemDeductions.Where(d => d.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed).Sum(d => d.DeductDollarAmount); }
        }
        public string DeductionDescription { get; set; }
        public List<LineItemDeductionDataViewModel> ItemDeductions { get; set; }
        public decimal Quantity { get; set; }
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public string ScaleUnit { get; set; }
        public string ScaleUsed { get; set; }
        public bool HasTareWeightBeenEntered { get; set; }
        /// <summary>
        /// Share of the truck weight this line takes, in percent; a change raises PercentageChanged
        /// with this line's id.
        /// </summary>
        public decimal TruckPercentage
        {
            get { return _truckPercentage; }
            set
            {
                _truckPercentage = value;
                NotifyChanged("TruckPercentage");
                // The alert is sent on every set, even when the value is unchanged, and it carries
                // this line's Id.
                SendAlert(AlertType.PercentageChanged, Id);
            }
        }
        /// <summary>
        /// The unit the line is priced in, kept on its commodity.
        /// </summary>
        public string UnitOfMeasure
        {
            get { return Commodity.UnitOfMeasure; }
            // This reads and writes the current Commodity, so a null Commodity makes both
            // accessors throw.
            set { Commodity.UnitOfMeasure = value; }
        }
        public decimal Price { get; set; }
        public decimal PriceInAssignedCurrency { get; set; }
        public string PriceList { get; set; }
        public bool WasPricedManually { get; set; }
        public bool IsRepriceRequired { get; set; }
        public decimal ExtendedAmount { get; set; }
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        public List<TicketItemTaxViewModel> TicketItemTaxList { get; set; }
        /// <summary>
        /// Tax of the line in the assigned currency, e.g. "$1.25 tax".
        /// </summary>
        public string LineItemTaxTotalDisplay
        {
            // The sum covers TaxAmountInAssignedCurrency only, fixed to two decimals.
            get { return string.Format("${0:0.00} tax", TicketItemTaxList.Sum(t => t.TaxAmountInAssignedCurrency)); }
        }
        public decimal PointsAwarded { get; set; }
        public int RewardPerUnit { get; set; }
        public string RewardUnitOfMeasure { get; set; }
        public bool IsAdvance { get; set; }
        public bool NeedsVehicleIdentificationNumber { get; set; }
        public Guid? PackId { get; set; }
        public string PackNumber { get; set; }
        public string SerialNumber { get; set; }
        public string Notes { get; set; }
        public ObservableCollection<TicketItemLogInformation> Logs { get; set; }
        public Guid? QuoteCommodityId { get; set; }
        public decimal? AvailableQuoteWeight { get; set; }
        public string QuoteUnitOfMeasure { get; set; }
        /// <summary>
        /// Quote weight still available, in the line's scale unit; null when the quote gives none.
        /// </summary>
        public decimal? ConvertedQuoteWeight
        {
            get { return ConvertToScaleUnit(AvailableQuoteWeight, QuoteUnitOfMeasure); }
        }
        public Guid? PurchaseOrderItemId { get; set; }
        public decimal? AvailablePurchaseOrderWeight { get; set; }
        public string PurchaseOrderUnitOfMeasure { get; set; }
        public decimal? ConvertedPurchaseOrderWeight
        {
            // Works like ConvertedQuoteWeight, using the purchase order's weight and unit.
            get { return ConvertToScaleUnit(AvailablePurchaseOrderWeight, PurchaseOrderUnitOfMeasure); }
        }
        public List<CertificateNeededInformation> CertificatesNeeded { get; set; }
        public bool CertificatesShown { get; set; }
        /// <summary>
        /// Raised by RefreshDisplay while the certificates this line needs have not been shown.
        /// </summary>
        public event Action<LineItemDataViewModel, List<CertificateNeededInformation>> ViewCertificates;
        public ICollection<GovernmentReportValidationResultModel> GovernmentReportValidationResultCollection
        {
            get { return _governmentReportValidationResultCollection; }
            set
            {
                _governmentReportValidationResultCollection = value;
                NotifyChanged("GovernmentReportValidationResultCollection");
            }
        }
        public GovernmentReportValidationResultType GovernmentReportValidationResultType
        {
            get { return _governmentReportValidationResultType; }
            set
            {
                _governmentReportValidationResultType = value;
                NotifyChanged("GovernmentReportValidationResultType");
            }
        }
        /// <summary>
        /// Forced to false while there are no validation results; otherwise a change is sent as a
        /// ValidationVisibilityChanged alert carrying this line.
        /// </summary>
        public bool IsValidationVisible
        {
            get { return _isValidationVisible; }
            set
            {
                if (GovernmentReportValidationResultCollection == null ||
                    !GovernmentReportValidationResultCollection.Any())
                {
                    // With nothing to show, visibility stays false whatever value is set, and no
                    // alert is sent.
                    _isValidationVisible = false;
                }
                else
                {
                    _isValidationVisible = value;
                    // The alert is sent on every set while results exist, even when the value is
                    // unchanged.
                    SendAlert(AlertType.ValidationVisibilityChanged, this);
                }
                NotifyChanged("IsValidationVisible");
            }
        }
        public bool IsValidating
        {
            get { return _isValidating; }
            set
            {
                _isValidating = value;
                NotifyChanged("IsValidating");
            }
        }
        #endregion

        #region Public Methods
        public void Accept(IGovernmentReportValidationVisitor visitor)
        {
            // Double dispatch: the visitor receives this line and carries out the validation
            // itself.
            visitor.Visit(this);
        }

        /// <summary>
        /// Refreshes every binding of the line, then asks once to view the certificates it needs.
        /// </summary>
        public void RefreshDisplay()
        {
            // NotifyChanged without a name is used to refresh all of the line's bindings at once.
            NotifyChanged();
            // This method never sets CertificatesShown, so the request repeats on each call until
            // something else sets it true.
            if (!CertificatesShown && CertificatesNeeded != null && CertificatesNeeded.Any() && ViewCertificates != null)
                ViewCertificates(this, CertificatesNeeded);
        }
        #endregion

        #region Private Methods
        private decimal? ConvertToScaleUnit(decimal? weight, string unitOfMeasure)
        {
            // Returns null when there is no weight or no unit to convert from.
            if (weight == null || string.IsNullOrEmpty(unitOfMeasure))
                return null;
            // The weight is converted from the given unit into the line's ScaleUnit.
            return UnitConverter.ConvertToUnit(weight.Value, UnitOfMeasureHelper.GetConversionWeightEnum(unitOfMeasure), UnitOfMeasureHelper.GetConversionWeightEnum(ScaleUnit));
        }
        #endregion
    }
}
