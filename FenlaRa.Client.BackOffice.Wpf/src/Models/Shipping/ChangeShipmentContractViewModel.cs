namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    #region Uses

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Threading;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
    using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;

    #endregion

    /// <summary>
    /// Model view for contract selection window to change the contract hear for a group of shipments
    /// </summary>
    public class ChangeShipmentContractViewModel : SearchViewModel
    {
        #region Properties

        /// <summary>
        /// Initializes a new instance of the ChangeShipmentContractViewModel View Model
        /// </summary>
        public ChangeShipmentContractViewModel()
            : base(AutoCompleteType.Contract, true)
        {
            ChangeShipmentContractModel = new ChangeShipmentContractModel();
            Labels = new ChangeShipmentContractLabels();

            LoadActions();
        }

        /// <summary>
        /// Initializes a new instance of the ChangeShipmentContractViewModel View Model
        /// </summary>
        /// <param name="currentContractId">the current contract to be change</param>
        /// <param name="shipmentIdCollection">collection of shipments to change the contract for</param>
        public ChangeShipmentContractViewModel(Guid currentContractId, IEnumerable<Guid> shipmentIdCollection)
            : this()
        {
            ChangeShipmentContractModel.CurrentContractId = currentContractId;
            // Copied into a list because the caller's enumerable may be lazy and is read again
            // later, both to load shipments and to save the change.
            ChangeShipmentContractModel.ShipmentIdList = shipmentIdCollection.ToList();

            //Load the data from the server in the aynchronous manner so it doesnt block the GUI
            LoadData();
        }

        /// <summary>
        /// Labels for contract selection UI control.
        /// </summary>
        public ChangeShipmentContractLabels Labels { get; set; }

        /// <summary>
        /// Model of ChangeShipmentContract
        /// </summary>
        public ChangeShipmentContractModel ChangeShipmentContractModel { get; set; }

        /// <summary>
        /// Was the user cancelled screen
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// No Contracts Found
        /// </summary>
        public bool NoContractsFound { get; set; }

        /// <summary>
        /// Was the shipment changed
        /// </summary>
        public bool Success { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Change the shipment contract
        /// </summary>
        private void ChangeShipmentContract()
        {
            // Without a selection there is no target contract; the confirmation box is never shown
            // in that case.
            if (ChangeShipmentContractModel.SelectedContractHeadTile == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PleaseSelectAContract), ApplicationStatus.Error);
                return;
            }

            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ChangeShipmentContractMessage), Helper.GetTextOptionsText(TextBindingName.YesAction), MessageBoxButtons.YesNo,
                                          MessageBoxImages.Question, m =>
                                             {
                                                 // Any answer other than Yes, including closing the
                                                 // box, leaves the shipments unchanged.
                                                 if (m.ModelMessageBox.Result != MessageBoxResults.Yes)
                                                 {
                                                     return;
                                                 }
                                                 // Reads the selection again when the user answers,
                                                 // so a change of selection while the box is open is
                                                 // what gets saved.
                                                 ChangeShipmentContract(ChangeShipmentContractModel.SelectedContractHeadTile);
                                             });

        }

        /// <summary>
        /// Change the shipment contract
        /// </summary>
        /// <param name="request">Request object</param>
        /// <returns>ChangeShipmentContractResponse</returns>
        static private ChangeShipmentContractResponse ChangeShipmentContract(ChangeShipmentContractRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.ChangeShipmentContract(request))
                    as ChangeShipmentContractResponse;

            // A null service result becomes a populated failure response, so callers can read
            // Success without a null check.
            return result ?? ServiceHelper.PopulateNullResponse<ChangeShipmentContractResponse>();
        }

        /// <summary>
        /// Change the  shipment head contract to the below contract
        /// </summary>
        /// <param name="contractHeadTile">Contract head to assign to shipment</param>
        private void ChangeShipmentContract(ContractHeadTile contractHeadTile)
        {
            AsyncWorker.Execute(() => ChangeShipmentContract(new ChangeShipmentContractRequest
                                                                 {
                                                                     ShipmentHeadIdList = ChangeShipmentContractModel.ShipmentIdList,
                                                                     ContractHeadId = contractHeadTile.Id
                                                                 }),
                response =>
                    {
                        // Camera pictures are updated only after the server accepts the change,
                        // and the dialog closes with Success set only on this path.
                        if (response.Success)
                        {
                            //Change Jpegger information
                            ChangeJpeggerImages();

                            Success = true;
                            Controller.CloseViewForModel(this);
                            return;
                        }
                        // On failure the dialog stays open so the user can pick another contract
                        // or retry.
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                    },
                this, ModelStatus.Busy
            );
        }

        /// <summary>
        /// Change Jpegger Images
        /// </summary>
        private void ChangeJpeggerImages()
        {
            // Sends one request per shipment; the contract and customer fields are the same for
            // all of them and come from the selected tile.
            foreach (ShipmentHeadInformation shipment in ChangeShipmentContractModel.ShipmentHeadList)
            {
                Jpegger.JpeggerUpdateShipmentPictures(new JpeggerUpdateShipmentPicturesRequest
                {
                    BookingNumber = shipment.BookingNumber,
                    ContainerNumber = shipment.ContainerNumber,
                    ContractName = ChangeShipmentContractModel.SelectedContractHeadTile.ContractDescription,
                    ContractNumber = ChangeShipmentContractModel.SelectedContractHeadTile.ContractNumber.ToString(CultureInfo.InvariantCulture),
                    CustomerName = Helper.GetCustomerName(ChangeShipmentContractModel.SelectedContractHeadTile.BillTo, false, false),
                    CustomerNumber = ChangeShipmentContractModel.SelectedContractHeadTile.BillTo.CustomerNumber,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerInternalIpPort,
                    Location = YardOptions.JpeggerLocationCode,
                    TicketNumber = shipment.ShipmentNumber.ToString()
                });
            }
        }

        /// <summary>
        /// Get Contract by Inventory
        /// </summary>
        /// <param name="request">GetContractByInventoryRequest</param>
        /// <returns>GetContractByInventoryResponse</returns>
        static private GetContractByInventoryResponse GetContractByInventory(GetContractByInventoryRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractByInventory(request))
                as GetContractByInventoryResponse;

            return result ?? ServiceHelper.PopulateNullResponse<GetContractByInventoryResponse>();
        }

        /// <summary>
        /// Get Contract for the inventory ids in the collection
        /// </summary>
        /// <param name="inventoryIdCollection">Inventory id collection</param>
        /// <param name="isShowAll">Is this a show all request</param>
        private GetContractByInventoryResponse GetContractByInventory(List<Guid> inventoryIdCollection, bool isShowAll)
        {
            List<string> searchTerms = new List<string>();
            // Show all ignores the search text; a blank or whitespace-only search sends no terms.
            if (!string.IsNullOrEmpty(SearchString.Trim()) && !isShowAll)
            {
                // Splits on spaces and drops single-character words, so "a 12 x" sends only "12".
                searchTerms = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList().Where(t => t.Trim().Length > 1).ToList();
            }

            var request = new GetContractByInventoryRequest
            {
                InventoryIdList = inventoryIdCollection,
                Take = 1000,
                Page = 1,
                IsShowAll = isShowAll,
                SearchTerms = searchTerms
            };

            return GetContractByInventory(request);
        }

        /// <summary>
        /// Get inventory ids from the shipment list
        /// </summary>
        /// <returns>list of inventory ids</returns>
        private List<Guid> GetInventoryIdsFromShipments()
        {
            var inventoryIdList = new List<Guid>();
            // Flattens every item of every shipment, so an inventory id used by several items or
            // shipments appears more than once.
            foreach (var inventoryIdCollection in ChangeShipmentContractModel.ShipmentHeadList.Select(shipment => shipment.ShipmentItems)
                .Select(shipmentList => shipmentList.Select(shipmentItem => shipmentItem.ContractItemInformation)))
            {
                inventoryIdList.AddRange(inventoryIdCollection.Select(c => c.InventoryId));
            }

            return inventoryIdList;
        }

        /// <summary>
        /// Get Shipments from the ShipmentIdList
        /// </summary>
        /// <param name="request">GetShipmentsByIdListRequest</param>
        /// <returns>GetShipmentsByIdListResponse</returns>
        static private GetShipmentsByIdListResponse GetShipmentsByIdList(GetShipmentsByIdListRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShipmentsByIdList(request))
                as GetShipmentsByIdListResponse;

            return result ?? ServiceHelper.PopulateNullResponse<GetShipmentsByIdListResponse>();
        }

        /// <summary>
        /// Get Shipments from the ShipmentIdList
        /// </summary>
        /// <returns>GetShipmentsByIdListResponse</returns>
        private GetShipmentsByIdListResponse GetShipmentsByIdList(List<Guid> list)
        {
            var request = new GetShipmentsByIdListRequest
            {
                ShipmentIdList = list
            };

            return GetShipmentsByIdList(request);
        }

        /// <summary>
        /// Executes searching contracts list
        /// </summary>
        internal override void TriggerSearch()
        {
            // Runs on the calling thread, unlike the initial load.
            var response = GetContractByInventory(ChangeShipmentContractModel.InventoryIdList, false);
            if (response.Success)
            {
                SetContracts(response.Collection);
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
            }
        }

        /// <summary>
        /// Executes show all to show contracts list
        /// </summary>
        internal override void ShowAll()
        {
            // Clears the search box so the text shown matches the unfiltered list.
            SearchString = string.Empty;
            var response = GetContractByInventory(ChangeShipmentContractModel.InventoryIdList, true);
            if (response.Success)
            {
                SetContracts(response.Collection);
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
            }
        }

        /// <summary>
        /// Show all without parent is not supported for this search
        /// </summary>
        internal override void ShowAllParent()
        {
            // This dialog has no parent-level search, so calling it is an error.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Load Action buttons
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ChangeContract), action: (a, o) => ChangeShipmentContract(), icon: "CODE.Framework-Icon-Switch"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), action: (a, o) => Controller.CloseViewForModel(this), icon: "CODE.Framework-Icon-ClosePane")); 
        }
       
        /// <summary>
        /// Load Data needed from the server
        /// </summary>
        private void LoadData()
        {
            List<AsyncProcessInformation> asyncProcessInformationCollection = new List<AsyncProcessInformation>
                                                                          {
                                                                              new AsyncProcessInformation(GetShipments, HandleGetShipments)
                                                                          };
            AsyncProcessor ap = new AsyncProcessor(this, asyncProcessInformationCollection);
            // Inventory ids exist only once the shipments have loaded, so both the inventory step
            // and the first contract list wait for the load to finish.
            ap.OnProcessComplete += (sender, args) =>
            {
                GetInventory();
                ShowAll();
            };
            
            ap.Process();
        }

        /// <summary>
        /// Get contract associated with the inventory
        /// </summary>
        private void GetInventory()
        {
            List<Guid> inventoryIdList = GetInventoryIdsFromShipments();
            // An empty result keeps the list the model already holds rather than replacing it.
            if (inventoryIdList != null && inventoryIdList.Any())
            {
                SetInventoryIds(inventoryIdList);
               
            }
        }

        /// <summary>
        /// Get Shipments from the ShipmentIdList
        /// </summary>
        /// <returns>GetShipmentsByIdListResponse</returns>
        private BaseResponse GetShipments()
        {
            return GetShipmentsByIdList(ChangeShipmentContractModel.ShipmentIdList);
        }

        /// <summary>
        /// Set the Contract in the model
        /// </summary>
        /// <param name="contractHeadCollection">collection of contracts</param>
        private void SetContracts(IEnumerable<ContractHeadInformation> contractHeadCollection)
        {
            // A null collection keeps the list already shown.
            if (contractHeadCollection != null)
            {
                ChangeShipmentContractModel.ContractHeadCollection = contractHeadCollection.ConvertToObservableType<ContractHeadInformation, ContractHeadTile>();
                // Removes the shipments' current contract after conversion, because the server
                // result may include it.
                ChangeShipmentContractModel.ContractHeadCollection.RemoveAll(c => c.Id == ChangeShipmentContractModel.CurrentContractId);
            }
        }

        /// <summary>
        /// Set the inventory ids from the shipment
        /// </summary>
        /// <param name="inventoryIds">Inventory Ids</param>
        private void SetInventoryIds(List<Guid> inventoryIds)
        {
            if (inventoryIds != null)
            {
                ChangeShipmentContractModel.InventoryIdList = inventoryIds;
            }
        }

        /// <summary>
        /// Handles the GetShipmemts response
        /// </summary>
        /// <param name="baseResponse">response</param>
        private void HandleGetShipments(BaseResponse baseResponse)
        {
            var response = baseResponse as GetShipmentsByIdListResponse;
            // Any other response type is ignored, leaving ShipmentHeadList empty and the later
            // camera update with nothing to do.
            if (response == null)
            {
                return;
            }
            ChangeShipmentContractModel.ShipmentHeadList = response.ShipmentHeadInformationList;

        }

       
        #endregion
    }
}
