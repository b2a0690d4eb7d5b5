/*
 * Backs the purchase order edit screen. It loads an existing order or fresh defaults, lets the
 * user pick the customer, carrier and sell-to parties, edit the yard and material rows, and then
 * validates, saves, voids and prints the order through back-office and security service calls. The
 * constructor builds the General and Materials tabs and resolves the customer passed in. It then
 * starts an asynchronous chain: yards load first, commodity units second, and only then does
 * LoadData fetch the order by id or, for an empty id, fill defaults. The Status and IsSaved
 * setters re-run the toolbar can-execute tests, so Continue, Void and Print enable themselves from
 * those two values. Saving runs PreSave validation, maps this model and its rows onto service
 * contracts, and on success offers to print before closing the view.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Threading;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Service.Contracts.Security;
    using Telerik.Windows.Controls;
    using TextBindingName = FenlaRa.Service.Contracts.BackOffice.TextBindingName;
    using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;
    using User = FenlaRa.Client.BackOffice.Wpf.Models.User;
    public class PurchaseOrderEditViewModel : ViewModel
    {
        /// <summary>
        /// Material rows of the order. LoadDefaults replaces this collection as a whole, and each
        /// row is built with this view model passed to its constructor.
        /// </summary>
        private ObservableCollection<PurchaseOrderItemDataModel> _items = new ObservableCollection<PurchaseOrderItemDataModel>();
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();

        /// <summary>
        /// Backing field for IsSaved. It becomes true only after LoadData has loaded an existing
        /// order, so a new order keeps false.
        /// </summary>
        private bool _isSaved;

        /// <summary>
        /// Public flag that LoadData raises just before mapping the loaded order onto this
        /// instance. No other code in this class assigns it.
        /// </summary>
        public bool Loading;
        private Guid _yardId;
        private bool _allowAddMaterials;
        private PurchaseOrderStatus _status;

        /// <summary>
        /// The order of these steps matters. Tabs come first so MainView is set. A non-empty custId
        /// triggers a synchronous customer lookup through the CustomerId setter. LoadYardList
        /// starts the asynchronous chain that ends in LoadData(id). LoadDefaults does not touch
        /// CustomerId, so the customer given here survives on a new order.
        /// </summary>
        public PurchaseOrderEditViewModel(Guid id, Guid custId)
        {
            LoadTabItems();
            CustomerId = custId;
            LoadYardList(id);

            // The second lambda of each action is its can-execute test. Print needs a loaded
            // order, Continue needs a non-void status, and Void needs a loaded, non-void order.
            // Close has no such test. IsSaved and Status call InvalidateAllActions so these tests
            // run again.
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Print), false, (a, o) => PrintPurchaseOrder(), (a, o) => IsSaved, brushResourceKey: "CODE.Framework-Icon-Print"));

            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Continue), false, (a, o) => PreSave(), (a, o) => Status != PurchaseOrderStatus.Void, brushResourceKey: "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Void), false, (a, o) => VoidOrder(), (a, o) => Status != PurchaseOrderStatus.Void && IsSaved, brushResourceKey: "CODE.Framework-Icon-No"));

            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // The three lookup commands share CustomerLookup and differ only in which party the
            // chosen customer is stored into.
            CustomerLookupCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Lookup), false, (a, o) => CustomerLookup(PurchaseOrderCustomerType.Customer));
            CarrierCustomerLookupCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Lookup), false, (a, o) => CustomerLookup(PurchaseOrderCustomerType.Carrier));
            SellToCustomerLookupCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Lookup), false, (a, o) => CustomerLookup(PurchaseOrderCustomerType.SellTo));

            // Appends a blank material row; see AddMaterial for how its Sequence is numbered.
            AddItemCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.AddMaterial), false, (a, o) => AddMaterial());
        }

        public string ViewTitle => Classes.Helper.GetTextOptionsText(TextBindingName.PurchaseOrder);

        public string PurchaseOrderTitleDisplay => Classes.Helper.GetTextOptionsText(TextBindingName.PO) + @" " + Description;

        // ReSharper disable once UnusedMember.Global
        public PurchaseOrderLabels Labels => new PurchaseOrderLabels();

        public string CustomerOrderNumber { get; set; }
        public string ShipToOrderNumber { get; set; }
        public DateTime LastModified { get; set; }

        public string Notes { get; set; }
        public bool PrintNotes { get; set; }
        /// <summary>
        /// For example, a new order (IsSaved false) allows edits whatever AllowAddMaterials holds.
        /// A loaded order allows them only while AllowAddMaterials is true.
        /// </summary>
        public bool AllowMaterialEdits => !IsSaved || AllowAddMaterials;

        public bool IsSaved
        {
            get => _isSaved;
            set
            {
                // AllowMaterialEdits is derived from this value, so its binding is refreshed here.
                // The Print and Void can-execute tests also read it.
                _isSaved = value;
                NotifyChanged("AllowMaterialEdits");
                InvalidateAllActions();
            }
        }

        public ViewAction AddItemCommand { get; set; }
        public bool CanEdit => Status != PurchaseOrderStatus.Void;

        public Guid Id { get; set; }

        public Guid YardId
        {
            get => _yardId;
            set
            {
                // When the stored yard is still empty or the value is unchanged, the setter stores
                // it directly without looking at the materials.
                if (_yardId != Guid.Empty && value != _yardId)
                {
                    // Confirmation is needed only when some row has a commodity from a different
                    // yard. Rows without a commodity never block the change.
                    if (Items.Any() && !Items.All(i => i.SelectedCommodity == null || i.SelectedCommodity.YardId == value))
                    {
                        // The answer arrives in a callback, so the field keeps the old yard until
                        // the user responds.
                        MessageBoxHelper.ShowQuestion("Material(s) commodity does not match new yard selection and will be cleared.", "Clear Commodities",
                            MessageBoxButtons.OkCancel, r =>
                            {
                                if (r.ModelMessageBox.Result == MessageBoxResults.Ok)
                                {
                                    // Accepting clears the commodity on every row, including rows
                                    // whose commodity already belongs to the new yard.
                                    foreach (var item in Items)
                                        item.SelectedCommodity = null;
                                    _yardId = value;
                                }
                                else
                                {
                                    // On cancel the stored yard stays as it was. Raising YardId
                                    // makes the bound selector read it back, which undoes the
                                    // user's pick on screen.
                                    _yardId = _yardId;
                                    NotifyChanged("YardId");
                                }
                            });
                    }
                    else
                    {
                        _yardId = value;
                    }
                }
                else
                {
                    _yardId = value;
                }
            }
        }

        public Guid CreatedByUserId { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Raises only PurchaseOrderTitleDisplay, which is built from Description. Description
        /// itself reaches the view through the bulk NotifyChanged("") calls in LoadDefaults and
        /// LoadData.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                NotifyChanged("PurchaseOrderTitleDisplay");
            }
        }

        public long OrderNumber
        {
            get => _orderNumber;
            set
            {
                _orderNumber = value;
                NotifyChanged("PurchaseOrderTitleDisplay");
            }
        }

        public DateTime DateCreated { get; set; }

        public bool IsFinished { get; set; }

        /// <summary>
        /// Also raises AllowMaterialEdits, because that value depends on this flag for saved
        /// orders.
        /// </summary>
        public bool AllowAddMaterials
        {
            get => _allowAddMaterials;
            set
            {
                _allowAddMaterials = value;
                NotifyChanged("AllowMaterialEdits");
                NotifyChanged("AllowAddMaterials");
            }
        }

        public DateTime? BeginDate
        {
            get => _beginDate;
            set
            {
                _beginDate = value;
                NotifyChanged("BeginDate");
            }
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        /// <summary>
        /// A status change re-runs the can-execute tests, so moving to Void disables Continue and
        /// Void at once.
        /// </summary>
        public PurchaseOrderStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                InvalidateAllActions();
            }
        }

        public ObservableCollection<PurchaseOrderItemDataModel> Items
        {
            get => _items;
            set => _items = value;
        }

        public ViewAction CustomerLookupCommand { get; set; }
        public ViewAction CarrierCustomerLookupCommand { get; set; }
        public ViewAction SellToCustomerLookupCommand { get; set; }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get => _yardList;
            set => _yardList = value;
        }

        private Guid? _sellToId;

        /// <summary>
        /// A non-null id immediately loads that party's name and number. A null id only stores the
        /// value and leaves the displayed text as it was, which is why ClearCustomerInformation
        /// blanks the text fields itself.
        /// </summary>
        public Guid? SellToId
        {
            get => _sellToId;
            set
            {
                _sellToId = value;
                if (!_sellToId.HasValue)
                    return;
                LoadCustomer(PurchaseOrderCustomerType.SellTo, _sellToId.Value);
            }
        }

        private Guid? _carrierId;

        /// <summary>
        /// Works like SellToId: a non-null id loads the carrier's name and number at once, and null
        /// only stores the value.
        /// </summary>
        public Guid? CarrierId
        {
            get => _carrierId;
            set
            {
                _carrierId = value;
                if (!_carrierId.HasValue)
                    return;
                LoadCustomer(PurchaseOrderCustomerType.Carrier, _carrierId.Value);
            }
        }

        private Guid _customerId;

        /// <summary>
        /// Guid.Empty counts as no customer: it is stored, but no lookup runs. Any other id fetches
        /// the customer synchronously through the helper and fills Customer and CustomerNumber.
        /// </summary>
        public Guid CustomerId
        {
            get => _customerId;
            set
            {
                _customerId = value;
                if (_customerId == Guid.Empty)
                    return;
                LoadCustomer(PurchaseOrderCustomerType.Customer, _customerId);
            }
        }

        private bool _isCustomerLookup;

        private string _customer;

        public string Customer
        {
            get => _customer;
            set
            {
                _customer = value;
                NotifyChanged("Customer");
            }
        }

        private string _customerNumber;

        public string CustomerNumber
        {
            get => _customerNumber;
            set
            {
                _customerNumber = value;
                NotifyChanged("CustomerNumber");
            }
        }

        private string _sellTocustomer;

        public string SellToCustomer
        {
            get => _sellTocustomer;
            set
            {
                _sellTocustomer = value;
                NotifyChanged("SellToCustomer");
            }
        }

        private string _sellTocustomerNumber;

        public string SellToCustomerNumber
        {
            get => _sellTocustomerNumber;
            set
            {
                _sellTocustomerNumber = value;
                NotifyChanged("SellToCustomerNumber");
            }
        }

        private string _carriercustomer;

        public string CarrierCustomer
        {
            get => _carriercustomer;
            set
            {
                _carriercustomer = value;
                NotifyChanged("CarrierCustomer");
            }
        }

        private string _carriercustomerNumber;

        public string CarrierCustomerNumber
        {
            get => _carriercustomerNumber;
            set
            {
                _carriercustomerNumber = value;
                NotifyChanged("CarrierCustomerNumber");
            }
        }

        public VoidReasonDataModel VoidReason { get; set; }

        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get => _commodityUnitList;
            set => _commodityUnitList = value;
        }

        public PurchaseOrderItemDataModel SelectedItem { get; set; }

        private ObservableCollection<CommodityListDataViewModel> _commodityList = new ObservableCollection<CommodityListDataViewModel>();
        private long _orderNumber;
        private string _description;
        private Shipping.ContractTabItem _selectedTabItem;
        private ObservableCollection<Shipping.ContractTabItem> _tabItems;
        private string _mainView;
        private DateTime? _beginDate;
        private DateTime? _endDate;

        public ObservableCollection<CommodityListDataViewModel> CommodityList
        {
            get => _commodityList;
            set => _commodityList = value;
        }

        /// <summary>
        /// Selecting a tab switches MainView at once through SetView.
        /// </summary>
        public Shipping.ContractTabItem SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                _selectedTabItem = value;
                NotifyChanged("SelectedTabItem");

                SetView();
            }
        }

        public ObservableCollection<Shipping.ContractTabItem> TabItems
        {
            get => _tabItems;
            set
            {
                _tabItems = value;
                NotifyChanged("TabItems");
            }
        }

        public string MainView
        {
            get => _mainView;
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        /// <summary>
        /// Builds exactly two tabs and selects General. Through the SelectedTabItem setter, this
        /// sets MainView to the general view during construction.
        /// </summary>
        private void LoadTabItems()
        {
            TabItems = new ObservableCollection<Shipping.ContractTabItem>
            {
                new Shipping.ContractTabItem {ContractTabType = Shipping.ContractTabType.General, Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.General), Brush = "ContractBrush"},
                new Shipping.ContractTabItem {ContractTabType = Shipping.ContractTabType.Materials, Text1 = Classes.Helper.GetTextOptionsText(TextBindingName.Materials), Brush = "MaterialsBrush"}
            };

            SelectedTabItem = TabItems.First(t => t.ContractTabType == Shipping.ContractTabType.General);
        }

        /// <summary>
        /// Turns the selected tab into the name of the view the screen shows. A null selection, or
        /// any tab type other than these two, leaves MainView unchanged.
        /// </summary>
        public void SetView()
        {
            if (SelectedTabItem == null)
                return;

            switch (SelectedTabItem.ContractTabType)
            {
                case Shipping.ContractTabType.General:
                    MainView = "PurchaseOrderGeneral";
                    break;
                case Shipping.ContractTabType.Materials:
                    MainView = "PurchaseOrderMaterial";
                    break;
            }
        }

        /// <summary>
        /// Sequence is the row count before the add, so numbering starts at 0. For example, with
        /// two rows present the new row gets 2. PreSave quotes this number when it reports an
        /// incomplete row.
        /// </summary>
        private void AddMaterial()
        {
            var count = Items.Count;

            Items.Add(new PurchaseOrderItemDataModel(this)
            {
                Sequence = count
            });
        }

        /// <summary>
        /// The close handler is attached before the lookup view opens, so its result is caught. The
        /// party type travels through the closure to GetCustomerClosed.
        /// </summary>
        private void CustomerLookup(PurchaseOrderCustomerType ctype)
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += (a, o) => GetCustomerClosed(ctype, o);

            // Customer and Carrier map to the matching lookup filters. Every other type, which
            // here is SellTo, uses ContractorsOnly.
            var cType = ctype == PurchaseOrderCustomerType.Customer ? ContactLookupType.Customer : ctype == PurchaseOrderCustomerType.Carrier ? ContactLookupType.Carrier : ContactLookupType.ContractorsOnly;

            Controller.Action("Customer", "CustomerLookupActiveOnly", new {LookupType = cType}, results);
        }

        /// <summary>
        /// If the lookup closes without a CustomerLookupViewModel or without a selected customer,
        /// the party being looked up is cleared. Otherwise the matching id property is assigned,
        /// and its setter loads the display fields.
        /// </summary>
        private void GetCustomerClosed(PurchaseOrderCustomerType ctype, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerLookupViewModel model) || model.SelectedCustomer == null)
            {
                ClearCustomerInformation(ctype);
                return;
            }

            switch (ctype)
            {
                case PurchaseOrderCustomerType.Customer:
                    CustomerId = model.SelectedCustomer.Id;
                    break;
                case PurchaseOrderCustomerType.Carrier:
                    CarrierId = model.SelectedCustomer.Id;
                    break;
                case PurchaseOrderCustomerType.SellTo:
                    SellToId = model.SelectedCustomer.Id;
                    break;
            }
        }

        /// <summary>
        /// Fetches the party synchronously through the helper and copies its name and number into
        /// the fields for that party type.
        /// </summary>
        private void LoadCustomer(PurchaseOrderCustomerType ctype, Guid id)
        {
            var customer = Classes.Helper.GetCustomerListInfo(id);
            SetCustomerInformation(ctype, customer);
        }

        /// <summary>
        /// Company is used as the display name. When Company is null or empty, the first and last
        /// names are joined with one space, so a person without a company shows as "First Last".
        /// </summary>
        private void SetCustomerInformation(PurchaseOrderCustomerType ctype, CustomerListInformation customer)
        {
            switch (ctype)
            {
                case PurchaseOrderCustomerType.Customer:
                    Customer = string.IsNullOrEmpty(customer.Company) ? $@"{customer.FirstName} {customer.LastName}" : customer.Company;
                    CustomerNumber = customer.CustomerNumber;
                    break;
                case PurchaseOrderCustomerType.Carrier:
                    CarrierCustomer = string.IsNullOrEmpty(customer.Company) ? $@"{customer.FirstName} {customer.LastName}" : customer.Company;
                    CarrierCustomerNumber = customer.CustomerNumber;
                    break;
                case PurchaseOrderCustomerType.SellTo:
                    SellToCustomer = string.IsNullOrEmpty(customer.Company) ? $@"{customer.FirstName} {customer.LastName}" : customer.Company;
                    SellToCustomerNumber = customer.CustomerNumber;
                    break;
            }
        }

        /// <summary>
        /// Resetting the id first starts no lookup, because the id setters return early for
        /// Guid.Empty and null. Only the main customer shows a stop message, since PreSave refuses
        /// to save with an empty CustomerId.
        /// </summary>
        private void ClearCustomerInformation(PurchaseOrderCustomerType ctype)
        {
            switch (ctype)
            {
                case PurchaseOrderCustomerType.Customer:
                    CustomerId = Guid.Empty;
                    Customer = null;
                    CustomerNumber = null;
                    MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CreateCustomerToken), "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
                    break;
                case PurchaseOrderCustomerType.Carrier:
                    CarrierId = null;
                    CarrierCustomer = null;
                    CarrierCustomerNumber = null;
                    break;
                case PurchaseOrderCustomerType.SellTo:
                    SellToId = null;
                    SellToCustomer = null;
                    SellToCustomerNumber = null;
                    break;
            }
        }

        /// <summary>
        /// Calls the back-office service and casts the result with as. A null or differently typed
        /// result is replaced by ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request), false) as GetCommodityListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
        }

        /// <summary>
        /// Rebuilds the commodity list. Entries that share an Id keep only the first one, and the
        /// rest are sorted by Code; for example, codes B, A, B where both B entries share an Id
        /// become A, B. Afterwards each row's SelectedCommodity is pointed at the list entry with
        /// its CommodityId, or set to null when no entry matches.
        /// </summary>
        private void SetCommodityCollection(IEnumerable<CommodityListInformation> commodities)
        {
            CommodityList.Clear();

            var commodityDistinct = commodities.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Code);

            foreach (var commodity in commodityDistinct)
            {
                var cData = new CommodityListDataViewModel();

                Mapper.Map(commodity, cData);

                CommodityList.Add(cData);
            }

            Items.ToList().ForEach(it => it.SelectedCommodity = CommodityList.FirstOrDefault(i => i.Id == it.CommodityId));

            NotifyChanged("CommodityList");
        }

        /// <summary>
        /// First link of the load chain started by the constructor. Disabled yards are dropped, and
        /// a yard id that appears twice is kept once. The chain continues to LoadComboList only on
        /// success, so a failed yard call shows the error and LoadData is not reached.
        /// </summary>
        private void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        YardList.Clear();
                        foreach (var y in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
                        {
                            var v = new YardListDataViewModel();
                            Mapper.Map(y, v);
                            YardList.Add(v);
                        }

                        LoadComboList(id);
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// Second link of the chain. It appends every commodity unit to CommodityUnitList without
        /// clearing the list first, then hands off to LoadData. A failure stops the chain here as
        /// well.
        /// </summary>
        private void LoadComboList(Guid id)
        {
            AsyncWorker.Execute(() => GetCommodityUnitList(new GetCommodityUnitListRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var cu in response.CommodityUnits)
                        {
                            CommodityUnitList.Add(new UserDefinedComboListViewModel
                            {
                                Id = cu.Id,
                                CodeValue = cu.Code
                            });
                        }

                        LoadData(id);
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// Requests the commodities of the single given yard and, on success, rebuilds
        /// CommodityList from them.
        /// </summary>
        private void LoadCommodity(Guid yId)
        {
            AsyncWorker.Execute(() =>
                {
                    return GetCommodityList(new GetCommodityListRequest
                    {
                        YardList = new List<YardListInformation> {new YardListInformation {Id = yId}}
                    });
                },
                response =>
                {
                    if (response.Success)
                    {
                        SetCommodityCollection(response.CommodityList);
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }

        /// <summary>
        /// Fills a blank order for an empty id. The customer stays as the constructor set it, while
        /// carrier and sell-to are reset. Because _yardId is still empty on this path, the YardId
        /// setter stores the default yard without any prompt.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            YardId = YardOptions.YardId;
            CreatedByUserId = User.FenlaRaPrincipal.CurrentUserId;
            Description = string.Empty;
            OrderNumber = 0;
            DateCreated = DateTime.Now;
            BeginDate = null;
            EndDate = null;
            IsFinished = false;
            AllowAddMaterials = false;
            Status = PurchaseOrderStatus.Unknown;
            Items = new ObservableCollection<PurchaseOrderItemDataModel>();

            CreatedBy = User.FenlaRaPrincipal.CurrentUserName;
            Notes = string.Empty;
            PrintNotes = false;
            CustomerOrderNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            LastModified = DateTime.Now;
            CarrierId = null;
            SellToId = null;

            // An empty property name tells WPF bindings that every property changed. This covers
            // Items and the auto-properties that raise no change notice on their own.
            NotifyChanged("");
        }

        /// <summary>
        /// Third link of the chain. A non-empty id fetches the order, maps its header onto this
        /// instance and rebuilds the rows. An empty id falls back to LoadDefaults without any
        /// service call.
        /// </summary>
        private void LoadData(Guid id)
        {
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetPurchaseOrder(new GetPurchaseOrderRequest {Id = id}),
                    response =>
                    {
                        if (response.Success)
                        {
                            Loading = true;
                            Mapper.Map(response.PurchaseOrder, this);

                            // Each row is mapped, then given a SelectedCommodity built from a
                            // synchronous commodity lookup for that row. The scale unit and the
                            // max-price unit are copied by hand because they come from differently
                            // named fields. A row whose lookup returns null keeps no selection.
                            foreach (var item in response.PurchaseOrder.Items)
                            {
                                var m = new PurchaseOrderItemDataModel(this);
                                Mapper.Map(item, m);
                                var commodity = Classes.Helper.GetCommodityInfo(item.CommodityId);
                                if (commodity != null)
                                {
                                    var cdm = commodity.ConvertToType<CommodityInformation, CommodityListDataViewModel>();
                                    cdm.UnitOfMeasureId = commodity.ScaleUomId;
                                    cdm.UnitOfMeasure = commodity.ScaleUnitOfMeasure;
                                    cdm.MaxUnit = commodity.MaxPriceUnitOfMeasure;
                                    cdm.MaxUnitId = commodity.MaxPriceUomId;

                                    m.SelectedCommodity = cdm;
                                }

                                Items.Add(m);
                            }

                            // Marks the order as saved. This enables Print and Void and limits
                            // material edits to the AllowAddMaterials flag.
                            IsSaved = true;
                            NotifyChanged("");
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }, this);
            }
            else
                LoadDefaults();
        }

        /// <summary>
        /// Checks run in this order: customer, yard, then every row for a commodity, then every row
        /// for a unit of measure. The first failing check shows a stop message and nothing is
        /// saved. Row messages end with the Sequence of the first offending row.
        /// </summary>
        private void PreSave()
        {
            if (CustomerId == Guid.Empty)
            {
                MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CreateCustomerToken), "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
                return;
            }

            if (YardId == Guid.Empty)
            {
                MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CreateYardToken), "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
                return;
            }

            if (Items.Any(itm => itm.CommodityId == Guid.Empty))
            {
                MessageBoxHelper.Show($"{Classes.Helper.GetTextOptionsText(TextBindingName.CreateMaterialTypeToken)}: {Classes.Helper.GetTextOptionsText(TextBindingName.Row)}{Classes.Helper.GetTextOptionsText(TextBindingName.Number)}{Items.First(itm => itm.CommodityId == Guid.Empty).Sequence}", "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
                return;
            }

            if (Items.Any(itm => itm.UnitOfMeasureId == Guid.Empty))
            {
                MessageBoxHelper.Show($"{Classes.Helper.GetTextOptionsText(TextBindingName.CreateMaterialUnitOfMeasure)}: {Classes.Helper.GetTextOptionsText(TextBindingName.Row)}{Classes.Helper.GetTextOptionsText(TextBindingName.Number)}{Items.First(itm => itm.UnitOfMeasureId == Guid.Empty).Sequence}", "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
                return;
            }

            SaveData();
        }
        /// <summary>
        /// Maps this view model onto the header contract and converts the material rows to their
        /// contract type.
        /// </summary>
        private void SaveData()
        {
            var poInfo = new PurchaseOrderHeadInformation();

            Mapper.Map(this, poInfo);

            poInfo.Items = Items.ConvertListType<PurchaseOrderItemDataModel, PurchaseOrderItemInformation>();

            // Void details are attached only when a void reason is present and the mapped numeric
            // status equals 2. Otherwise the header carries no void data.
            if (VoidReason != null && poInfo.Status == 2)
            {
                poInfo.VoidReason = VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
                poInfo.VoidDate = DateHelper.Now();
                poInfo.VoidedByUserId = User.FenlaRaPrincipal.CurrentUserId;
            }

            // A failed save shows the service's failure text and leaves the view open, so the user
            // can try again.
            AsyncWorker.Execute(() => SavePurchaseOrder(new SavePurchaseOrderRequest { PurchaseOrder = poInfo }),
                response =>
                {
                    if (response.Success)
                    {
                        PrintPrompt();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        /// <summary>
        /// Yes prints the order and then closes the view. No and Cancel both just close it.
        /// </summary>
        private void PrintPrompt()
        {
            MessageBoxHelper.ShowQuestion(Classes.Helper.GetTextOptionsText(TextBindingName.PurchaseOrderSaved), Classes.Helper.GetTextOptionsText(TextBindingName.Print), MessageBoxButtons.YesNoCancel, r =>
            {
                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    PrintPurchaseOrder();
                    Controller.CloseViewForModel(this);
                    return;
                }

                Controller.CloseViewForModel(this);

            });
        }

        /// <summary>
        /// Hands the order's id and its number as text to the shared void helper, with
        /// VoidOrderImplementation as the callback.
        /// </summary>
        private void VoidOrder()
        {
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = Id,
                ReferenceNumber = OrderNumber.ToString(),
                ReferenceType = VoidType.PurchaseOrder,
                RoleIdentifier = null
            }, VoidOrderImplementation, this);
        }

        /// <summary>
        /// Status is set before PreSave so the mapped header carries the void status and the
        /// toolbar tests update.
        /// </summary>
        private void VoidOrderImplementation()
        {
            Status = PurchaseOrderStatus.Void;

            PreSave();
        }

        /// <summary>
        /// Opens the internal report named PurchaseOrder with one filter parameter that carries
        /// this order's Id. A missing report, or one with an empty ReportId, shows a stop message
        /// instead.
        /// </summary>
        private void PrintPurchaseOrder()
        {
            var report = Classes.Helper.LoadInternalReport("PurchaseOrder");
            if (report != null && report.ReportId != Guid.Empty)
            {
                var id = report.ReportId;
                var parms = new List<FenlaRa.Client.BackOffice.Wpf.Models.Report.ReportParameterViewModel>
                {
                    new FenlaRa.Client.BackOffice.Wpf.Models.Report.ReportParameterViewModel
                    {
                        ParameterName = "PurchaseOrderId",
                        GuidValue = Id,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.TextBoxSingleLineCannotEdit
                    }
                };

                Classes.Helper.PreviewReportById(id, parms);
            }
            else
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreatePurchaseOrderLabel).Text, "", MessageBoxButtons.Ok, MessageBoxImages.Stop);
        }

        /// <summary>
        /// Same call-and-fallback pattern as GetCommodityList, here for the commodity unit list.
        /// </summary>
        private static GetCommodityUnitListResponse GetCommodityUnitList(GetCommodityUnitListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityUnitList(request), false) as GetCommodityUnitListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityUnitListResponse>();
        }

        private static SavePurchaseOrderResponse SavePurchaseOrder(SavePurchaseOrderRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SavePurchaseOrder(request), false) as SavePurchaseOrderResponse ?? ServiceHelper.PopulateNullResponse<SavePurchaseOrderResponse>();
        }

        private static GetPurchaseOrderResponse GetPurchaseOrder(GetPurchaseOrderRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetPurchaseOrder(request), false) as GetPurchaseOrderResponse ?? ServiceHelper.PopulateNullResponse<GetPurchaseOrderResponse>();
        }

        /// <summary>
        /// Uses the security service rather than the back-office service, with the same fallback
        /// through PopulateNullResponse.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request), false) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }
    }
}
