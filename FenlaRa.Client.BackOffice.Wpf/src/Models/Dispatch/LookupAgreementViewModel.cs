/*
 * Lists dispatch agreements for one customer, optionally narrowed to one customer address, in a
 * lookup view whose chosen row stays in SelectedAgreement when the view closes. The base search
 * class calls ShowAll or TriggerSearch. Each one reads the checked priority types, sends a request
 * to the back office service through AsyncWorker and, on success, rebuilds AgreementCollection and
 * selects its first row. A failed response shows a status message and leaves the list unchanged.
 * Add and Edit open other dispatch views and reload the list when those views close, while Clear,
 * Select and the last action close this view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class LookupAgreementViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Stores the customer and optional address before the priority list and actions are built,
        /// because both values go into every request and the address also picks which add view
        /// opens.
        /// </summary>
        public LookupAgreementViewModel(Guid customerId, string cust, Guid? addressId = null)
               : base(AutoCompleteType.None, false)
        {
            CustomerId = customerId;
            CustomerAddressId = addressId;
            CustomerName = cust;
            LoadPriorityTypeList();
            LoadActions();
        }

        public bool IsCancel { get; set; }
        public Guid? CustomerAddressId { get; set; }
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Sent with both the list request and the search request; changing it runs no query on its
        /// own.
        /// </summary>
        public bool IncludeInactive { get; set; }

        /// <summary>
        /// The display texts look up localized entries in TextOptions.TextList, and First throws if
        /// no entry has the requested binding code.
        /// </summary>
        public string IncludeInactiveDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text +
                                                "?";
        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DispatchAgreementsFor).Text + ":" + CustomerName;
        public string TypeDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text;
        public string FilterDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text +
                                        ": ";

        private string _customerName;
        /// <summary>
        /// The setter raises ViewTitle because the title is built from the customer name.
        /// </summary>
        public string CustomerName
        {
            get => _customerName;
            set
            {
                _customerName = value;
                NotifyChanged("ViewTitle");
            }
        }
        private ObservableCollection<DispatchAgreementListDataViewModel> _agreementCollection = new ObservableCollection<DispatchAgreementListDataViewModel>();
        public ObservableCollection<DispatchAgreementListDataViewModel> AgreementCollection
        {
            get => _agreementCollection;
            set
            {
                _agreementCollection = value;
                NotifyChanged(nameof(AgreementCollection));
            }
        }

        private DispatchAgreementListDataViewModel _selectedAgreement;
        /// <summary>
        /// Setting the selection re-evaluates every action, so Edit becomes available only while an
        /// agreement is selected.
        /// </summary>
        public DispatchAgreementListDataViewModel SelectedAgreement
        {
            get => _selectedAgreement;
            set
            {
                _selectedAgreement = value;
                InvalidateAllActions();
                NotifyChanged(nameof(SelectedAgreement));
            }
        }

        /// <summary>
        /// Builds a new binding list from the PriorityType enum on every read.
        /// </summary>
        public List<FenlaRa.Service.Contracts.BackOffice.EnumsForBinding<PriorityType>> PTypeList => EnumSupport.GetEnumForBinding<PriorityType>();

        private ObservableCollection<EnumExtendedClass<PriorityType>> _priorityTypeList = new ObservableCollection<EnumExtendedClass<PriorityType>>();
        /// <summary>
        /// Each entry's IsChecked flag decides which priority types are sent as a filter with each
        /// request.
        /// </summary>
        public ObservableCollection<EnumExtendedClass<PriorityType>> PriorityTypeList
        {
            get => _priorityTypeList;
            set => _priorityTypeList = value;
        }

        /// <summary>
        /// With nothing selected the view stays open; otherwise it closes and the selection stays
        /// available.
        /// </summary>
        private void Select()
        {
            if (SelectedAgreement == null) return;
            Controller.CloseViewForModel(this);
        }
        /// <summary>
        /// The selection is cleared before closing, so the view closes with SelectedAgreement null.
        /// </summary>
        private void ClearSelection()
        {
            SelectedAgreement = null;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// The actions appear in the order they are added here.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text,
                false, delegate //New
                {
                    RequestContext context;
                    // With an address, the AgreementAdd view gets both ids; without one, the modal
                    // AgreementAdd view gets only the customer id.
                    if (CustomerAddressId.HasValue)
                        context = Controller.Action("Dispatch", "AgreementAdd", new { CustomerId = CustomerId, CustomerAddressId = CustomerAddressId });
                    else
                        context = Controller.Action("Dispatch", "AgreementAddModal", new { CustomerId = CustomerId });
                    ViewResult vr = context.Result as ViewResult;
                    // The refresh is hooked only when the result is a ViewResult, so the list
                    // reloads after the add view closes.
                    if (vr != null) vr.ViewClosed += ((s, e) => ((Action)(RefreshData)).Invoke());//Refresh
                }){ BrushResourceKey = "CODE.Framework-Icon-Add" });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, delegate //Edit
                         {
                             // The selected agreement's Id is passed under the YardLocationId
                             // parameter name; the predicate below keeps Edit disabled while
                             // nothing is selected.
                             ViewResult vr = Controller.Action("Dispatch", "AgreementEditModal", new { YardLocationId = SelectedAgreement.Id, CustomerId = SelectedAgreement.CustomerId }).Result as ViewResult;
                             if (vr != null) vr.ViewClosed += ((s, e) => ((Action)(RefreshData)).Invoke());//Refresh
                         },
                        delegate(IViewAction a, object o) { return (SelectedAgreement != null); })
            { BrushResourceKey = "CODE.Framework-Icon-Edit" });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clear).Text, false, delegate //Clear
                         {
                             ClearSelection();
                         }
                ) { BrushResourceKey = "CODE.Framework-Icon-ClosePane" });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false,//Use
                            delegate { Select(); }) { BrushResourceKey = "CODE.Framework-Icon-ClosePane" });
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, delegate //Cancel
                         {
                             this.Cancel();//Request to dismiss of this pane
                         }
                ) { BrushResourceKey = "CODE.Framework-Icon-ClosePane" });
            // Closes the view without touching the selection, so the current row stays selected.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerRefresh), false, delegate
                        {
                            Controller.CloseViewForModel(this);
                        }) { BrushResourceKey = "CODE.Framework-Icon-ClosePane" });
        }
        /// <summary>
        /// Adds one checkable entry for each enum binding item, then raises a change with an empty
        /// name, which WPF binding reads as all properties changed.
        /// </summary>
        private void LoadPriorityTypeList()
        {
            foreach (var t in this.PTypeList)
            {
                this.PriorityTypeList.Add(new EnumExtendedClass<PriorityType>(t.ItemType));
            }

            NotifyChanged("");
        }
        /// <summary>
        /// Clears the existing collection in place rather than replacing it, so the view keeps
        /// binding to the same instance.
        /// </summary>
        private void SetDispatchAgreementCollection(IEnumerable<DispatchAgreementListInformation> dispatchAgreementCollection)
        {
            AgreementCollection.Clear();
            // Keeps the first row seen for each Id and then sorts by BeginDate. Example: A(id1,
            // March), B(id1, January), C(id2, February) gives C, then A; B is dropped even though
            // its date is earlier.
            var groupList = dispatchAgreementCollection.GroupBy(itm => itm.Id).Select(itm => itm.First())
                .OrderBy(c => c.BeginDate);
            foreach (var r in groupList)
            {
                var y = new DispatchAgreementListDataViewModel();
                Mapper.Map(r, y);
                AgreementCollection.Add(y);
            }

            // Selects the earliest agreement, or null when the list is empty.
            SelectedAgreement = AgreementCollection.FirstOrDefault();
        }
        /// <summary>
        /// A missing or wrongly typed service result is replaced by PopulateNullResponse, so the
        /// callback always gets a response object to check.
        /// </summary>
        private static GetDispatchAgreementListResponse GetDispatchAgreementList(GetDispatchAgreementListRequest request)
        {
            var hlpr = new ServiceHelper();
            var resp = hlpr.Call<IBackOfficeService>(service => service.GetDispatchAgreementList(request)) as GetDispatchAgreementListResponse;
            return resp ?? ServiceHelper.PopulateNullResponse<GetDispatchAgreementListResponse>();
        }
        /// <summary>
        /// Loads the list without search text, using the same customer, address, priority and
        /// inactive filters as a search.
        /// </summary>
        private void ShowAllMethod()
        {
            // The checked priority types are copied into a list before the asynchronous call
            // starts.
            var types = PriorityTypeList
                .Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList(); 
            AsyncWorker.Execute(
                () =>
                    GetDispatchAgreementList(new GetDispatchAgreementListRequest
                    {
                        CustomerId = CustomerId,
                        CustomerAddressId = CustomerAddressId,
                        PriorityTypes = types,
                        IncludeInactive = IncludeInactive
                    }),
                (GetDispatchAgreementListResponse response) =>
                {
                    if (response.Success)
                        SetDispatchAgreementCollection(response.DispatchAgreements);
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Idle, DispatcherPriority.ApplicationIdle);
                }, this, ModelStatus.Idle);
        }
        private static SearchDispatchAgreementResponse SearchDispatchAgreement(SearchDispatchAgreementRequest request)
        {
            var hlpr = new ServiceHelper();
            var resp = hlpr.Call<IBackOfficeService>(service => service.SearchDispatchAgreement(request)) as SearchDispatchAgreementResponse;
            return resp ?? ServiceHelper.PopulateNullResponse<SearchDispatchAgreementResponse>();
        }
        private void TriggerSearchMethod()
        {
            // A search string of only spaces runs no search.
            if (string.IsNullOrEmpty(SearchString.Trim())) { return; }

            // Splits on spaces only and drops empty entries, so repeated spaces produce no empty
            // words.
            var found = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Words shorter than two characters are removed. Example: "a main st" becomes "main
            // st", and the search box is rewritten to match and a notice is shown. When every word
            // was a single letter, no search runs.
            var fixedFound = found.Where(t => t.Trim().Length > 1).ToArray();

            // The search box is rewritten only when at least one word was removed.
            if (found.Count != fixedFound.Length)
            {
                SearchString = string.Join(" ", fixedFound);
                Controller.Notification("Single letters will be ignored in the search");
                if (fixedFound.Length == 0)
                    return;
            }
            // The request sends the possibly rewritten SearchString along with the same filters
            // that ShowAll uses.
            var types = PriorityTypeList
                .Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList(); 
            AsyncWorker.Execute(
                () =>
                    SearchDispatchAgreement(new SearchDispatchAgreementRequest
                    {
                        SearchText = SearchString,
                        CustomerId =  CustomerId,
                        CustomerAddressId = CustomerAddressId,
                        PriorityTypes = types,
                        IncludeInactive =  IncludeInactive
                    }),
                (SearchDispatchAgreementResponse response) =>
                {
                    if (response.Success)
                        SetDispatchAgreementCollection(response.DispatchAgreements);
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Idle, DispatcherPriority.ApplicationIdle);
                }, this, ModelStatus.Idle);
        }

        /// <summary>
        /// These overrides route the base class search hooks to this model's requests;
        /// ShowAllParent does nothing here.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }
        internal override void ShowAllParent()
        {

        }
    }
}
