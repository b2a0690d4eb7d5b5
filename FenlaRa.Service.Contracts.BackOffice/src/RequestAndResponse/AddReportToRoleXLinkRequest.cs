/*
 * Links one report to one role by their ids. Both default to Guid.Empty, so a caller must set each
 * one.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddReportToRoleXLinkRequest : BaseRequest
	{
		public AddReportToRoleXLinkRequest()
		{
			ReportId = Guid.Empty;
			RoleId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ReportId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid RoleId { get; set; }
	}
}
