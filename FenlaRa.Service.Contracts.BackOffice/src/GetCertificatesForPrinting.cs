/*
 * Selects certificates for printing across a list of yards, with a CertificatesOnly flag that
 * starts false. The response returns CertificateListInformation entries. Both lists start empty,
 * so an unchanged request names no yards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificatesForPrintingRequest : BaseRequest
	{
		public GetCertificatesForPrintingRequest()
		{
			YardIds = new List<Guid>();
            CertificatesOnly = false;
		}
		[DataMember(IsRequired = true)]
		public bool CertificatesOnly { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> YardIds { get; set; }
	}

	[DataContract]
	public class GetCertificatesForPrintingResponse : BaseResponse
	{
		public GetCertificatesForPrintingResponse()
		{
			Certificates = new List<CertificateListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<CertificateListInformation> Certificates { get; set; }
	}
}
