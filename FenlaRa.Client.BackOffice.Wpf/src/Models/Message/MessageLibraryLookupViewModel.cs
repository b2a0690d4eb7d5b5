using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
	/// <summary>
	/// Class MessageLibraryLookupViewModel.
	/// </summary>
	public class MessageLibraryLookupViewModel : ViewModel
	{
		private Boolean _showProgress;
		private ObservableCollection<MessageLibraryDataViewModel> _messageLibraryCollection = new ObservableCollection<MessageLibraryDataViewModel>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageLibraryLookupViewModel"/> class.
		/// </summary>
		public MessageLibraryLookupViewModel()
		{
			// Loading starts before the commands are created, but the results are added only in
			// the callback, so the lists fill after construction returns.
			LoadData();
			// Selecting only closes the view, and the caller reads SelectedMessage afterwards, so
			// SelectedMessage must already be bound before this runs.
			SelectCommand = new ViewAction("Select", false, (action, o) => { ItemSelected(); });
			Actions.Add(new CloseCurrentViewAction(this, "Close"));
		}

		/// <summary>
		/// Gets or sets the message library collection.
		/// </summary>
		/// <value>The message library collection.</value>
		public ObservableCollection<MessageLibraryDataViewModel> MessageLibraryCollection { get { return _messageLibraryCollection; } set { _messageLibraryCollection = value; } }

		/// <summary>
		/// Gets the progress visibility.
		/// </summary>
		/// <value>The progress visibility.</value>
		public Visibility ProgressVisibility { get { return ShowProgress == false ? Visibility.Collapsed : Visibility.Visible; } }

		/// <summary>
		/// Gets or sets the select command.
		/// </summary>
		/// <value>The select command.</value>
		public ViewAction SelectCommand { get; set; }

		/// <summary>
		/// Gets or sets the selected message.
		/// </summary>
		/// <value>The selected message.</value>
		public MessageLibraryDataViewModel SelectedMessage { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [show progress].
		/// </summary>
		/// <value><c>true</c> if [show progress]; otherwise, <c>false</c>.</value>
		public Boolean ShowProgress
		{
			get { return _showProgress; }
			set
			{
				// ProgressVisibility is computed from ShowProgress, so both names are raised to
				// keep the progress indicator in step.
				_showProgress = value;
				NotifyChanged("ShowProgress");
				NotifyChanged("ProgressVisibility");
			}
		}

		/// <summary>
		/// Gets the message library list.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>GetMessageLibraryListResponse.</returns>
		private static GetMessageLibraryListResponse GetMessageLibraryList(GetMessageLibraryListRequest request)
		{
			var helper = new ServiceHelper();
			Expression<Func<IBackOfficeService, BaseResponse>> expression = service => service.GetMessageLibraryList(request);
			// A null or differently typed reply is swapped for a filled-in empty response, so the
			// callback can always read Success.
			var response = helper.Call(expression, false) as GetMessageLibraryListResponse ?? ServiceHelper.PopulateNullResponse<GetMessageLibraryListResponse>();

			return response;
		}

		/// <summary>
		/// Items the selected.
		/// </summary>
		private void ItemSelected()
		{
			Controller.CloseViewForModel(this);
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		private void LoadData()
		{
			// Clearing first means a reload never duplicates entries.
			MessageLibraryCollection.Clear();
			ShowProgress = true;

			AsyncWorker.Execute(() => GetMessageLibraryList(new GetMessageLibraryListRequest()), response =>
			{
				if (response.Success)
				{
					// Each library row has its code value shown as the content and its report
					// description shown as the title.
					foreach (var codeValue in response.Libraries)
					{
						MessageLibraryCollection.Add(new MessageLibraryDataViewModel { Content = codeValue.CodeValue, Title = codeValue.ReportDescription });
					}
					// Progress is hidden only on success, so after a failure the indicator stays
					// visible behind the error box.
					ShowProgress = false;
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			}, this);
		}
	}
}
