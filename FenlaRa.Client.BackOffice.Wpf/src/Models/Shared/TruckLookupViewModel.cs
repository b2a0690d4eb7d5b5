/*
 * Drives a truck picker dialog. On construction it loads the full truck list from the back-office
 * service in the background. When preselected report options are passed in, it also fetches those
 * trucks by id and marks them as selected. Trucks holds the available entries and is wrapped by
 * TruckListView, which filters them by SearchString, while SelectedTrucks holds the picked entries
 * that the select-all, remove and done actions edit. The two loads run independently, so each
 * checks Ids before adding to Trucks, and preselection happens only once the by-id response has
 * arrived.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using ServiceHelper = FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class TruckLookupViewModel : ViewModel , IViewModelExtended
    {
        /// <summary>
        /// The order matters: AvailableOptions must be stored before LoadSelectedTrucks reads it,
        /// and Trucks must exist before ShowAllTrucks clears it and wraps it in TruckListView.
        /// </summary>
        public TruckLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            Trucks = new ObservableCollection<UserDefinedValuesDataModel>();
            ShowAllTrucks();
            // Each caption is looked up with First, which throws if TextList has no entry for that
            // binding code.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) => SelectAllTrucks(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ok).Text, false, (a, o) => OnDone()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel()));
            // Filtering is not applied while typing; the filter is assigned only when this command
            // runs, and assigning it makes the view re-evaluate every item against the current
            // SearchString.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterList).Text, false, (a, o) => { TruckListView.View.Filter =  IsValueId; });
            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text, false, (action, o) => ClearFilter());
            RemoveSelectedTypeCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveSelected).Text, false, (action, o) => RemoveSelectedGroups());
            LoadSelectedTrucks();
        }

        /// <summary>
        /// Guards the check-then-add on Trucks in LoadSelectedTrucks so an Id is added at most once
        /// from that path.
        /// </summary>
        private readonly object _listLock = new object();

        #region AvailableOptions

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        #endregion AvailableOptions

        public ViewAction ClearFilterAction { get; set; }

        #region TruckListView

        private CollectionViewSource _inventoryGroupListView;

        public CollectionViewSource TruckListView
        {
            get
            {
                return _inventoryGroupListView;
            }
            set
            {
                _inventoryGroupListView = value;
                NotifyChanged("TruckListView");
            }
        }
        #endregion TruckListView

        #region Trucks Property
        private ObservableCollection<UserDefinedValuesDataModel> _trucks;

        public ObservableCollection<UserDefinedValuesDataModel> Trucks
        {
            get
            {
                return _trucks;
            }
            set
            {
                _trucks = value;

            }
        }
        #endregion Trucks Property

        #region ProgressVisibility Property

        /// <summary>
        /// Derived only from ShowProgress and has no setter, so the ShowProgress setter raises its
        /// change notification.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (!ShowProgress) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }
        #endregion ProgressVisibility Property

        public ViewAction RemoveSelectedTypeCommand { get; set; }

        #region SearchButtonIsEnabled

        private bool _searchButtonIsEnabled;

        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }
        #endregion SearchButtonIsEnabled

        public string SearchButtonToolTip
        {
            get
            {
                return (TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddTypeToList).Text);
            }
        }

        public ViewAction SearchCommand { get; set; }

        #region SearchString

        private string _searchString = string.Empty;

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Only the trimmed length is checked, but the untrimmed value is stored. For
                // example, " a " trims to length 1 and disables search, while "ab" enables it.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                    return;

                }

                SearchButtonIsEnabled = true;
                _searchString = value;
                NotifyChanged("SearchString");

            }
        }
        #endregion SearchString

        public ViewAction SelectCommand { get; set; }

        #region SelectedTrucks

        private ObservableCollection<UserDefinedValuesDataModel> _selectedTrucks = new ObservableCollection<UserDefinedValuesDataModel>();

        public ObservableCollection<UserDefinedValuesDataModel> SelectedTrucks
        {
            get
            {
                return _selectedTrucks;
            }
            set { _selectedTrucks = value; }
        }
        #endregion SelectedTrucks

        #region ShowProgress

        private bool _showProgress;

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }
        #endregion ShowProgress

        public bool Success { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Trucks).Text; }
        }

        public bool IsCancel { get; set; }

        private void ClearFilter()
        {
            // With an empty SearchString, Contains("") is true for every StandardViewModel, so
            // reapplying the filter shows all such items again.
            SearchString = string.Empty;
            TruckListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Filter predicate for TruckListView. Items that are not a StandardViewModel are hidden.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var model = obj as StandardViewModel;
            if (model == null)
                return false;

            // Case-insensitive substring match on Text1. For example, "Truck 12" matches a search
            // of "k 1".
            return model.Text1.ToLower().Contains(SearchString.ToLower());
        }

        #region GetTruckByIds

        private static GetTruckByIdsResponse GetTruckByIds(GetTruckByIdsRequest request)
        {
            var call = new ServiceHelper();

            // The cast yields null both when the call returns null and when it returns another
            // type. In either case a PopulateNullResponse object is substituted, so the callback
            // can read Success directly.
            var response = call.Call<IBackOfficeService>(service => service.GetTruckByIds(request)) as GetTruckByIdsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTruckByIdsResponse>();

            return response;
        }
        #endregion GetTruckByIds

        private void LoadSelectedTrucks()
        {
            // Without preselected options, nothing is fetched and the selection starts empty.
            if (AvailableOptions == null) return;

            if (AvailableOptions.Any())
            {
                // Asks the service only for the trucks whose ids appear in the options' GuidValue,
                // so preselected trucks show up even before or without the full list load.
                AsyncWorker.Execute(() => GetTruckByIds(new GetTruckByIdsRequest
                {
                    Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList(),
                }), response =>
                {
                    if (response.Success)
                    {
                        foreach (var type in response.Trucks)
                        {
                            // Trucks may already hold an entry with this Id from ShowAllTrucks, so
                            // only unseen Ids are added. The check is repeated inside the lock
                            // before adding.
                            if (Trucks.FirstOrDefault(c => c.Id == type.Id) == null)
                            {
                                lock (_listLock)
                                {
                                    // The service description fills both CodeValue and
                                    // Description.
                                    var typegroup = new UserDefinedValuesDataModel { Id = type.Id, CodeValue = type.Description, Description = type.Description };
                                    if (Trucks.All(am => am.Id != typegroup.Id))
                                        Trucks.Add(typegroup);
                                }
                            }
                        }
                        // Runs only after the by-id trucks are in Trucks, so every option id
                        // returned by the service can be matched to an entry.
                        SelectTrucksFromAvailableOptions();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
            }
        }

        

        private void OnDone()
        {
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedGroups()
        {

            // Walks backwards so RemoveAt does not shift entries not yet visited. For example,
            // with flags at indexes 0 and 1 of three items, index 1 goes first, then index 0,
            // leaving the original third item.
            for (int i = SelectedTrucks.Count - 1; i >= 0; i--)
            {
                if (SelectedTrucks[i].IsTruckSelectedForDeletion)
                    SelectedTrucks.RemoveAt(i);
            }

        }

        private void SelectAllTrucks()
        {
            // Appends every entry of Trucks in list order, using the same instances held in
            // Trucks.
            foreach (var inventoryGroup in Trucks)
            {
                SelectedTrucks.Add(inventoryGroup);
            }
        }

        private void SelectTrucksFromAvailableOptions()
        {
            if (AvailableOptions == null) return;

            if (AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    // An option is selected only if its id is present in Trucks and not already in
                    // SelectedTrucks, which keeps repeated calls from adding duplicates.
                    var inAvailableInventoryGroups = Trucks.Any(c => c.Id == availableOption.GuidValue);
                    var inSelectedInventoryGroups = SelectedTrucks.Any(c => c.Id == availableOption.GuidValue);
                    if (inAvailableInventoryGroups && !inSelectedInventoryGroups)
                        SelectedTrucks.Add(Trucks.FirstOrDefault(c => c.Id == availableOption.GuidValue));

                }
            }
        }

        #region GetTruckList

        private static GetTruckListResponse GetTruckList(GetTruckListRequest request)
        {
            var call = new ServiceHelper();

            // Same null-or-wrong-type handling as GetTruckByIds.
            var response = call.Call<IBackOfficeService>(service => service.GetTruckList(request)) as GetTruckListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTruckListResponse>();

            return response;
        }
        #endregion GetTruckList

        private void ShowAllTrucks()
        {
            // Clearing first means this method rebuilds the available list from the service
            // response alone.
            Trucks.Clear();
            // Resetting the search string also disables the search button, since its trimmed
            // length is below 2.
            SearchString = "";
            ShowProgress = true;
            // The callback adds trucks to the same collection later, and only Ids not already
            // present, because LoadSelectedTrucks may have added some first.
            AsyncWorker.Execute(() => GetTruckList(new GetTruckListRequest()), response =>
            {
                if (response.Success)
                {

                    foreach (var type in response.Trucks)
                    {
                        var typegroup = new UserDefinedValuesDataModel { Id = type.Id, CodeValue = type.Description, Description = type.Description };
                        if (Trucks.All(am => am.Id != typegroup.Id))
                            Trucks.Add(typegroup);
                    }

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
                // The progress indicator is hidden after both success and failure.
                ShowProgress = false;
            }, null);

            // Assigned right after the load starts. The view wraps Trucks itself, so trucks added
            // by either callback appear through the collection's change notifications.
            TruckListView = new CollectionViewSource { Source = Trucks };
        }
    }
}
