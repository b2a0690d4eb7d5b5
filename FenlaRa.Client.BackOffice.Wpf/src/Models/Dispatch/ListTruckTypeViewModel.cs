/*
 * Shows a searchable list of truck types and lets the user add, edit or close from it. The
 * constructor registers three view actions; Add and Edit open other views and reload the list when
 * those views close. Loading goes through the base class's ShowAll and TriggerSearch overrides,
 * which call the back-office service through AsyncWorker. Each successful response is
 * de-duplicated, sorted and mapped into TruckTypeCollection, and the first item is then selected.
 * Changing SelectedTruckType invalidates the actions, which is how the Edit action becomes enabled
 * or disabled.
 */
#region Using

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;        
#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class ListTruckTypeViewModel : SearchViewModel
    {

        #region Constructor

        /// <summary>
        /// Passes the truck type autocomplete kind to the base search model and then registers the
        /// actions, so the toolbar is filled before the view binds to it.
        /// </summary>
        public ListTruckTypeViewModel()
            : base(AutoCompleteType.TruckType)
        {
            LoadActions();
        }

        #endregion Constructor

        #region Actions

        /// <summary>
        /// Each text lookup uses First, which throws if the text list has no entry for that binding
        /// code.
        /// </summary>
        void LoadActions()
        {
            // Add Truck Type
            Actions.Add
            (
                new ViewAction
                (
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.New).Text,
                    false, // Always enabled - Can execute
                    (action, dataObject) =>
                    {
                        // The refresh hook is attached only when the controller returns a
                        // ViewResult; for any other result the list is not reloaded after the add
                        // view closes.
                        var ar = Controller.Action("Dispatch", "TruckTypeAdd").Result as ViewResult;
                        if (ar != null)
                        {
                            ar.ViewClosed += (s, e) => { RefreshData(); };
                        }
                    },
                    null,
                    "",
                    "",
                    "",
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-Add"
                )
            );

            // Edit Truck Type
            Actions.Add
            (
                new ViewAction
                (
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                    false,
                    (action, dataObject) =>
                    {
                        // Reads SelectedTruckType.Id without a null check and relies on the
                        // can-execute delegate below to keep this action disabled while nothing is
                        // selected.
                        var ar = Controller.Action("Dispatch", "TruckTypeEdit", new IdKey<Guid>(SelectedTruckType.Id)).Result as ViewResult;
                        if (ar != null)
                        {
                            ar.ViewClosed += (s, e) => { RefreshData(); };
                        }
                    },
                    (action, dataObject) => SelectedTruckType != null,
                    "",
                    "",
                    "",
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-Edit"
                )
            );

            // Close
            Actions.Add(
                new ViewAction(
                    Classes.Helper.GetTextOptionsText(TextBindingName.Close),
                    false,
                    (action, dataObject) => Controller.CloseViewForModel(this),
                    null,
                    "",
                    "",
                    "",
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-ClosePane"
                )
            );
        }

        #endregion Actions

        /// <summary>
        /// Runs after an add or edit view closes so the list shows current data: with a search
        /// string it repeats that search, otherwise it loads every truck type.
        /// </summary>
        void RefreshData()
        {
            // Might need to be refreshed
            if (!string.IsNullOrEmpty(SearchString))
                TriggerSearch();
            else
                ShowAll();
        }

        #region Public Properties

        public string ViewTitle
        {
            // Picks the text entry whose binding code is numerically 795; First throws if there is
            // none.
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 795).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; }
        }

        #region Truck Type

        /// <summary>
        /// Starts as an empty collection so bindings never see null; loading clears and refills
        /// this same instance rather than calling the setter.
        /// </summary>
        ObservableCollection<TruckTypeDataViewModel> _truckTypeCollection = new ObservableCollection<TruckTypeDataViewModel>();
        public ObservableCollection<TruckTypeDataViewModel> TruckTypeCollection
        {
            get { return _truckTypeCollection; }
            set
            {
                _truckTypeCollection = value;
                NotifyChanged("TruckTypeCollection");
            }
        }

        TruckTypeDataViewModel _selectedTruckType;
        /// <summary>
        /// The setter invalidates all actions before raising the change notification, so the Edit
        /// action's can-execute check runs again against the new value.
        /// </summary>
        public TruckTypeDataViewModel SelectedTruckType
        {
            get { return _selectedTruckType; }
            set
            {
                _selectedTruckType = value;
                InvalidateAllActions();
                NotifyChanged("SelectedTruckType");
            }
        }

        #endregion Truck Type

        #endregion Public Properties

        #region Implementation

        /// <summary>
        /// Keeps the first record for each Id and then orders by Description. For example, input of
        /// (Id A, "Van"), (Id B, "Box"), (Id A, "Flatbed") gives Box, Van. An empty input leaves
        /// the list empty, sets the selection to null and so disables Edit.
        /// </summary>
        void SetTruckTypeCollection
        (
            System.Collections.Generic.IEnumerable<TruckTypeInformation> truckTypeCollection
        )
        {
            TruckTypeCollection.Clear();         
            foreach
            (
                var truckType in
                truckTypeCollection.GroupBy
                (
                    itm => itm.Id
                ).Select
                (
                    itm => itm.First()
                ).OrderBy
                (
                    c => c.Description
                )
            )
            {
                var dataModel = new TruckTypeDataViewModel();
                Mapper.Map(truckType, dataModel);
                TruckTypeCollection.Add(dataModel);
            }
            SelectedTruckType = TruckTypeCollection.FirstOrDefault();
        }

        /// <summary>
        /// The "as" cast turns both a missing response and a response of another type into null,
        /// which is then replaced by a populated default so callers can read Success without a null
        /// check.
        /// </summary>
        static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeList(request)) as GetTruckTypeListResponse;  
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();
            return response;
        }

        void ShowAllMethod()
        {
            // The first delegate makes the service call and the second handles its response; the
            // model is passed together with ModelStatus.Busy for the duration of the call.
            AsyncWorker.Execute(
                () => GetTruckTypeList(new GetTruckTypeListRequest()),
                response =>
                {
                    if (response.Success)
                        SetTruckTypeCollection(response.TruckTypes);
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Busy, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                },
                this,
                ModelStatus.Busy);
        }

        static SearchTruckTypeResponse SearchTruckType(SearchTruckTypeRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchTruckType(request)) as SearchTruckTypeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchTruckTypeResponse>();
            return response;
        }

        /// <summary>
        /// Returns at once for a blank search. Single-letter words are dropped: for "a big truck"
        /// the words are a, big and truck, the filtered list is big and truck, so SearchString
        /// becomes "big truck", the user is notified, and that text is sent.
        /// </summary>
        void TriggerSearchMethod()
        {
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            var words = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var filteredWordList = words.Where(t => t.Trim().Length > 1).ToArray();
            if (words.Count != filteredWordList.Length)
            {
                // If every word was a single letter, no search is sent.
                SearchString = string.Join(" ", filteredWordList);
                Controller.Notification("Single letters will be ignored in the search");
                if (filteredWordList.Length == 0)
                    return;
            }

            AsyncWorker.Execute(
                () => SearchTruckType(new SearchTruckTypeRequest {SearchText = SearchString}),
                response =>
                {
                    if (response.Success)
                        SetTruckTypeCollection(response.TruckTypes);
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Busy, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                },
                this,
                ModelStatus.Busy);
        }

        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Left empty, so a call through the base class does nothing for this list.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        #endregion Implementation

    }
    
}
