/*
 * Holds the state behind the contract editing screen: the contract head model, the combo lists,
 * the tab and selection flags, and the actions that open child dialogs. The constructor builds
 * labels and tabs and loads the multi-yard license. It then records the contract id as the only
 * session item and creates a head model with the optional ship-to customer. A number is fetched
 * only for a new contract, before the combo lists load and the components start. Most property
 * setters call NotifyChanged and InvalidateAllActions. The dialog helpers call RefreshContract or
 * a result handler when their view closes, and the shipment pricing helpers add up amounts and
 * then round them with each invoice's currency factor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public partial class EditContractViewModel : IdentifiableViewModel
    {
        #region Fields

        /// <summary>
        /// Created in the constructor with only ShipToId filled in; its MaterialAddedHandler is
        /// wired to OnMaterialAdded there.
        /// </summary>
        private ContractHeadDataModel _contractHeadData;

        /// <summary>
        /// Guid.Empty means a new contract, which makes the constructor call GetNextNumber.
        /// </summary>
        private Guid _contractId;

        /// <summary>
        /// Combo sources like this one start as empty collections at field initialization. Their
        /// property setters raise no change notice, so a bound view only sees changes made to the
        /// existing collection, not a newly assigned one.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _billOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();

        private ObservableCollection<UserDefinedComboListViewModel> _brokerList = new ObservableCollection<UserDefinedComboListViewModel>();

        /// <summary>
        /// Starts true. Each assignment through ContractEditingEnabled calls InvalidateAllActions,
        /// even when the value is unchanged.
        /// </summary>
        private bool _contractEditingEnabled = true;

        private List<EnumsForBinding<ContractStatus>> _contractStatusList;

        private ObservableCollection<UserDefinedComboListViewModel> _contractTypeList = new ObservableCollection<UserDefinedComboListViewModel>();

        private ObservableCollection<ContractTabItem> _contractTabItems;

        private ObservableCollection<UserDefinedComboListViewModel> _currencyList = new ObservableCollection<UserDefinedComboListViewModel>();

        private ObservableCollection<UserDefinedComboListViewModel> _freightOnBoardList = new ObservableCollection<UserDefinedComboListViewModel>();

        private ObservableCollection<UserDefinedComboListViewModel> _freightTermsList = new ObservableCollection<UserDefinedComboListViewModel>();

        private bool _invoiceTabIsSelected;

        private bool _isMaterialPartialEditOn;

        private bool _isShipmentChecked;

        private string _mainView;

        private bool _materialEditOn;

        /// <summary>
        /// Starts true, while the freight and other tab flags start false.
        /// </summary>
        private bool _onContractTab = true;

        private bool _onFreightTab;

        private ObservableCollection<UserDefinedComboListViewModel> _paymentTermsList = new ObservableCollection<UserDefinedComboListViewModel>();

        private bool _materialTabHighlighted;

        private bool _packlistTabIsSelected;

        private ContractTabItem _selectedCommodityTabItem;

        private FreightRateDataModel _selectedFreightRate;

        private InvoiceDataModel _selectedInvoice;

        private ContractItemDataModel _selectedMaterial;

        private PackListHeadDataModel _selectedPackList;

        private ShipmentHeadDataModel _selectedShipment;

        private bool _shipmentTabIsSelected;

        private ObservableCollection<UserDefinedComboListViewModel> _shipViaList = new ObservableCollection<UserDefinedComboListViewModel>();

        #endregion Fields

        /// <summary>
        /// selectedCustomerId pre-fills ShipToId, and a null value becomes Guid.Empty. Labels, tab
        /// items and the multi-yard license load before the id is stored.
        /// </summary>
        public EditContractViewModel(Guid id, Guid? selectedCustomerId = null) : base()
        {
            Labels = new EditContractLabels();
            LoadContractTabItems();
            LoadMultiYardLicense();

            _contractId = id;

            // Replaces the session item list instead of appending to it, so any earlier ids in
            // CurrentSession.ItemIds are dropped and only this contract id remains, which is
            // Guid.Empty for a new contract.
            CurrentSession.ItemIds = new List<Guid> { id };

            ContractHeadData = new ContractHeadDataModel
            {
                ShipToId = selectedCustomerId == null ? Guid.Empty : selectedCustomerId.Value,
            };
            // The subscription is on this instance only. Assigning a different model through the
            // ContractHeadData setter does not carry the handler over.
            ContractHeadData.MaterialAddedHandler += OnMaterialAdded;

            // Only a new contract asks for the next number. An existing id skips straight to
            // loading the combo lists.
            if (id == Guid.Empty)
            {
                GetNextNumber();
            }
            LoadComboLists();
            InitializeComponents();
        }

        #region Properties

        public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList
        {
            get { return _billOfLadingList; }
            set { _billOfLadingList = value; }
        }

        public ViewAction BillToCustomerAddressSearchCommand { get; set; }

        public ViewAction BillToCustomerSearchCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> BrokerList
        {
            get { return _brokerList; }
            set { _brokerList = value; }
        }

        public bool ContractEditingEnabled
        {
            get { return _contractEditingEnabled; }
            set
            {
                _contractEditingEnabled = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// The setter notifies on every assignment, even when the same instance is assigned again.
        /// </summary>
        public ContractHeadDataModel ContractHeadData
        {
            get { return _contractHeadData; }
            set
            {
                _contractHeadData = value;
                NotifyChanged("ContractHeadData");
            }
        }

        public List<EnumsForBinding<ContractStatus>> ContractStatusList
        {
            get { return _contractStatusList; }
            set
            {
                _contractStatusList = value;
                NotifyChanged("ContractStatusList");
            }
        }

        public ObservableCollection<ContractTabItem> ContractTabItems
        {
            get { return _contractTabItems; }
            set
            {
                _contractTabItems = value;
                NotifyChanged("ContractTabItems");
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> ContractTypeList
        {
            get { return _contractTypeList; }
            set { _contractTypeList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> CurrencyList
        {
            get { return _currencyList; }
            set { _currencyList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> FreightOnBoardList
        {
            get { return _freightOnBoardList; }
            set { _freightOnBoardList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> FreightTermsList
        {
            get { return _freightTermsList; }
            set { _freightTermsList = value; }
        }

        public List<EnumsForBinding<InventoryTagPrintOptionType>> InventoryTagPrintOptionTypeList { get; set; }

        /// <summary>
        /// The Is...Selected tab flags both notify the view and call InvalidateAllActions, so
        /// changing tabs also re-evaluates which actions are allowed.
        /// </summary>
        public bool InvoiceTabIsSelected
        {
            get { return _invoiceTabIsSelected; }
            set
            {
                _invoiceTabIsSelected = value;
                NotifyChanged("InvoiceTabIsSelected");
                InvalidateAllActions();
            }
        }

        public bool IsMaterialPartialEditOn
        {
            get { return _isMaterialPartialEditOn; }
            set
            {
                _isMaterialPartialEditOn = value;
                NotifyChanged("IsMaterialPartialEditOn");
            }
        }

        public bool IsShipmentChecked
        {
            get { return _isShipmentChecked; }
            set
            {
                _isShipmentChecked = value;
                NotifyChanged("IsShipmentChecked");
                InvalidateAllActions();
            }
        }

        public EditContractLabels Labels { get; set; }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        public bool MaterialEditOn
        {
            get { return _materialEditOn; }
            set
            {
                _materialEditOn = value;
                NotifyChanged("MaterialEditOn");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Unlike the Is...Selected flags, this flag and OnContractTab and OnFreightTab raise no
        /// NotifyChanged. Only InvalidateAllActions runs, so a bound view is not told when code
        /// changes them.
        /// </summary>
        public bool MaterialTabHighlighted
        {
            get { return _materialTabHighlighted; }
            set
            {
                _materialTabHighlighted = value;
                InvalidateAllActions();
            }
        }

        public bool MultiYardOn { get; set; }

        public Visibility MultiYardVisibility { get; set; }

        public bool OnContractTab
        {
            get { return _onContractTab; }
            set
            {
                _onContractTab = value;
                InvalidateAllActions();
            }
        }

        public bool OnFreightTab
        {
            get { return _onFreightTab; }
            set
            {
                _onFreightTab = value;
                InvalidateAllActions();
            }
        }

        public bool PackListTabIsSelected
        {
            get { return _packlistTabIsSelected; }
            set
            {
                _packlistTabIsSelected = value;
                NotifyChanged("PackListTabIsSelected");
                InvalidateAllActions();
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> PaymentTermsList
        {
            get { return _paymentTermsList; }
            set { _paymentTermsList = value; }
        }

        /// <summary>
        /// Backed by _selectedCommodityTabItem. SetView runs after the notification on every
        /// assignment, including null or the same item.
        /// </summary>
        public ContractTabItem SelectedContractTabItem
        {
            get { return _selectedCommodityTabItem; }
            set
            {
                _selectedCommodityTabItem = value;
                NotifyChanged("SelectedContractTabItem");
                SetView();
            }
        }

        public FreightRateDataModel SelectedFreightRate
        {
            get { return _selectedFreightRate; }
            set
            {
                _selectedFreightRate = value;
                NotifyChanged("SelectedFreightRate");
            }
        }

        public InvoiceDataModel SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                _selectedInvoice = value;
                NotifyChanged("SelectedInvoice");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// A null value is still stored, so the getter returns null afterwards. Only non-null
        /// values notify the view and invalidate actions.
        /// </summary>
        public ContractItemDataModel SelectedMaterial
        {
            get { return _selectedMaterial; }
            set
            {
                _selectedMaterial = value;

                if (_selectedMaterial == null) return; // This is to prevent the list from losing its control during Refresh operations

                NotifyChanged("SelectedMaterial");
                InvalidateAllActions();
            }
        }

        public PackListHeadDataModel SelectedPackList
        {
            get { return _selectedPackList; }
            set
            {
                _selectedPackList = value;
                NotifyChanged("SelectedPackList");
                InvalidateAllActions();
            }
        }

        public ShipmentHeadDataModel SelectedShipment
        {
            get { return _selectedShipment; }
            set
            {
                _selectedShipment = value;
                NotifyChanged("SelectedShipment");
                InvalidateAllActions();
            }
        }

        public bool ShipmentTabIsSelected
        {
            get { return _shipmentTabIsSelected; }
            set
            {
                _shipmentTabIsSelected = value;
                NotifyChanged("ShipmentTabIsSelected");
                InvalidateAllActions();
            }
        }

        public ViewAction ShipToCustomerAddressSearchCommand { get; set; }

        public ViewAction ShipToCustomerSearchCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> ShipViaList
        {
            get { return _shipViaList; }
            set { _shipViaList = value; }
        }

        public ViewAction ViewAllShipmentPicturesCommand { get; set; }

        /// <summary>
        /// Looked up from the text options on every read. There is no backing field and no change
        /// notice.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.EditContract);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The Call result is cast with as, so a null or differently typed result is replaced by
        /// PopulateNullResponse. Callers get a response object instead of null.
        /// </summary>
        private static AddEmailListsXLinkResponse AddEmailListsXLink(AddEmailListsXLinkRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddEmailListsXLink(request)) as AddEmailListsXLinkResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<AddEmailListsXLinkResponse>();
            return response;
        }

        /// <summary>
        /// Whichever way it opens, closing the freight-rate view runs RefreshContract so the
        /// contract reflects the added rate.
        /// </summary>
        private void AddFreightRate()
        {
            var resultEvents = new ViewResultEventSinks();
            resultEvents.ViewClosed += (o, e) =>
            {
                RefreshContract();
            };

            // CustomerId is passed only when a ship-to customer is set. With Guid.Empty, only the
            // new id and the contract id go to the action.
            if (ContractHeadData.ShipToId == Guid.Empty)
            {
                Controller.Action("Shipping", "AddFreightRate", new { Id = Guid.NewGuid(), ContractId = ContractHeadData.Id }, resultEvents);
            }
            else Controller.Action("Shipping", "AddFreightRate", new { Id = Guid.NewGuid(), CustomerId = ContractHeadData.ShipToId, ContractId = ContractHeadData.Id }, resultEvents);
        }

        /// <summary>
        /// Does nothing for an unsaved contract. It collects only the items in the current yard
        /// (YardOptions.YardId), and for each one it totals what the existing pack lists already
        /// hold. For example, two pack lines for an item with gross weights 1000 and 500, already
        /// in the contract's unit, give GrossFromPack 1500 and PackListUnits 2. Enum.Parse throws
        /// if a unit string is not a ConversionWeight member.
        /// </summary>
        private void AddPackList()
        {
            // Check if contract is saved
            if (!ContractHeadData.IsSaved) return;

            // Contract Items
            var contractItems = ContractHeadData.ContractItems.Where(itm => itm.YardId == YardOptions.YardId).Select(item => new PackListContractItemInfo
            {
                ContractItemId = item.Id,
                UnitOfMeasureId = item.UnitOfMeasureId,
                UnitOfMeasure = item.UnitOfMeasure,
                OrderWeight = item.OrderWeightDefault,
                ShippedWeight = item.ShipWeightDefault,
                Balance = item.BalanceWeightDefault,
                InventoryId = item.InventoryId,
                InventoryCode = item.MaterialDisplay,
                Description = item.Description,
                Sequence = item.Sequence,
                GrossFromPack = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Sum(pl => UnitConverter.ConvertToUnit(pl.PackInfo.GrossWeight, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), ContractHeadData.UnitOfMeasure))),
                TareFromPack = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Sum(pl => UnitConverter.ConvertToUnit(pl.PackInfo.TareWeight, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), ContractHeadData.UnitOfMeasure))),
                PackListUnits = ContractHeadData.PackListDataList.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Count(),
            }).ToList();

            // The modal gets the contract id, the contract's unit, the yard-filtered items and the
            // AllowAddMaterials flag. The call's Result is cast to ViewResult.
            var viewResult = Controller.Action("Shipping", "AddPackListModal", new
            {
                PackListContractInfo = new PackListContractInfo
                {
                    ContractId = ContractHeadData.Id,
                    UnitOfMeasure = ContractHeadData.UnitOfMeasure,
                    UnitOfMeasureId = ContractHeadData.UnitOfMeasureId,
                    ContractItems = contractItems,
                    AllowAdditionalItems = ContractHeadData.AllowAddMaterials,
                    YardId = ContractHeadData.YardId,
                }
            }).Result as ViewResult;

            // The refresh is hooked only when the result is a ViewResult. Otherwise closing the
            // modal leaves the contract unrefreshed.
            if (viewResult != null)
            {
                viewResult.ViewClosed += (s, e) =>
                {
                    RefreshContract();
                };
            }
        }

        /// <summary>
        /// Like AddEmailListsXLink, a null or mistyped result becomes a populated response, so
        /// callers can read it without a null check.
        /// </summary>
        private static AddReportToEntityXLinkResponse AddReportToEntityXLink(AddReportToEntityXLinkRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddReportToEntityXLink(request)) as AddReportToEntityXLinkResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<AddReportToEntityXLinkResponse>();
            return response;
        }

        /// <summary>
        /// Returns early for an unsaved contract. It goes through FenlaRaController and passes this
        /// view model, and EditShipmentResults handles the close.
        /// </summary>
        private void AddShipment()
        {
            // Check if contract is saved
            if (!ContractHeadData.IsSaved) return;

            var resultEvents = new ViewResultEventSinks();
            resultEvents.ViewClosed += EditShipmentResults;

            FenlaRaController.Action("Shipping", "AddShipmentModal", new { Id = ContractHeadData.Id }, resultEvents, this);
        }

        /// <summary>
        /// Expects SelectedInvoice to be set, because its Id is read right away. If the invoice id
        /// is in the session list, it is cleared through SessionHelper before the edit modal opens,
        /// and EditInvoiceResults runs on close.
        /// </summary>
        private void AdjustInvoice()
        {
            // If in session, clear it from the session
            if (CurrentSession.ItemIds.Contains(SelectedInvoice.Id))
            {
                SessionHelper.PostServiceClearSessionItems(SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this), new List<Guid> { SelectedInvoice.Id });
            }

            // Define result events
            var resultEvents = new ViewResultEventSinks();
            resultEvents.ViewClosed += EditInvoiceResults;
            Controller.Action("Shipping", "EditInvoiceModal", new { id = SelectedInvoice.Id }, resultEvents);
        }

        /// <summary>
        /// Adds each line's value onto its shipment's ExtendedAmount and DeliveredAmount with +=,
        /// so the totals build on whatever the shipment held before the call. Weights are converted
        /// from the line's unit to the matching contract item's unit before pricing.
        /// </summary>
        private void AdjustShipmentItemExtendedAmounts()
        {
            foreach (var shipment in ContractHeadData.ShipmentsDataList)
            {
                foreach (var lineItem in shipment.ShipmentItems)
                {
                    try
                    {
                        var shipmentItemConversionWeight = UnitOfMeasureHelper.GetConversionWeightEnum(lineItem.UnitOfMeasure);
                        // First throws when no contract item has the line's ContractItemId. The
                        // catch below wraps that with the material and shipment number.
                        var contractItemConversionWeight = UnitOfMeasureHelper.GetConversionWeightEnum(ContractHeadData.ContractItems.First(x => x.Id == lineItem.ContractItemId).UnitOfMeasure);

                        // Invoiced (Billed) shipments price from their own line. All other statuses
                        // use the current contract item price.
                        decimal contractItemPrice = shipment.ShipmentStatus != ShipmentStatus.Billed ? ContractHeadData.ContractItems.First(x => x.Id == lineItem.ContractItemId).Price : lineItem.Price;
                        decimal contractItemRercoveryPercentage = ContractHeadData.ContractItems.First(x => x.Id == lineItem.ContractItemId).RecoveryPercentage;

                        var shipmentItemRecoveryPercentage = lineItem.RecoveryPercentage;
#pragma warning disable CS0618 // Type or member is obsolete
                        // The extended amount uses TotalNetWeight with the contract item's
                        // recovery percentage. For example, a weight that converts to 10 units at
                        // 90 percent recovery and price 50 adds 10 * 90 / 100 * 50 = 450.
                        shipment.ExtendedAmount += UnitConverter.ConvertToUnit(lineItem.TotalNetWeight, shipmentItemConversionWeight, contractItemConversionWeight) * contractItemRercoveryPercentage / 100 * contractItemPrice;
                        // The delivered amount uses MillNetWeight and the shipment line's own
                        // recovery percentage, with the same price chosen above.
                        shipment.DeliveredAmount += UnitConverter.ConvertToUnit(lineItem.MillNetWeight, shipmentItemConversionWeight, contractItemConversionWeight) * shipmentItemRecoveryPercentage / 100 * contractItemPrice;
#pragma warning restore CS0618 // Type or member is obsolete
                    }
                    catch (Exception ex)
                    {
                        // Wrapping keeps the original exception as InnerException and names the
                        // failing line and shipment.
                        throw new Exception($"An error occured adjusting shipment item '{lineItem.Material}' on shipment number '{shipment.ShipmentNumber}'", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reads ExtendedAmount and DeliveredAmount as already totalled, so it gives correct
        /// adjusted values only after those totals are set. Looping over FullShipmentList covers
        /// every shipment in that list, invoiced or not.
        /// </summary>
        private void ApplyCurrencyFactorToInvoices(GetContractResponse response)
        {
            try
            {
                foreach (var shipment in ContractHeadData.FullShipmentList)
                {
                    if (shipment.InvoiceHeadId != null)
                    {
                        var invoice = response.Invoices.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId);
                        // A shipment whose invoice id is missing from response.Invoices keeps its
                        // previous adjusted amounts unchanged.
                        if (invoice != null)
                        {
                            // The amounts are divided by the invoice's factor. For example, a
                            // factor of 1.25 gives 0.8, so 450 becomes 360.00. A zero factor
                            // throws DivideByZeroException, which is wrapped below.
                            var conversionFactor = 1m / invoice.CurrencyFactor;
#pragma warning disable CS0618 // Type or member is obsolete
                            // MidpointRounding.AwayFromZero rounds 12.345 to 12.35, not to the
                            // banker's 12.34.
                            shipment.AdjustedExtendedAmount = Math.Round(shipment.ExtendedAmount * conversionFactor, 2, MidpointRounding.AwayFromZero);
                            shipment.AdjustedDeliveredAmount = Math.Round(shipment.DeliveredAmount * conversionFactor, 2, MidpointRounding.AwayFromZero);
#pragma warning restore CS0618 // Type or member is obsolete
                        }
                    }
                    else
                    {
#pragma warning disable CS0618 // Type or member is obsolete
                        // Uninvoiced shipments keep their amounts in the contract currency,
                        // rounded to two places the same way.
                        shipment.AdjustedExtendedAmount = Math.Round(shipment.ExtendedAmount, 2, MidpointRounding.AwayFromZero);
                        shipment.AdjustedDeliveredAmount = Math.Round(shipment.DeliveredAmount, 2, MidpointRounding.AwayFromZero);
#pragma warning restore CS0618 // Type or member is obsolete
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a division by zero or a null Invoices list, surfaces as
                // one exception with the cause kept as InnerException.
                throw new Exception("An error occured while applying currency conversion factors to invoices.", ex);
            }
        }

        /// <summary>
        /// Returns an empty list instead of null when the service reports failure, after showing
        /// the failure information in an error box.
        /// </summary>
        private List<CurrencyInformation> AvailableCurrencies()
        {
            var currencyConversions = new List<CurrencyInformation>();
            var currencyConversionResponse = GetCurrencyList(new GetCurrencyListRequest());

            if (currencyConversionResponse.Success)
            {
                currencyConversions.AddRange(currencyConversionResponse.CurrencyList.Select(currencyConversionInformation => currencyConversionInformation));
            }
            else MessageBoxHelper.ShowError(currencyConversionResponse.FailureInformation);

            return currencyConversions;
        }

        #endregion Methods

        #region Async Methods

        #region BeginRecalculateInvoice Method

        /// <summary>
        /// Hands off to GetRecalculateInvoiceTaxes, which takes no arguments.
        /// </summary>
        public void BeginRecalculateInvoice(Guid invoiceId)
        {
            GetRecalculateInvoiceTaxes();
        }

        #endregion BeginRecalculateInvoice Method

        #endregion Async Methods
    }
}
