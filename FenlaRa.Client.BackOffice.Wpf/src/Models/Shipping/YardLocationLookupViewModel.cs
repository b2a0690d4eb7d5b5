/*
 * Drives a yard location lookup dialog that lists locations filtered by the selected yards and by
 * the zones checked in ZoneList. The constructor starts an asynchronous load of zone values and
 * registers five view actions. ShowAll and TriggerSearch each call a back-office service on a
 * background worker. Their results pass through SetYardLocationCollection, which removes
 * duplicates, sorts the rows and selects the first one. Select closes the view only while a row is
 * selected, and ClearSelection sets the selection to null before closing, so SelectedYardLocation
 * is what the caller sees after the view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Core.Utilities;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Search view model bound to the yard location auto-complete type, extended with list, zone
    /// filter and modal edit actions.
    /// </summary>
    public class YardLocationLookupViewModel : SearchViewModel, IViewModelExtended
    {
        #region Properties        
        public bool IsCancel { get; set; }
        private Visibility _checkVoidedVisibility = Visibility.Collapsed;
        /// <summary>
        /// Starts as Collapsed, and the setter raises no change notification, so a binding only
        /// sees the value present when it reads.
        /// </summary>
        public Visibility CheckVoidedVisibility
        {
            get { return _checkVoidedVisibility; }
            set { _checkVoidedVisibility = value; }
        }
        public bool IncludeInactive { get; set; }
        /// <summary>
        /// First throws if no text entry has this binding code; the label gets a trailing question
        /// mark.
        /// </summary>
        public string IncludeInactiveDisplay
        {
            get
            {
                return
                    TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 645).Text + "?";
            }
        }

        public string ViewTitle
        {
            get
            {
                return
                    TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 783).Text;
            }
        }

        public string FilterDisplay
        {
            // Zone label text followed by a colon and space, used as the caption for the zone
            // filter.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zone).Text + ": "; }
        }

        private ObservableCollection<YardLocationListDataViewModel> _yardLocationCollection = new ObservableCollection<YardLocationListDataViewModel>();
        public ObservableCollection<YardLocationListDataViewModel> YardLocationCollection
        {
            get { return _yardLocationCollection; }
            // Replacing the whole collection notifies the binding; SetYardLocationCollection
            // instead clears and refills the existing instance.
            set
            {
                _yardLocationCollection = value;
                NotifyChanged("YardLocationCollection");
            }
        }
        private YardLocationListDataViewModel _selectedYardLocation;
        public YardLocationListDataViewModel SelectedYardLocation
        {
            get { return _selectedYardLocation; }
            // InvalidateAllActions makes the Edit action re-check its can-execute rule, which
            // requires a non-null selection.
            set
            {
                _selectedYardLocation = value;
                InvalidateAllActions();
                NotifyChanged("SelectedYardLocation");
            }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _zoneList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> ZoneList
        {
            get { return _zoneList; }
            // No notification here; LoadComboList adds to the existing instance and then raises a
            // general change notification.
            set { _zoneList = value; }
        }

        #endregion
        #region Constructor
        public YardLocationLookupViewModel()
            : base(AutoCompleteType.YardLocation)
        {
            LoadComboList();
            // Opens the add modal and reloads the list once it closes, so the new location shows
            // up.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.New).Text, false, (a, o) =>
            {
                var result = Controller.Action("Dispatch", "YardLocationAddModal").Result as ViewResult;
                if (result != null)
                {
                    result.ViewClosed += (s, e) => RefreshData();
                }
            }, null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-Add", "", "", 10000));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) =>
            {
                // Reads SelectedYardLocation.Id directly; the can-execute lambda below keeps this
                // action disabled while nothing is selected.
                var result = Controller.Action("Dispatch", "YardLocationEditModal", new { locationId = SelectedYardLocation.Id }).Result as ViewResult;
                if (result != null)
                {
                    result.ViewClosed += (s, e) => RefreshData();
                }
            }, (a, o) => SelectedYardLocation != null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-Edit", "", "", 10000));
            // Clears the selection and closes, so the caller receives no location.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSelection).Text, false, (a, o) => ClearSelection(), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane", "", "", 10000));
            // Closes with the current row as the result, through Select.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectLocation).Text, false, (a, o) => Select(), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane", "", "", 10000));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane", "", "", 10000));
        }

        /// <summary>
        /// Wraps the service call so callers always get a response object: a null result is
        /// replaced by a populated null response, letting them test Success without a null check.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }
            return response;
        }

        private void LoadComboList()
        {
            // The service call runs on the worker and the callback handles the result, so ZoneList
            // is empty until the response arrives.
            AsyncWorker.Execute(
              () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
              {
                  UserDefined = UserDefinedType.ZoneType
              }),
              (response) =>
              {
                  if (response.Success)
                  {
                      foreach (var value in response.UserDefinedListValues)
                      {
                          ZoneList.Add(new UserDefinedComboListViewModel
                          {
                              Id = value.Id,
                              CodeValue = value.CodeValue
                          });
                      }
                      // An empty property name raises PropertyChanged for every property, which
                      // refreshes all bindings, including the zone list.
                      NotifyChanged("");
                  }
                  else
                  {
                      // On failure the zone filter stays empty and the error is shown in a message
                      // box.
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, this);
        }
        private static GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardLocationList(request)) as GetYardLocationListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardLocationListResponse>();
            }
            return response;
        }
        private void ShowAllMethod()
        {
            // Checked zone ids are captured before the worker starts, so later checkbox changes do
            // not affect this request.
            var selectedZones = ZoneList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();
            AsyncWorker.Execute(
              () => GetYardLocationList(new GetYardLocationListRequest
              {
                  YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                  Zones = selectedZones
              }),
              (response) =>
              {
                  if (response.Success)
                  {
                      // The success path shares SetYardLocationCollection with the search, so both
                      // give the same de-duplicated, sorted result.
                      SetYardLocationCollection(response.Locations);
                  }
                  else
                  {
                      // Failures go to the status message rather than a message box, and the
                      // current list is left unchanged.
                      StatusMessageHelper.Show(response.FailureInformation);
                  }
              }, this);
        }

        private void SetYardLocationCollection(IEnumerable<YardLocationListInformation> yardLocationCollection)
        {
            YardLocationCollection.Clear();
            // Keeps the first row per Id and orders by Description. For example, rows (5,"Gate"),
            // (5,"Gate B") and (2,"Dock") give Dock(2) and then Gate(5).
            foreach (var location in yardLocationCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var newLocation = new YardLocationListDataViewModel();
                Mapper.Map(location,newLocation);
                YardLocationCollection.Add(newLocation);
            }
            // Selects the first row, or null when the result is empty, which also disables Edit.
            SelectedYardLocation = YardLocationCollection.FirstOrDefault();
        }
        private static SearchYardLocationResponse SearchYardLocation(SearchYardLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchYardLocation(request)) as SearchYardLocationResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchYardLocationResponse>();
            }
            return response;
        }
        private void TriggerSearchMethod()
        {
            // A search string that is empty or only whitespace does nothing.
            if (String.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            // Splits on spaces and drops one-character tokens. For example, "a dock 7" gives
            // ["a","dock","7"], newSearch is ["dock"], diff is 2, and the search text becomes
            // "dock".
            var tempSearch = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var newSearch = tempSearch.Where(t => t.Trim().Length > 1).ToArray();

            int diff = tempSearch.Count() - newSearch.Length;

            if (diff > 0)
            {
                SearchString = String.Join(" ", newSearch);
                Controller.Notification("Single letters will be ignored in the search", "");
                // If every token was a single character, as with "a b", only the notification is
                // shown and no search is sent.
                if (newSearch.Length == 0)
                    return;
            }

            var selectedZones = ZoneList.Where(itm => itm.IsChecked).Select(itm => itm.Id).ToList();

            // The request uses SearchString after the rewrite above, together with the current
            // yards and checked zones.
            AsyncWorker.Execute(
            () => SearchYardLocation(new SearchYardLocationRequest
            {
                SearchText = SearchString,
                Yards = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                Zones = selectedZones
            }),
            (response) =>
            {
                if (response.Success)
                {
                    SetYardLocationCollection(response.Locations);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation);
                }
            }, this);
        }

        #endregion

        /// <summary>
        /// Does nothing without a selection, so the view stays open until a row is chosen.
        /// </summary>
        private void Select()
        {
            if (SelectedYardLocation == null)
            {
                return;
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Nulling first matters because the view closes right after, leaving no location for the
        /// caller.
        /// </summary>
        private void ClearSelection()
        {
            SelectedYardLocation = null;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Lists every location for the selected yards and zones without any search text.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Runs the text search with the single-letter filtering described in TriggerSearchMethod.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Empty here, so calls to ShowAllParent leave the list and selection unchanged.
        /// </summary>
        internal override void ShowAllParent()
        {

        }
    }
}
