/*
 * Builds the location editor. The constructor sets defaults, registers the actions and loads the
 * yard list, then either gives a new location a fresh Guid or loads an existing one with its rows.
 * Loading maps the service location onto this model's plain auto-properties and then raises one
 * change for all of them, because those properties notify nothing themselves. Save maps the model
 * and its rows back into a LocationInformation and sends it; only a successful save closes the
 * view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    /// <summary>
    /// Edits one location and its rows; an empty id starts a new location. IsModal is true when the
    /// editor is shown as a dialog.
    /// </summary>
    public class EditLocationViewModel : ViewModel
    {
        public EditLocationViewModel(Guid id, bool isModal)
        {
            // Text fields start as empty strings. Country is not set here and stays null until a
            // load maps a value into it.
            IsModal = isModal;
            Name = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Yards = new ObservableCollection<YardListDataViewModel>();
            RowList = new ObservableCollection<LocationRowDataViewModel>();

            // AddRowCommand is not added to Actions, so it is not listed with Save and Close. Each
            // new row is given this model, as the rows built in LoadData are.
            AddRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddRow), false, (a, o) => RowList.Add(new LocationRowDataViewModel(this)));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // The yards load synchronously before the location. A failed yard load shows no
            // message and leaves the list empty.
            LoadYards();
            // Example: an empty id gets a new Guid here, so Save sends a location that already
            // carries its id. Any other id is looked up and mapped in.
            if (id == Guid.Empty)
                Id = Guid.NewGuid();
            else
                LoadData(id);
        }

        public bool IsModal { get; private set; }

        public Guid Id { get; set; }

        public Guid YardId { get; set; }

        public string Name { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public bool IsDisabled { get; set; }

        public ObservableCollection<YardListDataViewModel> Yards { get; set; }

        public ObservableCollection<LocationRowDataViewModel> RowList { get; set; }

        public ViewAction AddRowCommand { get; set; }

        private void LoadYards()
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(new GetYardListRequest())) as GetYardListResponse ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            if (!response.Success) return;
            foreach (var yard in response.Yards)
            {
                var data = new YardListDataViewModel();
                Mapper.Map(yard, data);
                Yards.Add(data);
            }
        }

        private void LoadData(Guid id)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLocation(new GetLocationRequest { Id = id })) as GetLocationResponse ?? ServiceHelper.PopulateNullResponse<GetLocationResponse>();
            // On failure the error is shown and Id stays Guid.Empty, because the new-id branch was
            // not taken.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }
            // Id is mapped first, so the rows built below take it as their LocationId.
            Mapper.Map(response.Location, this);
            // Rows are listed in name order.
            foreach (var rowInformation in response.Location.Rows.OrderBy(r => r.Name))
            {
                var row = new LocationRowDataViewModel(this);
                Mapper.Map(rowInformation, row);
                RowList.Add(row);
            }
            // The empty property name raises a change for every property at once, since the
            // auto-properties set by Mapper.Map raise none.
            NotifyChanged("");
        }

        private void Save()
        {
            var location = new LocationInformation();
            // Mapper.Map fills the matching fields first. Rows is then replaced by the mapped
            // RowList, in the order the rows are listed.
            Mapper.Map(this, location);
            location.Rows = RowList.Select(row =>
            {
                var rowInformation = new LocationRowInformation();
                Mapper.Map(row, rowInformation);
                return rowInformation;
            }).ToList();

            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveLocation(new SaveLocationRequest { Location = location })) as SaveLocationResponse ?? ServiceHelper.PopulateNullResponse<SaveLocationResponse>();
            // On failure the error is shown and the view stays open with its edits.
            if (response.Success)
                Controller.CloseViewForModel(this);
            else
                MessageBoxHelper.ShowError(response.FailureInformation);
        }
    }
}
