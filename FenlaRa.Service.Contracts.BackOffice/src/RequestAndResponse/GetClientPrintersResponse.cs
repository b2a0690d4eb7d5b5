/*
 * Returns PrinterInformation entries for the requested id. The list is created empty, so a
 * response left unfilled still sends the required collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientPrintersResponse : BaseResponse
	{
		public GetClientPrintersResponse()
		{
			PrinterInformationList = new List<PrinterInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<PrinterInformation> PrinterInformationList { get; set; }
	}
}
