/*
 * A lookup screen for picking a route between a fixed start and end location, filtered by checked
 * states, selected yards and an include-inactive flag. The constructor builds the state checklist
 * and then the toolbar actions. A query goes through RefreshData to TriggerSearch or ShowAll,
 * which call the back-office service on a worker via AsyncWorker and hand a successful response to
 * SetRouteCollection. That method rebuilds the list and preselects its first route. The Add and
 * Edit actions open modal views and re-run the query when those views close, and OK, Clear, Cancel
 * and Back end the lookup.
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
    public class LookupRouteViewModel : SearchViewModel, IViewModelExtended
    {
        // Core ViewModel properties

        public Guid FromId;

        public Guid ToId;

        public bool IsCancel { get; set; }

        public bool IncludeInactive { get; set; }

        /// <summary>
        /// Each label property takes the first TextOptions entry for its binding code; First throws
        /// InvalidOperationException if no entry matches.
        /// </summary>
        public string IncludeInactiveDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelIncludeInactive).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewTitleRouteLookup).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelSearch).Text + ": "; }
        }

        public string StatesDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelStates).Text; }
        }

        public string CustomerDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelCustomer).Text; }
        }

        /// <summary>
        /// SetRouteCollection clears and refills this same instance, so bindings keep working
        /// without the setter raising a change.
        /// </summary>
        private ObservableCollection<RouteDataViewModel> _routeCollection = new ObservableCollection<RouteDataViewModel>();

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
        /// InvalidateAllActions makes the Edit action re-check its availability whenever the
        /// selection changes.
        /// </summary>
        public RouteDataViewModel SelectedRoute
        {
            get { return _selectedRoute; }
            set
            {
                _selectedRoute = value;
                InvalidateAllActions();
                NotifyChanged("SelectedRoute");
            }
        }

        /// <summary>
        /// Holds the checkable states; only checked entries are sent as RouteStateList.
        /// </summary>
        private ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>> _stateList = new ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>>();

        /// <summary>
        /// Builds a new binding list on every get; LoadStateList reads it once to fill StateList.
        /// </summary>
        public List<EnumsForBinding<AbbreviatedUSTerritoriesandStates>> StatesList
        {
            get { return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>(); }
        }

        /// <summary>
        /// Unlike RouteCollection, replacing this list raises no change notification.
        /// </summary>
        public ObservableCollection<EnumExtendedClass<AbbreviatedUSTerritoriesandStates>> StateList
        {
            get { return _stateList; }
            set
            {
                _stateList = value;
            }
        }

        public UserDefinedNullableComboListViewModel SelectedCustomer { get; set; }

        private ObservableCollection<UserDefinedNullableComboListViewModel> _customerList = new ObservableCollection<UserDefinedNullableComboListViewModel>();

        public ObservableCollection<UserDefinedNullableComboListViewModel> CustomerList
        {
            get { return _customerList; }
            set
            {
                _customerList = value;
            }
        }

        /// <summary>
        /// Swaps the "&lt;count&gt;" token for the number of checked states, e.g. three checked
        /// states turn "&lt;count&gt;" into "3". The OnItemChecked callback set in LoadStateList
        /// refreshes it.
        /// </summary>
        public string StatesCheckedDisplay
        {
            get
            {
                var text = Helper.GetTextOptionsText(TextBindingName.LabelStatesCount);
                return text.Replace("<count>", StateList.Count(st => st.IsChecked).ToString());
            }
        }


        /// <summary>
        /// LoadStateList runs before LoadActions, so the state filter is in place before any action
        /// can query.
        /// </summary>
        public LookupRouteViewModel(Guid fromLocation, Guid toLocation) : base(AutoCompleteType.Route, false)
        {

            FromId = fromLocation;
            ToId = toLocation;
            LoadStateList();
            LoadActions();
        }

        /// <summary>
        /// Re-runs whichever query fits the current text: a search when SearchString has text,
        /// otherwise the full filtered list. The Add and Edit actions call it after their modal
        /// closes.
        /// </summary>
        private void RefreshData()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
            }
            else
            {
                ShowAll();
            }
        }


        /// <summary>
        /// Skips the Select_a_state placeholder so it never appears as a checkable filter.
        /// </summary>
        private void LoadStateList()
        {
            foreach (var vm in StatesList.Where(st => st.Value != (int)AbbreviatedUSTerritoriesandStates.Select_a_state))
            {
                StateList.Add(new EnumExtendedClass<AbbreviatedUSTerritoriesandStates>(vm.ItemType));
            }
            // OnItemChecked is a static member of the generic type, so every
            // EnumExtendedClass<AbbreviatedUSTerritoriesandStates> item reports to whichever model
            // assigned it last.
            EnumExtendedClass<AbbreviatedUSTerritoriesandStates>.OnItemChecked = () => { NotifyChanged("StatesCheckedDisplay"); };
            NotifyChanged("");
        }



        /// <summary>
        /// OK only closes when a route is selected, and leaves SelectedRoute set on the closed
        /// model.
        /// </summary>
        private void Select()
        {
            if (SelectedRoute == null) return;

            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// The selection is nulled before closing, so the closed model carries no route.
        /// </summary>
        private void ClearSelection()
        {
            SelectedRoute = null;
            Controller.CloseViewForModel(this);
        }

        private void LoadActions()
        {

            // Add opens the RouteAddModal with the start and end ids. It hooks ViewClosed only
            // when the result is a ViewResult, so any other result gets no refresh.
            Actions.Add(new ViewAction
            {
                Name = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddBtn).Text,
                IconResourcePath = "CODE.Framework-Icon-Add",
                IsContextAction = true,
                Action = (a, o) =>
                {
                    var parms = new ParameterPair<Guid, Guid>(FromId, ToId);
                    var result = Controller.Action("Dispatch", "RouteAddModal", parms);

                    var viewResult = result.Result as ViewResult;
                    if (viewResult != null)
                    {
                        viewResult.ViewClosed += (s, e) =>
                        {
                            RefreshData();
                        };
                    }
                }
            });

            // Edit is available only while a route is selected, which is when SelectedRoute.Id is
            // read for the edit modal.
            Actions.Add(new ViewAction
            {
                Name = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditBtn).Text,
                IconResourcePath = "CODE.Framework-Icon-Edit",
                IsContextAction = true,
                AvailabilityEvaluator = (a, o) => { return SelectedRoute != null; },
                Action = (a, o) =>
                {
                    var parms = new SingleParameter<Guid>(SelectedRoute.Id);

                    var result = Controller.Action("Dispatch", "RouteEditModal", parms);

                    var viewResult = result.Result as ViewResult;
                    if (viewResult != null)
                    {
                        viewResult.ViewClosed += (s, e) =>
                        {
                            RefreshData();
                        };
                    }
                }
            });


            Actions.Add(new ViewAction
            {
                Name = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearBtn).Text,
                IconResourcePath = "CODE.Framework-Icon-ClosePane",
                IsContextAction = true,
                Action = (a, o) =>
                {
                    ClearSelection();
                }
            });


            Actions.Add(new ViewAction
            {
                Name = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OkBtn).Text,
                IconResourcePath = "CODE.Framework-Icon-ClosePane",
                IsContextAction = true,
                Action = (a, o) =>
                {
                    Select();
                }
            });


            Actions.Add(new ViewAction
            {
                Name =  TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CancelBtn).Text,
                IconResourcePath = "CODE.Framework-Icon-ClosePane",
                IsContextAction = true,
                Action = (a, o) =>
                {
                    // Passes null to Cancel.
                    this.Cancel(null);

                }
            });


            // Back closes without clearing SelectedRoute, unlike Clear.
            Actions.Add(new ViewAction
            {
                Name = Helper.GetTextOptionsText(TextBindingName.BackBtn),
                IconResourcePath = "CODE.Framework-Icon-ClosePane",
                IsContextAction = true,
                Action = (a, o) =>
                {
                    Controller.CloseViewForModel(this);

                }
            });
        }

        /// <summary>
        /// Keeps the first route of each Id, then sorts by Name. For example, (id1, "North"), (id1,
        /// "North 2"), (id2, "East") become East, North. With no routes, SelectedRoute ends up
        /// null.
        /// </summary>
        private void SetRouteCollection(IEnumerable<RouteInformation> rtCollection)
        {
            RouteCollection.Clear();
            foreach (var route in rtCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Name))
            {
                var routeViewModel = new RouteDataViewModel();
                Mapper.Map(route, routeViewModel);
                RouteCollection.Add(routeViewModel);
            }
            SelectedRoute = RouteCollection.FirstOrDefault();
        }

        /// <summary>
        /// A null or non-matching response becomes a populated failure response, so the callback
        /// can read Success without a null check.
        /// </summary>
        private static GetRouteListResponse GetRouteList(GetRouteListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRouteList(request), false, null) as GetRouteListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetRouteListResponse>();
            }
            return response;
        }

        private void ShowAllMethod()
        {
            // The checked states are collected before the worker starts, while the yard ids are
            // read inside the worker lambda.
            var states = StateList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

            AsyncWorker.Execute(() => GetRouteList(new GetRouteListRequest
                {
                    IncludeInactive = IncludeInactive,
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    RouteStateList = states,
                    StartLocationId = FromId,
                    EndLocationId = ToId
                }),
                response =>
                {
                    // On success the list is rebuilt. Otherwise the failure text is shown as a
                    // warning at ApplicationIdle priority and the existing list stays.
                    if (response.Success)
                    {
                        SetRouteCollection(response.Routes);
                        return;
                    }
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                }, this, ModelStatus.Ready);
        }

        /// <summary>
        /// Same null-response handling as GetRouteList, for the text search call.
        /// </summary>
        private static SearchRouteResponse SearchRoute(SearchRouteRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchRoute(request), false, null) as SearchRouteResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchRouteResponse>();
            }
            return response;
        }

        private void TriggerSearchMethod()
        {
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            // Splits on spaces and drops one-character terms. For example, "a main st" keeps "main
            // st", rewrites SearchString and notifies the user. "a b" keeps nothing, so
            // SearchString becomes empty and no service call is made.
            var searchTerms = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var validTerms = searchTerms.Where(t => t.Trim().Length > 1).ToArray();
            if (searchTerms.Count != validTerms.Length)
            {
                SearchString = string.Join(" ", validTerms);
                Controller.Notification("Single letters will be ignored in the search");
                if (validTerms.Length == 0)
                    return;
            }

            // As in ShowAllMethod, states are captured before the worker runs. SearchText is read
            // inside the lambda and so carries the rewritten string.
            var states = StateList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

            AsyncWorker.Execute(() => SearchRoute(new SearchRouteRequest
                {
                    SearchText = SearchString,
                    IncludeInactive = IncludeInactive,
                    RouteStateList = states,
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    StartLocationId = FromId,
                    EndLocationId = ToId
                }),
                response =>
                {
                    // Success and failure are handled the same way as in ShowAllMethod.
                    if (response.Success)
                    {
                        SetRouteCollection(response.Routes);
                        return;
                    }
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                }, this, ModelStatus.Ready);
        }

        /// <summary>
        /// Routes the base search model's show-all request to the filtered route list.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Routes the base search model's search request to the term-cleaning search above.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Does nothing in this model.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
