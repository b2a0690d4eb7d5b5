/*
 * Loads, edits and saves a single unit of measure through the back-office service. The constructor
 * fetches the record for a non-empty id and maps the response onto this model, or fills in
 * defaults for a new one. It then registers a Save action and a close action. Save maps the model
 * onto a request, sends it, and closes the view on success or shows the failure text. IsActive and
 * IsDisabled are two views of one flag, and their setters keep them opposite.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure
{
    public class UnitsOfMeasureEditViewModel : ViewModel
    {
        private bool _isActive;
        private bool _isDisabled;
        public string Code { get; set; }
        public bool DefaultLarge { get; set; }
        public bool DefaultSmall { get; set; }
        public string Description { get; set; }
        public Guid Id { get; set; }

        public Visibility InactiveVisible
        {
            get { return IsActive ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // The backing field is written directly, so setting IsActive does not raise
                // IsDisabled's change notification.
                _isDisabled = !value;
                NotifyChanged("IsActive");
                // InactiveVisible is computed from IsActive and has no setter, so it must be
                // notified here for the view to update.
                NotifyChanged("InactiveVisible");
            }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                // IsActive is flipped whenever it does not already match the new flag, so the two
                // stay opposites.
                if (IsActive == value)
                    IsActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        public string NtepCode { get; set; }
        public decimal NtepKgConv { get; set; }
        public decimal NtepLbConv { get; set; }
        public string UserCode { get; set; }
        public decimal UserKgConv { get; set; }
        public decimal UserLbConv { get; set; }

        /// <summary>
        /// With Guid.Empty no service call is made and defaults are set at once; otherwise the
        /// fields fill in only when the fetch completes.
        /// </summary>
        public UnitsOfMeasureEditViewModel(Guid id)
        {
            LoadData(id);
            Actions.Add(new ViewAction("Save", false,
                (action, viewModel) =>
                {
                    Save();
                }, null, "", "", "", 0,false,false, 0, null, "CODE.Framework-Icon-Save", "", "",10000, ' ', Key.None , ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        public void LoadDefaults()
        {
            Id = Guid.Empty;
            Code = string.Empty;
            Description = string.Empty;
            NtepCode = string.Empty;
            NtepLbConv = 0.0M;
            NtepKgConv = 0.0M;
            UserCode = string.Empty;
            UserLbConv = 0.0M;
            UserKgConv = 0.0M;
            DefaultLarge = false;
            DefaultSmall = false;
            IsActive = false;
            // IsActive = false has already made _isDisabled true, so no value changes here; the
            // line raises the IsDisabled notification that the IsActive setter skips.
            IsDisabled = !IsActive;
        }



        public void Save()
        {

            // The first delegate maps this model onto the request and sends it. The second
            // delegate handles the response: it closes this view on success and otherwise shows
            // the service's failure text.
            AsyncWorker.Execute(() =>
            {
                var request = new SaveUnitsOfMeasureRequest();
                Mapper.Map(this, request.UnitsofMeasure);
                return SaveUnitsOfMeasure(request);
            },
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                        return;
                    }
                    Xceed.Wpf.Toolkit.MessageBox.Show(response.FailureInformation);
                });

        }

        private static GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // The as cast gives null when the call returns nothing of the expected type, and ??
            // then returns the response from ServiceHelper.PopulateNullResponse instead;
            // SaveUnitsOfMeasure follows the same pattern.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetUnitsOfMeasureItem(request)) as GetUnitsOfMeasureItemResponse ??
                           ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureItemResponse>();

            return response;
        }

        private static SaveUnitsOfMeasureResponse SaveUnitsOfMeasure(SaveUnitsOfMeasureRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveUnitsOfMeasure(request)) as SaveUnitsOfMeasureResponse ??
                           ServiceHelper.PopulateNullResponse<SaveUnitsOfMeasureResponse>();

            return response;
        }

        private void LoadData(Guid id)
        {
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetUnitsOfMeasureItem(new GetUnitsOfMeasureItemRequest{Id = id}),
                    response =>
                    {
                        if (response.Success)
                        {
                            Mapper.Map(response.UnitsofMeasure, this);
                            // IsDisabled is taken as the source, and IsActive is set to its
                            // opposite, which also raises the IsActive and InactiveVisible
                            // notifications.
                            IsActive = !IsDisabled;
                            NotifyChanged("");
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }, this);
            }
            else
            {
                LoadDefaults();
            }
        }

    }
}
