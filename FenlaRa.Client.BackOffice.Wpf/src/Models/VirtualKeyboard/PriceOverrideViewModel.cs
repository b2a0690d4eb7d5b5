/*
 * A price-entry dialog model. The user types a price through key presses, or takes one from a
 * price list row, a quote, the price history or another commodity's scale price, then confirms it
 * against a per-pound ceiling. Loading runs as a queue of two asynchronous steps, unit list first
 * and pricing data second, because the pricing step looks up units in CommodityUnitList.
 * PriceDisplay holds the visible text, and its setter parses that text into Price. When
 * ComputerSettings.IsInputEnteredFromRightToLeft is set, input is formatted through the shared
 * RightToLeftTextInput unless BypassRightToLeftText has been turned on by a backspace.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.LookUp;
using FenlaRa.Client.BackOffice.Wpf.Models.Quote;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    /// <summary>
    /// View model behind the price override dialog. Callers read Price, SelectedCommodityUnit,
    /// ThisItemOnly/AllLikeItems and IsCancel after the view closes.
    /// </summary>
    public class PriceOverrideViewModel : ViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Pending load steps, run one at a time by Next. A step that works asynchronously must
        /// call Next from its completion callback to start the following step.
        /// </summary>
        private ConcurrentQueue<Action> _loadActions;
        /// <summary>
        /// Price ceiling per pound, taken from the pricing response. Zero means CheckMaxPrice
        /// applies no limit.
        /// </summary>
        private decimal _maxPriceInLb;
        /// <summary>
        /// Kept as the inverse of _thisItemOnly by both the ThisItemOnly and AllLikeItems setters.
        /// </summary>
        private bool _allLikeItems;

        public bool IsKeyboardButtonVisible { get; set; }

        /// <summary>
        /// Runs at most one queued step per call and does nothing when the queue is missing or
        /// empty. LoadComboList calls it on completion, which is what starts LoadData.
        /// </summary>
        private void Next()
        {
            if (_loadActions == null || _loadActions.Count <= 0) return;

            Action action;
            if (_loadActions.TryDequeue(out action))
                action.Invoke();
        }

        private void InitializeLoad()
        {
            // Units are queued before pricing data because SetDefaultUnitOfMeasure matches against
            // CommodityUnitList, which must already be filled.
            _loadActions = new ConcurrentQueue<Action>();
            _loadActions.Enqueue(LoadComboList);
            _loadActions.Enqueue(LoadData);
            Next();
        }

        #region Pricing Data
        private string _priceDisplay;
        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
        private UserDefinedComboListViewModel _selectedCommodityUnit;
        private ObservableCollection<PriceListDataViewModel> _priceCollection = new ObservableCollection<PriceListDataViewModel>();
        private PriceListDataViewModel _selectedPriceListItem = new PriceListDataViewModel();
        private bool _thisItemOnly;
        private QuoteCommodityDataModel _selectedQuoteCommodity;
        private bool _forInventory;

        /// <summary>
        /// Initializes a new instance of the <see cref="PriceOverrideViewModel" /> class.
        /// </summary>
        public PriceOverrideViewModel()
        {
            IsKeyboardButtonVisible = false;
            // The first accepted key press replaces the preloaded price instead of appending to
            // it; see ClearText.
            ClearTextBeforeEntry = true;
            BackSpaceCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BackSpace),
                                          false, a => RemoveChar());

            ClearCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Clear),
                                      false, a => ClearString());

            OkCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false,
                                   a => OkExecution());

            CancelCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel),
                                       false, a =>
                                       {
                                           IsCancel = true;
                                           Close();
                                       });

            // One formatter instance holds the right-to-left state, such as HasDecimalBeenPressed,
            // for the whole dialog. RemoveChar and ClearString reset parts of that state.
            RightToLeftTextInput = new Helpers.RightToLeftTextInput(ComputerSettings.PopUpPricingDecimal);
        }

        public Helpers.RightToLeftTextInput RightToLeftTextInput { get; set; }

        public bool BypassRightToLeftText { get; set; }
        public ViewAction NegativeCmd { get; set; }

        /// <summary>
        /// PriceLookupData is read at once for the title, so a null argument throws here. The
        /// asynchronous load starts before the remaining commands are built.
        /// </summary>
        public PriceOverrideViewModel(PriceLookupDataViewModel priceLookupDataViewModel, bool forInventory = false)
            : this()
        {
            ForInventory = forInventory;

            PriceLookupData = priceLookupDataViewModel;
            FormTitleDisplay = Helper.GetTextOptionsText(TextBindingName.Price) + " - " + PriceLookupData.CommodityName;
            ThisItemOnly = true;
            InitializeLoad();
            PriceAsCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PriceAs), false, a => PriceAs());
            QuotesCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Quotes), false,
                                       a => QuotesExecution());

            HistoryCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.History), false,
                                        a => GetHistory());

            // A caption-less command that toggles the sign of the current price.
            NegativeCmd =new ViewAction("", false,a => InversePrice());
            // Typed keys go through AppendKeyValue, which filters out anything that is not a digit
            // or a point.
            KeyDownCommand = new ViewActionLite(AppendKeyValue);
        }

        /// <summary>
        /// Acts only on the first key after ClearTextBeforeEntry was set. It resets the text to
        /// "0.00" in right-to-left mode and to empty otherwise, then clears the flag so later keys
        /// append.
        /// </summary>
        private void ClearText()
        {
            if (ClearTextBeforeEntry)
            {
                PriceDisplay = ComputerSettings.IsInputEnteredFromRightToLeft ? "0.00" : "";
                ClearTextBeforeEntry = false;
            }
        }

        /// <summary>
        /// Maps virtual keyboard values: "-" toggles the sign, "&lt;-" deletes a character, "clear"
        /// empties the entry, and anything else goes to AppendKeyValue. Every value is marked
        /// handled.
        /// </summary>
        private void KeyPressHandler(object sender, KeyboardArgs e)
        {
            switch (e.Value)
            {
                case "-":
                    InversePrice();
                    break;
                case "<-":
                    RemoveChar();
                    break;
                case "clear":
                    ClearString();
                    break;
                default:
                    AppendKeyValue(e.Value);
                    break;
            }
            e.IsHandled = true;
        }

        /// <summary>
        /// Text that does not parse is left unchanged. A positive value gets a leading minus
        /// through SetTextValue, so "12.50" becomes "-12.50". Zero or a negative value has every
        /// "-" stripped, so "-5.00" becomes "5.00" and "0" stays "0".
        /// </summary>
        private void InversePrice()
        {
            decimal current;
            if (!decimal.TryParse(PriceDisplay, out current))
                return;

            if (current > 0)
            {
                SetTextValue("-" + PriceDisplay);
                return;

            }
            PriceDisplay = PriceDisplay.Replace("-", "");
        }

        /// <summary>
        /// Every caller ends in the PriceDisplay setter, which updates Price. In right-to-left
        /// mode, unless bypassed, the value is first reformatted by RightToLeftTextInput.
        /// </summary>
        private void SetTextValue(string value)
        {
            if (ComputerSettings.IsInputEnteredFromRightToLeft && !BypassRightToLeftText)
            {
                var result = RightToLeftTextInput.GetFormatedValue(value);
                PriceDisplay = result;
                return;
            }
            PriceDisplay = value;
        }

        private void AppendKeyValue(object o)
        {
            // Runs before the key is checked, so the first key after loading clears the preset
            // price even if that key is then rejected.
            ClearText();

            var key = o as string;
            if (key == null)
                return;

            // The pattern has no anchors, so any key containing a digit or a period passes.
            if (!System.Text.RegularExpressions.Regex.IsMatch(key, "[0-9]|\\."))
                return;

            // Only one decimal point is allowed. Right-to-left mode tracks this with
            // HasDecimalBeenPressed, while left-to-right or bypassed entry checks the current
            // text.
            if (key.Equals("."))
            {
                if (ComputerSettings.IsInputEnteredFromRightToLeft)
                    if (RightToLeftTextInput.HasDecimalBeenPressed)
                        return;

                if (!ComputerSettings.IsInputEnteredFromRightToLeft || BypassRightToLeftText)
                    if (PriceDisplay.Contains("."))
                        return;
            }

            if (ComputerSettings.IsInputEnteredFromRightToLeft && !BypassRightToLeftText)
            {
                AppendRightToLeftInput(key);
                return;
            }

            AppendLeftToRightInput(key);
        }

        /// <summary>
        /// AppendValue builds the new text, and SetTextValue then formats it again, so PriceDisplay
        /// is assigned twice.
        /// </summary>
        private void AppendRightToLeftInput(string key)
        {
            PriceDisplay = RightToLeftTextInput.AppendValue(PriceDisplay, key);
            SetTextValue(PriceDisplay);
        }

        /// <summary>
        /// Plain concatenation, for example "12" then key "5" gives "125". SetTextValue stores it
        /// unchanged because this path runs only in left-to-right or bypassed mode.
        /// </summary>
        private void AppendLeftToRightInput(string key)
        {
            PriceDisplay += key;
            SetTextValue(PriceDisplay);
        }
        
        /// <summary>
        /// Opens the commodity picker. GetPriceAsViewClosed receives the chosen commodity when the
        /// view closes.
        /// </summary>
        private void PriceAs()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetPriceAsViewClosed;
            Controller.Action("Buy", "CommodityPicker", null, sinks);
        }

        private void GetPriceAsViewClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CommodityPickerViewModel;
            // A cancelled picker, or one without a commodity, leaves the current price untouched.
            if (model == null || model.IsCancel || model.CommodityDetails == null) return;

            // The scale price is converted into the ticket currency when a handler is present. It
            // is then written with the invariant culture, which matches the invariant parse in the
            // PriceDisplay setter.
            var rawResult = model.CommodityDetails.ScalePrice;
            Price = PriceLookupData.TicketCurrencyHandler == null
                        ? rawResult
                        : PriceLookupData.TicketCurrencyHandler.ConvertValueTo(rawResult);
            SetTextValue(Price.ToString(CultureInfo.InvariantCulture));
        }

        public bool ForInventory
        {
            get { return _forInventory; }
            set
            {
                _forInventory = value;
                // BuyVisibility is derived from this flag, so its binding must be told to refresh.
                NotifyChanged("BuyVisibility");
            }
        }

        public Visibility BuyVisibility
        {
            get
            {
                if (ForInventory)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public ViewAction GetKey { get; set; }
        public ViewAction BackSpaceCmd { get; set; }
        public ViewAction ClearCmd { get; set; }
        public ViewAction OkCmd { get; set; }
        public ViewAction CancelCmd { get; set; }
        public ViewAction KeyDownCmd { get; set; }
        public ViewAction QuotesCmd { get; set; }
        public ViewAction HistoryCmd { get; set; }
        public ViewAction PriceAsCmd { get; set; }
        public ViewAction PriceLostFocusCommand { get; set; }
        public ICommand KeyDownCommand { get; set; }
        public PriceLookupDataViewModel PriceLookupData { get; set; }
        public PriceLookupInventoryDataViewModel PriceLookupInventoryData { get; set; }

        public UserDefinedComboListViewModel SelectedCommodityUnit
        {
            get { return _selectedCommodityUnit; }
            set
            {
                _selectedCommodityUnit = value;
                NotifyChanged("SelectedCommodityUnit");
            }
        }

        /// <summary>
        /// Gets or sets the unit list combo box list of values.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }

        /// <summary>
        /// Gets or sets the price list combo box list of values.
        /// </summary>
        public ObservableCollection<PriceListDataViewModel> PriceCollection
        {
            get { return _priceCollection; }
            set { _priceCollection = value; }
        }

        /// <summary>
        /// Gets or sets the selected PriceListItem from the combo box.
        /// </summary>
        public PriceListDataViewModel SelectedPriceListItem
        {
            get { return _selectedPriceListItem; }
            set
            {
                // Reselecting the same row does nothing, so the price is not reset to the list
                // value when the user has edited it.
                if (_selectedPriceListItem == value)
                    return;

                _selectedPriceListItem = value;

                // A null value, such as a cleared combo box selection, stops here before ListName is read.
                if (value == null || string.IsNullOrEmpty(value.ListName))
                    return;

                // Choosing a row copies its price into the entry. The unit changes only if a
                // loaded unit has the row's UnitOfMeasureId; otherwise the current unit is kept.
                SetTextValue(_selectedPriceListItem.Price.ToString(CultureInfo.InvariantCulture));

                var unit = CommodityUnitList.FirstOrDefault(cu => cu.Id == value.UnitOfMeasureId);
                if (unit != null)
                    SelectedCommodityUnit = unit;
            }
        }

        public bool ClearTextBeforeEntry { get; set; }
        public string FormTitleDisplay { get; set; }

        public string PriceDisplay
        {
            get { return _priceDisplay; }
            set
            {
                // A lone point is stored as "0.", so it parses as zero and the next digits become
                // the fraction.
                if (value == ".")
                    value = "0.";
                _priceDisplay = value;

                if (!string.IsNullOrEmpty(_priceDisplay))
                {
                    // A bare sign, "-" or "-.", counts as zero so that starting a negative entry
                    // does not report an invalid number.
                    if (value == "-")
                        Price = 0;
                    else if (value == "-.")
                        Price = 0;
                    else
                    {
                        decimal res;
                        // The parse fails on text such as "1.2.3". The text is kept, Price keeps
                        // its last value, and the method returns before the quote check and the
                        // change notification.
                        if (!decimal.TryParse(_priceDisplay, NumberStyles.Number, CultureInfo.InvariantCulture, out res))
                        {
                            StatusMessageHelper.Show("Value is an invalid number.");
                            return;
                        }

                        Price = res;
                    }
                }
                else
                {
                    // Null or empty text means a price of zero.
                    Price = 0M;
                }

                // A chosen quote stays selected only while the entry matches it to two places. For
                // example, a quote of 3.456 rounds to 3.46, so typing "3.46" keeps it and "3.45"
                // drops it.
                if (SelectedQuoteCommodity != null && Math.Round(SelectedQuoteCommodity.Price, 2)
                    != Math.Round(Price, 2))
                {
                    SelectedQuoteCommodity = null;
                }

                NotifyChanged("PriceDisplay");
            }
        }

        /// <summary>
        /// No change notification. It is set by the PriceDisplay setter and directly by the loaders
        /// and the quote and price-as handlers.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// ThisItemOnly and AllLikeItems are two views of one choice. Each setter updates both
        /// fields but raises a notification only for its own name.
        /// </summary>
        public bool ThisItemOnly
        {
            get { return _thisItemOnly; }
            set
            {
                _thisItemOnly = value;
                _allLikeItems = !value;
                NotifyChanged("ThisItemOnly");
            }
        }

        public bool AllLikeItems
        {
            get { return _allLikeItems; }
            set
            {
                _allLikeItems = value;
                _thisItemOnly = !value;
                NotifyChanged("AllLikeItems");
            }
        }

        public QuoteCommodityDataModel SelectedQuoteCommodity
        {
            get { return _selectedQuoteCommodity; }
            set
            {
                // A null quote only clears the field. A quote sets both Price and the display
                // text, and writes its unit code onto the currently selected unit object instead
                // of selecting a different unit.
                _selectedQuoteCommodity = value;
                if (_selectedQuoteCommodity != null)
                {
                    Price = _selectedQuoteCommodity.Price;
                    SetTextValue(_selectedQuoteCommodity.Price.ToString(CultureInfo.InvariantCulture));

                    if (SelectedCommodityUnit != null)
                        SelectedCommodityUnit.CodeValue = _selectedQuoteCommodity.UnitOfMeasure;
                }
            }
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Runs on the worker thread. A null or differently typed service result is replaced by the
        /// helper's populated null response rather than returned as null.
        /// </summary>
        private static GetPricingListResponse GetPricingList(GetPricingListRequest request)
        {
            var service = new ServiceHelper();

            var result = service.Call<IBackOfficeService>(s => s.GetPricingList(request)) as GetPricingListResponse;
            if (ReferenceEquals(null, result))
                result = ServiceHelper.PopulateNullResponse<GetPricingListResponse>();

            return result;
        }

        /// <summary>
        /// Final load step, so its callback does not call Next. On success it stores the ceiling,
        /// fills and sorts the price list, picks a default unit, and only then shows the lookup's
        /// current price. On failure it shows an error and leaves the entry empty.
        /// </summary>
        private void LoadData()
        {
            AsyncWorker.Execute(() => GetPricingList(new GetPricingListRequest
            {
                CustomerId = PriceLookupData.CustomerId,
                CommodityId = PriceLookupData.CommodityId,
            }), response =>
            {
                if (response.Success)
                {
                    _maxPriceInLb = response.MaxPriceInLb;
                    SetPriceCollection(response.PriceList);
                    SetDefaultUnitOfMeasure(PriceCollection);
                    Price = PriceLookupData.CurrentPrice;
                    SetTextValue(PriceLookupData.CurrentPrice.ToString(CultureInfo.InvariantCulture));
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        private void SetPriceCollection(IEnumerable<PriceListInformation> priceList)
        {
            // In inventory mode no price list is shown and the collection stays empty.
            if (ForInventory) return;

            PriceCollection.Clear();
            foreach (var p in priceList)
            {
                var result = new PriceListDataViewModel
                {
                    Price = PriceLookupData.TicketCurrencyHandler == null
                                ? p.Amount
                                : PriceLookupData.TicketCurrencyHandler.ConvertValueTo(p.Amount),
                    Uom = p.Uom,
                    UnitOfMeasureId = p.UnitOfMeasureId,
                    ListName = p.ListName,
                    PriceType = p.PriceType
                };
                // Only price-list rows carry their description through.
                if (p.PriceType == (int)PriceType.PriceList && !string.IsNullOrEmpty(p.Description))
                {
                    result.Description = p.Description;
                }
                PriceCollection.Add(result);
            }
            // The collection is replaced by a new instance sorted from cheapest to dearest, so the
            // first entry is the lowest price.
            PriceCollection = new ObservableCollection<PriceListDataViewModel>(PriceCollection.OrderBy(i => i.Price).ToList());
        }

        /// <summary>
        /// With price entries, it matches the lookup's unit code ignoring case; when the lookup has
        /// no unit code, it uses the unit id of the first, cheapest entry. If nothing matches, the
        /// current selection is kept. With no entries, it selects the exact case-sensitive match
        /// for the lookup's unit, or null.
        /// </summary>
        private void SetDefaultUnitOfMeasure(IList<PriceListDataViewModel> priceCollection)
        {
            if (priceCollection != null && priceCollection.Any())
            {
                if (!string.IsNullOrEmpty(PriceLookupData.UnitOfMeasure))
                {
                    var result = CommodityUnitList.FirstOrDefault(cu => cu.CodeValue.ToLower() == PriceLookupData.UnitOfMeasure.ToLower());

                    if (result != null)
                    {
                        SelectedCommodityUnit = result;
                        return;
                    }
                }
                else
                {
                    var pUnitOfMeasureId = priceCollection[0].UnitOfMeasureId;
                    var result = CommodityUnitList.FirstOrDefault(cu => cu.Id == pUnitOfMeasureId);

                    if (result != null)
                    {
                        SelectedCommodityUnit = result;
                        return;
                    }
                }
            }
            else
            {
                // Default unit of measure to the item's own unit
                SelectedCommodityUnit = CommodityUnitList.FirstOrDefault(itm => itm.CodeValue == PriceLookupData.UnitOfMeasure);
            }
        }

        /// <summary>
        /// Same call pattern as GetPricingList: a null or mistyped result is replaced by the
        /// helper's populated null response.
        /// </summary>
        private static GetCommodityUnitListResponse GetCommodityUnitList(GetCommodityUnitListRequest request)
        {
            var service = new ServiceHelper();

            var result = service.Call<IBackOfficeService>(s => s.GetCommodityUnitList(request)) as GetCommodityUnitListResponse;
            if (ReferenceEquals(null, result))
                result = ServiceHelper.PopulateNullResponse<GetCommodityUnitListResponse>();

            return result;
        }

        /// <summary>
        /// First load step. Unit codes listed in ExcludeItemCodes ("$") are not requested. Loaded
        /// units are appended to the existing list, not replacing it.
        /// </summary>
        private void LoadComboList()
        {
            AsyncWorker.Execute(() => GetCommodityUnitList(new GetCommodityUnitListRequest
            {
                ExcludeItemCodes = new List<string> { "$" }
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var itm in response.CommodityUnits)
                        CommodityUnitList.Add(new UserDefinedComboListViewModel
                        {
                            Id = itm.Id,
                            CodeValue = itm.Code
                        });

                    // Inventory lookup data, when set, preselects the unit whose code matches
                    // exactly.
                    if (PriceLookupInventoryData != null)
                        SelectedCommodityUnit = CommodityUnitList.FirstOrDefault(unit => unit.CodeValue == PriceLookupInventoryData.UnitOfMeasure);
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);

                // Called after both success and failure, so the pricing data still loads even if
                // the unit list failed.
                Next();
            }, this);

        }

        #endregion

        /// <summary>
        /// Deletes the last character. When that character was ".", the right-to-left decimal flag
        /// is reset so a point can be typed again.
        /// </summary>
        private void RemoveChar()
        {
            var updateDefinedTextFormat = false;
            if (!string.IsNullOrEmpty(PriceDisplay))
            {
                updateDefinedTextFormat = PriceDisplay.Substring(PriceDisplay.Length - 1).Equals(".");
                PriceDisplay = PriceDisplay.Remove(PriceDisplay.Length - 1);
                NotifyChanged("PriceDisplay");
            }

            if (updateDefinedTextFormat)
                RightToLeftTextInput.HasDecimalBeenPressed = false;

            // After a backspace, entry switches to plain left-to-right appending without
            // reformatting, until ClearString turns the bypass off.
            BypassRightToLeftText = true;
        }

        /// <summary>
        /// Resets the text, the right-to-left formatter and the bypass, then lets ClearText apply
        /// the mode's empty value, "0.00" in right-to-left mode.
        /// </summary>
        private void ClearString()
        {
            PriceDisplay = "";
            NotifyChanged("PriceDisplay");
            ClearTextBeforeEntry = true;
            BypassRightToLeftText = false;
            RightToLeftTextInput.Reset();
            ClearText();
        }

        private void OkExecution()
        {
            // Without a chosen unit it falls back to the unit coded "lb", compared
            // case-insensitively. The selection stays null if no such unit was loaded.
            if (SelectedCommodityUnit == null)
                SelectedCommodityUnit = CommodityUnitList.FirstOrDefault(item => item.CodeValue.ToLowerInvariant() == "lb");

            // A price over the ceiling keeps the dialog open with a message. Otherwise it closes
            // with IsCancel still false.
            if (!CheckMaxPrice())
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.DidNotMeetMaxPriceRequirement));
                return;
            }

            Close();
        }

        private void Close()
        {
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// A ceiling of zero means no limit. Any other value is compared after converting the price
        /// per selected unit into a price per pound. A missing unit, which OkExecution tries to
        /// avoid by falling back to "lb", or a unit code that is not a ConversionWeight name
        /// (ignoring case) fails the check.
        /// </summary>
        private bool CheckMaxPrice()
        {
            if (_maxPriceInLb == 0)
                return true;

            ConversionWeight selectedValue;
            if (SelectedCommodityUnit == null || !Enum.TryParse(SelectedCommodityUnit.CodeValue, true, out selectedValue))
                return false;
            // Price is taken per SelectedCommodityUnit and converted to the same amount per LB
            // before the comparison.
            var priceInDecimal = UnitConverter.ConvertToUnit(Price, selectedValue, ConversionWeight.LB);

            return priceInDecimal <= _maxPriceInLb;
        }

        /// <summary>
        /// Opens the quote lookup for this customer and commodity. GetQuotesClosed takes the
        /// result.
        /// </summary>
        private void QuotesExecution()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetQuotesClosed;
            Controller.Action("Quote", "PriceLookup", new { customerId = PriceLookupData.CustomerId, commodityId = PriceLookupData.CommodityId }, sinks);
        }

        private void GetQuotesClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as QuoteLookupViewModel;

            if (model == null)
                return;

            // The selected quote may be null, which clears any quote chosen earlier without
            // changing the price.
            SelectedQuoteCommodity = model.SelectedQuoteCommodity;
        }

        /// <summary>
        /// Opens the price history for the current lookup item. GetHistoryClosed takes the chosen
        /// entry.
        /// </summary>
        private void GetHistory()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetHistoryClosed;
            Controller.Action("LookUp", "PriceHistoryList", new { Item = PriceLookupData }, sinks);
        }

        private void GetHistoryClosed(object sender, ViewResultEventArgs args)
        {
            var results = args.ViewResult.Model as PriceHistoryViewModel;

            if (results == null)
                return;

            // The chosen historical price replaces the entry, formatted through SetTextValue like
            // the other sources.
            if(results.SelectedPrice != null)
                SetTextValue(results.SelectedPrice.Price.ToString(CultureInfo.InvariantCulture));

            if (results.SelectedPrice != null && !String.IsNullOrEmpty(results.SelectedPrice.UnitOfMeasure))
            {
                // Writes the history's unit code onto the selected unit object, which must already
                // be set when a history entry carries a unit.
                SelectedCommodityUnit.CodeValue = results.SelectedPrice.UnitOfMeasure;
            }
        }
    }
}
