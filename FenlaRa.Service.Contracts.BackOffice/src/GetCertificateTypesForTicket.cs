/*
 * Fetches certificate types in the context of one ticket. The request pairs a list of type Guids
 * with a TicketId that stays Guid.Empty until set. The response returns
 * CertificateTypeForTicketListInformation entries, a different shape from the plain type list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateTypesForTicketRequest : BaseRequest
	{
		public GetCertificateTypesForTicketRequest()
		{
			Ids = new List<Guid>();
			TicketId = Guid.Empty;
		}
		
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
		
		[DataMember(IsRequired = true)]
		public Guid TicketId { get; set; }
	}
	
	[DataContract]
	public class GetCertificateTypesForTicketResponse : BaseResponse
	{
		public GetCertificateTypesForTicketResponse()
		{
			CertificateTypes = new List<CertificateTypeForTicketListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<CertificateTypeForTicketListInformation> CertificateTypes { get; set; }
	}
}
