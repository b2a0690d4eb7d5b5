/*
 * Summarizes a pack by tag, material, processed and sold dates, packing list number, and net
 * weight with its unit. Every member is required on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackViewerInformation
	{
		public PackViewerInformation()
		{
			IdTag = 0;
			Material = string.Empty;
			// Processed, Sold and PackingList are nullable and start null, so a new instance
			// records none of them.
			Processed = null;
			Sold = null;
			PackingList = null;
			Net = 0;
			UnitOfMeasure = string.Empty;
		}
		
		#region Public Properties

		[DataMember(IsRequired = true)]
		public Int64 IdTag { get; set; }

		[DataMember(IsRequired = true)]
		public string Material { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? Processed { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? Sold { get; set; }

		[DataMember(IsRequired = true)]
		public Int64? PackingList { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Net { get; set; }

		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }
		#endregion
	}
}
