/*
 * Loads, edits and saves the shipping and inventory flags of one settings record, identified by
 * the Guid passed to SellViewModel. Construction creates empty ShippingModel and InventoryModel
 * instances, then Load fetches both groups through AsyncProcessor, and each handler copies the
 * response into its model. When processing completes, LoadHandler is raised and shallow clones of
 * both models are kept as snapshots. GetSaveProcess compares each live model with its snapshot and
 * returns update steps only for the groups that differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// Editable shipping flags. Each setter raises a change notification, and Clone supplies the
    /// baseline copy used for change detection.
    /// </summary>
    public class ShippingModel : ViewModelLite, ICloneable
    {
        private bool _shipmentWarnNoInventoryItem;

        [Comparable]
        public bool ShippingAllowCreateInvoice
        {
            get => _shippingAllowCreateInvoice;
            set
            {
                _shippingAllowCreateInvoice = value;
                // The notification uses a literal name, so renaming the property also requires
                // updating this string, or bindings stop refreshing.
                NotifyChanged("ShippingAllowCreateInvoice");
            }
        }

        [Comparable]
        public bool ShipmentWarnNoInventoryItem
        {
            get => _shipmentWarnNoInventoryItem;
            set
            {
                _shipmentWarnNoInventoryItem = value;
                NotifyChanged("ShipmentWarnNoInventoryItem");
            }
        }

        private bool _shippingAllowCreateInvoice;

        /// <summary>
        /// MemberwiseClone copies the bool fields by value, so later edits to the live model leave
        /// the clone unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Editable inventory flags, built the same way as ShippingModel: notifying setters plus a
    /// shallow Clone for snapshots.
    /// </summary>
    public class InventoryModel : ViewModelLite, ICloneable
    {
        private bool _inventoryPromptForTicketNumbers;
        private bool _inventoryPromptForSubstitutions;
        private bool _inventoryWarnNegativeInventory;
        private bool _inventoryAllowTagNumberChange;
        private bool _inventoryDisplayPrintDialog;

        [Comparable]
        public bool InventoryDisplayPrintDialog
        {
            get => _inventoryDisplayPrintDialog;
            set
            {
                _inventoryDisplayPrintDialog = value;
                NotifyChanged("InventoryDisplayPrintDialog");
            }
        }

        [Comparable]
        public bool InventoryAllowTagNumberChange
        {
            get => _inventoryAllowTagNumberChange;
            set
            {
                _inventoryAllowTagNumberChange = value;
                NotifyChanged("InventoryAllowTagNumberChange");
            }
        }

        [Comparable]
        public bool InventoryWarnNegativeInventory
        {
            get => _inventoryWarnNegativeInventory;
            set
            {
                _inventoryWarnNegativeInventory = value;
                NotifyChanged("InventoryWarnNegativeInventory");
            }
        }

        [Comparable]
        public bool InventoryPromptForSubstitutions
        {
            get => _inventoryPromptForSubstitutions;
            set
            {
                _inventoryPromptForSubstitutions = value;
                NotifyChanged("InventoryPromptForSubstitutions");
            }
        }

        [Comparable]
        public bool InventoryPromptForTicketNumbers
        {
            get => _inventoryPromptForTicketNumbers;
            set
            {
                _inventoryPromptForTicketNumbers = value;
                NotifyChanged("InventoryPromptForTicketNumbers");
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Caption texts for the sell screen, one per flag in ShippingModel and InventoryModel,
    /// resolved on every read.
    /// </summary>
    public class SellLabels
    {
        public string ShippingAllowCreateInvoiceLabel => Helper.GetTextOptionsText(TextBindingName.ShippingAllowCreateInvoice);
        public string ShipmentWarnNoInventoryItemLabel => Helper.GetTextOptionsText(TextBindingName.ShipmentWarnNoInventoryItem);
        public string InventoryDisplayPrintDialogLabel => Helper.GetTextOptionsText(TextBindingName.InventoryDisplayPrintDialog);
        public string InventoryAllowTagNumberChangeLabel => Helper.GetTextOptionsText(TextBindingName.InventoryAllowTagNumberChange);
        public string InventoryWarnNegativeInventoryLabel => Helper.GetTextOptionsText(TextBindingName.InventoryWarnNegativeInventory);
        public string InventoryPromptForSubstitutionsLabel => Helper.GetTextOptionsText(TextBindingName.InventoryPromptForSubstitutions);
        public string InventoryPromptForTicketNumbersLabel => Helper.GetTextOptionsText(TextBindingName.InventoryPromptForTicketNumbers);
    }

    /// <summary>
    /// View model that owns one ShippingModel and one InventoryModel for a single settings record
    /// and tracks unsaved edits against snapshots.
    /// </summary>
    public class SellViewModel : ViewModelLite, ILoad
    {
        public SellLabels Labels { get; set; }
        public ShippingModel ShippingModel { get; set; }
        public InventoryModel InventoryModel { get; set; }

        /// <summary>
        /// These snapshots are the baseline for GetSaveProcess. They stay null until OnLoadComplete
        /// runs.
        /// </summary>
        private ShippingModel _shippingModelSnapshot;
        private InventoryModel _inventoryModelSnapshot;

        private readonly Guid _settingsId;

        /// <summary>
        /// Initialize must run before Load, because the load handlers write into ShippingModel and
        /// InventoryModel and would otherwise dereference null.
        /// </summary>
        public SellViewModel(Guid settingsId)
        {
            _settingsId = settingsId;
            Initialize();
            Load();
        }
        
        /// <summary>
        /// Optional callback raised by OnLoadComplete, before the snapshot is taken.
        /// </summary>
        public EventHandler LoadHandler { get; set; }

        private bool _isShippingEnabled;
        private bool _isInventoryEnabled;

        public bool IsShippingEnabled
        {
            get => _isShippingEnabled;
            set
            {
                _isShippingEnabled = value;
                NotifyChanged("IsShippingEnabled");
            }
        }

        public bool IsInventoryEnabled
        {
            get => _isInventoryEnabled;
            set
            {
                _isInventoryEnabled = value;
                NotifyChanged("IsInventoryEnabled");
            }
        }

        private void Initialize()
        {
            Labels = new SellLabels();
            ShippingModel = new ShippingModel();
            InventoryModel = new InventoryModel();
        }

        /// <summary>
        /// Each entry pairs a fetch with the handler that receives its response. The completion
        /// event is subscribed before Process starts, so OnLoadComplete still fires if processing
        /// finishes quickly.
        /// </summary>
        public void Load()
        {
            var asyncProcessInformations = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(GetSettingShipping,HandleGetSettingShipping),
                new AsyncProcessInformation(GetSettingInventory,HandleGetSettingInventory)
            };

            var asyncProcessor = new AsyncProcessor(null, asyncProcessInformations);
            asyncProcessor.OnProcessComplete += OnLoadComplete;
            asyncProcessor.Process();
        }

        /// <summary>
        /// LoadHandler runs before TakeSnapshot. Any model change the handler makes therefore
        /// becomes part of the baseline and is not reported as an edit by GetSaveProcess.
        /// </summary>
        public void OnLoadComplete(object sender, EventArgs e)
        {
            if (LoadHandler != null) LoadHandler(this, new EventArgs());
            TakeSnapshot();
        }

        /// <summary>
        /// Replaces both baselines with copies of the current models. The `as` casts cannot yield
        /// null here, because Clone returns the same type.
        /// </summary>
        public void TakeSnapshot()
        {
            _shippingModelSnapshot = ShippingModel.Clone() as ShippingModel;
            _inventoryModelSnapshot = InventoryModel.Clone() as InventoryModel;
        }

        /// <summary>
        /// Returns zero, one or two update steps. For example, if only
        /// InventoryWarnNegativeInventory changed from false to true, only UpdateSettingInventory
        /// is added. If nothing changed, the list is empty. The snapshots are not refreshed here,
        /// so unless TakeSnapshot is called again after saving, the same updates are returned next
        /// time.
        /// </summary>
        public List<AsyncProcessInformation> GetSaveProcess()
        {
            var asyncProcessInformations = new List<AsyncProcessInformation>();

            if (Compare.Detailed(_shippingModelSnapshot, ShippingModel).Any())
                asyncProcessInformations.Add(new AsyncProcessInformation(UpdateSettingShipping));

            if (Compare.Detailed(_inventoryModelSnapshot, InventoryModel).Any())
                asyncProcessInformations.Add(new AsyncProcessInformation(UpdateSettingInventory));

            return asyncProcessInformations;
        }

        /// <summary>
        /// This parameterless overload matches the delegate that AsyncProcessInformation expects,
        /// and it adds this record's id to the request.
        /// </summary>
        private BaseResponse GetSettingShipping()
        {
            return GetSettingShipping(new GetSettingShippingRequest() { SettingId = _settingsId });
        }

        /// <summary>
        /// Any response that is not a GetSettingShippingResponse, including null, is ignored and
        /// leaves the model unchanged. Assigning through the properties raises change notifications
        /// for the bound view.
        /// </summary>
        private void HandleGetSettingShipping(BaseResponse response)
        {
            var _getSettingShippingResponse = response as GetSettingShippingResponse;
            if (_getSettingShippingResponse == null) return;

            ShippingModel.ShipmentWarnNoInventoryItem = _getSettingShippingResponse.Information.ShipmentWarnNoInventoryItem;
            ShippingModel.ShippingAllowCreateInvoice = _getSettingShippingResponse.Information.ShippingAllowCreateInvoice;
        }

        /// <summary>
        /// Inventory counterpart of the shipping fetch, scoped to the same settings id.
        /// </summary>
        private BaseResponse GetSettingInventory()
        {
            return GetSettingInventory(new GetSettingInventoryRequest() { SettingId = _settingsId });
        }

        /// <summary>
        /// Copies all five inventory flags through the notifying setters. A response of another
        /// type is skipped.
        /// </summary>
        private void HandleGetSettingInventory(BaseResponse response)
        {
            var _getSettingInventoryResponse = response as GetSettingInventoryResponse;
            if (_getSettingInventoryResponse == null) return;

            InventoryModel.InventoryAllowTagNumberChange = _getSettingInventoryResponse.Information.InventoryAllowTagNumberChange;
            InventoryModel.InventoryDisplayPrintDialog = _getSettingInventoryResponse.Information.InventoryDisplayPrintDialog;
            InventoryModel.InventoryPromptForSubstitutions = _getSettingInventoryResponse.Information.InventoryPromptForSubstitutions;
            InventoryModel.InventoryPromptForTicketNumbers = _getSettingInventoryResponse.Information.InventoryPromptForTicketNumbers;
            InventoryModel.InventoryWarnNegativeInventory = _getSettingInventoryResponse.Information.InventoryWarnNegativeInventory;
        }

        /// <summary>
        /// Sends both shipping flags as they are now, not just the ones that changed, so the stored
        /// record ends up matching the model exactly.
        /// </summary>
        private BaseResponse UpdateSettingShipping()
        {
            var updateSettingShippingRequest = new UpdateSettingShippingRequest()
            {
                SettingId = _settingsId,
                Information = new SettingShippingInformation()
                {
                    ShippingAllowCreateInvoice = ShippingModel.ShippingAllowCreateInvoice,
                    ShipmentWarnNoInventoryItem = ShippingModel.ShipmentWarnNoInventoryItem
                }
            };

            return UpdateSettingShipping(updateSettingShippingRequest);
        }

        /// <summary>
        /// Sends all five inventory flags from the live model, so even an unchanged flag is
        /// rewritten with its current value.
        /// </summary>
        private BaseResponse UpdateSettingInventory()
        {
            var updateSettingInventoryRequest = new UpdateSettingInventoryRequest()
            {
                SettingId = _settingsId,
                Information = new SettingInventoryInformation()
                {
                    InventoryAllowTagNumberChange = InventoryModel.InventoryAllowTagNumberChange,
                    InventoryDisplayPrintDialog = InventoryModel.InventoryDisplayPrintDialog,
                    InventoryPromptForSubstitutions = InventoryModel.InventoryPromptForSubstitutions,
                    InventoryPromptForTicketNumbers = InventoryModel.InventoryPromptForTicketNumbers,
                    InventoryWarnNegativeInventory = InventoryModel.InventoryWarnNegativeInventory

                }
            };

            return UpdateSettingInventory(updateSettingInventoryRequest);
        }
        
        /// <summary>
        /// The service result is cast with `as`, so a null result or a different response type
        /// becomes null. In that case the result of ServiceHelper.PopulateNullResponse is returned
        /// instead of null.
        /// </summary>
        private static GetSettingShippingResponse GetSettingShipping(GetSettingShippingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingShipping(request), false) as GetSettingShippingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetSettingShippingResponse>();
            return response;
        }

        /// <summary>
        /// Follows the same pattern: if the update call yields nothing usable, a populated
        /// placeholder response is returned.
        /// </summary>
        private static UpdateSettingShippingResponse UpdateSettingShipping(UpdateSettingShippingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingShipping(request), false) as UpdateSettingShippingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateSettingShippingResponse>();
            return response;
        }

        /// <summary>
        /// Inventory fetch with the same fallback to PopulateNullResponse.
        /// </summary>
        private static GetSettingInventoryResponse GetSettingInventory(GetSettingInventoryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSettingInventory(request), false) as GetSettingInventoryResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetSettingInventoryResponse>();
            return response;
        }

        /// <summary>
        /// Inventory update with the same fallback to PopulateNullResponse.
        /// </summary>
        private static UpdateSettingInventoryResponse UpdateSettingInventory(UpdateSettingInventoryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateSettingInventory(request), false) as UpdateSettingInventoryResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateSettingInventoryResponse>();
            return response;
        }
    }
}
