/*
 * Edits the list of models under one vehicle make, identified by the Guid passed in. The
 * constructor starts an asynchronous load that asks IBackOfficeService for the make's models and
 * copies each one into a new VehicleModelInformation in VehicleModelList. The Save action copies
 * the list again into a SaveVehicleModelListRequest tagged with the same make Id and sends it. A
 * successful save closes the view, and any failed call shows its FailureInformation in an error
 * box.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VehicleMakeModel
{
    public class VehicleMakeModelEditViewModel : ViewModel
    {
        public VehicleMakeModelEditViewModel(Guid id)
        {
            // SelectedMake is set before LoadData runs because the load request reads it.
            SelectedMake = id;
            // Starting with an empty list means Save iterates an empty list rather than null if it
            // runs before the load completes.
            VehicleModelList = new List<VehicleModelInformation>();
            LoadData();
            Actions.Add(new ViewAction("Save", false, (a, o) => Save(), null, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public Guid                         SelectedMake     { get; set; }
        public List<VehicleModelInformation> VehicleModelList { get; set; }

        static GetVehicleMakeModelListResponse GetVehicleMakeModelList(GetVehicleMakeModeListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleMakeModelList(request)) as GetVehicleMakeModelListResponse ?? ServiceHelper.PopulateNullResponse<GetVehicleMakeModelListResponse>();
            return response;
        }

        static SaveVehicleModelListResponse SaveVehicleModelList(SaveVehicleModelListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveVehicleModelList(request)) as SaveVehicleModelListResponse ?? ServiceHelper.PopulateNullResponse<SaveVehicleModelListResponse>();
            return response;
        }

        private void LoadData()
        {
            AsyncWorker.Execute
            (
                () =>
                {
                    // The make's Guid travels in the request's VehicleId field.
                    return GetVehicleMakeModelList(new GetVehicleMakeModeListRequest {VehicleId = SelectedMake});
                },
                (response) =>
                {
                    if (response.Success)
                    {
                        // A fresh list keeps entries from being duplicated if the load runs
                        // again.
                        VehicleModelList = new List<VehicleModelInformation>();
                        // Each returned entry is copied into a new object, so the bound list does
                        // not share instances with the response.
                        foreach (var vehicle in response.Vehicle)
                        {
                            var data = new VehicleModelInformation();
                            Mapper.Map(vehicle, data);
                            VehicleModelList.Add(data);
                        }

                        // The list is replaced rather than refilled in place, so the change must
                        // be announced for the bindings to refresh.
                        NotifyChanged("VehicleModelList");
                        NotifyChanged("SelectedVehicleModel");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            );
        }

        private void Save()
        {
            // The request is filled on the calling thread before the asynchronous call starts. It
            // is therefore a snapshot of VehicleModelList at the moment Save runs, with every
            // entry copied into a new object.
            var request = new SaveVehicleModelListRequest {MakeId = SelectedMake};

            foreach (var vehicle in VehicleModelList)
            {
                var data = new VehicleModelInformation();
                Mapper.Map(vehicle, data);
                request.VehicleModelList.Add(data);
            }

            AsyncWorker.Execute
            (
                () =>
                {
                    return SaveVehicleModelList(request);
                },
                response =>
                {
                    // The view closes only on success; on failure it stays open with
                    // VehicleModelList untouched, so the user can retry.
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
