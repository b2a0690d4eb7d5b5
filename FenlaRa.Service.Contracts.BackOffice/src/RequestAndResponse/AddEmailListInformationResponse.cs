/*
 * Reply to an add-email-list request, adding no members beyond BaseResponse.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddEmailListInformationResponse : BaseResponse
	{
		public AddEmailListInformationResponse()
		{
		}
	}
}
