/*
 * Drives a touch-screen price look-up: it loads a button menu from a cached repository, lays the
 * buttons out on a grid, and reacts when one is pressed. A Choice button switches MenuId and
 * reloads the grid; a Value button asks the back-office service for the commodity's price lists
 * and fills PriceCollection, SelectedCommodityDescription and Uom. MenuId is the menu currently
 * shown and HomeMenuId is the one Home goes back to. Both are set at construction and again when a
 * menu is picked from the MenuList view. All service calls run through AsyncWorker, and their
 * results are applied in the completion delegate.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
	public class PriceLookUpViewModel : TouchActionViewModel, IViewModelExtended
	{
		private ObservableCollection<PriceListDataViewModel> _priceCollection = new ObservableCollection<PriceListDataViewModel>();
		private int _columns = 3;
		private int _rows = 7;
		private System.Windows.Visibility _defaultButtonsVisibility;
		private System.Windows.Visibility _homeButtonVisibility;
		private string _selectedCommodityDescription;
		private string _uom;

		/// <summary>
		/// Ends by calling ApplyPriceLookUpLayout, so the first menu load starts as soon as the
		/// view model is built.
		/// </summary>
		public PriceLookUpViewModel()
		{
			CustomerId = new Guid("D3883355-5B4B-48AA-A6BD-DD6D6DD0819F");
			MenuId = ComputerSettings.BuyMenuId.Value;
			HomeMenuId = MenuId;
			HomeCmd = new ViewAction("Home", false, (a, o) => LoadHomeMenu());
			MenuListCmd = new ViewAction("MenuList", false, (a, o) => GetMenu());
			CancelCmd = new ViewAction("Cancel", false, (a, o) => this.Cancel(null));
			ApplyPriceLookUpLayout();
          	Actions.Add(new CloseCurrentViewAction(this, "Close"));
		}

	  	public ViewAction HomeCmd { get; set; }

		public ViewAction CancelCmd { get; set; }

		public bool IsCancel { get; set; }

		public ViewAction MenuListCmd { get; set; }

		public Guid MenuId { get; set; }

		public Guid HomeMenuId { get; set; }

		public Guid CustomerId { get; set; }

		public TouchViewAction SelectedTouchActionButton { get; set; }

		public TicketDataViewModel TicketInfo { get; set; }

		/// <summary>
		/// Does nothing while HomeMenuId is Guid.Empty; otherwise it restores the home menu and
		/// reloads its buttons.
		/// </summary>
		public void LoadHomeMenu()
        {
			if (HomeMenuId != Guid.Empty)
			{
				MenuId = HomeMenuId;
              LoadTouchActionButtons();
          	}
		}

		public System.Windows.Visibility DefaultButtonsVisibility
		{
			get { return _defaultButtonsVisibility; }
			set
			{
				_defaultButtonsVisibility = value;
				NotifyChanged("DefaultButtonsVisibility");
			}
		}

		public System.Windows.Visibility HomeButtonVisibility
		{
			get { return _homeButtonVisibility; }
			set
			{
				_homeButtonVisibility = value;
				NotifyChanged("HomeButtonVisibility");
			}
		}

		public ObservableCollection<PriceListDataViewModel> PriceCollection
		{
			get { return _priceCollection; }
			set
			{
				_priceCollection = value;
			}
		}

		public string SelectedCommodityDescription
		{
			get { return _selectedCommodityDescription; }
			set
			{
				_selectedCommodityDescription = value;
				NotifyChanged("SelectedCommodityDescription");
			}
		}

		/// <summary>
		/// Values below 1 are stored as 1, so the empty-space fill always has at least one column.
		/// The default is 3.
		/// </summary>
		public int Columns
		{
			get { return _columns; }
			set
			{
				if (value < 1)
				{
					value = 1;
				}
				_columns = value;
				NotifyChanged("Columns");
			}
		}

		/// <summary>
		/// Values below 1 are stored as 1. The default is 7, so with 3 columns the grid has 21
		/// cells.
		/// </summary>
		public int Rows
		{
			get { return _rows; }
			set
			{
				if (value < 1)
				{
					value = 1;
				}
				_rows = value;
				NotifyChanged("Rows");

			}
		}

		public string Uom
		{
			get { return _uom; }
			set
			{
				_uom = value;
				NotifyChanged("Uom");
			}
		}

		/// <summary>
		/// The first delegate fetches the menu for MenuId and the yard; the second applies it. A
		/// null menu shows a status message and leaves the grid empty, because TouchActions was
		/// already cleared.
		/// </summary>
		public void LoadTouchActionButtons()
		{
			TouchActions.Clear();
			AsyncWorker.Execute(
				() =>
					CacheMenuRepository.Instance.Get(new GetButtonMenuRequest
					{
						Id = MenuId,
						YardId = YardOptions.YardId
					}),
				menu =>
				{
					if (menu != null)
					{
						// The menu is mapped onto this object before the fill below reads Rows and
						// Columns.
						Mapper.Map(menu, this);

						foreach (var item in menu.Buttons)
						{
							var action = new TouchViewAction(item.Caption, TouchActionButtonClicked);
							Mapper.Map(item, action);
							TouchActions.Add(action);
						}

						AddButtonsToEmptySpaces();
					}
					else
						Classes.Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.TicketLookUpDetailMenu), ApplicationStatus.Ready,
							System.Windows.Threading.DispatcherPriority.ApplicationIdle);

				}, this);
		}
		/// <summary>
		/// Adds a blank button to every row/column cell that has no mapped button. For example, on
		/// a 3 x 7 grid with 5 mapped buttons at distinct cells, 16 blank buttons are added, giving
		/// 21. Blank buttons use the same click handler but have no behaviour set here.
		/// </summary>
		private void AddButtonsToEmptySpaces()
		{
			var maxRow = Rows;
			var maxColumn = Columns;
			for (var rowCount = 0; rowCount < maxRow; rowCount++)
				for (var columnCount = 0; columnCount < maxColumn; columnCount++)
					if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
						TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
						{
							Row = rowCount,
							Column = columnCount,
							BackgroundColor = System.Windows.Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString()
						});

			NotifyChanged("TouchActions");
		}
		/// <summary>
		/// A Choice button with no GoToMenuId reloads the current menu. A Value button with no
		/// CommodityId sends no request but still shows the Home button.
		/// </summary>
		public void TouchActionButtonClicked(TouchViewAction action)
		{

			SelectedTouchActionButton = action;
			if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.Choice)
			{
				if (SelectedTouchActionButton.GoToMenuId != null)
				{
					MenuId = SelectedTouchActionButton.GoToMenuId.Value;
				}
				HomeButtonVisibility = System.Windows.Visibility.Visible;

				TouchActions.Clear();
				LoadTouchActionButtons();
			}
			else
			{
				if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.Value)
				{
					if (SelectedTouchActionButton.CommodityId != null)
					{
						AsyncWorker.Execute(
							() =>
							GetPricingList(new GetPricingListRequest
							{
								CustomerId = CustomerId,
								CommodityId = SelectedTouchActionButton.CommodityId.Value
							}),
						response =>
						{
							// On success the collection is rebuilt from the response. Uom takes
							// the first entry's unit, so an empty price list leaves the previous
							// Uom in place. On failure the service's failure text is shown.
							if (response.Success)
							{
								PriceCollection.Clear();
								foreach (var priceInfo in response.PriceList)
								{
									PriceCollection.Add(new PriceListDataViewModel
									{
										Price = priceInfo.Amount,
										Uom = priceInfo.Uom,
										ListName = priceInfo.ListName
									});
								}
								SelectedCommodityDescription = response.CommodityName;

								var find = PriceCollection.FirstOrDefault();
								if (find != null)
								{
									Uom = find.Uom;
								}
							}
							else
							{
								Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "");
							}
						},
					this);
					}
					HomeButtonVisibility = System.Windows.Visibility.Visible;
				}
			}
		}

		private static GetPricingListResponse GetPricingList(GetPricingListRequest request)
		{
			// A null result, or one that is not a GetPricingListResponse, is replaced by the
			// helper's populated response, so callers can read Success without a null check.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPricingList(request)) as GetPricingListResponse;
			if (response == null)
			{
				response = ServiceHelper.PopulateNullResponse<GetPricingListResponse>();
			}
			return response;
		}

		private void ApplyPriceLookUpLayout()
		{
			LoadTouchActionButtons();
		}

		/// <summary>
		/// Opens the Buy/MenuList view; the chosen menu is handled in GetMenuClosed when that view
		/// closes.
		/// </summary>
		private void GetMenu()
		{
			var sinks = new ViewResultEventSinks
			{
				ViewClosed = GetMenuClosed
			};

			Controller.Action("Buy", "MenuList", null, sinks);
		}

		/// <summary>
		/// Ignores a cancelled view or an empty selection. Otherwise the picked menu becomes both
		/// the current and the home menu, so Home returns to it, and the grid is reloaded.
		/// </summary>
		private void GetMenuClosed(object sender, ViewResultEventArgs args)
		{
			var model = args.ViewResult.Model as MenuListViewModel;
			if (model == null || model.IsCancel)
				return;

			if (model.SelectedMenu == null || model.SelectedMenu.Id == Guid.Empty)
				return;

			MenuId = model.SelectedMenu.Id;
			HomeMenuId = MenuId;
			ApplyPriceLookUpLayout();
		}
	}
}
