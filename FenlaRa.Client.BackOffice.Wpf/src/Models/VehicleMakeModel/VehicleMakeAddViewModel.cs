/*
 * Backs a form for adding a vehicle make. The bound Make and MakeCode setters copy each value into
 * a VehicleMakeAddDataViewModel. The Save action maps that object into a SaveVehicleMakeRequest
 * and sends it to IBackOfficeService through ServiceHelper. On success the view closes; on failure
 * the service's FailureInformation is shown in an error box and the view stays open. LoadDefaults
 * must run before either setter is used, because the setters write through to VehicleMakeData.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VehicleMakeModel
{
    public class VehicleMakeAddViewModel : ViewModel
    {
        private string _make;
        private string _makeCode;

        public VehicleMakeAddViewModel()
        {
            LoadDefaults();
            Actions.Add(new ViewAction("Save",  false, (a, o) => Save(), null, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close",  true));
        }

        public string Make
        {
            set
            {
                // Values flow one way: the getter returns the backing field, so a change made
                // directly on VehicleMakeData is not reflected here.
                _make               = value;
                VehicleMakeData.Make = _make;
            }
            get
            {
                return _make;
            }
        }

        public string MakeCode
        {
            set
            {
                _makeCode           = value;
                VehicleMakeData.MakeCode = _makeCode;
            }

            get
            {
                return _makeCode;
            }
        }

        public VehicleMakeAddDataViewModel VehicleMakeData { get; set; }

        private void LoadDefaults()
        {
            VehicleMakeData = new VehicleMakeAddDataViewModel();
        }

        static SaveVehicleMakeResponse SaveVehicleMake(SaveVehicleMakeRequest request)
        {
            // A null result, or one of another type, is replaced by whatever
            // ServiceHelper.PopulateNullResponse builds for this response type instead of being
            // returned as null.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveVehicleMake(request)) as SaveVehicleMakeResponse ?? ServiceHelper.PopulateNullResponse<SaveVehicleMakeResponse>();
            return response;
        }

        private void Save()
        {
            AsyncWorker.Execute
            (
                () =>
                {
                    var request = new SaveVehicleMakeRequest();
                    // The request is built from VehicleMakeData, not from this view model's own
                    // fields, so what the setters wrote there is what gets saved.
                    Mapper.Map(VehicleMakeData, request.VehicleMake);

                    return SaveVehicleMake(request);
                },
                response =>
                {
                    // Only a successful save closes the view; after a failure the form keeps its
                    // values so the user can correct them and save again.
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this
            );
        }
    }
} 
