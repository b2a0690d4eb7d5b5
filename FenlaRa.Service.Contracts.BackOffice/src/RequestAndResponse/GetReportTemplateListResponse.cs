/*
 * Returns report templates found by a search, typed as ReportTemplateInformation over
 * ReportInformation like the by-ids reply. The list is created empty, so an unfilled response
 * sends an empty collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetReportTemplateListResponse : BaseResponse
	{
		public GetReportTemplateListResponse()
		{
			ReportTemplateInformationList = new List<ReportTemplateInformation<ReportInformation>>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportTemplateInformation<ReportInformation>> ReportTemplateInformationList { get; set; }
	}
}
