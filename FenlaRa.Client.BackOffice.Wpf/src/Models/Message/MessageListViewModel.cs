using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
	/// <summary>
	/// Class MessageListViewModel.
	/// </summary>
	public class MessageListViewModel : SearchViewModel
	{
		private ObservableCollection<MessageListDataViewModel> _messageCollection = new ObservableCollection<MessageListDataViewModel>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageListViewModel"/> class.
		/// </summary>
		public MessageListViewModel()
			: base(AutoCompleteType.Message, false)
		{
			Initialize();
			Actions.Add(new ViewAction("Add", false, (action, o) =>
			{
				// A refresh is hooked only if the controller returned a view, and it runs when the
				// add view closes, so a new message shows up once editing ends.
				var viewResult = Controller.Action("Message", "Add").Result as ViewResult;
				if (viewResult != null)
				{
					// The refresh reruns the current search, which does nothing while SearchString
					// is empty.
					viewResult.ViewClosed += (s, e) => TriggerSearch();
				}
			}, brushResourceKey: "CODE.Framework-Icon-Add"));
			Actions.Add(new CloseCurrentViewAction(this, "Close"));

			EditCommand = new ViewAction("Edit", false, (action, o) =>
			{
				// Edit does nothing without a selection, because the message id is passed on to
				// the edit view.
				if (SelectedMessage == null)
				{
					return;
				}
				var viewResult = Controller.Action("Message", "Edit", new Data<Guid>(SelectedMessage.Id)).Result as ViewResult;
				if (viewResult != null)
				{
					// Reruns the current search when the editor closes, so changes show in the
					// list.
					viewResult.ViewClosed += (s, e) => TriggerSearch();
				}
			}); 
		}

		/// <summary>
		/// Gets or sets the edit command.
		/// </summary>
		/// <value>The edit command.</value>
		public ViewAction EditCommand { get; set; }

		/// <summary>
		/// Gets or sets the message collection.
		/// </summary>
		/// <value>The message collection.</value>
		public ObservableCollection<MessageListDataViewModel> MessageCollection { get { return _messageCollection; } set { _messageCollection = value; } }

		/// <summary>
		/// Gets or sets the selected message.
		/// </summary>
		/// <value>The selected message.</value>
		public MessageListDataViewModel SelectedMessage { get; set; }

		/// <summary>
		/// Shows all.
		/// </summary>
		internal override void ShowAll()
		{
			ShowAllMethod();
		}

		/// <summary>
		/// Shows all parent.
		/// </summary>
		internal override void ShowAllParent()
		{
		}

		/// <summary>
		/// Triggers the search.
		/// </summary>
		internal override void TriggerSearch()
		{
			TriggerSearchMethod();
		}

		/// <summary>
		/// Gets the messages.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>GetMessageListResponse.</returns>
		private static GetMessageListResponse GetMessageList(GetMessageListRequest request)
		{
			var helper = new ServiceHelper();
			Expression<Func<IBackOfficeService, BaseResponse>> expression = service => service.GetMessageList(request);
			var response = helper.Call(expression, false) as GetMessageListResponse ?? ServiceHelper.PopulateNullResponse<GetMessageListResponse>();

			return response;
		}

		/// <summary>
		/// Searches the messages.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>SearchMessagesResponse.</returns>
		private static SearchMessagesResponse SearchMessages(SearchMessagesRequest request)
		{
			var helper = new ServiceHelper();
			Expression<Func<IBackOfficeService, BaseResponse>> expression = service => service.SearchMessages(request);
			var response = helper.Call(expression, false) as SearchMessagesResponse ?? ServiceHelper.PopulateNullResponse<SearchMessagesResponse>();

			return response;
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
			// Messages are not filtered by yard, so the multi-yard selector stays hidden.
			ShouldHideMultiYard = true;
		}

		/// <summary>
		/// Shows all method.
		/// </summary>
		private void ShowAllMethod()
		{
			MessageCollection.Clear();
			// The search text is cleared so the box shows that the list is unfiltered.
			SearchString = "";
			AsyncWorker.Execute(() => GetMessageList(new GetMessageListRequest()), response =>
			{
				if (response.Success)
				{
					foreach (var messageListInformation in response.Messages)
					{
						var messageViewModel = new MessageListDataViewModel();
						// Each entry is copied field by field into a new row model, so the rows
						// hold copies of the service data.
						Mapper.Map(messageListInformation, messageViewModel);

						MessageCollection.Add(messageViewModel);
					}
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			}, this);
		}

		/// <summary>
		/// Triggers the search method.
		/// </summary>
		private void TriggerSearchMethod()
		{
			// An empty search leaves the current list as it is, without clearing it or calling the
			// service; ShowAll is the way to list everything.
			if (string.IsNullOrEmpty(SearchString))
			{
				return;
			}
			// The old results are cleared before the call, so the list stays empty until the reply
			// arrives or when it fails.
			MessageCollection.Clear();
			AsyncWorker.Execute(() => SearchMessages(new SearchMessagesRequest { SearchText = SearchString }), response =>
			{
				if (response.Success)
				{
					foreach (var messageListInformation in response.Messages)
					{
						var messageViewModel = new MessageListDataViewModel();
						Mapper.Map(messageListInformation, messageViewModel);

						MessageCollection.Add(messageViewModel);
					}
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			}, this);
		}
	}
}
