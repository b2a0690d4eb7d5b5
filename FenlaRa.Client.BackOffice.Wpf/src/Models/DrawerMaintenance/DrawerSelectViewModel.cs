/*
 * Lets the user pick one cash drawer of a given yard from a list filled by a background service
 * call. The constructor stores the yard id, starts the load, then registers the Select and Cancel
 * actions. The loaded drawers are copied into Drawers, and Select closes the view only once
 * SelectedDrawer has been set.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class DrawerSelectViewModel : ViewModel, IViewModelExtended
    {
        public bool IsCancel { get; set; }

        /// <summary>
        /// Yard whose drawers are requested; it is fixed at construction and only read by
        /// LoadDrawers.
        /// </summary>
        private readonly Guid _yardId;

        public DrawerSelectViewModel(Guid yardId)
        {
            _yardId = yardId;
            // Loading finishes asynchronously, so Drawers may still be empty when the view first
            // binds, and it fills as the callback adds rows.
            LoadDrawers();
            Actions.Add(new ViewAction("Select",
                false,
                (a, o) => Select()));
            Actions.Add(new ViewAction("Cancel",
                false,
                (a, o) => this.Cancel()));
        }

        private void Select()
        {
            // With nothing chosen, the view stays open and only a notification is shown.
            if (SelectedDrawer == null)
            {
                Controller.Notification("Please select Drawer");
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }

        private ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();

        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }

        public DrawerListDataViewModel SelectedDrawer { get; set; }


        /// <summary>
        /// A null result, including one produced by the as cast when the call returns another
        /// response type, is swapped for PopulateNullResponse's value so the callback can read
        /// Success without its own null check.
        /// </summary>
        private static GetDrawersByYardResponse GetDrawersByYard(GetDrawersByYardRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                service.GetDrawersByYard(request)) as GetDrawersByYardResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetDrawersByYardResponse>();

            return response;
        }

        private void LoadDrawers()
        {
            // GetDrawersByYard is handed to AsyncWorker with a callback that receives its response
            // and with this model and ModelStatus.Loading; IncludeInactive = true asks for
            // inactive drawers too.
            AsyncWorker.Execute(() => GetDrawersByYard(new GetDrawersByYardRequest
            {
                YardId = _yardId,
                IncludeInactive = true
            }), response =>
            {
                if (response.Success)
                {
                    // Each DrawerListInformation is copied field by field into a new row model and
                    // appended, and existing rows are not cleared first.
                    foreach (DrawerListInformation itemInformation in response.DrawerList)
                    {
                        Drawers.Add(new DrawerListDataViewModel
                        {
                            Id = itemInformation.Id,
                            CashDrawerId = itemInformation.CashDrawerId,
                            CurrentUserId = itemInformation.CurrentUserId,
                            DrawerName = itemInformation.DrawerName,
                            DrawerDescription = itemInformation.DrawerDescription,
                            DrawerType = itemInformation.DrawerType,
                            Logable = itemInformation.Logable,
                            CurrentDrawerStatus = itemInformation.CurrentDrawerStatus,
                            CurrentUser = itemInformation.CurrentUser,
                            BeginingBalance = itemInformation.BeginingBalance,
                            YardName = itemInformation.YardName
                        });
                    }

                }
                else
                {
                    // On failure the list is left as it was, and the service's failure text is
                    // shown in an error box.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Loading);
        }
    }
}
