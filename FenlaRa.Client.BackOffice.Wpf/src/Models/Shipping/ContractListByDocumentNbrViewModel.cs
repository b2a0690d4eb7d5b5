/*
 * Lists contracts in a back-office shipping screen and lets the user search them, edit one or add
 * a shipment to one. Searches start from the TriggerSearch and ShowAll overrides. A Contract
 * filter runs a free-text contract search; any other filter looks contracts up by document number.
 * Without search text, ShowAll lists the contracts in the selected yards. Every result is passed
 * through SetContractCollection, which rebuilds ContractCollection and selects the first row. Each
 * row's alerts route back through OnContractAlert to the same edit, add and select paths that the
 * toolbar actions use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    #region class ContractListByDocumentNbrViewModel
    /// <summary>
    /// This class is a view model for the contract list (by document number) view.
    /// </summary>
    public class ContractListByDocumentNbrViewModel : SearchViewModel
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="showAll">Whether all contracts are loaded once the yards are loaded.</param>
        public ContractListByDocumentNbrViewModel(bool showAll = false) : base(AutoCompleteType.Contract, false)
        {
            // Role permissions are loaded before any action is built, because the Edit and Add
            // actions are only created when their permission flag is already true.
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.ShippingListDocNumber);
            SearchHintText = "Document Number";

            this.LoadRolePermissions();

            if (this._canEditContract)
            {
                // Edit can run only with a selected contract, since EditContract reads
                // SelectedContract.Id without a null check.
                this.Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit),
                    false,
                    (@params, context) => EditContract(),
                    (@params, context) => this.SelectedContract != null && this._canEditContract,
                    "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                    "CODE.Framework-Icon-Edit", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }

            if (this._canAddShipment)
            {
                // Add stays enabled without a selection; AddShipment itself handles the missing
                // selection with a notification.
                this.Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
                    false,
                    (@params, context) => AddShipment(),
                    (@params, context) => this._canAddShipment,
                    "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                    "CODE.Framework-Icon-Add", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }

            this.Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                false,
                (@params, context) => Controller.CloseViewForModel(this),
                null,
                "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

            this._showAll = showAll;
            
            // Showing all is deferred until the yards have loaded, because ShowAllMethod builds
            // its request from SelectedYardCollection.
            if (showAll)
            {
                YardCollectionLoadedEventHandler += (s, a) =>
                {
                    ShowAllMethod();
                };
            }
        }
        #region private variables
        /// <summary>
        /// Whether the view was opened to show all contracts.
        /// </summary>
        private bool _showAll;

        /// <summary>
        /// Set from the Shipment_Maintenance role; it decides whether the Add action exists.
        /// </summary>
        private bool _canAddShipment;
        /// <summary>
        /// Set from the Contract_Maintenance role; it decides whether the Edit action exists and is
        /// also read by that action's can-execute.
        /// </summary>
        private bool _canEditContract;
        private ContractListDataViewModel _selectedContract;

        /// <summary>
        /// The contract collection for the view.
        /// </summary>
        private ObservableCollection<ContractListDataViewModel> _contractCollection = new ObservableCollection<ContractListDataViewModel>();

        /// <summary>
        /// Chooses the search path in TriggerSearchMethod and is sent as the filter type in
        /// document-number lookups.
        /// </summary>
        private FenlaRa.Service.Contracts.BackOffice.ContractNumberFilter _selectedContractNumberType;

        #endregion
        #region properties to notify

        /// <summary>
        /// Gets or sets if the view has edit contract permissions.
        /// </summary>
        /// <value>The if edit enabled.</value>
        public bool CanEditContract
        {
            get { return this._canEditContract; }
            set
            {
                // The Edit action is only added in the constructor, so setting this to true later
                // does not create it.
                this._canEditContract = value;
                NotifyChanged("CanEditContract");
            }
        }

        /// <summary>
        /// Gets or sets if the view has add permissions.
        /// </summary>
        /// <value>The if add enabled.</value>
        public bool CanAddShipment
        {
            get { return this._canAddShipment; }
            set
            {
                this._canAddShipment = value;
                NotifyChanged("CanAddShipment");
            }
        }

        /// <summary>
        /// Gets or sets if finished contracts are included in the search.
        /// </summary>
        public bool IncludeFinished { get; set; }

        /// <summary>
        /// Label text for the include-finished option, with a question mark appended.
        /// </summary>
        public string IncludeFinishedDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.IncludeFinished) + "?";
            }
        }

        /// <summary>
        /// Sent with both the text search and the document-number search, but not with the show-all
        /// request.
        /// </summary>
        public bool IncludeVoided { get; set; }

        public string IncludeVoidedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IncludeVoided) + "?"; }
        }

        /// <summary>
        /// get view title
        /// </summary>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.ContractListByDocNumber); } }

        public string FilterByDisplay { get { return Helper.GetTextOptionsText(TextBindingName.FilterBy); } }

        /// <summary>
        /// Builds the bindable list of ContractNumberFilter values for the filter selector each
        /// time it is read.
        /// </summary>
        public List<FenlaRa.Service.Contracts.BackOffice.EnumsForBinding<FenlaRa.Service.Contracts.BackOffice.ContractNumberFilter>> ContractNumberTypeList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<FenlaRa.Service.Contracts.BackOffice.ContractNumberFilter>();
            }
        }

        /// <summary>
        /// Gets or sets the contract number type to search by.
        /// </summary>
        /// <value>The contract number type.</value>
        public FenlaRa.Service.Contracts.BackOffice.ContractNumberFilter SelectedContractNumberType
        {
            get { return _selectedContractNumberType; }
            set 
            { 
                _selectedContractNumberType = value;
                NotifyChanged("SelectedContractNumberType");
            }
        }

        /// <summary>
        /// Gets or sets the contract collection.
        /// </summary>
        /// <value>The contract collection.</value>
        public ObservableCollection<ContractListDataViewModel> ContractCollection
        {
            get { return this._contractCollection; }
            set
            {
                this._contractCollection = value;
                NotifyChanged("ContractCollection");
            }
        }

        /// <summary>
        /// Gets or sets the selected contract.
        /// </summary>
        /// <value>The selected contract.</value>
        public ContractListDataViewModel SelectedContract
        {
            get { return this._selectedContract; }
            set
            {
                this._selectedContract = value;
                // Actions are invalidated so the Edit action's can-execute, which depends on the
                // selection, is checked again.
                InvalidateAllActions();
                NotifyChanged("SelectedContract");

                // Runs after the change notification so that every other row's menu is closed once
                // the new row is selected.
                ClearSelectedMenus();
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Opens the selected contract for editing.
        /// </summary>
        private void EditContract()
        {
            // Opens the edit view through the controller, passing the selected contract's Id.
            var context = Controller.Action("Shipping", "EditContract", new { id = this.SelectedContract.Id });

            // When showing all, this list closes as soon as the edit view opens, so it never
            // subscribes a refresh.
            if (this._showAll)
            {
                Controller.CloseViewForModel(this);
                return;
            }

            var result = context.Result as ViewResult;

            if (result != null)
            {
                // Otherwise the list reloads when the edit view closes, so the changes made there
                // show up.
                result.ViewClosed += (s, e) =>
                {
                    RefreshData();
                };
            }
        }

        /// <summary>
        /// Loads the role permissions for view.
        /// </summary>
        private void LoadRolePermissions()
        {
            var roles = new List<int>();
            roles.Add((int)RoleType.Shipment_Maintenance);
            roles.Add((int)RoleType.Contract_Maintenance);

            // Roles missing from the result keep their default false. If a role appears more than
            // once, the last entry wins.
            var rolePermissions = Helper.LoadRolesPermissions(roles);

            foreach (var role in rolePermissions)
            {
                switch ((RoleType)role.RoleIdentifier)
                {
                  case RoleType.Contract_Maintenance:
                        this._canEditContract = role.RolePermission;
                        break;
                  case RoleType.Shipment_Maintenance:
                        this._canAddShipment = role.RolePermission;
                        break;
                    default:
                        break;
                }
            }

            // Invalidated so any action whose can-execute reads these flags is checked again.
            InvalidateAllActions();
        }

        /// <summary>
        /// Handles the alerts raised by a contract item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnContractAlert(object sender, AlertEventArgs e)
        {
            // Rows raise alerts for their own menu commands. Edit and add act on SelectedContract,
            // so a row's menu is expected to select it first through MenuSelected.
            switch (e.AlertType)
            {
                case AlertType.EditItem:
                    EditContract();
                    break;
                case AlertType.AddItem:
                    AddShipment();
                    break;
                case AlertType.MenuSelected:
                    SelectContractById(e.RefId);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the menu on every row except the selected one. It does nothing when no contract
        /// is selected.
        /// </summary>
        private void ClearSelectedMenus()
        {
            if(SelectedContract == null)
            {
                return;
            }

            foreach (var item in ContractCollection)
            {
                if (item.Id != SelectedContract.Id)
                {
                    item.IsMenuSelected = false;
                }
            }
        }


        /// <summary>
        /// Selects the row with the given Id, or clears the selection when none matches. Returns
        /// true only when no row was found.
        /// </summary>
        private bool SelectContractById(Guid refId)
        {
            SelectedContract = ContractCollection.FirstOrDefault(c => c.Id == refId);

            if(SelectedContract == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the contracts by document number.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetContractsByDocumentNumberResponse.</returns>
        private static GetContractsByDocumentNumberResponse GetContractsByDocumentNumber(GetContractsByDocumentNumberRequest request)
        {
            // A null or mistyped response is replaced by a populated one, so callers can read
            // Success without a null check.
            var response =
               new ServiceHelper().Call((IBackOfficeService service) =>
                                              service.GetContractsByDocumentNumber(request))
               as GetContractsByDocumentNumberResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetContractsByDocumentNumberResponse>();
            }

            return response;
        }

        /// <summary>
        /// Loads the contract collection by document number.
        /// </summary>
        private void LoadContracts()
        {
            // Whitespace-only text is treated as empty, and no request is sent.
            if(string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            // AsyncWorker.Execute runs the service call and passes its response to the callback.
            // The filter type, raw search text, selected yard Ids and include flags go into the
            // request.
            AsyncWorker.Execute(() => GetContractsByDocumentNumber(
                new GetContractsByDocumentNumberRequest
                {
                    ContractNumberFilterType = this.SelectedContractNumberType,
                    DocumentNumber = this.SearchString,
                    Yards = this.SelectedYardCollection.Select(yard => yard.Id).ToList(),
                    IncludeVoided = this.IncludeVoided,
                    IncludeFinished = this.IncludeFinished
                }),
              (response) =>
              {
                  if (response.Success)
                  {
                      SetContractCollection(response.Contracts);
                  }
                  else
                  {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                  }
              }, this);
        }

        /// <summary>
        /// Contract add a shipment.
        /// </summary>
        private void AddShipment()
        {
            // Adding a shipment needs a target contract, so with no selection the user is told to
            // pick one and nothing opens.
            if (this.SelectedContract == null)
            {
                Controller.Notification("Please select contract\r\nto add shipment to.");
                return;
            }

            // The full contract is fetched again by the selected row's Id, and its ContractId is
            // passed to the add-shipment modal.
            var contract = LoadContract(this.SelectedContract.Id);
            var result = Controller.Action("Shipping", "AddShipmentModal", new { contractId = contract.ContractId }).Result
                   as ViewResult;

            if (result != null)
            {
                // After the modal closes, the list is refreshed and this view is brought back to
                // the front of the shell.
                result.ViewClosed += (s, e) =>
                {
                    RefreshData();

                    Helper.SelectAssociatedView<ContractListByDocumentNbrViewModel>(Shell.Current);
                };
            }
        }

        /// <summary>
        /// Gets the contract details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetContractForShipmentInfoResponse.</returns>
        private static GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
            // Same null-response guard as the other service wrappers.
            var response =
               new ServiceHelper().Call((IBackOfficeService service) =>
                                              service.GetContractForShipmentInfo(request))
               as GetContractForShipmentInfoResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetContractForShipmentInfoResponse>();
            }

            return response;
        }

        /// <summary>
        /// Loads the contract.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        /// <returns>ShipmentContractInformation.</returns>
        private ShipmentContractInformation LoadContract(Guid contractId)
        {
            // Starts with an empty object, so a failed call still returns a non-null value after
            // showing the error.
            var shipmentContractInfo = new ShipmentContractInformation();

            var result =
              GetContractForShipmentInfo(new GetContractForShipmentInfoRequest
              {
                  ContractId = contractId
              });

            if (result.Success)
            {
                shipmentContractInfo = result.ShipmentContractData;
            }
            else
            {
                MessageBoxHelper.ShowError(result.FailureInformation);
            }

            return shipmentContractInfo;
        }

        /// <summary>
        /// Gets the contracts.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetContractsResponse.</returns>
        private static GetContractsResponse GetContracts(GetContractsRequest request)
        {
            // Same null-response guard as the other service wrappers.
            var response =
               new ServiceHelper().Call((IBackOfficeService service) =>
                                              service.GetContracts(request))
               as GetContractsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetContractsResponse>();
            }

            return response;
        }

        /// <summary>
        /// Shows all.
        /// </summary>
        private void ShowAllMethod()
        {
            // Requests every contract in the selected yards. The search text and include flags are
            // not sent.
            AsyncWorker.Execute(() => GetContracts(new GetContractsRequest
            {
                YardIds = this.SelectedYardCollection.Select(yd => yd.Id).ToList(),
            }), (response) =>
            {
                // On failure the collection is left as it was and no error is shown.
                if (response.Success)
                {
                    SetContractCollection(response.Contracts);
                }
            },
                this);
        }

        private void TriggerSearchMethod()
        {
            // The Contract filter uses the free-text search; any other filter value uses the
            // document-number lookup.
            if (this.SelectedContractNumberType == ContractNumberFilter.Contract)
            {
                TriggerSearchImplementation();
                return;
            }

            LoadContracts();
        }

        /// <summary>
        /// Searches the contract.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>SearchContractResponse.</returns>
        private static SearchContractResponse SearchContract(SearchContractRequest request)
        {

            // Same null-response guard as the other service wrappers.
            var response =
                new ServiceHelper().Call((IBackOfficeService service) =>
                                              service.SearchContract(request))
                as SearchContractResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchContractResponse>();
            }

            return response;
        }

        /// <summary>
        /// Triggers the search.
        /// </summary>
        private void TriggerSearchImplementation()
        {
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }


            // Words are split on spaces with empty entries dropped, and words of a single
            // character are then removed. For "ab c de" the split gives three words, the filter
            // keeps "ab" and "de", and the search text is rewritten to "ab de".
            var split = this.SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            var trimmed = split.Where(t => t.Trim().Length > 1).ToArray();

            // The text is only rewritten and the user notified when at least one word was dropped.
            // If every word was a single character, as in "a b", the text becomes empty and no
            // search runs.
            if (split.Count != trimmed.Length)
            {
                SearchString = string.Join(" ", trimmed);

                Controller.Notification("Single letters will be ignored in the search");
                if (trimmed.Length == 0)
                    return;
            }

            // The rewritten SearchString is the one sent, together with the selected yard Ids and
            // the include flags. The filter type is not sent on this path.
            AsyncWorker.Execute(() =>
                                SearchContract(new SearchContractRequest
                                {
                                    SearchText = this.SearchString,
                                    Yards = this.SelectedYardCollection.Select(yd => yd.Id).ToList(),
                                    IncludeFinished = this.IncludeFinished,
                                    IncludeVoided = this.IncludeVoided
                                }), (response) =>
                                {
                                    if (response.Success)
                                    {
                                        SetContractCollection(response.Contracts);
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                },
                this);
        }

        private void SetContractCollection(IEnumerable<ContractListInformation> contractCollection)
        {
            // The collection is cleared in place rather than replaced, so views bound to it keep
            // the same instance.
            ContractCollection.Clear();

            // Rows sharing an Id are reduced to the first one returned, and the rest are sorted by
            // ContractNumber in descending order. For example, two entries with the same Id yield
            // one row.
            foreach (var item in contractCollection
                            .GroupBy(itm => itm.Id)
                            .Select(itm => itm.First())
                            .OrderByDescending(con => con.ContractNumber))
            {
                var model = new ContractListDataViewModel();

                Mapper.Map(item, model);

                // The status is cast explicitly into the service contracts' ContractStatus enum
                // after mapping.
                model.ContractStatus = (FenlaRa.Service.Contracts.BackOffice.ContractStatus)item.ContractStatus;

                // Each row's alerts are routed to OnContractAlert, so its menu commands act on
                // this list.
                model.Alert += OnContractAlert;

                ContractCollection.Add(model);
            }

            //Selects the first contract. 
            SelectedContract = ContractCollection.FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Shows all contracts in the selected yards, ignoring the search text.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Chooses the search path from the selected filter type.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        internal override void ShowAllParent()
        {
            
        }
    }

    #endregion
}
