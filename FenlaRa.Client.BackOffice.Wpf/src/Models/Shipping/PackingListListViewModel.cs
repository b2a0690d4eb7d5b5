using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// The pack list list view model.
    /// </summary>
    public class PackingListListViewModel : IdentifiableViewModel, IViewModelExtended
    {
        #region Private Variables

        /// <summary>
        /// _includePackListId.
        /// </summary>
        private readonly Guid _includePackListId;

        /// <summary>
        /// The shipment unit of measure.
        /// </summary>
        public string ShipmentUnitOfMeasure;

        /// <summary>
        /// _selectedPackListId.
        /// </summary>
        private readonly Guid? _selectedPackListId;

        /// <summary>
        /// _canCreatePackList.
        /// </summary>
        private bool _canCreatePackList;

        /// <summary>
        /// _packingLists.
        /// </summary>
        private ObservableCollection<PackListHeadDataModel> _packingLists = new ObservableCollection<PackListHeadDataModel>();

        /// <summary>
        /// _selectedPackList.
        /// </summary>
        private PackListHeadDataModel _selectedPackList;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="PackingListListViewModel" /> class.
        /// </summary>
        /// <param name="contractId">The contract id.</param>
        /// <param name="shipUm">The ship um.</param>
        /// <param name="includePackListId">The include pack list id.</param>
        /// <param name="selectedPackListId">The selected pack list id.</param>
        public PackingListListViewModel(Guid contractId, string shipUm, Guid? includePackListId = null, Guid? selectedPackListId = null)
        {
            // A missing id becomes Guid.Empty, so the request always carries a PackIdToInclude
            // value.
            _includePackListId = includePackListId ?? Guid.Empty;
            ContractHeadId = contractId;
            ShipmentUnitOfMeasure = shipUm;
            _selectedPackListId = selectedPackListId;

            // The filter and sort are attached before any source exists; the source is assigned
            // only once data has loaded.
            PackListView = new CollectionViewSource();
            PackListView.Filter += PackListFilter;
            // Rows are ordered by PackListNumber ascending, whatever order the service returns.
            PackListView.SortDescriptions.Add(new SortDescription("PackListNumber", ListSortDirection.Ascending));

            // Permissions must be loaded before the actions are built, because the add and edit
            // actions are only added when _canCreatePackList is true.
            LoadRolePermissions();
            // The load runs asynchronously, so the list and totals appear after the constructor
            // returns.
            LoadData();

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clear).Text, false, (a, o) => SelectedPackList = null, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, ""));

            // The add and edit actions are created only here, so a permission granted after
            // construction does not add them.
            if (_canCreatePackList)
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddPackList).Text, false, (a, o) => AddPackList(), (a, o) => _canCreatePackList, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));

            if (_canCreatePackList)
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditPackList).Text, false, (a, o) => EditPackList(), (a, o) => _canCreatePackList, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit"));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));

            // Refreshing the view runs PackListFilter again against the current PackListNumber.
            SearchPackListsCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListNumberRequired).Text, false, (a, o) => { if (PackListView.View != null) PackListView.View.Refresh(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "");
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the pack list number.
        /// </summary>
        /// <value>
        /// The pack list number.
        /// </value>
        public long? PackListNumber { get; set; }

        /// <summary>
        ///     Gets or sets the search pack lists command.
        /// </summary>
        /// <value>
        ///     The search pack lists command.
        /// </value>
        public ViewAction SearchPackListsCommand { get; set; }

        /// <summary>
        ///     Gets or sets the pack list view.
        /// </summary>
        /// <value>
        ///     The pack list view.
        /// </value>
        public CollectionViewSource PackListView { get; set; }

        /// <summary>
        ///     Gets or sets the contract head id.
        /// </summary>
        /// <value>
        ///     The contract head id.
        /// </value>
        public Guid ContractHeadId { get; set; }

        /// <summary>
        ///     Gets the view title.
        /// </summary>
        /// <value>
        ///     The view title.
        /// </value>
        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackLists).Text; }
        }

        /// <summary>
        ///     Gets the search display.
        /// </summary>
        public string SearchDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text; }
        }

        /// <summary>
        ///     Gets the search pack list by pack list number display.
        /// </summary>
        public string SearchByPackListNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SearchByPackListNumber).Text; }
        }

        /// <summary>
        ///     Gets the gross weight display.
        /// </summary>
        public string GrossWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; }
        }

        /// <summary>
        ///     Gets the tare weight display.
        /// </summary>
        public string TareWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; }
        }

        /// <summary>
        ///     Gets the net weight display.
        /// </summary>
        public string NetWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; }
        }

        /// <summary>
        /// Gets the shipment number display.
        /// </summary>
        public string ShipmentNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text; }
        }

        /// <summary>
        /// Gets the pack list number display.
        /// </summary>
        public string PackListNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackListNumber).Text; }
        }

        /// <summary>
        /// Gets the units display.
        /// </summary>
        public string UnitsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text; }
        }

        /// <summary>
        ///     Gets the packing lists.
        /// </summary>
        public ObservableCollection<PackListHeadDataModel> PackingLists
        {
            get { return _packingLists; }
            set { _packingLists = value; }
        }

        /// <summary>
        ///     Gets or sets the selected pack list.
        /// </summary>
        /// <value>
        ///     The selected pack list.
        /// </value>
        public PackListHeadDataModel SelectedPackList
        {
            get { return _selectedPackList; }
            set
            {
                _selectedPackList = value;
                NotifyChanged("SelectedPackList");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is cancel; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancel { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Adds the pack list.
        /// </summary>
        private void AddPackList()
        {
            // Only a ViewResult gets the reload hook; any other result leaves the list as it was
            // after the modal closes.
            var result = FenlaRaController.Action("Shipping", "AddPackListModalFromList", new { model = ContractHeadId }, null, this).Result as ViewResult;
            if (result != null)
                result.ViewClosed += (s, e) => Refresh();
        }

        /// <summary>
        ///     Edits the pack list.
        /// </summary>
        private void EditPackList()
        {
            // Editing without a selection does nothing.
            if (SelectedPackList == null)
                return;

            var result = FenlaRaController.Action("Shipping", "EditPackListModalFromList", new { id = SelectedPackList.Id, model = ContractHeadId }, null, this).Result as ViewResult;
            if (result != null)
                result.ViewClosed += (s, e) => Refresh();
        }

        /// <summary>
        ///     Refreshes this instance.
        /// </summary>
        private void Refresh()
        {
            // LoadData only appends, so the collection has to be emptied first or every pack list
            // would show twice.
            PackingLists.Clear();
            LoadData();
        }

        /// <summary>
        ///     Loads the role permissions.
        /// </summary>
        private void LoadRolePermissions()
        {
            var rolesAndPermissions = new List<int>();
            rolesAndPermissions.Add((int)RoleType.PackList_Maintenance);

            // The roles named in the list are the only ones checked, so only CreatePackSorting can
            // change _canCreatePackList.
            foreach (RolePermissionInformation rolePermissions in Helper.LoadRolesPermissions(rolesAndPermissions, null))
            {
                switch ((RoleType)rolePermissions.RoleIdentifier)
                {
                    case RoleType.PackList_Maintenance:
                        _canCreatePackList = rolePermissions.RolePermission;
                        break;
                }
            }

            // This lets CanExecute be re-evaluated with the permission just loaded.
            InvalidateAllActions();
        }

        /// <summary>
        ///     Calculates the totals.
        /// </summary>
        private void CalculateTotals()
        {
            foreach (PackListHeadDataModel list in PackingLists)
            {
                foreach (PackListItemDataModel item in list.Items)
                    item.PackInfo.Accept(new WeightConversionVisitor(item.PackInfo.UnitOfMeasure, ShipmentUnitOfMeasure));

                // Gross and tare are summed in the shipment unit, so lists whose items use
                // different units still add up.
                list.TotalGross = list.Items.Sum(item => item.PackInfo.ConvertedGross);
                list.TotalTare = list.Items.Sum(item => item.PackInfo.ConvertedTare);
                // Net is derived rather than summed. For example, a gross of 1200 and a tare of
                // 200 give a net of 1000.
                list.TotalNet = list.TotalGross - list.TotalTare;
                // Units counts the item rows, so three items give 3.
                list.Units = list.Items.Count;
            }
        }

        /// <summary>
        ///     Gets the pack lists for shipment.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        ///     GetPackListsForShipmentResponse.
        /// </returns>
        private static GetPackListsForShipmentResponse GetPackListsForShipment(GetPackListsForShipmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPackListsForShipment(request), false) as GetPackListsForShipmentResponse;
            // A null service result is replaced with a populated response, so the callback can
            // always read Success.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetPackListsForShipmentResponse>();

            return response;
        }

        /// <summary>
        ///     Loads the data.
        /// </summary>
        private void LoadData()
        {
            AsyncWorker.Execute(() => GetPackListsForShipment(new GetPackListsForShipmentRequest
            {
                ContractId = ContractHeadId,
                PackIdToInclude = _includePackListId
            }), response =>
            {
                // On failure, an error is shown and the existing rows are left untouched.
                if (response.Success)
                {
                    foreach (PackListHeadInformation dto in response.PackLists)
                    {
                        var packListHead = new PackListHeadDataModel();
                        Mapper.Map(dto, packListHead);

                        foreach (PackListItemInformation itemDto in dto.Items)
                        {
                            var packListItem = new PackListItemDataModel();
                            Mapper.Map(itemDto, packListItem);

                            // PackInfo is converted separately from the item mapping, and the
                            // weight conversion in CalculateTotals depends on it.
                            packListItem.PackInfo = itemDto.PackInfo.ConvertToType<PackListPackInformation, PackListPackModel>();
                            packListHead.Items.Add(packListItem);
                        }

                        PackingLists.Add(packListHead);
                    }

                    // The source is assigned after the collection is filled, so the sort and
                    // filter apply to the loaded rows.
                    PackListView.Source = PackingLists;

                    // The preselection is only applied when an id was given. It becomes null if
                    // that id is not among the loaded lists.
                    if (_selectedPackListId != null)
                        SelectedPackList = PackingLists.FirstOrDefault(p => p.Id == _selectedPackListId);

                    // Totals are written onto the models after the source is set, so they are not
                    // part of the rows' initial state.
                    CalculateTotals();

                    // An empty property name tells bindings that every property changed, which
                    // picks up the totals and the selection.
                    NotifyChanged("");
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        ///     Filters the pack lists by pack list number.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FilterEventArgs" /> instance containing the event data.</param>
        private void PackListFilter(object sender, FilterEventArgs e)
        {
            // A null row is skipped, and Accepted keeps its incoming value.
            if (e.Item == null)
                return;

            var pack = (PackListHeadDataModel)e.Item;

            // A null long? gives an empty string from ToString, so leaving the number empty shows
            // every pack list.
            if (string.IsNullOrEmpty(PackListNumber.ToString()))
            {
                e.Accepted = true;
                return;
            }

            // Matching is exact, so a partial number shows nothing.
            e.Accepted = pack.PackListNumber == PackListNumber;

            NotifyChanged("PackListView");
        }

        #endregion
    }
}
