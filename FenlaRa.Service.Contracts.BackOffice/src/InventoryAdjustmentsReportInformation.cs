using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// InventoryAdjustment entity
	/// </summary>
	/// <remarks>
	/// IMPORTANT: Whenever adding a property to this DataContract, you MUST modify the GetHashCode method in the DataContracts.cs file!!!
	/// </remarks>
	[DataContract]
	public class InventoryAdjustmentsReportInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryAdjustmentsReportInformation()
		{
			// Report rows are normally filled from query results. These defaults matter only for
			// rows built in code.
			AdjustmentDescription = string.Empty;
			Cost = decimal.Zero;
			// DateOfAdjustment is stamped at construction and then overwritten by the data.
			DateOfAdjustment = DateHelper.Now();
			InventoryId = Guid.Empty;
			NetWeight = decimal.Zero;
			CumulativeNet = decimal.Zero;
			CumulativeCost = decimal.Zero;
			AverageCost = decimal.Zero;
			// The flag is carried on every row. GroupId is nullable, so an item with no group
			// stays null.
			GroupByInventoryGroup = false;
			GroupId = null;
			InventoryName = string.Empty;
			InventoryGroupName = string.Empty;
			UnitOfMeasure = string.Empty;
			Operator = string.Empty;
			// YardId starts as Guid.Empty, meaning no yard is assigned.
			YardId = Guid.Empty;
			YardName = string.Empty;
			InventoryTransactionId = Guid.Empty;
			TransactionNumber = 0;
			// DefaultScaleWeight is an int, so fractional values cannot be stored here. DefaultUM
			// starts empty.
			DefaultScaleWeight = 0;
			DefaultUM = string.Empty;
			CostPerUnit = decimal.Zero;
			// PrintDescription is not set and defaults to null.
			AdjustmentType = 0;
		}

		#region Properties AdjustmentDescription string

		/// <summary>
		/// AdjustmentDescription string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string AdjustmentDescription { get; set; }
		#endregion 
		#region Properties Cost money

		/// <summary>
		/// Cost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal Cost { get; set; }
		#endregion 
		#region Properties DateOfAdjustment datetime

		/// <summary>
		/// DateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime DateOfAdjustment { get; set; }
		#endregion 
		#region Properties InventoryId guid

		/// <summary>
		/// InventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
		#endregion 
		#region Properties NetWeight decimal

		/// <summary>
		/// NetWeight decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal NetWeight { get; set; }
		#endregion 
		#region Properties CumulativeNet decimal

		/// <summary>
		/// CumulativeNet decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativeNet { get; set; }
		#endregion 
		#region Properties CumulativeCost decimal

		/// <summary>
		/// CumulativeCost decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativeCost { get; set; }
		#endregion 
		#region Properties AverageCost decimal

		/// <summary>
		/// AverageCost decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal AverageCost { get; set; }
		#endregion 
		#region Properties PrintDescription string

		/// <summary>
		/// PrintDescription string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }
		#endregion 
		#region Properties GroupByInventoryGroup bool

		/// <summary>
		/// GroupByInventoryGroup bool
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool GroupByInventoryGroup { get; set; }
		#endregion 
		#region Properties GroupId guid

		/// <summary>
		/// GroupId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? GroupId { get; set; }
		#endregion 
		#region Properties InventoryName string

		/// <summary>
		/// InventoryName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string InventoryName { get; set; }
		#endregion 
		#region Properties InventoryGroupName string

		/// <summary>
		/// InventoryGroupName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string InventoryGroupName { get; set; }
		#endregion 
		#region Properties UnitOfMeasure string

		/// <summary>
		/// UnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }
		#endregion 
		#region Properties Operator string

		/// <summary>
		/// Operator string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Operator { get; set; }
		#endregion 
		#region Properties YardId guid

		/// <summary>
		/// YardId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }
		#endregion 
		#region Properties YardName string

		/// <summary>
		/// YardName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string YardName { get; set; }
		#endregion 
		#region Properties InventoryTransactionId guid

		/// <summary>
		/// InventoryTransactionId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryTransactionId { get; set; }
		#endregion 
		#region Properties TransactionNumber bigint

		/// <summary>
		/// TransactionNumber bigint
		/// </summary>
		[DataMember(IsRequired = true)]
		public long TransactionNumber { get; set; }
		#endregion 
		#region Properties DefaultScaleWeight int

		/// <summary>
		/// DefaultScaleWeight int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int DefaultScaleWeight { get; set; }
		#endregion 
		#region Properties DefaultUM string

		/// <summary>
		/// DefaultUM string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string DefaultUM { get; set; }
		#endregion 
		#region Properties CostPerUnit money

		/// <summary>
		/// CostPerUnit money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CostPerUnit { get; set; }
		#endregion 
		#region Properties AdjustmentType int

		/// <summary>
		/// AdjustmentType int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int AdjustmentType { get; set; }
		#endregion  Properties
	}
}
