/*
 * Describes a single pack as it travels through the service contract: its inventory item, yard,
 * optional location, row and customer links, tag number, weights, lifecycle dates, lock details
 * and void reason. The constructor gives a new instance a fresh Id and empty or zero values. It
 * leaves the optional links, lock fields, void fields and PackListNumber null and marks the pack
 * Approved. Customer, Location, Row and AdjustmentReason are not set there and start as null. All
 * members are required on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackInformation
	{
		public PackInformation()
		{
			// Guid.NewGuid() gives each instance built in code its own identity. A deserialized
			// pack keeps the Id from its payload, because constructors are not run.
			Id = Guid.NewGuid();
			// Non-nullable identifiers use Guid.Empty when nothing is assigned, while LocationId,
			// RowId and CustomerId use null for an absent link. A check for a missing value must
			// test the form that matches the field.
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
			// Each weight is a separate field. Nothing in this class derives NetWeight from
			// GrossWeight and TareWeight, and the Scale weights are kept apart from the plain
			// ones, so each holds whatever the sender set.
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
			VoidReason = null;
			// PackLockedOn, PackLockedWorkstation and PackLockedByUserId all start null, so a new
			// instance records no lock.
			PackLockedOn = null;
			PackLockedWorkstation = null;
			PackLockedByUserId = null;
			PackListNumber = null;
			NumberPrefix = string.Empty;
			Quantity = 0.0m;
			Cost = 0.0m;
			InternalPackNumber = string.Empty;
			InternalNumberEdited = false;
			// Approved is the only flag that starts true, so a pack built in code counts as
			// approved until a caller clears it.
			Approved = true;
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

		[DataMember(IsRequired = true)]
		public string NumberPrefix { get; set; }
		
		[DataMember(IsRequired = true)]
		public Decimal Quantity { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Cost { get; set; }

		[DataMember(IsRequired = true)]
		public string InternalPackNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Boolean InternalNumberEdited { get; set; }

		[DataMember(IsRequired = true)]
		public VoidReasonInformation VoidReason { get; set; }

		[DataMember(IsRequired = true)]
		public Boolean Approved { get; set; }
		#endregion
	}
}
