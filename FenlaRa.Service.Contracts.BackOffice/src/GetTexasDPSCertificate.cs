/*
 * Message pair for the TexasDps certificate report, shaped like the single cash card report. Typed
 * parameters go in, and one TexasCertificateReportInformation comes back with name and value pairs
 * and a UseImage flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class TexasDpsCertificateResponse : BaseResponse
	{
		public TexasDpsCertificateResponse()
		{
			// The report starts as an empty object and the parameters as an empty list, so neither
			// is null on a new response.
			Report = new TexasCertificateReportInformation();
            Parameters = new List<KeyValuePair<string, object>>();
		}

		[DataMember(IsRequired = true)]
		public TexasCertificateReportInformation Report { get; set; }

		[DataMember(IsRequired = true)]
		public List<KeyValuePair<string, object>> Parameters { get; set; }

		[DataMember(IsRequired = true)]
		public bool UseImage { get; set; }
	}

	[DataContract]
	public class TexasDpsCertificateRequest : BaseRequest
	{
		public TexasDpsCertificateRequest()
		{
			Parameters = new List<ReportParameterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ReportParameterInformation> Parameters { get; set; }
	}
}
