/*
 * Backs a lookup dialog for picking container types. It fetches the full list from
 * IBackOfficeService into ContainerTypes, shows that list through a filterable
 * CollectionViewSource, and collects the user's picks in SelectedContainerTypes. The constructor
 * starts the full-list fetch and registers the actions and commands. When AvailableOptions has
 * entries, it also fetches those Ids and preselects the matches. Both fetches run through
 * AsyncWorker and add into the same ContainerTypes collection, and each skips Ids already present.
 * The done action sets Success before asking the controller to close the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Wpf.Layout;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class ContainerTypeLookupViewModel: ViewModel, IViewModelExtended
    {
        #region Fields
        /// <summary>
        /// Backing field for ContainerTypeListView; it is replaced each time ShowAllContainerTypes
        /// runs.
        /// </summary>
        private CollectionViewSource _inventoryGroupListView;
        /// <summary>
        /// Guards the check-then-add on ContainerTypes in the callback of
        /// LoadSelectedContainerTypes.
        /// </summary>
        private readonly object _listLock = new object();
        private bool _searchButtonIsEnabled;
        private string _searchString = string.Empty;

        /// <summary>
        /// The user's picks; these hold the same instances that live in ContainerTypes, not copies.
        /// </summary>
        private ObservableCollection<UserDefinedValuesDataModel> _selectedContainerTypes = new ObservableCollection<UserDefinedValuesDataModel>();

        private bool _showProgress;
        #endregion

        public ContainerTypeLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            // This must be set before LoadSelectedContainerTypes runs at the end of the
            // constructor, because that method reads it.
            AvailableOptions = availableOptions;
            ContainerTypes = new ObservableCollection<UserDefinedValuesDataModel>();
            // Starts the asynchronous full-list fetch; the list view is bound to ContainerTypes
            // immediately, and rows appear as the callback adds them.
            ShowAllContainerTypes();

            // Captions come from TextOptions.TextList by binding code; First throws
            // InvalidOperationException if no entry matches, so every code used here must exist in
            // that list.
            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text,
                execute: (arg, obj) =>
                {
                    SelectAllContainerTypes();
                },
                brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 183).Text,
                execute: (arg, obj) =>
                {
                    OnDone();
                }));
            Actions.Add(new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text,
                execute: (arg, obj) =>
                {
                    this.Cancel(null);
                }));

            // Reassigning the predicate makes the view run it again over every item, using the
            // current SearchString.
            SearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text,
                execute: (arg, obj) =>
                {
                    ContainerTypeListView.View.Filter = IsValueId;
                });

            ClearFilterAction = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveFilter).Text,
                execute: (action, o) =>
                {
                    ClearFilter();
                });

            RemoveSelectedContainerTypesCommand = new ViewAction(
                TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 187).Text,
                execute: (action, o) =>
                {
                    RemoveSelectedGroups();
                });
            // This runs after ShowAllContainerTypes has started, and the two fetches may finish in
            // either order; the Id checks in both callbacks keep each Id once in ContainerTypes.
            LoadSelectedContainerTypes();
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }
        public ViewAction ClearFilterAction { get; set; }

        public CollectionViewSource ContainerTypeListView
        {
            get
            {
                return _inventoryGroupListView;
            }
            set
            {
                _inventoryGroupListView = value;
                NotifyChanged("ContainerTypeListView");
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> ContainerTypes { get; set; }

        /// <summary>
        /// Derived from ShowProgress; the ShowProgress setter raises the change notification for
        /// this property as well.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                return ShowProgress ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public ViewAction RemoveSelectedContainerTypesCommand { get; set; }

        public bool SearchButtonIsEnabled
        {
            get
            {
                return _searchButtonIsEnabled;
            }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchAllOrAType).Text;
            }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get
            {
                return _searchString;
            }
            set
            {
                // Search needs at least two non-blank characters: " a " trims to "a" (length 1)
                // and disables the button, while "ab" enables it. In both cases the untrimmed
                // value is stored.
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

        public ViewAction SelectCommand { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> SelectedContainerTypes
        {
            get
            {
                return _selectedContainerTypes;
            }
            // Replacing the collection raises no change notification, unlike the other settable
            // properties here.
            set
            {
                _selectedContainerTypes = value;
            }
        }

        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public bool Success { get; set; }

        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 1107).Text;
            }
        }

        public bool IsCancel { get; set; }

        private void ClearFilter()
        {
             // Setting SearchString to empty also disables the search button through its setter.
             SearchString = string.Empty;
             // With SearchString empty, Contains("") is true, so every StandardViewModel item
             // whose Text1 is set passes the filter again.
             ContainerTypeListView.View.Filter = IsValueId;
        }

        private bool IsValueId(object obj)
        {
            // Items that are not StandardViewModel instances are always filtered out.
            var svm = obj as StandardViewModel;
            if (svm == null)
                return false;
            // The match is a case-insensitive substring test: with SearchString "pal", Text1 "Euro
            // Pallet" lowers to "euro pallet", which contains "pal", so the item is kept.
            if (svm.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;
            return false;
        }

        private static GetDispatchContainerTypeByIdsResponse GetDispatchContainerTypeByIds(GetDispatchContainerTypeByIdsRequest request)
        {
            // If the call returns null or a different type, the as-cast yields null, and
            // PopulateNullResponse supplies the object whose Success the callback checks instead.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeByIds(request)) as GetDispatchContainerTypeByIdsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeByIdsResponse>();
        }

        private void LoadSelectedContainerTypes()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                // Requests only the Ids carried by AvailableOptions through their GuidValue.
                AsyncWorker.Execute(() => GetDispatchContainerTypeByIds(new GetDispatchContainerTypeByIdsRequest
                {
                    Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList(),
                }),
                   response =>
                   {
                       if (response.Success)
                       {
                           foreach (var type in response.ContainerTypes)
                           {
                               // The Id is checked once without the lock and again inside it, so
                               // only the check made under the lock decides whether the entry is
                               // added.
                               if (ContainerTypes.FirstOrDefault(c => c.Id == type.Id) == null)
                               {
                                   lock (_listLock)
                                   {
                                       // CodeValue and Description both take the service's
                                       // Description.
                                       var typegroup = new UserDefinedValuesDataModel { Id = type.Id, CodeValue = type.Description, Description = type.Description };
                                       if (ContainerTypes.All(am => am.Id != typegroup.Id))
                                       {
                                           ContainerTypes.Add(typegroup);
                                       }
                                   }
                               }
                           }
                           // Runs only on success, after the fetched Ids are present, so each
                           // option can find its ContainerTypes entry.
                           SelectContainerTypesFromAvailableOptions();
                       }
                       else
                       {
                           // On failure nothing is preselected and the error is shown to the user.
                           MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                   }, this);
            }
        }

        private void OnDone()
        {
            Success = true;
            // Success is set first, so it is already true when the view closes.
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedGroups()
        {
            // The loop runs backwards so RemoveAt does not shift items not yet visited: for [A, B]
            // with both flagged, i=1 removes B, then i=0 removes A.
            for (var i = SelectedContainerTypes.Count - 1; i >= 0; i--)
            {
                if (SelectedContainerTypes[i].IsContainerTypeSelectedForDeletion)
                    SelectedContainerTypes.RemoveAt(i);
            }
        }

        private void SelectAllContainerTypes()
        {
            foreach (var group in ContainerTypes)
            {
                // Types already picked are skipped, so running this twice adds nothing the second
                // time.
                if (SelectedContainerTypes.All(s => s.Id != group.Id))
                    SelectedContainerTypes.Add(group);
            }
        }

        private void SelectContainerTypesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    // An option is added only if its Id has arrived in ContainerTypes and is not
                    // already selected; options whose Id is absent are skipped.
                    bool newAvailableOption = ContainerTypes.Any(c => c.Id == availableOption.GuidValue);
                    bool selectedContainerTypes = SelectedContainerTypes.Any(c => c.Id == availableOption.GuidValue);
                    if (newAvailableOption &&
                        !selectedContainerTypes)
                    {
                        SelectedContainerTypes.Add(ContainerTypes.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                    }
                }
            }
        }

        private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();
        }

        private void ShowAllContainerTypes()
        {
            // Clearing first means a second call rebuilds the list instead of appending to it.
            ContainerTypes.Clear();
            // Resetting the search text disables the search button until at least two characters
            // are typed.
            SearchString = "";
            ShowProgress = true;
            AsyncWorker.Execute(() => GetDispatchContainerTypeList(
               new GetDispatchContainerTypeListRequest()),
               response =>
               {
                   if (response.Success)
                   {
                       foreach (var type in response.ContainerTypes)
                       {
                           var typegroup = new UserDefinedValuesDataModel
                           {
                               Id = type.Id,
                               CodeValue = type.Description,
                               Description = type.Description,
                           };
                           // Skips Ids already added, including any the Id-based fetch in
                           // LoadSelectedContainerTypes may have put there first.
                           if (ContainerTypes.All(am => am.Id != typegroup.Id))
                               ContainerTypes.Add(typegroup);
                       }
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }
                   // Runs on both success and failure, so the progress indicator always hides once
                   // the callback completes.
                   ShowProgress = false;
               });
            // The view wraps the same ContainerTypes instance, so additions made later by the
            // callback show up through collection change notifications.
            ContainerTypeListView = new CollectionViewSource { Source = ContainerTypes };
        }

    }
}
