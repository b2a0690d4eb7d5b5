/*
 * Backs a searchable list of cash drawers: result rows live in Drawers, the chosen row in
 * SelectedDrawer, and the list's actions in Actions and EditCommand. The base-class hooks
 * TriggerSearch and ShowAll route to two private methods. These turn the selected yards into
 * YardListInformation items and send a search or full-list request to IBackOfficeService through
 * AsyncWorker. They then either rebuild Drawers from the response rows or show the failure text.
 * The Add and Edit actions open drawer views through the controller and call RefreshData when
 * those views close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class DrawerListViewModel : SearchViewModel
    {
        /// <summary>
        /// Passes AutoCompleteType.Drawer and false to the base search model, then registers Add
        /// and Close in Actions; Edit is kept in EditCommand instead of being added to Actions.
        /// </summary>
        public DrawerListViewModel()
            : base(AutoCompleteType.Drawer, false)
        {
            Actions.Add(new ViewAction("Add", false, (action, obj) =>
            {
                // The action result is cast with as, so a result that is not a ViewResult is
                // ignored and no refresh handler is attached.
                var viewResult = Controller.Action("Drawer", "Add", null).Result as ViewResult;
                if (viewResult != null)
                {
                    // Re-reads the list once the add view closes, whatever was done in it.
                    viewResult.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
                }
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));

            EditCommand = new ViewAction("Edit", false, (action, obj) =>
            {
                // Does nothing when no row is selected; otherwise the selected drawer's Id is
                // wrapped in IdObject<Guid> as the parameter for the edit view.
                if (SelectedDrawer != null)
                {
                    var viewResult = Controller.Action("Drawer", "Edit", new IdObject<Guid>(SelectedDrawer.Id)).Result as ViewResult;
                    if (viewResult != null)
                    {
                        viewResult.ViewClosed += (s, e) =>
                        {
                            RefreshData();
                        };
                    }
                }
            });

            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public string FilterDisplay
        {
            // Localized label text with a colon and space appended.
            get { return Helper.GetTextOptionsText(TextBindingName.Filter) + ": "; }
        }

        /// <summary>
        /// Sent with both request types, so a change takes effect on the next search or show-all
        /// call, not on the rows already in Drawers.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IncludeInactive) + "?"; }
        }

        public ViewAction EditCommand { get; set; }

        public string ViewTitle
        {
            get { return "Drawer List"; }
        }

        private ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();
        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }

        public DrawerListDataViewModel SelectedDrawer { get; set; }

        /// <summary>
        /// A null reply, or one of another type after the as cast, is replaced by
        /// PopulateNullResponse, so the completion handler can read Success without a null check.
        /// </summary>
        private static SearchDrawerListResponse SearchDrawerList(SearchDrawerListRequest request)
        {
            var generalUtilityServiceHelper = new ServiceHelper();

            var response = generalUtilityServiceHelper.Call<IBackOfficeService>(service =>
                service.SearchDrawerList(request), false, null) as SearchDrawerListResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchDrawerListResponse>();

            return response;
        }

        private void TriggerSearchMethod()
        {
            // A blank or whitespace-only search returns here and leaves the current rows
            // untouched.
            if (String.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            // Rows are cleared before the request is sent, so on failure the list stays empty
            // while the error is shown.
            Drawers.Clear();

            // Each selected yard is copied by Mapper.Map into the contract type the request
            // expects; an empty selection yields an empty YardList.
            var yardList = new List<YardListInformation>();
            foreach (var yard in SelectedYardCollection)
            {
                var yardInformation = new YardListInformation();
                Mapper.Map(yard, yardInformation);
                yardList.Add(yardInformation);
            }

            // The service call is the work delegate and its response is handed to the second
            // delegate, which fills Drawers or reports the failure.
            AsyncWorker.Execute(() => SearchDrawerList(new SearchDrawerListRequest
            {
                SearchText = SearchString,
                YardList = yardList,
                IncludeInactive = IncludeInactive
            }), (response) =>
            {
                if (response.Success)
                {
                    foreach (var drawerList in response.DrawerList)
                    {
                        // Copies each response row into a list row; the same mapping is repeated
                        // in ShowAllMethod, so a new column has to be added in both places.
                        Drawers.Add(new DrawerListDataViewModel
                        {
                            Id = drawerList.Id,
                            CashDrawerId = drawerList.CashDrawerId,
                            CurrentUserId = drawerList.CurrentUserId,
                            DrawerName = drawerList.DrawerName,
                            DrawerDescription = drawerList.DrawerDescription,
                            DrawerType = drawerList.DrawerType,
                            Logable = drawerList.Logable,
                            CurrentDrawerStatus = drawerList.CurrentDrawerStatus,
                            CurrentUser = drawerList.CurrentUser,
                            BeginingBalance = drawerList.BeginingBalance,
                            YardName = drawerList.YardName
                        });
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }
        /// <summary>
        /// Same null-response handling as SearchDrawerList, but the request carries no search text,
        /// only yards and the inactive flag.
        /// </summary>
        private static GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            var generalUtilityServiceHelper = new ServiceHelper();

            var response = generalUtilityServiceHelper.Call<IBackOfficeService>(service =>
                service.GetDrawerList(request), false, null) as GetDrawerListResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetDrawerListResponse>();

            return response;
        }

        private void ShowAllMethod()
        {
            // Clears the search text first so the box matches the unfiltered list being requested.
            SearchString = "";
            var yardList = new List<YardListInformation>();
            foreach (var yard in SelectedYardCollection)
            {
                var yardInformation = new YardListInformation();
                Mapper.Map(yard, yardInformation);
                yardList.Add(yardInformation);
            }

            AsyncWorker.Execute(() => GetDrawerList(new GetDrawerListRequest
            {
                YardList = yardList,
                IncludeInactive = IncludeInactive
            }), (response) =>
            {
                if (response.Success)
                {
                    // Unlike TriggerSearchMethod, old rows are cleared only on success, so a
                    // failed call keeps the previous list visible.
                    Drawers.Clear();

                    foreach (var drawerList in response.DrawerList)
                    {
                        Drawers.Add(new DrawerListDataViewModel
                        {
                            Id = drawerList.Id,
                            CashDrawerId = drawerList.CashDrawerId,
                            CurrentUserId = drawerList.CurrentUserId,
                            DrawerName = drawerList.DrawerName,
                            DrawerDescription = drawerList.DrawerDescription,
                            DrawerType = drawerList.DrawerType,
                            Logable = drawerList.Logable,
                            CurrentDrawerStatus = drawerList.CurrentDrawerStatus,
                            CurrentUser = drawerList.CurrentUser,
                            BeginingBalance = drawerList.BeginingBalance,
                            YardName = drawerList.YardName
                        });
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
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
        /// Overrides the base hook with no action.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
