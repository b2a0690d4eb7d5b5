/*
 * Lists a customer's certificates. The request names the customer by Guid and carries an
 * ActiveOnly flag that starts false. The response returns CertificateListInformation entries in a
 * list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificatesByCustomerRequest : BaseRequest
	{
		public GetCertificatesByCustomerRequest()
		{
			CustomerId = Guid.Empty;
			ActiveOnly = false;
		}
		
		[DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }
		
		[DataMember(IsRequired = true)]
		public bool ActiveOnly {get;set;}
	}
	
	[DataContract]
	public class GetCertificatesByCustomerResponse : BaseResponse
	{
		public GetCertificatesByCustomerResponse()
		{
			Certificates = new List<CertificateListInformation>();
		}
		
		[DataMember(IsRequired = true)]
		public List<CertificateListInformation> Certificates { get; set; }
	}
}
