/*
 * Loads and saves the general part of one settings record, identified by a Guid, for an edit
 * screen. The constructor builds the model and commands, then queues four service reads through an
 * AsyncProcessor. Each read pairs a Get method that calls the back-office service with a Set
 * method that copies the typed response into the shared GeneralModel. When the processor reports
 * completion, LoadHandler listeners are raised and a clone of the model is kept as a baseline.
 * GetSaveProcess later diffs that baseline against the current model and, if anything changed,
 * returns the two update calls for the caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit {
    public class GeneralViewModel : ViewModelLite, ILoad {
        /// <summary>
        /// Raised once all four loads have finished, before the baseline snapshot is taken.
        /// </summary>
        public EventHandler LoadHandler;
        private readonly Guid _settingId;
        /// <summary>
        /// Baseline for GetSaveProcess; it is null until OnLoadComplete or an outside call to
        /// TakeSnapshot sets it.
        /// </summary>
        private GeneralModel _modelSnapshot;

        public GeneralViewModel(Guid settingId) {
            _settingId = settingId;
            // Initialize must run before Load, because every Set callback writes into the Model it
            // creates.
            Initialize();
            Load();
        }

        public ViewActionLite OpenTicketViewListCommand { get; set; }
        public ViewActionLite OpenShipmentViewListCommand { get; set; }
        public GeneralLabels Labels { get; set; }

        public GeneralModel Model { get; set; }

        public void Load() {
            // Each entry pairs a fetch with the callback that applies its response. Each Set
            // writes its own part of Model: the menu lists, the name fields, the clients or the
            // module flags.
            var processes = new List<AsyncProcessInformation> {
                new AsyncProcessInformation(GetButtonMenuList, SetButtonMenuList, null, false),
                new AsyncProcessInformation(GetSetting, SetSetting, null, false),
                new AsyncProcessInformation(GetClientsAssignedToSetting, SetClientsAssignedToSetting, null, false),
                new AsyncProcessInformation(GetSettingModules, SetSettingModules, null, false)
            };

            var handler = new AsyncProcessor(null, processes);
            // Subscribing before Process is called means completion cannot be raised before
            // OnLoadComplete is attached.
            handler.OnProcessComplete += OnLoadComplete;
            handler.Process();
        }

        private BaseResponse GetButtonMenuList() {
            return GetButtonMenuList(new GetButtonMenuListRequest {LoadAll = true});
        }

        private void SetButtonMenuList(BaseResponse response) {
            // A response of any other type leaves both menu lists as they were.
            var res = response as GetButtonMenuListResponse;

            if (res == null)
                return;

            // Clearing first makes a repeated load replace the entries rather than append to them.
            Model.BuyMenuList.Clear();

            // Only home-screen menus are listed. Commodity menus fill the buy menu choices and
            // Inventory menus fill the inventory choices; menus with other types appear in neither
            // list.
            foreach (var menu in res.Menus.Where(m => m.Type == "Home screen" && m.MenuType == (int)MenuType.Commodity)) {
                Model.BuyMenuList.Add(new MenuDataViewModel {
                    Id = menu.Id,
                    Name = menu.Description
                });
            }

            Model.InventoryMenuList.Clear();

            foreach (var menu in res.Menus.Where(m => m.Type == "Home screen" && m.MenuType == (int)MenuType.Inventory)) {
                Model.InventoryMenuList.Add(new MenuDataViewModel {
                    Id = menu.Id,
                    Name = menu.Description
                });
            }
        }

        private static GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request) {
            // The service result is cast; a null or differently typed result is replaced by
            // PopulateNullResponse. The other static wrappers below follow the same pattern for
            // their own calls.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetButtonMenuList(request), false, null) as GetButtonMenuListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>();
            return response;
        }

        public void OnLoadComplete(object sender, EventArgs e) {
            var handler = LoadHandler;
            // The handler is copied to a local before the null check and invoked through that
            // copy.
            if (handler != null) handler(this, new EventArgs());
            // The snapshot comes after the listeners run, so any changes they make to Model become
            // part of the unchanged baseline.
            TakeSnapshot();
        }

        public void TakeSnapshot() {
            _modelSnapshot = Model.Clone() as GeneralModel;
        }

        public List<AsyncProcessInformation> GetSaveProcess() {
            // Any difference at all triggers a full save. For example, editing only Name still
            // returns both updates, and the module update resends the unchanged flags and menu
            // ids.
            var variance = Compare.Detailed(_modelSnapshot, Model).ToArray();
            // An empty list tells the caller there is nothing to save for this page.
            if (!variance.Any()) return new List<AsyncProcessInformation>();

            return new List<AsyncProcessInformation> {
                new AsyncProcessInformation(UpdateSettingModules),
                new AsyncProcessInformation(UpdateSetting)
            };
        }

        private static GetClientsAssignedToSettingResponse GetClientsAssignedToSetting(
            GetClientsAssignedToSettingRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientsAssignedToSetting(request), false, null) as GetClientsAssignedToSettingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetClientsAssignedToSettingResponse>();
            return response;
        }

        private static GetSettingResponse GetSetting(GetSettingRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSetting(request), false, null) as GetSettingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetSettingResponse>();
            return response;
        }

        private static GetSettingModulesResponse GetSettingModules(GetSettingModulesRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingModules(request), false, null) as GetSettingModulesResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetSettingModulesResponse>();
            return response;
        }

        private static UpdateSettingResponse UpdateSetting(UpdateSettingRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSetting(request), false, null) as UpdateSettingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateSettingResponse>();
            return response;
        }

        /// <summary>
        /// The request is built from Model when the process runs, not when GetSaveProcess was
        /// called, so later edits are included.
        /// </summary>
        private BaseResponse UpdateSettingModules() {
            var request = new UpdateSettingModulesRequest {
                SettingId = _settingId,
                Information = new SettingModulesInformation {
                    IsDispatchEnabled = Model.IsDispatchEnabled,
                    IsInventoryEnabled = Model.IsInventoryEnabled,
                    IsScrapBuyingEnabled = Model.IsScrapBuyingEnabled,
                    IsShippingEnabled = Model.IsShippingEnabled,
                    IsUserMenuEnabled = Model.IsUserMenuEnabled,
                    BuyMenuId = Model.BuyMenuId,
                    InventoryMenuId = Model.InventoryMenuId
                }
            };

            return UpdateSettingModules(request);
        }

        private BaseResponse UpdateSetting() {
            // Only Id, Name and Description are sent; LastUpdate, which SetSetting loads, is not
            // written back.
            var request = new UpdateSettingRequest {
                Information = new SettingInformation {
                    Id = _settingId,
                    Name = Model.Name,
                    Description = Model.Description
                }
            };

            return UpdateSetting(request);
        }

        private static UpdateSettingModulesResponse UpdateSettingModules(UpdateSettingModulesRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingModules(request), false, null) as UpdateSettingModulesResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateSettingModulesResponse>();
            return response;
        }

        private void Alert(object sender, AlertEventArgs alertEventArgs) {
            // Alerts raised by the model are re-sent through SendAlert with only their type; the
            // sender and any other event data are dropped.
            SendAlert(alertEventArgs.AlertType);
        }

        private BaseResponse GetClientsAssignedToSetting() {
            return GetClientsAssignedToSetting(new GetClientsAssignedToSettingRequest {
                SettingsId = _settingId
            });
        }

        private BaseResponse GetSetting() {
            return GetSetting(new GetSettingRequest {SettingId = _settingId});
        }

        private BaseResponse GetSettingModules() {
            return GetSettingModules(new GetSettingModulesRequest {SettingId = _settingId});
        }

        private void Initialize() {
            Model = new GeneralModel();
            Model.Alert += Alert;

            // Both commands only raise an alert, so whichever view handles SendAlert performs the
            // navigation.
            OpenShipmentViewListCommand = new ViewActionLite(a => {
                SendAlert(AlertType.OpenShippingViewList);
            }, null, "");

            OpenTicketViewListCommand = new ViewActionLite(a => {
                SendAlert(AlertType.OpenTicketViewList);
            }, null, "");

            Labels = new GeneralLabels();
        }

        private void SetClientsAssignedToSetting(BaseResponse response) {
            var res = response as GetClientsAssignedToSettingResponse;

            if (res == null)
                return;

            // The collection is cleared and refilled rather than replaced, so the same collection
            // instance is kept.
            Model.ClientRegistryCollection.Clear();
            foreach (var item in res.InformationCollection) {
                Model.ClientRegistryCollection.Add(item);
            }

            // The entry whose Name matches this computer's name is preselected. For example, on a
            // machine named "POS2" with entries "POS1" and "POS2", "POS2" is chosen; with no match
            // the first entry is chosen, and with an empty list the selection becomes null.
            var info = Model.ClientRegistryCollection.FirstOrDefault(c => c.Name == Environment.MachineName);

            Model.SelectedClientRegistry = info ?? Model.ClientRegistryCollection.FirstOrDefault();
        }

        private void SetSetting(BaseResponse response) {
            var res = response as GetSettingResponse;

            if (res == null)
                return;

            // Only the identity, text fields and LastUpdate are copied; the module flags come from
            // SetSettingModules.
            Model.Id = res.Information.Id;
            Model.Name = res.Information.Name;
            Model.Description = res.Information.Description;
            Model.LastUpdate = res.Information.LastUpdate;
        }

        private void SetSettingModules(BaseResponse response) {
            var res = response as GetSettingModulesResponse;

            if (res == null)
                return;

            Model.IsScrapBuyingEnabled = res.Information.IsScrapBuyingEnabled;
            Model.IsDispatchEnabled = res.Information.IsDispatchEnabled;
            Model.IsInventoryEnabled = res.Information.IsInventoryEnabled;
            Model.IsShippingEnabled = res.Information.IsShippingEnabled;
            Model.IsUserMenuEnabled = res.Information.IsUserMenuEnabled;
            // These ids select among the BuyMenuList and InventoryMenuList entries that
            // SetButtonMenuList fills from the same load.
            Model.BuyMenuId = res.Information.BuyMenuId;
            Model.InventoryMenuId = res.Information.InventoryMenuId;
        }
    }
}
