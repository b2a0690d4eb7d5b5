/*
 * Data contract describing one link between tables, using plain strings, integer codes, a sequence
 * number and creation and modification stamps. Every member is marked required, so deserializing
 * data that lacks any of them fails. The constructor defaults apply only to objects built in code,
 * because the data contract serializer does not run constructors.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TableLink
{
	[DataContract]
	public class TableLinkInformation
	{
		public TableLinkInformation()
		{
			Id = Guid.Empty;
			BaseTable = string.Empty;
			BaseColumn = string.Empty;
			ToTable = string.Empty;
			JoinType = 0;
			JoinTable = string.Empty;
			OnColumn = string.Empty;
			EqualsColumn = string.Empty;
			Sequence = 0;
			// DateCreated is stamped from DateHelper.Now() at construction; DateModified stays
			// null until something sets it.
			DateCreated = DateHelper.Now();
			DateModified = null;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public string BaseTable { get; set; }

		[DataMember(IsRequired = true)]
		public string BaseColumn { get; set; }

		[DataMember(IsRequired = true)]
		public string ToTable { get; set; }

		[DataMember(IsRequired = true)]
		public int JoinType { get; set; }

		[DataMember(IsRequired = true)]
		public string JoinTable { get; set; }

		[DataMember(IsRequired = true)]
		public string OnColumn { get; set; }

		[DataMember(IsRequired = true)]
		public string EqualsColumn { get; set; }

		[DataMember(IsRequired = true)]
		public int Sequence { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateCreated { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? DateModified { get; set; }
	}
}
