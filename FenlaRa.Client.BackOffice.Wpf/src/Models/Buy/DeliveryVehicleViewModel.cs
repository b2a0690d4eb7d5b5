using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// View Model for DeliveryVehicleList
    /// </summary>
    public class DeliveryVehicleViewModel : StandardViewModel
    {
        /// <summary>
        /// Standard Construction process to start with all necessary information to ensure none of the  pointers are left  null
        /// </summary>
        /// <param name="transportationInfo">The info</param>
        public DeliveryVehicleViewModel(DeliveryVehicleDataViewModel transportationInfo)
        {
            Actions.Add(new ViewAction("Edit Delivery Vehicle", (a, o) => EditVehicle()));
            Actions.Add(new ViewAction("Ok", (a, o) => UpdateVehicleInformation()));
            Actions.Add(new CloseCurrentViewAction(this, "Cancel", true));
            // Copying the stored delivery values first means VehicleMake, VehicleModel,
            // TrailerMake and TrailerModel are already set when the asynchronous loads later match
            // against them.
            Mapper.Map(transportationInfo, this);
            // The lists must exist before the loads start, because their result callbacks add to
            // them.
            VehicleMakeList = new ObservableCollection<VehicleMakeListDataViewModel>();
            VehicleModelList = new ObservableCollection<VehicleModelDataViewModel>();
            TrailerMakeList = new ObservableCollection<VehicleMakeListDataViewModel>();
            TrailerModelList = new ObservableCollection<VehicleModelDataViewModel>();
            // Both loads run through AsyncWorker. The flags below are set after the calls are
            // started, and the callbacks read them later. The preselection therefore depends on
            // the callbacks running after this constructor finishes.
            GetVehicleMake();
            GetTrailerMake();
            // These flags make only the first make and model load preselect the stored values.
            // Later user choices leave the model unselected.
            IsInitialCall = true;
            IsInitialCallTrailer = true;
        }

        /// <summary>
        /// Gets/Sets the value Id of the customer
        /// </summary>
        /// <value>Customer id</value>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets/Sets the selected VehicleColor value Selected vehicle color
        /// </summary>
        /// <value>Selected vehicle color</value>
        public string VehicleColor { get; set; }

        /// <summary>
        /// Gets/Sets the selected  VehicleYear value Selected vehicle year
        /// </summary>
        /// <value>Selected vehicle year</value>
        public string VehicleYear { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleMake value Selected vehicle make
        /// </summary>
        /// <value>Selected vehicle make</value>
        public string VehicleMake { get; set; }

        /// <summary>
        /// Gets/Sets the Vehicle model value  Selected vehicle model
        /// </summary>
        /// <value>Selcted vehicle model</value>
        public string VehicleModel { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleBody value Selected vehicle body
        /// </summary>
        /// <value>Selected vehicle body</value>
        public string VehicleBody { get; set; }

        /// <summary>
        /// Gets/Sets the VehiclePlate value Selected vehicle plate no.
        /// </summary>
        /// <value>Selected vehicle plate no.</value>
        public string VehiclePlate { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleState value Selected vehicle state
        /// </summary>
        /// <value>Selected vehicle state</value>
        public string VehicleState { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerModel value Selected trailer model
        /// </summary>
        /// <value>Selected trailer model</value>
        public string TrailerModel { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerMake value Selected Trailer Model
        /// </summary>
        /// <value>Selected trailer make</value>
        public string TrailerMake { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerBody value Selected Trailer body
        /// </summary>
        /// <value>Selected trailer body</value>
        public string TrailerBody { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerPlate value Selected trailer plate number
        /// </summary>
        /// <value>selecetd trailer plate numer</value>
        public string TrailerPlate { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerState value Selected trailer state
        /// </summary>
        /// <value>Selected trailer state</value>
        public string TrailerState { get; set; }

        /// <summary>
        /// Gets/Sets the SelectedMakeIndex value Index of the selected Vehicle Make
        /// </summary>
        /// <value>Selected vehicle make index</value>
        public int SelectedMakeIndex { get; set; }

        /// <summary>
        /// Gets/Sets the SelectedModelIndex value Index of the Selected vehicle model
        /// </summary>
        /// <value>Selected vehicle model index</value>
        public int SelectedModelIndex { get; set; }

        /// <summary>
        /// Gets/Sets the IsButtonpressedOk Vaulue indicating whether OK button is pressed
        /// </summary>
        public bool IsButtonpressedOk { get; set; }
        /// <summary>
        /// Gets/Sets the IsInitialCallTrailer
        /// </summary>
        /// <value> Indication ifvis initial  trailer call</value>
        public bool IsInitialCallTrailer { get; set; }
        /// <summary>
        /// Gets/Sets the IsInitialCall value Indication if it is the initial call
        /// </summary>
        /// <value>True if it is the initial call, false otherwise</value>
        public bool IsInitialCall { get; set; }
        /// <summary>
        /// Backing field, so that setting the make can trigger a model reload.
        /// </summary>
        private VehicleMakeListDataViewModel _selectedVehicleMake;


        /// <summary>
        ///Gets/Sets the SelectedVehicleMake value Selected vehicle make
        /// </summary>
        /// <value>Selected vehicle make</value>
        public VehicleMakeListDataViewModel SelectedVehicleMake
        {
            // Any assignment, including null or the same make again, goes through the setter
            // below. A non-null make always starts a new model request.
            get { return _selectedVehicleMake; }
            set
            {
                _selectedVehicleMake = value;
                // Reloads the models for the chosen make. The model list stays stale if the make
                // is set to null, because GetVehicleModel does nothing then.
                GetVehicleModel();
            }
        }

        /// <summary>
        /// Gets/Sets the SelectedVehicleModel value  Selected vehicle model
        /// </summary>
        /// <value>Selected vehicle model</value>
        public VehicleModelDataViewModel SelectedVehicleModel { get; set; }



        /// <summary>
        /// Gets/Sets the VehicleMakeCollection value Collection of vehicle make from database
        /// </summary>
        /// <value>Vehicle Make Collection</value>
        public ObservableCollection<VehicleMakeListDataViewModel> VehicleMakeList { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleModelCollection Collection of vehicle model from database
        /// </summary>
        /// <value>Vehicle Model Collection</value>
        public ObservableCollection<VehicleModelDataViewModel> VehicleModelList { get; set; }

        /// <summary>
        /// Backing field, so that setting the trailer make can trigger a trailer model reload.
        /// </summary>
        private VehicleMakeListDataViewModel _selectedTrailerMake;
        /// <summary>
        /// Gets/Sets the SelectedTrailerMake  value Selected trailer make
        /// </summary>
        /// <value>Selected trailer make</value>
        public VehicleMakeListDataViewModel SelectedTrailerMake
        {
            get { return _selectedTrailerMake; }
            set
            {
                _selectedTrailerMake = value;
                // Reloads the trailer models. Nothing happens for a null make.
                GetTrailerModel();
            }
        }

        /// <summary>
        /// Gets/Sets the SelectedTrailerModel value Selected Trailer model
        /// </summary>
        /// <value> Selected trailer model</value>
        public VehicleModelDataViewModel SelectedTrailerModel { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerMakeCollection value Collection type of vehicle make from database
        /// </summary>
        /// <value>Collection of vehicle make</value>
        public ObservableCollection<VehicleMakeListDataViewModel> TrailerMakeList { get; set; }
        /// <summary>
        ///  Gets/Sets the TrailerModelCollection value Collection type of vehicle model from database
        /// </summary>
        /// <value>Collection of vehicle model</value>
        public ObservableCollection<VehicleModelDataViewModel> TrailerModelList { get; set; }

        /// <summary>
        /// Copies the chosen names back onto the text properties and closes the view. A null
        /// selection leaves the earlier stored text unchanged rather than clearing it.
        /// IsButtonpressedOk tells the caller that Ok was pressed rather than Cancel.
        /// </summary>
        private void UpdateVehicleInformation()
        {
            IsButtonpressedOk = true;
            if (SelectedVehicleMake != null)
            {
                VehicleMake = SelectedVehicleMake.Make;
            }
            if (SelectedVehicleModel != null)
            {
                VehicleModel = SelectedVehicleModel.Model;
            }
            if (SelectedTrailerMake != null)
            {
                TrailerMake = SelectedTrailerMake.Make;
            }
            if (SelectedTrailerModel != null)
            {
                TrailerModel = SelectedTrailerModel.Model;
            }
            // Closing goes last, so the caller sees the updated names when the view is closed.
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Calls the service to get the Vehicle make list from the database. The action is going to be asynchronous
        /// </summary>
       private void GetVehicleMake()
        {
            // The make list is fetched asynchronously, and the callback adds to the list. Items
            // are appended without clearing, so calling this twice would duplicate the makes.
            AsyncWorker.Execute(() => GetVehicleList(new GetVehicleListRequest()),
            response =>
                {
                    if (response.Success)
                    {
                        foreach (var item in response.Vehicle)
                        {
                            var vehicleMakeList = new VehicleMakeListDataViewModel();
                            Mapper.Map(item,vehicleMakeList);
                            VehicleMakeList.Add(vehicleMakeList);
                        }
                        if (IsInitialCall)
                        {
                            // Matching is by exact, case-sensitive name. If no make matches, the
                            // selection is null and no model list is loaded.
                            var selectedMake = VehicleMakeList.Where(vehicle => vehicle.Make == VehicleMake).FirstOrDefault();
                            // Going through the setter here starts the model load. The model
                            // callback then uses IsInitialCall to preselect the stored model.
                            SelectedVehicleMake = selectedMake;
                        }

                        // The property has no change notification of its own, so the view is told
                        // explicitly here.
                        NotifyChanged("SelectedVehicleMake");
                    }
                    else
                    {
                        // On failure the make list stays empty and nothing is preselected.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
        }

        private static GetVehicleListResponse GetVehicleList(GetVehicleListRequest request)
        {
            var serice = new ServiceHelper();
            var result = serice.Call<IBackOfficeService>(service => service.GetVehicleList(request), false) as GetVehicleListResponse;
            // A null or non-matching service result is replaced by a populated response object.
            // The callers then only need to check Success.
            return result ?? ServiceHelper.PopulateNullResponse<GetVehicleListResponse>();
        }

        private static GetVehicleMakeModelListResponse GetVehicleMakeModelList(GetVehicleMakeModeListRequest request)
        {
            var serice = new ServiceHelper();
            var result = serice.Call<IBackOfficeService>(service => service.GetVehicleMakeModelList(request), false) as GetVehicleMakeModelListResponse;
            // Same null replacement as above, for the make-model lookup.
            return result ?? ServiceHelper.PopulateNullResponse<GetVehicleMakeModelListResponse>();
        }
        private void GetVehicleModel()
        {
            //Check if selected vehiclemake is not null then create request with the selected vehiclemake id. this request will return the models based on the vehicleMake id
            if (SelectedVehicleMake != null)
            {
                // The request property is named VehicleId, but it is given the selected make's Id.
                AsyncWorker.Execute(() => GetVehicleMakeModelList(new GetVehicleMakeModeListRequest() { VehicleId = SelectedVehicleMake.Id }),
                response =>
                {
                    if (response.Success)
                    {

                        // Clearing before filling keeps models from a previously chosen make out
                        // of the list.
                        VehicleModelList.Clear();
                        foreach (var item in response.Vehicle)
                        {
                            var vehicleModelList = new VehicleModelDataViewModel();
                            Mapper.Map(item, vehicleModelList);
                            VehicleModelList.Add(vehicleModelList);
                        }
                        // The old selection is dropped because it belonged to the earlier make's
                        // list.
                        SelectedVehicleModel = null; 
                        //if initial call then mach the model from database to that of the selected vehicle from selected transportation 
                        if (IsInitialCall)
                        {
                            var selectedModel = VehicleModelList.Where(model => model.Model == VehicleModel).FirstOrDefault();
                            SelectedVehicleModel = selectedModel;
                            // The flag is cleared only here, after the first model load succeeds.
                            // If the stored make was not found, the flag stays true and the first
                            // manual make choice will still try to match the stored model name.
                            IsInitialCall = false;
                        }
                        // Both properties are plain auto-properties, so the view is notified by
                        // hand.
                        NotifyChanged("VehicleModelList");
                        NotifyChanged("SelectedVehicleModel");
                    }

                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
            }

        }

        private void GetTrailerMake()
        {
            // This repeats the make request separately for the trailer list, so the two lists hold
            // separate item objects.
            AsyncWorker.Execute(() => GetVehicleList(new GetVehicleListRequest()),
            response =>
            {
                if (response.Success)
                {
                    foreach (var item in response.Vehicle)
                    {
                        var trailerMakeList = new VehicleMakeListDataViewModel();
                        Mapper.Map(item, trailerMakeList);
                        TrailerMakeList.Add(trailerMakeList);
                    }

                    if (IsInitialCallTrailer)
                    {
                        // Exact name match against the stored trailer make. No match leaves the
                        // trailer model list empty.
                        var selectedTrailer = TrailerMakeList.Where(trailer => trailer.Make == TrailerMake).FirstOrDefault();
                        SelectedTrailerMake = selectedTrailer;
                    }

                    NotifyChanged("SelectedTrailerMake");
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        private void GetTrailerModel()
        {
            //Check if selected trailer is not null then create a request with the selected trailermake id. This request will return the models based on the trailermake id
            if (SelectedTrailerMake != null)
            {
                AsyncWorker.Execute(() => GetVehicleMakeModelList(new GetVehicleMakeModeListRequest() { VehicleId = SelectedTrailerMake.Id }),
                response =>
                {
                    if (response.Success)
                    {
                        // Same clear, fill and reset order as for vehicle models, so a stale
                        // selection cannot survive a make change.
                        TrailerModelList.Clear();
                        foreach (var item in response.Vehicle)
                        {
                            var trailerModelList = new VehicleModelDataViewModel();
                            Mapper.Map(item, trailerModelList);
                            TrailerModelList.Add(trailerModelList);
                        }
                        SelectedTrailerModel = null; 
                        // if initial call then chcek the model of te eslected trailer to that of teh seicvel model so it appears in the sleectedtrailor model
                        if (IsInitialCallTrailer)
                        {
                            var selectedModel = TrailerModelList.Where(model => model.Model == TrailerModel).FirstOrDefault();
                            SelectedTrailerModel = selectedModel;
                            // The trailer flag is independent of the vehicle flag, so each side
                            // preselects only once.
                            IsInitialCallTrailer = false;
                        }
                        NotifyChanged("TrailerModelList");
                        NotifyChanged("SelectedTrailerModel");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
            }
        }

        private void EditVehicle()
        {
            // The editor is opened with only the customer id. Its close handler does nothing here,
            // so lists already loaded are not refreshed after editing.
            var viewResult = new ViewResultEventSinks();
            viewResult.ViewClosed += EditVehicleClosed;
            Controller.Action("Buy", "EditVehicle", new { CustomerId }, viewResult);
        }

        // ReSharper disable once UnusedParameter.Local
        private void EditVehicleClosed(object sender, ViewResultEventArgs args)
        {
        }
    }
}
