/*
 * A WPF view model that gathers the parameter values a user picks before a report runs, raising
 * change notifications for the bound view. Each date and cash-drawer setter also copies its value
 * into the matching ReportParameterViewModel in Parameters, located by control type or by name, so
 * Parameters carries the values used for the report. Date setters also clear the matching
 * quick-date selection once the typed date moves to a different day, so a preset never stays
 * selected for a custom range. The reportId constructor first runs InitializeObjects through the
 * default constructor, then records the report identity, loads the previous instance and saved
 * templates, and finally calls InitializeClass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using Telerik.Reporting;
using Telerik.ReportViewer.Wpf;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service .Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    #region ViewModel
    [Serializable]
    public partial class ViewReportParameterViewModel : ViewModel
    {
        private string _accountManagerName;
        private string _customerIndustryName;
        private string _accountTypeName;
        private AgedPayablesFilter _agedPayablesFilter;
        private UserDefinedComboListViewModel _cashDrawer;
        private ObservableCollection<UserDefinedComboListViewModel> _cashDrawerList;
        private string _category;
        private string _certificateType;
        private string _checkAccountName;
        private string _commodity;
        private string _commodityGroupName;
        private CommoditySort _commoditySortFilter;
        private CompanyType _companyTypeFilter;
        private BuyCustomerType _customerTypeFilter;
        /// <summary>
        /// Backing fields for the comparative range; the start feeds the
        /// InventoryActivityDateBetweenControl parameter and the end feeds the
        /// InventoryActivityDateBetweenCurrentControl parameter.
        /// </summary>
        private DateTime _comparativeendDate;
        private DateTime _comparativestartDate;
        private Guid _currencyId;
        private ObservableCollection<CurrencyModel> _currencyCollection;
        private ParameterCustomerFilter _customerFilter;
        private string _customerName;
        private ParameterDateFilter _dateFilter;
        /// <summary>
        /// Start and end of three independent ranges; each numbered pair writes into a single
        /// DateRangeControl1, 2 or 3 parameter, the start as DateValue and the end as
        /// SecondaryDateValue.
        /// </summary>
        private DateTime _dateRangeEnd1;
        private DateTime _dateRangeEnd2;
        private DateTime _dateRangeEnd3;
        private DateTime _dateRangeStart1;
        private DateTime _dateRangeStart2;
        private DateTime _dateRangeStart3;
        private CustomerListDateFilter _customerDateFilter;
        private ParameterCustomerRankingValue _customerRankingValue;
        private ParameterServiceHistoryValue _serviceHistoryValue;
        private Guid _drawerId;
        private ObservableCollection<UserDefinedComboListViewModel> _drawerList;
        private string _drawersName;
        private string _drawerTypeName;
        private DateTime _endDate;
        private GlChecks _glChecks;
        private GlPostPurchasesBy _glPostPurchasesBy;
        private GlPostPurchasesTo _glPostPurchasesTo;
        private GraphTimeScaleFilter _graphTimeScaleFilter;
        private GroupYardParent _groupYardParentFilter;
        private string _inventory;
        private InventoryActivityReportFilter? _inventoryActivityFilter;
        /// <summary>
        /// Preset date lists: _quickDates serves StartDate, EndDate and range 1, _quickDates2
        /// serves range 2, _quickDates3 serves range 3, and _quickDatesCompare serves the
        /// comparative dates.
        /// </summary>
        private ObservableCollection<QuickDate> _quickDates;
        private ObservableCollection<QuickDate> _quickDates2;
        private ObservableCollection<QuickDate> _quickDates3;
        private ObservableCollection<QuickDate> _quickDatesCompare;
        private WorkOrderStatus? _workOrderStatusFilter;
        private TruckDateFilter? _truckDateFilter;
        private TruckGroupByFilter? _truckGroupByFilter;
        private TruckOrderByFilter? _truckOrderByFilter;
        private ContainerStatus? _containerStatusFilter;
        private ContainerDateFilter? _containerDateFilter;
        private DriverDateFilter? _driverDateFilter;
        private ContainerOrderByFilter? _containerOrderByFilter;
        private string _inventoryGroup;
        private ObservableCollection<InventoryQuickListDataModel> _inventoryItems;
        private ObservableCollection<DateTime> _inventoryMonths;
        private string _inventoryName;
        private InvoiceTransferStatusFilter _invoiceTransferStatusFilter;
        private string _menuName;
        private bool _multiyardAccess;
        private string _packStatus;
        private PackStatus? _packStatusFilter;
        private string _paymentMethodName;
        private PeriodicTotalsGroup _periodicTotalsFilter;
        private string _reportName;
        /// <summary>
        /// The selected saved template and the list it is picked from, typed by ReportInformation.
        /// </summary>
        private ReportTemplateInformation<ReportInformation> _savedReportTemplate;
        private List<ReportTemplateInformation<ReportInformation>> _savedReportTemplateList;
        private string _savedTemplateText;
        private ParameterScalePurchaseFilter _scalePurchaseFilter;
        private AbbreviatedUSTerritoriesandStates _searchCustomerbyState;
        private InventoryQuickListDataModel _selectedInventoryItem;
        private DateTime _selectedinventoryMonth;
        private BookingListDataViewModel _selectedBooking;
        private DispatchContainerListDataViewModel _selectedContainer;
        private QuickDate _selectedQuickDate;
        private QuickDate _selectedQuickDate1;
        private QuickDate _selectedQuickDate2;
        private QuickDate _selectedQuickDate3;
        private QuickDate _selectedQuickDateCompare;
        private YardListDataViewModel _selectedYard;
        private ShipmentInvoiceStatusFilter _shipmentInvoiceStatusFilter;
        private DateTime _startDate;
        private string _transactionTypes;
        private string _voidTypes;
        private string _containerTypes;
        private string _workOrderStatuses;
        private string _truckStatuses;
        private string _truckTypes;
        private string _trucks;
        private string _yardLocations;
        private string _containers;
        private string _containerStatuses;
        private string _drivers;
        private string _userName;
        private ObservableCollection<YardListDataViewModel> _yardList;
        private string _yardName;
        private List<Guid> _yards;
        private bool _yesNoMonth;
        private bool _yesNoSpecial;
        private bool _yesNoWeek;
        private bool _yesNoHeld;
        private bool _yesNoClosed;
        private string _text;

        /// <summary>
        /// A public delegate field rather than an event, so any code holding this object can
        /// replace or invoke it directly; nothing in this class raises it.
        /// </summary>
        public EventHandler<PropertyChangedEventArgs> PropertyChangedHandler;

        #region Properties and Constructors

        /// <summary>
        /// Every date and cash-drawer setter searches and edits this collection, so it must be
        /// assigned before any of those setters runs or they throw on a null reference.
        /// </summary>
        public ObservableCollection<ReportParameterViewModel> Parameters { get; set; }

        /// <summary>
        /// Parameterless constructor; the reportId overload chains here through this(), so
        /// InitializeObjects always runs before any report-specific setup.
        /// </summary>
        public ViewReportParameterViewModel()
        {
            InitializeObjects();
        }

        //Constructor to fill Category 
        public ViewReportParameterViewModel(Guid reportId, string reportName = "",
            string category = "")
            : this()
        {
            // Identity values are assigned before the loaders below run, so those loaders already
            // see ReportId, ReportName and Category set.
            ReportId = reportId;
            ReportName = reportName;
            Category = category;
            // Called with the same report id; it runs before the saved templates are loaded and
            // before InitializeClass.
            LoadPreviousinstance(reportId);
            // Saved templates are looked up by report id together with the current
            // YardOptions.YardId, so the list depends on the yard active when the model is built.
            LoadSavedTemplates(reportId, YardOptions.YardId);
            // Runs last, after the previous instance and the templates have been loaded.
            InitializeClass();
        }

        /// <summary>
        /// The multi-yard picker and both quick-date panels start collapsed, and parameter editing
        /// starts enabled, until later code changes these flags.
        /// </summary>
        private Visibility _multiYardSelectVisibility = Visibility.Collapsed;

        private bool _parametersEnabled = true;

        private Visibility _quickDateVisibility = Visibility.Collapsed;

        private Visibility _quickDateVisibilityCompare = Visibility.Collapsed;

        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                NotifyChanged("Category");
            }
        }

        /// <summary>
        /// Replacing the whole collection raises CurrencyCollection; adding or removing items
        /// relies on ObservableCollection's own notifications.
        /// </summary>
        public ObservableCollection<CurrencyModel>  CurrencyCollection
        {
            get
            {
                return _currencyCollection;
            }
            set
            {
                _currencyCollection = value;
                NotifyChanged("CurrencyCollection");
            }
        }
        #endregion

        #region GraphDetails

        /// <summary>
        /// Display names used by the graph-detail options, each with a plain notifying setter; the
        /// Get...Command actions declared at the end of the class share these names.
        /// </summary>
        public string AccountManagerName
        {
            get { return _accountManagerName; }
            set
            {
                _accountManagerName = value;
                NotifyChanged("AccountManagerName");
            }
        }

        public string CustomerIndustryName
        {
            get { return _customerIndustryName; }
            set
            {
                _customerIndustryName = value;
                NotifyChanged("CustomerIndustryName");
            }
        }

        public string CommodityGroupName
        {
            get { return _commodityGroupName; }
            set
            {
                _commodityGroupName = value;
                NotifyChanged("CommodityGroupName");
            }
        }

        public string AccountTypeName
        {
            get { return _accountTypeName; }
            set
            {
                _accountTypeName = value;
                NotifyChanged("AccountTypeName");
            }
        }

        #endregion

        /// <summary>
        /// Selecting a drawer also pushes its Id into the report parameter named cashdrawerid.
        /// </summary>
        public UserDefinedComboListViewModel CashDrawer
        {
            get { return _cashDrawer; }
            set
            {
                _cashDrawer = value;
                // A null selection is stored but raises no notification and leaves the parameter's
                // GuidValue as it was.
                if (_cashDrawer != null)
                {
                    NotifyChanged("CashDrawer");
                    // The name is lower-cased before comparison, so a parameter named CashDrawerId
                    // in any casing matches; only the first match is updated.
                    var cashDrawerParameter = Parameters.FirstOrDefault(model => model.ParameterName.ToLowerInvariant() == "cashdrawerid");
                    if (cashDrawerParameter != null)
                        cashDrawerParameter.GuidValue = value.Id;
                }
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> CashDrawerList
        {
            get { return _cashDrawerList; }
            set
            {
                _cashDrawerList = value;
                NotifyChanged("CashDrawerList");
            }
        }

        public string CheckAccountName
        {
            get { return _checkAccountName; }
            set
            {
                _checkAccountName = value;
                NotifyChanged("CheckAccountName");
            }
        }

        /// <summary>
        /// Auto-property with no change notification, so the view sees a new collection only if it
        /// is assigned before binding.
        /// </summary>
        public ObservableCollection<CommodityListDataViewModel> Commodities { get; set; }

        public string Commodity
        {
            get { return _commodity; }
            set
            {
                _commodity = value;
                NotifyChanged("Commodity");
            }
        }

        public string CertificateType
        {
            get { return _certificateType; }
            set
            {
                _certificateType = value;
                NotifyChanged("CertificateType");
            }
        }

        public object Content { get; set; }

        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
                NotifyChanged("CustomerName");
            }
        }

        /// <summary>
        /// Raises no notification; setting it can instead trigger a reload of the cash-drawer data.
        /// </summary>
        public Guid DrawerId
        {
            get { return _drawerId; }
            set
            {
                _drawerId = value;

                // DateTime.MinValue counts as an unset date, so LoadCashDrawer runs only once a
                // drawer and both ends of the date range are present.
                if (_drawerId != Guid.Empty && StartDate != DateTime.MinValue && EndDate != DateTime.MinValue)
                {
                    LoadCashDrawer();
                }
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> DrawerList
        {
            get { return _drawerList; }
            set
            {
                _drawerList = value;
                NotifyChanged("DrawerList");
            }
        }

        public string DrawersName
        {
            get { return _drawersName; }
            set
            {
                _drawersName = value;
                NotifyChanged("DrawersName");
            }
        }

        public string DrawerTypeName
        {
            get { return _drawerTypeName; }
            set
            {
                _drawerTypeName = value;
                NotifyChanged("DrawerTypeName");
            }
        }

        /// <summary>
        /// Besides storing the value, the setter syncs the start-date parameter, may reload the
        /// cash drawer, and may drop the selected quick date, all before StartDate is announced.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                // Only the first DateFieldControl parameter is treated as the start date.
                var startParam =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateFieldControl);
                if (startParam != null)
                {
                    startParam.DateValue = _startDate;
                }
                else if(Parameters.Any(model => model.ParameterType == ReportParameterControlTypes. InventoryActivityDateBetweenControl))
                {
                    // Inventory-activity reports have no DateFieldControl, so one named
                    // MyStartDate is added; since it has that control type, later sets find and
                    // update it instead of adding another.
                    ReportParameterViewModel parameter = new ReportParameterViewModel()
                    {
                        ParameterType = ReportParameterControlTypes.DateFieldControl,
                        ParameterName = "MyStartDate",
                        DateValue = _startDate, IsFilter = true
                         
                    };
                    Parameters.Add(parameter);
                }

                // Any start-date change on a report with a cash-drawer control reloads the drawer
                // data for the new period.
                if (Parameters.Any(model => model.ParameterType == ReportParameterControlTypes.CashDrawerControl))
                {
                    LoadCashDrawer();
                }

                // QuickDates must be non-null here. Both sides are reduced to the start of the
                // day, so a preset stays selected when the days match even if the times differ.
                var qd = QuickDates.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _startDate.GetStartOfDay() != qd.StartDate.GetStartOfDay())
                {
                    // Clearing the selection lets the view show that the dates no longer follow a
                    // preset.
                    SelectedQuickDate = null;
                }

                NotifyChanged("StartDate");
            }
        }

        /// <summary>
        /// The stored end is widened with GetEndOfDay, so a report ending on a day includes that
        /// whole day whatever time the picker supplied.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value.GetEndOfDay();

                // The end date goes to the first parameter whose type is either
                // EndDateFieldControl or FilteredDateFieldControl, whichever appears first in
                // Parameters.
                var endparam=
                   Parameters.FirstOrDefault(
                       model => model.ParameterType == ReportParameterControlTypes.EndDateFieldControl ||
                                model.ParameterType == ReportParameterControlTypes.FilteredDateFieldControl);
                if ( endparam != null)
                {
                    endparam.DateValue = _endDate;
                }
                else if (Parameters.Any(model => model.ParameterType == ReportParameterControlTypes.InventoryActivityDateBetweenCurrentControl))
                {
                    // Mirrors the start-date case: when only the inventory-activity current
                    // control exists, a MyEndDate parameter of type EndDateFieldControl is added
                    // once and later sets update it.
                    ReportParameterViewModel parameter = new ReportParameterViewModel()
                    {
                        ParameterType = ReportParameterControlTypes.EndDateFieldControl,
                        ParameterName = "MyEndDate",
                        DateValue = _endDate,
                        IsFilter = true

                    };
                    Parameters.Add(parameter);
                }

                // As with StartDate, a cash-drawer report reloads its drawer data whenever the end
                // changes.
                if (Parameters.Any(model => model.ParameterType == ReportParameterControlTypes.CashDrawerControl))
                {
                    LoadCashDrawer();
                }

                // Compared by calendar day; because _endDate is already end-of-day, both sides are
                // normalised with GetStartOfDay before comparing.
                var qd = QuickDates.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _endDate.GetStartOfDay() != qd.EndDate.GetStartOfDay())
                {
                    SelectedQuickDate = null;
                }
                NotifyChanged("EndDate");
            }
        }

        /// <summary>
        /// Range 1 shares QuickDates and SelectedQuickDate with StartDate and EndDate; ranges 2 and
        /// 3 use their own preset lists and selections.
        /// </summary>
        public DateTime DateRangeStart1
        {
            get { return _dateRangeStart1; }
            set
            {
                _dateRangeStart1 = value;
                // The start of a range goes into DateValue of the first matching DateRangeControl1
                // parameter; if none exists the value is only stored locally.
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl1);
                if (parameter != null)
                {
                    parameter.DateValue = value;
                }
                var qd = QuickDates.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _startDate.GetStartOfDay() != qd.StartDate.GetStartOfDay())
                {
                    SelectedQuickDate = null;
                }
                NotifyChanged("DateRangeStart1");
            }
        }

        /// <summary>
        /// The range end is stored as the end of its day, so the whole final day falls inside the
        /// range.
        /// </summary>
        public DateTime DateRangeEnd1
        {
            get { return _dateRangeEnd1; }
            set
            {
                _dateRangeEnd1 = value.GetEndOfDay();
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl1);
                if (parameter != null)
                {
                    // The end travels in SecondaryDateValue of the same parameter that holds the
                    // start, so one parameter carries the whole range.
                    parameter.SecondaryDateValue = _dateRangeEnd1;
                }
                var qd = QuickDates.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _endDate.GetStartOfDay() != qd.EndDate.GetStartOfDay())
                {
                    SelectedQuickDate = null;
                }
                NotifyChanged("DateRangeEnd1");
            }
        }

        /// <summary>
        /// Same pattern as range 1, but bound to DateRangeControl2 and to QuickDates2 and
        /// SelectedQuickDate2.
        /// </summary>
        public DateTime DateRangeStart2
        {
            get { return _dateRangeStart2; }
            set
            {
                _dateRangeStart2 = value;
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl2);
                if (parameter != null)
                {
                    parameter.DateValue = value;
                }
                var qd = QuickDates2.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _startDate.GetStartOfDay() != qd.StartDate.GetStartOfDay())
                {
                    SelectedQuickDate2 = null;
                }
                NotifyChanged("DateRangeStart2");
            }
        }

        public DateTime DateRangeEnd2
        {
            get { return _dateRangeEnd2; }
            set
            {
                _dateRangeEnd2 = value.GetEndOfDay();
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl2);
                if (parameter != null)
                {
                    parameter.SecondaryDateValue = _dateRangeEnd2;
                }
                var qd = QuickDates2.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _endDate.GetStartOfDay() != qd.EndDate.GetStartOfDay())
                {
                    SelectedQuickDate2 = null;
                }
                NotifyChanged("DateRangeEnd2");
            }
        }

        /// <summary>
        /// Same pattern again for DateRangeControl3, QuickDates3 and SelectedQuickDate3.
        /// </summary>
        public DateTime DateRangeStart3
        {
            get { return _dateRangeStart3; }
            set
            {
                _dateRangeStart3 = value;
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl3);
                if (parameter != null)
                {
                    parameter.DateValue = value;
                }
                var qd = QuickDates3.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _startDate.GetStartOfDay() != qd.StartDate.GetStartOfDay())
                {
                    SelectedQuickDate3 = null;
                }
                NotifyChanged("DateRangeStart3");
            }
        }

        public DateTime DateRangeEnd3
        {
            get { return _dateRangeEnd3; }
            set
            {
                _dateRangeEnd3 = value.GetEndOfDay();
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.DateRangeControl3);
                if (parameter != null)
                {
                    parameter.SecondaryDateValue = _dateRangeEnd3;
                }
                var qd = QuickDates3.FirstOrDefault(qd2 => qd2.IsSelected);
                if (qd != null && _endDate.GetStartOfDay() != qd.EndDate.GetStartOfDay())
                {
                    SelectedQuickDate3 = null;
                }
                NotifyChanged("DateRangeEnd3");
            }
        }

        /// <summary>
        /// The comparative end is widened to end of day and written as DateValue of the
        /// InventoryActivityDateBetweenCurrentControl parameter.
        /// </summary>
        public DateTime ComparativeEndDate
        {
            get { return _comparativeendDate; }
            set
            {
                _comparativeendDate = value.GetEndOfDay();
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.InventoryActivityDateBetweenCurrentControl);
                if (parameter != null)
                {
                    parameter.DateValue = _comparativeendDate;
                }

                // With no comparative preset list the setter returns here, so the preset check and
                // the rest of the setter are skipped.
                if (QuickDatesCompare == null)
                {
                    return;
                }
               var qd = QuickDatesCompare.FirstOrDefault(qd2 => qd2.IsSelected);
                // Reads the just-stored value back through the property and compares by calendar
                // day, like EndDate.
                if (qd != null && ComparativeEndDate.GetStartOfDay() != qd.EndDate.GetStartOfDay())
                {
                    SelectedQuickDateCompare = null;
                }

                NotifyChanged("ComparativeEndDate");
            }
        }

        /// <summary>
        /// The comparative start is written as DateValue of the InventoryActivityDateBetweenControl
        /// parameter and stored without normalising the time.
        /// </summary>
        public DateTime ComparativeStartDate
        {
            get { return _comparativestartDate; }
            set
            {
                _comparativestartDate = value;
                var parameter =
                    Parameters.FirstOrDefault(
                        model => model.ParameterType == ReportParameterControlTypes.InventoryActivityDateBetweenControl);
                if (parameter != null)
                {
                    parameter.DateValue = value;
                }
                // Same early return as the comparative end when no preset list exists.
                if (QuickDatesCompare == null)
                {
                    return;
                }

                var qd = QuickDatesCompare.FirstOrDefault(qd2 => qd2.IsSelected);
                // Unlike the other date setters, this check compares the full DateTime, so a start
                // on the preset's day but at a different time still clears
                // SelectedQuickDateCompare.
                if (qd != null && ComparativeStartDate != qd.StartDate)
                {
                    SelectedQuickDateCompare = null;
                }
                NotifyChanged("ComparativeStartDate");
            }
        }

        /// <summary>
        /// Command slots for the graph-detail lookups; this class never assigns them, so they stay
        /// null until other code sets them.
        /// </summary>
        public ViewAction GetAccountManagerCommand { set; get; }

        public ViewAction GetCustomerIndustryCommand { set; get; }

        public ViewAction GetCommodityGroupCommand { set; get; }

        public ViewAction GetAccountTypeCommand { set; get; }
    }
    #endregion
}
