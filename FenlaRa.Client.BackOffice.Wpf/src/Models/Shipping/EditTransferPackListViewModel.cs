/*
 * Edits the pack list attached to a sent transfer. It loads a saved list or starts a new one, and
 * fetches candidate and on-list packs from the back office service. Packs are added by selection,
 * by tag number or from a newly created pack. The transfer and its list are saved together.
 * Service results are mapped into AvailablePacks and ExistingPacks; Items holds the pack list rows
 * and ItemInfoCollection the per-item summary. Most changes end in RefreshPackList, which
 * refilters packs, rebuilds the summary and recomputes totals. Saving runs UpdateItems before
 * UpdateTransferItemsForSave, which reads the list UpdateItems builds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Each row in Items is a TransferPackListItemModel that ties one pack to a transfer sent item
    /// through TransferSentItemId. Available packs are matched to the selected item by inventory
    /// id, and on-list packs by that row link.
    /// </summary>
    public sealed class EditTransferPackListViewModel : EditPackListViewModelBase<TransferPackListItemModel>
    {
        /// <summary>
        /// Backs ItemInfoCollection. For standard shipments this is the very instance of
        /// Transfer.Items; otherwise it is the _summaryItems collection that GroupItems maintains.
        /// </summary>
        private ObservableCollection<TransferSentItemDataModel> _itemInfoCollection;

        /// <summary>
        /// Assigned only through the SelectedItemInfo setter, which stores the matching
        /// ItemInfoCollection row rather than the object the caller passed in.
        /// </summary>
        private TransferSentItemDataModel _selectedTransferItem;
        /// <summary>
        /// Kept between summary rebuilds so GroupItems can update rows in place for non-standard
        /// shipments. For standard shipments it simply receives Transfer.Items.
        /// </summary>
        private ObservableCollection<TransferSentItemDataModel> _summaryItems;

        private string _tagNumber;
        private decimal _totalTransferWeight;

        /// <summary>
        /// Working copy of the transfer items, built by UpdateItems during a save and then
        /// installed as Transfer.Items by UpdateTransferItemsForSave. It stays null until the first
        /// save.
        /// </summary>
        private List<TransferSentItemDataModel> _transferItems;

        /// <summary>
        /// Order matters: Transfer must be set before UpdateTransferItemSummary, because GroupItems
        /// reads Transfer.ShipmentType and Transfer.Items. LoadDefaults, reached through
        /// LoadPackList with an empty id, takes the list's Id from Transfer.
        /// </summary>
        public EditTransferPackListViewModel(Guid id, TransferSentHeadDataModel transfer, CurrentSession currentSession)
            : base(true)
        {
            CurrentSession = currentSession;
            Transfer = transfer;
            // Builds the first summary before any packs are loaded. Pack-derived figures are
            // refreshed later, when a load completes and calls RefreshPackList.
            UpdateTransferItemSummary();
            InitializeProperties();
            // An empty id starts a new list through LoadDefaults. Any other id fetches the saved
            // list asynchronously, so its rows arrive after the constructor has returned.
            LoadPackList(id);
            InitializeComponents();
            IsTransfer = true;
        }

        public bool AddPackEnabled
        {
            // Adding packs is allowed only when the transfer belongs to the yard configured in
            // YardOptions and the details tab is active. This class raises no change notification
            // for this property itself.
            get { return Transfer.YardId == YardOptions.YardId && DetailsTabSelected; }
        }

        public override string AllWeightsInDisplay
        {
            get
            {
                // The bales-totals label followed by the transfer's unit of measure code.
                return
                    $"{Helper.GetTextOptionsText(TextBindingName.BalesTotals)} {Transfer.UnitOfMeasure}";
            }
        }

        public string AverageCostDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Avg); }
        }

        public string CostDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Cost); }
        }

        public string ExistingPackTotalGrossDisplay
        {
            get
            {
                // The "0.00" format settles the displayed precision after the 4-place rounding.
                // For example, 12.3456 stays 12.3456 after Math.Round and is shown as "12.35".
                return $"{Math.Round(ExistingTotalGrossWeight, 4):0.00}";
            }
        }

        public string ExistingPackTotalNetDisplay
        {
            get { return $"{Math.Round(ExistingTotalNetWeight, 4):0.00}"; }
        }

        public string ExistingPackTotalTareDisplay
        {
            get { return $"{Math.Round(ExistingTotalTareWeight, 4):0.00}"; }
        }

        public Visibility HeaderVisibility { get; set; }

        public ObservableCollection<TransferSentItemDataModel> ItemInfoCollection
        {
            get { return _itemInfoCollection; }
            set
            {
                _itemInfoCollection = value;
                // Raises a change only for ItemInfoCollection; the selection is reset separately
                // by UpdateTransferItemSummary.
                NotifyChanged("ItemInfoCollection");
            }
        }

        public string ItemsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ItemsTotal); }
        }

        public string ListTotalTransferWeightDisplay
        {
            get { return $"{Math.Round(TotalTransferWeight, 4):0.00}"; }
        }

        public List<PackDataViewModel> OpenedPacks { get; set; }

        /// <summary>
        /// True only when the list has at least one row and this computer is set to print packing
        /// lists. NewPackClosed raises the change after adding a row.
        /// </summary>
        public bool PackListPrintEnabled => Items.Any() && ComputerSettings.PackingListIsPrint;

        /// <summary>
        /// Printing a tag needs a selected pack and the inventory tag print setting;
        /// SelectedPackChanged raises the change.
        /// </summary>
        public bool PackPrintEnabled => SelectedPack != null && Classes.ComputerSettings.InventoryTagIsPrint;


        public TransferSentItemDataModel SelectedItemInfo
        {
            get { return _selectedTransferItem; }
            set
            {
                // A null assignment is ignored, so the previous selection stays in place rather
                // than being cleared.
                if (value == null) return;
                // Looks up the row by InventoryId, so an item taken from Transfer.Items (as
                // SelectedPackChanged passes) selects the summary row for the same material.
                _selectedTransferItem = ItemInfoCollection.FirstOrDefault(i => i.InventoryId == value.InventoryId);
                // When no summary row has that inventory, the field becomes null without
                // refiltering or notifying.
                if (_selectedTransferItem == null) return;
                FilterPacksByTransferItem();
                NotifyChanged("SelectedItemInfo");
            }
        }

        public string TagNumber
        {
            get { return _tagNumber; }
            set
            {
                _tagNumber = value;
                NotifyChanged("TagNumber");
            }
        }

        public decimal TotalTransferWeight
        {
            get { return _totalTransferWeight; }
            // Notifies only ListTotalTransferWeightDisplay, the formatted value bound in the view,
            // not TotalTransferWeight itself.
            set
            {
                _totalTransferWeight = value;
                NotifyChanged("ListTotalTransferWeightDisplay");
            }
        }

        public TransferSentHeadDataModel Transfer { get; set; }

        public string TransferDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Transfer); }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Units); }
        }

        /// <summary>
        /// Uses the same test that ViewPictures applies before showing selected pictures. In pack
        /// view a single selected pack is needed; in material view at least one selection in either
        /// list.
        /// </summary>
        public bool ViewPixEnabled =>
            !MaterialViewEnabled && SelectedPack != null ||
            MaterialViewEnabled && (SelectedAvailablePackCollection.Any() || SelectedExistingPackCollection.Any());


        /// <summary>
        /// Lets callers refresh the remove and picture commands after the selection collections
        /// change, because those changes do not pass through this class's setters.
        /// </summary>
        public void NotifyCollectionActions()
        {
            NotifyChanged("RemoveButtonEnabled");
            NotifyChanged("ViewPixEnabled");
        }

        /// <summary>
        /// Rebuilds the summary and reselects a row. With no id the first row is chosen. With an id
        /// the row carrying that Id is chosen, and if it is gone the lookup yields null, which the
        /// setter ignores.
        /// </summary>
        public void UpdateTransferItemSummary(Guid? itemId = null)
        {
            // Passing the current _summaryItems lets GroupItems update existing rows in place
            // instead of building a new set.
            _summaryItems = GroupItems(_summaryItems);
            ItemInfoCollection = _summaryItems;
            SelectedItemInfo = itemId == null
                ? ItemInfoCollection.FirstOrDefault()
                : ItemInfoCollection.FirstOrDefault(i => itemId != null && i.Id == itemId);
        }

        /// <summary>
        /// Only applies in material view. It puts every filtered available pack for the selected
        /// transfer item onto the list, using that item's id, inventory and unit for each new row.
        /// </summary>
        protected override void AddAllToPackList()
        {
            if (!MaterialViewEnabled) return;
            var packsAdded = new List<PackDataViewModel>();

            // Packs are only collected in this loop. UpdatePackListAdd removes them from
            // FilteredAvailablePacks afterwards, and removing them here would change the
            // collection while it is being enumerated.
            foreach (var pack in FilteredAvailablePacks)
            {
                Items.Add(
                    new TransferPackListItemModel
                    {
                        Id = Guid.NewGuid(),
                        TransferSentItemId = SelectedItemInfo.Id,
                        InventoryId = SelectedItemInfo.InventoryId,
                        TransferPackListHeadId = Id,
                        PackId = pack.Id,
                        UnitOfMeasure = SelectedItemInfo.UnitOfMeasure,
                        UnitOfMeasureId = SelectedItemInfo.UnitOfMeasureId,
                        PackInfo = pack.ConvertToType<PackDataViewModel, PackListPackModel>()
                    }
                    );
                SetPackAlert(pack);
                packsAdded.Add(pack);
                pack.IsOnPackList = true;
            }
            // Moves all collected packs in one batch, so RefreshPackList runs once rather than
            // once per pack.
            UpdatePackListAdd(packsAdded);
            SelectedAvailablePackCollection.Clear();
        }

        /// <summary>
        /// Two modes. In material view the selected available packs are attached to the selected
        /// transfer item. In pack view the single SelectedPack is attached to the first transfer
        /// item with the same inventory.
        /// </summary>
        protected override void AddToPackList()
        {
            if (MaterialViewEnabled)
            {
                // With nothing selected in material view there is nothing to add, and no
                // notification is raised.
                if (!SelectedAvailablePackCollection.Any()) return;
                var packsAdded = new List<PackDataViewModel>();
                foreach (var pack in SelectedAvailablePackCollection)
                {
                    Items.Add(
                        new TransferPackListItemModel
                        {
                            Id = Guid.NewGuid(),
                            TransferSentItemId = SelectedItemInfo.Id,
                            InventoryId = SelectedItemInfo.InventoryId,
                            TransferPackListHeadId = Id,
                            PackId = pack.Id,
                            UnitOfMeasure = SelectedItemInfo.UnitOfMeasure,
                            UnitOfMeasureId = SelectedItemInfo.UnitOfMeasureId,
                            PackInfo = pack.ConvertToType<PackDataViewModel, PackListPackModel>()
                        }
                    );
                    SetPackAlert(pack);
                    packsAdded.Add(pack);
                    pack.IsOnPackList = true;
                }
                UpdatePackListAdd(packsAdded);
                SelectedAvailablePackCollection.Clear();
                // The existing-pack selection list changes indirectly when packs move, so bindings
                // on it are told to re-read.
                NotifyChanged("SelectedExistingPackCollection");
            }
            else
            {
                // Pack view needs a selected pack. A pack whose material has no transfer item is
                // not added at all; LoadPackByTagNumber and NewPackClosed handle that case by
                // offering to add the material first.
                if (SelectedPack == null) return;
                var transferItems = ItemInfoCollection.Where(item => item.InventoryId == SelectedPack.InventoryId).ToList();
                if (!transferItems.Any()) return;
                // Unlike material view, the row takes its unit of measure from the pack itself
                // rather than from the transfer item.
                var newListItem = new TransferPackListItemModel
                {
                    Id = Guid.NewGuid(),
                    TransferSentItemId = transferItems.First().Id,
                    InventoryId = transferItems.First().InventoryId,
                    TransferPackListHeadId = Id,
                    PackId = SelectedPack.Id,
                    UnitOfMeasure = SelectedPack.UnitOfMeasure,
                    UnitOfMeasureId = SelectedPack.UnitOfMeasureId,
                    PackInfo = SelectedPack.ConvertToType<PackDataViewModel, PackListPackModel>()
                };
                Items.Add(newListItem);
                SetPackAlert(SelectedPack);
                // UpdatePackListAdd ends in RefreshPackList, which also clears SelectedPack, so
                // the new row is created before this call.
                UpdatePackListAdd(new List<PackDataViewModel> { SelectedPack });
                SelectedPack = null;
            }

            // Summary rows count on-list packs, so the summary binding is refreshed after either
            // mode.
            NotifyChanged("ItemInfoCollection");
        }

        /// <summary>
        /// A null result, or one of another type, is swapped for the response built by
        /// ServiceHelper.PopulateNullResponse, and callers then read Success from it.
        /// </summary>
        private static GetPacksByTransferSentItemsResponse GetPacksByTransferSentItems(GetPacksByTransferSentItemsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByTransferSentItems(request)) as GetPacksByTransferSentItemsResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPacksByTransferSentItemsResponse>();
            return response;
        }

        /// <summary>
        /// Reloads packs for the current transfer items and merges them into the collections.
        /// onComplete runs only when the call succeeds; on failure an error is shown unless the
        /// response asks to suppress it.
        /// </summary>
        protected override void LoadPackingListPacksAsync(Guid? packToAdd = null, Action onComplete = null) { 
            AsyncWorker.Execute(() =>
            {
                // The request is built inside the worker delegate, so it reads ItemInfoCollection
                // ids and the session at the time the worker runs.
                var request = new GetPacksByTransferSentItemsRequest
                {
                    TransferSentItemIds = ItemInfoCollection.Select(item => item.Id).ToList(),
                    TransferPackListId = Id,
                    CurrentSession =
                        Classes.Helpers.SessionHelper.ProcessSession(CurrentSession, null, this)
                };
                return GetPacksByTransferSentItems(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetPackingListPacks(packToAdd, response);
                    // Runs after SetPackingListPacks, so a follow-up action sees the rebuilt
                    // AvailablePacks and can select a pack from it.
                    onComplete?.Invoke();
                }
                else if (!response.SuppressMessage)
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Merges a response into the existing collections without clearing them. Any pack id
        /// already present in either collection is skipped, so repeated loads do not duplicate
        /// packs.
        /// </summary>
        private void SetPackingListPacks(Guid? packToAdd, GetPacksByTransferSentItemsResponse response)
        {
            // Copies any session state returned by the service back into CurrentSession before the
            // packs are processed.
            Classes.Helpers.SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);

            // Newest packs come first, so they are added to AvailablePacks ahead of older ones.
            foreach (var pack in response.AvailablePacks.OrderByDescending(p => p.DateCreated))
            {
                if (!AvailablePacks.Any(p => p.Id == pack.Id) && !ExistingPacks.Any(p => p.Id == pack.Id))
                {
                    var existingPack = new PackDataViewModel();
                    Mapper.Map(pack, existingPack);
                    existingPack.IsOnPackList = false;
                    // An unapproved pack gets the in-session brush, the state LoadPackByTagNumber
                    // reports as being held in another user's session.
                    existingPack.BackgroundBrushColor = existingPack.Approved
                        ? AddPacksColor
                        : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                    SetPackAlert(existingPack);

                    // A pack goes on the list if it is the pack just created or scanned
                    // (packToAdd), or if a row in Items already refers to it; otherwise it stays
                    // available.
                    var existingIds = Items.Select(x => x.PackId).ToList();
                    if (packToAdd != null && pack.Id == packToAdd.Value ||
                        existingIds.Contains(pack.Id))
                    {
                        ExistingPacks.Add(existingPack);
                        existingPack.BackgroundBrushColor = existingPack.Approved
                            ? RemovePacksColor
                            : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                        existingPack.IsOnPackList = true;
                        SetPackAlert(existingPack);
                    }
                    else
                        AvailablePacks.Add(existingPack);
                }
            }

            // Packs the service reports as already on this list are added as on-list packs with
            // the remove colour.
            foreach (var pack in response.ExistingPacks)
                if (!AvailablePacks.Any(p => p.Id == pack.Id) && !ExistingPacks.Any(p => p.Id == pack.Id))
                {
                    var existingPack = new PackDataViewModel();
                    Mapper.Map(pack, existingPack);
                    existingPack.BackgroundBrushColor = existingPack.Approved
                        ? RemovePacksColor
                        : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                    existingPack.IsOnPackList = true;
                    SetPackAlert(existingPack);
                    ExistingPacks.Add(existingPack);
                    var avpack = AvailablePacks.FirstOrDefault(pk => pk.Id == pack.Id);
                    AvailablePacks.Remove(avpack);
                    FilteredAvailablePacks.Remove(avpack);
                }
            // Converts pack weights into the transfer's unit and recomputes the on-list totals
            // before the view refreshes.
            CalculatePackTotals();

            // Rebuilds AvailablePacks as a new collection holding the same packs in the same
            // order. RefreshPackList then filters FilteredAvailablePacks from it.
            var temp = AvailablePacks.ToList();
            AvailablePacks = new ObservableCollection<PackDataViewModel>();
            temp.ForEach(pk => AvailablePacks.Add(pk));

            RefreshPackList();
            NotifyChanged();
            // When nothing was selected yet, the first summary row is chosen, which also filters
            // the packs for it.
            if (SelectedItemInfo == null) SelectedItemInfo = ItemInfoCollection.FirstOrDefault();
        }

        /// <summary>
        /// Loads a saved transfer pack list, or starts a new one when id is empty. On failure the
        /// error is shown unless suppressed, and the view is closed.
        /// </summary>
        protected override void LoadPackList(Guid id)
        {
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() =>
                {
                    var request = new GetTransferPackingListRequest
                    {
                        Id = id,
                        CurrentSession =
                            Classes.Helpers.SessionHelper.ProcessSession(CurrentSession, id, this)
                    };
                    return GetTransferPackingList(request);
                }, response =>
                {
                    if (response.Success)
                    {
                        // Header fields are mapped straight onto this view model, and ItemNumber
                        // shows the transfer's internal number.
                        Mapper.Map(response.TransferPackList, this);
                        ItemNumber = response.TransferPackList.InternalTransferNumber;
                        foreach (var tpi in response.TransferPackList.Items)
                        {
                            var item = new TransferPackListItemModel();
                            Mapper.Map(tpi, item);
                            Mapper.Map(tpi.PackInfo, item.PackInfo);
                            // Each row keeps its own list of packs in inventory, converted to the
                            // client model.
                            item.PacksInInventory =
                                    tpi.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                            item.PackId = tpi.PackInfo.Id;
                            // Pack weights on each row are converted from the pack's unit into the
                            // transfer's unit, so totals across rows share one unit.
                            item.PackInfo.Accept(new WeightConversionVisitor(item.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));
                            Items.Add(item);
                        }
                        // Runs after Items is filled, because the request it sends carries the ids
                        // of these rows.
                        LoadAvailablePacks();
                        NotifyChanged();
                        return;
                    }
                    if (!response.SuppressMessage)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    // A failed load leaves no usable list, so the view is closed whether or not a
                    // message was shown.
                    Controller.CloseViewForModel(this);
                }, this);
            }
            else LoadDefaults();
        }

        // A transfer pack list loads through GetTransferPackingList in LoadPackList, never from a GetPackingListResponse.
        protected override void LoadPackListImplementation(GetPackingListResponse response)
        {
        }

        /// <summary>
        /// Opens the inventory new-pack view, limited to the transfer's materials and noting
        /// whether extra materials may be added. The result is handled in NewPackClosed when that
        /// view closes.
        /// </summary>
        protected override void NewPack()
        {
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += NewPackClosed;

            const string viewClass = "Inventory";
            const string viewInstance = "NewPackMenu";
            var inventoryIds = Transfer.Items.Select(item => item.InventoryId).ToList();
            var allowInventoryAdditions = Transfer.AllowAdditionalMaterials;
            Controller.Action(viewClass, viewInstance, new {ItemIds = inventoryIds, AllowAdditionalInventory = allowInventoryAdditions},
                eventSinks);
        }

        /// <summary>
        /// Central refresh after any pack move or load. It filters packs for the current item,
        /// rebuilds the summary (which reads ExistingPacks), converts and totals packs and transfer
        /// items, then clears the selected pack.
        /// </summary>
        protected override void RefreshPackList()
        {
            FilterPacksByTransferItem();
            // Passing the current id keeps the same summary row selected after the rebuild when it
            // still exists.
            UpdateTransferItemSummary(SelectedItemInfo?.Id);
            CalculatePackTotals();
            CalculateFilteredTotals();
            CalculateTransferTotals();
            // Clearing the selection here is why callers capture a pack id before any step that
            // ends in RefreshPackList.
            SelectedPack = null;
            NotifyChanged("SelectedItemInfo");
        }

        /// <summary>
        /// After the base handling, a selected pack fills TagNumber and, if the pack is on the
        /// list, selects the transfer item with the same material.
        /// </summary>
        protected override void SelectedPackChanged()
        {
            base.SelectedPackChanged();
            if (SelectedPack == null) return;
            // Invariant culture keeps the tag text free of culture-specific digit grouping.
            TagNumber = SelectedPack.TagNumber.ToString(CultureInfo.InvariantCulture);

            // Only packs that already have a row are mapped back to a transfer item; selecting an
            // available pack leaves the item selection as it was.
            var listitem = Items.FirstOrDefault(itm => itm.PackId == SelectedPack.Id);
            if (listitem != null)
                SelectedItemInfo =
                    Transfer.Items.FirstOrDefault(item => item.InventoryId == listitem.InventoryId);

            NotifyChanged("PackPrintEnabled");
            NotifyChanged("ViewPixEnabled");
        }

        /// <summary>
        /// Same null fallback as the other service wrappers: a missing or mistyped result becomes
        /// the PopulateNullResponse result.
        /// </summary>
        private static GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByInventoryItem(request)) as
                   GetPacksByInventoryItemResponse ?? ServiceHelper.PopulateNullResponse<GetPacksByInventoryItemResponse>();
        }

        private static GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTransferPackingList(request)) as
                   GetTransferPackingListResponse ?? ServiceHelper.PopulateNullResponse<GetTransferPackingListResponse>();
        }

        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSent(request)) as
                   SaveTransferSentResponse ?? ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
        }


        /// <summary>
        /// Converts every pack's weights from its own unit into the transfer's unit, then totals
        /// the on-list packs. Available packs are converted too, but not totalled.
        /// </summary>
        private void CalculatePackTotals()
        {
            foreach (var existingPack in ExistingPacks)
                existingPack.Accept(new WeightConversionVisitor(existingPack.UnitOfMeasure, Transfer.UnitOfMeasure));
            foreach (var availablePack in AvailablePacks)
                availablePack.Accept(new WeightConversionVisitor(availablePack.UnitOfMeasure, Transfer.UnitOfMeasure));

            // Net is derived rather than summed. For example, packs with gross 1000 and 500 and
            // tare 50 and 20 give gross 1500, tare 70 and net 1430.
            ExistingPackTotalUnits = ExistingPacks.Count;
            ExistingTotalGrossWeight = ExistingPacks.Sum(p => p.ConvertedGross);
            ExistingTotalTareWeight = ExistingPacks.Sum(p => p.ConvertedTare);
            ExistingTotalNetWeight = ExistingTotalGrossWeight - ExistingTotalTareWeight;
        }

        /// <summary>
        /// Totals the summary rows in the transfer's unit, and counts pack list units, returning
        /// early when no summary exists yet.
        /// </summary>
        private void CalculateTransferTotals()
        {
            var temp = ItemInfoCollection;
            if (temp == null) return;
            // Each row is converted from its scale unit, the unit its weights were recorded in,
            // into the transfer's unit before summing.
            foreach (var scaleSummaryitem in temp)
                scaleSummaryitem.Accept(new WeightConversionVisitor(scaleSummaryitem.ScaleUnitOfMeasure,
                    Transfer.UnitOfMeasure));
            TotalGrossWeight = temp.Sum(item => item.ConvertedGross);
            TotalTareWeight = temp.Sum(item => item.ConvertedTare);
            TotalNetWeight = temp.Sum(item => item.ConvertedNet);
            ListTotalUnitsDisplay = temp.Sum(item => item.PackListUnits);
        }

        private void CloseImplementation()
        {
        }

        /// <summary>
        /// Available packs are filtered by the selected item's inventory. On-list packs are
        /// filtered by whether a row in Items links them to that item's Id.
        /// </summary>
        private void FilterPacksByTransferItem()
        {
            // With no selected item both filtered lists keep their previous contents.
            if (SelectedItemInfo == null) return;
            FilteredAvailablePacks =
                new ObservableCollection<PackDataViewModel>(
                    AvailablePacks.Where(pack => pack.InventoryId == SelectedItemInfo.InventoryId).ToList());
            var packItems = Items.Where(item => item.TransferSentItemId == SelectedItemInfo.Id).ToList();
            FilteredExistingPacks =
                new ObservableCollection<PackDataViewModel>(
                    ExistingPacks.Where(pack => packItems.Any(itm => itm.PackId == pack.Id)).ToList());
        }

        /// <summary>
        /// Builds the summary rows. Standard shipments return Transfer.Items unchanged. Other
        /// shipments group items and recompute cost, weights and unit counts from the on-list packs
        /// of each material.
        /// </summary>
        private ObservableCollection<TransferSentItemDataModel> GroupItems(
            ObservableCollection<TransferSentItemDataModel> summaryItems)
        {
            // Returning the same instance means anything added to the summary is also added to
            // Transfer.Items; AddTransferItem checks for this to avoid adding twice.
            if (Transfer.ShipmentType == ContractShipmentType.Standard) return Transfer.Items;
            // A null or empty collection is replaced with a new one, so an empty summary is never
            // reused as an instance.
            if (summaryItems == null || !summaryItems.Any())
                summaryItems = new ObservableCollection<TransferSentItemDataModel>();
            // Groups by item Id, inventory and scale unit. Descriptive fields come from the first
            // item in a group, while cost and weights are summed over on-list packs with the same
            // inventory, whatever their unit.
            var itemGroups = Transfer.Items.GroupBy(inv => new {inv.Id, inv.InventoryId, inv.ScaleUnitOfMeasure})
                .Select(gp => new
                {
                    gp.Key.Id,
                    gp.Key.InventoryId,
                    gp.Key.ScaleUnitOfMeasure,
                    gp.First().InventoryCode,
                    gp.First().Description,
                    gp.First().AverageCost,
                    gp.First().UnitOfMeasure,
                    Cost = ExistingPacks.Where(p => p.InventoryId == gp.Key.InventoryId)
                        .Sum(p => p.Cost),
                    CostDisplay =
                        $"{Math.Round(ExistingPacks.Where(p => p.InventoryId == gp.Key.InventoryId).Sum(p => p.Cost), 2):0.00}",
                    gp.First().UnitOfMeasureId,
                    GrossWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key.InventoryId)
                        .Sum(p => p.GrossWeight),
                    TareWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key.InventoryId)
                        .Sum(p => p.TareWeight),
                    NetWeight = ExistingPacks.Where(p => p.InventoryId == gp.Key.InventoryId)
                        .Sum(p => p.NetWeight),
                    gp.First().ExpectedNetWeight,
                    gp.First().ExpectedNumberOfPacks
                });

            // Rows are matched by inventory and scale unit. Rows with no group are left in the
            // collection untouched.
            foreach (var item in itemGroups)
            {
                var existingItem =
                      summaryItems.FirstOrDefault(
                          si => si.InventoryId == item.InventoryId && si.ScaleUnitOfMeasure == item.ScaleUnitOfMeasure);

                if (existingItem != null)
                {
                    existingItem.Id = item.Id;
                    // Counts only on-list packs whose unit equals the row's scale unit. For
                    // example, three packs of the material, two of them in that unit, give 2.
                    existingItem.PackListUnits =
                        ExistingPacks.Count(p => p.InventoryId == item.InventoryId  && p.UnitOfMeasure == item.ScaleUnitOfMeasure);
                    // Existing rows get only Id, unit count, weights and expected figures
                    // refreshed; their other fields keep the values from when they were created.
                    existingItem.GrossWeight = item.GrossWeight;
                    existingItem.TareWeight = item.TareWeight;
                    existingItem.NetWeight = item.NetWeight;
                    existingItem.ExpectedNetWeight = item.ExpectedNetWeight;
                    existingItem.ExpectedNumberOfPacks = item.ExpectedNumberOfPacks;
                }
                else
                {
                    // New rows are mapped from the grouped values, including Cost and CostDisplay.
                    var transferSentItem = new TransferSentItemDataModel(null);
                    Mapper.Map(item, transferSentItem);
                    summaryItems.Add(transferSentItem);
                }
            }
            return summaryItems;
        }

        /// <summary>
        /// Sets the number label, colours and the toolbar commands, each bound to an action in this
        /// class, and hooks the Closed event.
        /// </summary>
        private void InitializeComponents()
        {
            ItemNumberDisplay = Helper.GetTextOptionsText(TextBindingName.TransferNumber);
            // The transfer's id is registered in DoNotClearSessionItemIdList.
            DoNotClearSessionItemIdList = new List<Guid> {Transfer.Id};
            SetColors();

            AddToPackListCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), action: (a, o) => AddToPackList(),
                isDefault: false, icon: "CODE.Framework-Icon-Next");

            AddAllToPackListCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddEntirePackingList), action: (a, o) => AddAllToPackList(),
                isDefault: false, icon: "CODE.Framework-Icon-SelectAll");

            RemoveCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), action: (a, o) => RemovePack(), isDefault: false,
                icon: "CODE.Framework-Icon-Previous");

            RemoveAllCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.RemoveAll), action: (a, o) => RemoveAllPacks(), isDefault: false,
                icon: "CODE.Framework-Icon-ImportAll");


            NewPackCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.New), action: (a, o) => NewPack(), isDefault: false,
                icon: "CODE.Framework-Icon-Day");

            ViewAllPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewAllPictures), action: (a, o) => ViewPictures(true), isDefault: false,
                icon: "CODE.Framework-Icon-Pictures");

            ViewPixCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewPictures), action: (a, o) => ViewPictures(), isDefault: false,
                icon: "CODE.Framework-Icon-Photo");
            Closed += (sender, args) => CloseImplementation();
        }

        private void InitializeProperties()
        {
            OpenedPacks = new List<PackDataViewModel>();
        }

        /// <summary>
        /// A list counts as valid only when it has at least one row; UpdatePackList uses this to
        /// decide between saving and just closing.
        /// </summary>
        private bool IsValid()
        {
            return Items.Any();
        }

        /// <summary>
        /// Requests packs for every material on the transfer and for the current list rows, then
        /// replaces both pack collections with the result. Failures show an error unless
        /// suppressed.
        /// </summary>
        private void LoadAvailablePacks(Guid? packToAdd = null)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetPacksByInventoryItemRequest
                {
                    InventoryItemIds = Transfer.Items.Select(item => item.InventoryId).ToList(),
                    TransferPackListItemIds = Items.Select(item => item.Id).ToList(),
                    CurrentSession =
                        Classes.Helpers.SessionHelper.ProcessSession(CurrentSession, null, this)
                };
                return GetPacksByInventoryItem(request);
            }, response =>
            {
                if (response.Success) SetPacksForPackList(response, packToAdd);
                else if (!response.SuppressMessage)
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Rebuilds both pack collections from a response. Packs in response.AvailablePacks start
        /// as available. When packToAdd is given, previously on-list packs and that pack are moved
        /// onto the list. Packs in response.ExistingPacks are then added as on-list unless already
        /// there.
        /// </summary>
        private void SetPacksForPackList(GetPacksByInventoryItemResponse response,
            Guid? packToAdd = null)
        {
            Classes.Helpers.SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
            // Captured before the collections are cleared, because the ids are needed again when
            // packToAdd is given.
            var existingIds = ExistingPacks.Select(p => p.Id).ToList();
            AvailablePacks.Clear();
            ExistingPacks.Clear();
            foreach (var pack in response.AvailablePacks)
            {
                var item = new PackDataViewModel();
                Mapper.Map(pack, item);
                item.InternalPackNumber = pack.InternalPackNumber;
                item.IsOnPackList = false;
                item.BackgroundBrushColor = item.Approved
                    ? AddPacksColor
                    : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                AvailablePacks.Add(item);

                // Every loaded pack is also recorded in OpenedPacks.
                OpenedPacks.Add(item);
                SetPackAlert(item);
            }
            // For example, with packs A and B on the list before the reload and new pack C as
            // packToAdd, any of A, B and C found among the available packs are moved onto the
            // list.
            if (packToAdd != null)
            {
                existingIds.Add((Guid) packToAdd);
                var packs = AvailablePacks.Where(p => existingIds.Contains(p.Id)).ToList();
                UpdatePackListAdd(packs);
            }

            // The Any check skips packs already moved there through packToAdd.
            foreach (var pack in response.ExistingPacks)
                if (!ExistingPacks.Any(p => p.Id == pack.Id))
                {
                    var item = new PackDataViewModel();
                    Mapper.Map(pack, item);
                    item.InternalPackNumber = pack.InternalPackNumber;
                    item.IsOnPackList = true;
                    item.BackgroundBrushColor = item.Approved
                        ? RemovePacksColor
                        : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                    ExistingPacks.Add(item);
                    OpenedPacks.Add(item);
                    SetPackAlert(item);
                }
            RefreshPackList();
        }

        /// <summary>
        /// A new list reuses the transfer's Id, is stamped with the current user, the next list
        /// number and the current time, and then loads candidate packs.
        /// </summary>
        protected override void LoadDefaults()
        {
            Id = Transfer.Id;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            PackListNumber = Helper.GetNextNumber();
            DateCreated = DateTime.Now;
            LoadAvailablePacks();
            NotifyChanged();
        }

        /// <summary>
        /// Handles the new-pack view closing. A saved pack of a material already on the transfer is
        /// added to the list. Otherwise, if the transfer allows extra materials and the user
        /// agrees, the material is added as a transfer item first.
        /// </summary>
        private void NewPackClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryPackViewModel;
            // A cancelled view, or a pack without an id, adds nothing.
            if (viewModel?.PackInfo == null || viewModel.PackInfo.Id == Guid.Empty) return;
            var transferItem =
                Transfer.Items.Where(item => item.InventoryId == viewModel.PackInfo.InventoryId).ToList();

            // The row takes its unit from the transfer item rather than from the new pack.
            if (transferItem.Any())
            {
                Items.Add(
                    new TransferPackListItemModel
                    {
                        Id = Guid.NewGuid(),
                        TransferSentItemId = transferItem.First().Id,
                        InventoryId = transferItem.First().InventoryId,
                        TransferPackListHeadId = Id,
                        PackId = viewModel.PackInfo.Id,
                        UnitOfMeasure = transferItem.First().UnitOfMeasure,
                        UnitOfMeasureId = transferItem.First().UnitOfMeasureId,
                        PackInfo = viewModel.PackInfo.ConvertToType<PackDataViewModel, PackListPackModel>()
                    }
                );
                // UnlockPack is called for each current pack before the reload clears and rebuilds
                // both collections.
                Unlock();
                // Passing the new pack's id makes SetPacksForPackList move it onto the list with
                // the previously on-list packs.
                LoadAvailablePacks(viewModel.PackInfo.Id);
                NotifyChanged("PackListPrintEnabled");
            }
            else
            {
                // When extra materials are not allowed, the pack is left off the list and no
                // message is shown.
                var allowNewItems = Transfer.AllowAdditionalMaterials;
                if (allowNewItems)
                {
                    var inventoryItem = GetInventoryItemById(viewModel.PackInfo.InventoryId);
                    if (inventoryItem != null)
                    {
                        MessageBoxHelper.ShowQuestion( $"Save {inventoryItem.PrintDescription} as a new transfer item","Save New Transfer Item", callback: result =>
                        {
                            if (result.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                            // The transfer item is saved to the service at once. Only after that
                            // succeeds are the collections cleared and reloaded, with the pack
                            // added in the completion callback.
                            if (AddTransferItem(inventoryItem))
                            {
                                AvailablePacks.Clear();
                                ExistingPacks.Clear();
                                // The callback runs after the reload has rebuilt AvailablePacks,
                                // so the new pack can be found there by id.
                                LoadPackingListPacksAsync(onComplete: () =>
                                {
                                    SelectedPack = AvailablePacks.FirstOrDefault(p => p.Id == viewModel.PackId);
                                    AddToPackList();
                                    FindAndSelectPack(viewModel.PackId);
                                });
                            }
                        });
                    }
                    else
                    {
                        MessageBoxHelper.ShowExclamation("No inventory item associated with the selected pack.", "Unassociated Pack");
                    }
                }
            }
        }

        /// <summary>
        /// Saves the transfer and its pack list in one synchronous service call. It first folds the
        /// list rows into the transfer items, then maps both into contract objects, and on success
        /// either refreshes or closes.
        /// </summary>
        private void SaveData(bool close = false)
        {
            // UpdateItems must come first: it builds _transferItems, which
            // UpdateTransferItemsForSave installs as Transfer.Items before the mapping below reads
            // them.
            UpdateItems();
            UpdateTransferItemsForSave();

            var transfer = new TransferSentHeadInformation();
            Mapper.Map(Transfer, transfer);
            // For example, a prefix of " AB " and a TransferNumber of 42 give an internal number
            // of "AB42".
            transfer.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + transfer.TransferNumber;
            foreach (var item in Transfer.Items)
            {
                var transferItem = new TransferSentItemInformation();
                // Each item's total cost is recalculated before it is copied, so the saved cost
                // matches its current weights.
                item.CalculateTotalCost();
                Mapper.Map(item, transferItem);
                transfer.Items.Add(transferItem);
            }

            var ptList = new TransferPackListHeadInformation();
            // The list header is mapped from this view model; every row is then forced to point at
            // this list's Id.
            Mapper.Map(this, ptList);
            foreach (var item in Items)
            {
                var listItem = new TransferPackListItemInformation();
                Mapper.Map(item, listItem);
                Mapper.Map(item.PackInfo, listItem.PackInfo);
                listItem.TransferPackListHeadId = Id;
                ptList.Items.Add(listItem);
            }

           
            // A missing seal number is sent as an empty string.
            if (ptList.SealNumber == null) ptList.SealNumber = string.Empty;

            var request = new SaveTransferSentRequest
            {
                Transfer = transfer,
                TransferPackList = ptList,
                CurrentSession =
                    Classes.Helpers.SessionHelper.ProcessSession(CurrentSession, transfer.Id, this)
            };

            // Runs on the calling thread rather than through AsyncWorker, so the response is
            // handled before this method returns.
            var response = SaveTransferSent(request);
            if (response.Success)
            {
                Transfer.TransferNumber = response.TransferNumber;
                Transfer.InternalTransferNumber = response.InternalTransferNumber;
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SavedSuccessful));
                // The numbers assigned by the service are copied back first, so a refreshed view
                // shows them.
                if (!close)
                    RefreshPackList();
                else
                    Controller.CloseViewForModel(this);
            }
            else
            {
                if (!response.SuppressMessage)
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Calls UnlockPack for the available packs and the on-list packs together.
        /// </summary>
        private void Unlock()
        {
            var packs = AvailablePacks;
            ObservableCollectionHelper.AddRange(packs, ExistingPacks);
            foreach (var pack in packs)
                UnlockPack(pack.Id, true);
        }

        /// <summary>
        /// Maps each list row to a transfer item by inventory, creating a new transfer item from
        /// the pack when the material is not on the transfer yet. Rows are re-linked to the item
        /// they map to.
        /// </summary>
        private void UpdateItems()
        {
            _transferItems = new List<TransferSentItemDataModel>();
            _transferItems.AddRange(Transfer.Items);
            foreach (var packListItem in Items)
            {
                #region combine transfer/packing list item to existing transfer items list or create a new one

                // Items created earlier in this loop are in _transferItems too, so later rows of
                // the same material reuse them.
                var existingItem =
                    _transferItems.FirstOrDefault(item => item.InventoryId == packListItem.InventoryId);
                // Pack weights are converted into the transfer's unit before the row is saved.
                packListItem.PackInfo.Accept(new WeightConversionVisitor(packListItem.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));
                if (existingItem == null)
                {
                    var transferSentItem = new TransferSentItemDataModel(null)
                    {
                        Id = Guid.NewGuid(),
                        InventoryId = packListItem.InventoryId,
                        InventoryList = Transfer.InventoryList,
                        Description = packListItem.InventoryDescription,
                        TransferSentHeadId = Transfer.Id,
                        CommodityUnitList = Transfer.CommodityUnitList,
                        InternalPackNumber = packListItem.PackInfo.InternalPackNumber,
                        PackNumber = packListItem.PackInfo.TagNumber,
                        PackId = packListItem.PackInfo.Id,
                        ScaleUnitOfMeasure = packListItem.PackInfo.UnitOfMeasure
                    };

                    // The scale unit id is found by matching the pack's unit code in the commodity
                    // unit list; if no code matches, the id is left unset.
                    var unitFound = transferSentItem.CommodityUnitList.FirstOrDefault(item => item.CodeValue == transferSentItem.ScaleUnitOfMeasure);
                    if (unitFound != null) transferSentItem.ScaleUnitOfMeasureId = unitFound.Id;


                    // Inventory and unit selections are resolved from the transfer's lists; the
                    // inventory code is copied only when the inventory is found.
                    transferSentItem.SelectedInventory =
                        transferSentItem.InventoryList.FirstOrDefault(item => item.Id == packListItem.InventoryId);
                    transferSentItem.SelectedUnit =
                        transferSentItem.CommodityUnitList.FirstOrDefault(
                            item => item.Id == packListItem.UnitOfMeasureId);
                    if (transferSentItem.SelectedInventory != null)
                        transferSentItem.InventoryCode = transferSentItem.SelectedInventory.Code;
                    // The row is pointed at the new item's Id so the saved list and transfer
                    // agree.
                    packListItem.TransferSentItemId = transferSentItem.Id;
                    _transferItems.Add(transferSentItem);
                }
                else
                {
                    packListItem.PackInfo.Accept(new WeightConversionVisitor(packListItem.PackInfo.UnitOfMeasure, Transfer.UnitOfMeasure));
                    packListItem.TransferSentItemId = existingItem.Id;
                }
                #endregion
            }
        }

        private static GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUnitsOfMeasureItem(request)) as GetUnitsOfMeasureItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureItemResponse>();
            return response;
        }

        private static SaveTransferSentItemResponse SaveTransferSentItem(SaveTransferSentItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSentItem(request)) as SaveTransferSentItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveTransferSentItemResponse>();
            return response;
        }

        /// <summary>
        /// Shows the service's failure message and returns the response either way, so the caller
        /// decides what happens next.
        /// </summary>
        private SaveTransferSentItemResponse SaveNewTransferSentItem(TransferSentItemInformation itm)
        {
            var response = SaveTransferSentItem(new SaveTransferSentItemRequest
                { TransferSentItemInformation = itm });

            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation, "Unable to Save Transfer Sent Item");
            }

            return response;
        }

        /// <summary>
        /// Finds the pack whose internal number or tag number matches the entered text, ignoring
        /// case. It searches on-list packs first, then available ones, then the wider search in
        /// SearchForPack.
        /// </summary>
        protected override void LoadPackByTagNumber()
        {
            // An on-list match is only selected, never added again.
            SelectedPack =
                ExistingPacks.FirstOrDefault(
                    pack => pack.InternalPackNumber.ToUpper() == InternalPackNumber.ToUpper() ||
                            pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToUpper() ==
                            InternalPackNumber.ToUpper());
            if (SelectedPack == null)
            {
                SelectedPack =
                    AvailablePacks.FirstOrDefault(
                        pack => pack.InternalPackNumber.ToUpper() == InternalPackNumber.ToUpper() ||
                                pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToUpper() ==
                                InternalPackNumber.ToUpper());
                if (SelectedPack != null)
                {
                    // An available but unapproved pack is refused with a warning instead of being
                    // added.
                    if (!SelectedPack.Approved)
                        MessageBoxHelper.ShowWarning("This pack is in another user's session and can't be added at this time", "Pack in Session");
                    else
                    {
                        AddToPackList();
                        FindAndSelectPack();
                    }
                }
                else
                {
                    // SearchForPack sets SelectedPack when it finds a pack outside the loaded
                    // collections, which means the pack's material is not on this transfer.
                    SearchForPack();
                    if (SelectedPack != null)
                    {
                        // The id is captured because the reload below ends in RefreshPackList,
                        // which clears SelectedPack before the completion callback runs.
                        var selectedPackId = SelectedPack.Id;
                        var allowInventoryAdditions = Transfer.AllowAdditionalMaterials;
                        if (allowInventoryAdditions)
                        {
                            var inventoryItem = GetInventoryItemById(SelectedPack.InventoryId);
                            if (inventoryItem != null)
                            {
                                MessageBoxHelper.ShowQuestion($"Save {inventoryItem.PrintDescription} as a new transfer item", "Save New Transfer Item", callback: result =>
                                    {
                                        if (result.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                                        if (AddTransferItem(inventoryItem))
                                        {
                                            AvailablePacks.Clear();
                                            ExistingPacks.Clear();
                                            LoadPackingListPacksAsync(onComplete: () =>
                                            {
                                                SelectedPack = AvailablePacks.FirstOrDefault(p => p.Id == selectedPackId);
                                                AddToPackList();
                                                FindAndSelectPack(selectedPackId);
                                            });
                                        }
                                    });
                            }
                            else
                            {
                                MessageBoxHelper.ShowExclamation("No inventory item associated with the selected pack.", "Unassociated Pack");
                            }
                        }
                        else
                        {
                            // The pack was found, but the transfer does not accept new materials,
                            // so nothing is added.
                            MessageBoxHelper.ShowWarning("The transfer does not allow new materials to be added.", "Transfer Warning");
                        }
                    }
                    else
                        MessageBoxHelper.ShowWarning(
                            Helper.GetTextOptionsText(TextBindingName.PackNotFoundMessage)
                                .Replace("<br>", Environment.NewLine)
                                .Replace("<#>", InternalPackNumber), "Tag Number Not Found");
                }
            }
            else
                FindAndSelectPack();
        }

        /// <summary>
        /// Ensures the material is on the transfer, saving a new transfer item to the service when
        /// needed. It returns true when the material is already present or the save succeeds, and
        /// false otherwise.
        /// </summary>
        private bool AddTransferItem(InventoryInformation inventoryInformation)
        {
            if (inventoryInformation == null) return false;
            // A material already in the summary counts as success and nothing is saved.
            if (ItemInfoCollection.Any(x => x.InventoryId == inventoryInformation.Id))
            {
                return true;
            }

            // When the inventory item has no price unit, a successful response with no units is
            // built locally, so the item falls back to the transfer's own unit.
            var uom = inventoryInformation.PriceUomId == null
                ? new GetUnitsOfMeasureItemResponse { Success = true, UnitsofMeasure = null }
                : GetUnitsOfMeasureItem(new GetUnitsOfMeasureItemRequest { Id = inventoryInformation.PriceUomId.Value });
            if (uom.Success)
            {
                // The new item starts with zero weights, cost and expectations and takes its scale
                // unit from the transfer.
                var transferSentItem = new TransferSentItemInformation
                {
                    Id = Guid.NewGuid(),
                    TransferSentHeadId = Transfer.Id,
                    InventoryId = inventoryInformation.Id,
                    InventoryCode = inventoryInformation.Code,
                    UnitOfMeasureId = uom.UnitsofMeasure?.Id ?? Transfer.UnitOfMeasureId,
                    UnitOfMeasure = uom.UnitsofMeasure?.Code ?? Transfer.UnitOfMeasure,
                    DateCreated = DateHelper.Now(),
                    Description = inventoryInformation.PrintDescription,
                    Cost = decimal.Zero,
                    GrossWeight = decimal.Zero,
                    TareWeight = decimal.Zero,
                    NetWeight = decimal.Zero,
                    ItemStatus = (int)TransferItemStatus.Default,
                    MarginCost = decimal.Zero,
                    ScaleUnitOfMeasureId = Transfer.ScaleUnitOfMeasureId,
                    ScaleUnitOfMeasure = Transfer.ScaleUnitOfMeasure ?? string.Empty,
                    MarginUnitOfMeasureId = Guid.Empty,
                    ExpectedNetWeight = decimal.Zero,
                    ExpectedNumberOfPacks = 0,
                    UseMarginCost = false,
                    HasAssociatedReceivedItem = false
                };

                // The item is saved before it is added locally, so a failed save leaves the local
                // collections unchanged.
                var response = (BaseResponse)SaveNewTransferSentItem(transferSentItem);
                if (response.Success)
                {
                    var item = new TransferSentItemDataModel(null);
                    Mapper.Map(transferSentItem, item);
                    // For example, when the transfer has three items the new one gets sequence 4.
                    item.Sequence = Transfer.ItemCount + 1;
                    // For standard shipments ItemInfoCollection is Transfer.Items itself, so it is
                    // added only once, through Transfer.Items.
                    if (!ReferenceEquals(ItemInfoCollection, Transfer.Items)) ItemInfoCollection.Add(item);
                    Transfer.Items.Add(item);
                    NotifyChanged("ItemInfoCollection");
                    SelectedItemInfo = ItemInfoCollection.FirstOrDefault(x => x.Id == item.Id);
                    RefreshPackList();
                }

                return response.Success;
            }

            // Reached only when looking up the unit of measure failed.
            MessageBoxHelper.ShowError(uom.FailureInformation, "Transfer Item Load Error");

            return false;
        }

        /// <summary>
        /// An empty list is never saved. Closing an empty list just closes the view, and updating
        /// an empty list without closing does nothing.
        /// </summary>
        protected override void UpdatePackList(bool isClose = false)
        {
            if (!IsValid() & isClose)
            {
                Controller.CloseViewForModel(this);
                return;
            }
            if (!IsValid()) return;
            SaveData(isClose);
        }

        /// <summary>
        /// Moves packs from the available lists to the on-list lists, recolours them for removal
        /// (or in-session when unapproved) and flags them, then refreshes once.
        /// </summary>
        private void UpdatePackListAdd(IEnumerable<PackDataViewModel> packs)
        {
            foreach (var pack in packs)
            {
                pack.BackgroundBrushColor = pack.Approved
                    ? RemovePacksColor
                    : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                // Removing from both the full and the filtered collection keeps the visible list
                // in step without waiting for a refilter.
                AvailablePacks.Remove(pack);
                FilteredAvailablePacks.Remove(pack);
                ExistingPacks.Add(pack);
                FilteredExistingPacks.Add(pack);
                pack.IsOnPackList = true;
            }
            RefreshPackList();
        }

        private void UpdateTransferItemsForSave()
        {
            // Depends on UpdateItems having filled _transferItems. The new instance is picked up
            // by RefreshPackList, through GroupItems, after a save that keeps the view open.
            Transfer.Items = new ObservableCollection<TransferSentItemDataModel>(_transferItems);
        }

        /// <summary>
        /// Shows pictures for the selected packs or, with viewAll, for every loaded pack, on-list
        /// ones first.
        /// </summary>
        private void ViewPictures(bool viewAll = false)
        {
            if (!viewAll)
            {
                // Nothing is shown without a selection suited to the current view mode.
                if (!MaterialViewEnabled && SelectedPack == null ||
                    MaterialViewEnabled && (!SelectedAvailablePackCollection.Any() &&
                                            !SelectedExistingPackCollection.Any()))
                    return;
                // Pack view looks pictures up by tag number and yard; material view uses the ids
                // of all selected available and on-list packs.
                if (!MaterialViewEnabled)
                    Jpegger.ViewPictureByTagNumber(SelectedPack.TagNumber, SelectedPack.YardId);
                else if (MaterialViewEnabled)
                    Jpegger.ViewPicturesByPackId(SelectedAvailablePackCollection.Concat(SelectedExistingPackCollection)
                        .Select(packs => packs.Id).ToList());
            }
            else
            {
                // viewAll ignores any selection and sends every loaded pack id.
                Jpegger.ViewPicturesByPackId(
                    ExistingPacks.Concat(AvailablePacks).Select(packs => packs.Id)
                        .ToList());
            }
        }
    }
}
