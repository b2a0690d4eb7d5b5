/*
 * Lets the user look up a single user, either by search text or by loading every user from the
 * security service. Both paths run the service call through AsyncWorker and hand the result to
 * SetUsers, which replaces the bound Users collection. Ok and Cancel both close the view; the
 * caller checks IsCanceled and reads SelectedUser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class SingleUserLookupViewModel:SearchViewModel
	{

		public ObservableCollection<UserViewModel> Users{ get; set; }
		public UserViewModel SelectedUser { get; set; }

		public SingleUserLookupViewModel():base(AutoCompleteType.User)
		{
			ShouldHideMultiYard = true;
			InitializeModel();
			LoadActions();

		}

		private void InitializeModel()
		{
			Users=new ObservableCollection<UserViewModel>();
		}

		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) => Ok()));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelMessageBox), false, (a, o) => Cancel()));
		}

		private void Ok()
		{
			//Return to Caller
			Controller.CloseViewForModel(this); 
		}
		private void Cancel()
		{
			IsCanceled = true;
			Controller.CloseViewForModel(this); 
		}

		public bool IsCanceled { get; set; }

		private static GetUsersResponse GetUsers(GetUsersRequest request)
		{
			var serviceHelper = new ServiceHelper();
			var response = serviceHelper.Call<ISecurityService>(
							service => service.GetUsers(request)) as GetUsersResponse;
			// A null reply is replaced by the result of PopulateNullResponse, so LoadAllUsers can
			// read Success without a null check.
			return response ?? FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper.PopulateNullResponse<GetUsersResponse>();
		}

		public void LoadAllUsers()
		{
			// Runs the request through AsyncWorker with this model marked Busy. On failure the
			// current list stays as it is and the failure text is shown.
			AsyncWorker.Execute(() => GetUsers(new GetUsersRequest()),
				response =>
				{
					if (response.Success)
					{
						SetUsers(response.Users);
					}
					else
					{
						MessageBoxHelper.ShowError(response.FailureInformation);
					}
				}, this, ModelStatus.Busy);
		}

		private void SetUsers(IEnumerable<UserListInformation> users)
		{
			Users.Clear();
			// Users is replaced by a new collection rather than refilled, so the change
			// notification below is what makes bindings pick up the new list.
			Users = users.ConvertToObservableType<UserListInformation, UserViewModel>();
			NotifyChanged("");
		}

		internal override void TriggerSearch()
		{
			SearchUsers();
		}

		internal override void ShowAll()
		{
			LoadAllUsers();
		}

		internal override void ShowAllParent()
		{
			
		}

		private void SearchUsers()
		{
			AsyncWorker.Execute(() => SearchUsers(SearchString),
				response =>
				{
					// An empty result, whether from blank search text or a failed call, leaves the
					// users already shown in place.
					var users = response.ToList();
					if (users.Any())
					{
						SetUsers(users);
					}
				}, null, ModelStatus.Busy);
		}

		private IEnumerable<UserListInformation> SearchUsers(string searchString)
		{
			var users = new List<UserListInformation>();
			// Blank or whitespace-only text returns an empty list without calling the service.
			if (String.IsNullOrEmpty(SearchString.Trim()))
			{
				return users;
			}
			var response = SearchUsers(new SearchUsersRequest { SearchString = searchString });
			if (response.Success)
			{
				users = response.Users;
			}
			return users;
		}

		private static SearchUsersResponse SearchUsers(SearchUsersRequest request)
		{
			var serviceHelper = new ServiceHelper();
			var response = serviceHelper.Call<ISecurityService>(
							service => service.SearchUsers(request)) as SearchUsersResponse;
			return response ?? FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper.PopulateNullResponse<SearchUsersResponse>();
		}
	}
}
