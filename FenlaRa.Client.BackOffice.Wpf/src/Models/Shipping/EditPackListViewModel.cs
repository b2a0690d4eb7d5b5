/*
 * Edits a pack list tied to a contract. ItemInfoCollection holds the contract's items and Items
 * holds the pack-list lines, while packs move between AvailablePacks and ExistingPacks and each
 * item's balance and the weight totals are kept in step. Construction either takes contract data
 * directly or fetches the contract asynchronously, and then either gets a new number or loads the
 * saved pack list; loading goes on to fetch the packs for every contract item. A pack added to the
 * list gets a line against a contract item, which is the selected item, the single item with a
 * matching inventory, or the item chosen in a picker dialog when several items share that
 * inventory. RefreshPackList re-filters the packs to the selected item and recomputes the contract
 * and pack totals after each change, and saving runs asynchronously but is skipped while
 * NotInvoiced is false.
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
using CODE.Framework.Wpf.Controls;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Edit Pack List
    /// </summary>
    /// <seealso cref="EditPackListViewModelBase" />
    public sealed class EditPackListViewModel : EditPackListViewModelBase<PackListItemDataModel>
    {
        /// <summary>
        /// Backing field for SelectedItemInfo. This contract item drives the filtered pack lists,
        /// receives new lines in material view, and is the item whose balance
        /// UpdateContractItemBalance adjusts.
        /// </summary>
        private PackListContractItemInfo _selectedItemInfo;

        /// <summary>
        /// Backing field for TotalContractWeight, which CalculateContractTotals sets to the sum of
        /// every contract item's OrderWeight.
        /// </summary>
        private decimal _totalContractWeight;

        #region ctor

        /// <summary>
        /// Default CTOR no contract linking
        /// </summary>
        public EditPackListViewModel()
            : base(false)
        {
            ItemNumberDisplay = Helper.GetTextOptionsText(TextBindingName.PackListNumberDisplay);

            IsTransfer = false;
            // When the base class removes a pack, its quantity or net weight is added back to the
            // selected contract item's balance (isAdd false). This mirrors the subtraction done on
            // every add path.
            RemovePackHandler += (_, a) =>
            {
                UpdateContractItemBalance(a.Value, false);
            };
        }

        /// <summary>
        /// Custom ctor For linking contract data
        /// </summary>
        public EditPackListViewModel(Guid id, PackListContractInfo contractInfo, string titleDisplay)
            : this()
        {
            TitleDisplay = titleDisplay;
            Id = id;

            // These contract fields must be set before any totals are computed, because
            // CalculateContractTotals parses ContractUnitOfMeasure by name into ConversionWeight
            // and throws on a name it does not know.
            ContractHeadId = contractInfo.ContractId;
            ContractUnitOfMeasure = contractInfo.UnitOfMeasure;
            ContractUnitOfMeasureId = contractInfo.UnitOfMeasureId;

            ContractAllowsAdditionalItems = contractInfo.AllowAdditionalItems;

            // Sorting by description fixes the display order. It also fixes which item
            // SetPackingListPacks selects by default when nothing is selected yet, which is the
            // first item by description.
            ItemInfoCollection = new ObservableCollection<PackListContractItemInfo>(contractInfo.ContractItems.OrderBy(c => c.Description));

            LoadRolePermissions();

            // An empty id marks a new pack list, which needs a fresh number. Any other id loads
            // the saved list and its lines.
            if(Id == Guid.Empty)
                GetNextNumber();
            else
                LoadPackList(id);
            // Runs for both new and existing lists. UpdatePackList returns without saving unless
            // NotInvoiced is true.
            CheckIfInvoiced(id);
        }

        /// <summary>
        /// Custom ctor for loading contract from passed in shipmentHead
        /// </summary>
        public EditPackListViewModel(Guid id, Guid contractId, string titleDisplay)
            : this()
        {
            // This constructor fetches the contract synchronously only to read
            // AllowAdditionalItems. The rest of the contract, ItemInfoCollection included, is
            // filled in by LoadContract's asynchronous callback.
            var contractInfo = Helper.GetContractShipmentInfo(contractId);
            ContractAllowsAdditionalItems = contractInfo.AllowAdditionalItems;

            TitleDisplay = titleDisplay;
            Id = id;

            LoadRolePermissions();

            // LoadContract gets the next number or loads the pack list inside its own callback,
            // once ItemInfoCollection exists, so this constructor makes neither call itself.
            LoadContract(contractId, id);
            CheckIfInvoiced(id);
        }
        #endregion

        public override string AllWeightsInDisplay
        {
            // Puts the localized heading in front of the contract unit code, separated by a space.
            get { return Helper.GetTextOptionsText(TextBindingName.ListHeadingAllWeightsIn) + " " + ContractUnitOfMeasure; }
        }

        public string ContractDisplay
        {
            // First throws InvalidOperationException when TextOptions has no entry for this
            // binding code.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListContractItemDescription).Text; }
        }

        public Guid ContractHeadId { get; set; }

        public ObservableCollection<PackListContractItemInfo> ItemInfoCollection { get; set; }

        public string ItemsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListContractItemDisplay).Text; }
        }

        /// <summary>
        /// Gets or sets the contract unit of measure.
        /// </summary>
        /// <value>The contract unit of measure.</value>
        public string ContractUnitOfMeasure { get; set; }

        public Guid ContractUnitOfMeasureId { get; set; }

        public string ListTotalContractWeightDisplay
        {
            // Rounds to four places and then formats with two, using the current culture's
            // separator. For example, 1234.56789 becomes 1234.5679 and is shown as "1234.57".
            get { return String.Format("{0:0.00}", Math.Round(TotalContractWeight, 4)); }
        }

        /// <summary>
        /// Gets or sets the selected item information.
        /// </summary>
        /// <value>The selected item information.</value>
        public PackListContractItemInfo SelectedItemInfo
        {
            get { return _selectedItemInfo; }
            // A null value is stored, but the setter returns before re-filtering or raising a
            // notification. A non-null value filters the packs first and notifies afterwards, so
            // bindings see the lists already narrowed.
            set
            {
                _selectedItemInfo = value;

                if (_selectedItemInfo == null)
                    return;
                FilterPacksByContractItem();

                NotifyChanged("SelectedItemInfo");
            }
        }

        /// <summary>
        /// Gets or sets the total contract weight.
        /// </summary>
        /// <value>The total contract weight.</value>
        public decimal TotalContractWeight
        {
            get { return _totalContractWeight; }
            // Raises a notification only for the formatted display property, which is the form the
            // view binds to.
            set { _totalContractWeight = value; NotifyChanged("ListTotalContractWeightDisplay"); }
        }

        /// <summary>
        /// Material view only. Every pack currently in FilteredAvailablePacks gets a line on
        /// SelectedItemInfo, moves from AvailablePacks to ExistingPacks, and is subtracted from the
        /// selected item's balance.
        /// </summary>
        protected override void AddAllToPackList()
        {
            if (!MaterialViewEnabled)
                return;

            /*
                 The idea here is to assign a temp variable to the already filtered list of packs, to prevent an
                 error on enumeration when you remove the pack which changes the original collection
                */

            var tmpPacks = new List<PackDataViewModel>();
            var itemsToAdd = new ObservableCollection<PackDataViewModel>();
            FilteredAvailablePacks.ToList().ForEach(itemsToAdd.Add);

            foreach (var pack in itemsToAdd)
            {
                // Units numbers the lines from the current count, so when the list already has 3
                // lines the next one gets 4. ContractItemId and the unit of measure come from
                // SelectedItemInfo, which must be non-null here.
                Items.Add(new PackListItemDataModel
                {
                    Id = Guid.NewGuid(),
                    ContractItemId = SelectedItemInfo.ContractItemId,
                    PackListHeadId = Id,
                    Units = Items.Count + 1,
                    PackId = pack.Id,
                    UnitOfMeasure = SelectedItemInfo.UnitOfMeasure,
                    UnitOfMeasureId = SelectedItemInfo.UnitOfMeasureId,
                    PackInfo = pack.ConvertToType<PackDataViewModel, PackListPackModel>()
                });

                tmpPacks.Add(pack);
                pack.IsOnPackList = true;
                SetPackAlert(pack);

                // Approved packs take RemovePacksColor. Any other pack takes the in-session brush
                // from resources, and every add path uses the same rule.
                pack.BackgroundBrushColor = pack.Approved
                    ? RemovePacksColor
                    : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");
                // Appends to the end of ExistingPacks, whereas AddToPackList inserts at index 0.
                ExistingPacks.Add(pack);
                AvailablePacks.Remove(pack);
                UpdateContractItemBalance(pack, true);
            }

            // Rebuilds the filtered lists and totals once after the loop, which also clears
            // SelectedPack, and then the emptied available selection is cleared.
            RefreshPackList();

            SelectedAvailablePackCollection.Clear();
        }

        /// <summary>
        /// Works in two modes. Material view adds every selected available pack to
        /// SelectedItemInfo. Otherwise it adds SelectedPack against a contract item chosen by a
        /// matching InventoryId, and a picker decides when several items match.
        /// </summary>
        protected override void AddToPackList()
        {
            if (MaterialViewEnabled)
            {
                if (!SelectedAvailablePackCollection.Any())
                    return;

                // The existing-pack selection is cleared and then refilled with the packs moved in
                // this call, so they show as selected on the existing side.
                SelectedExistingPackCollection.Clear();

                foreach (var pack in SelectedAvailablePackCollection)
                {
                    //Add new item to pack
                    Items.Add(new PackListItemDataModel
                    {
                        Id = Guid.NewGuid(),
                        ContractItemId = SelectedItemInfo.ContractItemId,
                        PackListHeadId = Id,
                        Units = Items.Count + 1,
                        PackId = pack.Id,
                        PackInfo = pack.ConvertToType<PackDataViewModel, PackListPackModel>()
                    });

                    SetPackAlert(pack);
                    pack.BackgroundBrushColor = pack.Approved
                        ? RemovePacksColor
                        : (SolidColorBrush) GetBrushFromResource("ListBox-Item-InSession");

                    // Inserting at index 0 puts the most recently added pack at the top of the
                    // existing list.
                    ExistingPacks.Insert(0, pack);
                    AvailablePacks.Remove(pack);
                    SelectedExistingPackCollection.Add(pack);

                    // Subtracts from the balance of SelectedItemInfo's item. The amount is
                    // quantity for EA or LD items and net weight for any other unit.
                    UpdateContractItemBalance(pack, true); //Ran into latency issues binding these together.
                }

                RefreshPackList();
            }
            else
            {
                // Outside material view a single pack is added. With nothing selected, nothing
                // happens.
                if (SelectedPack == null)
                    return;

                SelectedExistingPackCollection.Clear();

                //If there are multiple items to add to, display picker
                var items = ItemInfoCollection.Where(item => item.InventoryId == SelectedPack.InventoryId)
                                              .ToList();

                // When no contract item carries this pack's inventory, the pack stays available
                // and no line is created.
                if (!items.Any())
                    return;

                // With several candidate items the SelectContractItem view receives them together
                // with the pack id. The line is only created in PickContractItem after that view
                // closes.
                if (items.Count() > 1)
                {
                    var eventSinks = new ViewResultEventSinks();
                    eventSinks.ViewClosed += PickContractItem;

                    Controller.Action("Shipping",
                                      "SelectContractItem",
                                      new { itemList = items, packid = SelectedPack.Id },
                                      eventSinks);
                }
                else
                {
                    // A single candidate gets the line directly. PackInfo is copied from the
                    // available pack view model.
                    Items.Add(new PackListItemDataModel
                    {
                        Id = Guid.NewGuid(),
                        ContractItemId = items.First().ContractItemId,
                        PackListHeadId = Id,
                        Units = Items.Count + 1,
                        PackId = SelectedPack.Id,
                        PackInfo = SelectedPack.ConvertToType<PackDataViewModel, PackListPackModel>()
                    });

                    SetPackAlert(SelectedPack);
                    SelectedPack.BackgroundBrushColor = SelectedPack.Approved
                                                            ? RemovePacksColor
                                                            : (SolidColorBrush)
                                                              GetBrushFromResource("ListBox-Item-InSession");
                    ExistingPacks.Insert(0, SelectedPack);
                    AvailablePacks.Remove(SelectedPack);
                    RefreshPackList();
                    FindAndSelectPack();
                    // SelectedPack is read again here after RefreshPackList and FindAndSelectPack
                    // have run. A null pack leaves the balance unchanged, as
                    // GetUpdatedContractItemBalance shows.
                    UpdateContractItemBalance(SelectedPack, true); //Ran into latency issues binding these together.
                }

                RefreshPackList();
            }
        }

        /// <summary>
        /// Looks up the ItemInfoCollection entry whose id matches SelectedItemInfo and writes back
        /// its new balance as an invariant-culture string. When no entry matches, nothing changes.
        /// </summary>
        private void UpdateContractItemBalance(PackDataViewModel availPack, bool isAdd)
        {
            var contractUnit =
                ItemInfoCollection.FirstOrDefault(i => i.ContractItemId == SelectedItemInfo.ContractItemId);

            if (contractUnit != null)
            {
                var balance = GetUpdatedContractItemBalance(contractUnit.UnitOfMeasure, contractUnit.Balance,
                                                            availPack, isAdd);
                contractUnit.Balance = balance.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Parses the stored balance, and unparseable text yields zero, so the caller then stores
        /// "0". A null pack returns the parsed balance unchanged. EA and LD items move by quantity
        /// and other units by net weight. For example, with a balance of "500" and a pack net
        /// weight of 120, adding gives 380 and removing gives 620.
        /// </summary>
        private decimal GetUpdatedContractItemBalance(string unitOfMeasure, string strBalance,
                                                      PackDataViewModel pack, bool isAdd)
        {
            decimal balance;
            if (!decimal.TryParse(strBalance, out balance))
                return decimal.Zero;

            if (pack == null)
                return balance;

            if (unitOfMeasure == "EA" ||
                unitOfMeasure == "LD")
            {
                var qty = pack.Quantity;
                if (isAdd) balance -= qty; else balance += qty;
            }
            else
            {
                var weight = pack.NetWeight;
                if (isAdd) balance -= weight; else balance += weight;
            }
            return balance;
        }


        /// <summary>
        /// A WeightConversionVisitor built from each pack's own unit and the contract unit is
        /// applied to every existing and available pack. Totals are then taken from existing packs
        /// only: with gross weights 1000 and 800 and tares 50 and 40, gross is 1800, tare 90 and
        /// net 1710.
        /// </summary>
        private void CalculatePackTotals()
        {
            foreach (var pack in ExistingPacks)
                pack.Accept(new WeightConversionVisitor(pack.UnitOfMeasure, ContractUnitOfMeasure));

            foreach (var pack in AvailablePacks)
                pack.Accept(new WeightConversionVisitor(pack.UnitOfMeasure, ContractUnitOfMeasure));

            ExistingPackTotalUnits = ExistingPacks.Count();
            ExistingTotalGrossWeight = ExistingPacks.Sum(p => p.ConvertedGross);
            ExistingTotalTareWeight = ExistingPacks.Sum(p => p.ConvertedTare);

            ExistingTotalNetWeight = ExistingTotalGrossWeight - ExistingTotalTareWeight;
        }

        /// <summary>
        /// Requests packs for all contract item ids, not only the selected item, together with this
        /// pack list's id. onComplete runs only after a successful merge through
        /// SetPackingListPacks, so callers that look packs up by id see the merged lists. On
        /// failure onComplete is skipped and the error is shown unless the response suppresses it.
        /// </summary>
        protected override void LoadPackingListPacksAsync(Guid? packToAdd = null,
                                                          Action onComplete = null)
        {
            Action<GetPacksByContractItemResponse> handleResponse = response =>
                {
                    if (response.Success)
                    {
                        SetPackingListPacks(packToAdd, response);
                        if (onComplete != null)
                            onComplete();
                    }
                    else
                    {
                        if (!response.SuppressMessage)
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                };

            Func<GetPacksByContractItemResponse> getPacks = () =>
                {
                    var request = new GetPacksByContractItemRequest
                        {
                            ContractItemIds = ItemInfoCollection.Select(item => item.ContractItemId).ToList(),
                            PackListId = Id
                        };
                    // The session is processed as the request is built, immediately before the
                    // service call inside the worker function.
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this);
                    return GetPacksByContractItem(request);
                };

            AsyncWorker.Execute(getPacks, handleResponse, this);
        }

        /// <summary>
        /// Maps the header onto this view model and keeps only lines whose YardId matches the
        /// current yard. It then computes totals with a shipped-amount fetch for every contract
        /// item, and finally starts loading the packs.
        /// </summary>
        protected override void LoadPackListImplementation(GetPackingListResponse response)
        {
            Mapper.Map(response.PackList, this);
            foreach (var item in response.PackList.Items.Where(i => i.YardId == YardOptions.YardId))
            {
                var model = new PackListItemDataModel();
                Mapper.Map(item, model);
                Mapper.Map(item.PackInfo, model.PackInfo);
                model.PacksInInventory =
                    item.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                Items.Add(model);
            }

            // Passing true starts one asynchronous shipped-amount request for each contract item.
            // Each completes on its own and overwrites that item's shipped values and balance.
            CalculateContractTotals(true);

            //Async call for getting available/existing packs. Uses contract to filter the results
            LoadPackingListPacksAsync();
        }

        /// <summary>
        /// Opens the NewPackMenu action with the inventory ids of all contract items and the
        /// contract's AllowAdditionalItems flag. NewPackClosed handles the result.
        /// </summary>
        protected override void NewPack()
        {

            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += NewPackClosed;

            Controller.Action("Inventory",
                              "NewPackMenu",
                              new { inventoryIds = ItemInfoCollection.Select(item => item.InventoryId).ToList(), allowAdditionalItems = ContractAllowsAdditionalItems },
                              eventSinks);
        }

        /// <summary>
        /// The order matters. Filtering first lets both totals run over current lists, and
        /// SelectedPack is cleared last, after the recalculation.
        /// </summary>
        protected override void RefreshPackList()
        {
            FilterPacksByContractItem();

            CalculateContractTotals();
            CalculatePackTotals();

            SelectedPack = null;
        }

        /// <summary>
        /// When the newly selected pack already has a line, its contract item becomes
        /// SelectedItemInfo, and that setter re-filters the pack lists. A pack without a line
        /// leaves the current contract item selected.
        /// </summary>
        protected override void SelectedPackChanged()
        {
            base.SelectedPackChanged();

            if (SelectedPack == null)
                return;

            var listitem = Items.FirstOrDefault(itm => itm.PackId == SelectedPack.Id);

            if (listitem != null)
            {
                SelectedItemInfo = ItemInfoCollection.FirstOrDefault(
                    item => item.ContractItemId == listitem.ContractItemId);
            }
        }

        /// <summary>
        /// Each service wrapper calls one IBackOfficeService operation through ServiceHelper. A
        /// null result, or one that is not the expected type after the as cast, is replaced by
        /// PopulateNullResponse, and callers check Success instead of null.
        /// </summary>
        private static GetContractResponse GetContract(GetContractRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.GetContract(request)) as
                           GetContractResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetContractResponse>();

            return response;
        }

        /// <summary>
        /// Wrapper for the shipped-amount query. LoadContractItemShippedWeight uses it once for
        /// each contract item.
        /// </summary>
        private static GetContractItemShippedAmountsResponse GetContractItemShippedAmounts(
            GetContractItemShippedAmountsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.GetContractItemShippedAmounts(
                                                                            request)) as
                           GetContractItemShippedAmountsResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetContractItemShippedAmountsResponse>();

            return response;
        }

        /// <summary>
        /// Wrapper for the pack query that LoadPackingListPacksAsync runs on the AsyncWorker.
        /// </summary>
        private static GetPacksByContractItemResponse GetPacksByContractItem(GetPacksByContractItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.GetPacksByContractItem(request)) as
                           GetPacksByContractItemResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPacksByContractItemResponse>();
            return response;
        }

        /// <summary>
        /// Wrapper for the contract-item save. SaveNewContractItem is its only caller here and
        /// shows any failure.
        /// </summary>
        private static SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.SaveContractItem(request)) as
                           SaveContractItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveContractItemResponse>();
            return response;
        }

        /// <summary>
        /// Wrapper for the unit-of-measure lookup. AddContractItem calls it only when the inventory
        /// item has a PriceUomId.
        /// </summary>
        private static GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.GetUnitsOfMeasureItem(request)) as
                           GetUnitsOfMeasureItemResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureItemResponse>();
            return response;
        }

        /// <summary>
        /// Wrapper whose result AddContractItem uses only to count the existing contract items for
        /// the next sequence number.
        /// </summary>
        private static GetContractItemsForShipmentResponse GetContractItemsForShipment(GetContractItemsForShipmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.GetContractItemsForShipment(request)) as
                           GetContractItemsForShipmentResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<GetContractItemsForShipmentResponse>();
            return response;
        }

        /// <summary>
        /// Matches the typed number case-insensitively against either InternalPackNumber or
        /// TagNumber, searching existing packs first and then available ones. An existing match is
        /// only selected. An available match is added if approved. With no match, a search is run
        /// and the contract-item creation path may follow.
        /// </summary>
        protected override void LoadPackByTagNumber()
        {
            // Both sides are upper-cased before comparing, so "ab12" typed matches an internal
            // number "AB12". Tag numbers are turned into invariant-culture text before the
            // comparison.
            SelectedPack = ExistingPacks.FirstOrDefault(pack => pack.InternalPackNumber.ToUpper() == InternalPackNumber.ToUpper() ||
                                                                pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToUpper() == InternalPackNumber.ToUpper());
            if (SelectedPack == null)
            {
                SelectedPack =
                    AvailablePacks.FirstOrDefault(
                        pack =>
                        pack.InternalPackNumber.ToUpper() == InternalPackNumber.ToUpper() ||
                        pack.TagNumber.ToString(CultureInfo.InvariantCulture).ToUpper() == InternalPackNumber.ToUpper());
                if (SelectedPack != null)
                {
                    // An unapproved available pack is refused with a warning and is neither added
                    // nor selected for adding.
                    if (!SelectedPack.Approved)
                    {
                        MessageBoxHelper.ShowWarning("This pack is in another user's session and can't be added at this time", "Pack in Session");
                        return;
                    }

                    AddToPackList();
                    FindAndSelectPack();
                }
                else
                {
                    // After SearchForPack the code reads SelectedPack to learn whether the search
                    // found a pack outside both lists.
                    SearchForPack();
                    if (SelectedPack != null)
                    {
                        // The id is captured before the dialog, because SelectedPack can change
                        // before the asynchronous reload callback runs.
                        var selectedPackId = SelectedPack.Id;
                        if (ContractAllowsAdditionalItems)
                        {
                            var inventoryItem = GetInventoryItemById(SelectedPack.InventoryId);
                            if (inventoryItem != null)
                            {
                                MessageBoxHelper.ShowQuestion(
                                    String.Format("Save {0} as a contract item", inventoryItem.PrintDescription),
                                    "Save New Contract Item",
                                    MessageBoxButtons.YesNoCancel,
                                     result =>
                                         {
                                             if (result.ModelMessageBox.Result ==
                                                 MessageBoxResults.Yes)
                                             {
                                                 // AddContractItem also returns true when an item for
                                                 // this inventory already exists. In that case the
                                                 // reload and add go ahead without saving anything
                                                 // new.
                                                 if (AddContractItem(inventoryItem))
                                                 {
                                                     // The available list is emptied so the reload rebuilds
                                                     // it against the contract items, including the
                                                     // item just added. Existing packs are kept.
                                                     AvailablePacks.Clear();
                                                     
                                                     LoadPackingListPacksAsync(null,
                                                     () =>
                                                     {
                                                         // After the reload the pack is looked up by the
                                                         // captured id. If it is not among the available
                                                         // packs, SelectedPack becomes null before
                                                         // AddToPackList runs.
                                                         SelectedPack = AvailablePacks.FirstOrDefault(p => p.Id == selectedPackId);

                                                         AddToPackList();
                                                         FindAndSelectPack(selectedPackId);
                                                     });
                                                 }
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
                            MessageBoxHelper.ShowWarning("The contract does not allow new materials to be added.",
                                                            "Contract Warning");
                        }
                    }
                    else
                    {
                        // The text template gets its <br> markers replaced with line breaks and
                        // <#> replaced with the number the user typed.
                        MessageBoxHelper.ShowWarning(
                            Helper.GetTextOptionsText(TextBindingName.TagNumberNotFound)
                                  .Replace("<br>", Environment.NewLine)
                                  .Replace("<#>", InternalPackNumber),
                            "Tag Number Not Found");
                    }
                }
            }
            else
            {
                FindAndSelectPack();
            }
        }

        /// <summary>
        /// Returns false for null input and true at once when an item with this inventory already
        /// exists. Otherwise it builds a new in-effect contract item with zero weight and amount
        /// and recovery 100, and saves it. Its sequence is the current contract-item count plus
        /// one, so with 4 items the new one is 5.
        /// </summary>
        private bool AddContractItem(InventoryInformation inventoryInformation)
        {
            if(inventoryInformation == null)
                return false;
            if (ItemInfoCollection.Any(x => x.InventoryId == inventoryInformation.Id))
                return true;

            // Without a PriceUomId a successful response with null units is made locally, which
            // makes the new item fall back to the contract's own unit and unit id.
            var getUnitsResponse = inventoryInformation.PriceUomId == null
                                       ? new GetUnitsOfMeasureItemResponse
                                             {
                                                 Success = true, UnitsofMeasure = null
                                             }
                                       : GetUnitsOfMeasureItem(
                                           new GetUnitsOfMeasureItemRequest() { Id = inventoryInformation.PriceUomId.Value });

            if (getUnitsResponse.Success)
            {
                var getContractItemsResponse = GetContractItemsForShipment(new GetContractItemsForShipmentRequest{ContractId = ContractHeadId});
                if (getContractItemsResponse.Success)
                {
                    var contractInformation = new ContractItemInformation
                    {
                        Id = Guid.NewGuid(),
                        InventoryId = inventoryInformation.Id,
                        InventoryCode = inventoryInformation.Code,
                        ContractHeadId = ContractHeadId,
                        UnitOfMeasureId = getUnitsResponse.UnitsofMeasure != null ? getUnitsResponse.UnitsofMeasure.Id : ContractUnitOfMeasureId,
                        ContractItemStatus = (int)ContractItemStatus.InEffect,
                        UnitOfMeasure = getUnitsResponse.UnitsofMeasure != null ? getUnitsResponse.UnitsofMeasure.Code : ContractUnitOfMeasure, // capture it here so I can pass it on
                        Description = inventoryInformation.PrintDescription,
                        Price = inventoryInformation.Price,
                        ExtendedAmount = 0,
                        DateCreated = DateHelper.Now(),
                        Sequence = getContractItemsResponse.ContractItems.Count + 1, // Take the contract items on the shipment info and add 1 to get the sequence
                        OrderWeight = 0,
                        YardId = inventoryInformation.YardId,
                        ExpectedShipments = null,
                        RecoveryPercentage = 100
                    };

                    var saveContractItemResponse = SaveNewContractItem(contractInformation);

                    if (saveContractItemResponse.Success)
                    {
                        // The new entry starts with zero order, shipped and balance strings, and
                        // CalculateContractTotals(true) below then fetches its shipped amounts.
                        ItemInfoCollection.Add(new PackListContractItemInfo
                        {
                            ContractItemId = contractInformation.Id,
                            UnitOfMeasureId = contractInformation.UnitOfMeasureId,
                            UnitOfMeasure = contractInformation.UnitOfMeasure,
                            OrderWeight = "0",
                            ShippedWeight = "0",
                            Balance = "0",
                            InventoryId = contractInformation.InventoryId,
                            InventoryCode = contractInformation.InventoryCode,
                            Description = contractInformation.Description,
                            Sequence = contractInformation.Sequence,
                        });
                        NotifyChanged("ItemInfoCollection");
                        // Selecting the new item re-filters the lists to its inventory, so the
                        // pack that prompted the save can appear among the available packs.
                        SelectedItemInfo = ItemInfoCollection.FirstOrDefault(x => x.ContractItemId == contractInformation.Id);
                        FilterPacksByContractItem();
                        CalculateContractTotals(true);

                    }
                    // Returns the save result. On failure SaveNewContractItem has already shown
                    // the error, so no second message is shown.
                    return saveContractItemResponse.Success;
                }
                // Reached only when the contract-items fetch failed. The unit lookup had
                // succeeded.
                MessageBoxHelper.ShowError(getContractItemsResponse.FailureInformation, "Contract Item Load Error");
            }
            else
            {
                MessageBoxHelper.ShowError(getUnitsResponse.FailureInformation, "Contract Item Load Error");
            }
            return false;
        }

        /// <summary>
        /// Parses ContractUnitOfMeasure as a ConversionWeight name, which throws for a null or
        /// unknown name. For each contract item the accumulators are reset, then every line
        /// assigned to it adds its gross and tare converted into the contract unit, its quantity
        /// only for EA or LD items, and a count of its lines.
        /// </summary>
        private void CalculateContractTotals(bool loadShippedWeight = false)
        {
            var convertTo = (ConversionWeight) Enum.Parse(typeof (ConversionWeight), ContractUnitOfMeasure);

            foreach (var item in ItemInfoCollection) // each contract unit
            {
                var packsForItem =
                    Items
                        .Where(itm => itm.ContractItemId == item.ContractItemId)
                        .ToList();

                item.GrossFromPack = 0.0M;
                item.TareFromPack = 0.0M;
                item.PackListUnits = 0;
                item.QuantityFromPack = 0.0M;

                packsForItem.ForEach(i =>
                    {
                        // Each line converts from its own unit, which the base class's
                        // GetConversionWeight supplies.
                        var convertFrom = GetConversionWeight(i);

                        item.GrossFromPack += UnitConverter.ConvertToUnit(i.PackInfo.GrossWeight, convertFrom, convertTo);
                        item.TareFromPack += UnitConverter.ConvertToUnit(i.PackInfo.TareWeight, convertFrom, convertTo);

                        if (item.UnitOfMeasure == "EA" ||
                            item.UnitOfMeasure == "LD")
                            item.QuantityFromPack += (i.PackInfo.Quantity);
                    });

                // Counts the lines assigned to this item. The count is not taken from pack
                // quantities.
                item.PackListUnits = packsForItem.Count;

                if (loadShippedWeight)
                    LoadContractItemShippedWeight(item.ContractItemId);
            }

            // Header totals add up the per-item values, so a line whose ContractItemId matches no
            // contract item is left out of the totals.
            TotalGrossWeight = ItemInfoCollection.Sum(item => item.GrossFromPack);
            TotalTareWeight = ItemInfoCollection.Sum(item => item.TareFromPack);
            TotalNetWeight = TotalGrossWeight - TotalTareWeight;

            ListTotalUnitsDisplay = ItemInfoCollection.Sum(item => item.PackListUnits);

            // Convert.ToDecimal uses the current culture and turns a null string into 0.
            // Non-numeric text throws FormatException, which is logged here, and if the failure
            // comes from OrderWeight, TotalBalanceWeight has already been updated.
            try
            {
                TotalBalanceWeight =
                    ItemInfoCollection.Sum(item => Convert.ToDecimal(item.Balance));

                TotalContractWeight =
                    ItemInfoCollection.Sum(item => Convert.ToDecimal(item.OrderWeight));
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
            }

            NotifyChanged("ItemInfoCollection");
            NotifyChanged("SelectedContractItems");
        }

        /// <summary>
        /// Available packs are narrowed to the selected item's InventoryId. Existing packs are
        /// narrowed to those with a line on the selected ContractItemId, so an existing pack of the
        /// same inventory assigned to another item is left out.
        /// </summary>
        private void FilterPacksByContractItem()
        {
            if (SelectedItemInfo == null)
                return;

            FilteredAvailablePacks =
                new ObservableCollection<PackDataViewModel>(AvailablePacks
                                                                .Where(pack => pack.InventoryId ==
                                                                               SelectedItemInfo.InventoryId)
                                                                .ToList());

            var packItems = Items.Where(item => item.ContractItemId == SelectedItemInfo.ContractItemId).ToList();

            FilteredExistingPacks =
                new ObservableCollection<PackDataViewModel>(ExistingPacks
                                                                .Where(pack => packItems.Any(itm => itm.PackId == pack.Id))
                                                                .ToList());
        }

        /// <summary>
        /// Processes the session for the contract id and fetches the contract with session
        /// validation skipped. It then builds a ContractHeadDataModel from the items and shipments
        /// for the current yard and from all pack lists, and passes it to LoadContractPackData. On
        /// failure an error is shown and no pack data is loaded.
        /// </summary>
        private void LoadContract(Guid cid,
                                  Guid packlistId)
        {
            SessionHelper.ProcessSession(CurrentSession, cid, this);
            Action<GetContractResponse> handleResponse = response =>
            {
                if (response.Success)
                {
                    var contractHeadData = new ContractHeadDataModel();
                    Mapper.Map(response.Contract, contractHeadData);

                    // The head's selected unit is matched by id from its unit list, and an
                    // unmatched id leaves it null.
                    contractHeadData.SelectedUnit = contractHeadData.CommodityUnitList.FirstOrDefault(
                                        unit => unit.Id == contractHeadData.UnitOfMeasureId);

                    foreach (var item in response.Contract.ContractItems.Where(c=>c.YardId == YardOptions.YardId))
                    {
                        var contractItem = new ContractItemDataModel(contractHeadData)
                        {
                            IsSaved = true,
                            Id = item.Id,
                            ContractHeadId = item.ContractHeadId,
                            ContractItemStatus = (ContractItemStatus)item.ContractItemStatus,
                            DateCreated = item.DateCreated,
                            Description = item.Description,
                            ExpectedShipments = item.ExpectedShipments,
                            ExtendedAmount = item.ExtendedAmount,
                            MaterialDisplay = item.InventoryCode,
                            InventoryId = item.InventoryId,
                            OrderWeight = item.OrderWeight,
                            Price = item.Price,
                            Sequence = item.Sequence,
                            UnitOfMeasure = item.UnitOfMeasure,
                            UnitOfMeasureId = item.UnitOfMeasureId,
                            YardId = item.YardId

                        };
                        // The inventory and unit selections are matched by id. Without a match the
                        // selection is left null.
                        contractItem.SelectedInventory = contractItem.InventoryList.FirstOrDefault(
                            itm => itm.Id == item.InventoryId);

                        contractItem.SelectedUnit = contractItem.CommodityUnitList.FirstOrDefault(
                            itm => itm.Id == item.UnitOfMeasureId);

                        contractHeadData.ContractItems.Add(contractItem);
                    }

                    //Add Shipments
                    foreach (var shipment in response.Shipments.Where(s=>s.YardId == YardOptions.YardId))
                    {
                        var item = new ShipmentHeadDataModel();
                        Mapper.Map(shipment, item);
                        foreach (var i in shipment.ShipmentItems)
                        {
                            var model = new ShipmentItemDataModel();
                            Mapper.Map(i, model);
                            item.ShipmentItems.Add(model);
                        }
                        contractHeadData.FullShipmentList.Add(item);
                        // The filter is set on each pass, so it is assigned only when at least one
                        // shipment belongs to the current yard.
                        contractHeadData.ShipmentFilter = ShipmentFilters.All;
                    }

                    //Add Lists
                    foreach (var plist in response.PackLists)
                    {
                        var item = new PackListHeadDataModel();
                        Mapper.Map(plist, item);
                        foreach (var i in plist.Items)
                        {
                            var model = new PackListItemDataModel();
                            Mapper.Map(i, model);
                            Mapper.Map(i.PackInfo, model.PackInfo);
                            model.PacksInInventory = i.PacksInInventory.ConvertListType<PackListPackInformation, PackListPackModel>();
                            item.Items.Add(model);
                        }                        
                        contractHeadData.PackListDataList.Add(item);
                    }

                    // Billed shipments take the sum of their items' stored amounts. Others add
                    // each line's net weight converted into its contract item's unit times that
                    // item's price, so 2 converted units at a price of 150 add 300. First throws
                    // when no loaded contract item matches a line's ContractItemId.
                    foreach (var sh in contractHeadData.ShipmentsDataList)
                    {
                        if (sh.ShipmentStatus == ShipmentStatus.Billed)
                        {
                            sh.ExtendedAmount = sh.ShipmentItems.Sum(s => s.ExtendedAmount);
                        }
                        else
                        {
                            foreach (var lineItem in sh.ShipmentItems)
                            {
                                var convertFromUnit =
                                    UnitOfMeasureHelper.GetConversionWeightEnum(lineItem.UnitOfMeasure);
                                var convertToUnit =
                                    UnitOfMeasureHelper.GetConversionWeightEnum(
                                        contractHeadData.ContractItems.First(x => x.Id == lineItem.ContractItemId).
                                                         UnitOfMeasure);
                                var itemPrice =
                                    contractHeadData.ContractItems.First(x => x.Id == lineItem.ContractItemId).Price;

                                sh.ExtendedAmount +=
                                    UnitConverter.ConvertToUnit(lineItem.TotalNetWeight,
                                                                convertFromUnit,
                                                                convertToUnit) *
                                    itemPrice;
                            }
                        }
                    }

                    // Defaults are computed for each item first, because LoadContractPackData
                    // reads OrderWeightDefault, ShipWeightDefault and BalanceWeightDefault.
                    foreach (var item in contractHeadData.ContractItems)
                    {
                        item.CalculateDefaults();
                    }
                    contractHeadData.CalculateTotals();
                    LoadContractPackData(contractHeadData, packlistId);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            };

            Func<GetContractResponse> getContract = () => GetContract(new GetContractRequest { Id = cid, SkipSessionValidation = true});

            AsyncWorker.Execute(getContract, handleResponse, this);
        }

        /// <summary>
        /// Runs without reporting failure: an unsuccessful response is ignored and the item keeps
        /// its previous shipped values and balance.
        /// </summary>
        private void LoadContractItemShippedWeight(Guid id)
        {
            Action<GetContractItemShippedAmountsResponse> handleGetContractItemShippedResponse =
                response =>
                {
                    if (response.Success)
                    {
                        SetContractItemShippedAmounts(response);
                    }
                };

            Func<GetContractItemShippedAmountsResponse> getContractItemShippedAmounts =
                () =>
                GetContractItemShippedAmounts(new GetContractItemShippedAmountsRequest { ContractItemId = id });

            AsyncWorker.Execute(getContractItemShippedAmounts, handleGetContractItemShippedResponse);
        }

        /// <summary>
        /// Projects each contract item into a PackListContractItemInfo using its computed defaults.
        /// Enum.Parse throws if a pack's unit or the contract's unit is not a ConversionWeight
        /// name, and CalculateContractTotals later resets and recomputes GrossFromPack,
        /// TareFromPack and PackListUnits.
        /// </summary>
        private void LoadContractPackData(ContractHeadDataModel contractInfo, Guid plistId)
        {
            var contractItemInfoList = contractInfo.ContractItems.Select(item => new PackListContractItemInfo
                {
                    ContractItemId = item.Id,
                    UnitOfMeasureId = item.UnitOfMeasureId,
                    UnitOfMeasure = item.UnitOfMeasure,
                    OrderWeight = item.OrderWeightDefault,
                    ShippedWeight = item.ShipWeightDefault,
                    Balance = item.BalanceWeightDefault,
                    InventoryId = item.InventoryId,
                    InventoryCode = item.MaterialDisplay,
                    Description = item.Description,
                    Sequence = item.Sequence,
                    GrossFromPack =
                        contractInfo.PackListDataList.SelectMany(
                            list => list.Items.Where(itm => itm.ContractItemId == itm.Id)).Sum(
                                pl => (UnitConverter.ConvertToUnit(
                                        pl.PackInfo.GrossWeight,
                                        (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure),
                                        (ConversionWeight)Enum.Parse(typeof(ConversionWeight), contractInfo.UnitOfMeasure)))),
                    TareFromPack =
                        contractInfo.PackListDataList.SelectMany(
                            list => list.Items.Where(itm => itm.ContractItemId == itm.Id)).Sum(
                                pl => (UnitConverter.ConvertToUnit(
                                        pl.PackInfo.TareWeight,
                                        (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure),
                                        (ConversionWeight)Enum.Parse(typeof(ConversionWeight), contractInfo.UnitOfMeasure)))),
                    PackListUnits =
                        contractInfo.PackListDataList.SelectMany(
                            list => list.Items.Where(itm => itm.ContractItemId == itm.Id)).Count()
                }).ToList();

            // The contract fields are set before the collection and the load, so totals computed
            // during the pack-list load use the contract's unit.
            ContractHeadId = contractInfo.Id;
            ContractUnitOfMeasure = contractInfo.UnitOfMeasure;
            ContractUnitOfMeasureId = contractInfo.UnitOfMeasureId;

            // Replaces the whole collection, sorted by description in the same way as the first
            // constructor.
            ItemInfoCollection =
                new ObservableCollection<PackListContractItemInfo>(contractItemInfoList.OrderBy(c => c.Description));

            // Same choice as the first constructor: a new list gets a number and an existing list
            // is loaded by plistId.
            if (Id == Guid.Empty)
                GetNextNumber();
            else
                LoadPackList(plistId);
        }

        /// <summary>
        /// Handles the new-pack dialog. Only packs that were saved and closed carry on.
        /// How many contract items carry the pack's inventory decides the path: more than one opens
        /// the picker, exactly one adds the pack directly, and none offers to create a contract
        /// item if the contract allows it.
        /// </summary>
        private void NewPackClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryPackViewModel;
            if (viewModel == null)
                return;

            //If no pack push out.
            if (viewModel.PackInfo == null || viewModel.PackInfo.Id == Guid.Empty)
                return;

            // Only a closed pack continues. A pack left open from the dialog is ignored.
            if (viewModel.PackInfo.PackStatus != PackStatus.Closed)
                return;

            var itemCount = ItemInfoCollection.Where(item => item.InventoryId == viewModel.PackInfo.InventoryId).ToList();
            if (itemCount.Count > 1)
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed += PickContractItem;

                Controller.Action("Shipping",
                                  "SelectContractItem",
                                  new { itemList = itemCount, packid = viewModel.PackInfo.Id },
                                  eventSinks);
            }
            else if(itemCount.Count == 1)
            {
                // The line is created before the reload. The reload receives this pack as
                // packToAdd, so SetPackingListPacks places it directly in ExistingPacks when it is
                // new to both lists.
                Items.Add(new PackListItemDataModel
                    {
                        Id = Guid.NewGuid(),
                        ContractItemId = itemCount.First().ContractItemId,
                        PackListHeadId = Id,
                        Units = Items.Count + 1,
                        PackId = viewModel.PackInfo.Id,
                        PackInfo = viewModel.PackInfo.ConvertToType<PackDataViewModel, PackListPackModel>()
                    });
                LoadPackingListPacksAsync(viewModel.PackInfo.Id,
                    () =>
                    {
                        SelectedPack =
                            AvailablePacks.FirstOrDefault(p=>p.Id == viewModel.PackId);

                        AddToPackList();
                        FindAndSelectPack(viewModel.PackInfo.Id);
                    });
            }
            else //else contract item doesn't exist. Save new item or exit method.
            {
                if (ContractAllowsAdditionalItems)
                {
                    var inventoryItem = GetInventoryItemById(viewModel.PackInfo.InventoryId);
                    if (inventoryItem != null)
                    {
                        MessageBoxHelper.ShowQuestion(
                            String.Format("Save {0} as a contract item", inventoryItem.PrintDescription),
                            "Save New Contract Item",
                            MessageBoxButtons.YesNoCancel,
                            result =>
                            {
                                if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                                {
                                    if (AddContractItem(inventoryItem))
                                    {
                                        // Starts over with an empty available list, as in
                                        // LoadPackByTagNumber. The callback then looks the pack up
                                        // by id.
                                        AvailablePacks.Clear();

                                        LoadPackingListPacksAsync(null,
                                                               () =>
                                                               {
                                                                   SelectedPack =
                                                                   AvailablePacks.FirstOrDefault(
                                                                       p => p.Id == viewModel.PackId);

                                                                   AddToPackList();
                                                                   FindAndSelectPack(viewModel.PackId);
                                                               });
                                    }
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
        /// Handles the picker's close. A missing model or selection adds nothing. Otherwise the
        /// pack is loaded, a line is created on the chosen item, that item's balance is reduced,
        /// and the pack is moved into the existing list, either directly or through a reload.
        /// </summary>
        private void PickContractItem(object sender, ViewResultEventArgs args)
        {
            var result = args.ViewResult.Model as SelectContractItemViewModel;

            if (result == null)
                return;

            if (result.SelectedItem == null)
                return;

            var pack = LoadPack(result.PackId);

            Items.Add(new PackListItemDataModel
            {
                Id = Guid.NewGuid(),
                ContractItemId = result.SelectedItem.ContractItemId,
                PackListHeadId = Id,
                Units = Items.Count,
                PackId = result.PackId,
                PackInfo = pack.ConvertToType<PackListPackInformation, PackListPackModel>()
            });

            if (pack != null)
            {
                var selected = AvailablePacks.FirstOrDefault(p => p.Id == pack.Id);
                var chosenItem = ItemInfoCollection.FirstOrDefault(i => i.ContractItemId == result.SelectedItem.ContractItemId);
                if (chosenItem != null)
                    chosenItem.Balance = GetUpdatedContractItemBalance(chosenItem.UnitOfMeasure, chosenItem.Balance,
                                                                       selected ?? pack.ConvertToType<PackListPackInformation, PackDataViewModel>(),
                                                                       true).ToString(CultureInfo.InvariantCulture);
                // A pack that is not yet available is fetched by reloading with packToAdd, which
                // puts it straight into ExistingPacks. It is then selected in the completion
                // callback.
                if (selected == null)
                {
                    LoadPackingListPacksAsync(pack.Id, () => FindAndSelectPack(pack.Id));
                }
                else
                {
                    InsertPackIntoExistingPacks(selected);
                }
            }

            RefreshPackList();
            FindAndSelectPack();
        }

        /// <summary>
        /// Saves one contract item. On failure the error is shown here, and the response is
        /// returned either way so the caller can branch on Success.
        /// </summary>
        private FenlaRa.Service.Contracts.BackOffice.SaveContractItemResponse SaveNewContractItem(ContractItemInformation itm)
        {
            var request = new SaveContractItemRequest { ContractItem = itm };
            var response = SaveContractItem(request);

            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);

            return response;
        }

        /// <summary>
        /// Stores the shipped values as invariant-culture strings, then sets Balance to OrderWeight
        /// minus shipped, using quantity for EA or LD and weight otherwise. For example, an order
        /// of 40000 with 12500 shipped gives "27500". If OrderWeight does not parse, Balance is
        /// left as it was.
        /// </summary>
        private void SetContractItemShippedAmounts(GetContractItemShippedAmountsResponse response)
        {
            var item = ItemInfoCollection.FirstOrDefault(i => i.ContractItemId == response.ContractItemId);

            if (item != null)
            {
                item.ShippedQuantity = response.ShippedQuantity.ToString(CultureInfo.InvariantCulture);
                item.ShippedWeight = response.ShippedWeight.ToString(CultureInfo.InvariantCulture);

                decimal parsedOrderWeight;
                if (!decimal.TryParse(item.OrderWeight, out parsedOrderWeight))
                    return;

                if (item.UnitOfMeasure == "EA" ||
                    item.UnitOfMeasure == "LD")
                {
                    decimal parsedShippedQty;
                    if (decimal.TryParse(item.ShippedQuantity, out parsedShippedQty))
                        item.Balance = (parsedOrderWeight - parsedShippedQty).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    decimal parsedShippedWeight;
                    if (decimal.TryParse(item.ShippedWeight, out parsedShippedWeight))
                        item.Balance = (parsedOrderWeight - parsedShippedWeight).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Merges a pack response into the lists and skips any pack id already present in either
        /// list. Available packs are handled newest first, and packToAdd is moved straight into
        /// ExistingPacks and marked as on the list. Packs already on the list are added as
        /// existing. Totals, filters and the default item selection follow.
        /// </summary>
        private void SetPackingListPacks(Guid? packToAdd, GetPacksByContractItemResponse response)
        {
            SessionHelper.UpdateSessionOnServiceValidation(
                CurrentSession,
                response.CurrentSession);

            foreach (var pack in response.AvailablePacks.OrderByDescending(p => p.DateCreated))
            {
                if (!AvailablePacks.Any(p => p.Id == pack.Id) &&
                    !ExistingPacks.Any(p => p.Id == pack.Id))
                {
                    var mappedPack = new PackDataViewModel();
                    Mapper.Map(pack, mappedPack);
                    mappedPack.IsOnPackList = false;

                    mappedPack.BackgroundBrushColor = mappedPack.Approved
                                                          ? AddPacksColor
                                                          : (SolidColorBrush)
                                                            GetBrushFromResource("ListBox-Item-InSession");

                    SetPackAlert(mappedPack);

                    if (packToAdd.HasValue && pack.Id == packToAdd.Value)
                    {
                        mappedPack.BackgroundBrushColor = mappedPack.Approved
                                                              ? RemovePacksColor
                                                              : (SolidColorBrush)
                                                                GetBrushFromResource("ListBox-Item-InSession");
                        mappedPack.IsOnPackList = true;
                        ExistingPacks.Add(mappedPack);
                    }
                    else
                    {
                        AvailablePacks.Add(mappedPack);
                    }
                }
            }
            
            foreach (var pack in response.ExistingPacks)
            {
                if (!AvailablePacks.Any(p => p.Id == pack.Id) &&
                    !ExistingPacks.Any(p => p.Id == pack.Id))
                {
                    var mappedPack = new PackDataViewModel();
                    Mapper.Map(pack, mappedPack);
                    mappedPack.BackgroundBrushColor = mappedPack.Approved
                                                          ? RemovePacksColor
                                                          : (SolidColorBrush)
                                                            GetBrushFromResource("ListBox-Item-InSession");
                    mappedPack.IsOnPackList = true;
                    SetPackAlert(mappedPack);

                    ExistingPacks.Add(mappedPack);


                    var removePack = AvailablePacks.FirstOrDefault(pk => pk.Id == pack.Id);
                    AvailablePacks.Remove(removePack);
                    FilteredAvailablePacks.Remove(removePack);
                }
            }


            // Pack totals are computed before AvailablePacks is rebuilt, as the region heading
            // requires.
            CalculatePackTotals();

            #region Reorder the available packs AFTER CalculateTotals

            var tmpPacks = AvailablePacks.ToList();

            // A new collection instance with the same packs in the same order replaces
            // AvailablePacks.
            AvailablePacks = new ObservableCollection<PackDataViewModel>();
            tmpPacks.ForEach(pk => AvailablePacks.Add(pk));
            #endregion


            RefreshPackList();

            NotifyChanged("");

            // When nothing is selected yet, the first contract item by description is selected,
            // and its setter filters the lists.
            if (SelectedItemInfo == null)
                SelectedItemInfo = ItemInfoCollection.FirstOrDefault();
        }

        /// <summary>
        /// Does nothing while NotInvoiced is false. Otherwise it maps the header and every line
        /// with its pack info into a SavePackListRequest on the worker and saves it. On success it
        /// shows a status message and then either refreshes or closes the view, depending on close.
        /// </summary>
        protected override void UpdatePackList(bool close = false)
        {
            // Do not save if invoice created
            if (!NotInvoiced)
                return;

            Func<SavePackListResponse> savePackingList = () =>
            {
                var request = new SavePackListRequest();
                // The session is processed with the pack list id while the request is built, just
                // before the save call.
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this);
                var packListRequest = request;

                Mapper.Map(this, packListRequest.PackList);
                foreach (var item in Items)
                {
                    var model = new PackListItemInformation();
                    Mapper.Map(item, model);
                    Mapper.Map(item.PackInfo, model.PackInfo);
                    packListRequest.PackList.Items.Add(model);
                }
                return SavePackList(packListRequest);
            };

            Action<SavePackListResponse> handleSavepackList = response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.RecordSuccessfullySaved));
                        if (!close)
                        {
                            RefreshPackList();
                        }
                        else
                        {
                            Controller.CloseViewForModel(this);
                        }
                    }
                    else
                    {
                        // A failed save leaves the view open and shows the error unless the
                        // response suppresses it.
                        if (!response.SuppressMessage)
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                };
            AsyncWorker.Execute(savePackingList, handleSavepackList, this);
        }
        
    }
}
