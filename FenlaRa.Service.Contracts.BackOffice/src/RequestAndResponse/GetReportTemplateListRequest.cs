/*
 * Searches report templates by SearchString and also carries a separate GetAll flag. SearchString
 * starts empty and GetAll starts false, and both must appear in every message.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetReportTemplateListRequest : BaseRequest
	{
		public GetReportTemplateListRequest()
		{
			SearchString = string.Empty;
			GetAll = false;
		}

		[DataMember(IsRequired = true)]
		public string SearchString { get; set; }

		[DataMember(IsRequired = true)]
		public bool GetAll { get; set; }
	}
}
