/*
 * A WPF lookup screen for picking one container, built on the shared SearchViewModel. The
 * constructor reads the Shipment_Maintenance permission, starts an asynchronous load of the yards
 * the user may see, and registers toolbar actions. When the base class calls ShowAll or
 * TriggerSearch, the matching method sends the selected yard Ids and the off-site and voided flags
 * to the back-office service on a worker. On success it rebuilds ContainerCollection through
 * SetContainerCollection, which also selects the first row. Select and ClearSelection close the
 * view, leaving SelectedContainer set or, after clearing, null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContainerLookupViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// When set, the yard list is restricted to this one yard and it is preselected. When null,
        /// every permitted yard is listed and only the one matching YardOptions.YardId is
        /// preselected.
        /// </summary>
        private readonly Guid? _loadedYardId;
        /// <summary>
        /// Holds the Shipment_Maintenance permission as found by LoadRolePermissions, and stays
        /// false if no such entry comes back.
        /// </summary>
        private bool _canAddShipment;

        private ObservableCollection<ContainerListDataViewModel> _ContainerCollection =
            new ObservableCollection<ContainerListDataViewModel>();

        private ContainerListDataViewModel _selectedContainer;
        private Visibility _checkVoidedVisibility = Visibility.Collapsed;

        /// <summary>
        /// The yard Id must be stored before LoadYardList runs, because its asynchronous callback
        /// filters on it. With canAddEdit false, the New and Edit actions are not added.
        /// </summary>
        public ContainerLookupViewModel(Guid? yardId=null,bool canAddEdit = true) : base(AutoCompleteType.Container, true)
        {
            _loadedYardId = yardId;
            LoadRolePermissions();
            LoadYardList();
         
            MultiYardVisibility = Visibility.Visible;
            if (canAddEdit)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TitleNewContainer).Text, false, (a, o) =>
                {
                    // Once the add view closes, RefreshData reloads the list so a new container
                    // shows up.
                    var result = Controller.Action("Shipping", "AddContainer").Result as ViewResult;
                    if (result != null) result.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
                }, imageResourceName: "CODE.Framework-Icon-Add"));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TitleEditContainer).Text, false, (a, o) =>
                {
                    // The Edit action passes the selected container's Id. Its can-execute delegate
                    // keeps it disabled while nothing is selected.
                    var result = Controller.Action("Shipping", "EditContainer", new { id = SelectedContainer.Id }).Result as ViewResult;
                    if (result != null) result.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
                }, (a, o) => SelectedContainer != null, imageResourceName: "CODE.Framework-Icon-Edit"));
            }
            // Clear, Select and Cancel are added whatever the value of canAddEdit.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnClear).Text,imageResourceName:"CODE.Framework-Icon-ClosePane", execute: ((a, o) => ClearSelection())));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MenuSelect).Text,imageResourceName:"CODE.Framework-Icon-ClosePane", execute: ((a, o) => Select())));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, imageResourceName: "CODE.Framework-Icon-ClosePane", execute: ((a, o) => this.Cancel(null))));
        }

        public Visibility CheckVoidedVisibility
        {
            get { return _checkVoidedVisibility; }
            set { _checkVoidedVisibility = value; }
        }

        /// <summary>
        /// Both flags are read when each list or search request is built, so a change applies to
        /// the next request only.
        /// </summary>
        public bool IncludeOffSite { get; set; }
        public bool IncludeVoided { get; set; }
        public string IncludeOffSiteDisplay
        {
            // The text is looked up by a numeric code. First throws InvalidOperationException if
            // no entry matches.
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 580).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 382).Text; }
        }


        public string FilterByDisplay
        {
            get {return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LabelOtherOptions).Text;}
            
            }


        public ObservableCollection<ContainerListDataViewModel> ContainerCollection
        {
            get { return _ContainerCollection; }
            set
            {
                _ContainerCollection = value;
                // Raises a notification only when the whole collection is replaced.
                // SetContainerCollection refills the existing instance and relies on the
                // collection's own change events.
                NotifyChanged("ContainerCollection");
            }
        }

        public ContainerListDataViewModel SelectedContainer
        {
            get { return _selectedContainer; }
            set
            {
                _selectedContainer = value;
                // Re-evaluates every action's can-execute, so Edit turns on or off with the
                // selection.
                InvalidateAllActions();
                NotifyChanged("SelectedContainer");
            }
        }


        public bool IsCancel { get; set; }

        private void Select()
        {
            // With no selection, the view stays open.
            if (SelectedContainer == null) return;

            Controller.CloseViewForModel(this);
        }

        private void ClearSelection()
        {
            // The selection is nulled before the view closes, so the result reads as "nothing
            // chosen".
            SelectedContainer = null;
            Controller.CloseViewForModel(this);
        }


        private void LoadRolePermissions()
        {
            var roles = new List<int>();
            roles.Add((int)RoleType.Shipment_Maintenance);
            // Only one role is requested, and the switch ignores any other role identifiers
            // returned.
            var rolePermissions = Helper.LoadRolesPermissions(roles);
            foreach (var permissions in rolePermissions)
            {
                switch (permissions.RoleIdentifier)
                {
                    case (int)RoleType.Shipment_Maintenance:
                        _canAddShipment = permissions.RolePermission;
                        break;
                }
            }
           
            InvalidateAllActions();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<FenlaRa.Service.Contracts.Security.ISecurityService>(service => service.GetYardsPermission(request)) as
                GetYardsPermissionResponse;
            // A null or wrongly typed reply is replaced with a populated response, so the callback
            // can read Success without a null check.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }

        private void LoadYardList()
        {
            // The service call runs on a worker. The second lambda handles the response for this
            // model.
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), response =>
            {
                if (response.Success)
                {
                    // Duplicate yard Ids keep their first entry. Example: Ids A, B, A with
                    // _loadedYardId = B yields only B, which goes into both YardCollection and
                    // SelectedYardCollection.
                    var yards = response.Yards.GroupBy(y => y.Id).Select(y => y.First()).Where(yd =>
                    {
                        if (_loadedYardId.HasValue)
                            return yd.Id == _loadedYardId.Value;
                        return true;
                    });
                    foreach (var yard in yards)
                    {
                        var yardData = new YardListDataViewModel();
                        yard.Map(yardData);
                        YardCollection.Add(yardData);
                        if(_loadedYardId.HasValue)
                            SelectedYardCollection.Add(yardData);
                        else if (yardData.Id == YardOptions.YardId)
                            SelectedYardCollection.Add(yardData);
                    }
                    // Raised once after all yards are added.
                    NotifyChanged("YardCollection");
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }
        private static GetContainerListResponse GetContainerList(GetContainerListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // The same null-replacement pattern as GetYardsPermission applies to the container
            // list.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetContainerList(request)) as GetContainerListResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<GetContainerListResponse>();
            return response;
        }
     

        private void ShowAllMethod()
        {
            // Yard Ids come from SelectedYardCollection at the moment the request is built, so an
            // empty selection sends an empty list.
            AsyncWorker.Execute(() => GetContainerList(new GetContainerListRequest(){Yards = SelectedYardCollection.Select(yd=>yd.Id).ToList(),IncludeOffSite = this.IncludeOffSite,IncludeVoided = this.IncludeVoided}), response =>
            {
                if (response.Success)
                {
                    SetContainerCollection(response.Containers);

                }
                else
                    StatusMessageHelper.Show(response.FailureInformation);

            }, this);
        }

        private void SetContainerCollection(IEnumerable<ContainerListInformation> containerCollection)
        {
            ContainerCollection.Clear();
            // Containers on a shipment are dropped. Duplicate Ids keep their first row, and the result is
            // sorted by Description.
            foreach (var container in containerCollection.Where(c=>c.ContainerStatus!=(int)ContainerStatus.OnShipment).GroupBy(itm=>itm.Id).Select(itm=>itm.First()).OrderBy(c=>c.Description))
            {
                var conVm = new ContainerListDataViewModel();
                container.Map(conVm);
                // The service returns status as an int; it is cast to the enum for the row view
                // model.
                conVm.ContainerStatus = (ContainerStatus)container.ContainerStatus;
                ContainerCollection.Add(conVm);
            }
            // After sorting, the first row is selected, or null if nothing is left, which also
            // disables Edit.
            SelectedContainer = ContainerCollection.FirstOrDefault();
        }

        private static SearchContainerResponse SearchContainer(SearchContainerRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SearchContainer(request)) as SearchContainerResponse;
            
            // A null reply becomes a populated response, so the search callback can read Success
            // safely.
            if (response == null) response = ServiceHelper.PopulateNullResponse<SearchContainerResponse>();
            return response;
        }

        private void TriggerSearchMethod()
        {
            // An empty or whitespace-only search string does nothing.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;
            List<string> keywords = this.SearchString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Keywords of one character are dropped. Example: "ab c de" splits into ab, c, de. The
            // c is removed, SearchString becomes "ab de" and a notification is shown. "a b" leaves
            // no keywords, so the search stops.
            var unignoredKeywords = keywords.Where(t => t.Trim().Length > 1).ToArray();
            if (keywords.Count != unignoredKeywords.Length)
            {
                SearchString = string.Join(" ", unignoredKeywords);
                Controller.Notification("Single letters will be ignored in the search");
                if (unignoredKeywords.Length == 0)
                    return;
            }
            // SearchText uses the possibly rewritten SearchString, with the same yard and flag
            // filters as ShowAllMethod.
            AsyncWorker.Execute(() => SearchContainer(new SearchContainerRequest(){SearchText = this.SearchString,Yards = SelectedYardCollection.Select(yd=>yd.Id).ToList(),IncludeOffSite = this.IncludeOffSite,IncludeVoided = this.IncludeVoided}), response =>
            {
                if (response.Success)
                {
                    // Search results go through the same filtering, de-duplication and sorting as
                    // the full list.
                    SetContainerCollection(response.Containers);
                }
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// This is the base class entry point for listing everything; it delegates to
        /// ShowAllMethod.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// This is the base class entry point for a keyword search; it delegates to
        /// TriggerSearchMethod.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Overridden with an empty body, so a call from the base class does nothing in this view
        /// model.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
