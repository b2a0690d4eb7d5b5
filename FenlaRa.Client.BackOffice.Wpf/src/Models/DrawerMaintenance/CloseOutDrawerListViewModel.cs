/*
 * Lists drawers for the close-out screen and opens the selected one for editing. Searches run
 * through the base SearchViewModel's ShowAll and TriggerSearch overrides. Each one requires at
 * least one selected yard, maps the selected yard rows to YardListInformation and calls the
 * back-office service through AsyncWorker. On success it refills Drawers with one
 * DrawerListDataViewModel per returned drawer, and on failure it shows the failure text.
 * TriggerSearch sends the typed search text, while ShowAll sends only the yards and the inactive
 * flag. Picking an autocomplete suggestion appends its suggested part to the search text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class CloseOutDrawerListViewModel : SearchViewModel
    {
        ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();
        ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();
        public CloseOutDrawerListViewModel() : base(AutoCompleteType.Drawer, false)
        {
            // The Edit caption comes from the first TextOptions entry bound to Edit, and First
            // throws if no such entry exists; invoking the action runs OpenDrawer.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) => OpenDrawer(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Adds the standard action that closes this view.
            Actions.Add(new CloseCurrentViewAction(this));
        }


        /// <summary>
        /// column header diplay
        /// </summary>
        public string FilterDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Filter) + @": "; }
        }

        /// <summary>
        /// should inactive drawers be included in the display
        /// </summary>
        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IncludeInactiveSpace) + @"?"; }
        }

        /// <summary>
        /// Display for regions where there is no dispaly name defined.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return "Close out Drawer";
            }
        }

        public ViewAction EditCommand { get; set; }

        /// <summary>
        /// collection of drawers
        /// </summary>
        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }
        public DrawerListDataViewModel SelectedDrawer { get; set; }

        #region OpenDrawerEdit


        /// <summary>
        /// Routes to the Drawer controller's CloseOutDrawerEdit action with the selected drawer's
        /// Id and does nothing when no drawer is selected.
        /// </summary>
        public void OpenDrawer()
        {
            if (SelectedDrawer != null)
            {
                Controller.Action("Drawer", "CloseOutDrawerEdit", new { Id = SelectedDrawer.Id });
            }

        }
        #endregion

        public AutoCompleteSuggestionItem SuggestionPicked
        {
            // The getter always returns a new empty item, so the bound value never reflects a
            // previous pick.
            get { return new AutoCompleteSuggestionItem(); }
            set
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.SuggestedPart))
                    {
                        SearchString = SearchString + value.SuggestedPart;
                        // An empty property name signals that all properties changed, which
                        // refreshes every binding, SearchString included.
                        NotifyChanged("");
                    }
                }
            }
        }

        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            set { _autoCompleteSuggestions = value; }
        }


        #region SearchDrawerList Interactions

        /// <summary>
        /// The service result is cast with as, so a null or differently typed response is replaced
        /// by the one from PopulateNullResponse and callers still get a response object to check
        /// Success on.
        /// </summary>
        static SearchDrawerListResponse SearchDrawerList(SearchDrawerListRequest request)
        {
            var responseReturn = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchDrawerList(request)) as SearchDrawerListResponse;
            return responseReturn ?? ServiceHelper.PopulateNullResponse<SearchDrawerListResponse>();
        }

        void TriggerSearchMethod()
        {
            // Blank or whitespace-only search text returns before anything is cleared, so the
            // current list stays in place.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;
            // The list is cleared before the yard check, so a search with no yard selected ends
            // with an empty list and a notification.
            Drawers.Clear();

            if (!SelectedYardCollection.Any())
            {
                Controller.Notification(@"Please Select /n a Yard");
                return;
            }

            var yardList = new List<YardListInformation>();

            // Copies the matching properties of each selected yard view model into a service
            // contract object for the request.
            foreach (YardListDataViewModel yard in SelectedYardCollection)
            {
                var yardServiceClass = new YardListInformation();
                CODE.Framework.Core.Utilities.Mapper.Map(yard, yardServiceClass);
                yardList.Add(yardServiceClass);
            }

            // The first delegate builds the request and calls the service, and the second receives
            // its response; this model and ModelStatus.Ready are passed to AsyncWorker along with
            // them.
            AsyncWorker.Execute(
                                () => SearchDrawerList(new SearchDrawerListRequest { SearchText = SearchString, YardList = yardList, IncludeInactive = IncludeInactive }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Each returned drawer is appended. CashDrawerId is not
                                        // copied on this path, so search results keep the
                                        // Guid.Empty set by the constructor, while ShowAllMethod
                                        // does copy it.
                                        foreach (DrawerListInformation currentDrawer in response.DrawerList)
                                        {
                                            Drawers.Add(new DrawerListDataViewModel
                                            {
                                                Id = currentDrawer.Id,
                                                DrawerName = currentDrawer.DrawerName,
                                                DrawerDescription = currentDrawer.DrawerDescription,
                                                DrawerType = currentDrawer.DrawerType,
                                                Logable = currentDrawer.Logable,
                                                CurrentDrawerStatus = currentDrawer.CurrentDrawerStatus,
                                                CurrentUser = currentDrawer.CurrentUser,
                                                BeginingBalance = currentDrawer.BeginingBalance,
                                                YardName = currentDrawer.YardName

                                            });
                                        }
                                    }
                                    else
                                    {
                                        // On failure the list stays empty and the service's
                                        // failure text is shown.
                                        Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                },
                                this,
                                ModelStatus.Ready
                            );
        }

        #endregion SearchDrawerList Interactions

        #region GetDrawer List Interactions
        /// <summary>
        /// Uses the same null-response pattern as SearchDrawerList, for the list without text
        /// filtering.
        /// </summary>
        static GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            var responseReturn = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawerList(request)) as GetDrawerListResponse;
            return responseReturn ?? ServiceHelper.PopulateNullResponse<GetDrawerListResponse>();
        }
        #endregion

        /// <summary>
        /// Show All items in the collection
        /// </summary>
        private void ShowAllMethod()
        {
            // Here the yard check runs before clearing, so with no yard selected the current list
            // and search text are left as they are.
            if (!SelectedYardCollection.Any())
            {
                Controller.Notification("Please Select /n a Yard");
                return;
            }

            var yardList = new List<YardListInformation>();

            foreach (YardListDataViewModel yard in SelectedYardCollection)
            {
                var yardServiceClass = new YardListInformation();
                CODE.Framework.Core.Utilities.Mapper.Map(yard, yardServiceClass);
                yardList.Add(yardServiceClass);
            }
            Drawers.Clear();
            // Clears the search text, because this request carries only yards and the inactive
            // flag and no search text.
            SearchString = "";

            AsyncWorker.Execute(
                 () => GetDrawerList(new GetDrawerListRequest { YardList = yardList, IncludeInactive = IncludeInactive }),
                    response =>
                    {
                        if (response.Success)
                        {
                            foreach (DrawerListInformation currentDrawer in response.DrawerList)
                            {
                                Drawers.Add(new DrawerListDataViewModel
                                {
                                    Id = currentDrawer.Id,
                                    CashDrawerId = currentDrawer.CashDrawerId,
                                    DrawerName = currentDrawer.DrawerName,
                                    DrawerDescription = currentDrawer.DrawerDescription,
                                    DrawerType = currentDrawer.DrawerType,
                                    Logable = currentDrawer.Logable,
                                    CurrentDrawerStatus = currentDrawer.CurrentDrawerStatus,
                                    CurrentUser = currentDrawer.CurrentUser,
                                    BeginingBalance = currentDrawer.BeginingBalance,
                                    YardName = currentDrawer.YardName

                                });


                            }
                        }
                        else
                        {
                            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                    this,
                    ModelStatus.Ready
                );
        }

        /// <summary>
        /// Base-class hooks: ShowAll and TriggerSearch forward to the private methods above.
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
        /// Has no effect in this view model.
        /// </summary>
        internal override void ShowAllParent()
        {
            return;
        }


    }


}
