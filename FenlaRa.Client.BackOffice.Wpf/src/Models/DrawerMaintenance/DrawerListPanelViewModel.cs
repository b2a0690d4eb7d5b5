/*
 * Backs a drawer lookup panel: the user picks one or more yards, then either searches by text or
 * asks for all drawers, and the results fill Drawers. Both paths copy the selected yards into
 * YardListInformation objects and call the back-office service on a background worker while the
 * model shows an updating status. On success they replace the list contents in place; on failure
 * they show the service's failure text. Choosing a drawer stores it in SelectedDrawer and closes
 * the panel's view, so the choice is left in SelectedDrawer after the view closes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Classes;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using System.Windows.Threading;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    #endregion

    public class DrawerListPanelViewModel : SearchViewModel, IViewModelExtended
    {
        #region Constructor

        /// <summary>
        /// Passes the drawer autocomplete type and false to the shared search base. The only action
        /// added here is Cancel; the search and show-all triggers arrive through the base class
        /// overrides below.
        /// </summary>
        public DrawerListPanelViewModel() : base(AutoCompleteType.Drawer, false)
        {
            Actions.Add(new ViewAction(@"Cancel",
               customActivationMethod: (a, o) => this.Cancel()));
        }

        #endregion

        #region Fields

        /// <summary>
        /// Kept as one instance that results are cleared and refilled into, so bindings to this
        /// collection see changes without a property-change notice; the setter replaces it without
        /// notifying.
        /// </summary>
        private ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();
        /// <summary>
        /// Backing field for SelectedDrawer; writing it directly stores a drawer without closing
        /// the view.
        /// </summary>
        public DrawerListDataViewModel _selectedDrawer;

        #endregion

        #region Properties

        public bool IsCancel { get; set; }

        public string ViewTitle
        {
            get { return "Drawer List"; }
        }

        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }
        public DrawerListDataViewModel SelectedDrawer
        {
            get { return _selectedDrawer; }
            set
            {
                _selectedDrawer = value;
                // Setting a selection ends the panel: the view is closed right after the value is
                // stored, so the chosen drawer is the panel's result.
                Controller.CloseViewForModel(this);
            }
        }

        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

        /// <summary>
        /// Picking a suggestion appends its suggested part to the current search text rather than
        /// replacing it, e.g. text "Dra" plus part "wer 1" gives "Drawer 1". Null suggestions and
        /// empty parts are ignored, and the getter returns a fresh empty item on every read.
        /// </summary>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            get { return new AutoCompleteSuggestionItem(); }
            set
            {
                if (value == null || string.IsNullOrEmpty(value.SuggestedPart))
                {
                    return;
                }
                SearchString += value.SuggestedPart;
                // The empty property name asks every binding on this model to refresh, not only
                // SearchString.
                NotifyChanged(@"");
            }
        }


        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            set { _autoCompleteSuggestions = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the service call; when the call yields null or a response of another type, a
        /// populated null response is returned instead, so the callback below can read Success
        /// without a null check.
        /// </summary>
        private static SearchDrawerListResponse SearchDrawerList(SearchDrawerListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchDrawerList(request)) as SearchDrawerListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchDrawerListResponse>();
            }
            return response;
        }


        private void TriggerSearchMethod()
        {

            // Blank or whitespace-only search text ends the search quietly, with no notice and
            // with Drawers left unchanged.
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            // At least one yard is required, because the request is scoped to the selected yards.
            if (!SelectedYardCollection.Any())
            {
                Controller.Notification("Please Select a Yard");
                return;
            }

            // Each selected yard view model is mapped into a contract object for the request.
            var yardList = new List<YardListInformation>();
            foreach (var yardDataViewModel in SelectedYardCollection)
            {
                var yard = new YardListInformation();
                Mapper.Map(yardDataViewModel, yard);
                yardList.Add(yard);

            }


            // The service call runs off the UI thread and the second lambda handles its response;
            // this model is marked as updating while the work is in progress.
            AsyncWorker.Execute(() => SearchDrawerList(new SearchDrawerListRequest() { SearchText = SearchString, YardList = yardList }),
                response =>
                {
                    if (response.Success)
                    {
                        // Previous results are removed only after a successful response, so a
                        // failed search leaves the old list visible.
                        Drawers.Clear();

                        foreach (var drawerListInformation in response.DrawerList)
                        {
                            Drawers.Add(new DrawerListDataViewModel
                            {
                                Id = drawerListInformation.Id,
                                CashDrawerId = drawerListInformation.CashDrawerId,
                                CurrentUserId = drawerListInformation.CurrentUserId,
                                DrawerName = drawerListInformation.DrawerName,
                                DrawerDescription = drawerListInformation.DrawerDescription,
                                DrawerType = drawerListInformation.DrawerType,
                                Logable = drawerListInformation.Logable,
                                CurrentDrawerStatus = drawerListInformation.CurrentDrawerStatus,
                                CurrentUser = drawerListInformation.CurrentUser,
                                BeginingBalance = drawerListInformation.BeginingBalance
                            });
                        }

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, @"", MessageBoxButtons.Ok, null, 15, null, null, DispatcherPriority.ApplicationIdle);
                    }
                }, this, ModelStatus.UpdatingWorkInProgress);
        }

        /// <summary>
        /// Same null-response substitution as SearchDrawerList, for the unfiltered listing of
        /// drawers in the selected yards.
        /// </summary>
        private static GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawerList(request)) as GetDrawerListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDrawerListResponse>();
            }
            return response;
        }


        private void ShowAllMethod()
        {
            if (!SelectedYardCollection.Any())
            {
                Controller.Notification("Please Select /n a Yard");
                return;
            }

            var yardList = new List<YardListInformation>();
            foreach (var yardDataViewModel in SelectedYardCollection)
            {
                var yard = new YardListInformation();
                Mapper.Map(yardDataViewModel, yard);
                yardList.Add(yard);

            }
            // The search text is cleared before the request, which carries only the yard list and
            // no text.
            SearchString = "";
            AsyncWorker.Execute(() => GetDrawerList(new GetDrawerListRequest() { YardList = yardList }),
                   response =>
                   {
                       if (response.Success)
                       {
                           // Same replacement as the search path: the list is refilled only on
                           // success.
                           Drawers.Clear();

                           foreach (var drawerListInformation in response.DrawerList)
                           {
                               Drawers.Add(new DrawerListDataViewModel
                               {
                                   Id = drawerListInformation.Id,
                                   CashDrawerId = drawerListInformation.CashDrawerId,
                                   CurrentUserId = drawerListInformation.CurrentUserId,
                                   DrawerName = drawerListInformation.DrawerName,
                                   DrawerDescription = drawerListInformation.DrawerDescription,
                                   DrawerType = drawerListInformation.DrawerType,
                                   Logable = drawerListInformation.Logable,
                                   CurrentDrawerStatus = drawerListInformation.CurrentDrawerStatus,
                                   CurrentUser = drawerListInformation.CurrentUser,
                                   BeginingBalance = drawerListInformation.BeginingBalance
                               });
                           }

                       }
                       else
                       {
                           MessageBoxHelper.ShowError(response.FailureInformation, @"", MessageBoxButtons.Ok, null, 15, null, null, DispatcherPriority.ApplicationIdle);
                       }
                   }, this, ModelStatus.UpdatingWorkInProgress);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Entry points called through the SearchViewModel base; each delegates to the matching
        /// private method.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Left empty, so this panel does nothing when asked to show the parent listing.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        #endregion
    }
}
