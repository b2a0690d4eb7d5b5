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
	public class InventoryAdjustmentInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryAdjustmentInformation()
		{
			// Only this full adjustment view gets a fresh Guid at construction, so each new
			// instance already carries a distinct key. The list, quick and report views start with
			// Guid.Empty, and callers must set their Id before use.
			Id = Guid.NewGuid();
			// Guid.Empty marks "not yet assigned" for these required links, because a non-nullable
			// Guid cannot be null.
			InventoryId = Guid.Empty;
			InventoryTransactionId = Guid.Empty;
			// The source links (ticket item, pack, shipment item, transfer sent and received) are
			// nullable, so any that do not apply stay null.
			TicketItemId = null;
			PackId = null;
			ShipmentItemId = null;
			TransferSentItemId = null;
			TransferReceivedItemId = null;
			// Type and status start at 0. Any meaning of 0 is defined by whatever reads these
			// ints.
			AdjustmentType = 0;
			AdjustmentStatus = 0;
			AdjustmentDescription = string.Empty;
			LooseWeight = decimal.Zero;
			PackWeight = decimal.Zero;
			NetWeight = decimal.Zero;
			UnitOfMeasure = string.Empty;
			Cost = decimal.Zero;
			CostUnitOfMeasure = string.Empty;
			// The Cumulative* running totals and AverageCost start at zero and travel with each
			// adjustment, so a receiver sees the totals as they were sent.
			CumulativeLoose = decimal.Zero;
			CumulativePack = decimal.Zero;
			CumulativeNet = decimal.Zero;
			CumulativeCost = decimal.Zero;
			AverageCost = decimal.Zero;
			// AmountShipped and IsFullyShipped start as null, which keeps "not a shipment" apart
			// from 0 or false.
			AmountShipped = null;
			IsFullyShipped = null;
			UserId = Guid.Empty;
			// Both dates are taken from separate DateHelper.Now() calls. The two values may
			// therefore differ slightly, and they are overwritten whenever data is deserialized.
			DateOfAdjustment = DateHelper.Now();
			EntryDate = DateHelper.Now();
			// VoidDate stays null while the adjustment is not voided.
			VoidDate = null;
			IsManualCostOverride = false;
			// The From/To adjustment ids are nullable, so an adjustment that is not paired stays
			// null. FromInventoryId, ToInventoryId and the name strings are not set here and
			// default to null.
			FromInventoryAdjustmentId = null;
			ToInventoryAdjustmentId = null;
			// TransactionNumber starts at 0 until a real number is assigned.
			TransactionNumber = 0;
			SalesShrinkage = decimal.Zero;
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
		#region Properties PackId guid

		/// <summary>
		/// PackId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? PackId { get; set; }
		#endregion 
		#region Properties ShipmentItemId guid

		/// <summary>
		/// ShipmentItemId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? ShipmentItemId { get; set; }
		#endregion 
		#region Properties TransferSentItemId guid

		/// <summary>
		/// TransferSentItemId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? TransferSentItemId { get; set; }
		#endregion 
		#region Properties TransferReceivedItemId guid

		/// <summary>
		/// TransferReceivedItemId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? TransferReceivedItemId { get; set; }
		#endregion 
		#region Properties EntryDate datetime

		/// <summary>
		/// EntryDate datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime EntryDate { get; set; }
		#endregion 
		#region Properties CumulativeLoose decimal

		/// <summary>
		/// CumulativeLoose decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativeLoose { get; set; }
		#endregion 
		#region Properties CumulativePack decimal

		/// <summary>
		/// CumulativePack decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativePack { get; set; }
		#endregion 
		#region Properties CumulativeNet decimal

		/// <summary>
		/// CumulativeNet decimal
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativeNet { get; set; }
		#endregion 
		#region Properties CumulativeCost money

		/// <summary>
		/// CumulativeCost money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal CumulativeCost { get; set; }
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
		#region Properties FromInventoryId guid

		/// <summary>
		/// FromInventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? FromInventoryId { get; set; }
		#endregion 
		#region Properties ToInventoryId guid

		/// <summary>
		/// ToInventoryId guid
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? ToInventoryId { get; set; }
		#endregion 
		#region Properties FromInventory string

		/// <summary>
		/// FromInventory string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string FromInventory { get; set; }
		#endregion 
		#region Properties ToInventory string

		/// <summary>
		/// ToInventory string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ToInventory { get; set; }
		#endregion 
		#region Properties TransactionNumber bigint

		/// <summary>
		/// TransactionNumber bigint
		/// </summary>
		[DataMember(IsRequired = true)]
		public long TransactionNumber { get; set; }
		#endregion 
		#region Properties SalesShrinkage money

		/// <summary>
		/// SalesShrinkage money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal SalesShrinkage { get; set; }
		#endregion  Properties
	}
}
