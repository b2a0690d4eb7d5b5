/*
 * A search screen that lists contracts for the selected yards and, once a contract is picked, that
 * contract's pack lists, with only one of the two lists visible at a time. Searching or "show all"
 * fills the contract list through the back-office service on a background worker, and the callback
 * updates the UI. Setting SelectedContract switches to the pack-list view and loads its pack
 * lists. Back, or closing an opened pack list, resets to the contract view. Adding a pack list
 * fetches the full contract, derives per-item weights from its existing pack lists, opens a modal,
 * and reloads the pack lists when the modal closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PackingListByContractViewModel : SearchViewModel
    {
        /// <summary>
        /// Set once in the constructor. In EditPackList it makes opening a pack list close this
        /// view instead of waiting to return to the contract list.
        /// </summary>
        private readonly bool _autorun;
        /// <summary>
        /// Plain field with no change notification; it is written by the SelectedContract setter,
        /// and the Add action's visibility reads it only when actions are invalidated.
        /// </summary>
        public bool IsContractSelected;
        
        /// <summary>
        /// The two visibilities are kept as opposites by every method that changes them; each
        /// setter also rewrites SearchHintText and re-evaluates action visibility.
        /// </summary>
        private Visibility _contractCollectionVisibility;
        private Visibility _packListCollectionVisibility;

        public PackingListByContractViewModel(bool autoRun = false)
            : base(AutoCompleteType.None)
        {
            AllowOneCharacterSearch = true;
            // Here ContractCollectionVisibility still holds default(Visibility), which is Visible,
            // so the hint starts as "Contract"; the two setters below overwrite it anyway.
            SearchHintText = ContractCollectionVisibility == Visibility.Visible
                                 ? "Contract"
                                 : "Pack";
            
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.SearchWithoutDotsDisplay);

            // Each setter recomputes SearchHintText, so the hint comes from whichever runs last;
            // here both give "Contract".
            ContractCollectionVisibility = Visibility.Visible;
            PackListCollectionVisibility = Visibility.Collapsed;
            
            // Back is shown only while the pack-list view is visible and returns to the contract
            // list with no selection.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Back),
                                       action:
                                           (a, o) =>
                                           {
                                               ResetContracts();
                                               return;
                                           },
                                       visibility:
                                           (a, o) =>
                                           PackListCollectionVisibility == Visibility.Visible, 
                                       iconKey: "CODE.Framework-Icon-Previous"));

            // Shown only while a contract is selected; since IsContractSelected raises no
            // notification, this depends on the InvalidateAllActions call in the SelectedContract
            // setter.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddStar),
                                       action: (a, o) => AddNewPackList(),
                                       visibility: (a, o) => IsContractSelected,
                                       iconKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                                       action: (a, o) => Controller.CloseViewForModel(this),
                                       iconKey: "CODE.Framework-Icon-ClosePane"));

            // Not added to Actions, so it appears only where a view binds to it directly; it opens
            // the selected pack list.
            SelectPackListCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.View),
                                                   action: (a, o) => EditPackList());

            ShowAllCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ShowAll),
                                            action: (a, o) => ShowAll());

            _autorun = autoRun;
            // In autorun mode the contract list loads as soon as the yards are loaded, because
            // ShowAllMethod builds its request from SelectedYardCollection.
            if (autoRun)
            {
                YardCollectionLoadedEventHandler +=
                    (s, a) =>
                    ShowAllMethod();
            }
        }

        public ViewAction SelectPackListCommand { get; set; }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackingLists); }
        }
        
        public bool SearchButtonIsEnabledSpecial
        {
            get { return _searchButtonIsEnabledSpecial; }
            set
            {
                _searchButtonIsEnabledSpecial = value;
                NotifyChanged("SearchButtonIsEnabledSpecial");
            }
        }
        bool _searchButtonIsEnabledSpecial;

        public string SearchStringSpecial
        {
            get { return _searchStringSpecial; }
            set
            {
                // After storing the value, the button is enabled only when the trimmed text has at
                // least one character: "  a " enables it, "   " disables it.
                SearchButtonIsEnabledSpecial = true;
                _searchStringSpecial = value;
                SearchButtonIsEnabledSpecial = _searchStringSpecial.Trim().Length >= 1;
                NotifyChanged("SearchStringSpecial ");
            }
        }

        private string _searchStringSpecial = string.Empty;

        public Visibility ContractCollectionVisibility
        {
            get { return _contractCollectionVisibility; }
            set
            {
                _contractCollectionVisibility = value;
                // The hint follows this view: "Contract" when the contract list is visible, "Pack
                // List" when it is collapsed.
                SearchHintText = _contractCollectionVisibility == Visibility.Visible
                                 ? "Contract"
                                 : "Pack List";
                NotifyChanged("ContractCollectionVisibility");
                InvalidateAllActions();
            }
        }

        public Visibility PackListCollectionVisibility
        {
            get { return _packListCollectionVisibility; }
            set
            {
                _packListCollectionVisibility = value;
                SearchHintText = _packListCollectionVisibility == Visibility.Visible
                                     ? "Pack List"
                                     : "Contract";
                NotifyChanged("PackListCollectionVisibility");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// A non-null contract starts an asynchronous pack-list load and switches views; null only
        /// clears the flag. Both paths refresh the derived display properties and the actions.
        /// </summary>
        public ContractListDataViewModel SelectedContract
        {
            get { return _selectedContract; }
            set
            {
                _selectedContract = value;
                if (_selectedContract != null)
                {
                    // LoadPackLists runs before the flag is set, but the InvalidateAllActions call
                    // at the end of the setter sees the final value.
                    LoadPackLists(_selectedContract.Id);
                    IsContractSelected = true;
                }
                else
                {
                    IsContractSelected = false;
                }
                NotifyChanged("SelectedContract");
                NotifyChanged("SelectedContractNumberDisplay");
                NotifyChanged("SelectedContractWeightDisplay");
                NotifyChanged("SelectedContractNameDisplay");
                NotifyChanged("SelectedContractMaterialDisplay");
                NotifyChanged("SelectedContractInfoDisplay");
                InvalidateAllActions();
            }
        }

        private ContractListDataViewModel _selectedContract;
        
        public string SelectedContractNumberDisplay
        {
            get
            {
                // Formatted with the invariant culture and prefixed, so contract number 1234 shows
                // as "#1234".
                return SelectedContract != null ? "#" + SelectedContract.ContractNumber.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
        }

        public string SelectedContractInfoDisplay
        {
            get
            {
                // Joins company, materials and weight with CRLF, skipping empty parts. The
                // separator is always placed before materials and weight, so with no company,
                // materials "Copper" and weight "500" the result starts with a line break:
                // "\r\nCopper\r\n500".
                var returnValue = string.Empty;
                if (!string.IsNullOrEmpty(SelectedContractCompanyDisplay)) returnValue += SelectedContractCompanyDisplay;
                if (!string.IsNullOrEmpty(SelectedContractMaterialDisplay)) returnValue += "\r\n" + SelectedContractMaterialDisplay;
                if (!string.IsNullOrEmpty(SelectedContractWeightDisplay)) returnValue += "\r\n" + SelectedContractWeightDisplay;
                return returnValue;
            }
        }

        public string SelectedContractNameDisplay
        {
            get
            {
                return SelectedContract != null ? SelectedContract.ContractDescription : string.Empty;
            }
        }

        public string SelectedContractCompanyDisplay
        {
            get
            {
                return SelectedContract != null ? SelectedContract.BillToCompany : string.Empty;
            }
        }

        public string SelectedContractMaterialDisplay
        {
            get
            {
                // Shows at most three materials joined by ", " and adds "..." when there are more:
                // ["A","B","C","D"] gives "A, B, C...". The Any check matters because Aggregate
                // without a seed throws on an empty sequence.
                if (SelectedContract == null) return string.Empty;
				var returnValue = string.Empty;
                if (SelectedContract.Materials.Any())
                {
                    var count = SelectedContract.Materials.Count();
					var materials = SelectedContract.Materials.Take(count < 3 ? count : 3);
				    returnValue = materials.Aggregate((a, z) => a + ", " + z);
					if (count > 3) returnValue += "...";
                }
				return returnValue;
            }
        }

        public string SelectedContractWeightDisplay
        {
            get
            {
                // ToString without arguments formats with the current culture, unlike the contract
                // number above.
                return SelectedContract != null ? SelectedContract.TotalOrderWeight.ToString() : string.Empty;
            }
        }
        
        public ObservableCollection<ContractListDataViewModel> ContractCollection
        {
            get { return _contractCollection; }
            set
            {
                _contractCollection = value;
                NotifyChanged("ContractCollection");
            }
        }

        /// <summary>
        /// SetContractCollection clears and refills this same instance rather than assigning a new
        /// one, so bindings made to it stay attached.
        /// </summary>
        private ObservableCollection<ContractListDataViewModel> _contractCollection = new ObservableCollection<ContractListDataViewModel>();

        public ObservableCollection<PackListHeadDataModel> PackListCollection
        {
            get { return _packListCollection; }
            set
            {
                _packListCollection = value;
                NotifyChanged("PackListCollection");
            }
        }

        private ObservableCollection<PackListHeadDataModel> _packListCollection = new ObservableCollection<PackListHeadDataModel>();

        public PackListHeadDataModel SelectedPackList
        {
            get { return _selectedPackList; }
            set
            {
                _selectedPackList = value;
                InvalidateAllActions();
                NotifyChanged("SelectedPackList");
            }
        }

        private PackListHeadDataModel _selectedPackList;

        private void EditPackList()
        {
            // Both a contract and a pack list must be selected; otherwise nothing happens.
            if (SelectedContract == null || SelectedPackList == null) return;
            var context = Controller.Action("Shipping", "EditPackList", new { packListId = SelectedPackList.Id, contractId = SelectedContract.Id });
            // In autorun mode this view closes right after the editor opens, and no close handler
            // is attached.
            if (_autorun)
            {
                Controller.CloseViewForModel(this);
                return;
            }
            var result = context.Result as ViewResult;
            if (result != null)
            {
                // When the editor closes, the screen goes back to the contract list with nothing
                // selected, so the pack lists are fetched again on the next selection.
                result.ViewClosed += (s, e) =>
                    {
                        ResetContracts();
                    };
            }
        }

        private void ResetContracts()
        {
            // The visibility changes run first; assigning null to SelectedContract then only
            // clears the flag and starts no load.
            PackListCollectionVisibility = Visibility.Collapsed;
            ContractCollectionVisibility = Visibility.Visible;
            SelectedContract = null;
            SelectedPackList = null;
        }
        
        static GetContractsResponse GetContracts(GetContractsRequest request)
        {
            // The service result is cast to the expected response type. A null cast result is
            // replaced by what PopulateNullResponse returns, and the callers then read Success
            // from it. The three other service helpers below follow the same pattern.
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetContracts(request)) as GetContractsResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetContractsResponse>();
        }

        private void ShowAllMethod()
        {
            // The first lambda runs on the worker and builds the request there, taking every
            // selected yard id and excluding pack-list data. The second lambda handles the
            // response.
            AsyncWorker.Execute(() => GetContracts(new GetContractsRequest
            {
                YardIds = SelectedYardCollection.Select(yard => yard.Id).ToList(),
                WithPackList = false,
            }),
            response =>
            {
                if (response.Success)
                {
                    // Results from this path are ordered by contract description; the search path
                    // in LoadContracts keeps the service's order.
                    SetContractCollection(response.Contracts.OrderBy(c => c.ContractDescription));
                }
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        private void SetContractCollection(IEnumerable<ContractListInformation> contractCollection)
        {
            // Called only on a successful response, so a failed call leaves the previous contract
            // list in place.
            ContractCollection.Clear();
            foreach (var contract in contractCollection)
            {
                var newContract = new ContractListDataViewModel();
                Mapper.Map(contract, newContract);
                // After mapping, the status is set explicitly by casting the service value to the
                // ContractStatus enum, replacing whatever the mapper wrote.
                newContract.ContractStatus = (ContractStatus)contract.ContractStatus;
                ContractCollection.Add(newContract);
            }
        }

        static GetSearchContractsResponse GetSearchContracts(GetSearchContractsRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetSearchContracts(request)) as GetSearchContractsResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetSearchContractsResponse>();
        }

        private void LoadContracts()
        {
            // A search always returns to the contract view before the request goes out. It uses
            // SearchString, not SearchStringSpecial.
            ContractCollectionVisibility = Visibility.Visible;
            PackListCollectionVisibility = Visibility.Collapsed;
            
            AsyncWorker.Execute(() => GetSearchContracts(new GetSearchContractsRequest
            {
                SearchText = SearchString,
                Yards = SelectedYardCollection.Select(yard => yard.Id).ToList(),
                PackListFilter = false
            }),
            response =>
            {
                if (response.Success)
                {
                    SetContractCollection(response.Contracts);
                }
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        static GetPackListsByContractResponse GetPackListsByContract(GetPackListsByContractRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetPackListsByContract(request)) as GetPackListsByContractResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetPackListsByContractResponse>();
        }

        private void LoadPackLists(Guid contractId)
        {
            // Cleared immediately so the previous contract's pack lists are not shown while the
            // new ones load.
            PackListCollection.Clear();
            ContractCollectionVisibility = Visibility.Collapsed;
            PackListCollectionVisibility = Visibility.Visible;
           

            AsyncWorker.Execute(() => GetPackListsByContract(new GetPackListsByContractRequest
            {
                ContractId = contractId
            }),
            response =>
            {
                // Drops stale responses: if the selection was cleared or changed while loading,
                // the result is ignored. For example, select A and then B quickly; when A's
                // response arrives, the selected Id is B's and nothing is added.
                if (SelectedContract == null || SelectedContract.Id != contractId) return;
                if (response.Success)
                {
                    // Each pack list and each of its items is mapped into client models, and the
                    // pack list is added only after its items are filled.
                    foreach (var datoServicio in response.PackLists)
                    {
                        var newPackList = new PackListHeadDataModel();
                        Mapper.Map(datoServicio, newPackList);
                        foreach (var item in datoServicio.Items)
                        {
                            var newItem = new PackListItemDataModel();
                            Mapper.Map(item, newItem);
                            newPackList.Items.Add(newItem);
                        }
                        PackListCollection.Add(newPackList);
                    }
                }
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);

        }

        private static GetContractResponse GetContract(GetContractRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetContract(request)) as GetContractResponse;
            return response ?? Classes.ServiceHelper.PopulateNullResponse<GetContractResponse>();
        }

        private void AddNewPackList()
        {
            // SelectedContract.Id is read when the worker lambda runs, so a contract must still be
            // selected at that moment.
            AsyncWorker.Execute(() =>GetContract(new GetContractRequest
                {
                    Id=SelectedContract.Id,
                    SkipSessionValidation = true
                }),
            response =>
            {
                if (response.Success)
                {

                    // Only items whose yard matches the current yard option are kept. For each
                    // item, gross and tare are summed over matching entries in every pack list,
                    // whatever its status, and each entry is converted from its own unit to the
                    // contract's unit. PackListUnits counts those entries: two pack lists with two
                    // and one matching entries give 3. Unit strings are parsed with Enum.Parse as
                    // ConversionWeight names. OrderWeight is rounded to two places and written
                    // with the invariant culture.
                    var contractItems = response.Contract.ContractItems
                        .Where(itm => itm.YardId == YardOptions.YardId)
                        .Select(item => new PackListContractItemInfo 
                            { 
                                ContractItemId = item.Id,
                                UnitOfMeasureId = item.UnitOfMeasureId,
                                UnitOfMeasure = item.UnitOfMeasure,
                                OrderWeight = Math.Round(item.OrderWeight, 2).ToString(CultureInfo.InvariantCulture),
                                InventoryId = item.InventoryId,
                                InventoryCode = item.InventoryCode,
                                Description = item.Description,
                                Sequence = item.Sequence,
                                GrossFromPack = response.PackLists.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).
                                    Sum(pl => UnitConverter.ConvertToUnit(
                                            pl.PackInfo.GrossWeight,
                                            (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure),
                                            (ConversionWeight)Enum.Parse(typeof(ConversionWeight), response.Contract.UnitOfMeasure), false)),
                                TareFromPack = response.PackLists.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).
                                    Sum(pl => UnitConverter.ConvertToUnit(
                                            pl.PackInfo.TareWeight,
                                            (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pl.PackInfo.UnitOfMeasure),
                                            (ConversionWeight)Enum.Parse(typeof(ConversionWeight), response.Contract.UnitOfMeasure), false)),
                                PackListUnits = response.PackLists.SelectMany(list => list.Items.Where(itm => itm.ContractItemId == item.Id)).Count()

                            }).ToList();

                    // Shipped weight sums the net weight of this item only on Shipped pack lists,
                    // without unit conversion. Balance is order weight minus shipped weight. For
                    // example, order 1000.456 is stored as "1000.46"; shipped 250.5 + 300 = 550.5;
                    // balance is 449.96.
                    foreach (var packListContractItemInfo in contractItems)
                    {
                        var menosPesado = default(decimal);
                        // Parsed back from the rounded invariant string, so the balance is based
                        // on the two-decimal order weight.
                        var pesoOrden = decimal.Parse(packListContractItemInfo.OrderWeight, CultureInfo.InvariantCulture);

                        // The Aggregate is seeded with the running total, so net weights add up
                        // across all shipped pack lists instead of keeping only the last one.
                        foreach (var packList in response.PackLists.Where(p => p.PackListStatus == (int)PackListStatus.Shipped))
                        {
                            var info = packListContractItemInfo;
                            menosPesado = packList.Items
                                .Where(i => i.ContractItemId == info.ContractItemId)
                                .ToList()
                                .Aggregate(menosPesado, (current, pack) => current + pack.PackInfo.NetWeight);
                        }
                        packListContractItemInfo.ShippedWeight = Math.Round(menosPesado, 2).ToString(CultureInfo.InvariantCulture);
                        packListContractItemInfo.Balance = Math.Round(pesoOrden - menosPesado, 2).ToString(CultureInfo.InvariantCulture);
                    }

                    // Opens the add modal with the computed items. The yard id passed here comes
                    // from the contract, while the items were filtered by the current yard option.
                    var context = Controller.Action("Shipping", "AddPackListModal",
                            new PackListContractInfo
                                 {
                                     ContractId = SelectedContract.Id,
                                     UnitOfMeasure = response.Contract.UnitOfMeasure,
                                     UnitOfMeasureId = response.Contract.UnitOfMeasureId,
                                     ContractItems = contractItems,
                                     AllowAdditionalItems = response.Contract.AllowAddMaterials,
                                     YardId = response.Contract.YardId
                                 });

                    var result = context.Result as ViewResult;
                    // If the action did not produce a ViewResult, no reload is attached to its
                    // closing.
                    if (result == null) return;
                    result.ViewClosed += (s, e) =>
                    {
                        // On close, the pack lists are reloaded for whichever contract is selected
                        // at that time; LoadPackLists clears the list and fetches it again.
                        LoadPackLists(SelectedContract.Id);
                    };
                }
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// The base search model's "show all" loads every contract for the selected yards.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// A search from the base model reloads contracts filtered by SearchString.
        /// </summary>
        internal override void TriggerSearch()
        {
            LoadContracts();
        }

        /// <summary>
        /// Left empty, so this screen does nothing on this base-model call.
        /// </summary>
        internal override void ShowAllParent()
        {

        }
    }
}
