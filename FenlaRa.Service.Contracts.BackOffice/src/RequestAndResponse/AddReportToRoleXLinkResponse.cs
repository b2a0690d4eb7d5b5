/*
 * Reply to the report-to-role link request, adding nothing beyond BaseResponse.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddReportToRoleXLinkResponse : BaseResponse
	{
		public AddReportToRoleXLinkResponse()
		{
		}
	}
}
