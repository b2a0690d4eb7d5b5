/*
 * Asks for the shipment email settings of one contract head, named by ContractHeadId, which
 * defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetShipmentEmailInformationRequest : BaseRequest
	{
		public GetShipmentEmailInformationRequest()
		{
			ContractHeadId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ContractHeadId { get; set; }
	}
}
