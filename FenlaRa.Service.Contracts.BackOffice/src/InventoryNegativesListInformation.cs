using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Inventory negatives entity
	/// </summary>
	/// <remarks>
	/// IMPORTANT: Whenever adding a property to this DataContract, you MUST modify the GetHashCode method in the DataContracts.cs file!!!
	/// </remarks>
	[DataContract]
	public class InventoryNegativesListInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryNegativesListInformation()
		{
			// The Initial and Lowest loose and cost figures, dates and adjustment ids start as
			// null. Null means no such point was found. The Current figures are non-nullable and
			// start at 0.
			InventoryId = Guid.Empty;
			Code = string.Empty;
			PrintDescription = string.Empty;
			// The Initial values and their ids belong together. When one is set, set its date and
			// adjustment id as well so the row stays consistent.
			InitialCumulativeLoose = null;
			CurrentCumulativeLoose = 0M;
			// The Lowest* values likewise come as a group: amount, date, adjustment id and unit of
			// measure.
			LowestCumulativeLoose = null;
			LowestLooseDateOfAdjustment = null;
			InitialLooseDateOfAdjustment = null;
			InitialLooseAdjustmentId = null;
			LowestLooseAdjustmentId = null;
			// Cost tracking mirrors the loose-weight tracking. Keep the two sets parallel when
			// adding members.
			InitialCumulativeCost = null;
			CurrentCumulativeCost = 0M;
			LowestCumulativeCost = null;
			LowestCostDateOfAdjustment = null;
			InitialCostDateOfAdjustment = null;
			InitialCostAdjustmentId = null;
			LowestCostAdjustmentId = null;
			// Only CurrentUnitOfMeasure is initialised to empty. The other unit-of-measure strings
			// default to null.
			CurrentUnitOfMeasure = string.Empty;
		}

		#region Properties Code string

		/// <summary>
		/// Code string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Code { get; set; }
		#endregion 
		#region Properties PrintDescription string

		/// <summary>
		/// PrintDescription string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }
		#endregion 
		#region Properties InventoryId guid

		/// <summary>
		/// InventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
		#endregion 
		#region Properties LowestLooseDateOfAdjustment datetime

		/// <summary>
		/// LowestLooseDateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? LowestLooseDateOfAdjustment { get; set; }
		#endregion 
		#region Properties InitialLooseDateOfAdjustment datetime

		/// <summary>
		/// InitialLooseDateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? InitialLooseDateOfAdjustment { get; set; }
		#endregion 
		#region Properties InitialCumulativeLoose money

		/// <summary>
		/// InitialCumulativeLoose money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? InitialCumulativeLoose { get; set; }
		#endregion 
		#region Properties CurrentCumulativeLoose decimal

		/// <summary>
		/// CurrentCumulativeLoose decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CurrentCumulativeLoose { get; set; }
		#endregion 
		#region Properties LowestCumulativeLoose money

		/// <summary>
		/// LowestCumulativeLoose money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? LowestCumulativeLoose { get; set; }
		#endregion 
		#region Properties InitialLooseAdjustmentId guid

		/// <summary>
		/// InitialLooseAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? InitialLooseAdjustmentId { get; set; }
		#endregion 
		#region Properties LowestLooseAdjustmentId guid

		/// <summary>
		/// LowestLooseAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? LowestLooseAdjustmentId { get; set; }
		#endregion 
		#region Properties InitialCumulativeCost money

		/// <summary>
		/// InitialCumulativeCost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? InitialCumulativeCost { get; set; }
		#endregion 
		#region Properties CurrentCumulativeCost money

		/// <summary>
		/// CurrentCumulativeCost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CurrentCumulativeCost { get; set; }
		#endregion 
		#region Properties LowestCumulativeCost money

		/// <summary>
		/// LowestCumulativeCost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? LowestCumulativeCost { get; set; }
		#endregion 
		#region Properties LowestCostDateOfAdjustment datetime

		/// <summary>
		/// LowestCostDateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? LowestCostDateOfAdjustment { get; set; }
		#endregion 
		#region Properties InitialCostDateOfAdjustment datetime

		/// <summary>
		/// InitialCostDateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? InitialCostDateOfAdjustment { get; set; }
		#endregion 
		#region Properties InitialCostAdjustmentId guid

		/// <summary>
		/// InitialCostAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? InitialCostAdjustmentId { get; set; }
		#endregion 
		#region Properties LowestCostAdjustmentId guid

		/// <summary>
		/// LowestCostAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? LowestCostAdjustmentId { get; set; }
		#endregion 
		#region Properties CurrentUnitOfMeasure string

		/// <summary>
		/// CurrentUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string CurrentUnitOfMeasure { get; set; }
		#endregion 
		#region Properties InitialLooseUnitOfMeasure string

		/// <summary>
		/// InitialLooseUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string InitialLooseUnitOfMeasure { get; set; }
		#endregion 
		#region Properties LowestLooseUnitOfMeasure string

		/// <summary>
		/// LowestLooseUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string LowestLooseUnitOfMeasure { get; set; }
		#endregion 
		#region Properties InitialCostUnitOfMeasure string

		/// <summary>
		/// InitialCostUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string InitialCostUnitOfMeasure { get; set; }
		#endregion 
		#region Properties LowestCostUnitOfMeasure string

		/// <summary>
		/// LowestCostUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string LowestCostUnitOfMeasure { get; set; }
		#endregion  Properties
	}
}
