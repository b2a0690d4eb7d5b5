#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.Security;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    /// <summary>   The local computer settings list view model. </summary>
    /// <seealso cref="CODE.Framework.Wpf.Mvvm.ViewModel" />
    public class LocalComputerSettingsListViewModel : ViewModel
    {
        /// <summary>   true to in active profile. </summary>
        private bool _inActiveProfile;

        /// <summary>   true to can view only assigned settings. </summary>
        private bool _canViewOnlyAssignedSettings;

        /// <summary>   The settings. </summary>
        public LocalComputerSettingsDataViewModel Settings = new LocalComputerSettingsDataViewModel();

        /// <summary>   The profiles. </summary>
        private ObservableCollection<ComputerProfileListDataViewModel> _profiles = new ObservableCollection<ComputerProfileListDataViewModel>();

        /// <summary>   The selected profile. </summary>
        private ComputerProfileListDataViewModel _selectedProfile = new ComputerProfileListDataViewModel();

        /// <summary>   Initializes a new instance of the <see cref="LocalComputerSettingsListViewModel" /> class. </summary>
        public LocalComputerSettingsListViewModel()
        {
            // Load starts the asynchronous fetch, and its list handler sets InActiveProfile back
            // to false. So Make Profile stays disabled after loading until a selection differs
            // from the active profile.
            Load();
            InActiveProfile = true;
            // Add, Edit and Copy have no canExecute, so they stay enabled even with nothing or an
            // empty profile selected. Edit checks for an empty Id itself.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ComputerSettingsAddLocalComputerSettingsTextOptionsText), execute: (a, o) => AddProfile(), icon: "CODE.Framework-Icon-Add", sortOrder: 10000));
            EditProfile = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ComputerSettingsEditLocalComputerSettingsTextOptionsText), execute: (a, o) => Edit(), icon: "CODE.Framework-Icon-Edit", sortOrder: 10000);
            Actions.Add(EditProfile);
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ComputerSettingsCopyLocalComputerSettingsTextOptionsText), execute: (a, o) => Copy(), icon: "CODE.Framework-Icon-Copy", sortOrder: 10000));
            // Make Profile can run only while InActiveProfile is true, meaning the selection is
            // not the profile this workstation already uses.
            Actions.Add(new ViewAction("Make Profile", execute: (a, o) => MakeProfile(), canExecute: (a, o) => InActiveProfile, icon: "CODE.Framework-Icon-Presence", sortOrder: 10000));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        /// <summary>   Gets or sets the edit profile. </summary>
        /// <value> The edit profile. </value>
        public ViewAction EditProfile { get; set; }

        /// <summary>   Gets or sets a value indicating whether the in active profile. </summary>
        /// <value> true if in active profile, false if not. </value>
        public bool InActiveProfile
        {
            get => _inActiveProfile;
            set
            {
                // The setter raises no change notification itself. Callers that need the UI to see
                // the new value notify separately, as SelectedProfile does.
                _inActiveProfile = value;
                // Actions are invalidated so that Make Profile's canExecute is checked again
                // whenever this flag changes.
                InvalidateAllActions();
            }
        }

        /// <summary>   Gets or sets the profiles. </summary>
        /// <value> The profiles. </value>
        public ObservableCollection<ComputerProfileListDataViewModel> Profiles
        {
            get => _profiles;
            set
            {
                _profiles = value;
                NotifyChanged(nameof(Profiles));
            }
        }

        /// <summary>   Gets or sets the selected profile. </summary>
        /// <value> The selected profile. </value>
        public ComputerProfileListDataViewModel SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                _selectedProfile = value;
                
                // With an empty list the method returns early, skipping both the InActiveProfile
                // update and the SelectedProfile notifications.
                if (Profiles.Count == 0) return;
                var activeProfile = Profiles.FirstOrDefault(items => items.IsActive);
                // The selection counts as not active when no profile is marked active, or when its
                // Id differs from the active one. For example, selecting profile B while A is
                // active gives true.
                InActiveProfile = activeProfile == null || _selectedProfile.Id != activeProfile.Id;

                NotifyChanged("InActiveProfile");
                NotifyChanged("SelectedProfile");
            }
        }

        private void Copy()
        {
            // The new setting's Id comes from the response. The editor opens on that copy, not on
            // the original, and the list reloads when it closes.
            AsyncWorker.Execute(() => CopySetting(new CopySettingRequest{ SettingId = _selectedProfile.Id }),
                (response => {
                    if(!response.Success){
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                        return;
                    }
                    Controller.Action("LocalComputerSettings", "EditSettings", new ActionParameter<Guid>(response.SettingId), new ViewResultEventSinks{ViewClosed = (s, e) => Load()});
                }));
        }

        private static CopySettingResponse CopySetting(CopySettingRequest request)
        {
            var proxy = new ServiceHelper();
            // A null response or one of another type is replaced by a populated null response.
            // Callers therefore always get an object they can check for Success.
            return proxy.Call<IBackOfficeService>(service => service.CopySetting(request), false) as CopySettingResponse ?? ServiceHelper.PopulateNullResponse<CopySettingResponse>();
        }

        /// <summary>   Gets local computer settings list. </summary>
        /// <param name="request">  The request. </param>
        /// <returns>   The local computer settings list. </returns>
        private static GetLocalComputerSettingsListResponse GetLocalComputerSettingsList(GetLocalComputerSettingsListRequest request)
        {
            // Get an instance of the service proxy
            var proxy = new ServiceHelper();

            // Convert the response to our type (and return null, if the response is null or a different type)
            return proxy.Call<IBackOfficeService>(service => service.GetLocalComputerSettingsList(request), false) as GetLocalComputerSettingsListResponse
                   ?? ServiceHelper.PopulateNullResponse<GetLocalComputerSettingsListResponse>();
        }

        /// <summary>   Saves local computer setting assignment by workstation. </summary>
        /// <param name="request">  The request. </param>
        /// <returns>   A SaveLocalComputerSettingAssignmentResponse. </returns>
        private static SaveLocalComputerSettingAssignmentResponse SaveLocalComputerSettingAssignmentByWorkstation(SaveLocalComputerSettingAssignmentRequest request)
        {
            // Get an instance of the service proxy
            var proxy = new ServiceHelper();

            // Convert the response to our type (and return null, if the response is null or a different type)
            return proxy.Call<IBackOfficeService>(service => service.SaveLocalComputerSettingAssignmentByWorkstation(request), false) as SaveLocalComputerSettingAssignmentResponse
                   ?? ServiceHelper.PopulateNullResponse<SaveLocalComputerSettingAssignmentResponse>();
        }

        /// <summary>   Adds a profile. </summary>
        private void AddProfile()
        {
            var result = Controller.Action("LocalComputerSettings", "EditSettings") .Result as ViewResult;
            // The list is reloaded only when the action returns a ViewResult, because only then is
            // there a close event to hook.
            if (result != null)
                result.ViewClosed += (s, e) => Load();
        }

        /// <summary>   Edits the selected profile. </summary>
        private void Edit()
        {
            if (SelectedProfile != null)
            {
                // An empty Id does nothing here, so a placeholder profile with no Id cannot be
                // opened for editing.
                if (SelectedProfile.Id != Guid.Empty)
                {
                    var result = Controller.Action("LocalComputerSettings", "EditSettings", new ActionParameter<Guid> (SelectedProfile.Id)).Result as ViewResult;
                    if (result != null)
                        result.ViewClosed += (s, e) => Load();
                }
            }
        }

        /// <summary>   Gets copy profile. </summary>
        private void GetCopyProfile()
        {
            if (SelectedProfile.Id == Guid.Empty)
            {
                Controller.Notification("Select a Profile to Copy");
                return;
            }
            var result = Controller.Action("LocalComputerSettings", "CopySettings", new ActionParameter<Guid>(SelectedProfile.Id)).Result as ViewResult;
            if (result != null)
                result.ViewClosed += (s, e) => Load();
        }

        /// <summary>   Loads this object. </summary>
        public void Load()
        {
            // GetLocalComputerSettingsList reads _canViewOnlyAssignedSettings, which only the
            // roles handler sets. If the list call runs before that handler, it uses the flag's
            // previous value. On the first load that value is false, which means an unrestricted
            // request.
            var info = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(GetRolesPermission, HandleGetRolesPermissionResponse),
                new AsyncProcessInformation(GetLocalComputerSettingsList, HandleGetLocalComputerSettingsListResponse)
            };
            var async = new AsyncProcessor(this,info);
            async.Process();
        }

        /// <summary>   Gets roles permission. </summary>
        /// <returns>   The roles permission. </returns>
        private BaseResponse GetRolesPermission()
        {
            // Only the CanViewOnlyAssignedSettings role is asked for, for the current yard.
            return GetRolesPermission(new GetRolesPermissionRequest
            {
                YardId = YardOptions.YardId,
                RoleIdentifiers = new List<int> { (int)RoleType.Can_View_Only_Assigned_Settings }
            });
        }

        /// <summary>   Handles the get roles permission response. </summary>
        /// <param name="response"> The response. </param>
        private void HandleGetRolesPermissionResponse(BaseResponse response)
        {
            var rolesPermissionResponse = response as GetRolesPermissionResponse;
            // On a response of another type the flag keeps its previous value.
            if (rolesPermissionResponse == null) return;

            foreach (var rolePermission in rolesPermissionResponse.RolePermissions)
            {
                // Only CanViewOnlyAssignedSettings is acted on. Any other identifier in the
                // response is ignored.
                var roleType = (RoleType) rolePermission.RoleIdentifier;
                switch (roleType)
                {
                    case RoleType.Can_View_Only_Assigned_Settings:
                        _canViewOnlyAssignedSettings = rolePermission.RolePermission;
                        break;
                }
            }
        }

        /// <summary>   Gets roles permission. </summary>
        /// <param name="request">  The request. </param>
        /// <returns>   The roles permission. </returns>
        private static GetRolesPermissionResponse GetRolesPermission(GetRolesPermissionRequest request)
        {
            // Get an instance of the service proxy
            var proxy = new ServiceHelper();

            // Convert the response to our type (and return null, if the response is null or a different type)
            return proxy.Call<ISecurityService>(service => service.GetRolesPermission(request), false) as GetRolesPermissionResponse
                   ?? ServiceHelper.PopulateNullResponse<GetRolesPermissionResponse>();
        }

        /// <summary>   Gets local computer settings list. </summary>
        /// <returns>   The local computer settings list. </returns>
        private BaseResponse GetLocalComputerSettingsList()
        {
            // A restricted user sends this computer's settings Id together with the restriction
            // flag. Otherwise an empty request is sent.
            if (_canViewOnlyAssignedSettings)
            {
                return GetLocalComputerSettingsList(new GetLocalComputerSettingsListRequest
                {
                    Id = ComputerSettings.SettingsId,
                    CanOnlyViewAssignedSettings = _canViewOnlyAssignedSettings
                });
            }
            return GetLocalComputerSettingsList(new GetLocalComputerSettingsListRequest());
        }

        /// <summary>   Handles the get local computer settings list response. </summary>
        /// <param name="response"> The response. </param>
        private void HandleGetLocalComputerSettingsListResponse(BaseResponse response)
        {
            var localComputerSettingsListResponse = response as GetLocalComputerSettingsListResponse;

            if (localComputerSettingsListResponse == null) return;

            // The existing collection is cleared and refilled rather than replaced, so bindings to
            // Profiles remain attached.
            Profiles.Clear();
            foreach (var setting in localComputerSettingsListResponse.SettingsProfile)
            {
                Profiles.Add(new ComputerProfileListDataViewModel
                {
                    Id = setting.Id,
                    Name = setting.Name,
                    Description = setting.Description,
                    LastUpdate = setting.LastUpdate,
                    IsActive = false
                });
            }
            var activeProfileId = RegistryHelper.GetClientRegistrySettingsId();
            // At most one profile is marked active. If the registry Id matches no listed profile,
            // none is.
            var profile = Profiles.FirstOrDefault(p => p.Id == activeProfileId);
            if(profile != null) profile.IsActive = true;

            // After a reload InActiveProfile is false regardless of the selection, until
            // SelectedProfile is set again.
            InActiveProfile = false;

            InvalidateAllActions();
        }

        /// <summary>   Makes a profile. </summary>
        private void MakeProfile()
        {
            AsyncWorker.Execute(() => SaveLocalComputerSettingAssignmentByWorkstation(new SaveLocalComputerSettingAssignmentRequest
            {
                Assignment = new LocalComputerSettingAssignmentInformation
                {
                    Id = SelectedProfile.Id == Guid.Empty ? Guid.NewGuid() : SelectedProfile.Id,
                    LocalComputerSettingNameId = SelectedProfile.Id,
                    CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                    WorkstationName = Environment.MachineName,
                    CreatedDate = DateTime.Now
                }
            }),
                response =>
                {
                    // On failure nothing local changes: the registry, the stored settings and the
                    // list are left as they were.
                    if(response.Success){
                        var activeProfileId = RegistryHelper.GetClientRegistrySettingsId();
                        // The registry and the application settings are written only when the
                        // selected profile differs from the one already in the registry.
                        if(activeProfileId != SelectedProfile.Id){
                            StatusMessageHelper.Show("Setting New Workstation Profile");
                            RegistryHelper.UpdateSettingsId(SelectedProfile.Id);
                            // The Id is kept both in the registry and in the application settings,
                            // and Save persists the latter.
                            Properties.Settings.Default.SettingsId = SelectedProfile.Id;
                            Properties.Settings.Default.Save();
                        }
                        // Settings are reloaded and the list refreshed on every successful save.
                        // This moves the active marker to the newly assigned profile.
                        ComputerSettings.LoadSettings(true);
                        Load();
                    }
                    else MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Saving);
        }
    }
}
