/*
 * Carries a flatter view of a pack: tag, inventory code, yard, location, row, customer, dates,
 * weights, quantity and an integer Status. Unlike PackInformation, it holds the yard, location and
 * row as text rather than as ids. All members are required on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackListInformation
	{
		public PackListInformation()
		{
			// Id starts as Guid.Empty rather than a generated value, so it stays empty until a
			// caller assigns one.
			Id = Guid.Empty;
			InventoryCode = string.Empty;
			Yard = string.Empty;
			// Location, Row and Customer start null while the other strings start empty, so these
			// three can reach callers as null rather than empty text.
			Location = null;
			Row = null;
			CustomerId = null;
			Customer = null;
			TagNumber = 0;
			PrintDescription = string.Empty;
			DateCreated = DateHelper.Now();
			DateClosed = null;
			VoidDate = null;
			UnitOfMeasure = string.Empty;
			NetWeight = 0.0m;
			Quantity = 0.0m;
			InternalPackNumber = string.Empty;
			GrossWeight = 0.0m;
			TareWeight = 0.0m;
			Status = 0;
		}

		#region Public Properties
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public string InventoryCode { get; set; }

		[DataMember(IsRequired = true)]
		public string Yard { get; set; }

		[DataMember(IsRequired = true)]
		public Int64 TagNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateCreated { get; set; }

		[DataMember(IsRequired = true)]
		public string Location { get; set; }

		[DataMember(IsRequired = true)]
		public string Row { get; set; }

		[DataMember(IsRequired = true)]
		public string Customer { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? CustomerId { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? DateClosed { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? VoidDate { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal NetWeight { get; set; }

		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Quantity { get; set; }

		[DataMember(IsRequired = true)]
		public string InternalPackNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal GrossWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TareWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Int32 Status { get; set; }
		#endregion
	}
}
