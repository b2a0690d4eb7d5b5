/*
 * Extends the basic ticket header with yard, customer and pay-to customer details, the operator,
 * the currency and free-form reference numbers. The base constructor runs first, so a new instance
 * already has its fresh Id, Open status and empty item collection before these defaults are
 * applied.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead
{
	/// <summary>
	/// Represents a the ticket head and its lineitem information.
	/// </summary>
	public class TicketHeadInformation : BasicTicketHeadInformation
	{
		public TicketHeadInformation()
		{
			YardId = System.Guid.Empty;
			YardName = string.Empty;
			// Customer and PayToCustomer start as new empty objects, not null, so their members
			// can be read without a null check. PayToCustomerId is a separate value and is not
			// kept in step with PayToCustomer.
			Customer = new BasicCustomerInformation();
			PayToCustomerId = System.Guid.Empty;
			PayToCustomer = new BasicCustomerInformation();
			OperatorId = System.Guid.Empty;
			Operator = string.Empty;
			CurrencyId = System.Guid.Empty;
			JobNumber = string.Empty;
			BolNumber = string.Empty;
			PurchaseOrderNumber = string.Empty;
			CustomerReferenceNumber = string.Empty;
			CustomerShipDate = null;
		}

		[DataMember]
		public System.Guid YardId { get; set; }

		[DataMember]
		public string YardName { get; set; }

		[DataMember]
		public BasicCustomerInformation Customer { get; set; }

		[DataMember]
		public System.Guid PayToCustomerId { get; set; }

		[DataMember]
		public BasicCustomerInformation PayToCustomer { get; set; }

		[DataMember]
		public System.Guid OperatorId { get; set; }

		[DataMember]
		public string Operator { get; set; }

		[DataMember]
		public System.Guid CurrencyId { get; set; }

		// Generic Fields

		[DataMember]
		public string JobNumber { get; set; }

		[DataMember]
		public string BolNumber { get; set; }

		[DataMember]
		public string PurchaseOrderNumber { get; set; }

		[DataMember]
		public string CustomerReferenceNumber { get; set; }

		[DataMember]
		public DateTime? CustomerShipDate { get; set; }
	}
}
