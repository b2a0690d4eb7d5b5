using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>Provides data for the EditRoute view.</summary>
    public class EditRouteViewModel : ViewModel, IViewModelExtended
    {
        private bool _hasMapping;
        private string _description;
        private string _name;
        private string _startLocation;
        private string _endLocation;
        private decimal _estimatedDistance;
        private string _estimatedDistanceUnit;
        private decimal _estimatedDurationInMinutes;
        private bool _isActive;
        private bool _isDisabled;
        private decimal _totalRouteMileage;
        private ObservableCollection<StateMileageDataViewModel> _states = new ObservableCollection<StateMileageDataViewModel>();
        private ObservableCollection<DirectionsViewModel> _directions = new ObservableCollection<DirectionsViewModel>();
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        private Visibility _routeMileageVisibility = Visibility.Collapsed;

        /// <summary>Initializes a new instance of the <see cref="EditRouteViewModel"/> class.</summary>
        public EditRouteViewModel(Guid id, Guid? fromId = null, Guid? toId = null)
        {
            // Handlers are attached before any loads so that states and directions added while
            // loading update totals and actions.
            States.CollectionChanged += OnCollectionChanged;
            Directions.CollectionChanged += OnDirectionsChanged;
            LoadRolePermissions();
            // Endpoint lookups run asynchronously alongside the yard and route load. They are
            // applied only if they succeed.
            if (fromId != null)
                LoadRouteLocation(fromId.Value, true);
            if (toId != null)
                LoadRouteLocation(toId.Value, false);
            LoadYardList(id);

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClearText), false, (action, o) => ClearDirections(), (action, o) => Directions != null && Directions.Any()) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-Remove" });
            // The mapping actions need the mapping permission. The view-map action shows only when
            // there are no directions yet, and the other two only when directions exist.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Directions), false, (action, o) => GetDirections(true), (action, o) => _hasMapping && Directions.Any()) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-Globe"});
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewDistanceDirectionsMap), false, (action, o) => GetDirections(false), (action, o) => _hasMapping && Directions.Any()) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-Globe"});
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewMap), false, (action, o) => GetDirections(true), (action, o) => _hasMapping && !Directions.Any()) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-Globe"});
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (action, o) => PreSave()) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-Save" });
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (action, o) => this.Cancel(null)) { SortOrder = 10000, IconKey = "CODE.Framework-Icon-ClosePane" });

            FromLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Lookup), false, (action, o) => LookupLocationPrompt(true)) { SortOrder = 10000 };
            ToLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Lookup), false, (action, o) => LookupLocationPrompt(false)) { SortOrder = 10000 };
            AddStateCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddAState), false, (action, o) => AddState()) { SortOrder = 10000 };
        }

        #region Properties
        /// <summary>Gets the text to use for the active label.</summary>
        /// <value>The text to use for the active label.</value>
        public string ActiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Active); } }

        /// <summary>Gets the text to use for the inactive label.</summary>
        /// <value>The text to use for the inactive label.</value>
        public string InactiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Inactive); } }

        /// <summary>Gets the text to use for the view title.</summary>
        /// <value>The text to use for the view title.</value>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.EditRoute); } }

        /// <summary>Gets the text to use for the general label.</summary>
        /// <value>The text to use for the general label.</value>
        public string GeneralDisplay { get { return Helper.GetTextOptionsText(TextBindingName.General); } }

        /// <summary>Gets the text to use for the mileage disclaimer.</summary>
        /// <value>The text to use for the mileage disclaimer.</value>
        public string DisclaimerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.MileageDisclaimer); } }

        /// <summary>Gets the text to use for the yard selection label.</summary>
        /// <value>The text to use for the yard selection label.</value>
        public string SelectYardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.SelectAYard); } }

        /// <summary>Gets the text to use for the name label.</summary>
        /// <value>The text to use for the name label.</value>
        public string NameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Name); } }

        /// <summary>Gets the text to use for the description label.</summary>
        /// <value>The text to use for the description label.</value>
        public string DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }

        /// <summary>Gets the text to use for the disabled label.</summary>
        /// <value>The text to use for the disabled label.</value>
        public string IsDisabledDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Disable); } }

        /// <summary>Gets the text to use for the mileage label.</summary>
        /// <value>The text to use for the mileage label.</value>
        public string MileageDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Mileage); } }

        /// <summary>Gets the text to use for the state label.</summary>
        /// <value>The text to use for the state label.</value>
        public string StateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.State); } }

        /// <summary>Gets the text to use for the total states label.</summary>
        /// <value>The text to use for the total states label.</value>
        public string TotalStatesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TotalStates); } }

        /// <summary>Gets the text to use for the total state mileage label.</summary>
        /// <value>The text to use for the total state mileage label.</value>
        public string TotalStateMileageDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TotalStateMileage); } }

        /// <summary>Gets the text to use for the total route mileage label.</summary>
        /// <value>The text to use for the total route mileage label.</value>
        public string TotalRouteMileageDisplay { get { return Helper.GetTextOptionsText(TextBindingName.TotalRouteMileage); } }

        /// <summary>Gets the text to use for the states label.</summary>
        /// <value>The text to use for the states label.</value>
        public string StatesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.States); } }

        /// <summary>Gets the text to use for the sequence label.</summary>
        /// <value>The text to use for the sequence label.</value>
        public string SequenceDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Sequence); } }

        /// <summary>Gets the text to use for the summary label.</summary>
        /// <value>The text to use for the summary label.</value>
        public string SummaryDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Summary); } }

        /// <summary>Gets the text to use for the from label.</summary>
        /// <value>The text to use for the from label.</value>
        public string FromDisplay { get { return Helper.GetTextOptionsText(TextBindingName.From); } }

        /// <summary>Gets the text to use for the to label.</summary>
        /// <value>The text to use for the to label.</value>
        public string ToDisplay { get { return Helper.GetTextOptionsText(TextBindingName.To); } }

        /// <summary>Gets the command to use to lookup a location.</summary>
        /// <value>The command to use to lookup a location.</value>
        public ViewAction FromLocationLookupCommand { get; set; }

        /// <summary>Gets the command to use to lookup a location.</summary>
        /// <value>The command to use to lookup a location.</value>
        public ViewAction ToLocationLookupCommand { get; set; }

        /// <summary>Gets the command to use to add a state.</summary>
        /// <value>The command to use to add a state.</value>
        public ViewAction AddStateCmd { get; set; }

        /// <summary>Gets or sets the Id.</summary>
        /// <value>The Id.</value>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the Description.</summary>
        /// <value>The Description.</value>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
                // Re-evaluates action availability whenever the description changes.
                InvalidateAllActions();
            }
        }

        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>Gets or sets the yard identifier.</summary>
        /// <value>The yard identifier.</value>
        public Guid YardId { get; set; }

        /// <summary>Gets or sets the yard.</summary>
        /// <value>The yard.</value>
        public string Yard { get; set; }

        /// <summary>Gets or sets the start location ID.</summary>
        /// <value>The start location ID.</value>
        public Guid StartLocationId { get; set; }

        /// <summary>Gets or sets the end location ID.</summary>
        /// <value>The end location ID.</value>
        public Guid EndLocationId { get; set; }

        /// <summary>Gets or sets the start location.</summary>
        /// <value>The start location.</value>
        public string StartLocation
        {
            get { return _startLocation; }
            set
            {
                _startLocation = value;
                NotifyChanged("StartLocation");
            }
        }

        /// <summary>Gets or sets the end location.</summary>
        /// <value>The end location.</value>
        public string EndLocation
        {
            get { return _endLocation; }
            set
            {
                _endLocation = value;
                NotifyChanged("EndLocation");
            }
        }

        /// <summary>Gets or sets the states.</summary>
        /// <value>The states.</value>
        public ObservableCollection<StateMileageDataViewModel> States
        {
            get { return _states; }
            set
            {
                _states = value;
            }
        }

        /// <summary>Gets or sets the directions.</summary>
        /// <value>The directions.</value>
        public ObservableCollection<DirectionsViewModel> Directions
        {
            get { return _directions; }
            set
            {
                _directions = value;
            }
        }

        /// <summary>Gets or sets the date created.</summary>
        /// <value>The date created.</value>
        public DateTime DateCreated { get; set; }

        /// <summary>Gets or sets the estimated distance.</summary>
        /// <value>The estimated distance.</value>
        public decimal EstimatedDistance
        {
            get { return _estimatedDistance; }
            set
            {
                _estimatedDistance = value;
                NotifyChanged("TotalDistanceDisplay");
            }
        }

        /// <summary>Gets or sets the estimated distance unit.</summary>
        /// <value>The estimated distance unit.</value>
        public string EstimatedDistanceUnit
        {
            get { return _estimatedDistanceUnit; }
            set
            {
                _estimatedDistanceUnit = value;
                NotifyChanged("TotalDistanceDisplay");
            }
        }

        /// <summary>Gets text for the total distance display.</summary>
        public string TotalDistanceDisplay
        {
            get
            {
                // Zero means no distance was fetched, which shows as N/A rather than "0".
                if (EstimatedDistance.Equals(0))
                    return "N/A";
                return Math.Round(EstimatedDistance, 2) + " " + EstimatedDistanceUnit;
            }
        }
                
        /// <summary>Gets or sets the estimated duration in minutes.</summary>
        /// <value>The estimated duration in minutes.</value>
        public decimal EstimatedDurationInMinutes
        {
            get { return _estimatedDurationInMinutes; }
            set
            {
                _estimatedDurationInMinutes = value;
                NotifyChanged("TotalDurationDisplay");
            }
        }

        /// <summary>Gets text for the total duration display.</summary>
        public string TotalDurationDisplay
        {
            get
            {
                if (EstimatedDurationInMinutes.Equals(0))
                    return "N/A";
                return MapHelper.GetMapDurationDisplay(false, (double)EstimatedDurationInMinutes);
            }
        }

        /// <summary>Gets or sets a value indicating whether this instance is active.</summary>
        /// <value>
        /// <c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Keeps IsDisabled as the inverse of IsActive. The backing field is set directly,
                // so no IsDisabled change notice is raised.
                _isDisabled = !value;
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }

        /// <summary>Gets a value indicating whether this instance is inactive.</summary>
        /// <value>
        /// <c>true</c> if this instance is inactive; otherwise, <c>false</c>.</value>
        public Visibility InactiveVisible
        {
            get { return !IsActive ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>Gets or sets a value indicating whether this instance is disabled.</summary>
        /// <value>
        /// <c>true</c> if this instance is disabled; otherwise, <c>false</c>.</value>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                // Sets the inverse backing field directly, without notifying IsActive or
                // InactiveVisible.
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>Gets or sets a value indicating whether this instance is cancel.</summary>
        /// <value>
        /// <c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }

        /// <summary>Gets or sets the yard list.</summary>
        /// <value>The yard list.</value>
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set
            {
                _yardList = value;
            }
        }

        /// <summary>Gets the state list.</summary>
        /// <value>The state list.</value>
        public List<AbbreviatedUSTerritoriesandStates> StateList
        { 
            // Enum value 0 is left out of the selectable states.
            get { return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>().Where(itm => itm.Value != 0).Select(items => items.ItemType).ToList(); }
        }

        /// <summary>Gets or sets the route mileage visibility.</summary>
        /// <value>The route mileage visibility.</value>
        public Visibility RouteMileageVisibility
        {
            get { return _routeMileageVisibility; }
            set
            {
                _routeMileageVisibility = value;
                NotifyChanged("RouteMileageVisibility");
            }
        }

        /// <summary>Gets the total states.</summary>
        /// <value>The total states.</value>
        public int TotalStates { get { return States.GroupBy(st => st.State).Count(); } }

        /// <summary>Gets the total mileage.</summary>
        /// <value>The total mileage.</value>
        public decimal TotalMileage { get { return Math.Round(States.Sum(type => type.Mileage), 3); } }

        /// <summary>Gets or sets the total route mileage.</summary>
        /// <value>The total route mileage.</value>
        public decimal TotalRouteMileage
        {
            get { return _totalRouteMileage; }
            set
            {
                _totalRouteMileage = value;
                // Setting zero never collapses the panel again once it is visible.
                if (!_totalRouteMileage.Equals(0))
                    RouteMileageVisibility = Visibility.Visible;
                NotifyChanged("TotalRouteMileageViewDisplay");
                NotifyChanged("StateMileageBrush");
            }
        }

        /// <summary>Gets the Route mileage display.</summary>
        public decimal TotalRouteMileageViewDisplay
        {
            get { return Math.Round(TotalRouteMileage, 3); }
        }

        /// <summary>Gets the state mileage brush.</summary>
        /// <value>The state mileage brush.</value>
        public SolidColorBrush StateMileageBrush
        {
            get
            {
                // Black when either total is zero, meaning nothing has been entered or fetched
                // yet, so there is no comparison to colour.
                if (TotalRouteMileage.Equals(0) || TotalMileage.Equals(0))
                    return new SolidColorBrush(Colors.Black);
                // Both totals are rounded to whole miles before comparing, so a state total up to
                // half a mile over the route mileage still counts as a match.
                if (Math.Round(TotalMileage, 0) > Math.Round(TotalRouteMileage, 0))
                    return new SolidColorBrush(Colors.Red);
                // Red also when the state total falls below 80% of the route mileage. For example,
                // with a route of 100 miles the lower bound is round(100 - 20) = 80, so a state
                // total of 79.4 (rounded to 79) shows red, 80 shows green and 100.4 (rounded to
                // 100) still shows green.
                if (Math.Round(TotalMileage, 0) < Math.Round(TotalRouteMileage - (TotalRouteMileage * (decimal).2), 0))
                    return new SolidColorBrush(Colors.Red);
                return new SolidColorBrush(Colors.Green);
            }
        }
        #endregion

        #region Methods
        private void LoadRouteLocation(Guid id, bool isFrom)
        {
            AsyncWorker.Execute(() => GetRouteLocation(new GetRouteLocationRequest { LocationId = id }), (response) =>
            {
                if (response.Success)
                {
                    if (isFrom)
                    {
                        StartLocationId = id;
                        StartLocation = response.Location;
                    }
                    else
                    {
                        EndLocationId = id;
                        EndLocation = response.Location;
                    }
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
            }, this);
        }

        private static GetRouteLocationResponse GetRouteLocation(GetRouteLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRouteLocation(request)) as GetRouteLocationResponse;
            // A null service reply is replaced by a populated failure response, so callers can
            // always test Success.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetRouteLocationResponse>();
            return response;
        }
                
        private void ClearLocations(bool isFrom)
        {
            if(isFrom)
            {
                StartLocation = string.Empty; StartLocationId = Guid.Empty;
            }
            else
            {
                EndLocation = string.Empty; EndLocationId = Guid.Empty;
            }
        }
        private void LookupLocationPrompt(bool isFrom)
        {
            var viewActionList = new List<IViewAction>
                {
                    new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Yard), false, (action, o) => YardLocationLookup(isFrom)),
                    new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Customer), false, (action, o) => CustomerLocationLookup(isFrom)),
                    new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (action, o) => { })
                };
            // The user chooses between a yard lookup and a customer lookup for the same endpoint.
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ChooseLocation), Helper.GetTextOptionsText(TextBindingName.Lookup), MessageBoxButtons.OK, MessageBoxImages.Question, null, 15, viewActionList);
        }
        private void YardLocationLookup(bool isFrom)
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (a, o) => GetLocationClosed(isFrom, o);
            Controller.Action("Dispatch", "YardLocationLookup", null, sinks);
        }
        private void GetLocationClosed(bool isFrom, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as YardLocationLookupViewModel;
            if (vm == null)
                return;
            if (vm.IsCancel)
                return;

            // A lookup closed without a selection, and not cancelled, clears that endpoint.
            if (vm.SelectedYardLocation == null)
                ClearLocations(isFrom);
            else
                SetLocation(vm.SelectedYardLocation, isFrom, true);
        }
        private void CustomerLocationLookup(bool isFrom)
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (a, o) => GetCustomerLocationClosed(isFrom, o);
            Controller.Action("Customer", "CustomerLookupAddressFilter", new { lookupType = ContactLookupType.CustomerLocation }, sinks);
        }
        private void GetCustomerLocationClosed(bool isFrom, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as Customer.CustomerLookupViewModel;
            if (vm == null)
                return;
            if (vm.IsCancel)
                return;
            if (vm.SelectedAddress == null)
                ClearLocations(isFrom);
            else
                SetLocation(vm.SelectedAddress, isFrom);
        }
        private void SetLocation(object location, bool isFrom, bool isYard = false)
        {
            // Clears first, so a failed cast leaves the endpoint empty rather than holding a stale
            // value.
            ClearLocations(isFrom);
            string selectedValue = string.Empty;
            Guid selectedId = Guid.Empty;
            if (isYard)
            {
                var viewModel = location as YardLocationListDataViewModel;
                if (viewModel == null)
                    return;
                selectedValue = MapHelper.ConvertAddressForBingWayPoint(viewModel.ConvertToType<YardLocationListDataViewModel, MapAddressDataModel>());
                selectedId = viewModel.Id;
            }
            else
            {
                var viewModel = location as CustomerAddressDataViewModel;
                if (viewModel == null)
                    return;
                selectedValue = MapHelper.ConvertAddressForBingWayPoint(viewModel.ConvertToType<CustomerAddressDataViewModel, MapAddressDataModel>());
                // A customer address without its own Id falls back to the customer's Id.
                selectedId = viewModel.Id == null ? viewModel.CustomerId : viewModel.Id.Value;
            }

            if (isFrom)
            {
                StartLocation = selectedValue; StartLocationId = selectedId;
            }
            else
            {
                EndLocation = selectedValue; EndLocationId = selectedId;
            }
        }
        #region Add
        private void LoadRolePermissions()
        {
            _hasMapping = DispatchHelper.HasMapping();
        }
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reassigning the collection to itself has no effect here because the setter raises no
            // notification. The totals are refreshed by UpdateTotals instead.
            States = States;
            UpdateTotals();
            if (!States.Any())
                return;
            foreach (var state in States)
            {
                // Renumbers every row from its position on each change, so removing or inserting a
                // row keeps sequences 1..n. IndexOf finds the first equal item, so this relies on
                // rows not comparing equal to each other.
                state.Sequence = States.IndexOf(state) + 1;
            }
        }
        private void OnDirectionsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Directions = Directions;
            InvalidateAllActions();
        }
		/// <summary>Updates the totals.</summary>
		internal void UpdateTotals()
		{
			NotifyChanged("TotalStates");
			NotifyChanged("TotalMileage");
			NotifyChanged("StateMileageBrush");
		}

        #endregion
        #region Route Mileage
        private void AddState()
        {
            var lastState = States.LastOrDefault();
            // Sequence continues from the last row, with 1 for the first row; the change handler
            // then renumbers every row anyway.
            States.Add(new StateMileageDataViewModel(this)
            {
                RouteId = Id,
                Sequence = lastState == null ? 1 : lastState.Sequence + 1
            });
            UpdateTotals();
        }
        private void GetDirections(bool update)
        {
            RequestContext context = null;
            // With no endpoints the map opens empty. Otherwise it is seeded with the current text.
            // Passing update false opens the read-only existing-directions map, and its result is
            // ignored.
            if (update && String.IsNullOrEmpty(StartLocation) && String.IsNullOrEmpty(EndLocation))
                context = Controller.Action("Dispatch", "RouteMap");
            else if (update)
                context = Controller.Action("Dispatch", "RouteMap", new
                    {
                        model = new MapDataModel
                        {
                            Start = StartLocation ?? "",
                            End = EndLocation ?? ""
                        }
                    });
            else
                context = Controller.Action("Dispatch", "RouteMapExisting", new
                    {
                        model = new MapDataModel
                        {
                            ExistingDirections = Directions.ToList(),
                            Start = StartLocation ?? "",
                            End = EndLocation ?? "",
                            EstimatedDistance = EstimatedDistance,
                            EstimatedDuration = EstimatedDurationInMinutes
                        }
                    });
            if (context == null)
                return;

            var result = context.Result as ViewResult;
            // Only the editable map feeds results back; the existing-directions view has nothing
            // to apply.
            if (result == null || !update)
                return;

            result.ViewClosed += (a, o) =>
            {
                var vm = o.ViewResult.Model as MapViewModel;
                if (vm != null)
                {
                    if (!vm.IsCancel && vm.States != null && vm.States.Any())
                    {
                        // Existing state rows are only replaced if the user confirms. Directions,
                        // mileage and estimates below are updated either way, and the question's
                        // callback may run after them.
                        if (States.Any())
                        {
                            MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.UpdateStateMileageDisplay), Helper.GetTextOptionsText(TextBindingName.Continue),
                                MessageBoxButtons.YesNo, m =>
                                {
                                    if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                                    {
                                        States.Clear();
                                        foreach (var vmstates in vm.States.OrderBy(st => st.Sequence))
                                        {
                                            // Sequence is taken from the current count, so states
                                            // loaded from the map are numbered from 0. The
                                            // CollectionChanged handler then renumbers every row
                                            // from 1 after each Add.
                                            int seq = States.Count;
                                            States.Add(new StateMileageDataViewModel(this)
                                            {
                                                Id = vmstates.Id,
                                                RouteId = Id,
                                                State = (AbbreviatedUSTerritoriesandStates) vmstates.State,
                                                Mileage = vmstates.Mileage,
                                                Sequence = seq
                                            });
                                        }
                                    }
                                });
                        }
                        else
                        {
                            foreach (var vmstates in vm.States.OrderBy(st => st.Sequence))
                            {
                                int seq = States.Count;
                                States.Add(new StateMileageDataViewModel(this)
                                {
                                    Id = vmstates.Id,
                                    RouteId = Id,
                                    State = (AbbreviatedUSTerritoriesandStates)vmstates.State,
                                    Mileage = vmstates.Mileage,
                                    Sequence = seq
                                });    
                            }
                        }

                        // Directions are always replaced with the map result, and each one is
                        // stamped with this route's Id so it saves under this route.
                        Directions.Clear();
                        foreach (var direction in vm.Directions)
                        {
                            direction.RouteId = Id;
                            Directions.Add(direction);
                        }

                        // Route mileage is the sum of the direction legs. Any non-zero value also
                        // reveals the route mileage panel.
                        TotalRouteMileage = Directions.Sum(d => d.Distance);

                
                        var route = vm.Route;
                        if (route != null)
                        {
                            if (!route.TravelDuration.Equals(0))
                                EstimatedDurationInMinutes = (decimal)route.TravelDuration / 60;
                            // A zero distance leaves the previous distance and unit untouched, so
                            // a failed lookup does not blank them.
                            if (!route.TravelDistance.Equals(0))
                            {
                                EstimatedDistance = (decimal)route.TravelDistance;
                                EstimatedDistanceUnit = route.DistanceUnit;
                            }
                        }

                        // This repeats the duration assignment made just above with the same
                        // value.
                        if (vm.Route != null)
                        {
                            if (!vm.Route.TravelDuration.Equals(0))
                                EstimatedDurationInMinutes = (decimal) vm.Route.TravelDuration/60;
                        }
                        // Map-entered endpoints only fill empty text. They set no location Id, so
                        // PreSave still refuses to save until a yard or customer location is
                        // picked.
                        if (string.IsNullOrEmpty(StartLocation) && !string.IsNullOrEmpty(vm.FromLocation))
                            StartLocation = vm.FromLocation;
                        if (string.IsNullOrEmpty(EndLocation) && !string.IsNullOrEmpty(vm.ToLocation))
                            EndLocation = vm.ToLocation;
                    }
                }
            };
        }
        #endregion
        private void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), (response) =>
            {
                if (response.Success)
                {
                    YardList.Clear();
                    // Disabled yards are dropped, and duplicate yard Ids keep only their first
                    // entry.
                    foreach (var item in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var yard = new YardListDataViewModel();
                        Mapper.Map(item, yard);
                        YardList.Add(yard);
                    }
                    // The route loads only after the yard list is filled, so a mapped YardId has
                    // its yard present in the list. A failed yard load leaves the route unloaded.
                    LoadData(id);
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
            }, this);
        }
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            YardId = YardOptions.YardId;
            Yard = YardOptions.YardDisplayName;
            Name = string.Empty;
            Description = string.Empty;
            DateCreated = DateTime.Now;
            IsDisabled = false;
            // Fresh collections replace the ones hooked in the constructor, so the handlers must
            // be attached again. Otherwise totals, sequencing and action states stop updating.
            States = new ObservableCollection<StateMileageDataViewModel>();
            States.CollectionChanged += OnCollectionChanged;
            Directions = new ObservableCollection<DirectionsViewModel>();
            Directions.CollectionChanged += OnDirectionsChanged;
            // An empty property name tells bindings to refresh every property at once.
            NotifyChanged(string.Empty);
        }
        private void ClearDirections()
        {
            Directions.Clear();
        }
        private void LoadData(Guid id)
        {
            // An empty Id means a new route. It gets defaults and a fresh Id instead of a service
            // call.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetRoute(new GetRouteRequest { RouteId = id }), response =>
                {
                    if (response.Success)
                    {
                        Mapper.Map(response.Route, this);
                        // Recomputes IsActive from the mapped IsDisabled, because the mapper may
                        // set the pair in either order.
                        IsActive = !IsDisabled;
                        foreach (var state in response.Route.States)
                        {
                            var stateMileage = new StateMileageDataViewModel(this);
                            Mapper.Map(state, stateMileage);
                            States.Add(stateMileage);
                        }
                        foreach (var d in response.Route.Directions)
                            Directions.Add(d.ConvertToType<DispatchRouteDirectionInformation, DirectionsViewModel>());
                        
                        TotalRouteMileage = Directions.Sum(d => d.Distance);
                        NotifyChanged("");
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                }, this);
            }
            else
                LoadDefaults();
        }

        private static GetRouteResponse GetRoute(GetRouteRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRoute(request)) as GetRouteResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetRouteResponse>();
            return response;
        }

        private void PreSave()
        {
            // A typed-in or map-supplied location has text but no Id. Saving requires both
            // endpoints to come from a yard or customer lookup.
            if (StartLocationId == Guid.Empty)
            {
                if(string.IsNullOrEmpty(StartLocation))
                    MessageBoxHelper.Show("Please select start location");
                else
                    MessageBoxHelper.Show("Start/From location must be added as either a customer location or yard location to save");
                return;
            }
            if (EndLocationId == Guid.Empty)
            {
                if(string.IsNullOrEmpty(EndLocation))
                    MessageBoxHelper.Show("Please select end location");
                else
                    MessageBoxHelper.Show("End/To location must be added as either a customer location or yard location to save");
                return;
            }
            SaveData();
        }
        #region Save Data
        private void SaveData()
        {
            var route = new RouteInformation();
            Mapper.Map(this, route);

            //Route States
            List<RouteStateMileageInformation> groupedStates = States.OrderBy(st => st.Sequence).GroupBy(list => list.State).Select(glist => new RouteStateMileageInformation
            {
                Id = glist.First().Id,
                RouteId = glist.First().RouteId,
                State = (int)glist.Key,
                Mileage = glist.Sum(g => g.Mileage)
            }).ToList();
            // After merging, sequences are renumbered 1..n in order of each state's first
            // appearance, so gaps left by the merged rows disappear.
            groupedStates.ForEach(st => { st.Sequence = groupedStates.IndexOf(st) + 1; });
            route.States = groupedStates;

            //Route Directions
            foreach (var item in Directions)
            {
                route.Directions.Add(item.ConvertToType<DirectionsViewModel, DispatchRouteDirectionInformation>());
            }

            AsyncWorker.Execute(() => SaveRoute(new SaveRouteRequest { Route = route }), (response) =>
            {
                // The view closes only after a successful save. On failure it stays open with the
                // error.
                if (response.Success)
                    Controller.CloseViewForModel(this);
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
            }, this);
        }
        private static SaveRouteResponse SaveRoute(SaveRouteRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveRoute(request)) as SaveRouteResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveRouteResponse>();
            return response;
        }
        #endregion

        #endregion
    }
}
