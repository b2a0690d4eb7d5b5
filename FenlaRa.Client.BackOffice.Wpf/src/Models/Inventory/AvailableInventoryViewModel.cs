/*
 * Loads packs with the Closed status from the back-office service for the chosen yards and merges
 * them into summaries keyed by yard, inventory and print description. The summaries are shown
 * through a sorted, grouped and filtered collection view, and the totals are worked out from the
 * rows that view lets through. The constructor prepares the collections and actions, fills the
 * yard list synchronously and selects a default yard, then starts an asynchronous pack load.
 * Changing the yard selection or the description filter reloads the packs, while changing the
 * search text or the search field only re-filters the view and recomputes the totals. The field
 * _loadPacksRequest is shared by all loads so that only the newest response is applied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Windows.Data;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary> View Model for AvailableInventory</summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class AvailableInventoryViewModel : ViewModel
    {
        #region property declarations

        /// <summary>
        /// The total fields (gross, net and tare weight, quantity and pack count) are written only
        /// by CalculateTotals, so they describe the rows visible through the filtered view rather
        /// than every loaded summary.
        /// </summary>
        private decimal _grossWeight;
        private ICollection<EnumsForBinding<InventoryAvailableFilter>> _inventoryAvailableFilterTypes;
        private decimal _netWeight;
        private int _numberofPacks;
        private ObservableCollection<PacksSummaryDataViewModel> _packsSummaries;
        /// <summary>
        /// Default collection view over _packsSummaries; it adds the sorting, the grouping by yard
        /// and the search filter, and it is what the totals and the selection logic read.
        /// </summary>
        private ICollectionView _packsSummariesView;
        /// <summary>
        /// Search text that PacksSummariesViewFilter matches against the field chosen by
        /// _selectedSearchFilter; null or empty shows every row.
        /// </summary>
        private string _packsSummariesViewSearchString;
        private decimal _quantity;
        private ICollection<EnumsForBinding<InventoryAvailableSearchFilter>> _searchFilterTypes;
        private InventoryAvailableFilter _selectedInventoryAvailableFilter;
        private PacksSummaryDataViewModel _selectedPacksSummary;
        private InventoryAvailableSearchFilter _selectedSearchFilter;
        /// <summary>
        /// Its Ids become the YardIds of each pack request; GetYardResults refills this same
        /// instance in place rather than replacing it.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _selectedYards;
        private string _selectedYardsDisplay;
        private decimal _tareWeight;
        private ObservableCollection<YardListDataViewModel> _yards;
        /// <summary>
        /// Incremented by each LoadPacks call; a response is applied only if its captured value
        /// still equals this field, so a slower, older response cannot overwrite a newer one.
        /// </summary>
        private int _loadPacksRequest;

        #endregion 

        /// <summary>Constructor</summary>
        public AvailableInventoryViewModel()
        {
            // InitializeData must run first because it creates the collections and the view that
            // the actions, LoadYards and LoadPacks all use.
            InitializeData();
            LoadActions();

            // Runs synchronously, so Yards is filled and the default yard is in SelectedYards
            // before the next load reads them; the load's response also needs Yards to resolve
            // yard names.
            LoadYards();
            // With the initial filter assignment this makes two asynchronous loads. Only the
            // response of the latest one clears PacksSummaries and refills it.
            LoadPacks();
        }

        #region public actions

        /// <summary> ViewActionLite Select Yards</summary>
        public ViewActionLite GetYardsCommand { get; set; }
        /// <summary> Gets or sets GrossWeight</summary>
        public decimal GrossWeight
        {
            get
            {
                return _grossWeight;
            }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
            }
        }
        /// <summary> Gets or sets InventoryAvailableFilterTypes</summary>
        public ICollection<EnumsForBinding<InventoryAvailableFilter>> InventoryAvailableFilterTypes
        {
            get
            {
                return _inventoryAvailableFilterTypes;
            }
            set
            {
                _inventoryAvailableFilterTypes = value;
                NotifyChanged("InventoryAvailableFilterTypes");
            }
        }
        /// <summary>Gets or sets Labels</summary>
        public AvailableInventoryLabels Labels { get; set; }
        /// <summary> Gets or sets NetWeight</summary>
        public decimal NetWeight
        {
            get
            {
                return _netWeight;
            }
            set
            {
                _netWeight = value;
                NotifyChanged("NetWeight");
            }
        }
        /// <summary> Gets or sets NumberOfPacks</summary>
        public int NumberOfPacks
        {
            get
            {
                return _numberofPacks;
            }
            set
            {
                _numberofPacks = value;
                NotifyChanged("NumberOfPacks");
            }
        }
        /// <summary>
        /// Opens the details of SelectedPacksSummary; when nothing is selected, the action does
        /// nothing.
        /// </summary>
        public ViewAction PacksDetailsCommand { get; set; }
        /// <summary> Gets or sets PacksSummaries</summary>
        public ObservableCollection<PacksSummaryDataViewModel> PacksSummaries
        {
            get
            {
                return _packsSummaries;
            }
            set
            {
                _packsSummaries = value;
                NotifyChanged("PacksSummaries");
            }
        }
        /// <summary> Gets or sets PacksSummariesView</summary>
        public ICollectionView PacksSummariesView
        {
            get
            {
                return _packsSummariesView;
            }
            set
            {
                _packsSummariesView = value;
                NotifyChanged("PacksSummariesView");
            }
        }
        /// <summary> ViewActionLite PacksSummariesViewClearSearch</summary>
        public ViewActionLite PacksSummariesViewClearSearchCommand { get; set; }
        /// <summary> Gets or sets PacksSummariesViewSearchString</summary>
        public string PacksSummariesViewSearchString
        {
            get
            {
                return _packsSummariesViewSearchString;
            }
            set
            {
                // Returning early on an unchanged value avoids a needless refresh of the view and
                // a recount of the totals.
                if (_packsSummariesViewSearchString == value)
                {
                    return;
                }
                _packsSummariesViewSearchString = value;
                NotifyChanged("PacksSummariesViewSearchString");
                // CalculateTotals enumerates the view, so both the refresh and the recount need
                // the view to exist.
                if (PacksSummariesView != null)
                {
                    PacksSummariesView.Refresh();
                    CalculateTotals();
                }
            }
        }
        /// <summary> Gets or sets Quantity</summary>
        public decimal Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
                NotifyChanged("Quantity");
            }
        }
        /// <summary> Gets or sets SearchFilterTypes</summary>
        public ICollection<EnumsForBinding<InventoryAvailableSearchFilter>> SearchFilterTypes
        {
            get
            {
                return _searchFilterTypes;
            }
            set
            {
                _searchFilterTypes = value;
                NotifyChanged("SearchFilterTypes");
            }
        }
        /// <summary> Gets or sets SelectedInventoryAvailableFilter</summary>
        public InventoryAvailableFilter SelectedInventoryAvailableFilter
        {
            get
            {
                return _selectedInventoryAvailableFilter;
            }
            set
            {
                // Reloads only on a real change, because the selected filter decides the
                // UseInventoryPrintDescription flag sent with the pack request, and so changes how
                // packs are returned.
                if (_selectedInventoryAvailableFilter == value)
                {
                    return;
                }
                _selectedInventoryAvailableFilter = value;
                NotifyChanged("SelectedInventoryAvailableFilter");
                LoadPacks();
            }
        }
        /// <summary> Gets or sets SelectedPacksSummary</summary>
        public PacksSummaryDataViewModel SelectedPacksSummary
        {
            get
            {
                return _selectedPacksSummary;
            }
            set
            {
                _selectedPacksSummary = value;
                NotifyChanged("SelectedPacksSummary");
            }
        }
        /// <summary> Gets or sets SelectedSearchFilter</summary>
        public InventoryAvailableSearchFilter SelectedSearchFilter
        {
            get
            {
                return _selectedSearchFilter;
            }
            set
            {
                if (_selectedSearchFilter == value)
                {
                    return;
                }
                _selectedSearchFilter = value;
                NotifyChanged("SelectedSearchFilter");
                // A new search field clears the old text; if the text is already empty, its setter
                // returns early and the view is not refreshed, which leaves every row visible.
                PacksSummariesViewSearchString = string.Empty;
            }
        }
        /// <summary> Gets or sets SelectedYards</summary>
        public ObservableCollection<YardListDataViewModel> SelectedYards
        {
            get
            {
                return _selectedYards;
            }
            set
            {
                _selectedYards = value;
                NotifyChanged("SelectedYards");
            }
        }
        /// <summary> Gets or sets SelectedYardsDisplay</summary>
        public string SelectedYardsDisplay
        {
            get
            {
                return _selectedYardsDisplay;
            }
            set
            {
                _selectedYardsDisplay = value;
                NotifyChanged("SelectedYardsDisplay");
            }
        }
        /// <summary> ViewActionLite Sort</summary>
        public ViewActionLite SortCommand { get; set; }

        /// <summary> Gets or sets TareWeight</summary>
        public decimal TareWeight
        {
            get
            {
                return _tareWeight;
            }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
            }
        }
        /// <summary> Gets or sets Yards</summary>
        public ObservableCollection<YardListDataViewModel> Yards
        {
            get
            {
                return _yards;
            }
            set
            {
                _yards = value;
                NotifyChanged("Yards");
            }
        }
        #endregion 

        /// <summary>Calculate Totals</summary>
        private void CalculateTotals()
        {
            // Each total enumerates the view, so it sums only summaries that pass the current
            // filter. For example, visible summaries holding 2 and 3 packs give NumberOfPacks = 5,
            // and the weight and quantity totals add the matching values of those same five packs.
            NumberOfPacks = PacksSummariesView.Cast<PacksSummaryDataViewModel>().Sum(x => x.Packs.Count);
            Quantity = PacksSummariesView.Cast<PacksSummaryDataViewModel>().Sum(x => x.Packs.Sum(y => y.Quantity));
            GrossWeight = PacksSummariesView.Cast<PacksSummaryDataViewModel>().Sum(x => x.Packs.Sum(y => y.GrossWeight));
            TareWeight = PacksSummariesView.Cast<PacksSummaryDataViewModel>().Sum(x => x.Packs.Sum(y => y.TareWeight));
            NetWeight = PacksSummariesView.Cast<PacksSummaryDataViewModel>().Sum(x => x.Packs.Sum(y => y.NetWeight));
        }
        /// <summary>Call Service: GetPacksByPackStatus</summary>
        private static GetPacksByPackStatusResponse GetPacksByPackStatus(GetPacksByPackStatusRequest request)
        {
            // A result that is null or not of the expected type is replaced by
            // PopulateNullResponse, so callers can check Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByPackStatus(request)) as GetPacksByPackStatusResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetPacksByPackStatusResponse>();
            return response;
        }
        /// <summary>Gets PacksDetails</summary>
        private void GetPacksDetails()
        {
            //No Data Available
            if (SelectedPacksSummary == null)
            {
                return;
            }

            // The packs are copied into a new list, so the details view gets its own list instance
            // while the pack objects themselves are still shared.
            var options = new List<PackDataViewModel>(SelectedPacksSummary.Packs);
            Controller.Action("Inventory", "AvailablePacksDetails", new ActionArgs<List<PackDataViewModel>>(options));
        }
        /// <summary>Get Yard Results</summary>
        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            // Invoked when the multi-select yard lookup closes; a cancelled lookup or an
            // unexpected model leaves the selection and the loaded packs untouched.
            var model = args.ViewResult.Model as YardLookupMultiSelectViewModel;
            if (model == null || model.IsCancel)
            {
                return;
            }

            // The collection is refilled in place rather than replaced, which keeps the instance
            // that LoadPacks and ViewReport read.
            SelectedYards.Clear();
            foreach (var y in model.SelectedYards)
            {
                SelectedYards.Add(y);
            }
            // The display text depends on the number of distinct yards: zero gives "None", one
            // gives that yard's name, and two or more give "Many Yards".
            var distinctYards = SelectedYards.Distinct().ToList();

            if (!distinctYards.Any())
            {
                SelectedYardsDisplay = "None";
            }
            else if (distinctYards.Count() == 1)
            {
                SelectedYardsDisplay = SelectedYards[0].Name;
            }
            else
            {
                SelectedYardsDisplay = "Many Yards";
            }
            NotifyChanged("SelectedYardsDisplay");
            // A new yard selection changes the YardIds of the request, so the packs are reloaded.
            LoadPacks();
        }
        /// <summary>Select Yards</summary>
        private void GetYards(object o)
        {
            // The lookup receives the current selection as its starting state, and its result is
            // handled in GetYardResults once the view closes.
            var resultSink = new ViewResultEventSinks {ViewClosed = GetYardResults};
            Controller.Action("Yard", "YardLookupMultiSelect", new ModelArgs<ObservableCollection<YardListDataViewModel>>(SelectedYards), resultSink);
        }
        /// <summary>Call Service: GetYardsPermission</summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Uses the same call-then-substitute pattern as GetPacksByPackStatus, but against the
            // security service.
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }
        /// <summary>Initialize Data</summary>
        private void InitializeData()
        {
            Labels = new AvailableInventoryLabels();
            Yards = new ObservableCollection<YardListDataViewModel>();
            SelectedYards = new ObservableCollection<YardListDataViewModel>();

            PacksSummaries = new ObservableCollection<PacksSummaryDataViewModel>();
            // The view is created once over this collection instance; LoadPacks clears and refills
            // the same collection instead of assigning a new one, so the view with its sorting,
            // grouping and filter stays attached.
            PacksSummariesView = CollectionViewSource.GetDefaultView(PacksSummaries);
            // Sort descriptions take priority in the order they are added, so InventoryCode is the
            // primary key; SortPacksView moves a toggled column to the front.
            PacksSummariesView.SortDescriptions.Add(new SortDescription("InventoryCode", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("PrintDescription", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("NumberOfPacks", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("Quantity", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("GrossWeight", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("TareWeight", ListSortDirection.Ascending));
            PacksSummariesView.SortDescriptions.Add(new SortDescription("NetWeight", ListSortDirection.Ascending));
            // Groups rows by YardName, which LoadPacks sets on each new summary from the Yards
            // list.
            PacksSummariesView.GroupDescriptions.Add(new PropertyGroupDescription("YardName"));
            // Setting the filter before any data arrives means every later Refresh re-applies the
            // search text.
            PacksSummariesView.Filter = PacksSummariesViewFilter;

            // The view must exist before this assignment, because the search field setter cascades
            // into the search text setter, which refreshes the view and recounts the totals.
            SearchFilterTypes = new ObservableCollection<EnumsForBinding<InventoryAvailableSearchFilter>>(EnumSupport.GetEnumForBinding<InventoryAvailableSearchFilter>());
            SelectedSearchFilter = InventoryAvailableSearchFilter.Code;

            InventoryAvailableFilterTypes = new ObservableCollection<EnumsForBinding<InventoryAvailableFilter>>(EnumSupport.GetEnumForBinding<InventoryAvailableFilter>());
            // This starts an early LoadPacks request. The constructor starts a newer one after the
            // yards are loaded, so only the response of that newer request is applied.
            SelectedInventoryAvailableFilter = InventoryAvailableFilter.Inventory_Description;
        }
        /// <summary>Load Actions</summary>
        private void LoadActions()
        {
            // PacksDetailsCommand is kept as a property and also added to Actions; the report and
            // close actions exist only in Actions.
            PacksDetailsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Details_ellipsis), true, (a, o) => GetPacksDetails(), iconPath: "CODE.Framework-Icon-View");
            Actions.Add(PacksDetailsCommand);

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewReport), true, (a, o) => ViewReport(), iconPath: "CODE.Framework-Icon-Page2"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), true, (a, o) => { Controller.CloseViewForModel(this); }, iconPath: "CODE.Framework-Icon-ClosePane"));

            // SortCommand takes a property name as its parameter; the clear command resets the
            // search text, which refreshes the view through its setter.
            SortCommand = new ViewActionLite(SortPacksView);
            PacksSummariesViewClearSearchCommand = new ViewActionLite(o => { PacksSummariesViewSearchString = string.Empty; }, text: Helper.GetTextOptionsText(TextBindingName.Clear));
            GetYardsCommand = new ViewActionLite(GetYards);
        }
        /// <summary>Load Packs</summary>
        private void LoadPacks()
        {
            // The counter value is captured before the asynchronous work starts, so the callback
            // can tell whether a newer load began in the meantime.
            var loadRequest = ++_loadPacksRequest;
            // The request is built inside the worker lambda, so SelectedYards and the filter are
            // read when the work runs, not when LoadPacks is called.
            AsyncWorker.Execute(() =>
                      GetPacksByPackStatus(new GetPacksByPackStatusRequest
                      {
                          PackStatus = PackStatus.Closed,
                          YardIds = SelectedYards.Select(x => x.Id).ToList(),
                          UseInventoryPrintDescription = SelectedInventoryAvailableFilter == InventoryAvailableFilter.Inventory_Description
                      }),
                response =>
                {
                    // Drops the response of any load that has been superseded by a newer call.
                    if (loadRequest != _loadPacksRequest)
                    {
                        return;
                    }
                    if (response.Success)
                    {
                        // Clears the existing collection rather than replacing it, which keeps
                        // PacksSummariesView bound to it.
                        PacksSummaries.Clear();

                        foreach (var packInformation in response.Packs)
                        {
                            var packItem = new PackDataViewModel();
                            Mapper.Map(packInformation, packItem);

                            // Every pack's YardId must be present in Yards; First throws
                            // InvalidOperationException when no yard matches.
                            var yardName = Yards.First(x => x.Id == packItem.YardId).Name;

                            // Packs are merged by yard, inventory and print description. For
                            // example, packs A and B in yard 1 with the same inventory and
                            // description plus pack C in yard 2 give two summaries, holding two
                            // packs and one pack.
                            var summary = PacksSummaries.FirstOrDefault(
                                    x => x.YardId == packItem.YardId && 
                                    x.InventoryId == packItem.InventoryId && 
                                    x.PrintDescription == packItem.PrintDescription);
                            if (summary != null)
                            {
                                summary.Packs.Add(packItem);
                                continue;
                            }

                            PacksSummaries.Add(new PacksSummaryDataViewModel
                            {
                                YardName = yardName,
                                Packs = new ObservableCollection<PackDataViewModel> { packItem }
                            });
                        }

                        // IsEmpty reflects the filter, so the selection becomes null when a search
                        // hides every row; otherwise it takes the first item of the unsorted
                        // collection, not the first row shown.
                        SelectedPacksSummary = PacksSummariesView.IsEmpty ? null : PacksSummaries[0];
                        CalculateTotals();
                        return;
                    }

                    // On failure the previous summaries and totals are kept, and only the error is
                    // shown.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, null, ModelStatus.ExecutingServiceCall);
        }
        /// <summary>Load Yards</summary>
        public void LoadYards()
        {
            // A synchronous call on the caller's thread, unlike LoadPacks; on failure Yards stays
            // empty and no yard is selected.
            var response = GetYardsPermission(new GetYardsPermissionRequest());

            if (response.Success)
            {
                // Duplicate yard Ids keep only their first entry; for example, returned Ids 1, 2,
                // 1 give two yards.
                foreach (var yardInformation in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                {
                    var newYard = new YardListDataViewModel();
                    Mapper.Map(yardInformation, newYard);
                    Yards.Add(newYard);

                    // Preselects the yard whose Id equals YardOptions.YardId; if no yard matches,
                    // SelectedYards stays empty and SelectedYardsDisplay is not set here.
                    if (newYard.Id == YardOptions.YardId)
                    {
                        SelectedYards.Add(newYard);
                        SelectedYardsDisplay = newYard.Name;
                    }
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
        /// <summary>Pack Summaries View Filter</summary>
        private bool PacksSummariesViewFilter(object item)
        {
            // An empty search text lets every row through, so clearing the text restores the full
            // list.
            if (string.IsNullOrEmpty(PacksSummariesViewSearchString))
            {
                return true;
            }

            var packsSummary = item as PacksSummaryDataViewModel;
            if (packsSummary == null)
            {
                return false;
            }

            // Matching is a case-insensitive substring test on the chosen field; for example, the
            // search "ab" with the Code filter matches the inventory code "XAB1".
            switch (SelectedSearchFilter)
            {
                case InventoryAvailableSearchFilter.Yard_Name:
                    return packsSummary.YardName.ToUpper().Contains(PacksSummariesViewSearchString.ToUpper());
                case InventoryAvailableSearchFilter.Code:
                    return packsSummary.InventoryCode.ToUpper().Contains(PacksSummariesViewSearchString.ToUpper());
                case InventoryAvailableSearchFilter.Print_Description:
                    return packsSummary.PrintDescription.ToUpper().Contains(PacksSummariesViewSearchString.ToUpper());
                // A search field value that is not listed here hides every row while a search text
                // is set.
                default:
                    return false;
            }
        }

        /// <summary>Sort Packs</summary>
        private void SortPacksView(object obj)
        {
            // The command parameter must be a property name string; any other parameter is
            // ignored.
            var stringValue = obj as string;
            if (stringValue == null)
            {
                return;
            }

            // If the property already has a sort description, its direction is flipped and it
            // moves to the front as the primary key. For example, clicking Quantity (ascending)
            // makes Quantity descending and places it ahead of InventoryCode.
            if (PacksSummariesView.SortDescriptions.Count(item => item.PropertyName.Equals(stringValue)) > 0)
            {
                var actualSortes = PacksSummariesView.SortDescriptions.First(item => item.PropertyName.Equals(stringValue));
                var newSortDirection = actualSortes.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                PacksSummariesView.SortDescriptions.Remove(actualSortes);
                PacksSummariesView.SortDescriptions.Insert(0, new SortDescription(stringValue, newSortDirection));
                PacksSummariesView.Refresh();
            }
            else
            {
                // A property that is not yet sorted is added last, with the lowest priority, in
                // ascending order.
                PacksSummariesView.SortDescriptions.Add(new SortDescription(stringValue, ListSortDirection.Ascending));
                PacksSummariesView.Refresh();
            }
        }
        /// <summary>ViewReport</summary>
        private void ViewReport()
        {
            // Opens a report preview whose parameters start from today's date range and the
            // current yard selection.
            var reportId = Helper.LoadInternalReport("InventoryPackStatusExtended").ReportId;

            var reportParameterList = new List<ReportParameterViewModel>
                { 
                    new ReportParameterViewModel
                    {
                        // Start and end dates both default to today, the yard options mirror
                        // SelectedYards, the inventory and inventory group options start empty,
                        // and the pack processing checkbox starts off.
                        ParameterName = "StartDate",
                        DateValue = DateTime.Now.Date,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.DateStartControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "EndDate",
                        DateValue = DateTime.Now.Date,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.DateEndControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Pack Status",
                        AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>
                            {
                                new ReportParameterOptionViewModel { EnumValue = 0 }
                            },
                        IsFilter = true, 
                        ParameterType = ReportParameterControlTypes.PackStatusControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Yard",
                        AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>(SelectedYards.Select(y=>new ReportParameterOptionViewModel{GuidValue = y.Id}).ToList()),
                        IsFilter = true, 
                        ParameterType = ReportParameterControlTypes.YardOptionsControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Inventory",
                        AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>(),
                        IsFilter = true, 
                        ParameterType = ReportParameterControlTypes.InventoryMultiOptionsControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "InventoryGroup",
                        AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>(),
                        IsFilter = true, 
                        ParameterType = ReportParameterControlTypes.InventoryGroupMultiOptionsControl
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Show Pack Processing",
                        BoolValue = false,
                        IsFilter = true, 
                        ParameterType = ReportParameterControlTypes.CheckBox
                    }
                };

            Helper.PreviewReportById(reportId, reportParameterList);
        }
    }
}
