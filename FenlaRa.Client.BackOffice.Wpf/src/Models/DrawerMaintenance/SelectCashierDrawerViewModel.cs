/*
 * Shows the open drawers the current user may take, for a given currency and the yard set in
 * YardOptions, and assigns the chosen one. The constructor registers the Assign and Cancel actions
 * and starts a background drawer-list fetch. That fetch's callback fills Drawers and the two
 * display strings. Assigning first records the choice in LockScreenDetails, then sends a
 * ChangeDrawer request in the background and closes the view only when the service reports
 * success. In both service calls, a null or wrongly typed reply is replaced by
 * ServiceHelper.PopulateNullResponse.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    /// <summary>
    ///     View model used to select a cashier drawer
    /// </summary>
    public class SelectCashierDrawerViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Assign routes to AssignDrawerToUser, and Cancel to the view model's Cancel.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Assign",
                                       false,
                                       (a, o) =>
                                           {
                                               AssignDrawerToUser();
                                           }));

            Actions.Add(new ViewAction("Cancel",
                                       true,
                                       (a, o) => this.Cancel()));
        }

        private ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();

        /// <summary>
        /// Loading is asynchronous, so Drawers is still empty when the constructor returns and is
        /// filled later by the fetch callback.
        /// </summary>
        public SelectCashierDrawerViewModel(Guid currencyId)
        {
            LoadActions();

            LoadDrawers(currencyId);
        }

        /// <summary>
        /// Set to true only by the load callback when no drawer qualifies, just before it closes
        /// the view.
        /// </summary>
        public bool IsCancel { get; set; }

        public string DrawerNameDisplay { get; set; }

        /// <summary>
        /// A comma-separated list of the names of drawers currently held by this user, built up in
        /// LoadDrawers.
        /// </summary>
        public string DrawersListDisplay { get; set; }

        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }

        public DrawerListDataViewModel SelectedDrawer { get; set; }

        /// <summary>
        /// Runs on the background worker; the as-cast gives null if the service returns some other
        /// type, which is then replaced.
        /// </summary>
        private static ChangeDrawerResponse ChangeDrawer(ChangeDrawerRequest request)
        {
            ChangeDrawerResponse response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.ChangeDrawer(request)) as
                ChangeDrawerResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<ChangeDrawerResponse>();
            }
            return response;
        }

        /// <summary>
        ///     Attempts to assign the user to the selected drawer
        /// </summary>
        public void AssignDrawerToUser()
        {
            // Without a selection there is nothing to assign, so the user is prompted and nothing
            // else happens.
            if (SelectedDrawer == null)
            {
                MessageBoxHelper.Show("Please select a drawer");
                return;
            }

            // The lock-screen entry for this user is written before the server call is made.
            LockScreenDetails.AddUserDetails(new UserStateDataViewModel()
            {
                UserId = FenlaRaPrincipal.CurrentUserId,
                DrawerId = SelectedDrawer.Id,
                CashDrawerId = SelectedDrawer.CashDrawerId,
                DrawerName = SelectedDrawer.DrawerName
            });

            if (SelectedDrawer != null)
            {
                AsyncWorker.Execute(
                    () => ChangeDrawer(new ChangeDrawerRequest()
                    {
                        CashDrawerId = SelectedDrawer.CashDrawerId,
                        DrawerId = SelectedDrawer.Id,
                        UserId = FenlaRaPrincipal.CurrentUserId
                    }),
                    response =>
                        {
                            // On failure the error is shown and the view stays open, so the user
                            // can pick another drawer.
                            if (!response.Success)
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                                return;
                            }

                            Controller.CloseViewForModel(this);
                        }, this);
            }
        }

        private static GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            GetDrawerListResponse response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawerList(request)) as
                GetDrawerListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDrawerListResponse>();
            }

            return response;
        }

        /// <summary>
        ///     Loads the drawer list asynchronously.
        /// </summary>
        private void LoadDrawers(Guid? currencyId = null)
        {
            // The request is limited to the single yard taken from YardOptions.
            List<YardListInformation> yardList = new List<YardListInformation>()
                {

                   new  YardListInformation()
                    {
                        Id = YardOptions.YardId,
                        Name = YardOptions.YardName
                    }
                };

            AsyncWorker.Execute(() => GetDrawerList(new GetDrawerListRequest()
                    {
                        OpenDrawerOnly = true,
                        YardList = yardList,
                        CurrentUser = FenlaRaPrincipal.CurrentUserId,
                        CurrencyId = currencyId
                    }),
                response =>
                {
                    if (response.Success)
                    {
                        Drawers.Clear();

                        // Keeps multi-user drawers, drawers already held by this user, and unheld
                        // drawers (empty CurrentUserId), and drops entries with an empty Id. For
                        // example, a single-user drawer held by another user is excluded.
                        List<DrawerListInformation> cashDrawers = response.DrawerList.Where(d => (d.IsMultiUser || d.CurrentUserId == FenlaRaPrincipal.CurrentUserId || d.CurrentUserId == Guid.Empty) && d.Id != Guid.Empty).ToList();

                        // Execution continues after the view is closed, but with an empty list the
                        // loop below adds nothing.
                        if (!cashDrawers.Any())
                        {
                            IsCancel = true;
                            StatusMessageHelper.Show("There are no drawers available.", ApplicationStatus.Error);
                            Controller.CloseViewForModel(this);
                        }

                        foreach (DrawerListInformation drawer in cashDrawers)
                        {
                            Drawers.Add(new DrawerListDataViewModel()
                            {
                                Id = drawer.Id,
                                CashDrawerId = drawer.CashDrawerId,
                                DrawerName = drawer.DrawerName,
                                DrawerDescription = drawer.DrawerDescription,
                                DrawerType = drawer.DrawerType,
                                Logable = drawer.Logable,
                                CurrentDrawerStatus = drawer.CurrentDrawerStatus,
                                CurrentUser = drawer.CurrentUser,
                                CurrentUserId = drawer.CurrentUserId,
                                BeginingBalance = drawer.BeginingBalance,
                                YardName = drawer.YardName,
                                IsMultiUser = drawer.IsMultiUser
                            });

                            if (drawer.CurrentUserId == FenlaRaPrincipal.CurrentUserId)
                            {
                                // Each name is added with a trailing comma, so holding drawers A
                                // and B gives "A,B,", which is trimmed further down.
                                DrawersListDisplay = DrawersListDisplay + drawer.DrawerName + ",";
                            }
                        }

                        // Shows the drawer name already stored on the lock screen for this user,
                        // if there is one.
                        UserStateDataViewModel myLockDetails = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);

                        if (myLockDetails != null)
                        {
                            DrawerNameDisplay = myLockDetails.DrawerName;
                            // These are plain auto-properties, so the change notification has to
                            // be raised by hand for the view to update.
                            NotifyChanged("DrawerNameDisplay");
                        }

                        if (!string.IsNullOrEmpty(DrawersListDisplay))
                        {
                            // Removes the last trailing comma, turning "A,B," into "A,B".
                            DrawersListDisplay = DrawersListDisplay.Remove(DrawersListDisplay.Length - 1);
                            NotifyChanged("DrawersListDisplay");
                        }
                    }
                    else
                    {
                        // On a failed fetch the existing Drawers contents are left as they are.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }
    }
}
