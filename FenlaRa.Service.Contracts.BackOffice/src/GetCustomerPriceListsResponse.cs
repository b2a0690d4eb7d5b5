/*
 * Returns a customer's special price lists as a list.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetCustomerPriceListsResponse : BaseResponse
	{
		public GetCustomerPriceListsResponse()
			: base()
		{
			// Starts empty rather than null, so code reading a reply that was never filled can
			// enumerate it without a null check.
			PriceLists = new List<SpecialPriceListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<SpecialPriceListInformation> PriceLists { get; set; }
	}
}
