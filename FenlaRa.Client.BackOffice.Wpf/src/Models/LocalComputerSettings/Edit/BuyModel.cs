/*
 * Holds the buy-screen settings for one settings record as a bindable model, loads them from the
 * back-office service and sends them back after they are edited. BuyViewModel first builds an
 * empty BuyModel. Load then runs GetSettingBuy through an AsyncProcessor, SetSettingBuy copies the
 * response into the model one property at a time, and OnLoadComplete raises LoadHandler and clones
 * the model as a snapshot. Later, GetSaveProcess compares that snapshot with the current model and
 * returns an update process only when Compare.Detailed reports a difference. BuyLabels supplies
 * the display text for each setting from the text-options lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// Each property setter stores its value and then calls NotifyChanged with the property's own
    /// name, so that string must match the property name for bindings to refresh. Every stored
    /// setting carries [Comparable]; none of the four combo-list properties does.
    /// </summary>
    public class BuyModel : ViewModelLite, ICloneable
    {
        /// <summary>
        /// Backing fields for the 26 settings: 21 bools, three ints, and one field each of
        /// DefaultCommodityWeight and ReceiptDescription.
        /// </summary>
        bool _isInputEnteredRightToLeft;
        bool _createWeightOnlyTickets;
        bool _isHoldDescriptionRequired;
        bool _holdDescriptionScreen;
        bool _ticketsByWorkOrder;
        bool _enableQuickTicket;
        bool _allowManualPriceEntry;
        bool _promptForIdImageCapture;
        bool _hidePriceDisplay;
        bool _isTareWeightRequired;
        bool _payTickets;
        bool _warnNoRewardTier;
        bool _warnIfUnder18;
        bool _warnIfNoCertificate;
        bool _warnIfNoDeliveryVehicle;
        bool _warnIfHeldTickets;
        bool _warnIfWeightChange;
        bool _warnIfNoTare;
        bool _allowInventoryPackOverride;
        bool _isNotWarnNoLineItemDollarAmount;
        bool _changePaytoWithCust;
        /// <summary>
        /// The three int settings are taken and sent as they are. Nothing here limits them to the
        /// PopUpDecList or EditDetailsList choices, or checks ScreenTimeOutMinutes for zero or a
        /// negative value.
        /// </summary>
        int _popUpPricingDecimal;
        int _editDetailsByDecimal;
        int _screenTimeOutMinutes;
        DefaultCommodityWeight _defaultCommodityWeightBy;
        ReceiptDescription _receiptDescription;

        [Comparable]
        public bool WarnIfNoTare
        {
            get { return _warnIfNoTare; }
            set { _warnIfNoTare = value; NotifyChanged("WarnIfNoTare"); }
        }
        [Comparable]
        public bool WarnIfWeightChange
        {
            get { return _warnIfWeightChange; }
            set { _warnIfWeightChange = value; NotifyChanged("WarnIfWeightChange"); }
        }
        [Comparable]
        public bool WarnIfHeldTickets
        {
            get { return _warnIfHeldTickets; }
            set { _warnIfHeldTickets = value; NotifyChanged("WarnIfHeldTickets"); }
        }
        [Comparable]
        public bool AllowInventoryPackOverride
        {
            get { return _allowInventoryPackOverride; }
            set { _allowInventoryPackOverride = value; NotifyChanged("AllowInventoryPackOverride"); }
        }
        [Comparable]
        public bool WarnIfNoDeliveryVehicle
        {
            get { return _warnIfNoDeliveryVehicle; }
            set { _warnIfNoDeliveryVehicle = value; NotifyChanged("WarnIfNoDeliveryVehicle"); }
        }
        [Comparable]
        public bool WarnIfNoCertificate 
        {
            get { return _warnIfNoCertificate; }
            set { _warnIfNoCertificate = value; NotifyChanged("WarnIfNoCertificate"); }
        }
        [Comparable]
        public bool WarnIfUnder18 
        {
            get { return _warnIfUnder18; }
            set { _warnIfUnder18 = value; NotifyChanged("WarnIfUnder18"); }
        }
        [Comparable]
        public bool WarnNoRewardTier
        {
            get { return _warnNoRewardTier; }
            set { _warnNoRewardTier = value; NotifyChanged("WarnNoRewardTier"); }
        }
        /// <summary>
        /// Named in the negative, unlike the WarnIf flags, and bound in BuyLabels to
        /// LineItemNoDollarAmountWarningOffLabel.
        /// </summary>
        [Comparable]
        public bool IsNotWarnNoLineItemDollarAmount
        {
            get { return _isNotWarnNoLineItemDollarAmount; }
            set { _isNotWarnNoLineItemDollarAmount = value; NotifyChanged("IsNotWarnNoLineItemDollarAmount"); }
        }
        [Comparable]
        public bool ChangePaytoWithCust
        {
            get { return _changePaytoWithCust; }
            set { _changePaytoWithCust = value; NotifyChanged("ChangePaytoWithCust"); }
        }
        [Comparable]
        public bool PayTickets
        {
            get { return _payTickets; }
            set { _payTickets = value; NotifyChanged("PayTickets"); }
        }
        [Comparable]
        public bool IsTareWeightRequired 
        {
            get { return _isTareWeightRequired; }
            set { _isTareWeightRequired = value; NotifyChanged("IsTareWeightRequired"); }
        }
        [Comparable]
        public bool HidePriceDisplay
        {
            get { return _hidePriceDisplay; }
            set { _hidePriceDisplay = value; NotifyChanged("HidePriceDisplay"); }
        }
        [Comparable]
        public bool PromptForIdImageCapture
        {
            get { return _promptForIdImageCapture; }
            set { _promptForIdImageCapture = value; NotifyChanged("PromptForIdImageCapture"); }
        }
        [Comparable]
        public bool AllowManualPriceEntry
        {
            get { return _allowManualPriceEntry; }
            set { _allowManualPriceEntry = value; NotifyChanged("AllowManualPriceEntry"); }
        }
        [Comparable]
        public bool EnableQuickTicket 
        {
            get { return _enableQuickTicket; }
            set { _enableQuickTicket = value; NotifyChanged("EnableQuickTicket"); }
        }
        [Comparable]
        public bool TicketsByWorkOrder 
        {
            get { return _ticketsByWorkOrder; }
            set { _ticketsByWorkOrder = value; NotifyChanged("TicketsByWorkOrder"); }
        }
        [Comparable]
        public bool HoldDescriptionScreen 
        {
            get { return _holdDescriptionScreen; }
            set { _holdDescriptionScreen = value; NotifyChanged("HoldDescriptionScreen"); }
        }
        [Comparable]
        public bool IsHoldDescriptionRequired
        {
            get { return _isHoldDescriptionRequired; }
            set { _isHoldDescriptionRequired = value; NotifyChanged("IsHoldDescriptionRequired"); }
        }
        [Comparable]
        public bool CreateWeightOnlyTickets
        {
            get { return _createWeightOnlyTickets; }
            set { _createWeightOnlyTickets = value; NotifyChanged("CreateWeightOnlyTickets"); }
        }
        [Comparable]
        public bool IsInputEnteredRightToLeft 
        {
            get { return _isInputEnteredRightToLeft; }
            set { _isInputEnteredRightToLeft = value; NotifyChanged("IsInputEnteredRightToLeft"); }
        }
        [Comparable]
        public int PopUpPricingDecimal
        {
            get { return _popUpPricingDecimal; }
            set { _popUpPricingDecimal = value; NotifyChanged("PopUpPricingDecimal"); }
        }
        [Comparable]
        public int EditDetailsByDecimal
        {
            get { return _editDetailsByDecimal; }
            set { _editDetailsByDecimal = value; NotifyChanged("EditDetailsByDecimal"); }
        }
        [Comparable]
        public int ScreenTimeOutMinutes
        {
            get { return _screenTimeOutMinutes; }
            set { _screenTimeOutMinutes = value; NotifyChanged("ScreenTimeOutMinutes"); }
        }
        [Comparable]
        public DefaultCommodityWeight DefaultCommodityWeightBy
        {
            get { return _defaultCommodityWeightBy; }
            set { _defaultCommodityWeightBy = value; NotifyChanged("DefaultCommodityWeightBy"); }
        }
        [Comparable]
        public ReceiptDescription ReceiptDescription
        {
            get { return _receiptDescription; }
            set { _receiptDescription = value; NotifyChanged("ReceiptDescription"); }
        }
        /// <summary>
        /// The combo choices come from ComboListRepository on every get and have no backing field,
        /// so they are not part of the state that Clone copies.
        /// </summary>
        public List<int> PopUpDecList
        {
            get
            {
                return ComboListRepository.GetPopUpPricingDecimal();
            }
        }
        /// <summary>
        /// Item lists for the two drop-downs, rebuilt by EnumSupport.GetEnumForBinding on each get.
        /// </summary>
        public List<EnumsForBinding<ReceiptDescription>> ReceiptDescriptionCollection
        {
            get { return EnumSupport.GetEnumForBinding<ReceiptDescription>(); }
        }
        public List<EnumsForBinding<DefaultCommodityWeight>> DefaultCommodityWeightByCollection
        {
            get { return EnumSupport.GetEnumForBinding<DefaultCommodityWeight>(); }
        }
        public List<int> EditDetailsList
        {
            get
            {
                return ComboListRepository.GetEditDetailsByDecimal();
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field into a new BuyModel. The bool and int settings are
        /// copied by value, so later edits to Model do not alter a snapshot taken earlier.
        /// TakeSnapshot casts the result back to BuyModel.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Each label is read through Helper.GetTextOptionsText on every get, and nothing is cached
    /// here. Some property names differ from their keys; for example, PopUpPricingDecimalsLabel
    /// reads TextBindingName.PopUpDecimals.
    /// </summary>
    public class BuyLabels
    {
        public string WarnIfNoTareLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfNoTare); }
        }
        public string WarnIfWeightChangeLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfWeightChange); }
        }
        public string WarnIfHeldTicketsLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfHeldTickets); }
        }
        public string WarnIfNoDeliveryVehicleLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfNoDeliveryVehicle); }
        }
        public string WarnIfNoCertificateLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfNoCertificate); }
        }
        public string WarnIfUnder18Label 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnIfUnder18); }
        }
        public string WarnNoRewardTierLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WarnNoRewardTier); }
        }
        public string PayTicketsLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PayTickets); }
        }
        public string IsTareWeightRequiredLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsTareWeightRequired); }
        }
        public string HidePriceDisplayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.HidePriceDisplay); }
        }
        public string PromptForIdImageCaptureLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PromptForIdImageCapture); }
        }
        public string AllowManualPriceEntryLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowManualPriceEntry); }
        }
        public string EnableQuickTicketLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EnableQuickTicket); }
        }
        public string TicketsByWorkOrderLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TicketsByWorkOrder); }
        }
        public string HoldDescriptionScreenLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.HoldDescriptionScreen); }
        }
        public string IsHoldDescriptionRequiredLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsHoldDescriptionRequired); }
        }
        public string IsInputEnteredRightToLeftLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsInputEnteredRightToLeft); }
        }
        public string CreateWeightOnlyTicketsLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CreateWeightOnlyTickets); }
        }
        public string PopUpPricingDecimalsLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PopUpDecimals); }
        }
        public string EditDetailsByPercentageDecimalLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EditDetailsByPercentageDecimal); }
        }
        public string ScreenTimeoutLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ScreenTimeout); }
        }
        public string DefaultCommodityWeightsByLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DefaultCommodityWeightBy); }
        }
        /// <summary>
        /// Reads the key ReceiptDescriptionScreen, not ReceiptDescription.
        /// </summary>
        public string ScreenReceiptDescriptionLabel 
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ReceiptDescriptionScreen); }
        }
        public string LineItemNoDollarAmountWarningOffLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsNotWarnNoLineItemDollarAmount); }
        }
    }

    /// <summary>
    /// Owns one BuyModel, its load-time snapshot and the settings id; the same _settingsId goes
    /// into both the read request and the update request.
    /// </summary>
    public class BuyViewModel : ViewModelLite, ILoad
    {
        readonly Guid _settingsId;
        /// <summary>
        /// Baseline for GetSaveProcess; it stays null until OnLoadComplete has run TakeSnapshot.
        /// </summary>
        BuyModel _modelSnapshot;
        bool _isScrapBuyingEnabled;

        /// <summary>
        /// Invoked from OnLoadComplete with this view model as sender, before the snapshot is
        /// taken.
        /// </summary>
        public EventHandler LoadHandler { get; set; }

        /// <summary>
        /// Lives on the view model, not on Model, so it is neither copied into the snapshot nor
        /// sent in the update request.
        /// </summary>
        public bool IsScrapBuyingEnabled
        {
            get { return _isScrapBuyingEnabled; }
            set
            {
                _isScrapBuyingEnabled = value;
                this.NotifyChanged("IsScrapBuyingEnabled");
            }
        }

        /// <summary>
        /// Initialize has to run before Load because SetSettingBuy writes straight into Model,
        /// which is null until Initialize assigns it.
        /// </summary>
        public BuyViewModel(Guid settingsId)
        {
            _settingsId = settingsId;
            Initialize();
            Load();
        }

        void Initialize()
        {
            this.Labels = new BuyLabels();
            this.Model = new BuyModel();
        }

        public BuyLabels Labels { get; set; }

        public BuyModel Model { get; set; }

        /// <summary>
        /// Registers one process that pairs GetSettingBuy, which returns a BaseResponse, with
        /// SetSettingBuy, which takes one. OnLoadComplete is subscribed before Process is called,
        /// so the handler is already in place when processing ends.
        /// </summary>
        public void Load()
        {

            var processes = new List<AsyncProcessInformation>
                              {
                                  new AsyncProcessInformation(GetSettingBuy,SetSettingBuy)
                              };
            var processor = new AsyncProcessor(null, processes);
            processor.OnProcessComplete += OnLoadComplete;
            processor.Process();
        }

        /// <summary>
        /// The as-cast yields null for a null response or one of another type, and then Model is
        /// left unchanged. Each assignment goes through a property setter, so one NotifyChanged is
        /// raised per setting. Adding a setting needs a property on BuyModel, a line here and a
        /// line in UpdateSettingBuy.
        /// </summary>
        void SetSettingBuy(BaseResponse response)
        {
            var current = response as GetSettingBuyResponse;
            if (current == null) { return; }

            var information = current.Information;

            this.Model.AllowManualPriceEntry = information.AllowManualPriceEntry;
            this.Model.AllowInventoryPackOverride = information.AllowInventoryPackOverride;
            this.Model.CreateWeightOnlyTickets = information.CreateWeightOnlyTickets;
            this.Model.EnableQuickTicket = information.EnableQuickTicket;
            this.Model.HidePriceDisplay = information.HidePriceDisplay; 
            this.Model.HoldDescriptionScreen = information.HoldDescriptionScreen; 
            this.Model.IsHoldDescriptionRequired = information.IsHoldDescriptionRequired;
            this.Model.IsInputEnteredRightToLeft = information.IsInputEnteredRightToLeft; 
            this.Model.IsTareWeightRequired = information.IsTareWeightRequired;
            this.Model.PayTickets = information.PayTickets;
            this.Model.PromptForIdImageCapture = information.PromptForIdImageCapture;
            this.Model.TicketsByWorkOrder = information.TicketsByWorkOrder;
            this.Model.WarnIfHeldTickets = information.WarnIfHeldTickets;
            this.Model.AllowInventoryPackOverride = information.AllowInventoryPackOverride;
            this.Model.WarnIfNoCertificate = information.WarnIfNoCertificate;
            this.Model.WarnIfNoDeliveryVehicle = information.WarnIfNoDeliveryVehicle;
            this.Model.WarnIfNoTare = information.WarnIfNoTare;
            this.Model.WarnIfUnder18 = information.WarnIfUnder18;
            this.Model.WarnIfWeightChange = information.WarnIfWeightChange;
            this.Model.WarnNoRewardTier = information.WarnNoRewardTier;
            this.Model.PopUpPricingDecimal = information.PopUpPricingDecimal;
            this.Model.EditDetailsByDecimal = information.EditDetailsByDecimal;
            this.Model.ScreenTimeOutMinutes = information.ScreenTimeOutMinutes;
            // The service field is DefaultCommodityWeight; only the model property adds By.
            this.Model.DefaultCommodityWeightBy = information.DefaultCommodityWeight;
            this.Model.ReceiptDescription = information.ReceiptDescription;
            this.Model.IsNotWarnNoLineItemDollarAmount = information.IsNotWarnNoLineItemDollarAmount;
            this.Model.ChangePaytoWithCust = information.ChangePaytoWithCust;
        }

        /// <summary>
        /// Builds the request from _settingsId and hands it to the static overload below.
        /// </summary>
        BaseResponse GetSettingBuy()
        {
            var request = new GetSettingBuyRequest {SettingId = _settingsId};
            return GetSettingBuy(request);
        }

        /// <summary>
        /// The service result is cast with as, so a null result and a result of another type both
        /// become null. PopulateNullResponse then supplies a response in its place rather than
        /// passing null on to SetSettingBuy.
        /// </summary>
        static GetSettingBuyResponse GetSettingBuy(GetSettingBuyRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingBuy(request)) as GetSettingBuyResponse;
            if (response == null) { response = ServiceHelper.PopulateNullResponse<GetSettingBuyResponse>(); }
            return response;
        }

        /// <summary>
        /// LoadHandler runs before TakeSnapshot, so any changes it makes to Model are copied into
        /// the snapshot too and do not count as unsaved edits against it.
        /// </summary>
        public void OnLoadComplete(object sender, EventArgs e)
        {
            if (LoadHandler != null)
                LoadHandler(this, new EventArgs());

            TakeSnapshot();
        }

        /// <summary>
        /// Calling this again replaces the baseline with the current Model values, and
        /// GetSaveProcess then compares against those.
        /// </summary>
        public void TakeSnapshot()
        {
            _modelSnapshot = this.Model.Clone() as BuyModel;
        }

        /// <summary>
        /// Returns an empty list when Compare.Detailed finds no variance, so nothing is sent for an
        /// unchanged screen; otherwise it returns one process that runs UpdateSettingBuy. Before
        /// OnLoadComplete has run, _modelSnapshot is still null.
        /// </summary>
        public List<AsyncProcessInformation> GetSaveProcess()
        {
            List<Variance> variance = Compare.Detailed(_modelSnapshot, this.Model);
            if (!variance.Any())
            {
                return new List<AsyncProcessInformation>();
            }

            //- Build the list.
            var results = new List<AsyncProcessInformation>
                              {
                                  new AsyncProcessInformation(UpdateSettingBuy)
                              };
            return results;
        }

        /// <summary>
        /// Sends the current value of all 26 settings, not only the changed ones, so a single edit
        /// still transmits the whole set.
        /// </summary>
        BaseResponse UpdateSettingBuy()
        {
            var request = new UpdateSettingBuyRequest
            {
                SettingId = _settingsId,
                Information = new SettingBuyInformation()
                {
                    AllowManualPriceEntry = this.Model.AllowManualPriceEntry,
                    CreateWeightOnlyTickets = this.Model.CreateWeightOnlyTickets,
                    EnableQuickTicket = this.Model.EnableQuickTicket,
                    HidePriceDisplay = this.Model.HidePriceDisplay,
                    HoldDescriptionScreen = this.Model.HoldDescriptionScreen,
                    IsHoldDescriptionRequired = this.Model.IsHoldDescriptionRequired,
                    IsInputEnteredRightToLeft = this.Model.IsInputEnteredRightToLeft,
                    IsTareWeightRequired = this.Model.IsTareWeightRequired,
                    PayTickets = this.Model.PayTickets,
                    PromptForIdImageCapture = this.Model.PromptForIdImageCapture,
                    TicketsByWorkOrder = this.Model.TicketsByWorkOrder,
                    WarnIfHeldTickets = this.Model.WarnIfHeldTickets,
                    AllowInventoryPackOverride = this.Model.AllowInventoryPackOverride,
                    WarnIfNoCertificate = this.Model.WarnIfNoCertificate,
                    WarnIfNoDeliveryVehicle = this.Model.WarnIfNoDeliveryVehicle,
                    WarnIfNoTare = this.Model.WarnIfNoTare,
                    WarnIfUnder18 = this.Model.WarnIfUnder18,
                    WarnIfWeightChange = this.Model.WarnIfWeightChange,
                    WarnNoRewardTier = this.Model.WarnNoRewardTier,
                    PopUpPricingDecimal = this.Model.PopUpPricingDecimal,
                    EditDetailsByDecimal = this.Model.EditDetailsByDecimal,
                    ScreenTimeOutMinutes = this.Model.ScreenTimeOutMinutes,
                    DefaultCommodityWeight = this.Model.DefaultCommodityWeightBy,
                    ReceiptDescription = this.Model.ReceiptDescription,
                    IsNotWarnNoLineItemDollarAmount = this.Model.IsNotWarnNoLineItemDollarAmount,
                    ChangePaytoWithCust = this.Model.ChangePaytoWithCust
                }
            };
            return UpdateSettingBuy(request);
        }
        /// <summary>
        /// Same null handling as the read: a null or mistyped result is replaced by
        /// PopulateNullResponse.
        /// </summary>
        static UpdateSettingBuyResponse UpdateSettingBuy(UpdateSettingBuyRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingBuy(request)) as UpdateSettingBuyResponse;
            if (response == null) { response = ServiceHelper.PopulateNullResponse<UpdateSettingBuyResponse>(); }
            return response;
        }
    }
}
