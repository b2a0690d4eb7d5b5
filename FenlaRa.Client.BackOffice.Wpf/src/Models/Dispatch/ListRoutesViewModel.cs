/*
 * Backs a searchable list of dispatch routes. The constructor builds the state filter and the
 * toolbar actions once, and then RouteCollection is filled from either the full route list or a
 * text search. Both queries are filtered by the inactive flag, the checked states and the yards
 * selected in the base search model. Each service call goes through AsyncWorker, whose completion
 * delegate either replaces the collection or shows the failure as an error status. Closing an add
 * or edit view reruns whichever query applies, through RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class ListRoutesViewModel : SearchViewModel
    {
        public ListRoutesViewModel()
            : base(AutoCompleteType.Route, false)
        {
            // Both loaders run only here, so StateList and Actions are filled once for the
            // lifetime of the view model.
            LoadStateList();
            LoadActions();
        }

        public bool IncludeInactive { get; set; }

        /// <summary>
        /// Each display property looks up its localized text by binding code, and Enumerable.First
        /// throws if the text list has no entry for that code, so every code used here must be
        /// present.
        /// </summary>
        public string IncludeInactiveDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ListRoutes).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; }
        }

        public string StatesDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RouteStates).Text; }
        }

        public string CustomerDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Customer).Text; }
        }

        private ObservableCollection<RouteDataViewModel> _routeCollection = new ObservableCollection<RouteDataViewModel>();

        /// <summary>
        /// Gets or sets the route collection.
        /// </summary>
        /// <value>The route collection.</value>
        public ObservableCollection<RouteDataViewModel> RouteCollection
        {
            get { return _routeCollection; }
            set
            {
                _routeCollection = value;
                NotifyChanged("RouteCollection");
            }
        }

        private RouteDataViewModel _selectedRoute;

        /// <summary>
        /// Gets or sets the selected route.
        /// </summary>
        /// <value>The selected route.</value>
        public RouteDataViewModel SelectedRoute
        {
            get { return _selectedRoute; }
            // Invalidating the actions makes the Edit action recheck its SelectedRoute != null
            // condition whenever the selection changes, including to null when a query returns no
            // routes.
            set
            {
                _selectedRoute = value;
                InvalidateAllActions();
                NotifyChanged("SelectedRoute");
            }
        }

        /// <summary>
        /// This is recomputed from the enum on every read; LoadStateList reads it once to seed
        /// StateList.
        /// </summary>
        public List<EnumsForBinding<AbbreviatedUSTerritoriesandStates>> StatesList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>();
            }
        }

        private ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>> _stateList =
            new ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>>();

        public ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>> StateList
        {
            get { return _stateList; }
            set { _stateList = value; }
        }

        public UserDefinedNullableComboListViewModel SelectedCustomer { get; set; }

        private ObservableCollection<UserDefinedNullableComboListViewModel> _customerList =
            new ObservableCollection<UserDefinedNullableComboListViewModel>();

        public ObservableCollection<UserDefinedNullableComboListViewModel> CustomerList
        {
            get { return _customerList; }
            set { _customerList = value; }
        }

        /// <summary>
        /// Fills the &lt;count&gt; placeholder of the localized text with the number of checked
        /// states, so three checked states turn the placeholder into 3. The OnItemChecked callback
        /// set in LoadStateList raises the change that makes bindings reread this value.
        /// </summary>
        public string StatesCheckedDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.RouteStatesSelectedCount)
                    .Replace("<count>", StateList.Count(st => st.IsChecked).ToString());
            }
        }

        private void LoadStateList()
        {
            // Skips the Select_a_state value so that only real states and territories become
            // checkable filter items.
            foreach (var resultL in StatesList.Where(st => st.Value != (int) AbbreviatedUSTerritoriesandStates.Select_a_state))
            {
                StateList.Add(new EnumExtendedClass<AbbreviatedUSTerritoriesandStates>(resultL.ItemType));
            }

            // The callback is assigned on the generic type rather than on each item, so a checked
            // change on any item of this enum type calls it, and any later assignment replaces it.
            EnumExtendedClass<AbbreviatedUSTerritoriesandStates>.OnItemChecked = () =>
                                                                   {
                                                                       NotifyChanged("StatesCheckedDisplay");
                                                                   };
            
            NotifyChanged("");
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNewRoute).Text, false,
                    (a, o) =>
                        {
                            // The refresh is hooked only when the controller returns a ViewResult;
                            // otherwise closing the add view leaves the list as it was.
                            var result = Controller.Action("Dispatch", "RouteAdd", null).Result as ViewResult;
                            if (result != null)
                                result.ViewClosed += (s, e) => RefreshData();
                        })
                {Icon = "CODE.Framework-Icon-Add"});
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false,
                (a, o) =>
                    {
                        // The can-execute delegate below keeps this action from running without a
                        // selected route, which SelectedRoute.Id needs.
                        var result = Controller.Action("Dispatch", "RouteEdit", new {id = SelectedRoute.Id}).Result as ViewResult;
                        if (result != null)
                            result.ViewClosed += (s, e) => RefreshData();
                    }, (a, o) => SelectedRoute != null)
                {Icon = "CODE.Framework-Icon-Edit"});

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false,
                (a, o) =>
                    {
                        Controller.CloseViewForModel(this);
                    }) { Icon = "CODE.Framework-Icon-ClosePane" });
        }

        /// <summary>
        /// Reruns the query that fits the search box: a non-empty SearchString repeats the text
        /// search, and otherwise the full filtered list is reloaded.
        /// </summary>
        private void RefreshData()
        {

            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }

            ShowAll();
        }

        /// <summary>
        /// Rebuilds the bound collection in place. Routes sharing an Id keep only their first
        /// occurrence and are then sorted by Description, so input ids X, X, Y give two rows.
        /// Selecting the first row, or null on an empty result, also refreshes which actions are
        /// available.
        /// </summary>
        private void SetRouteCollection(IEnumerable<RouteInformation> routeCollection)
        {
            RouteCollection.Clear();

            foreach (var route in
                                routeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(
                                    c => c.Description))
            {
                var model = new RouteDataViewModel();
                Mapper.Map(route, model);
                RouteCollection.Add(model);
            }
            SelectedRoute = RouteCollection.FirstOrDefault();
        }



        #region Service Helpers
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        private void ShowAllMethod()
        {

            // The checked states are copied into a list before the async call, so the request uses
            // the filter as it stood when the query started.
            var selectedStateList = StateList.Where(itm => itm.IsChecked == true).Select(itm => itm.Value).ToList();
                AsyncWorker.Execute(
                    () =>
                        GetRouteList(new GetRouteListRequest
                                         {
                                             IncludeInactive = IncludeInactive,
                                             YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                                             RouteStateList = selectedStateList
                                         }),
                    response =>
                                {
                                    // On failure the current RouteCollection is left untouched and
                                    // only the failure text is reported.
                                    if (response.Success)
                                    {
                                        SetRouteCollection(response.Routes);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                                    }
                                }, this);
        }

        private static GetRouteListResponse GetRouteList(GetRouteListRequest request)
        {
            // The as cast yields null if the call returns nothing or another type. Substituting
            // PopulateNullResponse gives the completion delegate an object to read Success and
            // FailureInformation from.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRouteList(request), false,
                                                                        null) as GetRouteListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetRouteListResponse>();

            return response;
        }


        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        private void TriggerSearchMethod()
        {
            // A blank or whitespace-only search does nothing and leaves the current list in place.
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }
            // Words of one character are dropped. For "a main st" the kept words are "main" and
            // "st", SearchString becomes "main st" and the user is notified. For "a b" nothing is
            // kept, so the search stops after the text is cleared.
            var searchWordSet = SearchString.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
            var tempWordSet = searchWordSet.Where(t => t.Trim().Length > 1).ToArray();
            if (searchWordSet.Count != tempWordSet.Length)
            {
                SearchString = string.Join(" ", tempWordSet);
                Controller.Notification("Single letters will be ignored in the search");
                if (tempWordSet.Length == 0)
                    return;
            }
            var selectedStateList = StateList.Where(itm => itm.IsChecked == true).Select(itm => itm.Value).ToList();


                // The request sends SearchString after that rewrite, so dropped single letters
                // never reach the service.
                AsyncWorker.Execute(
                    () => SearchRoute(new SearchRouteRequest
                        {
                            SearchText = SearchString,
                            IncludeInactive = IncludeInactive,
                            RouteStateList = selectedStateList,
                            YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList()
                        }),
                    response =>
                        {
                            if (response.Success)
                            {
                                SetRouteCollection(response.Routes);
                            }
                            else
                            {
                                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                            }
                        }, this);
            
        }

        private static SearchRouteResponse SearchRoute(SearchRouteRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchRoute(request), false, null) as SearchRouteResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchRouteResponse>();

            return response;
        }
        #endregion
        internal override void ShowAllParent()
        {

        }
  
    }
}
