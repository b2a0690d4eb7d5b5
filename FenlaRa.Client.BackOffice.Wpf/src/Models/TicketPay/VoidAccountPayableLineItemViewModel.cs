/*
 * Carries one accounts-payable line item's id, ticket number, dates and paid amount, with the
 * constructor giving each property a starting value.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
	public class VoidAccountPayableLineItemViewModel : ViewModel
	{
		public VoidAccountPayableLineItemViewModel()
		{
			AccountsPayableLineItemId = Guid.Empty;
			TicketNumber = 0;
			CreatedDate = DateTime.Now;
			// DueDate is nullable but starts at the current local time, not null.
			DueDate = DateTime.Now;
			PaidAmount = new decimal(0);
		}

		public Guid AccountsPayableLineItemId { get; set; }

		public long TicketNumber { get; set; }

		public DateTime CreatedDate { get; set; }

		public DateTime? DueDate { get; set; }

		public decimal PaidAmount { get; set; }
	}
}
