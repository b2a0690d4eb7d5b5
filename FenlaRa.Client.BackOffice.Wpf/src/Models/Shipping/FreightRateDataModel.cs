/*
 * Holds one freight rate row, for a contract or for a freight-rate editing screen, with bindable
 * fields, summary strings and three view actions. The constructor copies unit, carrier and
 * commodity lists from whichever parent is passed, then resets the row's fields to defaults.
 * Picking a carrier through the lookup view clears the current rate and asks the back-office
 * service for that carrier's rates on a background task. The continuation applies a single rate
 * directly, opens a selection view for several, or clears the row and reports when none come back.
 * Removing the row takes it out of each parent's rate list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
	/// <summary>
	/// Text1 to Text4 below override StandardViewModel members to supply this row's summary
	/// strings.
	/// </summary>
	public class FreightRateDataModel : StandardViewModel
	{
		private DateTime? _beginDate;
		private string _carrierName;
		private string _carrierNumber;
		private List<CustomerListDataViewModel> _carriers;
		/// <summary>
		/// Created here so Initialize can append to it; when both parents are given, both unit
		/// lists are appended, so entries can repeat.
		/// </summary>
		private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
		private string _description;
		private DateTime? _endDate;
		private ObservableCollection<CommodityListDataViewModel> _freightCommodities;
		private DateTime _lastModified;
		private decimal _rate;
		private CustomerListDataViewModel _selectedCarrier;
		private CommodityListDataViewModel _selectedFreightCommodity;
		private Guid _selectedYardId;
		private string _unitOfMeasure;

		public FreightRateDataModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Only an edit parent builds Carriers, FreightCommodities and FreightCommodityView; with
		/// neither parent those stay null and only the defaults are set.
		/// </summary>
		public FreightRateDataModel(ContractHeadDataModel contractparent = null, EditFreightRatesViewModel editparent = null)
		{
			Initialize(contractparent, editparent);

			LoadActions();
		}

		public DateTime? BeginDate
		{
			get { return _beginDate; }
			set
			{
				_beginDate = value;
				NotifyChanged("BeginDate");
			}
		}

		public Guid CarrierId { get; set; }

		public string CarrierName
		{
			get { return _carrierName; }
			set
			{
				_carrierName = value;
				NotifyChanged("CarrierName");
			}
		}

		public string CarrierNumber
		{
			get { return _carrierNumber; }
			set
			{
				_carrierNumber = value;
				NotifyChanged("CarrierNumber");
			}
		}

		public List<CustomerListDataViewModel> Carriers
		{
			get { return _carriers; }
			set
			{
				_carriers = value;
				NotifyChanged("Carriers");
			}
		}

		public ViewAction CarrierSearchCommand { get; set; }

		public Guid CommodityId { get; set; }

		public string CommodityDescription { get; set; }

		public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
		{
			get { return _commodityUnitList; }
			set { _commodityUnitList = value; }
		}

		public Guid? ContractHeadId { get; set; }

		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				NotifyChanged("Description");
			}
		}

		public DateTime? EndDate
		{
			get { return _endDate; }
			set
			{
				_endDate = value;
				NotifyChanged("EndDate");
			}
		}

		public ObservableCollection<CommodityListDataViewModel> FreightCommodities
		{
			get { return _freightCommodities; }
			set
			{
				_freightCommodities = value;
				NotifyChanged("FreightCommodities");
			}
		}

		public CollectionViewSource FreightCommodityView { get; set; }

		public List<EnumsForBinding<FreightRateStatus>> FreightStatusList
		{
			get { return EnumSupport.GetEnumForBinding<FreightRateStatus>(); }
		}

		public Guid Id { get; set; }

		public DateTime LastModified
		{
			get { return _lastModified; }
			set
			{
				_lastModified = value;
				// Raises a change for LastModifiedDisplay, the formatted string the view binds to,
				// rather than for this property.
				NotifyChanged("LastModifiedDisplay");
			}
		}

		public string LastModifiedDisplay
		{
			get
			{
				return LastModified.ToShortDateString();
			}
		}

		public decimal Rate
		{
			get { return _rate; }
			set
			{
				_rate = value;
				NotifyChanged("Rate");
			}
		}

		public string RateDisplay
		{
			// A Rate of 12.50 with unit "TON" gives "12.50 / TON".
			get { return string.Format("{0} / {1}", Rate, UnitOfMeasure); }
		}

		public ViewAction RemoveRateRowCommand { get; set; }

		/// <summary>
		/// A non-null carrier copies its Id and Company onto CarrierId and CarrierName; null leaves
		/// both as they were, and CarrierNumber is not touched.
		/// </summary>
		public CustomerListDataViewModel SelectedCarrier
		{
			get { return _selectedCarrier; }
			set
			{
				_selectedCarrier = value;
				if (value != null)
				{
					CarrierId = _selectedCarrier.Id;

					CarrierName = _selectedCarrier.Company;
				}
			}
		}

		public CommodityListDataViewModel SelectedFreightCommodity
		{
			get { return _selectedFreightCommodity; }
			set
			{
				_selectedFreightCommodity = value;

				if (value != null)
				{
					CommodityId = _selectedFreightCommodity.Id;
					CommodityDescription = _selectedFreightCommodity.PrintDescription;
					// A negative scale price such as -3.25 becomes a rate of 3.25.
					Rate = Math.Abs(_selectedFreightCommodity.ScalePrice);
					// The commodity's unit is kept only if CommodityUnitList has a matching code;
					// otherwise UnitOfMeasure becomes an empty string.
					var cu = CommodityUnitList.FirstOrDefault(un => un.CodeValue == _selectedFreightCommodity.UnitOfMeasure);
					UnitOfMeasure = cu == null ? "" : cu.CodeValue;
					// The commodity's yard is taken only when no yard is set yet, and setting it
					// refreshes the filtered commodity view to that yard.
					if (SelectedYardId == Guid.Empty)
					{
						SelectedYardId = _selectedFreightCommodity.YardId;
					}
				}
			}
		}

		public Guid SelectedYardId
		{
			get { return _selectedYardId; }
			set
			{
				_selectedYardId = value;
				
				// An empty yard skips the refresh; the filter would reject every item for it
				// anyway.
				if (_selectedYardId != Guid.Empty)
				{
					FreightCommodityView.View.Refresh();
				}
			}
		}

		public ViewAction SelectRateCommand { get; set; }

		public int Sequence { get; set; }

		public FreightRateStatus Status { get; set; }

		public override string Text1
		{
			get
			{
				return Description;
			}
		}

		public override string Text2
		{
			get
			{
				// Built from the rate, a text looked up by its binding code, and the unit; First
				// throws if TextList has no entry with that code.
				return Rate.ToString() + " " + TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 397).Text + UnitOfMeasure;
			}
		}

		public override string Text3
		{
			get
			{
				return Status.ToString();
			}
		}

		public override string Text4
		{
			get
			{
				// A missing begin or end date shows as "--", so a row with only an end date reads
				// "-- ", the looked-up text, then that date.
				return (BeginDate == null ? "--" : BeginDate.Value.ToShortDateString()) + " " + TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 400).Text +
					" " +
					   (EndDate == null ? "--" : EndDate.Value.ToShortDateString());
			}
		}

		public string UnitOfMeasure
		{
			get { return _unitOfMeasure; }
			set
			{
				_unitOfMeasure = value;
				NotifyChanged("UnitOfMeasure");
			}
		}

		public Guid UserId { get; set; }

		#region Parents

		protected EditFreightRatesViewModel Editparent { get; private set; }

		protected ContractHeadDataModel Parent { get; private set; }
		#endregion

		/// <summary>
		/// Returns an empty string when both ids are set; the carrier is checked first, so a row
		/// missing both gets only the carrier message.
		/// </summary>
		public string Validate()
		{
			var result = string.Empty;

			if (CarrierId == Guid.Empty)
			{
				result = "Please verify all assigned freight rates have a Carrier assigned.";
			}
			else if (CommodityId == Guid.Empty)
			{
				result = "Please verify a rate has been set for all freight rates.";
			}

			return result;
		}

		private static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRates(request)) as GetFreightRatesResponse;
			// A null or differently typed response is replaced by
			// ServiceHelper.PopulateNullResponse's result, so callers read Success without a null
			// check.
			if (response == null) response = ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();

			return response;
		}

		/// <summary>
		/// Resets only the rate fields; carrier, description, yard and Id keep their values.
		/// </summary>
		private void ClearFreightRate()
		{
			CommodityId = Guid.Empty;
			CommodityDescription = string.Empty;
			Rate = decimal.Zero;
			UnitOfMeasure = string.Empty;
			BeginDate = null;
			EndDate = null;
			Status = FreightRateStatus.Active;
		}

		/// <summary>
		/// Shows a commodity only when its yard equals SelectedYardId, so with no yard selected the
		/// list is empty.
		/// </summary>
		private void FreightCommodityFilter(object sender, FilterEventArgs e)
		{
			if (e.Item == null)
				return;

			var cd = (CommodityListDataViewModel)e.Item;
			if (SelectedYardId == Guid.Empty)
			{
				e.Accepted = false;
				return;
			}
			e.Accepted = cd.YardId == SelectedYardId;
			NotifyChanged("FreightCommodityView");
		}

		private void GetCarrier()
		{
			var sinks = new ViewResultEventSinks();
			// The lookup's result is handled in GetCarrierResults when its view closes.
			sinks.ViewClosed += GetCarrierResults;

			Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Carrier }, sinks);
		}

		private void GetCarrierResults(object sender, ViewResultEventArgs args)
		{
			var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
			// Closing the lookup without a selection leaves the carrier and rate unchanged.
			if (viewModel == null || viewModel.SelectedCustomer == null)
				return;

			CarrierId = viewModel.SelectedCustomer.Id;
			CarrierNumber = viewModel.SelectedCustomer.CustomerNumber;
			CarrierName = viewModel.SelectedCustomer.Company;
			// Cleared before the fetch so the old carrier's commodity and rate do not stay paired
			// with the new carrier when no rate is found or the selection is cancelled.
			ClearFreightRate();

			SelectFreightRate(CarrierId);

		}

		private void GetRateResults(object sender, ViewResultEventArgs args)
		{
			var viewModel = args.ViewResult.Model as SelectFreightRateViewModel;
			// A cancelled or empty selection keeps the current values, which the carrier lookup
			// path has already cleared.
			if (viewModel == null || viewModel.IsCancel || viewModel.SelectedRate == null)
				return;

			SetFreightRate(viewModel.SelectedRate);
		}

		private void Initialize(ContractHeadDataModel contractparent, EditFreightRatesViewModel editparent)
		{
			if (contractparent != null)
			{
				Parent = contractparent;
				// Units are copied into this row's own collection, so later changes to the
				// parent's list do not show here.
				foreach (UserDefinedComboListViewModel cu in Parent.CommodityUnitList)
				{
					CommodityUnitList.Add(cu);
				}
			}

			if (editparent != null)
			{
				Editparent = editparent;

				Carriers = new List<CustomerListDataViewModel>();
				FreightCommodities = new ObservableCollection<CommodityListDataViewModel>();

				foreach (UserDefinedComboListViewModel cu in Editparent.CommodityUnitList)
				{
					CommodityUnitList.Add(cu);
				}

				foreach (CustomerListDataViewModel c in Editparent.Carriers)
				{
					Carriers.Add(c);
				}

				foreach (CommodityListDataViewModel cd in Editparent.FreightCommodities)
				{
					FreightCommodities.Add(cd);
				}

				// The filter is attached before SelectedYardId is set, so the refresh in that
				// setter already applies the yard filter.
				FreightCommodityView = new CollectionViewSource { Source = FreightCommodities };
				FreightCommodityView.Filter += FreightCommodityFilter;
				SelectedYardId = YardOptions.YardId;
			}

			// Each construction gets a new Id, and these defaults are set after the parent lists
			// are copied.
			Id = Guid.NewGuid();
			CommodityId = Guid.Empty;
			CommodityDescription = string.Empty;
			ContractHeadId = null;
			CarrierId = Guid.Empty;
			CarrierNumber = string.Empty;
			CarrierName = string.Empty;
			Rate = decimal.Zero;
			UnitOfMeasure = string.Empty;
			Description = string.Empty;
			Sequence = 0;
			Status = FreightRateStatus.Active;
			BeginDate = null;
			EndDate = null;
			UserId = FenlaRaPrincipal.CurrentUserId;
			LastModified = DateTime.Now;
		}

		private void LoadActions()
		{
			// Command captions come from TextOptions by binding code; First throws if an entry is
			// absent.
			RemoveRateRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text,
				false, (a, o) => RemoveRateRow());

			CarrierSearchCommand = new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 221).Text, false, (a, o) => GetCarrier());

			// Reruns the rate lookup for the current CarrierId, whatever its value.
			SelectRateCommand = new ViewAction(string.Empty, false, (a, o) => SelectFreightRate(CarrierId));
		}

		private void RemoveRateRow()
		{
			// Removes the row from whichever parent lists exist.
			if (Parent != null) Parent.FreightRateList.Remove(this);
			if (Editparent != null) Editparent.FreightRateList.Remove(this);
		}

		private void SelectFreightRate(Guid carrierId)
		{
			// The service call runs off the calling thread; the continuation is scheduled on the
			// synchronization context current at this call, so property changes and the selection
			// view happen there.
			Task.Factory.StartNew(() =>
			{
				// With a contract parent the request is narrowed to its ShipToId; otherwise the
				// customer list is empty.
				var request = new GetFreightRatesRequest { CarrierId = carrierId, CustomerIdList = Parent == null ? new List<Guid>() : new List<Guid> { Parent.ShipToId } };
				return GetFreightRates(request);

			}).ContinueWith(rateResponse =>
			{
				// A faulted task is ignored: no message is shown and the fields stay as they were.
				if (!rateResponse.IsFaulted)
				{
					var response = rateResponse.Result;
					if (response.Success)
					{
						SelectFreightRate(response.Rates);
					}
					else
					{
						StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
					}
				}

			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void SelectFreightRate(IEnumerable<FreightRateInformation> freightRates)
		{
			// An array is reused as is; any other sequence is materialized once, so counting and
			// indexing do not enumerate it again.
			var rateList = freightRates as FreightRateInformation[] ?? freightRates.ToArray();

			if (rateList.Count() == 1)
			{
				// A single rate is converted to a FreightRateDataModel and applied without showing
				// a view.
				var viewRate = rateList[0].ConvertToType<FreightRateInformation, FreightRateDataModel>();
				SetFreightRate(viewRate);
			}
			else if (rateList.Count() > 1)
			{
				var sinks = new ViewResultEventSinks();
				sinks.ViewClosed += GetRateResults;

				// Several rates go to the SelectRate view, and the chosen one arrives in
				// GetRateResults.
				Controller.Action("Shipping", "SelectRate", new { rates = rateList.ToList() }, sinks);
			}
			else
			{
				// No rates clears the row and shows an information message.
				ClearFreightRate();
				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FreightRateNotFound), ApplicationStatus.Information, DispatcherPriority.ApplicationIdle);
			}
		}

		/// <summary>
		/// Copies only the commodity, rate, unit, dates and status; carrier, description, Id and
		/// yard keep their values.
		/// </summary>
		private void SetFreightRate(FreightRateDataModel freightRate)
		{
			CommodityId = freightRate.CommodityId;
			CommodityDescription = freightRate.CommodityDescription;
			Rate = freightRate.Rate;
			UnitOfMeasure = freightRate.UnitOfMeasure;
			BeginDate = freightRate.BeginDate;
			EndDate = freightRate.EndDate;
			Status = freightRate.Status;
		}
	}
}
