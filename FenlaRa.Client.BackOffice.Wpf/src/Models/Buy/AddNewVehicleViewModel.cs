/*
 * Backs a back-office window for adding vehicle makes and models and saving them through the
 * back-office service. Construction builds the empty lists and a queue of three loaders: body
 * styles, type values and the first page of makes. Draining that queue hands each service call to
 * AsyncWorker.Execute, and the response delegates fill the lists. Makes load in pages of 50 into
 * VehicleMakeList, and their models all go into VehicleModelList. Choosing a make copies its
 * models into FilteredVehicleModelList, which is what the model grid shows and what SaveVehicle
 * sends. New makes and models are checked against the service before they are inserted at the top
 * of these lists.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class AddNewVehicleViewModel : ViewModel
    {
        /// <summary>
        /// Holds only the models of the currently selected make. SetVehicleModels rebuilds it, and
        /// AddModelRow and SaveVehicle use it.
        /// </summary>
        private ObservableCollection<VehicleModelComboListViewModel> _filteredVehicleModelList;
        private VehicleMakeComboListViewModel _selectedVehicle;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList;
        private ObservableCollection<VehicleMakeComboListViewModel> _vehicleMakeList;
        /// <summary>
        /// Holds the models of every make loaded so far. It is a plain List, so it raises no
        /// collection events and works only as the source for filtering.
        /// </summary>
        private List<VehicleModelComboListViewModel> _vehicleModelList;
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleTypeList;


        public AddNewVehicleViewModel()
        {
            Initialize();
            LoadActions();
            // The loop runs each queued loader once, in the order BuildLoadQueue gave them. It
            // finishes after calling them; the lists fill when each response delegate runs.
            while (!LoadQueue.IsEmpty)
            {
                Next();
            }
        }

        public ViewAction AddModelRowCommand { get; set; }
        public ViewAction AddVehicleRowCommand { get; set; }

        public ObservableCollection<VehicleModelComboListViewModel> FilteredVehicleModelList
        {
            get { return _filteredVehicleModelList; }
            set
            {
                _filteredVehicleModelList = value;
                NotifyChanged("FilteredVehicleModelList");
            }
        }

        public ViewActionLite GetVehiclePage { get; set; }
        public ViewActionLite SearchCommand { get; set; }

        public AddNewVehicleLabels Labels { get; set; }

        public ConcurrentQueue<Action<object>> LoadQueue { get; set; }
        public string NewVehicleMake { get; set; }
        public string NewVehicleModel { get; set; }
        /// <summary>
        /// Zero-based page index for make loading. The request builders post-increment it, so after
        /// a request it holds the index of the next page.
        /// </summary>
        public short Page { get; set; }
        public string SearchTerm { get; set; }

        public VehiclesDataViewModel SelectedModel { get; set; }
        public VehiclesDataViewModel SelectedTrailer { get; set; }
        public VehicleMakeComboListViewModel SelectedVehicle
        {
            get { return _selectedVehicle; }
            // The field must be set before SetVehicleModels runs, because that method reads
            // SelectedVehicle to choose the models. InvalidateAllActions then re-evaluates the
            // Save action, whose can-execute test is SelectedVehicle != null.
            set
            {
                _selectedVehicle = value;

                SetVehicleModels();

                InvalidateAllActions();

                NotifyChanged("SelectedVehicle");
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get { return _vehicleBodyList; }
            set
            {
                _vehicleBodyList = value;
                NotifyChanged("VehicleBodyList");
            }
        }

        public ObservableCollection<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get { return _vehicleMakeList; }
            set
            {
                _vehicleMakeList = value;
                NotifyChanged("VehicleMakeList");
            }
        }

        public List<VehicleModelComboListViewModel> VehicleModelList
        {
            get { return _vehicleModelList; }
            set
            {
                _vehicleModelList = value;
                NotifyChanged("VehicleModelList");
            }
        }

        public CollectionViewSource VehicleModelView { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleTypeList
        {
            get { return _vehicleTypeList; }
            set
            {
                _vehicleTypeList = value;
                NotifyChanged("VehicleTypeList");
            }
        }

        /// <summary>
        /// Replaces any existing queue. The order here is the order in which the constructor starts
        /// the three loads.
        /// </summary>
        public void BuildLoadQueue()
        {
            LoadQueue = new ConcurrentQueue<Action<object>>();
            LoadQueue.Enqueue(LoadVehicleBodyStyles);
            LoadQueue.Enqueue(LoadVehicleTexasDpsTypes);
            LoadQueue.Enqueue(LoadVehicleMakes);
        }

        /// <summary>
        /// Runs at most one loader and passes it null. On an empty queue it does nothing.
        /// </summary>
        public void Next()
        {
            Action<object> nextAction;
            if (LoadQueue.TryDequeue(out nextAction))
                nextAction(null);
        }

        /// <summary>
        /// Each of these wrappers calls the service through a new ServiceHelper and casts the
        /// result with as. A null or mistyped result is replaced by
        /// ServiceHelper.PopulateNullResponse, so callers get an object to read Success from
        /// instead of null.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var helper = new ServiceHelper();

            GetUserDefinedListValuesQuickInformationResponse returnValue = helper.Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();

            return returnValue;
        }

        private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
        {
            var helper = new ServiceHelper();

            GetVehicleComboListsResponse returnValue = helper.Call<IBackOfficeService>(service => service.GetVehicleComboLists(request)) as GetVehicleComboListsResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();

            return returnValue;
        }

        private static GetVehicleMakesResponse GetVehicleMakes(GetVehicleMakesRequest request)
        {
            var helper = new ServiceHelper();

            GetVehicleMakesResponse returnValue = helper.Call<IBackOfficeService>(service => service.GetVehicleMakes(request)) as GetVehicleMakesResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetVehicleMakesResponse>();

            return returnValue;
        }

        private static SaveVehicleComboListsResponse SaveVehicleComboLists(SaveVehicleComboListsRequest request)
        {
            var helper = new ServiceHelper();

            SaveVehicleComboListsResponse returnValue = helper.Call<IBackOfficeService>(service => service.SaveVehicleComboLists(request)) as SaveVehicleComboListsResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<SaveVehicleComboListsResponse>();

            return returnValue;
        }

        private static GetDoesVehicleMakeExistResponse GetDoesVehicleMakeExist(GetDoesVehicleMakeExistRequest request)
        {
            var helper = new ServiceHelper();

            GetDoesVehicleMakeExistResponse returnValue = helper.Call<IBackOfficeService>(service => service.GetDoesVehicleMakeExist(request)) as GetDoesVehicleMakeExistResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetDoesVehicleMakeExistResponse>();

            return returnValue;
        }

        private static GetDoesVehicleModelExistResponse GetDoesVehicleModelExist(GetDoesVehicleModelExistRequest request)
        {
            var helper = new ServiceHelper();

            GetDoesVehicleModelExistResponse returnValue = helper.Call<IBackOfficeService>(service => service.GetDoesVehicleModelExist(request)) as GetDoesVehicleModelExistResponse;
            if (returnValue == null) returnValue = ServiceHelper.PopulateNullResponse<GetDoesVehicleModelExistResponse>();

            return returnValue;
        }

        /// <summary>
        /// Opens the shared StringChange view with an empty value and the make label.
        /// AddMakeRowResult is hooked to its ViewClosed event, so the rest of the flow runs when
        /// that view closes.
        /// </summary>
        private void AddMakeRowRequest()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += AddMakeRowResult;

            Controller.Action("Shared", "StringChange", new
            {
                Value = "",
                Label = Labels.MakeLabel
            }, results);
        }

        /// <summary>
        /// The entered make is only added when the dialog was not cancelled, the existence check
        /// succeeded and the service reports no existing make. An existing make gives a warning in
        /// the status bar, and a failed call gives an error there.
        /// </summary>
        private void AddMakeRowResult(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as StringChangeViewModel;
            if (viewModel == null || viewModel.IsCancel) return;

            AsyncWorker.Execute(
                () => GetDoesVehicleMakeExist(new GetDoesVehicleMakeExistRequest
                {
                    Make = viewModel.Value,
                }),
                response =>
                {
                    if (response.Success)
                    {
                        if (!response.Exists)
                        {
                            AddMakeRow(viewModel.Value);
                        }
                        else
                        {
                            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MakeAlreadyExists2), ApplicationStatus.ReadyWarning,
                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }                        
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ReadyError,
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// The make gets a client-made Guid and an empty MakeCode. It goes in at index 0 so it
        /// shows first, and it is not selected automatically.
        /// </summary>
        private void AddMakeRow(string make)
        {
            var vehicleMake = new VehicleMakeComboListViewModel
            {
                Id = Guid.NewGuid(),
                MakeCode = "",
                Make = make,
                IsEditable = false,
            };

            VehicleMakeList.Insert(0, vehicleMake);
        }


        /// <summary>
        /// Works like AddMakeRowRequest, but shows the model label and routes the closed view to
        /// AddModelRowResult.
        /// </summary>
        private void AddModelRowRequest()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += AddModelRowResult;

            Controller.Action("Shared", "StringChange", new
            {
                Value = "",
                Label = Labels.ModelLabel
            }, results);
        }

        private void AddModelRowResult(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as StringChangeViewModel;
            if (viewModel == null || viewModel.IsCancel) return;

            // The selected make is read before this request is built. Adding a model needs a make;
            // with none selected, nothing is added.
            var selectedMake = SelectedVehicle;
            if (selectedMake == null) return;
            AsyncWorker.Execute(
                () => GetDoesVehicleModelExist(new GetDoesVehicleModelExistRequest
                {
                    MakeId = selectedMake.Id,
                    Model = viewModel.Value
                }),
                response =>
                {
                    if (response.Success)
                    {
                        if (!response.Exists)
                        {
                            AddModelRow(viewModel.Value);
                        }
                        else
                        {
                            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ModelAlreadyExists2), ApplicationStatus.ReadyWarning,
                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ReadyError,
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// The make id is read from SelectedVehicle when this runs, not from the make captured in
        /// AddModelRowResult. The model goes into both lists: VehicleModelList keeps it when the
        /// list is filtered again, and FilteredVehicleModelList shows it at once.
        /// </summary>
        private void AddModelRow(string model)
        {
            var vehicleModel = new VehicleModelComboListViewModel
            {
                Id = Guid.NewGuid(),
                VehicleMakeId = SelectedVehicle.Id,
                Model = model,
                IsEditable = false,
            };

            VehicleModelList.Insert(0, vehicleModel);
            FilteredVehicleModelList.Insert(0, vehicleModel);
        }

        /// <summary>
        /// Creates every collection before any loader can add to it, then queues the loaders. The
        /// constructor relies on this running before the queue is drained.
        /// </summary>
        private void Initialize()
        {
            Labels = new AddNewVehicleLabels();
            VehicleMakeList = new ObservableCollection<VehicleMakeComboListViewModel>();
            VehicleModelList = new List<VehicleModelComboListViewModel>();
            FilteredVehicleModelList = new ObservableCollection<VehicleModelComboListViewModel>();
            VehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();
            VehicleTypeList = new ObservableCollection<UserDefinedComboListViewModel>();

            BuildLoadQueue();
        }

        private void LoadActions()
        {
            // Save acts on the selected make and is only enabled while one is selected. Because of
            // that, the SelectedVehicle setter calls InvalidateAllActions.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => SaveVehicle(SelectedVehicle), (a, o) => SelectedVehicle != null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Close(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-ClosePane"));

            AddVehicleRowCommand = new ViewAction("Add Make", false, (a, o) => AddMakeRowRequest());
            AddModelRowCommand = new ViewAction("Add Model", false, (a, o) => AddModelRowRequest());
            // Each call loads the next page of makes, because LoadVehicleMakes advances Page
            // itself.
            GetVehiclePage = new ViewActionLite(LoadVehicleMakes);

            SearchCommand = new ViewActionLite(Search, null, Helper.GetTextOptionsText(TextBindingName.Search));
        }

        private void Close()
        {
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Resetting Page to 0 makes the next response arrive with Page == 1, which clears the
        /// lists before the search results are added. If a load is already running,
        /// LoadVehicleMakes returns at once and no search is made.
        /// </summary>
        private void Search(object obj)
        {
            Page = 0;
            LoadVehicleMakes(null);
        }

        /// <summary>
        /// Sends the current Page and then advances it. On success it appends makes and body styles
        /// to the existing lists instead of replacing them. Each model gets its own copies of the
        /// body-style and type lists from the same response. A null response is ignored silently,
        /// and a failure is shown in a message box.
        /// </summary>
        private void LoadLists()
        {
            AsyncWorker.Execute(() => GetVehicleComboLists(new GetVehicleComboListsRequest { Page = Page++ }),
                response =>
                {
                    if (response == null)
                    {
                        return;
                    }

                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }

                    foreach (var make in response.VehicleMakes)
                    {
                        VehicleMakeList.Add(new VehicleMakeComboListViewModel
                        {
                            Id = make.Id,
                            Make = make.Make,
                            MakeCode = make.MakeCode,
                            IsDisabled = make.IsDisabled,
                        });
                    }

                    foreach (var vehicleBodyStyle in response.VehicleBodyStyles)
                    {
                        var item = new UserDefinedComboListViewModel();
                        Mapper.Map(vehicleBodyStyle, item);
                        VehicleBodyList.Add(item);
                    }

                    foreach (var model in response.VehicleModels)
                    {
                        var item = new VehicleModelComboListViewModel();
                        Mapper.Map(model, item);

                        foreach (var vehicleBodyStyle in response.VehicleBodyStyles)
                        {
                            var subitem = new UserDefinedComboListViewModel();
                            Mapper.Map(vehicleBodyStyle, subitem);
                            item.VehicleBodyList.Add(subitem);
                        }

                        foreach (var vehicleDpsType in response.VehicleDpsTypes)
                        {
                            var subitem = new UserDefinedComboListViewModel();
                            Mapper.Map(vehicleDpsType, subitem);
                            item.VehicleTypeList.Add(subitem);
                        }

                        VehicleModelList.Add(item);
                    }

                    // Going through the setter filters the models for this make and refreshes the
                    // actions.
                    SelectedVehicle = VehicleMakeList.FirstOrDefault();
                }, this);
        }


        /// <summary>
        /// On success the whole VehicleBodyList is replaced by a new collection, so its setter
        /// raises the change. On failure the status bar shows the error and the list is left as it
        /// was.
        /// </summary>
        private void LoadVehicleBodyStyles(object obj)
        {
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.VehicleBody
                }),
                response =>
                {
                    if (response.Success)
                    {
                        VehicleBodyList = response.UserDefinedListValues.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>();
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ReadyError,
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        private void LoadVehicleMakes(object obj)
        {
            // The IsLoading flag allows only one make request at a time. A call made while one is
            // running is dropped, not queued.
            if (IsLoading) return;
            IsLoading = true;
            // Page++ runs while the request is built, before the response delegate. For example,
            // after Search the request carries Page 0, Page becomes 1, and the response clears the
            // lists. A following GetVehiclePage call sends Page 1 and leaves Page at 2, so that
            // response appends.
            AsyncWorker.Execute(() => GetVehicleMakes(new GetVehicleMakesRequest
            {
                 SearchTerm = SearchTerm ?? "",
                 Page = Page++,
                 Take = 50
            }),
            response =>
            {
                if ( response.Success)
                {
                    if (Page == 1)
                    {
                        VehicleMakeList.SafeClear();
                        VehicleModelList.SafeClear();
                    }

                    // The models of each returned make are flattened into VehicleModelList.
                    // SetVehicleModels later filters them by VehicleMakeId.
                    VehicleMakeList.AddRange(response.VehicleMakeList.ConvertToObservableType<VehicleMakeInformation, VehicleMakeComboListViewModel>());

                    foreach ( var model in response.VehicleMakeList.SelectMany(m => m.Models ))
                    {
                        VehicleModelList.Add(model.ConvertToType<VehicleModelInformation, VehicleModelComboListViewModel>());
                    }

                    // A make is selected only when none is selected yet. Later pages, and searches
                    // that leave an existing selection in place, do not change the selection or
                    // the filtered models.
                    if (SelectedVehicle == null)
                    {
                        SelectedVehicle = VehicleMakeList.FirstOrDefault(); 
                    }
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ReadyError,
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                // Reset after both the success and the failure branch, so a failed page still
                // allows the next load.
                IsLoading = false;
            });

        }

        public bool IsLoading { get; set; }

        /// <summary>
        /// Same pattern as LoadVehicleBodyStyles, but it requests the VehicleDpsType values and
        /// replaces VehicleTypeList.
        /// </summary>
        private void LoadVehicleTexasDpsTypes(object obj)
        {
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.VehicleDpsType
                }),
                response =>
                {
                    if (response.Success)
                    {
                        VehicleTypeList = response.UserDefinedListValues.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>();
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ReadyError,
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// Copies every loaded make and every loaded model, for all makes, into contract objects
        /// field by field. It sends them in one save and closes the view only on success.
        /// </summary>
        private void SaveList()
        {
            var makeList = new List<VehicleMakeInformation>();

            foreach (var make in VehicleMakeList)
            {
                makeList.Add(new VehicleMakeInformation
                {
                    Id = make.Id,
                    Make = make.Make,
                    MakeCode = make.MakeCode,
                    IsDisabled = make.IsDisabled,
                });
            }

            var modelsList = new List<VehicleModelInformation>();

            foreach (var model in VehicleModelList)
            {
                modelsList.Add(new VehicleModelInformation
                {
                    Id = model.Id,
                    Model = model.Model,
                    VehicleMakeId = model.VehicleMakeId,
                    ModelCode = model.ModelCode,
                    ModelType = model.ModelType,
                    IsDisabled = model.IsDisabled
                });
            }

            AsyncWorker.Execute(
                () => SaveVehicleComboLists(new SaveVehicleComboListsRequest
                {
                    VehicleMakes = makeList,
                    VehicleModels = modelsList
                }),
                response =>
                {
                    if (response != null)
                    {
                        if (response.Success)
                        {
                            Controller.CloseViewForModel(this);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this);
        }

        /// <summary>
        /// Unlike SaveList, this sends every make but only the models in FilteredVehicleModelList,
        /// that is, those of the selected make. The view stays open. The vehicle argument is only
        /// checked for null, and all makes are sent whichever one it is.
        /// </summary>
        private void SaveVehicle(VehicleMakeComboListViewModel vehicle)
        {
            if (vehicle == null)
                return;

            var makeList = VehicleMakeList.ConvertListType<VehicleMakeComboListViewModel, VehicleMakeInformation>();

            var modelsList = FilteredVehicleModelList.ConvertListType<VehicleModelComboListViewModel, VehicleModelInformation>();

            AsyncWorker.Execute(
                () => SaveVehicleComboLists(new SaveVehicleComboListsRequest
                {
                    VehicleMakes = makeList,
                    VehicleModels = modelsList
                }),
                response =>
                {
                    if (response != null)
                    {
                        if (response.Success)
                        {
                            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ItemSaved), ApplicationStatus.Ready,
                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this);
        }

        /// <summary>
        /// With no make selected, it returns early and the previous filtered models stay shown.
        /// Otherwise the filtered list is cleared and refilled with the models whose VehicleMakeId
        /// equals the selected make's Id. For example, a make with three models in VehicleModelList
        /// yields those three here.
        /// </summary>
        private void SetVehicleModels()
        {
            if (SelectedVehicle == null)
                return;

            var models = VehicleModelList.Where(m => m.VehicleMakeId == SelectedVehicle.Id);

            FilteredVehicleModelList.SafeClear();
            FilteredVehicleModelList.AddRange(models);

            // The collection instance does not change here, so this notification only prompts
            // bindings to read the property again.
            NotifyChanged("FilteredVehicleModelList");
        }
    }
}
