/*
 * Plain data row for a commodity list report, with no change notification; the constructor gives
 * every string property an empty value, every number zero and Id Guid.Empty, so no field starts
 * out null.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
	public class Commodity01ListDataViewModel
	{
		public Commodity01ListDataViewModel()
		{
			Id = Guid.Empty;
			Code = string.Empty;
			PrintDescription = string.Empty;
			CodeValue = string.Empty;
			ScalePrice = 0.0m;
			Shrink = 0.0m;
			CommodityType = string.Empty;
			SellAs = string.Empty;
			ScaleUnit = string.Empty;
			GovValue = 0;
			ReptGroup = string.Empty;
			SpecialGroup = string.Empty;
		}
		public string Code { get; set; }

		public string CodeValue { get; set; }

		public string CommodityType { get; set; }

		public int GovValue { get; set; }

		public Guid Id { get; set; }

		public string PrintDescription { get; set; }

		public string ReptGroup { get; set; }

		public decimal ScalePrice { get; set; }

		public string ScaleUnit { get; set; }

		public string SellAs { get; set; }

		public decimal Shrink { get; set; }

		public string SpecialGroup { get; set; }
	}
}
