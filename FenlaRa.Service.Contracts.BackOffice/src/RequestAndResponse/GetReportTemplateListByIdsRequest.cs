/*
 * Asks for report templates by id. ReportTemplateIdList starts empty, so an untouched request
 * names no templates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetReportTemplateListByIdsRequest : BaseRequest
	{
		public GetReportTemplateListByIdsRequest()
		{
			ReportTemplateIdList = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public List<Guid> ReportTemplateIdList { get; set; }
	}
}
