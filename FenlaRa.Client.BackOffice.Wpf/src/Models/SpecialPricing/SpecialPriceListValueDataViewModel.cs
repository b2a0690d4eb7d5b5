/*
 * One row of a special price list: a commodity, an operator, an amount and a validity range, from
 * which CalculatedPrice derives the row's price. The constructor that takes the parent editor
 * links the row to it. Setting CommodityId then copies the scale price, scale text and description
 * from the parent's CommodityList, and RefreshData redoes the price part of that. The row can also
 * remove itself from the parent's PriceValueList. The parameterless constructor builds a row with
 * no parent, whose ScaleDisplay is built from its own UnitOfMeasure. Setters raise notifications
 * for each derived display property that depends on them.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Windows.Input;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
	public class SpecialPriceListValueDataViewModel : ViewModelLite
	{
		private readonly SpecialPriceListEditViewModel _parent;
		private decimal _amount;
		private decimal _calculatedPrice;
		private Guid _commodityId;
		private string _description;
		private string _operator;
		private string _scaleDisplay;
		private bool _noExpiration;
		private decimal _scalePrice;
		private DateTime _endDate;
		private SpecialPriceListInformation _relatedPriceList;
		private DateTime _beginDate;
		private string _commodityName;
		private Guid _priceListId;

		public bool IsValid
		{
			// BeginDate is kept at the start of its day and EndDate at the end of its day. With
			// both set to today, the row is valid all through today and invalid from tomorrow.
			get { return this.NoExpiration || (DateTime.Now < this.EndDate && DateTime.Now > this.BeginDate); }
		}

		public ICommand GetCommodityCommand { get; set; }

		public SpecialPriceListValueDataViewModel(SpecialPriceListEditViewModel parent)
		{
			this._parent = parent;
			// The Remove action takes the row out of the parent's PriceValueList.
			this.RemoveCommodityRowCommand = new ViewAction("Remove", false, (a, o) => this.RemoveCommodityRow());
			this.Id = Guid.NewGuid();
			this.CommodityId = Guid.Empty;
			this.CommodityName = string.Empty;
			// A new row starts out attached to the parent list's Id.
			this.PriceListId = this._parent.Id;
			this.UnitOfMeasureId = Guid.Empty;
			this.Operator = string.Empty;
			this.Amount = 0;
			this.BeginDate = DateTime.Today;
			this.EndDate = DateTime.Today;
			this.NoExpiration = false;
			this.ListName = string.Empty;
			// The alert carries this row's Id, so the commodity lookup can tell which row asked.
			this.GetCommodityCommand = new ViewActionLite(a => this.SendAlert(AlertType.OpenCommodityLookup, this.Id));
		}

		public SpecialPriceListValueDataViewModel()
		{
			this.Id = Guid.NewGuid();
			this.CommodityId = Guid.Empty;
			this.UnitOfMeasureId = Guid.Empty;
			this.CommodityName = string.Empty;
			this.Operator = string.Empty;
			this.Amount = 0;
			this.BeginDate = DateTime.Today;
			this.EndDate = DateTime.Today;
			this.NoExpiration = false;
			// Only a parentless row gets a RelatedPriceList by default. Its setter copies a
			// non-empty Id into PriceListId.
			this.RelatedPriceList = new SpecialPriceListInformation();
			this.ListName = string.Empty;
			this.GetCommodityCommand = new ViewActionLite(a => this.SendAlert(AlertType.OpenCommodityLookup, this.Id));
		}

		public string UnitOfMeasure { get; set; }

		public decimal ScalePrice
		{
			get { return this._scalePrice; }
			set
			{
				this._scalePrice = value;
				// Only parentless rows build ScaleDisplay here, from their own UnitOfMeasure. For
				// example, 2.5 with "LB" gives "2.5000/LB". Rows with a parent take the unit from
				// the matching commodity instead.
				if (this._parent == null)
				{
					this.ScaleDisplay = this.ScalePrice.ToString("N4") + "/" + this.UnitOfMeasure;
				}
				this.NotifyChanged("ScalePrice");
				this.NotifyChanged("CalculatedPriceDisplay");
			}
		}

		public ViewAction RemoveCommodityRowCommand { get; set; }

		public Guid Id { get; set; }

		public Guid PriceListId
		{
			get { return this._priceListId; }
			set { this._priceListId = value; this.NotifyChanged("PriceListId"); }
		}

		public Guid UnitOfMeasureId { get; set; }

		public string CommodityName
		{
			get { return this._commodityName; }
			set { this._commodityName = value; this.NotifyChanged("CommodityName"); }
		}

		public string Operator
		{
			get { return this._operator; }
			// Only CalculatedPrice and its display are notified, since the operator is shown
			// through the derived price.
			set { this._operator = value; this.NotifyChanged("CalculatedPrice"); this.NotifyChanged("CalculatedPriceDisplay"); }
		}

		public decimal Amount
		{
			get { return this._amount; }
			set
			{
				this._amount = value;
				this.NotifyChanged("CalculatedPrice");
				this.NotifyChanged("AmountDisplay");
				this.NotifyChanged("CalculatedPriceDisplay");
			}
		}

		public string AmountDisplay
		{
			get { return this.Amount.ToString("N2"); }
		}

		public string CalculatedPriceDisplay
		{
			get { return this.CalculatedPrice.ToString("N2"); }
		}

		public DateTime BeginDate
		{
			get { return this._beginDate; }
			set
			{
				// The value is moved to the start of its day and EndDate to the end, so IsValid
				// compares whole days.
				this._beginDate = DateHelper.GetStartOfDay(value);
				NotifyChanged("BeginDate");
				NotifyChanged("IsValid");
			}
		}

		public DateTime EndDate
		{
			get { return this._endDate; }
			set
			{
				this._endDate = DateHelper.GetEndOfDay(value);
				NotifyChanged("EndDate");
				NotifyChanged("IsValid");
			}
		}

		public bool NoExpiration
		{
			get { return this._noExpiration; }
			set
			{
				this._noExpiration = value;
				this.NotifyChanged("NoExpiration");
				this.NotifyChanged("IsValid");
			}
		}

		public Guid CommodityId
		{
			get { return this._commodityId; }
			set
			{
				this._commodityId = value;
				// With no parent there is no commodity list, so only the Id is stored.
				if (this._parent == null)
				{
					return;
				}

				// A linear scan in which the first matching commodity sets ScalePrice,
				// ScaleDisplay and Description and ends the setter. If nothing matches, those
				// fields keep their earlier values.
				foreach (var commodity in this._parent.CommodityList)
				{
					if (this._commodityId == commodity.Id)
					{
						this.ScalePrice = commodity.ScalePrice;
						this.ScaleDisplay = this.ScalePrice.ToString("N4") + "/" + commodity.UnitOfMeasure;
						this.Description = commodity.PrintDescription;
						return;
					}

					this.NotifyChanged("ScaleDisplay");
				}
			}
		}

		public string Description
		{
			get { return this._description; }
			set { this._description = value; this.NotifyChanged("Description"); }
		}

		public string ScaleDisplay
		{
			get { return this._scaleDisplay; }
			set { this._scaleDisplay = value; this.NotifyChanged("ScaleDisplay"); this.NotifyChanged("CalculatedPrice"); }
		}

		public decimal CalculatedPrice
		{
			get
			{
				// Take a scale price of 2.00 and an amount of 0.25. "=" gives 0.25, "+" gives 2.25
				// and "*" gives 0.50. Any other operator, including the empty default, gives 2.00
				// − 0.25 = 1.75.
				if (this.Operator == "=")
				{
					return this.Amount;
				}

				if (this.Operator == "+")
				{
					return this.Amount + this.ScalePrice;
				}

				return this.Operator == "*" ? this.Amount * this.ScalePrice : this.ScalePrice - this.Amount;
			}
			// The getter always recomputes from Operator, Amount and ScalePrice, so the useful
			// effect of assigning here is the two change notifications.
			set
			{
				this._calculatedPrice = value;
				this.NotifyChanged("CalculatedPrice");
				this.NotifyChanged("CalculatedPriceDisplay");
			}
		}

		public void RemoveCommodityRow()
		{
			this._parent.PriceValueList.Remove(this);
		}

		/// <summary>
		/// Re-reads the scale price and scale text for the current commodity from the parent's
		/// CommodityList. Unlike the CommodityId setter, it leaves Description alone and does not
		/// stop at the first match. It needs a parent.
		/// </summary>
		public void RefreshData()
		{
			foreach (var commodity in this._parent.CommodityList)
			{
				if (this._commodityId == commodity.Id)
				{
					this.ScalePrice = commodity.ScalePrice;
					this.ScaleDisplay = this.ScalePrice.ToString("N4") + "/" + commodity.UnitOfMeasure;
				}

				this.NotifyChanged("ScaleDisplay");
			}
		}

		public SpecialPriceListInformation RelatedPriceList
		{
			get { return this._relatedPriceList; }
			set
			{
				this._relatedPriceList = value;
				// A null list or a list with an empty Id leaves PriceListId unchanged.
				if (this._relatedPriceList != null && this._relatedPriceList.Id != Guid.Empty)
				{
					this.PriceListId = this._relatedPriceList.Id;
				}
			}
		}

		public string ListName { get; set; }
	}
}
