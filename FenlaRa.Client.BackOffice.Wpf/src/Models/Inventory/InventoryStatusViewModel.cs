/*
 * Drives a back-office screen that shows one inventory item's month-to-date status next to a
 * yard-filtered, name-sorted list of active items. LoadInventoryList fills InventoryList from the
 * service and then sets SelectedInventory, whose setter calls LoadData. LoadData maps the status
 * response into the section objects, and CalculateTotals then derives Totals and the three
 * available-for-sale displays from them. The actions built in Initialize open reports, pack
 * details and the adjustments editor for the selected item, or recalculate it. Recalculating
 * reloads the list with the current item reselected, which runs the same load chain again.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Report;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using TextOptions = FenlaRa.Client.BackOffice.Wpf.TextOptions;

    /// <summary>
    /// Inventory Status view model
    /// </summary>
    public class InventoryStatusViewModel : InventoryModel
    {
        /// <summary>Constructor</summary>
        public InventoryStatusViewModel() => Initialize();

        /// <summary> display screen </summary>
        /// <param name="inventoryId"> load the inventory </param>
        /// <param name="yardId"> set select yard </param>
        public InventoryStatusViewModel(Guid inventoryId, Guid yardId)
        {
            // These ids stay fixed for the model's life. LoadInventoryList selects
            // LoadedInventoryId unless it is told to keep the previous choice, and the report
            // actions fall back to it when the selected item has an empty id.
            LoadedInventoryId = inventoryId;
            // The shrunk/unshrunk and shipment reports filter by this yard rather than
            // SelectedYard; the parameterless constructor leaves it and LoadedInventoryId at
            // Guid.Empty.
            LoadedYardId = yardId;
            // Initialize reads the display texts through TextOptions lookups that use First, which
            // throws InvalidOperationException when a binding code has no entry, so a missing text
            // entry makes construction fail.
            Initialize();
        }

        /// <summary>Attempted inventory Id</summary>
        public Guid LoadedInventoryId;

        /// <summary>The inventory yard</summary>
        public Guid LoadedYardId;

        /// <summary>Color for cells with values</summary>
        public SolidColorBrush ValueBackground { get; set; }

        /// <summary>Color for cells with weights</summary>
        public SolidColorBrush WeightBackground { get; set; }

        /// <summary>Formats the view's title</summary>
        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus).Text;

        /// <summary>Formats the loose display</summary>
        public string LooseDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_Loose).Text;

        /// <summary>Formats the packed display</summary>
        public string PackedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_Packed).Text;

        /// <summary>Formats the total display</summary>
        public string TotalDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_Total).Text;

        /// <summary>Formats the value display</summary>
        public string ValueDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_Value).Text;

        /// <summary>Formats the Per Display</summary>
        public string PerDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_Per).Text;

        /// <summary>Formats the weight in display</summary>
        public string UnitDisplay => "Weight In " + UnitOfMeasure;

        /// <summary>Formats the Average Cost Per Display</summary>
        public string AverageCostDisplay => PerDisplay + " " + UnitOfMeasure;

        /// <summary>Formats the contract status display</summary>
        public string ContractStatusDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_ContractStatus).Text;

        /// <summary>Formats the MTD Processed display</summary>
        public string MtdProcessedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_MtdProcessed).Text;

        /// <summary>Formats the MTD Purchases display</summary>
        public string MtdPurchaseDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_MtdPurchases).Text;

        /// <summary>Formats the MTD Shipments display</summary>
        public string MtdShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_MtdShipments).Text;

        /// <summary>Formats the MTD Transfers display</summary>
        public string MtdTransferDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_MtdTransfers).Text;

        /// <summary>Formats the MTD Adjustments display</summary>
        public string MtdAdjustmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_MtdAdjustments).Text;

        /// <summary>Formats the On Hand Beginning display</summary>
        public string OnHandBeginDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthOnHandBeginning).Text;

        /// <summary>Formats the On Hand Actual (current) display</summary>
        public string OnHandActualDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthOnHandActual).Text;

        /// <summary>Formats the sold not shipped display</summary>
        public string SoldNotShippedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_SoldNotShipped).Text;

        /// <summary>Formats the available for sale display</summary>
        public string AvailableForSaleDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CurrentMonthInventoryStatus_AvailableForSale).Text;

        /// <summary>Formats the current inventory date display</summary>
        public string CurrentInventoryDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AboutDate).Text;

        /// <summary>Holds the unit of measure print display</summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>Holds the available for sale available information for display</summary>
        public StringColor AvailableCumulativeNetDisplay { get; set; }

        /// <summary>Holds the available cost for sale available information for display</summary>
        public StringColor AvailableCostDisplay { get; set; }

        /// <summary>Holds the available average cost information for display</summary>
        public StringColor AvailableAverageCostDisplay { get; set; }

        /// <summary>Holds the Purchase status data</summary>
        public InventoryStatusDataViewModel Purchases { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Processed status data</summary>
        public InventoryStatusDataViewModel Processed { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Shipments status data</summary>
        public InventoryStatusDataViewModel Shipments { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Transfers status data</summary>
        public InventoryStatusDataViewModel Transfers { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Adjustments status data</summary>
        public InventoryStatusDataViewModel Adjustments { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Beginning Status data</summary>
        public InventoryStatusDataViewModel Beginning { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Totals data</summary>
        public InventoryStatusDataViewModel Totals { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the Contracts data</summary>
        public InventoryStatusDataViewModel Contracts { get; set; } = new InventoryStatusDataViewModel();

        /// <summary>Holds the inventory collection view source</summary>
        public CollectionViewSource InventoryView { get; set; }

        /// <summary>Holds the inventory item collection</summary>
        private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();

        /// <summary>Holds the inventory item collection</summary>
        public ObservableCollection<InventoryQuickListDataModel> InventoryList
        {
            // Returns the same collection that LoadInventoryList clears and refills in place and
            // then assigns as InventoryView.Source.
            get { return _inventoryList; }

            set
            {
                // Replacing the collection raises a change notification, but InventoryView.Source
                // is only reassigned in LoadInventoryList's callback, so the filtered view keeps
                // its previous source until the next list load.
                _inventoryList = value;
                NotifyChanged(nameof(InventoryList));
            }
        }

        /// <summary>Holds the selected inventory</summary>
        private InventoryQuickListDataModel _selectedInventory;

        /// <summary>Holds the selected inventory</summary>
        public InventoryQuickListDataModel SelectedInventory
        {
            get { return _selectedInventory; }

            set
            {
                // The field is set before the null check, so clearing the selection stores null,
                // raises the change notification and refreshes the action states without loading.
                _selectedInventory = value;
                // Clearing the selection takes this early exit, which skips LoadData, so the
                // section figures keep the values of the last loaded item.
                if (_selectedInventory == null)
                {
                    NotifyChanged(nameof(SelectedInventory));
                    InvalidateAllActions();
                    return;
                }

                // LoadData hands the status call to AsyncWorker, so the notification and action
                // refresh below run once the call is started; the figures reach the view later
                // through LoadData's own notification.
                LoadData(SelectedInventory.Id);
                NotifyChanged(nameof(SelectedInventory));

                // as the inventory changes, the available actions change
                InvalidateAllActions();
            }
        }

        /// <summary>Initialize the class</summary>
        private void Initialize()
        {
            // Value cells are painted yellow and weight cells pale turquoise through these
            // brushes, which the view binds to.
            ValueBackground = new SolidColorBrush(Colors.Yellow);
            WeightBackground = new SolidColorBrush(Colors.PaleTurquoise);

            // The filter is attached once here, so every later Source assignment or refresh passes
            // each item through InventoryFilter. Items are then sorted by the property named
            // "InventoryName", so that string must match the property on
            // InventoryQuickListDataModel.
            InventoryView = new CollectionViewSource();
            InventoryView.Filter += InventoryFilter;
            InventoryView.SortDescriptions.Add(new SortDescription("InventoryName", ListSortDirection.Ascending));

            // Action to preview current month inventory information
            Actions.Add(new ViewAction(MtdPurchaseDisplay, false, (a, o) => { PreviewShrunkUnshrunk(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Preview", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Like the purchases action above it, this action and those after it are enabled only
            // while SelectedInventory is non-null; their handlers read SelectedInventory.Id
            // without their own null check and depend on that gate.
            Actions.Add(new ViewAction(MtdShipmentsDisplay, false, (a, o) => { PreviewMtdShipment(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Preview", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // This caption comes from MtdAdjustmentsDisplay but opens the adjustments editor
            // rather than a report; closing the editor reloads the status figures.
            Actions.Add(new ViewAction(MtdAdjustmentsDisplay, false, (a, o) => { GetAdjustments(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-List", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // The pack-details action passes the selected id together with the current
            // UnitOfMeasure, which is only set once a status load has succeeded.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryStatus_GetPacks).Text, false, (a, o) => { GetPackDetails(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-ShowBcc", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Opens the transactions-with-balance report for the selected item, from
            // CurrentInventoryDateTime up to the current time.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryStatus_ViewTransactions).Text, false, (a, o) => { PreviewMtdTransactions(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Preview", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

            // Action to recalculate the static inventory
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AlertModel_StaticRecalculate).Text, false, (a, o) => { Recalculate(); }, (a, o) => SelectedInventory != null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Sync", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

            // Action to close the pane
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ButtonText_Close).Text, false, (a, o) => { Controller.CloseViewForModel(this); }, null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
        }

        /// <summary>Performs the filter on each inventory item</summary>
        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            // A null item returns without any change to Accepted.
            if (e.Item == null)
            {
                return;
            }

            // The direct cast assumes InventoryView.Source only holds InventoryQuickListDataModel
            // items; any other item type throws InvalidCastException.
            var item = (InventoryQuickListDataModel)e.Item;

            // Without a chosen yard every item is hidden, so the list shows nothing until
            // SelectedYard is set and the view filters again.
            if (SelectedYard == null)
            {
                e.Accepted = false;
                return;
            }

            // Example: with SelectedYard.Id equal to A, an item whose YardId is A is shown and an
            // item with YardId B is hidden.
            e.Accepted = item.YardId == SelectedYard.Id;
            NotifyChanged(nameof(InventoryView));
        }

        /// <summary> gets the pack details </summary>
        private void GetPackDetails() => Controller.Action("Inventory", "PackDetailsByInventory", new { invId = SelectedInventory.Id, unit = UnitOfMeasure });

        /// <summary>Displays all information</summary>
        private void PreviewShrunkUnshrunk()
        {
            // load all commodity ids by inventory
            var commodityList = LoadAssociatedCommodities();
            // A null list covers two cases: the item has no usable id, or the commodity call
            // failed. In the failure case LoadAssociatedCommodities has already shown the error,
            // and this notification follows it.
            if (commodityList == null)
            {
                // The stored message text marks line breaks with <br>, and these are turned into
                // Environment.NewLine for the plain notification.
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryHelper_NoInventorySelectedMessage).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            var commodityOptions = new ObservableCollection<ReportParameterOptionViewModel>();
            // The yard filter holds the single constructor yard, LoadedYardId, and not the yard
            // currently chosen in the list.
            var yardOptions = new ObservableCollection<ReportParameterOptionViewModel>
                    {
                        new ReportParameterOptionViewModel { GuidValue = LoadedYardId }
                    };

            // When an inventory has no commodities, the list is empty but not null, so the report
            // still opens, with an empty commodity option set.
            commodityList.ForEach(cm => commodityOptions.Add(new ReportParameterOptionViewModel { GuidValue = cm }));

            // The report is looked up by its internal name on every preview, and ReportId is read
            // straight from the result.
            var reportId = Helper.LoadInternalReport("ShrunkUnShrunkPurchasesExtended").ReportId;
            // Every parameter is flagged as a filter and carries the control type the report
            // dialog uses to edit it; the date range runs from CurrentInventoryDateTime to the
            // moment of the call.
            var reportParameters = new List<ReportParameterViewModel>
                                   {
                                        new ReportParameterViewModel { ParameterName = "StartDate", DateValue = CurrentInventoryDateTime, IsFilter = true, ParameterType = ReportParameterControlTypes.Calendar },
                                       new ReportParameterViewModel { ParameterName = "EndDate", DateValue = DateTime.Now, IsFilter = true, ParameterType = ReportParameterControlTypes.CalendarEnd },
                                       new ReportParameterViewModel { ParameterName = "CommodityList", AvailableOptions = commodityOptions, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckCommodities },
                                       new ReportParameterViewModel { ParameterName = "DateFilter", EnumValue = 0, IsFilter = true, ParameterType = ReportParameterControlTypes.InventorySearchType },
                                       new ReportParameterViewModel { ParameterName = "YardList", AvailableOptions = yardOptions, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckYards }
                                   };

            // Opens the preview with these pre-filled parameters and returns without waiting for
            // any report result.
            Helper.PreviewReportById(reportId, reportParameters);
        }

        /// <summary>Preview Mtd Shipments</summary>
        private void PreviewMtdShipment()
        {
            // The action gate makes sure SelectedInventory is non-null. When the item id is empty
            // and no constructor id was given, there is nothing to report on, so the preview is
            // skipped without a message.
            if (SelectedInventory.Id == Guid.Empty && LoadedInventoryId == Guid.Empty)
            {
                return;
            }

            if (SelectedInventory.Id == Guid.Empty)
            {
                // The constructor id is written into the selected list item itself, so that item
                // keeps it for later actions and reloads.
                SelectedInventory.Id = LoadedInventoryId;
            }

            // The shipments report is resolved by name at each preview, in the same way as the
            // other reports.
            var reportId = Helper.LoadInternalReport("MtdShipmentsExtended").ReportId;

            // Unlike the transactions report, the inventory goes in here as a one-entry option
            // list with a CheckInventory control, and the yard as a single GuidValue with a
            // SelectYard control.
            var readyToLoad = new List<ReportParameterViewModel>
                          {
                              new ReportParameterViewModel { ParameterName = "StartDate", DateValue = CurrentInventoryDateTime, IsFilter = true, ParameterType = ReportParameterControlTypes.Calendar },
                              new ReportParameterViewModel { ParameterName = "EndDate", DateValue = DateTime.Now, IsFilter = true, ParameterType = ReportParameterControlTypes.CalendarEnd },
                              new ReportParameterViewModel { ParameterName = "InventoryList", AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel> { new ReportParameterOptionViewModel { GuidValue = SelectedInventory.Id } }, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckInventory },
                              new ReportParameterViewModel { ParameterName = "SelectYard", GuidValue = LoadedYardId, IsFilter = true, ParameterType = ReportParameterControlTypes.SelectYard }
                          };

            Helper.PreviewReportById(reportId, readyToLoad);
        }

        /// <summary>Preview validated transactions</summary>
        private void PreviewMtdTransactions()
        {
            // Uses the same empty-id guard and constructor-id fallback as PreviewMtdShipment and
            // LoadAssociatedCommodities.
            if (SelectedInventory.Id == Guid.Empty && LoadedInventoryId == Guid.Empty)
            {
                return;
            }

            if (SelectedInventory.Id == Guid.Empty)
            {
                SelectedInventory.Id = LoadedInventoryId;
            }

            var reportId = Helper.LoadInternalReport("MTDInvTranswithBalanceExtended").ReportId;

            // This report takes no yard parameter; the inventory goes in as a single GuidValue of
            // type InventoryId.
            var readyToLoad = new List<ReportParameterViewModel>
                          {
                              new ReportParameterViewModel { ParameterName = "StartDate", DateValue = CurrentInventoryDateTime, IsFilter = true, ParameterType = ReportParameterControlTypes.Calendar },
                              new ReportParameterViewModel { ParameterName = "EndDate", DateValue = DateTime.Now, IsFilter = true, ParameterType = ReportParameterControlTypes.CalendarEnd },
                              new ReportParameterViewModel { ParameterName = "InventoryList", GuidValue = SelectedInventory.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.InventoryId }
                          };

            Helper.PreviewReportById(reportId, readyToLoad);

        }

        /// <summary>Gets the commodity list</summary>
        private static GetCommodityListFromInventoryResponse GetCommodityListFromInventory(GetCommodityListFromInventoryRequest request) => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityListFromInventory(request)) as GetCommodityListFromInventoryResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListFromInventoryResponse>();

        /// <summary>Load the associated commodity list</summary>
        private List<Guid> LoadAssociatedCommodities()
        {
            // Callers tell "nothing could be loaded" apart from "no commodities" by a null return
            // instead of an empty list.
            if (SelectedInventory.Id == Guid.Empty && LoadedInventoryId == Guid.Empty)
            {
                return null;
            }

            if (SelectedInventory.Id == Guid.Empty)
            {
                // Writes the constructor id into the selected item, matching the two preview
                // methods, so the request below has an id to send.
                SelectedInventory.Id = LoadedInventoryId;
            }

            var request = new GetCommodityListFromInventoryRequest
            {
                InventoryId = SelectedInventory.Id
            };

            // The wrapper replaces a null or wrongly typed service result with the response from
            // PopulateNullResponse, so Success is read here without a null check.
            var response = GetCommodityListFromInventory(request);
            if (response.Success)
            {
                // Only the commodity ids are kept, in the order and with any repeats the response
                // returns.
                return response.CommodityList.Select(cm => cm.Id).ToList();
            }

            // The failure details are shown here, and the null return then also makes the caller
            // show its own notification.
            MessageBoxHelper.ShowError(response.FailureInformation);
            return null;
        }

        /// <summary>Query adjustments</summary>
        private void GetAdjustments()
        {
            // A new event sink is created for each call, so each time the editor opens it has its
            // own ViewClosed subscription.
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetAdjustmentsClosed;
            Controller.Action("Inventory", "EditAdjustmentsInventorySelected", new { inventory = SelectedInventory.Id }, results);
        }

        /// <summary>Reloads the data when the adjustments view closes</summary>
        private void GetAdjustmentsClosed(object sender, ViewResultEventArgs args)
        {
            // Only a closed adjustments editor triggers a reload. The reload uses whatever item is
            // selected when the editor closes, which can differ from the item it was opened for.
            if (!(args.ViewResult.Model is InventoryAdjustmentsEditViewModel))
            {
                return;
            }

            LoadData(SelectedInventory.Id);
        }

        /// <summary>Loads the inventory list</summary>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request) => new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();

        /// <summary>Loads the inventory list</summary>
        public void LoadInventoryList(bool useSelected = false)
        {
            // The current id is captured before the list is cleared, because the useSelected path
            // later searches the refreshed items for it; with no selection it stays Guid.Empty.
            var selectedInventoryId = Guid.Empty;
            if (SelectedInventory != null)
            {
                selectedInventoryId = SelectedInventory.Id;
            }

            // The list is cleared before the service call, so it stays empty until the response
            // arrives, and stays empty if the call fails.
            InventoryList.Clear();
            var yardList = new List<Guid>();
            // Each yard in YardCollection is mapped into a YardListInformation only to read its Id
            // for the request.
            foreach (var yard in YardCollection)
            {
                var map = new YardListInformation();
                Mapper.Map(yard, map);
                yardList.Add(map.Id);
            }

            // When there are no yards, the request falls back to YardOptions.YardId, so it always
            // names at least one yard.
            if (!yardList.Any())
            {
                yardList.Add(YardOptions.YardId);
            }

            // The request asks only for active items in the listed yards. The callback fills the
            // list, binds the view and picks the selection.
            AsyncWorker.Execute(
                () => GetInventoryList(new GetInventoryListRequest { ActiveOnly = true, Yards = yardList }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var inv in response.InventoryItems)
                        {
                            // PriceUnitOfMeasure and DefaultUnitOfMeasure both take the item's
                            // default unit.
                            var toAdd = new InventoryQuickListDataModel
                            {
                                Id = inv.Id,
                                InventoryName = inv.PrintDescription,
                                YardId = inv.YardId,
                                Code = inv.Code,
                                CumulativeLoose = inv.CumulativeLoose,
                                Price = inv.Price,
                                PriceUnitOfMeasure = inv.DefaultUnitOfMeasure,
                                DefaultUnitOfMeasure = inv.DefaultUnitOfMeasure,
                                AverageCost = inv.AverageCost,
                                TotalAvailable = inv.TotalAvailable,
                                TotalOnHand = inv.TotalOnHand
                            };

                            // Items are added in response order; the order on screen comes from
                            // the view's InventoryName sort.
                            InventoryList.Add(toAdd);
                        }

                        // Assigning Source after the list is filled lets the view apply the yard
                        // filter and the sort to the complete set.
                        InventoryView.Source = InventoryList;
                        // A refresh after recalculation passes true to keep the item the user had
                        // chosen; otherwise the item given to the constructor is picked. If no id
                        // matches, SelectedInventory becomes null, and the setter then skips
                        // loading but still raises notifications and refreshes the actions.
                        SelectedInventory = useSelected ? InventoryList.FirstOrDefault(inv => inv.Id == selectedInventoryId) : InventoryList.FirstOrDefault(inv => inv.Id == LoadedInventoryId);
                    }
                    else
                    {
                        // On failure the list stays cleared, and SelectedInventory keeps its
                        // previous item because no assignment is made.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>Loads the inventory status</summary>
        private static GetInventoryStatusResponse GetInventoryStatus(GetInventoryStatusRequest request) => new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryStatus(request)) as GetInventoryStatusResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryStatusResponse>();

        /// <summary>Loads the data based on the selected inventory Id</summary>
        /// <param name="inventoryId"> The inventory to pull stats</param>
        private void LoadData(Guid inventoryId)
        {
            // The request pairs the item with CurrentInventoryDateTime as its beginning date, so
            // every section covers the period from that date.
            AsyncWorker.Execute(
                  () => GetInventoryStatus(new GetInventoryStatusRequest { BeginningDate = CurrentInventoryDateTime, InventoryId = inventoryId }),
                  response =>
                  {
                      if (response.Success)
                      {
                          // Mapper.Map copies into the existing section objects, so bindings to
                          // Beginning, Purchases and the others keep the same instances; note that
                          // the pack status fills Processed.
                          Mapper.Map(response.BeginningOfMonthStatus, Beginning);
                          Mapper.Map(response.InventoryMonthPurchaseStatus, Purchases);
                          Mapper.Map(response.InventoryMonthShipmentStatus, Shipments);
                          Mapper.Map(response.InventoryMonthTransferStatus, Transfers);
                          Mapper.Map(response.InventoryMonthAdjustmentStatus, Adjustments);
                          Mapper.Map(response.InventoryMonthPackStatus, Processed);
                          Mapper.Map(response.InventoryMonthContractStatus, Contracts);
                          // UnitOfMeasure has to be set before CalculateTotals, which stamps it on
                          // Totals and converts the other sections into it.
                          UnitOfMeasure = response.InventoryUnitOfMeasure;
                          CalculateTotals();
                          // The empty name follows the INotifyPropertyChanged convention for "all
                          // properties", which is how the new Totals instance and the available
                          // displays, set without their own notifications, reach the view.
                          NotifyChanged(string.Empty);
                      }
                      else
                      {
                          // On failure the sections keep the previous item's figures.
                          MessageBoxHelper.ShowError(response.FailureInformation);
                      }
                  }, this);
        }

        /// <summary>Recalculate static inventory</summary>
        private static RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request) => new ServiceHelper().Call<IBackOfficeService>(service => service.RecalculateStaticInventory(request)) as RecalculateStaticInventoryResponse ?? ServiceHelper.PopulateNullResponse<RecalculateStaticInventoryResponse>();

        /// <summary>Recalculate</summary>
        private void Recalculate()
        {

            // Recalculation needs both a selected item and the YardOptions.InventoryUpdate flag;
            // otherwise the action does nothing.
            if (SelectedInventory == null || !YardOptions.InventoryUpdate)
            {
                return;
            }

            // The request sets ReturnLock and FullService. On failure the response may carry
            // InventoryLockInformation, which is reported instead of the generic error.
            AsyncWorker.Execute(
                () => RecalculateStaticInventory(new RecalculateStaticInventoryRequest { InventoryId = SelectedInventory.Id, BeginningDate = CurrentInventoryDateTime, ReturnLock = true, FullService = true }),
                response =>
                {
                    if (!response.Success)
                    {
                        if (response.InventoryLockInformation != null)
                        {
                            // The message is built from the lock's inventory name, lock date and
                            // locking user.
                            MessageBoxHelper.Show($"Inventory item {response.InventoryLockInformation.InventoryName} was locked on {response.InventoryLockInformation.DateLocked} by {response.InventoryLockInformation.LockedByUser}");
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }

                        // A failed recalculation leaves the list and the figures as they were.
                        return;
                    }

                    // Success reloads the whole list with useSelected true, so the same id is
                    // reselected and its status is reloaded through the SelectedInventory setter.
                    LoadInventoryList(true);
                }, this);
        }

        /// <summary>Calculate the total columms</summary>
        private void CalculateTotals()
        {
            // Totals is rebuilt as a new object on each load. Contracts is left out of this sum
            // because it is subtracted later to get the available figures.
            Totals = new InventoryStatusDataViewModel
            {
                UnitOfMeasure = UnitOfMeasure,
                CurrentCumulativeLoose = Beginning.CurrentCumulativeLoose + Purchases.CurrentCumulativeLoose + Shipments.CurrentCumulativeLoose + Transfers.CurrentCumulativeLoose + Adjustments.CurrentCumulativeLoose + Processed.CurrentCumulativeLoose,
                CurrentCumulativePack = Beginning.CurrentCumulativePack + Purchases.CurrentCumulativePack + Shipments.CurrentCumulativePack + Transfers.CurrentCumulativePack + Adjustments.CurrentCumulativePack + Processed.CurrentCumulativePack,
                CurrentCumulativeCost = Beginning.CurrentCumulativeCost + Purchases.CurrentCumulativeCost + Shipments.CurrentCumulativeCost + Transfers.CurrentCumulativeCost + Adjustments.CurrentCumulativeCost + Processed.CurrentCumulativeCost
            };

            // Net is loose plus pack. Totals.UnitOfMeasure was just set to UnitOfMeasure, so the
            // converter receives the same unit as both source and target.
            Totals.CurrentCumulativeNet = UnitConverter.ConvertToUnit(Totals.CurrentCumulativeLoose + Totals.CurrentCumulativePack, Totals.UnitOfMeasure, UnitOfMeasure);
            // A zero net is replaced by one as the divisor to avoid DivideByZeroException.
            // Example: cost 1000 over net 500 gives 2 before conversion, while cost 1000 over net
            // 0 gives 1000.
            Totals.AverageCost = UnitConverter.ConvertToUnit(Totals.CurrentCumulativeCost / (Totals.CurrentCumulativeNet == decimal.Zero ? decimal.One : Totals.CurrentCumulativeNet), Totals.UnitOfMeasure, UnitOfMeasure, true);

            // Beginning and Contracts are converted from the units mapped from the response into
            // the item's unit.
            Beginning.AverageCost = UnitConverter.ConvertToUnit(Beginning.AverageCost, Beginning.UnitOfMeasure, UnitOfMeasure, true);
            Contracts.CurrentCumulativeNet = UnitConverter.ConvertToUnit(Contracts.CurrentCumulativeNet, Contracts.UnitOfMeasure, UnitOfMeasure);
            // Contracts are valued at the overall average cost. Example: a contract net of 120 at
            // 2.5 gives a contract cost of 300.
            Contracts.AverageCost = Totals.AverageCost;
            Contracts.CurrentCumulativeCost = Contracts.AverageCost * Contracts.CurrentCumulativeNet;

            // The available quantity is total net minus contract net. Example: 500 - 120 shows as
            // 380.00.
            AvailableCumulativeNetDisplay = new StringColor { Display = $"{Math.Round(Totals.CurrentCumulativeNet - Contracts.CurrentCumulativeNet, 2):0.00}" };
            // The available cost multiplies that quantity by the average cost and rounds to four
            // places, but the 0.00 format shows two. Example: 380 × 2.5 shows as 950.00.
            AvailableCostDisplay = new StringColor { Display = $"{Math.Round((Totals.CurrentCumulativeNet - Contracts.CurrentCumulativeNet) * Totals.AverageCost, 4):0.00}" };
            // The average cost is rounded to four places and shown with two. Example: 2.5 shows as
            // 2.50; only Display is set on these StringColor values.
            AvailableAverageCostDisplay = new StringColor { Display = $"{Math.Round(Totals.AverageCost, 4):0.00}" };
        }
    }
}
