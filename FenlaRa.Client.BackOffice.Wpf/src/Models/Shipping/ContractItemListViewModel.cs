/*
 * Backs a view that lists the lines of one contract so a line can be chosen for a shipment. The
 * constructor stores the contract id, starts an asynchronous load from the back-office service,
 * creates the Select and Cancel actions and the add and remove commands, and hooks the Closed
 * event. Users can add blank lines only when the loaded response allows additional materials, and
 * they can remove only lines they added. When the view closes without IsCancel being set, each new
 * line that has inventory is saved through that line's PreSave.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContractItemListViewModel : ViewModel, IViewModelExtended
    {
        #region -- [Private Variables] -------------------------------------------

        /// <summary>
        /// Set once by the constructor; it is sent with the load request and stamped on added lines
        /// as ContractHeadId.
        /// </summary>
        private Guid _contractHeadId = Guid.Empty;

        private ObservableCollection<ContractItemListDataModel> _contractItems;
        private ContractItemListDataModel _selectedContractItem;

        #endregion

        #region -- [Constructor] -------------------------------------------------

        /// <summary>
        /// LoadData runs asynchronously, so ContractItems stays null and AllowAdditionalMaterials
        /// stays false until the response arrives; the actions and the close handler are set up in
        /// the meantime.
        /// </summary>
        public ContractItemListViewModel(Guid contractId)
        {
            _contractHeadId = contractId;
            LoadData();
            LoadActions();
            Closed += OnClose;
        }

        #endregion

        #region -- [Action Methods] ----------------------------------------------

        /// <summary>
        /// Select and Cancel go into the view's Actions list, while adding and removing are exposed
        /// as separate properties for binding.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Select), false,
                (a, o) => Select(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                (a, o) => this.Cancel(null), brushResourceKey: "CODE.Framework-Icon-Undo"));

            AddItemCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false,
                (a, o) => AddItem());

            RemoveItemCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false,
                (a, o) => RemoveItem());
        }

        /// <summary>
        /// Closing is blocked only when a line is selected that has no inventory; with no selection
        /// the view closes at once.
        /// </summary>
        private void Select()
        {
            if (SelectedContractItem != null && SelectedContractItem.InventoryId == Guid.Empty)
            {
                Controller.Notification("No inventory assigned");
                return;
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Saving happens only when the list has loaded, at least one line is new and IsCancel is
        /// false.
        /// </summary>
        private void OnClose(object sender, EventArgs e)
        {
            if (ContractItems != null && ContractItems.Any(i => i.IsNew) && !IsCancel)
            {
                SaveNewItems();
            }
        }
        public ViewAction AddItemCommand { get; set; }

        public ViewAction RemoveItemCommand { get; set; }

        #endregion

        #region -- [Public View Properties] --------------------------------------

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ContractLines); }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UOM); }
        }

        public string ShippedWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ShippedWeight); }
        }

        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string MaterialDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Item); }
        }

        public string BalanceWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Balance); }
        }

        public string OrderWeightDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.OrderWeight); }
        }

        /// <summary>
        /// Copied from the load response; because it is false until then, AddItem refuses before
        /// loading completes.
        /// </summary>
        public bool AllowAdditionalMaterials { get; set; }

        public ObservableCollection<ContractItemListDataModel> ContractItems
        {
            get { return _contractItems; }
            set
            {
                _contractItems = value;
                NotifyChanged("ContractItems");
            }
        }

        public ContractItemListDataModel SelectedContractItem
        {
            get { return _selectedContractItem; }
            set
            {
                _selectedContractItem = value;
                NotifyChanged("SelectedContractItem");
            }
        }


        #endregion

        #region -- [Public Properties] -------------------------------------------

        public bool IsCancel { get; set; }

        #endregion

        #region -- [Data Handling Methods] ---------------------------------------

        private void SaveNewItems()
        {
            // Select is lazy, so ToList is what actually runs PreSave on each line; new lines
            // without inventory are skipped, and each line reports its own save result.
            ContractItems.Where(i => i.IsNew && i.InventoryId != Guid.Empty).Select(itm => itm.PreSave()).ToList();
        }

        private void AddItem()
        {
            if (!AllowAdditionalMaterials)
            {
                MessageBoxHelper.ShowError("Additional materials are not allowed for this contract");
                return;
            }
            // A new line gets a fresh Id, this contract's id and the next sequence, e.g. with
            // three lines present it gets 4.
            ContractItems.Add(new ContractItemListDataModel { IsNew = true, Id = Guid.NewGuid(), ContractHeadId = _contractHeadId, Sequence = ContractItems.Count + 1 });
            // A blank-property notification refreshes all bindings on this model.
            NotifyChanged("");
        }

        private void RemoveItem()
        {
            if (SelectedContractItem == null)
            {
                Controller.Notification("Select an item\r\nto remove");
                return;
            }
            // Lines that came from the service cannot be removed here; only lines added in this
            // view can.
            if (!SelectedContractItem.IsNew)
            {
                Controller.Notification("Cannot remove\r\nthis item");
                return;
            }
            ContractItems.Remove(SelectedContractItem);
            NotifyChanged("");
        }
        #endregion

        #region -- [Web Service Methods] -----------------------------------------

        private static GetContractItemsForShipmentResponse GetContractItemsForShipment(GetContractItemsForShipmentRequest request)
        {
            // A null result, or one of another type, becomes a populated null response, so the
            // load callback can read Success safely.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractItemsForShipment(request)) as GetContractItemsForShipmentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetContractItemsForShipmentResponse>();
            }
            return response;
        }
        private static GetCommodityUnitListResponse GetCommodityUnitList(GetCommodityUnitListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityUnitList(request)) as GetCommodityUnitListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCommodityUnitListResponse>();
            }
            return response;
        }
        #endregion

        #region -- [Data Loading Methods] ----------------------------------------

        private void LoadData()
        {
           // The service call runs on a worker, and the callback receives its response, with this
           // model passed as the third argument.
           AsyncWorker.Execute(() => GetContractItemsForShipment(new GetContractItemsForShipmentRequest { ContractId = _contractHeadId, YardId = YardOptions.YardId}),
                response =>
                {
                    if (response.Success)
                    {
                        // A new collection is assigned through the property so the view rebinds;
                        // each service item is copied into a fresh data model by Mapper.Map,
                        // leaving IsNew false.
                        ContractItems = new ObservableCollection<ContractItemListDataModel>();
                        foreach (var item in response.ContractItems)
                        {
                            var newItem = new ContractItemListDataModel();
                            Mapper.Map(item, newItem);
                            ContractItems.Add(newItem);
                        }
                        AllowAdditionalMaterials = response.AllowAdditionalMaterials;
                        // AllowAdditionalMaterials is a plain auto-property, so this
                        // blank-property notification is what makes bindings see it.
                        NotifyChanged("");
                    }
                    else
                    {
                        // On failure only the error is shown, and any previously loaded
                        // ContractItems are left as they were.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                }, this);
        }

        #endregion
    }
}
