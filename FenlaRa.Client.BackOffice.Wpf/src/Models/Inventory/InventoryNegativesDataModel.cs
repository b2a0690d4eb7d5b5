using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
	/// <summary>
	/// View model for each line on the inventory report of positive value of sub zero inventory
	/// </summary>
	public class InventoryNegativesDataModel : ViewModel
	{
		/// <summary>
		/// Default constructor to set Initial data of inventory negatives
		/// </summary>
		public InventoryNegativesDataModel()
		{
			// The current values default to zero and are never null, while the initial and lowest
			// values stay null until a negative is found. The display properties below turn that
			// null into an empty string.
			InventoryId = Guid.Empty;
			Code = string.Empty;
			PrintDescription = string.Empty;
			InitialCumulativeLoose = null;
			CurrentCumulativeLoose = decimal.Zero;
			LowestCumulativeLoose = null;
			LowestLooseDateOfAdjustment = null;
			InitialLooseDateOfAdjustment = null;
			InitialLooseAdjustmentId = null;
			LowestLooseAdjustmentId = null;
			InitialCumulativeCost = null;
			CurrentCumulativeCost = decimal.Zero;
			LowestCumulativeCost = null;
			LowestCostDateOfAdjustment = null;
			InitialCostDateOfAdjustment = null;
			InitialCostAdjustmentId = null;
			LowestCostAdjustmentId = null;
			CurrentUnitOfMeasure = string.Empty;
		}

		/// <summary>
		/// The scrap code for the metal for the line data
		/// </summary>
		public string Code
		{
			get;
			set;
		}

		/// <summary>
		/// The scrap code description printed for the metal for the line data
		/// </summary>
		public string PrintDescription
		{
			get;
			set;
		}

		/// <summary>
		/// The database Id of this inventory
		/// </summary>
		public Guid InventoryId
		{
			get;
			set;
		}

		/// <summary>
		/// The date the negative at its lowest was found in the month
		/// </summary>
		public DateTime? LowestLooseDateOfAdjustment
		{
			get;
			set;
		}

		/// <summary>
		/// The date the negative at its starting min was found in the month
		/// </summary>
		public DateTime? InitialLooseDateOfAdjustment
		{
			get;
			set;
		}

		/// <summary>
		/// Beginning cumulative value of the month
		/// </summary>
		public decimal? InitialCumulativeLoose
		{
			get;
			set;
		}

		/// <summary>
		/// The current cumulative value at the time the report was built
		/// </summary>
		public decimal CurrentCumulativeLoose
		{
			get;
			set;
		}

		/// <summary>
		/// The lowest negative cumulative value found during the month
		/// </summary>
		public decimal? LowestCumulativeLoose
		{
			get;
			set;
		}

		/// <summary>
		/// The database id of the adjustment that produced the intial transaction found
		/// </summary>
		public Guid? InitialLooseAdjustmentId
		{
			get;
			set;
		}

		/// <summary>
		/// The database id of the adjustment that produced the lowest transaction found
		/// </summary>
		public Guid? LowestLooseAdjustmentId
		{
			get;
			set;
		}

		/// <summary>
		/// Beginning cumulative value of the month
		/// </summary>
		public decimal? InitialCumulativeCost
		{
			get;
			set;
		}

		/// <summary>
		/// CurrentCumulativeCost to display rounded to 2 dec
		/// </summary>
		public string CurrentCumulativeCostDisplay
		{
			get
			{
				// The value is rounded to two places before it is formatted, for example -12.345
				// becomes "-12.35" with the default away-from-zero rounding of decimals... no:
				// Math.Round uses banker's rounding, so -12.345 becomes "-12.34" and -12.355
				// becomes "-12.36".
				return string.Format("{0:0.00}", Math.Round(CurrentCumulativeCost, 2));
			}
		}

		/// <summary>
		/// LowestCumulativeCost to display rounded to 2 dec
		/// </summary>
		public string LowestCumulativeCostDisplay
		{
			get
			{
				// An empty string, not "0.00", shows that no lowest cost was found.
				if (LowestCumulativeCost == null)
				{
					return "";
				}
				return string.Format("{0:0.00}", Math.Round((decimal)LowestCumulativeCost, 2));
			}
		}

		/// <summary>
		/// InitialCumulativeCost to display rounded to 2 dec
		/// </summary>
		public string InitialCumulativeCostDisplay
		{
			get
			{
				// An empty string, not "0.00", shows that no initial cost exists.
				if (InitialCumulativeCost == null)
				{
					return "";
				}
				return string.Format("{0:0.00}", Math.Round((decimal)InitialCumulativeCost, 2));
			}
		}

		/// <summary>
		/// The current cumulative value at the time the report was built
		/// </summary>
		public decimal CurrentCumulativeCost
		{
			get;
			set;
		}

		/// <summary>
		/// The lowest negative cumulative value found during the month
		/// </summary>
		public decimal? LowestCumulativeCost
		{
			get;
			set;
		}

		/// <summary>
		/// The date the negative at its lowest was found in the month
		/// </summary>
		public DateTime? LowestCostDateOfAdjustment
		{
			get;
			set;
		}

		/// <summary>
		/// The date the negative at its starting min was found in the month
		/// </summary>
		public DateTime? InitialCostDateOfAdjustment
		{
			get;
			set;
		}

		/// <summary>
		/// The database id of the adjustment that produced the intial transaction found
		/// </summary>
		public Guid? InitialCostAdjustmentId
		{
			get;
			set;
		}

		/// <summary>
		/// The database id of the adjustment that produced the lowest transaction found
		/// </summary>
		public Guid? LowestCostAdjustmentId
		{
			get;
			set;
		}

		/// <summary>
		/// The UOM for this line of data
		/// </summary>
		public string InitialLooseUnitOfMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// The UOM for this line of data
		/// </summary>
		public string LowestLooseUnitOfMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// The UOM for this line of data
		/// </summary>
		public string InitialCostUnitOfMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// The UOM for this line of data
		/// </summary>
		public string LowestCostUnitOfMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// The UOM for this line of data
		/// </summary>
		public string CurrentUnitOfMeasure
		{
			get;
			set;
		}


	}
	/// <summary>
	/// This struct bundles everything the correction view needs in one value, which is passed
	/// wrapped to that view. The AdjustmentIds list and NegativeInfo are references, so the copy
	/// the struct makes still shares them with the caller.
	/// </summary>
	public struct InventoryNegativeData
	{
		public InventoryNegativesDataModel NegativeInfo;
		public Guid YardId;
		public DateTime CurrentInventoryDateTime;
		public System.Collections.Generic.List<Guid> AdjustmentIds;

		public InventoryNegativeData(Guid yardId, DateTime currentInvDt, System.Collections.Generic.List<Guid> adjustIds, InventoryNegativesDataModel negInfo)
		{
			YardId = yardId;
			CurrentInventoryDateTime = currentInvDt;
			AdjustmentIds = adjustIds;
			NegativeInfo = negInfo;
		}
	}
}
