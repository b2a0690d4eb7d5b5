/*
 * Data contract for the core of a ticket: its id, customer, creating user, menu, number, status,
 * dates and line items. Every member is marked required, so deserialization fails when any element
 * is absent. The constructor defaults apply only to objects built in code, because the data
 * contract serializer does not run constructors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead
{
	/// <summary>
	/// Represents a the ticket head and its lineitem information.
	/// </summary>
	[DataContract]
	public class BasicTicketHeadInformation
	{
		public BasicTicketHeadInformation()
		{
			// A new header gets a fresh random Id and starts Open with an empty item collection.
			Id = Guid.NewGuid();
			CreatedByUserId = Guid.Empty;
			CustomerId = Guid.Empty;
			Description = string.Empty;
			TicketNumber = 0;
			TicketHeaderStatus = TicketHeaderStatus.Open;
			DateClosed = null;
			DateCreated = DateHelper.Now();
			TicketItemCollection = new Collection<TicketItemInformation>();
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }

		/// <summary>
		/// CustomerName, UserName, HomeMenuId and MenuName are not set by the constructor and stay
		/// null until assigned.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string CustomerName { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CreatedByUserId { get; set; }

		[DataMember(IsRequired = true)]
		public string UserName { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? HomeMenuId { get; set; }

		[DataMember(IsRequired = true)]
		public string MenuName { get; set; }

		[DataMember(IsRequired = true)]
		public long TicketNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = true)]
		public TicketHeaderStatus TicketHeaderStatus { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? DateClosed { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateCreated { get; set; }

		[DataMember(IsRequired = true)]
		public ICollection<TicketItemInformation> TicketItemCollection { get; set; }
	}
}
