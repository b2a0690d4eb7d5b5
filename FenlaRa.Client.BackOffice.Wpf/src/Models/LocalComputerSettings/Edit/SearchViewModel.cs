/*
 * Loads and saves the customer-search settings for one setting id. The constructor builds the
 * model and labels and forwards the model's alerts from this view model. It then starts an
 * asynchronous load through AsyncProcessor, which fetches the setting from the back-office service
 * and copies it into the model. When the load completes, LoadHandler is raised and a clone of the
 * model is kept as a snapshot. GetSaveProcess compares that snapshot with the current model and
 * returns an update step only when they differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
   public class SearchViewModel : ViewModelLite, ILoad
   {
      /// <summary>
      /// Fixed at construction; every fetch and update request carries it.
      /// </summary>
      private readonly Guid _settingId;

      public EventHandler LoadHandler;

      private SearchModel _modelSnapshot;

      public SearchViewModel(Guid settingId)
      {
         _settingId = settingId;
         // Initialize must run before Load, because the load's apply step writes into Model.
         Initialize();
         Load();
      }

      public SearchLabels Labels { get; set; }

      public SearchModel Model { get; set; }

      public void Load()
      {
         var processAndExecute = new List<AsyncProcessInformation>
         {
            new AsyncProcessInformation(
               GetSettingCustomerSearch,
               SetSettingCustomerSearch)
         };

         var worker = new AsyncProcessor(null, processAndExecute);
         // Adding to the existing delegate keeps any handler already attached to the worker.
         worker.OnProcessComplete = worker.OnProcessComplete + OnLoadComplete;

         worker.Process();
      }

      public void OnLoadComplete(object sender, EventArgs e)
      {
         if (LoadHandler != null)
         {
            LoadHandler(this, new EventArgs());
         }

         // The snapshot is taken after LoadHandler runs, so any change a LoadHandler subscriber
         // makes to Model becomes part of the baseline and does not count as an edit.
         TakeSnapshot();
      }

      public void TakeSnapshot()
      {
         _modelSnapshot = Model.Clone() as SearchModel;
      }

      public List<AsyncProcessInformation> GetSaveProcess()
      {
         List<Variance> variances = Compare.Detailed(_modelSnapshot, Model).ToList();

         // With no differences, an empty list is returned, so a save runs nothing for this
         // section.
         if (!variances.Any())
            return new List<AsyncProcessInformation>();

         // The update sends both fields from the current model, not only the ones that differ.
         var processAndExecute = new List<AsyncProcessInformation>
         {
            new AsyncProcessInformation(UpdateSettingCustomerSearch)
         };

         return processAndExecute;
      }

      private void Initialize()
      {
         Model = new SearchModel();
         Model.Alert += OnAlert;
         Labels = new SearchLabels();
      }

      private void OnAlert(object sender, AlertEventArgs alertEventArgs)
      {
         SendAlert(alertEventArgs.AlertType);
      }

      private BaseResponse GetSettingCustomerSearch()
      {
         return GetSettingCustomerSearch(new GetSettingCustomerSearchRequest
         {
            SettingId = _settingId
         });
      }

      private void SetSettingCustomerSearch(BaseResponse response)
      {
         var settingCustomerSearchResponse = response as GetSettingCustomerSearchResponse;
         // A response of another type is ignored, and the model keeps its current values.
         if (settingCustomerSearchResponse == null)
            return;

         Model.IsFilterSearchByYard = settingCustomerSearchResponse.Information.FilterCustomerSearchByYard;
         Model.SelectedCustomerSearchFilter = settingCustomerSearchResponse.Information.DefaultCustomerSearchFilter;
      }

      private static GetSettingCustomerSearchResponse GetSettingCustomerSearch(
         GetSettingCustomerSearchRequest request)
      {
         var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(
            service => service.GetSettingCustomerSearch(request)) as GetSettingCustomerSearchResponse;

         // The 'as' cast yields null both when the call returns null and when it returns another
         // type; in either case this method hands back what PopulateNullResponse gives instead of
         // null.
         if (response == null)
         {
            response = ServiceHelper.PopulateNullResponse<GetSettingCustomerSearchResponse>();
         }

         return response;
      }

      private BaseResponse UpdateSettingCustomerSearch()
      {
         var updateSettingCustomerSearchRequest = new UpdateSettingCustomerSearchRequest
         {
            SettingId = _settingId,
            Information =
               new Service.Contracts.BackOffice.Information.Settings.SettingCustomerSearchInformation
               {
                  FilterCustomerSearchByYard = Model.IsFilterSearchByYard,
                  DefaultCustomerSearchFilter = Model.SelectedCustomerSearchFilter
               }
         };

         return UpdateSettingCustomerSearch(updateSettingCustomerSearchRequest);
      }

      private static UpdateSettingCustomerSearchResponse UpdateSettingCustomerSearch(
       UpdateSettingCustomerSearchRequest request)
      {
         var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(
            service => service.UpdateSettingCustomerSearch(request)) as UpdateSettingCustomerSearchResponse;

         if (response == null)
         {
            response = ServiceHelper.PopulateNullResponse<UpdateSettingCustomerSearchResponse>();
         }

         return response;
      }
   }
}
