/*
 * Carries one pack's tag, inventory and pack-type ids, place, dates, weights, quantity and status
 * for transfer. Four converted-weight properties sit outside the data contract and exist only in
 * process.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackListPackInformation
	{
		public PackListPackInformation()
		{
			// InternalPackNumber is not set here and starts null, unlike the other strings except
			// Location and Row.
			Id = Guid.Empty;
			InventoryId = Guid.Empty;
			Location = null;
			Row = null;
			PackType = string.Empty;
			PackTypeUdlvId = Guid.Empty;
			TagNumber = 0;
			PrintDescription = string.Empty;
			DateCreated = DateHelper.Now();
			DateClosed = null;
			UnitOfMeasure = string.Empty;
			GrossWeight = 0.0m;
			TareWeight = 0.0m;
			NetWeight = 0.0m;
			Quantity = 0.0m;
			PackStatus = 0;
		}

		#region Public Properties
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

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
		public DateTime? DateClosed { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal NetWeight { get; set; }

		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }

		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }

		[DataMember(IsRequired = true)]
		public string PackType { get; set; }

		[DataMember(IsRequired = true)]
		public Guid PackTypeUdlvId { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal GrossWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TareWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Quantity { get; set; }

		[DataMember(IsRequired = true)]
		public string InternalPackNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Int32 PackStatus { get; set; }
		#endregion

		/// <summary>
		/// ConvertedGross, ConvertedTare, ConvertedNet and ConvertedUnitOfMeasure lack DataMember,
		/// and because the class is a DataContract they are left out of serialization. After any
		/// round trip they arrive as 0 and null and must be filled again on the receiving side.
		/// </summary>
		public Decimal ConvertedGross { get; set; }
		public Decimal ConvertedTare { get; set; }
		public Decimal ConvertedNet { get; set; }
		public String ConvertedUnitOfMeasure { get; set; }
	}
}
