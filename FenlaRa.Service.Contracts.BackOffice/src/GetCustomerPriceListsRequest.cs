/*
 * Requests the price lists of one customer, chosen by CustomerId.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetCustomerPriceListsRequest : BaseRequest
	{
		public GetCustomerPriceListsRequest()
			: base()
		{
			// Guid.Empty marks that no customer has been set yet.
			CustomerId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }
	}
}
