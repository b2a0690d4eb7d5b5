/*
 * Asks for one government report XML template by Id, which stays Guid.Empty until the caller sets
 * it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetGovernmentReportXmlTemplateRequest : BaseRequest
	{
		public GetGovernmentReportXmlTemplateRequest()
		{
			Id = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
	}
}
