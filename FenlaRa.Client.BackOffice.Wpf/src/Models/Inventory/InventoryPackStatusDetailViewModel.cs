/*
 * Shows, for one yard and one inventory item, the packs returned by a status report, filtered by
 * pack status, with a count and gross and net totals in the yard's default weight unit.
 * Construction starts a chain of loads: permitted yards, then active inventory for those yards,
 * then the default quick date. The pack grid stays empty until the Sync action calls Update, which
 * sends the chosen dates, yard, statuses and inventory to the report service. Update then fills
 * PackList and binds it to PackView, whose filter keeps only the selected statuses.
 * RefreshPackView reapplies that filter and recomputes the totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// View model behind the pack status screen; inventory and packs are shown through
    /// CollectionViewSource wrappers so filtering and sorting happen in the views, not in the
    /// backing lists.
    /// </summary>
    public class InventoryPackStatusDetailViewModel : ViewModel
    {
        // Privates
        private InventoryQuickListDataModel _selectedInventory;
        /// <summary>
        /// Pack highlighted in the grid; the Pictures action reads its tag number and yard.
        /// </summary>
        private PackDataViewModel _selectedPack;
        /// <summary>
        /// Guid.Empty means no yard is chosen, and then the inventory filter rejects every item.
        /// </summary>
        private Guid _selectedYardId;
        private int _totalPacks;
        /// <summary>
        /// Sum of pack gross weights after conversion to the yard's default unit; CalculateTotals
        /// adds to it, so ResetTotals must run before each recalculation.
        /// </summary>
        private decimal _totalGrossDefault;
        private decimal _totalNetDefault;
        private DateTime _startDate;
        private DateTime _endDate;
        private QuickDate _selectedQuickDate;

        private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
        private ObservableCollection<PackDataViewModel> _packList = new ObservableCollection<PackDataViewModel>();
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// Statuses the user has ticked; PackFilter accepts a pack only if its status is in this
        /// set, so an empty set hides every pack.
        /// </summary>
        private ObservableCollection<EnumsForBinding<PackStatus>> _selectedPackStatusCollection = new ObservableCollection<EnumsForBinding<PackStatus>>();

        /// <summary>
        /// Constructor
        /// </summary>
        public InventoryPackStatusDetailViewModel()
        {
            // Runs first so QuickDates exists before LoadYardList's async chain ends in
            // SetDefaults, which searches it.
            LoadQuickDates();

            InventoryView = new CollectionViewSource();
            // The filter is attached now, but it only runs once LoadInventoryList sets the view's
            // Source.
            InventoryView.Filter += InventoryFilter;
            // Sorting by InventoryName, which LoadInventoryList builds as "Code:
            // PrintDescription", so a code of 101 with description Copper sorts as "101: Copper".
            InventoryView.SortDescriptions.Add(new SortDescription("InventoryName", ListSortDirection.Ascending));

            PackView = new CollectionViewSource();
            PackView.Filter += PackFilter;
            // Packs sort by TagNumber, which Update fills from the report's base tag number.
            PackView.SortDescriptions.Add(new SortDescription("TagNumber", ListSortDirection.Ascending));

            // Starts the async yard load; inventory loading is chained from its success callback,
            // not called here.
            LoadYardList();

            // Each caption comes from TextOptions by binding code; First throws if that code has
            // no entry.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Sync).Text, execute: (a, o) => Update(), brushResourceKey: "CODE.Framework-Icon-Sync"));
            // The Report action is only enabled while the computer setting InventoryTagIsPrint is
            // true.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Report).Text, execute: (a, o) => Print(), canExecute: (a, o) => ComputerSettings.InventoryTagIsPrint, brushResourceKey: "CODE.Framework-Icon-Print"));
            // The setting is checked once here, so the Pictures action exists only if access was
            // allowed when the view model was built.
            if (ComputerSettings.AllowTagPictureAccess)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Pictures).Text, execute: (a, o) => ViewPictures(), canExecute: (a, o) => ComputerSettings.AllowTagPictureAccess, brushResourceKey: "CODE.Framework-Icon-Pictures"));
            }
            // Close hands this model to the controller to close its view.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, execute: (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        // Properties - Titles
        public string ViewTitle { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryPackStatus).Text; } }

        // Properties - Text Display
        public string MaterialDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; } }
        /// <summary>
        /// Every caption property looks its text up again on each get, so any entry missing from
        /// TextOptions throws when the binding reads it.
        /// </summary>
        public string DescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; } }
        public string StartDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.StartDate).Text; } }
        public string EndDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EndDate).Text; } }
        public string QuickDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuickDateOptions).Text; } }
        public string IncludeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuickInclude).Text; } }
        public string TagNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagNumber).Text; } }
        public string PackDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Pack).Text; } }
        public string ClosedDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClosedDate).Text; } }
        /// <summary>
        /// Appends "#" to the pack list caption, for example "Pack List" becomes "Pack List#".
        /// </summary>
        public string PackListNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackList).Text + "#"; } }
        public string GrossDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text; } }
        public string TareDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text; } }
        public string NetDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net).Text; } }
        public string QuantityDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Quantity).Text; } }
        public string UnitOfMeasureAbbreviationDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; } }
        public string StatusDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text; } }
        public string BoughtFromDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BoughtFrom).Text; } }
        public string TotalPacksDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PacksCount).Text; } }
        public string HoverDisclaimer { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.HoverDisclaimer).Text; } }
        public string SelectYardDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectYard).Text; } }

        /// <summary>
        /// Label for the totals unit: "Lb" when the yard default is LB, and "Kg" for any other
        /// setting.
        /// </summary>
        public string DefaultUnitOfMeasureDisplay 
        {
            get
            {
                return YardOptions.DefaultScaleWeight == DefaultScaleWeight.LB ? "Lb" : "Kg";
            }
        }

        // Properties - Bound Data
        public CollectionViewSource InventoryView { get; set; }
        /// <summary>
        /// Replacing the collection does not rebind InventoryView; LoadInventoryList sets the
        /// view's Source to the current list after filling it.
        /// </summary>
        public ObservableCollection<InventoryQuickListDataModel> InventoryList { get { return _inventoryList; } set { _inventoryList = value; NotifyChanged("InventoryList"); } }

        public CollectionViewSource PackView { get; set; }
        public ObservableCollection<PackDataViewModel> PackList { get { return _packList; } set { _packList = value; NotifyChanged("PackList"); } }

        /// <summary>
        /// A null value is stored but raises no change notification, so bindings keep showing the
        /// previous item.
        /// </summary>
        public InventoryQuickListDataModel SelectedInventory { get { return _selectedInventory; } set { _selectedInventory = value; if (_selectedInventory == null) return; NotifyChanged("SelectedInventory"); } }

        /// <summary>
        /// Setting the pack re-evaluates every action's canExecute.
        /// </summary>
        public PackDataViewModel SelectedPack
        {
            get { return _selectedPack; }
            set
            {
                _selectedPack = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// The inventory view is refreshed only for a non-empty yard and an existing View, so
        /// setting Guid.Empty changes the filter's input without reapplying it.
        /// </summary>
        public Guid SelectedYardId { get { return _selectedYardId; } set { _selectedYardId = value; if (_selectedYardId != Guid.Empty && InventoryView != null && InventoryView.View != null) InventoryView.View.Refresh(); NotifyChanged("SelectedYardId"); } }
        public ObservableCollection<YardListDataViewModel> YardList { get { return _yardList; } set { _yardList = value; NotifyChanged("YardList"); } }

        /// <summary>
        /// Count of packs that pass the status filter and have an inventory id, set by
        /// CalculateTotals.
        /// </summary>
        public int TotalPacks { get { return _totalPacks; } set { _totalPacks = value; NotifyChanged("TotalPacks"); } }
        public decimal TotalGrossDefault { get { return _totalGrossDefault; } set { _totalGrossDefault = value; NotifyChanged("TotalGrossDefault"); } }
        public decimal TotalNetDefault { get { return _totalNetDefault; } set { _totalNetDefault = value; NotifyChanged("TotalNetDefault"); } }

        /// <summary>
        /// Builds a new collection from the PackStatus enum on every read, so bound lists get fresh
        /// instances each time.
        /// </summary>
        public ObservableCollection<EnumsForBinding<PackStatus>> PackStatusCollection { get { return new ObservableCollection<EnumsForBinding<PackStatus>>(EnumSupport.GetEnumForBinding<PackStatus>()); } }
        public ObservableCollection<EnumsForBinding<PackStatus>> SelectedPackStatusCollection { get { return _selectedPackStatusCollection; } set { _selectedPackStatusCollection = value; NotifyChanged("SelectedPackStatusCollection"); } }

        /// <summary>
        /// The pack filter does not use dates; the range only reaches the data through the report
        /// parameters that Update sends.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                // Reapplies the status filter and recomputes totals for the packs already loaded;
                // no new data is fetched.
                RefreshPackView();
                NotifyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RefreshPackView();
                NotifyChanged("EndDate");
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        /// <summary>
        /// Selecting a quick date marks the chosen entry as selected.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                // Dereferences the value, so assigning null, including when SetDefaults finds no
                // Yesterday entry, throws here.
                _selectedQuickDate.IsSelected = true;

                NotifyChanged("SelectedQuickDate");
            }
        }

        // Functions
        private void CalculateTotals()
        {
            // Counts and sums only the filtered view, not PackList, so packs hidden by status are
            // left out of the totals.
            List<PackDataViewModel> dataProjection = new List<PackDataViewModel>();

            foreach (var item in (PackView.View))
            {
                PackDataViewModel model = new PackDataViewModel();
                // Each view item is copied into a new PackDataViewModel before it is checked and
                // summed.
                Mapper.Map(item, model);

                // Items with an empty InventoryId are not counted or summed.
                if (model.InventoryId != Guid.Empty)
                    dataProjection.Add(model);
            }

            TotalPacks = dataProjection.Count;
            dataProjection.ForEach(
                itm =>
                { 
                    // The yard default is parsed by name into ConversionWeight, so both enums need
                    // matching member names or Enum.Parse throws.
                    ConversionWeight defaults = (ConversionWeight)System.Enum.Parse(typeof(ConversionWeight),  YardOptions.DefaultScaleWeight.ToString());
                    // An empty unit counts as "LB"; any other unit string must name a
                    // ConversionWeight member or the parse throws.
                    ConversionWeight conversion = (ConversionWeight)System.Enum.Parse(typeof(ConversionWeight), itm.UnitOfMeasure == string.Empty ? "LB" : itm.UnitOfMeasure);

                    // Gross
                    TotalGrossDefault += Math.Round(UnitConverter.ConvertToUnit(itm.GrossWeight, conversion, defaults),2);

                    // Net
                    TotalNetDefault += Math.Round(UnitConverter.ConvertToUnit(itm.NetWeight, conversion, defaults),2);   
                });
        }

        /// <summary>
        /// Filter for InventoryView: keeps only items whose YardId equals the selected yard.
        /// </summary>
        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
                return;

            // Direct cast; the view's Source is always InventoryList, so each item is an
            // InventoryQuickListDataModel.
            InventoryQuickListDataModel itm = (InventoryQuickListDataModel)e.Item;

            if (SelectedYardId == Guid.Empty)
            {
                e.Accepted = false;
                return;
            }

            e.Accepted = itm.YardId == SelectedYardId;

            // Raises a change notification for InventoryView once for each accepted or rejected
            // item.
            NotifyChanged("InventoryView");
        }

        /// <summary>
        /// Calls the back office service; when the call yields null or another type,
        /// PopulateNullResponse supplies the response, which callers then test through Success.
        /// </summary>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            return new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
        }

        /// <summary>
        /// Loads active inventory for every yard in YardList at once; switching yards later only
        /// refilters these items and does not call the service again.
        /// </summary>
        private void LoadInventoryList()
        {
            // Cleared before the async call, so the list is empty while loading and stays empty if
            // the call fails.
            InventoryList.Clear();

            List<Guid> yardList = new List<Guid>();
            foreach (YardListDataViewModel itm in YardList)
            {
                FenlaRa.Service.Contracts.BackOffice.YardListInformation model = new FenlaRa.Service.Contracts.BackOffice.YardListInformation();
                // Each yard entry is mapped into the service contract type only to read its Id.
                Mapper.Map(itm, model);

                yardList.Add(model.Id);
            }

            // With no permitted yards the request falls back to the configured yard, so it never
            // carries an empty yard list.
            if (!yardList.Any())
                yardList.Add(YardOptions.YardId);

            AsyncWorker.Execute
                (
                    () =>
                    {
                        GetInventoryListRequest request = new GetInventoryListRequest
                        {
                            ActiveOnly = true,
                            Yards = yardList
                        };

                        return GetInventoryList(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            // Items are added in Code order; the view then sorts them again by
                            // InventoryName.
                            foreach (InventoryListInformation info in response.InventoryItems.OrderBy(o => o.Code))
                            {
                                InventoryQuickListDataModel newItem = new InventoryQuickListDataModel
                                {
                                    Id = info.Id,
                                    InventoryName = info.Code + ": " + info.PrintDescription,
                                    YardId = info.YardId,
                                    Code = info.Code,
                                    PrintDescription = info.PrintDescription,
                                    CumulativeLoose = info.CumulativeLoose,
                                    Price = info.Price,
                                    PriceUnitOfMeasure = info.DefaultUnitOfMeasure,
                                    DefaultUnitOfMeasure = info.DefaultUnitOfMeasure,
                                    AverageCost = info.AverageCost,
                                    TotalAvailable = info.TotalAvailable,
                                    TotalOnHand = info.TotalOnHand,
                                    
                                };

                                InventoryList.Add(newItem);
                            }

                            // Assigning Source creates the view and runs InventoryFilter over
                            // every item with the yard already chosen in LoadYardList.
                            InventoryView.Source = InventoryList;

                            // Selects the default quick date only after inventory has loaded
                            // successfully.
                            SetDefaults();
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                    this,
                    ModelStatus.LoadingData
                );
        }

        private void SetDefaults()
        {
            // Picks the Yesterday entry; if the list has none, FirstOrDefault returns null and the
            // SelectedQuickDate setter throws.
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.Yesterday);
        }

        /// <summary>
        /// Builds the quick date list once, passing this model to GetDefaultList; later calls keep
        /// the existing list.
        /// </summary>
        private void LoadQuickDates()
        {
            if (QuickDates == null)
                QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
        }

        /// <summary>
        /// Asks the security service which yards the user may use, with the same null-response
        /// fallback as GetInventoryList.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<FenlaRa.Service.Contracts.Security.ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private void LoadYardList()
        {
            AsyncWorker.Execute
                (
                    () =>
                    {
                        return GetYardsPermission(new GetYardsPermissionRequest());
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            // Groups by Id and keeps the first entry in each group, so a yard
                            // returned twice appears only once.
                            foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                            {
                                YardListDataViewModel model = new YardListDataViewModel();
                                Mapper.Map(yard, model);

                                YardList.Add(model);
                            }

                            // Picks the configured yard if it is among the permitted ones;
                            // otherwise SelectedYardId stays Empty and the inventory list shows
                            // nothing until a yard is chosen.
                            YardListDataViewModel defaultYard = YardList.FirstOrDefault(yard => yard.Id == YardOptions.YardId);
                            if (defaultYard != null) 
                                SelectedYardId = defaultYard.Id;

                            // Inventory loading starts here, after YardList is filled, because its
                            // request is built from that list.
                            LoadInventoryList();
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                    this,
                    ModelStatus.LoadingData
                );
        }

        /// <summary>
        /// Does nothing until Update has given PackView a Source, because before that View is null.
        /// </summary>
        private void RefreshPackView()
        {
            if (PackView == null) 
                return;

            if (PackView.View == null) 
                return;

            PackView.View.Refresh();
            // Totals are zeroed before CalculateTotals adds to them; without this each refresh
            // would add onto the previous sums.
            ResetTotals();
            CalculateTotals();
        }

        /// <summary>
        /// Status filter for PackView; dates, yard and inventory have already been applied by the
        /// report request in Update.
        /// </summary>
        private void PackFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null) 
                return;

            PackDataViewModel filterItem = (PackDataViewModel) e.Item;

            // Accepts the pack only if its status is among the selected statuses.
            e.Accepted = SelectedPackStatusCollection.Any ( status => status.ItemType == filterItem.PackStatus);

            NotifyChanged("PackView");
        }

        private void Print()
        {
            // The report is looked up by name before the view check, so the lookup runs even when
            // there is nothing to print.
            Guid reportId = Helper.LoadInternalReport("InventoryTagSummary").ReportId; 
            
            if (PackView == null || PackView.View == null)
                return;

            List<PackDataViewModel> dataProjection = new List<PackDataViewModel>();

            // Reads SourceCollection, the unfiltered PackList, so the printed pack ids include
            // packs that the status filter hides.
            foreach (var item in (PackView.View.SourceCollection))
            {
                PackDataViewModel model = new PackDataViewModel();
                Mapper.Map(item, model);

                if (model.InventoryId != Guid.Empty)
                    dataProjection.Add(model);
            }
            
            ObservableCollection<ReportParameterOptionViewModel> availableoptions = new ObservableCollection<ReportParameterOptionViewModel>();

            dataProjection.ForEach
                (
                    pack =>
                    {
                        // Each pack becomes one option carrying only its Id.
                        ReportParameterOptionViewModel option = new ReportParameterOptionViewModel { GuidValue = pack.Id };
                        availableoptions.Add(option);
                    }
                );

            // The report receives two filters: the pack id list and the selected yard.
            List<ReportParameterViewModel> parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "PackIds",
                    AvailableOptions = availableoptions,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.GenericList
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = SelectedYardId,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.Yard
                }
            };

            Helper.PreviewReportById(reportId, parameters);
        }

        /// <summary>
        /// Builds the filters for the inventory status report: date range, the single selected
        /// yard, the ticked statuses, the selected inventory item and an inventory group with no
        /// value.
        /// </summary>
        private List<ReportParameterInformation> GetInventoryStatusReportParameters()
        {
            List<ReportParameterInformation> reportParameters = new List<ReportParameterInformation>();

            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "StartDateTime",
                DateValue = StartDate,
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.StartDate
            });

            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "EndDateTime",
                DateValue = EndDate,
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.EndDate
            });

            List<ReportParameterOptionInformation> list = new List<ReportParameterOptionInformation>
            {
                new ReportParameterOptionInformation
                {
                    // The yard list holds only the currently selected yard, even though inventory
                    // was loaded for every permitted yard.
                    GuidValue = SelectedYardId
                }
            };

            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "YardList",
                ReportParameterOptions = list,
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.YardList
            });

            List<ReportParameterOptionInformation> packStatusList = new List<ReportParameterOptionInformation>();
            foreach (EnumsForBinding<PackStatus> status in SelectedPackStatusCollection)
            {
                 // Each ticked status goes in as its enum value; with none ticked this parameter
                 // carries an empty list.
                 packStatusList.Add (new ReportParameterOptionInformation
                    {EnumValue = status.Value});
            }

            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "PackStatusList",
                ReportParameterOptions = packStatusList,
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.PackStatus
            });

            List<ReportParameterOptionInformation> inventoryList = new List<ReportParameterOptionInformation>
            {
                new ReportParameterOptionInformation
                {
                    // Reads SelectedInventory.Id, so callers must ensure an inventory item is
                    // selected; Update checks for null before building these parameters.
                    GuidValue = SelectedInventory.Id
                }
            };

            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "InventoryList",
                ReportParameterOptions = inventoryList,
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.Inventory
            });
            
            // Sent with IsFilter set but no options or value.
            reportParameters.Add(new ReportParameterInformation
            {
                ParameterName = "InventoryGroup",
                IsFilter = true,
                ParameterType = ReportParameterControlTypes.Inventory
            });

            return reportParameters;
        }

        /// <summary>
        /// Zeroes the three totals so CalculateTotals can add from zero.
        /// </summary>
        private void ResetTotals()
        {
            TotalPacks = 0;
            TotalGrossDefault = 0;
            TotalNetDefault = 0;
        }

        /// <summary>
        /// Requests the inventory status report rows, with the same null-response fallback as the
        /// other service calls.
        /// </summary>
        private static InventoryStatusReportResponse InventoryStatusReport(InventoryStatusReportRequest request)
        {
            return new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.InventoryStatusReport(request)) as InventoryStatusReportResponse ?? ServiceHelper.PopulateNullResponse<InventoryStatusReportResponse>();
        }

        /// <summary>
        /// Handler for the Sync action: reloads packs for the current selection and then refilters
        /// and totals them.
        /// </summary>
        private void Update()
        {
            // The grid is emptied before the null check, so pressing Sync with no inventory
            // selected clears it and loads nothing.
            PackList.Clear();

            if (SelectedInventory == null)
                return;

            AsyncWorker.Execute
                (
                    () =>
                    {
                        // Parameters are built in the first delegate, which reads the dates, yard,
                        // statuses and inventory as they are when it runs.
                        List<ReportParameterInformation> reportParameters = GetInventoryStatusReportParameters();

                        var request = new InventoryStatusReportRequest
                        {
                            Parameters = reportParameters
                        };

                        return InventoryStatusReport(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            foreach (InventoryStatusReportInformation info in response.ReportData.Collection)
                            {
                                PackDataViewModel newItem = new PackDataViewModel();
                                Mapper.Map(info, newItem);

                                // The status arrives as a string and is parsed by name; a value
                                // that names no PackStatus member throws.
                                newItem.PackStatus = (PackStatus)Enum.Parse(typeof(PackStatus), info.PackStatus);
                                // An empty pack list string becomes 0; any other value must be a
                                // whole number or Int32.Parse throws.
                                newItem.PackListNumber = info.PackList == string.Empty ? 0 : Int32.Parse(info.PackList);
                                // The displayed TagNumber is the report's base tag number, while
                                // the report's own TagNumber is kept as InternalPackNumber.
                                newItem.TagNumber = info.BaseTagNumber;
                                newItem.InternalPackNumber = info.TagNumber;
                                newItem.Id = info.PackId;

                                PackList.Add(newItem);
                            }

                            // Binding the source creates the view that RefreshPackView then
                            // filters and totals.
                            PackView.Source = PackList;

                            RefreshPackView();
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                    this,
                    ModelStatus.LoadingData
                );
        }

        /// <summary>
        /// Opens pictures for the highlighted pack by its tag number and yard.
        /// </summary>
        private void ViewPictures()
        {
            if (SelectedPack == null)
            {
                // With no pack selected, only a warning status message is shown.
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ItemNotSelected), ApplicationStatus.Warning);
                return;
            }

            Jpegger.ViewPictureByTagNumber(SelectedPack.TagNumber, SelectedPack.YardId);
        }
    }
}
