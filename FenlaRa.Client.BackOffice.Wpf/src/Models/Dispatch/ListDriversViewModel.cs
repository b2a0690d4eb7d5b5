/*
 * Lists drivers for the yards chosen in the inherited yard selection. The list is filled through
 * ShowAll when the yards load, or through TriggerSearch for a text search. Both responses pass
 * through SetDriverCollection, which rebuilds the rows and selects the first one. Add and Edit
 * open the driver editor and call RefreshData when that view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the driver list: the drivers of the selected yards, opening the driver
    /// editor to add or edit one.
    /// </summary>
    public class ListDriversViewModel : SearchViewModel
    {
        /// <summary>
        /// Drives whether the Edit action is enabled.
        /// </summary>
        private DriverListDataViewModel _selectedDriver;

        public ListDriversViewModel() : base(AutoCompleteType.Driver)
        {
            LoadActions();
            // The list loads once the yards (and with them the current yard's selection) arrive.
            YardCollectionLoadedEventHandler += (s, e) => ShowAll();
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Drivers); }
        }

        /// <summary>
        /// Passed to both the list call and the search call; changing it does not reload the list
        /// by itself.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public ObservableCollection<DriverListDataViewModel> DriverCollection { get; } = new ObservableCollection<DriverListDataViewModel>();

        public DriverListDataViewModel SelectedDriver
        {
            get { return _selectedDriver; }
            set
            {
                _selectedDriver = value;
                // Re-evaluates the actions so that Edit follows the selection.
                InvalidateAllActions();
                NotifyChanged("SelectedDriver");
            }
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, (a, o) =>
            {
                var view = Controller.Action("Dispatch", "DriverAdd").Result as ViewResult;
                // Only a ViewResult gets the close hook; any other result from Controller.Action
                // is ignored.
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (a, o) =>
            {
                // Edit can run only while SelectedDriver is non-null, so reading its Id here is
                // guarded by the action's condition.
                var view = Controller.Action("Dispatch", "DriverEdit", new { id = SelectedDriver.Id }).Result as ViewResult;
                if (view != null) view.ViewClosed += (s, e) => RefreshData();
            }, (a, o) => SelectedDriver != null, brushResourceKey: "CODE.Framework-Icon-Edit"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        private void SetDriverCollection(IEnumerable<DriverListInformation> drivers)
        {
            // The collection is cleared first, so each load or search replaces the rows rather
            // than appending to them.
            DriverCollection.Clear();
            // Rows with the same Id collapse to the first occurrence; for example, ids A, B, A
            // give rows A and B.
            foreach (var driver in drivers.GroupBy(d => d.Id).Select(d => d.First()))
            {
                var row = new DriverListDataViewModel();
                Mapper.Map(driver, row);
                // The display text is built as "LastName, FirstName".
                row.Display = row.LastName + ", " + row.FirstName;
                DriverCollection.Add(row);
            }
            // An empty result leaves the selection null, which disables Edit.
            SelectedDriver = DriverCollection.FirstOrDefault();
        }

        internal override void ShowAll()
        {
            // Sends the ids of the selected yards; with no yards selected, the list goes out
            // empty.
            var request = new GetDriverListRequest { YardIds = SelectedYardCollection.Select(y => y.Id).ToList(), IncludeInactive = IncludeInactive };
            AsyncWorker.Execute(() => GetDriverList(request), response =>
            {
                if (response.Success) SetDriverCollection(response.Drivers);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        internal override void TriggerSearch()
        {
            // The search text is trimmed before sending, and the same yard and inactive filters as
            // ShowAll are applied.
            var request = new SearchDriverRequest { SearchText = SearchString.Trim(), Yards = SelectedYardCollection.Select(y => y.Id).ToList(), IncludeInactive = IncludeInactive };
            AsyncWorker.Execute(() => SearchDriver(request), response =>
            {
                if (response.Success) SetDriverCollection(response.Drivers);
                else StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Left empty for this screen.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        private static GetDriverListResponse GetDriverList(GetDriverListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDriverList(request)) as GetDriverListResponse ?? ServiceHelper.PopulateNullResponse<GetDriverListResponse>();
        }

        private static SearchDriverResponse SearchDriver(SearchDriverRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SearchDriver(request)) as SearchDriverResponse ?? ServiceHelper.PopulateNullResponse<SearchDriverResponse>();
        }
    }
}
