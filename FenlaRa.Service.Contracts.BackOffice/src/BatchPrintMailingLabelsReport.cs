/*
 * Message pair for printing mailing labels in a batch. It has the same shape as the batch cash
 * card report but no UseImage flag: typed parameters go in, and label rows with name and value
 * pairs come back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class BatchPrintMailingLabelsReportResponse : BaseResponse
	{
		public BatchPrintMailingLabelsReportResponse()
		{
			// Both lists start empty, so a new response that is never filled holds empty lists,
			// not nulls.
			Report = new List<MailingLabelReportInformation>();
            Parameters = new List<KeyValuePair<string, object>>();
		}

		[DataMember(IsRequired = true)]
		public List<MailingLabelReportInformation> Report { get; set; }

		[DataMember(IsRequired = true)]
		public List<KeyValuePair<string, object>> Parameters { get; set; }

	}

	[DataContract]
	public class BatchPrintMailingLabelsReportRequest : BaseRequest
	{
		public BatchPrintMailingLabelsReportRequest()
		{
			Parameters = new List<ReportParameterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}
}
