/*
 * Shows one customer's past prices for one commodity in a view that the user closes by picking a
 * row. The constructor copies the names and ticket Id from the lookup row and starts LoadList.
 * LoadList hands a GetPriceHistory call to AsyncWorker, and the completion callback turns each
 * returned entry into a display row in PriceList, or shows the failure text. Setting SelectedPrice
 * both stores the row and closes the view, so whoever opened it reads the choice afterwards.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LookUp
{
	public class PriceHistoryViewModel : ViewModel
	{
		private ObservableCollection<PriceHistoryDataViewModel> _pricelist = new ObservableCollection<PriceHistoryDataViewModel>();

		private PriceHistoryDataViewModel _selectedPrice = new PriceHistoryDataViewModel();

		public PriceHistoryViewModel(PriceLookupDataViewModel priceLookup)
		{
			// LoadList only queues the service call; rows reach PriceList later, through the
			// callback it passes to AsyncWorker.Execute.
			this.LoadList(priceLookup);
			this.CustName = priceLookup.CustomerName;
			this.CommName = priceLookup.CommodityName;
			this.CurrentTicketId = priceLookup.TicketHeadId;
			this.Actions.Add(new CloseCurrentViewAction(this, "Close", true));
		}

		public string CommName { get; set; }

		public string CustName { get; set; }

		public Guid CurrentTicketId { get; set; }

		public ObservableCollection<PriceHistoryDataViewModel> PriceList
		{
			get
			{
				return this._pricelist;
			}

			set
			{
				this._pricelist = value;
			}
		}

		public PriceHistoryDataViewModel SelectedPrice
		{
			get
			{
				return this._selectedPrice;
			}

			set
			{
				this._selectedPrice = value;
				// Picking a row is the close signal, so any assignment, even one made while
				// binding, closes this view.
				Controller.CloseViewForModel(this);
			}
		}

		private static GetPriceHistoryResponse GetPriceHistory(GetPriceHistoryRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPriceHistory(request)) as GetPriceHistoryResponse;
			// A null service result becomes a filled-in response, so the callback can read Success
			// without a null check.
			return response ?? ServiceHelper.PopulateNullResponse<GetPriceHistoryResponse>();
		}

		private void LoadList(PriceLookupDataViewModel priceLookup)
		{
			this.PriceList.Clear();
			AsyncWorker.Execute(
				() => GetPriceHistory(
					new GetPriceHistoryRequest
						{
							CommodityId = priceLookup.CommodityId,
							CustomerId = priceLookup.CustomerId,
							CurrentTicketId = priceLookup.TicketHeadId
						}),
				response =>
					{
						// On failure no rows are added, so the list stays empty after the Clear
						// above.
						if (response.Success)
						{
							foreach (var price in response.PriceHistory)
							{
								this.PriceList.Add(new PriceHistoryDataViewModel
													   {
														   Price = price.Price,
														   NetWeight = price.NetWeight,
														   UnitOfMeasure = price.UnitOfMeasure,
														   DateClosed = price.DateClosed
													   });
							}
						}
						else
						{
							MessageBoxHelper.ShowError(response.FailureInformation);
						}
					},
				this,
				ModelStatus.Loading);
		}

		public class PriceHistoryDataViewModel
		{
			public PriceHistoryDataViewModel()
			{
				this.Price = 0.0M;
				this.NetWeight = 0.0M;
				this.UnitOfMeasure = string.Empty;
				this.DateClosed = DateTime.Now;
			}

			public DateTime DateClosed { get; set; }

			public string DateClosedDisplay
			{
				get { return this.DateClosed.ToString(SystemSettings.ShortDateFormat); }
			}

			public decimal NetWeight { get; set; }

			public string NetWeightDisplay
			{
				// One decimal place with no thousands separator, so 1234.56 shows as "1234.6".
				get { return $"{this.NetWeight:0.0}"; }
			}

			public decimal Price { get; set; }

			public string PriceDisplay
			{
				// There is no fixed precision, so the decimal keeps its own scale: 12.50M shows as
				// "$12.50" and 12.5M as "$12.5".
				get { return $"${this.Price}"; }
			}

			public string UnitOfMeasure { get; set; }
		}
	}
}
