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
	public class InventoryAdjustmentListInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryAdjustmentListInformation()
		{
			// This list view keeps Id at Guid.Empty, unlike the full view, so the caller must fill
			// it.
			Id = Guid.Empty;
			InventoryId = Guid.Empty;
			InventoryName = string.Empty;
			// The transaction id is Guid.Empty and the number is 0 until they are filled from
			// stored data.
			InventoryTransactionId = Guid.Empty;
			TransactionNumber = 0;
			TicketItemId = null;
			AdjustmentType = 0;
			AdjustmentStatus = 0;
			AdjustmentDescription = string.Empty;
			LooseWeight = decimal.Zero;
			PackWeight = decimal.Zero;
			NetWeight = decimal.Zero;
			UnitOfMeasure = string.Empty;
			Cost = decimal.Zero;
			CostUnitOfMeasure = string.Empty;
			// Shipping fields stay null when the adjustment is not tied to a shipment.
			AmountShipped = null;
			IsFullyShipped = null;
			UserId = Guid.Empty;
			// UserName is a display name carried next to UserId, so the list can show it without
			// another lookup.
			UserName = string.Empty;
			// These dates are stamped at construction and replaced by the values in the message on
			// deserialization.
			DateOfAdjustment = DateHelper.Now();
			EntryDate = DateHelper.Now();
			VoidDate = null;
			// AverageCost is not set here and defaults to 0.
			IsManualCostOverride = false;
			FromInventoryAdjustmentId = null;
			ToInventoryAdjustmentId = null;
			// The associated inventory names stay null rather than empty when no transfer partner
			// exists. This lets a null check tell "none" apart from a blank name.
			AssociatedFromInventory = null;
			AssociatedToInventory = null;
		}

		#region Properties Id guid

		/// <summary>
		/// Id guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
		#endregion 
		#region Properties InventoryId guid

		/// <summary>
		/// InventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
		#endregion 
		#region Properties AdjustmentType int

		/// <summary>
		/// AdjustmentType int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int AdjustmentType { get; set; }
		#endregion 
		#region Properties AdjustmentStatus int

		/// <summary>
		/// AdjustmentStatus int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int AdjustmentStatus { get; set; }
		#endregion 
		#region Properties AdjustmentDescription string

		/// <summary>
		/// AdjustmentDescription string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string AdjustmentDescription { get; set; }
		#endregion 
		#region Properties LooseWeight decimal

		/// <summary>
		/// LooseWeight decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal LooseWeight { get; set; }
		#endregion 
		#region Properties PackWeight decimal

		/// <summary>
		/// PackWeight decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal PackWeight { get; set; }
		#endregion 
		#region Properties NetWeight decimal

		/// <summary>
		/// NetWeight decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal NetWeight { get; set; }
		#endregion 
		#region Properties UnitOfMeasure string

		/// <summary>
		/// UnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }
		#endregion 
		#region Properties Cost money

		/// <summary>
		/// Cost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal Cost { get; set; }
		#endregion 
		#region Properties CostUnitOfMeasure string

		/// <summary>
		/// CostUnitOfMeasure string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string CostUnitOfMeasure { get; set; }
		#endregion 
		#region Properties UserId guid

		/// <summary>
		/// UserId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid UserId { get; set; }
		#endregion 
		#region Properties DateOfAdjustment datetime

		/// <summary>
		/// DateOfAdjustment datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime DateOfAdjustment { get; set; }
		#endregion 
		#region Properties AmountShipped decimal

		/// <summary>
		/// AmountShipped decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? AmountShipped { get; set; }
		#endregion 
		#region Properties IsFullyShipped bool

		/// <summary>
		/// IsFullyShipped bool
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool? IsFullyShipped { get; set; }
		#endregion 
		#region Properties VoidDate datetime

		/// <summary>
		/// VoidDate datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? VoidDate { get; set; }
		#endregion 
		#region Properties IsManualCostOverride bool

		/// <summary>
		/// IsManualCostOverride bool
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IsManualCostOverride { get; set; }
		#endregion 
		#region Properties AverageCost money

		/// <summary>
		/// AverageCost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal AverageCost { get; set; }
		#endregion 
		#region Properties InventoryTransactionId guid

		/// <summary>
		/// InventoryTransactionId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryTransactionId { get; set; }
		#endregion 
		#region Properties TicketItemId guid

		/// <summary>
		/// TicketItemId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? TicketItemId { get; set; }
		#endregion 
		#region Properties EntryDate datetime

		/// <summary>
		/// EntryDate datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime EntryDate { get; set; }
		#endregion 
		#region Properties FromInventoryAdjustmentId guid

		/// <summary>
		/// FromInventoryAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? FromInventoryAdjustmentId { get; set; }
		#endregion 
		#region Properties ToInventoryAdjustmentId guid

		/// <summary>
		/// ToInventoryAdjustmentId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? ToInventoryAdjustmentId { get; set; }
		#endregion 
		#region Properties InventoryName string

		/// <summary>
		/// InventoryName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string InventoryName { get; set; }
		#endregion 
		#region Properties TransactionNumber bigint

		/// <summary>
		/// TransactionNumber bigint
		/// </summary>
		[DataMember(IsRequired = true)]
		public long TransactionNumber { get; set; }
		#endregion 
		#region Properties UserName string

		/// <summary>
		/// UserName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string UserName { get; set; }
		#endregion 
		#region Properties AssociatedFromInventory string

		/// <summary>
		/// AssociatedFromInventory string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string AssociatedFromInventory { get; set; }
		#endregion 
		#region Properties AssociatedToInventory string

		/// <summary>
		/// AssociatedToInventory string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string AssociatedToInventory { get; set; }
		#endregion  Properties
	}
}
