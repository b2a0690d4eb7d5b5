/*
 * Drives a WPF editor for a special price list: its header fields, its per-commodity price rows
 * and the customers it is assigned to. Construction starts a chain of background loads: permitted
 * yards, then units of measure, then either the stored price list fetched by Id or defaults for a
 * new one, and then the commodity list for the chosen yard. Each step starts only from the
 * previous step's success callback. Rows raise Alert events that open a commodity lookup and write
 * the chosen commodity back. Save sends the header and rows to the back-office service, Delete
 * removes the list by Id, and either closes the view on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
    public class SpecialPriceListEditViewModel : ViewModel
    {


        private readonly List<Guid> _yardIds;
        private string _custumerUsed;
        private bool _isNotPopUpPrice;
        private bool _isPopUpPrice;
        private string _name;
        /// <summary>
        /// Holds the commodity choices for rows. An entry whose Id is Guid.Empty acts as the blank
        /// choice, and LoadCommodityList keeps it when it reloads.
        /// </summary>
        private ObservableCollection<CommodityListDataViewModel> _commodityList = new ObservableCollection<CommodityListDataViewModel>();
        private ObservableCollection<CustomerListDataModel> _custList = new ObservableCollection<CustomerListDataModel>();
        private ObservableCollection<SpecialPriceListValueDataViewModel> _priceListValue = new ObservableCollection<SpecialPriceListValueDataViewModel>();
        private ObservableCollection<UnitsOfMeasureDataViewModel> _uomList = new ObservableCollection<UnitsOfMeasureDataViewModel>();
        /// <summary>
        /// Starts as Guid.Empty, which matches the blank " " entry that LoadYards puts first in
        /// YardList.
        /// </summary>
        private Guid _yardId = Guid.Empty;
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// The commodity preset on the row added for a single-commodity screen; it is null for the
        /// other constructors.
        /// </summary>
        private Guid? _loadedCommodityId;
        private bool _isSingleCommodity;
        /// <summary>
        /// Set true only by Cancel, so code handling the closed view can tell a cancel from a
        /// successful save, which closes with the flag still false.
        /// </summary>
        public bool IsCancel;

        /// <summary>
        /// Opens an existing price list when id is set, or a new one when id is Guid.Empty, in
        /// which case LoadData calls LoadDefaults. Loading is asynchronous, so the constructor
        /// returns before any data is in place.
        /// </summary>
        public SpecialPriceListEditViewModel(Guid id)
        {
            Id = id;
            LoadYards();
            LoadTabItems();

            // The confirmation text is read from CustumerUsed when the action runs, so it lists
            // the customers loaded by then. Delete runs only on a Yes answer.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Delete), false, (a, o) => MessageBoxHelper.Show(CustumerUsed, "",
                          MessageBoxButtons.YesNo,
                          MessageBoxImages.Question, r =>
                          {
                              if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                              {
                                  Delete();
                              }
                          }),
                            null, "", "", "",
                            0,
                            false,
                            false,
                            ViewActionSignificance.Normal,
                            null,
                            @"CODE.Framework-Icon-No"));

           Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(),
                            null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-Save"));

            Actions.Add(new CloseCurrentViewAction(this, "Close", true, ""));

            // Adds an empty price row through AddCommodityRow.
            AddCommodityRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, (a, o) => AddCommodityRow());
        }

        /// <summary>
        /// Chains to the single-Guid constructor, so every load has already started before yardIds
        /// is stored.
        /// </summary>
        public SpecialPriceListEditViewModel(Guid id, List<Guid> yardIds)
            : this(id)
        {
            _yardIds = yardIds;
        }

        /// <summary>
        /// Opens a new price list for one commodity in a given yard. Id stays Guid.Empty, so
        /// LoadData falls through to LoadDefaults, which adds a row preset to commodityid when
        /// isSingleCommodity is true. This screen offers Cancel in place of Delete.
        /// </summary>
        public SpecialPriceListEditViewModel(Guid commodityid, Guid yardId, bool isSingleCommodity)
        {
            _loadedCommodityId = commodityid;
            _isSingleCommodity = isSingleCommodity;
            // Passing yardId makes LoadYards set YardId once the yard list arrives, and that also
            // starts the commodity load for the yard.
            LoadYards(yardId);
            LoadTabItems();
   
            
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(),
                            null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Cancel(),
                          null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-No"));

            Actions.Add(new CloseCurrentViewAction(this, "Close", true, ""));
        }

        public ViewAction AddCommodityRowCommand { get; set; }

        public ObservableCollection<UnitsOfMeasureDataViewModel> UomList
        {
            get { return _uomList; }
            set { _uomList = value; }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }

        /// <summary>
        /// The setter starts reloading CommodityList for the new yard through LoadCommodityList
        /// before the change is announced. The reload itself finishes later in the background.
        /// </summary>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                LoadCommodityList();
                NotifyChanged("YardId");
            }
        }

        /// <summary>
        /// Turned off by LoadDefaults on the single-commodity screen and by AddCommodityRow once
        /// any row exists, since the rows' commodity choices come from the current yard. The setter
        /// doesn't notify, so callers call NotifyChanged themselves.
        /// </summary>
        public bool YardChangeEnabled { get; set; }

        public ObservableCollection<CommodityListDataViewModel> CommodityList
        {
            get { return _commodityList; }
            set
            {
                _commodityList = value;
                NotifyChanged("CommodityList");
            }
        }

        public ObservableCollection<SpecialPriceListValueDataViewModel> PriceValueList
        {
            get { return _priceListValue; }
            set
            {
                _priceListValue = value;
                NotifyChanged("PriceValueList");
            }
        }

        /// <summary>
        /// Rebuilt from ComboListRepository on every read.
        /// </summary>
        public List<string> OperatorList
        {
            get { return ComboListRepository.GetOperator(); }
        }

        public Guid Id { get; set; }

        /// <summary>
        /// For example, Name "Scrap" gives "Price List: Scrap", and a null Name gives "Price List:
        /// ".
        /// </summary>
        public string NameDisplay
        {
            get { return "Price List: " +Name; }
        }

        /// <summary>
        /// The setter announces NameDisplay, not Name itself.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("NameDisplay");
            }
        }

        public string Description { get; set; }

        public Guid Yard { get; set; }

        /// <summary>
        /// IsPopUpPrice and IsNotPopUpPrice share one state and are always opposites after either
        /// setter runs. Each setter announces only its own property name.
        /// </summary>
        public bool IsPopUpPrice
        {
            get { return _isPopUpPrice; }
            set
            {
                _isPopUpPrice = value;
                _isNotPopUpPrice = !value;
                NotifyChanged("IsPopUpPrice");
            }
        }

        public bool IsNotPopUpPrice
        {
            get { return _isNotPopUpPrice; }
            set
            {
                _isNotPopUpPrice = value;
                _isPopUpPrice = !value;
                NotifyChanged("IsNotPopUpPrice");
            }
        }

        public ObservableCollection<CustomerListDataModel> CustomerInfoList
        {
            get { return _custList; }
            set { _custList = value; }
        }

        /// <summary>
        /// Builds one line per customer as number, tab, company and CRLF. Aggregate starts from
        /// null, and null plus a string gives the string. Customers 1001/North and 1002/South
        /// therefore give "1001\tNorth\r\n1002\tSouth\r\n"; with no customers the result is null.
        /// </summary>
        public string CustName
        {
            get
            {
                return CustomerInfoList.Aggregate<CustomerListDataModel, string>(null,
                                                                            (current, c) =>
                                                                            current + (c.CustomerNumber + "\t" + c.Company + "\r\n"));
            }
        }

        /// <summary>
        /// Gives a plain question when no customers are listed, and otherwise the CustName list
        /// followed by "Delete Anyway?". The text is rebuilt on every read, and _custumerUsed only
        /// holds the last result.
        /// </summary>
        public string CustumerUsed
        {
            get
            {
                if (CustomerInfoList.Count == 0) _custumerUsed = "Are you sure you want to delete this record?";
                else
                {
                    _custumerUsed = "This Price List is assigned to the following customers:\r\n " + CustName +
                                    "\r\nDelete Anyway?";
                }
                return _custumerUsed;
            }
        }

        /// <summary>
        /// Sets IsCancel before closing, so the flag is already in place when the close is seen.
        /// </summary>
        private void Cancel()
        {
            IsCancel = true;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Sets up a new price list. The fresh Id made here is the one Save sends for the new list.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            // Going through the setter also sets IsNotPopUpPrice to true.
            IsPopUpPrice = false;
            // YardId goes through its setter here too, which starts a commodity load for the
            // default yard. The single-commodity screen keeps the yard it was opened with.
            if (!_isSingleCommodity) YardId = YardOptions.YardId;
            // Yard takes the yard the single-commodity screen was opened with; a normal new list
            // leaves Yard as Guid.Empty.
            Yard = _isSingleCommodity ? YardId : Guid.Empty;

            YardChangeEnabled = !_isSingleCommodity;
            NotifyChanged("YardChangeEnabled");

            // Adds the blank choice with Guid.Empty Id, which LoadCommodityList keeps when it
            // replaces the other entries.
            CommodityList.Add(new CommodityListDataViewModel());
            // On the single-commodity screen one row is added at once, preset to the loaded
            // commodity if one was given.
            if(_isSingleCommodity) AddCommodityRow(true);
        }

        /// <summary>
        /// Asks the security service for the yards the user may use. A result that is null or of
        /// another type is replaced by PopulateNullResponse, so the callback gets a response object
        /// whose Success it can test. The other service wrappers below follow the same pattern.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.Security.ISecurityService>(
                    service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }

        /// <summary>
        /// First link of the load chain. LoadUomList starts only when the yard call succeeds; a
        /// failure shows no message here and stops the chain.
        /// </summary>
        private void LoadYards(Guid? yardId = null)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Groups the yards by Id and keeps the first of each
                                        // group, so a yard returned twice appears once, under its
                                        // first name.
                                        var yardl = from y in response.Yards
                                                    group y by y.Id
                                                        into g
                                                        select g.First();

                                        // The blank entry with Guid.Empty Id lets the yard picker
                                        // show no yard, and it sits first in the list.
                                        YardList.Add(new YardListDataViewModel{Id = Guid.Empty, Name = " "});
                                        foreach (var y in yardl)
                                        {
                                            YardList.Add(new YardListDataViewModel{Id = y.Id, Name = y.Name});
                                        }

                                        // Set after the list is filled, so the selected id has a
                                        // matching entry. This also triggers LoadCommodityList.
                                        if (yardId.HasValue) YardId = yardId.Value;
                                        LoadUomList();
                                    }
                                },
                                                        this, ModelStatus.Loading);
        }

        private static GetPriceListItemResponse GetPriceListItem(GetPriceListItemRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetPriceListItem(request)) as GetPriceListItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetPriceListItemResponse>();
            return response;
        }

        /// <summary>
        /// Third link, reached from LoadUomList. A non-empty Id fetches the stored list; otherwise
        /// LoadDefaults runs directly.
        /// </summary>
        private void LoadData()
        {
            if (Id != Guid.Empty)
            {
                   AsyncWorker.Execute(() => GetPriceListItem(new GetPriceListItemRequest{Id = Id}),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Copies the stored header fields onto this model
                                            // through the Map extension.
                                            response.PriceList.Map(this);
                                            var vlist = new List<SpecialPriceListValueDataViewModel>();
                                            foreach (var v in response.PriceListValue)
                                            {
                                                var value = new SpecialPriceListValueDataViewModel(this)
                                                    {
                                                        Id = v.Id,
                                                        CommodityId = v.CommodityId,
                                                        CommodityName = v.CommodityName,
                                                        Description = v.Description,
                                                        PriceListId = v.PriceListId,
                                                        UnitOfMeasureId = v.UnitOfMeasureId,
                                                        Operator = v.Operator,
                                                        Amount = v.Amount,
                                                        BeginDate = v.BeginDate,
                                                        EndDate = v.EndDate,
                                                        NoExpiration = v.NoExpiration
                                                    };

                                                // Wired so this row can ask for the commodity lookup
                                                // through OnAlert.
                                                value.Alert += OnAlert;
                                                vlist.Add(value);
                                            }
                                            // OrderByDescending on a bool puts rows with IsValid
                                            // true ahead of false ones. Within each group the
                                            // service's order is kept, because the LINQ sort is
                                            // stable.
                                            PriceValueList = new ObservableCollection<SpecialPriceListValueDataViewModel>(vlist.OrderByDescending(t => t.IsValid));

                                            // Customers are appended to the existing collection
                                            // rather than replacing it.
                                            foreach (var c in response.CustomerInfo)
                                            {
                                                CustomerInfoList.Add(new CustomerListDataModel
                                                 {
                                                     Id = c.Id,
                                                     FirstName = c.FirstName,
                                                     LastName = c.LastName,
                                                     Company = c.Company,
                                                     CustomerNumber = c.CustomerNumber
                                                 });
                                            }

                                            // Runs after the rows are built, so the RefreshData
                                            // calls at the end of LoadCommodityList reach these
                                            // rows.
                                            LoadCommodityList();
                                            
                                        }
                                        else MessageBoxHelper.ShowError(response.FailureInformation);
                                    },
                                this, ModelStatus.Loading);
            }
            else LoadDefaults();

        }

        /// <summary>
        /// Only OpenCommodityLookup is acted on, and RefId carries the Id of the row that raised
        /// it. Other alert types are ignored.
        /// </summary>
        private void OnAlert(object sender, AlertEventArgs args)
        {
            switch (args.AlertType)
            {
                case AlertType.OpenCommodityLookup:

                    OpenCommodity(args.RefId);

                    break;
            }
        }

        /// <summary>
        /// Opens the commodity lookup for the current yard as a single selection. When it closes,
        /// the row whose Id equals id gets the chosen commodity's Id and print description. A
        /// cancel, no selection, another model type or a row no longer in PriceValueList leaves
        /// everything unchanged, and if several rows share that Id only the first is updated.
        /// </summary>
        private void OpenCommodity(Guid id)
        {
            var e = new ViewResultEventSinks();
            e.ViewClosed += (sender, args) =>
            {
                var m = args.ViewResult.Model as CommodityLookupViewModel;
                if(m == null || m.IsCancel || m.SelectedCommodity == null) return;
                var item = PriceValueList.FirstOrDefault(i => i.Id == id);
                if (item == null) return;

                item.CommodityId = m.SelectedCommodity.Id;
                item.CommodityName = m.SelectedCommodity.PrintDescription;
                item.RefreshData();

            };
            
            Controller.Action("Commodity", "CommodityLookup", new { IsMultiselect = false, YardId = YardId }, e);
        }

        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetCommodityList(request)) as GetCommodityListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
            return response;
        }

        /// <summary>
        /// Replaces the commodity choices with those of the current yard, which is sent as the only
        /// entry in the request's yard list.
        /// </summary>
        private void LoadCommodityList()
        {

            var yardList = new List<YardListInformation> { new YardListInformation { Id = YardId } }; 
            AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest{ShowParentItemsOnly = false, YardList = yardList}),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Disabled commodities are left out, so they can't be
                                        // chosen for new rows. A row that already points to one
                                        // keeps its CommodityId. Earlier commodities are removed
                                        // first; the blank entry stays.
                                        foreach (var old in CommodityList.Where(x => x.Id != Guid.Empty).ToList())
                                        {
                                            // The ToList copy is taken first because removing
                                            // items while enumerating the collection itself would
                                            // throw.
                                            CommodityList.Remove(old);
                                        }
                                        foreach (var c in response.CommodityList.Where(c => !c.IsDisabled))
                                        {
                                            // Code joins the code and the description with a tab,
                                            // e.g. "100" and "Copper" become "100\tCopper". Items
                                            // are appended after the blank entry.
                                            CommodityList.Add(new CommodityListDataViewModel
                                                {
                                                    Id = c.Id,
                                                    Code = c.Code + "\t" + c.PrintDescription,
                                                    PrintDescription = c.PrintDescription,
                                                    ScalePrice = c.ScalePrice,
                                                    UnitOfMeasure = c.UnitOfMeasure
                                                });
                                        }

                                        // An empty property name tells WPF bindings that all
                                        // properties may have changed, so every binding on this
                                        // model is refreshed.
                                        NotifyChanged("");

                                        // Each row refreshes after the new choices are in place,
                                        // so what it shows follows the reloaded list.
                                        foreach (var p in PriceValueList)
                                        {
                                            p.RefreshData();
                                        }
                                    }
                                    else MessageBoxHelper.ShowError(response.FailureInformation);
                                },
                                this, ModelStatus.Loading);
        }

        private static GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetUnitsOfMeasureList(request)) as GetUnitsOfMeasureListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureListResponse>();
            return response;
        }

        /// <summary>
        /// Second link of the chain. It loads every unit except the one coded "$" and then starts
        /// LoadData. If this call fails, the error is shown and LoadData never runs, so the price
        /// list isn't loaded.
        /// </summary>
        private void LoadUomList()
        {
            AsyncWorker.Execute(() => GetUnitsOfMeasureList(new GetUnitsOfMeasureListRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var u in response.UnitsofMeasure)
                                        {
                                            if (u.Code == "$") continue;
                                            UomList.Add(new UnitsOfMeasureDataViewModel {Id = u.Id, Code = u.Code});
                                        }

                                        LoadData(); 
                                    }
                                    else MessageBoxHelper.ShowError(response.FailureInformation);
                                },
                                this, ModelStatus.Loading);
        }

        private static SavePriceListItemResponse SavePriceListItem(SavePriceListItemRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.SavePriceListItem(request)) as SavePriceListItemResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SavePriceListItemResponse>();
            return response;
        }

        /// <summary>
        /// Builds the request inside the background delegate. Header fields go through Map into
        /// request.PriceList, and each row is copied, including CalculatedPrice; CommodityName
        /// isn't sent. The view closes only on success; on failure the error is shown and the
        /// editor stays open with its data.
        /// </summary>
        public void Save()
        {
            AsyncWorker.Execute(() =>
                                    {
                                        var request = new SavePriceListItemRequest();
                                        this.Map(request.PriceList);

                                        foreach (var v in PriceValueList)
                                        {
                                            request.PriceListValue.Add(new SpecialPriceListValueInformation
                                                {
                                                    Id = v.Id,
                                                    CommodityId = v.CommodityId,
                                                    PriceListId = v.PriceListId,
                                                    UnitOfMeasureId = v.UnitOfMeasureId,
                                                    Operator = v.Operator,
                                                    Amount = v.Amount,
                                                    BeginDate = v.BeginDate,
                                                    EndDate = v.EndDate,
                                                    NoExpiration = v.NoExpiration,
                                                    Description = v.Description,
                                                    CalculatedPrice = v.CalculatedPrice
                                                });
                                        }
                                        return SavePriceListItem(request);
                                    },
                                    response =>
                                    {
                                        if (response.Success)
                                        {
                                            Controller.CloseViewForModel(this);
                                        }
                                        else MessageBoxHelper.ShowError(response.FailureInformation);
                                    },
                                    this, ModelStatus.Saving);
        }

        private static DeletePriceListResponse DeletePriceList(DeletePriceListRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.DeletePriceList(request)) as DeletePriceListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<DeletePriceListResponse>();
            return response;
        }

        /// <summary>
        /// Deletes the list by Id and closes the view on success. The Delete action calls it only
        /// after the user confirms.
        /// </summary>
        public void Delete()
        {
            AsyncWorker.Execute(() => DeletePriceList(new DeletePriceListRequest { Id = Id }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        Controller.CloseViewForModel(this);
                                    }
                                    else MessageBoxHelper.ShowError(response.FailureInformation);
                                },
                                this, ModelStatus.Saving);
        }

        /// <summary>
        /// Adds one row wired to OnAlert. With singleComm true and a loaded commodity, the row
        /// starts with that CommodityId; otherwise it starts empty. Adding any row turns off yard
        /// changes.
        /// </summary>
        private  void AddCommodityRow(bool singleComm = false)
        {
            if (singleComm && _loadedCommodityId.HasValue)
            {
                var e = new SpecialPriceListValueDataViewModel(this) { CommodityId = _loadedCommodityId.Value };
                e.Alert += OnAlert;
                PriceValueList.Add(e);
            }
            else
            {
                var e = new SpecialPriceListValueDataViewModel(this);
                e.Alert += OnAlert;
                PriceValueList.Add(e);
            }

            YardChangeEnabled = false;
            NotifyChanged("YardChangeEnabled");
        }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        private string _mainView;

        private ObservableCollection<PriceListTabItem> _tabItems;
        public ObservableCollection<PriceListTabItem> TabItemCollection
        {
            get { return _tabItems; }
            set
            {
                _tabItems = value;
                NotifyChanged("TabItemCollection");
            }
        }

        private PriceListTabItem _selectedTabItem;
        public PriceListTabItem SelectedTabItem
        {
            get { return _selectedTabItem; }
            set
            {
                _selectedTabItem = value;
                NotifyChanged("SelectedTabItem");
                SetView();
            }
        }

        /// <summary>
        /// Maps the selected tab to the view path held in MainView. A null selection leaves
        /// MainView as it is.
        /// </summary>
        private void SetView()
        {
            if (SelectedTabItem == null) return;
            switch (SelectedTabItem.PriceListTabType)
            {
                case PriceListTabType.General:
                    MainView = @"PriceListEdit/General";
                    break;

                case PriceListTabType.Maintenance:
                    MainView = @"PriceListEdit/Maintenance";
                    break;
            }
        }

        /// <summary>
        /// Builds both tabs and selects General. Its setter runs SetView, so MainView is
        /// "PriceListEdit/General" from construction on.
        /// </summary>
        private void LoadTabItems()
        {
            TabItemCollection = new ObservableCollection<PriceListTabItem> { new PriceListTabItem { PriceListTabType = PriceListTabType.General, Text1 = "General" }, new PriceListTabItem { PriceListTabType = PriceListTabType.Maintenance, Text1 = "Maintenance" } };
            SelectedTabItem = TabItemCollection.First(t => t.PriceListTabType == PriceListTabType.General);
        }
    }
}
