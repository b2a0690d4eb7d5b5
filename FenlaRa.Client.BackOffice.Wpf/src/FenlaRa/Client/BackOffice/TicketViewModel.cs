/*
 * Holds view models for deductions and taxes on a ticket line, plus equality comparers for those
 * deductions and for the service contract types for deductions, taxes, line items and tickets.
 * LineItemDeductionDataViewModel tells bound views when its properties change. After its first
 * DeductionType assignment, each later change of type rebuilds the weight, dollar and percent
 * fields from its parent's entered amount and selected option. The comparers check members one by
 * one and combine member hashes with XOR. The line comparer calls the deduction and tax comparers,
 * and the ticket comparer calls the line comparer, each matching list entries by index.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice
{
    /// <summary>
    /// One deduction on a ticket line, built for binding. Most setters raise NotifyChanged only
    /// when the value really changes. The optional parent supplies the amount, option name and
    /// pre-deduction net weight that DeductionType uses to rebuild the other fields.
    /// </summary>
    public class LineItemDeductionDataViewModel : ViewModelLite
    {
        /// <summary>
        /// Read only inside the DeductionType setter. It stays null when the parameterless
        /// constructor is used or a null parent is passed, and then every derived amount becomes 0
        /// and every description becomes empty.
        /// </summary>
        private readonly TicketItemDeductionScaleViewModel _parent;
        private bool _changeTypeEnabled;
        private Guid? _currencyId;
        private string _deductDescriptionDisplay;
        private decimal _deductDollarAmount;
        private string _deductDollarAmountDescription;
        private decimal _deductDollarAmountInAssignedCurrency;
        private int _deductionType;
        /// <summary>
        /// False until DeductionType is first assigned. The first assignment only records the type,
        /// and a first change also notifies. Either way the stored amounts are left as they are,
        /// and only later changes recompute them.
        /// </summary>
        private bool _deductionTypeInitialized;
        private List<EnumsForBinding<DeductionType>> _deductionTypeList;
        private Visibility _deductionVisibility;
        private decimal _deductValueDisplay;
        private decimal _deductWeight;
        private string _deductWeightDescription;
        private int _itemDeductionStatus;
        private int _percentageAmount;
        private Guid _ticketItemId;
        /// <summary>
        /// Plain public fields, so changing them raises no notification. The constructor sets
        /// IsEdited to false; IsNew keeps the bool default of false.
        /// </summary>
        public bool IsEdited;
        public bool IsNew;
        /// <summary>
        /// Raised by RemoveItemRequest with this instance as sender and its Id in the arguments.
        /// Nothing happens if no handler is attached.
        /// </summary>
        public EventHandler<RemoveListItemArgs> OnRemoveItemRequest;

        /// <summary>
        /// Each instance gets a fresh Id, so two separately built deductions never compare equal
        /// under LineItemDeductionComparer unless one Id is copied onto the other. The descriptions
        /// start empty rather than null because the comparer's GetHashCode calls GetHashCode on
        /// them, which throws on null. DeductionType is not assigned here, so the backing field
        /// starts at 0 and the first-assignment flag stays false.
        /// </summary>
        public LineItemDeductionDataViewModel()
        {
            this.Id = Guid.NewGuid();
            this.TicketItemId = Guid.Empty;
            this.DeductDescriptionDisplay = string.Empty;
            this.DeductWeightDescription = string.Empty;
            this.DeductWeight = 0;
            this.DeductDollarAmountDescription = string.Empty;
            this.DeductDollarAmount = 0;
            this.DeductDollarAmountInAssignedCurrency = 0;
            this.DeductionVisibility = Visibility.Visible;
            this.PercentageAmount = 0;
            this.TicketItemDeductionStatus = 0;
            IsEdited = false;
            
            this.DeductionTypeList = new List<EnumsForBinding<DeductionType>>();

            // Running the command from the view goes through RemoveItemRequest. Its caption is
            // read from the text options under the Remove name.
            this.RemoveItemRequestCommand =
                new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, (a, o) => this.RemoveItemRequest());
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, so this overload runs
        /// only when an argument is written, and a null argument leaves the instance just like the
        /// parameterless one.
        /// </summary>
        public LineItemDeductionDataViewModel(TicketItemDeductionScaleViewModel parent = null) : this()
        {
            if (parent == null)
            {
                return;
            }

            _parent = parent;
        }

        public bool ChangeTypeEnabled
        {
            get { return _changeTypeEnabled; }

            set
            {
                // Returning on an equal value keeps NotifyChanged from firing when nothing
                // changed. The same guard appears in every notifying setter of this class.
                if (_changeTypeEnabled == value)
                {
                    return;
                }

                _changeTypeEnabled = value;
                this.NotifyChanged("ChangeTypeEnabled");
            }
        }

        public Guid? CurrencyId
        {
            get { return this._currencyId; }

            set
            {
                // Guid? equality treats two nulls as equal, so setting null when already null
                // raises no notification.
                if (_currencyId == value)
                {
                    return;
                }

                _currencyId = value;
                this.NotifyChanged("CurrencyId");
            }
        }

        public string DeductDescriptionDisplay
        {
            get { return this._deductDescriptionDisplay; }

            set
            {
                if (_deductDescriptionDisplay == value)
                {
                    return;
                }

                _deductDescriptionDisplay = value;
                this.NotifyChanged("DeductDescriptionDisplay");
            }
        }

        public decimal DeductDollarAmount
        {
            get { return this._deductDollarAmount; }

            set
            {
                if (_deductDollarAmount == value)
                {
                    return;
                }

                _deductDollarAmount = value;
                this.NotifyChanged("DeductDollarAmount");
            }
        }

        public string DeductDollarAmountDescription
        {
            get { return this._deductDollarAmountDescription; }

            set
            {
                if (_deductDollarAmountDescription == value)
                {
                    return;
                }

                _deductDollarAmountDescription = value;
                NotifyChanged("DeductDollarAmountDescription");
            }
        }

        public decimal DeductDollarAmountInAssignedCurrency
        {
            get { return this._deductDollarAmountInAssignedCurrency; }

            set
            {
                if (_deductDollarAmountInAssignedCurrency == value)
                {
                    return;
                }

                _deductDollarAmountInAssignedCurrency = value;
                this.NotifyChanged("DeductDollarAmountInAssignedCurrency");
            }
        }

        /// <summary>
        /// Numeric type code. 0 fills the weight fields, 1 fills the dollar fields, and 2 works out
        /// a weight from a percent. Any other value is stored and notified, but no field is
        /// rebuilt.
        /// </summary>
        public int DeductionType
        {
            get { return this._deductionType; }

            set
            {
                if (_deductionType == value)
                {
                    // Setting the current value still marks the type initialized, so the next real
                    // change recomputes the amounts.
                    _deductionTypeInitialized = true;
                    return;
                }

                _deductionType = value;
                this.NotifyChanged("DeductionType");
                // The first change of type stops after notifying. For example, assigning 1 to a
                // fresh instance stores 1 and keeps whatever amounts were already set.
                if (!_deductionTypeInitialized)
                {
                    _deductionTypeInitialized = true;
                    return;
                }
                decimal amount;
                // The amount stays 0 when there is no parent or the parent's Amount text does not
                // parse, because decimal.TryParse writes 0 to its out value on failure. Parsing
                // follows the current culture, so "12.5" gives 12.5 and "abc" gives 0.
                amount = default(decimal);
                if(this._parent != null)
                {
                    decimal.TryParse(_parent.Amount, out amount);
                }

                switch (value)
                {
                    // Weight deduction. The parsed amount becomes the weight and both dollar
                    // fields go to 0. For example, an Amount of "40" gives DeductWeight 40 and
                    // DeductValueDisplay 40.
                    case 0:
                        this.DeductWeight = amount;
                        this.DeductDollarAmount = 0;
                        this.DeductDollarAmountInAssignedCurrency = 0;
                        // The label comes from the parent's selected option, so SelectedOption
                        // must be set whenever a parent is present.
                        this.DeductWeightDescription = _parent == null ? "" : _parent.SelectedOption.Name;
                        this.DeductDollarAmountDescription = "";
                        // Display values are read after the assignments above, so they show the
                        // new weight and label, not the old ones.
                        this.DeductValueDisplay = this.DeductWeight;
                        this.DeductDescriptionDisplay = this.DeductWeightDescription;
                        break;
                    // Dollar deduction. The same parsed amount goes into both the base and the
                    // assigned-currency fields with no conversion here, and the weight is cleared.
                    // Cases 0 and 1 do not touch PercentageAmount.
                    case 1:
                        this.DeductDollarAmount = amount;
                        this.DeductDollarAmountInAssignedCurrency = amount;
                        this.DeductWeight = 0;
                        this.DeductDollarAmountDescription = _parent == null ? "" : _parent.SelectedOption.Name;
                        this.DeductWeightDescription = "";
                        this.DeductValueDisplay = this.DeductDollarAmount;
                        this.DeductDescriptionDisplay = this.DeductDollarAmountDescription;
                        break;
                    // Percent deduction. With no parent, the weight, the percent and the display
                    // all come out 0.
                    case 2:
                        // The percent as entered is turned into a fraction and then into a whole
                        // weight. Example: 12.5 becomes 0.125, and on a pre-deduction net of 1000
                        // that gives 125.
                        this.DeductWeight = _parent == null
                            ? 0
                            : Math.Round(
                                _parent.TicketItem.PreDeductionNetWeight * (amount / 100),
                                0, MidpointRounding.AwayFromZero);
                        this.DeductDollarAmount = 0;
                        this.DeductDollarAmountInAssignedCurrency = 0;
                        // The whole-number percent is kept apart from the weight. It rounds half
                        // away from zero, so 12.5 is stored as 13, while the weight above was
                        // worked from 12.5%.
                        this.PercentageAmount = _parent == null
                            ? 0
                            : (int) Math.Round(amount, 0, MidpointRounding.AwayFromZero);
                        this.DeductWeightDescription = _parent == null ? "" : _parent.SelectedOption.Name + " (Percent)";
                        this.DeductDollarAmountDescription = "";
                        // The display shows the percent as entered, 12.5 in the example above, not
                        // the derived weight 125 or the rounded 13.
                        this.DeductValueDisplay = amount;
                        // Only the stored weight description carries the " (Percent)" suffix. The
                        // shown label is the bare option name.
                        this.DeductDescriptionDisplay = _parent == null ? "" : _parent.SelectedOption.Name;
                        break;
                }
            }
        }

        /// <summary>
        /// Starts as an empty list. The setter compares references, so only assigning a different
        /// list notifies. Adding to or removing from the same list does not pass through here.
        /// </summary>
        public List<EnumsForBinding<DeductionType>> DeductionTypeList
        {
            get { return this._deductionTypeList; }

            set
            {
                if (_deductionTypeList == value)
                {
                    return;
                }

                _deductionTypeList = value;
                this.NotifyChanged("DeductionTypeList");
            }
        }

        /// <summary>
        /// Starts as Visible.
        /// </summary>
        public Visibility DeductionVisibility
        {
            get { return this._deductionVisibility; }

            set
            {
                if (_deductionVisibility == value)
                {
                    return;
                }

                _deductionVisibility = value;
                this.NotifyChanged("DeductionVisibility");
            }
        }

        /// <summary>
        /// What the view shows as the amount. It holds the weight for type 0, the dollar amount for
        /// type 1 and the entered percent for type 2.
        /// </summary>
        public decimal DeductValueDisplay
        {
            get { return this._deductValueDisplay; }

            set
            {
                if (_deductValueDisplay == value)
                {
                    return;
                }

                _deductValueDisplay = value;
                this.NotifyChanged("DeductValueDisplay");
            }
        }

        public decimal DeductWeight
        {
            get { return this._deductWeight; }

            set
            {
                if (_deductWeight == value)
                {
                    return;
                }

                _deductWeight = value;
                this.NotifyChanged("DeductWeight");
            }
        }

        public string DeductWeightDescription
        {
            get { return this._deductWeightDescription; }

            set
            {
                if (_deductWeightDescription == value)
                {
                    return;
                }

                _deductWeightDescription = value;
                NotifyChanged("DeductWeightDescription");
            }
        }

        /// <summary>
        /// Set to a new Guid in the constructor. It is the key passed in RemoveListItemArgs and one
        /// of the members the deduction comparer checks. Assigning it raises no notification.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Auto-property with no notification, and the constructor leaves it false.
        /// </summary>
        public bool IsMapping { get; set; }

        public int PercentageAmount
        {
            get { return this._percentageAmount; }

            set
            {
                if (_percentageAmount == value)
                {
                    return;
                }

                _percentageAmount = value;
                this.NotifyChanged("PercentageAmount");
            }
        }

        public ViewAction RemoveItemRequestCommand { get; set; }

        /// <summary>
        /// Stored in _itemDeductionStatus and starts at 0.
        /// </summary>
        public int TicketItemDeductionStatus
        {
            get { return this._itemDeductionStatus; }

            set
            {
                if (_itemDeductionStatus == value)
                {
                    return;
                }

                _itemDeductionStatus = value;
                this.NotifyChanged("TicketItemDeductionStatus");
            }
        }

        public Guid TicketItemId
        {
            get { return this._ticketItemId; }

            set
            {
                if (_ticketItemId == value)
                {
                    return;
                }

                _ticketItemId = value;
                this.NotifyChanged("TicketItemId");
            }
        }

        /// <summary>
        /// Passes this instance and its Id, so the handler can find the entry to drop by Id.
        /// </summary>
        public void RemoveItemRequest()
        {
            if (this.OnRemoveItemRequest != null)
            {
                this.OnRemoveItemRequest(this, new RemoveListItemArgs() { Id = this.Id });
            }
        }
    }
    
    /// <summary>
    /// Represents a tax charge on an item
    /// </summary>
    public class TicketItemTaxViewModel : ViewModelLite
    {
        /// <summary>
        /// Both amount fields are rounded to two places whenever they are set.
        /// </summary>
        private Guid _currencyId;
        private decimal _taxAmount;
        private decimal _taxAmountInAssignedCurrency;

        /// <summary>
        /// DateApplied takes the local clock time at construction. Each instance also gets a new
        /// Id.
        /// </summary>
        public TicketItemTaxViewModel()
        {
            this.Id = Guid.NewGuid();
            this.TicketItemId = Guid.Empty;
            this.SalesTaxId = Guid.Empty;
            this.TaxName = string.Empty;
            this.TaxPercent = 0;
            this.DateApplied = DateTime.Now;
            this.TaxAmount = 0;
            this.CustomerRateOverride = false;
            this.TaxCode = string.Empty;
            this.TaxAmountInAssignedCurrency = 0;
        }

        /// <summary>
        /// Rounds to cents half away from zero, so 2.345 is stored as 2.35 and -2.345 as -2.35.
        /// This setter raises no change notification. Only TaxAmountInAssignedCurrency and
        /// CurrencyId notify in this class.
        /// </summary>
        public decimal TaxAmount
        {
            get { return this._taxAmount; }

            set
            {
                _taxAmount = Math.Round(value, 2, MidpointRounding.AwayFromZero);
            }
        }

        public decimal TaxAmountInAssignedCurrency
        {
            get { return this._taxAmountInAssignedCurrency; }

            set
            {
                // Same rounding as TaxAmount. There is no equality guard, so it notifies on every
                // assignment, even an unchanged value.
                _taxAmountInAssignedCurrency = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                this.NotifyChanged("TaxAmountInAssignedCurrency");
            }
        }

        public Guid CurrencyId
        {
            get { return this._currencyId; }

            set
            {
                // Notifies on every assignment, including one with the same value.
                _currencyId = value;
                this.NotifyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// These auto-properties raise no notification when changed.
        /// </summary>
        public bool CustomerRateOverride { get; set; }

        public DateTime DateApplied { get; set; }

        public Guid Id { get; set; }

        public Guid SalesTaxId { get; set; }

        public string TaxCode { get; set; }

        public string TaxName { get; set; }

        public decimal TaxPercent { get; set; }

        public Guid TicketItemId { get; set; }
    }
    
    /// <summary>
    /// Decides whether two deduction view models hold the same saved values. It checks eleven
    /// members: Id, TicketItemId, both descriptions, weight, both dollar amounts, status, type,
    /// percent and currency. Display text, visibility and the edit flags are not checked.
    /// </summary>
    public class LineItemDeductionComparer : IEqualityComparer<LineItemDeductionDataViewModel>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        /// <param name="x">The first of the LineItemDeductionDataViewModel objects to compare.</param><param name="y">The second of the LineItemDeductionDataViewModel objects to compare.</param>
        public bool Equals(LineItemDeductionDataViewModel x, LineItemDeductionDataViewModel y)
        {
            // Same reference, including two nulls, counts as equal.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // Exactly one null counts as unequal.
            if (x == null || y == null)
            {
                return false;
            }

            // Strings compare ordinally and case-sensitively. Decimals compare by value, so 1.0
            // equals 1.00. Two null CurrencyId values are equal.
            return x.Id == y.Id
                   && x.TicketItemId == y.TicketItemId
                   && x.DeductWeightDescription == y.DeductWeightDescription
                   && x.DeductWeight == y.DeductWeight
                   && x.DeductDollarAmountDescription == y.DeductDollarAmountDescription
                   && x.DeductDollarAmount == y.DeductDollarAmount
                   && x.DeductDollarAmountInAssignedCurrency == y.DeductDollarAmountInAssignedCurrency
                   && x.TicketItemDeductionStatus == y.TicketItemDeductionStatus
                   && x.DeductionType == y.DeductionType
                   && x.PercentageAmount == y.PercentageAmount
                   && x.CurrencyId == y.CurrencyId;
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <returns>
        /// A hash code for the specified object.
        /// </returns>
        /// <param name="obj">The LineItemDeductionDataViewModel for which a hash code is to be returned.</param>
        public int GetHashCode(LineItemDeductionDataViewModel obj)
        {
            // Null hashes to 0, matching Equals, where two nulls are equal.
            if (obj == null)
            {
                return 0;
            }

            // Hashes the same eleven members Equals checks, so equal objects get equal hashes.
            // Both descriptions must be non-null, or their GetHashCode calls throw
            // NullReferenceException. The result changes whenever these mutable properties change,
            // so an instance changed while held in a hashed set or dictionary that uses this
            // comparer is no longer found there.
            int hashId = obj.Id.GetHashCode();
            int hashTicketItemId = obj.TicketItemId.GetHashCode();
            int hashDeductWeightDescription = obj.DeductWeightDescription.GetHashCode();
            int hashDeductWeight = obj.DeductWeight.GetHashCode();
            int hashDeductDollarAmount = obj.DeductDollarAmount.GetHashCode();
            int hashDeductDollarAmountInAssignedCurrency = obj.DeductDollarAmountInAssignedCurrency.GetHashCode();
            int hashPercentageAmount = obj.PercentageAmount.GetHashCode();
            int hashDeductDollarAmountDescription = obj.DeductDollarAmountDescription.GetHashCode();
            int hashTicketItemDeductionStatus = obj.TicketItemDeductionStatus.GetHashCode();
            int hashDeductionType = obj.DeductionType.GetHashCode();
            int hashCurrencyId = obj.CurrencyId.GetHashCode();
            
            // XOR ignores order, and members with equal hashes cancel. For example, an int hashes
            // to its own value, so DeductionType 2 and PercentageAmount 2 XOR to 0 and add nothing
            // to the result.
            return hashId
                   ^ hashTicketItemId
                   ^ hashDeductWeightDescription
                   ^ hashDeductWeight
                   ^ hashDeductDollarAmount
                   ^ hashDeductDollarAmountInAssignedCurrency
                   ^ hashPercentageAmount
                   ^ hashDeductDollarAmountDescription
                   ^ hashTicketItemDeductionStatus
                   ^ hashDeductionType
                   ^ hashCurrencyId;
        }

        /// <summary>
        /// Another name for Equals that gives the same answer.
        /// </summary>
        public bool IsEqual(LineItemDeductionDataViewModel x, LineItemDeductionDataViewModel y)
        {
            return this.Equals(x, y);
        }
    }
    
    /// <summary>
    /// The same eleven-member comparison, applied to the service contract form of a deduction.
    /// LineItemInformationComparer calls it for each pair of deductions matched by position.
    /// </summary>
    public class LineItemDeductionInfoComparer : IEqualityComparer<LineItemDeductionInformation>
    {
        public bool Equals(LineItemDeductionInformation x, LineItemDeductionInformation y)
        {
            // Same reference, including two nulls, is equal. Exactly one null is not.
            if (ReferenceEquals(x, y))
                return true;

            if (x == null || y == null)
                return false;

            return x.Id == y.Id
                   && x.TicketItemId == y.TicketItemId
                   && x.DeductWeightDescription == y.DeductWeightDescription
                   && x.DeductWeight == y.DeductWeight
                   && x.DeductDollarAmountDescription == y.DeductDollarAmountDescription
                   && x.DeductDollarAmount == y.DeductDollarAmount
                   && x.DeductDollarAmountInAssignedCurrency == y.DeductDollarAmountInAssignedCurrency
                   && x.TicketItemDeductionStatus == y.TicketItemDeductionStatus
                   && x.DeductionType == y.DeductionType
                   && x.PercentageAmount == y.PercentageAmount
                   && x.CurrencyId == y.CurrencyId;
        }

        /// <summary>
        /// Requires non-null descriptions, as in the view-model comparer. XOR makes the different
        /// member order give the same result.
        /// </summary>
        public int GetHashCode(LineItemDeductionInformation obj)
        {
            if (obj == null)
                return 0;

            int hashId = obj.Id.GetHashCode();
            int hashTicketItemId = obj.TicketItemId.GetHashCode();
            int hashDeductWeightDescription = obj.DeductWeightDescription.GetHashCode();
            int hashDeductWeight = obj.DeductWeight.GetHashCode();
            int hashDeductDollarAmount = obj.DeductDollarAmount.GetHashCode();
            int hashPercentageAmount = obj.PercentageAmount.GetHashCode();
            int hashDeductDollarAmountDescription = obj.DeductDollarAmountDescription.GetHashCode();
            int hashTicketItemDeductionStatus = obj.TicketItemDeductionStatus.GetHashCode();
            int hashDeductionType = obj.DeductionType.GetHashCode();
            int hashDeductDollarAmountInAssignedCurrency = obj.DeductDollarAmountInAssignedCurrency.GetHashCode();
            int hashCurrencyId = obj.CurrencyId.GetHashCode();

            return hashId
                   ^ hashTicketItemId
                   ^ hashDeductWeightDescription
                   ^ hashDeductWeight
                   ^ hashDeductDollarAmount
                   ^ hashPercentageAmount
                   ^ hashDeductDollarAmountDescription
                   ^ hashTicketItemDeductionStatus
                   ^ hashDeductionType
                   ^ hashDeductDollarAmountInAssignedCurrency
                   ^ hashCurrencyId;
        }

        public bool IsEqual(LineItemDeductionInformation x, LineItemDeductionInformation y)
        {
            // This call resolves to the typed Equals above rather than the static object.Equals,
            // because its parameter types match exactly.
            return Equals(x, y);
        }
    }

    /// <summary>
    /// Compares two service line items by their scalar members and then by their deduction and tax
    /// lists. It builds one nested comparer for each list entry it checks.
    /// </summary>
    public class LineItemInformationComparer : IEqualityComparer<LineItemInformation>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        /// <param name="x">The first of the LineItemInformation objects to compare.</param><param name="y">The second of the LineItemInformation objects to compare.</param>
        public bool Equals(LineItemInformation x, LineItemInformation y)
        {
            // Same reference, including two nulls, is equal. Exactly one null is not.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Deductions and taxes are matched by position: the item at index i in x is compared
            // with index i in y. The deduction lists must be the same length. An empty tax list on
            // x passes without looking at y; y's tax list must be at least as long as x's, or
            // indexing it throws.
            return (
                x.Id == y.Id
                && x.Commodity.Id == y.Commodity.Id
                && x.Price == y.Price
                && x.PriceInAssignedCurrency == y.PriceInAssignedCurrency
                && x.GrossWeight == y.GrossWeight
                && x.TareWeight == y.TareWeight
                && x.ExtendedAmount == y.ExtendedAmount
                && x.ExtendedAmountInAssignedCurrency == y.ExtendedAmountInAssignedCurrency
                && x.PrintDescription == y.PrintDescription
                && x.UnitOfMeasure == y.UnitOfMeasure
                && x.ScaleUsed == y.ScaleUsed
                && x.ScaleUnit == y.ScaleUnit
                && x.Sequence == y.Sequence
                && x.TicketItemStatus == y.TicketItemStatus
                && x.ScaleGrossWeight == y.ScaleGrossWeight
                && x.ScaleTareWeight == y.ScaleTareWeight
                && x.NetWeight == y.NetWeight
                && x.LineItemDeduction.Count == y.LineItemDeduction.Count
                && x.LineItemDeduction.TrueForAll(itm =>
                {
                    // IndexOf finds the first element equal to itm under the element type's
                    // default equality. If two entries count as equal that way, both are paired
                    // with the first one's partner. For example, with x holding [a, b] and y
                    // holding [c, d], the pairs are a with c and b with d.
                    LineItemDeductionInformation other = y.LineItemDeduction[x.LineItemDeduction.IndexOf(itm)];
                    LineItemDeductionInfoComparer comparer = new LineItemDeductionInfoComparer();
                    return comparer.IsEqual(itm, other);
                })
                && x.LineItemTax.TrueForAll(itm =>
                {
                    TicketItemTaxInformation other = y.LineItemTax[x.LineItemTax.IndexOf(itm)];
                    LineItemTaxInformationComparer comparer = new LineItemTaxInformationComparer();
                    return comparer.IsEqual(itm, other);
                })
                && x.Quantity == y.Quantity
                && x.CurrencyId == y.CurrencyId
            );
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <returns>
        /// A hash code for the specified object.
        /// </returns>
        /// <param name="obj">The LineItemInformation for which a hash code is to be returned.</param>
        public int GetHashCode(LineItemInformation obj)
        {
            // Commodity must be non-null on both sides for Equals and here, since its Id is read
            // directly.
            if (obj == null)
            {
                return 0;
            }

            // Hashes eighteen scalar members. ExtendedAmount and the deduction and tax lists are
            // left out. Equals still checks them, and a hash built on fewer members still gives
            // equal objects equal hashes.
            int hashId = obj.Id.GetHashCode();
            int hashCommodityId = obj.Commodity.Id.GetHashCode();
            int hashPrice = obj.Price.GetHashCode();
            int hashGrossWeight = obj.GrossWeight.GetHashCode();
            int hashTareWeight = obj.TareWeight.GetHashCode();
            // Any reference-typed member hashed here must be non-null, or the call throws.
            int hashPrintDescription = obj.PrintDescription.GetHashCode();
            int hashUnitOfMeasure = obj.UnitOfMeasure.GetHashCode();
            int hashScaleUsed = obj.ScaleUsed.GetHashCode();
            int hashScaleUnit = obj.ScaleUnit.GetHashCode();
            int hashSequence = obj.Sequence.GetHashCode();
            int hashTicketItemStatus = obj.TicketItemStatus.GetHashCode();
            int hashScaleGrossWeight = obj.ScaleGrossWeight.GetHashCode();
            int hashScaleTareWeight = obj.ScaleTareWeight.GetHashCode();
            int hashNetWeight = obj.NetWeight.GetHashCode();
            int hashQuantity = obj.Quantity.GetHashCode();
            int hashPriceInAssignedCurrency = obj.PriceInAssignedCurrency.GetHashCode();
            int hashExtendedAmountInAssignedCurrency = obj.ExtendedAmountInAssignedCurrency.GetHashCode();
            int hashCurrencyId = obj.CurrencyId.GetHashCode();

            return hashId
                ^ hashCommodityId
                ^ hashPrice
                ^ hashGrossWeight
                ^ hashTareWeight
                ^ hashPrintDescription
                ^ hashUnitOfMeasure
                ^ hashScaleUsed
                ^ hashScaleUnit
                ^ hashSequence
                ^ hashTicketItemStatus
                ^ hashScaleGrossWeight
                ^ hashScaleTareWeight
                ^ hashNetWeight
                ^ hashQuantity
                ^ hashPriceInAssignedCurrency
                ^ hashExtendedAmountInAssignedCurrency
                ^ hashCurrencyId;
        }

        /// <summary>
        /// Another name for Equals. The ticket comparer calls it for each pair of lines.
        /// </summary>
        public bool IsEqual(LineItemInformation x, LineItemInformation y)
        {
            return Equals(x, y);
        }
    }

    /// <summary>
    /// Compares a tax charge on seven members: Id, TicketItemId, SalesTaxId, percent, both amounts
    /// and currency. Other members of the type do not affect equality or the hash.
    /// </summary>
    public class LineItemTaxInformationComparer : IEqualityComparer<TicketItemTaxInformation>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        /// <param name="x">The first of the TicketItemTaxInformation objects to compare.</param><param name="y">The second of the TicketItemTaxInformation objects to compare.</param>
        public bool Equals(TicketItemTaxInformation x, TicketItemTaxInformation y)
        {
            // Same reference, including two nulls, is equal. Exactly one null is not.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Amounts compare exactly, with no rounding in this method.
            return x.Id == y.Id
                   && x.TicketItemId == y.TicketItemId
                   && x.SalesTaxId == y.SalesTaxId
                   && x.TaxPercent == y.TaxPercent
                   && x.TaxAmount == y.TaxAmount
                   && x.TaxAmountInAssignedCurrency == y.TaxAmountInAssignedCurrency
                   && x.CurrencyId == y.CurrencyId;
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <returns>
        /// A hash code for the specified object.
        /// </returns>
        /// <param name="obj">The TicketItemTaxInformation for which a hash code is to be returned.</param>
        public int GetHashCode(TicketItemTaxInformation obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Hashes the same seven members Equals checks, combined with XOR.
            int hashId = obj.Id.GetHashCode();
            int hashTicketItemId = obj.TicketItemId.GetHashCode();
            int hashSalesTaxId = obj.SalesTaxId.GetHashCode();
            int hashTaxPercent = obj.TaxPercent.GetHashCode();
            int hashTaxAmount = obj.TaxAmount.GetHashCode();
            int hashTaxAmountInAssignedCurrency = obj.TaxAmountInAssignedCurrency.GetHashCode();

            int hashCurrencyId = obj.CurrencyId.GetHashCode();


            return hashId
                   ^ hashTicketItemId
                   ^ hashSalesTaxId
                   ^ hashTaxPercent
                   ^ hashTaxAmount
                   ^ hashTaxAmountInAssignedCurrency
                   ^ hashCurrencyId;
        }

        /// <summary>
        /// Another name for Equals. LineItemInformationComparer calls it for each pair of taxes.
        /// </summary>
        public bool IsEqual(TicketItemTaxInformation x, TicketItemTaxInformation y)
        {
            return this.Equals(x, y);
        }
    }

    /// <summary>
    /// Compares two tickets on their header members and then line by line. Its hash uses only the
    /// ticket Id.
    /// </summary>
    public class TicketInformationComparer : IEqualityComparer<TicketInformation>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        /// <param name="x">The first of the TicketInformation objects to compare.</param><param name="y">The second of the TicketInformation objects to compare.</param>
        public bool Equals(TicketInformation x, TicketInformation y)
        {
            // Same reference, including two nulls, is equal. Exactly one null is not.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Each check returns false at the first mismatch. Their order affects only how soon a
            // difference is found, never the result.
            if (x.Id != y.Id) return false;
            if (x.CustomerId != y.CustomerId) return false;
            if (x.YardId != y.YardId) return false;
            if (x.PayToId != y.PayToId) return false;
            if (x.CarrierId != y.CarrierId) return false;
            if (x.VehicleMakeId != y.VehicleMakeId) return false;
            if (x.VehicleModelId != y.VehicleModelId) return false;
            if (x.VehicleColorId != y.VehicleColorId) return false;
            if (x.VehicleBodyId != y.VehicleBodyId) return false;
            if (x.TrailerMakeId != y.TrailerMakeId) return false;
            if (x.TrailerModelId != y.TrailerModelId) return false;
            if (x.TrailerBodyId != y.TrailerBodyId) return false;
            if (x.FirstName != y.FirstName) return false;
            if (x.LastName != y.LastName) return false;
            if (x.Description != y.Description) return false;
            if (x.ReceiptNumber != y.ReceiptNumber) return false;
            if (x.TicketNumber != y.TicketNumber) return false;
            if (x.TicketStatus != y.TicketStatus) return false;
            if (x.DateCreated != y.DateCreated) return false;
            if (x.IdNumber != y.IdNumber) return false;
            if (x.FreightCost != y.FreightCost) return false;
            if (x.PayToNote != y.PayToNote) return false;
            if (x.IdState != y.IdState) return false;
            if (x.Source != y.Source) return false;
            if (x.TransportUdlvId != y.TransportUdlvId) return false;
            if (x.VehicleMake != y.VehicleMake) return false;
            if (x.VehicleColor != y.VehicleColor) return false;
            if (x.VehicleBody != y.VehicleBody) return false;
            if (x.VehiclePlate != y.VehiclePlate) return false;
            if (x.VehicleState != y.VehicleState) return false;
            if (x.VehicleModel != y.VehicleModel) return false;
            if (x.VehicleYear != y.VehicleYear) return false;
            if (x.TrailerModel != y.TrailerModel) return false;
            if (x.TrailerMake != y.TrailerMake) return false;
            if (x.TrailerBody != y.TrailerBody) return false;
            if (x.TrailerPlate != y.TrailerPlate) return false;
            if (x.TrailerState != y.TrailerState) return false;
            if (x.CustomerNote != y.CustomerNote) return false;
            if (x.CameraName != y.CameraName) return false;
            if (x.Passengers != y.Passengers) return false;
            if (x.NumberOfCars != y.NumberOfCars) return false;
            if (x.Tires != y.Tires) return false;
            if (x.CustomerNumber != y.CustomerNumber) return false;
            if (x.Container != y.Container) return false;
            if (x.PurchaseOrderNumber != y.PurchaseOrderNumber) return false;
            if (x.Contract != y.Contract) return false;
            if (x.LegalOwner != y.LegalOwner) return false;
            if (x.PrintPrices != y.PrintPrices) return false;
            if (x.PayToNotes != y.PayToNotes) return false;
            if (x.CarrierNotes != y.CarrierNotes) return false;
            if (x.TruckGrossWeight != y.TruckGrossWeight) return false;
            if (x.TruckTareWeight != y.TruckTareWeight) return false;
            if (x.UsePercent != y.UsePercent) return false;
            if (x.DateCreated != y.DateCreated) return false;
            if (x.DateClosed != y.DateClosed) return false;
            if (x.GrossWeightManual != y.GrossWeightManual) return false;
            if (x.TareWeightManual != y.TareWeightManual) return false;
            if (x.TruckScaleUsedId != y.TruckScaleUsedId) return false;
            if (x.TruckScaleUsed != y.TruckScaleUsed) return false;
            if (x.TruckScaleGrossWeight != y.TruckScaleGrossWeight) return false;
            if (x.TruckScaleTareWeight != y.TruckScaleTareWeight) return false;
            if (x.HomeMenuId != y.HomeMenuId) return false;
            if (x.VoidedByUserId != y.VoidedByUserId) return false;
            if (x.VoidReason != y.VoidReason) return false;
            if ((x.VoidedDate != y.VoidedDate)) return false;

            if (x.AwardBalance != y.AwardBalance) return false;
            if (x.AwardLevel != y.AwardLevel) return false;
            // Line items are matched by position, as in the line comparer. x and y must hold the
            // same number of lines.
            return x.LineItems.Count == y.LineItems.Count && x.LineItems.TrueForAll(itm =>
            {
                // The count check runs first through &&, so every index here exists in
                // y.LineItems. Two tickets that both have no lines pass this part.
                LineItemInformation other = y.LineItems[x.LineItems.IndexOf(itm)];
                LineItemInformationComparer comparer = new LineItemInformationComparer();
                return comparer.IsEqual(itm, other);
            });
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <returns>
        /// A hash code for the specified object.
        /// </returns>
        /// <param name="obj">The TicketInformation for which a hash code is to be returned.</param>
        public int GetHashCode(TicketInformation obj)
        {
            // Hashes only the Id. Tickets that Equals calls equal share an Id and so share a hash,
            // and the lines are never walked. Tickets with the same Id but other differences land
            // in the same bucket and are told apart by Equals.
            if (obj == null)
            {
                return 0;
            }

            return obj.Id.GetHashCode();
        }

        /// <summary>
        /// Another name for Equals that gives the same answer.
        /// </summary>
        public bool IsEqual(TicketInformation x, TicketInformation y)
        {
            return this.Equals(x, y);
        }
    }
}
