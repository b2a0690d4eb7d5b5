/*
 * View model for editing the items of one shipment. Construction starts two asynchronous service
 * loads, one for the shipment and one for its contract's items. Only after both handlers have run
 * does it keep the contract items for the shipment's yard, rebuild the actions, and give each
 * shipment item its contract item's conversion weight and, unless the status is 2, its price.
 * Items are added from contract items that have no active shipment item, after fetching the
 * inventory record, and are removed by marking them Inactive. Save and Close sends all items in
 * one background request, and closing the view clears the service session.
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
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ShipmentDetailsListViewModel : IdentifiableViewModel, IViewModelExtended
    {
        private readonly Guid _shipmentHeadId;
        private readonly Guid _contractHeadId;
        private bool _isClosed;
        private ObservableCollection<ShipmentItemDataModel> _shipmentItems;
        private int _shipmentStatus;
        private DateTime? _dateDelivered;
        private DateTime? _timeDelivered;
        private DateTime? _dayDelivered;
        /// <summary>
        /// Counts how many of the two load handlers have finished. LoadComplete acts only when it
        /// reaches 2. A handler that gets no response of its type returns before incrementing, so
        /// the post-load step then never runs.
        /// </summary>
        private int _loadCounter;
        private GetContractItemCollectionResponse _contractItemResponse;

        /// <summary>
        /// Each instance gets its own session model id. The two loads started here finish later. So
        /// the LoadActions call right after them sees an empty contract item collection, and the
        /// Add New action cannot appear until LoadComplete rebuilds the actions.
        /// </summary>
        public ShipmentDetailsListViewModel(Guid shipmentHeadId, Guid contractHeadId)
        {
            CurrentSession = new CurrentSession { ModelId = Guid.NewGuid() };
            _shipmentHeadId = shipmentHeadId;
            _contractHeadId = contractHeadId;
            Labels = new ShipmentDetailsListLabels();
            ContractItemCollection = new List<ContractItemModel>();
            ShipmentItems = new ObservableCollection<ShipmentItemDataModel>();
            LoadData();
            LoadActions();
            // On close, a SaveShipmentRequest carries the processed session to
            // PostServiceClearSession together with the model and session ids. No shipment data is
            // put into it.
            Closed += (sender, args) =>
            {
                var request = new SaveShipmentRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession,CurrentSession.ItemIds,this);
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            };

        }


        public bool BillNow { get; set; }
        public Guid BillToId { get; set; }
        public string BookingNumber { get; set; }
        public Guid? CarrierId { get; set; }

        public List<ContractItemModel> ContractItemCollection { get; set; }

        public Guid ContractHeadId { get; set; }
        public Guid CreatedByUserId { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Joins the date part of DayDelivered with the time of day from TimeDelivered, to whole
        /// seconds. For example, a chosen day plus a TimeDelivered of 14:30:05.250 gives that day
        /// at 14:30:05. The result is null if either part is null. It has no setter, so it changes
        /// only through those two properties.
        /// </summary>
        public DateTime? DateDelivered
        {
            get
            {
                if (DayDelivered == null || TimeDelivered == null)
                {
                    return null;
                }
                var day = DayDelivered.Value;
                var time = TimeDelivered.Value.TimeOfDay;
                return new DateTime(day.Year, day.Month, day.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        public DateTime? DateShipped { get; set; }

        public string DateShippedDisplay
        {
            get
            {
                return DateShipped != null ? DateShipped.Value.ToShortDateString() : "";
            }
        }

        /// <summary>
        /// Setting a day while no time is set fills TimeDelivered with the current clock time on
        /// that day. The computed DateDelivered then has a value at once. Both names are raised
        /// because DateDelivered depends on this value.
        /// </summary>
        public DateTime? DayDelivered
        {
            get { return _dayDelivered; }
            set
            {
                _dayDelivered = value;
                if (_dayDelivered != null)
                {
                    var now = DateTime.Now;
                    if (TimeDelivered == null)
                    {
                        var day = _dayDelivered.Value;
                        TimeDelivered = new DateTime(day.Year, day.Month, day.Day, now.TimeOfDay.Hours, now.TimeOfDay.Minutes, now.TimeOfDay.Seconds);
                    }
                }
                NotifyChanged("DayDelivered");
                NotifyChanged("DateDelivered");
            }
        }

        public string DeliveryVehicleIdNumber { get; set; }
        public string Description { get; set; }
        public string DriverName { get; set; }

        public Guid? FreightOnBoardUdlvId { get; set; }

        public Guid? FreightTermsUdlvId { get; set; }


        public Guid Id { get; set; }
        public string InternalShipmentNumber { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public string InvoiceDateObjectDisplay
        {
            get { return InvoiceDate != null ? InvoiceDate.Value.ToShortDateString() : ""; }
        }

        public Guid? InvoiceHeadId { get; set; }

        public long? InvoiceNumber { get; set; }

        public bool IsCancel { get; set; }

        public bool IsClosed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                NotifyChanged("IsClosed");
            }
        }

        public ShipmentDetailsListLabels Labels { get; set; }

        public DateTime? ManifestDate { get; set; }
        public decimal MillNetWeight { get; set; }
        public string MillTicket { get; set; }
        public string OrderNumber { get; set; }

        public DateTime? PackListDate { get; set; }

        public string PackListDateObjectDisplay
        {
            get { return PackListDate != null ? PackListDate.Value.ToShortDateString() : ""; }
        }

        public Guid? PackListHeadId { get; set; }

        public long? PackListNumber { get; set; }

        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleNetWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public string SealNumber { get; set; }
        public Guid ShipFromId { get; set; }
        public decimal ShipmentGrossWeight { get; set; }

        public ObservableCollection<ShipmentItemDataModel> ShipmentItems
        {
            get { return _shipmentItems; }
            set
            {
                _shipmentItems = value;
                NotifyChanged("ShipmentItems");
            }
        }

        public decimal ShipmentNetWeight { get; set; }
        public long ShipmentNumber { get; set; }

        /// <summary>
        /// Status 0 marks the shipment closed through IsClosed. This setter raises no change notice
        /// for ShipmentStatus itself. LoadComplete treats status 2 separately and keeps saved item
        /// prices for it.
        /// </summary>
        public int ShipmentStatus
        {
            get { return _shipmentStatus; }
            set
            {
                _shipmentStatus = value;
                IsClosed = _shipmentStatus == 0;
            }
        }

        public decimal ShipmentTareWeight { get; set; }

        public ContractShipmentType ShipmentType { get; set; }

        public Guid ShipToId { get; set; }

        public Guid? ShipViaUdlvId { get; set; }

        /// <summary>
        /// Raises DateDelivered as well, since that value is built from this one.
        /// </summary>
        public DateTime? TimeDelivered
        {
            get { return _timeDelivered; }
            set
            {
                _timeDelivered = value;
                NotifyChanged("TimeDelivered");
                NotifyChanged("DateDelivered");
            }
        }

        public decimal TotalExtendedAmount { get; set; }
        public string UnitOfMeasure { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        public Guid YardId { get; set; }



        /// <summary>
        /// Uses the contract id given to the constructor, not the ContractHeadId property, which
        /// may be assigned separately.
        /// </summary>
        public BaseResponse GetContractItemCollection()
        {
            return GetContractItemCollection(new GetContractItemCollectionRequest { ContractHeadId = _contractHeadId });
        }

        /// <summary>
        /// The session is processed against the shipment id before the service call.
        /// </summary>
        public BaseResponse GetShipment()
        {
            var request = new GetShipmentRequest { Id = _shipmentHeadId };
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, _shipmentHeadId, this);
            return GetShipment(request);
        }
        /// <summary>
        /// Like the three wrappers below it, this casts the service result to the expected response
        /// type. When the call yields null or another type, it substitutes the response from
        /// PopulateNullResponse, so callers get an object of the right type.
        /// </summary>
        private static GetContractItemCollectionResponse GetContractItemCollection(GetContractItemCollectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractItemCollection(request)) as GetContractItemCollectionResponse ?? ServiceHelper.PopulateNullResponse<GetContractItemCollectionResponse>();
            return response;
        }

        private static GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryItem(request)) as GetInventoryItemResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryItemResponse>();
            return response;
        }

        private static GetShipmentResponse GetShipment(GetShipmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShipment(request)) as GetShipmentResponse ?? ServiceHelper.PopulateNullResponse<GetShipmentResponse>();
            return response;
        }

        private static SaveShipmentItemsResponse SaveShipmentItems(SaveShipmentItemsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveShipmentItems(request)) as SaveShipmentItemsResponse ?? ServiceHelper.PopulateNullResponse<SaveShipmentItemsResponse>();
            return response;
        }
        /// <summary>
        /// Offers only contract items that have no Active shipment item yet. An item marked
        /// Inactive therefore makes its contract item available again.
        /// </summary>
        private void AddShipmentItem()
        {
            var selectionItems = new List<ITile>();
            foreach (var item in ContractItemCollection)
            {
                // The loop variable is copied before the lambda below captures it.
                var item1 = item;
                if (ShipmentItems.Any(si => si.ContractItemId == item1.Id && si.ShipmentItemStatus == ShipmentItemStatus.Active))
                    continue;
                selectionItems.Add(item);
            }
            // With no candidates nothing happens. With exactly one, it is added without asking.
            // With more, the shared SelectItem view is opened, and the choice is added when that
            // view closes.
            switch (selectionItems.Count())
            {
                case 0:
                    return;
                case 1:
                    AddShipmentItem(selectionItems.FirstOrDefault() as ContractItemModel);
                    return;
                default:
                    var sinks = new ViewResultEventSinks();
                    sinks.ViewClosed += (o, args) =>
                    {
                        var model = args.ViewResult.Model as SelectItemViewModel;
                        // A cancelled dialog, a missing selection, or a selection that is not a
                        // ContractItemModel adds nothing.
                        if (model == null || model.IsCancel || model.SelectedItem == null) return;
                        var selectedItem = model.SelectedItem as ContractItemModel;
                        if (selectedItem == null) return;
                        AddShipmentItem(selectedItem); 
                    };
                    Controller.Action("Shared","SelectItem",new {SelectionItems = selectionItems},sinks);
                    return;
            }
        }
        /// <summary>
        /// Fetches the contract item's inventory record asynchronously. The shipment item is built
        /// only in HandleGetInventoryItem, after that response arrives.
        /// </summary>
        private void AddShipmentItem(ContractItemModel contractItem)
        {
            if (contractItem == null) return;
            var commands = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(() => GetInventoryItem(contractItem.InventoryId), res => HandleGetInventoryItem(res, contractItem))
            };
            var processor = new AsyncProcessor(this,commands);
            processor.Process();
        }
        /// <summary>
        /// A new item starts with zero price, zero extended amount and zero default mill net
        /// weight, and 100 recovery. It is flagged as added manually and takes the average cost
        /// from the inventory record.
        /// </summary>
        private void AddShipmentItem(ContractItemModel contractItem,InventoryInformation inventoryItem)
        {
            if (contractItem == null || inventoryItem == null) return;
            var item = new ShipmentItemDataModel
            {
                Id = Guid.NewGuid(),
                ContractItemId = contractItem.Id,
                DateCreated = DateTime.Now,
                DefaultMillNetWeight = 0.0m,
                Description = contractItem.Description,
                InventoryCode = contractItem.InventoryCode,
                ShipmentItemStatus = ShipmentItemStatus.Active,
                InventoryId = contractItem.InventoryId,
                Price = 0.0m,
                ExtendedAmount = 0.0m,
                ShipmentHeadId = _shipmentHeadId,
                RecoveryPercentage = 100,
                Material = contractItem.InventoryCode,
                InventoryAverageCost = inventoryItem.AverageCost,
                WasAddedManually = true
            };
            // The unit of measure comes from the cached entry for ConversionWeight.Actual, not
            // from the contract item.
            var unitOfMeasure = CacheUnitOfMeasureRepository.Instance.Get(ConversionWeight.Actual);
            item.UnitOfMeasure = unitOfMeasure.Code;
            item.UnitOfMeasureId = unitOfMeasure.Id;
            // Subscribing to Alert lets the item's remove request reach OnShipmentItemAlert.
            item.Alert += OnShipmentItemAlert;
            ShipmentItems.Add(item);
        }

        private BaseResponse GetInventoryItem(Guid inventoryId)
        {
            // This lookup asks the service to skip session validation and sends no session.
            var request = new GetInventoryItemRequest { Id = inventoryId, SkipSessionValidation = true };
            return GetInventoryItem(request);
        }

        private void HandleGetContractItemCollection(BaseResponse baseResponse)
        {
            var response = baseResponse as GetContractItemCollectionResponse;
            if (response == null)
            {
                return;
            }
            // The response is kept until the shipment has been mapped, because YardId comes from
            // the shipment load.
            _contractItemResponse = response;
            _loadCounter++;
            LoadComplete();
        }

        /// <summary>
        /// Only the contract items whose YardId matches the shipment's YardId are kept. That value
        /// is set when the shipment is mapped, which is why this step waits for both loads.
        /// </summary>
        private void LoadComplete()
        {
            if (_loadCounter != 2) return; // Load both the Shipment and ContractItemCollection before setting the Conversion Weight
            // Only contract items for this shipment's yard are kept.
            foreach (var contractItemResponse in _contractItemResponse.InformationCollection.Where(i => i.YardId == YardId))
            {
                var item = contractItemResponse.ConvertToType<ContractItemInformation, ContractItemModel>();
                ContractItemCollection.Add(item);
            }
            // The actions are rebuilt now that contract items are known, so Add New can appear.
            LoadActions();
            foreach (var item in ShipmentItems)
            {
                // Every loaded shipment item must match one of the yard-filtered contract items by
                // ContractItemId. First throws when no item matches.
                item.ContractHeadConversionWeight = UnitOfMeasureHelper.GetConversionWeightEnum(ContractItemCollection.First(x => x.Id == item.ContractItemId).UnitOfMeasure);
                // Except at status 2, each loaded item's price is replaced with the current
                // contract item price.
                if (ShipmentStatus != 2)
                    item.Price = ContractItemCollection.First(x => x.Id == item.ContractItemId).Price;
            }
        }

        /// <summary>
        /// Without an inventory response of the expected type, no shipment item is added.
        /// </summary>
        private void HandleGetInventoryItem(BaseResponse baseResponse, ContractItemModel contractItem)
        {
            var response = baseResponse as GetInventoryItemResponse;
            if (response == null)
            {
                return;
            }
            AddShipmentItem(contractItem, response.InventoryItem);
        }

        /// <summary>
        /// Mapping fills this model's properties from the shipment. YardId, read later by
        /// LoadComplete, is among them.
        /// </summary>
        private void HandleGetShipmentResponse(BaseResponse baseResponse)
        {
            var response = baseResponse as GetShipmentResponse;
            if (response == null)
            {
                return;
            }
            Mapper.Map(response.Shipment, this);
            // DateDelivered has no setter, so the delivered value is split into its day and time.
            // DayDelivered is set first. If it fills TimeDelivered with the current time, the next
            // line overwrites that with the stored time.
            if (response.Shipment.DateDelivered != null)
            {
                var dateDelivered = response.Shipment.DateDelivered.Value;
                DayDelivered = dateDelivered;
                TimeDelivered = dateDelivered;
            }
            // The collection is rebuilt rather than replaced, so bindings keep the same
            // ObservableCollection. Each item is subscribed to Alert.
            ShipmentItems.Clear();
            foreach (var shipmentItemInformation in response.Shipment.ShipmentItems)
            {
                var item = new ShipmentItemDataModel();
                Mapper.Map(shipmentItemInformation, item);
                item.Alert += OnShipmentItemAlert;
                ShipmentItems.Add(item);
            }
            NotifyChanged("");
            _loadCounter++;
            LoadComplete();
        }

        /// <summary>
        /// Clears and rebuilds the action list. Add New appears only when there are more contract
        /// items than shipment items. Inactive shipment items count toward that total. The pictures
        /// action depends on a computer setting. Save and Close and Undo are always added.
        /// </summary>
        private void LoadActions()
        {
            Actions.Clear();
            if (ContractItemCollection.Count() > ShipmentItems.Count())
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, (action, o) => AddShipmentItem()));
            }
            if(ComputerSettings.AllowSellPictureAccess)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewPix), false, (action, o) => ViewPix(), brushResourceKey: "CODE.Framework-Icon-Pictures"));
            }
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SaveAndClose), false, (action, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Undo), false, (action, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-Undo"));
        }

        /// <summary>
        /// Both requests are handed to one AsyncProcessor. Each handler increments the load
        /// counter, so their completion order does not matter.
        /// </summary>
        private void LoadData()
        {
            var commands = new List<AsyncProcessInformation>
            {
                new AsyncProcessInformation(GetShipment, HandleGetShipmentResponse),
                new AsyncProcessInformation(GetContractItemCollection, HandleGetContractItemCollection)
            };
            var processor = new AsyncProcessor(this, commands);
            processor.Process();
        }

        /// <summary>
        /// Only RemoveItem alerts are handled; other alert types are ignored.
        /// </summary>
        private void OnShipmentItemAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.RemoveItem:
                    RemoveShipmentItemRequest(e.RefObj as ShipmentItemDataModel);
                    break;
            }
        }

        /// <summary>
        /// The item stays in ShipmentItems with Inactive status. Save still sends it, and
        /// AddShipmentItem then offers its contract item again.
        /// </summary>
        private void RemoveShipmentItemRequest(ShipmentItemDataModel shipmentItem)
        {
            // Only an explicit Yes marks the item Inactive. No and Cancel keep the item.
            MessageBoxHelper.ShowQuestion("Are you sure you want to remove this shipment item?", "Confirmation", MessageBoxButtons.YesNoCancel, 
                result =>
                {
                    var model = result.Model as MessageBoxViewModel;
                    if (model == null || model.Result != MessageBoxResults.Yes) return;
                    shipmentItem.ShipmentItemStatus = ShipmentItemStatus.Inactive;
                }
                );
        }

        /// <summary>
        /// Builds and sends the request in the background under ModelStatus.Saving. Every item in
        /// ShipmentItems is mapped and sent, Inactive ones included, along with the mill ticket and
        /// the combined delivery date and time.
        /// </summary>
        private void Save()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new SaveShipmentItemsRequest { ShipmentId = Id };
                // The session is processed against the shipment Id mapped from the load, not the
                // constructor's shipment id.
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this);
                foreach (var shipmentItem in ShipmentItems)
                {
                    var shipmentItemInformation = new ShipmentItemInformation();
                    Mapper.Map(shipmentItem, shipmentItemInformation);
                    request.ShipmentItems.Add(shipmentItemInformation);
                }
                request.MillTicket = MillTicket;
                request.DateDelivered = DateDelivered;
                var response = SaveShipmentItems(request);
                return response;
            }, response =>
            {
                if (response.Success)
                {
                    Controller.CloseViewForModel(this);     // When done, go back to previous view (list)
                }
                else
                {
                    // A failure flagged to suppress its message leaves the view open without
                    // showing anything.
                    if (response.SuppressMessage) return;
                    var msg = response.FailureInformation;
                    MessageBoxHelper.ShowError(msg, "");
                }
            }, this, ModelStatus.Saving);
        }
        /// <summary>
        /// Looks up pictures by shipment number and yard. Any exception from the lookup is caught
        /// and shown as a notification, so the view stays usable.
        /// </summary>
        private void ViewPix()
        {
            try
            {  
                Jpegger.ViewPictureByShipmentNumber(ShipmentNumber, YardId);
            }
            catch (Exception)
            {
                Controller.Notification("View Pix unavailable.");
            }
        }
    }
}
