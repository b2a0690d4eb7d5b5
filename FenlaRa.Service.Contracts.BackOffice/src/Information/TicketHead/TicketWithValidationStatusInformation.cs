using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead
{
	/// <summary>
	/// Represents a ticket that has a validation status.
	/// </summary>
	public class TicketWithValidationStatusInformation
	{
		/// <summary>
		/// No DataContract here, so the serializer includes every public property.
		/// </summary>
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public long TicketNumber { get; set; }

		/// <summary>
		/// A plain int code for the validation result. Both ends must agree on its meaning.
		/// </summary>
		[DataMember]
		public int GovernmentReportValidationResultType { get; set; }

	}
}
