/*
 * Returns the template as an XElement. Unlike the object payloads elsewhere, which start as empty
 * instances, this one starts null, so readers must check for null before using it.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetGovernmentReportXmlTemplateResponse : BaseResponse
	{
		public GetGovernmentReportXmlTemplateResponse()
		{
			XElement = null;
		}

		[DataMember(IsRequired = true)]
		public XElement XElement { get; set; }
	}
}
