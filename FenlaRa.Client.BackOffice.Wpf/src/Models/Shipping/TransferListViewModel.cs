/*
 * Lists sent transfers for the yards the user may see, filtered on the client by status and search
 * text, with actions that open add, edit, summary and wizard views. The constructor picks the
 * status choices and the actions, builds a CollectionViewSource whose Filter is TransferFilter,
 * and then starts LoadYardList. When the yard permissions arrive, SetYards fills the yard lists
 * and ShowAll calls LoadData. LoadData fetches transfers for the selected yards and makes the
 * deduplicated list the view's source. A status change, the search command or TriggerSearch only
 * refreshes the view, which reruns TransferFilter on each item without a new service call, while
 * closing a child view reloads from the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    public class TransferListViewModel : SearchViewModel
    {
        public bool IsCancel;
        /// <summary>
        /// Set once from the constructor argument; AddTransfer reads it to choose between the
        /// summary view and the add view.
        /// </summary>
        private bool _shippingMenu;
        /// <summary>
        /// The same list instance is kept: LoadData clears it, refills it and assigns it again as
        /// TransferView.Source.
        /// </summary>
        private List<TransferSentListDataModel> _transfers = new List<TransferSentListDataModel>();
        private bool _filterOn;
        private bool _includeFinished;
        private bool _includeVoided;
        private TransferSentListDataModel _selectedTransfer;
        /// <summary>
        /// Drives TransferFilter. When no status is passed to the constructor, it keeps the enum's
        /// default value until the binding sets it.
        /// </summary>
        private TransferSentStatus _selectedTransferStatus;
        private CollectionViewSource _transferView;

        /// <summary>
        /// Status choices are chosen by precedence: an explicit status wins over the menu flags,
        /// and shippingMenu wins over backOfficeMenu. With no argument every status is offered.
        /// </summary>
        public TransferListViewModel(bool shippingMenu = false, bool backOfficeMenu = false, TransferSentStatus? status = null)
            : base(AutoCompleteType.None, true)
        {
            _shippingMenu = shippingMenu;

            // The returned flag is used only to decide whether the relaunch-wizard action is
            // added.
            var canAddTransfers = Helper.LoadRolePermission(79);

            var transferEnums = EnumSupport.GetEnumForBinding<TransferSentStatus>();

            // A passed status leaves exactly one entry in the list and preselects it, so the
            // filter starts on that status.
            if (status.HasValue)
            {
                TransferSentStatusList = transferEnums.Where(i => i.ItemType == status.Value).ToList();
                _selectedTransferStatus = status.Value;
            }
            else if (shippingMenu || backOfficeMenu)
            {
                // The shipping menu offers Sent and Submitted, and the back-office menu also
                // offers Arrived.
                TransferSentStatusList = shippingMenu
                                             ? transferEnums.Where(
                                                   itm =>
                                                   itm.ItemType == TransferSentStatus.Sent ||
                                                   itm.ItemType == TransferSentStatus.Submitted).ToList()
                                             : transferEnums.Where(
                                                   itm =>
                                                   itm.ItemType == TransferSentStatus.Arrived ||
                                                   itm.ItemType == TransferSentStatus.Submitted ||
                                                   itm.ItemType == TransferSentStatus.Sent).ToList();
            }
            else
            {
                TransferSentStatusList = transferEnums;
            }

            // The view is built before LoadYardList runs, because the load callback assigns
            // TransferView.Source and calls View.Refresh. The filter is attached before any source
            // exists, so every later refresh goes through TransferFilter.
            TransferView = new CollectionViewSource();
            TransferView.Filter += TransferFilter;
            TransferView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));

            // Has no can-execute predicate, so adding is always available.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CommandAdd).Text,
                                       false,
                                       (a, o) => AddTransfer(),
                                       null,
                                       string.Empty,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-Add"));

            // Placing on hold is offered only for a Submitted transfer. It calls EditTransfer
            // with the on-hold flag set.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CommandTransferPlaceOnHold).Text,
                                       false,
                                       (a, o) => EditTransfer(shippingMenu, true),
                                       (a, o) => SelectedTransfer != null && SelectedTransfer.Status == TransferSentStatus.Submitted,
                                       string.Empty,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-Preview"));

            // In the shipping menu this opens the transfer summary instead of the edit view (see
            // EditTransfer).
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                                       false,
                                       (a, o) => EditTransfer(shippingMenu),
                                       (a, o) => SelectedTransfer != null,
                                       string.Empty,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-Edit"));

            // Relaunching is offered only outside the shipping menu and only with the role
            // permission. It stays enabled for a selected transfer that is neither Arrived nor
            // Submitted.
            if (!shippingMenu & canAddTransfers)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CommandRelaunchWizard).Text,
                                            false,
                                            (a, o) => RelaunchWizard(),
                                            (a, o) => SelectedTransfer != null &&
                                                        (SelectedTransfer.Status != TransferSentStatus.Arrived &&
                                                            SelectedTransfer.Status != TransferSentStatus.Submitted),
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            0,
                                            false,
                                            false,
                                            ViewActionSignificance.Normal,
                                            null,
                                            "CODE.Framework-Icon-Go"));
            }

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text,
                                       false,
                                       (a, o) => Controller.CloseViewForModel(this),
                                       null,
                                       string.Empty,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-ClosePane"));

            // Searching only refreshes the existing view, which reruns TransferFilter on the
            // loaded transfers. It does not query the service again.
            SearchTransfersCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CommandSearchTransfer).Text,
                false,
                (a, o) => { if (TransferView.View != null) TransferView.View.Refresh(); },
                null);
            // Runs last so that the actions and the view already exist when the asynchronous yard
            // response triggers ShowAll.
            LoadYardList();
        }

        /// <summary>
        /// The "as" cast turns a result of another type into null, and both that and a null result
        /// are replaced by the populated fallback. Callers can therefore read Success without a
        /// null check.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.Security.ISecurityService>(
                    service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        public void LoadYardList()
        {
            // The first delegate makes the service call and the second handles its response;
            // failures are shown in an error box and leave the yard lists empty.
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), (response) =>
               {
                   if (response.Success)
                   {
                       // Permissions arrive as security-contract yard items and are converted to
                       // the back-office yard type that SetYards maps.
                       SetYards(response.Yards.ConvertListType<FenlaRa.Service.Contracts.Security.YardListInformation, FenlaRa.Service.Contracts.BackOffice.YardListInformation>());
                       ShowAll();
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                   }
               }, this);
        }

        /// <summary>
        /// Adds yards through Add on the existing collections. Because of that, the
        /// SelectedYardCollection setter, and the LoadData call inside it, is not triggered here.
        /// </summary>
        private void SetYards(List<FenlaRa.Service.Contracts.BackOffice.YardListInformation> responseYards)
        {
            // Yards are deduplicated by Id, keeping the first, and then sorted by Name. Example:
            // entries (Id 3, "North"), (Id 3, "North2"), (Id 1, "East") give East, then North.
            foreach (var yard in responseYards.GroupBy(y => y.Id).Select(y => y.First()).OrderBy(y => y.Name))
            {
                var newYard = new YardListDataViewModel();
                Mapper.Map(yard, newYard);
                YardCollection.Add(newYard);
                // The current yard from YardOptions is preselected, so the first LoadData asks for
                // its transfers.
                if (newYard.Id == YardOptions.YardId)
                {
                    SelectedYardCollection.Add(newYard);
                }
            }

            // When default yards are switched on, every listed yard whose Id is among them is also
            // selected.
            if (YardOptions.UseDefaultYards && YardOptions.DefaultYards.Any())
            {
                YardCollection.Where(yd => YardOptions.DefaultYards.Contains(yd.Id)).ToList().ForEach(SelectedYardCollection.Add);
            }

            // The multi-yard picker is shown only when more than one yard is available and it is
            // not hidden. Otherwise the single-yard display text is notified instead.
            if (YardCollection.Count > 1 && !ShouldHideMultiYard)
            {
                MultiYardVisibility = Visibility.Visible;
            }
            else
            {
                NotifyChanged("YardListDisplay");
            }

            // Listeners are told after both collections and the visibility are final.
            if (YardCollectionLoadedEventHandler != null)
            {
                YardCollectionLoadedEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Assigning a new, non-empty selection reloads transfers right away. An empty assignment
        /// stores the selection without reloading.
        /// </summary>
        public override ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return base.SelectedYardCollection; }
            set
            {
                base.SelectedYardCollection = value;
                if (value.Count > 0)
                {
                    LoadData();
                }
            }
        }

        /// <summary>
        /// No change notification is raised. The value only affects the next LoadData request.
        /// </summary>
        public bool IncludeFinished
        {
            get { return _includeFinished; }
            set { _includeFinished = value; }
        }

        public string IncludeFinishedDisplay
        {
            // Each call looks the label up again in TextOptions; First throws if no entry has that
            // binding code.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FileFinished).Text + "?"; }
        }

        /// <summary>
        /// Like IncludeFinished, this is read only when LoadData builds its request.
        /// </summary>
        public bool IncludeVoided
        {
            get { return _includeVoided; }
            set { _includeVoided = value; }
        }

        public string IncludeVoidedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeVoided).Text + "?"; }
        }

        /// <summary>
        /// Invalidates the actions so their can-execute predicates are evaluated again.
        /// </summary>
        public bool FilterOn
        {
            get { return _filterOn; }
            set
            {
                _filterOn = value;
                InvalidateAllActions();
            }
        }

        public long? TransferNumber { get; set; }
        public ViewAction SearchTransfersCommand { get; set; }

        public CollectionViewSource TransferView
        {
            get { return _transferView; }
            set
            {
                _transferView = value;
                NotifyChanged("TransferView");
            }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferSent).Text; }
        }

        public string StatusDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text + ":"; }
        }

        public string FilterByNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterByTransfer).Text; }
        }

        public string SearchByTransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchByTransferNumber).Text; }
        }

        public string GrossWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; }
        }

        public string TareWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; }
        }

        public string NetWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; }
        }

        public string TransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferNumberPrefix).Text; }
        }

        public string UnitsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Unit).Text; }
        }

        /// <summary>
        /// Replacing the list here does not update the view; only LoadData assigns
        /// TransferView.Source.
        /// </summary>
        public List<TransferSentListDataModel> Transfers
        {
            get { return _transfers; }
            set { _transfers = value; }
        }

        /// <summary>
        /// Every selection change re-evaluates the action predicates, which enable or disable edit,
        /// place-on-hold and relaunch by the selected item's status.
        /// </summary>
        public TransferSentListDataModel SelectedTransfer
        {
            get { return _selectedTransfer; }
            set
            {
                _selectedTransfer = value;
                InvalidateAllActions();
            }
        }

        public List<EnumsForBinding<TransferSentStatus>> TransferSentStatusList { get; set; }

        /// <summary>
        /// The new status takes effect through a view refresh; the guard skips the refresh before
        /// any source has been assigned.
        /// </summary>
        public TransferSentStatus SelectedTransferStatus
        {
            get { return _selectedTransferStatus; }
            set
            {
                _selectedTransferStatus = value;
                if (TransferView != null && TransferView.View != null)
                {
                    TransferView.View.Refresh();
                }
            }
        }

        /// <summary>
        /// Both branches reload the list when the opened view closes. The reload happens only if
        /// the controller result is a ViewResult.
        /// </summary>
        private void AddTransfer()
        {
            if (_shippingMenu)
            {
                // In the shipping menu a new transfer is started through the summary view, with an
                // empty id and Sent status.
                var summaryResult = Controller.Action("Shipping", "TransferSummary", new { id = Guid.Empty, status = TransferSentStatus.Sent }).Result as ViewResult;
                if (summaryResult != null)
                {
                    summaryResult.ViewClosed += (s, e) => LoadData();
                }
            }

            else
            {
                var addResult = Controller.Action("Shipping", "AddTransferSent", null).Result as ViewResult;
                if (addResult != null)
                {
                    addResult.ViewClosed += (s, e) => LoadData();
                }
            }
        }

        /// <summary>
        /// Opens the transfer wizard for the selected transfer and reloads when it closes.
        /// </summary>
        private void RelaunchWizard()
        {
            if (SelectedTransfer == null)
            {
                return;
            }

            var wizardResult = Controller.Action("TransferWizard", "TransferWizard", new { id = SelectedTransfer.Id }).Result as ViewResult;
            if (wizardResult != null)
            {
                wizardResult.ViewClosed += (s, e) => LoadData();
            }
        }

        /// <summary>
        /// Precedence: in the shipping menu both edit and place-on-hold open the summary and ignore
        /// placeOnHold. Otherwise placeOnHold chooses between the closed-edit view and the normal
        /// edit view.
        /// </summary>
        private void EditTransfer(bool shippingMenu, bool placeOnHold = false)
        {
            if (SelectedTransfer == null)
            {
                return;
            }

            if (shippingMenu)
            {
                ViewSummary();
                return;
            }

            if (!placeOnHold)
            {
                var editResult = Controller.Action("Shipping", "EditTransferSent", new { id = SelectedTransfer.Id }).Result as ViewResult;
                if (editResult != null)
                {
                    editResult.ViewClosed += (s, e) => LoadData();
                }
            }
            else
            {
                // The closed-edit view is told to place the transfer on hold.
                var closedResult = Controller.Action("Shipping", "EditTransferSentClosed", new { id = SelectedTransfer.Id, placeOnHold = true }).Result as ViewResult;
                if (closedResult != null)
                {
                    closedResult.ViewClosed += (s, e) => LoadData();
                }
            }
        }

        /// <summary>
        /// Closing is observed through event sinks passed to the controller, so ViewSummaryResults
        /// receives the summary's model. Callers have already checked that SelectedTransfer is not
        /// null.
        /// </summary>
        private void ViewSummary()
        {
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += ViewSummaryResults;
            Controller.Action("Shipping", "TransferSummary", new { id = SelectedTransfer.Id, status = SelectedTransfer.Status }, eventSinks);
        }

        /// <summary>
        /// When the summary closes without being cancelled, this list view closes as well. A
        /// cancelled summary, or a model that is not a TransferSummaryViewModel, leaves it open.
        /// </summary>
        private void ViewSummaryResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as TransferSummaryViewModel;

            if (model == null)
            {
                return;
            }

            if (!model.IsCancel)
            {
                Controller.CloseViewForModel(this);
            }
        }


        /// <summary>
        /// Same null-or-wrong-type fallback as GetYardsPermission, against the back-office service.
        /// </summary>
        private static GetYardTransfersByStatusResponse GetYardTransfersByStatus(GetYardTransfersByStatusRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetYardTransfersByStatus(request)) as GetYardTransfersByStatusResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetYardTransfersByStatusResponse>();
        }

        /// <summary>
        /// Requests transfers for the Ids of the selected yards, with the two include flags as they
        /// are at call time. On failure the current list and view are left unchanged.
        /// </summary>
        private void LoadData()
        {
            AsyncWorker.Execute(() => GetYardTransfersByStatus(
                                      new GetYardTransfersByStatusRequest
                                          {
                                              Yards = SelectedYardCollection.Select(yard => yard.Id).ToList(),
                                              IncludeFinished = IncludeFinished,
                                              IncludeVoided = IncludeVoided
                                          }), (response) =>
                                {
                                    if (response.Success)
                                    {
                                        Transfers.Clear();
                                        // Duplicates by Id are dropped, keeping the first.
                                        // Example: response Ids A, A, B become A, B.
                                        foreach (var t in response.Transfers.GroupBy(y => y.Id).Select(y => y.First()))
                                        {
                                            var transferSent =
                                                new TransferSentListDataModel
                                                {
                                                    Id = t.Id,
                                                    YardId = t.YardId,
                                                    OriginationYardName = t.YardName,
                                                    DestinationYardName = t.ToYardName,
                                                    DateCreated = t.DateCreated,
                                                    TransferNumber = t.TransferNumber,
                                                    DateShipped = t.DateShipped,
                                                    GrossWeight = t.GrossWeight,
                                                    TareWeight = t.TareWeight,
                                                    NetWeight = t.NetWeight,
                                                    UnitOfMeasure = t.UnitOfMeasure,
                                                    ScaleUnitOfMeasure = t.ScaleUnitOfMeasure,
                                                    Description = t.Description,
                                                    ShipmentType = (ContractShipmentType)t.ShipmentType,
                                                    Materials = t.Items.OrderByDescending(itm => itm.NetWeight).Select(itm => itm.Description).ToList(),
                                                    BookingNumber = t.BookingNumber,
                                                    OrderNumber = t.OrderNumber,
                                                    InternalTransferNumber = t.InternalTransferNumber,
                                                    Status = (TransferSentStatus)t.TransferStatus,
                                                    TimeExpectedDate = t.ExpectedDate,
                                                    DayExpectedDate = t.ExpectedDate
                                                };

                                            // The weight conversion visitor runs before the item
                                            // is added, so the list holds weights after its pass.
                                            transferSent.Accept(new WeightConversionVisitor(transferSent.UnitOfMeasure, transferSent.UnitOfMeasure));

                                            // Entries already in the list are skipped, so each Id
                                            // appears only once.
                                            if (!Transfers.Exists(t1 => t1.Id == transferSent.Id))
                                            {
                                                Transfers.Add(transferSent);
                                            }

                                        }
                                        // The source is assigned again and refreshed so the filter
                                        // and the Description sort apply to the new data.
                                        TransferView.Source = Transfers;
                                        TransferView.View.Refresh();
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                                    }
                                }, this);
        }

        /// <summary>
        /// Called for each item whenever the view refreshes. A null item is returned at once
        /// without setting Accepted.
        /// </summary>
        private void TransferFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            var transferSentListDataModel = (TransferSentListDataModel)e.Item;
            // Both the search text and the compared fields are lowercased, so matching ignores
            // case.
            var searchString = SearchString.ToLower();

            if (string.IsNullOrEmpty(searchString))
            {
                // With no search text, only status decides. Submitted also admits Held. Example:
                // with Submitted selected, a Held transfer is shown, but with Sent selected it is
                // hidden.
                if (SelectedTransferStatus == TransferSentStatus.Submitted)
                {
                    e.Accepted = transferSentListDataModel.Status == TransferSentStatus.Submitted ||
                                 transferSentListDataModel.Status == TransferSentStatus.Held;
                }
                else
                {
                    e.Accepted = transferSentListDataModel.Status == SelectedTransferStatus;
                }
            }
            else
            {
                // With search text, an item must contain it in its transfer number, internal
                // transfer number or description, and must also pass the same status rule.
                // Example: searching "12" matches transfer number 5120 when the status fits.
                if (SelectedTransferStatus == TransferSentStatus.Submitted)
                {
                    e.Accepted = ((transferSentListDataModel.TransferNumber.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString)) ||
                               (transferSentListDataModel.InternalTransferNumber.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString)) ||
                               (transferSentListDataModel.Description.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString))) &&
                               (transferSentListDataModel.Status == TransferSentStatus.Submitted ||
                               transferSentListDataModel.Status == TransferSentStatus.Held);
                }
                else
                {
                    e.Accepted = ((transferSentListDataModel.TransferNumber.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString)) ||
                                    (transferSentListDataModel.InternalTransferNumber.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString)) ||
                                    (transferSentListDataModel.Description.ToString(CultureInfo.InvariantCulture).ToLower().Contains(searchString))) &&
                                transferSentListDataModel.Status == SelectedTransferStatus;
                }
                // Raised once for each item filtered while a search text is set.
                NotifyChanged("TransferView");
            }
        }

        /// <summary>
        /// Clears the search and reloads from the service. The immediate refresh runs on the
        /// current data, and LoadData refreshes again when its response arrives.
        /// </summary>
        internal override void ShowAll()
        {
            SearchString = string.Empty;
            TransferNumber = null;
            LoadData();
            if (TransferView != null && TransferView.View != null)
            {
                TransferView.View.Refresh();
            }
        }

        /// <summary>
        /// Reapplies the current search text and status to the loaded transfers without calling the
        /// service.
        /// </summary>
        internal override void TriggerSearch()
        {
            if (TransferView != null && TransferView.View != null)
            {
                TransferView.View.Refresh();
            }
        }

        /// <summary>
        /// Does nothing in this view model.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
