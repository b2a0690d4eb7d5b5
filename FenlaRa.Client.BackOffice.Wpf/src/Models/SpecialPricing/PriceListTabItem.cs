/*
 * Holds a tab's caption and tab type. PriceListTabItem raises a change notification on each set.
 * PriceListType carries the same kind of data plus a second text and raises no notifications.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
	public class PriceListTabItem : ViewModelLite
	{
		private string _text1;
		private PriceListTabType _priceListTabType;

		public string Text1
		{
			get { return this._text1; }
			set { this._text1 = value; this.NotifyChanged("Text1"); }
		}

		public PriceListTabType PriceListTabType
		{
			get { return this._priceListTabType; }
			set { this._priceListTabType = value; this.NotifyChanged("PriceListTabType"); }
		}
	}

	public class PriceListType
	{
		public PriceListTabType Type { get; set; }

		public string Text1 { get; set; }

		public string Text2 { get; set; }
	}
}
