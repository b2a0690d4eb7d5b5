/*
 * Describes a pack together with its adjustment reason, ship date and a Purchased flag. It uses
 * the same identity, weight, lock and void fields as PackInformation but has no Quantity, Cost,
 * NumberPrefix, InternalPackNumber, InternalNumberEdited or Approved. The constructor sets a fresh
 * Id, empty or zero values, null optional links and Purchased false. DateShipped, Customer,
 * Location, Row and AdjustmentReason are not set and start null. All members are required on the
 * wire, and the constructor's defaults do not reach deserialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackWithAdjustmentInformation
	{
		public PackWithAdjustmentInformation()
		{
			// Each instance built in code receives a new Guid, so callers creating packs need not
			// assign Id. An incoming payload replaces it.
			Id = Guid.NewGuid();
			InventoryId = Guid.Empty;
			InventoryCode = string.Empty;
			InventoryName = string.Empty;
			YardId = Guid.Empty;
			LocationId = null;
			RowId = null;
			CreatedByUserId = Guid.Empty;
			CustomerId = null;
			PackTypeUdlvId = Guid.Empty;
			PackType = string.Empty;
			TagNumber = 0;
			PackStatus = 0;
			GrossWeight = 0.0m;
			TareWeight = 0.0m;
			NetWeight = 0.0m;
			ScaleGrossWeight = 0.0m;
			ScaleTareWeight = 0.0m;
			UnitOfMeasure = string.Empty;
			UnitOfMeasureId = Guid.Empty;
			PrintDescription = string.Empty;
			DateCreated = DateHelper.Now();
			DateClosed = null;
			VoidDate = null;
			VoidedByUserId = null;
			// VoidReason is an object reference that starts null, as do VoidDate and
			// VoidedByUserId.
			VoidReason = null;
			PackLockedOn = null;
			PackLockedWorkstation = null;
			PackLockedByUserId = null;
			PackListNumber = null;
			Purchased = false;
		}

		#region Public Properties

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? LocationId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? RowId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CreatedByUserId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? CustomerId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid PackTypeUdlvId { get; set; }

		[DataMember(IsRequired = true)]
		public Int64 TagNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Int32 PackStatus { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal GrossWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TareWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal NetWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal ScaleGrossWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal ScaleTareWeight { get; set; }

		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateCreated { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? DateClosed { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? VoidDate { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? VoidedByUserId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? PackLockedByUserId { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? PackLockedOn { get; set; }

		[DataMember(IsRequired = true)]
		public string PackLockedWorkstation { get; set; }

		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }

		[DataMember(IsRequired = true)]
		public string Customer { get; set; }

		[DataMember(IsRequired = true)]
		public string InventoryCode { get; set; }

		[DataMember(IsRequired = true)]
		public string InventoryName { get; set; }

		[DataMember(IsRequired = true)]
		public string Location { get; set; }

		[DataMember(IsRequired = true)]
		public string Row { get; set; }

		[DataMember(IsRequired = true)]
		public string AdjustmentReason { get; set; }

		[DataMember(IsRequired = true)]
		public string PackType { get; set; }

		[DataMember(IsRequired = true)]
		public Int64? PackListNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Guid UnitOfMeasureId { get; set; }

		/// <summary>
		/// DateShipped is the only date that the constructor does not set, so it starts null.
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? DateShipped { get; set; }

		[DataMember(IsRequired = true)]
		public Boolean Purchased { get; set; }

		[DataMember(IsRequired = true)]
		public VoidReasonInformation VoidReason { get; set; }

		#endregion
	}
}
