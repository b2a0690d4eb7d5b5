/*
 * Edits one ticket approval list. It loads an existing list by id or starts blank, lets the user
 * pick users and customers in multi-select lookup views, and sends the result back to the
 * back-office service. The constructor starts loading first, then registers the Save and Cancel
 * actions and the two lookup commands. Each lookup is opened with Controller.Action and a sink
 * whose ViewClosed handler compares the returned ids with the current list and asks before
 * replacing a different, non-empty list. Loading and saving both run through AsyncWorker; a null
 * or wrongly typed service reply is swapped for ServiceHelper.PopulateNullResponse before the
 * callback reads Success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
	/// <summary>
	/// View model for the edit/add ticket approval list
	/// </summary>
	public class EditTicketApprovalViewModel : ViewModel
	{
		public EditTicketApprovalViewModel(Guid id)
		{
			// For Guid.Empty the blank defaults are set right here. For any other id the fetch is
			// asynchronous, so ApprovalInfo stays unset until the service answers. Anything that
			// touches ApprovalInfo, such as IsDisabled or the lookup handlers, needs that answer
			// first.
			LoadData(id);
			// Save action
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), isCancel: false, execute: (a, o) => { PreSave(); }, brushResourceKey: "CODE.Framework-Icon-Save"));

			// Cancel action
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), isCancel: false, execute: (a, o) => { Close(); }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

			// The lookup commands are kept in their own properties rather than added to Actions
			// alongside Save and Cancel.
			GetCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LookupCustomer), isCancel: false, execute: (a, o) => { GetCustomers(); });
			GetUserCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LookupUser), isCancel: false, execute: (a, o) => { GetUsers(); });
		}

		public string ActiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Active); } }
		public string InactiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Inactive); } }
		public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.EditTicketApproval); } }
		public string GeneralDisplay { get { return Helper.GetTextOptionsText(TextBindingName.General); } }
		public string NameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Name); } }
		public string DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }
		public string UsersDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Users); } }
		public string CustomersDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Customers); } }
		public string IsDisabledDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Disabled); } }
		/// <summary>
		/// The localized label gets a question mark appended, so it reads as a yes/no prompt.
		/// </summary>
		public string SendEmailDisplay { get { return Helper.GetTextOptionsText(TextBindingName.SendEmail) + "?"; } }
		public string LookupCustomerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LookupCustomer); } }
		public string LookupUserDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LookupUser); } }

		public ViewAction GetUserCommand { get; set; }

		public ViewAction GetCustomerCommand { get; set; }

		#region Properties

		/// <summary>
		/// Holds the Approval list data on the screen
		/// </summary>
		public ApprovalListDataViewModel ApprovalInfo { get; set; }

		/// <summary>
		/// The two flags are kept as opposites. Each setter writes the other field directly, so
		/// only the property being set raises its own change notice.
		/// </summary>
		private bool _isDisabled;
		private bool _isActive = true;
		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				// This setter does not copy the value into ApprovalInfo.IsDisabled. Only the
				// IsDisabled setter below writes through to the data that gets saved.
				_isActive = value;
				_isDisabled = !value;
				NotifyChanged("IsActive");
				NotifyChanged("InactiveVisible");
			}
		}

		/// <summary>
		/// Derived only from IsActive. For example, IsDisabled = true makes _isActive false, so
		/// this returns Visible; both setters raise a notice for it.
		/// </summary>
		public Visibility InactiveVisible
		{
			get
			{
				if (!IsActive)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		public bool IsDisabled
		{
			get { return _isDisabled; }
			set
			{
				_isDisabled = value;
				_isActive = !value;
				// ApprovalInfo must already be set; the flag is copied into it so that SaveData
				// sends the disabled state.
				ApprovalInfo.IsDisabled = _isDisabled;
				NotifyChanged("IsDisabled");
				NotifyChanged("InactiveVisible");

			}
		}

		/// <summary>
		/// This setter raises no notice. Code that swaps the collection calls
		/// NotifyChanged("UserList") itself, as SetNewUsers does.
		/// </summary>
		private ObservableCollection<ApprovalListUserInformation> _userList = new ObservableCollection<ApprovalListUserInformation>();
		public ObservableCollection<ApprovalListUserInformation> UserList
		{
			get { return _userList; }
			set { _userList = value; }
		}

		private ObservableCollection<ApprovalListCustomerInformation> _customerList = new ObservableCollection<ApprovalListCustomerInformation>();
		public ObservableCollection<ApprovalListCustomerInformation> CustomerList
		{
			get { return _customerList; }
			set { _customerList = value; }
		}

		#endregion
		private void Close()
		{
			MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.SaveBeforeExiting), Helper.GetTextOptionsText(TextBindingName.Exit),
				MessageBoxButtons.YesNoCancel, r =>
				{
					// Yes saves, and the view then closes only if the save succeeds. No closes
					// the view without saving. Cancel keeps the view open.
					if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
					{
						PreSave();
					}
					else if (r.ModelMessageBox.Result == MessageBoxResults.No)
					{
						Controller.CloseViewForModel(this);
					}
				});
		}

		private void GetUsers()
		{
			// GetUsersResults is subscribed before the lookup opens, so it runs when that view
			// closes.
			ViewResultEventSinks sinks = new ViewResultEventSinks();
			sinks.ViewClosed += GetUsersResults;
			// The current users are passed as preselected options, wrapped in a one-item Tuple and
			// carrying only GuidValue. With an empty list, null is passed instead.
			if (UserList.Any())
			{
				ObservableCollection<ReportParameterOptionViewModel> items = new ObservableCollection<ReportParameterOptionViewModel>();
				foreach (var user in UserList)
				{
					items.Add(new ReportParameterOptionViewModel() { GuidValue = user.UserId });
				}
				Controller.Action("Shared", "UserLookupMultiSelect", new Tuple<ObservableCollection<ReportParameterOptionViewModel>>(items), sinks);
			}
			else
			{
				Controller.Action("Shared", "UserLookupMultiSelect", null, sinks);
			}
		}

		private void GetUsersResults(object sender, ViewResultEventArgs args)
		{
			var model = args.ViewResult.Model as UserLookupViewModel;
			// A missing model, a cancelled lookup or an unsuccessful one leaves UserList
			// untouched.
			if (model == null || model.IsCancel || !model.Success)
			{
				return;
			}
			List<Guid> lookupUsersId = model.SelectedUsers.Select(i => i.Id).ToList<Guid>();
			List<Guid> currentIds = UserList.Select(i => i.UserId).ToList<Guid>();
			// The comparison ignores order. Current {A, B} against selected {B, A} counts as
			// equal, but selected {A} differs because the counts are 1 and 2.
			bool areEqual = lookupUsersId.All(currentIds.Contains) && lookupUsersId.Count == currentIds.Count;
			// An empty list, or a selection with the same ids, is replaced without asking. At the
			// prompt only Yes replaces; No and Cancel keep the current users.
			if (currentIds.Any() && !areEqual)
			{
				MessageBoxHelper.ShowQuestion("Replace existing users with selected?", "Replace", MessageBoxButtons.YesNoCancel, r =>
				{
					if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
					{
						SetNewUsers(model.SelectedUsers.ToList());
					}
				});
			}
			else
			{
				SetNewUsers(model.SelectedUsers.ToList());
			}
		}
		private void SetNewUsers(List<UserDefinedValuesDataModel> users)
		{
			// A fresh collection is built rather than clearing the old one, which is why
			// "UserList" is notified at the end. Each entry takes its ListId from ApprovalInfo.Id
			// and its display name from CodeValue.
			UserList = new ObservableCollection<ApprovalListUserInformation>();

			foreach (UserDefinedValuesDataModel userDefinedValuesDataModel in users)
			{
				var entry = new ApprovalListUserInformation
				{
					UserId = userDefinedValuesDataModel.Id,
					NameDisplay = userDefinedValuesDataModel.CodeValue,
					ListId = ApprovalInfo.Id
				};
				UserList.Add(entry);
			}
			NotifyChanged("UserList");
		}

		private void GetCustomers()
		{
			ViewResultEventSinks sinks = new ViewResultEventSinks();
			sinks.ViewClosed += GetCustomersResults;
			// Same preselection scheme as GetUsers, but it opens the customer lookup that lists
			// active customers only.
			if (CustomerList.Any())
			{
				ObservableCollection<ReportParameterOptionViewModel> items = new ObservableCollection<ReportParameterOptionViewModel>();
				foreach (var customer in CustomerList)
				{
					items.Add(new ReportParameterOptionViewModel() { GuidValue = customer.CustomerId });
				}
				Controller.Action("Customer", "CustomerLookupMultiSelectActiveOnly", new Tuple<ObservableCollection<ReportParameterOptionViewModel>>(items), sinks);
			}
			else
			{
				Controller.Action("Customer", "CustomerLookupMultiSelectActiveOnly", null, sinks);
			}
		}

		private void GetCustomersResults(object sender, ViewResultEventArgs args)
		{
			var model = args.ViewResult.Model as CustomerLookupMultiSelectViewModel;
			if (model == null || model.IsCancel || !model.Success)
			{
				return;
			}
			List<Guid> lookupCustomerId = model.SelectedCustomers.Select(i => i.Id).ToList<Guid>();
			List<Guid> currentIds = CustomerList.Select(i => i.CustomerId).ToList<Guid>();
			// Same order-ignoring id comparison as in GetUsersResults: only Yes at the prompt
			// replaces a non-empty list whose ids differ.
			bool areEqual = lookupCustomerId.All(currentIds.Contains) && lookupCustomerId.Count == currentIds.Count;
			if (currentIds.Any() && !areEqual)
			{
				MessageBoxHelper.ShowQuestion("Replace existing customers with selected?", "Exit",
					MessageBoxButtons.YesNoCancel, r =>
					{
						if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
						{
							SetNewCustomers(model.SelectedCustomers.ToList());
						}
					});
			}
			else
			{
				SetNewCustomers(model.SelectedCustomers.ToList());
			}
		}

		private void SetNewCustomers(List<CustomerListDataViewModel> customers)
		{
			// Rebuilt as a new collection and announced through NotifyChanged, the same way as
			// SetNewUsers.
			CustomerList = new ObservableCollection<ApprovalListCustomerInformation>();

			foreach (CustomerListDataViewModel customer in customers)
			{
				var entry = new ApprovalListCustomerInformation
				{
					CustomerId = customer.Id,
					NameDisplay = String.IsNullOrEmpty(customer.Company) ? customer.FirstName + " " + customer.LastName : customer.Company,
					ListId = ApprovalInfo.Id
				};
				CustomerList.Add(entry);
			}
			NotifyChanged("CustomerList");
		}

		/// <summary>
		/// When Adding load the blank defaults
		/// </summary>
		private void LoadDefaults()
		{
			// ApprovalInfo must exist before any lookup result or IsDisabled change, since both
			// read or write it.
			ApprovalInfo = new ApprovalListDataViewModel();
			UserList = new ObservableCollection<ApprovalListUserInformation>();
			CustomerList = new ObservableCollection<ApprovalListCustomerInformation>();

			// Always want to notify
			NotifyChanged("");
		}

		/// <summary>
		/// When editing load the data
		/// </summary>
		/// <param name="id"></param>
		private void LoadData(Guid id)
		{

			// Guid.Empty marks a new list. Any other id is fetched from the service.
			if (id != Guid.Empty)
			{
				// The service call runs as the worker step and the lambda as its completion. On
				// failure the error is shown and the view keeps whatever ApprovalInfo it had,
				// which may be none.
				AsyncWorker.Execute(
					() => GetTicketApprovalList(new GetTicketApprovalListRequest { Id = id }),
					response =>
					{
						if (response.Success)
						{
							SetApproval(response.ApprovalList);
						}
						else
						{
							MessageBoxHelper.ShowError(response.FailureInformation);
						}
					}, this);
			}
			else
			{
				// New entry, so load the defaults
				LoadDefaults();
			}
		}

		/// <summary>
		/// Set that data on the screen
		/// </summary>
		/// <param name="approval"></param>
		private void SetApproval(ApprovalListInformation approval)
		{
			// Here the collections are cleared in place, unlike SetNewUsers and SetNewCustomers.
			// The service's items are then added as received.
			UserList.Clear();
			CustomerList.Clear();
			ApprovalInfo = FenlaRaMapper.Map<ApprovalListDataViewModel>(approval.Info);
			approval.Users.ForEach(UserList.Add);
			approval.Customers.ForEach(CustomerList.Add);

			// Setting IsActive also flips _isDisabled, so both checkboxes start out matching the
			// loaded list.
			IsActive = !ApprovalInfo.IsDisabled;

			// Always want to notify
			NotifyChanged("");
		}

		#region Save

		/// <summary>
		/// Saving the data
		/// </summary>
		private void PreSave()
		{
			// Both the Save action and the Yes answer in Close come through here.
			SaveData();
		}

		/// <summary>
		/// Saves the approval list to the server
		/// </summary>
		private void SaveData()
		{
			var approval = new ApprovalListInformation();
			// approval.Info is filled in place, so the new ApprovalListInformation must already
			// hold an Info object.
			Mapper.Map(ApprovalInfo, approval.Info);
			// Snapshots of the current collections are sent, so later edits in the view do not
			// change the request.
			approval.Users = UserList.ToList();
			approval.Customers = CustomerList.ToList();
			AsyncWorker.Execute(
				() => SaveTicketApprovalList(new SaveTicketApprovalListRequest() { ApprovalList = approval }),
				response =>
				{
					if (response.Success)
					{
						// The view closes only after a successful save. On failure it stays open
						// with the error shown, so the user can try again, and the Yes path in
						// Close depends on this.
						Controller.CloseViewForModel(this);
					}
					else
					{
						MessageBoxHelper.ShowError(response.FailureInformation);
					}
				}, this);
		}

		private static SaveTicketApprovalListResponse SaveTicketApprovalList(SaveTicketApprovalListRequest request)
		{
			// A new ServiceHelper is used for each call. The `as` cast turns a reply of another
			// type into null, which the next check then handles.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketApprovalList(request)) as SaveTicketApprovalListResponse;
			if (response == null)
			{
				response = ServiceHelper.PopulateNullResponse<SaveTicketApprovalListResponse>();
			}
			return response;
		}
		private static GetTicketApprovalListResponse GetTicketApprovalList(GetTicketApprovalListRequest request)
		{
			// Same call-and-null-check pattern as SaveTicketApprovalList, used by LoadData for
			// fetching.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketApprovalList(request)) as GetTicketApprovalListResponse;
			if (response == null)
			{
				response = ServiceHelper.PopulateNullResponse<GetTicketApprovalListResponse>();
			}
			return response;
		}

		#endregion
	}
}
