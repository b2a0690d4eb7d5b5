/*
 * Links a list of report ids to one entity id, RefId. Both start empty, so an untouched request
 * names Guid.Empty and no reports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddReportToEntityXLinkRequest : BaseRequest
	{
		public AddReportToEntityXLinkRequest()
		{
			RefId = Guid.Empty;
			ReportIdList = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public Guid RefId { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> ReportIdList { get; set; }
	}
}
