/*
 * Searches price lists in pages of TAKE rows and shows them as tiles. TriggerSearch and ShowAll
 * start a new search: they set the show-all flag, reset the page to 1 and bump a version counter.
 * NextPage asks for the following page with the same version. Each request runs on AsyncWorker
 * under a lock, and a successful response is applied on the UI dispatcher only if its version is
 * still current. Applying a non-empty page advances the page number. The New and Edit actions open
 * the SpecialPriceEdit action with Guid.Empty or the selected list's Id.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
	public class SpecialPriceListViewModel : SearchViewModel
	{
		/// <summary>
		/// Rows asked for per page, sent as Take.
		/// </summary>
		private const short TAKE = 50;
		private bool _isShowAll;
		private ICollection<BasicPriceListModel> _priceListCollection;
		private BasicPriceListModel _selectedPriceList;
		private short _page = 1;
		private readonly object _padLock = new object();
		/// <summary>
		/// Raised by each new search. A response tagged with an older value is dropped, so a slow
		/// earlier search cannot overwrite newer results.
		/// </summary>
		private int _searchVersion;

		public SpecialPriceListViewModel()
			: base(AutoCompleteType.PriceList, false)
		{
			this.PriceListCollection = new System.Collections.ObjectModel.ObservableCollection<BasicPriceListModel>();
			this.Actions.Add(
				new ViewAction(
					Helper.GetTextOptionsText(TextBindingName.New),
					false,
					(a, o) => this.AddPriceList(),
					imageKey: "CODE.Framework-Icon-Add"));
			this.Actions.Add(new CloseCurrentViewAction(this, "Close", true));
			this.EditPriceList = new ViewAction(
				Helper.GetTextOptionsText(TextBindingName.Edit),
				false,
				(a, o) => this.Edit());
			this.NextPageCommand = new ViewActionLite(o => this.NextPage());
		}

		public ViewAction EditPriceList { get; set; }

		public bool IsCancel { get; set; }

		public ViewActionLite NextPageCommand { get; set; }

		public ICollection<BasicPriceListModel> PriceListCollection
		{
			get { return this._priceListCollection; }

			set
			{
				this._priceListCollection = value;
				this.NotifyChanged("PriceListCollection");
			}
		}

		public BasicPriceListModel SelectedPriceList
		{
			get { return this._selectedPriceList; }

			set
			{
				this._selectedPriceList = value;
				this.NotifyChanged("SelectedPriceList");
			}
		}

		private static GetPriceListCollectionResponse GetPriceListCollection(GetPriceListCollectionRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPriceListCollection(request)) as GetPriceListCollectionResponse;
			return response ?? ServiceHelper.PopulateNullResponse<GetPriceListCollectionResponse>();
		}

		internal override void ShowAll()
		{
			this._isShowAll = true;
			this.Search(true);
		}

		internal override void ShowAllParent()
		{
		}

		internal override void TriggerSearch()
		{
			this._isShowAll = false;
			this.Search(true);
		}

		private void AddPriceList()
		{
			// Passing Guid.Empty instead of an existing list Id asks the editor for a new list.
			Controller.Action("LookUp", "SpecialPriceEdit", new ActionParameter<Guid>(Guid.Empty));
		}

		private void Edit()
		{
			if (this.SelectedPriceList == null)
			{
				// With no tile selected, Edit does nothing.
				return;
			}

			Controller.Action("LookUp", "SpecialPriceEdit", new ActionParameter<Guid>(this.SelectedPriceList.Id));
		}

		private void NextPage()
		{
			// NextPage keeps the page and the version, so its results are added after the current
			// tiles.
			this.Search(false);
		}

		private void Search(bool isPageReset)
		{
			if (isPageReset)
			{
				this._searchVersion++;
				this._page = 1;
			}

			this.Search();
		}

		private void Search()
		{
			// The text is split on spaces and commas with empty pieces dropped, so "steel, copper"
			// sends the terms ["steel", "copper"].
			var list = this.SearchString.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			// The version is captured now, so the check in the dispatcher action compares it
			// against whatever search is current when results arrive.
			var version = this._searchVersion;
			AsyncWorker.Execute(
				() =>
				{
					// Dispatcher.Invoke is synchronous, so a page's results, and the page
					// increment, are applied before the lock frees for the next request to read
					// _page.
					lock (this._padLock)
					{
						var request = new GetPriceListCollectionRequest
						{
							IsShowAll = this._isShowAll,
							SearchTerms = list,
							YardIdCollection = this.YardCollection.Select(y => y.Id).ToList(),
							Page = this._page,
							Take = TAKE
						};
						var response = GetPriceListCollection(request);
						Action action = () =>
						{
							if (version == this._searchVersion)
							{
								this.SetPriceListCollection(response.Collection);
							}
						};
						if (response.Success)
						{
							// The tile collection is bound to the UI, so it is changed on the
							// dispatcher, at idle priority.
							Application.Current.Dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
						}

						return response;
					}
				},
				response =>
				{
					// The lock section only applies successful responses; failures are reported
					// here in the completion callback.
					if (response.Success == false)
					{
						MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
					}
				},
				this,
				ModelStatus.Loading);
		}

		private void SetPriceListCollection(IEnumerable<BasicPriceListInformation> collection)
		{
			// Page 1 means a new search, so the old tiles are cleared. Later pages append.
			if (this._page.Equals(1))
			{
				this.PriceListCollection.Clear();
			}

			var list = collection as IList<BasicPriceListInformation> ?? collection.ToList();
			if (list.Any())
			{
				// The page advances only when rows came back. For example, a first page with 50
				// rows moves _page to 2, while an empty page leaves it unchanged, so NextPage asks
				// for that page again.
				this._page++;
			}

			foreach (var o in list)
			{
				var temp = o.ConvertToType<BasicPriceListInformation, BasicPriceListModel>();
				// The flag is copied by hand after conversion; the source spells it IsPopupPrice
				// and the tile spells it IsPopUpPrice.
				temp.IsPopUpPrice = o.IsPopupPrice;
				this.PriceListCollection.Add(temp);
			}

			this.NotifyChanged("PriceListCollection");
		}
	}
}
