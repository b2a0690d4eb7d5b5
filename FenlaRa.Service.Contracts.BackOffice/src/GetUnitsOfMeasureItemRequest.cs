/*
 * Requests one unit-of-measure record by its Id.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureItemRequest : BaseRequest
	{
		public GetUnitsOfMeasureItemRequest()
			: base()
		{
			// Stays Guid.Empty until the caller sets the Id.
			Id = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
	}
}
