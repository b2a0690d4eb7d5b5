/*
 * Runs the container search screen: it loads containers from the back-office service and shows
 * them as ContainerListDataViewModel rows. A full load or a text search is started through the
 * ShowAll and TriggerSearch overrides, and the call runs on AsyncWorker. Both kinds of reply go
 * through SetContainerCollection. That method removes duplicate containers, applies the optional
 * status filter given to the constructor, sorts the rows and selects the first one. The Add and
 * Edit actions open other views and refresh when those views close. Changing the selection
 * re-evaluates the actions, so Edit is only available while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContainerListViewModel : SearchViewModel
    {
        /// <summary>
        /// This is set once in the constructor. When it has a value, the list only shows containers
        /// with this status, and choosing yards loads the list right away.
        /// </summary>
        private readonly ContainerStatus? _status;
        private bool _canAddShipment;
        private Visibility _checkVoidedVisibility;
        private ObservableCollection<ContainerListDataViewModel> _containerCollection = new ObservableCollection<ContainerListDataViewModel>();
        private ContainerListDataViewModel _selectedContainer;

        /// <summary>
        /// Permissions are loaded before the actions are added. Leaving the status at null shows
        /// containers of every status.
        /// </summary>
        public ContainerListViewModel(ContainerStatus? status = null) : base(AutoCompleteType.Container, false)
        {
            _status = status;
            LoadRolePermissions();
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerAdd).Text,
                    execute: delegate
                        {
                            var result = Controller.Action("Shipping", "AddContainer").Result as ViewResult;
                            if (result != null)
                                result.ViewClosed += delegate { RefreshData(); };
                        },
                    brushResourceKey: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerEdit).Text,
                    execute: delegate
                        {
                            // The Id of the selected row is passed to the edit view. The
                            // canExecute check below keeps this action from running while nothing
                            // is selected.
                            var result = Controller.Action("Shipping", "EditContainer", new { Id = SelectedContainer.Id }).Result as ViewResult;
                            if (result != null)
                                result.ViewClosed += delegate { RefreshData(); };
                        },
                    canExecute: (a, o) => SelectedContainer != null,
                    brushResourceKey: "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CloseView).Text,
                    execute: (a, o) => Controller.CloseViewForModel(this),
                    brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        public override ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return base.SelectedYardCollection; }
            set
            {
                base.SelectedYardCollection = value;
                // The list only loads on its own when a status filter was given and at least one
                // yard is chosen. Otherwise the user has to start a load or a search.
                if (!_status.HasValue) return;
                if (value.Count > 0)
                    ShowAllMethod();
            }
        }

        public Visibility CheckVoidedVisibility
        {
            get { return _checkVoidedVisibility; }
            // This setter raises no change notification, so the view only sees a new value if it
            // reads the property again.
            set { _checkVoidedVisibility = value; }
        }

        /// <summary>
        /// This flag and IncludeVoided are copied into both the list request and the search
        /// request.
        /// </summary>
        public bool IncludeOffSite { get; set; }

        public string IncludeOffSiteDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeOffSite).Text + "?"; }
        }

        public bool IncludeVoided { get; set; }

        public string IncludeVoidedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeVoided).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerSearch).Text; }
        }

        public string FilterByDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterBy).Text; }
        }

        public ObservableCollection<ContainerListDataViewModel> ContainerCollection
        {
            get { return _containerCollection; }
            set
            {
                _containerCollection = value;
                NotifyChanged("ContainerCollection");
            }
        }

        public ContainerListDataViewModel SelectedContainer
        {
            get { return _selectedContainer; }
            set
            {
                // Changing the selection re-runs every action's canExecute, which turns Edit on or
                // off.
                _selectedContainer = value;
                InvalidateAllActions();
                NotifyChanged("SelectedContainer");
            }
        }

        /// <summary>
        /// Only the Shipment_Maintenance role is requested. Its permission flag is stored in
        /// _canAddShipment, and InvalidateAllActions then re-evaluates the actions.
        /// </summary>
        private void LoadRolePermissions()
        {
            var roleIds = new List<int>();
            roleIds.Add((int)RoleType.Shipment_Maintenance);
            var rolepermissions = Helper.LoadRolesPermissions(roleIds);
            foreach (RolePermissionInformation rolePermission in rolepermissions)
            {
                var roleType = (RoleType)rolePermission.RoleIdentifier;
                switch (roleType)
                {
                    case RoleType.Shipment_Maintenance:
                        _canAddShipment = rolePermission.RolePermission;
                        break;
                }
            }
            InvalidateAllActions();
        }

        private void SetContainerCollection(IEnumerable<ContainerListInformation> containerCollection)
        {
            // The existing collection instance is cleared and refilled rather than replaced, so
            // the ContainerCollection change notification is not raised here.
            ContainerCollection.Clear();
            // Rows are grouped by Id and the first row of each Id is kept, so a container that the
            // service returns twice is listed once. After that, the status filter is applied if
            // one was given, and the rows are sorted by Description.
            var containers = containerCollection.GroupBy(itm => itm.Id).Select(itm => itm.First())
                .Where(cont => { return (!_status.HasValue) || cont.ContainerStatus == (int)_status; })
                .OrderBy(c => c.Description);
            foreach (ContainerListInformation container in containers)
            {
                var containerViewModel = new ContainerListDataViewModel();
                CODE.Framework.Core.Utilities.Mapper.Map(container, containerViewModel);
                // The service sends the status as an int. It is cast to the ContainerStatus enum
                // here, after the mapping step.
                containerViewModel.ContainerStatus = (ContainerStatus)container.ContainerStatus;
                ContainerCollection.Add(containerViewModel);
            }
            // The first row becomes the selection, or null if nothing is left, which keeps the
            // Edit action in step with the new list.
            SelectedContainer = ContainerCollection.FirstOrDefault();
        }

        private static GetContainerListResponse GetContainerList(GetContainerListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContainerList(request)) as GetContainerListResponse;
            // A null reply is replaced with the helper's null-response object, so callers can
            // check Success without testing for null first.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetContainerListResponse>();
            return response;
        }


        private void ShowAllMethod()
        {
            // The request is sent for every yard in the current yard selection. On success the
            // rows are replaced. On failure the old rows stay and a warning with the failure
            // details is shown.
            AsyncWorker.Execute(() => GetContainerList(new GetContainerListRequest
            {
                IncludeOffSite = IncludeOffSite,
                IncludeVoided = IncludeVoided,
                Yards = SelectedYardCollection.Select(yd => yd.Id).ToList()
            }), response =>
            {
                if (response.Success)
                {
                    SetContainerCollection(response.Containers);
                    return;
                }
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
            }, this);
        }

        private static SearchContainerResponse SearchContainer(SearchContainerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchContainer(request)) as SearchContainerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SearchContainerResponse>();
            return response;
        }

        private void TriggerSearchMethod()
        {
            // An empty search string, or one made only of spaces, does nothing.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            // Single-character words are dropped. For example, "a box 12" becomes "box 12": the
            // search box is updated, the user gets a notice, and the shorter string is what gets
            // sent. If every word is one letter, as in "a b", the box is emptied and no search is
            // made.
            var list = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var filteredList = list.Where(t => t.Trim().Length > 1).ToArray();
            if (list.Count != filteredList.Length)
            {
                SearchString = (string.Join(" ", filteredList));
                Controller.Notification("Single letters will be ignored in the search");
                if (filteredList.Length == 0)
                    return;
            }

            // The search request uses the filtered SearchString together with the same voided,
            // off-site and yard filters as the full load.
            AsyncWorker.Execute(() => SearchContainer(new SearchContainerRequest
            {
                IncludeVoided = IncludeVoided,
                IncludeOffSite = IncludeOffSite,
                SearchText = SearchString,
                Yards = SelectedYardCollection.Select(yd => yd.Id).ToList()
            }), response =>
            {
                if (response.Success)
                {
                    SetContainerCollection(response.Containers);
                    return;
                }
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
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
        /// Does nothing, so on this screen a call to ShowAllParent has no effect.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
