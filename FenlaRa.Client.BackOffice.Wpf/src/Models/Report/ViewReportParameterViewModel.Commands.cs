/*
 * Declares the bindable surface of the report-parameter view model: command slots for loading pick
 * lists and quick dates, enum option lists for filter drop-downs, the selected filter values, and
 * assorted display state. The option lists are fetched from EnumSupport.GetEnumForBinding on every
 * read, with no caching here, and DateFilterList also trims entries based on the DateFilter
 * parameter's default value and the report name. Every setter in the filter region stores its
 * value, raises NotifyChanged, then passes the matching ReportParameterControlTypes value and the
 * new value to OnPropertyChanged. Setters in the public-properties region only raise
 * NotifyChanged. DateFilterList and ParametersEnabled both search the Parameters collection, so it
 * must be non-null before either is used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        #region Load Items Commands

        /// <summary>
        /// Command slots are plain auto-properties with no change notification, so a binding that
        /// has already read one will not see a later assignment; they need to be set before the
        /// view binds to them.
        /// </summary>
        public ViewAction GetAllYardCommand { get; set; }
        public ViewAction GetBookingCommand { get; set; }
        public ViewAction GetVoidTypesCommand { get; set; }
        public ViewAction GetContainerTypesCommand { get; set; }
        public ViewAction GetWorkOrderCommand { get; set; }
        public ViewAction GetTrucksCommand { get; set; }
        public ViewAction GetTruckStatusesCommand { get; set; }
        public ViewAction GetTruckTypesCommand { get; set; }
        public ViewAction GetContainersCommand { get; set; }
        public ViewAction GetDriversCommand { get; set; }
        public ViewAction GetCertificateTypeCommand { get; set; }
        public ViewAction GetContainerCommand { get; set; }
        public ViewAction GetContainerStatusesCommand { get; set; }
        public ViewAction GetYardLocationsCommand { get; set; }
        public ViewAction GetCheckingAccountsCommand { get; set; }
        public ViewAction GetCustomerCommand { get; set; }

        /// <summary>
        /// Same pattern as the slots above: assigned elsewhere, read by the view, and no
        /// notification on assignment.
        /// </summary>
        public ViewAction GetDrawerCommand { get; set; }
        public ViewAction GetDrawerInstancesCommand { get; set; }
        public ViewAction GetDrawerTypeCommand { get; set; }

        /// <summary>
        /// Further load-item slots; like the rest of this region, replacing one after the view has
        /// bound does not refresh the binding.
        /// </summary>
        public ViewAction GetInventoryCommand { get; set; }
        public ViewAction GetInventoryGroupCommand { get; set; }
        public ViewAction GetMenuCommand { get; set; }
        public ViewAction GetMultiCommodityCommand { get; set; }
        public ViewAction GetMultiInventoryCommand { get; set; }
        public ViewAction GetPackStatusCommand { get; set; }
        public ViewAction GetPaymentTypeCommand { get; set; }
        public ViewAction GetTransactionsCommand { get; set; }
        public ViewAction GetUserCommand { get; set; }
        public ViewAction GetYardCommand { get; set; }
        #endregion

        #region Load Quick Date Commands

        /// <summary>
        /// Three numbered quick-date slots, un-notified auto-properties like the load commands;
        /// each is populated and bound independently.
        /// </summary>
        public ViewAction GetQuickDateCommand1 { get; set; }
        public ViewAction GetQuickDateCommand2 { get; set; }
        public ViewAction GetQuickDateCommand3 { get; set; }

        #endregion

        #region Report Enum Filter Lists

        /// <summary>
        /// Each option list in this region calls GetEnumForBinding on every get, so the view
        /// receives whatever that call returns at bind time; nothing here caches or filters the
        /// result except DateFilterList.
        /// </summary>
        public List<EnumsForBinding<GlChecks>> GlChecksList
        {
            // A re-read of the property, such as a rebind, calls GetEnumForBinding again instead
            // of reusing an earlier result.
            get { return EnumSupport.GetEnumForBinding<GlChecks>(); }
        }

        public List<EnumsForBinding<GlPostPurchasesTo>> GlPostPurchasesToList
        {
            get { return EnumSupport.GetEnumForBinding<GlPostPurchasesTo>(); }
        }

        public List<EnumsForBinding<GlPostPurchasesBy>> GlPostPurchasesByList
        {
            get { return EnumSupport.GetEnumForBinding<GlPostPurchasesBy>(); }
        }

        public List<EnumsForBinding<GraphTimeScaleFilter>> GraphTimeScaleFilterList
        {
            get { return EnumSupport.GetEnumForBinding<GraphTimeScaleFilter>(); }
        }

        public List<EnumsForBinding<GroupYardParent>> GroupYardParentFilterList
        {
            get { return EnumSupport.GetEnumForBinding<GroupYardParent>(); }
        }

        public List<EnumsForBinding<InventoryActivityReportFilter>> InventoryActivityFilterList
        {
            get { return EnumSupport.GetEnumForBinding<InventoryActivityReportFilter>(); }
        }

        public List<EnumsForBinding<TruckDateFilter>> TruckDateFilterList
        {
            get { return EnumSupport.GetEnumForBinding<TruckDateFilter>(); }
        }

        public List<EnumsForBinding<TruckOrderByFilter>> TruckOrderByFilterList
        {
            get { return EnumSupport.GetEnumForBinding<TruckOrderByFilter>(); }
        }

        public List<EnumsForBinding<TruckGroupByFilter>> TruckGroupByFilterList
        {
            get { return EnumSupport.GetEnumForBinding<TruckGroupByFilter>(); }
        }

        public List<EnumsForBinding<WorkOrderStatus>> WorkOrderStatusFilterList
        {
            get { return EnumSupport.GetEnumForBinding<WorkOrderStatus>(); }
        }

        public List<EnumsForBinding<ContainerDateFilter>> ContainerDateFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ContainerDateFilter>(); }
        }

        public List<EnumsForBinding<ContainerStatus>> ContainerStatusFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ContainerStatus>(); }
        }

        public List<EnumsForBinding<DriverDateFilter>> DriverDateFilterList
        {
            get { return EnumSupport.GetEnumForBinding<DriverDateFilter>(); }
        }

        public List<EnumsForBinding<ContainerOrderByFilter>> ContainerOrderByFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ContainerOrderByFilter>(); }
        }

        public List<EnumsForBinding<PackStatus>> PackStatusFilterList
        {
            get { return EnumSupport.GetEnumForBinding<PackStatus>(); }
        }

        public List<EnumsForBinding<InvoiceTransferStatusFilter>> InvoiceTransferStatusFilterList
        {
            get { return EnumSupport.GetEnumForBinding<InvoiceTransferStatusFilter>(); }
        }

        public List<EnumsForBinding<ParameterScalePurchaseFilter>> ScalePurchaseFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ParameterScalePurchaseFilter>(); }
        }

        public List<EnumsForBinding<ShipmentInvoiceStatusFilter>> ShipmentInvoiceStatusFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ShipmentInvoiceStatusFilter>(); }
        }

        public List<EnumsForBinding<PeriodicTotalsGroup>> PeriodicTotalsFilterList
        {
            get { return EnumSupport.GetEnumForBinding<PeriodicTotalsGroup>(); }
        }

        public List<EnumsForBinding<CommoditySort>> CommoditySortFilterList
        {
            get { return EnumSupport.GetEnumForBinding<CommoditySort>(); }
        }

        public List<EnumsForBinding<CompanyType>> CompanyTypeFilterList
        {
            get { return EnumSupport.GetEnumForBinding<CompanyType>(); }
        }

        public List<EnumsForBinding<BuyCustomerType>> CustomerTypeFilterList
        {
            get { return EnumSupport.GetEnumForBinding<BuyCustomerType>(); }
        }

        public List<EnumsForBinding<ParameterCustomerFilter>> CustomerFilterList
        {
            get { return EnumSupport.GetEnumForBinding<ParameterCustomerFilter>(); }
        }

        public List<EnumsForBinding<AgedPayablesFilter>> AgedPayablesFilterList
        {
            get { return EnumSupport.GetEnumForBinding<AgedPayablesFilter>(); }
        }

        /// <summary>
        /// Unlike the other option lists, this one depends on instance state: Parameters must be
        /// non-null, and ReportName must be non-null whenever a DateFilter parameter exists whose
        /// default is not "Void".
        /// </summary>
        public List<EnumsForBinding<ParameterDateFilter>> DateFilterList
        {
            get
            {
                // The returned list is trimmed in place by position below, so it must hold at
                // least four entries for the first branch and at least three for the second, or
                // RemoveAt throws ArgumentOutOfRangeException.
                var response = EnumSupport.GetEnumForBinding<ParameterDateFilter>();
                // Only the first parameter of DateFilter type is consulted; any later ones are
                // ignored.
                var param =
                Parameters.FirstOrDefault(
                    parameter => parameter.ParameterType == ReportParameterControlTypes.DateFilter);
                // Short-circuit evaluation means ReportName is lowered and searched only when a
                // DateFilter parameter exists and its default is not exactly "Void". The string
                // comparison is case-sensitive, but the "void" report-name test is
                // case-insensitive because the name is lowered first.
                if (param != null && param.DefaultValue != "Void" && !ReportName.ToLower().Contains("void"))
                {
                    // First branch: drops only the fourth entry. With entries [A, B, C, D, E] the
                    // result is [A, B, C, E].
                    response.RemoveAt(3);
                    return response;
                }
                // Second branch, reached when there is no DateFilter parameter, its default is
                // "Void", or the report name contains "void". Removing at index 1 twice drops the
                // second and third entries because the list shifts after each removal: [A, B, C,
                // D, E] becomes [A, C, D, E], then [A, D, E].
                response.RemoveAt(1);
                response.RemoveAt(1);
                return response;
            }
        }


        public List<EnumsForBinding<CustomerListDateFilter>> CustomerDateFilterList
        {
            get { return EnumSupport.GetEnumForBinding<CustomerListDateFilter>(); }
        }

        public List<EnumsForBinding<ParameterCustomerRankingValue>> CustomerRankingValueList
        {
            get { return EnumSupport.GetEnumForBinding<ParameterCustomerRankingValue>(); }
        }

        public List<EnumsForBinding<ParameterServiceHistoryValue>> ServiceHistoryValueList
        {
            get { return EnumSupport.GetEnumForBinding<ParameterServiceHistoryValue>(); }
        }

        #endregion

        #region Report Enum Filters

        /// <summary>
        /// The filter properties below all share one setter shape, and the order of its steps is
        /// fixed: the backing field is written first, so both the view refresh and
        /// OnPropertyChanged read the new value rather than the old one.
        /// </summary>
        public Guid CurrencyId
        {
            get { return _currencyId; }
            set
            {
                // No equality check precedes the write, so assigning the same value still raises
                // both notifications.
                _currencyId = value;
                // Refreshes any binding on this property before OnPropertyChanged runs.
                NotifyChanged("CurrencyId");
                // Tags the new value with the Currency control type so the receiver can tell which
                // parameter changed; every setter in this region pairs its value with its own
                // ReportParameterControlTypes member.
                OnPropertyChanged(ReportParameterControlTypes.Currency, _currencyId);
            }
        }

        /// <summary>
        /// Non-nullable enum filters like this one start at the enum's default value until
        /// assigned.
        /// </summary>
        public GlChecks GlChecks
        {
            get { return _glChecks; }
            set
            {
                _glChecks = value;
                NotifyChanged("GlChecks");
                OnPropertyChanged(ReportParameterControlTypes.GlChecks, _glChecks);
            }
        }

        public GlPostPurchasesBy GlPostPurchasesBy
        {
            get { return _glPostPurchasesBy; }
            set
            {
                _glPostPurchasesBy = value;
                NotifyChanged("GlPostPurchasesBy");
                OnPropertyChanged(ReportParameterControlTypes.GlPostPurchasesBy, _glPostPurchasesBy);
            }
        }

        public GlPostPurchasesTo GlPostPurchasesTo
        {
            get { return _glPostPurchasesTo; }
            set
            {
                _glPostPurchasesTo = value;
                NotifyChanged("GlPostPurchasesTo");
                OnPropertyChanged(ReportParameterControlTypes.GlPostPurchasesTo, _glPostPurchasesTo);
            }
        }

        public GraphTimeScaleFilter GraphTimeScaleFilter
        {
            get { return _graphTimeScaleFilter; }
            set
            {
                _graphTimeScaleFilter = value;
                NotifyChanged("GraphTimeScaleFilter");
                OnPropertyChanged(ReportParameterControlTypes.GraphTimeScaleFilter, _graphTimeScaleFilter);
            }
        }

        public GroupYardParent GroupYardParentFilter
        {
            get { return _groupYardParentFilter; }
            set
            {
                _groupYardParentFilter = value;
                NotifyChanged("GroupYardParentFilter");
                OnPropertyChanged(ReportParameterControlTypes.GroupYardParent, _groupYardParentFilter);
            }
        }

        /// <summary>
        /// Nullable filters such as this one can be cleared; a null assignment is stored and
        /// forwarded to OnPropertyChanged just like a real value.
        /// </summary>
        public InventoryActivityReportFilter? InventoryActivityFilter
        {
            get { return _inventoryActivityFilter; }
            set
            {
                // Stored as-is, with no check that the value is a defined member of the enum.
                _inventoryActivityFilter = value;
                NotifyChanged("InventoryActivityFilter");
                OnPropertyChanged(ReportParameterControlTypes.InventoryActivityFilter, _inventoryActivityFilter);
            }
        }

        public TruckDateFilter? TruckDateFilter
        {
            get { return _truckDateFilter; }
            set
            {
                _truckDateFilter = value;
                NotifyChanged("TruckDateFilter");
                OnPropertyChanged(ReportParameterControlTypes.TruckDateFilter, _truckDateFilter);
            }
        }

        public TruckOrderByFilter? TruckOrderByFilter
        {
            get { return _truckOrderByFilter; }
            set
            {
                _truckOrderByFilter = value;
                NotifyChanged("TruckOrderByFilter");
                OnPropertyChanged(ReportParameterControlTypes.TruckOrderByFilter, _truckOrderByFilter);
            }
        }

        public TruckGroupByFilter? TruckGroupByFilter
        {
            get { return _truckGroupByFilter; }
            set
            {
                _truckGroupByFilter = value;
                NotifyChanged("TruckGroupByFilter");
                OnPropertyChanged(ReportParameterControlTypes.TruckGroupByFilter, _truckGroupByFilter);
            }
        }

        public WorkOrderStatus? WorkOrderStatusFilter
        {
            get { return _workOrderStatusFilter; }
            set
            {
                _workOrderStatusFilter = value;
                NotifyChanged("WorkOrderStatusFilter");
                // The control type sent here is WorkOrderStatusList rather than a name matching
                // the property, so a receiver keyed on control type sees this value under that
                // member.
                OnPropertyChanged(ReportParameterControlTypes.WorkOrderStatusList, _workOrderStatusFilter);
            }
        }

        public ContainerDateFilter? ContainerDateFilter
        {
            get { return _containerDateFilter; }
            set
            {
                _containerDateFilter = value;
                NotifyChanged("ContainerDateFilter");
                OnPropertyChanged(ReportParameterControlTypes.ContainerDateFilter, _containerDateFilter);
            }
        }

        public DriverDateFilter? DriverDateFilter
        {
            get { return _driverDateFilter; }
            set
            {
                _driverDateFilter = value;
                NotifyChanged("DriverDateFilter");
                OnPropertyChanged(ReportParameterControlTypes.DriverDateFilter, _driverDateFilter);
            }
        }

        public ContainerOrderByFilter? ContainerOrderByFilter
        {
            get { return _containerOrderByFilter; }
            set
            {
                _containerOrderByFilter = value;
                NotifyChanged("ContainerOrderByFilter");
                OnPropertyChanged(ReportParameterControlTypes.ContainerOrderByFilter, _containerOrderByFilter);
            }
        }

        public ContainerStatus? ContainerStatusFilter
        {
            get { return _containerStatusFilter; }
            set
            {
                _containerStatusFilter = value;
                NotifyChanged("ContainerStatusFilter");
                // Likewise forwarded under ContainerStatusList rather than a name matching the
                // property.
                OnPropertyChanged(ReportParameterControlTypes.ContainerStatusList, _containerStatusFilter);
            }
        }

        public PackStatus? PackStatusFilter
        {
            get { return _packStatusFilter; }
            set
            {
                _packStatusFilter = value;
                NotifyChanged("PackStatusFilter");
                OnPropertyChanged(ReportParameterControlTypes.PackStatusFilter, _packStatusFilter);
            }
        }

        /// <summary>
        /// From here the filters are non-nullable again, so the view cannot clear them to null;
        /// they can only be switched to another member.
        /// </summary>
        public InvoiceTransferStatusFilter InvoiceTransferStatusFilter
        {
            get { return _invoiceTransferStatusFilter; }
            set
            {
                _invoiceTransferStatusFilter = value;
                NotifyChanged("InvoiceTransferStatusFilter");
                OnPropertyChanged(ReportParameterControlTypes.InvoiceTransferStatusFilter, _invoiceTransferStatusFilter);
            }
        }

        public ParameterScalePurchaseFilter ScalePurchaseFilter
        {
            get { return _scalePurchaseFilter; }
            set
            {
                _scalePurchaseFilter = value;
                NotifyChanged("ScalePurchaseFilter");
                OnPropertyChanged(ReportParameterControlTypes.ScalePurchaseFilter, _scalePurchaseFilter);
            }
        }

        public ShipmentInvoiceStatusFilter ShipmentInvoiceStatusFilter
        {
            get { return _shipmentInvoiceStatusFilter; }
            set
            {
                _shipmentInvoiceStatusFilter = value;
                NotifyChanged("ShipmentInvoiceStatusFilter");
                OnPropertyChanged(ReportParameterControlTypes.ShipmentInvoiceStatusFilter, _shipmentInvoiceStatusFilter);
            }
        }

        public PeriodicTotalsGroup PeriodicTotalsFilter
        {
            get { return _periodicTotalsFilter; }
            set
            {
                _periodicTotalsFilter = value;
                NotifyChanged("PeriodicTotalsFilter");
                OnPropertyChanged(ReportParameterControlTypes.PeriodicTotalsGroup, _periodicTotalsFilter);
            }
        }

        public AgedPayablesFilter AgedPayablesFilter
        {
            get { return _agedPayablesFilter; }
            set
            {
                _agedPayablesFilter = value;
                NotifyChanged("AgedPayablesFilter");
                OnPropertyChanged(ReportParameterControlTypes.AgedPayablesFilter, _agedPayablesFilter);
            }
        }

        public CommoditySort CommoditySortFilter
        {
            get { return _commoditySortFilter; }
            set
            {
                _commoditySortFilter = value;
                NotifyChanged("CommoditySortFilter");
                OnPropertyChanged(ReportParameterControlTypes.CommoditySort, _commoditySortFilter);
            }
        }

        public CompanyType CompanyTypeFilter
        {
            get { return _companyTypeFilter; }
            set
            {
                _companyTypeFilter = value;
                NotifyChanged("CompanyTypeFilter");
                OnPropertyChanged(ReportParameterControlTypes.CompanyType, _companyTypeFilter);
            }
        }

        /// <summary>
        /// The backing field, the NotifyChanged name and the property name differ here, so bindings
        /// receive the change notification under the name passed below.
        /// </summary>
        public BuyCustomerType BuyCustomerTypeFilter
        {
            get { return _customerTypeFilter; }
            set
            {
                _customerTypeFilter = value;
                NotifyChanged("CustomerTypeFilter");
                OnPropertyChanged(ReportParameterControlTypes.BuyCustomerType, _customerTypeFilter);
            }
        }

        public ParameterCustomerFilter CustomerFilter
        {
            get { return _customerFilter; }
            set
            {
                _customerFilter = value;
                NotifyChanged("CustomerFilter");
                OnPropertyChanged(ReportParameterControlTypes.CustomerFilter, _customerFilter);
            }
        }

        /// <summary>
        /// Holds the selection made from DateFilterList; the setter does not check that the chosen
        /// value is among the entries that list kept after trimming.
        /// </summary>
        public ParameterDateFilter DateFilter
        {
            get { return _dateFilter; }
            set
            {
                _dateFilter = value;
                NotifyChanged("DateFilter");
                OnPropertyChanged(ReportParameterControlTypes.DateFilter, _dateFilter);
            }
        }

        public CustomerListDateFilter CustomerDateFilter
        {
            get { return _customerDateFilter; }
            set
            {
                _customerDateFilter = value;
                NotifyChanged("CustomerDateFilter");
                OnPropertyChanged(ReportParameterControlTypes.CustomerListDateFilter, _customerDateFilter);
            }
        }

        public ParameterCustomerRankingValue CustomerRankingValue
        {
            get { return _customerRankingValue; }
            set
            {
                _customerRankingValue = value;
                NotifyChanged("CustomerRankingValue");
                OnPropertyChanged(ReportParameterControlTypes.CustomerRankingValue, _customerRankingValue);
            }
        }

        public ParameterServiceHistoryValue ServiceHistoryValue
        {
            get { return _serviceHistoryValue; }
            set
            {
                _serviceHistoryValue = value;
                NotifyChanged("ServiceHistoryValue");
                OnPropertyChanged(ReportParameterControlTypes.ServiceHistoryValue, _serviceHistoryValue);
            }
        }

        /// <summary>
        /// Free-text parameter; null or empty strings are stored and forwarded unchanged under the
        /// Text control type.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                NotifyChanged("Text");
                OnPropertyChanged(ReportParameterControlTypes.Text, _text);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setters from here on only raise NotifyChanged and never call OnPropertyChanged, so
        /// changes to these values reach the view but are not reported as parameter changes.
        /// </summary>
        public string Inventory
        {
            get { return _inventory; }
            set
            {
                _inventory = value;
                NotifyChanged("Inventory");
            }                
        }

        public string InventoryGroup
        {
            get { return _inventoryGroup; }
             set
            {
                _inventoryGroup = value;
                NotifyChanged("InventoryGroup");
            }
        }

        /// <summary>
        /// Replacing the whole collection raises a notification, but adding to or removing from the
        /// existing collection is reported by ObservableCollection itself, not by this setter.
        /// </summary>
        public ObservableCollection<InventoryQuickListDataModel> InventoryItems
        {
            get { return _inventoryItems; }
            set
            {
                _inventoryItems = value;
                NotifyChanged("InventoryItems");
            }
        }

        /// <summary>
        /// Same split as InventoryItems: reassigning raises InventoryMonths, while edits inside the
        /// collection rely on its own change events.
        /// </summary>
        public ObservableCollection<DateTime> InventoryMonths
        {
            get { return _inventoryMonths; }
            set
            {
                _inventoryMonths = value;
                NotifyChanged("InventoryMonths");
            }
        }

        public string InventoryName
        {
            get { return _inventoryName; }
            set
            {
                _inventoryName = value;
                NotifyChanged("InventoryName");
            }
        }

        public string MenuName
        {
            get { return _menuName; }
            set
            {
                _menuName = value;
                NotifyChanged("MenuName");
            }
        }

        /// <summary>
        /// Usually driven by the ParametersEnabled setter, though it can also be set directly; a
        /// direct write is overwritten the next time ParametersEnabled is assigned while a
        /// YardCheckbox parameter exists.
        /// </summary>
        public Visibility MultiYardSelectVisibility
        {
            get { return _multiYardSelectVisibility; }
            set
            {
                _multiYardSelectVisibility = value;
                NotifyChanged("MultiYardSelectVisibility");
            }
        }

        /// <summary>
        /// A string property sharing its name with the PackStatus enum type; the typed selection
        /// lives in PackStatusFilter, and this setter forwards nothing to OnPropertyChanged.
        /// </summary>
        public string PackStatus
        {
            get { return _packStatus; }
            set
            {
                _packStatus = value;
                NotifyChanged("PackStatus");
            }
        }

        /// <summary>
        /// Assigning this also drives the multi-yard selector's visibility, and the setter searches
        /// Parameters, so Parameters must be non-null.
        /// </summary>
        public bool ParametersEnabled
        {
            get { return _parametersEnabled; }
            set
            {
                // The field is written before the checks below so both branches test the new
                // value.
                _parametersEnabled = value;
                // Only the presence of a YardCheckbox parameter matters here; its own fields are
                // not read.
                var multiYardSelect =
                Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.YardCheckbox);
                // Visibility is the inverse of the enabled flag: disabling the parameters shows
                // the multi-yard selector and enabling them collapses it. With no YardCheckbox
                // parameter neither branch runs, and the visibility keeps whatever value it
                // already had.
                if (!_parametersEnabled && multiYardSelect != null)
                {
                    MultiYardSelectVisibility = Visibility.Visible;
                }
                else if (_parametersEnabled && multiYardSelect != null)
                {
                    // Collapsed rather than Hidden, so the selector also gives up its layout
                    // space.
                    MultiYardSelectVisibility = Visibility.Collapsed;
                }
                // Raised after any visibility change, so bindings receive
                // MultiYardSelectVisibility first and ParametersEnabled second.
                NotifyChanged("ParametersEnabled");

            }
        }

        public string PaymentMethodName
        {
            get { return _paymentMethodName; }
            set
            {
                _paymentMethodName = value;
                NotifyChanged("PaymentMethodName");
            }
        }

        /// <summary>
        /// Plain auto-property with no notification, so the view does not learn when it is
        /// replaced; whatever is assigned here is what the rest of the class reads back.
        /// </summary>
        public ReportGenericPropertiesInformation SavedProperties { get; set; }

        #endregion
    }
}
