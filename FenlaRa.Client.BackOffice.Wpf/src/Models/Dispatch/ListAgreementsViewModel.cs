/*
 * Lists the dispatch agreements of one customer, optionally narrowed to one customer address, and
 * filters them by checked priority types and an include-inactive flag. The constructor stores the
 * customer details, fills the priority checkbox list, then registers New, Edit and Cancel actions.
 * ShowAll and TriggerSearch, the SearchViewModel overrides, each build a request from the current
 * filters and send it to the back office service through AsyncWorker. On success, both paths fill
 * AgreementCollection through SetDispatchAgreementCollection. On failure, a status message is
 * shown. The New and Edit actions open other views, and when those views close they call
 * RefreshData so the list is reloaded.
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
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
	public class ListAgreementsViewModel : SearchViewModel
	{
		#region Constructor

		/// <summary>
		/// Passes AutoCompleteType.None to the base class. LoadPriorityTypeList runs before
		/// LoadActions, so the priority filter list is filled before any action can trigger a load.
		/// </summary>
		public ListAgreementsViewModel(Guid customerId, String cust, Guid? addressId = null) : base(AutoCompleteType.None)
		{
			CustomerId = customerId;
			CustomerAddressId = addressId;
			CustomerName = cust;
			LoadPriorityTypeList();
			LoadActions();
		}

		#endregion

		#region Properties

		public Guid? CustomerAddressId { get; set; }

		public Guid CustomerId { get; set; }

		public Boolean IncludeInactive { get; set; }

		/// <summary>
		/// Enumerable.First throws InvalidOperationException if TextOptions.TextList has no entry
		/// for the key. The same holds for ViewTitle, TypeDisplay and FilterDisplay.
		/// </summary>
		public string IncludeInactiveDisplay
		{
			get
			{
				return
					TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactiveAgreements).Text +
					"?";
			}
		}

		public string ViewTitle
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ListAgreements).Text + ":" +
					   CustomerName;
			}
		}
		public string TypeDisplay
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text;
			}
		}
		public string FilterDisplay
		{
			get
			{
				return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": ";
			}
		}

		/// <summary>
		/// The setter raises a change notification for ViewTitle only, because the title ends with
		/// the customer name. It raises no notification for CustomerName itself.
		/// </summary>
		public String CustomerName
		{
			get { return _customerName; }
			set
			{
				_customerName = value; NotifyChanged("ViewTitle");
			}
		}

		private String _customerName;
		private ObservableCollection<DispatchAgreementListDataViewModel> _agreementCollection =
			new ObservableCollection<DispatchAgreementListDataViewModel>();


		public ObservableCollection<DispatchAgreementListDataViewModel> AgreementCollection
		{
			get { return _agreementCollection; }
			set
			{
				_agreementCollection = value;
				NotifyChanged("AgreementCollection");
			}
		}

		private DispatchAgreementListDataViewModel _selectedAgreement;

		/// <summary>
		/// InvalidateAllActions makes the actions re-check whether they can run, so Edit becomes
		/// enabled or disabled as soon as the selection changes.
		/// </summary>
		public DispatchAgreementListDataViewModel SelectedAgreement
		{
			get { return _selectedAgreement; }
			set
			{
				_selectedAgreement = value;
				InvalidateAllActions();
				NotifyChanged("SelectedAgreement");
			}
		}

		#endregion

		#region EnumList Property, Collection and Method

		/// <summary>
		/// Builds a new list from the PriorityType enum on every read. Its entries are used only to
		/// seed PriorityTypeList.
		/// </summary>
		public List<EnumsForBinding<PriorityType>> PTypeList
		{
			get
			{
				return EnumSupport.GetEnumForBinding<PriorityType>();
			}
		}

		private ObservableCollection<EnumExtendedClass<PriorityType>> _priorityTypeList =
			new ObservableCollection<EnumExtendedClass<PriorityType>>();

		/// <summary>
		/// The setter raises no change notification, so views bound to this property do not see a
		/// replaced collection.
		/// </summary>
		public ObservableCollection<EnumExtendedClass<PriorityType>> PriorityTypeList
		{
			get { return _priorityTypeList; }
			set
			{
				_priorityTypeList = value;
			}
		}

		/// <summary>
		/// Adds one checkbox item per PriorityType value. The notification with an empty property
		/// name is the WPF convention for "all properties changed".
		/// </summary>
		private void LoadPriorityTypeList()
		{
			foreach (var type in PTypeList)
			{
				PriorityTypeList.Add(new EnumExtendedClass<PriorityType>(type.ItemType));
			}

			NotifyChanged("");

		}

		#endregion

		private void LoadActions()
		{
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.New).Text, false,
										(action, data) =>
										{

											// If an address id is set, the anonymous route object
											// carries both Id and CustomerAddressId. Otherwise it
											// carries only Id, so the AgreementAdd view is scoped
											// to the address only when this list was opened for
											// one.
											var viewResult =
												Controller.Action("Dispatch", "AgreementAdd", !CustomerAddressId.HasValue ? new { Id = CustomerId } : new { Id = CustomerId, CustomerAddressId }).Result as ViewResult;

											// The refresh hook is attached only when the
											// controller returns a ViewResult.
											if (viewResult != null)
												viewResult.ViewClosed += (s, e) => { RefreshData(); };

										},
										iconResourceKey: "CODE.Framework-Icon-Add"));
			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false,
										(action, data) =>
										{
											// Reads SelectedAgreement without a null check. The
											// can-execute delegate passed below keeps Edit
											// disabled while nothing is selected.
											var viewResult =
												Controller.Action("Dispatch", "AgreementEdit", new { SelectedAgreement.Id, SelectedAgreement.CustomerId }).Result as ViewResult;

											if (viewResult != null)
												viewResult.ViewClosed += (s, e) => { RefreshData(); };

										},
										(action, data) => SelectedAgreement != null,
										iconResourceKey: "CODE.Framework-Icon-Edit"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
										(action, data) =>
										{
											Controller.CloseViewForModel(this);
										}, iconResourceKey: "CODE.Framework-Icon-ClosePane"));
		}

		#region Implementation of SearchViewModel

		/// <summary>
		/// Keeps only the first agreement for each Id, then orders by BeginDate. For example, input
		/// Ids A, A, B yields two rows. The first row in BeginDate order is selected, or null when
		/// the response is empty.
		/// </summary>
		private void SetDispatchAgreementCollection(IEnumerable<DispatchAgreementListInformation> dispatchAgreementCollection)
		{
			AgreementCollection.Clear();
			foreach (DispatchAgreementListInformation dispatchAgreement in (from c in (from itm in dispatchAgreementCollection
																					   group itm by itm.Id into g
																					   select g.First())
																			orderby c.BeginDate
																			select c).ToList())
			{
				DispatchAgreementListDataViewModel dispatchAgreementListData = new DispatchAgreementListDataViewModel();
				dispatchAgreement.Map(dispatchAgreementListData);
				AgreementCollection.Add(dispatchAgreementListData);
			}
			SelectedAgreement = AgreementCollection.FirstOrDefault();
		}

		/// <summary>
		/// The checked priority filters are sent as the integer Value of each checked item. When
		/// none are checked, an empty list is sent.
		/// </summary>
		private void ShowAllMethod()
		{
			List<int> types = (from itm in PriorityTypeList
							   where itm.IsChecked
							   select itm.Value).ToList();
			AsyncWorker.Execute(
				() => GetDispatchAgreementList(new GetDispatchAgreementListRequest(){CustomerId = CustomerId, CustomerAddressId = CustomerAddressId, PriorityTypes = types, IncludeInactive = IncludeInactive}),
				response =>
				{
					if (response.Success)
						SetDispatchAgreementCollection(response.DispatchAgreements);
					else
						StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure, DispatcherPriority.ApplicationIdle);

				}, this);
		}

		/// <summary>
		/// Substitutes the object built by PopulateNullResponse when the call result is null or not
		/// a GetDispatchAgreementListResponse. The callback in ShowAllMethod reads response.Success
		/// without its own null check.
		/// </summary>
		private static GetDispatchAgreementListResponse GetDispatchAgreementList(GetDispatchAgreementListRequest request)
		{
			var result =
				new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchAgreementList(request))
								   as GetDispatchAgreementListResponse;

			return result ?? (ServiceHelper.PopulateNullResponse<GetDispatchAgreementListResponse>());
		}

		/// <summary>
		/// Drops one-letter words before searching. For "a big job", s1 holds three words and s2
		/// holds "big" and "job". SearchString is rewritten to "big job" and the user is notified.
		/// If every word was a single letter, no search is sent.
		/// </summary>
		private void TriggerSearchMethod()
		{
			// A search string that is empty or only spaces sends no request and leaves the current
			// list unchanged.
			if (string.IsNullOrEmpty(SearchString.Trim())) // No search string, no search.
				return;

			List<string> s1 = (from t in SearchString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) select t).ToList();
			String[] s2 = (from t in s1 where t.Trim().Length > 1 select t).ToArray();
			if (s1.Count != s2.Length)
			{
				SearchString = string.Join(" ", s2);
				Controller.Notification("Single letters will be ignored in the search");
				if (s2.Length == 0)
					return;
			}

			List<int> types = (from itm in PriorityTypeList
								where itm.IsChecked
								select itm.Value).ToList();

			AsyncWorker.Execute(
				() => SearchDispatchAgreement(new SearchDispatchAgreementRequest(){ SearchText = SearchString, CustomerId = CustomerId, CustomerAddressId = CustomerAddressId, PriorityTypes = types, IncludeInactive = IncludeInactive}),
				response =>
				{
					if (response.Success)
						SetDispatchAgreementCollection(response.DispatchAgreements);
					else
						StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure, DispatcherPriority.ApplicationIdle);

				}, this);
		}

		/// <summary>
		/// Uses the same null-response fallback as GetDispatchAgreementList, so the callback always
		/// gets an object with Success set.
		/// </summary>
		private static SearchDispatchAgreementResponse SearchDispatchAgreement(SearchDispatchAgreementRequest request)
		{
			var result =
				new ServiceHelper().Call<IBackOfficeService>(service => service.SearchDispatchAgreement(request))
								   as SearchDispatchAgreementResponse;

			return result ?? (ServiceHelper.PopulateNullResponse<SearchDispatchAgreementResponse>());
		}

		/// <summary>
		/// Called by the SearchViewModel base class. It loads every agreement that matches the
		/// current filters, with no search text.
		/// </summary>
		internal override void ShowAll()
		{
			ShowAllMethod();
		}

		/// <summary>
		/// Called by the SearchViewModel base class. Search text runs through the single-letter
		/// filtering in TriggerSearchMethod.
		/// </summary>
		internal override void TriggerSearch()
		{
			TriggerSearchMethod();
		}

		internal override void ShowAllParent()
		{
		}

		#endregion

	}
}
