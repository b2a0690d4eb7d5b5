using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead
{
	/// <summary>
	/// Represents a the ticket head and its lineitem information.
	/// </summary>
	public class TicketHeadExtendedInformation : TicketHeadInformation
	{
		/// <summary>
		/// DatePaid starts null, meaning not paid. BalanceDue and TicketAmount start at zero.
		/// </summary>
		public TicketHeadExtendedInformation()
		{
			DatePaid = null;
			BalanceDue = 0;
			TicketAmount = 0;
		}

		/// <summary>
		/// Gets the date paid.
		/// </summary>
		[DataMember]
		public DateTime? DatePaid { get; set; }

		/// <summary>
		/// Gets the ticket balance due.
		/// </summary>
		[DataMember]
		public decimal BalanceDue { get; set; }

		/// <summary>
		/// Gets the ticket amount.
		/// </summary>
		[DataMember]
		public decimal TicketAmount { get; set; }
	}
}
